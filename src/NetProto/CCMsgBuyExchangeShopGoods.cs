/*
 * Carries a GoodsName string and an integer num as a protobuf-net message that keeps unknown
 * fields in its extension object.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgBuyExchangeShopGoods")]
  public class CCMsgBuyExchangeShopGoods : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Starting at "" means an absent GoodsName reads back as an empty string, not null.
    /// </summary>
    private string _GoodsName = "";
    private int _num;
    private global::ProtoBuf.IExtension extensionObject;

    public CCMsgBuyExchangeShopGoods() {}

    /// <summary>
    /// Tag 1, length-prefixed UTF-8: "abc" becomes 0A 03 61 62 63. An empty name matches the
    /// default and is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"GoodsName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string GoodsName
    {
      get { return _GoodsName; }
      set { _GoodsName = value; }
    }

    /// <summary>
    /// num is tag 2, written as a varint. A negative count takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
