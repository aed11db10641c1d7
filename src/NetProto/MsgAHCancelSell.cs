/*
 * Carries a required guid and type and an optional price for protobuf-net. The field set matches
 * MsgAHBuyReq, but the tags differ: type is 2 and price is 3.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"MsgAHCancelSell")]
  public class MsgAHCancelSell : IExtensible
  {
    public MsgAHCancelSell() {}
    
    /// <summary>
    /// Starts as null and is IsRequired, so it must be set before serializing.
    /// </summary>
    private string _guid;
    [ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.Default)]
    public string guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private uint _type;
    [ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    public uint type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// A 0 price is skipped, and a missing tag 3 reads back as 0.
    /// </summary>
    private uint _price = default(uint);
    [ProtoMember(3, IsRequired = false, Name=@"price", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint price
    {
      get { return _price; }
      set { _price = value; }
    }
    /// <summary>
    /// Preserves unknown tags across a round trip.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
