/*
 * Returns two repeated fields: baseAwards, a list of CCMsgSaoDangBaseAward messages, and
 * extAwards, a list of CMsgGoods messages.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgSaoDangResult")]
  public class CCMsgSaoDangResult : IExtensible
  {
    public CCMsgSaoDangResult() {}
    
    /// <summary>
    /// Both lists are readonly and never null. A result with both lists empty encodes to no bytes,
    /// and decoding appends to whatever the lists already hold.
    /// </summary>
    private readonly List<CCMsgSaoDangBaseAward> _baseAwards = new List<CCMsgSaoDangBaseAward>();
    [ProtoMember(1, Name=@"baseAwards", DataFormat = global::ProtoBuf.DataFormat.Default)]        public List<CCMsgSaoDangBaseAward> baseAwards
    {
      get { return _baseAwards; }
    }
  
    private readonly List<CMsgGoods> _extAwards = new List<CMsgGoods>();
    [ProtoMember(2, Name=@"extAwards", DataFormat = global::ProtoBuf.DataFormat.Default)]        public List<CMsgGoods> extAwards
    {
      get { return _extAwards; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
