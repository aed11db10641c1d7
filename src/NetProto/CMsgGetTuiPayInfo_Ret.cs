/*
 * Carries three strings, extParm, orderNum and payId, in tags 1 to 3 of a protobuf-net message.
 * Each defaults to "" and is skipped on the wire while empty.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgGetTuiPayInfo_Ret")]
  public class CMsgGetTuiPayInfo_Ret : global::ProtoBuf.IExtensible
  {
    private string _extParm = "";
    private string _orderNum = "";
    /// <summary>
    /// payId is tag 3 here, but tag 1 in CMsgGetTuiPayInfo. Code copying it between the two
    /// messages must go by property, not by tag.
    /// </summary>
    private string _payId = "";
    private global::ProtoBuf.IExtension extensionObject;

    public CMsgGetTuiPayInfo_Ret() {}

    /// <summary>
    /// Length-delimited text under key 0x0A. An empty extParm is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"extParm", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string extParm
    {
      get { return _extParm; }
      set { _extParm = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"orderNum", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string orderNum
    {
      get { return _orderNum; }
      set { _orderNum = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"payId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string payId
    {
      get { return _payId; }
      set { _payId = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
