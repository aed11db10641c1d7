/*
 * Requests a guard with four optional values under fields 1 to 4: a signed fight_v, and unsigned
 * pl_guid, union_guid and pos. Each is omitted while it is zero.
 */
namespace NetProto
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;
    using ProtoBuf.Meta;

    [Serializable, ProtoContract(Name="MsgReqCreateGuard")]
    public class MsgReqCreateGuard : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Signed here, while MsgRetCreateGuard.fight_v is unsigned; carrying a value across needs
        /// a cast.
        /// </summary>
        private int _fight_v;
        private uint _pl_guid;
        /// <summary>
        /// Unsigned like MsgOreUnion.guid, so the two can be compared or copied without conversion.
        /// </summary>
        private uint _union_guid;
        /// <summary>
        /// Unsigned here but int in MsgOreUnion.pos; a negative pos cannot be sent in this field.
        /// </summary>
        private uint _pos;

        [ProtoMember(1, IsRequired=false, Name="fight_v", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int fight_v
        {
            get
            {
                return this._fight_v;
            }
            set
            {
                this._fight_v = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="pl_guid", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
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

        [DefaultValue((long) 0L), ProtoMember(3, IsRequired=false, Name="union_guid", DataFormat=DataFormat.TwosComplement)]
        public uint union_guid
        {
            get
            {
                return this._union_guid;
            }
            set
            {
                this._union_guid = value;
            }
        }

        [ProtoMember(4, IsRequired=false, Name="pos", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public uint pos
        {
            get
            {
                return this._pos;
            }
            set
            {
                this._pos = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
