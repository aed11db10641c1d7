#pragma warning disable CS1591, CS0612, CS3021
namespace NetProto {

  /// <summary>
  /// One ranking row whose members are all optional. A zero guid, jifen or rankid, an empty
  /// player_name or an inserttime of 0.0 matches its DefaultValue, so it is left off the wire and
  /// reads back as that same default.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgXSSJRankItem")]
  public class MsgXSSJRankItem : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// ZigZag maps signed to unsigned before varint encoding: 0→0, -1→1, 1→2, -2→3. A guid of -1
    /// costs one byte instead of the ten a plain varint needs. The whole field is 0x08 0x01, where
    /// 0x08 is tag 1 with wire type varint.
    /// </summary>
    private int _guid;
    /// <summary>
    /// The peer must also decode tag 1 as ZigZag. If it reads the varint as TwosComplement, the -1
    /// written here arrives as 1 with no error.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// Starts as "" rather than null, so a message without tag 2 leaves a usable empty name.
    /// Because "" is also the DefaultValue, an empty name is never written.
    /// </summary>
    private string _player_name = "";
    /// <summary>
    /// Strings are length-delimited under key 0x12 (tag 2, wire type 2). A name of three UTF-8
    /// bytes is written as 0x12, 0x03 and then those three bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string player_name
    {
      get { return _player_name; }
      set { _player_name = value; }
    }
    private int _jifen;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"jifen", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int jifen
    {
      get { return _jifen; }
      set { _jifen = value; }
    }
    private int _rankid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rankid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rankid
    {
      get { return _rankid; }
      set { _rankid = value; }
    }
    /// <summary>
    /// FixedSize for a float always writes the 4-byte IEEE 754 value, whatever its magnitude, under
    /// key 0x2D (tag 5, wire type 32-bit).
    /// </summary>
    private float _inserttime;
    /// <summary>
    /// Only 0.0 equals the DefaultValue and is skipped. Any other float, even a tiny one, costs
    /// five bytes including the key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"inserttime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float inserttime
    {
      get { return _inserttime; }
      set { _inserttime = value; }
    }
    /// <summary>
    /// Holds fields read from the wire whose tag numbers this class does not declare. A newer
    /// peer's extra fields therefore survive a read followed by a rewrite of this object.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible member used by protobuf-net. Extensible.GetExtensionObject creates the
    /// store through the ref field only when createIfMissing is true. With false it can return
    /// null, so an instance that never met an unknown field allocates nothing.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Pairs one MsgYYActCondCnt with one MsgYYActCondPlayerData. Both references start null, and
  /// with a null DefaultValue an absent tag leaves them null after a read. Callers must null-check
  /// before reaching into either one.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActCond")]
  public class MsgYYActCond : global::ProtoBuf.IExtensible
  {
    private MsgYYActCondCnt _yy_act_cond_cnt = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"yy_act_cond_cnt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgYYActCondCnt yy_act_cond_cnt
    {
      get { return _yy_act_cond_cnt; }
      set { _yy_act_cond_cnt = value; }
    }
    private MsgYYActCondPlayerData _yy_act_cond_player_data = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"yy_act_cond_player_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgYYActCondPlayerData yy_act_cond_player_data
    {
      get { return _yy_act_cond_player_data; }
      set { _yy_act_cond_player_data = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Per-player progress shape reused by MsgYYActCond, MsgYYActFirstChargePlayerData,
  /// MsgYYActGrowthFundPlayerData and tags 3, 8 and 9 of MsgPlayerOneYYActData. Changing a tag or
  /// format here changes every one of those messages at once.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActCondPlayerData")]
  public class MsgYYActCondPlayerData : global::ProtoBuf.IExtensible
  {
    private int _cur_day;
    /// <summary>
    /// TwosComplement writes a plain varint. Values 0 to 127 take one byte and 300 takes two (0xAC
    /// 0x02), but any negative int takes ten. This field cannot be switched to ZigZag unless the
    /// peer changes too.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cur_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cur_day
    {
      get { return _cur_day; }
      set { _cur_day = value; }
    }
    /// <summary>
    /// Repeated field with no setter. protobuf-net fills it by calling Add on the existing list, so
    /// reading into an instance that already holds two items, with three more on the wire, leaves
    /// five. A missing tag 2 leaves the list empty, never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgYYActCondCnt> _total_cnt_list = new global::System.Collections.Generic.List<MsgYYActCondCnt>();
    /// <summary>
    /// An empty list writes nothing. Each MsgYYActCondCnt element is written as its own
    /// length-delimited record under tag 2, in list order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"total_cnt_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgYYActCondCnt> total_cnt_list
    {
      get { return _total_cnt_list; }
    }
  
    /// <summary>
    /// Entries keep their wire order after a read. Nothing here rejects two FinishData entries with
    /// the same id, so both would stay in the list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgYYActCondPlayerData.FinishData> _finish_data_list = new global::System.Collections.Generic.List<MsgYYActCondPlayerData.FinishData>();
    [global::ProtoBuf.ProtoMember(3, Name=@"finish_data_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgYYActCondPlayerData.FinishData> finish_data_list
    {
      get { return _finish_data_list; }
    }
  
    /// <summary>
    /// Unknown-field store for the outer message only. Each FinishData item keeps its own, so
    /// unknown fields stay with the level where they were read.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// Nested contract whose tags are scoped to itself. Its id on tag 1 does not clash with the
    /// outer cur_day on tag 1, because each sits inside its own length-delimited record.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FinishData")]
    public class FinishData : global::ProtoBuf.IExtensible
    {
      private int _id;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int id
      {
        get { return _id; }
        set { _id = value; }
      }
      /// <summary>
      /// A false is_get equals the DefaultValue and is not written. Only true goes on the wire, as
      /// key 0x10 then 0x01, so a receiver cannot tell an explicit false from an absent field.
      /// </summary>
      private bool _is_get;
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_get", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(default(bool))]
      public bool is_get
      {
        get { return _is_get; }
        set { _is_get = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
  }

  /// <summary>
  /// target_type is 32-bit, but both params are 64-bit longs. A value such as 3,000,000,000 fits in
  /// target_param or target_param_1 but is beyond the int range of target_type.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActCondCnt")]
  public class MsgYYActCondCnt : global::ProtoBuf.IExtensible
  {
    private int _target_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"target_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int target_type
    {
      get { return _target_type; }
      set { _target_type = value; }
    }
    /// <summary>
    /// As TwosComplement, a negative long is sign-extended and always takes ten varint bytes, while
    /// 300 takes two. A zero param equals the default and is omitted.
    /// </summary>
    private long _target_param;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"target_param", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long target_param
    {
      get { return _target_param; }
      set { _target_param = value; }
    }
    private long _target_param_1;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"target_param_1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long target_param_1
    {
      get { return _target_param_1; }
      set { _target_param_1 = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// dayPrize is a ZigZag int sent beside a separate sub-message on tag 2. When tag 2 is absent,
  /// data stays null after a read.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgContinuousRecharge")]
  public class MsgContinuousRecharge : global::ProtoBuf.IExtensible
  {
    private int _dayPrize;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dayPrize", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dayPrize
    {
      get { return _dayPrize; }
      set { _dayPrize = value; }
    }
    private MsgContinuousRechargePlayerData _data = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgContinuousRechargePlayerData data
    {
      get { return _data; }
      set { _data = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// A goods entry with a ZigZag type, a name string and a ZigZag count. MsgTimeOffShopCell embeds
  /// it on its tag 2.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBGoodsInfo")]
  public class PBGoodsInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Because of ZigZag, a negative goodstype such as -2 is written as the one-byte varint 3
    /// rather than ten bytes.
    /// </summary>
    private int _goodstype;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"goodstype", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int goodstype
    {
      get { return _goodstype; }
      set { _goodstype = value; }
    }
    private string _goodsname = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goodsname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string goodsname
    {
      get { return _goodsname; }
      set { _goodsname = value; }
    }
    private int _goodscount;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"goodscount", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int goodscount
    {
      get { return _goodscount; }
      set { _goodscount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Every member is optional. An instance with actid 0, an empty item, count 0 and errorcode 0,
  /// and no carried unknown fields, serialises to zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActTimeOffBuy")]
  public class MsgYYActTimeOffBuy : global::ProtoBuf.IExtensible
  {
    private int _actid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int actid
    {
      get { return _actid; }
      set { _actid = value; }
    }
    private string _item = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string item
    {
      get { return _item; }
      set { _item = value; }
    }
    private int _count;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    /// <summary>
    /// An errorcode of 0 is never written, so the receiver sees 0 both when 0 was sent and when the
    /// field was absent.
    /// </summary>
    private int _errorcode;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// goods_count here is TwosComplement, while count in MsgYYActTimeOffBuy is ZigZag. The two int
  /// counts are not wire-interchangeable even though they have the same C# type.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActTimeOffShopPlayerData")]
  public class MsgYYActTimeOffShopPlayerData : global::ProtoBuf.IExtensible
  {
    private string _goods_res_name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"goods_res_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string goods_res_name
    {
      get { return _goods_res_name; }
      set { _goods_res_name = value; }
    }
    private int _goods_count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goods_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int goods_count
    {
      get { return _goods_count; }
      set { _goods_count = value; }
    }
    /// <summary>
    /// One MsgYYActTimeOffShopData per element, in wire order. Finding an entry by its item string
    /// means scanning the list, since nothing here keys it or removes duplicates.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgYYActTimeOffShopData> _yy_act_timeoffshop = new global::System.Collections.Generic.List<MsgYYActTimeOffShopData>();
    [global::ProtoBuf.ProtoMember(3, Name=@"yy_act_timeoffshop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgYYActTimeOffShopData> yy_act_timeoffshop
    {
      get { return _yy_act_timeoffshop; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// player_cnt and global_cnt are TwosComplement varints, whereas playerLimit and globalLimit in
  /// MsgTimeOffShopCell are ZigZag. Their wire forms differ even though both decode to plain ints.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActTimeOffShopData")]
  public class MsgYYActTimeOffShopData : global::ProtoBuf.IExtensible
  {
    private string _item = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string item
    {
      get { return _item; }
      set { _item = value; }
    }
    private int _player_cnt;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int player_cnt
    {
      get { return _player_cnt; }
      set { _player_cnt = value; }
    }
    private int _global_cnt;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"global_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int global_cnt
    {
      get { return _global_cnt; }
      set { _global_cnt = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Wraps a single repeated field so a whole list of cells travels as one message. Here item is a
  /// list of MsgTimeOffShopCell, not a string as item is in the other shop messages.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActTimeOffShopCfg")]
  public class MsgYYActTimeOffShopCfg : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Get-only list filled by Add during a read, so it is never null. Reading into a used instance
    /// appends to any cells already present.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgTimeOffShopCell> _item = new global::System.Collections.Generic.List<MsgTimeOffShopCell>();
    [global::ProtoBuf.ProtoMember(1, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgTimeOffShopCell> item
    {
      get { return _item; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Holds a string goodid, an optional nested PBGoodsInfo and four ZigZag ints for prices and
  /// limits.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgTimeOffShopCell")]
  public class MsgTimeOffShopCell : global::ProtoBuf.IExtensible
  {
    private string _goodid = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"goodid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string goodid
    {
      get { return _goodid; }
      set { _goodid = value; }
    }
    /// <summary>
    /// Stays null after a read when tag 2 is absent, so code that reads good.goodsname must check
    /// for null first.
    /// </summary>
    private PBGoodsInfo _good = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"good", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBGoodsInfo good
    {
      get { return _good; }
      set { _good = value; }
    }
    /// <summary>
    /// oldprice and price are independent fields, and nothing here requires price to be at most
    /// oldprice. Either one at 0 is dropped from the wire and reads back as 0.
    /// </summary>
    private int _oldprice;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"oldprice", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int oldprice
    {
      get { return _oldprice; }
      set { _oldprice = value; }
    }
    private int _price;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int price
    {
      get { return _price; }
      set { _price = value; }
    }
    /// <summary>
    /// A limit of 0 cannot be told apart on the wire from a limit that was never set, because 0 is
    /// the DefaultValue and is not written.
    /// </summary>
    private int _playerLimit;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"playerLimit", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int playerLimit
    {
      get { return _playerLimit; }
      set { _playerLimit = value; }
    }
    private int _globalLimit;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"globalLimit", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int globalLimit
    {
      get { return _globalLimit; }
      set { _globalLimit = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Carries one activity's data: a ZigZag actid plus thirteen optional sub-message slots on tags 2
  /// to 14, each null unless the sender filled it. Nothing here forces exactly one slot to be set,
  /// so a reader should branch on which slots are non-null.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgPlayerOneYYActData")]
  public class MsgPlayerOneYYActData : global::ProtoBuf.IExtensible
  {
    private int _actid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int actid
    {
      get { return _actid; }
      set { _actid = value; }
    }
    private MsgExchangeData _exchang_playerinfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"exchang_playerinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgExchangeData exchang_playerinfo
    {
      get { return _exchang_playerinfo; }
      set { _exchang_playerinfo = value; }
    }
    /// <summary>
    /// Tags 3, 8 and 9 all carry MsgYYActCondPlayerData, and only the tag number tells them apart
    /// on the wire. Renumbering any of them would make existing data land in a different property.
    /// </summary>
    private MsgYYActCondPlayerData _yy_act_7_days_player_data = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"yy_act_7_days_player_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgYYActCondPlayerData yy_act_7_days_player_data
    {
      get { return _yy_act_7_days_player_data; }
      set { _yy_act_7_days_player_data = value; }
    }
    private MsgContinuousRechargePlayerData _ContinuousRechargePlayerData = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ContinuousRechargePlayerData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgContinuousRechargePlayerData ContinuousRechargePlayerData
    {
      get { return _ContinuousRechargePlayerData; }
      set { _ContinuousRechargePlayerData = value; }
    }
    private MsgYYActJuBaoPenPlayerData _yy_ju_bao_pen = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"yy_ju_bao_pen", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgYYActJuBaoPenPlayerData yy_ju_bao_pen
    {
      get { return _yy_ju_bao_pen; }
      set { _yy_ju_bao_pen = value; }
    }
    private MsgYYActFirstChargePlayerData _yy_act_first_charge_player_data = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"yy_act_first_charge_player_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgYYActFirstChargePlayerData yy_act_first_charge_player_data
    {
      get { return _yy_act_first_charge_player_data; }
      set { _yy_act_first_charge_player_data = value; }
    }
    private MsgYYActGrowthFundPlayerData _yy_act_growth_fund_player_data = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"yy_act_growth_fund_player_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgYYActGrowthFundPlayerData yy_act_growth_fund_player_data
    {
      get { return _yy_act_growth_fund_player_data; }
      set { _yy_act_growth_fund_player_data = value; }
    }
    /// <summary>
    /// Same type as tag 3. A sender filling both tag 3 and tag 8 yields two independent objects,
    /// and nothing here links or merges them.
    /// </summary>
    private MsgYYActCondPlayerData _yy_act_special_cond_player_data = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"yy_act_special_cond_player_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgYYActCondPlayerData yy_act_special_cond_player_data
    {
      get { return _yy_act_special_cond_player_data; }
      set { _yy_act_special_cond_player_data = value; }
    }
    private MsgYYActCondPlayerData _yy_act_cond_player_data = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"yy_act_cond_player_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgYYActCondPlayerData yy_act_cond_player_data
    {
      get { return _yy_act_cond_player_data; }
      set { _yy_act_cond_player_data = value; }
    }
    private MsgYYXSSJ _yy_xssj = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"yy_xssj", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgYYXSSJ yy_xssj
    {
      get { return _yy_xssj; }
      set { _yy_xssj = value; }
    }
    private MsgYYActTimeOffShopPlayerData _yy_act_timeoffshop_data = null;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"yy_act_timeoffshop_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgYYActTimeOffShopPlayerData yy_act_timeoffshop_data
    {
      get { return _yy_act_timeoffshop_data; }
      set { _yy_act_timeoffshop_data = value; }
    }
    private MsgYYActGoodsExhangePlayerData _yy_act_goods_exchange_player_data = null;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"yy_act_goods_exchange_player_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgYYActGoodsExhangePlayerData yy_act_goods_exchange_player_data
    {
      get { return _yy_act_goods_exchange_player_data; }
      set { _yy_act_goods_exchange_player_data = value; }
    }
    private MsgYYActBuyGoodsPlayerData _yy_act_buy_goods_player_data = null;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"yy_act_buy_goods_player_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgYYActBuyGoodsPlayerData yy_act_buy_goods_player_data
    {
      get { return _yy_act_buy_goods_player_data; }
      set { _yy_act_buy_goods_player_data = value; }
    }
    /// <summary>
    /// dian_zhan is typed as the MsgInt sub-message rather than a bare int, so when tag 14 is
    /// absent it stays null instead of defaulting to 0.
    /// </summary>
    private MsgInt _dian_zhan = null;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"dian_zhan", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgInt dian_zhan
    {
      get { return _dian_zhan; }
      set { _dian_zhan = value; }
    }
    /// <summary>
    /// Unknown-field store for this container. Tags added later by a peer are kept here and written
    /// back with the known slots.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// A TwosComplement charge_times beside an optional nested MsgYYActCondPlayerData on tag 2, which
  /// stays null when absent.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActFirstChargePlayerData")]
  public class MsgYYActFirstChargePlayerData : global::ProtoBuf.IExtensible
  {
    private int _charge_times;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"charge_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int charge_times
    {
      get { return _charge_times; }
      set { _charge_times = value; }
    }
    private MsgYYActCondPlayerData _player_data = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgYYActCondPlayerData player_data
    {
      get { return _player_data; }
      set { _player_data = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// An is_buy flag plus an optional MsgYYActCondPlayerData on tag 2, the same nesting as
  /// MsgYYActFirstChargePlayerData but with a bool in place of the counter.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActGrowthFundPlayerData")]
  public class MsgYYActGrowthFundPlayerData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A false is_buy is not written. Only true occupies bytes: key 0x08 (tag 1, varint) followed
    /// by 0x01.
    /// </summary>
    private bool _is_buy;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"is_buy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_buy
    {
      get { return _is_buy; }
      set { _is_buy = value; }
    }
    private MsgYYActCondPlayerData _player_data = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MsgYYActCondPlayerData player_data
    {
      get { return _player_data; }
      set { _player_data = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
