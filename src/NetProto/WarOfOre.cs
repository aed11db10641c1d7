/*
 * Declares protobuf-net message contracts that the ProtoBuf serializer converts to and from
 * protocol buffer bytes, driven entirely by the ProtoContract and ProtoMember attributes.
 * MsgWarOfOreProto is an envelope: sub_proto is a required eSubProtoID, and twenty-four optional
 * members follow, most of them nested messages. Nothing in the class checks that the filled
 * members match sub_proto, so sender and receiver must agree on that pairing. The other classes
 * are standalone messages: two carry an eActType with key and list fields, and the rest deal with
 * teams, where MsgTeamList holds MsgOneTeamBaseInfo entries that hold MsgTeamPlayerBaseInfo
 * entries. All eight classes keep an extension object so fields they do not declare survive a read
 * followed by a write.
 */
namespace NetProto
{
  /// <summary>
  /// The wire format identifies members by their ProtoMember numbers, not by C# names, so renaming
  /// a property leaves the bytes unchanged, while renumbering or reusing a number breaks exchange
  /// with peers that use the same schema.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgWarOfOreProto")]
  public class MsgWarOfOreProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// There is no initializer, so a new instance holds the numeric value 0, which no eSubProtoID
    /// member names. Set sub_proto before serializing, because IsRequired makes the serializer
    /// write whatever value is stored here.
    /// </summary>
    private NetProto.MsgWarOfOreProto.eSubProtoID _sub_proto;
    /// <summary>
    /// This required field 1 is written on every serialize, even when it holds the type default.
    /// TwosComplement encodes it as a plain varint, so the enum values 1 to 31 each take one byte
    /// after the tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sub_proto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public NetProto.MsgWarOfOreProto.eSubProtoID sub_proto
    {
      get { return _sub_proto; }
      set { _sub_proto = value; }
    }
    /// <summary>
    /// This initializer must stay equal to the DefaultValue below. The serializer omits
    /// forward_proto when it equals JOIN_AREA, and a reader that finds field 2 absent keeps the
    /// initializer, so JOIN_AREA round-trips correctly. If the two values differed, an omitted
    /// JOIN_AREA would read back as the initializer's value instead.
    /// </summary>
    private NetProto.MsgWarOfOreProto.eSubProtoID _forward_proto = NetProto.MsgWarOfOreProto.eSubProtoID.JOIN_AREA;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"forward_proto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(NetProto.MsgWarOfOreProto.eSubProtoID.JOIN_AREA)]
    public NetProto.MsgWarOfOreProto.eSubProtoID forward_proto
    {
      get { return _forward_proto; }
      set { _forward_proto = value; }
    }
    /// <summary>
    /// Message-typed members start as null, and DefaultValue(null) matches that. A null member
    /// writes nothing, and a reader leaves the member null when its field number is absent, so
    /// receivers must null-check each payload instead of assuming that sub_proto implies it is
    /// present.
    /// </summary>
    private NetProto.MsgJoinArea _join;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"join", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgJoinArea join
    {
      get { return _join; }
      set { _join = value; }
    }
    /// <summary>
    /// The same null-means-absent rule applies to every later message-typed member through unions.
    /// Field numbers 3 to 25 are each used once and must not be reused for a different type.
    /// </summary>
    private NetProto.MsgInt _intv;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"intv", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgInt intv
    {
      get { return _intv; }
      set { _intv = value; }
    }
    private NetProto.MsgAreaData _area_data;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"area_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgAreaData area_data
    {
      get { return _area_data; }
      set { _area_data = value; }
    }
    private NetProto.MsgRankList _player_rank;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"player_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgRankList player_rank
    {
      get { return _player_rank; }
      set { _player_rank = value; }
    }
    private NetProto.MsgRetCreateGuard _guard;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"guard", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgRetCreateGuard guard
    {
      get { return _guard; }
      set { _guard = value; }
    }
    private NetProto.MsgAreaInfoToPl _area_info_to_pl;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"area_info_to_pl", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgAreaInfoToPl area_info_to_pl
    {
      get { return _area_info_to_pl; }
      set { _area_info_to_pl = value; }
    }
    private NetProto.MsgOreAllData _all_data;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"all_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgOreAllData all_data
    {
      get { return _all_data; }
      set { _all_data = value; }
    }
    private NetProto.MsgOreUnion _ore_union;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"ore_union", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgOreUnion ore_union
    {
      get { return _ore_union; }
      set { _ore_union = value; }
    }
    /// <summary>
    /// tx_end and tx_start are separate fields 11 and 12 with different message types. A single
    /// envelope may carry both, one, or neither, since nothing here makes them exclusive.
    /// </summary>
    private NetProto.MsgTuXiEnd _tx_end;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"tx_end", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgTuXiEnd tx_end
    {
      get { return _tx_end; }
      set { _tx_end = value; }
    }
    private NetProto.MsgTuXiStart _tx_start;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"tx_start", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgTuXiStart tx_start
    {
      get { return _tx_start; }
      set { _tx_start = value; }
    }
    private NetProto.MsgURank _urank;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"urank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgURank urank
    {
      get { return _urank; }
      set { _urank = value; }
    }
    private NetProto.MsgOreFighter _fight_in_out;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"fight_in_out", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgOreFighter fight_in_out
    {
      get { return _fight_in_out; }
      set { _fight_in_out = value; }
    }
    private NetProto.MsgChallenge _challenge;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"challenge", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgChallenge challenge
    {
      get { return _challenge; }
      set { _challenge = value; }
    }
    private NetProto.MsgOreOfWarResult _result;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgOreOfWarResult result
    {
      get { return _result; }
      set { _result = value; }
    }
    private NetProto.MsgOreFighterKey _ore_fighter;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"ore_fighter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgOreFighterKey ore_fighter
    {
      get { return _ore_fighter; }
      set { _ore_fighter = value; }
    }
    /// <summary>
    /// Written FixedSize as a 4-byte IEEE float, not a varint. A value of exactly 0 matches the
    /// DefaultValue and is skipped, so a receiver cannot tell a sent 0 from an absent field.
    /// </summary>
    private float _floatv;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"floatv", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float floatv
    {
      get { return _floatv; }
      set { _floatv = value; }
    }
    private NetProto.MsgWOOPlayerData _act_data;
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"act_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgWOOPlayerData act_data
    {
      get { return _act_data; }
      set { _act_data = value; }
    }
    private NetProto.MsgOreHurt _hurt;
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"hurt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgOreHurt hurt
    {
      get { return _hurt; }
      set { _hurt = value; }
    }
    private NetProto.MsgGetRanklist _get_rank;
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"get_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgGetRanklist get_rank
    {
      get { return _get_rank; }
      set { _get_rank = value; }
    }
    private NetProto.MsgOreLog _add_log;
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"add_log", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgOreLog add_log
    {
      get { return _add_log; }
      set { _add_log = value; }
    }
    private NetProto.MsgReqURank _req_urank;
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"req_urank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgReqURank req_urank
    {
      get { return _req_urank; }
      set { _req_urank = value; }
    }
    /// <summary>
    /// Written as a varint, so a negative user_data takes ten bytes on the wire, because the value
    /// is sign-extended to 64 bits. A value of 0 is the default and is not written.
    /// </summary>
    private int _user_data;
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"user_data", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int user_data
    {
      get { return _user_data; }
      set { _user_data = value; }
    }
    /// <summary>
    /// unions uses field 25, the highest number in use here, so a new member needs 26 or above to
    /// avoid colliding with an existing field.
    /// </summary>
    private NetProto.MsgOreUnions _unions;
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"unions", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NetProto.MsgOreUnions unions
    {
      get { return _unions; }
      set { _unions = value; }
    }
    /// <summary>
    /// Holds any fields read from the wire whose numbers this class does not declare, so they can
    /// be written back unchanged; it stays null until the library asks for it to be created.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This explicit IExtensible implementation is called by the ProtoBuf library, not by
    /// application code. Extensible.GetExtensionObject reads the ref field and creates the store
    /// only when createIfMissing is true and none exists yet.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

