/*
 * Holds one integer, ServerID, as a protobuf-net message that keeps any unknown incoming fields in
 * its extension object.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSG_R2B_INIT")]
  public class CCMSG_R2B_INIT : global::ProtoBuf.IExtensible
  {
    private int _ServerID;
    private global::ProtoBuf.IExtension extensionObject;

    public CCMSG_R2B_INIT() {}

    /// <summary>
    /// ServerID is tag 1, written as a varint: 300 goes out as 08 AC 02. A value of 0 equals the
    /// default and is left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ServerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ServerID
    {
      get { return _ServerID; }
      set { _ServerID = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
