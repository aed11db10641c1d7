/*
 * Defines protobuf-net message contracts for the network layer: a three-int star index, messages
 * that embed that index with extra flags and enums, a rename message, a repeated list of nested
 * entries, and a heartbeat with a float. MsgInbornOpen and MsgInbornXiLian carry
 * MsgInbornStarIndex as a nested message in field 1, written as a length-prefixed sub-message.
 * Every int field here uses ZigZag, enums use plain varints, and the float uses fixed four-byte
 * encoding. Each class implements IExtensible, so fields a peer sends that this contract lacks are
 * kept and written back on re-serialization.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;
namespace NetProto
{
  /// <summary>
  /// Holds three signed ints under field numbers 1 to 3. On the wire the numbers identify the
  /// fields, not the property names, so renumbering breaks compatibility with peers built from the
  /// old contract, while renaming a property does not.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgInbornStarIndex")]
  public  class MsgInbornStarIndex : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each backing field starts at the value its DefaultValue attribute declares. protobuf-net
    /// skips writing a field equal to its DefaultValue and leaves the initializer when the field is
    /// absent, so the two must change together: if _idx started at 5 while DefaultValue stayed 0, a
    /// sender's 0 would be omitted and read back as 5.
    /// </summary>
    private int _idx = default(int);
    private int _id = default(int);
    private int _star_id = default(int);
    /// <summary>
    /// Store for unknown fields, filled by protobuf-net while reading and replayed while writing;
    /// it stays null until GetExtensionObject is called with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// ZigZag maps signed values to unsigned before varint encoding so small negatives stay short:
    /// 0→0, -1→1, 1→2, -2→3, so -1 costs one byte instead of the ten a plain varint needs. Both
    /// peers must agree on the format, since a ZigZag 1 read as a plain varint comes out as 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"idx", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int idx
    {
      get { return _idx; }
      set { _idx = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"star_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int star_id
    {
      get { return _star_id; }
      set { _star_id = value; }
    }
    #region IExtensible
    /// <summary>
    /// protobuf-net reaches the extension store through this explicit interface member; passing the
    /// field by ref lets Extensible.GetExtensionObject allocate the store on first need and assign
    /// it back into extensionObject.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Pairs a ZigZag int with an enum; while formation is FORMATION_TYPE_NORMAL, nothing is written
  /// for field 2 because that value matches its DefaultValue.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgInbornSelect")]
  public class MsgInbornSelect : global::ProtoBuf.IExtensible
  {
    private int _idx = default(int);
    private eFormationType _formation = eFormationType.FORMATION_TYPE_NORMAL;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"idx", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int idx
    {
      get { return _idx; }
      set { _idx = value; }
    }
    /// <summary>
    /// Enums go out as a plain varint of their underlying integer, so renumbering eFormationType
    /// members changes what the other side decodes.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"formation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(eFormationType.FORMATION_TYPE_NORMAL)]
    public eFormationType formation
    {
      get { return _formation; }
      set { _formation = value; }
    }
    #region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Carries a repeated field of nested StarLeftInfo messages; an empty list writes no bytes for
  /// field 1, so an empty list and an absent one read back the same.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgInbornGetStarLeft")]
  public class MsgInbornGetStarLeft : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list is readonly with no setter: protobuf-net adds decoded items to this existing
    /// instance, so deserializing into an already populated object appends to what is there instead
    /// of replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgInbornGetStarLeft.StarLeftInfo> _star_left_list = new global::System.Collections.Generic.List<MsgInbornGetStarLeft.StarLeftInfo>();
    /// <summary>
    /// Each element goes out as its own length-prefixed occurrence of field 1; nested messages use
    /// DataFormat.Default and cannot be packed.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"star_left_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgInbornGetStarLeft.StarLeftInfo> star_left_list
    {
      get { return _star_left_list; }
    }

    #region IExtensible
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  
    /// <summary>
    /// Nested message with its own contract name and its own extension store, independent of the
    /// enclosing message's store.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"StarLeftInfo")]
    public class StarLeftInfo : global::ProtoBuf.IExtensible
    {
      private int _idx = default(int);
      private PinZhi _pin_zhi = PinZhi.None;
      private int _cnt = default(int);
      private global::ProtoBuf.IExtension extensionObject;
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"idx", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int idx
      {
        get { return _idx; }
        set { _idx = value; }
      }
      /// <summary>
      /// pin_zhi uses a plain varint while idx and cnt use ZigZag, so a negative cnt stays compact
      /// but a negative enum value would be sign-extended to ten bytes.
      /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"pin_zhi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(PinZhi.None)]
      public PinZhi pin_zhi
      {
        get { return _pin_zhi; }
        set { _pin_zhi = value; }
      }
      [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"cnt", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int cnt
      {
        get { return _cnt; }
        set { _cnt = value; }
      }
      #region IExtensible
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      #endregion
    }
}

  /// <summary>
  /// Holds an int, a string and a bool; a false ret matches its DefaultValue and is omitted, so the
  /// reader cannot tell a false result from ret never being set.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgInbornRename")]
  public  class MsgInbornRename : global::ProtoBuf.IExtensible
  {
    private int _idx = default(int);
    /// <summary>
    /// Starting at an empty string means an absent field reads back as "" rather than null.
    /// </summary>
    private string _new_name = "";
    private bool _ret = default(bool);
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"idx", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int idx
    {
      get { return _idx; }
      set { _idx = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"new_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string new_name
    {
      get { return _new_name; }
      set { _new_name = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    #region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgInbornOpen")]
  public class MsgInbornOpen : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// No initializer, so index is null on a fresh instance until a caller assigns a
    /// MsgInbornStarIndex; field 1 is marked IsRequired.
    /// </summary>
    private MsgInbornStarIndex _index;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MsgInbornStarIndex index
    {
      get { return _index; }
      set { _index = value; }
    }

    /// <summary>
    /// error_code and pin_zhi are optional and omitted while at E_IOET_NONE and None; declaration
    /// order does not affect the wire layout, only the field numbers do.
    /// </summary>
    private EInbornOpenErrorType _error_code = EInbornOpenErrorType.E_IOET_NONE;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(EInbornOpenErrorType.E_IOET_NONE)]
    public EInbornOpenErrorType error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }

    private PinZhi _pin_zhi = PinZhi.None;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"pin_zhi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PinZhi.None)]
    public PinZhi pin_zhi
    {
      get { return _pin_zhi; }
      set { _pin_zhi = value; }
    }

  #region IExtensible
  private global::ProtoBuf.IExtension extensionObject;

  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  #endregion
}

  /// <summary>
  /// Embeds the required index plus an enum and three bools; each bool is written only when true,
  /// because false equals its DefaultValue.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgInbornXiLian")]
  public class MsgInbornXiLian : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Like MsgInbornOpen, this holds null until assigned, since the field has no initializer.
    /// </summary>
    private MsgInbornStarIndex _index;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MsgInbornStarIndex index
    {
      get { return _index; }
      set { _index = value; }
    }

    private bool _is_lock = default(bool);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"is_lock", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_lock
    {
      get { return _is_lock; }
      set { _is_lock = value; }
    }

    private PinZhi _pin_zhi = PinZhi.None;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"pin_zhi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PinZhi.None)]
    public PinZhi pin_zhi
    {
      get { return _pin_zhi; }
      set { _pin_zhi = value; }
    }

    private bool _is_max = default(bool);
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"is_max", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_max
    {
      get { return _is_max; }
      set { _is_max = value; }
    }

    private bool _only_one = default(bool);
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"only_one", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool only_one
    {
      get { return _only_one; }
      set { _only_one = value; }
    }
  #region IExtensible
  private global::ProtoBuf.IExtension extensionObject;

  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  #endregion
}

  /// <summary>
  /// Carries one float; a time of 0 matches DefaultValue and is not written, so an empty message
  /// reads back time 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgHeartBeat")]
  public class MsgHeartBeat : global::ProtoBuf.IExtensible
  {
    private float _time = default(float);
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// FixedSize writes the float as four little-endian bytes after the tag, whatever its
    /// magnitude.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float time
    {
      get { return _time; }
      set { _time = value; }
    }
    #region IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }
	
}
