/*
 * Declares protobuf-net message contracts. Each class is a plain data holder whose properties map
 * to fixed protobuf field numbers. There is no logic beyond property access and unknown-field
 * storage. The types nest into one tree: CPlayerMailsInfo holds lists of CGMMail and CSysMail plus
 * an optional MsgPersonalMailList, and that list holds MsgPersonalMailInfo entries. CGMMail and
 * CSysMail embed MsgActGoodsCfg lists, while MsgSysMailToPlayer embeds CMsgGoods. Nothing is
 * shared between instances and no call order is required, except that collection properties are
 * reused rather than replaced when a message is read.
 */
using System;
using System.Collections.Generic;
using NetProto;
using ProtoBuf;

namespace NetProto
{
  /// <summary>
  /// A name plus an int count. The wire identity of each member is its field number, not the
  /// property name, so a property can be renamed without affecting peers, but changing a number or
  /// a DataFormat breaks compatibility with already-encoded data.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CCMsgMailItem")]
  public class CCMsgMailItem : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Initialised to the same value as its DefaultValue attribute. A freshly constructed instance
    /// therefore serializes to zero bytes for this field and reads back as "" rather than null.
    /// </summary>
    private string _oriName = "";
    /// <summary>
    /// With IsRequired false, protobuf-net skips a member whose value equals its DefaultValue. An
    /// empty oriName is never written, and a reader that finds no field 1 leaves the initial "" in
    /// place.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"oriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string oriName
    {
      get { return _oriName; }
      set { _oriName = value; }
    }
    private int _count;
    /// <summary>
    /// TwosComplement writes the int as a plain varint, so small positive counts take one byte,
    /// while any negative count (e.g. -1) is sign-extended to ten bytes. A count of 0 matches the
    /// DefaultValue and is not written at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    /// <summary>
    /// Backing store for fields found on the wire that this class has no member for. Keeping them
    /// lets a message be read and rewritten without dropping fields added by a newer peer.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Delegates to Extensible.GetExtensionObject, which creates the store only when
    /// createIfMissing is true. Otherwise it can return null, so the field stays null until the
    /// serializer actually needs to keep unknown data.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The largest message here, with sixteen fields. Fields 1 to 15 each need a single-byte key on
  /// the wire, and field 16 needs two.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CGMMail")]
  public class CGMMail : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Plain varint int. Zero equals the default and is omitted, so a reader cannot tell an
    /// explicit 0 from an absent field.
    /// </summary>
    private int _mailDynID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mailDynID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mailDynID
    {
      get { return _mailDynID; }
      set { _mailDynID = value; }
    }
    private string _mailName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mailName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mailName
    {
      get { return _mailName; }
      set { _mailName = value; }
    }
    private string _senderName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"senderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string senderName
    {
      get { return _senderName; }
      set { _senderName = value; }
    }
    /// <summary>
    /// Carried as opaque text. Nothing in this class parses it, so any splitting of the value
    /// happens elsewhere.
    /// </summary>
    private string _IconIDSet = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"IconIDSet", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string IconIDSet
    {
      get { return _IconIDSet; }
      set { _IconIDSet = value; }
    }
    private string _IconIDSetSprite = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"IconIDSetSprite", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string IconIDSetSprite
    {
      get { return _IconIDSetSprite; }
      set { _IconIDSetSprite = value; }
    }
    private string _Text = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Text", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Text
    {
      get { return _Text; }
      set { _Text = value; }
    }
    /// <summary>
    /// Kept as a string, not a DateTime, so the exact text from the sender is passed through
    /// unchanged and no parsing or time-zone conversion occurs at this layer.
    /// </summary>
    private string _SendTime = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"SendTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string SendTime
    {
      get { return _SendTime; }
      set { _SendTime = value; }
    }
    /// <summary>
    /// RMB and RMBItem are independent varint ints. Each is omitted when 0 and sign-extended to ten
    /// bytes when negative.
    /// </summary>
    private int _RMB;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"RMB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RMB
    {
      get { return _RMB; }
      set { _RMB = value; }
    }
    private int _RMBItem;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"RMBItem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RMBItem
    {
      get { return _RMBItem; }
      set { _RMBItem = value; }
    }
    /// <summary>
    /// Repeated message field. The list is readonly and exposed through a getter only, so
    /// deserialization appends items to this existing instance. Merging into an already populated
    /// object adds to the list instead of replacing it. An empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::NetProto.MsgActGoodsCfg> _GoodsList = new global::System.Collections.Generic.List<global::NetProto.MsgActGoodsCfg>();
    [global::ProtoBuf.ProtoMember(10, Name=@"GoodsList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::NetProto.MsgActGoodsCfg> GoodsList
    {
      get { return _GoodsList; }
    }
  
    /// <summary>
    /// Only true is written, because false equals the DefaultValue. A reader that sees no field 11
    /// keeps false.
    /// </summary>
    private bool _IsHandle = default(bool);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"IsHandle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool IsHandle
    {
      get { return _IsHandle; }
      set { _IsHandle = value; }
    }
    /// <summary>
    /// Repeated int without packing, so every element carries its own key. For example, [1, 2] is
    /// written as the key byte for field 12 followed by 1, then that key again followed by 2: four
    /// bytes in total.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _SDKNO = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(12, Name=@"SDKNO", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> SDKNO
    {
      get { return _SDKNO; }
    }
  
    private int _id;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Another pass-through string, like SendTime. An empty value is omitted and reads back as "".
    /// </summary>
    private string _ExpireTime = "";
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"ExpireTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ExpireTime
    {
      get { return _ExpireTime; }
      set { _ExpireTime = value; }
    }
    private string _RoleCreateTime = "";
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"RoleCreateTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string RoleCreateTime
    {
      get { return _RoleCreateTime; }
      set { _RoleCreateTime = value; }
    }
    /// <summary>
    /// Field 16 is the first number that no longer fits in a one-byte key. Its varint key (16
    /// &lt;&lt; 3 = 128) is encoded as two bytes, 0x80 0x01, before the value.
    /// </summary>
    private int _realrmbcheck;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"realrmbcheck", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int realrmbcheck
    {
      get { return _realrmbcheck; }
      set { _realrmbcheck = value; }
    }
    /// <summary>
    /// Same unknown-field store as in the other contracts. It is lazily created through the
    /// explicit IExtensible implementation below.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Identifies its contents by an enum type, and carries goods and two ordered string lists whose
  /// order on the wire is kept when read back.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CSysMail")]
  public class CSysMail : global::ProtoBuf.IExtensible
  {
    private int _mailDynID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mailDynID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mailDynID
    {
      get { return _mailDynID; }
      set { _mailDynID = value; }
    }
    /// <summary>
    /// Starts at EMTID_NONE to match the DefaultValue. A mail of that type writes no field 2, and a
    /// reader without field 2 sees EMTID_NONE. Other values are written as the varint of their
    /// numeric value.
    /// </summary>
    private ESysMailTypeID _mailType = ESysMailTypeID.EMTID_NONE;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mailType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(ESysMailTypeID.EMTID_NONE)]
    public ESysMailTypeID mailType
    {
      get { return _mailType; }
      set { _mailType = value; }
    }
    private string _sendTime = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sendTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string sendTime
    {
      get { return _sendTime; }
      set { _sendTime = value; }
    }
    /// <summary>
    /// Same MsgActGoodsCfg element type as CGMMail.GoodsList, so items can be moved between the two
    /// mail kinds without conversion. As there, reading appends to the existing list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::NetProto.MsgActGoodsCfg> _GoodsList = new global::System.Collections.Generic.List<global::NetProto.MsgActGoodsCfg>();
    [global::ProtoBuf.ProtoMember(4, Name=@"GoodsList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::NetProto.MsgActGoodsCfg> GoodsList
    {
      get { return _GoodsList; }
    }
  
    /// <summary>
    /// Repeated strings, written one record per element in list order and read back in that order.
    /// Any positional meaning of the entries depends on that order being preserved.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _Paras = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(5, Name=@"Paras", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> Paras
    {
      get { return _Paras; }
    }
  
    /// <summary>
    /// Kept separate from Paras under its own field number, so the two lists never mix on the wire
    /// even when both are empty or of different lengths.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _TitleParm = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(6, Name=@"TitleParm", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> TitleParm
    {
      get { return _TitleParm; }
    }
  
    /// <summary>
    /// Same omission rule as CGMMail.IsHandle: only true reaches the wire.
    /// </summary>
    private bool _IsHandle = default(bool);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"IsHandle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool IsHandle
    {
      get { return _IsHandle; }
      set { _IsHandle = value; }
    }
    /// <summary>
    /// Plain varint int. Zero is omitted, and negative values take ten bytes.
    /// </summary>
    private int _logtype;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"logtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int logtype
    {
      get { return _logtype; }
      set { _logtype = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Unlike CSysMail, it has no dynamic id and no send time. It carries a target int, the same enum
  /// type, two string lists, two int amounts and a list of CMsgGoods.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"MsgSysMailToPlayer")]
  public class MsgSysMailToPlayer : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// An int, the same width as CCMsgPlayerGuid.PlayerGuid and
    /// CPlayerGuidAndNameAndResIDAndLevel.Guid, so values pass between these messages without
    /// conversion. Zero is omitted.
    /// </summary>
    private int _targetplayerid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"targetplayerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetplayerid
    {
      get { return _targetplayerid; }
      set { _targetplayerid = value; }
    }
    /// <summary>
    /// Uses the same ESysMailTypeID enum and default as CSysMail.mailType, though under a different
    /// property name and field number in each message.
    /// </summary>
    private ESysMailTypeID _mailtypeid = ESysMailTypeID.EMTID_NONE;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mailtypeid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(ESysMailTypeID.EMTID_NONE)]
    public ESysMailTypeID mailtypeid
    {
      get { return _mailtypeid; }
      set { _mailtypeid = value; }
    }
    /// <summary>
    /// paraVec and titleParaVec mirror CSysMail's Paras and TitleParm in element type, but use
    /// field numbers 3 and 4 instead of 5 and 6.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _paraVec = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(3, Name=@"paraVec", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> paraVec
    {
      get { return _paraVec; }
    }
  
    private readonly global::System.Collections.Generic.List<string> _titleParaVec = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(4, Name=@"titleParaVec", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> titleParaVec
    {
      get { return _titleParaVec; }
    }
  
    /// <summary>
    /// ZuanShi and JinBi are separate varint ints that are omitted when 0. A message that sets only
    /// one of them writes only that field.
    /// </summary>
    private int _ZuanShi;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ZuanShi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ZuanShi
    {
      get { return _ZuanShi; }
      set { _ZuanShi = value; }
    }
    private int _JinBi;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"JinBi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int JinBi
    {
      get { return _JinBi; }
      set { _JinBi = value; }
    }
    /// <summary>
    /// Element type is CMsgGoods, not the MsgActGoodsCfg used by CGMMail and CSysMail, so goods
    /// from this message cannot be added to those lists directly. Reading appends to this readonly
    /// list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::NetProto.CMsgGoods> _Goods = new global::System.Collections.Generic.List<global::NetProto.CMsgGoods>();
    [global::ProtoBuf.ProtoMember(7, Name=@"Goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::NetProto.CMsgGoods> Goods
    {
      get { return _Goods; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The root of the mail tree, holding two repeated message lists and one optional nested message.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CPlayerMailsInfo")]
  public class CPlayerMailsInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each CGMMail is written as its own length-delimited record under field 1, in list order.
    /// Reading appends to this list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::NetProto.CGMMail> _gmMail = new global::System.Collections.Generic.List<global::NetProto.CGMMail>();
    [global::ProtoBuf.ProtoMember(1, Name=@"gmMail", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::NetProto.CGMMail> gmMail
    {
      get { return _gmMail; }
    }
  
    /// <summary>
    /// Same handling as gmMail under field 2. Neither list limits its size, so the entry count is
    /// whatever the sender wrote.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::NetProto.CSysMail> _sysMail = new global::System.Collections.Generic.List<global::NetProto.CSysMail>();
    [global::ProtoBuf.ProtoMember(2, Name=@"sysMail", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::NetProto.CSysMail> sysMail
    {
      get { return _sysMail; }
    }
  
    /// <summary>
    /// Starts null and stays null when field 3 is absent. Code reading personal_mail_list through
    /// this property must check for null first, unlike the two list properties above, which are
    /// always non-null.
    /// </summary>
    private global::NetProto.MsgPersonalMailList _personal_mail = null;
    /// <summary>
    /// A null value matches the DefaultValue and is not written. A non-null value is written as a
    /// nested length-delimited message, even when its own list is empty, in which case the body is
    /// zero bytes long.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"personal_mail", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::NetProto.MsgPersonalMailList personal_mail
    {
      get { return _personal_mail; }
      set { _personal_mail = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Wraps a single int. An instance holding 0 serializes to an empty message, since the only field
  /// equals its default.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CMailDynID")]
  public class CMailDynID : global::ProtoBuf.IExtensible
  {
    private int _mailDynID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mailDynID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mailDynID
    {
      get { return _mailDynID; }
      set { _mailDynID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Exists only to carry one repeated field, so a MsgPersonalMailList can be nested as an optional
  /// unit inside CPlayerMailsInfo.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"MsgPersonalMailList")]
  public class MsgPersonalMailList : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Readonly and getter-only, like the other lists. Deserialization appends MsgPersonalMailInfo
    /// items to this instance in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::NetProto.MsgPersonalMailInfo> _personal_mail_list = new global::System.Collections.Generic.List<global::NetProto.MsgPersonalMailInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"personal_mail_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::NetProto.MsgPersonalMailInfo> personal_mail_list
    {
      get { return _personal_mail_list; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Holds just the ulong mail_guid. Its type matches MsgPersonalMailInfo.mail_guid, so an index
  /// can be built from an info entry without conversion.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"MsgPersonalMailIndex")]
  public class MsgPersonalMailIndex : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Unsigned 64-bit varint. Values up to 127 take one byte, each further 7 bits adds one byte,
    /// and the full ulong range takes at most ten bytes. Zero is omitted.
    /// </summary>
    private ulong _mail_guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mail_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong mail_guid
    {
      get { return _mail_guid; }
      set { _mail_guid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Seven fields: a ulong id, a uint receiver id, three strings, a send time kept as text, and a
  /// bool.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"MsgPersonalMailInfo")]
  public class MsgPersonalMailInfo : global::ProtoBuf.IExtensible
  {
    private ulong _mail_guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mail_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong mail_guid
    {
      get { return _mail_guid; }
      set { _mail_guid = value; }
    }
    private string _sender_name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sender_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string sender_name
    {
      get { return _sender_name; }
      set { _sender_name = value; }
    }
    /// <summary>
    /// A uint, narrower than the ulong mail_guid, so the two guid fields are not interchangeable.
    /// Assigning mail_guid here needs an explicit cast that drops the high 32 bits.
    /// </summary>
    private uint _recver_guid = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"recver_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint recver_guid
    {
      get { return _recver_guid; }
      set { _recver_guid = value; }
    }
    /// <summary>
    /// Kept as raw text like the other time fields in this file. No conversion happens on read or
    /// write.
    /// </summary>
    private string _send_time = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"send_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string send_time
    {
      get { return _send_time; }
      set { _send_time = value; }
    }
    private string _title = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }
    private string _content = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    /// <summary>
    /// Written only when true. A false value and a missing field read back identically.
    /// </summary>
    private bool _is_handle = default(bool);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"is_handle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_handle
    {
      get { return _is_handle; }
      set { _is_handle = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Wraps a single enum value. When error_type is E_PM_ET_NONE the message body is empty, and a
  /// reader of an empty body sees E_PM_ET_NONE.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"MsgPersonalMailRet")]
  public class MsgPersonalMailRet : global::ProtoBuf.IExtensible
  {
    private E_PersonalMail_ErrorType _error_type = E_PersonalMail_ErrorType.E_PM_ET_NONE;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"error_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(E_PersonalMail_ErrorType.E_PM_ET_NONE)]
    public E_PersonalMail_ErrorType error_type
    {
      get { return _error_type; }
      set { _error_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries one string. An empty WuJiangSuiPian_OriName produces an empty message.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CMsgComposeWuJiang")]
  public class CMsgComposeWuJiang : global::ProtoBuf.IExtensible
  {
    private string _WuJiangSuiPian_OriName = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"WuJiangSuiPian_OriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string WuJiangSuiPian_OriName
    {
      get { return _WuJiangSuiPian_OriName; }
      set { _WuJiangSuiPian_OriName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries one int. An index of 0 is omitted, so a negative index takes ten bytes while 0 takes
  /// none.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CCMsgWuJiangIndex")]
  public class CCMsgWuJiangIndex : global::ProtoBuf.IExtensible
  {
    private int _WuJiangIndex;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"WuJiangIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int WuJiangIndex
    {
      get { return _WuJiangIndex; }
      set { _WuJiangIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Pairs a string with a bool. Despite its name, selectID is a bool, not an id, and only true is
  /// written.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CCMsgRequestCreateRole")]
  public class CCMsgRequestCreateRole : global::ProtoBuf.IExtensible
  {
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private bool _selectID = default(bool);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"selectID", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool selectID
    {
      get { return _selectID; }
      set { _selectID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Single int result. A retCode of 0 writes no field, so a reader cannot tell an explicit 0 from
  /// a message that never set it.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CCMsgRequestCreateRole_Ret")]
  public class CCMsgRequestCreateRole_Ret : global::ProtoBuf.IExtensible
  {
    private int _retCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"retCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int retCode
    {
      get { return _retCode; }
      set { _retCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Groups four members under field numbers 1 to 4. Only the two strings and ints that differ from
  /// their defaults reach the wire.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CPlayerGuidAndNameAndResIDAndLevel")]
  public class CPlayerGuidAndNameAndResIDAndLevel : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This int property is named Guid, so inside this class the bare name Guid refers to the
    /// property, not System.Guid. Any code added here that needs the framework type must write
    /// System.Guid in full.
    /// </summary>
    private int _Guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Guid
    {
      get { return _Guid; }
      set { _Guid = value; }
    }
    private string _Name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    private int _ResID;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ResID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ResID
    {
      get { return _ResID; }
      set { _ResID = value; }
    }
    private int _Level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Level
    {
      get { return _Level; }
      set { _Level = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Single int wrapper. A PlayerGuid of 0 serializes to an empty message.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CCMsgPlayerGuid")]
  public class CCMsgPlayerGuid : global::ProtoBuf.IExtensible
  {
    private int _PlayerGuid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PlayerGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int PlayerGuid
    {
      get { return _PlayerGuid; }
      set { _PlayerGuid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Single string wrapper. An empty PlayerName serializes to an empty message and reads back as
  /// "".
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CCMsgPlayerName")]
  public class CCMsgPlayerName : global::ProtoBuf.IExtensible
  {
    private string _PlayerName = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string PlayerName
    {
      get { return _PlayerName; }
      set { _PlayerName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
