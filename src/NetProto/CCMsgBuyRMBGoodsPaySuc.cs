/*
 * Pairs an integer GoodsID with a DoubleChargeName string in one protobuf-net message. Both fields
 * are optional on the wire and fall back to 0 and "" when absent.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgBuyRMBGoodsPaySuc")]
  public class CCMsgBuyRMBGoodsPaySuc : global::ProtoBuf.IExtensible
  {
    private int _GoodsID;
    private string _DoubleChargeName = "";
    private global::ProtoBuf.IExtension extensionObject;

    public CCMsgBuyRMBGoodsPaySuc() {}

    /// <summary>
    /// Tag 1, written as a varint. A GoodsID of 0 equals the declared default, so it is never
    /// written and reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"GoodsID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int GoodsID
    {
      get { return _GoodsID; }
      set { _GoodsID = value; }
    }

    /// <summary>
    /// Tag 2, length-delimited. An empty string is skipped, just like the default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"DoubleChargeName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string DoubleChargeName
    {
      get { return _DoubleChargeName; }
      set { _DoubleChargeName = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
