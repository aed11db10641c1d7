/*
 * Carries a list of CCMsgActivityTitle entries together with several single values:
 * todayHas7DayQiandao, cur7DayQianDaoCount, curActiveTiLiAwardType, and the strings
 * curDayTiLiAwardType and awarded3DayChongZhiGoods. Each title is nested as a length-prefixed
 * message at tag 1, repeated once per entry in list order. Every scalar field here follows one
 * rule: a value equal to its initializer is left out when written and comes back unchanged when
 * read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgUpdateActivityStatus")]
  public class CCMsgUpdateActivityStatus : IExtensible
  {
    public CCMsgUpdateActivityStatus() {}
    
    private readonly List<CCMsgActivityTitle> _titleList = new List<CCMsgActivityTitle>();
    [ProtoMember(1, Name=@"titleList", DataFormat = global::ProtoBuf.DataFormat.Default)]        public List<CCMsgActivityTitle> titleList
    {
      get { return _titleList; }
    }
  
    private bool _todayHas7DayQiandao = default(bool);
    [ProtoMember(2, IsRequired = false, Name=@"todayHas7DayQiandao", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(bool))]
        public bool todayHas7DayQiandao
    {
      get { return _todayHas7DayQiandao; }
      set { _todayHas7DayQiandao = value; }
    }
    private int _cur7DayQianDaoCount = default(int);
    [ProtoMember(3, IsRequired = false, Name=@"cur7DayQianDaoCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int cur7DayQianDaoCount
    {
      get { return _cur7DayQianDaoCount; }
      set { _cur7DayQianDaoCount = value; }
    }
    /// <summary>
    /// Shares its name with field 3 of CCMsgRequestAwardTiLiRet but sits at tag 4 here. Tags belong
    /// to each message separately, so the wire does not link the two.
    /// </summary>
    private int _curActiveTiLiAwardType = default(int);
    [ProtoMember(4, IsRequired = false, Name=@"curActiveTiLiAwardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int curActiveTiLiAwardType
    {
      get { return _curActiveTiLiAwardType; }
      set { _curActiveTiLiAwardType = value; }
    }
    /// <summary>
    /// This is a string, whereas curActiveTiLiAwardType above is an int, so comparing the two needs
    /// a conversion done by the caller.
    /// </summary>
    private string _curDayTiLiAwardType = "";
    [ProtoMember(5, IsRequired = false, Name=@"curDayTiLiAwardType", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string curDayTiLiAwardType
    {
      get { return _curDayTiLiAwardType; }
      set { _curDayTiLiAwardType = value; }
    }
    private string _awarded3DayChongZhiGoods = "";
    [ProtoMember(6, IsRequired = false, Name=@"awarded3DayChongZhiGoods", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string awarded3DayChongZhiGoods
    {
      get { return _awarded3DayChongZhiGoods; }
      set { _awarded3DayChongZhiGoods = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
