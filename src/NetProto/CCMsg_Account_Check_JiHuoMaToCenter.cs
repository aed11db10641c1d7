/*
 * Uses the three-string layout of CCMsg_Account_Check_JiHuoMa and adds a clientSessionid integer
 * in tag 4. The string tags 1 to 3 keep the same numbers and formats, so those fields are encoded
 * identically in both messages.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsg_Account_Check_JiHuoMaToCenter")]
  public class CCMsg_Account_Check_JiHuoMaToCenter : global::ProtoBuf.IExtensible
  {
    private string _account = "";
    private string _jihuoma = "";
    private string _deviceid = "";
    /// <summary>
    /// A plain int with no initializer, so it starts at 0. That equals its DefaultValue, so it is
    /// not written until set to some other value.
    /// </summary>
    private int _clientSessionid;
    private global::ProtoBuf.IExtension extensionObject;

    public CCMsg_Account_Check_JiHuoMaToCenter() {}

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

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"deviceid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string deviceid
    {
      get { return _deviceid; }
      set { _deviceid = value; }
    }

    /// <summary>
    /// Tag 4, written as a varint: key byte 0x20, then for example 0x07 for session 7. Values of
    /// 128 or more take two or more bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"clientSessionid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int clientSessionid
    {
      get { return _clientSessionid; }
      set { _clientSessionid = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
