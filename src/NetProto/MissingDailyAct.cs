/*
 * Declares protobuf-net wire contracts for messages built around DailyActivityType. Each class has
 * no logic: it only maps tagged, optional fields onto properties, and protobuf-net reads and
 * writes them through the ProtoContract and ProtoMember attributes. Prize data nests:
 * MsgDailyActPrzie holds a list of MsgDailyActOnePrzie, and each entry may carry a
 * CCMsgOpenBaoXiang_Ret, while MsgDailyActRankData wraps a MsgRankList in the same way. Several
 * messages repeat the same activity type, level and stage fields, or some of them, at different
 * tag numbers, so the tag, not the property name, is what must match the peer. Every class keeps
 * an extension object, so fields it does not declare survive a read followed by a write.
 */
namespace NetProto
{
	/// <summary>
	/// MsgDailyActInfo declares no members, so any field a peer sends under this message name is
	/// kept only in the extension object. It decodes without error, exposes nothing through
	/// properties, and is written back out unchanged if the same instance is serialized again.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgDailyActInfo")]
	public class MsgDailyActInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Holds the raw bytes of fields whose tag numbers this class does not declare. It stays
		/// null until protobuf-net meets such a field, or until a caller asks for it with
		/// createIfMissing set. The same pattern closes every contract in these files.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit implementation of IExtensible, so it can be reached only through an IExtensible
		/// reference. Extensible.GetExtensionObject creates the store on the first call when
		/// createIfMissing is true; otherwise it returns whatever is already there, which may be
		/// null.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Carries three enums and an int under tags 1 to 4. All four are optional, and any of them
	/// left at its default value is not written at all.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgDailyActPrzieState")]
	public class MsgDailyActPrzieState : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The field initializer and the DefaultValue attribute must name the same member.
		/// protobuf-net skips writing a value equal to DefaultValue, and a reader that finds the
		/// field absent keeps the initializer. If the two drifted apart, a sent E_DAT_NONE would
		/// arrive as something else.
		/// </summary>
		private DailyActivityType _ActType = DailyActivityType.E_DAT_NONE;
		/// <summary>
		/// The enum travels as its mapped number in a plain varint. The key byte for tag 1 with
		/// varint wire type is (1 &lt;&lt; 3) | 0 = 8, so a member mapped to 2 costs two bytes,
		/// 0x08 0x02. The Name given here labels the schema only; the binary form carries just the
		/// tag.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ActType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(DailyActivityType.E_DAT_NONE)]
		public DailyActivityType ActType
		{
			get { return _ActType; }
			set { _ActType = value; }
		}
		private DailyActivityLevel _Level = DailyActivityLevel.E_DAL_NONE;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(DailyActivityLevel.E_DAL_NONE)]
		public DailyActivityLevel Level
		{
			get { return _Level; }
			set { _Level = value; }
		}
		/// <summary>
		/// With stage left at E_DASS_0, nothing is written for tag 3. A reader therefore cannot
		/// tell an explicit E_DASS_0 from a message that never set the stage.
		/// </summary>
		private DailyActivityScroeStage _stage = DailyActivityScroeStage.E_DASS_0;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(DailyActivityScroeStage.E_DASS_0)]
		public DailyActivityScroeStage stage
		{
			get { return _stage; }
			set { _stage = value; }
		}
		private int _state;
		/// <summary>
		/// TwosComplement is the plain protobuf int32 varint, not zigzag. After the key, 300
		/// encodes as 0xAC 0x02, while any negative value, such as -1, is sign-extended to 64 bits
		/// and takes ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Repeats the ActType, Level and stage fields of MsgDailyActPrzieState, but one tag higher, at
	/// 2 to 4, behind an int at tag 1. Bytes of one message decoded as the other would therefore
	/// land in the wrong properties; the old ActType, for example, would fill type.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgDailyActOnePrzie")]
	public class MsgDailyActOnePrzie : global::ProtoBuf.IExtensible
	{
		private int _type;
		/// <summary>
		/// type is a plain int, kept apart from the ActType enum at tag 2; the two are never
		/// derived from each other here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private DailyActivityType _ActType = DailyActivityType.E_DAT_NONE;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ActType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(DailyActivityType.E_DAT_NONE)]
		public DailyActivityType ActType
		{
			get { return _ActType; }
			set { _ActType = value; }
		}
		private DailyActivityLevel _Level = DailyActivityLevel.E_DAL_NONE;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(DailyActivityLevel.E_DAL_NONE)]
		public DailyActivityLevel Level
		{
			get { return _Level; }
			set { _Level = value; }
		}
		private DailyActivityScroeStage _stage = DailyActivityScroeStage.E_DASS_0;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(DailyActivityScroeStage.E_DASS_0)]
		public DailyActivityScroeStage stage
		{
			get { return _stage; }
			set { _stage = value; }
		}
		/// <summary>
		/// prize is a nested message written length-delimited under tag 5. Its default is null, so
		/// when it is unset nothing is written and a reader gets null; code that reads prize has to
		/// allow for that.
		/// </summary>
		private CCMsgOpenBaoXiang_Ret _prize = null;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"prize", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgOpenBaoXiang_Ret prize
		{
			get { return _prize; }
			set { _prize = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wraps only a repeated list of MsgDailyActOnePrzie, so a message with an empty list
	/// serializes to zero bytes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgDailyActPrzie")]
	public class MsgDailyActPrzie : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list is created with the object and exposed read-only, so it is never null.
		/// protobuf-net fills it by adding each decoded element, and reading into an instance that
		/// already holds entries adds to them rather than replacing them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgDailyActOnePrzie> _onePrize = new global::System.Collections.Generic.List<MsgDailyActOnePrzie>();
		/// <summary>
		/// Repeated members take no IsRequired or DefaultValue. Each element is written as its own
		/// length-delimited record under key (1 &lt;&lt; 3) | 2 = 0x0A, in list order, and
		/// duplicates are kept.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"onePrize", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgDailyActOnePrzie> onePrize
		{
			get { return _onePrize; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Describes one shop entry with five ints, a string and a bool under tags 1 to 7. Each field
	/// is left off the wire while it holds its default.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgDailyActShopGoods")]
	public class MsgDailyActShopGoods : global::ProtoBuf.IExtensible
	{
		private int _SortID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"SortID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int SortID
		{
			get { return _SortID; }
			set { _SortID = value; }
		}
		/// <summary>
		/// Defaults to the empty string, and an empty goodsName is not written. A non-empty one
		/// goes out as UTF-8 bytes behind a length prefix, under key (2 &lt;&lt; 3) | 2 = 0x12.
		/// </summary>
		private string _goodsName = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goodsName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string goodsName
		{
			get { return _goodsName; }
			set { _goodsName = value; }
		}
		private int _cost;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int cost
		{
			get { return _cost; }
			set { _cost = value; }
		}
		private int _StockNum;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"StockNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int StockNum
		{
			get { return _StockNum; }
			set { _StockNum = value; }
		}
		private int _AddNum;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"AddNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int AddNum
		{
			get { return _AddNum; }
			set { _AddNum = value; }
		}
		/// <summary>
		/// A bool is a one-byte varint. true goes out as key 0x30 followed by 0x01; false, being
		/// the default, is not written.
		/// </summary>
		private bool _TeQuanGoods;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"TeQuanGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool TeQuanGoods
		{
			get { return _TeQuanGoods; }
			set { _TeQuanGoods = value; }
		}
		/// <summary>
		/// Unlike TeQuanGoods just above, this member is an int varint rather than a bool, so
		/// values other than 0 and 1 can arrive here.
		/// </summary>
		private int _BioaQianGoods;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"BioaQianGoods", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int BioaQianGoods
		{
			get { return _BioaQianGoods; }
			set { _BioaQianGoods = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Three optional fields under tags 1 to 3. goods_ori_name defaults to the empty string and is
	/// omitted while empty.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgBuyDailyActShopGoods")]
	public class MsgBuyDailyActShopGoods : global::ProtoBuf.IExtensible
	{
		private int _shop_type;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"shop_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shop_type
		{
			get { return _shop_type; }
			set { _shop_type = value; }
		}
		private string _goods_ori_name = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goods_ori_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string goods_ori_name
		{
			get { return _goods_ori_name; }
			set { _goods_ori_name = value; }
		}
		/// <summary>
		/// goods_num at 0 is not written, so a reader sees 0 both when the count was 0 and when it
		/// was never set.
		/// </summary>
		private int _goods_num;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"goods_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int goods_num
		{
			get { return _goods_num; }
			set { _goods_num = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Its only field defaults to 0, so a TicketNum of 0 serializes to an empty message of zero
	/// bytes, while 5 serializes to two bytes, 0x08 0x05.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgBuyDailyActTicket")]
	public class MsgBuyDailyActTicket : global::ProtoBuf.IExtensible
	{
		private int _TicketNum;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"TicketNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int TicketNum
		{
			get { return _TicketNum; }
			set { _TicketNum = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Type and Level use tags 1 and 2 in the same order as MsgRequestDailyActRankLsit. Tag 3,
	/// however, is a bool here and a fixed float there, so the two messages share only their first
	/// two fields on the wire.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgRequestEnterDailyActRegion")]
	public class MsgRequestEnterDailyActRegion : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The same DailyActivityType field is called ActType or type in other messages. The
		/// property name never reaches the wire; only tag 1 does.
		/// </summary>
		private DailyActivityType _Type = DailyActivityType.E_DAT_NONE;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(DailyActivityType.E_DAT_NONE)]
		public DailyActivityType Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		private DailyActivityLevel _Level = DailyActivityLevel.E_DAL_NONE;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(DailyActivityLevel.E_DAL_NONE)]
		public DailyActivityLevel Level
		{
			get { return _Level; }
			set { _Level = value; }
		}
		/// <summary>
		/// Written as key 0x18 followed by varint 1 when true, and left out when false.
		/// </summary>
		private bool _SaoDang;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"SaoDang", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool SaoDang
		{
			get { return _SaoDang; }
			set { _SaoDang = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Carries the activity type as DailyActivityType and result as a long, whereas
	/// CCMsgResultDailyActToclinet uses an int for both. All four are varints on the wire, but
	/// moving a value from this message to that one needs an explicit cast in C#.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgResultDailyAct")]
	public class CCMsgResultDailyAct : global::ProtoBuf.IExtensible
	{
		private DailyActivityType _type = DailyActivityType.E_DAT_NONE;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(DailyActivityType.E_DAT_NONE)]
		public DailyActivityType type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// A long varint covers the full 64-bit range. Values from 0 to 127 take one byte after the
		/// key, and negative values take ten.
		/// </summary>
		private long _result;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long result
		{
			get { return _result; }
			set { _result = value; }
		}
		private int _ExParam;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ExParam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ExParam
		{
			get { return _ExParam; }
			set { _ExParam = value; }
		}
		/// <summary>
		/// With FixedSize, a float always takes four little-endian bytes behind key (4 &lt;&lt; 3)
		/// | 5 = 0x25, whatever its value. Only a value equal to 0 is skipped as the default.
		/// </summary>
		private float _ExParam2;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ExParam2", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float ExParam2
		{
			get { return _ExParam2; }
			set { _ExParam2 = value; }
		}
		private float _ExParam3;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ExParam3", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float ExParam3
		{
			get { return _ExParam3; }
			set { _ExParam3 = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Holds nine fields: five ints under tags 1 to 5, three fixed-size floats under 6 to 8, and a
	/// string under 9. Each is left off the wire while it equals its default.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgResultDailyActToclinet")]
	public class CCMsgResultDailyActToclinet : global::ProtoBuf.IExtensible
	{
		private int _type;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _result;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private int _Mark;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Mark", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Mark
		{
			get { return _Mark; }
			set { _Mark = value; }
		}
		private int _Score;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Score
		{
			get { return _Score; }
			set { _Score = value; }
		}
		private int _ExScore;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ExScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ExScore
		{
			get { return _ExScore; }
			set { _ExScore = value; }
		}
		private float _OptimalParam;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"OptimalParam", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float OptimalParam
		{
			get { return _OptimalParam; }
			set { _OptimalParam = value; }
		}
		private float _AverageParam;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"AverageParam", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float AverageParam
		{
			get { return _AverageParam; }
			set { _AverageParam = value; }
		}
		private float _Param;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"Param", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float Param
		{
			get { return _Param; }
			set { _Param = value; }
		}
		/// <summary>
		/// lastplaytime is a plain string, and the contract puts no format on it. Any parsing
		/// happens in the code that reads it, which must also cope with the empty default.
		/// </summary>
		private string _lastplaytime = "";
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"lastplaytime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string lastplaytime
		{
			get { return _lastplaytime; }
			set { _lastplaytime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Pairs an activity type with one bool. With the type at E_DAT_NONE and the bool false, the
	/// message serializes to zero bytes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgDailyActOverRecord")]
	public class MsgDailyActOverRecord : global::ProtoBuf.IExtensible
	{
		private DailyActivityType _type = DailyActivityType.E_DAT_NONE;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(DailyActivityType.E_DAT_NONE)]
		public DailyActivityType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private bool _overrecord;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"overrecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool overrecord
		{
			get { return _overrecord; }
			set { _overrecord = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Selects by type and Level, plus a float Version at tag 3 that is written as four fixed bytes
	/// whenever it is not 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgRequestDailyActRankLsit")]
	public class MsgRequestDailyActRankLsit : global::ProtoBuf.IExtensible
	{
		private DailyActivityType _type = DailyActivityType.E_DAT_NONE;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(DailyActivityType.E_DAT_NONE)]
		public DailyActivityType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private DailyActivityLevel _Level = DailyActivityLevel.E_DAL_NONE;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(DailyActivityLevel.E_DAL_NONE)]
		public DailyActivityLevel Level
		{
			get { return _Level; }
			set { _Level = value; }
		}
		private float _Version;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Version", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float Version
		{
			get { return _Version; }
			set { _Version = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wraps a MsgRankList under tag 2, next to the activity type under tag 1.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgDailyActRankData")]
	public class MsgDailyActRankData : global::ProtoBuf.IExtensible
	{
		private DailyActivityType _type = DailyActivityType.E_DAT_NONE;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(DailyActivityType.E_DAT_NONE)]
		public DailyActivityType type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Left null, rank_list is not written. A reader that receives no tag 2 keeps null here, so
		/// code walking the ranking must allow for it.
		/// </summary>
		private MsgRankList _rank_list = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rank_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgRankList rank_list
		{
			get { return _rank_list; }
			set { _rank_list = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
