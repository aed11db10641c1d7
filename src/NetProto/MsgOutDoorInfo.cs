/*
 * Declares protobuf-net message contracts that hold only data, with no behaviour beyond property
 * storage. The serializer reads and writes each property by its ProtoMember tag number, so the
 * tags, not the property names or their order, define the wire format. Messages nest:
 * MsgOutDoorAllInfoToRS lists MsgOutDoorInfoToRS entries that list MsgOneRoomInfo, MsgOutDoors
 * lists MsgOutDoorBaoXiangs, and CMsgRequestGetRegionObjectRet carries a CCMsgOpenBaoXiang_Ret
 * whose award_list holds MsgActGoodsCfg. Every class implements IExtensible, so fields a reader
 * does not know are kept and written back out.
 */
namespace NetProto
{
  using System;
  using System.Collections.Generic;
  using ProtoBuf;
  using global::ProtoBuf.Meta;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MsgOutDoorInfoToRS")]
  public partial class MsgOutDoorInfoToRS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The constructor body is empty, so all state comes from the field initializers. protobuf-net
    /// builds instances through this parameterless constructor by default, which means a freshly
    /// deserialized object starts with type 0 and an empty room list before any wire data is
    /// applied.
    /// </summary>
    public MsgOutDoorInfoToRS() {}
    
