/*
 * Pairs a dynID integer with a newName string at tags 1 and 2.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgUpdatePlayerRoleName")]
  public class CCMsgUpdatePlayerRoleName : IExtensible
  {
    public CCMsgUpdatePlayerRoleName() {}
    
    /// <summary>
    /// A dynID of 0 is omitted on write, so a receiver that gets no field 1 reads 0 and cannot tell
    /// whether it was ever set.
    /// </summary>
    private int _dynID = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"dynID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int dynID
    {
      get { return _dynID; }
      set { _dynID = value; }
    }
    /// <summary>
    /// Uses tag 2 with string encoding, the same layout as newName in CCMsgModifyRoleName_Ret, yet
    /// the two classes are separate types.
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
