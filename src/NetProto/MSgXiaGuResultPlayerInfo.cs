/*
 * Carries one player's per-match figures as a protobuf-net contract: twelve optional scalar or
 * string fields under tags 1 to 12, plus an extension store for tags the class does not map. The
 * serializer builds an instance through the empty constructor and fills it through the property
 * setters. Nothing else in the class reads or changes this state.
 */
namespace NetProto
{
  using global::System;
  using global::System.Collections.Generic;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MSgXiaGuResultPlayerInfo")]
  public partial class MSgXiaGuResultPlayerInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The serializer needs a parameterless constructor. Every field then starts at its type's
    /// default, which is also the value treated as absent on the wire.
    /// </summary>
    public MSgXiaGuResultPlayerInfo() {}
    
    private int _playerid;
    /// <summary>
    /// Tag 1, not the property name, identifies this value on the wire, so renumbering it breaks
    /// compatibility with peers that use the same schema. IsRequired is false and the default is 0,
    /// so a zero is not written and reads back as 0. An explicit 0 and a missing value therefore
    /// decode the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int playerid
    {
      get { return _playerid; }
      set { _playerid = value; }
    }
    private int _wjIndex;
    /// <summary>
    /// Every int in this class is written as a varint because of TwosComplement. Small non-negative
    /// values take one or two bytes, while any negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wjIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int wjIndex
    {
      get { return _wjIndex; }
      set { _wjIndex = value; }
    }
    private int _battleprizenum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"battleprizenum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battleprizenum
    {
      get { return _battleprizenum; }
      set { _battleprizenum = value; }
    }
    private bool _iswin;
    /// <summary>
    /// Booleans go out as varints. With a false default only true is written, so a reader cannot
    /// tell false from a sender that never set the field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iswin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool iswin
    {
      get { return _iswin; }
      set { _iswin = value; }
    }
    private int _killcount;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"killcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int killcount
    {
      get { return _killcount; }
      set { _killcount = value; }
    }
    private int _deadcount;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"deadcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int deadcount
    {
      get { return _deadcount; }
      set { _deadcount = value; }
    }
    private int _hithelpercount;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"hithelpercount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hithelpercount
    {
      get { return _hithelpercount; }
      set { _hithelpercount = value; }
    }
    private int _teamid;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int teamid
    {
      get { return _teamid; }
      set { _teamid = value; }
    }
    private bool _bOnline;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"bOnline", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool bOnline
    {
      get { return _bOnline; }
      set { _bOnline = value; }
    }
    /// <summary>
    /// The initialiser matches the declared DefaultValue. A freshly constructed instance therefore
    /// counts as unset for this field, and nothing is written for it until a different string is
    /// assigned.
    /// </summary>
    private string _playername = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"playername", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string playername
    {
      get { return _playername; }
      set { _playername = value; }
    }
    private bool _isfirstwin;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"isfirstwin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isfirstwin
    {
      get { return _isfirstwin; }
      set { _isfirstwin = value; }
    }
    private int _wjstar;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"wjstar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int wjstar
    {
      get { return _wjstar; }
      set { _wjstar = value; }
    }
    /// <summary>
    /// Holds fields whose tags match no property, so they survive a read and are written back on
    /// the next serialize. GetExtensionObject creates the store only when called with
    /// createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
