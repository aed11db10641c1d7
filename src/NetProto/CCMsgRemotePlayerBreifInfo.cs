/*
 * Holds a remote player's brief profile for protobuf-net serialization: an optional union name and
 * a repeated list of CCMsgRemoteWuJiangBreifInfo entries. Each entry is written as an embedded
 * message under tag 3.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgRemotePlayerBreifInfo")]
  public class CCMsgRemotePlayerBreifInfo : IExtensible
  {
    public CCMsgRemotePlayerBreifInfo() {}
    
    /// <summary>
    /// The initializer matches DefaultValue, so an empty name is not written, and a missing tag
    /// reads back as "".
    /// </summary>
    private string _unionName = "";
    [ProtoMember(2, IsRequired = false, Name=@"unionName", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    /// <summary>
    /// The list is readonly with a getter only, so the deserializer appends decoded entries to this
    /// same instance. An empty list writes no bytes.
    /// </summary>
    private readonly List<CCMsgRemoteWuJiangBreifInfo> _wuJiangs = new List<CCMsgRemoteWuJiangBreifInfo>();
    [ProtoMember(3, Name=@"wuJiangs", DataFormat = DataFormat.Default)]
    public List<CCMsgRemoteWuJiangBreifInfo> wuJiangs
    {
      get { return _wuJiangs; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
