/*
 * Declares the protobuf-net message contracts for player data and activity traffic in the NetProto
 * namespace. MsgPlayerBase carries per-player state and nests one MsgPlayerActCommon. MsgActProtos
 * is an envelope holding an activity type plus optional sub-messages, one of which is
 * MsgShiLianClientProto, which in turn holds further optional sub-messages such as
 * MsgShiLianCalTime and MsgShiLianGetPersonalFirstPrize. The wire layout comes from each member's
 * ProtoMember tag and DataFormat, not from the order of declaration or the C# names, so both ends
 * must agree on the tag numbers. Every class keeps an extension object so that unknown fields
 * survive a read and re-write.
 */
namespace NetProto {

  /// <summary>
  /// Contract registered under the message name given in ProtoContract; tags 1 to 15 are used here,
  /// so every key in this message fits in one byte. It travels nested inside MsgPlayerBase at tag
  /// 2, but can also be serialized on its own.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgPlayerActCommon")]
  public class MsgPlayerActCommon : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net creates instances through this parameterless constructor before filling in
    /// fields, so the field initializers decide what an absent optional field reads back as.
    /// </summary>
    public MsgPlayerActCommon() {}
    
    /// <summary>
    /// An optional field with DefaultValue 0: a value of 0 is not written, and a reader that sees
    /// no tag 1 keeps the initializer's 0, so both cases look the same to the receiver.
    /// </summary>
    private int _magic_num = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"magic_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int magic_num
    {
      get { return _magic_num; }
      set { _magic_num = value; }
    }

    private uint _res_id;
    /// <summary>
    /// IsRequired makes the serializer write this field even when it is 0, so res_id = 0 still
    /// costs a one-byte key plus a one-byte varint, unlike the optional fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"res_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint res_id
    {
      get { return _res_id; }
      set { _res_id = value; }
    }

    private uint _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level
    {
      get { return _level; }
      set { _level = value; }
    }

    private uint _vip;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"vip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint vip
    {
      get { return _vip; }
      set { _vip = value; }
    }

