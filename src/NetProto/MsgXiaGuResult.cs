/*
 * Reports a team match outcome as a protobuf-net message. It holds the winning team id,
 * MSgXiaGuResultPlayerInfo records under tag 2, and six repeated integer lists under tags 3 to 8.
 * All lists are read-only and allocated at construction, so a decoded message has empty rather
 * than null lists when a tag is absent.
 */
namespace NetProto
{
  using global::System;
  using global::System.Collections.Generic;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgXiaGuResult")]
  public partial class MsgXiaGuResult : global::ProtoBuf.IExtensible
  {
    public MsgXiaGuResult() {}
    
    /// <summary>
    /// The default 0 is not written, so an explicit 0 and an unset value decode the same.
    /// </summary>
    private int _winteamid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"winteamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int winteamid
    {
      get { return _winteamid; }
      set { _winteamid = value; }
    }
    /// <summary>
    /// Each player record is a separate length-prefixed tag 2 entry. Deserializing again into the
    /// same instance appends to the existing records, so clear the list before reusing an instance.
    /// </summary>
    private readonly List<MSgXiaGuResultPlayerInfo> _playerinfo = new List<MSgXiaGuResultPlayerInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"playerinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<MSgXiaGuResultPlayerInfo> playerinfo
    {
      get { return _playerinfo; }
    }
  
    /// <summary>
    /// Not marked IsPacked, so every element is written as a varint with its own tag 3 prefix, in
    /// list order. The same holds for the lists under tags 4 to 8.
    /// </summary>
    private readonly List<int> _MaxBeDamagePlayer = new List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"MaxBeDamagePlayer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> MaxBeDamagePlayer
    {
      get { return _MaxBeDamagePlayer; }
    }
  
    private readonly List<int> _MaxKDAPlayer = new List<int>();
    [global::ProtoBuf.ProtoMember(4, Name=@"MaxKDAPlayer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> MaxKDAPlayer
    {
      get { return _MaxKDAPlayer; }
    }
  
    private readonly List<int> _MaxKiller = new List<int>();
    [global::ProtoBuf.ProtoMember(5, Name=@"MaxKiller", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> MaxKiller
    {
      get { return _MaxKiller; }
    }
  
    private readonly List<int> _MinDeadPlayer = new List<int>();
    [global::ProtoBuf.ProtoMember(6, Name=@"MinDeadPlayer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> MinDeadPlayer
    {
      get { return _MinDeadPlayer; }
    }
  
    private readonly List<int> _MaxHitHelper = new List<int>();
    [global::ProtoBuf.ProtoMember(7, Name=@"MaxHitHelper", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> MaxHitHelper
    {
      get { return _MaxHitHelper; }
    }
  
    private readonly List<int> _MaxQiZiPlayer = new List<int>();
    [global::ProtoBuf.ProtoMember(8, Name=@"MaxQiZiPlayer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> MaxQiZiPlayer
    {
      get { return _MaxQiZiPlayer; }
    }
  
    /// <summary>
    /// Keeps unmapped tags from incoming data so they are written back out unchanged when this
    /// message is serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
