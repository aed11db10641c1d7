/*
 * Returns errorCode, a serverTimeStamp kept as a string, and two integers, curActiveTiLiAwardType
 * and TiLiAward, under tags 1 to 4. curActiveTiLiAwardType also appears at tag 4 in
 * CCMsgUpdateActivityStatus, but the two classes share no code, so changing its type in one does
 * not change the other.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgRequestAwardTiLiRet")]
  public class CCMsgRequestAwardTiLiRet : IExtensible
  {
    public CCMsgRequestAwardTiLiRet() {}
    
    /// <summary>
    /// An errorCode of 0 is not written, and TwosComplement makes a negative code cost ten bytes.
    /// </summary>
    private int _errorCode = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// Kept as text and never parsed here, so a reader that wants a number or date must convert it
    /// and also handle the empty default.
    /// </summary>
    private string _serverTimeStamp = "";
    [ProtoMember(2, IsRequired = false, Name=@"serverTimeStamp", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string serverTimeStamp
    {
      get { return _serverTimeStamp; }
      set { _serverTimeStamp = value; }
    }
    private int _curActiveTiLiAwardType = default(int);
    [ProtoMember(3, IsRequired = false, Name=@"curActiveTiLiAwardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int curActiveTiLiAwardType
    {
      get { return _curActiveTiLiAwardType; }
      set { _curActiveTiLiAwardType = value; }
    }
    private int _TiLiAward = default(int);
    [ProtoMember(4, IsRequired = false, Name=@"TiLiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int TiLiAward
    {
      get { return _TiLiAward; }
      set { _TiLiAward = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
