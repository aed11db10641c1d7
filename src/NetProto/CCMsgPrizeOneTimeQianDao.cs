/*
 * Wraps a single integer, DayNumber, at tag 1 as a protobuf-net message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgPrizeOneTimeQianDao")]
  public class CCMsgPrizeOneTimeQianDao : IExtensible
  {
    public CCMsgPrizeOneTimeQianDao() {}
    
    /// <summary>
    /// No range is checked here: any int, including zero or a negative, is accepted and encoded,
    /// with zero encoded by omission.
    /// </summary>
    private int _DayNumber = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"DayNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int DayNumber
    {
      get { return _DayNumber; }
      set { _DayNumber = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
