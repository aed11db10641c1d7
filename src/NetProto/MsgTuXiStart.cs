/*
 * Carries two unsigned identifiers, pl_guid under field 1 and target_guid under field 2. Either is
 * omitted while zero, so a reader cannot tell an explicit zero from an absent field.
 */
namespace NetProto
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;
    using ProtoBuf.Meta;

    [Serializable, ProtoContract(Name="MsgTuXiStart")]
    public class MsgTuXiStart : IExtensible
    {
        private IExtension extensionObject;
        private uint _pl_guid;
        private uint _target_guid;

        [ProtoMember(1, IsRequired=false, Name="pl_guid", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public uint pl_guid
        {
            get
            {
                return this._pl_guid;
            }
            set
            {
                this._pl_guid = value;
            }
        }

        /// <summary>
        /// Written as an unsigned varint of up to five bytes for the full uint range.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="target_guid", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public uint target_guid
        {
            get
            {
                return this._target_guid;
            }
            set
            {
                this._target_guid = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
