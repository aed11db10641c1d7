/*
 * Wraps a repeated list of MsgKeyValue entries under tag 1 as a protobuf-net message, with an
 * extension store for unmapped tags.
 */
namespace NetProto
{
  using global::System;
  using global::System.Collections.Generic;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgActMoney")]
  public partial class MsgActMoney : global::ProtoBuf.IExtensible
  {
    public MsgActMoney() {}
    
    /// <summary>
    /// The list is read-only and created with the object, so it is never null. Deserialization
    /// appends to it, and an empty list writes nothing at all.
    /// </summary>
    private readonly List<MsgKeyValue> _act_money = new List<MsgKeyValue>();
    [global::ProtoBuf.ProtoMember(1, Name=@"act_money", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<MsgKeyValue> act_money
    {
      get { return _act_money; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
