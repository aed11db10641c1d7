/*
 * Defines a protobuf-net message made of one optional base-info sub-message and a repeated list of
 * item messages. protobuf-net matches each member by its tag number, and fields it does not
 * recognise are kept in the extension store, so they survive a read followed by a write.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMS1stChongZhiActivity")]
  public class CCMS1stChongZhiActivity : global::ProtoBuf.IExtensible
  {
    public CCMS1stChongZhiActivity() {}
    
    /// <summary>
    /// This field is left out of the output while it is null; if tag 1 is missing on read it stays
    /// null, so readers must check it before use.
    /// </summary>
    private CCMsgTimeActivityBaseInfo _baseActivityInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseActivityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsgTimeActivityBaseInfo baseActivityInfo
    {
      get { return _baseActivityInfo; }
      set { _baseActivityInfo = value; }
    }
    /// <summary>
    /// The field is readonly and has no setter, so protobuf-net fills the list it already holds;
    /// merging into an instance that has items adds new elements after the old ones.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsg1stChongZhiItem> _awardItem = new global::System.Collections.Generic.List<CCMsg1stChongZhiItem>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsg1stChongZhiItem> awardItem
    {
      get { return _awardItem; }
    }
  
    /// <summary>
    /// Filled only when unknown fields arrive; the shared helper creates it through the ref just
    /// when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
