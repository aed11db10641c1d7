/*
 * Describes one award set: integers grpExp, jinbi, WNSP and YingPo at tags 1 to 4, then
 * goodsAward, a repeated list of CMsgGoods messages, and equipAward, a repeated list of strings.
 * CCMsgSaoDangResult holds any number of these in baseAwards, where each instance is written as
 * its own nested, length-prefixed message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgSaoDangBaseAward")]
  public class CCMsgSaoDangBaseAward : IExtensible
  {
    public CCMsgSaoDangBaseAward() {}
    
    private int _grpExp = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"grpExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int grpExp
    {
      get { return _grpExp; }
      set { _grpExp = value; }
    }
    private int _jinbi = default(int);
    [ProtoMember(2, IsRequired = false, Name=@"jinbi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int jinbi
    {
      get { return _jinbi; }
      set { _jinbi = value; }
    }
    private int _WNSP = default(int);
    [ProtoMember(3, IsRequired = false, Name=@"WNSP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int WNSP
    {
      get { return _WNSP; }
      set { _WNSP = value; }
    }
    private int _YingPo = default(int);
    [ProtoMember(4, IsRequired = false, Name=@"YingPo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int YingPo
    {
      get { return _YingPo; }
      set { _YingPo = value; }
    }
    /// <summary>
    /// Each CMsgGoods is written as a nested message under tag 5, and its inner layout is defined
    /// in that class, not here.
    /// </summary>
    private readonly List<CMsgGoods> _goodsAward = new List<CMsgGoods>();
    [ProtoMember(5, Name=@"goodsAward", DataFormat = global::ProtoBuf.DataFormat.Default)]        public List<CMsgGoods> goodsAward
    {
      get { return _goodsAward; }
    }
  
    /// <summary>
    /// Each string becomes a separate tag-6 entry, so list order and duplicates both survive the
    /// wire. An empty string is still written as a zero-length entry, unlike the scalar fields
    /// above.
    /// </summary>
    private readonly List<string> _equipAward = new List<string>();
    [ProtoMember(6, Name=@"equipAward", DataFormat = global::ProtoBuf.DataFormat.Default)]        public List<string> equipAward
    {
      get { return _equipAward; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
