/*
 * Sends a single integer, awardID, as protobuf tag 1.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgRequestAward3DayChongZhi")]
  public class CCMsgRequestAward3DayChongZhi : IExtensible
  {
    public CCMsgRequestAward3DayChongZhi() {}
    
    /// <summary>
    /// Because 0 equals the DefaultValue, an awardID of 0 is never encoded, and the receiver cannot
    /// tell it apart from a message that left the field out.
    /// </summary>
    private int _awardID = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"awardID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int awardID
    {
      get { return _awardID; }
      set { _awardID = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
