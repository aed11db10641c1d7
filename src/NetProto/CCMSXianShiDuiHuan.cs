/*
 * Defines an activity message and the item entry it repeats. The activity carries the shared
 * base-info at tag 1 and a list of items at tag 2. Each item has an int at tag 1, a name string at
 * tag 2, and three more ints at tags 3–5. All of them are optional varints or strings that fall
 * back to 0 or "" when absent.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSXianShiDuiHuanActivity")]
  public class CCMSXianShiDuiHuanActivity : global::ProtoBuf.IExtensible
  {
    public CCMSXianShiDuiHuanActivity() {}
    
    private CCMsgTimeActivityBaseInfo _baseActivityInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseActivityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsgTimeActivityBaseInfo baseActivityInfo
    {
      get { return _baseActivityInfo; }
      set { _baseActivityInfo = value; }
    }
    /// <summary>
    /// The readonly list is filled in place, one element for each tag 2 record, in the order they
    /// were received.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMSGXianShiDuiHuanItems> _awardItem = new global::System.Collections.Generic.List<CCMSGXianShiDuiHuanItems>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSGXianShiDuiHuanItems> awardItem
    {
      get { return _awardItem; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Item entry; its tags 1–5 all fit in one-byte keys, and it keeps unknown fields in its own
  /// extension store.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSGXianShiDuiHuanItems")]
  public class CCMSGXianShiDuiHuanItems : global::ProtoBuf.IExtensible
  {
    public CCMSGXianShiDuiHuanItems() {}
    
    /// <summary>
    /// Varint at tag 1 after key byte 0x08; 0 is not written, and a negative value costs ten bytes.
    /// </summary>
    private int _needRmb;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"needRmb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int needRmb
    {
      get { return _needRmb; }
      set { _needRmb = value; }
    }
    /// <summary>
    /// Length-delimited string at tag 2; its "" default means an absent field reads back as empty,
    /// not null.
    /// </summary>
    private string _goodsOriName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goodsOriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string goodsOriName
    {
      get { return _goodsOriName; }
      set { _goodsOriName = value; }
    }
    /// <summary>
    /// Varint at tag 3; for example, a value of 5 is written as the bytes 0x18 0x05.
    /// </summary>
    private int _stars;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stars
    {
      get { return _stars; }
      set { _stars = value; }
    }
    /// <summary>
    /// Varint at tag 4, with the same omit-on-zero rule as the other ints.
    /// </summary>
    private int _count;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    /// <summary>
    /// Varint at tag 5 after key byte 0x28; 0 is not written, so it is indistinguishable from an
    /// absent field.
    /// </summary>
    private int _leftDuiHuantimes;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"leftDuiHuantimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int leftDuiHuantimes
    {
      get { return _leftDuiHuantimes; }
      set { _leftDuiHuantimes = value; }
    }

    /// <summary>
    /// Lazily created by the helper when unknown fields are read or an extension is requested.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
