/*
 * Describes one item entry for protobuf-net: identity and naming strings, counts, times, prices,
 * owner and bidder data, an end flag and a list of MsgBidder records. Every scalar is optional
 * with a default equal to its initializer, so unset values cost no bytes. A reader keeps the
 * initializer for every tag it does not find. MsgAHData, MsgAHBuy and MsgAHRefresh all embed this
 * type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"MsgAHItem")]
  public class MsgAHItem : IExtensible
  {
    public MsgAHItem() {}
    
    /// <summary>
    /// Tag numbers are the wire contract. Renumbering any member breaks decoding of data written
    /// with the old numbers.
    /// </summary>
    private string _guid = "";
    [ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// Varint encoded. For example, count = 5 becomes key 0x10 then 0x05, and count = 0 is omitted.
    /// </summary>
    private uint _count = default(uint);
    [ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint count
    {
      get { return _count; }
      set { _count = value; }
    }
    private string _name = "";
    [ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// A 64-bit unsigned varint, unlike the uint time in tag 5. Values above uint.MaxValue fit here
    /// only.
    /// </summary>
    private ulong _begin_time = default(ulong);
    [ProtoMember(4, IsRequired = false, Name=@"begin_time", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(ulong))]
    public ulong begin_time
    {
      get { return _begin_time; }
      set { _begin_time = value; }
    }
    private uint _time = default(uint);
    [ProtoMember(5, IsRequired = false, Name=@"time", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint time
    {
      get { return _time; }
      set { _time = value; }
    }
    private uint _owner_guid = default(uint);
    [ProtoMember(6, IsRequired = false, Name=@"owner_guid", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint owner_guid
    {
      get { return _owner_guid; }
      set { _owner_guid = value; }
    }
    private string _owner_name = "";
    [ProtoMember(7, IsRequired = false, Name=@"owner_name", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string owner_name
    {
      get { return _owner_name; }
      set { _owner_name = value; }
    }
    /// <summary>
    /// Written only when nonzero. For example, price = 300 becomes key 0x40 followed by the two
    /// varint bytes 0xAC 0x02.
    /// </summary>
    private uint _price = default(uint);
    [ProtoMember(8, IsRequired = false, Name=@"price", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint price
    {
      get { return _price; }
      set { _price = value; }
    }
    private uint _fixed_price = default(uint);
    [ProtoMember(9, IsRequired = false, Name=@"fixed_price", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint fixed_price
    {
      get { return _fixed_price; }
      set { _fixed_price = value; }
    }
    private uint _high_price_pl = default(uint);
    [ProtoMember(10, IsRequired = false, Name=@"high_price_pl", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint high_price_pl
    {
      get { return _high_price_pl; }
      set { _high_price_pl = value; }
    }
    /// <summary>
    /// A signed int written as a plain varint, so a negative value takes 10 bytes. A zero is
    /// skipped.
    /// </summary>
    private int _type = default(int);
    [ProtoMember(11, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private uint _high_price = default(uint);
    [ProtoMember(12, IsRequired = false, Name=@"high_price", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint high_price
    {
      get { return _high_price; }
      set { _high_price = value; }
    }
    /// <summary>
    /// A repeated embedded message with no default. An empty list writes nothing, and decoded
    /// bidders are appended to this readonly instance.
    /// </summary>
    private readonly List<MsgBidder> _bidders = new List<MsgBidder>();
    [ProtoMember(13, Name=@"bidders", DataFormat = DataFormat.Default)]
    public List<MsgBidder> bidders
    {
      get { return _bidders; }
    }
  
    /// <summary>
    /// Only true is serialized, and an absent tag 14 reads as false.
    /// </summary>
    private bool _end = default(bool);
    [ProtoMember(14, IsRequired = false, Name=@"end", DataFormat = DataFormat.Default)]
    [DefaultValue(default(bool))]
    public bool end
    {
      get { return _end; }
      set { _end = value; }
    }
    /// <summary>
    /// A signed int under tag 15, with the same encoding as type.
    /// </summary>
    private int _pin_zhi = default(int);
    [ProtoMember(15, IsRequired = false, Name=@"pin_zhi", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int pin_zhi
    {
      get { return _pin_zhi; }
      set { _pin_zhi = value; }
    }
    /// <summary>
    /// Holds tags not declared here, so newer fields pass through unchanged.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
