/*
 * Carries one integer, suiPianCount, under tag 1 of a protobuf-net message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgPrizeSecondLoginDayWJ_Ret")]
  public class CCMsgPrizeSecondLoginDayWJ_Ret : IExtensible
  {
    public CCMsgPrizeSecondLoginDayWJ_Ret() {}
    
    private int _suiPianCount = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"suiPianCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int suiPianCount
    {
      get { return _suiPianCount; }
      set { _suiPianCount = value; }
    }
    /// <summary>
    /// Extensible.GetExtensionObject fills this lazily when createIfMissing is true. It stays null
    /// for a message that never receives unknown fields.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
