/*
 * Declares protobuf-net message contracts in NetProto: plain data holders with no behavior beyond
 * what the serializer needs. Each scalar property is backed by a private field whose initial value
 * matches its DefaultValue attribute, so a field missing from the wire reads back as that value,
 * and a value equal to it is left off the wire when writing. Repeated fields are readonly lists
 * exposed without a setter, which protobuf-net fills in place. Every class keeps an extension slot
 * for fields its contract does not declare, and the types connect only by containment: nested item
 * classes, lists of other messages and enums.
 */
namespace NetProto
{
	/// <summary>
	/// This and the six kinds below are the time-limited activities that CCMsgTimeActivityInfo lists; the code reads no field of them.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimeVipActive")]
	public class CCMsgTimeVipActive : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Starts null and is only filled when protobuf-net needs it. Wire fields this contract
		/// does not declare are stored here, so they survive a read-then-write round trip instead
		/// of being dropped.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit interface member, so it is not part of the class's public surface. protobuf-net
		/// asks with createIfMissing true when it meets an undeclared field and needs somewhere to
		/// put it. Extensible.GetExtensionObject creates the store through the ref on first use and
		/// hands back the same one after that.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Has no ProtoMember, like CCMsgTimeVipActive, so an instance serializes to an empty body.
	/// Anything a peer sends under this contract ends up only in the extension slot.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimeWujiangActive")]
	public class CCMsgTimeWujiangActive : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Another member-less contract. Its wire form is empty, so the receiver can only learn its
	/// kind from wherever it is embedded or framed.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimeLimitBuyActive")]
	public class CCMsgTimeLimitBuyActive : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Member-less. Adding a field later means choosing a number of at least 1; existing empty
	/// bodies still parse, and the field takes its default.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimePayRankActive")]
	public class CCMsgTimePayRankActive : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Member-less contract, same layout as the activity kinds around it.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimeChargeRankActive")]
	public class CCMsgTimeChargeRankActive : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Member-less contract. Serializing it produces zero bytes of body.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimePayOptionalActive")]
	public class CCMsgTimePayOptionalActive : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Member-less contract, the last of the seven activity kinds.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTimeChargeOptionalActive")]
	public class CCMsgTimeChargeOptionalActive : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Carries six independent repeated fields. Nothing in the contract ties their lengths
	/// together, so code pairing entry i across them must check every count. For example, ID [7, 9]
	/// with canGet [true] leaves the second ID without a canGet value.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgQuerySingleChognZhiInfo_Ret")]
	public class CCMsgQuerySingleChognZhiInfo_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Created with the instance and never reassigned, so ID is not null even when the message
		/// carried no entries. Because the property has no setter, protobuf-net adds into this same
		/// list, and deserializing into an existing instance appends to what is already there
		/// rather than replacing it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _ID = new global::System.Collections.Generic.List<int>();
		/// <summary>
		/// TwosComplement writes each int as a plain varint. 300 becomes the two bytes AC 02, while
		/// any negative value is sign-extended to 64 bits and takes ten bytes. The list is not
		/// marked packed, so every element goes out with its own tag 1.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> ID
		{
			get { return _ID; }
		}
		/// <summary>
		/// Field 2 of the set, read and written the same way as ID.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _rmbReq = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(2, Name=@"rmbReq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> rmbReq
		{
			get { return _rmbReq; }
		}
		/// <summary>
		/// Each string is written as its own length-delimited UTF-8 entry under tag 3, so the order
		/// on the wire follows the list order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _oriName = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(3, Name=@"oriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<string> oriName
		{
			get { return _oriName; }
		}
		/// <summary>
		/// Field 4 of the set, a plain list of ints with the same encoding as ID.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _count = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(4, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> count
		{
			get { return _count; }
		}
		/// <summary>
		/// Field 5 of the set. It is a bare int list, and no unit is fixed by the contract.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _timeLeft = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(5, Name=@"timeLeft", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> timeLeft
		{
			get { return _timeLeft; }
		}
		/// <summary>
		/// With DataFormat.Default each bool becomes a one-byte varint, 0 or 1, and each one
		/// carries its own tag 6.
		/// </summary>
		private readonly global::System.Collections.Generic.List<bool> _canGet = new global::System.Collections.Generic.List<bool>();
		[global::ProtoBuf.ProtoMember(6, Name=@"canGet", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<bool> canGet
		{
			get { return _canGet; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The single field is optional with default 0. An instance whose ID is 0 therefore serializes
	/// to an empty body, and on receipt it cannot be told apart from a message that never set ID.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgAwardSingleChognZhi")]
	public class CCMsgAwardSingleChognZhi : global::ProtoBuf.IExtensible
	{
		private int _ID;
		/// <summary>
		/// Field number 1 is what identifies the value on the wire. Renaming the property is
		/// harmless, but renumbering breaks agreement with the peer.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Holds only one repeated field of nested GiftItem records. Each record is written as a
	/// length-delimited sub-message tagged 1.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgQueryVIPGiftConfigInfo_Ret")]
	public class CCMsgQueryVIPGiftConfigInfo_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// One VIP gift of items; named by this client, as the code reaches it only through the list.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GiftItem")]
		public class GiftItem : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Backing field for mID. An item with mID 0 omits the field on the wire.
			/// </summary>
			private int _mID;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int mID
			{
				get { return _mID; }
				set { _mID = value; }
			}
			private int _mVipLevel;
			/// <summary>
			/// Field 2, an int with default 0. A level of 0 is not written.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mVipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int mVipLevel
			{
				get { return _mVipLevel; }
				set { _mVipLevel = value; }
			}
			/// <summary>
			/// Initialized to "" to match the DefaultValue below. An absent field therefore reads
			/// back as "", not null, and "" is not written.
			/// </summary>
			private string _mOriName = "";
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mOriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string mOriName
			{
				get { return _mOriName; }
				set { _mOriName = value; }
			}
			private int _mCount;
			/// <summary>
			/// Field 4. A count of 0 is left off the wire and reads back as 0.
			/// </summary>
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"mCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int mCount
			{
				get { return _mCount; }
				set { _mCount = value; }
			}
			private int _mNeedRMB;
			/// <summary>
			/// Field 5, an int encoded the same way as the other counts.
			/// </summary>
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"mNeedRMB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int mNeedRMB
			{
				get { return _mNeedRMB; }
				set { _mNeedRMB = value; }
			}
			/// <summary>
			/// Each nested GiftItem has its own extension slot, separate from the outer message's
			/// slot.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		/// <summary>
		/// Each entry becomes a separate sub-message under tag 1. An empty list writes nothing, and
		/// on read the list stays empty.
		/// </summary>
		private readonly global::System.Collections.Generic.List<GiftItem> _items = new global::System.Collections.Generic.List<GiftItem>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<GiftItem> items
		{
			get { return _items; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wraps a list of CCMsgRequest3DayChongZhiItem messages under tag 1. The wrapper adds no
	/// fields of its own.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgRequest3DayChongZhiConfigInfo_Ret")]
	public class CCMsgRequest3DayChongZhiConfigInfo_Ret : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<CCMsgRequest3DayChongZhiItem> _items = new global::System.Collections.Generic.List<CCMsgRequest3DayChongZhiItem>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CCMsgRequest3DayChongZhiItem> items
		{
			get { return _items; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Two optional ints, id and opt, under tags 1 and 2. With both at 0 the body is empty.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgGetTiLi")]
	public class CCMsgGetTiLi : global::ProtoBuf.IExtensible
	{
		private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private int _opt;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"opt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int opt
		{
			get { return _opt; }
			set { _opt = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Combines a scalar tili under tag 1 with an unpacked int list gettiid under tag 2. The scalar
	/// is omitted when it is 0, while each list entry is always written.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgeGetTiLiRet")]
	public class CCMsgeGetTiLiRet : global::ProtoBuf.IExtensible
	{
		private int _tili;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tili", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int tili
		{
			get { return _tili; }
			set { _tili = value; }
		}
		private readonly global::System.Collections.Generic.List<int> _gettiid = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(2, Name=@"gettiid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> gettiid
		{
			get { return _gettiid; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Single optional int times. A value of 0 serializes to an empty body.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgLTExchangeLottery")]
	public class CCMsgLTExchangeLottery : global::ProtoBuf.IExtensible
	{
		private int _times;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int times
		{
			get { return _times; }
			set { _times = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One optional string, initialized to "" so that reading a message without it still gives a
	/// usable empty name.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgLTExchangeGoods")]
	public class CCMsgLTExchangeGoods : global::ProtoBuf.IExtensible
	{
		private string _GoodsName = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"GoodsName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string GoodsName
		{
			get { return _GoodsName; }
			set { _GoodsName = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Three optional fields. With goodstype 0, goodsname "" and goodsnum 0 nothing is written, so
	/// a default-valued instance round-trips as an empty body.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgLTExchangeGoodsRet")]
	public class CMsgLTExchangeGoodsRet : global::ProtoBuf.IExtensible
	{
		private int _goodstype;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"goodstype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int goodstype
		{
			get { return _goodstype; }
			set { _goodstype = value; }
		}
		private string _goodsname = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goodsname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string goodsname
		{
			get { return _goodsname; }
			set { _goodsname = value; }
		}
		private int _goodsnum;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"goodsnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int goodsnum
		{
			get { return _goodsnum; }
			set { _goodsnum = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A single rank entry with five optional fields under tags 1 to 5. CCMsgLTExchangeRankListInfo
	/// carries these in its list.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgRankListItem")]
	public class CCMsgRankListItem : global::ProtoBuf.IExtensible
	{
		private int _rank;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}
		/// <summary>
		/// Defaults to "", matching its DefaultValue, so an absent name is "" rather than null.
		/// </summary>
		private string _name = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private int _resID;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"resID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int resID
		{
			get { return _resID; }
			set { _resID = value; }
		}
		private int _level;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		/// <summary>
		/// Backing field for the property named value.
		/// </summary>
		private int _value;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int value
		{
			get { return _value; }
			// Inside this setter, value is the implicit setter parameter, not the property, so the
			// assignment stores the incoming value.
			set { _value = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The list keeps entries in the order they appear on the wire. Each entry is a
	/// CCMsgRankListItem sub-message under tag 1.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgLTExchangeRankListInfo")]
	public class CCMsgLTExchangeRankListInfo : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<CCMsgRankListItem> _rankList = new global::System.Collections.Generic.List<CCMsgRankListItem>();
		[global::ProtoBuf.ProtoMember(1, Name=@"rankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CCMsgRankListItem> rankList
		{
			get { return _rankList; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Single optional int PrizePos. A PrizePos of 0 is not sent.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgGetLTSJPrize")]
	public class CMsgGetLTSJPrize : global::ProtoBuf.IExtensible
	{
		private int _PrizePos;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PrizePos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int PrizePos
		{
			get { return _PrizePos; }
			set { _PrizePos = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// needjifen is tag 1 and award_list tag 2. RankPrize in MsgXSSJCfg reuses both names under
	/// tags 3 and 4, so the numbers, not the names, must match the peer.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgXSSJPrize")]
	public class MsgXSSJPrize : global::ProtoBuf.IExtensible
	{
		private int _needjifen;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"needjifen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int needjifen
		{
			get { return _needjifen; }
			set { _needjifen = value; }
		}
		/// <summary>
		/// Each award is a MsgActGoodsCfg sub-message. The list is filled in place by the
		/// serializer.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgActGoodsCfg> _award_list = new global::System.Collections.Generic.List<MsgActGoodsCfg>();
		[global::ProtoBuf.ProtoMember(2, Name=@"award_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgActGoodsCfg> award_list
		{
			get { return _award_list; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Mixes two strings and three ints under tags 1 to 5 with two repeated sub-message fields:
	/// prize under tag 6 and rankprize under tag 7.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgXSSJCfg")]
	public class MsgXSSJCfg : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Prize for the rank range needbeginrankid..needendrankid; named by this client, as the code reaches it only through the list.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankPrize")]
		public class RankPrize : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Tag 1 of RankPrize. Whether the range bounds include the end rank is not set by this
			/// contract.
			/// </summary>
			private int _needbeginrankid;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"needbeginrankid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int needbeginrankid
			{
				get { return _needbeginrankid; }
				set { _needbeginrankid = value; }
			}
			private int _needendrankid;
			/// <summary>
			/// Tag 2, the other end of the rank range.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"needendrankid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int needendrankid
			{
				get { return _needendrankid; }
				set { _needendrankid = value; }
			}
			private int _needjifen;
			/// <summary>
			/// Tag 3 here, though the same name is tag 1 in MsgXSSJPrize.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"needjifen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int needjifen
			{
				get { return _needjifen; }
				set { _needjifen = value; }
			}
			private readonly global::System.Collections.Generic.List<MsgActGoodsCfg> _award_list = new global::System.Collections.Generic.List<MsgActGoodsCfg>();
			/// <summary>
			/// Tag 4. Entries are MsgActGoodsCfg sub-messages appended in wire order.
			/// </summary>
			[global::ProtoBuf.ProtoMember(4, Name=@"award_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<MsgActGoodsCfg> award_list
			{
				get { return _award_list; }
			}
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		/// <summary>
		/// Optional string, tag 1, defaulting to "".
		/// </summary>
		private string _strDesc = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"strDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string strDesc
		{
			get { return _strDesc; }
			set { _strDesc = value; }
		}
		private string _strPicOrModel = "";
		/// <summary>
		/// Optional string, tag 2. Its content is not interpreted by the contract.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"strPicOrModel", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string strPicOrModel
		{
			get { return _strPicOrModel; }
			set { _strPicOrModel = value; }
		}
		/// <summary>
		/// Tag 3. A cost of 0 is left off the wire.
		/// </summary>
		private int _oncecost;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"oncecost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int oncecost
		{
			get { return _oncecost; }
			set { _oncecost = value; }
		}
		private int _tencost;
		/// <summary>
		/// Tag 4, encoded the same way as oncecost.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"tencost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int tencost
		{
			get { return _tencost; }
			set { _tencost = value; }
		}
		private int _freecostcd;
		/// <summary>
		/// Tag 5, an optional int with default 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"freecostcd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int freecostcd
		{
			get { return _freecostcd; }
			set { _freecostcd = value; }
		}
		/// <summary>
		/// Tag 6, a list of MsgXSSJPrize sub-messages.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgXSSJPrize> _prize = new global::System.Collections.Generic.List<MsgXSSJPrize>();
		[global::ProtoBuf.ProtoMember(6, Name=@"prize", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgXSSJPrize> prize
		{
			get { return _prize; }
		}
		/// <summary>
		/// Tag 7, a list of the nested RankPrize records.
		/// </summary>
		private readonly global::System.Collections.Generic.List<RankPrize> _rankprize = new global::System.Collections.Generic.List<RankPrize>();
		[global::ProtoBuf.ProtoMember(7, Name=@"rankprize", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<RankPrize> rankprize
		{
			get { return _rankprize; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Holds a list of nested item records under tag 1. It also declares the money-type enum that
	/// those items use.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActBuyGoodsCfg")]
	public class MsgYYActBuyGoodsCfg : global::ProtoBuf.IExtensible
	{
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActBuyGoodsCfgItem")]
		public class MsgYYActBuyGoodsCfgItem : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A uint with TwosComplement is a plain varint. A value above int.MaxValue, such as
			/// 3000000000, takes five bytes, and 0 is not written.
			/// </summary>
			private uint _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(uint))]
			public uint id
			{
				get { return _id; }
				set { _id = value; }
			}
			/// <summary>
			/// Initialized to E_CMT_RMB, matching the DefaultValue, so an item whose cost type is
			/// E_CMT_RMB (0) omits the field, and an absent field reads back as E_CMT_RMB.
			/// </summary>
			private MsgYYActBuyGoodsCfg.E_YYActBuyGoodsCostMoneyType _cost_money_type = MsgYYActBuyGoodsCfg.E_YYActBuyGoodsCostMoneyType.E_CMT_RMB;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cost_money_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(MsgYYActBuyGoodsCfg.E_YYActBuyGoodsCostMoneyType.E_CMT_RMB)]
			public MsgYYActBuyGoodsCfg.E_YYActBuyGoodsCostMoneyType cost_money_type
			{
				get { return _cost_money_type; }
				set { _cost_money_type = value; }
			}
			private uint _cost_money;
			/// <summary>
			/// Tag 3, unsigned, so it cannot hold a negative cost.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cost_money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(uint))]
			public uint cost_money
			{
				get { return _cost_money; }
				set { _cost_money = value; }
			}
			private int _buy_times_limits;
			/// <summary>
			/// Tag 4. It is a signed int, unlike id and cost_money.
			/// </summary>
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"buy_times_limits", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int buy_times_limits
			{
				get { return _buy_times_limits; }
				set { _buy_times_limits = value; }
			}
			/// <summary>
			/// Tag 5, the item's MsgActGoodsCfg awards.
			/// </summary>
			private readonly global::System.Collections.Generic.List<MsgActGoodsCfg> _award_list = new global::System.Collections.Generic.List<MsgActGoodsCfg>();
			[global::ProtoBuf.ProtoMember(5, Name=@"award_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<MsgActGoodsCfg> award_list
			{
				get { return _award_list; }
			}
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		/// <summary>
		/// ProtoEnum Value pins each member's wire number. Renaming a member keeps messages
		/// compatible, but changing a Value does not.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"E_YYActBuyGoodsCostMoneyType")]
		public enum E_YYActBuyGoodsCostMoneyType
		{
			[global::ProtoBuf.ProtoEnum(Name=@"E_CMT_RMB", Value=0)]
			E_CMT_RMB = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"E_CMT_RED", Value=1)]
			E_CMT_RED = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"E_CMT_BLUE", Value=2)]
			E_CMT_BLUE = 2
		}
		/// <summary>
		/// Tag 1 of the outer message. Each entry is a nested MsgYYActBuyGoodsCfgItem.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgYYActBuyGoodsCfgItem> _cfg_item_list = new global::System.Collections.Generic.List<MsgYYActBuyGoodsCfgItem>();
		[global::ProtoBuf.ProtoMember(1, Name=@"cfg_item_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgYYActBuyGoodsCfgItem> cfg_item_list
		{
			get { return _cfg_item_list; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// An outer uint id under tag 1 plus a list of TimesItem records under tag 2.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActBuyGoodsPlayerData")]
	public class MsgYYActBuyGoodsPlayerData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// How often the pack id was bought; named by this client, as the code reaches it only through the list.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TimesItem")]
		public class TimesItem : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Tag 1 inside TimesItem, separate from the outer message's own id under the same tag
			/// number.
			/// </summary>
			private uint _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(uint))]
			public uint id
			{
				get { return _id; }
				set { _id = value; }
			}
			private uint _times;
			/// <summary>
			/// Tag 2, unsigned. A count of 0 is not written.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(uint))]
			public uint times
			{
				get { return _times; }
				set { _times = value; }
			}
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		/// <summary>
		/// Tag 1 of the outer message, distinct from the ids inside times_list.
		/// </summary>
		private uint _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// Entries are appended in wire order. Nothing here merges two TimesItem entries that carry
		/// the same id.
		/// </summary>
		private readonly global::System.Collections.Generic.List<TimesItem> _times_list = new global::System.Collections.Generic.List<TimesItem>();
		[global::ProtoBuf.ProtoMember(2, Name=@"times_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<TimesItem> times_list
		{
			get { return _times_list; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Three optional ints under tags 1 to 3 plus an error_type enum under tag 4.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActJuBaoPenPlayerData")]
	public class MsgYYActJuBaoPenPlayerData : global::ProtoBuf.IExtensible
	{
		private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private int _times;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int times
		{
			get { return _times; }
			set { _times = value; }
		}
		private int _get_money;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"get_money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int get_money
		{
			get { return _get_money; }
			set { _get_money = value; }
		}
		/// <summary>
		/// Initialized to E_ET_SUCCESS, matching the DefaultValue. A success result is left off the
		/// wire, and a message without tag 4 reads as success.
		/// </summary>
		private ErrorType _error_type = ErrorType.E_ET_SUCCESS;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"error_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(ErrorType.E_ET_SUCCESS)]
		public ErrorType error_type
		{
			get { return _error_type; }
			set { _error_type = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Member-less contract with an empty wire body.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgFightVRank")]
	public class MsgFightVRank : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Member-less contract. Its body is empty unless undeclared fields are kept in the extension
	/// slot.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgOnlineGift")]
	public class MsgOnlineGift : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Six optional fields under tags 1 to 6. Each one is omitted when it holds its default, 0 or
	/// "".
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgMagicBoxPrize")]
	public class CCMsgMagicBoxPrize : global::ProtoBuf.IExtensible
	{
		private int _type;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private string _goodsname = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goodsname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string goodsname
		{
			get { return _goodsname; }
			set { _goodsname = value; }
		}
		private int _count;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		private int _quality;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int quality
		{
			get { return _quality; }
			set { _quality = value; }
		}
		private int _star;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int star
		{
			get { return _star; }
			set { _star = value; }
		}
		private int _state;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
	/// goodsname is tag 3 here but tag 2 in CCMsgMagicBoxPrize, because playername takes tag 1 in
	/// this message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgMagicBoxPrizeRecord")]
	public class CCMsgMagicBoxPrizeRecord : global::ProtoBuf.IExtensible
	{
		private string _playername = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playername", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string playername
		{
			get { return _playername; }
			set { _playername = value; }
		}
		private int _type;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private string _goodsname = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"goodsname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string goodsname
		{
			get { return _goodsname; }
			set { _goodsname = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A count under tag 1, a bool under tag 2 and a list of CCMsgOpenBaoXiang_Ret sub-messages
	/// under tag 3.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgOpenBaoXiangToClint")]
	public class CCMsgOpenBaoXiangToClint : global::ProtoBuf.IExtensible
	{
		private int _DrawnZuanShiOnceCnt;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"DrawnZuanShiOnceCnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int DrawnZuanShiOnceCnt
		{
			get { return _DrawnZuanShiOnceCnt; }
			set { _DrawnZuanShiOnceCnt = value; }
		}
		private bool _zsfirstdraw;
		/// <summary>
		/// With default false, only a true value is written, as the one-byte varint 1.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"zsfirstdraw", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool zsfirstdraw
		{
			get { return _zsfirstdraw; }
			set { _zsfirstdraw = value; }
		}
		/// <summary>
		/// Each entry is a full CCMsgOpenBaoXiang_Ret sub-message, appended in wire order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CCMsgOpenBaoXiang_Ret> _prize = new global::System.Collections.Generic.List<CCMsgOpenBaoXiang_Ret>();
		[global::ProtoBuf.ProtoMember(3, Name=@"prize", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CCMsgOpenBaoXiang_Ret> prize
		{
			get { return _prize; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Member-less contract. Serializing it yields an empty body.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgDrwaBaoXiang")]
	public class MsgDrwaBaoXiang : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Six optional ints and one string under tags 1 to 7, plus two lists of CCQiYuanCount under
	/// tags 8 and 9.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCPlayerCardBaoXiangUpdate")]
	public class CCPlayerCardBaoXiangUpdate : global::ProtoBuf.IExtensible
	{
		private int _mBDGetCardTimes;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mBDGetCardTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mBDGetCardTimes
		{
			get { return _mBDGetCardTimes; }
			set { _mBDGetCardTimes = value; }
		}
		private int _mBDPoolExp;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mBDPoolExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mBDPoolExp
		{
			get { return _mBDPoolExp; }
			set { _mBDPoolExp = value; }
		}
		private int _mBDPoolLevel;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mBDPoolLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mBDPoolLevel
		{
			get { return _mBDPoolLevel; }
			set { _mBDPoolLevel = value; }
		}
		/// <summary>
		/// Kept as a string on the wire, defaulting to "". The contract does not parse it.
		/// </summary>
		private string _mLastRDGetCardTime = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"mLastRDGetCardTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mLastRDGetCardTime
		{
			get { return _mLastRDGetCardTime; }
			set { _mLastRDGetCardTime = value; }
		}
		private int _mRDTodayGetCardTimes;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"mRDTodayGetCardTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mRDTodayGetCardTimes
		{
			get { return _mRDTodayGetCardTimes; }
			set { _mRDTodayGetCardTimes = value; }
		}
		private int _mTodayGetCardTimes;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"mTodayGetCardTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mTodayGetCardTimes
		{
			get { return _mTodayGetCardTimes; }
			set { _mTodayGetCardTimes = value; }
		}
		private int _mRDTodayDaZheTimes;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"mRDTodayDaZheTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mRDTodayDaZheTimes
		{
			get { return _mRDTodayDaZheTimes; }
			set { _mRDTodayDaZheTimes = value; }
		}
		/// <summary>
		/// Tag 8. It shares its element type with RDQiyuan, so only the tag number tells the two
		/// lists apart.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CCQiYuanCount> _BDQiyuan = new global::System.Collections.Generic.List<CCQiYuanCount>();
		[global::ProtoBuf.ProtoMember(8, Name=@"BDQiyuan", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CCQiYuanCount> BDQiyuan
		{
			get { return _BDQiyuan; }
		}
		/// <summary>
		/// Tag 9, filled in place just like BDQiyuan.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CCQiYuanCount> _RDQiyuan = new global::System.Collections.Generic.List<CCQiYuanCount>();
		[global::ProtoBuf.ProtoMember(9, Name=@"RDQiyuan", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CCQiYuanCount> RDQiyuan
		{
			get { return _RDQiyuan; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Single optional string key. An empty key is not written, which leaves the body empty.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgRequestGiftPack")]
	public class CMsgRequestGiftPack : global::ProtoBuf.IExtensible
	{
		private string _key = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string key
		{
			get { return _key; }
			set { _key = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgGiftPackRet")]
	public class CMsgGiftPackRet : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Initialized to GIFT_PACK_RET_OK, matching the DefaultValue. A reply without tag 1 reads
		/// as OK, and an OK result is not written.
		/// </summary>
		private GIFT_PACK_RET _ret = GIFT_PACK_RET.GIFT_PACK_RET_OK;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(GIFT_PACK_RET.GIFT_PACK_RET_OK)]
		public GIFT_PACK_RET ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
