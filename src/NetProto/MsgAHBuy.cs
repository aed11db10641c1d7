/*
 * Wraps a price, an add_price and a nested MsgAHItem as a protobuf-net message. All three members
 * are marked IsRequired.
 */
using System;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"MsgAHBuy")]
  public class MsgAHBuy : IExtensible
  {
    public MsgAHBuy() {}
    
    /// <summary>
    /// Because the field is IsRequired, it is written even when it is 0. It has no DefaultValue
    /// attribute.
    /// </summary>
    private uint _price;
    [ProtoMember(1, IsRequired = true, Name=@"price", DataFormat = DataFormat.TwosComplement)]
    public uint price
    {
      get { return _price; }
      set { _price = value; }
    }
    private uint _add_price;
    [ProtoMember(2, IsRequired = true, Name=@"add_price", DataFormat = DataFormat.TwosComplement)]
    public uint add_price
    {
      get { return _add_price; }
      set { _add_price = value; }
    }
    /// <summary>
    /// No initializer is given, so this stays null until it is set or read from the wire.
    /// </summary>
    private MsgAHItem _item;
    [ProtoMember(3, IsRequired = true, Name=@"item", DataFormat = DataFormat.Default)]
    public MsgAHItem item
    {
      get { return _item; }
      set { _item = value; }
    }
    /// <summary>
    /// Holds tags that are not declared on this class, so a re-serialize keeps them.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
