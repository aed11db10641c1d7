/*
 * Carries two optional int values, index (tag 1) and stars (tag 2), for protobuf-net. It is the
 * element type of CCMsgRemotePlayerBreifInfo.wuJiangs.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgRemoteWuJiangBreifInfo")]
  public class CCMsgRemoteWuJiangBreifInfo : IExtensible
  {
    public CCMsgRemoteWuJiangBreifInfo() {}
    
    /// <summary>
    /// A zero is omitted on the wire. For example, stars = 3 becomes key byte 0x10 then 0x03, while
    /// index = 0 adds nothing.
    /// </summary>
    private int _index = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"index", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _stars = default(int);
    [ProtoMember(2, IsRequired = false, Name=@"stars", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int stars
    {
      get { return _stars; }
      set { _stars = value; }
    }
    /// <summary>
    /// Created on demand by Extensible.GetExtensionObject when createIfMissing is true.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
