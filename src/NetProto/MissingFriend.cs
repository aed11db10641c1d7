/*
 * Declares the protobuf-net wire contracts for friend-list, blacklist, friend-request,
 * player-search and player-detail messages. Each class maps its properties to numeric tags through
 * ProtoMember, and only those tags identify fields in the binary encoding. MsgFriendInfo and
 * MsgBlackFriendInfo are the per-player records that the list-carrying messages nest. Every class
 * implements IExtensible and keeps a private extension slot, so fields with tags the class does
 * not declare survive a decode followed by a re-encode. Scalar members carry DefaultValue
 * attributes that match their field initialisers, so a value equal to its default is left out when
 * the message is written.
 */
namespace NetProto
{
	/// <summary>
	/// Holds the seven optional fields for one player entry, tags 1 to 7. MsgFriendData,
	/// MsgFriendInfoUpdate and MsgFriendFindPlayer nest this type in their repeated fields.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgFriendInfo")]
	public class MsgFriendInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Written as an unsigned varint. Because the default is 0, a guid of 0 is never written,
		/// and a reader cannot tell it apart from an absent guid.
		/// </summary>
		private uint _guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		/// <summary>
		/// The "" initialiser matches DefaultValue(""), so a decoded message with no tag 2 reads
		/// back as "" rather than null. An empty name is omitted on write.
		/// </summary>
		private string _name = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		/// <summary>
		/// TwosComplement on an int is plain varint encoding. For example, res_id 5 takes one byte,
		/// while a negative value such as -1 is sign-extended and takes ten bytes.
		/// </summary>
		private int _res_id;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"res_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int res_id
		{
			get { return _res_id; }
			set { _res_id = value; }
		}
		/// <summary>
		/// Tag 4 here. MsgGetPlayerInfo puts level at tag 5, so the two types are not
		/// wire-compatible with each other.
		/// </summary>
		private int _level;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _fight_value;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"fight_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int fight_value
		{
			get { return _fight_value; }
			set { _fight_value = value; }
		}
		private string _union_name = "";
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"union_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string union_name
		{
			get { return _union_name; }
			set { _union_name = value; }
		}
		/// <summary>
		/// Only true is written, because false equals the default. A missing tag 7 therefore reads
		/// as false.
		/// </summary>
		private bool _online;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"online", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool online
		{
			get { return _online; }
			set { _online = value; }
		}
		/// <summary>
		/// Stays null until protobuf-net asks for it with createIfMissing true, which happens when
		/// a decode meets a tag this class does not declare. The stored bytes are written back on
		/// the next serialize.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Reuses tags 1 and 2 with the same meaning as MsgFriendInfo. Decoding a MsgFriendInfo payload
	/// as this type keeps guid and name, and tags 3 to 7 land in the extension object.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgBlackFriendInfo")]
	public class MsgBlackFriendInfo : global::ProtoBuf.IExtensible
	{
		private uint _guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private string _name = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Bundles five repeated lists. Tags 1, 2, 3 and 5 hold MsgFriendInfo elements, while tag 4
	/// holds MsgBlackFriendInfo.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgFriendData")]
	public class MsgFriendData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list is readonly and exposed only through a getter, so protobuf-net adds decoded
		/// items into this same instance. Deserializing onto an object that already has entries
		/// appends to them rather than replacing them. An empty list writes nothing, so empty and
		/// absent decode identically.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgFriendInfo> _friends = new global::System.Collections.Generic.List<MsgFriendInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"friends", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgFriendInfo> friends
		{
			get { return _friends; }
		}
		/// <summary>
		/// The Name value only labels the field in generated schemas. The binary encoding uses tag
		/// 2, so renaming the property or Name does not change the bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgFriendInfo> _teamates = new global::System.Collections.Generic.List<MsgFriendInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"teamates", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgFriendInfo> teamates
		{
			get { return _teamates; }
		}
		private readonly global::System.Collections.Generic.List<MsgFriendInfo> _strangers = new global::System.Collections.Generic.List<MsgFriendInfo>();
		[global::ProtoBuf.ProtoMember(3, Name=@"strangers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgFriendInfo> strangers
		{
			get { return _strangers; }
		}
		/// <summary>
		/// Elements are MsgBlackFriendInfo, which carries only guid and name.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgBlackFriendInfo> _black_list = new global::System.Collections.Generic.List<MsgBlackFriendInfo>();
		[global::ProtoBuf.ProtoMember(4, Name=@"black_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgBlackFriendInfo> black_list
		{
			get { return _black_list; }
		}
		/// <summary>
		/// Like the other lists, each element is written under tag 5 in list order and appended in
		/// that order when read.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgFriendInfo> _reqs = new global::System.Collections.Generic.List<MsgFriendInfo>();
		[global::ProtoBuf.ProtoMember(5, Name=@"reqs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgFriendInfo> reqs
		{
			get { return _reqs; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Tags 1 to 3 match MsgFriendData, but tag 4 here is a list of MsgFriendInfo named rand, not a
	/// blacklist. A payload must therefore be decoded with the type it was written with.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgFriendInfoUpdate")]
	public class MsgFriendInfoUpdate : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<MsgFriendInfo> _friends = new global::System.Collections.Generic.List<MsgFriendInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"friends", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgFriendInfo> friends
		{
			get { return _friends; }
		}
		private readonly global::System.Collections.Generic.List<MsgFriendInfo> _teamates = new global::System.Collections.Generic.List<MsgFriendInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"teamates", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgFriendInfo> teamates
		{
			get { return _teamates; }
		}
		private readonly global::System.Collections.Generic.List<MsgFriendInfo> _strangers = new global::System.Collections.Generic.List<MsgFriendInfo>();
		[global::ProtoBuf.ProtoMember(3, Name=@"strangers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgFriendInfo> strangers
		{
			get { return _strangers; }
		}
		/// <summary>
		/// Items decode in the order they were written and are appended after any items already in
		/// the list.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgFriendInfo> _rand = new global::System.Collections.Generic.List<MsgFriendInfo>();
		[global::ProtoBuf.ProtoMember(4, Name=@"rand", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgFriendInfo> rand
		{
			get { return _rand; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wraps a single repeated field. A search with no matches encodes to zero bytes and decodes to
	/// an empty ret list.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgFriendFindPlayer")]
	public class MsgFriendFindPlayer : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<MsgFriendInfo> _ret = new global::System.Collections.Generic.List<MsgFriendInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgFriendInfo> ret
		{
			get { return _ret; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Has three optional fields whose defaults are 0, false and false. An instance left at those
	/// defaults serializes to an empty byte array.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgCheckReqList")]
	public class MsgCheckReqList : global::ProtoBuf.IExtensible
	{
		private uint _guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		/// <summary>
		/// Only written when true, so a reader sees false both when false was sent and when the
		/// field was absent.
		/// </summary>
		private bool _is_agree;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_agree", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool is_agree
		{
			get { return _is_agree; }
			set { _is_agree = value; }
		}
		/// <summary>
		/// Tag 3 here. MsgDelBlackList places its is_all flag at tag 2, so the flags of the two
		/// types do not line up on the wire.
		/// </summary>
		private bool _is_all;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_all", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool is_all
		{
			get { return _is_all; }
			set { _is_all = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Carries a guid at tag 1 and a flag at tag 2. With both at their defaults the encoded message
	/// is empty.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgDelBlackList")]
	public class MsgDelBlackList : global::ProtoBuf.IExtensible
	{
		private uint _guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private bool _is_all;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_all", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool is_all
		{
			get { return _is_all; }
			set { _is_all = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Uses the same tags and types as the first two fields of MsgCheckReqList, namely a uint guid
	/// at 1 and is_agree at 2.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgQieCuoRet")]
	public class MsgQieCuoRet : global::ProtoBuf.IExtensible
	{
		private uint _guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private bool _is_agree;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_agree", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool is_agree
		{
			get { return _is_agree; }
			set { _is_agree = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Numbers its fields independently of MsgFriendInfo. For example, level is tag 5 and
	/// fight_value tag 7 here, versus 4 and 5 there, so records cannot be copied between the two
	/// types by reusing their bytes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgGetPlayerInfo")]
	public class MsgGetPlayerInfo : global::ProtoBuf.IExtensible
	{
		private uint _guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		/// <summary>
		/// An int varint with default 0. A type of 0 is not written and reads back as 0.
		/// </summary>
		private int _type;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private string _name = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private int _res_id;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"res_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int res_id
		{
			get { return _res_id; }
			set { _res_id = value; }
		}
		private int _level;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		/// <summary>
		/// Tag 6 has no counterpart in MsgFriendInfo, where tag 6 is union_name.
		/// </summary>
		private int _vip;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"vip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int vip
		{
			get { return _vip; }
			set { _vip = value; }
		}
		private int _fight_value;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"fight_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int fight_value
		{
			get { return _fight_value; }
			set { _fight_value = value; }
		}
		private string _union_name = "";
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"union_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string union_name
		{
			get { return _union_name; }
			set { _union_name = value; }
		}
		/// <summary>
		/// Starts as "" to match DefaultValue(""), so a decoded message without tag 9 yields "".
		/// </summary>
		private string _server_name = "";
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"server_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string server_name
		{
			get { return _server_name; }
			set { _server_name = value; }
		}
		private int _arena_team;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"arena_team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int arena_team
		{
			get { return _arena_team; }
			set { _arena_team = value; }
		}
		/// <summary>
		/// An int at tag 11, omitted when 0.
		/// </summary>
		private int _tou_xiang_kuang_id;
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"tou_xiang_kuang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int tou_xiang_kuang_id
		{
			get { return _tou_xiang_kuang_id; }
			set { _tou_xiang_kuang_id = value; }
		}
		/// <summary>
		/// Getter-only like the other lists, so decoded elements are appended to this instance
		/// under tag 12. An empty list is not written.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CCMsgWuJiangAllInfoAndJob> _wj = new global::System.Collections.Generic.List<CCMsgWuJiangAllInfoAndJob>();
		[global::ProtoBuf.ProtoMember(12, Name=@"wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CCMsgWuJiangAllInfoAndJob> wj
		{
			get { return _wj; }
		}
		/// <summary>
		/// Same lazily created slot as in the other classes. It retains tags beyond 12 from a
		/// peer's payload so they are written back out.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
