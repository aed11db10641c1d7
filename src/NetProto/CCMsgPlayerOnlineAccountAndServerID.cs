/*
 * Carries an account string and a serverid integer as a protobuf-net message. Any fields it does
 * not know are kept in the extension object, so they are written out again on re-serialization.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgPlayerOnlineAccountAndServerID")]
  public class CCMsgPlayerOnlineAccountAndServerID : global::ProtoBuf.IExtensible
  {
    private string _account = "";
    private int _serverid;
    private global::ProtoBuf.IExtension extensionObject;

    public CCMsgPlayerOnlineAccountAndServerID() {}

    /// <summary>
    /// Tag 1, UTF-8 with a length prefix. The field starts as "", so it is not null after
    /// construction unless a caller sets null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account
    {
      get { return _account; }
      set { _account = value; }
    }

    /// <summary>
    /// Tag 2, written as a varint. Because 0 is the default and is left out, an absent serverid and
    /// a serverid of 0 look the same to a reader.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"serverid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int serverid
    {
      get { return _serverid; }
      set { _serverid = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
