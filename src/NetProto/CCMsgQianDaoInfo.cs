/*
 * Bundles CurYear, CurMonth and TotalQianDaoDays with two repeated fields: prizeStatus, a list of
 * EQianDaoPrizeStatus enum values, and prize, a list of nested QianDaoPrize messages. Nothing here
 * ties the two lists together or checks that their lengths match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgQianDaoInfo")]
  public class CCMsgQianDaoInfo : IExtensible
  {
    public CCMsgQianDaoInfo() {}
    
    /// <summary>
    /// CurYear and CurMonth are plain ints with no date validation here. On the wire, a month of 0
    /// cannot be told apart from one that was left out.
    /// </summary>
    private int _CurYear = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"CurYear", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int CurYear
    {
      get { return _CurYear; }
      set { _CurYear = value; }
    }
    private int _CurMonth = default(int);
    [ProtoMember(2, IsRequired = false, Name=@"CurMonth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int CurMonth
    {
      get { return _CurMonth; }
      set { _CurMonth = value; }
    }
    private int _TotalQianDaoDays = default(int);
    [ProtoMember(3, IsRequired = false, Name=@"TotalQianDaoDays", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int TotalQianDaoDays
    {
      get { return _TotalQianDaoDays; }
      set { _TotalQianDaoDays = value; }
    }
    /// <summary>
    /// Each enum value goes on the wire as its underlying integer in a varint, one tag-4 entry per
    /// item because IsPacked is not set.
    /// </summary>
    private readonly List<EQianDaoPrizeStatus> _prizeStatus = new List<EQianDaoPrizeStatus>();
    [ProtoMember(4, Name=@"prizeStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]        public List<EQianDaoPrizeStatus> prizeStatus
    {
      get { return _prizeStatus; }
    }
  
    private readonly List<QianDaoPrize> _prize = new List<QianDaoPrize>();
    [ProtoMember(5, Name=@"prize", DataFormat = global::ProtoBuf.DataFormat.Default)]        public List<QianDaoPrize> prize
    {
      get { return _prize; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
