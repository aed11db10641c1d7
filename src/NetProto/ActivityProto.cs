/*
 * Defines protobuf-net message contracts for timed activity data; the classes hold values and
 * contain no logic beyond property access. Each class keeps private backing fields behind public
 * properties. The ProtoMember tag numbers, not the property names or the declaration order, decide
 * how each field is identified on the wire. Nesting runs from the two _Ret messages, through their
 * items lists of CCMsgTimeWujiangItem or CCMsgTimeOptionalItem, down to goodsAward lists of
 * CCMsgTimeActivityAwards. Every class implements IExtensible, so fields it does not recognise
 * survive a read and rewrite, and no instance shares state or needs a call order.
 */
namespace NetProto
{
	using ProtoBuf;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;

	/// <summary>
	/// Carries only a subID. An instance whose subID is 0 serializes to no bytes at all, because 0
	/// equals the declared default and optional fields at their default are not written.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CCMsgTimeRankChargeActivityAwardInfo")]
	public class CCMsgTimeRankChargeActivityAwardInfo : IExtensible
	{
		private int _subID;
		/// <summary>
		/// Store for fields this contract has no member for. It is created lazily and stays null
		/// until the serializer or a caller asks for it with createIfMissing true.
		/// </summary>
		private IExtension extensionObject;

		/// <summary>
		/// TwosComplement writes the int as a plain varint: 0 to 127 take one byte and 300 takes
		/// two, while any negative value takes ten bytes.
		/// </summary>
		[DefaultValue(0), ProtoMember(1, IsRequired=false, Name=@"subID", DataFormat=DataFormat.TwosComplement)]
		public int subID
		{
			get
			{
				return this._subID;
			}
			set
			{
				this._subID = value;
			}
		}

		/// <summary>
		/// Explicit interface implementation, so it is reachable only through an IExtensible
		/// reference. Passing the field by ref lets the helper store a newly created extension back
		/// into this instance.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// One entry of the items list in CCMsgRequestTimeWujiangInfo_Ret. It combines scalar
	/// jinbiAward and zuanShiAward counts with a repeated goodsAward list.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CCMsgTimeWujiangItem")]
	public class CCMsgTimeWujiangItem : IExtensible
	{
		/// <summary>
		/// Readonly and exposed through a get-only property, so deserialization appends to this
		/// same list instead of replacing it. The property is therefore never null, and reading
		/// into an instance that already holds entries adds to them.
		/// </summary>
		private readonly List<CCMsgTimeActivityAwards> _goodsAward = new List<CCMsgTimeActivityAwards>();
		private int _wujiangIndex;
		private int _getMax;
		private int _jinbiAward;
		private int _zuanShiAward;
		private IExtension extensionObject;
		/// <summary>
		/// The strings start equal to their declared default, so a fresh instance returns a
		/// non-null string and omits tags 2 and 3 when written.
		/// </summary>
		private string _getType = "";
		private string _describe = "";

		[DefaultValue(0), ProtoMember(1, IsRequired=false, Name=@"wujiangIndex", DataFormat=DataFormat.TwosComplement)]
		public int wujiangIndex
		{
			get
			{
				return this._wujiangIndex;
			}
			set
			{
				this._wujiangIndex = value;
			}
		}

		/// <summary>
		/// DataFormat.Default on a string means a length-prefixed UTF-8 field.
		/// </summary>
		[DefaultValue(""), ProtoMember(2, IsRequired=false, Name=@"getType", DataFormat=DataFormat.Default)]
		public string getType
		{
			get
			{
				return this._getType;
			}
			set
			{
				this._getType = value;
			}
		}

		[DefaultValue(""), ProtoMember(3, IsRequired=false, Name=@"describe", DataFormat=DataFormat.Default)]
		public string describe
		{
			get
			{
				return this._describe;
			}
			set
			{
				this._describe = value;
			}
		}

		[DefaultValue(0), ProtoMember(4, IsRequired=false, Name=@"getMax", DataFormat=DataFormat.TwosComplement)]
		public int getMax
		{
			get
			{
				return this._getMax;
			}
			set
			{
				this._getMax = value;
			}
		}

		[DefaultValue(0), ProtoMember(5, IsRequired=false, Name=@"jinbiAward", DataFormat=DataFormat.TwosComplement)]
		public int jinbiAward
		{
			get
			{
				return this._jinbiAward;
			}
			set
			{
				this._jinbiAward = value;
			}
		}

