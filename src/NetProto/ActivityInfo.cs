/*
 * Defines protobuf-net message contracts for timed-activity data, and they only store values.
 * CCMsgTimeActivityInfo is the aggregate: one repeated field per activity kind, a server id, and
 * an optional extra-info message that holds two strings. Several activity messages pair an
 * optional CCMsgTimeActivityBaseInfo header with a repeated list of award rows, and each row is a
 * flat set of optional integers and strings. Every class implements IExtensible, so fields that
 * are not declared here are kept when a message is read and written back when it is serialized.
 * Wire compatibility depends on the tag numbers, not on member names or the order in which members
 * are declared.
 */
namespace NetProto
{
  /// <summary>
  /// The contract Name sets the message name protobuf-net uses for schema generation; on the wire,
  /// only the tags 1 to 24 declared below identify the fields.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimeActivityInfo")]
  public class CCMsgTimeActivityInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net calls this parameterless constructor before it fills in fields. Every list
    /// starts empty at its field initializer, so neither a new nor a decoded message returns null
    /// for a repeated field.
    /// </summary>
    public CCMsgTimeActivityInfo() {}
    
    /// <summary>
    /// Repeated fields are getter-only readonly lists, so protobuf-net adds decoded elements to the
    /// existing list instead of replacing it. Deserializing into an instance that already holds
    /// data therefore appends, as protobuf merge rules require. An empty list writes no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimePayActive> _payActivity = new global::System.Collections.Generic.List<CCMsgTimePayActive>();
    /// <summary>
    /// Each element is written as its own length-delimited tag-1 record: key byte 0x0A
    /// ((1&lt;&lt;3)|2), then the element's byte length, then its bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"payActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimePayActive> payActivity
    {
      get { return _payActivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMsgTimePayDayActive> _payDayActivity = new global::System.Collections.Generic.List<CCMsgTimePayDayActive>();
    [global::ProtoBuf.ProtoMember(2, Name=@"payDayActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimePayDayActive> payDayActivity
    {
      get { return _payDayActivity; }
    }
  
    /// <summary>
    /// Lists that sit next to each other have no link on the wire, so adding an element to one
    /// never changes another list's tag or contents.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimeVipActive> _vipActivity = new global::System.Collections.Generic.List<CCMsgTimeVipActive>();
    [global::ProtoBuf.ProtoMember(3, Name=@"vipActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeVipActive> vipActivity
    {
      get { return _vipActivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMsgTimeWujiangActive> _wujiangActivity = new global::System.Collections.Generic.List<CCMsgTimeWujiangActive>();
    [global::ProtoBuf.ProtoMember(4, Name=@"wujiangActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeWujiangActive> wujiangActivity
    {
      get { return _wujiangActivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMsgTimeLimitBuyActive> _limitBuyActivity = new global::System.Collections.Generic.List<CCMsgTimeLimitBuyActive>();
    [global::ProtoBuf.ProtoMember(5, Name=@"limitBuyActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeLimitBuyActive> limitBuyActivity
    {
      get { return _limitBuyActivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMsgTimePayRankActive> _payRankActivity = new global::System.Collections.Generic.List<CCMsgTimePayRankActive>();
    [global::ProtoBuf.ProtoMember(6, Name=@"payRankActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimePayRankActive> payRankActivity
    {
      get { return _payRankActivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMsgTimeChargeRankActive> _chargeRankActivity = new global::System.Collections.Generic.List<CCMsgTimeChargeRankActive>();
    [global::ProtoBuf.ProtoMember(7, Name=@"chargeRankActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeChargeRankActive> chargeRankActivity
    {
      get { return _chargeRankActivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMsgTimePayOptionalActive> _payOptionalActivity = new global::System.Collections.Generic.List<CCMsgTimePayOptionalActive>();
    [global::ProtoBuf.ProtoMember(8, Name=@"payOptionalActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimePayOptionalActive> payOptionalActivity
    {
      get { return _payOptionalActivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMsgTimeChargeOptionalActive> _chargeOptionalActivity = new global::System.Collections.Generic.List<CCMsgTimeChargeOptionalActive>();
    [global::ProtoBuf.ProtoMember(9, Name=@"chargeOptionalActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeChargeOptionalActive> chargeOptionalActivity
    {
      get { return _chargeOptionalActivity; }
    }
  
    /// <summary>
    /// TwosComplement means a plain varint. For example, 300 is written as key 0x50
    /// ((10&lt;&lt;3)|0) followed by 0xAC 0x02, and a negative value takes ten bytes because it is
    /// sign-extended to 64 bits. Because IsRequired is false and DefaultValue is 0, a zero serverId
    /// is not written and a reader sees 0 anyway.
    /// </summary>
    private int _serverId = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int serverId
    {
      get { return _serverId; }
      set { _serverId = value; }
    }
    /// <summary>
    /// Tags 11 and 12 share the element type CCMSG7DayQianDaoACtivity. Only the tag number decides
    /// which list a decoded element goes into, so swapping the tags would move data between the two
    /// lists without any error.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMSG7DayQianDaoACtivity> _sevenOneDayQianDaoACtivity = new global::System.Collections.Generic.List<CCMSG7DayQianDaoACtivity>();
    [global::ProtoBuf.ProtoMember(11, Name=@"sevenOneDayQianDaoACtivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSG7DayQianDaoACtivity> sevenOneDayQianDaoACtivity
    {
      get { return _sevenOneDayQianDaoACtivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMSG7DayQianDaoACtivity> _sevenTwoDayQianDaoACtivity = new global::System.Collections.Generic.List<CCMSG7DayQianDaoACtivity>();
    [global::ProtoBuf.ProtoMember(12, Name=@"sevenTwoDayQianDaoACtivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSG7DayQianDaoACtivity> sevenTwoDayQianDaoACtivity
    {
      get { return _sevenTwoDayQianDaoACtivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMSGTiLiActivity> _tiliActivity = new global::System.Collections.Generic.List<CCMSGTiLiActivity>();
    [global::ProtoBuf.ProtoMember(13, Name=@"tiliActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSGTiLiActivity> tiliActivity
    {
      get { return _tiliActivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMS3DayChongZhiLimitActivity> _threeDayChongZhiLimitActivity = new global::System.Collections.Generic.List<CCMS3DayChongZhiLimitActivity>();
    [global::ProtoBuf.ProtoMember(14, Name=@"threeDayChongZhiLimitActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMS3DayChongZhiLimitActivity> threeDayChongZhiLimitActivity
    {
      get { return _threeDayChongZhiLimitActivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMS1stChongZhiActivity> _onestChongZhiActivity = new global::System.Collections.Generic.List<CCMS1stChongZhiActivity>();
    [global::ProtoBuf.ProtoMember(15, Name=@"onestChongZhiActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMS1stChongZhiActivity> onestChongZhiActivity
    {
      get { return _onestChongZhiActivity; }
    }
  
    /// <summary>
    /// From tag 16 upward the field key needs two bytes: tag 16 with wire type 2 gives key 130,
    /// which is written as the varint 0x82 0x01.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMSOldPlayerBackGiftActivity> _oldPlayerBackGiftActivity = new global::System.Collections.Generic.List<CCMSOldPlayerBackGiftActivity>();
    [global::ProtoBuf.ProtoMember(16, Name=@"oldPlayerBackGiftActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSOldPlayerBackGiftActivity> oldPlayerBackGiftActivity
    {
      get { return _oldPlayerBackGiftActivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMSQuanFuXianGouLiBaoActivity> _quanFuXianGouLiBaoActivity = new global::System.Collections.Generic.List<CCMSQuanFuXianGouLiBaoActivity>();
    [global::ProtoBuf.ProtoMember(17, Name=@"quanFuXianGouLiBaoActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSQuanFuXianGouLiBaoActivity> quanFuXianGouLiBaoActivity
    {
      get { return _quanFuXianGouLiBaoActivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMSXianShiDuiHuanActivity> _xianShiDuiHuanActivity = new global::System.Collections.Generic.List<CCMSXianShiDuiHuanActivity>();
    [global::ProtoBuf.ProtoMember(18, Name=@"xianShiDuiHuanActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSXianShiDuiHuanActivity> xianShiDuiHuanActivity
    {
      get { return _xianShiDuiHuanActivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMSXianVIPBuyGiftActivity> _vipBuyGiftActivity = new global::System.Collections.Generic.List<CCMSXianVIPBuyGiftActivity>();
    [global::ProtoBuf.ProtoMember(19, Name=@"vipBuyGiftActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSXianVIPBuyGiftActivity> vipBuyGiftActivity
    {
      get { return _vipBuyGiftActivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMSDaliyChongZhiActivity> _daliyChongZhiActivity = new global::System.Collections.Generic.List<CCMSDaliyChongZhiActivity>();
    [global::ProtoBuf.ProtoMember(20, Name=@"daliyChongZhiActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSDaliyChongZhiActivity> daliyChongZhiActivity
    {
      get { return _daliyChongZhiActivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMSDailyUseZuanShiActivity> _dailyUseZuanShiActivity = new global::System.Collections.Generic.List<CCMSDailyUseZuanShiActivity>();
    [global::ProtoBuf.ProtoMember(21, Name=@"dailyUseZuanShiActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSDailyUseZuanShiActivity> dailyUseZuanShiActivity
    {
      get { return _dailyUseZuanShiActivity; }
    }
  
    private readonly global::System.Collections.Generic.List<CCMSVecSingleChongZhiActivity> _vecSingleChongZhiActivity = new global::System.Collections.Generic.List<CCMSVecSingleChongZhiActivity>();
    [global::ProtoBuf.ProtoMember(22, Name=@"vecSingleChongZhiActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSVecSingleChongZhiActivity> vecSingleChongZhiActivity
    {
      get { return _vecSingleChongZhiActivity; }
    }
  
    /// <summary>
    /// Tag 23 follows the single serverId field at tag 10. The tag numbers, not the source order,
    /// keep every field distinct.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimeConsumeActive> _consumeActivity = new global::System.Collections.Generic.List<CCMsgTimeConsumeActive>();
    [global::ProtoBuf.ProtoMember(23, Name=@"consumeActivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeConsumeActive> consumeActivity
    {
      get { return _consumeActivity; }
    }
  
    /// <summary>
    /// This optional sub-message defaults to null, and when it is null nothing is written. On read,
    /// protobuf-net creates an instance only if tag 24 is present, so consumers must handle null.
    /// Its key, (24&lt;&lt;3)|2 = 194, is written as 0xC2 0x01.
    /// </summary>
    private CCMsgTimeActivityExtraInfo _timeActivtyExtraInfo = null;
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"timeActivtyExtraInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsgTimeActivityExtraInfo timeActivtyExtraInfo
    {
      get { return _timeActivtyExtraInfo; }
      set { _timeActivtyExtraInfo = value; }
    }
    /// <summary>
    /// Holds fields that this contract does not declare. Unknown tags read from the wire are kept
    /// here and written again on serialization, so data passed through this class keeps fields it
    /// does not know about.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Implemented explicitly, so it can be reached only through the IExtensible interface.
    /// createIfMissing false returns the current store, which may be null, while true makes the
    /// Extensible helper create one and assign it through the ref field.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Wraps a repeated list of CCMsgTimeActivityBaseInfo headers together with a zone id. No
  /// constructor is declared, so the compiler's default one is used, which is enough because the
  /// list is created at its field initializer.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgActivityBaseInfo")]
  public class CCMsgActivityBaseInfo : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<CCMsgTimeActivityBaseInfo> _baseActivityInfo = new global::System.Collections.Generic.List<CCMsgTimeActivityBaseInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"baseActivityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeActivityBaseInfo> baseActivityInfo
    {
      get { return _baseActivityInfo; }
    }

    /// <summary>
    /// A zoneId of 0 is not written, so a reader cannot tell an explicit 0 from a missing field.
    /// Code that needs to tell them apart cannot use 0 as a real zone.
    /// </summary>
    private int _zoneId = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"zoneId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int zoneId
    {
      get { return _zoneId; }
      set { _zoneId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries two optional strings. CCMsgTimeActivityInfo refers to this message through its tag-24
  /// field, and that field stays null unless it is set or decoded.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimeActivityExtraInfo")]
  public class CCMsgTimeActivityExtraInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The field starts as "", which matches DefaultValue(""). An empty value is therefore left out
    /// on write, and decoding a message without tag 1 keeps the initial "" rather than null.
    /// </summary>
    private string _strNewSerBeginTime = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"strNewSerBeginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string strNewSerBeginTime
    {
      get { return _strNewSerBeginTime; }
      set { _strNewSerBeginTime = value; }
    }
    /// <summary>
    /// The value is stored as text and nothing here parses it. Any check of its format, or of how
    /// it relates to strNewSerBeginTime, must happen in the code that reads it.
    /// </summary>
    private string _strNewSerEndTime = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"strNewSerEndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string strNewSerEndTime
    {
      get { return _strNewSerEndTime; }
      set { _strNewSerEndTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// An optional header plus a list of award rows. CCMSDailyUseZuanShiActivity,
  /// CCMSDaliyChongZhiActivity and CCMSXianVIPBuyGiftActivity have the same layout and differ only
  /// in the row type that awardItem holds.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSVecSingleChongZhiActivity")]
  public class CCMSVecSingleChongZhiActivity : global::ProtoBuf.IExtensible
  {
    public CCMSVecSingleChongZhiActivity() {}
    
    /// <summary>
    /// The header is null by default and written only when set. Readers must check it before using
    /// it, because a message without tag 1 leaves it null.
    /// </summary>
    private CCMsgTimeActivityBaseInfo _baseActivityInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseActivityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsgTimeActivityBaseInfo baseActivityInfo
    {
      get { return _baseActivityInfo; }
      set { _baseActivityInfo = value; }
    }
    /// <summary>
    /// Rows keep the sender's order. protobuf-net appends elements in the order it reads them, so
    /// index 0 is the first tag-2 record on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMSGVecSingleChongZhiAwardItems> _awardItem = new global::System.Collections.Generic.List<CCMSGVecSingleChongZhiAwardItems>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSGVecSingleChongZhiAwardItems> awardItem
    {
      get { return _awardItem; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A single award row. Every int member here is an optional varint that defaults to 0 and is left
  /// out when it holds 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSGVecSingleChongZhiAwardItems")]
  public class CCMSGVecSingleChongZhiAwardItems : global::ProtoBuf.IExtensible
  {
    public CCMSGVecSingleChongZhiAwardItems() {}
    
    /// <summary>
    /// ID is an ordinary optional int, and nothing here makes it unique within a list. Two rows
    /// with the same ID both decode as separate elements.
    /// </summary>
    private int _ID = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ID
    {
      get { return _ID; }
      set { _ID = value; }
    }
    private int _rmbChongZhiReq = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rmbChongZhiReq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rmbChongZhiReq
    {
      get { return _rmbChongZhiReq; }
      set { _rmbChongZhiReq = value; }
    }
    private int _goodsCnt = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"goodsCnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int goodsCnt
    {
      get { return _goodsCnt; }
      set { _goodsCnt = value; }
    }
    /// <summary>
    /// Declared before canAwardTime but carries tag 5. Source order does not matter on the wire:
    /// readers match fields by tag, so a reader accepts tag 5 before or after tag 4.
    /// </summary>
    private string _goodsOriName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"goodsOriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string goodsOriName
    {
      get { return _goodsOriName; }
      set { _goodsOriName = value; }
    }
    /// <summary>
    /// An int at tag 4. Like every int here with DefaultValue(default(int)), a value of 0 is not
    /// written, so a row whose canAwardTime is 0 is the same on the wire as one that never set it.
    /// </summary>
    private int _canAwardTime = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"canAwardTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int canAwardTime
    {
      get { return _canAwardTime; }
      set { _canAwardTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// An optional header plus rows of CCMSGDailyUseZuanShiAwardItems. It is referenced from
  /// CCMsgTimeActivityInfo at tag 21.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSDailyUseZuanShiActivity")]
  public class CCMSDailyUseZuanShiActivity : global::ProtoBuf.IExtensible
  {
    public CCMSDailyUseZuanShiActivity() {}
    
    private CCMsgTimeActivityBaseInfo _baseActivityInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseActivityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsgTimeActivityBaseInfo baseActivityInfo
    {
      get { return _baseActivityInfo; }
      set { _baseActivityInfo = value; }
    }
    /// <summary>
    /// Like every list here, it has only a getter, so callers fill it with Add or AddRange instead
    /// of assigning a new list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMSGDailyUseZuanShiAwardItems> _awardItem = new global::System.Collections.Generic.List<CCMSGDailyUseZuanShiAwardItems>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSGDailyUseZuanShiAwardItems> awardItem
    {
      get { return _awardItem; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Three int fields and one nested item, at tags 1 to 4. CCMSGDailyChongZhiAwardItems uses the
  /// same numbers and types for tags 1 to 4.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSGDailyUseZuanShiAwardItems")]
  public class CCMSGDailyUseZuanShiAwardItems : global::ProtoBuf.IExtensible
  {
    public CCMSGDailyUseZuanShiAwardItems() {}
    
    /// <summary>
    /// Tag 1, a varint. For example, a value of 60 is written as key 0x08 followed by the single
    /// byte 0x3C, and any value from 0 to 127 fits in one byte.
    /// </summary>
    private int _rmbCost = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rmbCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rmbCost
    {
      get { return _rmbCost; }
      set { _rmbCost = value; }
    }
    private int _zuanShiAward = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"zuanShiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int zuanShiAward
    {
      get { return _zuanShiAward; }
      set { _zuanShiAward = value; }
    }
    private int _jinbiAward = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"jinbiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int jinbiAward
    {
      get { return _jinbiAward; }
      set { _jinbiAward = value; }
    }
    /// <summary>
    /// The nested message uses the CCMsg1stChongZhiItem contract. null means no item and produces
    /// no tag-4 bytes, and on read an instance is created only when tag 4 is present.
    /// </summary>
    private CCMsg1stChongZhiItem _awardItem = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsg1stChongZhiItem awardItem
    {
      get { return _awardItem; }
      set { _awardItem = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Same layout as CCMSDailyUseZuanShiActivity, with a different row type. It is referenced from
  /// CCMsgTimeActivityInfo at tag 20.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSDaliyChongZhiActivity")]
  public class CCMSDaliyChongZhiActivity : global::ProtoBuf.IExtensible
  {
    public CCMSDaliyChongZhiActivity() {}
    
    private CCMsgTimeActivityBaseInfo _baseActivityInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseActivityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsgTimeActivityBaseInfo baseActivityInfo
    {
      get { return _baseActivityInfo; }
      set { _baseActivityInfo = value; }
    }
    /// <summary>
    /// Each decoded tag-2 record becomes one CCMSGDailyChongZhiAwardItems appended here. A message
    /// with no tag-2 records leaves the list empty, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMSGDailyChongZhiAwardItems> _awardItem = new global::System.Collections.Generic.List<CCMSGDailyChongZhiAwardItems>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSGDailyChongZhiAwardItems> awardItem
    {
      get { return _awardItem; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Shares tags 1 to 4 and their wire types with CCMSGDailyUseZuanShiAwardItems and adds
  /// zuanShiReq at tag 5. Bytes of one row type therefore decode as the other: the extra tag 5 is
  /// kept in the extension store instead of being dropped.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSGDailyChongZhiAwardItems")]
  public class CCMSGDailyChongZhiAwardItems : global::ProtoBuf.IExtensible
  {
    public CCMSGDailyChongZhiAwardItems() {}
    
    /// <summary>
    /// Uses the same name, tag number and format as rmbChongZhiReq in
    /// CCMSGVecSingleChongZhiAwardItems, but the two are separate contracts and changing one does
    /// not affect the other.
    /// </summary>
    private int _rmbChongZhiReq = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rmbChongZhiReq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rmbChongZhiReq
    {
      get { return _rmbChongZhiReq; }
      set { _rmbChongZhiReq = value; }
    }
    private int _zuanShiAward = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"zuanShiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int zuanShiAward
    {
      get { return _zuanShiAward; }
      set { _zuanShiAward = value; }
    }
    private int _jinbiAward = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"jinbiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int jinbiAward
    {
      get { return _jinbiAward; }
      set { _jinbiAward = value; }
    }
    /// <summary>
    /// Nullable nested message at tag 4. Reading awardItem.something without a null check fails for
    /// any row that was sent without an item.
    /// </summary>
    private CCMsg1stChongZhiItem _awardItem = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsg1stChongZhiItem awardItem
    {
      get { return _awardItem; }
      set { _awardItem = value; }
    }
    /// <summary>
    /// Tag 5 is the only field this row has that CCMSGDailyUseZuanShiAwardItems lacks. A zero value
    /// is not written, so 0 and a missing field read the same.
    /// </summary>
    private int _zuanShiReq = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"zuanShiReq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int zuanShiReq
    {
      get { return _zuanShiReq; }
      set { _zuanShiReq = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// An optional header plus rows of CCMSGVIPBuyGiftItems. It is referenced from
  /// CCMsgTimeActivityInfo at tag 19.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSXianVIPBuyGiftActivity")]
  public class CCMSXianVIPBuyGiftActivity : global::ProtoBuf.IExtensible
  {
    public CCMSXianVIPBuyGiftActivity() {}
    
    private CCMsgTimeActivityBaseInfo _baseActivityInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseActivityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsgTimeActivityBaseInfo baseActivityInfo
    {
      get { return _baseActivityInfo; }
      set { _baseActivityInfo = value; }
    }
    /// <summary>
    /// Readonly, so the reference never changes after construction. Code that keeps a reference to
    /// this list sees later appends, including those made by a merge-deserialize into the same
    /// instance.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMSGVIPBuyGiftItems> _awardItem = new global::System.Collections.Generic.List<CCMSGVIPBuyGiftItems>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSGVIPBuyGiftItems> awardItem
    {
      get { return _awardItem; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
  /// <summary>
  /// A row made of an int ID, a name string and three int fields, at tags 1 to 5. Every field is
  /// optional and takes its default, 0 or "", when absent.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSGVIPBuyGiftItems")]
  public class CCMSGVIPBuyGiftItems : global::ProtoBuf.IExtensible
  {
    public CCMSGVIPBuyGiftItems() {}
    
    private int _ID = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ID
    {
      get { return _ID; }
      set { _ID = value; }
    }
    /// <summary>
    /// Tag 2 is length-delimited UTF-8. A three-character ASCII name is written as key 0x12, length
    /// byte 0x03 and three bytes, while an empty name is not written at all.
    /// </summary>
    private string _itemOriName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"itemOriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string itemOriName
    {
      get { return _itemOriName; }
      set { _itemOriName = value; }
    }
    /// <summary>
    /// A plain varint at tag 3. A negative value would be accepted and written as ten bytes, since
    /// nothing here limits the range.
    /// </summary>
    private int _vipLevelReq = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"vipLevelReq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int vipLevelReq
    {
      get { return _vipLevelReq; }
      set { _vipLevelReq = value; }
    }
    /// <summary>
    /// A value of 0 is not written. A reader therefore gets 0 both for an explicit zero and for a
    /// row that never set num.
    /// </summary>
    private int _num = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    /// <summary>
    /// Tag 5, as in CCMSGDailyChongZhiAwardItems, but the two contracts are independent. Only the
    /// tag number and wire type matter if bytes are decoded across them.
    /// </summary>
    private int _zuanShiReq = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"zuanShiReq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int zuanShiReq
    {
      get { return _zuanShiReq; }
      set { _zuanShiReq = value; }
    }
    /// <summary>
    /// Same unknown-field store as in every other contract in this namespace. Each instance has its
    /// own store, created only when protobuf-net or a caller asks for it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
