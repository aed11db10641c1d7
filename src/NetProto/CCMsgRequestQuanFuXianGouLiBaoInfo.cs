/*
 * Declares CCMsgRequestQuanFuXianGouLiBaoInfo, a protobuf-net contract whose only declared field
 * is subID at tag 1; tags it does not declare are kept in its extension object.
 */
namespace NetProto
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="CCMsgRequestQuanFuXianGouLiBaoInfo")]
    public class CCMsgRequestQuanFuXianGouLiBaoInfo : IExtensible
    {
        private int _subID;
        private IExtension extensionObject;

        /// <summary>
        /// A subID of 0 equals the default and is left off the wire, so an instance with subID 0
        /// serializes to no bytes unless it holds extension data.
        /// </summary>
        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="subID", DataFormat=DataFormat.TwosComplement)]
        public int subID
        {
            get
            {
                return this._subID;
            }
            set
            {
                this._subID = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
