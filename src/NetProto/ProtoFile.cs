/*
 * Protocol Buffers message contracts for fight syncing, summoning, per-entity flags, movement
 * input, region changes and a few small replies, serialized through protobuf-net attributes. Each
 * class wraps private fields in public properties whose ProtoMember tag number, not the property
 * name or declaration order, identifies the field on the wire, so tags must stay stable across
 * peers. Optional members carry a DefaultValue, so a value equal to it is left out when writing
 * and comes back as that value when absent. Every class implements IExtensible, so fields with
 * tags it does not declare are kept in a per-instance extension object and written back out on
 * re-serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  /// <summary>
  /// Reports a skill cooldown for one fighter, pairing the fighter reference with the skill type,
  /// the cooldown value and a message guid; all four fields are optional.
  /// </summary>
  [Serializable, ProtoContract(Name=@"CCMsgSyncSkillCD")]
  public class CCMsgSyncSkillCD : IExtensible
  {
    private CCMsgFightWJ _wj;
    private uint _skill_type;
    private float _skill_cd;
    private ulong _guid;
    /// <summary>
    /// Lazily created store for unrecognised fields read from the wire; it stays null until
    /// protobuf-net asks for it with createIfMissing set.
    /// </summary>
    private IExtension extensionObject;

    /// <summary>
    /// Written as a length-prefixed embedded message; a null reference matches the default and
    /// produces no bytes for tag 1.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"wj", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public CCMsgFightWJ wj
    {
      get { return _wj; }
      set { _wj = value; }
    }

    /// <summary>
    /// TwosComplement on a uint is a plain varint: 5 takes one byte, 300 takes two, and zero is
    /// omitted because it matches the default.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"skill_type", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint skill_type
    {
      get { return _skill_type; }
      set { _skill_type = value; }
    }

    /// <summary>
    /// FixedSize keeps the float as four raw bytes whatever its value, so 0.5 and 1000.0 cost the
    /// same.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name=@"skill_cd", DataFormat = DataFormat.FixedSize)]
    [DefaultValue(default(float))]
    public float skill_cd
    {
      get { return _skill_cd; }
      set { _skill_cd = value; }
    }

    /// <summary>
    /// Encoded as a varint of up to ten bytes; a guid of zero is not written, so a receiver cannot
    /// tell zero from absent.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(float))]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    /// <summary>
    /// Hands protobuf-net the shared extension slot, creating it on first demand when
    /// createIfMissing is true and otherwise returning whatever is already stored.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Reply carrying only a guid, which is marked required.
  /// </summary>
  [Serializable, ProtoContract(Name=@"CCMsgSyncDataRet")]
  public class CCMsgSyncDataRet : IExtensible
  {
    private ulong _guid;
    private IExtension extensionObject;

    /// <summary>
    /// IsRequired makes the serializer write this field even when it is zero, unlike the optional
    /// guid fields elsewhere in this file.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request pairing a fighter reference with an integer state; both members are required, so both
  /// are emitted even at their zero or default values.
  /// </summary>
  [Serializable, ProtoContract(Name=@"CCMsgRequestState")]
  public class CCMsgRequestState : IExtensible
  {
    private CCMsgFightWJ _wj;
    private int _state;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name=@"wj", DataFormat = DataFormat.Default)]
    public CCMsgFightWJ wj
    {
      get { return _wj; }
      set { _wj = value; }
    }

    /// <summary>
    /// A negative state such as -1 is sign-extended to 64 bits under TwosComplement and costs ten
    /// varint bytes, while small non-negative values take one.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Batch container whose only payload is a repeated list of sync items under tag 1.
  /// </summary>
  [Serializable, ProtoContract(Name=@"CCMsgFightS2CSyncPack")]
  public class CCMsgFightS2CSyncPack : IExtensible
  {
    /// <summary>
    /// The list exists from construction and has no setter, so deserialization appends items into
    /// this same instance rather than replacing it.
    /// </summary>
    private readonly List<CCMsgFightS2CSyncItem> _syncItems = new List<CCMsgFightS2CSyncItem>();
    /// <summary>
    /// A repeated field: each item is written as its own tag-1 entry, and an empty list writes
    /// nothing at all.
    /// </summary>
    [ProtoMember(1, Name=@"syncItems", DataFormat = DataFormat.Default)]
    public List<CCMsgFightS2CSyncItem> syncItems
    {
      get { return _syncItems; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One summoned entry with a position and an integer fighter guid; its tags start at 3, so tags 1
  /// and 2 would land in the extension store if a peer sent them.
  /// </summary>
  [Serializable, ProtoContract(Name=@"MsgSummonWJInfo")]
  public class MsgSummonWJInfo : IExtensible
  {
    private CCMsgVector3 _pos;
    private int _fighter_guid;
    private IExtension extensionObject;

    /// <summary>
    /// Nested vector message; omitted entirely when null.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name=@"pos", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public CCMsgVector3 pos
    {
      get { return _pos; }
      set { _pos = value; }
    }

    /// <summary>
    /// An int guid here, unlike the ulong guids in the other messages; zero is treated as absent.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"fighter_guid", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int fighter_guid
    {
      get { return _fighter_guid; }
      set { _fighter_guid = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Summon event combining the source fighter, the skill used, a list of summoned entries and
  /// extra identifiers; everything except the list is optional.
  /// </summary>
  [Serializable, ProtoContract(Name=@"CCMsgSummonWJ")]
  public class CCMsgSummonWJ : IExtensible
  {
    private CCMsgFightWJ _source;
    private CCMsgSkillInfo _skill;
    /// <summary>
    /// Readonly and populated by appending, as with the sync pack list; each MsgSummonWJInfo
    /// becomes a separate tag-3 embedded message.
    /// </summary>
    private readonly List<MsgSummonWJInfo> _wj_list = new List<MsgSummonWJInfo>();
    private ulong _guid;
        private bool _is_wj;
        private int _main_player_guid;
        private IExtension extensionObject;

    [ProtoMember(1, IsRequired = false, Name=@"source", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public CCMsgFightWJ source
    {
      get { return _source; }
      set { _source = value; }
    }

    [ProtoMember(2, IsRequired = false, Name=@"skill", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public CCMsgSkillInfo skill
    {
      get { return _skill; }
      set { _skill = value; }
    }
    [ProtoMember(3, Name=@"wj_list", DataFormat = DataFormat.Default)]
    public List<MsgSummonWJInfo> wj_list
    {
      get { return _wj_list; }
    }

    /// <summary>
    /// ulong varint; a zero guid is dropped on write.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(float))]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    /// <summary>
    /// Bools are written as a single varint byte; false matches the default and is omitted, so only
    /// true ever appears on the wire.
    /// </summary>
    [ProtoMember(5, IsRequired = false, Name=@"is_wj", DataFormat = DataFormat.Default)]
    [DefaultValue(false)]
    public bool is_wj
    {
      get { return _is_wj; }
      set { _is_wj = value; }
    }

        /// <summary>
        /// Kept as a signed int, so a negative value would take the full ten-byte varint.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name=@"main_player_guid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int main_player_guid
        {
            get { return _main_player_guid; }
            set { _main_player_guid = value; }
        }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Single-field wrapper that lets a bare 64-bit unsigned value travel as its own message; a value
  /// of zero serializes to an empty message.
  /// </summary>
  [Serializable, ProtoContract(Name=@"MsgUint64Type")]
  public class MsgUint64Type : IExtensible
  {
    private ulong _val;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = false, Name=@"val", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(float))]
    public ulong val
    {
      get { return _val; }
      set { _val = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries a list of flag items plus a message guid; the guid is declared first but uses tag 2,
  /// and the list uses tag 1.
  /// </summary>
  [Serializable, ProtoContract(Name=@"CCMsgSyncFighterFlag")]
  public class CCMsgSyncFighterFlag : IExtensible
  {
    private ulong _msg_guid;
    /// <summary>
    /// Created with the object and never reassigned; incoming items are added to it.
    /// </summary>
    private readonly List<CCMsgSyncFighterFlagItem> _fighter_flag = new List<CCMsgSyncFighterFlagItem>();

    [ProtoMember(2, IsRequired = false, Name=@"msg_guid", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(float))]
    public ulong msg_guid
    {
      get { return _msg_guid; }
      set { _msg_guid = value; }
    }
    /// <summary>
    /// Repeated flag items, each written as its own tag-1 embedded message.
    /// </summary>
    [ProtoMember(1, Name=@"fighter_flag", DataFormat = DataFormat.Default)]
    public List<CCMsgSyncFighterFlagItem> fighter_flag
    {
      get { return _fighter_flag; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One flag for one fighter: a flag type, an integer data type, and separate bool, float and int
  /// value fields. Each value field is tagged and serialized independently of the others, so which
  /// of them is meaningful is not enforced by this class.
  /// </summary>
  [Serializable, ProtoContract(Name=@"CCMsgSyncFighterFlagItem")]
  public class CCMsgSyncFighterFlagItem : IExtensible
  {
    private CCMsgFightWJ _wj;
    private CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE _flag_type;

    private int _flag_data_type;
    private bool _flag_bool_value;
    private float _flag_float_value;
    private int _flag_int_value;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = false, Name=@"wj", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public CCMsgFightWJ wj
    {
      get { return _wj; }
      set { _wj = value; }
    }

    /// <summary>
    /// The declared default is the enum member with value 0, so that flag type is never written and
    /// an item with no tag 2 reads back as that same member.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"flag_type", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiMaxHpRatio)]
    public CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE flag_type
    {
      get { return _flag_type; }
      set { _flag_type = value; }
    }

    /// <summary>
    /// Plain varint integer; nothing in this class links its value to which value field is filled.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name=@"flag_data_type", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int flag_data_type
    {
      get { return _flag_data_type; }
      set { _flag_data_type = value; }
    }

    /// <summary>
    /// Only true is emitted; false is indistinguishable from absent.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"flag_bool_value", DataFormat = DataFormat.Default)]
    [DefaultValue(default(bool))]
    public bool flag_bool_value
    {
      get { return _flag_bool_value; }
      set { _flag_bool_value = value; }
    }

    /// <summary>
    /// Four fixed bytes whenever non-zero.
    /// </summary>
    [ProtoMember(5, IsRequired = false, Name=@"flag_float_value", DataFormat = DataFormat.FixedSize)]
    [DefaultValue(default(float))]
    public float flag_float_value
    {
      get { return _flag_float_value; }
      set { _flag_float_value = value; }
    }

    [ProtoMember(6, IsRequired = false, Name=@"flag_int_value", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int flag_int_value
    {
      get { return _flag_int_value; }
      set { _flag_int_value = value; }
    }
    /// <summary>
    /// Each ProtoEnum Value repeats the C# member value, and that number is what goes on the wire
    /// as a varint.
    /// </summary>
    [ProtoContract(Name=@"E_FIGHTER_FLAG_TYPE")]
    public enum E_FIGHTER_FLAG_TYPE
    {
            
      [ProtoEnum(Name=@"E_FFT_IsMianYiMaxHpRatio", Value=0)]
      E_FFT_IsMianYiMaxHpRatio = 0,
            
      [ProtoEnum(Name=@"E_FFT_IsMianYiJianSu", Value=1)]
      E_FFT_IsMianYiJianSu = 1,
            
      [ProtoEnum(Name=@"E_FFT_IsMianYiYunXun", Value=2)]
      E_FFT_IsMianYiYunXun = 2,
            
      [ProtoEnum(Name=@"E_FFT_IsMianYiDingShen", Value=3)]
      E_FFT_IsMianYiDingShen = 3,
            
      [ProtoEnum(Name=@"E_FFT_InDingShen", Value=4)]
      E_FFT_InDingShen = 4,
            
      [ProtoEnum(Name=@"E_FFT_IsMianYiJiDao", Value=5)]
      E_FFT_IsMianYiJiDao = 5,
            
      [ProtoEnum(Name=@"E_FFT_IsMianYiJiFei", Value=6)]
      E_FFT_IsMianYiJiFei = 6,
            
      [ProtoEnum(Name=@"E_FFT_IsMianYiJiTui", Value=7)]
      E_FFT_IsMianYiJiTui = 7,
    
      [ProtoEnum(Name=@"E_FFT_IsMianYiYingZhi", Value=8)]
      E_FFT_IsMianYiYingZhi = 8,
            
      [ProtoEnum(Name=@"E_FFT_IsMianYiBinDong", Value=9)]
      E_FFT_IsMianYiBinDong = 9,
            
      [ProtoEnum(Name=@"E_FFT_IsDie", Value=10)]
      E_FFT_IsDie = 10,
            
      [ProtoEnum(Name=@"E_FFT_EnergyCDEndTime", Value=11)]
      E_FFT_EnergyCDEndTime = 11,
            
      /// <summary>
      /// The numbering jumps from 11 to 14, so wire values 12 and 13 have no member in this enum.
      /// </summary>
      [ProtoEnum(Name=@"E_FFT_InWuDi", Value=14)]
      E_FFT_InWuDi = 14,
            
      [ProtoEnum(Name=@"E_FFT_IsMianYiShouShang", Value=15)]
      E_FFT_IsMianYiShouShang = 15,
            
      [ProtoEnum(Name=@"E_FFT_IsChenMo", Value=16)]
      E_FFT_IsChenMo = 16,
            
      [ProtoEnum(Name=@"E_FFT_BaoTouRatioTempForBuff", Value=17)]
      E_FFT_BaoTouRatioTempForBuff = 17,
            
      [ProtoEnum(Name=@"E_FFT_ZhiShangValueTempForBuff", Value=18)]
      E_FFT_ZhiShangValueTempForBuff = 18,

      [ProtoEnum(Name=@"E_FFT_BuffAddedSkillSpeed", Value=19)]
      E_FFT_BuffAddedSkillSpeed = 19,

      [ProtoEnum(Name=@"E_FFT_MianShangHasWaveHp", Value=20)]
      E_FFT_MianShangHasWaveHp = 20,
            
      [ProtoEnum(Name=@"E_FFT_IsLuoKong", Value=21)]
      E_FFT_IsLuoKong = 21,
            
      [ProtoEnum(Name=@"E_FFT_IsMianYiFear", Value=22)]
      E_FFT_IsMianYiFear = 22,
            
      [ProtoEnum(Name=@"E_FFT_RunSpeed", Value=23)]
      E_FFT_RunSpeed = 23,
            
      [ProtoEnum(Name=@"E_FFT_InMianYiShouKong", Value=24)]
      E_FFT_InMianYiShouKong = 24,
            
      [ProtoEnum(Name=@"E_FFT_BuffModifyScale", Value=25)]
      E_FFT_BuffModifyScale = 25,
            
      [ProtoEnum(Name=@"E_FFT_AttackRange", Value=26)]
      E_FFT_AttackRange = 26,
            
      [ProtoEnum(Name=@"E_FFT_IsJiaoXie", Value=27)]
      E_FFT_IsJiaoXie = 27,
            
      [ProtoEnum(Name=@"E_FFT_IsMianYiChenMo", Value=28)]
      E_FFT_IsMianYiChenMo = 28,
            
      [ProtoEnum(Name=@"E_FFT_NoRotate", Value=29)]
      E_FFT_NoRotate = 29,
            
      [ProtoEnum(Name=@"E_FFT_IsMianYiCanBeTarget", Value=30)]
      E_FFT_IsMianYiCanBeTarget = 30
    }
    
    /// <summary>
    /// Same extension-slot accessor as the other messages, backing the private store declared
    /// above.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Bundles a fighter reference with hp, max hp, a speed and two death-related bools. Tags run 1
  /// to 4 and then 6 and 7, so tag 5 is unused by this class.
  /// </summary>
  [Serializable, ProtoContract(Name=@"CCMsgSyncFighterFlagPerSecond")]
  public class CCMsgSyncFighterFlagPerSecond : IExtensible
  {
    private CCMsgFightWJ _sync_wj;
    private int _sync_cur_hp;
    private int _sync_max_hp;
    private float _sync_speed;
    private bool _is_sync_dead;
    private bool _sync_IsDie;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = false, Name=@"sync_wj", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public CCMsgFightWJ sync_wj
    {
      get { return _sync_wj; }
      set { _sync_wj = value; }
    }

    /// <summary>
    /// Current hp as a signed varint; zero is not written.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"sync_cur_hp", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int sync_cur_hp
    {
      get { return _sync_cur_hp; }
      set { _sync_cur_hp = value; }
    }

    [ProtoMember(3, IsRequired = false, Name=@"sync_max_hp", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int sync_max_hp
    {
      get { return _sync_max_hp; }
      set { _sync_max_hp = value; }
    }
    
    /// <summary>
    /// Fixed four-byte float.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"sync_speed", DataFormat = DataFormat.FixedSize)]
    [DefaultValue(default(float))]
    public float sync_speed
    {
      get { return _sync_speed; }
      set { _sync_speed = value; }
    }

    /// <summary>
    /// Tag 6; the bool under tag 7 is a separate field with its own storage, and the two are
    /// serialized independently.
    /// </summary>
    [ProtoMember(6, IsRequired = false, Name=@"is_sync_dead", DataFormat = DataFormat.Default)]
    [DefaultValue(false)]
    public bool is_sync_dead
    {
      get { return _is_sync_dead; }
      set { _is_sync_dead = value; }
    }

    [ProtoMember(7, IsRequired = false, Name=@"sync_IsDie", DataFormat = DataFormat.Default)]
    [DefaultValue(false)]
    public bool sync_IsDie
    {
      get { return _sync_IsDie; }
      set { _sync_IsDie = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Movement input for one unit: identifying integers for player, unit, summon and server, plus
  /// two float axes.
  /// </summary>
  [Serializable, ProtoContract(Name=@"CCMsgRealPVPPlayerMoveInputInfo")]
  public class CCMsgRealPVPPlayerMoveInputInfo : IExtensible
  {
    private int _playerGUID;
    private int _WJID;
    private int _SummonID;
    private int _playerServerID;
    private float _h;
    private float _v;
    private IExtension extensionObject;

    /// <summary>
    /// Each id is a signed varint and is dropped when zero.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"playerGUID", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int playerGUID
    {
      get { return _playerGUID; }
      set { _playerGUID = value; }
    }

    [ProtoMember(2, IsRequired = false, Name=@"WJID", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int WJID
    {
      get { return _WJID; }
      set { _WJID = value; }
    }

    [ProtoMember(3, IsRequired = false, Name=@"SummonID", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int SummonID
    {
      get { return _SummonID; }
      set { _SummonID = value; }
    }

    [ProtoMember(4, IsRequired = false, Name=@"playerServerID", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int playerServerID
    {
      get { return _playerServerID; }
      set { _playerServerID = value; }
    }

    /// <summary>
    /// The horizontal and vertical axes are both FixedSize, so each non-zero axis costs four bytes
    /// plus its tag.
    /// </summary>
    [ProtoMember(5, IsRequired = false, Name=@"h", DataFormat = DataFormat.FixedSize)]
    [DefaultValue(default(float))]
    public float h
    {
      get { return _h; }
      set { _h = value; }
    }

    [ProtoMember(6, IsRequired = false, Name=@"v", DataFormat = DataFormat.FixedSize)]
    [DefaultValue(default(float))]
    public float v
    {
      get { return _v; }
      set { _v = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Region change request: the region type is required, and the nested real-time PvP payload is
  /// optional.
  /// </summary>
  [Serializable, ProtoContract(Name=@"CCMsgRequestChangeRegion")]
  public class CCMsgRequestChangeRegion : IExtensible
  {
      private int _region_type;
      private CCMsgRequestJJCQieCuoRealTimePvP _real_time_pvp;
      private IExtension extensionObject;

      /// <summary>
      /// Required, so region type 0 is still written to the wire.
      /// </summary>
      [ProtoMember(1, IsRequired = true, Name=@"region_type", DataFormat = DataFormat.TwosComplement)]
      public int region_type
    {
      get { return _region_type; }
      set { _region_type = value; }
    }

      /// <summary>
      /// Embedded message, omitted when null.
      /// </summary>
      [ProtoMember(2, IsRequired = false, Name=@"real_time_pvp", DataFormat = DataFormat.Default)]
      [DefaultValue(null)]
      public CCMsgRequestJJCQieCuoRealTimePvP real_time_pvp
      {
          get { return _real_time_pvp; }
          set { _real_time_pvp = value; }
      }

      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Reply holding a single integer amount; a zero amount produces an empty message.
  /// </summary>
  [Serializable, ProtoContract(Name=@"CCMsgSellGoodsRet")]
  public class CCMsgSellGoodsRet : IExtensible
  {
    private int _jinbi;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = false, Name=@"jinbi", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int jinbi
    {
      get { return _jinbi; }
      set { _jinbi = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Team, fight-server, region and player identifiers, all optional signed ints omitted when
    /// zero.
    /// </summary>
    [Serializable, ProtoContract(Name=@"CCMsgDuoQiTeamID")]
    public class CCMsgDuoQiTeamID : IExtensible
    {
        private int _teamid;
        private int _fightserverid;
        private int _fightserverregionid;
        private int _playerguid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name=@"teamid", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
        public int teamid
    {
            get { return _teamid; }
            set { _teamid = value; }
    }

        [ProtoMember(2, IsRequired = false, Name=@"fightserverid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fightserverid
        {
            get { return _fightserverid; }
            set { _fightserverid = value; }
        }

        [ProtoMember(3, IsRequired = false, Name=@"fightserverregionid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fightserverregionid
        {
            get { return _fightserverregionid; }
            set { _fightserverregionid = value; }
        }

        [ProtoMember(4, IsRequired = false, Name=@"playerguid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int playerguid
        {
            get { return _playerguid; }
            set { _playerguid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Killer description with an integer type and two strings.
  /// </summary>
  [Serializable, ProtoContract(Name=@"CCMsgKIllerInfo")]
  public class CCMsgKIllerInfo : IExtensible
  {
    private int _type;
    /// <summary>
    /// Initialised to the empty string, which matches the DefaultValue, so an unset name is not
    /// written and reads back as empty rather than null.
    /// </summary>
    private string _name = "";
    private string _unionname = "";
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Strings are written as length-prefixed UTF-8 bytes.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    [ProtoMember(3, IsRequired = false, Name=@"unionname", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string unionname
    {
      get { return _unionname; }
      set { _unionname = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wraps a single string room id; an empty id matches the default and is omitted.
    /// </summary>
    [Serializable, ProtoContract(Name=@"CCMsgChatRoomId")]
    public class CCMsgChatRoomId : IExtensible
    {
        private string _roomid = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name=@"roomid", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string roomid
  {
            get { return _roomid; }
            set { _roomid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
