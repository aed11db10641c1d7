/*
 * Declares protobuf-net message contracts, and protobuf-net reads and writes them; the classes
 * hold data only and have no logic of their own. Scalar fields start at zero, false, an empty
 * string or a named enum member, and each carries a matching DefaultValue, so protobuf-net leaves
 * a field out while it holds that value and a reader gets the same value back from the field
 * initializer. Repeated fields are getter-only lists created with the object, which
 * deserialization appends to and callers fill with Add. Several messages nest others, such as
 * CMsgDetailPlayerInfo in player snapshots and MsgHeroCommentInfo in MsgHeroCommentList, and every
 * class keeps an IExtensible store so fields with unknown tags survive a read and a rewrite.
 */
namespace NetProto
{
	/// <summary>
	/// Carries an account string at tag 1 and an sdkNo number at tag 2; with both at their defaults
	/// the message encodes to zero bytes, and a reader still decodes that as an empty account and
	/// sdkNo 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgAccount")]
	public class CCMsgAccount : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Starts as "" so a fresh object, or one decoded from bytes without tag 1, returns an
		/// empty string rather than null.
		/// </summary>
		private string _account = "";
		/// <summary>
		/// Tag numbers, not the Name text, decide the wire layout: renaming the property leaves the
		/// bytes unchanged, but changing 1 breaks agreement with any peer that still uses the old
		/// number. A string goes out as UTF-8 with a length prefix, e.g. "ab" costs tag byte 0x0A,
		/// length byte 2, then two bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string account
		{
			get { return _account; }
			set { _account = value; }
		}
		private int _sdkNo;
		/// <summary>
		/// TwosComplement is a plain varint, not ZigZag: sdkNo 5 takes one byte after the tag, but
		/// a negative value such as -1 is sign-extended to 64 bits and takes ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sdkNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int sdkNo
		{
			get { return _sdkNo; }
			set { _sdkNo = value; }
		}
		/// <summary>
		/// Holds unknown-tag data and stays null until protobuf-net meets a field it cannot map or
		/// a caller asks with createIfMissing true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit interface implementation, so it is reachable only through an IExtensible
		/// reference; passing the field by ref lets the helper store a newly created extension back
		/// into this object.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Pairs an int ResultInfoCode with the account, serverId and extraParm strings at tags 1 to 4;
	/// a ResultInfoCode of 0 is never written, so a message that lacks tag 1 reads as 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCSMsgAccountEnterCheckRet")]
	public class CCSMsgAccountEnterCheckRet : global::ProtoBuf.IExtensible
	{
		private int _ResultInfoCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ResultInfoCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ResultInfoCode
		{
			get { return _ResultInfoCode; }
			set { _ResultInfoCode = value; }
		}
		private string _account = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string account
		{
			get { return _account; }
			set { _account = value; }
		}
		/// <summary>
		/// Held as text, so any numeric form has to be parsed by the caller; an unset value reads
		/// back as "" and not as null.
		/// </summary>
		private string _serverId = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string serverId
		{
			get { return _serverId; }
			set { _serverId = value; }
		}
		/// <summary>
		/// If any of these strings is set to null, protobuf-net skips the field and the reader gets
		/// "" from the initializer, so null does not round-trip.
		/// </summary>
		private string _extraParm = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"extraParm", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string extraParm
		{
			get { return _extraParm; }
			set { _extraParm = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Holds one SerialNumber at tag 1; a SerialNumber of 0 produces an empty message body.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMSG_INIT_TOClient")]
	public class CMSG_INIT_TOClient : global::ProtoBuf.IExtensible
	{
		private int _SerialNumber;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"SerialNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int SerialNumber
		{
			get { return _SerialNumber; }
			set { _SerialNumber = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Enum values go on the wire as their underlying integers, so renumbering ERROR_TYPE members
	/// changes what peers read.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgErrorCode")]
	public class CMsgErrorCode : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// MERROR_Success is both the initializer and the DefaultValue, so a success result is sent
		/// as an empty message and decodes back to MERROR_Success.
		/// </summary>
		private ERROR_TYPE _errcode = ERROR_TYPE.MERROR_Success;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(ERROR_TYPE.MERROR_Success)]
		public ERROR_TYPE errcode
		{
			get { return _errcode; }
			set { _errcode = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Bundles dynID, res_id and name with an optional CMsgDetailPlayerInfo; the three scalars are
	/// written as plain fields, while player becomes a length-prefixed sub-message under tag 4.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgMainPlayer")]
	public class CCMsgMainPlayer : global::ProtoBuf.IExtensible
	{
		private int _dynID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dynID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dynID
		{
			get { return _dynID; }
			set { _dynID = value; }
		}
		private int _res_id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"res_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int res_id
		{
			get { return _res_id; }
			set { _res_id = value; }
		}
		private string _name = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		/// <summary>
		/// No object by default: a null player is left off the wire, and after reading a message
		/// without tag 4 it is still null, so callers must check it before use.
		/// </summary>
		private CMsgDetailPlayerInfo _player = null;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"player", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CMsgDetailPlayerInfo player
		{
			get { return _player; }
			set { _player = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Holds a result code, svrCurTime and a player snapshot; it uses the same CMsgDetailPlayerInfo
	/// type as CCMsgMainPlayer but under tag 3, so the same field can have different tags in
	/// different messages.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgReConnect_Ret")]
	public class CCMsgReConnect_Ret : global::ProtoBuf.IExtensible
	{
		private int _result;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// The class does no parsing or checking of svrCurTime; it holds whatever text the sender
		/// wrote, or "" when the field was absent.
		/// </summary>
		private string _svrCurTime = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"svrCurTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string svrCurTime
		{
			get { return _svrCurTime; }
			set { _svrCurTime = value; }
		}
		private CMsgDetailPlayerInfo _player = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"player", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CMsgDetailPlayerInfo player
		{
			get { return _player; }
			set { _player = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Carries only a repeated int list, so an instance with an empty list encodes to zero bytes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsg_RequestAccountQoneInfo_Ret")]
	public class CCMsg_RequestAccountQoneInfo_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Readonly list with no setter: protobuf-net appends each decoded value to this instance,
		/// so merging bytes into an existing object adds to its earlier entries instead of
		/// replacing them. Without IsPacked each item is written with its own tag, e.g. three small
		/// values cost three tag bytes plus three varint bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _QoneInfo = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(1, Name=@"QoneInfo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> QoneInfo
		{
			get { return _QoneInfo; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Holds a single LanguageID; 0 is indistinguishable from an unset field because both decode to
	/// 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgPlayerLanguage")]
	public class CCMsgPlayerLanguage : global::ProtoBuf.IExtensible
	{
		private int _LanguageID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"LanguageID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int LanguageID
		{
			get { return _LanguageID; }
			set { _LanguageID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Holds notify_id, level and content at tags 1 to 3; a message that carries only content still
	/// reads notify_id and level as 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsg_SysAnnouncement")]
	public class CCMsg_SysAnnouncement : global::ProtoBuf.IExtensible
	{
		private int _notify_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"notify_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int notify_id
		{
			get { return _notify_id; }
			set { _notify_id = value; }
		}
		private int _level;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private string _content = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string content
		{
			get { return _content; }
			set { _content = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Two-level structure: max_fight_power at the top, then fight_power_list entries that each
	/// pair a formation type with their own list of kwData slot values. Nested classes are written
	/// as sub-messages inside their parent's length prefix, so their tags 1 and 2 start over and do
	/// not clash with the outer tags.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUpdateFightPower")]
	public class MsgUpdateFightPower : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// One formation's battle power in fight_power_list; named by this client, as the code reaches it only through the list.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"fpData")]
		public class fpData : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// FORMATION_TYPE_NORMAL is the default, so an entry for that type omits tag 1 and
			/// relies on the reader's initializer to restore it.
			/// </summary>
			private eFormationType _type = eFormationType.FORMATION_TYPE_NORMAL;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(eFormationType.FORMATION_TYPE_NORMAL)]
			public eFormationType type
			{
				get { return _type; }
				set { _type = value; }
			}
			/// <summary>
			/// Names kwData through the outer class because both classes are nested in
			/// MsgUpdateFightPower. An fpData of normal type with no slots is still sent as a
			/// zero-length sub-message, so the number of fight_power_list entries survives the
			/// trip.
			/// </summary>
			private readonly global::System.Collections.Generic.List<MsgUpdateFightPower.kwData> _fight_power_list_by_kw = new global::System.Collections.Generic.List<MsgUpdateFightPower.kwData>();
			[global::ProtoBuf.ProtoMember(2, Name=@"fight_power_list_by_kw", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<MsgUpdateFightPower.kwData> fight_power_list_by_kw
			{
				get { return _fight_power_list_by_kw; }
			}
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		/// <summary>
		/// Battle power of one formation slot (idx).
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"kwData")]
		public class kwData : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// EFJ_NONE is the default, so a slot of that kind omits tag 1 and the reader gets
			/// EFJ_NONE back.
			/// </summary>
			private eFormationJob _idx = eFormationJob.EFJ_NONE;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(eFormationJob.EFJ_NONE)]
			public eFormationJob idx
			{
				get { return _idx; }
				set { _idx = value; }
			}
			/// <summary>
			/// A long gives a slot's power a 64-bit range; as a plain varint, values up to 127 fit
			/// in one byte and 300 takes two.
			/// </summary>
			private long _fight_power;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fight_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(long))]
			public long fight_power
			{
				get { return _fight_power; }
				set { _fight_power = value; }
			}
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		/// <summary>
		/// Nothing in this class computes max_fight_power from fight_power_list; it holds whatever
		/// value the sender set.
		/// </summary>
		private long _max_fight_power;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"max_fight_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long max_fight_power
		{
			get { return _max_fight_power; }
			set { _max_fight_power = value; }
		}
		private readonly global::System.Collections.Generic.List<fpData> _fight_power_list = new global::System.Collections.Generic.List<fpData>();
		[global::ProtoBuf.ProtoMember(2, Name=@"fight_power_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<fpData> fight_power_list
		{
			get { return _fight_power_list; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Holds before and after values as int32, unlike the long values of MsgUpdateFightPower, so a
	/// power above 2,147,483,647 cannot be carried here.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUpdateWJFightPower")]
	public class MsgUpdateWJFightPower : global::ProtoBuf.IExtensible
	{
		private int _before_fight_power;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"before_fight_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int before_fight_power
		{
			get { return _before_fight_power; }
			set { _before_fight_power = value; }
		}
		private int _after_fight_power;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"after_fight_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int after_fight_power
		{
			get { return _after_fight_power; }
			set { _after_fight_power = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Four separate ints at tags 1 to 4; any field left at 0, such as a star of 0, is not written,
	/// so a reader cannot tell 0 from unset.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgFBStar")]
	public class CMsgFBStar : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// One int on the wire; this class does not split or combine it, so any packing of its
		/// parts is up to the code that builds and reads it.
		/// </summary>
		private int _res_id_and_level;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"res_id_and_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int res_id_and_level
		{
			get { return _res_id_and_level; }
			set { _res_id_and_level = value; }
		}
		private int _star;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int star
		{
			get { return _star; }
			set { _star = value; }
		}
		private int _FBPlayTime;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"FBPlayTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int FBPlayTime
		{
			get { return _FBPlayTime; }
			set { _FBPlayTime = value; }
		}
		private int _curDayBuyTime;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"curDayBuyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int curDayBuyTime
		{
			get { return _curDayBuyTime; }
			set { _curDayBuyTime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Same layout as CMsgRequsetUnlockRelic, with RelicID at tag 1, so the bytes of one would
	/// decode as the other; only the contract type the caller picks tells them apart.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgRelicInfo")]
	public class CMsgRelicInfo : global::ProtoBuf.IExtensible
	{
		private int _RelicID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"RelicID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int RelicID
		{
			get { return _RelicID; }
			set { _RelicID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A RelicID of 0 is omitted, so a message for relic 0 arrives as an empty body and still
	/// decodes to 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgRequsetUnlockRelic")]
	public class CMsgRequsetUnlockRelic : global::ProtoBuf.IExtensible
	{
		private int _RelicID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"RelicID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int RelicID
		{
			get { return _RelicID; }
			set { _RelicID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Holds Weight, ScriptName and desc at tags 1 to 3; the class only carries these values and
	/// does not look up or run anything named by ScriptName.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgGuideExecuteScript")]
	public class MsgGuideExecuteScript : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Plain varint like the other ints, so a negative Weight costs ten bytes on the wire.
		/// </summary>
		private int _Weight;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Weight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Weight
		{
			get { return _Weight; }
			set { _Weight = value; }
		}
		private string _ScriptName = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ScriptName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string ScriptName
		{
			get { return _ScriptName; }
			set { _ScriptName = value; }
		}
		private string _desc = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string desc
		{
			get { return _desc; }
			set { _desc = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Declares no fields, so it always serializes to zero bytes; any data a peer sends under this
	/// type goes into the extension store and is written back out.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgGuideRecord")]
	public class MsgGuideRecord : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Carries one TouXiangKuangID at tag 1, so an id of 0 travels as an empty body.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgChangeTouXiangKuangID")]
	public class MsgChangeTouXiangKuangID : global::ProtoBuf.IExtensible
	{
		private int _TouXiangKuangID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"TouXiangKuangID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int TouXiangKuangID
		{
			get { return _TouXiangKuangID; }
			set { _TouXiangKuangID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A ret of 0 is written as nothing at all, so a zero result and a missing field decode the
	/// same.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgChangeTouXiangKuangIDRet")]
	public class MsgChangeTouXiangKuangIDRet : global::ProtoBuf.IExtensible
	{
		private int _ret;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Same one-field layout as MsgHeroComment, with wujiangid at tag 1, so only the message type
	/// chosen by the caller tells the two apart.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgWuJiangStarLevelUp")]
	public class MsgWuJiangStarLevelUp : global::ProtoBuf.IExtensible
	{
		private int _wujiangid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wujiangid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int wujiangid
		{
			get { return _wujiangid; }
			set { _wujiangid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// MsgHeroCommentInfo below keeps the same tag-1 wujiangid and adds a list at tag 2, so a
	/// MsgHeroComment payload also decodes as a MsgHeroCommentInfo with an empty commentid list.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgHeroComment")]
	public class MsgHeroComment : global::ProtoBuf.IExtensible
	{
		private int _wujiangid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wujiangid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int wujiangid
		{
			get { return _wujiangid; }
			set { _wujiangid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgHeroCommentInfo")]
	public class MsgHeroCommentInfo : global::ProtoBuf.IExtensible
	{
		private int _wujiangid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wujiangid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int wujiangid
		{
			get { return _wujiangid; }
			set { _wujiangid = value; }
		}
		/// <summary>
		/// Each commentid is sent with its own tag because IsPacked is not set; e.g. ids 3 and 7
		/// cost four bytes: tag 0x10, 3, tag 0x10, 7.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _commentid = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(2, Name=@"commentid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> commentid
		{
			get { return _commentid; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Combines per-comment counts in comment with MsgHeroCommentInfo entries in playercomment; the
	/// two lists are independent, and nothing here keeps their wujiangid values in step.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgHeroCommentList")]
	public class MsgHeroCommentList : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// How often one comment was given for one WuJiang; named by this client, as the code reaches it only through the list.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CommentCount")]
		public class CommentCount : global::ProtoBuf.IExtensible
		{
			private int _wujiangid;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wujiangid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int wujiangid
			{
				get { return _wujiangid; }
				set { _wujiangid = value; }
			}
			private int _commentid;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"commentid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int commentid
			{
				get { return _commentid; }
				set { _commentid = value; }
			}
			/// <summary>
			/// A count is an int32 varint, so 0 is omitted and any negative count would take ten
			/// bytes.
			/// </summary>
			private int _count;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int count
			{
				get { return _count; }
				set { _count = value; }
			}
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		/// <summary>
		/// Entries keep their wire order because protobuf-net appends them as read; repeated
		/// wujiangid and commentid pairs stay as separate entries and are not merged.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CommentCount> _comment = new global::System.Collections.Generic.List<CommentCount>();
		[global::ProtoBuf.ProtoMember(1, Name=@"comment", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CommentCount> comment
		{
			get { return _comment; }
		}
		/// <summary>
		/// Reuses the top-level MsgHeroCommentInfo type as the list element, so any change to that
		/// class also changes how this list is encoded.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgHeroCommentInfo> _playercomment = new global::System.Collections.Generic.List<MsgHeroCommentInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"playercomment", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgHeroCommentInfo> playercomment
		{
			get { return _playercomment; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Two ints and two bools at tags 1 to 4; the bools are varints 0 or 1, and because false
	/// matches the default only a true value is ever written.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgStagePrizeInfo")]
	public class CMsgStagePrizeInfo : global::ProtoBuf.IExtensible
	{
		private int _mCurStagePrizeID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mCurStagePrizeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mCurStagePrizeID
		{
			get { return _mCurStagePrizeID; }
			set { _mCurStagePrizeID = value; }
		}
		private bool _mGetCurStagePrize;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mGetCurStagePrize", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool mGetCurStagePrize
		{
			get { return _mGetCurStagePrize; }
			set { _mGetCurStagePrize = value; }
		}
		private bool _mCurStageOpen;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mCurStageOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool mCurStageOpen
		{
			get { return _mCurStageOpen; }
			set { _mCurStageOpen = value; }
		}
		/// <summary>
		/// Holds tag 4; each tag must stay unique within this message, while declaration order has
		/// no effect on the bytes written.
		/// </summary>
		private int _mCurStageValue;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"mCurStageValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mCurStageValue
		{
			get { return _mCurStageValue; }
			set { _mCurStageValue = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Like MsgGuideRecord it has no members of its own, so sending one carries only the message
	/// type and an empty body.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgQianDaoData")]
	public class MsgQianDaoData : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
