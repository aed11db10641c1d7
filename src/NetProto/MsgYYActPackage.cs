/*
 * Defines the protobuf-net messages for the YY activity family. MsgYYActProto is the envelope: a
 * required id, an int acttype in field 30, and optional sub-messages in fields 2 to 18. Each
 * sub-message is null and unwritten unless set. The goods-exchange, power-ranking and MsgYYXSSJ
 * types further down are bodies for some of those envelope fields. MsgPlayerYYActData holds a list
 * of per-activity records. Every type keeps an IExtensible store, so fields from a newer schema
 * pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
	[Serializable, ProtoContract(Name = @"MsgPlayerYYActData")]
	public class MsgPlayerYYActData : IExtensible
	{
		/// <summary>
		/// Entries are appended during a read. An empty list writes nothing, so a reader cannot
		/// tell an empty list from one that was never sent.
		/// </summary>
		private readonly List<MsgPlayerOneYYActData> _data = new List<MsgPlayerOneYYActData>();
		[ProtoMember(1, Name = @"data", DataFormat = DataFormat.Default)]
		public List<MsgPlayerOneYYActData> data
		{
			get { return _data; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name = @"MsgYYActProto")]
	public class MsgYYActProto : IExtensible
	{
		/// <summary>
		/// IsRequired makes protobuf-net write id every time, even when it is 0. This is unlike
		/// every optional field below, which is dropped when it equals its default.
		/// </summary>
		private int _id;
		[ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		// 峰值战力红包
		private MsgFightVRank _fightv_rank = null;
		[ProtoMember(2, IsRequired = false, Name = @"fightv_rank", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public MsgFightVRank fightv_rank
		{
			get { return _fightv_rank; }
			set { _fightv_rank = value; }
		}
		// 在线奖励
		private MsgOnlineGift _online_gift = null;
		[ProtoMember(3, IsRequired = false, Name = @"online_gift", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public MsgOnlineGift online_gift
		{
			get { return _online_gift; }
			set { _online_gift = value; }
		}
		// 兑换
		private MsgExchange _exchange = null;
		[ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"exchange", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValueAttribute(null)]
		public MsgExchange exchange
		{
			get { return _exchange; }
			set { _exchange = value; }
		}
		// 7天充值
		private MsgContinuousRecharge _ContinuousRecharge = null;
		[ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"ContinuousRecharge", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValueAttribute(null)]
		public MsgContinuousRecharge ContinuousRecharge
		{
			get { return _ContinuousRecharge; }
			set { _ContinuousRecharge = value; }
		}
			private MsgYYActJuBaoPenPlayerData _yy_ju_bao_pen = null;
			[ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"yy_ju_bao_pen", DataFormat = DataFormat.Default)]
			[System.ComponentModel.DefaultValueAttribute(null)]
			public MsgYYActJuBaoPenPlayerData yy_ju_bao_pen
			{
			  get { return _yy_ju_bao_pen; }
			  set { _yy_ju_bao_pen = value; }
			}
			/// <summary>
			/// Fields 7, 9, 10, 11 and 13 all use MsgYYCondActOnProto. Only the field number tells
			/// them apart on the wire, so changing a number makes readers place the data in a
			/// different property.
			/// </summary>
			private MsgYYCondActOnProto _yy_act_7_days = null;
			[ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"yy_act_7_days", DataFormat = DataFormat.Default)]
			[System.ComponentModel.DefaultValueAttribute(null)]
			public MsgYYCondActOnProto yy_act_7_days
			{
			  get { return _yy_act_7_days; }
			  set { _yy_act_7_days = value; }
			}
			private MsgYYActCondCnt _yy_act_cond_cnt = null;
			[ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"yy_act_cond_cnt", DataFormat = DataFormat.Default)]
			[System.ComponentModel.DefaultValueAttribute(null)]
			public MsgYYActCondCnt yy_act_cond_cnt
			{
			  get { return _yy_act_cond_cnt; }
			  set { _yy_act_cond_cnt = value; }
			}
			private MsgYYCondActOnProto _yy_act_first_charge = null;
			[ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"yy_act_first_charge", DataFormat = DataFormat.Default)]
			[System.ComponentModel.DefaultValueAttribute(null)]
			public MsgYYCondActOnProto yy_act_first_charge
			{
			  get { return _yy_act_first_charge; }
			  set { _yy_act_first_charge = value; }
			}
			private MsgYYCondActOnProto _yy_act_growth_fund = null;
			[ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"yy_act_growth_fund", DataFormat = DataFormat.Default)]
			[System.ComponentModel.DefaultValueAttribute(null)]
			public MsgYYCondActOnProto yy_act_growth_fund
			{
				get { return _yy_act_growth_fund; }
				set { _yy_act_growth_fund = value; }
			}
			private MsgYYCondActOnProto _yy_act_special_cond = null;
			[ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"yy_act_special_cond", DataFormat = DataFormat.Default)]
			[System.ComponentModel.DefaultValueAttribute(null)]
			public MsgYYCondActOnProto yy_act_special_cond
			{
				get { return _yy_act_special_cond; }
				set { _yy_act_special_cond = value; }
			}
			private MsgYYJuBaoPenRank _ju_bao_pen_rank = null;
			[ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"ju_bao_pen_rank", DataFormat = DataFormat.Default)]
			[System.ComponentModel.DefaultValueAttribute(null)]
			public MsgYYJuBaoPenRank ju_bao_pen_rank
			{
			  get { return _ju_bao_pen_rank; }
			  set { _ju_bao_pen_rank = value; }
			}
			private MsgYYCondActOnProto _yy_act_cond = null;
			[ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name = @"yy_act_cond", DataFormat = DataFormat.Default)]
			[System.ComponentModel.DefaultValueAttribute(null)]
			public MsgYYCondActOnProto yy_act_cond
			{
				get { return _yy_act_cond; }
				set { _yy_act_cond = value; }
			}
		// 限时神将
		private MsgYYXSSJ _yy_xssj = null;
		[ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name=@"yy_xssj", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValueAttribute(null)]
		public MsgYYXSSJ yy_xssj
		{
			get { return _yy_xssj; }
			set { _yy_xssj = value; }
		}
		// 势力榜
		private MsgYYPlayerPowerRL _yy_act_playerpowerRL = null;
		[ProtoMember(15, IsRequired = false, Name = @"yy_act_playerpowerRL", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public MsgYYPlayerPowerRL yy_act_playerpowerRL
		{
			get { return _yy_act_playerpowerRL; }
			set { _yy_act_playerpowerRL = value; }
		}

		// 开服时间定额购买商店
		private MsgYYActTimeOffShopPlayerData _yy_act_timeoffshop_player_data = null;
		[ProtoMember(16, IsRequired = false, Name = @"yy_act_timeoffshop_player_data", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public MsgYYActTimeOffShopPlayerData yy_act_timeoffshop_player_data
		{
			get { return _yy_act_timeoffshop_player_data; }
			set { _yy_act_timeoffshop_player_data = value; }
		}

		// 商品兑换
		private MsgYYActGoodsExhangeOnProto _yy_act_goods_exchange = null;
		[ProtoMember(17, IsRequired = false, Name = @"yy_act_goods_exchange", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public MsgYYActGoodsExhangeOnProto yy_act_goods_exchange
		{
			get { return _yy_act_goods_exchange; }
			set { _yy_act_goods_exchange = value; }
		}

		// 购买商品
		private MsgYYActBuyGoodsPlayerData _yy_act_buy_goods_player_data = null;
		[ProtoMember(18, IsRequired = false, Name = @"yy_act_buy_goods_player_data", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public MsgYYActBuyGoodsPlayerData yy_act_buy_goods_player_data
		{
			get { return _yy_act_buy_goods_player_data; }
			set { _yy_act_buy_goods_player_data = value; }
		}

		/// <summary>
		/// Tag 30 stands apart from tags 2 to 18, and tags 19 to 29 are unused in this class. Like
		/// the other optional ints, an acttype of 0 is not written and reads back as 0.
		/// </summary>
		private int _acttype = default(int);
		[ProtoMember(30, IsRequired = false, Name = @"acttype", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int acttype
		{
			get { return _acttype; }
			set { _acttype = value; }
		}
		/// <summary>
		/// This store holds any field number this class does not declare, so unknown bodies added
		/// to the envelope are written back on re-serialization.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	// 商品兑换
	[Serializable, ProtoContract(Name = @"MsgYYActGoodsExhangePlayerData")]
	public class MsgYYActGoodsExhangePlayerData : IExtensible
	{
		/// <summary>
		/// Each entry pairs an id with a times count. Both use ZigZag, so a negative value stays
		/// short on the wire; for example, -2 encodes as 3, one byte.
		/// </summary>
		[Serializable, ProtoContract(Name = @"DataItem")]
		public class DataItem : IExtensible
		{
			private int _id = default(int);
			[ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.ZigZag)]
			[System.ComponentModel.DefaultValueAttribute(default(int))]
			public int id
			{
			  get { return _id; }
			  set { _id = value; }
			}

			private int _times = default(int);
			[ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"times", DataFormat = DataFormat.ZigZag)]
			[System.ComponentModel.DefaultValueAttribute(default(int))]
			public int times
			{
			  get { return _times; }
			  set { _times = value; }
			}
			private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		/// <summary>
		/// There is no setter, so decoded DataItem entries are appended to this list. Merging two
		/// messages into one instance concatenates their entries rather than matching them by id.
		/// </summary>
		private readonly List<DataItem> _data_list = new List<DataItem>();
		[ProtoMember(1, Name = @"data_list", DataFormat = DataFormat.Default)]
		public List<DataItem> data_list
		{
			get { return _data_list; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// This is the body carried in MsgYYActProto field 17: an id plus the player's exchange
	/// records. player_data stays null unless it is set or present in the data.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgYYActGoodsExhangeOnProto")]
	public class MsgYYActGoodsExhangeOnProto : IExtensible
	{
		/// <summary>
		/// ZigZag here, while the envelope's id uses TwosComplement. Equal values therefore give
		/// different bytes, and each id only round-trips through its own field.
		/// </summary>
		private int _id = default(int);
		[ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.ZigZag)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int id
		{
		  get { return _id; }
		  set { _id = value; }
		}

		// 玩家数据
		private MsgYYActGoodsExhangePlayerData _player_data = null;
		[ProtoMember(2, IsRequired = false, Name = @"player_data", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public MsgYYActGoodsExhangePlayerData player_data
		{
			get { return _player_data; }
			set { _player_data = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	#region  -- 势力排行活动启动请求
	// 势力排行活动启动请求
	// \file cmdmsg_yy.proto
	[Serializable, ProtoContract(Name = @"MsgYYPlayerPowerRL")]
	public class MsgYYPlayerPowerRL : IExtensible
	{

		/// <summary>
		/// rank, guid, name, level and power are five separate repeated fields, and nothing in this
		/// type keeps their counts equal. Code that reads them by a shared index has to check each
		/// list's length first.
		/// </summary>
		private readonly List<int> _rank = new List<int>();
		[ProtoMember(1, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
		public List<int> rank
		{
			get { return _rank; }
		}

		private readonly List<int> _guid = new List<int>();
		[ProtoMember(2, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
		public List<int> guid
		{
			get { return _guid; }
		}

		/// <summary>
		/// Each name is written with its own tag as a length-prefixed UTF-8 string.
		/// </summary>
		private readonly List<string> _name = new List<string>();
		[ProtoMember(3, Name = @"name", DataFormat = DataFormat.Default)]
		public List<string> name
		{
			get { return _name; }
		}

		/// <summary>
		/// Without IsPacked, each int carries its own tag. For example, three small levels cost
		/// about six bytes: one tag byte and one value byte each.
		/// </summary>
		private readonly List<int> _level = new List<int>();
		[ProtoMember(4, Name = @"level", DataFormat = DataFormat.TwosComplement)]
		public List<int> level
		{
			get { return _level; }
		}

		private readonly List<int> _power = new List<int>();
		[ProtoMember(5, Name = @"power", DataFormat = DataFormat.TwosComplement)]
		public List<int> power
		{
			get { return _power; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion

	#region -- 限时神将
	// 限时神将
	[Serializable, ProtoContract(Name = @"MsgYYXSSJ")]
	public class MsgYYXSSJ : IExtensible
	{
		/// <summary>
		/// opt stays a plain int, so any value, including one outside the XSSJOpt range 1 to 4, is
		/// accepted and passed through unchanged.
		/// </summary>
		private int _opt = default(int);
		[ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"opt", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int opt
		{
		  get { return _opt; }
		  set { _opt = value; }
		}

		private int _param = default(int);
		[ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"param", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int param
		{
		  get { return _param; }
		  set { _param = value; }
		}

		private int _jifen = default(int);
		[ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"jifen", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int jifen
		{
		  get { return _jifen; }
		  set { _jifen = value; }
		}

		/// <summary>
		/// A repeated, unpacked int list that is appended to on read. An empty list sends nothing.
		/// </summary>
		private readonly List<int> _getprize = new List<int>();
		[ProtoMember(4, Name = @"getprize", DataFormat = DataFormat.TwosComplement)]
		public List<int> getprize
		{
			get { return _getprize; }
		}

		/// <summary>
		/// The value is kept as text. A string equal to the DefaultValue is not written, and
		/// reading then keeps the initializer's value, so the two must stay the same for a round
		/// trip to match.
		/// </summary>
		private string _lastfreetime = "";
		[ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"lastfreetime", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValueAttribute("")]
		public string lastfreetime
		{
		  get { return _lastfreetime; }
		  set { _lastfreetime = value; }
		}

		/// <summary>
		/// rank_list is a repeated sub-message list. Each MsgXSSJRankItem is written as its own
		/// length-prefixed entry under tag 6, in list order.
		/// </summary>
		private readonly List<MsgXSSJRankItem> _rank_list = new List<MsgXSSJRankItem>();
		[ProtoMember(6, Name = @"rank_list", DataFormat = DataFormat.Default)]
		public List<MsgXSSJRankItem> rank_list
		{
			get { return _rank_list; }
		}

		/// <summary>
		/// Values of opt. They start at 1, as an opt of 0 does not go on the wire.
		/// </summary>
		[ProtoContract(Name = @"XSSJOpt")]
		public enum XSSJOpt
		{
			/// <summary>
			/// The Value in ProtoEnum sets the number used on the wire. It matches the C# value, so
			/// casting opt to XSSJOpt gives the member named by that number.
			/// </summary>
			[ProtoEnum(Name = @"XSSJOPT_QUERY", Value = 1)]
			XSSJOPT_QUERY = 1,
			[ProtoEnum(Name = @"XSSJOPT_ONCE", Value = 2)]
			XSSJOPT_ONCE = 2,
			[ProtoEnum(Name = @"XSSJOPT_TEN", Value = 3)]
			XSSJOPT_TEN = 3,
			[ProtoEnum(Name = @"XSSJOPT_PRIZE", Value = 4)]
			XSSJOPT_PRIZE = 4
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion -- 限时神将
}
