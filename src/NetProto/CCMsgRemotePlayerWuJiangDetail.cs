/*
 * Pairs an int player id (tag 1) with one nested CMsgWuJiang message (tag 2) for protobuf-net.
 * Both fields are optional, so a default value is left off the wire.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgRemotePlayerWuJiangDetail")]
  public class CCMsgRemotePlayerWuJiangDetail : IExtensible
  {
    public CCMsgRemotePlayerWuJiangDetail() {}
    
    /// <summary>
    /// With the default 0, no bytes are written for the field, and a reader that finds no tag 1
    /// keeps the 0 set here.
    /// </summary>
    private int _playerGuid = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"playerGuid", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int playerGuid
    {
      get { return _playerGuid; }
      set { _playerGuid = value; }
    }
    /// <summary>
    /// A null value writes nothing, and a missing tag 2 leaves this null, so callers must check it
    /// before use.
    /// </summary>
    private CMsgWuJiang _detailInfo = null;
    [ProtoMember(2, IsRequired = false, Name=@"detailInfo", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public CMsgWuJiang detailInfo
    {
      get { return _detailInfo; }
      set { _detailInfo = value; }
    }
    /// <summary>
    /// Keeps any tags this class does not declare, so they survive a read-then-write round trip.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
