/*
 * Defines the protobuf-net message contracts that the client and server exchange for a magic box
 * feature, item exchange, a KaiFu fund, double charge cards, SDK activity notices and DengJi
 * awards. Each class pairs private backing fields with properties, and each property carries a
 * ProtoMember tag number. That tag, not the property or field name, identifies the value on the
 * wire, so both sides must keep the same number for each member. Several classes nest lists of
 * other contracts, for example CCMsgExchangeGoodsInfo holding CCMsgOneExchangeGoodsInfo entries,
 * which in turn hold CCMsgExchangeMaterial entries. Every class also keeps an extension object, so
 * fields this build does not know survive a decode and re-encode.
 */
namespace NetProto
{
  /// <summary>
  /// The contract Name sets the message name protobuf-net uses for this type, and it matches the
  /// class name. Instances appear as the repeated CardPos entries of CCMsgMagicBoxInfo, each one
  /// pairing a CardPos value with a RealPos value.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgMagicBoxCardPos")]
  public class CCMsgMagicBoxCardPos : global::ProtoBuf.IExtensible
  {
    public CCMsgMagicBoxCardPos() {}
    
    /// <summary>
    /// Backing fields start at 0. A decode that finds no tag 1 on the wire leaves the value at 0,
    /// so a sent 0 and an absent field look the same to the receiver.
    /// </summary>
    private int _CardPos;
    /// <summary>
    /// TwosComplement writes a plain varint, so a tag 1 value of 3 becomes the two bytes 08 03 (key
    /// 1&lt;&lt;3|0, then the value). A value of 300 takes two value bytes, AC 02, and any negative
    /// value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="CardPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int CardPos
    {
      get { return _CardPos; }
      set { _CardPos = value; }
    }
    /// <summary>
    /// With CardPos 3 and RealPos 0, only 08 03 is written: protobuf-net skips a non-required
    /// member whose value equals its DefaultValue, so RealPos adds no bytes.
    /// </summary>
    private int _RealPos;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="RealPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RealPos
    {
      get { return _RealPos; }
      set { _RealPos = value; }
    }
    /// <summary>
    /// Holds fields read from the wire whose tags match no member of this class. It stays null
    /// until protobuf-net asks for it with createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// protobuf-net calls this while reading and writing. Extensible.GetExtensionObject creates the
    /// store on demand through the ref field, so unknown fields decoded earlier are written back
    /// out when the object is serialized again.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries the magic box costs, a XiPaiState value and three repeated lists: prize entries (tag
  /// 6), prize records (tag 7) and card positions (tag 8). The scalar members use tags 1 to 5.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgMagicBoxInfo")]
  public class CCMsgMagicBoxInfo : global::ProtoBuf.IExtensible
  {
    public CCMsgMagicBoxInfo() {}
    
    private int _CostRMB;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="CostRMB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int CostRMB
    {
      get { return _CostRMB; }
      set { _CostRMB = value; }
    }
    /// <summary>
    /// String fields start as "" rather than null, so reading CostGoodsName right after
    /// construction or a decode without tag 2 gives "". Because the DefaultValue is also "", an
    /// empty name is never written.
    /// </summary>
    private string _CostGoodsName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="CostGoodsName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string CostGoodsName
    {
      get { return _CostGoodsName; }
      set { _CostGoodsName = value; }
    }
    private int _CostGoodsNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="CostGoodsNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int CostGoodsNum
    {
      get { return _CostGoodsNum; }
      set { _CostGoodsNum = value; }
    }
    private int _CostRMBReset;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="CostRMBReset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int CostRMBReset
    {
      get { return _CostRMBReset; }
      set { _CostRMBReset = value; }
    }
    private int _XiPaiState;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="XiPaiState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int XiPaiState
    {
      get { return _XiPaiState; }
      set { _XiPaiState = value; }
    }
    /// <summary>
    /// The list is created once and exposed through a getter only. Callers fill or clear it in
    /// place and cannot swap it for another list. protobuf-net appends decoded items to this same
    /// instance.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NetProto.CCMsgMagicBoxPrize> _prize = new global::System.Collections.Generic.List<NetProto.CCMsgMagicBoxPrize>();
    /// <summary>
    /// A repeated member has no IsRequired flag, and an empty list writes no bytes at all. Each
    /// element goes out as its own length-delimited record under key 6&lt;&lt;3|2 = 0x32, so the
    /// element count follows from how many of those records arrive.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name="prize", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NetProto.CCMsgMagicBoxPrize> prize
    {
      get { return _prize; }
    }
  
