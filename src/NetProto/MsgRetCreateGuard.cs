/*
 * Replies with two unsigned varints: guard_count under field 1 and fight_v under field 2. Both are
 * omitted while zero, so a reply with both at zero is an empty message.
 */
namespace NetProto
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;
    using ProtoBuf.Meta;

    [Serializable, ProtoContract(Name="MsgRetCreateGuard")]
    public class MsgRetCreateGuard : IExtensible
    {
        private IExtension extensionObject;
        private uint _guard_count;
        private uint _fight_v;

        [ProtoMember(1, IsRequired=false, Name="guard_count", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public uint guard_count
        {
            get
            {
                return this._guard_count;
            }
            set
            {
                this._guard_count = value;
            }
        }

        /// <summary>
        /// Unsigned here, unlike the signed fight_v in the request; values above 2147483647 fit
        /// here but not there.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="fight_v", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public uint fight_v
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

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
