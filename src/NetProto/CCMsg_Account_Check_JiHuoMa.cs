/*
 * Carries three strings, account, jihuoma and deviceid, in tags 1 to 3 of a protobuf-net message.
 * Each starts as "" and is left out of the output while it stays empty.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsg_Account_Check_JiHuoMa")]
  public class CCMsg_Account_Check_JiHuoMa : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// These three fields start as "" to match the DefaultValue attributes below. A freshly built
    /// message with no extension data therefore serializes to zero bytes.
    /// </summary>
    private string _account = "";
    private string _jihuoma = "";
    private string _deviceid = "";
    private global::ProtoBuf.IExtension extensionObject;

    public CCMsg_Account_Check_JiHuoMa() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account
    {
      get { return _account; }
      set { _account = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"jihuoma", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string jihuoma
    {
      get { return _jihuoma; }
      set { _jihuoma = value; }
    }

    /// <summary>
    /// deviceid is tag 3, so its key byte 0x1A comes before the length and the UTF-8 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"deviceid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string deviceid
    {
      get { return _deviceid; }
      set { _deviceid = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
