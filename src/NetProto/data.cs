/*
 * Declares protobuf-net message contracts for an exchange feature and for timed pay, consume and
 * daily-pay activities. Protobuf-net reads the attributes by reflection, and each ProtoMember
 * number is the field's tag on the wire. CMsgUpdateLTExchangeInfo nests lists of
 * CCMsgExchangePrize and CCMsgExchangeRankPrize. Each of the three *_Ret replies nests a list of
 * item classes, and every item in turn nests a list of CCMsgTimeActivityAwards. No class has logic
 * beyond field access, and every class keeps the fields it does not declare in its own extension
 * object.
 */
namespace NetProto {
  /// <summary>
  /// Top-level exchange message. Scalar settings use tags 1–5, 8–10 and 12, and repeated children
  /// use tags 6, 7 and 11. Only the numbers travel on the wire, so renaming a C# property is
  /// harmless. Renumbering a member breaks any peer that still uses the old number.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgUpdateLTExchangeInfo")]
  public class CMsgUpdateLTExchangeInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The backing field starts at 0, which equals its DefaultValue. A message that lacks tag 1 and
    /// one that carries 0 therefore read back the same.
    /// </summary>
    private int _activeonoff;

    /// <summary>
    /// With DefaultValue(0), protobuf-net skips the member when it equals 0. A zero is never
    /// written, and the receiver sees the field as absent and keeps its own 0.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"activeonoff", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activeonoff {
      get { return _activeonoff; }
      set { _activeonoff = value; }
    }

    private int _oncermbcost;

    /// <summary>
    /// DefaultValueAttribute is the same type as DefaultValue above. The suffix form changes
    /// nothing.
    /// </summary>
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "oncermbcost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int oncermbcost {
      get { return _oncermbcost; }
      set { _oncermbcost = value; }
    }

    private int _tenrmbcost;

    /// <summary>
    /// Tag 3 with varint wire type 0 gives the key (3&lt;&lt;3)|0 = 24. A value of 300 follows as
    /// the varint bytes 0xAC 0x02, so the whole field costs three bytes. Under TwosComplement a
    /// negative int is sign-extended to 64 bits and always takes ten varint bytes.
    /// </summary>
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "tenrmbcost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tenrmbcost {
      get { return _tenrmbcost; }
      set { _tenrmbcost = value; }
    }

    /// <summary>
    /// Starts as "" to match DefaultValue(""). An unset name is therefore not written, and a
    /// message without tag 4 reads back as "" instead of null.
    /// </summary>
    private string _honourname = "";

    [global::System.ComponentModel.DefaultValueAttribute("")]
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = "honourname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string honourname {
      get { return _honourname; }
      set { _honourname = value; }
    }

    /// <summary>
    /// Carried as plain text. Nothing in this class parses or checks its format.
    /// </summary>
    private string _endtime = "";

    [global::System.ComponentModel.DefaultValueAttribute("")]
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = "endtime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string endtime {
      get { return _endtime; }
      set { _endtime = value; }
    }

    /// <summary>
    /// The list is readonly and created inline, so medalname is never null. Callers add to it
    /// instead of replacing it, and protobuf-net fills it through the getter because there is no
    /// setter.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _medalname = new global::System.Collections.Generic.List<string>();

    /// <summary>
    /// A repeated string has no DefaultValue. Each element is written as its own tag-6 field in
    /// list order, and an empty list writes nothing. Reading appends elements in the order found,
    /// and merging into an instance that already holds names adds to them.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(6, Name = "medalname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> medalname {
      get { return _medalname; }
    }

    /// <summary>
    /// Each element is a nested CCMsgExchangePrize. It is written as a length-delimited sub-message
    /// under the key (7&lt;&lt;3)|2 = 58.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgExchangePrize> _Prize = new global::System.Collections.Generic.List<CCMsgExchangePrize>();

    [global::ProtoBuf.ProtoMemberAttribute(7, Name = "Prize", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgExchangePrize> Prize {
      get { return _Prize; }
    }

    /// <summary>
    /// Like honourname, the default "" keeps the written form and the read-back form in agreement
    /// when the field is unset.
    /// </summary>
    private string _tokenname = "";

    [global::System.ComponentModel.DefaultValueAttribute("")]
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = "tokenname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string tokenname {
      get { return _tokenname; }
      set { _tokenname = value; }
    }

    /// <summary>
    /// Same zero-is-omitted rule as the other int members. A cost of 0 is indistinguishable from a
    /// cost that was never sent.
    /// </summary>
    private int _oncetokencost;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = "oncetokencost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int oncetokencost {
      get { return _oncetokencost; }
      set { _oncetokencost = value; }
    }

    private int _tentokencost;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = "tentokencost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tentokencost {
      get { return _tentokencost; }
      set { _tentokencost = value; }
    }

    /// <summary>
    /// Elements are CCMsgExchangeRankPrize sub-messages under key (11&lt;&lt;3)|2 = 90. List order
    /// is kept as written, and no sorting is done here.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgExchangeRankPrize> _RankPrize = new global::System.Collections.Generic.List<CCMsgExchangeRankPrize>();

    [global::ProtoBuf.ProtoMemberAttribute(11, Name = "RankPrize", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgExchangeRankPrize> RankPrize {
      get { return _RankPrize; }
    }

    /// <summary>
    /// Tag 12 is the highest in this class. Every tag in this namespace is at most 15, so every
    /// field key fits in one byte. A new member needs a number not already used in its class.
    /// </summary>
    private int _rankid;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = "rankid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankid {
      get { return _rankid; }
      set { _rankid = value; }
    }
    /// <summary>
    /// Holds fields read from the wire whose tags this class does not declare. It stays null until
    /// protobuf-net asks for it with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, so it is reachable only through an IExtensible
    /// reference. Extensible.GetExtensionObject takes the field by ref so it can create the store
    /// on first use and assign it back.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Reward row for one rank, used as the element type of CMsgUpdateLTExchangeInfo.RankPrize.
  /// Amounts sit in tags 1–3, two name/count pairs in tags 4–7, and RankLimit in tag 8.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgExchangeRankPrize")]
  public class CCMsgExchangeRankPrize : global::ProtoBuf.IExtensible {
    private int _JinBi;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"JinBi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int JinBi {
      get { return _JinBi; }
      set { _JinBi = value; }
    }

    /// <summary>
    /// An int like JinBi and YingPo. A value of 0 is omitted, so a row carrying only Rmb encodes as
    /// one key plus its varint.
    /// </summary>
    private int _Rmb;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "Rmb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Rmb {
      get { return _Rmb; }
      set { _Rmb = value; }
    }

    private int _YingPo;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "YingPo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int YingPo {
      get { return _YingPo; }
      set { _YingPo = value; }
    }

    /// <summary>
    /// Goods1Name and Goods1Num are independent fields, and nothing here links them. A name can
    /// arrive without a count, and the count then reads as 0.
    /// </summary>
    private string _Goods1Name = "";

    [global::System.ComponentModel.DefaultValueAttribute("")]
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = "Goods1Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Goods1Name {
      get { return _Goods1Name; }
      set { _Goods1Name = value; }
    }

    private int _Goods1Num;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = "Goods1Num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Goods1Num {
      get { return _Goods1Num; }
      set { _Goods1Num = value; }
    }

    /// <summary>
    /// The second pair mirrors the first with tags 6 and 7. The class has room for exactly two
    /// named goods per row.
    /// </summary>
    private string _Goods2Name = "";

    [global::System.ComponentModel.DefaultValueAttribute("")]
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = "Goods2Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Goods2Name {
      get { return _Goods2Name; }
      set { _Goods2Name = value; }
    }

    private int _Goods2Num;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = "Goods2Num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Goods2Num {
      get { return _Goods2Num; }
      set { _Goods2Num = value; }
    }

    /// <summary>
    /// A plain int. Nothing in this class checks its ordering against other rows of RankPrize.
    /// </summary>
    private int _RankLimit;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = "RankLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RankLimit {
      get { return _RankLimit; }
      set { _RankLimit = value; }
    }
    /// <summary>
    /// The same unknown-field store as in the other classes, but separate for each instance. Tags a
    /// peer adds to a rank row survive a read and rewrite of that row.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Element type of CMsgUpdateLTExchangeInfo.Prize. Its tags restart at 1 because tag numbers are
  /// scoped to each message, not to the file.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgExchangePrize")]
  public class CCMsgExchangePrize : global::ProtoBuf.IExtensible {
    private string _moriname = "";

    [global::System.ComponentModel.DefaultValueAttribute("")]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "moriname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string moriname {
      get { return _moriname; }
      set { _moriname = value; }
    }

    /// <summary>
    /// Stored as given. No range for goodsstar is checked in this class.
    /// </summary>
    private int _goodsstar;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "goodsstar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goodsstar {
      get { return _goodsstar; }
      set { _goodsstar = value; }
    }

    /// <summary>
    /// goodsnum, medallevel, medalnum and honournum all follow the zero-is-omitted rule. A prize
    /// with only moriname set encodes just tag 1.
    /// </summary>
    private int _goodsnum;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "goodsnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goodsnum {
      get { return _goodsnum; }
      set { _goodsnum = value; }
    }

    private int _medallevel;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = "medallevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int medallevel {
      get { return _medallevel; }
      set { _medallevel = value; }
    }

    private int _medalnum;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = "medalnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int medalnum {
      get { return _medalnum; }
      set { _medalnum = value; }
    }

    private int _honournum;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = "honournum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int honournum {
      get { return _honournum; }
      set { _honournum = value; }
    }
    /// <summary>
    /// Extension store for this prize message, used as in the classes above.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Name/count pair used as the goodsAward element by CCMsgTimetotalPayChongZhiItem,
  /// CCMsgTimetotalConsumeItem and CCMsgTimeDayPayItem. Changing its tags changes the encoding in
  /// all three.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimeActivityAwards")]
  public class CCMsgTimeActivityAwards : global::ProtoBuf.IExtensible {
    private string _oriName = "";

    [global::System.ComponentModel.DefaultValueAttribute("")]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "oriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string oriName {
      get { return _oriName; }
      set { _oriName = value; }
    }

    /// <summary>
    /// A count of 0 is omitted on the wire, so a pair with count 0 arrives carrying only tag 1.
    /// </summary>
    private int _count;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count {
      get { return _count; }
      set { _count = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Three scalars for the timed-pay activity. timePayAwardedInfo travels as an opaque string that
  /// nothing here parses.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimePayActiveAward")]
  public class CCMsgTimePayActiveAward : global::ProtoBuf.IExtensible {
    /// <summary>
    /// A varint int. For example, 100 fits in one byte after the key (1&lt;&lt;3)|0 = 8, so the
    /// field costs two bytes.
    /// </summary>
    private int _rmbChongZhiReq;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "rmbChongZhiReq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rmbChongZhiReq {
      get { return _rmbChongZhiReq; }
      set { _rmbChongZhiReq = value; }
    }

    private string _timePayAwardedInfo = "";

    [global::System.ComponentModel.DefaultValueAttribute("")]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "timePayAwardedInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string timePayAwardedInfo {
      get { return _timePayAwardedInfo; }
      set { _timePayAwardedInfo = value; }
    }

    /// <summary>
    /// Sub-activity id for this message. At 0 it is not written at all.
    /// </summary>
    private int _timePayActiveSubId;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "timePayActiveSubId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int timePayActiveSubId {
      get { return _timePayActiveSubId; }
      set { _timePayActiveSubId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Message with a single subID field. With subID 0 the encoded body is empty, zero bytes, because
  /// the default is skipped.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimePayActiveAwardInfo")]
  public class CCMsgTimePayActiveAwardInfo : global::ProtoBuf.IExtensible {
    private int _subID;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subID {
      get { return _subID; }
      set { _subID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One threshold row of the pay-total reply: a chongZhiRMB amount, two int awards and a list of
  /// goods awards.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimetotalPayChongZhiItem")]
  public class CCMsgTimetotalPayChongZhiItem : global::ProtoBuf.IExtensible {
    private int _chongZhiRMB;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "chongZhiRMB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chongZhiRMB {
      get { return _chongZhiRMB; }
      set { _chongZhiRMB = value; }
    }

    private int _jinbiAward;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "jinbiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int jinbiAward {
      get { return _jinbiAward; }
      set { _jinbiAward = value; }
    }

    private int _zuanShiAward;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "zuanShiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int zuanShiAward {
      get { return _zuanShiAward; }
      set { _zuanShiAward = value; }
    }

    /// <summary>
    /// Each CCMsgTimeActivityAwards entry becomes a tag-4 sub-message. An item with two goods
    /// therefore writes two separate tag-4 fields, in list order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimeActivityAwards> _goodsAward = new global::System.Collections.Generic.List<CCMsgTimeActivityAwards>();

    [global::ProtoBuf.ProtoMemberAttribute(4, Name = "goodsAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeActivityAwards> goodsAward {
      get { return _goodsAward; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Reply for the pay-total family. It holds beginTime, subID and one
  /// CCMsgTimetotalPayChongZhiItem per entry in items. Each item nests its own goodsAward list, so
  /// reward data is three levels deep.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgRequestTimetotalPayChongZhiInfo_Ret")]
  public class CCMsgRequestTimetotalPayChongZhiInfo_Ret : global::ProtoBuf.IExtensible {
    private string _beginTime = "";

    [global::System.ComponentModel.DefaultValueAttribute("")]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "beginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string beginTime {
      get { return _beginTime; }
      set { _beginTime = value; }
    }

    private int _subID;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subID {
      get { return _subID; }
      set { _subID = value; }
    }

    /// <summary>
    /// Readonly and never null. Items keep the order they had on the wire, and merging into a used
    /// instance appends to the existing rows.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimetotalPayChongZhiItem> _items = new global::System.Collections.Generic.List<CCMsgTimetotalPayChongZhiItem>();

    [global::ProtoBuf.ProtoMemberAttribute(3, Name = "items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimetotalPayChongZhiItem> items {
      get { return _items; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Shaped like CCMsgTimePayActiveAward: int, string and int on tags 1, 2 and 3. Protobuf bytes
  /// carry no type name, so bytes written from one of the two parse into the other without error.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimeConsumeActiveAward")]
  public class CCMsgTimeConsumeActiveAward : global::ProtoBuf.IExtensible {
    private int _consumeZuanShiReq;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "consumeZuanShiReq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int consumeZuanShiReq {
      get { return _consumeZuanShiReq; }
      set { _consumeZuanShiReq = value; }
    }

    /// <summary>
    /// An opaque string, like its pay-side counterpart. Nothing in this class reads its content.
    /// </summary>
    private string _timeConsumeAwardedInfo = "";

    [global::System.ComponentModel.DefaultValueAttribute("")]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "timeConsumeAwardedInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string timeConsumeAwardedInfo {
      get { return _timeConsumeAwardedInfo; }
      set { _timeConsumeAwardedInfo = value; }
    }

    private int _timeConsumeActiveSubId;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "timeConsumeActiveSubId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int timeConsumeActiveSubId {
      get { return _timeConsumeActiveSubId; }
      set { _timeConsumeActiveSubId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Same one-field shape as CCMsgTimePayActiveAwardInfo. Its encoding is byte-for-byte identical
  /// for the same subID.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimeConsumeActiveAwardInfo")]
  public class CCMsgTimeConsumeActiveAwardInfo : global::ProtoBuf.IExtensible {
    private int _subID;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subID {
      get { return _subID; }
      set { _subID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Row of the consume-total reply. It differs from CCMsgTimetotalPayChongZhiItem only in the name
  /// of tag 1, so the two encode alike.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimetotalConsumeItem")]
  public class CCMsgTimetotalConsumeItem : global::ProtoBuf.IExtensible {
    private int _consumeZuanShi;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "consumeZuanShi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int consumeZuanShi {
      get { return _consumeZuanShi; }
      set { _consumeZuanShi = value; }
    }

    private int _jinbiAward;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "jinbiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int jinbiAward {
      get { return _jinbiAward; }
      set { _jinbiAward = value; }
    }

    private int _zuanShiAward;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "zuanShiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int zuanShiAward {
      get { return _zuanShiAward; }
      set { _zuanShiAward = value; }
    }

    /// <summary>
    /// The same goodsAward element type as the pay item. Each entry is written under key
    /// (4&lt;&lt;3)|2 = 34.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimeActivityAwards> _goodsAward = new global::System.Collections.Generic.List<CCMsgTimeActivityAwards>();

    [global::ProtoBuf.ProtoMemberAttribute(4, Name = "goodsAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeActivityAwards> goodsAward {
      get { return _goodsAward; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Reply for the consume-total family. It has the same layout as
  /// CCMsgRequestTimetotalPayChongZhiInfo_Ret, with items of type CCMsgTimetotalConsumeItem.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgRequestTimetotalConsumeInfo_Ret")]
  public class CCMsgRequestTimetotalConsumeInfo_Ret : global::ProtoBuf.IExtensible {
    private string _beginTime = "";

    [global::System.ComponentModel.DefaultValueAttribute("")]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "beginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string beginTime {
      get { return _beginTime; }
      set { _beginTime = value; }
    }

    private int _subID;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subID {
      get { return _subID; }
      set { _subID = value; }
    }

    /// <summary>
    /// The list is created inline and filled by protobuf-net through the getter. An empty list
    /// writes no tag 3.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimetotalConsumeItem> _items = new global::System.Collections.Generic.List<CCMsgTimetotalConsumeItem>();

    [global::ProtoBuf.ProtoMemberAttribute(3, Name = "items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimetotalConsumeItem> items {
      get { return _items; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Row of the daily-pay reply, keyed by day on tag 1 where the other item classes carry an
  /// amount.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimeDayPayItem")]
  public class CCMsgTimeDayPayItem : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Stored as sent. Nothing here checks the range of day, or whether it is unique across the
    /// rows of items.
    /// </summary>
    private int _day;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int day {
      get { return _day; }
      set { _day = value; }
    }

    private int _jinbiAward;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "jinbiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int jinbiAward {
      get { return _jinbiAward; }
      set { _jinbiAward = value; }
    }

    private int _zuanShiAward;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "zuanShiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int zuanShiAward {
      get { return _zuanShiAward; }
      set { _zuanShiAward = value; }
    }

    /// <summary>
    /// Goods awards for this day, one tag-4 sub-message per entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimeActivityAwards> _goodsAward = new global::System.Collections.Generic.List<CCMsgTimeActivityAwards>();

    [global::ProtoBuf.ProtoMemberAttribute(4, Name = "goodsAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeActivityAwards> goodsAward {
      get { return _goodsAward; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Reply for the daily-pay family, built like the other two *_Ret messages with
  /// CCMsgTimeDayPayItem rows.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgRequestTimeDayPayInfo_Ret")]
  public class CCMsgRequestTimeDayPayInfo_Ret : global::ProtoBuf.IExtensible {
    private string _beginTime = "";

    [global::System.ComponentModel.DefaultValueAttribute("")]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "beginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string beginTime {
      get { return _beginTime; }
      set { _beginTime = value; }
    }

    private int _subID;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subID {
      get { return _subID; }
      set { _subID = value; }
    }

    /// <summary>
    /// Rows keep wire order. Nothing in this class sorts them by day.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimeDayPayItem> _items = new global::System.Collections.Generic.List<CCMsgTimeDayPayItem>();

    [global::ProtoBuf.ProtoMemberAttribute(3, Name = "items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeDayPayItem> items {
      get { return _items; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Third one-field subID message, with the same encoding as the pay and consume AwardInfo
  /// classes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimeDayPayActiveAwardInfo")]
  public class CCMsgTimeDayPayActiveAwardInfo : global::ProtoBuf.IExtensible {
    private int _subID;

    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subID {
      get { return _subID; }
      set { _subID = value; }
    }
    /// <summary>
    /// Extension store for this message. It stays null until an undeclared tag is read.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