    /// <summary>
    /// A repeated field exposed only through a getter over a readonly list, so it is never null.
    /// Deserialization adds each incoming element to this list, and callers fill it with Add rather
    /// than by assigning a new list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CMsgGoods> _goods = new global::System.Collections.Generic.List<CMsgGoods>();
    [global::ProtoBuf.ProtoMember(5, Name=@"goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CMsgGoods> goods
    {
      get { return _goods; }
    }

    private uint _rmb;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"rmb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint rmb
    {
      get { return _rmb; }
      set { _rmb = value; }
    }

    private uint _realrmb;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"realrmb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint realrmb
    {
      get { return _realrmb; }
      set { _realrmb = value; }
    }

    /// <summary>
    /// A required string with no initializer, so it is null until assigned, unlike server_name,
    /// which starts as an empty string.
    /// </summary>
    private string _union_name;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"union_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string union_name
    {
      get { return _union_name; }
      set { _union_name = value; }
    }

    /// <summary>
    /// The enum is carried on the wire as a varint of its underlying integer value, so changing the
    /// numeric values of STRINGTABLE_LANGUAGE members changes what both ends read.
    /// </summary>
    private STRINGTABLE_LANGUAGE _language;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public STRINGTABLE_LANGUAGE language
    {
      get { return _language; }
      set { _language = value; }
    }

    private int _team_id;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"team_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int team_id
    {
      get { return _team_id; }
      set { _team_id = value; }
    }

    /// <summary>
    /// The initializer "" and DefaultValue("") must stay equal. An empty name is omitted on write
    /// and read back from the initializer; if the two differed, a round trip would silently change
    /// the value.
    /// </summary>
    private string _server_name = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"server_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string server_name
    {
      get { return _server_name; }
      set { _server_name = value; }
    }

    private int _fight_value = default(int);
    /// <summary>
    /// TwosComplement encodes a signed int as a plain varint, so a negative fight_value takes ten
    /// bytes on the wire, while small positive values take one or two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"fight_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fight_value
    {
      get { return _fight_value; }
      set { _fight_value = value; }
    }

    private string _name;
    /// <summary>
    /// Tag 13 is declared after tags 11 and 12, but only the tag number matters for the wire
    /// format, so moving declarations around changes nothing as long as the tags stay the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    private uint _union_guid = default(uint);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"union_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint union_guid
    {
      get { return _union_guid; }
      set { _union_guid = value; }
    }

    private int _tou_xiang_kuang = default(int);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"tou_xiang_kuang", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int tou_xiang_kuang
    {
      get { return _tou_xiang_kuang; }
      set { _tou_xiang_kuang = value; }
    }
    /// <summary>
    /// Holds fields whose tags this class does not declare, so a message read from a newer peer can
    /// be written again without losing them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Implemented explicitly, so it is reachable only through the IExtensible interface. The
    /// library helper creates the backing extension lazily when createIfMissing is true and
    /// otherwise may return the current (possibly null) object.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Player-state contract using tags 1, 2, 10, 11, 20 to 28, 30, 36 to 43 and 50 to 63. Only tags
  /// 1 and 2 fit a one-byte key; all the others need a two-byte key, because tags from 16 to 2047
  /// do.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgPlayerBase")]
  public class MsgPlayerBase : global::ProtoBuf.IExtensible
  {
    public MsgPlayerBase() {}
    
    /// <summary>
    /// Optional with default 0, so a player whose guid is 0 sends no tag 1 at all.
    /// </summary>
    private uint _guid = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    /// <summary>
    /// A nested message that starts as null and is not written while null. Readers must null-check
    /// it, because a sender that never assigned it produces a payload with no tag 2.
    /// </summary>
    private MsgPlayerActCommon _act_common = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"act_common", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgPlayerActCommon act_common
    {
      get { return _act_common; }
      set { _act_common = value; }
    }

    private int _kw_fight = default(int);
    /// <summary>
    /// The tag numbers in this class are not contiguous. A new member needs a number that no other
    /// member here uses, and existing numbers cannot be reused for a different meaning without
    /// breaking older readers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"kw_fight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int kw_fight
    {
      get { return _kw_fight; }
      set { _kw_fight = value; }
    }

    private int _fuwen_level = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"fuwen_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fuwen_level
    {
      get { return _fuwen_level; }
      set { _fuwen_level = value; }
    }

    private uint _arena_score = default(uint);
    /// <summary>
    /// An unsigned value encoded as a varint, so it can never be negative on either side, and
    /// values up to 127 take one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"arena_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint arena_score
    {
      get { return _arena_score; }
      set { _arena_score = value; }
    }

    private int _arena_ext_score = default(int);
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"arena_ext_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int arena_ext_score
    {
      get { return _arena_ext_score; }
      set { _arena_ext_score = value; }
    }

    private int _arena_team = default(int);
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"arena_team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int arena_team
    {
      get { return _arena_team; }
      set { _arena_team = value; }
    }

    private int _step = default(int);
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int step
    {
      get { return _step; }
      set { _step = value; }
    }

    private int _day_win_count = default(int);
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"day_win_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int day_win_count
    {
      get { return _day_win_count; }
      set { _day_win_count = value; }
    }

    private int _fight_score = default(int);
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"fight_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fight_score
    {
      get { return _fight_score; }
      set { _fight_score = value; }
    }

    private int _vp = default(int);
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"vp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int vp
    {
      get { return _vp; }
      set { _vp = value; }
    }

    private int _vp_arg = default(int);
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"vp_arg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int vp_arg
    {
      get { return _vp_arg; }
      set { _vp_arg = value; }
    }

    private int _add_exp_today = default(int);
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"add_exp_today", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int add_exp_today
    {
      get { return _add_exp_today; }
      set { _add_exp_today = value; }
    }

    private uint _target_guid = default(uint);
    [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"target_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint target_guid
    {
      get { return _target_guid; }
      set { _target_guid = value; }
    }

    private uint _relive_count = default(uint);
    [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name=@"relive_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint relive_count
    {
      get { return _relive_count; }
      set { _relive_count = value; }
    }

    private uint _win_count = default(uint);
    [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name=@"win_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint win_count
    {
      get { return _win_count; }
      set { _win_count = value; }
    }

    private readonly global::System.Collections.Generic.List<int> _OutDoorBaoXiangStateID = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Neither packed nor required, so each element is written with its own key. Worked example:
    /// tag 38 with wire type 0 gives key (38 &lt;&lt; 3) | 0 = 304, a two-byte varint, so the list
    /// [1, 2, 3] costs 3 × (2 + 1) = 9 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(38, Name=@"OutDoorBaoXiangStateID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> OutDoorBaoXiangStateID
    {
      get { return _OutDoorBaoXiangStateID; }
    }

    /// <summary>
    /// Like act_common, this starts as null and is absent from the payload until assigned, so
    /// readers must null-check it.
    /// </summary>
    private CMsgUnionTaskList _uniontasklist = null;
    [global::ProtoBuf.ProtoMember(39, IsRequired = false, Name=@"uniontasklist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CMsgUnionTaskList uniontasklist
    {
      get { return _uniontasklist; }
      set { _uniontasklist = value; }
    }

    private readonly global::System.Collections.Generic.List<MsgOutDoorBaoXiangGroup> _OutDoorBaoXiangGroup = new global::System.Collections.Generic.List<MsgOutDoorBaoXiangGroup>();
    /// <summary>
    /// Each element is written as its own length-prefixed nested message under tag 40. An empty
    /// list writes nothing, and the list still reads back as empty rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(40, Name=@"OutDoorBaoXiangGroup", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgOutDoorBaoXiangGroup> OutDoorBaoXiangGroup
    {
      get { return _OutDoorBaoXiangGroup; }
    }

    private int _battleprizenum = default(int);
    [global::ProtoBuf.ProtoMember(41, IsRequired = false, Name=@"battleprizenum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battleprizenum
    {
      get { return _battleprizenum; }
      set { _battleprizenum = value; }
    }

    private int _todaybattlecount = default(int);
    [global::ProtoBuf.ProtoMember(42, IsRequired = false, Name=@"todaybattlecount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int todaybattlecount
    {
      get { return _todaybattlecount; }
      set { _todaybattlecount = value; }
    }

    private bool _battlefirstwin = default(bool);
    /// <summary>
    /// A bool is encoded as a varint 0 or 1. Because the default is false, only true is ever
    /// written, so a missing tag 43 and false mean the same thing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(43, IsRequired = false, Name=@"battlefirstwin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool battlefirstwin
    {
      get { return _battlefirstwin; }
      set { _battlefirstwin = value; }
    }

    /// <summary>
    /// Tags 44 to 49 are unused here; this member starts the block of tags from 50 to 63.
    /// </summary>
    private bool _isHadComplete = default(bool);
    [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name=@"isHadComplete", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isHadComplete
    {
      get { return _isHadComplete; }
      set { _isHadComplete = value; }
    }

    private int _RelicPlayTime = default(int);
    [global::ProtoBuf.ProtoMember(51, IsRequired = false, Name=@"RelicPlayTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RelicPlayTime
    {
      get { return _RelicPlayTime; }
      set { _RelicPlayTime = value; }
    }

    private int _RelicID = default(int);
    [global::ProtoBuf.ProtoMember(52, IsRequired = false, Name=@"RelicID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RelicID
    {
      get { return _RelicID; }
      set { _RelicID = value; }
    }

    /// <summary>
    /// The Team members from tag 53 to 58 are independent optional ints; nothing in this class ties
    /// them together, so each one defaults to 0 or false on its own when absent.
    /// </summary>
    private int _TeamLeaderID = default(int);
    [global::ProtoBuf.ProtoMember(53, IsRequired = false, Name=@"TeamLeaderID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TeamLeaderID
    {
      get { return _TeamLeaderID; }
      set { _TeamLeaderID = value; }
    }

    private int _TeamPos = default(int);
    [global::ProtoBuf.ProtoMember(54, IsRequired = false, Name=@"TeamPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TeamPos
    {
      get { return _TeamPos; }
      set { _TeamPos = value; }
    }

    private bool _TeamJoinState = default(bool);
    [global::ProtoBuf.ProtoMember(55, IsRequired = false, Name=@"TeamJoinState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool TeamJoinState
    {
      get { return _TeamJoinState; }
      set { _TeamJoinState = value; }
    }

    private int _FightPow = default(int);
    [global::ProtoBuf.ProtoMember(56, IsRequired = false, Name=@"FightPow", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int FightPow
    {
      get { return _FightPow; }
      set { _FightPow = value; }
    }

    private int _OrganizeTeamID = default(int);
    [global::ProtoBuf.ProtoMember(57, IsRequired = false, Name=@"OrganizeTeamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int OrganizeTeamID
    {
      get { return _OrganizeTeamID; }
      set { _OrganizeTeamID = value; }
    }

    private int _TeamType = default(int);
    [global::ProtoBuf.ProtoMember(58, IsRequired = false, Name=@"TeamType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TeamType
    {
      get { return _TeamType; }
      set { _TeamType = value; }
    }

    private int _GetJinBiTodayInOutDoor = default(int);
    [global::ProtoBuf.ProtoMember(59, IsRequired = false, Name=@"GetJinBiTodayInOutDoor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int GetJinBiTodayInOutDoor
    {
      get { return _GetJinBiTodayInOutDoor; }
      set { _GetJinBiTodayInOutDoor = value; }
    }

    private int _score = default(int);
    [global::ProtoBuf.ProtoMember(60, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int score
    {
      get { return _score; }
      set { _score = value; }
    }

    private int _prize = default(int);
    [global::ProtoBuf.ProtoMember(61, IsRequired = false, Name=@"prize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int prize
    {
      get { return _prize; }
      set { _prize = value; }
    }

    private bool _active = default(bool);
    /// <summary>
    /// As with the other optional bools, false is never written, so only an active player adds
    /// bytes for tag 62.
    /// </summary>
    [global::ProtoBuf.ProtoMember(62, IsRequired = false, Name=@"active", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool active
    {
      get { return _active; }
      set { _active = value; }
    }

    private string _target_name = "";
    /// <summary>
    /// The same "" initializer and DefaultValue pairing as server_name: an empty target_name is
    /// omitted and reads back as "", never null, unless a caller assigns null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(63, IsRequired = false, Name=@"target_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string target_name
    {
      get { return _target_name; }
      set { _target_name = value; }
    }
    /// <summary>
    /// The unknown-field store for MsgPlayerBase, kept per instance just as in MsgPlayerActCommon.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// An envelope with an activity type and four optional sub-messages. This class does not link
  /// act_type to which sub-message is set, so a reader sees whichever fields the sender assigned
  /// and must null-check each one.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgActProtos")]
  public class MsgActProtos : global::ProtoBuf.IExtensible
  {
    public MsgActProtos() {}
    
    /// <summary>
    /// The initializer and DefaultValue both use ACT_NULL, so an envelope with no type set writes
    /// no tag 1 and reads back as ACT_NULL; the two must stay equal for a round trip to keep the
    /// value.
    /// </summary>
    private eActType _act_type = eActType.ACT_NULL;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"act_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(eActType.ACT_NULL)]
    public eActType act_type
    {
      get { return _act_type; }
      set { _act_type = value; }
    }

    private MsgArenaProto _arena = null;
    /// <summary>
    /// Sub-message tags start at 10, leaving tags 2 to 9 unused in this envelope; each of the four
    /// stays null unless assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"arena", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgArenaProto arena
    {
      get { return _arena; }
      set { _arena = value; }
    }

    private MsgWarOfOreProto _war_of_ore = null;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"war_of_ore", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgWarOfOreProto war_of_ore
    {
      get { return _war_of_ore; }
      set { _war_of_ore = value; }
    }

    private MsgShiLianClientProto _shi_lian = null;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"shi_lian", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgShiLianClientProto shi_lian
    {
      get { return _shi_lian; }
      set { _shi_lian = value; }
    }

    private MsgOfflineArena _offline_arena = null;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"offline_arena", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgOfflineArena offline_arena
    {
      get { return _offline_arena; }
      set { _offline_arena = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A container of optional sub-messages under tags 1 to 12. Any combination may be present, and
  /// every reference field defaults to null and is skipped on write while it is null.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShiLianClientProto")]
  public class MsgShiLianClientProto : global::ProtoBuf.IExtensible
  {
    public MsgShiLianClientProto() {}
    
    private int _level_id = default(int);
    /// <summary>
    /// ZigZag maps signed values onto small unsigned ones before varint encoding: 0 becomes 0, -1
    /// becomes 1 and 1 becomes 2. So level_id = -1 takes one byte here, where TwosComplement would
    /// need ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"level_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level_id
    {
      get { return _level_id; }
      set { _level_id = value; }
    }

    private CMsgFormation _shi_lian_formation = null;
    /// <summary>
    /// Tag 2 with DataFormat.Default, so the formation is written as a length-prefixed nested
    /// message and only when non-null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"shi_lian_formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CMsgFormation shi_lian_formation
    {
      get { return _shi_lian_formation; }
      set { _shi_lian_formation = value; }
    }

    private MsgShiLianResult _shi_lian_result = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"shi_lian_result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgShiLianResult shi_lian_result
    {
      get { return _shi_lian_result; }
      set { _shi_lian_result = value; }
    }

    private MsgShiLianSelectBuff _shi_lian_buff = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"shi_lian_buff", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgShiLianSelectBuff shi_lian_buff
    {
      get { return _shi_lian_buff; }
      set { _shi_lian_buff = value; }
    }

    private MsgShiLianEnterRegion _shi_lian_enter_region = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"shi_lian_enter_region", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgShiLianEnterRegion shi_lian_enter_region
    {
      get { return _shi_lian_enter_region; }
      set { _shi_lian_enter_region = value; }
    }

    private MsgShiLianSaoDang _shi_lian_sao_dang = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"shi_lian_sao_dang", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgShiLianSaoDang shi_lian_sao_dang
    {
      get { return _shi_lian_sao_dang; }
      set { _shi_lian_sao_dang = value; }
    }

    private MsgShiLianGetPersonalFirstPrize _get_personal_first_prize = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"get_personal_first_prize", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgShiLianGetPersonalFirstPrize get_personal_first_prize
    {
      get { return _get_personal_first_prize; }
      set { _get_personal_first_prize = value; }
    }

    private MsgShiLianData _shi_lian_act_data = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"shi_lian_act_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgShiLianData shi_lian_act_data
    {
      get { return _shi_lian_act_data; }
      set { _shi_lian_act_data = value; }
    }

    private MsgShiLianPlayerData _shi_lian_player_data = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"shi_lian_player_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgShiLianPlayerData shi_lian_player_data
    {
      get { return _shi_lian_player_data; }
      set { _shi_lian_player_data = value; }
    }

    private MsgShiLianGetRanklist _shi_lian_rank_req = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"shi_lian_rank_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgShiLianGetRanklist shi_lian_rank_req
    {
      get { return _shi_lian_rank_req; }
      set { _shi_lian_rank_req = value; }
    }

    private MsgRankList _rank_list_ret = null;
    /// <summary>
    /// A rank list carried in the same container as the rank request at tag 10; both are optional
    /// and can be present together or not at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"rank_list_ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgRankList rank_list_ret
    {
      get { return _rank_list_ret; }
      set { _rank_list_ret = value; }
    }

    private MsgShiLianCalTime _shi_lian_cal_time = null;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"shi_lian_cal_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgShiLianCalTime shi_lian_cal_time
    {
      get { return _shi_lian_cal_time; }
      set { _shi_lian_cal_time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries one optional double under tag 1. When pass_time is 0 the message serializes to zero
  /// bytes apart from any stored extension data.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShiLianCalTime")]
  public class MsgShiLianCalTime : global::ProtoBuf.IExtensible
  {
    public MsgShiLianCalTime() {}
    
    private double _pass_time = default(double);
    /// <summary>
    /// DefaultValue 0.0 matches the field's default, so only non-zero times reach the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pass_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(double))]
    public double pass_time
    {
      get { return _pass_time; }
      set { _pass_time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Holds two optional bools. With both false nothing is written, so an empty payload reads back
  /// as is_use_free = false and is_success = false.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShiLianGetPersonalFirstPrize")]
  public class MsgShiLianGetPersonalFirstPrize : global::ProtoBuf.IExtensible
  {
    public MsgShiLianGetPersonalFirstPrize() {}
    
    private bool _is_use_free = default(bool);
    /// <summary>
    /// Written only when true, following the same default-false omission as the other optional
    /// bools.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"is_use_free", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_use_free
    {
      get { return _is_use_free; }
      set { _is_use_free = value; }
    }

    private bool _is_success = default(bool);
    /// <summary>
    /// A receiver cannot tell an explicit false from an absent field, because false is never
    /// written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_success", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_success
    {
      get { return _is_success; }
      set { _is_success = value; }
    }
    /// <summary>
    /// The unknown-field store for this message; fields from tags other than 1 and 2 are kept here
    /// across a read and write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
