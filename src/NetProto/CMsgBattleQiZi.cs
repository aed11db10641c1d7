/*
 * Protobuf message of three optional integers, each sent as a varint. A member holding 0 is
 * omitted from the encoding and the decoder leaves it at 0, so zero and absent cannot be told
 * apart.
 */
using System;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name=@"CMsgBattleQiZi")]
    public class  CMsgBattleQiZi : IExtensible
    {
        /// <summary>
        /// TwosComplement writes a plain varint: an id of 300 takes two value bytes, 0xAC 0x02,
        /// after the tag byte 0x08, while any negative value takes ten.
        /// </summary>
        private int _id;
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _playerid;
        [ProtoMember(2, IsRequired = false, Name=@"playerid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int playerid
        {
            get { return _playerid; }
            set { _playerid = value; }
        }

        private int _guid;
        [ProtoMember(3, IsRequired = false, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
