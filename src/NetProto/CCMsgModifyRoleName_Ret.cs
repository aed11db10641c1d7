/*
 * Pairs an integer retCode with a newName string at tags 1 and 2 of a protobuf-net message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgModifyRoleName_Ret")]
  public class CCMsgModifyRoleName_Ret : IExtensible
  {
    public CCMsgModifyRoleName_Ret() {}
    
    private int _retCode = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"retCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int retCode
    {
      get { return _retCode; }
      set { _retCode = value; }
    }
    /// <summary>
    /// Starts as the empty string, matching its DefaultValue. An empty newName is therefore not
    /// written, and a reader that finds no field 2 gets "" rather than null.
    /// </summary>
    private string _newName = "";
    [ProtoMember(2, IsRequired = false, Name=@"newName", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string newName
    {
      get { return _newName; }
      set { _newName = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
