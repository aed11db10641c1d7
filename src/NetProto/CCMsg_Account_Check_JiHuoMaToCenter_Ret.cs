/*
 * Carries account, an integer ret, deviceid and clientSessionid as a protobuf-net message. Tag 2
 * here is the varint ret, where CCMsg_Account_Check_JiHuoMaToCenter uses tag 2 for the jihuoma
 * string. Tags 1, 3 and 4 match that message.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsg_Account_Check_JiHuoMaToCenter_Ret")]
  public class CCMsg_Account_Check_JiHuoMaToCenter_Ret : global::ProtoBuf.IExtensible
  {
    private string _account = "";
    private int _ret;
    private string _deviceid = "";
    private int _clientSessionid;
    private global::ProtoBuf.IExtension extensionObject;

    public CCMsg_Account_Check_JiHuoMaToCenter_Ret() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account
    {
      get { return _account; }
      set { _account = value; }
    }

    /// <summary>
    /// ret is tag 2, written as a varint. A ret of 0 equals the default and is not sent, so a
    /// reader gets 0 both when ret was 0 and when it was never set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"deviceid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string deviceid
    {
      get { return _deviceid; }
      set { _deviceid = value; }
    }

    /// <summary>
    /// Tag 4, a varint with key byte 0x20, encoded the same way as clientSessionid in the matching
    /// request message.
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
