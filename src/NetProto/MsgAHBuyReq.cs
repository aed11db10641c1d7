/*
 * Sends a string guid, an optional uint price and a required uint type with protobuf-net. guid and
 * type are always written, and price only when it is nonzero.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"MsgAHBuyReq")]
  public class MsgAHBuyReq : IExtensible
  {
    public MsgAHBuyReq() {}
    
    /// <summary>
    /// Starts as null. It is IsRequired, so it must be set before this message is serialized.
    /// </summary>
    private string _guid;
    [ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.Default)]
    public string guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// Tag 2 here. MsgAHCancelSell puts price under tag 3 and type under tag 2, so the two layouts
    /// are not interchangeable.
    /// </summary>
    private uint _price = default(uint);
    [ProtoMember(2, IsRequired = false, Name=@"price", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint price
    {
      get { return _price; }
      set { _price = value; }
    }
    /// <summary>
    /// Required, so a 0 is still written: key byte 0x18 followed by 0x00.
    /// </summary>
    private uint _type;
    [ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    public uint type
    {
      get { return _type; }
      set { _type = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
