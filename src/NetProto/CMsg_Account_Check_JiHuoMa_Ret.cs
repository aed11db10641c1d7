/*
 * Carries a single integer ret in tag 1 of a protobuf-net message, with unknown fields kept in the
 * extension object.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsg_Account_Check_JiHuoMa_Ret")]
  public class CMsg_Account_Check_JiHuoMa_Ret : global::ProtoBuf.IExtensible
  {
    private int _ret;
    private global::ProtoBuf.IExtension extensionObject;

    public CMsg_Account_Check_JiHuoMa_Ret() {}

    /// <summary>
    /// A ret of 0 matches the default and is omitted, so with no extension data the message
    /// serializes to zero bytes. A ret of -1 takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
