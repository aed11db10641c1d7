/*
 * Carries a name, count, time, price and fixed_price for protobuf-net, all optional, with empty or
 * zero values omitted. Most field names match MsgAHItem, but the tags do not.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"MsgAHSell")]
  public class MsgAHSell : IExtensible
  {
    public MsgAHSell() {}
    
    /// <summary>
    /// Tag 1 here but tag 3 in MsgAHItem. Bytes from one class cannot be read as the other.
    /// </summary>
    private string _name = "";
    [ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// Uses tag 2, the one tag that matches MsgAHItem.count. A 0 count is not sent.
    /// </summary>
    private uint _count = default(uint);
    [ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint count
    {
      get { return _count; }
      set { _count = value; }
    }
    /// <summary>
    /// Tag 3 here versus tag 5 in MsgAHItem, where the same tag 3 holds the name string.
    /// </summary>
    private uint _time = default(uint);
    [ProtoMember(3, IsRequired = false, Name=@"time", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint time
    {
      get { return _time; }
      set { _time = value; }
    }
    /// <summary>
    /// A zero is skipped. For example, 150 becomes key 0x20 then varint bytes 0x96 0x01.
    /// </summary>
    private uint _price = default(uint);
    [ProtoMember(4, IsRequired = false, Name=@"price", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint price
    {
      get { return _price; }
      set { _price = value; }
    }
    private uint _fixed_price = default(uint);
    [ProtoMember(5, IsRequired = false, Name=@"fixed_price", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint fixed_price
    {
      get { return _fixed_price; }
      set { _fixed_price = value; }
    }
    /// <summary>
    /// Unknown tags are stored so they survive a re-serialize.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
