/*
 * Requests a ranking by eRankType and float version with protobuf-net. Both fields are optional,
 * and each is left off the wire when it equals its default.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"MsgReqRankList")]
  public class MsgReqRankList : IExtensible
  {
    public MsgReqRankList() {}
    
    /// <summary>
    /// The initializer matches DefaultValue, so a type of RT_RANK_NO is not written, and a missing
    /// tag 1 reads back as RT_RANK_NO.
    /// </summary>
    private eRankType _type = eRankType.RT_RANK_NO;
    [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(eRankType.RT_RANK_NO)]
    public eRankType type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Sent as a 4-byte fixed32 after key byte 0x15. A version of 0 is omitted.
    /// </summary>
    private float _version = default(float);
    [ProtoMember(2, IsRequired = false, Name=@"version", DataFormat = DataFormat.FixedSize)]
    [DefaultValue(default(float))]
    public float version
    {
      get { return _version; }
      set { _version = value; }
    }
    /// <summary>
    /// Holds unknown tags so they are not lost when the message is re-serialized.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
