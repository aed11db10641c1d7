/*
 * Couples a required MsgAHItem with three optional bool flags, is_sell, del and is_show, for
 * protobuf-net. The item is always written, and each flag is written only when true.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"MsgAHRefresh")]
  public class MsgAHRefresh : IExtensible
  {
    public MsgAHRefresh() {}
    
    /// <summary>
    /// No initializer is given, so this stays null until it is set or decoded. Being IsRequired, it
    /// must be set before serializing.
    /// </summary>
    private MsgAHItem _item;
    [ProtoMember(1, IsRequired = true, Name=@"item", DataFormat = DataFormat.Default)]
    public MsgAHItem item
    {
      get { return _item; }
      set { _item = value; }
    }
    /// <summary>
    /// false is the default, so a false value is omitted and a missing tag 2 reads as false.
    /// </summary>
    private bool _is_sell = default(bool);
    [ProtoMember(2, IsRequired = false, Name=@"is_sell", DataFormat = DataFormat.Default)]
    [DefaultValue(default(bool))]
    public bool is_sell
    {
      get { return _is_sell; }
      set { _is_sell = value; }
    }
    /// <summary>
    /// Follows the same rule as is_sell: only true is put on the wire, as key 0x18 then 0x01.
    /// </summary>
    private bool _del = default(bool);
    [ProtoMember(3, IsRequired = false, Name=@"del", DataFormat = DataFormat.Default)]
    [DefaultValue(default(bool))]
    public bool del
    {
      get { return _del; }
      set { _del = value; }
    }
    private bool _is_show = default(bool);
    [ProtoMember(4, IsRequired = false, Name=@"is_show", DataFormat = DataFormat.Default)]
    [DefaultValue(default(bool))]
    public bool is_show
    {
      get { return _is_show; }
      set { _is_show = value; }
    }
    /// <summary>
    /// Keeps unknown tags for round trips.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
