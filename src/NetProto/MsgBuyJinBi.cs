/*
 * Sends one integer, times, at protobuf tag 1.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"MsgBuyJinBi")]
  public class MsgBuyJinBi : IExtensible
  {
    public MsgBuyJinBi() {}
    
    /// <summary>
    /// CCMsgBuyJinBi_Ret has its own times field at tag 3. Each class keeps its own value, and
    /// nothing here copies one into the other.
    /// </summary>
    private int _times = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int times
    {
      get { return _times; }
      set { _times = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
