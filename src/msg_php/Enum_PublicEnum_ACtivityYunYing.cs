/*
 * Three protobuf-net enums for activity type, open type and condition type, each ProtoEnum Value
 * equal to its C# value. YYActivityType is sparse and declared out of order. The other two run
 * densely upward from 0.
 */
using ProtoBuf;

namespace msg_php
{
    /// <summary>
    /// Values are 0, 4 to 15, 22 and 1001, with 1001 declared before 22. Enum.GetValues returns
    /// them sorted by value, so 22 comes before 1001 there, unlike the source order.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"YYActivityType")]
    public enum YYActivityType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"YYACT_NONE", Value = 0)]
        YYACT_NONE = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"YYACT_7_DAYS", Value = 4)]
        YYACT_7_DAYS = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"YYACT_ContinuousRecharge", Value = 5)]
        YYACT_ContinuousRecharge = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"YYACT_JuBaoPen", Value = 6)]
        YYACT_JuBaoPen = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"YYACT_XIANSHISHENJIANG", Value = 7)]
        YYACT_XIANSHISHENJIANG = 7,

        [global::ProtoBuf.ProtoEnum(Name = @"YYACT_FIRST_CHARGE", Value = 8)]
        YYACT_FIRST_CHARGE = 8,

        [global::ProtoBuf.ProtoEnum(Name = @"YYACT_GROWTH_FUND", Value = 9)]
        YYACT_GROWTH_FUND = 9,

        [global::ProtoBuf.ProtoEnum(Name = @"YYACT_SPECIAL_COND", Value = 10)]
        YYACT_SPECIAL_COND = 10,

        [global::ProtoBuf.ProtoEnum(Name = @"YYACT_PlayerPower_RankList", Value = 11)]
        YYACT_PlayerPower_RankList = 11,

        [global::ProtoBuf.ProtoEnum(Name = @"YYACT_TimeOff", Value = 12)]
        YYACT_TimeOff = 12,

        [global::ProtoBuf.ProtoEnum(Name = @"YYACT_CHARGE_VALUE", Value = 13)]
        YYACT_CHARGE_VALUE = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"YYACT_GOODS_EXCHANGE", Value = 14)]
        YYACT_GOODS_EXCHANGE = 14,
        [global::ProtoBuf.ProtoEnum(Name = @"YYACT_DOUBLE_DROP", Value = 15)]
        YYACT_DOUBLE_DROP = 15,
        /// <summary>
        /// 1001 is far above the rest; a lookup table sized by the largest value would need 1002
        /// slots.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"YYACT_BuyGoods", Value = 1001)]
        YYACT_BuyGoods = 1001,
        /// <summary>
        /// YYACT_DIAN_ZHAN is the last numbered member. The alias after it equals YYACT_NONE, which
        /// is 0, so a test for YYACT_NONE also matches it and a switch cannot list both.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"YYACT_DIAN_ZHAN", Value = 22)]
        YYACT_DIAN_ZHAN = 22,

        // The stamina activity exists only in the client and carries no type.
        YYACT_GET_PHYSTREGTH = YYACT_NONE,
    }

    [global::ProtoBuf.ProtoContract(Name = @"ActivityOpenType")]
    public enum ActivityOpenType
    {
        /// <summary>
        /// 0 is the default, so an unset open type reads as ACT_OPEN_ALLTIME.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ACT_OPEN_ALLTIME", Value = 0)]
        ACT_OPEN_ALLTIME = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"ACT_OPEN_TIME", Value = 1)]
        ACT_OPEN_TIME = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"ACT_OPEN_SERVER_OPEN_TIME", Value = 2)]
        ACT_OPEN_SERVER_OPEN_TIME = 2
    }

    /// <summary>
    /// Starts at 0 with AJCT_OpenServerTime, so an unset condition reads as that member, not as
    /// AJCT_OPEN_NONE, which is 7.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ActConditionType")]
    public enum ActConditionType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"AJCT_OpenServerTime", Value = 0)]
        AJCT_OpenServerTime = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"AJCT_PlayerLevel", Value = 1)]
        AJCT_PlayerLevel = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"AJCT_PlayerCreateTime", Value = 2)]
        AJCT_PlayerCreateTime = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"AJCT_PlayerVIPLevel", Value = 3)]
        AJCT_PlayerVIPLevel = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"AJCT_OPEN_QIANDAO_TIME", Value = 4)]
        AJCT_OPEN_QIANDAO_TIME = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"AJCT_OPEN_NOLOGIN", Value = 5)]
        AJCT_OPEN_NOLOGIN = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"AJCT_OPEN_REGIST_X_DAY", Value = 6)]
        AJCT_OPEN_REGIST_X_DAY = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"AJCT_OPEN_NONE", Value = 7)]
        AJCT_OPEN_NONE = 7
    }
}
