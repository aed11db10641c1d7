/*
 * Defines protobuf-net message contracts that are turned into bytes and back, one class per
 * message, with each property mapped to a numbered protobuf field and no logic beyond get and set.
 * Some messages nest others: CMsgTeQuanKaInfo and CCMsgSellGoods carry repeated lists of
 * CMsgTeQuanKa and CSellGoods, MsgTransPlayerVaris wraps one CMsgPlayerVaris, and the two FB info
 * messages carry lists of drop entries. Every class implements IExtensible and keeps a private
 * extension object, so fields with tag numbers the class does not declare survive a decode and
 * re-encode. The binary layout depends only on tag numbers and data formats, so renaming a
 * property leaves the bytes unchanged while changing a tag does not.
 */
namespace NetProto {
  /// <summary>
  /// The contract Name is what protobuf-net uses for this message in generated schemas and does not
  /// appear in the binary encoding. Both fields are optional, so a message with capterid 0,
  /// baoxiangid at ECBXID_NONE and no extension data encodes to zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgPrizeCapterBaoXiang")]
  public class CMsgPrizeCapterBaoXiang : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// The backing field starts at 0, which matches the DefaultValue below, so a decoded message
    /// that lacks field 1 reads back as 0.
    /// </summary>
    private int _capterid;

    /// <summary>
    /// Tag 1 with TwosComplement is written as a plain varint with key byte 0x08, so capterid 5
    /// becomes 08 05. A negative value is sign-extended to 64 bits before varint encoding, which
    /// costs ten bytes, because this format does not zigzag-encode.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"capterid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int capterid
    {
      get { return _capterid; }
      set { _capterid = value; }
    }

    /// <summary>
    /// The enum field has no initializer, so it starts at the enum's zero value. The DefaultValue
    /// names ECBXID_NONE, and protobuf-net skips writing field 2 only when the value equals that
    /// member.
    /// </summary>
    private ECapterBaoXiangID _baoxiangid;

    /// <summary>
    /// Tag 2 encodes the enum's underlying integer as a varint behind key byte 0x10.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"baoxiangid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(ECapterBaoXiangID.ECBXID_NONE)]
    public ECapterBaoXiangID baoxiangid
    {
      get { return _baoxiangid; }
      set { _baoxiangid = value; }
    }
        
    /// <summary>
    /// Holds fields whose tags this class does not declare. It stays null until protobuf-net asks
    /// for it with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, so it can be reached only through an
    /// IExtensible reference. It delegates to Extensible.GetExtensionObject, which creates the
    /// store lazily and writes it back through the ref parameter.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// CCMsgRequestEnterFB uses the same tags and formats, so equal values give identical bytes in
  /// both classes. CMsgUpdateFBClearanceBaoXiangState holds this same pair at tags 3 and 4, so its
  /// bytes differ and copying between the two has to go property by property.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgPrizeFBClearanceBaoXiang")]
  public class CMsgPrizeFBClearanceBaoXiang : global::ProtoBuf.IExtensible
  {
    
    private int _fb_res_id;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"fb_res_id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fb_res_id
    {
      get { return _fb_res_id; }
      set { _fb_res_id = value; }
    }

    private EFBRegionLevel _level;

    /// <summary>
    /// Leaving level at EFBRL_NONE means only field 1 is sent.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"level", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(EFBRegionLevel.EFBRL_NONE)]
    public EFBRegionLevel level
    {
      get { return _level; }
      set { _level = value; }
    }
        
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Holds two independent flags plus the id and level they refer to. A flag set to false is
  /// omitted from the wire, so the receiver cannot tell false from not sent.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgUpdateFBClearanceBaoXiangState")]
  public class CMsgUpdateFBClearanceBaoXiangState : global::ProtoBuf.IExtensible
  {
    
    private bool _FBClearanceBaoXiangPrizeState;

    /// <summary>
    /// Bool fields with DataFormat.Default are written as varint 0 or 1, so a true value under tag
    /// 1 encodes as 08 01.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"FBClearanceBaoXiangPrizeState", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool FBClearanceBaoXiangPrizeState
    {
      get { return _FBClearanceBaoXiangPrizeState; }
      set { _FBClearanceBaoXiangPrizeState = value; }
    }

