/*
 * Protobuf message carrying an optional nested position, a float yaw and an integer id. The same
 * three values appear in CMsgCreateRegionObject, but there under field numbers 4, 5 and 2, so
 * bytes encoded as one type cannot be read as the other.
 */
using System;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name=@"CMsgCreateRegionObjectPos")]
    public class  CMsgCreateRegionObjectPos : IExtensible
    {
        private CCMsgVector3 _pos = null;
        [ProtoMember(1, IsRequired = false, Name=@"pos", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgVector3 pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// yaw is written after tag byte 0x15, (2 &lt;&lt; 3) | 5, as four fixed bytes; a yaw of 0
        /// is omitted.
        /// </summary>
        private float _yaw;
        [ProtoMember(2, IsRequired = false, Name=@"yaw", DataFormat = DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValueAttribute(default(float))]
        public float yaw
        {
            get { return _yaw; }
            set { _yaw = value; }
        }

        private int _id;
        [ProtoMember(3, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
