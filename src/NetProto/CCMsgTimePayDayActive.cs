/*
 * Defines a protobuf-net message that pairs an optional base-info sub-message with a repeated list
 * of item messages. Tag numbers drive reading and writing, and unknown fields are held in the
 * extension store so they survive a round trip.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimePayDayActive")]
  public class CCMsgTimePayDayActive : global::ProtoBuf.IExtensible
  {
    public CCMsgTimePayDayActive() {}
    
    private CCMsgTimeActivityBaseInfo _baseActivityInfo;
    /// <summary>
    /// When this is null nothing is written for it; if tag 1 is missing on read, it remains null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseActivityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsgTimeActivityBaseInfo baseActivityInfo
    {
      get { return _baseActivityInfo; }
      set { _baseActivityInfo = value; }
    }
    /// <summary>
    /// Readonly and filled in place, so reusing an instance for a merge adds to whatever entries it
    /// already holds.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgTimeDayPayItem> _awardItem = new global::System.Collections.Generic.List<CCMsgTimeDayPayItem>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgTimeDayPayItem> awardItem
    {
      get { return _awardItem; }
    }

    /// <summary>
    /// Extension storage that the helper creates lazily, only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