    private bool _JYFBClearanceBaoXiangPrizeState;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"JYFBClearanceBaoXiangPrizeState", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool JYFBClearanceBaoXiangPrizeState
    {
      get { return _JYFBClearanceBaoXiangPrizeState; }
      set { _JYFBClearanceBaoXiangPrizeState = value; }
    }

    private int _fb_res_id;

    /// <summary>
    /// Tags 3 and 4 follow the two flags. protobuf-net writes fields in tag order, so the flags
    /// come first on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"fb_res_id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fb_res_id
    {
      get { return _fb_res_id; }
      set { _fb_res_id = value; }
    }

    private EFBRegionLevel _level;

    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"level", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(EFBRegionLevel.EFBRL_NONE)]
    public EFBRegionLevel level
    {
      get { return _level; }
      set { _level = value; }
    }
        
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// BaoXiangState is a plain int rather than an enum, so any integer passes through unchanged.
  /// With both fields at 0 the message is empty.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUpdateChapterBaoXiangState")]
  public class MsgUpdateChapterBaoXiangState : global::ProtoBuf.IExtensible
  {
    
    private int _ChapterID;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"ChapterID", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ChapterID
    {
      get { return _ChapterID; }
      set { _ChapterID = value; }
    }

    private int _BaoXiangState;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"BaoXiangState", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int BaoXiangState
    {
      get { return _BaoXiangState; }
      set { _BaoXiangState = value; }
    }
        
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One entry of the list held by CMsgTeQuanKaInfo. EndTime is carried as a string, and nothing in
  /// this class parses or checks its format.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgTeQuanKa")]
  public class CMsgTeQuanKa : global::ProtoBuf.IExtensible
  {
    
    private bool _todayHasAward;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"todayHasAward", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool todayHasAward
    {
      get { return _todayHasAward; }
      set { _todayHasAward = value; }
    }

    /// <summary>
    /// The "" initializer matches the DefaultValue, so an empty EndTime is not written. A message
    /// without field 2 decodes to "" rather than null.
    /// </summary>
    private string _EndTime = "";

    /// <summary>
    /// Strings are length-delimited: key byte 0x12, then a varint count of the UTF-8 bytes, then
    /// the bytes themselves. For example "ab" encodes as 12 02 61 62.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"EndTime", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string EndTime
    {
      get { return _EndTime; }
      set { _EndTime = value; }
    }
        
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Wraps a repeated field of CMsgTeQuanKa. An empty list writes nothing, so an empty info message
  /// is zero bytes long.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgTeQuanKaInfo")]
  public class CMsgTeQuanKaInfo : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// The list is readonly and created together with the object, so TeQuanKa is not null on a
    /// fresh instance. protobuf-net fills it by adding decoded items, since there is no setter to
    /// replace it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CMsgTeQuanKa> _TeQuanKa = new global::System.Collections.Generic.List<CMsgTeQuanKa>();

