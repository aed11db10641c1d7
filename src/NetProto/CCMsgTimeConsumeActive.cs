/*
 * Defines a protobuf-net activity message with a nullable base-info sub-message at tag 1 and a
 * repeated list of item messages at tag 2. Fields it does not know are kept in the extension
 * store, so they can be written back unchanged.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimeConsumeActive")]
  public class CCMsgTimeConsumeActive : global::ProtoBuf.IExtensible
  {
    public CCMsgTimeConsumeActive() {}
    
    private CCMsgTimeActivityBaseInfo _baseActivityInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseActivityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsgTimeActivityBaseInfo baseActivityInfo
    {
      get { return _baseActivityInfo; }
      set { _baseActivityInfo = value; }
    }
    /// <summary>
    /// Only a getter exists, so protobuf-net adds decoded elements to this list; merging twice into
    /// one instance doubles the entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimetotalConsumeItem> _awardItem = new global::System.Collections.Generic.List<CCMsgTimetotalConsumeItem>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimetotalConsumeItem> awardItem
    {
      get { return _awardItem; }
    }

    /// <summary>
    /// Null until the first unknown field arrives or createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
