/*
 * Protobuf message combining an enum kind, an id, a name, a nested position message and a float
 * yaw. Enum, integer, string and float members equal to their declared defaults are skipped when
 * written, and pos is written only when it is set.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name=@"CMsgCreateRegionObject")]
    public class CMsgCreateRegionObject : IExtensible
    {
        /// <summary>
        /// The enum travels as its underlying integer in a varint, and a value equal to eROT_NONE
        /// is not written.
        /// </summary>
        private eRegionObjectType _type;
        [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(eRegionObjectType.eROT_NONE)]
        public eRegionObjectType type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _id;
        [ProtoMember(2, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _Name = "";
        [ProtoMember(3, IsRequired = false, Name=@"Name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Stays null when field 4 is absent from the received bytes, so readers must check it
        /// before use.
        /// </summary>
        private CCMsgVector3 _pos = null;
        [ProtoMember(4, IsRequired = false, Name=@"pos", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgVector3 pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// FixedSize stores the float in exactly four bytes after tag 0x2D, that is (5 &lt;&lt; 3)
        /// | 5; a yaw of 0 is not written at all.
        /// </summary>
        private float _yaw;
        [ProtoMember(5, IsRequired = false, Name=@"yaw", DataFormat = DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float yaw
        {
            get { return _yaw; }
            set { _yaw = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