      /// <summary>
      /// sub_proto and forward_proto both use this enum. Each member's ProtoEnum Value is the
      /// number sent on the wire, so a C# name can change while its number must stay fixed and must
      /// not be given to another member.
      /// </summary>
      [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"eSubProtoID")]
      public enum eSubProtoID
      {
              
            /// <summary>
            /// Numbering starts at 1 and runs without gaps to 31, so a new member takes 32 or above
            /// to keep every existing number's meaning.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"JOIN_AREA", Value=1)]
            JOIN_AREA = 1,
            
            [global::ProtoBuf.ProtoEnum(Name=@"TUXI_OPEN", Value=2)]
            TUXI_OPEN = 2,
            
            [global::ProtoBuf.ProtoEnum(Name=@"TUXI_CLOSE", Value=3)]
            TUXI_CLOSE = 3,
            
            [global::ProtoBuf.ProtoEnum(Name=@"FORWARD", Value=4)]
            FORWARD = 4,
            
            [global::ProtoBuf.ProtoEnum(Name=@"PLAYER_RANK", Value=5)]
            PLAYER_RANK = 5,
            
            [global::ProtoBuf.ProtoEnum(Name=@"GUARD", Value=6)]
            GUARD = 6,
            
            [global::ProtoBuf.ProtoEnum(Name=@"UNION_INFO", Value=7)]
            UNION_INFO = 7,
            
            [global::ProtoBuf.ProtoEnum(Name=@"REQ_UION_INFO", Value=8)]
            REQ_UION_INFO = 8,
            
            [global::ProtoBuf.ProtoEnum(Name=@"AREA_INFO", Value=9)]
            AREA_INFO = 9,
            
            [global::ProtoBuf.ProtoEnum(Name=@"ALL_INFO", Value=10)]
            ALL_INFO = 10,
            
            [global::ProtoBuf.ProtoEnum(Name=@"PLAYER_TUXI_START", Value=11)]
            PLAYER_TUXI_START = 11,
            
            [global::ProtoBuf.ProtoEnum(Name=@"PLAYER_TUXI_END", Value=12)]
            PLAYER_TUXI_END = 12,
            
            [global::ProtoBuf.ProtoEnum(Name=@"UNION_RANK", Value=13)]
            UNION_RANK = 13,
            
            [global::ProtoBuf.ProtoEnum(Name=@"ENTER_FIGHT", Value=14)]
            ENTER_FIGHT = 14,
            
            [global::ProtoBuf.ProtoEnum(Name=@"LEAVE_FIGHT", Value=15)]
            LEAVE_FIGHT = 15,
            
            [global::ProtoBuf.ProtoEnum(Name=@"CHALLENGE", Value=16)]
            CHALLENGE = 16,
            
            [global::ProtoBuf.ProtoEnum(Name=@"FIGHT_RESULT", Value=17)]
            FIGHT_RESULT = 17,
            
            [global::ProtoBuf.ProtoEnum(Name=@"ORE_FIGHT_END", Value=18)]
            ORE_FIGHT_END = 18,
            
            [global::ProtoBuf.ProtoEnum(Name=@"RELIVE", Value=19)]
            RELIVE = 19,
            
            [global::ProtoBuf.ProtoEnum(Name=@"RELIVE_RET", Value=20)]
            RELIVE_RET = 20,
            
            [global::ProtoBuf.ProtoEnum(Name=@"DEL_UNION", Value=21)]
            DEL_UNION = 21,
            
            [global::ProtoBuf.ProtoEnum(Name=@"CHARGE", Value=22)]
            CHARGE = 22,
            
            [global::ProtoBuf.ProtoEnum(Name=@"ACT_DATA", Value=23)]
            ACT_DATA = 23,
            
            [global::ProtoBuf.ProtoEnum(Name=@"HURT", Value=24)]
            HURT = 24,
            
            [global::ProtoBuf.ProtoEnum(Name=@"WA_KUANG", Value=25)]
            WA_KUANG = 25,
            
            [global::ProtoBuf.ProtoEnum(Name=@"TUXI_FIGHT", Value=26)]
            TUXI_FIGHT = 26,
            
            [global::ProtoBuf.ProtoEnum(Name=@"CALL_HELP", Value=27)]
            CALL_HELP = 27,
            
            [global::ProtoBuf.ProtoEnum(Name=@"BUY_WIN", Value=28)]
            BUY_WIN = 28,
            
            [global::ProtoBuf.ProtoEnum(Name=@"BUY_COUNT", Value=29)]
            BUY_COUNT = 29,
            
            [global::ProtoBuf.ProtoEnum(Name=@"ADD_LOG", Value=30)]
            ADD_LOG = 30,
            
            [global::ProtoBuf.ProtoEnum(Name=@"RESET_U_FIGHTV", Value=31)]
            RESET_U_FIGHTV = 31
      }
  
  }
  
  /// <summary>
  /// Carries one optional double, open_time. A value of 0 equals the default and is not written, so
  /// a reader gets 0 both when the sender sent 0 and when it sent nothing.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgWOOActData")]
  public class MsgWOOActData : global::ProtoBuf.IExtensible
  {
    private double _open_time;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"open_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(double))]
    public double open_time
    {
      get { return _open_time; }
      set { _open_time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Declares a required eActType in field 1, an optional uint key, and two repeated lists. The
  /// field numbers jump to 4, 7 and 8 and do not follow the declaration order, which is fine
  /// because members are matched by number, not by position.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgCreateVPlayer")]
  public class MsgCreateVPlayer : global::ProtoBuf.IExtensible
  {
    private NetProto.eActType _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public NetProto.eActType type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// The list is readonly and created with the object, so it is never null and has no setter. The
    /// serializer fills it by adding entries, so merging more bytes into an existing instance
    /// appends to the list instead of replacing it.
    /// </summary>
    private readonly System.Collections.Generic.List<int> _args = new System.Collections.Generic.List<int>();
    /// <summary>
    /// The list is not marked packed, so each int is written as its own tag plus varint. An empty
    /// list writes nothing, and a negative argument costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"args", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public System.Collections.Generic.List<int> args
    {
      get { return _args; }
    }
  
    /// <summary>
    /// As an unsigned varint, key takes one to five bytes, for example one byte for values up to
    /// 127. A key of 0 is the default and is omitted.
    /// </summary>
    private uint _key;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint key
    {
      get { return _key; }
      set { _key = value; }
    }
    /// <summary>
    /// Each string becomes its own length-prefixed UTF-8 entry under field 8, in list order, and a
    /// reader rebuilds the list in that same order.
    /// </summary>
    private readonly System.Collections.Generic.List<string> _str_args = new System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(8, Name=@"str_args", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<string> str_args
    {
      get { return _str_args; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Carries a required eActType, optional uint key and region, and two lists of
  /// MsgPlayerKuaFuFighter. key is field 3 here but field 4 in MsgCreateVPlayer, so code that moves
  /// data between the two must go by member name, not field number.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgCreateVPlayerRet")]
  public class MsgCreateVPlayerRet : global::ProtoBuf.IExtensible
  {
    private NetProto.eActType _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public NetProto.eActType type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// vp and vp2 share one element type in fields 2 and 5, so the only thing that separates the
    /// two groups is which list an entry arrives in. Both lists start empty and are never null.
    /// </summary>
    private readonly System.Collections.Generic.List<NetProto.MsgPlayerKuaFuFighter> _vp = new System.Collections.Generic.List<NetProto.MsgPlayerKuaFuFighter>();
    [global::ProtoBuf.ProtoMember(2, Name=@"vp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<NetProto.MsgPlayerKuaFuFighter> vp
    {
      get { return _vp; }
    }
  
    private uint _key;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint key
    {
      get { return _key; }
      set { _key = value; }
    }
    /// <summary>
    /// A region of 0 is omitted when writing, so 0 and absent read back the same; the same holds
    /// for key.
    /// </summary>
    private uint _region;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"region", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint region
    {
      get { return _region; }
      set { _region = value; }
    }
    private readonly System.Collections.Generic.List<NetProto.MsgPlayerKuaFuFighter> _vp2 = new System.Collections.Generic.List<NetProto.MsgPlayerKuaFuFighter>();
    [global::ProtoBuf.ProtoMember(5, Name=@"vp2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<NetProto.MsgPlayerKuaFuFighter> vp2
    {
      get { return _vp2; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// All six members are optional ints that default to 0, and any member left at 0 is not written.
  /// opt is a plain int, so storing a nested OperateType value in it takes a cast to int.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgTeamOpt")]
  public class MsgTeamOpt : global::ProtoBuf.IExtensible
  {
    private int _targetid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"targetid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetid
    {
      get { return _targetid; }
      set { _targetid = value; }
    }
    private int _teamid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int teamid
    {
      get { return _teamid; }
      set { _teamid = value; }
    }
    /// <summary>
    /// The message does not restrict opt to the OperateType values; any int passes through
    /// serialization unchanged.
    /// </summary>
    private int _opt;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"opt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opt
    {
      get { return _opt; }
      set { _opt = value; }
    }
    private int _targetplayerid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"targetplayerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetplayerid
    {
      get { return _targetplayerid; }
      set { _targetplayerid = value; }
    }
    private int _teamtype;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"teamtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int teamtype
    {
      get { return _teamtype; }
      set { _teamtype = value; }
    }
    private int _exparam;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"exparam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int exparam
    {
      get { return _exparam; }
      set { _exparam = value; }
    }

    /// <summary>
    /// Invite values of opt (PublicEnum.TeamOpt numbers); a battlefield invite also creates the team.
    /// </summary>
    public enum OperateType
    {
      /// <summary>
      /// Each member takes the numeric value of a PublicEnum.TeamOpt member at build time, so
      /// renumbering TeamOpt changes the value sent for it. OperateType itself has no ProtoContract
      /// attribute.
      /// </summary>
      INVITE = (int)PublicEnum.TeamOpt.TO_Invite,
      INVITE_DUOQI = (int)PublicEnum.TeamOpt.TO_InviteAndCreate
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Holds targetid, optplayerid, and a list of teams. Each oneTeam entry is written as a
  /// length-prefixed nested MsgOneTeamBaseInfo under field 2.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgTeamList")]
  public class MsgTeamList : global::ProtoBuf.IExtensible
  {
    private int _targetid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"targetid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetid
    {
      get { return _targetid; }
      set { _targetid = value; }
    }
    /// <summary>
    /// The list is never null, and an empty list writes no bytes, so when no teams are sent the
    /// receiver gets an empty list rather than a missing one.
    /// </summary>
    private readonly System.Collections.Generic.List<NetProto.MsgOneTeamBaseInfo> _oneTeam = new System.Collections.Generic.List<NetProto.MsgOneTeamBaseInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"oneTeam", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<NetProto.MsgOneTeamBaseInfo> oneTeam
    {
      get { return _oneTeam; }
    }
  
    private int _optplayerid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"optplayerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int optplayerid
    {
      get { return _optplayerid; }
      set { _optplayerid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Has four optional ints for each team member. Each defaults to 0, so a member whose level,
  /// resid, star and pos are all 0 sends no fields at all, and the reader rebuilds them as 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgTeamPlayerBaseInfo")]
  public class MsgTeamPlayerBaseInfo : global::ProtoBuf.IExtensible
  {
    private int _level;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _resid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"resid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int resid
    {
      get { return _resid; }
      set { _resid = value; }
    }
    private int _star;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }
    private int _pos;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Fields 1 to 4 carry leaderid, teamid, leadername and targetid, and the member list is field 5.
  /// The list is declared before leadername and targetid, which does not affect the wire layout.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgOneTeamBaseInfo")]
  public class MsgOneTeamBaseInfo : global::ProtoBuf.IExtensible
  {
    private int _leaderid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"leaderid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int leaderid
    {
      get { return _leaderid; }
      set { _leaderid = value; }
    }
    private int _teamid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int teamid
    {
      get { return _teamid; }
      set { _teamid = value; }
    }
    /// <summary>
    /// Entries keep the order in which they were added. Nothing here limits the list's size or
    /// checks that leaderid matches any of its entries.
    /// </summary>
    private readonly System.Collections.Generic.List<NetProto.MsgTeamPlayerBaseInfo> _playerinfo = new System.Collections.Generic.List<NetProto.MsgTeamPlayerBaseInfo>();
    [global::ProtoBuf.ProtoMember(5, Name=@"playerinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<NetProto.MsgTeamPlayerBaseInfo> playerinfo
    {
      get { return _playerinfo; }
    }
  
    /// <summary>
    /// The initializer matches DefaultValue(""), so a name left unset is not written and reads back
    /// as the same initial value.
    /// </summary>
    private string _leadername = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"leadername", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leadername
    {
      get { return _leadername; }
      set { _leadername = value; }
    }
    /// <summary>
    /// This targetid is separate from the targetid field in MsgTeamList, and nothing here keeps the
    /// two equal.
    /// </summary>
    private int _targetid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"targetid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetid
    {
      get { return _targetid; }
      set { _targetid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
