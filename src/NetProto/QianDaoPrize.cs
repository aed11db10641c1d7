/*
 * Describes one prize entry with a text OriName and five integers (Count, ZuanShi, JinBi, VipLimit
 * and day) at tags 1 to 6. CCMsgQianDaoInfo holds a list of these under its prize field.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"QianDaoPrize")]
  public class QianDaoPrize : IExtensible
  {
    public QianDaoPrize() {}
    
    private string _OriName = "";
    [ProtoMember(1, IsRequired = false, Name=@"OriName", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string OriName
    {
      get { return _OriName; }
      set { _OriName = value; }
    }
    /// <summary>
    /// Count, ZuanShi and JinBi are independent, and any of them may be zero. Zero values are
    /// simply not written, so an entry can carry just one of them or none.
    /// </summary>
    private int _Count = default(int);
    [ProtoMember(2, IsRequired = false, Name=@"Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int Count
    {
      get { return _Count; }
      set { _Count = value; }
    }
    private int _ZuanShi = default(int);
    [ProtoMember(3, IsRequired = false, Name=@"ZuanShi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ZuanShi
    {
      get { return _ZuanShi; }
      set { _ZuanShi = value; }
    }
    private int _JinBi = default(int);
    [ProtoMember(4, IsRequired = false, Name=@"JinBi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int JinBi
    {
      get { return _JinBi; }
      set { _JinBi = value; }
    }
    private int _VipLimit = default(int);
    [ProtoMember(5, IsRequired = false, Name=@"VipLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int VipLimit
    {
      get { return _VipLimit; }
      set { _VipLimit = value; }
    }
    /// <summary>
    /// day is only stored; nothing here checks it against a month length or against
    /// CCMsgQianDaoInfo.CurMonth.
    /// </summary>
    private int _day = default(int);
    [ProtoMember(6, IsRequired = false, Name=@"day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int day
    {
      get { return _day; }
      set { _day = value; }
    }
    /// <summary>
    /// Unknown fields read into this entry are kept here and written out again with it.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
