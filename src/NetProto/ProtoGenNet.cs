/*
 * Declares the protobuf-net message contracts for creating regions, adding or switching players
 * into regions, reporting online state, entering activities and returning activity results. Each
 * class is a property bag: callers fill it, protobuf-net writes each member under its ProtoMember
 * tag, and the receiver reads the bytes into a new instance made through the parameterless
 * constructor. The tag numbers and declared types define the wire format, not the property names,
 * so both ends must agree on them. An optional scalar equal to its DefaultValue is left off the
 * wire and comes back as the field initializer. Lists arrive empty rather than null, and unknown
 * tags are kept in each class's extension object.
 */
namespace NetProto
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgKuaFuCreateRegion")]
    public partial class MsgKuaFuCreateRegion : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Carries a resource id plus team assignments, fighters and activity players used for
        /// region creation. protobuf-net needs a parameterless constructor to create instances
        /// while reading, so deserialization fails if this constructor is removed and only
        /// constructors with arguments remain.
        /// </summary>
        public MsgKuaFuCreateRegion() {}
        
        /// <summary>
        /// res_id is IsRequired and has no DefaultValue, so it is written on every send, even when
        /// zero. A zero takes two bytes: the field key and a single zero varint byte.
        /// </summary>
        private uint _res_id;
        /// <summary>
        /// Tag 1 identifies this member on the wire. If it is renumbered, old and new peers read
        /// each other's value into the wrong member or drop it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"res_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint res_id
        {
            get { return _res_id; }
            set { _res_id = value; }
        }
        /// <summary>
        /// List members are readonly and created with the object, so they are never null. When
        /// reading, protobuf-net adds decoded items to this same list, and an empty list writes
        /// nothing. The entries are not packed: each MsgGuidAndTeam is written as its own
        /// length-prefixed entry under tag 2.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgGuidAndTeam> _pl = new global::System.Collections.Generic.List<MsgGuidAndTeam>();
        [global::ProtoBuf.ProtoMember(2, Name=@"pl", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgGuidAndTeam> pl
        {
            // There is no setter, so callers fill or clear the existing list instead of assigning
            // a new one.
            get { return _pl; }
        }
  
        /// <summary>
        /// The initializer and the DefaultValue below must name the same value. The sender skips
        /// ACT_NULL, and the receiver gets ACT_NULL back only because the field starts there.
        /// </summary>
        private eActType _act_type = eActType.ACT_NULL;
        /// <summary>
        /// With TwosComplement, the enum's underlying integer goes out as a plain varint. A
        /// negative value would take ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"act_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(eActType.ACT_NULL)]
        public eActType act_type
        {
            get { return _act_type; }
            set { _act_type = value; }
        }
        /// <summary>
        /// A zero server_id is not sent at all. Any other value costs one key byte (0x20 for tag 4)
        /// plus its varint; for example, 300 becomes 0x20 0xAC 0x02, three bytes in all.
        /// </summary>
        private uint _server_id = default(uint);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }
        /// <summary>
        /// diffcult follows the same rule and is omitted when it is zero. The receiver cannot tell
        /// an explicit 0 from a value that was never set.
        /// </summary>
        private uint _diffcult = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"diffcult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint diffcult
        {
            get { return _diffcult; }
            set { _diffcult = value; }
        }
        /// <summary>
        /// Tag 6 carries zero or more MsgPlayerKuaFuFighter entries, each written as a
        /// length-prefixed nested message. The wire order is the list order, and reading appends
        /// the entries in that same order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgPlayerKuaFuFighter> _vp = new global::System.Collections.Generic.List<MsgPlayerKuaFuFighter>();
        [global::ProtoBuf.ProtoMember(6, Name=@"vp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgPlayerKuaFuFighter> vp
        {
            get { return _vp; }
        }
  
        /// <summary>
        /// isDelete is sent only when true, as two bytes: key 0x38 and value 1. False is left off
        /// the wire.
        /// </summary>
        private bool _isDelete = default(bool);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"isDelete", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool isDelete
        {
            get { return _isDelete; }
            set { _isDelete = value; }
        }
        /// <summary>
        /// exparam1 and exparam2 are signed and TwosComplement-encoded. A value of -1 takes ten
        /// bytes as a sign-extended 64-bit varint, while 0 is not written at all.
        /// </summary>
        private int _exparam1 = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"exparam1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int exparam1
        {
            get { return _exparam1; }
            set { _exparam1 = value; }
        }
        private int _exparam2 = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"exparam2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int exparam2
        {
            get { return _exparam2; }
            set { _exparam2 = value; }
        }
        /// <summary>
        /// Tag 10 still fits in a one-byte field key, since any tag from 1 to 15 needs only one key
        /// byte.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgPlayerBase> _act_pls = new global::System.Collections.Generic.List<MsgPlayerBase>();
        [global::ProtoBuf.ProtoMember(10, Name=@"act_pls", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgPlayerBase> act_pls
        {
            get { return _act_pls; }
        }
  
        /// <summary>
        /// Holds fields whose tags this class does not declare. protobuf-net creates it lazily
        /// through GetExtensionObject when createIfMissing is true and writes its contents back out
        /// when this object is serialized, so fields from a peer with a wider contract survive a
        /// read and re-send.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through
        /// IExtensible. The field is passed by ref so the helper can store the object it creates.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgKuaFuCreateRegionRet")]
    public partial class MsgKuaFuCreateRegionRet : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Carries a region_id together with act_type, the team list, server_id, two extra
        /// parameters and activity players. Like every class here, it needs this parameterless
        /// constructor for reading.
        /// </summary>
        public MsgKuaFuCreateRegionRet() {}
        
        /// <summary>
        /// Numbering starts at tag 2; no member uses tag 1, so a tag 1 field from a peer ends up in
        /// the extension object. region_id is required and is written even when zero.
        /// </summary>
        private uint _region_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"region_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint region_id
        {
            get { return _region_id; }
            set { _region_id = value; }
        }
        /// <summary>
        /// The same ACT_NULL pairing applies here as in MsgKuaFuCreateRegion: the initializer and
        /// DefaultValue must match, or an unsent value reads back differently.
        /// </summary>
        private eActType _act_type = eActType.ACT_NULL;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"act_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(eActType.ACT_NULL)]
        public eActType act_type
        {
            get { return _act_type; }
            set { _act_type = value; }
        }
        /// <summary>
        /// pl sits under tag 4 here but under tag 2 in MsgKuaFuCreateRegion. Same-named members
        /// carry different tags in each class, so the byte layouts of the two classes are not
        /// interchangeable.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgGuidAndTeam> _pl = new global::System.Collections.Generic.List<MsgGuidAndTeam>();
        [global::ProtoBuf.ProtoMember(4, Name=@"pl", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgGuidAndTeam> pl
        {
            get { return _pl; }
        }
  
        /// <summary>
        /// A server_id of zero is not sent, and the receiver sees 0 whether or not it was set.
        /// </summary>
        private uint _server_id = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }
        /// <summary>
        /// Signed and TwosComplement-encoded: 0 is skipped, and any negative value costs ten varint
        /// bytes.
        /// </summary>
        private int _exparam1 = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"exparam1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int exparam1
        {
            get { return _exparam1; }
            set { _exparam1 = value; }
        }
        /// <summary>
        /// Same encoding as exparam1, under tag 7 instead of tag 8 as in MsgKuaFuCreateRegion.
        /// </summary>
        private int _exparam2 = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"exparam2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int exparam2
        {
            get { return _exparam2; }
            set { _exparam2 = value; }
        }
        /// <summary>
        /// Each MsgPlayerBase is written as its own length-prefixed entry under tag 8. The list is
        /// empty, never null, after reading a message that had none.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgPlayerBase> _act_pls = new global::System.Collections.Generic.List<MsgPlayerBase>();
        [global::ProtoBuf.ProtoMember(8, Name=@"act_pls", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgPlayerBase> act_pls
        {
            get { return _act_pls; }
        }
  
        /// <summary>
        /// Keeps unknown fields for round-tripping, in the same way as the extension object in
        /// MsgKuaFuCreateRegion.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgKuaFuActRet")]
    public partial class MsgKuaFuActRet : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Carries one region_id with the activity type, a server_id, an optional player guid and
        /// team_id, region_res_id and a list of activity players.
        /// </summary>
        public MsgKuaFuActRet() {}
        
        /// <summary>
        /// Required, so region_id is sent on every message, including a value of 0.
        /// </summary>
        private uint _region_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"region_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint region_id
        {
            get { return _region_id; }
            set { _region_id = value; }
        }
        /// <summary>
        /// ACT_NULL is both the start value and the skipped default, so an activity type that was
        /// never set costs no bytes.
        /// </summary>
        private eActType _act_type = eActType.ACT_NULL;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"act_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(eActType.ACT_NULL)]
        public eActType act_type
        {
            get { return _act_type; }
            set { _act_type = value; }
        }
        /// <summary>
        /// server_id is int here, while the two region-creation classes declare it uint.
        /// Non-negative values encode as identical varints, but this field cannot hold a value
        /// above int.MaxValue.
        /// </summary>
        private int _server_id = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }
        /// <summary>
        /// A guid of 0 is not sent, so the receiver cannot tell it apart from a guid that was never
        /// set.
        /// </summary>
        private uint _guid = default(uint);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// team_id is omitted when it is zero, following the same optional-uint rule.
        /// </summary>
        private uint _team_id = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"team_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint team_id
        {
            get { return _team_id; }
            set { _team_id = value; }
        }
        /// <summary>
        /// region_res_id is omitted when it is zero; otherwise it is sent as one key byte plus its
        /// varint.
        /// </summary>
        private uint _region_res_id = default(uint);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"region_res_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint region_res_id
        {
            get { return _region_res_id; }
            set { _region_res_id = value; }
        }
        /// <summary>
        /// A readonly list with no setter, so callers Add entries. Items appear under tag 7 in list
        /// order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgPlayerBase> _act_pls = new global::System.Collections.Generic.List<MsgPlayerBase>();
        [global::ProtoBuf.ProtoMember(7, Name=@"act_pls", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgPlayerBase> act_pls
        {
            get { return _act_pls; }
        }
  
        /// <summary>
        /// Unknown tags from a peer are stored here and written back on re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgPlayerKuaFuFighter")]
    public partial class MsgPlayerKuaFuFighter : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Bundles a server_id and a region_id, both always sent, with a fighter list and two
        /// optional nested messages.
        /// </summary>
        public MsgPlayerKuaFuFighter() {}
        
        /// <summary>
        /// Required signed int: even 0 is written, and a negative server_id costs ten varint bytes.
        /// </summary>
        private int _server_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }
        /// <summary>
        /// region_id is required and is written on every send.
        /// </summary>
        private uint _region_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"region_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint region_id
        {
            get { return _region_id; }
            set { _region_id = value; }
        }
        /// <summary>
        /// Tags jump from 2 to 10, leaving 3 to 9 unused in this type. A field arriving under one
        /// of those tags lands in the extension object instead of a property.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgFighter> _fighters = new global::System.Collections.Generic.List<MsgFighter>();
        [global::ProtoBuf.ProtoMember(10, Name=@"fighters", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgFighter> fighters
        {
            get { return _fighters; }
        }
  
        /// <summary>
        /// Nested messages default to null, and a null member is not written. The receiver gets
        /// null unless the sender set one, so readers must check before using it.
        /// </summary>
        private MsgWuJiangDetailInfo _fighter_fo_cli = null;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"fighter_fo_cli", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public MsgWuJiangDetailInfo fighter_fo_cli
        {
            get { return _fighter_fo_cli; }
            set { _fighter_fo_cli = value; }
        }
        /// <summary>
        /// Here pl is a single MsgPlayerBase, not a list of teams as in the region-creation
        /// classes. It is written only when non-null.
        /// </summary>
        private MsgPlayerBase _pl = null;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"pl", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public MsgPlayerBase pl
        {
            get { return _pl; }
            set { _pl = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgKuaFuAddPlayerRet")]
    public partial class MsgKuaFuAddPlayerRet : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Carries a region_id with an optional guid, ip and port, fs_id, an is_watch flag and
        /// regionacttype.
        /// </summary>
        public MsgKuaFuAddPlayerRet() {}
        
        /// <summary>
        /// region_id is required and is the only member written when everything else is left at its
        /// default.
        /// </summary>
        private uint _region_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"region_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint region_id
        {
            get { return _region_id; }
            set { _region_id = value; }
        }
        /// <summary>
        /// guid is optional; a zero guid is not sent.
        /// </summary>
        private uint _guid = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// ip starts as the empty string and is left off the wire while empty, so the reader also
        /// gets an empty string rather than null. Non-empty text is sent as length-prefixed UTF-8.
        /// </summary>
        private string _ip = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
        /// <summary>
        /// Optional int port. For example, 8080 goes out as key 0x20 plus varint 0x90 0x3F, three
        /// bytes in all.
        /// </summary>
        private int _port = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int port
        {
            get { return _port; }
            set { _port = value; }
        }
        /// <summary>
        /// fs_id is omitted when it is zero.
        /// </summary>
        private uint _fs_id = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"fs_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint fs_id
        {
            get { return _fs_id; }
            set { _fs_id = value; }
        }
        /// <summary>
        /// is_watch is sent only when true, as one key byte and one value byte.
        /// </summary>
        private bool _is_watch = default(bool);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"is_watch", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool is_watch
        {
            get { return _is_watch; }
            set { _is_watch = value; }
        }
        /// <summary>
        /// regionacttype is a plain int, not eActType. An enum value cast to int produces the same
        /// varint bytes as the eActType members in other classes.
        /// </summary>
        private int _regionacttype = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"regionacttype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int regionacttype
        {
            get { return _regionacttype; }
            set { _regionacttype = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSMsgSwitchToFightServerRegion")]
    public partial class CSMsgSwitchToFightServerRegion : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Carries a regionID, an ip and port pair and the is_watch flag. All four members are
        /// optional, so an instance left at its defaults serializes to zero bytes.
        /// </summary>
        public CSMsgSwitchToFightServerRegion() {}
        
        /// <summary>
        /// regionID is signed and TwosComplement-encoded: 0 is skipped and a negative value takes
        /// ten bytes.
        /// </summary>
        private int _regionID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"regionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int regionID
        {
            get { return _regionID; }
            set { _regionID = value; }
        }
        /// <summary>
        /// The empty-string initializer matches its DefaultValue, so an unset ip is neither sent
        /// nor read back as null.
        /// </summary>
        private string _ip = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
        /// <summary>
        /// Same port encoding as in MsgKuaFuAddPlayerRet, under tag 3 here instead of tag 4.
        /// </summary>
        private int _port = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int port
        {
            get { return _port; }
            set { _port = value; }
        }
        /// <summary>
        /// Written only when true.
        /// </summary>
        private bool _is_watch = default(bool);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"is_watch", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool is_watch
        {
            get { return _is_watch; }
            set { _is_watch = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CCMsgQuestEnterFightRegion")]
    public partial class CCMsgQuestEnterFightRegion : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds two optional signed ints. With both left at 0, an instance serializes to nothing.
        /// </summary>
        public CCMsgQuestEnterFightRegion() {}
        
        private int _regionID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"regionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int regionID
        {
            get { return _regionID; }
            set { _regionID = value; }
        }
        /// <summary>
        /// playerGuid is int, while the guid members elsewhere are uint. Values above int.MaxValue
        /// do not fit here, and a negative value costs ten bytes.
        /// </summary>
        private int _playerGuid = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"playerGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int playerGuid
        {
            get { return _playerGuid; }
            set { _playerGuid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgPlayerOnlineState")]
    public partial class MsgPlayerOnlineState : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Pairs a guid, which is always sent, with an optional state and msg_guid.
        /// </summary>
        public MsgPlayerOnlineState() {}
        
        private uint _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// state travels as a raw int. Because 0 is omitted, the reader cannot tell state 0 from an
        /// unset state.
        /// </summary>
        private int _state = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// msg_guid is omitted when it is zero.
        /// </summary>
        private uint _msg_guid = default(uint);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"msg_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint msg_guid
        {
            get { return _msg_guid; }
            set { _msg_guid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgPlayerOnlineInRS")]
    public partial class MsgPlayerOnlineInRS : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Carries a guid, which is always written, with an optional fs_id and region_id.
        /// </summary>
        public MsgPlayerOnlineInRS() {}
        
        private uint _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// fs_id and region_id are each skipped when zero, so a message with only guid set is just
        /// its two-part key and varint.
        /// </summary>
        private uint _fs_id = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fs_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint fs_id
        {
            get { return _fs_id; }
            set { _fs_id = value; }
        }
        private uint _region_id = default(uint);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"region_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint region_id
        {
            get { return _region_id; }
            set { _region_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgReqEnterAct")]
    public partial class MsgReqEnterAct : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// act_type is required here and has no initializer, so it starts at the enum's zero value
        /// and is written on every send. The optional act_type members elsewhere are skipped when
        /// they equal ACT_NULL.
        /// </summary>
        public MsgReqEnterAct() {}
        
        private eActType _act_type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"act_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public eActType act_type
        {
            get { return _act_type; }
            set { _act_type = value; }
        }
        /// <summary>
        /// param is sent only when it is non-zero; a negative value takes ten bytes.
        /// </summary>
        private int _param = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int param
        {
            get { return _param; }
            set { _param = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgPlayerActDatas")]
    public partial class MsgPlayerActDatas : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds six optional nested messages of different types. Only the non-null ones are
        /// written, so an instance with none set serializes to zero bytes.
        /// </summary>
        public MsgPlayerActDatas() {}
        
        /// <summary>
        /// Each nested member is written as a length-prefixed sub-message under its own tag.
        /// Setting one member leaves the others untouched.
        /// </summary>
        private MsgActMoney _act_money = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"act_money", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public MsgActMoney act_money
        {
            get { return _act_money; }
            set { _act_money = value; }
        }
        private MsgArenaPlayerData _arena = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"arena", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public MsgArenaPlayerData arena
        {
            get { return _arena; }
            set { _arena = value; }
        }
        private MsgOutDoorPlayerData _out_door = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"out_door", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public MsgOutDoorPlayerData out_door
        {
            get { return _out_door; }
            set { _out_door = value; }
        }
        private MsgWOOPlayerData _tu_xi = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"tu_xi", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public MsgWOOPlayerData tu_xi
        {
            get { return _tu_xi; }
            set { _tu_xi = value; }
        }
        private MsgShiLianPlayerData _shi_lian = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"shi_lian", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public MsgShiLianPlayerData shi_lian
        {
            get { return _shi_lian; }
            set { _shi_lian = value; }
        }
        /// <summary>
        /// Tag 6 is the last member. Any higher tag sent by a peer is kept in the extension object.
        /// </summary>
        private MsgOfflineArenaPlayerData _offline_arena = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"offline_arena", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public MsgOfflineArenaPlayerData offline_arena
        {
            get { return _offline_arena; }
            set { _offline_arena = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgActResult")]
    public partial class MsgActResult : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Every member is optional: region_id, act_type, a guid list and five nested result
        /// messages at tags 10 to 14. Any mix of the nested results may be set, and each null one
        /// is skipped.
        /// </summary>
        public MsgActResult() {}
        
        /// <summary>
        /// region_id is optional here, unlike in the other classes where it is required, so 0 is
        /// not sent.
        /// </summary>
        private uint _region_id = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"region_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint region_id
        {
            get { return _region_id; }
            set { _region_id = value; }
        }
        private eActType _act_type = eActType.ACT_NULL;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"act_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(eActType.ACT_NULL)]
        public eActType act_type
        {
            get { return _act_type; }
            set { _act_type = value; }
        }
        /// <summary>
        /// An unpacked repeated uint: each guid gets its own key byte. For example, three guids
        /// below 128 cost six bytes, one key byte and one value byte each.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _pl_guids = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(3, Name=@"pl_guids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> pl_guids
        {
            get { return _pl_guids; }
        }
  
        /// <summary>
        /// Result members start at tag 10, so tags 4 to 9 are unused in this type. Each result
        /// member is null until set and is written only when non-null.
        /// </summary>
        private MsgArenaResult _arena = null;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"arena", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public MsgArenaResult arena
        {
            get { return _arena; }
            set { _arena = value; }
        }
        private MsgTeamResult _teamresult = null;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"teamresult", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public MsgTeamResult teamresult
        {
            get { return _teamresult; }
            set { _teamresult = value; }
        }
        private MsgOreOfWarResult _war_of_ore = null;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"war_of_ore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public MsgOreOfWarResult war_of_ore
        {
            get { return _war_of_ore; }
            set { _war_of_ore = value; }
        }
        private MsgDuoQiResultLogInfo _duoqi = null;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"duoqi", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public MsgDuoQiResultLogInfo duoqi
        {
            get { return _duoqi; }
            set { _duoqi = value; }
        }
        private MsgXiaGuResult _xiagu = null;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"xiagu", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public MsgXiaGuResult xiagu
        {
            get { return _xiagu; }
            set { _xiagu = value; }
        }
        /// <summary>
        /// Unknown fields from a peer, such as a result under a tag above 14, are held here and
        /// written back out on re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
