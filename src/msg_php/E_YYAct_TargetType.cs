/*
 * One protobuf-net enum of target kinds, numbered 0 to 39 with no gaps, each ProtoEnum Value equal
 * to its C# value. The last member, E_YY_TT_COUNT, equals the number of members before it: 0
 * through 38 make 39. Because the numbers are dense, an array of length (int)E_YY_TT_COUNT has
 * exactly one slot per member from 0 to 38.
 */
namespace msg_php
{
    [global::ProtoBuf.ProtoContract(Name=@"E_YYAct_TargetType")]
    public enum E_YYAct_TargetType
    {
            
        /// <summary>
        /// E_YY_TT_NONE is 0, the value of an unset field.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_NONE", Value=0)]
        E_YY_TT_NONE = 0,
            
        /// <summary>
        /// E_YY_TT_LOGIN (1) and E_YY_TT_LOGIN_ADD_UP (24) are distinct numbers.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_LOGIN", Value=1)]
        E_YY_TT_LOGIN = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_PLAYER_LEVEL", Value=2)]
        E_YY_TT_PLAYER_LEVEL = 2,
            
        /// <summary>
        /// E_YY_TT_JJC_WIN (3) and E_YY_TT_LXJJC_WIN_CNT (36) are separate numbers despite the
        /// shared WIN fragment.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_JJC_WIN", Value=3)]
        E_YY_TT_JJC_WIN = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_JJC_XUN_ZHANG", Value=4)]
        E_YY_TT_JJC_XUN_ZHANG = 4,
            
        /// <summary>
        /// E_YY_TT_FB_SUCCESS is 5 here while PublicEnum.TuiSongType.TS_FB_Sussuce is 1; the enums
        /// number independently.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_FB_SUCCESS", Value=5)]
        E_YY_TT_FB_SUCCESS = 5,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_DRAW_CARD", Value=6)]
        E_YY_TT_DRAW_CARD = 6,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_DAILY_TASK", Value=7)]
        E_YY_TT_DAILY_TASK = 7,
            
        /// <summary>
        /// E_YY_TT_TARGET (8) and E_YY_TT_TOTAL_TARGET (9) are separate numbers, so a check for one
        /// does not match the other.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_TARGET", Value=8)]
        E_YY_TT_TARGET = 8,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_TOTAL_TARGET", Value=9)]
        E_YY_TT_TOTAL_TARGET = 9,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_CHARGE_TODAY", Value=10)]
        E_YY_TT_CHARGE_TODAY = 10,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_MAX_ARENA_RANKING", Value=11)]
        E_YY_TT_MAX_ARENA_RANKING = 11,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_EQUIP_PINZHI_CNT", Value=12)]
        E_YY_TT_EQUIP_PINZHI_CNT = 12,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_EQUIP_STAR_CNT", Value=13)]
        E_YY_TT_EQUIP_STAR_CNT = 13,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_EQUIP_JINLIAN_LEVEL_CNT", Value=14)]
        E_YY_TT_EQUIP_JINLIAN_LEVEL_CNT = 14,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_HERO_PINZHI_CNT", Value=15)]
        E_YY_TT_HERO_PINZHI_CNT = 15,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_HERO_STAR_CNT", Value=16)]
        E_YY_TT_HERO_STAR_CNT = 16,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_GET_HERO", Value=17)]
        E_YY_TT_GET_HERO = 17,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_FIGHT_POWER", Value=18)]
        E_YY_TT_FIGHT_POWER = 18,
            
        /// <summary>
        /// Values 19, 34 and 35 are three distinct cost members; code that handles
        /// E_YY_TT_TOTAL_COST_DIAMOND does not cover the blue or red variants.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_TOTAL_COST_DIAMOND", Value=19)]
        E_YY_TT_TOTAL_COST_DIAMOND = 19,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_TOTAL_MAKE_DIAMOND", Value=20)]
        E_YY_TT_TOTAL_MAKE_DIAMOND = 20,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_MAKE_DIAMOND_VALUE", Value=21)]
        E_YY_TT_MAKE_DIAMOND_VALUE = 21,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_FINISH_NORMAL_FB_CNT", Value=22)]
        E_YY_TT_FINISH_NORMAL_FB_CNT = 22,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_FINISH_JINYING_FB_CNT", Value=23)]
        E_YY_TT_FINISH_JINYING_FB_CNT = 23,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_LOGIN_ADD_UP", Value=24)]
        E_YY_TT_LOGIN_ADD_UP = 24,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_HERO_LEVEL_UP_CNT", Value=25)]
        E_YY_TT_HERO_LEVEL_UP_CNT = 25,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_BUY_TILI_CNT", Value=26)]
        E_YY_TT_BUY_TILI_CNT = 26,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_BUY_JIN_BI_CNT", Value=27)]
        E_YY_TT_BUY_JIN_BI_CNT = 27,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_EQUIP_LEVEL_UP_CNT", Value=28)]
        E_YY_TT_EQUIP_LEVEL_UP_CNT = 28,
            
        /// <summary>
        /// E_YY_TT_ARENA_SCORE at 29 and E_YY_TT_MAX_ARENA_RANKING at 11 are separate members.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_ARENA_SCORE", Value=29)]
        E_YY_TT_ARENA_SCORE = 29,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_SHI_LIAN_SCORE", Value=30)]
        E_YY_TT_SHI_LIAN_SCORE = 30,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_SHI_LIAN_MAX_LEVEL", Value=31)]
        E_YY_TT_SHI_LIAN_MAX_LEVEL = 31,
            
        /// <summary>
        /// Shares a name with YYActivityType.YYACT_FIRST_CHARGE, but that member is 8, not 32, so
        /// casting a number from one enum into the other lands on an unrelated member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_FIRST_CHARGE", Value=32)]
        E_YY_TT_FIRST_CHARGE = 32,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_SECOND_CHARGE", Value=33)]
        E_YY_TT_SECOND_CHARGE = 33,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_TOTAL_COST_BLUE_DIAMOND", Value=34)]
        E_YY_TT_TOTAL_COST_BLUE_DIAMOND = 34,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_TOTAL_COST_RED_DIAMOND", Value=35)]
        E_YY_TT_TOTAL_COST_RED_DIAMOND = 35,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_LXJJC_WIN_CNT", Value=36)]
        E_YY_TT_LXJJC_WIN_CNT = 36,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_HEI_SHI_CHOU_KA_CI_SHU", Value=37)]
        E_YY_TT_HEI_SHI_CHOU_KA_CI_SHU = 37,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_DRAW_CARD_SHI_SI", Value=38)]
        E_YY_TT_DRAW_CARD_SHI_SI = 38,
            
        /// <summary>
        /// Kept last and equal to the member count. A new kind given 39 would share its number
        /// unless COUNT moves to 40, and an index sized by COUNT would then have no slot for the
        /// new kind.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"E_YY_TT_COUNT", Value=39)]
        E_YY_TT_COUNT = 39
    }
    

}
