/*
 * Carries a full ranking for protobuf-net: a required eRankType, two repeated MsgRankItem lists
 * (items and items_pre), an optional self_rank, a float version and a need_update flag. The two
 * lists are readonly, and the deserializer appends to the same instances. Empty lists, a zero
 * self_rank or version, and a false need_update are all left off the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"MsgRankList")]
  public class MsgRankList : IExtensible
  {
    public MsgRankList() {}
    
    /// <summary>
    /// Required, so the enum is always written as a varint of its underlying value, even when it is
    /// the first member.
    /// </summary>
    private eRankType _type;
    [ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    public eRankType type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Decoded entries are appended in wire order. An empty list sends nothing under tag 2.
    /// </summary>
    private readonly List<MsgRankItem> _items = new List<MsgRankItem>();
    [ProtoMember(2, Name=@"items", DataFormat = DataFormat.Default)]
    public List<MsgRankItem> items
    {
      get { return _items; }
    }
  
    private readonly List<MsgRankItem> _items_pre = new List<MsgRankItem>();
    [ProtoMember(3, Name=@"items_pre", DataFormat = DataFormat.Default)]
    public List<MsgRankItem> items_pre
    {
      get { return _items_pre; }
    }
  
    private int _self_rank = default(int);
    [ProtoMember(4, IsRequired = false, Name=@"self_rank", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int self_rank
    {
      get { return _self_rank; }
      set { _self_rank = value; }
    }
    /// <summary>
    /// FixedSize makes this a 4-byte fixed32 float after key byte 0x2D. A value of 0 is omitted.
    /// </summary>
    private float _version = default(float);
    [ProtoMember(5, IsRequired = false, Name=@"version", DataFormat = DataFormat.FixedSize)]
    [DefaultValue(default(float))]
    public float version
    {
      get { return _version; }
      set { _version = value; }
    }
    /// <summary>
    /// Only true is sent, and an absent tag 6 reads as false.
    /// </summary>
    private bool _need_update = default(bool);
    [ProtoMember(6, IsRequired = false, Name=@"need_update", DataFormat = DataFormat.Default)]
    [DefaultValue(default(bool))]
    public bool need_update
    {
      get { return _need_update; }
      set { _need_update = value; }
    }
    /// <summary>
    /// Keeps undeclared tags for round trips.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
