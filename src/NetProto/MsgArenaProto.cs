/*
 * Defines the arena message contracts that protobuf-net reads and writes. MsgArenaProto is an
 * envelope: a required sub_proto enum value travels next to up to eleven optional payload fields.
 * The other classes are standalone messages for watching, seasons, fight scores, teams and
 * rank-list requests. Each class holds backing fields behind get/set properties, and each
 * property's ProtoMember tag fixes its place on the wire, so the bytes depend on tags, types and
 * defaults rather than property names. When writing, protobuf-net leaves out optional scalars
 * equal to their declared default and null sub-messages; when reading, any absent field keeps its
 * initializer.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgArenaProto")]
  public partial class MsgArenaProto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net calls this parameterless constructor before filling an instance from the
    /// stream, so every field starts at its initializer and is then overwritten only by tags
    /// actually present in the input.
    /// </summary>
    public MsgArenaProto() {}
    
    /// <summary>
    /// With no initializer, a new envelope holds 0 here, and 0 is not one of the named eSubProtoID
    /// members, which run from 1 to 12; a sender assigns sub_proto before serializing.
    /// </summary>
    private NetProto.MsgArenaProto.eSubProtoID _sub_proto;
    /// <summary>
    /// IsRequired = true makes this tag go out on every serialize, even at its default, unlike the
    /// other envelope fields. The enum is written as a varint of its number, so START_MATCH becomes
    /// tag 1 carrying value 1. Nothing in this class ties a sub_proto value to a payload field:
    /// every payload that is non-null or non-default is written, whatever sub_proto says.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sub_proto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public NetProto.MsgArenaProto.eSubProtoID sub_proto
    {
      get { return _sub_proto; }
      set { _sub_proto = value; }
    }
    /// <summary>
    /// A null start_match writes no tag 2, and a reader that meets no tag 2 leaves it null, so code
    /// reading this payload checks for null first.
    /// </summary>
    private NetProto.MsgArenaProto.MsgArenaStartMatch _start_match = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"start_match", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(NetProto.MsgArenaProto.MsgArenaStartMatch))]
    public NetProto.MsgArenaProto.MsgArenaStartMatch start_match
    {
      get { return _start_match; }
      set { _start_match = value; }
    }
    /// <summary>
    /// Follows the same null-means-absent rule under tag 3. Only the tag number reaches the wire,
    /// so the Name string cancle never appears in the encoded bytes.
    /// </summary>
    private NetProto.MsgArenaProto.MsgCancleMatch _cancle = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cancle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(NetProto.MsgArenaProto.MsgCancleMatch))]
    public NetProto.MsgArenaProto.MsgCancleMatch cancle
    {
      get { return _cancle; }
      set { _cancle = value; }
    }
    /// <summary>
    /// Request payload for tag 4, of the nested MsgGetRanklist type. It is independent of
    /// rank_list_ret, and both can be set in one envelope.
    /// </summary>
    private NetProto.MsgArenaProto.MsgGetRanklist _rank_list_req = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rank_list_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(NetProto.MsgArenaProto.MsgGetRanklist))]
    public NetProto.MsgArenaProto.MsgGetRanklist rank_list_req
    {
      get { return _rank_list_req; }
      set { _rank_list_req = value; }
    }
    /// <summary>
    /// Uses the namespace-level MsgRankList type, the same type MsgArenaInfoToRS carries at its own
    /// tag 1.
    /// </summary>
    private NetProto.MsgRankList _rank_list_ret = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"rank_list_ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(NetProto.MsgRankList))]
    public NetProto.MsgRankList rank_list_ret
    {
      get { return _rank_list_ret; }
      set { _rank_list_ret = value; }
    }
    /// <summary>
    /// The DefaultValue of 0 matches the initializer, so a value of 0 is not written and a receiver
    /// cannot tell 0 from absent. A value of 3 goes out as tag 6 with varint 3. Under
    /// TwosComplement a negative value such as -1 takes ten varint bytes.
    /// </summary>
    private int _team_prize_req = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"team_prize_req", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int team_prize_req
    {
      get { return _team_prize_req; }
      set { _team_prize_req = value; }
    }
    /// <summary>
    /// Nested MsgArenaInfoToRS payload at tag 7; null leaves the tag out.
    /// </summary>
    private NetProto.MsgArenaProto.MsgArenaInfoToRS _arena_info_to_rs = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"arena_info_to_rs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(NetProto.MsgArenaProto.MsgArenaInfoToRS))]
    public NetProto.MsgArenaProto.MsgArenaInfoToRS arena_info_to_rs
    {
      get { return _arena_info_to_rs; }
      set { _arena_info_to_rs = value; }
    }
    /// <summary>
    /// Carries a MsgArenaPlayerData at tag 8, under the same null rule as the other message-typed
    /// fields.
    /// </summary>
    private NetProto.MsgArenaPlayerData _pl_act_data = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"pl_act_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(NetProto.MsgArenaPlayerData))]
    public NetProto.MsgArenaPlayerData pl_act_data
    {
      get { return _pl_act_data; }
      set { _pl_act_data = value; }
    }
    /// <summary>
    /// Second plain int request field, at tag 9. As with team_prize_req, 0 is omitted on the wire
    /// and reads back as 0.
    /// </summary>
    private int _prize_req = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"prize_req", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int prize_req
    {
      get { return _prize_req; }
      set { _prize_req = value; }
    }
    /// <summary>
    /// Watch request at tag 10. MsgActWatch is declared at namespace level, so it can also be sent
    /// outside this envelope.
    /// </summary>
    private NetProto.MsgActWatch _watch = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"watch", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(NetProto.MsgActWatch))]
    public NetProto.MsgActWatch watch
    {
      get { return _watch; }
      set { _watch = value; }
    }
    /// <summary>
    /// Watch reply at tag 11. When present, it carries the eWatchRet result described on
    /// MsgActWatchRet.
    /// </summary>
    private NetProto.MsgActWatchRet _watch_ret = null;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"watch_ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(NetProto.MsgActWatchRet))]
    public NetProto.MsgActWatchRet watch_ret
    {
      get { return _watch_ret; }
      set { _watch_ret = value; }
    }
    /// <summary>
    /// Tag 12 carries a MsgKeyValue; a null value writes nothing.
    /// </summary>
    private NetProto.MsgKeyValue _arena_prize = null;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"arena_prize", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(NetProto.MsgKeyValue))]
    public NetProto.MsgKeyValue arena_prize
    {
      get { return _arena_prize; }
      set { _arena_prize = value; }
    }
    /// <summary>
    /// Stores fields read from the stream whose tags this class has no member for. protobuf-net
    /// writes them back when serializing, so a field this code does not know survives being read
    /// and re-sent.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible implementation called by protobuf-net. Extensible.GetExtensionObject
    /// creates the store on first need only when createIfMissing is true; otherwise it returns
    /// whatever is held, which stays null until something has been stored.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgArenaStartMatch")]
    public partial class MsgArenaStartMatch : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Payload for envelope tag 2. All three fields are optional uints with default 0, so an
      /// instance with nothing set serializes to zero bytes.
      /// </summary>
      public MsgArenaStartMatch() {}
      
      /// <summary>
      /// Written as an unsigned varint: values below 128 take one byte, 300 takes two, and 0 is
      /// skipped.
      /// </summary>
      private uint _cost_time = default(uint);
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cost_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint cost_time
      {
        get { return _cost_time; }
        set { _cost_time = value; }
      }
      /// <summary>
      /// Tag 2, uint, same encoding and default rule as cost_time.
      /// </summary>
      private uint _pl_guid = default(uint);
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pl_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint pl_guid
      {
        get { return _pl_guid; }
        set { _pl_guid = value; }
      }
      /// <summary>
      /// Tag 3. MsgCancleMatch has no tag 3, so when bytes from this class are decoded as
      /// MsgCancleMatch, guide lands in that class's extension store.
      /// </summary>
      private uint _guide = default(uint);
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"guide", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint guide
      {
        get { return _guide; }
        set { _guide = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgCancleMatch")]
    public partial class MsgCancleMatch : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Payload for envelope tag 3. Its tags 1 and 2 have the same names and types as
      /// MsgArenaStartMatch, so either class decodes the other's first two fields unchanged.
      /// </summary>
      public MsgCancleMatch() {}
      
      /// <summary>
      /// Tag 1, uint, omitted when 0.
      /// </summary>
      private uint _cost_time = default(uint);
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cost_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint cost_time
      {
        get { return _cost_time; }
        set { _cost_time = value; }
      }
      /// <summary>
      /// Tag 2, uint, omitted when 0; same position as pl_guid in MsgArenaStartMatch.
      /// </summary>
      private uint _pl_guid = default(uint);
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pl_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint pl_guid
      {
        get { return _pl_guid; }
        set { _pl_guid = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgGetRanklist")]
    public partial class MsgGetRanklist : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Rank-list request for envelope tag 4. MsgShiLianGetRanklist declares the same two tags
      /// with the same types, so bytes from either class decode into the other.
      /// </summary>
      public MsgGetRanklist() {}
      
      /// <summary>
      /// uint at tag 1; a 0 is not written, so a reader sees 0 whether it was sent or not.
      /// </summary>
      private uint _type = default(uint);
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint type
      {
        get { return _type; }
        set { _type = value; }
      }
      /// <summary>
      /// A double with DefaultValue 0.0, so 0.0 is left out when writing and a reader that finds no
      /// tag 2 keeps 0.0.
      /// </summary>
      private double _version = default(double);
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(double))]
      public double version
      {
        get { return _version; }
        set { _version = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgRSGetArenaInfo")]
    public partial class MsgRSGetArenaInfo : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Standalone message holding one int field. MsgArenaProto has no field of this type, so it
      /// is sent on its own.
      /// </summary>
      public MsgRSGetArenaInfo() {}
      
      /// <summary>
      /// Omitted at 0; a negative value costs ten bytes under TwosComplement.
      /// </summary>
      private int _rank_version = default(int);
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rank_version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int rank_version
      {
        get { return _rank_version; }
        set { _rank_version = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgArenaInfoToRS")]
    public partial class MsgArenaInfoToRS : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Payload for envelope tag 7, pairing a rank list with a season number.
      /// </summary>
      public MsgArenaInfoToRS() {}
      
      /// <summary>
      /// Null means tag 1 is absent and stays null after reading.
      /// </summary>
      private NetProto.MsgRankList _rank_list_ret = null;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rank_list_ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(default(NetProto.MsgRankList))]
      public NetProto.MsgRankList rank_list_ret
      {
        get { return _rank_list_ret; }
        set { _rank_list_ret = value; }
      }
      /// <summary>
      /// An int with default 0, so season 0 and a missing season read back the same.
      /// </summary>
      private int _season = default(int);
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"season", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int season
      {
        get { return _season; }
        set { _season = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Selector for the envelope, with twelve named values from 1 to 12. Only the numbers travel on
    /// the wire, so renumbering a member changes how existing bytes decode, while renaming it
    /// leaves the bytes unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"eSubProtoID")]
    public enum eSubProtoID
    {
            
      /// <summary>
      /// The lowest value is 1; no member has the value 0 that a fresh envelope holds.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"START_MATCH", Value=1)]
      START_MATCH = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CANCLE_MATCH", Value=2)]
      CANCLE_MATCH = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"RANK_LIST", Value=3)]
      RANK_LIST = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"TEAM_PRIZE", Value=4)]
      TEAM_PRIZE = 4,
            
      /// <summary>
      /// Value 5. Although the enum has twelve members and the envelope has eleven payload fields,
      /// this type sets no rule pairing a value with a field.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"ARENA_DATA_FOR_RS", Value=5)]
      ARENA_DATA_FOR_RS = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ARENA_PLAYER_DATA_UPDATE", Value=6)]
      ARENA_PLAYER_DATA_UPDATE = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"FIGHT_SCORE_PRIZE", Value=7)]
      FIGHT_SCORE_PRIZE = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"GUIDE_ALL", Value=8)]
      GUIDE_ALL = 8,
            
      /// <summary>
      /// REQ_WATCH and WATCH_RET sit next to each other as 9 and 10.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"REQ_WATCH", Value=9)]
      REQ_WATCH = 9,
            
      [global::ProtoBuf.ProtoEnum(Name=@"WATCH_RET", Value=10)]
      WATCH_RET = 10,
            
      [global::ProtoBuf.ProtoEnum(Name=@"WIN_PRIZE", Value=11)]
      WIN_PRIZE = 11,
            
      /// <summary>
      /// GUIDE_PRIZE = 12 is the highest member; any new member needs a number not already used
      /// here.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"GUIDE_PRIZE", Value=12)]
      GUIDE_PRIZE = 12
    }
  
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgActWatch")]
  public partial class MsgActWatch : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Watch request, also carried at envelope tag 10: three uint identifiers and an optional
    /// nested MsgPlayerKuaFuFighter.
    /// </summary>
    public MsgActWatch() {}
    
    /// <summary>
    /// Tag 1, uint, skipped when 0.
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
    /// Tag 2, uint, skipped when 0.
    /// </summary>
    private uint _fs_id = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fs_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fs_id
    {
      get { return _fs_id; }
      set { _fs_id = value; }
    }
    /// <summary>
    /// Tag 3, uint, skipped when 0.
    /// </summary>
    private uint _region_id = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"region_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint region_id
    {
      get { return _region_id; }
      set { _region_id = value; }
    }
    /// <summary>
    /// A message field at tag 4; when null, nothing is written and a reader leaves it null.
    /// </summary>
    private NetProto.MsgPlayerKuaFuFighter _pl = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"pl", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(NetProto.MsgPlayerKuaFuFighter))]
    public NetProto.MsgPlayerKuaFuFighter pl
    {
      get { return _pl; }
      set { _pl = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgActWatchRet")]
  public partial class MsgActWatchRet : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Watch reply, also carried at envelope tag 11, made of a guid and a result code.
    /// </summary>
    public MsgActWatchRet() {}
    
    /// <summary>
    /// Tag 1, uint, skipped when 0.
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
    /// The initializer and DefaultValue both name SUCCESS (0). A success reply therefore writes no
    /// tag 2, and a reader that sees none gets SUCCESS back. NOT_FIND_REGION goes out as tag 2 with
    /// value 1. If the initializer and the attribute disagreed, an omitted field would read back as
    /// something other than what was sent.
    /// </summary>
    private NetProto.MsgActWatchRet.eWatchRet _ret = NetProto.MsgActWatchRet.eWatchRet.SUCCESS;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(NetProto.MsgActWatchRet.eWatchRet.SUCCESS)]
    public NetProto.MsgActWatchRet.eWatchRet ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// Result codes for ret, numbered from 0 so that the default member is also the omitted one.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"eWatchRet")]
    public enum eWatchRet
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
      SUCCESS = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_FIND_REGION", Value=1)]
      NOT_FIND_REGION = 1
    }
  
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgArenaSeason")]
  public partial class MsgArenaSeason : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Two ints, season and last_season_team, both left off the wire when 0.
    /// </summary>
    public MsgArenaSeason() {}
    
    private int _season = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"season", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int season
    {
      get { return _season; }
      set { _season = value; }
    }
    /// <summary>
    /// Tag 2, int, default 0.
    /// </summary>
    private int _last_season_team = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"last_season_team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int last_season_team
    {
      get { return _last_season_team; }
      set { _last_season_team = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgArenaFightScore")]
  public partial class MsgArenaFightScore : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds eight numeric fields, seven ints and one long, all optional with default 0. An
    /// instance with every field at 0 encodes as an empty message.
    /// </summary>
    public MsgArenaFightScore() {}
    
    /// <summary>
    /// Tag 1, int; a negative score would take ten bytes.
    /// </summary>
    private int _fight_score = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fight_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fight_score
    {
      get { return _fight_score; }
      set { _fight_score = value; }
    }
    /// <summary>
    /// Tag 2, int, omitted when 0.
    /// </summary>
    private int _day_win_count = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"day_win_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int day_win_count
    {
      get { return _day_win_count; }
      set { _day_win_count = value; }
    }
    /// <summary>
    /// Tag 3, an int counted separately from day_win_count.
    /// </summary>
    private int _day_win_count_for_fun = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"day_win_count_for_fun", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int day_win_count_for_fun
    {
      get { return _day_win_count_for_fun; }
      set { _day_win_count_for_fun = value; }
    }
    /// <summary>
    /// Tag 4, int, omitted when 0.
    /// </summary>
    private int _add_fight_score = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"add_fight_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int add_fight_score
    {
      get { return _add_fight_score; }
      set { _add_fight_score = value; }
    }
    /// <summary>
    /// Tag 5, int, omitted when 0.
    /// </summary>
    private int _point = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int point
    {
      get { return _point; }
      set { _point = value; }
    }
    /// <summary>
    /// A 64-bit varint: 1,000,000 takes three bytes, 0 is omitted, and a negative value takes ten.
    /// </summary>
    private long _restore_time = default(long);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"restore_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long restore_time
    {
      get { return _restore_time; }
      set { _restore_time = value; }
    }
    /// <summary>
    /// Tag 7, int, omitted when 0.
    /// </summary>
    private int _prize_count = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"prize_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int prize_count
    {
      get { return _prize_count; }
      set { _prize_count = value; }
    }
    /// <summary>
    /// Tag 8, int, omitted when 0.
    /// </summary>
    private int _day_fight_score = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"day_fight_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int day_fight_score
    {
      get { return _day_fight_score; }
      set { _day_fight_score = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgArenaScoreAndTeam")]
  public partial class MsgArenaScoreAndTeam : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds nine int fields at tags 1 to 9, each skipped on the wire when 0 and read back as 0
    /// when absent.
    /// </summary>
    public MsgArenaScoreAndTeam() {}
    
    /// <summary>
    /// Tag 1, int, omitted when 0.
    /// </summary>
    private int _score = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int score
    {
      get { return _score; }
      set { _score = value; }
    }
    /// <summary>
    /// Tag 2; MsgArenaPlayerTeamData also has an int team, but at its tag 1.
    /// </summary>
    private int _team = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int team
    {
      get { return _team; }
      set { _team = value; }
    }
    /// <summary>
    /// Tag 3, int, omitted when 0.
    /// </summary>
    private int _win_count = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"win_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int win_count
    {
      get { return _win_count; }
      set { _win_count = value; }
    }
    /// <summary>
    /// Tag 4, int, omitted when 0.
    /// </summary>
    private int _lose_count = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"lose_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int lose_count
    {
      get { return _lose_count; }
      set { _lose_count = value; }
    }
    /// <summary>
    /// Tag 5, int, omitted when 0.
    /// </summary>
    private int _continue_win = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"continue_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int continue_win
    {
      get { return _continue_win; }
      set { _continue_win = value; }
    }
    /// <summary>
    /// Tag 6, int, omitted when 0.
    /// </summary>
    private int _max_team = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"max_team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int max_team
    {
      get { return _max_team; }
      set { _max_team = value; }
    }
    /// <summary>
    /// Tag 7, int, omitted when 0.
    /// </summary>
    private int _total_count = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"total_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_count
    {
      get { return _total_count; }
      set { _total_count = value; }
    }
    /// <summary>
    /// Tag 8, int, omitted when 0.
    /// </summary>
    private int _guide_count = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"guide_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int guide_count
    {
      get { return _guide_count; }
      set { _guide_count = value; }
    }
    /// <summary>
    /// Tag 9, int, omitted when 0.
    /// </summary>
    private int _win_count_fun = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"win_count_fun", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int win_count_fun
    {
      get { return _win_count_fun; }
      set { _win_count_fun = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgArenaPlayerTeamData")]
  public partial class MsgArenaPlayerTeamData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds three ints: team, win and total. A reader gets 0 for any tag it does not find.
    /// </summary>
    public MsgArenaPlayerTeamData() {}
    
    /// <summary>
    /// Tag 1, int, omitted when 0.
    /// </summary>
    private int _team = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int team
    {
      get { return _team; }
      set { _team = value; }
    }
    /// <summary>
    /// Tag 2, int, omitted when 0.
    /// </summary>
    private int _win = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int win
    {
      get { return _win; }
      set { _win = value; }
    }
    /// <summary>
    /// Tag 3, int, omitted when 0.
    /// </summary>
    private int _total = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"total", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total
    {
      get { return _total; }
      set { _total = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgArenaMisc")]
  public partial class MsgArenaMisc : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Wraps a single int, so an instance with day_exp at 0 serializes to zero bytes.
    /// </summary>
    public MsgArenaMisc() {}
    
    private int _day_exp = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"day_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int day_exp
    {
      get { return _day_exp; }
      set { _day_exp = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShiLianGetRanklist")]
  public partial class MsgShiLianGetRanklist : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Same layout as MsgGetRanklist: a uint type at tag 1 and a double version at tag 2. The two
    /// classes share encoded bytes but stay separate types.
    /// </summary>
    public MsgShiLianGetRanklist() {}
    
    /// <summary>
    /// Tag 1, uint, omitted when 0.
    /// </summary>
    private uint _type = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Tag 2, double, omitted at 0.0 and read back as 0.0 when absent.
    /// </summary>
    private double _version = default(double);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(double))]
    public double version
    {
      get { return _version; }
      set { _version = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
