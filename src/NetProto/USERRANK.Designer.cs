namespace NetProto {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgOreHurt")]
  public class MsgOreHurt : global::ProtoBuf.IExtensible {
    private int _hurt;
      private int _rate;
      private bool _is_def;
      private uint _guid;
      private int _cur_hp;
      private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hurt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hurt
    {
      get { return _hurt; }
      set { _hurt = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rate
    {
      get { return _rate; }
      set { _rate = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_def", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_def
    {
      get { return _is_def; }
      set { _is_def = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"cur_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cur_hp
    {
      get { return _cur_hp; }
      set { _cur_hp = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgReqURank")]
  public class MsgReqURank : global::ProtoBuf.IExtensible {
    private float _version;
      private int _begin;
      private int _ore_level;
      private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float version
    {
      get { return _version; }
      set { _version = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"begin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int begin
    {
      get { return _begin; }
      set { _begin = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ore_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ore_level
    {
      get { return _ore_level; }
      set { _ore_level = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgURank")]
  public class MsgURank : global::ProtoBuf.IExtensible {
    private MsgRankList _rank = null;
      private int _begin;
      private int _ore_level;
      private int _max_page;
      private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(MsgRankList))]
    public MsgRankList rank
    {
      get { return _rank; }
      set { _rank = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"begin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int begin
    {
      get { return _begin; }
      set { _begin = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ore_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ore_level
    {
      get { return _ore_level; }
      set { _ore_level = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"max_page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int max_page
    {
      get { return _max_page; }
      set { _max_page = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgChallenge")]
  public class MsgChallenge : global::ProtoBuf.IExtensible {
    private uint _pl_guid;
      private uint _u_guid;
      private uint _target;
      private uint _t_u_guid;
      private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pl_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint pl_guid
    {
      get { return _pl_guid; }
      set { _pl_guid = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"u_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint u_guid
    {
      get { return _u_guid; }
      set { _u_guid = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint target
    {
      get { return _target; }
      set { _target = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"t_u_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint t_u_guid
    {
      get { return _t_u_guid; }
      set { _t_u_guid = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgOreOfWarResult")]
  public class MsgOreOfWarResult : global::ProtoBuf.IExtensible {
    private uint _winer;
      private uint _winer_u_guid;
      private string _winer_u_name = "";
      private uint _loser;
      private uint _loser_u_guid;
      private string _loser_u_name = "";
      private uint _win_count;
      private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"winer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint winer
    {
      get { return _winer; }
      set { _winer = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"winer_u_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint winer_u_guid
    {
      get { return _winer_u_guid; }
      set { _winer_u_guid = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"winer_u_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string winer_u_name
    {
      get { return _winer_u_name; }
      set { _winer_u_name = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"loser", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint loser
    {
      get { return _loser; }
      set { _loser = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"loser_u_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint loser_u_guid
    {
      get { return _loser_u_guid; }
      set { _loser_u_guid = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"loser_u_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string loser_u_name
    {
      get { return _loser_u_name; }
      set { _loser_u_name = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"win_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint win_count
    {
      get { return _win_count; }
      set { _win_count = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgOreFighterKey")]
  public class MsgOreFighterKey : global::ProtoBuf.IExtensible {
    private uint _guid;
      private uint _u_guid;
      private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"u_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint u_guid
    {
      get { return _u_guid; }
      set { _u_guid = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgPlayerTXInfo")]
  public class MsgPlayerTXInfo : global::ProtoBuf.IExtensible {
    private TuXiState _state = TuXiState.TUXI_INIT;
      private int _target_level;
      private int _t_u_guid;
      private int _count;
      private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(TuXiState.TUXI_INIT)]
    public TuXiState state
    {
      get { return _state; }
      set { _state = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"target_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int target_level
    {
      get { return _target_level; }
      set { _target_level = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"t_u_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int t_u_guid
    {
      get { return _t_u_guid; }
      set { _t_u_guid = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgOreInfo")]
  public class MsgOreInfo : global::ProtoBuf.IExtensible {
    private eOreType _type = eOreType.GreenOre;
      private uint _guard_fightv;
      private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(eOreType.GreenOre)]
    public eOreType type
    {
      get { return _type; }
      set { _type = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"guard_fightv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint guard_fightv
    {
      get { return _guard_fightv; }
      set { _guard_fightv = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgOreHelper")]
  public class MsgOreHelper : global::ProtoBuf.IExtensible {
    private uint _fight_v;
      private uint _count;
      private uint _id;
      private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fight_v", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fight_v
    {
      get { return _fight_v; }
      set { _fight_v = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint count
    {
      get { return _count; }
      set { _count = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgWaKuangData")]
  public class MsgWaKuangData : global::ProtoBuf.IExtensible {
    private uint _ore;
      private uint _total_ore;
      private uint _call_help_count;
      private uint _buy_win_count;
      private uint _can_ore_count;
      private uint _ore_count;
      private uint _cur_help_fightv;
      private long _last_leave_time;
      private int _buy_ore_count;
      private int _fight_v;
      private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint ore
    {
      get { return _ore; }
      set { _ore = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"total_ore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint total_ore
    {
      get { return _total_ore; }
      set { _total_ore = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"call_help_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint call_help_count
    {
      get { return _call_help_count; }
      set { _call_help_count = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"buy_win_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint buy_win_count
    {
      get { return _buy_win_count; }
      set { _buy_win_count = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"can_ore_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint can_ore_count
    {
      get { return _can_ore_count; }
      set { _can_ore_count = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"ore_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint ore_count
    {
      get { return _ore_count; }
      set { _ore_count = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"cur_help_fightv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint cur_help_fightv
    {
      get { return _cur_help_fightv; }
      set { _cur_help_fightv = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"last_leave_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long last_leave_time
    {
      get { return _last_leave_time; }
      set { _last_leave_time = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"buy_ore_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int buy_ore_count
    {
      get { return _buy_ore_count; }
      set { _buy_ore_count = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"fight_v", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fight_v
    {
      get { return _fight_v; }
      set { _fight_v = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgWOOPlayerData")]
  public class MsgWOOPlayerData : global::ProtoBuf.IExtensible {
    private MsgPlayerTXInfo _tx_info = null;
      private MsgWaKuangData _wk = null;
      private readonly global::System.Collections.Generic.List<MsgOreInfo> _ore_info = new global::System.Collections.Generic.List<MsgOreInfo>();
      private MsgOreHelper _helper_for_cli = null;
      private int _user_data;
      private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tx_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(MsgPlayerTXInfo))]
    public MsgPlayerTXInfo tx_info
    {
      get { return _tx_info; }
      set { _tx_info = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wk", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(MsgWaKuangData))]
    public MsgWaKuangData wk
    {
      get { return _wk; }
      set { _wk = value; }
    }

    [global::ProtoBuf.ProtoMember(3, Name=@"ore_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgOreInfo> ore_info
    {
      get { return _ore_info; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"helper_for_cli", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(MsgOreHelper))]
    public MsgOreHelper helper_for_cli
    {
      get { return _helper_for_cli; }
      set { _helper_for_cli = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"user_data", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int user_data
    {
      get { return _user_data; }
      set { _user_data = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgGetRanklist")]
  public class MsgGetRanklist : global::ProtoBuf.IExtensible {
    private NetProto.eRankType _type;
      private double _version;
      private uint _u_guid;
      private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(NetProto.eRankType.RT_RANK_NO)]
    public NetProto.eRankType type
    {
      get { return _type; }
      set { _type = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(double))]
    public double version
    {
      get { return _version; }
      set { _version = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"u_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint u_guid
    {
      get { return _u_guid; }
      set { _u_guid = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgOreUnions")]
  public class MsgOreUnions : global::ProtoBuf.IExtensible {
    private readonly global::System.Collections.Generic.List<MsgOreUnion> _unions = new global::System.Collections.Generic.List<MsgOreUnion>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, Name=@"unions", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgOreUnion> unions
    {
      get { return _unions; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