		[DefaultValue(0), ProtoMember(6, IsRequired=false, Name=@"zuanShiAward", DataFormat=DataFormat.TwosComplement)]
		public int zuanShiAward
		{
			get
			{
				return this._zuanShiAward;
			}
			set
			{
				this._zuanShiAward = value;
			}
		}

		/// <summary>
		/// Has no DefaultValue or IsRequired. An empty list writes nothing, and each element is
		/// written as its own length-delimited occurrence of tag 7.
		/// </summary>
		[ProtoMember(7, Name=@"goodsAward", DataFormat=DataFormat.Default)]
		public List<CCMsgTimeActivityAwards> goodsAward
		{
			get
			{
				return this._goodsAward;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Response contract holding a beginTime string, a subID and the wujiang item list. Fields
	/// arriving in any order are matched by tag.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CCMsgRequestTimeWujiangInfo_Ret")]
	public class CCMsgRequestTimeWujiangInfo_Ret : IExtensible
	{
		/// <summary>
		/// Filled in place during deserialization, with entries kept in wire order.
		/// </summary>
		private readonly List<CCMsgTimeWujiangItem> _items = new List<CCMsgTimeWujiangItem>();
		private int _subID;
		private IExtension extensionObject;
		private string _beginTime = "";

		/// <summary>
		/// Kept as text. Nothing here parses or checks it, so its format is whatever the sender
		/// writes.
		/// </summary>
		[DefaultValue(""), ProtoMember(1, IsRequired=false, Name=@"beginTime", DataFormat=DataFormat.Default)]
		public string beginTime
		{
			get
			{
				return this._beginTime;
			}
			set
			{
				this._beginTime = value;
			}
		}

		[DefaultValue(0), ProtoMember(2, IsRequired=false, Name=@"subID", DataFormat=DataFormat.TwosComplement)]
		public int subID
		{
			get
			{
				return this._subID;
			}
			set
			{
				this._subID = value;
			}
		}

		[ProtoMember(3, Name=@"items", DataFormat=DataFormat.Default)]
		public List<CCMsgTimeWujiangItem> items
		{
			get
			{
				return this._items;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Same single-field shape as CCMsgTimeRankChargeActivityAwardInfo but under a distinct
	/// contract name. For equal subID values the two produce identical bytes, so only the type a
	/// receiver chooses tells them apart.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CCMsgTimeWujiangActivityAwardInfo")]
	public class CCMsgTimeWujiangActivityAwardInfo : IExtensible
	{
		private int _subID;
		private IExtension extensionObject;

		[DefaultValue(0), ProtoMember(1, IsRequired=false, Name=@"subID", DataFormat=DataFormat.TwosComplement)]
		public int subID
		{
			get
			{
				return this._subID;
			}
			set
			{
				this._subID = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Pairs a wujiangIndex with an activity sub id. Both are omitted from the encoding when 0, so
	/// a reader cannot tell an explicit 0 from an absent field.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CCMsgTimeWujiangActivityAward")]
	public class CCMsgTimeWujiangActivityAward : IExtensible
	{
		private int _wujiangIndex;
		private int _timeTimeWujiangActivitySubId;
		private IExtension extensionObject;

		[DefaultValue(0), ProtoMember(1, IsRequired=false, Name=@"wujiangIndex", DataFormat=DataFormat.TwosComplement)]
		public int wujiangIndex
		{
			get
			{
				return this._wujiangIndex;
			}
			set
			{
				this._wujiangIndex = value;
			}
		}

		[DefaultValue(0), ProtoMember(2, IsRequired=false, Name=@"timeTimeWujiangActivitySubId", DataFormat=DataFormat.TwosComplement)]
		public int timeTimeWujiangActivitySubId
		{
			get
			{
				return this._timeTimeWujiangActivitySubId;
			}
			set
			{
				this._timeTimeWujiangActivitySubId = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Item entry for CCMsgRequestTimeOptionalInfo_Ret. Its tag layout differs from
	/// CCMsgTimeWujiangItem, where tag 1 is wujiangIndex and goodsAward is tag 7 rather than 6, so
	/// the two item types are not interchangeable on the wire.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CCMsgTimeOptionalItem")]
	public class CCMsgTimeOptionalItem : IExtensible
	{
		/// <summary>
		/// Same append-in-place list behaviour as goodsAward in CCMsgTimeWujiangItem, here under
		/// tag 6.
		/// </summary>
		private readonly List<CCMsgTimeActivityAwards> _goodsAward = new List<CCMsgTimeActivityAwards>();
		private int _moneyDeal;
		private int _awardSubId;
		private int _canGetNum;
		private int _jinbiAward;
		private int _zuanShiAward;
		private IExtension extensionObject;

		[DefaultValue(0), ProtoMember(1, IsRequired=false, Name=@"moneyDeal", DataFormat=DataFormat.TwosComplement)]
		public int moneyDeal
		{
			get
			{
				return this._moneyDeal;
			}
			set
			{
				this._moneyDeal = value;
			}
		}

		[DefaultValue(0), ProtoMember(2, IsRequired=false, Name=@"awardSubId", DataFormat=DataFormat.TwosComplement)]
		public int awardSubId
		{
			get
			{
				return this._awardSubId;
			}
			set
			{
				this._awardSubId = value;
			}
		}

		/// <summary>
		/// Plain int with no range check here. Any value the sender writes, negative included, is
		/// accepted as is.
		/// </summary>
		[DefaultValue(0), ProtoMember(3, IsRequired=false, Name=@"canGetNum", DataFormat=DataFormat.TwosComplement)]
		public int canGetNum
		{
			get
			{
				return this._canGetNum;
			}
			set
			{
				this._canGetNum = value;
			}
		}

		[DefaultValue(0), ProtoMember(4, IsRequired=false, Name=@"jinbiAward", DataFormat=DataFormat.TwosComplement)]
		public int jinbiAward
		{
			get
			{
				return this._jinbiAward;
			}
			set
			{
				this._jinbiAward = value;
			}
		}

		[DefaultValue(0), ProtoMember(5, IsRequired=false, Name=@"zuanShiAward", DataFormat=DataFormat.TwosComplement)]
		public int zuanShiAward
		{
			get
			{
				return this._zuanShiAward;
			}
			set
			{
				this._zuanShiAward = value;
			}
		}

		[ProtoMember(6, Name=@"goodsAward", DataFormat=DataFormat.Default)]
		public List<CCMsgTimeActivityAwards> goodsAward
		{
			get
			{
				return this._goodsAward;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Same three-tag layout as CCMsgRequestTimeWujiangInfo_Ret, with CCMsgTimeOptionalItem
	/// elements under tag 3.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CCMsgRequestTimeOptionalInfo_Ret")]
	public class CCMsgRequestTimeOptionalInfo_Ret : IExtensible
	{
		/// <summary>
		/// Never null, and deserialization appends to it rather than replacing it.
		/// </summary>
		private readonly List<CCMsgTimeOptionalItem> _items = new List<CCMsgTimeOptionalItem>();
		private int _subID;
		private IExtension extensionObject;
		private string _beginTime = "";

		[DefaultValue(""), ProtoMember(1, IsRequired=false, Name=@"beginTime", DataFormat=DataFormat.Default)]
		public string beginTime
		{
			get
			{
				return this._beginTime;
			}
			set
			{
				this._beginTime = value;
			}
		}

		[DefaultValue(0), ProtoMember(2, IsRequired=false, Name=@"subID", DataFormat=DataFormat.TwosComplement)]
		public int subID
		{
			get
			{
				return this._subID;
			}
			set
			{
				this._subID = value;
			}
		}

		[ProtoMember(3, Name=@"items", DataFormat=DataFormat.Default)]
		public List<CCMsgTimeOptionalItem> items
		{
			get
			{
				return this._items;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Single subID field, encoded exactly like the other AwardInfo contracts in this namespace.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CCMsgTimeOptionalAwardInfo")]
	public class CCMsgTimeOptionalAwardInfo : IExtensible
	{
		private int _subID;
		private IExtension extensionObject;

		[DefaultValue(0), ProtoMember(1, IsRequired=false, Name=@"subID", DataFormat=DataFormat.TwosComplement)]
		public int subID
		{
			get
			{
				return this._subID;
			}
			set
			{
				this._subID = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Three int fields, tags 1 to 3, each omitted when 0. For example, dealMoney set to 100
	/// encodes as the key byte 0x08, from (1 &lt;&lt; 3) | 0, followed by the one varint byte 0x64.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CCMsgTimeOptionalActivityAward")]
	public class CCMsgTimeOptionalActivityAward : IExtensible
	{
		private int _dealMoney;
		private int _awardSubId;
		private int _timeOptionalActivitySubId;
		private IExtension extensionObject;

		[DefaultValue(0), ProtoMember(1, IsRequired=false, Name=@"dealMoney", DataFormat=DataFormat.TwosComplement)]
		public int dealMoney
		{
			get
			{
				return this._dealMoney;
			}
			set
			{
				this._dealMoney = value;
			}
		}

		[DefaultValue(0), ProtoMember(2, IsRequired=false, Name=@"awardSubId", DataFormat=DataFormat.TwosComplement)]
		public int awardSubId
		{
			get
			{
				return this._awardSubId;
			}
			set
			{
				this._awardSubId = value;
			}
		}

		[DefaultValue(0), ProtoMember(3, IsRequired=false, Name=@"timeOptionalActivitySubId", DataFormat=DataFormat.TwosComplement)]
		public int timeOptionalActivitySubId
		{
			get
			{
				return this._timeOptionalActivitySubId;
			}
			set
			{
				this._timeOptionalActivitySubId = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Describes one activity with display strings, time strings, day offsets, a state and a server
	/// id, using every tag from 1 to 19. Properties are declared out of tag order and some backing
	/// fields follow the properties. Neither affects the encoding, since protobuf-net writes
	/// members sorted by tag number.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CCMsgTimeActivityBaseInfo")]
	public class CCMsgTimeActivityBaseInfo : IExtensible
	{
		/// <summary>
		/// Backing fields for tags 1 to 13. The fields for tags 14 to 19 and the extension store
		/// are declared at the end of the class.
		/// </summary>
		private int _type;
		private int _subID;
		private int _index;
		private string _name = "";
		private string _atlas = "";
		private string _icon = "";
		private string _beginTime = "";
		private string _endTime = "";
		private string _beginHourMinutes = "";
		private string _endHourMinutes = "";
		private bool _isNew;
		private string _strDesc = "";
		private string _strBeginTime = "";

		[DefaultValue(""), ProtoMember(13, IsRequired=false, Name=@"strBeginTime", DataFormat=DataFormat.Default)]
		public string strBeginTime
		{
			get
			{
				return this._strBeginTime;
			}
			set
			{
				this._strBeginTime = value;
			}
		}

		/// <summary>
		/// TwosComplement varint, so a negative offset such as -1 costs ten bytes, while small
		/// positive offsets cost one.
		/// </summary>
		[DefaultValue(0), ProtoMember(15, IsRequired=false, Name=@"relativeBeginDay", DataFormat=DataFormat.TwosComplement)]
		public int relativeBeginDay
		{
			get
			{
				return this._relativeBeginDay;
			}
			set
			{
				this._relativeBeginDay = value;
			}
		}

		[DefaultValue(""), ProtoMember(14, IsRequired=false, Name=@"strEndTime", DataFormat=DataFormat.Default)]
		public string strEndTime
		{
			get
			{
				return this._strEndTime;
			}
			set
			{
				this._strEndTime = value;
			}
		}

		/// <summary>
		/// Tag 16 is the first whose field key needs two bytes: (16 &lt;&lt; 3) | 0 = 128 exceeds
		/// the one-byte varint limit of 127, whereas tag 15 gives 120.
		/// </summary>
		[DefaultValue(0), ProtoMember(16, IsRequired=false, Name=@"relativeEndDay", DataFormat=DataFormat.TwosComplement)]
		public int relativeEndDay
		{
			get
			{
				return this._relativeEndDay;
			}
			set
			{
				this._relativeEndDay = value;
			}
		}

		/// <summary>
		/// Plain int with no enum constraining it here, so any value the sender writes is accepted
		/// as is.
		/// </summary>
		[DefaultValue(0), ProtoMember(17, IsRequired=false, Name=@"activityState", DataFormat=DataFormat.TwosComplement)]
		public int activityState
		{
			get
			{
				return this._activityState;
			}
			set
			{
				this._activityState = value;
			}
		}

		[DefaultValue(""), ProtoMember(18, IsRequired=false, Name=@"strOperationtime", DataFormat=DataFormat.Default)]
		public string strOperationtime
		{
			get
			{
				return this._strOperationtime;
			}
			set
			{
				this._strOperationtime = value;
			}
		}

		/// <summary>
		/// Tag 19, so its key takes two bytes like every tag from 16 up; the value is omitted when
		/// 0.
		/// </summary>
		[DefaultValue(0), ProtoMember(19, IsRequired=false, Name=@"serverId", DataFormat=DataFormat.TwosComplement)]
		public int serverId
		{
			get
			{
				return this._serverId;
			}
			set
			{
				this._serverId = value;
			}
		}

		[DefaultValue(""), ProtoMember(4, IsRequired=false, Name=@"name", DataFormat=DataFormat.Default)]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}

		[DefaultValue(0), ProtoMember(1, IsRequired=false, Name=@"type", DataFormat=DataFormat.TwosComplement)]
		public int type
		{
			get
			{
				return this._type;
			}
			set
			{
				this._type = value;
			}
		}

		[DefaultValue(0), ProtoMember(2, IsRequired=false, Name=@"subID", DataFormat=DataFormat.TwosComplement)]
		public int subID
		{
			get
			{
				return this._subID;
			}
			set
			{
				this._subID = value;
			}
		}

		[DefaultValue(0), ProtoMember(3, IsRequired=false, Name=@"index", DataFormat=DataFormat.TwosComplement)]
		public int index
		{
			get
			{
				return this._index;
			}
			set
			{
				this._index = value;
			}
		}

		[DefaultValue(""), ProtoMember(5, IsRequired=false, Name=@"atlas", DataFormat=DataFormat.Default)]
		public string atlas
		{
			get
			{
				return this._atlas;
			}
			set
			{
				this._atlas = value;
			}
		}

		[DefaultValue(""), ProtoMember(6, IsRequired=false, Name=@"icon", DataFormat=DataFormat.Default)]
		public string icon
		{
			get
			{
				return this._icon;
			}
			set
			{
				this._icon = value;
			}
		}

		[DefaultValue(""), ProtoMember(7, IsRequired=false, Name=@"beginTime", DataFormat=DataFormat.Default)]
		public string beginTime
		{
			get
			{
				return this._beginTime;
			}
			set
			{
				this._beginTime = value;
			}
		}

		[DefaultValue(""), ProtoMember(8, IsRequired=false, Name=@"endTime", DataFormat=DataFormat.Default)]
		public string endTime
		{
			get
			{
				return this._endTime;
			}
			set
			{
				this._endTime = value;
			}
		}

		[DefaultValue(""), ProtoMember(9, IsRequired=false, Name=@"beginHourMinutes", DataFormat=DataFormat.Default)]
		public string beginHourMinutes
		{
			get
			{
				return this._beginHourMinutes;
			}
			set
			{
				this._beginHourMinutes = value;
			}
		}

		[DefaultValue(""), ProtoMember(10, IsRequired=false, Name=@"endHourMinutes", DataFormat=DataFormat.Default)]
		public string endHourMinutes
		{
			get
			{
				return this._endHourMinutes;
			}
			set
			{
				this._endHourMinutes = value;
			}
		}

		/// <summary>
		/// A bool is written as a one-byte varint, and only when true, since false matches the
		/// default.
		/// </summary>
		[DefaultValue(false), ProtoMember(11, IsRequired=false, Name=@"isNew", DataFormat=DataFormat.Default)]
		public bool isNew
		{
			get
			{
				return this._isNew;
			}
			set
			{
				this._isNew = value;
			}
		}

		/// <summary>
		/// Like the other strings, it starts as the declared default and is not written until set
		/// to something else.
		/// </summary>
		[DefaultValue(""), ProtoMember(12, IsRequired=false, Name=@"strDesc", DataFormat=DataFormat.Default)]
		public string strDesc
		{
			get
			{
				return this._strDesc;
			}
			set
			{
				this._strDesc = value;
			}
		}
		/// <summary>
		/// These fields sit after the properties but behave the same. Each int starts at 0 and each
		/// string at its declared default, which keeps unset fields off the wire.
		/// </summary>
		private int _relativeBeginDay;
		private int _relativeEndDay;
		private int _activityState;
		private string _strOperationtime = "";
		private string _strEndTime = "";
		private int _serverId;
		/// <summary>
		/// Same lazily created store for unrecognised fields as in the other contracts.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
