/*
 * Defines protobuf-net message contracts for union features: invitations, support requests,
 * buildings, logs, recruiting and union settings. Each class is a plain data holder, and its
 * ProtoMember numbers fix the wire layout. The list and log classes nest the single-item classes:
 * MsgSupportList carries MsgSupport entries, each MsgSupport carries MsgPlayerSupportCnt entries,
 * and MsgUnionLog carries optional building, job and support records. A scalar field whose value
 * equals its DefaultValue is left off the wire, so a freshly constructed message serializes to an
 * empty body. Each class keeps an extension object, so fields it does not declare are kept when a
 * message is read and written again.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;



namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgInviteJionUnion")]
    public partial class MsgInviteJionUnion : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The parameterless constructor lets protobuf-net create the instance before it fills
        /// fields from the stream. Every field starts at its declared default, so any field absent
        /// from the input keeps that default after a read.
        /// </summary>
        public MsgInviteJionUnion() {}
        
        /// <summary>
        /// Field 1 is written only when non-zero. For a uint, TwosComplement is a plain varint with
        /// no sign handling, so a guid of 300 goes out as the two bytes 0xAC 0x02 after its tag,
        /// and a guid of 0 is not written at all.
        /// </summary>
        private uint _pl_guid = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pl_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint pl_guid
        {
            get { return _pl_guid; }
            set { _pl_guid = value; }
        }

        /// <summary>
        /// Strings start as "" rather than null, so a message that never carried field 2 still
        /// returns "" from the getter. Because "" also matches the DefaultValue, an empty name is
        /// not sent.
        /// </summary>
        private string _pl_name = "";
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"pl_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string pl_name
        {
            get { return _pl_name; }
            set { _pl_name = value; }
        }

        /// <summary>
        /// Field 3 follows the same rule as pl_name: it defaults to "" and is omitted on the wire
        /// when empty.
        /// </summary>
        private string _u_name = "";
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"u_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string u_name
        {
            get { return _u_name; }
            set { _u_name = value; }
        }

        #region Implements Extensible
        /// <summary>
        /// Holds the fields from the stream whose numbers this class does not declare.
        /// Extensible.GetExtensionObject creates the holder only when createIfMissing is true, so a
        /// message that never met an unknown field keeps this null.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This method is implemented explicitly, so it can be reached only through an IExtensible
        /// reference. protobuf-net calls it that way while reading and writing.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgAgreeJionUnion")]
    public partial class MsgAgreeJionUnion : global::ProtoBuf.IExtensible
    {
        public MsgAgreeJionUnion() {}
        
        /// <summary>
        /// false is the default and is omitted, so on read a refusal looks the same as an absent
        /// field. true is written as the single varint 1.
        /// </summary>
        private bool _is_agree = default(bool);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"is_agree", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_agree
        {
            get { return _is_agree; }
            set { _is_agree = value; }
        }

        /// <summary>
        /// Field 2 is an unsigned plain varint, omitted when 0. Nothing in this class checks that
        /// inviter_guid matches any pl_guid sent in MsgInviteJionUnion.
        /// </summary>
        private uint _inviter_guid = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"inviter_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint inviter_guid
        {
            get { return _inviter_guid; }
            set { _inviter_guid = value; }
        }

        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgPlayerSupportCnt")]
    public partial class MsgPlayerSupportCnt : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Serves as one entry of MsgSupport.player_support_list. Each entry is written as a
        /// length-delimited sub-message inside field 9 of its parent.
        /// </summary>
        public MsgPlayerSupportCnt() {}
        
        /// <summary>
        /// Field 1 is an unsigned plain varint and is omitted when 0.
        /// </summary>
        private uint _player_guid = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"player_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint player_guid
        {
            get { return _player_guid; }
            set { _player_guid = value; }
        }

        /// <summary>
        /// Field 2 is the same: an unsigned varint omitted when 0, so a zero count leaves the entry
        /// holding only its guid.
        /// </summary>
        private uint _support_card_cnt = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"support_card_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint support_card_cnt
        {
            get { return _support_card_cnt; }
            set { _support_card_cnt = value; }
        }

        /// <summary>
        /// Unlike the two uint fields above it, this signed field uses ZigZag. ZigZag maps 0 to 0,
        /// -1 to 1 and 1 to 2, so a small negative value stays one byte. A reader must decode field
        /// 3 as sint32, not int32.
        /// </summary>
        private int _support_card_pinzhi = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"support_card_pinzhi", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int support_card_pinzhi
        {
            get { return _support_card_pinzhi; }
            set { _support_card_pinzhi = value; }
        }

        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgSupport")]
    public partial class MsgSupport : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each MsgSupport carries scalar details plus a nested list of MsgPlayerSupportCnt
        /// entries. It is itself carried as an entry of MsgSupportList.support_list.
        /// </summary>
        public MsgSupport() {}
        
        /// <summary>
        /// This player_guid is declared int with TwosComplement, while MsgPlayerSupportCnt declares
        /// its player_guid as uint. Non-negative values encode the same way in both, but a negative
        /// int here is written as a ten-byte varint.
        /// </summary>
        private int _player_guid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"player_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int player_guid
        {
            get { return _player_guid; }
            set { _player_guid = value; }
        }

        /// <summary>
        /// Field 2 defaults to "" and is omitted when empty.
        /// </summary>
        private string _player_name = "";
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string player_name
        {
            get { return _player_name; }
            set { _player_name = value; }
        }

        /// <summary>
        /// Field 3 is a 64-bit unsigned plain varint and is omitted when 0. This class applies no
        /// unit or range to it.
        /// </summary>
        private ulong _start_request_time = default(ulong);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"start_request_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong start_request_time
        {
            get { return _start_request_time; }
            set { _start_request_time = value; }
        }

        /// <summary>
        /// Here wj_index uses TwosComplement, whereas MsgUnionLogSupport.wj_index uses ZigZag. The
        /// same value therefore encodes differently in the two messages: 3 is the byte 3 here but
        /// the byte 6 there.
        /// </summary>
        private int _wj_index = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"wj_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wj_index
        {
            get { return _wj_index; }
            set { _wj_index = value; }
        }

        /// <summary>
        /// need_count and support_count are independent fields. Nothing in this class keeps
        /// support_count at or below need_count, and both are omitted when 0.
        /// </summary>
        private int _need_count = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"need_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int need_count
        {
            get { return _need_count; }
            set { _need_count = value; }
        }

        private int _support_count = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"support_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int support_count
        {
            get { return _support_count; }
            set { _support_count = value; }
        }

        /// <summary>
        /// Only true is written. A request that has not timed out sends nothing for field 7.
        /// </summary>
        private bool _is_timed_out = default(bool);
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"is_timed_out", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_timed_out
        {
            get { return _is_timed_out; }
            set { _is_timed_out = value; }
        }

        /// <summary>
        /// Field 8 is an unsigned plain varint and is omitted when 0. It is separate from
        /// player_guid in field 1, which is signed.
        /// </summary>
        private uint _support_player_guid = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"support_player_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint support_player_guid
        {
            get { return _support_player_guid; }
            set { _support_player_guid = value; }
        }

        /// <summary>
        /// The repeated field 9 has only a getter, so protobuf-net adds each decoded
        /// MsgPlayerSupportCnt to this existing list. Merging into an instance that already holds
        /// entries therefore appends rather than replaces. An empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgPlayerSupportCnt> _player_support_list = new global::System.Collections.Generic.List<MsgPlayerSupportCnt>();
        [global::ProtoBuf.ProtoMemberAttribute(9, Name=@"player_support_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgPlayerSupportCnt> player_support_list
        {
            // The same list instance is returned every time, so callers fill it with Add or Clear
            // it. The property cannot be swapped for another list.
            get { return _player_support_list; }
        }
    
        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgSupportList")]
    public partial class MsgSupportList : global::ProtoBuf.IExtensible
    {
        public MsgSupportList() {}
 
        /// <summary>
        /// support_list is read-only in the same way as player_support_list: decoded MsgSupport
        /// entries are appended in stream order, and an empty list produces an empty message.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgSupport> _support_list = new global::System.Collections.Generic.List<MsgSupport>();
        [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"support_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgSupport> support_list
        {
            get { return _support_list; }
        }
    
        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUnionBuildingInfo")]
    public partial class MsgUnionBuildingInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Describes one building. Instances travel inside MsgUnionBuildingList.building_list.
        /// </summary>
        public MsgUnionBuildingInfo() {}
        
        /// <summary>
        /// The enum travels as its integer through a plain varint. E_UBT_NONE is the default, so a
        /// building of that type sends no field 1.
        /// </summary>
        private EUnionBuildingType _type = EUnionBuildingType.E_UBT_NONE;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(EUnionBuildingType.E_UBT_NONE)]
        public EUnionBuildingType type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Field 2 is ZigZag-encoded, so a level of 1 is written as the byte 2. A reader must
        /// decode field 2 as sint32.
        /// </summary>
        private int _level = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// Field 3 is ZigZag like level, and a value of 0 is omitted. This class gives the time no
        /// unit.
        /// </summary>
        private int _upgrade_time = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"upgrade_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int upgrade_time
        {
            get { return _upgrade_time; }
            set { _upgrade_time = value; }
        }

        /// <summary>
        /// curExp uses ZigZag, but MsgUnionBuildingInvest.building_cur_exp uses TwosComplement. An
        /// exp of 64 is therefore the two bytes 0x80 0x01 here and the single byte 0x40 there.
        /// </summary>
        private int _curExp = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"curExp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int curExp
        {
            get { return _curExp; }
            set { _curExp = value; }
        }

        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUnionBuildingList")]
    public partial class MsgUnionBuildingList : global::ProtoBuf.IExtensible
    {
        public MsgUnionBuildingList() {}
        
        /// <summary>
        /// Repeated field 1 is appended into on read and omitted when empty. Entries keep stream
        /// order, and duplicates of one building type are kept as separate entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgUnionBuildingInfo> _building_list = new global::System.Collections.Generic.List<MsgUnionBuildingInfo>();
        [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"building_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgUnionBuildingInfo> building_list
        {
            get { return _building_list; }
        }
    
        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUnionBuildingInvest")]
    public partial class MsgUnionBuildingInvest : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Records one investment, with its own time stamp. It is carried in
        /// MsgUnionLog.build_invest.
        /// </summary>
        public MsgUnionBuildingInvest() {}
        
        /// <summary>
        /// Field 1 is a 64-bit unsigned plain varint and is omitted when 0.
        /// </summary>
        private ulong _log_time_stamp = default(ulong);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"log_time_stamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong log_time_stamp
        {
            get { return _log_time_stamp; }
            set { _log_time_stamp = value; }
        }

        /// <summary>
        /// Although this field is named an index, it holds an EUnionBuildingType. E_UBT_NONE is
        /// omitted on the wire.
        /// </summary>
        private EUnionBuildingType _building_index = EUnionBuildingType.E_UBT_NONE;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"building_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(EUnionBuildingType.E_UBT_NONE)]
        public EUnionBuildingType building_index
        {
            get { return _building_index; }
            set { _building_index = value; }
        }

        /// <summary>
        /// Field 3 is a bool, and only true is written.
        /// </summary>
        private bool _is_jinbi = default(bool);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"is_jinbi", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_jinbi
        {
            get { return _is_jinbi; }
            set { _is_jinbi = value; }
        }

        /// <summary>
        /// Field 4 is a signed TwosComplement varint. A negative value would be written as ten
        /// bytes, while 0 is omitted.
        /// </summary>
        private int _building_cur_exp = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"building_cur_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int building_cur_exp
        {
            get { return _building_cur_exp; }
            set { _building_cur_exp = value; }
        }

        /// <summary>
        /// Field 5 is ZigZag-encoded, so today's count of 2 is written as the byte 4.
        /// </summary>
        private int _invest_cnt_today = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"invest_cnt_today", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int invest_cnt_today
        {
            get { return _invest_cnt_today; }
            set { _invest_cnt_today = value; }
        }

        /// <summary>
        /// This player_guid is ZigZag-encoded, unlike the TwosComplement player_guid fields
        /// elsewhere in this namespace. A guid of 5 is written as 10, so readers must decode field
        /// 6 as sint32.
        /// </summary>
        private int _player_guid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"player_guid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int player_guid
        {
            get { return _player_guid; }
            set { _player_guid = value; }
        }

        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUnionBuildingSpeedUp")]
    public partial class MsgUnionBuildingSpeedUp : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds the building type and a 64-bit time for a speed-up record. It is carried in
        /// MsgUnionLog.build_speed_up.
        /// </summary>
        public MsgUnionBuildingSpeedUp() {}
        
        /// <summary>
        /// The enum is written as a plain varint and omitted when it is E_UBT_NONE.
        /// </summary>
        private EUnionBuildingType _building_index = EUnionBuildingType.E_UBT_NONE;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"building_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(EUnionBuildingType.E_UBT_NONE)]
        public EUnionBuildingType building_index
        {
            get { return _building_index; }
            set { _building_index = value; }
        }

        /// <summary>
        /// Field 2 is an unsigned 64-bit varint and is omitted when 0. This class gives it no unit.
        /// </summary>
        private ulong _last_time = default(ulong);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"last_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong last_time
        {
            get { return _last_time; }
            set { _last_time = value; }
        }

        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUnionBuildingLevelUp")]
    public partial class MsgUnionBuildingLevelUp : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Pairs a building type with a level. Both are plain varints that are omitted at their
        /// defaults.
        /// </summary>
        public MsgUnionBuildingLevelUp() {}
        
        private EUnionBuildingType _building_index = EUnionBuildingType.E_UBT_NONE;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"building_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(EUnionBuildingType.E_UBT_NONE)]
        public EUnionBuildingType building_index
        {
            get { return _building_index; }
            set { _building_index = value; }
        }

        /// <summary>
        /// cur_level uses TwosComplement, while MsgUnionBuildingInfo.level uses ZigZag. Code
        /// converting between the two classes copies the int value, and each class encodes it in
        /// its own way.
        /// </summary>
        private int _cur_level = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"cur_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cur_level
        {
            get { return _cur_level; }
            set { _cur_level = value; }
        }

        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUnionLogChangeJob")]
    public partial class MsgUnionLogChangeJob : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds the two player names and the new job for a job change. It is carried in
        /// MsgUnionLog.change_job.
        /// </summary>
        public MsgUnionLogChangeJob() {}
        
        /// <summary>
        /// Both name fields default to "" and are omitted when empty.
        /// </summary>
        private string _src_player_name = "";
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"src_player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string src_player_name
        {
            get { return _src_player_name; }
            set { _src_player_name = value; }
        }

        private string _target_player_name = "";
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"target_player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string target_player_name
        {
            get { return _target_player_name; }
            set { _target_player_name = value; }
        }

        /// <summary>
        /// EUJ_NONE is the default, so a change to EUJ_NONE sends no field 3 and reads back the
        /// same as an absent field.
        /// </summary>
        private EUnionJob _new_job = EUnionJob.EUJ_NONE;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"new_job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(EUnionJob.EUJ_NONE)]
        public EUnionJob new_job
        {
            get { return _new_job; }
            set { _new_job = value; }
        }

        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUnionLogSupport")]
    public partial class MsgUnionLogSupport : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds the two names, a card count and wj_index for a support record. It is carried in
        /// MsgUnionLog.support.
        /// </summary>
        public MsgUnionLogSupport() {}
        
        /// <summary>
        /// Fields 1 and 2 are strings that default to "" and are omitted when empty.
        /// </summary>
        private string _supportor = "";
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"supportor", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string supportor
        {
            get { return _supportor; }
            set { _supportor = value; }
        }

        private string _requester = "";
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"requester", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string requester
        {
            get { return _requester; }
            set { _requester = value; }
        }

        /// <summary>
        /// Field 3 is ZigZag-encoded, so a count of 3 is written as the byte 6.
        /// </summary>
        private int _card_cnt = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"card_cnt", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int card_cnt
        {
            get { return _card_cnt; }
            set { _card_cnt = value; }
        }

        /// <summary>
        /// This wj_index is ZigZag, while MsgSupport.wj_index is TwosComplement. Copying the number
        /// between the two classes is fine, but the bytes on the wire differ.
        /// </summary>
        private int _wj_index = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"wj_index", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wj_index
        {
            get { return _wj_index; }
            set { _wj_index = value; }
        }

        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUnionLog")]
    public partial class MsgUnionLog : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A single log entry combines a text, a time stamp and up to four optional nested records.
        /// </summary>
        public MsgUnionLog() {}
        
        /// <summary>
        /// Field 1 defaults to "" and is omitted when empty.
        /// </summary>
        private string _common_msg = "";
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"common_msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string common_msg
        {
            get { return _common_msg; }
            set { _common_msg = value; }
        }

        /// <summary>
        /// Field 2 is an unsigned 64-bit varint and is omitted when 0. It is independent of
        /// MsgUnionBuildingInvest.log_time_stamp, which may also be set.
        /// </summary>
        private ulong _log_time_stamp = default(ulong);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"log_time_stamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong log_time_stamp
        {
            get { return _log_time_stamp; }
            set { _log_time_stamp = value; }
        }

        /// <summary>
        /// The nested message fields start null and are written only when set. After a read, each
        /// one present in the stream is non-null, so a reader tests for null to learn which records
        /// an entry carries. Nothing in this class stops more than one from being set.
        /// </summary>
        private MsgUnionBuildingInvest _build_invest = null;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"build_invest", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgUnionBuildingInvest build_invest
        {
            get { return _build_invest; }
            set { _build_invest = value; }
        }

        /// <summary>
        /// Written as a length-delimited sub-message in field 4 when not null.
        /// </summary>
        private MsgUnionBuildingSpeedUp _build_speed_up = null;
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"build_speed_up", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgUnionBuildingSpeedUp build_speed_up
        {
            get { return _build_speed_up; }
            set { _build_speed_up = value; }
        }

        /// <summary>
        /// Written as a sub-message in field 5 when not null. An empty MsgUnionLogChangeJob still
        /// produces a zero-length field 5, and reading it back yields a non-null object.
        /// </summary>
        private MsgUnionLogChangeJob _change_job = null;
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"change_job", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgUnionLogChangeJob change_job
        {
            get { return _change_job; }
            set { _change_job = value; }
        }

        /// <summary>
        /// Written as a sub-message in field 6 when not null. It follows the same presence rule as
        /// the other three nested fields.
        /// </summary>
        private MsgUnionLogSupport _support = null;
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"support", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgUnionLogSupport support
        {
            get { return _support; }
            set { _support = value; }
        }

        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUnionLogList")]
    public partial class MsgUnionLogList : global::ProtoBuf.IExtensible
    {
        public MsgUnionLogList() {}
        
        /// <summary>
        /// Repeated field 1 keeps log entries in stream order. On read, entries are appended to
        /// this existing list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgUnionLog> _union_log_list = new global::System.Collections.Generic.List<MsgUnionLog>();
        [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"union_log_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgUnionLog> union_log_list
        {
            get { return _union_log_list; }
        }
    
        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUnionRecruitMemberInfo")]
    public partial class MsgUnionRecruitMemberInfo : global::ProtoBuf.IExtensible
    {
        public MsgUnionRecruitMemberInfo() {}
        
        /// <summary>
        /// E_URMET_SUCCESS is both 0 and the default, so a success response serializes to an empty
        /// body, and an empty body reads back as success.
        /// </summary>
        private MsgUnionRecruitMemberInfo.E_UnionRecruitMember_ErrorType _error_type = MsgUnionRecruitMemberInfo.E_UnionRecruitMember_ErrorType.E_URMET_SUCCESS;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"error_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MsgUnionRecruitMemberInfo.E_UnionRecruitMember_ErrorType.E_URMET_SUCCESS)]
        public MsgUnionRecruitMemberInfo.E_UnionRecruitMember_ErrorType error_type
        {
            get { return _error_type; }
            set { _error_type = value; }
        }

        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion

        #region Nested Types
        /// <summary>
        /// ProtoEnum Name and Value pin each member to its proto name and wire number. Renaming or
        /// reordering the C# members keeps the encoding unchanged as long as each Value stays the
        /// same.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"E_UnionRecruitMember_ErrorType")]
        public enum E_UnionRecruitMember_ErrorType
        {
            [global::ProtoBuf.ProtoEnum(Name=@"E_URMET_SUCCESS", Value=0)]
            E_URMET_SUCCESS = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"E_URMET_IN_CD", Value=1)]
            E_URMET_IN_CD = 1
        }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgModifyUnionIconAndName")]
    public partial class CCMsgModifyUnionIconAndName : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Carries the icon in field 1 and the name in field 2. CCMsgRequestCreateUnion uses the
        /// opposite numbering for the same two values.
        /// </summary>
        public CCMsgModifyUnionIconAndName() {}
        
        /// <summary>
        /// The proto name comes from the Name value in the attribute, not from the property's
        /// casing. Only the number 1 is sent on the wire.
        /// </summary>
        private string _UnionIcon = "";
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"UnionIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string UnionIcon
        {
            get { return _UnionIcon; }
            set { _UnionIcon = value; }
        }

        /// <summary>
        /// Field 2 defaults to "" and is omitted when empty.
        /// </summary>
        private string _union_name = "";
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"union_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string union_name
        {
            get { return _union_name; }
            set { _union_name = value; }
        }

        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgModifyUnionJoinLimit")]
    public partial class CCMsgModifyUnionJoinLimit : global::ProtoBuf.IExtensible
    {
        public CCMsgModifyUnionJoinLimit() {}
        
        /// <summary>
        /// The default is EUJT_INVALID, so a JoinType left unset sends nothing and reads back as
        /// EUJT_INVALID.
        /// </summary>
        private EUnionJoinType _JoinType = EUnionJoinType.EUJT_INVALID;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"JoinType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(EUnionJoinType.EUJT_INVALID)]
        public EUnionJoinType JoinType
        {
            get { return _JoinType; }
            set { _JoinType = value; }
        }

        /// <summary>
        /// Field 2 is a signed TwosComplement varint, and 0 is omitted. A negative level would take
        /// ten bytes.
        /// </summary>
        private int _JoinLevel = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"JoinLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int JoinLevel
        {
            get { return _JoinLevel; }
            set { _JoinLevel = value; }
        }

        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgRequestCreateUnion")]
    public partial class CCMsgRequestCreateUnion : global::ProtoBuf.IExtensible
    {
        public CCMsgRequestCreateUnion() {}
        
        /// <summary>
        /// Here the name is field 1 and the icon is field 2, which is reversed from
        /// CCMsgModifyUnionIconAndName. Bytes from one class decoded as the other would therefore
        /// swap the two strings.
        /// </summary>
        private string _UnionName = "";
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"UnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string UnionName
        {
            get { return _UnionName; }
            set { _UnionName = value; }
        }

        /// <summary>
        /// Field 2 defaults to "" and is omitted when empty.
        /// </summary>
        private string _UnionIcon = "";
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"UnionIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string UnionIcon
        {
            get { return _UnionIcon; }
            set { _UnionIcon = value; }
        }

        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgUnionFuzzyName")]
    public partial class CCMsgUnionFuzzyName : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Carries a name string and a page_count.
        /// </summary>
        public CCMsgUnionFuzzyName() {}
        
        /// <summary>
        /// Field 1 defaults to "" and is omitted when empty, so an empty search text sends no field
        /// 1.
        /// </summary>
        private string _UnionName = "";
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"UnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string UnionName
        {
            get { return _UnionName; }
            set { _UnionName = value; }
        }

        /// <summary>
        /// Field 2 is a signed TwosComplement varint, and 0 is omitted. This class gives page_count
        /// no lower or upper bound.
        /// </summary>
        private int _page_count = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"page_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int page_count
        {
            get { return _page_count; }
            set { _page_count = value; }
        }

        #region Implements Extensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
