/*
 * Carries account, clientSessionid and deviceid as a protobuf-net message. clientSessionid takes
 * tag 2 here, not tag 4 as in CCMsg_Account_Check_JiHuoMaToCenter, so the two byte layouts are not
 * interchangeable.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsg_Account_Check_IsJiHuo")]
  public class CMsg_Account_Check_IsJiHuo : global::ProtoBuf.IExtensible
  {
    private string _account = "";
    private int _clientSessionid;
    private string _deviceid = "";
    private global::ProtoBuf.IExtension extensionObject;

    public CMsg_Account_Check_IsJiHuo() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account
    {
      get { return _account; }
      set { _account = value; }
    }

    /// <summary>
    /// Tag 2, a varint with key 0x10. A session id of 0 matches the default and is not sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"clientSessionid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int clientSessionid
    {
      get { return _clientSessionid; }
      set { _clientSessionid = value; }
    }

    /// <summary>
    /// Tag 3, key 0x1A, length-prefixed UTF-8. An empty deviceid is omitted.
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
