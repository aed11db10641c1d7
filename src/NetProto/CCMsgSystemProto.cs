/*
 * Defines protobuf-net data contracts: plain classes whose public properties map to numbered
 * protocol buffer fields, so a ProtoBuf serializer can turn an instance into bytes and back.
 * Scalar members are ints, written as varints, or strings. Nested messages appear only as repeated
 * fields. For example, CCMsgRequestTimeVipInfo_Ret holds CCMsgTimeVipItem entries, which in turn
 * hold CCMsgTimeActivityAwards entries; the other containers hold their item types the same way.
 * No class has logic beyond field storage, and instances share no state. Each instance keeps its
 * own store of undeclared fields through IExtensible, so those fields survive a read followed by a
 * rewrite.
 */
namespace NetProto {
  
  #region Messages
  
  /// <summary>
  /// Three optional fields with tags 1 to 3. On the wire only the tag number and wire type identify
  /// a field, so renaming a property leaves the bytes unchanged, but changing a tag or a field's
  /// type breaks compatibility with whatever reads or writes the other end.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimeDayPayActiveAward")]
  public class CCMsgTimeDayPayActiveAward : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Deserialization builds instances through this parameterless constructor, so the field
    /// initializers below decide what an absent field reads back as: 0 for ints and "" for strings.
    /// </summary>
    public CCMsgTimeDayPayActiveAward() {}
    
    /// <summary>
    /// IsRequired is false and the default is 0, so a value of 0 is not written at all. A reader
    /// cannot tell an explicit 0 from a missing field; both come back as 0.
    /// </summary>
    private int _rmbChongZhiDayReq;
    /// <summary>
    /// TwosComplement writes the int as a plain varint. The value 150 becomes key byte 0x08 (tag 1
    /// shifted left 3, wire type 0) followed by 0x96 0x01. A negative value is sign-extended to 64
    /// bits and always takes 10 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rmbChongZhiDayReq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int rmbChongZhiDayReq
    {
      get { return _rmbChongZhiDayReq; }
      set { _rmbChongZhiDayReq = value; }
    }
    /// <summary>
    /// The initializer "" and DefaultValue("") agree. An empty string is skipped when writing, and
    /// a message without tag 2 reads back as "" rather than null.
    /// </summary>
    private string _timePayAwardedInfo = "";
    /// <summary>
    /// Strings are length-delimited. The key is 0x12 (tag 2, wire type 2), then a varint byte
    /// count, then the UTF-8 bytes, so "ab" is written as 12 02 61 62.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"timePayAwardedInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string timePayAwardedInfo
    {
      get { return _timePayAwardedInfo; }
      set { _timePayAwardedInfo = value; }
    }
    private int _timePayActiveSubId;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"timePayActiveSubId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int timePayActiveSubId
    {
      get { return _timePayActiveSubId; }
      set { _timePayActiveSubId = value; }
    }
    /// <summary>
    /// Holds any fields whose tags this class does not declare. It stays null until the serializer
    /// or a caller asks for it with creation enabled.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, reachable only through an IExtensible reference.
    /// Extensible.GetExtensionObject returns the existing store, or creates one in the field when
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One entry of the items list in CCMsgRequestTimeVipInfo_Ret: three optional ints under tags 1
  /// to 3 plus a repeated nested message under tag 4.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgTimeVipItem")]
  public class CCMsgTimeVipItem : global::ProtoBuf.IExtensible
  {
    public CCMsgTimeVipItem() {}
    
