/*
 * Protobuf message of four optional integers, each a varint omitted when 0. MsgPlayerExitActRegion
 * carries a list of these under its task field.
 */
using System;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name=@"CMsgUpdateOneUnionTask")]
    public class  CMsgUpdateOneUnionTask : IExtensible
    {
        private int _taskid;
        [ProtoMember(1, IsRequired = false, Name=@"taskid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int taskid
        {
            get { return _taskid; }
            set { _taskid = value; }
        }

        /// <summary>
        /// A count of 0 is not transmitted, so the receiver cannot tell an explicit zero from a
        /// missing value; a count of 128 takes two value bytes, 0x80 0x01.
        /// </summary>
        private int _count;
        [ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        private int _playerid;
        [ProtoMember(3, IsRequired = false, Name=@"playerid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int playerid
        {
            get { return _playerid; }
            set { _playerid = value; }
        }

        /// <summary>
        /// The tag byte for this field is 0x20, that is (4 &lt;&lt; 3) | 0.
        /// </summary>
        private int _roomtype;
        [ProtoMember(4, IsRequired = false, Name=@"roomtype", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int roomtype
        {
            get { return _roomtype; }
            set { _roomtype = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
