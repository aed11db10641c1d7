/*
 * Sends a request made of region_res_id, a level from EFBRegionLevel, an isOnce flag, and
 * targetGoodsName with targetGoodsCount, under tags 1 to 5.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgSaoDangRequest")]
  public class CCMsgSaoDangRequest : IExtensible
  {
    public CCMsgSaoDangRequest() {}
    
    private int _region_res_id = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"region_res_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int region_res_id
    {
      get { return _region_res_id; }
      set { _region_res_id = value; }
    }
    /// <summary>
    /// Starts at EFBRL_NONE, which is also its DefaultValue, so that level is omitted on write and
    /// restored on read. The enum crosses the wire as its integer value, so renumbering members of
    /// EFBRegionLevel changes the meaning of messages that are already encoded.
    /// </summary>
    private EFBRegionLevel _level = EFBRegionLevel.EFBRL_NONE;
    [ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(EFBRegionLevel.EFBRL_NONE)]
        public EFBRegionLevel level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// false is the default and is not written; only true adds bytes to the message.
    /// </summary>
    private bool _isOnce = default(bool);
    [ProtoMember(3, IsRequired = false, Name=@"isOnce", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(bool))]
        public bool isOnce
    {
      get { return _isOnce; }
      set { _isOnce = value; }
    }
    /// <summary>
    /// targetGoodsName and targetGoodsCount are independent fields, and nothing here requires one
    /// when the other is set.
    /// </summary>
    private string _targetGoodsName = "";
    [ProtoMember(4, IsRequired = false, Name=@"targetGoodsName", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string targetGoodsName
    {
      get { return _targetGoodsName; }
      set { _targetGoodsName = value; }
    }
    private int _targetGoodsCount = default(int);
    [ProtoMember(5, IsRequired = false, Name=@"targetGoodsCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int targetGoodsCount
    {
      get { return _targetGoodsCount; }
      set { _targetGoodsCount = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