    /// <summary>
    /// Backs tag 1. Because DefaultValue is declared as 0, protobuf-net leaves the field off the
    /// wire when it holds 0. A reader that sees no tag 1 keeps the initializer's 0, so an explicit
    /// 0 and an absent value read back identically.
    /// </summary>
    private int _type = default(int);
    /// <summary>
    /// TwosComplement makes this a plain varint. Small positive numbers take one byte, but a
    /// negative value such as -1 is sign-extended to 64 bits and takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// The list is readonly and exposed through a getter only, so the deserializer adds entries
    /// into this same instance instead of replacing it. The contract numbers its members 1 and 3; a
    /// tag-2 field arriving from a peer is unknown here and ends up in the extension data.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgOneRoomInfo> _room = new global::System.Collections.Generic.List<MsgOneRoomInfo>();
    [global::ProtoBuf.ProtoMember(3, Name="room", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgOneRoomInfo> room
    {
      // Callers fill the list with Add. An empty list writes nothing, so an empty list and an
      // absent field cannot be told apart after a round trip.
      get { return _room; }
    }
  
    /// <summary>
    /// Stays null until Extensible.GetExtensionObject is called with createIfMissing true, which
    /// then allocates the store. The store holds fields this contract does not declare, so they
    /// survive a read-modify-write cycle. Every class below repeats this pattern.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, so it is reachable only through an IExtensible
    /// reference and not from the public surface of the class.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MsgOutDoorAllInfoToRS")]
  public partial class MsgOutDoorAllInfoToRS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Top of a three-level tree: info holds MsgOutDoorInfoToRS entries, each of which holds
    /// MsgOneRoomInfo entries, and playerinfo sits beside info at tag 2.
    /// </summary>
    public MsgOutDoorAllInfoToRS() {}
    
    /// <summary>
    /// Each entry is written as a length-prefixed embedded message under tag 1, in list order.
    /// Reading appends entries in the order they appear on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgOutDoorInfoToRS> _info = new global::System.Collections.Generic.List<MsgOutDoorInfoToRS>();
    [global::ProtoBuf.ProtoMember(1, Name="info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgOutDoorInfoToRS> info
    {
      get { return _info; }
    }
  
    /// <summary>
    /// A separate repeated field at tag 2. Nothing in this contract ties entry k of playerinfo to
    /// entry k of info; any pairing is up to the code that fills them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgOutDoorPlayerInfo> _playerinfo = new global::System.Collections.Generic.List<MsgOutDoorPlayerInfo>();
    [global::ProtoBuf.ProtoMember(2, Name="playerinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgOutDoorPlayerInfo> playerinfo
    {
      get { return _playerinfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MsgOutDoorInfo")]
  public partial class MsgOutDoorInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Uses the same tags 1 and 3 as MsgOutDoorInfoToRS and adds page at tag 2. Bytes written from
    /// a MsgOutDoorInfoToRS therefore parse here with page 0, while bytes from this class parsed as
    /// MsgOutDoorInfoToRS put page into that class's extension data.
    /// </summary>
    public MsgOutDoorInfo() {}
    
    private int _type = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Tag 2, omitted when 0. A request for page 0 therefore produces no page field at all, and it
    /// reads back as 0.
    /// </summary>
    private int _page = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int page
    {
      get { return _page; }
      set { _page = value; }
    }
    /// <summary>
    /// Tag 3 with the same element type as MsgOutDoorInfoToRS.room, so room lists move between the
    /// two contracts unchanged.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgOneRoomInfo> _room = new global::System.Collections.Generic.List<MsgOneRoomInfo>();
    [global::ProtoBuf.ProtoMember(3, Name="room", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgOneRoomInfo> room
    {
      get { return _room; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MsgOutDoorBaoXiangInfo")]
  public partial class MsgOutDoorBaoXiangInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Pairs a scalar index with a list of int states.
    /// </summary>
    public MsgOutDoorBaoXiangInfo() {}
    
    private int _index = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    /// <summary>
    /// IsPacked is not set, so each element is written under its own key. For example, state [0, 1]
    /// gives key (2&lt;&lt;3)|0 = 0x10, then 0x00, then 0x10 again, then 0x01: four bytes in total.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _state = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> state
    {
      get { return _state; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MsgOutDoorPlayerData")]
  public partial class MsgOutDoorPlayerData : global::ProtoBuf.IExtensible
  {
    public MsgOutDoorPlayerData() {}
    
    /// <summary>
    /// The only member. The name bao_xiang also appears in MsgOutDoorBaoXiangs as a plain int; the
    /// two live in different contracts and do not affect each other on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgOutDoorBaoXiangInfo> _bao_xiang = new global::System.Collections.Generic.List<MsgOutDoorBaoXiangInfo>();
    [global::ProtoBuf.ProtoMember(1, Name="bao_xiang", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgOutDoorBaoXiangInfo> bao_xiang
    {
      get { return _bao_xiang; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MsgOutDoorBaoXiangs")]
  public partial class MsgOutDoorBaoXiangs : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// All three scalars default to 0 and are skipped when 0, so an instance that is entirely zero
    /// serializes to zero bytes.
    /// </summary>
    public MsgOutDoorBaoXiangs() {}
    
    private int _rs_id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="rs_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int rs_id
    {
      get { return _rs_id; }
      set { _rs_id = value; }
    }
    /// <summary>
    /// An int at tag 2 here, unlike the list of the same name in MsgOutDoorPlayerData.
    /// </summary>
    private int _bao_xiang = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="bao_xiang", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int bao_xiang
    {
      get { return _bao_xiang; }
      set { _bao_xiang = value; }
    }
    /// <summary>
    /// Tag 3, omitted when 0, so group 0 and "no group sent" are indistinguishable to a reader.
    /// </summary>
    private int _group = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int group
    {
      get { return _group; }
      set { _group = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MsgOutDoors")]
  public partial class MsgOutDoors : global::ProtoBuf.IExtensible
  {
    public MsgOutDoors() {}
    
    /// <summary>
    /// Each MsgOutDoorBaoXiangs is written under key (1&lt;&lt;3)|2 = 0x0A plus a length. An
    /// all-zero entry still appears as the two bytes 0x0A 0x00, so it keeps its place in the list
    /// count after reading.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgOutDoorBaoXiangs> _data = new global::System.Collections.Generic.List<MsgOutDoorBaoXiangs>();
    [global::ProtoBuf.ProtoMember(1, Name="data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgOutDoorBaoXiangs> data
    {
      get { return _data; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MsgRequsetRoom")]
  public partial class MsgRequsetRoom : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Carries type and page under the same tags 1 and 2 as MsgOutDoorInfo but has no room list.
    /// MsgOutDoorInfo bytes parsed here put their room entries into the extension data.
    /// </summary>
    public MsgRequsetRoom() {}
    
    private int _type = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _page = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int page
    {
      get { return _page; }
      set { _page = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MsgRequsetEnterRoom")]
  public partial class MsgRequsetEnterRoom : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Three independent ints at tags 1 to 3. Any of them left at 0 is not sent and reads back as
    /// 0.
    /// </summary>
    public MsgRequsetEnterRoom() {}
    
    private int _type = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _roomid = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="roomid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int roomid
    {
      get { return _roomid; }
      set { _roomid = value; }
    }
    private int _playerid = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int playerid
    {
      get { return _playerid; }
      set { _playerid = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MsgSpecialDeletePlayer")]
  public partial class MsgSpecialDeletePlayer : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Two ints at tags 1 and 2, with the same zero-omission rule as every scalar int in this
    /// namespace.
    /// </summary>
    public MsgSpecialDeletePlayer() {}
    
    private int _playerid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int playerid
    {
      get { return _playerid; }
      set { _playerid = value; }
    }
    private int _regiontype = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="regiontype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int regiontype
    {
      get { return _regiontype; }
      set { _regiontype = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MsgDeleteFighter")]
  public partial class MsgDeleteFighter : global::ProtoBuf.IExtensible
  {
    public MsgDeleteFighter() {}
    
    /// <summary>
    /// Tag 1. Like the other ints here, a negative playerid costs ten bytes on the wire.
    /// </summary>
    private int _playerid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int playerid
    {
      get { return _playerid; }
      set { _playerid = value; }
    }
    /// <summary>
    /// For a ulong, TwosComplement is an unsigned varint: 300 becomes 0xAC 0x02, and values near
    /// 2^64 take ten bytes. A guid of 0 is not written.
    /// </summary>
    private ulong _guid = default(ulong);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgOpenBaoXiang")]
  public partial class CCMsgOpenBaoXiang : global::ProtoBuf.IExtensible
  {
    public CCMsgOpenBaoXiang() {}
    
    /// <summary>
    /// Written as varint 0 or 1 under tag 1. Because the default is false, only true actually
    /// appears on the wire.
    /// </summary>
    private bool _isSingle = default(bool);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="isSingle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool isSingle
    {
      get { return _isSingle; }
      set { _isSingle = value; }
    }
    /// <summary>
    /// Starts as an empty string rather than null. An empty value is omitted; a non-empty one is
    /// written as length-prefixed UTF-8 under tag 2.
    /// </summary>
    private string _oriName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="oriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string oriName
    {
      get { return _oriName; }
      set { _oriName = value; }
    }
    /// <summary>
    /// Tag 3, omitted when 0, so a count of 0 is never sent explicitly.
    /// </summary>
    private int _count = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgRequestDrawBaoXiang")]
  public partial class CCMsgRequestDrawBaoXiang : global::ProtoBuf.IExtensible
  {
    public CCMsgRequestDrawBaoXiang() {}
    
    /// <summary>
    /// The only member. A request with isSingle false serializes to zero bytes, and an empty
    /// payload reads back as false.
    /// </summary>
    private bool _isSingle = default(bool);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="isSingle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool isSingle
    {
      get { return _isSingle; }
      set { _isSingle = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgDrawBaoXiangRole")]
  public partial class CCMsgDrawBaoXiangRole : global::ProtoBuf.IExtensible
  {
    public CCMsgDrawBaoXiangRole() {}
    
    /// <summary>
    /// index and CardCount sit at tags 1 and 2, each omitted when 0.
    /// </summary>
    private int _index = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _CardCount = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="CardCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int CardCount
    {
      get { return _CardCount; }
      set { _CardCount = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgDrawBaoXiangAwrad")]
  public partial class CCMsgDrawBaoXiangAwrad : global::ProtoBuf.IExtensible
  {
    public CCMsgDrawBaoXiangAwrad() {}
    
    /// <summary>
    /// Declared as int rather than the nested Type enum, so any integer is accepted and round-trips
    /// unchanged, including values other than 1 and 2. Compare with a cast, for example type ==
    /// (int)Type.HERO.
    /// </summary>
    private int _type = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Tag 3, omitted while null. The contract skips tag 2, so a tag-2 field from a peer goes into
    /// the extension data. Readers should null-check this field before use.
    /// </summary>
    private CCMsgDrawBaoXiangRole _roles = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="roles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public CCMsgDrawBaoXiangRole roles
    {
      get { return _roles; }
      set { _roles = value; }
    }
    /// <summary>
    /// Tag 4, omitted while null. It is independent of roles; nothing here enforces that only one
    /// of the two is set.
    /// </summary>
    private CMsgGoods _items = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public CMsgGoods items
    {
      get { return _items; }
      set { _items = value; }
    }

    /// <summary>
    /// Values of type: which of roles and items the award carries.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Type")]
    public enum Type
    {
      /// <summary>
      /// The ProtoEnum names and values match the C# members one for one, so the enum's numbers are
      /// the ones compared against the int field type.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"HERO", Value=1)]
      HERO = 1,

      [global::ProtoBuf.ProtoEnum(Name=@"ITEM", Value=2)]
      ITEM = 2
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCPlayerDrawBaoXiangUpdate")]
  public partial class CCPlayerDrawBaoXiangUpdate : global::ProtoBuf.IExtensible
  {
    public CCPlayerDrawBaoXiangUpdate() {}
    
    /// <summary>
    /// A plain int counter at tag 1, omitted when 0.
    /// </summary>
    private int _ZSFreeDrawCount = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="ZSFreeDrawCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int ZSFreeDrawCount
    {
      get { return _ZSFreeDrawCount; }
      set { _ZSFreeDrawCount = value; }
    }
    private int _totalZuanShi = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="totalZuanShi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int totalZuanShi
    {
      get { return _totalZuanShi; }
      set { _totalZuanShi = value; }
    }
    /// <summary>
    /// TicketNumber (tag 3) and TicketList (tag 4) are separate unpacked int lists. Each element
    /// carries its own key, and entries are appended on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _TicketNumber = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name="TicketNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> TicketNumber
    {
      get { return _TicketNumber; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _TicketList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(4, Name="TicketList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> TicketList
    {
      get { return _TicketList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MsgCardBaoXiang")]
  public partial class MsgCardBaoXiang : global::ProtoBuf.IExtensible
  {
    public MsgCardBaoXiang() {}
    
    /// <summary>
    /// Every scalar in this message defaults to 0 or an empty string and is skipped at that value,
    /// so an all-default MsgCardBaoXiang serializes to nothing.
    /// </summary>
    private int _level = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _exp = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    private int _bd_count = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="bd_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int bd_count
    {
      get { return _bd_count; }
      set { _bd_count = value; }
    }
    private int _rd_count = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="rd_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int rd_count
    {
      get { return _rd_count; }
      set { _rd_count = value; }
    }
    private int _rd_today = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="rd_today", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int rd_today
    {
      get { return _rd_today; }
      set { _rd_today = value; }
    }
    /// <summary>
    /// A free-form string at tag 6. Any format it follows is set by its producer; this contract
    /// only stores the text.
    /// </summary>
    private string _rd_time = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="rd_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string rd_time
    {
      get { return _rd_time; }
      set { _rd_time = value; }
    }
    /// <summary>
    /// A uint varint. Values of 2^31 and above take at most five bytes, unlike negative ints, and 0
    /// is not written.
    /// </summary>
    private uint _arena_card = default(uint);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="arena_card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint arena_card
    {
      get { return _arena_card; }
      set { _arena_card = value; }
    }
    /// <summary>
    /// BDQiyuan (tag 8) and RDQiyuan (tag 9) are independent lists of embedded CCQiYuanCount
    /// messages, each appended in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCQiYuanCount> _BDQiyuan = new global::System.Collections.Generic.List<CCQiYuanCount>();
    [global::ProtoBuf.ProtoMember(8, Name="BDQiyuan", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCQiYuanCount> BDQiyuan
    {
      get { return _BDQiyuan; }
    }
  
    private readonly global::System.Collections.Generic.List<CCQiYuanCount> _RDQiyuan = new global::System.Collections.Generic.List<CCQiYuanCount>();
    [global::ProtoBuf.ProtoMember(9, Name="RDQiyuan", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCQiYuanCount> RDQiyuan
    {
      get { return _RDQiyuan; }
    }
  
    /// <summary>
    /// Tag 10 still gives a one-byte key, because (10&lt;&lt;3)|0 = 80 is below 128. The value is
    /// omitted when 0.
    /// </summary>
    private int _rd_today_teqauncount = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="rd_today_teqauncount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int rd_today_teqauncount
    {
      get { return _rd_today_teqauncount; }
      set { _rd_today_teqauncount = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CCMsgOpenBaoXiang_Ret")]
  public partial class CCMsgOpenBaoXiang_Ret : global::ProtoBuf.IExtensible
  {
    public CCMsgOpenBaoXiang_Ret() {}
    
    /// <summary>
    /// Each MsgActGoodsCfg is written length-prefixed under tag 1. An empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MsgActGoodsCfg> _award_list = new global::System.Collections.Generic.List<MsgActGoodsCfg>();
    [global::ProtoBuf.ProtoMember(1, Name="award_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MsgActGoodsCfg> award_list
    {
      get { return _award_list; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CMsgRequestGetRegionObject")]
  public partial class CMsgRequestGetRegionObject : global::ProtoBuf.IExtensible
  {
    public CMsgRequestGetRegionObject() {}
    
    /// <summary>
    /// Starts at eROT_NONE, the same value named in DefaultValue, so eROT_NONE is not written.
    /// Other members are written as a varint of their underlying number.
    /// </summary>
    private eRegionObjectType _type = eRegionObjectType.eROT_NONE;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(eRegionObjectType.eROT_NONE)]
    public eRegionObjectType type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _id = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Holds a nested CCMsgFightWJ message rather than a number. It is omitted while null and stays
    /// null after reading if tag 3 is absent.
    /// </summary>
    private CCMsgFightWJ _fighterid = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="fighterid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public CCMsgFightWJ fighterid
    {
      get { return _fighterid; }
      set { _fighterid = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CMsgRequestGetRegionObjectRet")]
  public partial class CMsgRequestGetRegionObjectRet : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Repeats type and id under the same tags 1 and 2 as CMsgRequestGetRegionObject and adds
    /// unionid and Prize at tags 3 and 4. The request's fighterid at tag 3 would land in unionid's
    /// slot with a different wire type.
    /// </summary>
    public CMsgRequestGetRegionObjectRet() {}
    
    private eRegionObjectType _type = eRegionObjectType.eROT_NONE;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(eRegionObjectType.eROT_NONE)]
    public eRegionObjectType type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _id = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _unionid = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="unionid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int unionid
    {
      get { return _unionid; }
      set { _unionid = value; }
    }
    /// <summary>
    /// Nests CCMsgOpenBaoXiang_Ret, so awards are reached through Prize.award_list. Prize is null
    /// when tag 4 was not sent, so check it before walking the list.
    /// </summary>
    private CCMsgOpenBaoXiang_Ret _Prize = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="Prize", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public CCMsgOpenBaoXiang_Ret Prize
    {
      get { return _Prize; }
      set { _Prize = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
