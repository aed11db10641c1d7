/*
 * Lists the system mail type IDs exchanged through protobuf-net, with EMTID_NONE at 0 and the mail
 * kinds at 1 to 33 in one run with no gaps. Each ID travels as the number in its ProtoEnum Value,
 * so a new kind takes the next free number, 34, and existing numbers stay as they are.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"ESysMailTypeID")]
	public enum ESysMailTypeID
	{
		
        /// <summary>
        /// EMTID_NONE at 0 is also default(ESysMailTypeID).
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_NONE", Value = 0)]
		EMTID_NONE = 0,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_GiftPack", Value = 1)]
		EMTID_GiftPack = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EMTID_VIP_AWARD_EVERY_DAY", Value = 2)]
		EMTID_VIP_AWARD_EVERY_DAY = 2,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_VIP_AWARD_ADD", Value = 3)]
		EMTID_VIP_AWARD_ADD = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EMTID_GM_NOTICE", Value = 4)]
		EMTID_GM_NOTICE = 4,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_TASK_NOTICE", Value = 5)]
		EMTID_TASK_NOTICE = 5,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_ARENA_DAY_PRIZE", Value = 6)]
		EMTID_ARENA_DAY_PRIZE = 6,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_LOTTERYTICKET", Value = 7)]
		EMTID_LOTTERYTICKET = 7,
		
        /// <summary>
        /// The EMTID_AH_ members sit at 8 to 12 and also at 21, so a range check on 8 to 12 misses
        /// EMTID_AH_CANCLE_TO_BUYER.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_AH_BUY_SUCCESS", Value = 8)]
		EMTID_AH_BUY_SUCCESS = 8,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_AH_SELL_FAILED", Value = 9)]
		EMTID_AH_SELL_FAILED = 9,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_AH_SELL_SUCCESS", Value = 10)]
		EMTID_AH_SELL_SUCCESS = 10,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_AH_BUY_FAILED", Value = 11)]
		EMTID_AH_BUY_FAILED = 11,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_AH_SELL_CANCEL", Value = 12)]
		EMTID_AH_SELL_CANCEL = 12,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_ACT_FR_FIGHTV", Value = 13)]
		EMTID_ACT_FR_FIGHTV = 13,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_ACT_FR_RANK", Value = 14)]
		EMTID_ACT_FR_RANK = 14,
		
        /// <summary>
        /// The EMTID_TUXI_ day and rank prizes take 15 and 16.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_TUXI_DAY_PRIZE", Value = 15)]
		EMTID_TUXI_DAY_PRIZE = 15,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_TUXI_RANK_PRIZE", Value = 16)]
		EMTID_TUXI_RANK_PRIZE = 16,
		
		/// <summary>
		/// The YYACT prefix appears at 17, and the differently cased YYAct prefix at 22 to 24.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"EMTID_YYACT_TIMEOUT_PRIZE", Value = 17)]
		EMTID_YYACT_TIMEOUT_PRIZE = 17,

		/// <summary>
		/// Members that name UNION sit at 18, 20, 28 and 30, not in one block.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"EMTID_AUTO_DISMISS_UNION", Value = 18)]
		EMTID_AUTO_DISMISS_UNION = 18,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_AUTO_CHANGE_LEADER", Value = 19)]
		EMTID_AUTO_CHANGE_LEADER = 19,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_CHANGE_UNION_NAME", Value = 20)]
		EMTID_CHANGE_UNION_NAME = 20,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_AH_CANCLE_TO_BUYER", Value = 21)]
		EMTID_AH_CANCLE_TO_BUYER = 21,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EMTID_YYAct_XSSJ", Value = 22)]
		EMTID_YYAct_XSSJ = 22,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_YYAct_ContinuousRecharge", Value = 23)]
		EMTID_YYAct_ContinuousRecharge = 23,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_YYAct_PlayerPow", Value = 24)]
		EMTID_YYAct_PlayerPow = 24,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_Battle_Prize", Value = 25)]
		EMTID_Battle_Prize = 25,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_NewPlayer_Prize", Value = 26)]
		EMTID_NewPlayer_Prize = 26,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_TeQuanKa_ZengSong", Value = 27)]
		EMTID_TeQuanKa_ZengSong = 27,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EMTID_CHANGE_UNION_JOB", Value = 28)]
		EMTID_CHANGE_UNION_JOB = 28,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EMTID_DAILYACT_ERROR_EXIT", Value = 29)]
		EMTID_DAILYACT_ERROR_EXIT = 29,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EMTID_UNION_SUPPORT", Value = 30)]
		EMTID_UNION_SUPPORT = 30,
		
		/// <summary>
		/// The arena kinds are 6 for the day prize and 31 to 33 for the season and offline ones.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"EMTID_ARENA_SEASON_PRIZE", Value = 31)]
		EMTID_ARENA_SEASON_PRIZE = 31,

		[global::ProtoBuf.ProtoEnum(Name = @"EMTID_ARENA_OFFLINE_RANK", Value = 32)]
		EMTID_ARENA_OFFLINE_RANK = 32,
		
		/// <summary>
		/// EMTID_ARENA_OFFLINE_SEASON, at 33, is the highest value.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"EMTID_ARENA_OFFLINE_SEASON", Value = 33)]
		EMTID_ARENA_OFFLINE_SEASON = 33
	}
	
}
