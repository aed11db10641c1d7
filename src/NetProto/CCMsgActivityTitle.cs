/*
 * Holds one titled entry (numeric type, subID and index, text fields name, atalas, icon, endTime
 * and strDesc, and an isNew flag) as a protobuf-net contract that CCMsgUpdateActivityStatus
 * carries in its titleList. Each property reads and writes its own backing field, and protobuf-net
 * finds each one by its ProtoMember tag. Tags 1 to 9 therefore fix the wire layout, while the Name
 * strings do not. A field still at its initializer value is left out when written and gets that
 * value back when it is absent on read.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgActivityTitle")]
  public class CCMsgActivityTitle : IExtensible
  {
    public CCMsgActivityTitle() {}
    
    /// <summary>
    /// TwosComplement encodes this as a plain varint, so 3 takes one byte while any negative value
    /// takes ten.
    /// </summary>
    private int _type = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _subID = default(int);
    [ProtoMember(2, IsRequired = false, Name=@"subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int subID
    {
      get { return _subID; }
      set { _subID = value; }
    }
    private int _index = default(int);
    [ProtoMember(3, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private string _name = "";
    [ProtoMember(4, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private string _atalas = "";
    [ProtoMember(5, IsRequired = false, Name=@"atalas", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string atalas
    {
      get { return _atalas; }
      set { _atalas = value; }
    }
    private string _icon = "";
    [ProtoMember(6, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string icon
    {
      get { return _icon; }
      set { _icon = value; }
    }
    /// <summary>
    /// endTime travels as text, and nothing here parses or checks it, so any format rules belong to
    /// whoever reads it.
    /// </summary>
    private string _endTime = "";
    [ProtoMember(7, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private bool _isNew = default(bool);
    [ProtoMember(8, IsRequired = false, Name=@"isNew", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(bool))]
        public bool isNew
    {
      get { return _isNew; }
      set { _isNew = value; }
    }
    private string _strDesc = "";
    [ProtoMember(9, IsRequired = false, Name=@"strDesc", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string strDesc
    {
      get { return _strDesc; }
      set { _strDesc = value; }
    }
    /// <summary>
    /// Holds fields whose tags this class does not declare, so a message that is read and written
    /// again keeps them instead of dropping them.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
