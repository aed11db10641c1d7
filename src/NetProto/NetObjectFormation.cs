/*
 * Defines protobuf-net message contracts for formations, hired units, per-unit battle state,
 * detailed player info and region snapshots, each property bound to a fixed wire tag by
 * ProtoMember. Messages compose by nesting: MsgReConnRegionInfo wraps MsgRegionWujiangAndState and
 * MsgRegionMonsterState, the region messages list MsgWuJiangDetailInfo, and the job-and-brief
 * messages embed CMsgWuJiangBriefInfo. Every class implements IExtensible through a private
 * extension field, where protobuf-net keeps fields whose tags the class does not declare, so those
 * fields survive a decode and re-encode. Scalars equal to their DefaultValue are left off the
 * wire. Repeated members are read-only lists that deserialization appends to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CMsgRequestFormation")]
  public partial class CMsgRequestFormation : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net creates the instance through this parameterless constructor before reading
    /// tags, so the field initializers in each class decide what an absent field reads as.
    /// </summary>
    public CMsgRequestFormation() {}
    
    /// <summary>
    /// The DefaultValue on the property only decides whether the value is written: a type equal to
    /// FORMATION_TYPE_NORMAL is omitted, and the reader keeps whatever its new instance already
    /// holds for this field.
    /// </summary>
    private eFormationType _type;
    /// <summary>
    /// Tag 1 is the wire identity of this field; renaming the property is harmless, but changing
    /// the number breaks decoding against the other side.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(eFormationType.FORMATION_TYPE_NORMAL)]
    public eFormationType type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Starts null and is filled by protobuf-net on demand, holding any incoming fields with tags
    /// this class does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// With createIfMissing false the helper returns the current store, which may be null; with
    /// true it creates one. The ref lets it assign the private field in place.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CMsgEmployInofo")]
  public partial class CMsgEmployInofo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Describes one hired unit, and can hold another CMsgEmployInofo in employ, so a chain of them
    /// can be sent in one message.
    /// </summary>
    public CMsgEmployInofo() {}
    
    /// <summary>
    /// TwosComplement int is a plain varint: 300 takes 2 bytes, but any negative value, for example
    /// -1, takes 10 bytes because it is sign-extended to 64 bits.
    /// </summary>
    private int _playerGUID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"playerGUID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int playerGUID
    {
      get { return _playerGUID; }
      set { _playerGUID = value; }
    }
    /// <summary>
    /// Zero is the DefaultValue, so an index of 0 is not written and reads back as 0 from the
    /// field's initial value.
    /// </summary>
    private int _wujiangIndex;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"wujiangIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int wujiangIndex
    {
      get { return _wujiangIndex; }
      set { _wujiangIndex = value; }
    }
    /// <summary>
    /// Self-typed member: each level is written as a length-prefixed submessage under tag 3, null
    /// is omitted, and decoding builds a fresh chain whose depth follows the data.
    /// </summary>
    private CMsgEmployInofo _employ = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"employ", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public CMsgEmployInofo employ
    {
      get { return _employ; }
      set { _employ = value; }
    }
    /// <summary>
    /// The enum travels as its integer varint; EFJ_NONE matches the DefaultValue and is omitted.
    /// </summary>
    private eFormationJob _employPos;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"employPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(eFormationJob.EFJ_NONE)]
    public eFormationJob employPos
    {
      get { return _employPos; }
      set { _employPos = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CMsgFormation")]
  public partial class CMsgFormation : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds one formation: its type, the unit list wj, a team id and an index encoded in a
    /// different integer format from the rest.
    /// </summary>
    public CMsgFormation() {}
    
    private eFormationType _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(eFormationType.FORMATION_TYPE_NORMAL)]
    public eFormationType type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Read-only and never null; protobuf-net adds decoded items to this list, so decoding into a
    /// reused instance appends to what is already there. Without IsPacked each element gets its own
    /// tag-2 key: [5, 7] is written as key,5,key,7, four bytes.
    /// </summary>
    private readonly List<int> _wj = new List<int>();
    [global::ProtoBuf.ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name = @"wj")]
    public List<int> wj
    {
      get { return _wj; }
    }
  
    /// <summary>
    /// Tags 3 and 4 are not declared in this class; any incoming field with those tags goes to the
    /// extension store rather than to a property.
    /// </summary>
    private uint _team_id;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"team_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint team_id
    {
      get { return _team_id; }
      set { _team_id = value; }
    }
    /// <summary>
    /// ZigZag maps signed to unsigned before the varint: 0→0, -1→1, 1→2, -2→3. A small negative
    /// takes one byte here, where the TwosComplement ints take ten. Both sides must use the same
    /// format, or the decoded numbers differ.
    /// </summary>
    private int _inborn_idx;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"inborn_idx", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int inborn_idx
    {
      get { return _inborn_idx; }
      set { _inborn_idx = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgFormations")]
  public partial class MsgFormations : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Bundles all formations with a separate use list; the two lists are independent repeated
    /// fields with no pairing enforced here.
    /// </summary>
    public MsgFormations() {}
    
    /// <summary>
    /// Each CMsgFormation is written as its own length-prefixed tag-1 entry, in list order, and is
    /// read back in that order.
    /// </summary>
    private readonly List<CMsgFormation> _formation = new List<CMsgFormation>();
    [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name = @"formation")]
    public List<CMsgFormation> formation
    {
      get { return _formation; }
    }
  
    /// <summary>
    /// Elements are MsgKeyValue submessages under tag 2; like formation, this list only grows
    /// during deserialization.
    /// </summary>
    private readonly List<MsgKeyValue> _use = new List<MsgKeyValue>();
    [global::ProtoBuf.ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name = @"use")]
    public List<MsgKeyValue> use
    {
      get { return _use; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgFormationUse")]
  public partial class MsgFormationUse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Carries two eFormationType values with the same DefaultValue; when both equal
    /// FORMATION_TYPE_NORMAL, the encoded message is zero bytes long.
    /// </summary>
    public MsgFormationUse() {}
    
    private eFormationType _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(eFormationType.FORMATION_TYPE_NORMAL)]
    public eFormationType type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Declared as eFormationType, not as a number or flag, so it travels as an enum varint like
    /// type.
    /// </summary>
    private eFormationType _use;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"use", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(eFormationType.FORMATION_TYPE_NORMAL)]
    public eFormationType use
    {
      get { return _use; }
      set { _use = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CCMsgWuJiangAllInfoAndJobAndHp")]
  public partial class CCMsgWuJiangAllInfoAndJobAndHp : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Per-unit battle entry: job, current hp, index and stars at tags 1 to 4.
    /// </summary>
    public CCMsgWuJiangAllInfoAndJobAndHp() {}
    
    private eFormationJob _job;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(eFormationJob.EFJ_NONE)]
    public eFormationJob job
    {
      get { return _job; }
      set { _job = value; }
    }
    /// <summary>
    /// A current hp of 0 equals the DefaultValue and is not written; a reader cannot tell "zero hp"
    /// from "field absent", and both read as 0.
    /// </summary>
    private int _curHp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"curHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int curHp
    {
      get { return _curHp; }
      set { _curHp = value; }
    }
    /// <summary>
    /// Tag 3 here is index, while the energy variant below puts curEnergy at tag 3. The two classes
    /// share names but not tag numbers.
    /// </summary>
    private int _index;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _stars;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int stars
    {
      get { return _stars; }
      set { _stars = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CCMsgWuJiangAllInfoAndJobAndHpAndEnergy")]
  public partial class CCMsgWuJiangAllInfoAndJobAndHpAndEnergy : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Same members as CCMsgWuJiangAllInfoAndJobAndHp plus curEnergy, which shifts index and stars
    /// up by one tag.
    /// </summary>
    public CCMsgWuJiangAllInfoAndJobAndHpAndEnergy() {}
    
    private eFormationJob _job;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(eFormationJob.EFJ_NONE)]
    public eFormationJob job
    {
      get { return _job; }
      set { _job = value; }
    }
    private int _curHp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"curHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int curHp
    {
      get { return _curHp; }
      set { _curHp = value; }
    }
    /// <summary>
    /// Because curEnergy takes tag 3, bytes written as CCMsgWuJiangAllInfoAndJobAndHp with index 12
    /// and stars 3 decode here as curEnergy 12, index 3 and stars 0. The two types are not
    /// interchangeable on the wire.
    /// </summary>
    private int _curEnergy;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"curEnergy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int curEnergy
    {
      get { return _curEnergy; }
      set { _curEnergy = value; }
    }
    private int _index;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    /// <summary>
    /// Tag 5 here, against tag 4 for stars in the variant without energy.
    /// </summary>
    private int _stars;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int stars
    {
      get { return _stars; }
      set { _stars = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgWuJiangDetailInfo")]
  public partial class MsgWuJiangDetailInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Describes one player in a region: identity fields, unit and kw lists, flags, rate, names and
    /// scores. Tags 8 and 10 are left undeclared.
    /// </summary>
    public MsgWuJiangDetailInfo() {}
    
    /// <summary>
    /// uint varint: values below 128 take one byte, and values from 2^28 upward take five.
    /// </summary>
    private uint _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private uint _team_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"team_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint team_id
    {
      get { return _team_id; }
      set { _team_id = value; }
    }
    /// <summary>
    /// Elements are CCMsgWuJiangAllInfoAndJob submessages, not the hp or energy variants above; the
    /// wire does not say which type was meant, so both ends must agree.
    /// </summary>
    private readonly List<CCMsgWuJiangAllInfoAndJob> _wj = new List<CCMsgWuJiangAllInfoAndJob>();
    [global::ProtoBuf.ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.Default, Name = @"wj")]
    public List<CCMsgWuJiangAllInfoAndJob> wj
    {
      get { return _wj; }
    }
  
    /// <summary>
    /// Independent of wj. Nothing here ties a kw entry to a wj entry by position.
    /// </summary>
    private readonly List<MsgKengWeiInfo> _kw = new List<MsgKengWeiInfo>();
    [global::ProtoBuf.ProtoMember(4, DataFormat = global::ProtoBuf.DataFormat.Default, Name = @"kw")]
    public List<MsgKengWeiInfo> kw
    {
      get { return _kw; }
    }
  
    /// <summary>
    /// bool with DataFormat.Default is a one-byte varint, 0 or 1; false is omitted.
    /// </summary>
    private bool _is_vplayer;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"is_vplayer", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool is_vplayer
    {
      get { return _is_vplayer; }
      set { _is_vplayer = value; }
    }
    /// <summary>
    /// FixedSize float is always four bytes after the key, whatever the value; 0.0 equals the
    /// default and is omitted.
    /// </summary>
    private float _rate;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"rate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float rate
    {
      get { return _rate; }
      set { _rate = value; }
    }
    /// <summary>
    /// Initialised to "" so an absent field reads as an empty string rather than null; an empty
    /// string matches the DefaultValue and is not sent.
    /// </summary>
    private string _ownername = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"ownername", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string ownername
    {
      get { return _ownername; }
      set { _ownername = value; }
    }
    /// <summary>
    /// Tag 9 follows 7 directly; an incoming tag-8 field lands in the extension store.
    /// </summary>
    private uint _level;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Tag 10 is skipped as well, so arena_score sits at 11 and the remaining fields follow at 12
    /// to 15.
    /// </summary>
    private uint _arena_score;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"arena_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint arena_score
    {
      get { return _arena_score; }
      set { _arena_score = value; }
    }
    private uint _server_id;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint server_id
    {
      get { return _server_id; }
      set { _server_id = value; }
    }
    private uint _arena_team;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"arena_team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint arena_team
    {
      get { return _arena_team; }
      set { _arena_team = value; }
    }
    private string _union_name = "";
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"union_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string union_name
    {
      get { return _union_name; }
      set { _union_name = value; }
    }
    /// <summary>
    /// Signed but TwosComplement, unlike inborn_idx: a negative fight_power costs ten bytes on the
    /// wire.
    /// </summary>
    private int _fight_power;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"fight_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int fight_power
    {
      get { return _fight_power; }
      set { _fight_power = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgRegionWujiang")]
  public partial class MsgRegionWujiang : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A region snapshot: an int type plus the player list and a monster list, each a repeated
    /// submessage field.
    /// </summary>
    public MsgRegionWujiang() {}
    
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Each MsgWuJiangDetailInfo is a separate tag-2 entry; an empty list writes nothing and reads
    /// back empty, never null.
    /// </summary>
    private readonly List<MsgWuJiangDetailInfo> _region_player = new List<MsgWuJiangDetailInfo>();
    [global::ProtoBuf.ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name = @"region_player")]
    public List<MsgWuJiangDetailInfo> region_player
    {
      get { return _region_player; }
    }
  
    private readonly List<MsgMonsterInfo> _monster_list = new List<MsgMonsterInfo>();
    [global::ProtoBuf.ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.Default, Name = @"monster_list")]
    public List<MsgMonsterInfo> monster_list
    {
      get { return _monster_list; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgRegionWujiangAndState")]
  public partial class MsgRegionWujiangAndState : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Tags 1 and 2 match MsgRegionWujiang in number and type. Tag 3 also carries submessages in
    /// both classes, but of different types (MsgMonsterInfo there, CCMsgFighterStateInfo here), so
    /// the two messages cannot be swapped.
    /// </summary>
    public MsgRegionWujiangAndState() {}
    
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private readonly List<MsgWuJiangDetailInfo> _region_player = new List<MsgWuJiangDetailInfo>();
    [global::ProtoBuf.ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name = @"region_player")]
    public List<MsgWuJiangDetailInfo> region_player
    {
      get { return _region_player; }
    }
  
    /// <summary>
    /// Kept in a list separate from region_player; no code here matches entries by position, so any
    /// pairing is left to the reader.
    /// </summary>
    private readonly List<CCMsgFighterStateInfo> _region_player_state = new List<CCMsgFighterStateInfo>();
    [global::ProtoBuf.ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.Default, Name = @"region_player_state")]
    public List<CCMsgFighterStateInfo> region_player_state
    {
      get { return _region_player_state; }
    }
  
    /// <summary>
    /// ulong as a varint: small values are short, while values at or above 2^63 take ten bytes.
    /// </summary>
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgRegionMonsterState")]
  public partial class MsgRegionMonsterState : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A monster state batch: an int opt, the state list and a guid, laid out like
    /// MsgRegionWujiangAndState without the player list.
    /// </summary>
    public MsgRegionMonsterState() {}
    
    /// <summary>
    /// opt is a plain int with default 0; its meaning is not defined in this class.
    /// </summary>
    private int _opt;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"opt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int opt
    {
      get { return _opt; }
      set { _opt = value; }
    }
    private readonly List<CCMsgFighterStateInfo> _region_monster_state = new List<CCMsgFighterStateInfo>();
    [global::ProtoBuf.ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name = @"region_monster_state")]
    public List<CCMsgFighterStateInfo> region_monster_state
    {
      get { return _region_monster_state; }
    }
  
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgReConnRegionInfo")]
  public partial class MsgReConnRegionInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Joins the player and monster snapshots into one message; either part may be missing.
    /// </summary>
    public MsgReConnRegionInfo() {}
    
    /// <summary>
    /// Null by default and omitted when null, so after decoding, players is null unless tag 1 was
    /// present. Callers check it before use.
    /// </summary>
    private MsgRegionWujiangAndState _players = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"players", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public MsgRegionWujiangAndState players
    {
      get { return _players; }
      set { _players = value; }
    }
    /// <summary>
    /// Same rule as players: a missing tag 2 leaves monsters null rather than an empty
    /// MsgRegionMonsterState.
    /// </summary>
    private MsgRegionMonsterState _monsters = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"monsters", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public MsgRegionMonsterState monsters
    {
      get { return _monsters; }
      set { _monsters = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CMsgWuJiang")]
  public partial class CMsgWuJiang : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// One unit's summary: index, stars, fight power, card count and a list of skills.
    /// </summary>
    public CMsgWuJiang() {}
    
    private int _index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _stars;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int stars
    {
      get { return _stars; }
      set { _stars = value; }
    }
    /// <summary>
    /// Declared between tags 2 and 3 but numbered 5. protobuf-net writes members in tag order, so
    /// on the wire skills come after cardnum, whatever the source order.
    /// </summary>
    private readonly List<int> _skills = new List<int>();
    [global::ProtoBuf.ProtoMember(5, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name = @"skills")]
    public List<int> skills
    {
      get { return _skills; }
    }
  
    /// <summary>
    /// Tag 3 follows stars on the wire, even though it is declared after skills in the source.
    /// </summary>
    private int _fightpower;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"fightpower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int fightpower
    {
      get { return _fightpower; }
      set { _fightpower = value; }
    }
    private int _cardnum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"cardnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int cardnum
    {
      get { return _cardnum; }
      set { _cardnum = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CMsgAddWuJiang")]
  public partial class CMsgAddWuJiang : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Wraps one CMsgWuJiang with a display flag; a null wjInfo is simply not written.
    /// </summary>
    public CMsgAddWuJiang() {}
    
    private CMsgWuJiang _wjInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"wjInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public CMsgWuJiang wjInfo
    {
      get { return _wjInfo; }
      set { _wjInfo = value; }
    }
    /// <summary>
    /// false matches the default and is omitted, so a message with only wjInfo and this flag unset
    /// carries just tag 1.
    /// </summary>
    private bool _isClientShow;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"isClientShow", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool isClientShow
    {
      get { return _isClientShow; }
      set { _isClientShow = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CMsgWuJiangBriefInfo")]
  public partial class CMsgWuJiangBriefInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds only index and stars, at the same tags 1 and 2 as CMsgWuJiang, so CMsgWuJiang bytes
    /// decode here with tags 3 to 5 kept in the extension store.
    /// </summary>
    public CMsgWuJiangBriefInfo() {}
    
    private int _index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _stars;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int stars
    {
      get { return _stars; }
      set { _stars = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CMsgWuJiangJobAndBriefInfo")]
  public partial class CMsgWuJiangJobAndBriefInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Pairs a job with a nested brief info at tag 2.
    /// </summary>
    public CMsgWuJiangJobAndBriefInfo() {}
    
    private eFormationJob _job;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(eFormationJob.EFJ_NONE)]
    public eFormationJob job
    {
      get { return _job; }
      set { _job = value; }
    }
    /// <summary>
    /// Null when absent; the nested message is written length-prefixed under tag 2.
    /// </summary>
    private CMsgWuJiangBriefInfo _wjBriefInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"wjBriefInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public CMsgWuJiangBriefInfo wjBriefInfo
    {
      get { return _wjBriefInfo; }
      set { _wjBriefInfo = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CMsgWuJiangJobAndBriefInfoAndHp")]
  public partial class CMsgWuJiangJobAndBriefInfoAndHp : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Keeps job at tag 1 but moves wjBriefInfo from tag 2 to tag 4 and puts varint curHp at tag 2,
    /// so it cannot decode CMsgWuJiangJobAndBriefInfo bytes.
    /// </summary>
    public CMsgWuJiangJobAndBriefInfoAndHp() {}
    
    private eFormationJob _job;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(eFormationJob.EFJ_NONE)]
    public eFormationJob job
    {
      get { return _job; }
      set { _job = value; }
    }
    private int _curHp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"curHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int curHp
    {
      get { return _curHp; }
      set { _curHp = value; }
    }
    /// <summary>
    /// curHp and maxHp are independent ints; nothing in this class keeps curHp within 0 to maxHp.
    /// </summary>
    private int _maxHp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"maxHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int maxHp
    {
      get { return _maxHp; }
      set { _maxHp = value; }
    }
    /// <summary>
    /// The same brief type as in CMsgWuJiangJobAndBriefInfo, here under tag 4; null is not written.
    /// </summary>
    private CMsgWuJiangBriefInfo _wjBriefInfo = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"wjBriefInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public CMsgWuJiangBriefInfo wjBriefInfo
    {
      get { return _wjBriefInfo; }
      set { _wjBriefInfo = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
