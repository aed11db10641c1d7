/*
 * Bundles sixteen fields into one protobuf-net message: seven strings in tags 1 to 7, a repeated
 * GoodsList of MsgActGoodsCfg in tag 8, six integers ZoneID through MailID in tags 9 to 14, and
 * two strings in tags 15 and 16. Every scalar defaults to 0 or "" and is omitted while it holds
 * that value, so a reader cannot tell an unset field from one set to its default.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgRemote2RegionSendGlobalMail")]
  public class CMsgRemote2RegionSendGlobalMail : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The six int fields are declared first but carry tags 9 to 14. protobuf-net writes members in
    /// tag order, so they appear on the wire after GoodsList.
    /// </summary>
    private int _ZoneID;
    private int _ServerID;
    private int _ClientID;
    private int _ServerType;
    private int _Sessionid;
    private int _MailID;
    private string _Name = "";
    private string _SenderName = "";
    private string _IconIDSet = "";
    private string _IconIDSetSprite = "";
    private string _Text = "";
    /// <summary>
    /// SendTime and ExpireTime are plain strings, so this message fixes no date format and compares
    /// nothing.
    /// </summary>
    private string _SendTime = "";
    private string _ExpireTime = "";
    /// <summary>
    /// The list is readonly and has only a getter, so deserializing appends MsgActGoodsCfg entries
    /// to this existing list. Merging into an instance that already holds goods adds to them rather
    /// than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgActGoodsCfg> _GoodsList = new global::System.Collections.Generic.List<MsgActGoodsCfg>();
    private string _SdkChannel = "";
    private string _RoleCreateTime = "";
    private global::ProtoBuf.IExtension extensionObject;

    public CMsgRemote2RegionSendGlobalMail() {}

    /// <summary>
    /// Tag 1: key 0x0A, a varint length, then the UTF-8 bytes. A three-character ASCII name costs 5
    /// bytes in all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"SenderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string SenderName
    {
      get { return _SenderName; }
      set { _SenderName = value; }
    }

    /// <summary>
    /// IconIDSet and IconIDSetSprite are opaque strings here; nothing in this class splits or
    /// validates them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"IconIDSet", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string IconIDSet
    {
      get { return _IconIDSet; }
      set { _IconIDSet = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"IconIDSetSprite", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string IconIDSetSprite
    {
      get { return _IconIDSetSprite; }
      set { _IconIDSetSprite = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Text", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string Text
    {
      get { return _Text; }
      set { _Text = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"SendTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string SendTime
    {
      get { return _SendTime; }
      set { _SendTime = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"ExpireTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string ExpireTime
    {
      get { return _ExpireTime; }
      set { _ExpireTime = value; }
    }

    /// <summary>
    /// Tag 8 with DataFormat.Default: each MsgActGoodsCfg is written as its own length-delimited
    /// record under key 0x42. An empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"GoodsList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgActGoodsCfg> GoodsList
    {
      get { return _GoodsList; }
    }

    /// <summary>
    /// Tag 9, written as a varint; its key byte is 0x48.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"ZoneID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ZoneID
    {
      get { return _ZoneID; }
      set { _ZoneID = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"ServerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ServerID
    {
      get { return _ServerID; }
      set { _ServerID = value; }
    }

    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"ClientID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ClientID
    {
      get { return _ClientID; }
      set { _ClientID = value; }
    }

    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"ServerType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ServerType
    {
      get { return _ServerType; }
      set { _ServerType = value; }
    }

    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"Sessionid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Sessionid
    {
      get { return _Sessionid; }
      set { _Sessionid = value; }
    }

    /// <summary>
    /// MailID is tag 14 with key 0x70. Values from 1 to 127 fit in one byte after the key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"MailID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int MailID
    {
      get { return _MailID; }
      set { _MailID = value; }
    }

    /// <summary>
    /// Tag 15 is the last tag whose key fits in one byte: (15 &lt;&lt; 3) | 2 = 0x7A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"SdkChannel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string SdkChannel
    {
      get { return _SdkChannel; }
      set { _SdkChannel = value; }
    }

    /// <summary>
    /// Tag 16 needs a two-byte key: (16 &lt;&lt; 3) | 2 = 130, written as 82 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"RoleCreateTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string RoleCreateTime
    {
      get { return _RoleCreateTime; }
      set { _RoleCreateTime = value; }
    }

    /// <summary>
    /// Tags this class does not declare are stored in extensionObject, which is created only when
    /// createIfMissing is true. They are written back out when the message is serialized again.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
