/*
 * Carries payId, paymoney, sdkNo, account and productDes in one protobuf-net message. Tags 1 to 5
 * follow the order of the properties below, not the order of the private fields, and an unset
 * field is simply not written.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgGetTuiPayInfo")]
  public class CMsgGetTuiPayInfo : global::ProtoBuf.IExtensible
  {
    private string _payId = "";
    private string _account = "";
    /// <summary>
    /// paymoney and sdkNo are plain ints starting at 0, the same value as their DefaultValue, so
    /// neither is sent until set to a non-zero value.
    /// </summary>
    private int _paymoney;
    private string _productDes = "";
    private int _sdkNo;
    private global::ProtoBuf.IExtension extensionObject;

    public CMsgGetTuiPayInfo() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"payId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string payId
    {
      get { return _payId; }
      set { _payId = value; }
    }

    /// <summary>
    /// Tag 2, written as a varint: a paymoney of 600 goes out as 10 D8 04. A negative amount takes
    /// ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"paymoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int paymoney
    {
      get { return _paymoney; }
      set { _paymoney = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sdkNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int sdkNo
    {
      get { return _sdkNo; }
      set { _sdkNo = value; }
    }

    /// <summary>
    /// account is tag 4 even though it is the second private field, so peers must use tag 4 for it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account
    {
      get { return _account; }
      set { _account = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"productDes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string productDes
    {
      get { return _productDes; }
      set { _productDes = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
