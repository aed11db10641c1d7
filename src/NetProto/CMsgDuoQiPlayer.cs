/*
 * Protobuf message holding per-player integers, two flags and a name, encoded as fields 1 to 12.
 * Each member is optional: integers at 0, flags at false and the name at "" are not written, and a
 * decoder leaves them at those same values, so a freshly built instance encodes to zero bytes.
 * CMsgDuoQiResult carries a list of these under its playerinfo field.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name=@"CMsgDuoQiPlayer")]
    public class  CMsgDuoQiPlayer : IExtensible
    {
        /// <summary>
        /// Field numbers, not property names, identify members on the wire; renumbering any of 1 to
        /// 12 would make existing encoded data decode into the wrong members.
        /// </summary>
        private int _playerid;
        [ProtoMember(1, IsRequired = false, Name=@"playerid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int playerid
        {
            get { return _playerid; }
            set { _playerid = value; }
        }

        /// <summary>
        /// Counts are sent as plain varints, so a killcount of 5 costs two bytes, tag 0x10 and
        /// value 0x05, while a negative count would cost eleven.
        /// </summary>
        private int _killcount;
        [ProtoMember(2, IsRequired = false, Name=@"killcount", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int killcount
        {
            get { return _killcount; }
            set { _killcount = value; }
        }

        private int _deadcount;
        [ProtoMember(3, IsRequired = false, Name=@"deadcount", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int deadcount
        {
            get { return _deadcount; }
            set { _deadcount = value; }
        }

        private int _hithelpercount;
        [ProtoMember(4, IsRequired = false, Name=@"hithelpercount", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int hithelpercount
        {
            get { return _hithelpercount; }
            set { _hithelpercount = value; }
        }

        private int _battleprizenum;
        [ProtoMember(5, IsRequired = false, Name=@"battleprizenum", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int battleprizenum
        {
            get { return _battleprizenum; }
            set { _battleprizenum = value; }
        }

        private int _teamid;
        [ProtoMember(6, IsRequired = false, Name=@"teamid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int teamid
        {
            get { return _teamid; }
            set { _teamid = value; }
        }

        private int _qizicount;
        [ProtoMember(7, IsRequired = false, Name=@"qizicount", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int qizicount
        {
            get { return _qizicount; }
            set { _qizicount = value; }
        }

        /// <summary>
        /// A bool is encoded as a varint 0 or 1; since false is the default, only true is written,
        /// as tag 0x40 followed by 0x01.
        /// </summary>
        private bool _bOnline;
        [ProtoMember(8, IsRequired = false, Name=@"bOnline", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool bOnline
        {
            get { return _bOnline; }
            set { _bOnline = value; }
        }

        /// <summary>
        /// Starts as "" so an absent field 9 reads back as an empty string; when present the text
        /// is written as UTF-8 after tag 0x4A and a length prefix.
        /// </summary>
        private string _playername = "";
        [ProtoMember(9, IsRequired = false, Name=@"playername", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string playername
        {
            get { return _playername; }
            set { _playername = value; }
        }

        /// <summary>
        /// Field 10 still has a one-byte tag, 0x50, as every field number up to 15 does; numbers
        /// from 16 upward would need two tag bytes.
        /// </summary>
        private int _playerres;
        [ProtoMember(10, IsRequired = false, Name=@"playerres", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int playerres
        {
            get { return _playerres; }
            set { _playerres = value; }
        }

        /// <summary>
        /// Only true is sent, so false and absent decode alike.
        /// </summary>
        private bool _isfirstwin;
        [ProtoMember(11, IsRequired = false, Name=@"isfirstwin", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isfirstwin
        {
            get { return _isfirstwin; }
            set { _isfirstwin = value; }
        }

        private int _wujiangstar;
        [ProtoMember(12, IsRequired = false, Name=@"wujiangstar", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int wujiangstar
        {
            get { return _wujiangstar; }
            set { _wujiangstar = value; }
        }
        /// <summary>
        /// Holds fields this class has no member for, so bytes from a sender with more fields
        /// survive a decode and re-encode; it stays null until an extension is requested with
        /// createIfMissing set.
        /// </summary>
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
