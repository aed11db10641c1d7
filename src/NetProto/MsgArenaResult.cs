/*
 * Defines two protobuf-net messages for an arena match outcome. MsgArenaResult holds match-wide
 * values and two nested MsgArenaResultPlayerInfo records under tags 2 and 3, and each of those
 * nests an MsgPlayerBase. Serialization walks from the outer message into both player records and
 * on into their act_data. A nested reference left null is omitted and reads back as null. Each
 * class keeps its own extension store, so unknown tags at either level are preserved separately.
 */
namespace NetProto
{
  using global::System;
  using global::System.Collections.Generic;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgArenaResultPlayerInfo")]
  public partial class MsgArenaResultPlayerInfo : global::ProtoBuf.IExtensible
  {
    public MsgArenaResultPlayerInfo() {}
    
    /// <summary>
    /// Null by default, so receivers must check act_data before use. When set, it is serialized as
    /// a length-prefixed embedded message under tag 1.
    /// </summary>
    private MsgPlayerBase _act_data = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"act_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgPlayerBase act_data
    {
      get { return _act_data; }
      set { _act_data = value; }
    }
    /// <summary>
    /// Tag numbers jump from 1 to 4 here. Input carrying tag 2 or 3 matches no property of this
    /// class and lands in the extension store.
    /// </summary>
    private uint _new_score = default(uint);
    /// <summary>
    /// A uint with TwosComplement is a plain unsigned varint. Zero is the declared default and is
    /// skipped when writing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"new_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint new_score
    {
      get { return _new_score; }
      set { _new_score = value; }
    }
    /// <summary>
    /// This exiter is a bool under tag 5, while MsgArenaResult.exiter is a uint under tag 4. They
    /// are separate fields in separate messages despite the shared name.
    /// </summary>
    private bool _exiter = false;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"exiter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool exiter
    {
      get { return _exiter; }
      set { _exiter = value; }
    }
    private uint _fight_score = default(uint);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"fight_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fight_score
    {
      get { return _fight_score; }
      set { _fight_score = value; }
    }
    private int _day_win_count;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"day_win_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int day_win_count
    {
      get { return _day_win_count; }
      set { _day_win_count = value; }
    }
    private int _dead_count;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"dead_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dead_count
    {
      get { return _dead_count; }
      set { _dead_count = value; }
    }
    private int _add_exp;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"add_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int add_exp
    {
      get { return _add_exp; }
      set { _add_exp = value; }
    }
    private int _arena_team;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"arena_team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int arena_team
    {
      get { return _arena_team; }
      set { _arena_team = value; }
    }
    private int _score_change;
    /// <summary>
    /// Signed, unlike new_score, so a negative change can be represented. As a varint, any negative
    /// value costs ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"score_change", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int score_change
    {
      get { return _score_change; }
      set { _score_change = value; }
    }
    /// <summary>
    /// Extension store for this player record alone. Unknown tags inside pla or plb stay with that
    /// record and do not mix with the outer message's store.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgArenaResult")]
  public partial class MsgArenaResult : global::ProtoBuf.IExtensible
  {
    public MsgArenaResult() {}
    
    /// <summary>
    /// Zero is the default and is not written, so a decoded 0 may mean either an explicit zero or
    /// an unset field.
    /// </summary>
    private uint _winer = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"winer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint winer
    {
      get { return _winer; }
      set { _winer = value; }
    }
    /// <summary>
    /// pla and plb share one type and are told apart only by tag 2 versus tag 3. Swapping those tag
    /// numbers would swap the two players for every peer.
    /// </summary>
    private MsgArenaResultPlayerInfo _pla = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pla", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgArenaResultPlayerInfo pla
    {
      get { return _pla; }
      set { _pla = value; }
    }
    private MsgArenaResultPlayerInfo _plb = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"plb", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgArenaResultPlayerInfo plb
    {
      get { return _plb; }
      set { _plb = value; }
    }
    /// <summary>
    /// Unsigned and under tag 4, and not the bool of the same name in the player record. Only
    /// non-zero values are sent.
    /// </summary>
    private uint _exiter = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"exiter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint exiter
    {
      get { return _exiter; }
      set { _exiter = value; }
    }
    /// <summary>
    /// Optional embedded message. It stays null unless the sender included tag 5, so readers must
    /// null-check it.
    /// </summary>
    private MsgCombatStatisticsList _fighter_damage = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"fighter_damage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgCombatStatisticsList fighter_damage
    {
      get { return _fighter_damage; }
      set { _fighter_damage = value; }
    }
    /// <summary>
    /// Only true is written. A reader that gets false cannot tell whether the sender set it.
    /// </summary>
    private bool _time_end = false;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"time_end", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool time_end
    {
      get { return _time_end; }
      set { _time_end = value; }
    }
    /// <summary>
    /// Signed varint under tag 7. It is omitted when 0.
    /// </summary>
    private int _prize;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"prize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int prize
    {
      get { return _prize; }
      set { _prize = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