    private readonly global::System.Collections.Generic.List<NetProto.CCMsgMagicBoxPrizeRecord> _Record = new global::System.Collections.Generic.List<NetProto.CCMsgMagicBoxPrizeRecord>();
    [global::ProtoBuf.ProtoMember(7, Name="Record", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NetProto.CCMsgMagicBoxPrizeRecord> Record
    {
      get { return _Record; }
    }
  
    /// <summary>
    /// Tag 8 holds CCMsgMagicBoxCardPos elements. The property shares its name with the int CardPos
    /// inside those elements, but the two are separate members with separate tags (8 here, 1
    /// there).
    /// </summary>
    private readonly global::System.Collections.Generic.List<NetProto.CCMsgMagicBoxCardPos> _CardPos = new global::System.Collections.Generic.List<NetProto.CCMsgMagicBoxCardPos>();
    [global::ProtoBuf.ProtoMember(8, Name="CardPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NetProto.CCMsgMagicBoxCardPos> CardPos
    {
      get { return _CardPos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A single-member request that sends a Pos value under tag 1. A Pos of 0 is not written, so the
  /// receiver reads 0 from an empty body.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgRequestMagicBoxGivePrize")]
  public class CCMsgRequestMagicBoxGivePrize : global::ProtoBuf.IExtensible
  {
    public CCMsgRequestMagicBoxGivePrize() {}
    
    private int _Pos;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="Pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Pos
    {
      get { return _Pos; }
      set { _Pos = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Wraps one State int under tag 1. It is laid out the same way on the wire as
  /// CCMsgRequestMagicBoxGivePrize, so only the code handling each message tells them apart, not
  /// the bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgMagicBoxXiPaiState")]
  public class CCMsgMagicBoxXiPaiState : global::ProtoBuf.IExtensible
  {
    public CCMsgMagicBoxXiPaiState() {}
    
    private int _State;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int State
    {
      get { return _State; }
      set { _State = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Combines an id, a Pos, two cost values and a Record list of CCMsgMagicBoxPrizeRecord. The same
  /// record type fills CCMsgMagicBoxInfo.Record, but there it sits under tag 7 and here under tag
  /// 5.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgMagicBoxGivePrizeInfo")]
  public class CCMsgMagicBoxGivePrizeInfo : global::ProtoBuf.IExtensible
  {
    public CCMsgMagicBoxGivePrizeInfo() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _Pos;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="Pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Pos
    {
      get { return _Pos; }
      set { _Pos = value; }
    }
    private int _CostRMB;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="CostRMB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int CostRMB
    {
      get { return _CostRMB; }
      set { _CostRMB = value; }
    }
    private int _CostGoodsNum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="CostGoodsNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int CostGoodsNum
    {
      get { return _CostGoodsNum; }
      set { _CostGoodsNum = value; }
    }
    /// <summary>
    /// A getter-only list like the others: decoding into an object that already has entries appends
    /// to them rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NetProto.CCMsgMagicBoxPrizeRecord> _Record = new global::System.Collections.Generic.List<NetProto.CCMsgMagicBoxPrizeRecord>();
    [global::ProtoBuf.ProtoMember(5, Name="Record", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NetProto.CCMsgMagicBoxPrizeRecord> Record
    {
      get { return _Record; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A generic notice: actType under tag 1, plus one bool, one int and one string parameter. What
  /// each parameter means depends on actType, and that is left to the code that reads it.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgNotifySdkActInfo")]
  public class CCMsgNotifySdkActInfo : global::ProtoBuf.IExtensible
  {
    public CCMsgNotifySdkActInfo() {}
    
    private int _actType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="actType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int actType
    {
      get { return _actType; }
      set { _actType = value; }
    }
    /// <summary>
    /// Bool members use DataFormat.Default, which protobuf-net encodes as a varint 0 or 1. With a
    /// false default, false is never sent, so the receiver cannot tell whether the sender set it.
    /// </summary>
    private bool _parmBool;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="parmBool", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool parmBool
    {
      get { return _parmBool; }
      set { _parmBool = value; }
    }
    private int _parmInt;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="parmInt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int parmInt
    {
      get { return _parmInt; }
      set { _parmInt = value; }
    }
    /// <summary>
    /// Starts as "" so a reader never finds null here after construction. Setting the property to
    /// null clears that guarantee, because the setter does not check its value.
    /// </summary>
    private string _parmString = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="parmString", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string parmString
    {
      get { return _parmString; }
      set { _parmString = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One material entry: a name under tag 1 and a count under tag 2. Entries fill
  /// CCMsgOneExchangeGoodsInfo.ExchangeMaterial.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgExchangeMaterial")]
  public class CCMsgExchangeMaterial : global::ProtoBuf.IExtensible
  {
    public CCMsgExchangeMaterial() {}
    
    private string _MaterialName = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="MaterialName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string MaterialName
    {
      get { return _MaterialName; }
      set { _MaterialName = value; }
    }
    private int _MaterialCount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="MaterialCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int MaterialCount
    {
      get { return _MaterialCount; }
      set { _MaterialCount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Describes one exchangeable goods line: an id, a name, the conut value and the list of
  /// CCMsgExchangeMaterial entries attached to it. The id is the value that
  /// CCMsgRequestExchangeGoods sends back under its own tag 2.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgOneExchangeGoodsInfo")]
  public class CCMsgOneExchangeGoodsInfo : global::ProtoBuf.IExtensible
  {
    public CCMsgOneExchangeGoodsInfo() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _ExchangeGoodsName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="ExchangeGoodsName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string ExchangeGoodsName
    {
      get { return _ExchangeGoodsName; }
      set { _ExchangeGoodsName = value; }
    }
    /// <summary>
    /// The Name on this member matches the property spelling, conut. Names are not written in
    /// protobuf's binary form, so only tag 3 matters for interop.
    /// </summary>
    private int _conut;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="conut", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int conut
    {
      get { return _conut; }
      set { _conut = value; }
    }
    /// <summary>
    /// Each material entry is a separate length-delimited record under key 4&lt;&lt;3|2 = 0x22. An
    /// empty list sends nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NetProto.CCMsgExchangeMaterial> _ExchangeMaterial = new global::System.Collections.Generic.List<NetProto.CCMsgExchangeMaterial>();
    [global::ProtoBuf.ProtoMember(4, Name="ExchangeMaterial", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NetProto.CCMsgExchangeMaterial> ExchangeMaterial
    {
      get { return _ExchangeMaterial; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Groups exchange goods under one subID, with a title and desc. ExchangeGoods holds the
  /// CCMsgOneExchangeGoodsInfo entries, so this message carries three levels of data: group, goods
  /// line and materials.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgExchangeGoodsInfo")]
  public class CCMsgExchangeGoodsInfo : global::ProtoBuf.IExtensible
  {
    public CCMsgExchangeGoodsInfo() {}
    
    private int _subID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int subID
    {
      get { return _subID; }
      set { _subID = value; }
    }
    private string _title = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }
    private string _desc = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string desc
    {
      get { return _desc; }
      set { _desc = value; }
    }
    /// <summary>
    /// The list is filled in place by protobuf-net. A caller building a reply adds entries to it
    /// rather than assigning a new list, since there is no setter.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NetProto.CCMsgOneExchangeGoodsInfo> _ExchangeGoods = new global::System.Collections.Generic.List<NetProto.CCMsgOneExchangeGoodsInfo>();
    [global::ProtoBuf.ProtoMember(4, Name="ExchangeGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NetProto.CCMsgOneExchangeGoodsInfo> ExchangeGoods
    {
      get { return _ExchangeGoods; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Sends a subID (tag 1) and an id (tag 2), the same pair of keys found in
  /// CCMsgExchangeGoodsInfo.subID and CCMsgOneExchangeGoodsInfo.id. A subID of 0 and an id of 0 are
  /// both left off the wire.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgRequestExchangeGoods")]
  public class CCMsgRequestExchangeGoods : global::ProtoBuf.IExtensible
  {
    public CCMsgRequestExchangeGoods() {}
    
    private int _subID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int subID
    {
      get { return _subID; }
      set { _subID = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries only a subID under tag 1. Its layout matches the first member of
  /// CCMsgRequestExchangeGoods, so bytes for that message would decode here with id dropped into
  /// the extension store.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgRequestExchangeGoodsInfo")]
  public class CCMsgRequestExchangeGoodsInfo : global::ProtoBuf.IExtensible
  {
    public CCMsgRequestExchangeGoodsInfo() {}
    
    private int _subID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
  /// Sends one awardID under tag 1. CCMsgGetDengJiAward has the same layout, and only its message
  /// name sets it apart.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgKaiFuFoundGetAward")]
  public class CCMsgKaiFuFoundGetAward : global::ProtoBuf.IExtensible
  {
    public CCMsgKaiFuFoundGetAward() {}
    
    private int _awardID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="awardID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int awardID
    {
      get { return _awardID; }
      set { _awardID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A single bool result under tag 1. Because false equals the default, a false result makes the
  /// serialized body empty.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgKaiFuBuyFoundRet")]
  public class CCMsgKaiFuBuyFoundRet : global::ProtoBuf.IExtensible
  {
    public CCMsgKaiFuBuyFoundRet() {}
    
    private bool _buyFoundreturn;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="buyFoundreturn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool buyFoundreturn
    {
      get { return _buyFoundreturn; }
      set { _buyFoundreturn = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Returns a bool result (tag 1) together with a columnID (tag 2). When the result is false and
  /// columnID is 0, nothing is written and the body is empty.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgKaiFuFoundGetAwardRet")]
  public class CCMsgKaiFuFoundGetAwardRet : global::ProtoBuf.IExtensible
  {
    public CCMsgKaiFuFoundGetAwardRet() {}
    
    private bool _getFoundAwardreturn;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="getFoundAwardreturn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool getFoundAwardreturn
    {
      get { return _getFoundAwardreturn; }
      set { _getFoundAwardreturn = value; }
    }
    private int _columnID;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="columnID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int columnID
    {
      get { return _columnID; }
      set { _columnID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One reward column: needLevel, isGetState, jinbiAward, zuanShiAward and a goodsAward list of
  /// CCMsgTimeActivityAwards. Lists of these fill CCMsgKaiFuFoundTableInfo.cloumnList.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgKaiFuFoundAwardColumnInfo")]
  public class CCMsgKaiFuFoundAwardColumnInfo : global::ProtoBuf.IExtensible
  {
    public CCMsgKaiFuFoundAwardColumnInfo() {}
    
    private int _needLevel;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="needLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int needLevel
    {
      get { return _needLevel; }
      set { _needLevel = value; }
    }
    private bool _isGetState;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="isGetState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool isGetState
    {
      get { return _isGetState; }
      set { _isGetState = value; }
    }
    /// <summary>
    /// goodsAward is declared before jinbiAward and zuanShiAward but carries tag 5, while those two
    /// carry tags 3 and 4. Tags decide the wire identity, so moving declarations around changes
    /// nothing on the wire, but changing a tag number does.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NetProto.CCMsgTimeActivityAwards> _goodsAward = new global::System.Collections.Generic.List<NetProto.CCMsgTimeActivityAwards>();
    [global::ProtoBuf.ProtoMember(5, Name="goodsAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NetProto.CCMsgTimeActivityAwards> goodsAward
    {
      get { return _goodsAward; }
    }
  
    private int _jinbiAward;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="jinbiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int jinbiAward
    {
      get { return _jinbiAward; }
      set { _jinbiAward = value; }
    }
    private int _zuanShiAward;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="zuanShiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int zuanShiAward
    {
      get { return _zuanShiAward; }
      set { _zuanShiAward = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Describes the fund table: begin and end times, a VIP level and needzhuanshi value, whether the
  /// fund has been bought, a title, text and the list of reward columns.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgKaiFuFoundTableInfo")]
  public class CCMsgKaiFuFoundTableInfo : global::ProtoBuf.IExtensible
  {
    public CCMsgKaiFuFoundTableInfo() {}
    
    /// <summary>
    /// Times travel as plain strings with "" as the default. The code sets no format, so any
    /// parsing is done by whoever reads the message.
    /// </summary>
    private string _beginTime = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="beginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string beginTime
    {
      get { return _beginTime; }
      set { _beginTime = value; }
    }
    private string _endTime = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="endTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private int _needVipLevel;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="needVipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int needVipLevel
    {
      get { return _needVipLevel; }
      set { _needVipLevel = value; }
    }
    private int _needzhuanshi;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="needzhuanshi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int needzhuanshi
    {
      get { return _needzhuanshi; }
      set { _needzhuanshi = value; }
    }
    /// <summary>
    /// isBuyFound false is never written, so a table sent without tag 5 decodes as not bought.
    /// </summary>
    private bool _isBuyFound;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="isBuyFound", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool isBuyFound
    {
      get { return _isBuyFound; }
      set { _isBuyFound = value; }
    }
    private string _title = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }
    private string _text = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="text", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string text
    {
      get { return _text; }
      set { _text = value; }
    }
    /// <summary>
    /// Holds the CCMsgKaiFuFoundAwardColumnInfo entries in the order they are added. protobuf-net
    /// writes list items in order and appends them in order while reading, so the column order set
    /// by the sender is kept.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NetProto.CCMsgKaiFuFoundAwardColumnInfo> _cloumnList = new global::System.Collections.Generic.List<NetProto.CCMsgKaiFuFoundAwardColumnInfo>();
    [global::ProtoBuf.ProtoMember(8, Name="cloumnList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NetProto.CCMsgKaiFuFoundAwardColumnInfo> cloumnList
    {
      get { return _cloumnList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One card record: oriName under tag 1 and getTime under tag 2, both strings that default to "".
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgDoubleChargeCardInfo")]
  public class CCMsgDoubleChargeCardInfo : global::ProtoBuf.IExtensible
  {
    public CCMsgDoubleChargeCardInfo() {}
    
    private string _oriName = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="oriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string oriName
    {
      get { return _oriName; }
      set { _oriName = value; }
    }
    private string _getTime = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="getTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string getTime
    {
      get { return _getTime; }
      set { _getTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Wraps a single repeated list of CCMsgDoubleChargeCardInfo under tag 1. An empty list encodes
  /// to an empty body, which decodes back to an empty list and not to null.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgDoubleChargeCard")]
  public class CCMsgDoubleChargeCard : global::ProtoBuf.IExtensible
  {
    public CCMsgDoubleChargeCard() {}
    
    private readonly global::System.Collections.Generic.List<NetProto.CCMsgDoubleChargeCardInfo> _DoubleChargeCard = new global::System.Collections.Generic.List<NetProto.CCMsgDoubleChargeCardInfo>();
    [global::ProtoBuf.ProtoMember(1, Name="DoubleChargeCard", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NetProto.CCMsgDoubleChargeCardInfo> DoubleChargeCard
    {
      get { return _DoubleChargeCard; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Sends one awardID under tag 1. The receiver reads 0 when the field is absent, the same as it
  /// does for CCMsgKaiFuFoundGetAward.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgGetDengJiAward")]
  public class CCMsgGetDengJiAward : global::ProtoBuf.IExtensible
  {
    public CCMsgGetDengJiAward() {}
    
    private int _awardID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="awardID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int awardID
    {
      get { return _awardID; }
      set { _awardID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
