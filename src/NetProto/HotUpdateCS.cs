/*
 * Declares more protobuf-net message contracts: a goods record of strings, an enum and int keys
 * and amounts; an upgrade message embedding MsgInbornStarIndex; two attribute snapshots, one of
 * floats and one of ZigZag ints; a pair of MsgDailyActShopGoods lists; and small messages of
 * player, room and chapter ids. Most int fields here use TwosComplement, which encodes
 * non-negative values compactly but takes ten bytes for any negative value. The classes only nest
 * one another, as the upgrade message does with the index and the shop message with its list
 * items. Each implements IExtensible so unknown fields survive a read and write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
namespace NetProto
{
	/// <summary>
	/// Fifteen optional fields mixing strings, one enum and TwosComplement ints; every field sits
	/// at its default on a fresh instance, so serializing one untouched writes zero bytes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgActGoodsProperty")]
	public  class MsgActGoodsProperty : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// String fields start as "" to match DefaultValue(""); a string equal to "" is not
		/// written, and an absent one reads back as "".
		/// </summary>
		private string _OriName = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"OriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string OriName
			{
				get { return _OriName; }
				set { _OriName = value; }
			}
		private string _Name = "";
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string Name
			{
				get { return _Name; }
				set { _Name = value; }
			}
		private string _Describe = "";
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"Describe", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string Describe
			{
				get { return _Describe; }
				set { _Describe = value; }
			}
		/// <summary>
		/// The enum is written as a plain varint of its underlying value, so the numeric values of
		/// PinZhi members must stay the same on both sides.
		/// </summary>
		private PinZhi _pinzhi = PinZhi.None;
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"pinzhi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(PinZhi.None)]
			public PinZhi pinzhi
			{
				get { return _pinzhi; }
				set { _pinzhi = value; }
			}
		private string _IconIDSet = "";
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"IconIDSet", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string IconIDSet
			{
				get { return _IconIDSet; }
				set { _IconIDSet = value; }
			}
		private string _IconIDSetSprit = "";
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"IconIDSetSprit", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string IconIDSetSprit
			{
				get { return _IconIDSetSprit; }
				set { _IconIDSetSprit = value; }
			}
		/// <summary>
		/// TwosComplement is a plain varint: 300 takes two bytes, while -1 is sign-extended to 64
		/// bits and takes ten, so switching these ints to ZigZag would change their bytes and break
		/// peers still using this format.
		/// </summary>
		private int _jinbiprice = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"jinbiprice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int jinbiprice
			{
				get { return _jinbiprice; }
				set { _jinbiprice = value; }
			}
		private int _goodstype = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"goodstype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int goodstype
			{
				get { return _goodstype; }
				set { _goodstype = value; }
			}
		private string _OutPutType = "";
		[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"OutPutType", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string OutPutType
			{
				get { return _OutPutType; }
				set { _OutPutType = value; }
			}
		private int _PropertyType = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"PropertyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int PropertyType
			{
				get { return _PropertyType; }
				set { _PropertyType = value; }
			}
		private string _para1 = "";
		[global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"para1", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string para1
			{
				get { return _para1; }
				set { _para1 = value; }
			}
		private string _para2 = "";
		[global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"para2", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string para2
			{
				get { return _para2; }
				set { _para2 = value; }
			}
		private int _namekey = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name=@"namekey", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int namekey
			{
				get { return _namekey; }
				set { _namekey = value; }
			}
		private int _DescribeKey = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name=@"DescribeKey", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int DescribeKey
			{
				get { return _DescribeKey; }
				set { _DescribeKey = value; }
			}
		private int _RmbPrice = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name=@"RmbPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int RmbPrice
			{
				get { return _RmbPrice; }
				set { _RmbPrice = value; }
			}
		#region IExtensible
		/// <summary>
		/// Kept lazily and filled only when the incoming data has field numbers this class does not
		/// declare, such as fields added on the other side after 15.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// Both index and pin_zhi are IsRequired, so pin_zhi is written even when it holds its zero
	/// value; error_type is optional and omitted at E_IUET_NONE.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgInbornUpgrade")]
	public  class MsgInbornUpgrade : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Null on a fresh instance; the caller has to assign an index before sending.
		/// </summary>
		private MsgInbornStarIndex _index;
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public MsgInbornStarIndex index
			{
				get { return _index; }
				set { _index = value; }
			}

		/// <summary>
		/// No initializer and no DefaultValue, unlike the optional enums: it starts at the enum's
		/// zero value, and because the field is required that value is always written.
		/// </summary>
		private PinZhi _pin_zhi;
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"pin_zhi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public PinZhi pin_zhi
			{
				get { return _pin_zhi; }
				set { _pin_zhi = value; }
			}

		/// <summary>
		/// Optional with a default, so a message whose error_type is E_IUET_NONE carries no bytes
		/// for field 3 and reads back as E_IUET_NONE.
		/// </summary>
		private EInbornUpgradeErrorType _error_type = EInbornUpgradeErrorType.E_IUET_NONE;
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"error_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(EInbornUpgradeErrorType.E_IUET_NONE)]
			public EInbornUpgradeErrorType error_type
			{
				get { return _error_type; }
				set { _error_type = value; }
			}
		#region IExtensible
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// Four floats, each in fixed four-byte encoding; any field equal to 0 is skipped, so a zero
	/// value and an absent one read back identically.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgInbornSyncAddHeroAttr")]
	public  class MsgInbornSyncAddHeroAttr : global::ProtoBuf.IExtensible
	{
		private float _man_li = default(float);
		/// <summary>
		/// FixedSize keeps the exact 32-bit float bits, so values such as 0.1f round-trip
		/// unchanged, unlike any scheme that scales to ints.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"man_li", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			[global::System.ComponentModel.DefaultValue(default(float))]
			public float man_li
			{
				get { return _man_li; }
				set { _man_li = value; }
			}
		private float _jian_ren = default(float);
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"jian_ren", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			[global::System.ComponentModel.DefaultValue(default(float))]
			public float jian_ren
			{
				get { return _jian_ren; }
				set { _jian_ren = value; }
			}
		private float _ling_wu = default(float);
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"ling_wu", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			[global::System.ComponentModel.DefaultValue(default(float))]
			public float ling_wu
			{
				get { return _ling_wu; }
				set { _ling_wu = value; }
			}
		private float _min_rui = default(float);
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"min_rui", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			[global::System.ComponentModel.DefaultValue(default(float))]
			public float min_rui
			{
				get { return _min_rui; }
				set { _min_rui = value; }
			}
		#region IExtensible
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// Five ints, all ZigZag, unlike most ints in this file; a value of -1 takes one byte here,
	/// where a TwosComplement field would need ten.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgInbornSyncXinYangAttr")]
	public  class MsgInbornSyncXinYangAttr : global::ProtoBuf.IExtensible
	{
		private int _man = default(int);
		/// <summary>
		/// ZigZag worked example: 3 encodes as 6 and -3 as 5, both single-byte varints.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"man", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int man
			{
				get { return _man; }
				set { _man = value; }
			}
		private int _mo = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"mo", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int mo
			{
				get { return _mo; }
				set { _mo = value; }
			}
		private int _shen = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"shen", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int shen
			{
				get { return _shen; }
				set { _shen = value; }
			}
		private int _ling = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"ling", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int ling
			{
				get { return _ling; }
				set { _ling = value; }
			}
		/// <summary>
		/// page_idx defaults to 0 and is omitted when 0, so a message for index 0 carries only the
		/// four attribute fields.
		/// </summary>
		private int _page_idx = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"page_idx", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int page_idx
			{
				get { return _page_idx; }
				set { _page_idx = value; }
			}
		#region IExtensible
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
	/// <summary>
	/// Two repeated nested-message lists under field numbers 1 and 2; the two lists are written and
	/// read independently, and protobuf-net does not link elements across them.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgUpdateAllDailyActShopGoods")]
	public  class MsgUpdateAllDailyActShopGoods : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Readonly and getter-only: protobuf-net adds decoded MsgDailyActShopGoods items to this
		/// list, so a reused instance keeps old entries unless the caller clears it before reading
		/// again.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgDailyActShopGoods> _oldShopGoods = new global::System.Collections.Generic.List<MsgDailyActShopGoods>();
		[global::ProtoBuf.ProtoMember(1, Name=@"oldShopGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<MsgDailyActShopGoods> oldShopGoods
			{
				get { return _oldShopGoods; }
			}

		/// <summary>
		/// Same rules as oldShopGoods; an empty list writes nothing for field 2 and comes back
		/// empty, not null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgDailyActShopGoods> _newShopGoods = new global::System.Collections.Generic.List<MsgDailyActShopGoods>();
		[global::ProtoBuf.ProtoMember(2, Name=@"newShopGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<MsgDailyActShopGoods> newShopGoods
			{
				get { return _newShopGoods; }
			}
		#region IExtensible
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// An int and a float; a 0 in either field is not written and reads back as 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgTeamEnterFightReginTime")]
	public  class MsgTeamEnterFightReginTime : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// TwosComplement: ids 0 to 127 take one byte, 128 to 16383 take two.
		/// </summary>
		private int _optplayerid = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"optplayerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int optplayerid
			{
				get { return _optplayerid; }
				set { _optplayerid = value; }
			}
		private float _time = default(float);
		/// <summary>
		/// Fixed four bytes on the wire, the same encoding MsgHeartBeat uses for its float.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			[global::System.ComponentModel.DefaultValue(default(float))]
			public float time
			{
				get { return _time; }
				set { _time = value; }
			}
		#region IExtensible
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// Holds a single int; when it is 0 the serialized message is empty and still reads back with
	/// ChapterID 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgRequestChapterBaoXiang")]
	public  class MsgRequestChapterBaoXiang : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A negative value here would be sign-extended to ten bytes, as with the other
		/// TwosComplement ints.
		/// </summary>
		private int _ChapterID = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"ChapterID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int ChapterID
			{
				get { return _ChapterID; }
				set { _ChapterID = value; }
			}
		#region IExtensible
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
	/// <summary>
	/// Five TwosComplement ints; playerid is field 5 here but field 1 in MsgOutDoorPlayerInfo, so
	/// the same name maps to different field numbers in the two messages and they are not
	/// wire-compatible.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgOneRoomInfo")]
	public  class MsgOneRoomInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Omitted when 0, which the reader cannot tell apart from a sender that never set it.
		/// </summary>
		private int _opttype = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"opttype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int opttype
			{
				get { return _opttype; }
				set { _opttype = value; }
			}
		private int _roomid = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"roomid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int roomid
			{
				get { return _roomid; }
				set { _roomid = value; }
			}
		private int _membernum = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"membernum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int membernum
			{
				get { return _membernum; }
				set { _membernum = value; }
			}
		private int _roomtype = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"roomtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int roomtype
			{
				get { return _roomtype; }
				set { _roomtype = value; }
			}
		private int _playerid = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int playerid
			{
				get { return _playerid; }
				set { _playerid = value; }
			}
		#region IExtensible
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// Three TwosComplement ints; roomid and roomtype are fields 2 and 3 here but fields 2 and 4 in
	/// MsgOneRoomInfo.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"MsgOutDoorPlayerInfo")]
	public  class MsgOutDoorPlayerInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Field 1 in this message; reading MsgOneRoomInfo bytes into this class would put that
		/// message's field 1 into playerid.
		/// </summary>
		private int _playerid = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int playerid
			{
				get { return _playerid; }
				set { _playerid = value; }
			}
		private int _roomid = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"roomid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int roomid
			{
				get { return _roomid; }
				set { _roomid = value; }
			}
		private int _roomtype = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"roomtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int roomtype
			{
				get { return _roomtype; }
				set { _roomtype = value; }
			}
		#region IExtensible
		/// <summary>
		/// Stays null until protobuf-net or a caller requests it with createIfMissing true, so
		/// messages without unknown fields allocate no store.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
	
}
