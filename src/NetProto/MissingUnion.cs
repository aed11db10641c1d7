/*
 * Declares protobuf-net contracts for union messages: the requester list and the reply to handling
 * a request, notice edits, attribute updates and union tasks. The classes hold only data and are
 * linked by containment. CCMsgGetUnionRequestPlayers_Ret holds a repeated list of
 * CMsgUnionRequester, CMsgUnionTaskList holds a repeated list of CMsgUoionTask, and the join reply
 * nests a CUnionMemberInfo. Fields left at their defaults are omitted on write and restored as
 * those defaults on read, so a receiver cannot tell absent from default.
 */
namespace NetProto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgUnionRequester")]
	public class CMsgUnionRequester : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Guid is an int id here, not a System.Guid. CCMsgHandleUnionRequester.RequesterGuid uses
		/// the same int type.
		/// </summary>
		private int _Guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Guid
		{
			get { return _Guid; }
			set { _Guid = value; }
		}
		/// <summary>
		/// An empty name is not written and decodes back to the empty string.
		/// </summary>
		private string _Name = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		/// <summary>
		/// Unsigned and written as a plain varint, so, unlike the int fields, it never needs the
		/// ten-byte sign extension. The largest value, 4294967295, takes five bytes.
		/// </summary>
		private uint _icon;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint icon
		{
			get { return _icon; }
			set { _icon = value; }
		}
		/// <summary>
		/// Level, vip and FightPower are independent varint ints. Zero is not sent for any of them.
		/// </summary>
		private int _Level;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Level
		{
			get { return _Level; }
			set { _Level = value; }
		}
		private int _vip;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"vip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int vip
		{
			get { return _vip; }
			set { _vip = value; }
		}
		private int _FightPower;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"FightPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int FightPower
		{
			get { return _FightPower; }
			set { _FightPower = value; }
		}
		/// <summary>
		/// A 64-bit varint. This class attaches no unit or epoch to it, so converting it to a time
		/// is up to the reader. Zero is the default and is not sent.
		/// </summary>
		private long _request_time;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"request_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long request_time
		{
			get { return _request_time; }
			set { _request_time = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgGetUnionRequestPlayers_Ret")]
	public class CCMsgGetUnionRequestPlayers_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A readonly list filled by adding. Each requester is an embedded tag-1 message, so a
		/// reply with three requesters carries three separate tag-1 entries, and an empty list
		/// gives an empty payload.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CMsgUnionRequester> _Requesters = new global::System.Collections.Generic.List<CMsgUnionRequester>();
		[global::ProtoBuf.ProtoMember(1, Name=@"Requesters", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CMsgUnionRequester> Requesters
		{
			get { return _Requesters; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgHandleUnionRequester")]
	public class CCMsgHandleUnionRequester : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Matched by type with CMsgUnionRequester.Guid. An id of 0 is not written.
		/// </summary>
		private int _RequesterGuid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"RequesterGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int RequesterGuid
		{
			get { return _RequesterGuid; }
			set { _RequesterGuid = value; }
		}
		/// <summary>
		/// false is the default and is not written, so a refusal travels as just the requester id.
		/// A decoder cannot tell a refusal from a message that left Agree out.
		/// </summary>
		private bool _Agree;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Agree", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool Agree
		{
			get { return _Agree; }
			set { _Agree = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret")]
	public class CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Success and FailReason are separate fields. A payload with neither written decodes to
		/// Success false together with FailReason E_HRET_SUCCESS, so the two can disagree.
		/// </summary>
		private bool _Success;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Success", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool Success
		{
			get { return _Success; }
			set { _Success = value; }
		}
		private EHandleRequestErrorType _FailReason = EHandleRequestErrorType.E_HRET_SUCCESS;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"FailReason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(EHandleRequestErrorType.E_HRET_SUCCESS)]
		public EHandleRequestErrorType FailReason
		{
			get { return _FailReason; }
			set { _FailReason = value; }
		}
		/// <summary>
		/// Null unless the sender filled tag 3. Check it before reading its members.
		/// </summary>
		private CUnionMemberInfo _newMember = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"newMember", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CUnionMemberInfo newMember
		{
			get { return _newMember; }
			set { _newMember = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgModifyUnionNotice")]
	public class CCMsgModifyUnionNotice : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A nested enum, so outside this class it is written as
		/// CCMsgModifyUnionNotice.E_ModifyUnionNotic_ErrorType. The ProtoEnum values match the C#
		/// values 0 and 1.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"E_ModifyUnionNotic_ErrorType")]
		public enum E_ModifyUnionNotic_ErrorType
		{
			[global::ProtoBuf.ProtoEnum(Name=@"E_MUNET_SUCCESS", Value=0)]
			E_MUNET_SUCCESS = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"E_MUNET_DIRTY_WORD", Value=1)]
			E_MUNET_DIRTY_WORD = 1
		}
		public static class ModifyUnionNoticeError
		{
			/// <summary>
			/// A compile-time constant equal to E_MUNET_SUCCESS, so comparing error_type with
			/// either gives the same result. Being const, its value is copied into calling code
			/// when that code is compiled.
			/// </summary>
			public const CCMsgModifyUnionNotice.E_ModifyUnionNotic_ErrorType NOTICE_SUCC = E_ModifyUnionNotic_ErrorType.E_MUNET_SUCCESS;
		}
		/// <summary>
		/// The class carries both the new notice text and the error code. With error_type at its
		/// default, E_MUNET_SUCCESS, only the text is written.
		/// </summary>
		private string _NewNotice = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"NewNotice", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string NewNotice
		{
			get { return _NewNotice; }
			set { _NewNotice = value; }
		}
		/// <summary>
		/// A value of E_MUNET_DIRTY_WORD is written as the varint 1 after key 0x10. Success writes
		/// nothing at tag 2.
		/// </summary>
		private E_ModifyUnionNotic_ErrorType _error_type = E_ModifyUnionNotic_ErrorType.E_MUNET_SUCCESS;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"error_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(E_ModifyUnionNotic_ErrorType.E_MUNET_SUCCESS)]
		public E_ModifyUnionNotic_ErrorType error_type
		{
			get { return _error_type; }
			set { _error_type = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Field-less reply. It serializes to zero bytes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgAppointElder_Ret")]
	public class CCMsgAppointElder_Ret : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// attribute selects an EUnionAttribute, with iValue and strValue beside it. This class does
	/// not say which of the two values belongs to which attribute, and both may be set at once.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgUnionAttriUpdate")]
	public class CCMsgUnionAttriUpdate : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// EUA_DONATETIMES is the default, so an update of that attribute omits tag 1 and is
		/// decoded back to EUA_DONATETIMES.
		/// </summary>
		private EUnionAttribute _attribute = EUnionAttribute.EUA_DONATETIMES;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"attribute", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(EUnionAttribute.EUA_DONATETIMES)]
		public EUnionAttribute attribute
		{
			get { return _attribute; }
			set { _attribute = value; }
		}
		private int _iValue;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iValue
		{
			get { return _iValue; }
			set { _iValue = value; }
		}
		private string _strValue = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"strValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string strValue
		{
			get { return _strValue; }
			set { _strValue = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgUoionTask")]
	public class CMsgUoionTask : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The task's int fields are independent. Nothing here clamps count to maxcount or checks
		/// star against a range, and zeros are not sent.
		/// </summary>
		private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private int _roomtype;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roomtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int roomtype
		{
			get { return _roomtype; }
			set { _roomtype = value; }
		}
		private int _star;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int star
		{
			get { return _star; }
			set { _star = value; }
		}
		private int _count;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		private int _maxcount;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"maxcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int maxcount
		{
			get { return _maxcount; }
			set { _maxcount = value; }
		}
		/// <summary>
		/// false is not written, so an unclaimed prize and a missing field read the same.
		/// </summary>
		private bool _getprize;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"getprize", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool getprize
		{
			get { return _getprize; }
			set { _getprize = value; }
		}
		private string _targetName = "";
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"targetName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string targetName
		{
			get { return _targetName; }
			set { _targetName = value; }
		}
		/// <summary>
		/// Repeated strings, one length-delimited tag-8 entry per name. Strings cannot be packed,
		/// so two names cost two keys. Like the other lists, it is readonly and filled by adding.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _sourceName = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(8, Name=@"sourceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<string> sourceName
		{
			get { return _sourceName; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgUnionTaskList")]
	public class CMsgUnionTaskList : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Each task is an embedded message at tag 1, in list order. An empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CMsgUoionTask> _tasklist = new global::System.Collections.Generic.List<CMsgUoionTask>();
		[global::ProtoBuf.ProtoMember(1, Name=@"tasklist", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CMsgUoionTask> tasklist
		{
			get { return _tasklist; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Holds the same three ints as taskid, star and roomtype in CMsgUoionTask but at different
	/// tags: 1, 2, 3 here against 1, 3, 2 there. The two messages therefore cannot be decoded as
	/// each other.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgUnionTaskRandomStar")]
	public class CMsgUnionTaskRandomStar : global::ProtoBuf.IExtensible
	{
		private int _taskid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"taskid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int taskid
		{
			get { return _taskid; }
			set { _taskid = value; }
		}
		private int _star;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int star
		{
			get { return _star; }
			set { _star = value; }
		}
		private int _roomtype;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roomtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int roomtype
		{
			get { return _roomtype; }
			set { _roomtype = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Named only through the UnionDetailInfo alias in JJCPaiMingPVPUI, which creates one and reads no field of it.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgUnionDetailN")]
	public class MsgUnionDetailN : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Carries no fields. An instance serializes to an empty payload.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
