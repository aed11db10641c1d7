/*
 * Carries a ServerID, an ip string and a port number as a protobuf-net message. The fields are
 * declared in one order but tagged ServerID 1, ip 2 and port 3, and those tags decide the wire
 * layout.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsg_F2K_INIT")]
  public class CCMsg_F2K_INIT : global::ProtoBuf.IExtensible
  {
    private int _ServerID;
    private int _port;
    private string _ip = "";
    private global::ProtoBuf.IExtension extensionObject;

    public CCMsg_F2K_INIT() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ServerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ServerID
    {
      get { return _ServerID; }
      set { _ServerID = value; }
    }

    /// <summary>
    /// Tag 2, sent as plain length-prefixed text with no format check in this class. An empty ip
    /// equals the default and is skipped.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string ip
    {
      get { return _ip; }
      set { _ip = value; }
    }

    /// <summary>
    /// Tag 3, written as a varint: port 8080 becomes key 0x18 followed by 0x90 0x3F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int port
    {
      get { return _port; }
      set { _port = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