    private int _vip;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"vip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int vip
    {
      get { return _vip; }
      set { _vip = value; }
    }
    private int _jinbiAward;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"jinbiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int jinbiAward
    {
      get { return _jinbiAward; }
      set { _jinbiAward = value; }
    }
    private int _zuanShiAward;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"zuanShiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int zuanShiAward
    {
      get { return _zuanShiAward; }
      set { _zuanShiAward = value; }
    }
    /// <summary>
    /// The list is readonly and exposed without a setter. The deserializer therefore appends to
    /// this same list instead of replacing it, so reading into an instance that already has entries
    /// adds to them. Callers fill it with Add.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimeActivityAwards> _goodsAward = new global::System.Collections.Generic.List<CCMsgTimeActivityAwards>();
    /// <summary>
    /// Repeated fields take no IsRequired. Each element is written as its own length-prefixed
    /// record with key 0x22 (tag 4, wire type 2) and is not packed. An empty list writes nothing,
    /// and element order is kept.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(4, Name=@"goodsAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeActivityAwards> goodsAward
    {
      get { return _goodsAward; }
    }
  
    /// <summary>
    /// Same unknown-field store as in the other contracts, owned by this instance alone.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Container with a string beginTime, an int subID and a list of CCMsgTimeVipItem. beginTime is
  /// kept as plain text, and nothing here parses it or checks its format.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgRequestTimeVipInfo_Ret")]
  public class CCMsgRequestTimeVipInfo_Ret : global::ProtoBuf.IExtensible
  {
    public CCMsgRequestTimeVipInfo_Ret() {}
    
