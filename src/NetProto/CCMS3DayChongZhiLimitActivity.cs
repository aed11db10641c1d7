/*
 * Describes a protobuf-net message with the same shape as the other activity messages: a nullable
 * base-info sub-message at tag 1 and a repeated item list at tag 2. Unknown tags are kept through
 * the IExtensible store, so this message can be read and written again without dropping fields it
 * does not know.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMS3DayChongZhiLimitActivity")]
  public class CCMS3DayChongZhiLimitActivity : global::ProtoBuf.IExtensible
  {
    public CCMS3DayChongZhiLimitActivity() {}
    
    /// <summary>
    /// Length-delimited sub-message; when it is null nothing is written, and when tag 1 is absent
    /// it reads back as null.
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
    /// Each element is written as its own tag 2 record (key byte 0x12, from (2 &lt;&lt; 3) | 2), so
    /// an empty list adds no bytes at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgRequest3DayChongZhiItem> _awardItem = new global::System.Collections.Generic.List<CCMsgRequest3DayChongZhiItem>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgRequest3DayChongZhiItem> awardItem
    {
      get { return _awardItem; }
    }
  
    /// <summary>
    /// Null until an unrecognised field is read or an extension is requested with createIfMissing
    /// true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
