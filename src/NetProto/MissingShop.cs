/*
 * Declares protobuf-net message contracts for shop purchases and payments: the SDK order request
 * and reply, goods and card purchases, card status and awards, VIP gifts and the TuiSong offer.
 * Each class only holds data. Private backing fields sit behind get/set properties, and each
 * property is tagged with a ProtoMember field number, wire name and encoding, so
 * ProtoBuf.Serializer can read and write it without hand-written code. No class calls another;
 * they are linked only by nesting, as when a VIP gift reply embeds a CCMsgOpenBaoXiang_Ret. Every
 * message class keeps an extension slot, so fields it does not declare survive a read and a
 * re-write.
 */
namespace NetProto
{
	/// <summary>
	/// A worked encoding: with orderType 3 and orderPriceRMB 0 the message serializes to the two
	/// bytes 08 03. The key 08 is field number 1 shifted left three bits with varint wire type 0.
	/// Field 2 is left out because 0 equals its DefaultValue. A receiver therefore cannot tell a
	/// zero price from one that was never sent.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgSdkPayIdAsk")]
	public class CCMsgSdkPayIdAsk : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// TwosComplement writes a plain varint. Values 0 to 127 take one byte after the key, but a
		/// negative int is sign-extended to 64 bits and takes ten bytes.
		/// </summary>
		private int _orderType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"orderType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int orderType
		{
			get { return _orderType; }
			set { _orderType = value; }
		}
		/// <summary>
		/// Follows the same varint rules as orderType. The number goes out exactly as assigned;
		/// this class applies no scaling or unit conversion.
		/// </summary>
		private int _orderPriceRMB;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"orderPriceRMB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int orderPriceRMB
		{
			get { return _orderPriceRMB; }
			set { _orderPriceRMB = value; }
		}
		/// <summary>
		/// Stores fields read from the wire whose tag matches no ProtoMember here.
		/// Extensible.GetExtensionObject creates the store only when createIfMissing is true, so a
		/// message that never met an unknown field keeps this null. The same pattern closes every
		/// message class in this namespace.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Keeps orderType at tag 1 with the same int encoding as the request class above, and adds two
	/// strings. Strings use wire type 2, so tag 2 has the key byte 0x12 and tag 3 has 0x1A. A
	/// three-character ASCII orderID therefore costs five bytes: key, length 03 and the three
	/// characters.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgSdkPayIdAsk_Ret")]
	public class CCMsgSdkPayIdAsk_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The reply declares this field with the same tag, type and encoding as
		/// CCMsgSdkPayIdAsk.orderType.
		/// </summary>
		private int _orderType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"orderType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int orderType
		{
			get { return _orderType; }
			set { _orderType = value; }
		}
		/// <summary>
		/// Starts as empty rather than null, so code reading a new or decoded message can use it
		/// without a null check. An empty value equals the DefaultValue and is not written, which
		/// makes empty and absent the same on the wire.
		/// </summary>
		private string _orderID = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"orderID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string orderID
		{
			get { return _orderID; }
			set { _orderID = value; }
		}
		/// <summary>
		/// Independent of orderID. Either string can arrive filled while the other stays empty.
		/// </summary>
		private string _exParm = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"exParm", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string exParm
		{
			get { return _exParm; }
			set { _exParm = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Declares no fields, so an instance serializes to zero bytes. Any fields the peer does send
	/// are kept in the extension object rather than dropped.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgSdkPayResultCheck_Ret")]
	public class CCMsgSdkPayResultCheck_Ret : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Five independent strings at tags 1 to 5. Nothing in this class checks that they are set
	/// together, and each empty one is omitted, so a decoded instance may have any subset filled.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgGiveQQPayInfo")]
	public class CCMsgGiveQQPayInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Like the four strings after it, this is written as a UTF-8 length-delimited field. Its
		/// text is passed through unchanged.
		/// </summary>
		private string _openid = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"openid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string openid
		{
			get { return _openid; }
			set { _openid = value; }
		}
		private string _openkey = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"openkey", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string openkey
		{
			get { return _openkey; }
			set { _openkey = value; }
		}
		private string _pay_token = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pay_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string pay_token
		{
			get { return _pay_token; }
			set { _pay_token = value; }
		}
		private string _pf = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"pf", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string pf
		{
			get { return _pf; }
			set { _pf = value; }
		}
		private string _pfkey = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"pfkey", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string pfkey
		{
			get { return _pfkey; }
			set { _pfkey = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Carries payId and verify as two strings. The _Ret class below repeats payId at tag 1 in the
	/// same string format and declares nothing else.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgGiveGooglePayInfo")]
	public class CCMsgGiveGooglePayInfo : global::ProtoBuf.IExtensible
	{
		private string _payId = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"payId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string payId
		{
			get { return _payId; }
			set { _payId = value; }
		}
		/// <summary>
		/// Written only when non-empty. A decoded message with no tag 2 leaves verify as the empty
		/// string.
		/// </summary>
		private string _verify = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"verify", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string verify
		{
			get { return _verify; }
			set { _verify = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgGiveGooglePayInfo_Ret")]
	public class CCMsgGiveGooglePayInfo_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Same tag and format as payId in the request class, so the value can be read back from
		/// either contract.
		/// </summary>
		private string _payId = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"payId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string payId
		{
			get { return _payId; }
			set { _payId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Carries a goods name, a count and an EBuyGoodsErrorType result code together in one message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgBuyGoods")]
	public class MsgBuyGoods : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// An empty name is not written and decodes back to empty.
		/// </summary>
		private string _goods_ori_name = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"goods_ori_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string goods_ori_name
		{
			get { return _goods_ori_name; }
			set { _goods_ori_name = value; }
		}
		/// <summary>
		/// No range is enforced here. Zero cannot be told apart from absent, and a negative count
		/// would still encode, in ten bytes.
		/// </summary>
		private int _goods_num;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goods_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int goods_num
		{
			get { return _goods_num; }
			set { _goods_num = value; }
		}
		/// <summary>
		/// Starts at E_BGET_SUCCESS, which is also its DefaultValue. A success value is never
		/// written, and a payload without tag 3 decodes as success, so a failure shows only when
		/// the sender set another member.
		/// </summary>
		private EBuyGoodsErrorType _error_type = EBuyGoodsErrorType.E_BGET_SUCCESS;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"error_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(EBuyGoodsErrorType.E_BGET_SUCCESS)]
		public EBuyGoodsErrorType error_type
		{
			get { return _error_type; }
			set { _error_type = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A single int at tag 1. An id of 0 produces an empty payload, and an empty payload decodes as
	/// 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgRealRmbShopGoodsID")]
	public class MsgRealRmbShopGoodsID : global::ProtoBuf.IExtensible
	{
		private int _goodsid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"goodsid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int goodsid
		{
			get { return _goodsid; }
			set { _goodsid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Same shape as MsgRealRmbShopGoodsID: one int id at tag 1. The two classes are distinct
	/// contracts with their own ProtoContract names.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgBuyRealRMBGoods")]
	public class MsgBuyRealRMBGoods : global::ProtoBuf.IExtensible
	{
		private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The enum is written as its numeric value in a varint. eTQKT_None is both the starting value
	/// and the DefaultValue, so an option left at None produces an empty payload, and an empty
	/// payload decodes to None.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgTeQuanKaOpt")]
	public class MsgTeQuanKaOpt : global::ProtoBuf.IExtensible
	{
		private eTeQuanKaType _type = eTeQuanKaType.eTQKT_None;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(eTeQuanKaType.eTQKT_None)]
		public eTeQuanKaType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Three independent fields: the card id, a target id and a player name. Each defaults to a
	/// value that is not sent (0, 0 and empty).
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgBuyTeQuanKa")]
	public class MsgBuyTeQuanKa : global::ProtoBuf.IExtensible
	{
		private int _tequankaid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tequankaid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int tequankaid
		{
			get { return _tequankaid; }
			set { _tequankaid = value; }
		}
		/// <summary>
		/// Plain int with varint encoding. This class ties it to neither tequankaid nor playername.
		/// </summary>
		private int _targetid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"targetid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int targetid
		{
			get { return _targetid; }
			set { _targetid = value; }
		}
		private string _playername = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"playername", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string playername
		{
			get { return _playername; }
			set { _playername = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The three bools use varint wire type and default to false. A true flag costs two bytes and a
	/// false one costs nothing, so false and absent read the same.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgTeQuanCardInfo")]
	public class CMsgTeQuanCardInfo : global::ProtoBuf.IExtensible
	{
		private bool _hasBoughtZhiZunCard;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hasBoughtZhiZunCard", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool hasBoughtZhiZunCard
		{
			get { return _hasBoughtZhiZunCard; }
			set { _hasBoughtZhiZunCard = value; }
		}
		/// <summary>
		/// Separate from todayHasAwardTeQuanCard at tag 3. Both flags can be true in the same
		/// message.
		/// </summary>
		private bool _todayHasAwardZhiZunCard;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"todayHasAwardZhiZunCard", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool todayHasAwardZhiZunCard
		{
			get { return _todayHasAwardZhiZunCard; }
			set { _todayHasAwardZhiZunCard = value; }
		}
		private bool _todayHasAwardTeQuanCard;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"todayHasAwardTeQuanCard", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool todayHasAwardTeQuanCard
		{
			get { return _todayHasAwardTeQuanCard; }
			set { _todayHasAwardTeQuanCard = value; }
		}
		/// <summary>
		/// Travels as text. Nothing here parses or checks its format, so any conversion to a time
		/// value is left to the code that reads it.
		/// </summary>
		private string _teQuanCardEndTime = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"teQuanCardEndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string teQuanCardEndTime
		{
			get { return _teQuanCardEndTime; }
			set { _teQuanCardEndTime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgTeQuanCardAward")]
	public class CMsgTeQuanCardAward : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A bare int, not the eTeQuanKaType enum that MsgTeQuanKaOpt uses, so no enum mapping is
		/// applied. Any int value round-trips.
		/// </summary>
		private int _type;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Varint int that defaults to 0. A zero award is not written.
		/// </summary>
		private int _zuanShiAward;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"zuanShiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int zuanShiAward
		{
			get { return _zuanShiAward; }
			set { _zuanShiAward = value; }
		}
		/// <summary>
		/// goodsAward and goodsCount are separate fields, and this class does not tie the count to
		/// the name. An empty name with a count of 3 still encodes as just the tag 4 field.
		/// </summary>
		private string _goodsAward = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"goodsAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string goodsAward
		{
			get { return _goodsAward; }
			set { _goodsAward = value; }
		}
		private int _goodsCount;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"goodsCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int goodsCount
		{
			get { return _goodsCount; }
			set { _goodsCount = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One int at tag 1. A level of 0 writes an empty payload.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgBuyVipGift")]
	public class CCMsgBuyVipGift : global::ProtoBuf.IExtensible
	{
		private int _viplevel;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"viplevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int viplevel
		{
			get { return _viplevel; }
			set { _viplevel = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Pairs an int id with a nested reward message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgBuyVipGiftRet")]
	public class MsgBuyVipGiftRet : global::ProtoBuf.IExtensible
	{
		private int _vipgiftid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"vipgiftid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int vipgiftid
		{
			get { return _vipgiftid; }
			set { _vipgiftid = value; }
		}
		/// <summary>
		/// A nested message, length-delimited on the wire. It starts null and stays null when tag 2
		/// is absent, so readers must test it before use.
		/// </summary>
		private CCMsgOpenBaoXiang_Ret _prize = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"prize", DataFormat = global::ProtoBuf.DataFormat.Default)]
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

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgGetVipGiftEveryDayRet")]
	public class MsgGetVipGiftEveryDayRet : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The property name starts with a capital letter, unlike most fields here. The wire name
		/// in ProtoMember matches it exactly.
		/// </summary>
		private int _VipGiftEveryDay;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"VipGiftEveryDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int VipGiftEveryDay
		{
			get { return _VipGiftEveryDay; }
			set { _VipGiftEveryDay = value; }
		}
		/// <summary>
		/// This is one nested CCMsgOpenBaoXiang_Ret, not a repeated field. Like prize above, it is
		/// null when not sent.
		/// </summary>
		private CCMsgOpenBaoXiang_Ret _award_list = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"award_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgOpenBaoXiang_Ret award_list
		{
			get { return _award_list; }
			set { _award_list = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Combines seven scalar fields at tags 1 to 7 with a repeated CMsgGoods list at tag 8. The two
	/// prices are independent ints; nothing here relates newPrice to oldPrice or requires either to
	/// be positive.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTuiSongInfo")]
	public class CCMsgTuiSongInfo : global::ProtoBuf.IExtensible
	{
		private int _ID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}
		/// <summary>
		/// TuiSongType and InterfaceType are plain ints, not enums, so every int value passes
		/// through unchanged.
		/// </summary>
		private int _TuiSongType;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"TuiSongType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int TuiSongType
		{
			get { return _TuiSongType; }
			set { _TuiSongType = value; }
		}
		private int _InterfaceType;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"InterfaceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int InterfaceType
		{
			get { return _InterfaceType; }
			set { _InterfaceType = value; }
		}
		private string _strDesc = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"strDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string strDesc
		{
			get { return _strDesc; }
			set { _strDesc = value; }
		}
		/// <summary>
		/// Defaults to 0, and a 0 is not written.
		/// </summary>
		private int _RMBGoodsID;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"RMBGoodsID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int RMBGoodsID
		{
			get { return _RMBGoodsID; }
			set { _RMBGoodsID = value; }
		}
		private int _oldPrice;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"oldPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int oldPrice
		{
			get { return _oldPrice; }
			set { _oldPrice = value; }
		}
		private int _newPrice;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"newPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int newPrice
		{
			get { return _newPrice; }
			set { _newPrice = value; }
		}
		/// <summary>
		/// The list is readonly and has no setter. protobuf-net fills it by adding decoded items to
		/// this instance, so merging into an existing object appends to its contents; callers
		/// change it with Add or Clear rather than assignment. An empty list writes nothing, and
		/// each element goes out as its own tag-8 length-delimited entry.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CMsgGoods> _GoodsInfo = new global::System.Collections.Generic.List<CMsgGoods>();
		[global::ProtoBuf.ProtoMember(8, Name=@"GoodsInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CMsgGoods> GoodsInfo
		{
			get { return _GoodsInfo; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Has no fields of its own and serializes to zero bytes, like CCMsgSdkPayResultCheck_Ret.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgTuiSongBuyInfo")]
	public class CCMsgTuiSongBuyInfo : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A single int buyid at tag 1. A value of 0 encodes to an empty payload.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgTuiSongBuy")]
	public class CMsgTuiSongBuy : global::ProtoBuf.IExtensible
	{
		private int _buyid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int buyid
		{
			get { return _buyid; }
			set { _buyid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Field-less. Any data the peer sends ends up only in the extension object.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgYuanBaoShop_Return")]
	public class CCMsgYuanBaoShop_Return : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A reward's goods type: 1 is a WuJiang and 2 goods (RewardLibrary.AnyItemType); currencies come as 3.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"EHuoBiType")]
	public enum EHuoBiType
	{
		/// <summary>
		/// Value=3 in ProtoEnum must stay equal to the C# constant, so the number written is the
		/// number the peer reads. Since this is the only member, any other number read as an
		/// EHuoBiType has no name here.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"E_BIND_COIN", Value=3)]
		E_BIND_COIN = 3
	}
}
