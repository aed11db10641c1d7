/*
 * Carries one integer, AddTiLi, under protobuf tag 1. A zero value is omitted, so a message with
 * AddTiLi of 0 and no unknown fields encodes to zero bytes.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgBuyTiLi_Ret")]
  public class CCMsgBuyTiLi_Ret : IExtensible
  {
    public CCMsgBuyTiLi_Ret() {}
    
    private int _AddTiLi = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"AddTiLi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int AddTiLi
    {
      get { return _AddTiLi; }
      set { _AddTiLi = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
