/*
 * Defines an activity message and its repeated gift entry. The activity holds the shared base-info
 * at tag 1 and a list of gift entries at tag 2. Each entry carries an int type, a name string, two
 * ints and a nested goods list. Identity on the wire comes from tag numbers, not from the order of
 * declaration.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSOldPlayerBackGiftActivity")]
  public class CCMSOldPlayerBackGiftActivity : global::ProtoBuf.IExtensible
  {
    public CCMSOldPlayerBackGiftActivity() {}
    
    private CCMsgTimeActivityBaseInfo _baseActivityInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseActivityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsgTimeActivityBaseInfo baseActivityInfo
    {
      get { return _baseActivityInfo; }
      set { _baseActivityInfo = value; }
    }
    /// <summary>
    /// A readonly list that deserialization fills in place; clear it first before merging new data
    /// into a reused instance.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMSGOldPlayerBackGiftAward> _awardItem = new global::System.Collections.Generic.List<CCMSGOldPlayerBackGiftAward>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSGOldPlayerBackGiftAward> awardItem
    {
      get { return _awardItem; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Gift entry whose members are declared out of tag order: goodsAward (tag 5) comes before jinbi
  /// (3) and tiLi (4).
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSGOldPlayerBackGiftAward")]
  public class CCMSGOldPlayerBackGiftAward : global::ProtoBuf.IExtensible
  {
    public CCMSGOldPlayerBackGiftAward() {}
    
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private string _giftPackName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"giftPackName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string giftPackName
    {
      get { return _giftPackName; }
      set { _giftPackName = value; }
    }
    /// <summary>
    /// Tag 5 is declared here, but protobuf-net looks members up by tag, so moving this block does
    /// not change the wire format; changing the number 5 does.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CMsgGoods> _goodsAward = new global::System.Collections.Generic.List<CMsgGoods>();
    [global::ProtoBuf.ProtoMember(5, Name=@"goodsAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CMsgGoods> goodsAward
    {
      get { return _goodsAward; }
    }
    
    /// <summary>
    /// Varint at tag 3; 0 is omitted. A negative amount would take ten bytes on the wire.
    /// </summary>
    private int _jinbi;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"jinbi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int jinbi
    {
      get { return _jinbi; }
      set { _jinbi = value; }
    }
    /// <summary>
    /// Varint at tag 4 after key byte 0x20; as with the other ints, a value of 0 is not written.
    /// </summary>
    private int _tiLi;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"tiLi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int tiLi
    {
      get { return _tiLi; }
      set { _tiLi = value; }
    }

    /// <summary>
    /// Unknown fields of each gift entry are stored here so a later write can send them again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
