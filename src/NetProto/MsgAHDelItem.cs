/*
 * Carries an optional string guid, a uint pl_guid and a bool success for protobuf-net. Every field
 * has a default that matches its initializer, so default values are omitted and read back
 * unchanged.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"MsgAHDelItem")]
  public class MsgAHDelItem : IExtensible
  {
    public MsgAHDelItem() {}
    
    /// <summary>
    /// An empty string writes nothing, and a message with no tag 1 yields "" rather than null.
    /// </summary>
    private string _guid = "";
    [ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private uint _pl_guid = default(uint);
    [ProtoMember(2, IsRequired = false, Name=@"pl_guid", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint pl_guid
    {
      get { return _pl_guid; }
      set { _pl_guid = value; }
    }
    /// <summary>
    /// false is the default, so only true reaches the wire. Readers cannot tell a false that was
    /// sent from one that was absent.
    /// </summary>
    private bool _success = default(bool);
    [ProtoMember(3, IsRequired = false, Name=@"success", DataFormat = DataFormat.Default)]
    [DefaultValue(default(bool))]
    public bool success
    {
      get { return _success; }
      set { _success = value; }
    }
    /// <summary>
    /// Unknown tags are stored here for round trips.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
