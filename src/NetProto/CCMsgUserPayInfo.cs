/*
 * Wraps a list of CCMsgUserPayItem entries as one protobuf-net message. Each entry is written as
 * its own tag-1 sub-message, and an empty list writes nothing.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgUserPayInfo")]
  public class CCMsgUserPayInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list is readonly and created up front, and the property has no setter. The deserializer
    /// therefore adds to this same list, and callers fill it with Add rather than replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMsgUserPayItem> _items = new global::System.Collections.Generic.List<CCMsgUserPayItem>();
    private global::ProtoBuf.IExtension extensionObject;

    public CCMsgUserPayInfo() {}

    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMsgUserPayItem> items
    {
      get { return _items; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
