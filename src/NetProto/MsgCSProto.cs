/*
 * Declares protocol-buffer message types for protobuf-net. Each class maps its properties to
 * numbered wire tags, and nested-message, list and enum fields let messages build on one another:
 * MsgMoWenPutOn carries two MsgMoWenPosIndex values, and MsgUnionJobList carries CMsgUnionJob
 * entries. Optional scalar, string, enum and nested-message fields declare a DefaultValue equal to
 * their initial value, so protobuf-net leaves them off the wire while unchanged. List properties
 * are getter-only and are filled in place on reading. Every class keeps an extension object where
 * protobuf-net holds fields it did not recognise, so they survive a read and rewrite.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUpdataFuWenPowData")]
  public partial class MsgUpdataFuWenPowData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Parameterless constructor that protobuf-net calls to create the instance before it assigns
    /// the fields read from the stream; until then every field keeps its initializer.
    /// </summary>
    public MsgUpdataFuWenPowData() {}
    
    /// <summary>
    /// The initializer matches the DefaultValue attribute below, and the two must stay equal. If
    /// they differed, a fresh message would write this field though nothing was set, and a read
    /// message would report a value that was never sent.
    /// </summary>
    private string _startTime = "";
    /// <summary>
    /// Tag 1 identifies this field on the wire; Name only labels it in the schema. Renaming the
    /// property keeps old payloads readable, but changing the number does not.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    /// <summary>
    /// Written as a plain varint (TwosComplement): 3 takes one byte, but a negative value such as
    /// -1 is sign-extended and takes ten bytes.
    /// </summary>
    private int _UseZuanShiChongNengCount = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"UseZuanShiChongNengCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int UseZuanShiChongNengCount
    {
      // Plain pass-through with no range check; any int, including negatives, is stored and sent
      // as given.
      get { return _UseZuanShiChongNengCount; }
      set { _UseZuanShiChongNengCount = value; }
    }
    private int _GetFuWenPowCount = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"GetFuWenPowCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int GetFuWenPowCount
    {
      get { return _GetFuWenPowCount; }
      set { _GetFuWenPowCount = value; }
    }
    private int _fwhelpedcount = default(int);
    /// <summary>
    /// Tag 4 continues the sequence 1–4; a new field needs an unused number, because reusing one
    /// would make older readers decode the new data as this count.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"fwhelpedcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fwhelpedcount
    {
      get { return _fwhelpedcount; }
      set { _fwhelpedcount = value; }
    }
    /// <summary>
    /// Holds fields whose tags this class does not declare, such as a tag 5 from a newer sender. It
    /// stays null until protobuf-net first asks for it with createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface member, so it is reached only through IExtensible. The helper takes the
    /// field by ref so it can create and store the extension object in place on first use.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgFuWenLevelUp")]
  public partial class MsgFuWenLevelUp : global::ProtoBuf.IExtensible
  {
    public MsgFuWenLevelUp() {}
    
    /// <summary>
    /// Written as the enum's integer varint. An absent field leaves EFWP_NONE, which is also the
    /// value that suppresses writing, so a reader cannot tell "not sent" from "sent as EFWP_NONE".
    /// </summary>
    private EFuWenPos _Pos = EFuWenPos.EFWP_NONE;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"Pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(EFuWenPos.EFWP_NONE)]
    public EFuWenPos Pos
    {
      get { return _Pos; }
      set { _Pos = value; }
    }
    /// <summary>
    /// Level 0 equals the default and is not written, so a reader sees 0 both for an explicit 0 and
    /// for a missing field.
    /// </summary>
    private int _level = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgFuWenPowSpeedUp")]
  public partial class MsgFuWenPowSpeedUp : global::ProtoBuf.IExtensible
  {
    public MsgFuWenPowSpeedUp() {}
    
    /// <summary>
    /// Same default rule: a result of 0 is never transmitted, and it decodes as 0 from an empty
    /// payload.
    /// </summary>
    private int _optRet = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"optRet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int optRet
    {
      get { return _optRet; }
      set { _optRet = value; }
    }
    private int _playerid = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int playerid
    {
      get { return _playerid; }
      set { _playerid = value; }
    }
    /// <summary>
    /// TwosComplement like the other ints here, so a negative ReduceTime costs ten bytes on the
    /// wire.
    /// </summary>
    private int _ReduceTime = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"ReduceTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ReduceTime
    {
      get { return _ReduceTime; }
      set { _ReduceTime = value; }
    }
    private int _fwhelpcount = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"fwhelpcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fwhelpcount
    {
      get { return _fwhelpcount; }
      set { _fwhelpcount = value; }
    }
    /// <summary>
    /// Each message class keeps its own extension slot; unknown fields read into one instance are
    /// not shared with any other.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgBeHelperList")]
  public partial class MsgBeHelperList : global::ProtoBuf.IExtensible
  {
    public MsgBeHelperList() {}
    
    /// <summary>
    /// The list is created once and exposed without a setter, so it is never null. protobuf-net
    /// reads by adding to this same list, so deserializing into an instance that already holds
    /// entries appends rather than replaces.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _HelpLog = new global::System.Collections.Generic.List<string>();
    /// <summary>
    /// Repeated field without IsPacked: each string goes out as its own tag-1 entry, and an empty
    /// list writes nothing at all.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"HelpLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> HelpLog
    {
      // Returns the live list; callers build the message by adding to it directly.
      get { return _HelpLog; }
    }
  
    /// <summary>
    /// A separate list; nothing in this class ties its length or order to HelpLog.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _playersid = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Not packed, so each id costs a key byte plus its varint. For example, [5, 7] takes four
    /// bytes: 16, 5, 16, 7.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"playersid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> playersid
    {
      get { return _playersid; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgMoWenPosIndex")]
  public partial class MsgMoWenPosIndex : global::ProtoBuf.IExtensible
  {
    public MsgMoWenPosIndex() {}
    
    /// <summary>
    /// ZigZag maps signed values to unsigned before the varint (0→0, -1→1, 1→2, -2→3), so an index
    /// of -1 costs one byte instead of ten.
    /// </summary>
    private int _page_idx = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"page_idx", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int page_idx
    {
      get { return _page_idx; }
      set { _page_idx = value; }
    }
    /// <summary>
    /// The same enum-at-tag-2 pairing under this name appears in MsgEquipmentUpdateAttr (tag 1) and
    /// MsgEquipmentIndex (tag 1). Only the tag numbers, not the names, have to match a peer's
    /// schema.
    /// </summary>
    private eFormationJob _kw_index = eFormationJob.EFJ_NONE;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"kw_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(eFormationJob.EFJ_NONE)]
    public eFormationJob kw_index
    {
      get { return _kw_index; }
      set { _kw_index = value; }
    }
    /// <summary>
    /// ZigZag as for page_idx. Switching an existing tag between ZigZag and TwosComplement breaks
    /// old payloads: a TwosComplement 1 read as ZigZag decodes as -1.
    /// </summary>
    private int _mw_pos = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"mw_pos", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mw_pos
    {
      get { return _mw_pos; }
      set { _mw_pos = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgMoWenPutOn")]
  public partial class MsgMoWenPutOn : global::ProtoBuf.IExtensible
  {
    public MsgMoWenPutOn() {}
    
    /// <summary>
    /// Nested message. It is null until set, and a null value is simply not written, so after
    /// reading a payload without tag 1 this stays null and callers must check it before
    /// dereferencing.
    /// </summary>
    private MsgMoWenPosIndex _mw_index = null;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"mw_index", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgMoWenPosIndex mw_index
    {
      get { return _mw_index; }
      set { _mw_index = value; }
    }
    /// <summary>
    /// Optional string; the default value is not written, and an absent tag leaves the initializer
    /// in place.
    /// </summary>
    private string _mw_name = "";
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"mw_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mw_name
    {
      get { return _mw_name; }
      set { _mw_name = value; }
    }
    /// <summary>
    /// A second position of the same type under tag 3. Nothing here requires it to be present or to
    /// differ from mw_index.
    /// </summary>
    private MsgMoWenPosIndex _mw_src_index = null;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"mw_src_index", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgMoWenPosIndex mw_src_index
    {
      get { return _mw_src_index; }
      set { _mw_src_index = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgMoWenUpgrade")]
  public partial class MsgMoWenUpgrade : global::ProtoBuf.IExtensible
  {
    public MsgMoWenUpgrade() {}
    
    private string _mw_name = "";
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"mw_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mw_name
    {
      get { return _mw_name; }
      set { _mw_name = value; }
    }
    /// <summary>
    /// TwosComplement here, while the same-named int in MsgMoWenResolveItem uses ZigZag. The two
    /// fields encode negatives differently, so their wire bytes are not interchangeable.
    /// </summary>
    private int _mw_count = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"mw_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mw_count
    {
      get { return _mw_count; }
      set { _mw_count = value; }
    }
    private string _mw_dest_name = "";
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"mw_dest_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mw_dest_name
    {
      get { return _mw_dest_name; }
      set { _mw_dest_name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgMoWenUpgradeByExp")]
  public partial class MsgMoWenUpgradeByExp : global::ProtoBuf.IExtensible
  {
    public MsgMoWenUpgradeByExp() {}

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MoWenCnt")]
    public partial class MoWenCnt : global::ProtoBuf.IExtensible
    {
      public MoWenCnt() {}
      
      /// <summary>
      /// Belongs to the nested MoWenCnt, which is used as the element type of src_mw_cnt_list. Its
      /// tag numbers are scoped to itself, so its tag 1 does not clash with the outer class's tag
      /// 1.
      /// </summary>
      private string _mw_name = "";
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"mw_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string mw_name
      {
        get { return _mw_name; }
        set { _mw_name = value; }
      }
      /// <summary>
      /// A 64-bit count in ZigZag: -1 encodes as 1 and 1 as 2, and the full long range fits in at
      /// most ten bytes.
      /// </summary>
      private long _mw_cnt = default(long);
      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"mw_cnt", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
      [global::System.ComponentModel.DefaultValue(default(long))]
      public long mw_cnt
      {
        get { return _mw_cnt; }
        set { _mw_cnt = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Each MoWenCnt element is written as a length-delimited nested message under tag 1. On
    /// reading, elements are appended in stream order, so duplicates of the same mw_name stay as
    /// separate entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgMoWenUpgradeByExp.MoWenCnt> _src_mw_cnt_list = new global::System.Collections.Generic.List<MsgMoWenUpgradeByExp.MoWenCnt>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"src_mw_cnt_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgMoWenUpgradeByExp.MoWenCnt> src_mw_cnt_list
    {
      get { return _src_mw_cnt_list; }
    }
  
    /// <summary>
    /// Target name for the upgrade; it is not written when it holds the default, and reading leaves
    /// the initializer in place when absent.
    /// </summary>
    private string _dest_mw_name = "";
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"dest_mw_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string dest_mw_name
    {
      get { return _dest_mw_name; }
      set { _dest_mw_name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgMoWenCopy")]
  public partial class MsgMoWenCopy : global::ProtoBuf.IExtensible
  {
    public MsgMoWenCopy() {}
    
    /// <summary>
    /// FORMATION_TYPE_NORMAL is both the initial value and the DefaultValue, so a request for that
    /// type sends an empty message.
    /// </summary>
    private eFormationType _type = eFormationType.FORMATION_TYPE_NORMAL;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(eFormationType.FORMATION_TYPE_NORMAL)]
    public eFormationType type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgMoWenRongLian")]
  public partial class MsgMoWenRongLian : global::ProtoBuf.IExtensible
  {
    public MsgMoWenRongLian() {}
    
    /// <summary>
    /// false is the default and is never written; true costs two bytes, a key byte and the value 1.
    /// </summary>
    private bool _only_one = false;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"only_one", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool only_one
    {
      get { return _only_one; }
      set { _only_one = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgMoWenRongLianRet")]
  public partial class MsgMoWenRongLianRet : global::ProtoBuf.IExtensible
  {
    public MsgMoWenRongLianRet() {}
    
    /// <summary>
    /// Getter-only list of CMsgGoods elements, each written as its own nested message under tag 1;
    /// an empty list sends nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CMsgGoods> _goods_list = new global::System.Collections.Generic.List<CMsgGoods>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"goods_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CMsgGoods> goods_list
    {
      get { return _goods_list; }
    }
  
    /// <summary>
    /// ZigZag long, so a count such as 5 takes one byte (encoded as 10) and negatives stay short as
    /// well.
    /// </summary>
    private long _rong_lian_times = default(long);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"rong_lian_times", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long rong_lian_times
    {
      get { return _rong_lian_times; }
      set { _rong_lian_times = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgMoWenResolve")]
  public partial class MsgMoWenResolve : global::ProtoBuf.IExtensible
  {
    public MsgMoWenResolve() {}

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgMoWenResolveItem")]
    public partial class MsgMoWenResolveItem : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Constructor of the nested element type used by resolve_list; each element carries a name
      /// and a count.
      /// </summary>
      public MsgMoWenResolveItem() {}
      
      private string _mw_name = "";
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"mw_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string mw_name
      {
        get { return _mw_name; }
        set { _mw_name = value; }
      }
      private int _mw_count = default(int);
      /// <summary>
      /// ZigZag int: a count of 3 is encoded as 6, and -3 as 5, each in one byte.
      /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"mw_count", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int mw_count
      {
        get { return _mw_count; }
        set { _mw_count = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Each resolve item is read and appended in order, so the same name can appear more than once;
    /// nothing here merges duplicates.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgMoWenResolve.MsgMoWenResolveItem> _resolve_list = new global::System.Collections.Generic.List<MsgMoWenResolve.MsgMoWenResolveItem>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"resolve_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgMoWenResolve.MsgMoWenResolveItem> resolve_list
    {
      get { return _resolve_list; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgEquipmentUpdateAttr")]
  public partial class MsgEquipmentUpdateAttr : global::ProtoBuf.IExtensible
  {
    public MsgEquipmentUpdateAttr() {}
    
    private eFormationJob _kw_index = eFormationJob.EFJ_NONE;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"kw_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(eFormationJob.EFJ_NONE)]
    public eFormationJob kw_index
    {
      get { return _kw_index; }
      set { _kw_index = value; }
    }
    /// <summary>
    /// E_ET_NONE is the default, so a message that leaves this unset sends nothing for tag 2.
    /// </summary>
    private EEquipmentType _equipment_index = EEquipmentType.E_ET_NONE;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"equipment_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(EEquipmentType.E_ET_NONE)]
    public EEquipmentType equipment_index
    {
      get { return _equipment_index; }
      set { _equipment_index = value; }
    }
    /// <summary>
    /// The default is E_EAT_ORI_NAME. A sender choosing that attribute writes no tag 3, and the
    /// reader still gets E_EAT_ORI_NAME from the initializer.
    /// </summary>
    private EEquipmentAttrType _attr_type = EEquipmentAttrType.E_EAT_ORI_NAME;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"attr_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(EEquipmentAttrType.E_EAT_ORI_NAME)]
    public EEquipmentAttrType attr_type
    {
      get { return _attr_type; }
      set { _attr_type = value; }
    }
    /// <summary>
    /// int_value and string_value are both optional, and nothing in this class links either one to
    /// attr_type; both may be sent, or neither.
    /// </summary>
    private int _int_value = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"int_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int int_value
    {
      get { return _int_value; }
      set { _int_value = value; }
    }
    private string _string_value = "";
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"string_value", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string string_value
    {
      get { return _string_value; }
      set { _string_value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgEquipmentIndex")]
  public partial class MsgEquipmentIndex : global::ProtoBuf.IExtensible
  {
    public MsgEquipmentIndex() {}
    
    /// <summary>
    /// The pair kw_index and equipment_index is reused as a nested message in
    /// EquipmentUpgradeAllInfo.index.
    /// </summary>
    private eFormationJob _kw_index = eFormationJob.EFJ_NONE;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"kw_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(eFormationJob.EFJ_NONE)]
    public eFormationJob kw_index
    {
      get { return _kw_index; }
      set { _kw_index = value; }
    }
    private EEquipmentType _equipment_index = EEquipmentType.E_ET_NONE;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"equipment_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(EEquipmentType.E_ET_NONE)]
    public EEquipmentType equipment_index
    {
      get { return _equipment_index; }
      set { _equipment_index = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgEquipmentUpgradeAll")]
  public partial class MsgEquipmentUpgradeAll : global::ProtoBuf.IExtensible
  {
    public MsgEquipmentUpgradeAll() {}

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EquipmentUpgradeAllInfo")]
    public partial class EquipmentUpgradeAllInfo : global::ProtoBuf.IExtensible
    {
      public EquipmentUpgradeAllInfo() {}
      
      /// <summary>
      /// The nested index is null unless set or read, so consumers of equipment_list must
      /// null-check it for each entry.
      /// </summary>
      private MsgEquipmentIndex _index = null;
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(null)]
      public MsgEquipmentIndex index
      {
        get { return _index; }
        set { _index = value; }
      }
      /// <summary>
      /// The old/new level pairs are independent ints; nothing here requires a new value to be at
      /// least its old value.
      /// </summary>
      private int _old_upgrade_level = default(int);
      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"old_upgrade_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int old_upgrade_level
      {
        get { return _old_upgrade_level; }
        set { _old_upgrade_level = value; }
      }
      private int _new_upgrade_level = default(int);
      [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"new_upgrade_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int new_upgrade_level
      {
        get { return _new_upgrade_level; }
        set { _new_upgrade_level = value; }
      }
      /// <summary>
      /// As with the upgrade levels, a 0 value is not written and reads back as 0.
      /// </summary>
      private int _old_reinforce_level = default(int);
      [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"old_reinforce_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int old_reinforce_level
      {
        get { return _old_reinforce_level; }
        set { _old_reinforce_level = value; }
      }
      private int _new_reinforce_level = default(int);
      [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"new_reinforce_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int new_reinforce_level
      {
        get { return _new_reinforce_level; }
        set { _new_reinforce_level = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Getter-only list of per-item results, written as one nested message per element under tag 1
    /// and appended on reading.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgEquipmentUpgradeAll.EquipmentUpgradeAllInfo> _equipment_list = new global::System.Collections.Generic.List<MsgEquipmentUpgradeAll.EquipmentUpgradeAllInfo>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"equipment_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgEquipmentUpgradeAll.EquipmentUpgradeAllInfo> equipment_list
    {
      get { return _equipment_list; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgUnionJob")]
  public partial class CMsgUnionJob : global::ProtoBuf.IExtensible
  {
    public CMsgUnionJob() {}
    
    private EUnionJob _newJob = EUnionJob.EUJ_NONE;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"newJob", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(EUnionJob.EUJ_NONE)]
    public EUnionJob newJob
    {
      get { return _newJob; }
      set { _newJob = value; }
    }
    /// <summary>
    /// For uint, TwosComplement is a plain unsigned varint: values under 128 take one byte, and
    /// 4294967295 takes five.
    /// </summary>
    private uint _player_guid = default(uint);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"player_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint player_guid
    {
      get { return _player_guid; }
      set { _player_guid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUnionJobList")]
  public partial class MsgUnionJobList : global::ProtoBuf.IExtensible
  {
    public MsgUnionJobList() {}
    
    /// <summary>
    /// Each CMsgUnionJob entry is written under tag 1 in list order; reading into an existing
    /// instance adds to any entries already present.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CMsgUnionJob> _job_list = new global::System.Collections.Generic.List<CMsgUnionJob>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"job_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CMsgUnionJob> job_list
    {
      get { return _job_list; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgChangeUnionJob")]
  public partial class MsgChangeUnionJob : global::ProtoBuf.IExtensible
  {
    public MsgChangeUnionJob() {}
    
    /// <summary>
    /// No initializer and no DefaultValue because the field is required: protobuf-net writes it on
    /// every serialization, even when it is 0.
    /// </summary>
    private uint _member_guid;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"member_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint member_guid
    {
      get { return _member_guid; }
      set { _member_guid = value; }
    }
    /// <summary>
    /// Required as well: it holds the enum's zero value until set and is written on every
    /// serialization, whatever its value.
    /// </summary>
    private EUnionJob _new_job;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"new_job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public EUnionJob new_job
    {
      get { return _new_job; }
      set { _new_job = value; }
    }
    /// <summary>
    /// The only optional field here; false is not written, so an empty tag 3 reads back as false.
    /// </summary>
    private bool _ret = false;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
