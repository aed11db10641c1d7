/*
 * Protobuf message describing one object by id, nested position, float yaw, an enum state, an
 * integer union id and two strings. CMsgAllRegionObjcet sends a list of these. Members at their
 * declared defaults are not written, and pos stays null when absent.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name=@"CMsgRegionObject")]
    public class  CMsgRegionObject : IExtensible
    {
        private int _id;
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Null unless the sender supplied field 2, so a reader must check it before reading
        /// coordinates.
        /// </summary>
        private CCMsgVector3 _pos = null;
        [ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public CCMsgVector3 pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// Fixed four-byte float written after tag 0x1D, that is (3 &lt;&lt; 3) | 5.
        /// </summary>
        private float _yaw;
        [ProtoMember(3, IsRequired = false, Name=@"yaw", DataFormat = DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValueAttribute(default(float))]
        public float yaw
        {
            get { return _yaw; }
            set { _yaw = value; }
        }

        /// <summary>
        /// Sent as the enum's underlying integer in a varint; a value equal to ROS_NONE is left
        /// out.
        /// </summary>
        private RegionObjectState _state;
        [ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(RegionObjectState.ROS_NONE)]
        public RegionObjectState state
        {
            get { return _state; }
            set { _state = value; }
        }

        private int _unionid;
        [ProtoMember(5, IsRequired = false, Name=@"unionid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int unionid
        {
            get { return _unionid; }
            set { _unionid = value; }
        }

        /// <summary>
        /// Both this string and unionname start as "" so absent fields 6 and 7 read back empty
        /// rather than null.
        /// </summary>
        private string _oriname = "";
        [ProtoMember(6, IsRequired = false, Name=@"oriname", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string oriname
        {
            get { return _oriname; }
            set { _oriname = value; }
        }

        private string _unionname = "";
        [ProtoMember(7, IsRequired = false, Name=@"unionname", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string unionname
        {
            get { return _unionname; }
            set { _unionname = value; }
        }
        /// <summary>
        /// Extension store for unrecognized fields; Extensible.GetExtensionObject creates it
        /// lazily, and only when createIfMissing is true.
        /// </summary>
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
