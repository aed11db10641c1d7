/*
 * Defines two protobuf-net messages, where the second holds a list of the first. The outer message
 * carries the shared base-info sub-message at tag 1 and repeats the inner message at tag 2. Each
 * inner message packs two ints, a string list and a goods list. Both types keep unknown fields in
 * their own extension store.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgRequest7DayQianDaoRet")]
  public class CCMsgRequest7DayQianDaoRet : global::ProtoBuf.IExtensible
  {
    public CCMsgRequest7DayQianDaoRet() {}
    
    /// <summary>
    /// TwosComplement writes the int as a plain varint after key byte 0x08: 300 becomes 0xAC 0x02,
    /// while any negative value takes ten bytes. The value 0 matches the DefaultValue and is not
    /// written at all.
    /// </summary>
    private int _RMB;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"RMB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RMB
    {
      get { return _RMB; }
      set { _RMB = value; }
    }
    private int _jinBi;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"jinBi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int jinBi
    {
      get { return _jinBi; }
      set { _jinBi = value; }
    }
    /// <summary>
    /// Repeated strings go under tag 3, each as its own length-delimited record; because the list
    /// is readonly, merging into it appends.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _equipments = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(3, Name=@"equipments", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> equipments
    {
      get { return _equipments; }
    }
  
    /// <summary>
    /// Each CMsgGoods element is a nested message under tag 4; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CMsgGoods> _items = new global::System.Collections.Generic.List<CMsgGoods>();
    [global::ProtoBuf.ProtoMember(4, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CMsgGoods> items
    {
      get { return _items; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Outer message whose awardItem list holds whole CCMsgRequest7DayQianDaoRet messages, each
  /// encoded as a nested length-delimited record.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSG7DayQianDaoACtivity")]
  public class CCMSG7DayQianDaoACtivity : global::ProtoBuf.IExtensible
  {
    public CCMSG7DayQianDaoACtivity() {}
    
    private CCMsgTimeActivityBaseInfo _baseActivityInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseActivityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsgTimeActivityBaseInfo baseActivityInfo
    {
      get { return _baseActivityInfo; }
      set { _baseActivityInfo = value; }
    }
    /// <summary>
    /// Decoded elements are added in wire order, so list order follows the order the sender wrote
    /// them in.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgRequest7DayQianDaoRet> _awardItem = new global::System.Collections.Generic.List<CCMsgRequest7DayQianDaoRet>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgRequest7DayQianDaoRet> awardItem
    {
      get { return _awardItem; }
    }

    /// <summary>
    /// Keeps unknown fields of this outer message apart from those of the inner messages.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
