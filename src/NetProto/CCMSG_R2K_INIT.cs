/*
 * Holds a ServerID and a float openTime as a protobuf-net message. The empty constructor and the
 * setters let the serializer build the object field by field.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSG_R2K_INIT")]
  public class CCMSG_R2K_INIT : global::ProtoBuf.IExtensible
  {
    private int _ServerID;
    private float _openTime;
    private global::ProtoBuf.IExtension extensionObject;

    public CCMSG_R2K_INIT() {}

    /// <summary>
    /// Tag 1, written as a varint. A ServerID of 0 matches the DefaultValue and is omitted from the
    /// output.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ServerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ServerID
    {
      get { return _ServerID; }
      set { _ServerID = value; }
    }

    /// <summary>
    /// FixedSize makes openTime a 4-byte fixed32 after key byte 0x15 (tag 2, wire type 5), whatever
    /// its value. An openTime of 0.0 equals the default and is skipped.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"openTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float openTime
    {
      get { return _openTime; }
      set { _openTime = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