    private string _beginTime = "";
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"beginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string beginTime
    {
      get { return _beginTime; }
      set { _beginTime = value; }
    }
    private int _subID;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int subID
    {
      get { return _subID; }
      set { _subID = value; }
    }
    /// <summary>
    /// Each CCMsgTimeVipItem is written as a nested message under key 0x1A (tag 3, wire type 2)
    /// with its own length prefix, so entries of different sizes can follow one another. If tag-3
    /// records arrive in separate runs, the reader collects them all into this one list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimeVipItem> _items = new global::System.Collections.Generic.List<CCMsgTimeVipItem>();
    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeVipItem> items
    {
      get { return _items; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Holds only subID. With subID at 0 the serialized message is zero bytes long, because its only
  /// field equals its default.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgTimeVipActivityAwardInfo")]
  public class CCMsgTimeVipActivityAwardInfo : global::ProtoBuf.IExtensible
  {
    public CCMsgTimeVipActivityAwardInfo() {}
    
    private int _subID;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int subID
    {
      get { return _subID; }
      set { _subID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Uses the same tag numbers and wire types as CCMsgTimeDayPayActiveAward: int at 1, string at 2,
  /// int at 3. The bytes alone do not say which of the two a payload is; the message's context
  /// must.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgTimeVipActivityAward")]
  public class CCMsgTimeVipActivityAward : global::ProtoBuf.IExtensible
  {
    public CCMsgTimeVipActivityAward() {}
    
    private int _vipReq;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"vipReq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int vipReq
    {
      get { return _vipReq; }
      set { _vipReq = value; }
    }
    private string _timeVipAwardedInfo = "";
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"timeVipAwardedInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string timeVipAwardedInfo
    {
      get { return _timeVipAwardedInfo; }
      set { _timeVipAwardedInfo = value; }
    }
    private int _timeVipActivitySubId;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"timeVipActivitySubId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int timeVipActivitySubId
    {
      get { return _timeVipActivitySubId; }
      set { _timeVipActivitySubId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Ten optional fields under tags 1 to 10. All of those tags fit in a single key byte, since tags
  /// up to 15 do. Prices, limits and awards are independent ints, and nothing here relates or
  /// validates them.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgTimeLimitBuyItem")]
  public class CCMsgTimeLimitBuyItem : global::ProtoBuf.IExtensible
  {
    public CCMsgTimeLimitBuyItem() {}
    
    /// <summary>
    /// The goods id is a string, not an int, so it is written length-delimited under key 0x0A.
    /// </summary>
    private string _buyGoodId = "";
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"buyGoodId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string buyGoodId
    {
      get { return _buyGoodId; }
      set { _buyGoodId = value; }
    }
    private int _buyGoodNum;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"buyGoodNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int buyGoodNum
    {
      get { return _buyGoodNum; }
      set { _buyGoodNum = value; }
    }
    private int _buyJinBi;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"buyJinBi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int buyJinBi
    {
      get { return _buyJinBi; }
      set { _buyJinBi = value; }
    }
    private int _buyZuanShi;
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"buyZuanShi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int buyZuanShi
    {
      get { return _buyZuanShi; }
      set { _buyZuanShi = value; }
    }
    /// <summary>
    /// limitType is a bare int with no enumeration behind it, so any value is accepted on both
    /// ends.
    /// </summary>
    private int _limitType;
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"limitType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int limitType
    {
      get { return _limitType; }
      set { _limitType = value; }
    }
    private int _awardJinBi;
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"awardJinBi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int awardJinBi
    {
      get { return _awardJinBi; }
      set { _awardJinBi = value; }
    }
    private int _zuanShiAward;
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"zuanShiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int zuanShiAward
    {
      get { return _zuanShiAward; }
      set { _zuanShiAward = value; }
    }
    /// <summary>
    /// buyType and showType are free strings, and nothing in this class restricts their contents.
    /// </summary>
    private string _buyType = "";
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"buyType", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string buyType
    {
      get { return _buyType; }
      set { _buyType = value; }
    }
    private string _showType = "";
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"showType", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string showType
    {
      get { return _showType; }
      set { _showType = value; }
    }
    /// <summary>
    /// The highest tag in this class. The key is (10 &lt;&lt; 3) | 2 = 82, or 0x52, written once
    /// per element. An empty list adds no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimeActivityAwards> _goodsAward = new global::System.Collections.Generic.List<CCMsgTimeActivityAwards>();
    [global::ProtoBuf.ProtoMemberAttribute(10, Name=@"goodsAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeActivityAwards> goodsAward
    {
      get { return _goodsAward; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Same layout as CCMsgRequestTimeVipInfo_Ret (string at 1, int at 2, repeated message at 3),
  /// except that the list holds CCMsgTimeLimitBuyItem entries.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgRequestTimeLimitBuyInfo_Ret")]
  public class CCMsgRequestTimeLimitBuyInfo_Ret : global::ProtoBuf.IExtensible
  {
    public CCMsgRequestTimeLimitBuyInfo_Ret() {}
    
    private string _beginTime = "";
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"beginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string beginTime
    {
      get { return _beginTime; }
      set { _beginTime = value; }
    }
    private int _subID;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int subID
    {
      get { return _subID; }
      set { _subID = value; }
    }
    /// <summary>
    /// Read-only list that the deserializer appends to. Clear it before reusing an instance for a
    /// second read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimeLimitBuyItem> _items = new global::System.Collections.Generic.List<CCMsgTimeLimitBuyItem>();
    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeLimitBuyItem> items
    {
      get { return _items; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Single-int message, identical on the wire to CCMsgTimeVipActivityAwardInfo and
  /// CCMsgTimeRankPayActivityAwardInfo.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgTimeLimitBuyActivityAwardInfo")]
  public class CCMsgTimeLimitBuyActivityAwardInfo : global::ProtoBuf.IExtensible
  {
    public CCMsgTimeLimitBuyActivityAwardInfo() {}
    
    private int _subID;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int subID
    {
      get { return _subID; }
      set { _subID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Four optional fields: an int count, a string goods id, a string, and an int sub id under tag
  /// 4. A zero count or an empty id is omitted from the output.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgTimeLimitBuyActivityAward")]
  public class CCMsgTimeLimitBuyActivityAward : global::ProtoBuf.IExtensible
  {
    public CCMsgTimeLimitBuyActivityAward() {}
    
    private int _goodsNum;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"goodsNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int goodsNum
    {
      get { return _goodsNum; }
      set { _goodsNum = value; }
    }
    private string _goodsId = "";
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"goodsId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string goodsId
    {
      get { return _goodsId; }
      set { _goodsId = value; }
    }
    private string _timeLimitBuyAwardedInfo = "";
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"timeLimitBuyAwardedInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string timeLimitBuyAwardedInfo
    {
      get { return _timeLimitBuyAwardedInfo; }
      set { _timeLimitBuyAwardedInfo = value; }
    }
    private int _timeLimitBuyActivitySubId;
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"timeLimitBuyActivitySubId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int timeLimitBuyActivitySubId
    {
      get { return _timeLimitBuyActivitySubId; }
      set { _timeLimitBuyActivitySubId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Two ints. With buyGoodsNum 2 and timeLimitBuyActivitySubId 5 the message is the four bytes 08
  /// 02 10 05. If both are 0 it is empty.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgTimeLimitBuyActivityBuyGoods")]
  public class CCMsgTimeLimitBuyActivityBuyGoods : global::ProtoBuf.IExtensible
  {
    public CCMsgTimeLimitBuyActivityBuyGoods() {}
    
    private int _buyGoodsNum;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"buyGoodsNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int buyGoodsNum
    {
      get { return _buyGoodsNum; }
      set { _buyGoodsNum = value; }
    }
    private int _timeLimitBuyActivitySubId;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"timeLimitBuyActivitySubId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int timeLimitBuyActivitySubId
    {
      get { return _timeLimitBuyActivitySubId; }
      set { _timeLimitBuyActivitySubId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Carries only buyResultCode. Nothing in this class assigns meaning to the codes. A result of 0
  /// serializes to an empty message and reads back as 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgTimeLimitBuyActivityBuyGoods_Ret")]
  public class CCMsgTimeLimitBuyActivityBuyGoods_Ret : global::ProtoBuf.IExtensible
  {
    public CCMsgTimeLimitBuyActivityBuyGoods_Ret() {}
    
    private int _buyResultCode;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"buyResultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int buyResultCode
    {
      get { return _buyResultCode; }
      set { _buyResultCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One ranking row, shared by CCMsgTimePayActicityRank, CCMsgTimeChargeActicityRank and
  /// CCMsgMyTimeRankActicityInfo: a string account and four ints under tags 2 to 5. The type name
  /// is spelled as declared and must stay so for the contract name.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgTimeAcitivityRankItem")]
  public class CCMsgTimeAcitivityRankItem : global::ProtoBuf.IExtensible
  {
    public CCMsgTimeAcitivityRankItem() {}
    
    private string _account = "";
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string account
    {
      get { return _account; }
      set { _account = value; }
    }
    private int _dealNum;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"dealNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int dealNum
    {
      get { return _dealNum; }
      set { _dealNum = value; }
    }
    /// <summary>
    /// rank is stored as sent; nothing here checks that rows arrive in rank order or that ranks are
    /// unique.
    /// </summary>
    private int _rank;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private int _resID;
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"resID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int resID
    {
      get { return _resID; }
      set { _resID = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// subId under tag 1 and ranking rows under tag 2.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgTimePayActicityRank")]
  public class CCMsgTimePayActicityRank : global::ProtoBuf.IExtensible
  {
    public CCMsgTimePayActicityRank() {}
    
    private int _subId;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"subId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int subId
    {
      get { return _subId; }
      set { _subId = value; }
    }
    /// <summary>
    /// Rows keep the order they were added or received in, and duplicates are kept as they are.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimeAcitivityRankItem> _items = new global::System.Collections.Generic.List<CCMsgTimeAcitivityRankItem>();
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeAcitivityRankItem> items
    {
      get { return _items; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Same fields, tags and item type as CCMsgTimePayActicityRank, so the two serialize to identical
  /// bytes for identical data.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgTimeChargeActicityRank")]
  public class CCMsgTimeChargeActicityRank : global::ProtoBuf.IExtensible
  {
    public CCMsgTimeChargeActicityRank() {}
    
    private int _subId;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"subId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int subId
    {
      get { return _subId; }
      set { _subId = value; }
    }
    private readonly global::System.Collections.Generic.List<CCMsgTimeAcitivityRankItem> _items = new global::System.Collections.Generic.List<CCMsgTimeAcitivityRankItem>();
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeAcitivityRankItem> items
    {
      get { return _items; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Unlike the two rank classes above, this one puts an int rank at tag 2, which moves items to
  /// tag 3. A payload of one shape therefore cannot be read as the other.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgMyTimeRankActicityInfo")]
  public class CCMsgMyTimeRankActicityInfo : global::ProtoBuf.IExtensible
  {
    public CCMsgMyTimeRankActicityInfo() {}
    
    private int _subId;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"subId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int subId
    {
      get { return _subId; }
      set { _subId = value; }
    }
    private int _rank;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    /// <summary>
    /// Repeated rows under key 0x1A. Like every list here it is never null, and it is empty when no
    /// rows were sent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimeAcitivityRankItem> _items = new global::System.Collections.Generic.List<CCMsgTimeAcitivityRankItem>();
    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeAcitivityRankItem> items
    {
      get { return _items; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One reward tier: an int rank, an int limitZuanShi, two int awards and a repeated
  /// CCMsgTimeActivityAwards list under tag 5 (key 0x2A).
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgTimeRankItem")]
  public class CCMsgTimeRankItem : global::ProtoBuf.IExtensible
  {
    public CCMsgTimeRankItem() {}
    
    private int _rank;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private int _limitZuanShi;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"limitZuanShi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int limitZuanShi
    {
      get { return _limitZuanShi; }
      set { _limitZuanShi = value; }
    }
    private int _jinbiAward;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"jinbiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int jinbiAward
    {
      get { return _jinbiAward; }
      set { _jinbiAward = value; }
    }
    private int _zuanShiAward;
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"zuanShiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int zuanShiAward
    {
      get { return _zuanShiAward; }
      set { _zuanShiAward = value; }
    }
    /// <summary>
    /// Shares its element type with CCMsgTimeVipItem and CCMsgTimeLimitBuyItem.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimeActivityAwards> _goodsAward = new global::System.Collections.Generic.List<CCMsgTimeActivityAwards>();
    [global::ProtoBuf.ProtoMemberAttribute(5, Name=@"goodsAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeActivityAwards> goodsAward
    {
      get { return _goodsAward; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Container whose rank field (tag 4) is declared after the list (tag 3). Readers accept fields
  /// in any order, so the declaration position has no effect on compatibility; only the tag numbers
  /// matter.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgRequestTimeRankInfo_Ret")]
  public class CCMsgRequestTimeRankInfo_Ret : global::ProtoBuf.IExtensible
  {
    public CCMsgRequestTimeRankInfo_Ret() {}
    
    private string _beginTime = "";
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"beginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string beginTime
    {
      get { return _beginTime; }
      set { _beginTime = value; }
    }
    private int _subID;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int subID
    {
      get { return _subID; }
      set { _subID = value; }
    }
    private readonly global::System.Collections.Generic.List<CCMsgTimeRankItem> _items = new global::System.Collections.Generic.List<CCMsgTimeRankItem>();
    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeRankItem> items
    {
      get { return _items; }
    }
  
    /// <summary>
    /// An absent rank and a rank of 0 both read back as 0.
    /// </summary>
    private int _rank;
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Holds only subID under tag 1, with the same layout as the other AwardInfo messages.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CCMsgTimeRankPayActivityAwardInfo")]
  public class CCMsgTimeRankPayActivityAwardInfo : global::ProtoBuf.IExtensible
  {
    public CCMsgTimeRankPayActivityAwardInfo() {}
    
    private int _subID;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int subID
    {
      get { return _subID; }
      set { _subID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  #endregion
  
}
