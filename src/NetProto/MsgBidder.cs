/*
 * Holds three required uint values, guid, state and price, for protobuf-net. It is the element
 * type of MsgAHItem.bidders.
 */
using System;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"MsgBidder")]
  public class MsgBidder : IExtensible
  {
    public MsgBidder() {}
    
    /// <summary>
    /// IsRequired with no DefaultValue, so a 0 is written: key 0x08 then 0x00.
    /// </summary>
    private uint _guid;
    [ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
    public uint guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// Likewise always written, so a state of 0 is present on the wire.
    /// </summary>
    private uint _state;
    [ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = DataFormat.TwosComplement)]
    public uint state
    {
      get { return _state; }
      set { _state = value; }
    }
    private uint _price;
    [ProtoMember(3, IsRequired = true, Name=@"price", DataFormat = DataFormat.TwosComplement)]
    public uint price
    {
      get { return _price; }
      set { _price = value; }
    }
    /// <summary>
    /// Keeps tags not declared on this class.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
