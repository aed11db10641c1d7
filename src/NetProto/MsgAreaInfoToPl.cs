/*
 * Carries two identifiers as a protobuf-net message: u_guid as a signed int under field 1 and
 * p_guid as an unsigned int under field 3. No member of this class uses field number 2.
 */
namespace NetProto
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;
    using ProtoBuf.Meta;

    [Serializable, ProtoContract(Name="MsgAreaInfoToPl")]
    public class MsgAreaInfoToPl : IExtensible
    {
        private IExtension extensionObject;
        private int _u_guid;
        private uint _p_guid;

        [ProtoMember(1, IsRequired=false, Name="u_guid", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int u_guid
        {
            get
            {
                return this._u_guid;
            }
            set
            {
                this._u_guid = value;
            }
        }

        /// <summary>
        /// Written as an unsigned varint, so a value such as 3000000000 still fits and takes five
        /// bytes; zero is the default and is not written.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="p_guid", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public uint p_guid
        {
            get
            {
                return this._p_guid;
            }
            set
            {
                this._p_guid = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