    /// <summary>
    /// Repeated fields carry neither IsRequired nor DefaultValue. Each element is written as its
    /// own length-delimited field-1 record, in list order. ProtoMember and ProtoMemberAttribute
    /// name the same attribute class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"TeQuanKa", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CMsgTeQuanKa> TeQuanKa
    {
      get { return _TeQuanKa; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// VariName and VariValue are both strings, so any typed value must be converted to text before
  /// it is placed here. IsDeleteVari is a separate flag, so a delete can travel with an empty
  /// VariValue.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgPlayerVaris")]
  public class CMsgPlayerVaris : global::ProtoBuf.IExtensible
  {
    
    private string _VariName = "";

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"VariName", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string VariName
    {
      get { return _VariName; }
      set { _VariName = value; }
    }

    private string _VariValue = "";

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"VariValue", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string VariValue
    {
      get { return _VariValue; }
      set { _VariValue = value; }
    }

    /// <summary>
    /// When IsDeleteVari is false, tag 3 is left off the wire and the receiver reads false.
    /// </summary>
    private bool _IsDeleteVari;

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"IsDeleteVari", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool IsDeleteVari
    {
      get { return _IsDeleteVari; }
      set { _IsDeleteVari = value; }
    }
        
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Wraps one CMsgPlayerVaris together with an unsigned pl_guid.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgTransPlayerVaris")]
  public class MsgTransPlayerVaris : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// A uint with TwosComplement is a plain varint, so values up to 127 take one byte, and 300
    /// encodes as AC 02 after key byte 0x08. Unlike the signed int fields, it never needs ten
    /// bytes.
    /// </summary>
    private uint _pl_guid;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"pl_guid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint pl_guid
    {
      get { return _pl_guid; }
      set { _pl_guid = value; }
    }

    /// <summary>
    /// The nested message starts null, and DefaultValue(null) lets protobuf-net skip field 2 in
    /// that case. A decoded message without field 2 therefore has data set to null, so readers must
    /// check it before dereferencing.
    /// </summary>
    private CMsgPlayerVaris _data;

    /// <summary>
    /// When present, data is written as a length-delimited submessage with key byte 0x12. An empty
    /// but non-null CMsgPlayerVaris still writes 12 00, which lets a receiver tell it apart from
    /// null.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"data", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CMsgPlayerVaris data
    {
      get { return _data; }
      set { _data = value; }
    }
        
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Single-field message, so a region_res_id of 0 encodes to an empty message.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgChangeRegion")]
  public class CCMsgChangeRegion : global::ProtoBuf.IExtensible
  {
    
    private int _region_res_id;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"region_res_id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int region_res_id
    {
      get { return _region_res_id; }
      set { _region_res_id = value; }
    }
        
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Every field is optional. A reply with dynID 0, both flags false, an empty svrCurTime and
  /// magic_num 0 encodes to zero bytes, and the receiver decodes those same values.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSMsgAccountEnterRet")]
  public class CSMsgAccountEnterRet : global::ProtoBuf.IExtensible
  {
    
    private int _dynID;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"dynID", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dynID
    {
      get { return _dynID; }
      set { _dynID = value; }
    }

    private bool _debug;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"debug", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool debug
    {
      get { return _debug; }
      set { _debug = value; }
    }

    /// <summary>
    /// svrCurTime travels as text, and this class does not parse or validate it.
    /// </summary>
    private string _svrCurTime = "";

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"svrCurTime", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string svrCurTime
    {
      get { return _svrCurTime; }
      set { _svrCurTime = value; }
    }

    private bool _ext;

    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"ext", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool ext
    {
      get { return _ext; }
      set { _ext = value; }
    }

    private int _magic_num;
    /// <summary>
    /// Tag 5 is written as a varint under key byte 0x28, which is 5 shifted left by 3 with wire
    /// type 0.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"magic_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int magic_num
    {
        get { return _magic_num; }
        set { _magic_num = value; }
    }
        
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Same tags and formats as CMsgPrizeFBClearanceBaoXiang, with the int named region_res_id
  /// instead of fb_res_id, so equal values produce identical bytes in both classes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgRequestEnterFB")]
  public class CCMsgRequestEnterFB : global::ProtoBuf.IExtensible
  {
    
    private int _region_res_id;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"region_res_id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int region_res_id
    {
      get { return _region_res_id; }
      set { _region_res_id = value; }
    }

    private EFBRegionLevel _level;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"level", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(EFBRegionLevel.EFBRL_NONE)]
    public EFBRegionLevel level
    {
      get { return _level; }
      set { _level = value; }
    }
        
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries several int amounts plus two repeated drop lists. The lists sit at tags 7 and 9 with
  /// needCheck between them at tag 8, so wire order follows the tag numbers rather than the
  /// grouping of the lists.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCSMsgFBInfo")]
  public class CCSMsgFBInfo : global::ProtoBuf.IExtensible
  {
    
    private int _region_res_id;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"region_res_id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int region_res_id
    {
      get { return _region_res_id; }
      set { _region_res_id = value; }
    }

    /// <summary>
    /// The amounts JinBi through YingPo are signed and TwosComplement-encoded. A zero amount is
    /// omitted, and a negative amount costs ten bytes.
    /// </summary>
    private int _JinBi;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"JinBi", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int JinBi
    {
      get { return _JinBi; }
      set { _JinBi = value; }
    }

    private int _Exp;

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"Exp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Exp
    {
      get { return _Exp; }
      set { _Exp = value; }
    }

    private int _WuJiangExp;

    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"WuJiangExp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int WuJiangExp
    {
      get { return _WuJiangExp; }
      set { _WuJiangExp = value; }
    }

    private int _WNSP;

    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"WNSP", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int WNSP
    {
      get { return _WNSP; }
      set { _WNSP = value; }
    }

    private int _YingPo;

    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"YingPo", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int YingPo
    {
      get { return _YingPo; }
      set { _YingPo = value; }
    }

    /// <summary>
    /// The drop list is readonly and is empty rather than null when field 7 is absent, so callers
    /// can iterate it without a null check.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CMsgDropGoods> _dropGoods = new global::System.Collections.Generic.List<CMsgDropGoods>();

    [global::ProtoBuf.ProtoMember(7, Name=@"dropGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CMsgDropGoods> dropGoods
    {
      get { return _dropGoods; }
    }
  
    private bool _needCheck;

    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"needCheck", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool needCheck
    {
      get { return _needCheck; }
      set { _needCheck = value; }
    }

    private readonly global::System.Collections.Generic.List<CMsgDropRoles> _dropRoles = new global::System.Collections.Generic.List<CMsgDropRoles>();

    [global::ProtoBuf.ProtoMember(9, Name=@"dropRoles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CMsgDropRoles> dropRoles
    {
      get { return _dropRoles; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Like CCSMsgFBInfo but with an extra ExJinBi and separate dropEx lists, and with different tags
  /// from Exp onward: here Exp is tag 4, dropGoods tag 5 and needCheck tag 9. The two messages
  /// therefore match on the wire only for region_res_id and JinBi.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCSMsgTeamFBInfo")]
  public class CCSMsgTeamFBInfo : global::ProtoBuf.IExtensible
  {
    
    private int _region_res_id;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"region_res_id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int region_res_id
    {
      get { return _region_res_id; }
      set { _region_res_id = value; }
    }

    private int _JinBi;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"JinBi", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int JinBi
    {
      get { return _JinBi; }
      set { _JinBi = value; }
    }

    private int _ExJinBi;

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"ExJinBi", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ExJinBi
    {
      get { return _ExJinBi; }
      set { _ExJinBi = value; }
    }

    private int _Exp;

    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"Exp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Exp
    {
      get { return _Exp; }
      set { _Exp = value; }
    }

    private readonly global::System.Collections.Generic.List<CMsgDropGoods> _dropGoods = new global::System.Collections.Generic.List<CMsgDropGoods>();

    [global::ProtoBuf.ProtoMember(5, Name=@"dropGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CMsgDropGoods> dropGoods
    {
      get { return _dropGoods; }
    }
  
    private readonly global::System.Collections.Generic.List<CMsgDropRoles> _dropRoles = new global::System.Collections.Generic.List<CMsgDropRoles>();

    [global::ProtoBuf.ProtoMember(6, Name=@"dropRoles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CMsgDropRoles> dropRoles
    {
      get { return _dropRoles; }
    }
  
    /// <summary>
    /// dropExGoods uses the same CMsgDropGoods type as dropGoods but tag 7, so the receiver tells
    /// the two lists apart only by tag.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CMsgDropGoods> _dropExGoods = new global::System.Collections.Generic.List<CMsgDropGoods>();

    [global::ProtoBuf.ProtoMember(7, Name=@"dropExGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CMsgDropGoods> dropExGoods
    {
      get { return _dropExGoods; }
    }
  
    private readonly global::System.Collections.Generic.List<CMsgDropRoles> _dropExRoles = new global::System.Collections.Generic.List<CMsgDropRoles>();

    [global::ProtoBuf.ProtoMember(8, Name=@"dropExRoles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CMsgDropRoles> dropExRoles
    {
      get { return _dropExRoles; }
    }
  
    private bool _needCheck;

    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"needCheck", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool needCheck
    {
      get { return _needCheck; }
      set { _needCheck = value; }
    }
        
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// result and starCount are plain ints with no range enforced here, and when both are zero the
  /// message is empty.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgResultFB")]
  public class CCMsgResultFB : global::ProtoBuf.IExtensible
  {
    
    private int _result;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"result", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }

    private int _starCount;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"starCount", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int starCount
    {
      get { return _starCount; }
      set { _starCount = value; }
    }
        
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries one attribute change with several value slots. type selects the attribute, and iValue,
  /// strValue and fvalue each have their own tag, so a sender may fill any of them; slots left
  /// unfilled decode to 0, "" and 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCSMsgAttriUpdate")]
  public class CCSMsgAttriUpdate : global::ProtoBuf.IExtensible
  {
    
    private EAttriType _type;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(EAttriType.EAT_NONE)]
    public EAttriType type
    {
        get { return _type; }
        set { _type = value; }
    }

    private int _iValue;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"iValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int iValue
    {
        get { return _iValue; }
        set { _iValue = value; }
    }

    private string _strValue = "";

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"strValue", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string strValue
    {
      get { return _strValue; }
      set { _strValue = value; }
    }

    private float _fvalue;
    /// <summary>
    /// FixedSize makes the float a 32-bit little-endian field under key byte 0x25 (4 shifted left
    /// by 3, plus wire type 5). Any value other than the default 0 therefore costs five bytes; for
    /// example 1.0f encodes as 25 00 00 80 3F.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"fvalue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float fvalue
    {
        get { return _fvalue; }
        set { _fvalue = value; }
    }
        
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Like CCSMsgAttriUpdate, but Index takes tag 1, which moves Type, iValue and strValue to tags 2
  /// to 4, and exParam is added at tag 5 with no float slot. An entry for Index 0 carries no Index
  /// field and decodes back to 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCSMsgWuJiangAttriUpdate")]
  public class CCSMsgWuJiangAttriUpdate : global::ProtoBuf.IExtensible
  {
    
    private int _Index;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"Index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Index
    {
        get { return _Index; }
        set { _Index = value; }
    }

    private EWuJiangAttriType _Type;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(EWuJiangAttriType.EWJAT_NONE)]
    public EWuJiangAttriType Type
    {
        get { return _Type; }
        set { _Type = value; }
    }

    private int _iValue;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"iValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int iValue
    {
        get { return _iValue; }
        set { _iValue = value; }
    }

    private string _strValue = "";
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"strValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string strValue
    {
        get { return _strValue; }
        set { _strValue = value; }
    }

    private int _exParam;
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"exParam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int exParam
    {
        get { return _exParam; }
        set { _exParam = value; }
    }
        
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One sale entry, in which guid is a string rather than a number. count accepts any int,
  /// including zero and negatives, and a count of 0 is not written.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSellGoods")]
  public class CSellGoods : global::ProtoBuf.IExtensible
  {
    
    private string _oriName = "";

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"oriName", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string oriName
    {
      get { return _oriName; }
      set { _oriName = value; }
    }

    private string _guid = "";

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"guid", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    private int _count;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int count
    {
        get { return _count; }
        set { _count = value; }
    }
        
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Holds a repeated list of CSellGoods under tag 1, with key byte 0x0A. Each entry becomes its
  /// own length-delimited record, so selling two goods produces two field-1 records.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgSellGoods")]
  public class CCMsgSellGoods : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// The list is readonly and created with the object, with no setter, so entries must be added
    /// to this list rather than replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CSellGoods> _sellGoods = new global::System.Collections.Generic.List<CSellGoods>();

    [global::ProtoBuf.ProtoMember(1, Name=@"sellGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CSellGoods> sellGoods
    {
      get { return _sellGoods; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
