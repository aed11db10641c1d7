/*
 * One entry of the items list in CCMsgUserPayInfo: a GoodsID and a buyCount, each an optional
 * varint that falls back to 0.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgUserPayItem")]
  public class CCMsgUserPayItem : global::ProtoBuf.IExtensible
  {
    private int _GoodsID;
    private int _buyCount;
    private global::ProtoBuf.IExtension extensionObject;

    public CCMsgUserPayItem() {}

    /// <summary>
    /// Tag 1. With the default of 0, a GoodsID of 0 is not sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"GoodsID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int GoodsID
    {
      get { return _GoodsID; }
      set { _GoodsID = value; }
    }

    /// <summary>
    /// Tag 2: a buyCount of 5 is written as key 0x10 followed by the byte 0x05. A negative value
    /// costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int buyCount
    {
      get { return _buyCount; }
      set { _buyCount = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
