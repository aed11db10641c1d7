/*
 * Defines a protobuf-net message with the shared two-field shape: an optional base-info
 * sub-message at tag 1 and a repeated item list at tag 2, with unknown fields preserved through
 * IExtensible.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimePayActive")]
  public class CCMsgTimePayActive : global::ProtoBuf.IExtensible
  {
    public CCMsgTimePayActive() {}
    
    private CCMsgTimeActivityBaseInfo _baseActivityInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseActivityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsgTimeActivityBaseInfo baseActivityInfo
    {
      get { return _baseActivityInfo; }
      set { _baseActivityInfo = value; }
    }
    /// <summary>
    /// Each element becomes one tag 2 record (key 0x12); an empty list adds nothing to the output.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimetotalPayChongZhiItem> _awardItem = new global::System.Collections.Generic.List<CCMsgTimetotalPayChongZhiItem>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimetotalPayChongZhiItem> awardItem
    {
      get { return _awardItem; }
    }

    /// <summary>
    /// Holds unknown fields for this message; it is created through the ref only when
    /// createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
