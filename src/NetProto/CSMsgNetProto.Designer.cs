namespace NetProto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgFightSkillCast")]
  public partial class CCMsgFightSkillCast : global::ProtoBuf.IExtensible {
    public CCMsgFightSkillCast() {}
    
    private CCMsgFightWJ _castWJ = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"castWJ", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
    public CCMsgFightWJ castWJ
    {
      get { return _castWJ; }
      set { _castWJ = value; }
    }
    private int _skillID = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skillID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int skillID
    {
      get { return _skillID; }
      set { _skillID = value; }
    }
    private float _fCoolDown = default(float);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fCoolDown", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float fCoolDown
    {
      get { return _fCoolDown; }
      set { _fCoolDown = value; }
    }
    private int _uEnergyValue = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"uEnergyValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uEnergyValue
    {
      get { return _uEnergyValue; }
      set { _uEnergyValue = value; }
    }
    private int _fEnergyAddOnHit = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"fEnergyAddOnHit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fEnergyAddOnHit
    {
      get { return _fEnergyAddOnHit; }
      set { _fEnergyAddOnHit = value; }
    }
    private int _fEnergyAddOnCast = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"fEnergyAddOnCast", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fEnergyAddOnCast
    {
      get { return _fEnergyAddOnCast; }
      set { _fEnergyAddOnCast = value; }
    }
    private int _uSummonWujiangCount = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"uSummonWujiangCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uSummonWujiangCount
    {
      get { return _uSummonWujiangCount; }
      set { _uSummonWujiangCount = value; }
    }
    private int _deadAttackerIncEnergy = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"deadAttackerIncEnergy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int deadAttackerIncEnergy
    {
      get { return _deadAttackerIncEnergy; }
      set { _deadAttackerIncEnergy = value; }
    }
    private int _skillType = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"skillType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int skillType
    {
      get { return _skillType; }
      set { _skillType = value; }
    }
    private bool _skillChanged = default(bool);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"skillChanged", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool skillChanged
    {
      get { return _skillChanged; }
      set { _skillChanged = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgFightC2SSyncItem")]
  public partial class CCMsgFightC2SSyncItem : global::ProtoBuf.IExtensible {
    public CCMsgFightC2SSyncItem() {}
    
    private CCMsgFight_NotifyHurtOrCure _Hurt = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Hurt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFight_NotifyHurtOrCure))]
    public CCMsgFight_NotifyHurtOrCure Hurt
    {
      get { return _Hurt; }
      set { _Hurt = value; }
    }
    private CCMsgFight_NotifyHurtOrCure _Cure = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Cure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFight_NotifyHurtOrCure))]
    public CCMsgFight_NotifyHurtOrCure Cure
    {
      get { return _Cure; }
      set { _Cure = value; }
    }
    private CCMsgFight_NotifyStatusChange _BuffUpdate = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"BuffUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFight_NotifyStatusChange))]
    public CCMsgFight_NotifyStatusChange BuffUpdate
    {
      get { return _BuffUpdate; }
      set { _BuffUpdate = value; }
    }
    private CCMsgFight_NotifyStatusChange _BuffEnd = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"BuffEnd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFight_NotifyStatusChange))]
    public CCMsgFight_NotifyStatusChange BuffEnd
    {
      get { return _BuffEnd; }
      set { _BuffEnd = value; }
    }
    private CCMsgFightAddSummonWJ _AddSummonWJ = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"AddSummonWJ", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFightAddSummonWJ))]
    public CCMsgFightAddSummonWJ AddSummonWJ
    {
      get { return _AddSummonWJ; }
      set { _AddSummonWJ = value; }
    }
    private CCMsgFightWJ _DelSummonWJ = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"DelSummonWJ", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
    public CCMsgFightWJ DelSummonWJ
    {
      get { return _DelSummonWJ; }
      set { _DelSummonWJ = value; }
    }
    private CCMsgFightWJ _backupCure = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"backupCure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
    public CCMsgFightWJ backupCure
    {
      get { return _backupCure; }
      set { _backupCure = value; }
    }
    private CCMsgFightSkillCast _skillCast = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"skillCast", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFightSkillCast))]
    public CCMsgFightSkillCast skillCast
    {
      get { return _skillCast; }
      set { _skillCast = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgFightC2SSyncPack")]
  public partial class CCMsgFightC2SSyncPack : global::ProtoBuf.IExtensible {
    public CCMsgFightC2SSyncPack() {}
    
    private readonly global::System.Collections.Generic.List<CCMsgFightC2SSyncItem> _syncItems = new global::System.Collections.Generic.List<CCMsgFightC2SSyncItem>();
    [global::ProtoBuf.ProtoMember(1, Name=@"syncItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgFightC2SSyncItem> syncItems
    {
      get { return _syncItems; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgFight_HP_Wj")]
  public partial class CCMsgFight_HP_Wj : global::ProtoBuf.IExtensible {
    public CCMsgFight_HP_Wj() {}
    
    private CCMsgFightWJ _syncWJ = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"syncWJ", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
    public CCMsgFightWJ syncWJ
    {
      get { return _syncWJ; }
      set { _syncWJ = value; }
    }
    private CCMsgFightWJ _effectByWJ = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"effectByWJ", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
    public CCMsgFightWJ effectByWJ
    {
      get { return _effectByWJ; }
      set { _effectByWJ = value; }
    }
    private int _curHP = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"curHP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int curHP
    {
      get { return _curHP; }
      set { _curHP = value; }
    }
    private int _maxHP = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"maxHP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int maxHP
    {
      get { return _maxHP; }
      set { _maxHP = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgAbsorbElement")]
  public partial class CCMsgAbsorbElement : global::ProtoBuf.IExtensible {
    public CCMsgAbsorbElement() {}
    
    private int _type = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _index = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _curHP = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"curHP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int curHP
    {
      get { return _curHP; }
      set { _curHP = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgAbsorbHPData")]
  public partial class CCMsgAbsorbHPData : global::ProtoBuf.IExtensible {
    public CCMsgAbsorbHPData() {}
    
    private CCMsgFightWJ _owner = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"owner", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
    public CCMsgFightWJ owner
    {
      get { return _owner; }
      set { _owner = value; }
    }
    
    private readonly global::System.Collections.Generic.List<CCMsgAbsorbElement> _elements = new global::System.Collections.Generic.List<CCMsgAbsorbElement>();
    [global::ProtoBuf.ProtoMember(2, Name=@"elements", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgAbsorbElement> elements
    {
      get { return _elements; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgFloatType")]
  public partial class MsgFloatType : global::ProtoBuf.IExtensible {
    public MsgFloatType() {}
    
    private float _val = default(float);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"val", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float val
    {
      get { return _val; }
      set { _val = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgSint64Type")]
  public partial class MsgSint64Type : global::ProtoBuf.IExtensible {
    public MsgSint64Type() {}
    
    private long _val = default(long);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"val", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long val
    {
      get { return _val; }
      set { _val = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgSkillEnergy")]
  public partial class CCMsgSkillEnergy : global::ProtoBuf.IExtensible {
    public CCMsgSkillEnergy() {}
    
    private CCMsgFightWJ _target = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
    public CCMsgFightWJ target
    {
      get { return _target; }
      set { _target = value; }
    }
    private int _energy = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int energy
    {
      get { return _energy; }
      set { _energy = value; }
    }
    private int _energy_limit = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"energy_limit", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int energy_limit
    {
      get { return _energy_limit; }
      set { _energy_limit = value; }
    }
    private MsgSint64Type _energy_inc_ratio = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"energy_inc_ratio", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(MsgSint64Type))]
    public MsgSint64Type energy_inc_ratio
    {
      get { return _energy_inc_ratio; }
      set { _energy_inc_ratio = value; }
    }
    private long _guid = default(long);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private long _player_guid = default(long);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"player_guid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long player_guid
    {
      get { return _player_guid; }
      set { _player_guid = value; }
    }
    private CCMsgFightWJ _fighter = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"fighter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
    public CCMsgFightWJ fighter
    {
      get { return _fighter; }
      set { _fighter = value; }
    }
    private int _diff_energy = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"diff_energy", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int diff_energy
    {
      get { return _diff_energy; }
      set { _diff_energy = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgJiHuo")]
  public partial class MsgJiHuo : global::ProtoBuf.IExtensible {
    public MsgJiHuo() {}
    
    private CCMsgFightWJ _target = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
    public CCMsgFightWJ target
    {
      get { return _target; }
      set { _target = value; }
    }
    private uint _player_guid = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint player_guid
    {
      get { return _player_guid; }
      set { _player_guid = value; }
    }
    private ulong _guid = default(ulong);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private Type _type = Type.PRE_JIHUO;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(Type.PRE_JIHUO)]
    public Type type
    {
      get { return _type; }
      set { _type = value; }
    }
    [global::ProtoBuf.ProtoContract(Name=@"Type")]
    public enum Type
    {
      
      [global::ProtoBuf.ProtoEnum(Name=@"PRE_JIHUO", Value=1)]
      PRE_JIHUO = 1,
      
      [global::ProtoBuf.ProtoEnum(Name=@"JIHUO", Value=2)]
      JIHUO = 2,
      
      [global::ProtoBuf.ProtoEnum(Name=@"TIME_OUT", Value=3)]
      TIME_OUT = 3
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgFollow")]
  public partial class MsgFollow : global::ProtoBuf.IExtensible {
    public MsgFollow() {}
    
    private uint _target = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint target
    {
      get { return _target; }
      set { _target = value; }
    }
    private uint _who = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"who", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint who
    {
      get { return _who; }
      set { _who = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgBlink")]
  public partial class MsgBlink : global::ProtoBuf.IExtensible {
    public MsgBlink() {}
    
    private uint _pl_guid = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pl_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint pl_guid
    {
      get { return _pl_guid; }
      set { _pl_guid = value; }
    }
    private CCMsgFightWJ _wj = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
    public CCMsgFightWJ wj
    {
      get { return _wj; }
      set { _wj = value; }
    }
    private CCMsgVector3 _pos = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CCMsgVector3))]
    public CCMsgVector3 pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private float _yaw = default(float);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"yaw", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float yaw
    {
      get { return _yaw; }
      set { _yaw = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgRequestJJCQieCuo")]
  public partial class CCMsgRequestJJCQieCuo : global::ProtoBuf.IExtensible {
    public CCMsgRequestJJCQieCuo() {}
    
    private int _targetGuid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"targetGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetGuid
    {
      get { return _targetGuid; }
      set { _targetGuid = value; }
    }
    private bool _offenceTeam = default(bool);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"offenceTeam", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool offenceTeam
    {
      get { return _offenceTeam; }
      set { _offenceTeam = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgRequestJJCQieCuoRealTimePvP")]
  public partial class CCMsgRequestJJCQieCuoRealTimePvP : global::ProtoBuf.IExtensible {
    public CCMsgRequestJJCQieCuoRealTimePvP() {}
    
    private int _targetGuid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"targetGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetGuid
    {
      get { return _targetGuid; }
      set { _targetGuid = value; }
    }
    private bool _offenceTeam = default(bool);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"offenceTeam", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool offenceTeam
    {
      get { return _offenceTeam; }
      set { _offenceTeam = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgOnCollisionEventDataInfo")]
  public partial class CCMsgOnCollisionEventDataInfo : global::ProtoBuf.IExtensible {
    public CCMsgOnCollisionEventDataInfo() {}
    
    private CCMsgFightWJ _source = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CCMsgFightWJ source
    {
      get { return _source; }
      set { _source = value; }
    }
    private CCMsgFightWJ _target = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CCMsgFightWJ target
    {
      get { return _target; }
      set { _target = value; }
    }
    private long _skill_id = default(long);
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long skill_id
    {
      get { return _skill_id; }
      set { _skill_id = value; }
    }
    private float _skill_dmg_pro = default(float);
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"skill_dmg_pro", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float skill_dmg_pro
    {
      get { return _skill_dmg_pro; }
      set { _skill_dmg_pro = value; }
    }
    private SKILL_TYPE _skill_col_type = default(SKILL_TYPE);
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"skill_col_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SKILL_TYPE skill_col_type
    {
      get { return _skill_col_type; }
      set { _skill_col_type = value; }
    }
    private int _skill_col_id = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"skill_col_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int skill_col_id
    {
      get { return _skill_col_id; }
      set { _skill_col_id = value; }
    }
    private int _skill_self_ins = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"skill_self_ins", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int skill_self_ins
    {
      get { return _skill_self_ins; }
      set { _skill_self_ins = value; }
    }
    private bool _skill_follow_up = default(bool);
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"skill_follow_up", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool skill_follow_up
    {
      get { return _skill_follow_up; }
      set { _skill_follow_up = value; }
    }
    private int _skill_guid = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"skill_guid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int skill_guid
    {
      get { return _skill_guid; }
      set { _skill_guid = value; }
    }
    private CCMsgVector4 _skill_hit_Quaternion = null;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"skill_hit_Quaternion", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CCMsgVector4 skill_hit_Quaternion
    {
      get { return _skill_hit_Quaternion; }
      set { _skill_hit_Quaternion = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
