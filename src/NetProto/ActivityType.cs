/*
 * Defines the activity kinds as a protobuf-net enum contract. Each member's wire integer appears
 * twice, in its ProtoEnumAttribute Value and in its C# initializer, and both carry the same
 * number. The two members at the end have no ProtoEnumAttribute; they are plain C# aliases of
 * value 0.
 */
namespace NetProto { 
    using ProtoBuf;  

    /// <summary>
    /// The Name given here is what protobuf-net uses for the contract, separate from the C# type
    /// name.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"ActivityType")]
    public enum ActivityType
        {
            
            /// <summary>
            /// -1 marks no activity. default(ActivityType) is 0, so an unset field or a fresh array
            /// element reads as ACT_7DAY_QIANDAO, not ACT_NONE.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_NONE", Value=-1)]
            ACT_NONE = -1,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_7DAY_QIANDAO", Value=0)]
            ACT_7DAY_QIANDAO = 0,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_ENERGY_AWARD", Value=1)]
            ACT_ENERGY_AWARD = 1,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_1ST_CHONGZHI", Value=2)]
            ACT_1ST_CHONGZHI = 2,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_3_DAY_CHONGZHI", Value=3)]
            ACT_3_DAY_CHONGZHI = 3,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_DAILY_CHONGZHI", Value=4)]
            ACT_DAILY_CHONGZHI = 4,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_VIP_BUY", Value=5)]
            ACT_VIP_BUY = 5,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_REBATE", Value=6)]
            ACT_REBATE = 6,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_GIFT_BUY", Value=7)]
            ACT_GIFT_BUY = 7,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_EXCHANGE", Value=8)]
            ACT_EXCHANGE = 8,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_SINGLE_CHONGZHI", Value=9)]
            ACT_SINGLE_CHONGZHI = 9,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_TE_QUAN_CARD", Value=10)]
            ACT_TE_QUAN_CARD = 10,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_TIME_TOTALPAY", Value=11)]
            ACT_TIME_TOTALPAY = 11,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_TIME_DAYPAY", Value=12)]
            ACT_TIME_DAYPAY = 12,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_TIME_RANKPAY", Value=13)]
            ACT_TIME_RANKPAY = 13,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_TIME_RANKCHARGE", Value=14)]
            ACT_TIME_RANKCHARGE = 14,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_TIME_WUJIANG", Value=15)]
            ACT_TIME_WUJIANG = 15,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_TIME_OPTIONALPAY", Value=16)]
            ACT_TIME_OPTIONALPAY = 16,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_TIME_OPTIONALCHARGE", Value=17)]
            ACT_TIME_OPTIONALCHARGE = 17,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_TIME_LIMITBUY", Value=18)]
            ACT_TIME_LIMITBUY = 18,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_TIME_VIP", Value=19)]
            ACT_TIME_VIP = 19,
            
            /// <summary>
            /// Numbering jumps from 19 to 21 and no member has value 20. A received 20 still casts
            /// to ActivityType, but Enum.IsDefined returns false for it.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_TIME_TOTALCONSUME", Value=21)]
            ACT_TIME_TOTALCONSUME = 21,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_MagicBox", Value=22)]
            ACT_MagicBox = 22,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_GOODS_EXCHANGE", Value=23)]
            ACT_GOODS_EXCHANGE = 23,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_KAIFU_FOUND", Value=24)]
            ACT_KAIFU_FOUND = 24,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_DENGJI_AWARD", Value=25)]
            ACT_DENGJI_AWARD = 25,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_LOGIN_GIFT", Value=26)]
            ACT_LOGIN_GIFT = 26,
            
            /// <summary>
            /// Every number in this enum is a wire value, so existing members keep their numbers
            /// and a new member takes one not yet used.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_FIGHTV_RANK", Value=27)]
            ACT_FIGHTV_RANK = 27,

            // Other names of the seven-day sign-in.
            ACT_7DAY_SIGNIN = ACT_7DAY_QIANDAO,
            /// <summary>
            /// Three names now share value 0. Enum.ToString on that value may return any one of
            /// them, while Enum.Parse accepts each of the three names.
            /// </summary>
            ACT_7_DAY_SIGNIN = ACT_7DAY_QIANDAO
        }
}
