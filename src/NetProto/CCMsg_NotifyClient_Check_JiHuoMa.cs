/*
 * Carries a single account string in tag 1 of a protobuf-net message. With the default of "", an
 * empty account and no extension data make the message serialize to nothing.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsg_NotifyClient_Check_JiHuoMa")]
  public class CCMsg_NotifyClient_Check_JiHuoMa : global::ProtoBuf.IExtensible
  {
    private string _account = "";
    private global::ProtoBuf.IExtension extensionObject;

    public CCMsg_NotifyClient_Check_JiHuoMa() {}

    /// <summary>
    /// Tag 1: key byte 0x0A, followed by the UTF-8 length and the bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account
    {
      get { return _account; }
      set { _account = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
