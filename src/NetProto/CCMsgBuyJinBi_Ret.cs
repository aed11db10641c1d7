/*
 * Groups the integer totals cost_rmb, cost_real_rmb and times with a repeated list of
 * CCMsgBuyJinBi_OneRet entries, each nested as its own length-prefixed message under tag 4.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgBuyJinBi_Ret")]
  public class CCMsgBuyJinBi_Ret : IExtensible
  {
    public CCMsgBuyJinBi_Ret() {}
    
    private int _cost_rmb = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"cost_rmb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int cost_rmb
    {
      get { return _cost_rmb; }
      set { _cost_rmb = value; }
    }
    private int _cost_real_rmb = default(int);
    [ProtoMember(2, IsRequired = false, Name=@"cost_real_rmb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int cost_real_rmb
    {
      get { return _cost_real_rmb; }
      set { _cost_real_rmb = value; }
    }
    private int _times = default(int);
    [ProtoMember(3, IsRequired = false, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int times
    {
      get { return _times; }
      set { _times = value; }
    }
    /// <summary>
    /// The list is created once and exposed without a setter, so it is never null. protobuf-net
    /// adds decoded items to it, and decoding into an instance that already holds items appends
    /// rather than replaces. An empty list writes nothing.
    /// </summary>
    private readonly List<CCMsgBuyJinBi_OneRet> _ret = new List<CCMsgBuyJinBi_OneRet>();
    [ProtoMember(4, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]        public List<CCMsgBuyJinBi_OneRet> ret
    {
      get { return _ret; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
