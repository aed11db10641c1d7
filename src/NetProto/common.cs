/*
 * Declares sets of named integer codes for the NetProto namespace. Each set carries protobuf-net's
 * ProtoContract and ProtoEnum attributes so its values can be written and read as protobuf enum
 * values. Protobuf encodes an enum as its integer, so the numbers, not the names, fix what a
 * received value means: renaming a member keeps the encoding, while renumbering one changes it.
 * Several enums add a second C# name, with no attribute, for an existing value, and one enum uses
 * powers of two so its members can be combined into a bit mask. The types hold no state and
 * contain no logic.
 */
using System;


namespace NetProto
{
    /// <summary>
    /// Every member's ProtoEnum Value equals its C# value, and its ProtoEnum Name equals its C#
    /// name; when adding a member, keep both pairs in step. The numbers run from 0 to 50, but 1 and
    /// 43 are not declared. An integer 1 or 43 cast to this type is therefore not a named member,
    /// and Enum.IsDefined returns false for it.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"EAttriType")]
    public enum EAttriType
    {
        
        /// <summary>
        /// Zero is the C# default of any EAttriType field or variable, so a value never assigned
        /// reads as EAT_NONE.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_NONE", Value=0)]
        EAT_NONE = 0,
        
        /// <summary>
        /// The numbering jumps from 0 to 2 here; no member has the value 1.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_CURTILI", Value=2)]
        EAT_CURTILI = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_JINBI", Value=3)]
        EAT_JINBI = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_RMB", Value=4)]
        EAT_RMB = 4,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_REALRMB", Value=5)]
        EAT_REALRMB = 5,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_LEVEL", Value=6)]
        EAT_LEVEL = 6,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_CUR_EXP", Value=7)]
        EAT_CUR_EXP = 7,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_WNSP", Value=8)]
        EAT_WNSP = 8,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_ZUAN_SHI_CHARGE", Value=9)]
        EAT_ZUAN_SHI_CHARGE = 9,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_YINGPO", Value=10)]
        EAT_YINGPO = 10,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_RMB_BUY", Value=11)]
        EAT_RMB_BUY = 11,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TODAY_CHONG_ZHI_RMB", Value=12)]
        EAT_TODAY_CHONG_ZHI_RMB = 12,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TODAY_COST_ZUAN_SHI", Value=13)]
        EAT_TODAY_COST_ZUAN_SHI = 13,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TIMEACTIVITY_CHONG_ZHI_RMB", Value=14)]
        EAT_TIMEACTIVITY_CHONG_ZHI_RMB = 14,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TIMEDAYACTIVITY_CHONG_ZHI", Value=15)]
        EAT_TIMEDAYACTIVITY_CHONG_ZHI = 15,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TIMEVIPAWARD", Value=16)]
        EAT_TIMEVIPAWARD = 16,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TIMEWUJIANGAWARD", Value=17)]
        EAT_TIMEWUJIANGAWARD = 17,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TIMEWUJIANGCURRENTGET", Value=18)]
        EAT_TIMEWUJIANGCURRENTGET = 18,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TIMEOPTIONALPAYAWARD", Value=19)]
        EAT_TIMEOPTIONALPAYAWARD = 19,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TIMEOPTIONALPAYCURRENTGET", Value=20)]
        EAT_TIMEOPTIONALPAYCURRENTGET = 20,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TIMEOPTIONALCHARGEAWARD", Value=21)]
        EAT_TIMEOPTIONALCHARGEAWARD = 21,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TIMEOPTIONALCHARGEACURRENTGET", Value=22)]
        EAT_TIMEOPTIONALCHARGEACURRENTGET = 22,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TIMELIMITBUTGOODSINFO", Value=23)]
        EAT_TIMELIMITBUTGOODSINFO = 23,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TIMEACTIVITY_CONSUME_ZUANSHI", Value=24)]
        EAT_TIMEACTIVITY_CONSUME_ZUANSHI = 24,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_RelicTimeLeft", Value=25)]
        EAT_RelicTimeLeft = 25,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_DailyActScore", Value=26)]
        EAT_DailyActScore = 26,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_DailyActTicket", Value=27)]
        EAT_DailyActTicket = 27,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_FuWenPow", Value=28)]
        EAT_FuWenPow = 28,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_FuWenJingHua", Value=29)]
        EAT_FuWenJingHua = 29,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_ZHAOHUANJUAN", Value=30)]
        EAT_ZHAOHUANJUAN = 30,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_BATTLEPRIZE", Value=31)]
        EAT_BATTLEPRIZE = 31,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_HuoYUE", Value=32)]
        EAT_HuoYUE = 32,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_INBORN_SHEN", Value=33)]
        EAT_INBORN_SHEN = 33,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_INBORN_MO", Value=34)]
        EAT_INBORN_MO = 34,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_INBORN_MAN", Value=35)]
        EAT_INBORN_MAN = 35,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_INBORN_LING", Value=36)]
        EAT_INBORN_LING = 36,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_INBORN_XIN_CHEN", Value=37)]
        EAT_INBORN_XIN_CHEN = 37,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_INBORN_XIN_LING", Value=38)]
        EAT_INBORN_XIN_LING = 38,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_MO_WEN_JIN_CUI", Value=39)]
        EAT_MO_WEN_JIN_CUI = 39,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_UNIONTASK_RANDOMFREETIME", Value=40)]
        EAT_UNIONTASK_RANDOMFREETIME = 40,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_UNION_BI", Value=41)]
        EAT_UNION_BI = 41,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_RES_ID", Value=42)]
        EAT_RES_ID = 42,
        
        /// <summary>
        /// The numbering jumps from 42 to 44 here; no member has the value 43.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TODAY_BATTLECOUNT", Value=44)]
        EAT_TODAY_BATTLECOUNT = 44,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TODAY_XILIAN_TIMES", Value=45)]
        EAT_TODAY_XILIAN_TIMES = 45,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TODAY_BATTLEPRIZENUM", Value=46)]
        EAT_TODAY_BATTLEPRIZENUM = 46,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_TOUXIANGKUANGID", Value=47)]
        EAT_TOUXIANGKUANGID = 47,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_ZENGSONGTEQUANKA", Value=48)]
        EAT_ZENGSONGTEQUANKA = 48,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_DailyActLevel", Value=49)]
        EAT_DailyActLevel = 49,
        
        /// <summary>
        /// This is the highest value in the enum and has no trailing comma, so a member added after
        /// it needs a comma inserted here first.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"EAT_BuyDailyActTicketCount", Value=50)]
        EAT_BuyDailyActTicketCount = 50
    }
	
    /// <summary>
    /// Codes run from 1 to 6 with no gaps and no zero member, so default(EEquipmentAttrType) is 0,
    /// which matches no name; an unset value does not read as E_EAT_ORI_NAME. The numbering is
    /// separate from EAttriType: casting E_EAT_LEVEL (2) to EAttriType yields EAT_CURTILI, not
    /// EAT_LEVEL (6).
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"EEquipmentAttrType")]
    public enum EEquipmentAttrType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_EAT_ORI_NAME", Value=1)]
        E_EAT_ORI_NAME = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_EAT_LEVEL", Value=2)]
        E_EAT_LEVEL = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_EAT_REINFORCE_LEVEL", Value=3)]
        E_EAT_REINFORCE_LEVEL = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_EAT_PIN_ZHI", Value=4)]
        E_EAT_PIN_ZHI = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_EAT_JIN_JIE_LEVEL", Value=5)]
        E_EAT_JIN_JIE_LEVEL = 5,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_EAT_STAR_LEVEL", Value=6)]
        E_EAT_STAR_LEVEL = 6
    }
	
    /// <summary>
    /// After ECBXID_NONE, each value is a distinct power of two (1, 2, 4 … 64), so each member owns
    /// one bit. Several members can be packed into one integer with bitwise OR and tested with AND.
    /// For example, ECBXID_Normal_TenStars | ECBXID_Difficut_TenStars is 1 | 8 = 9, and 9 &amp; 8
    /// is nonzero, so that mask includes ECBXID_Difficut_TenStars. The type has no Flags attribute,
    /// so a combined value such as 9 is not a named member and its ToString gives "9".
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ECapterBaoXiangID")]
    public enum ECapterBaoXiangID
    {
            
        /// <summary>
        /// Zero is the empty mask with no bits set; ANDing any member with it gives 0, and it is
        /// also the type's default value.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"ECBXID_NONE", Value=0)]
        ECBXID_NONE = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ECBXID_Normal_TenStars", Value=1)]
        ECBXID_Normal_TenStars = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ECBXID_Normal_TwentyStars", Value=2)]
        ECBXID_Normal_TwentyStars = 2,
            
        /// <summary>
        /// This member is 4, not 3, so it takes the third bit; the value 3 would equal 1 | 2 and
        /// could not be told apart from the first two members combined.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"ECBXID_Normal_ThirtyStars", Value=4)]
        ECBXID_Normal_ThirtyStars = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ECBXID_Difficut_TenStars", Value=8)]
        ECBXID_Difficut_TenStars = 8,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ECBXID_Difficut_TwentyStars", Value=16)]
        ECBXID_Difficut_TwentyStars = 16,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ECBXID_Difficut_ThirtyStars", Value=32)]
        ECBXID_Difficut_ThirtyStars = 32,
            
        /// <summary>
        /// 64 is the highest bit used; the seven non-zero members together fill the low seven bits,
        /// so a mask holding all of them is 127.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"ECBXID_Difficut_FourStars", Value=64)]
        ECBXID_Difficut_FourStars = 64
    }
	
    /// <summary>
    /// Chat codes run from 1 to 7 with no zero member, so default(EChatType) is 0, which matches no
    /// name. A zeroed or unset value is therefore not any of the declared members.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"EChatType")]
    public enum EChatType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"ECT_WORLD", Value=1)]
        ECT_WORLD = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ECT_UNION", Value=2)]
        ECT_UNION = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ECT_SINGLE", Value=3)]
        ECT_SINGLE = 3,
                        
        [global::ProtoBuf.ProtoEnum(Name=@"ECT_KUAFU", Value=4)]
        ECT_KUAFU = 4,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ECT_TEAM", Value=5)]
        ECT_TEAM = 5,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ECT_REGION", Value=6)]
        ECT_REGION = 6,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ECT_DEBUG", Value=7)]
        ECT_DEBUG = 7
    }

    /// <summary>
    /// Zero is the success code, and 1 through 5 each name one error. A success check can compare
    /// against either E_BGET_SUCCESS or its alias, since both are 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"EBuyGoodsErrorType")]
    public enum EBuyGoodsErrorType
    {
            
        /// <summary>
        /// Because this is 0, the C# default, a result variable that is never assigned reads as
        /// success rather than as an error.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"E_BGET_SUCCESS", Value=0)]
        E_BGET_SUCCESS = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_BGET_ORI_NAME_ERROR", Value=1)]
        E_BGET_ORI_NAME_ERROR = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_BGET_LEVEL_LIMIT_ERROR", Value=2)]
        E_BGET_LEVEL_LIMIT_ERROR = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_BGET_MONEY_COUNT_ERROR", Value=3)]
        E_BGET_MONEY_COUNT_ERROR = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_BGET_MONEY_TYPE_ERROR", Value=4)]
        E_BGET_MONEY_TYPE_ERROR = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_BGET_GOODS_COUNT_ERROR", Value=5)]
        E_BGET_GOODS_COUNT_ERROR = 5,

        /// <summary>
        /// This is a second name for 0 with no ProtoEnum attribute, so comparing against
        /// BGGET_NO_ERROR or E_BGET_SUCCESS gives the same result. Because two names share the
        /// value, .NET does not guarantee which one Enum.ToString or Enum.GetName returns for 0.
        /// </summary>
        BGGET_NO_ERROR = E_BGET_SUCCESS
    }

    /// <summary>
    /// Values run without gaps from Buff_None (0) to SkillCDSpeedModify (94). An integer v names a
    /// member exactly when 0 &lt;= v &lt;= 94, so a range check gives the same answer as
    /// Enum.IsDefined. A new member at 95 keeps the range contiguous; renumbering an existing
    /// member changes the meaning of every stored or received value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Buff_Enum")]
    public enum Buff_Enum
    {
            
        /// <summary>
        /// Zero is both Buff_None and the C# default of the type, so an unset buff value reads as
        /// Buff_None.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"Buff_None", Value=0)]
        Buff_None = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"HPModify", Value=1)]
        HPModify = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"HPModifyRatio", Value=2)]
        HPModifyRatio = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"HPModifyByMaxHpRatio", Value=3)]
        HPModifyByMaxHpRatio = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MaxHp", Value=4)]
        MaxHp = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MaxHpRatio", Value=5)]
        MaxHpRatio = 5,
            
        [global::ProtoBuf.ProtoEnum(Name=@"Attack", Value=6)]
        Attack = 6,
            
        [global::ProtoBuf.ProtoEnum(Name=@"AttackRatio", Value=7)]
        AttackRatio = 7,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PhysicsDefence", Value=8)]
        PhysicsDefence = 8,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DamageRatio", Value=9)]
        DamageRatio = 9,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MagicDefence", Value=10)]
        MagicDefence = 10,
            
        [global::ProtoBuf.ProtoEnum(Name=@"HealAddRatio", Value=11)]
        HealAddRatio = 11,
            
        [global::ProtoBuf.ProtoEnum(Name=@"HealAddValue", Value=12)]
        HealAddValue = 12,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CritRatio", Value=13)]
        CritRatio = 13,
            
        [global::ProtoBuf.ProtoEnum(Name=@"RunSpeed", Value=14)]
        RunSpeed = 14,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PhysicsAttackAbsorb", Value=15)]
        PhysicsAttackAbsorb = 15,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MagicAttackAbsorb", Value=16)]
        MagicAttackAbsorb = 16,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PhysicsAttackAbsorbRatio", Value=17)]
        PhysicsAttackAbsorbRatio = 17,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MagicAttackAbsorbRatio", Value=18)]
        MagicAttackAbsorbRatio = 18,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DamageRebound", Value=19)]
        DamageRebound = 19,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PhysicsAbsorbAndRebound", Value=20)]
        PhysicsAbsorbAndRebound = 20,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MagicAbsorbAndRebound", Value=21)]
        MagicAbsorbAndRebound = 21,
            
        [global::ProtoBuf.ProtoEnum(Name=@"YunXuan", Value=22)]
        YunXuan = 22,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DingShen", Value=23)]
        DingShen = 23,
            
        [global::ProtoBuf.ProtoEnum(Name=@"XiXueRatio", Value=24)]
        XiXueRatio = 24,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ChaoFeng", Value=25)]
        ChaoFeng = 25,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MianYiJianSu", Value=26)]
        MianYiJianSu = 26,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MianYiYunXuan", Value=27)]
        MianYiYunXuan = 27,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MianYiDingShen", Value=28)]
        MianYiDingShen = 28,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MianYiJiDao", Value=29)]
        MianYiJiDao = 29,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MianYiJiFei", Value=30)]
        MianYiJiFei = 30,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MianYiJiTui", Value=31)]
        MianYiJiTui = 31,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MianYiYingZhi", Value=32)]
        MianYiYingZhi = 32,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MianYiBinDong", Value=33)]
        MianYiBinDong = 33,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ShangHaiZhuanYi", Value=34)]
        ShangHaiZhuanYi = 34,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ChenMo", Value=35)]
        ChenMo = 35,
            
        [global::ProtoBuf.ProtoEnum(Name=@"Random", Value=36)]
        Random = 36,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EnergyModify", Value=37)]
        EnergyModify = 37,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EnergyRatioModify", Value=38)]
        EnergyRatioModify = 38,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DiFangQuanTiTianJia", Value=39)]
        DiFangQuanTiTianJia = 39,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DiFangQuanTiShouDaoShangHai", Value=40)]
        DiFangQuanTiShouDaoShangHai = 40,
            
        [global::ProtoBuf.ProtoEnum(Name=@"SkillSpeedUp", Value=41)]
        SkillSpeedUp = 41,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BingDong", Value=42)]
        BingDong = 42,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MianSiValue", Value=43)]
        MianSiValue = 43,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MianSiRatio", Value=44)]
        MianSiRatio = 44,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EquipGeDang", Value=45)]
        EquipGeDang = 45,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EquipLianZhan", Value=46)]
        EquipLianZhan = 46,
            
        [global::ProtoBuf.ProtoEnum(Name=@"LuoKong", Value=47)]
        LuoKong = 47,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DefenceReduce", Value=48)]
        DefenceReduce = 48,
            
        [global::ProtoBuf.ProtoEnum(Name=@"JiNengTiHuan", Value=49)]
        JiNengTiHuan = 49,
            
        [global::ProtoBuf.ProtoEnum(Name=@"TimeControl", Value=50)]
        TimeControl = 50,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EnableGrayEffect", Value=51)]
        EnableGrayEffect = 51,
            
        [global::ProtoBuf.ProtoEnum(Name=@"TeamChangeEffect", Value=52)]
        TeamChangeEffect = 52,
            
        [global::ProtoBuf.ProtoEnum(Name=@"Fear", Value=53)]
        Fear = 53,
            
        [global::ProtoBuf.ProtoEnum(Name=@"SkillCDModify", Value=54)]
        SkillCDModify = 54,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EquipXiShou", Value=55)]
        EquipXiShou = 55,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EquipNengLiangZhuanHuan", Value=56)]
        EquipNengLiangZhuanHuan = 56,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EquipBaoTou", Value=57)]
        EquipBaoTou = 57,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EquipFanJi", Value=58)]
        EquipFanJi = 58,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EquipJuLi", Value=59)]
        EquipJuLi = 59,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EquipZhiShang", Value=60)]
        EquipZhiShang = 60,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ModifyScale", Value=61)]
        ModifyScale = 61,
            
        [global::ProtoBuf.ProtoEnum(Name=@"HealedValue", Value=62)]
        HealedValue = 62,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DamageRatioBySkillType", Value=63)]
        DamageRatioBySkillType = 63,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MianYiFear", Value=64)]
        MianYiFear = 64,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DoggeRate", Value=65)]
        DoggeRate = 65,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MianYiMaxHpRatio", Value=66)]
        MianYiMaxHpRatio = 66,
            
        [global::ProtoBuf.ProtoEnum(Name=@"AllAttackAbsorb", Value=67)]
        AllAttackAbsorb = 67,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MingJiangEnergyModify", Value=68)]
        MingJiangEnergyModify = 68,
            
        [global::ProtoBuf.ProtoEnum(Name=@"Resist", Value=69)]
        Resist = 69,
            
        [global::ProtoBuf.ProtoEnum(Name=@"Penetrate", Value=70)]
        Penetrate = 70,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ModifyFightAttr", Value=71)]
        ModifyFightAttr = 71,
            
        [global::ProtoBuf.ProtoEnum(Name=@"JiNengQuanTaoTiHuan", Value=72)]
        JiNengQuanTaoTiHuan = 72,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ClearBuff", Value=73)]
        ClearBuff = 73,
            
        [global::ProtoBuf.ProtoEnum(Name=@"AttackRangeChange", Value=74)]
        AttackRangeChange = 74,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EnergyMaxModify", Value=75)]
        EnergyMaxModify = 75,
            
        [global::ProtoBuf.ProtoEnum(Name=@"AddBeiDong", Value=76)]
        AddBeiDong = 76,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BuffAttModify", Value=77)]
        BuffAttModify = 77,
            
        [global::ProtoBuf.ProtoEnum(Name=@"AddBuffToSrc", Value=78)]
        AddBuffToSrc = 78,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DamageRatioBySourceSkillType", Value=79)]
        DamageRatioBySourceSkillType = 79,
            
        [global::ProtoBuf.ProtoEnum(Name=@"MaxStackCreateBuff", Value=80)]
        MaxStackCreateBuff = 80,
            
        [global::ProtoBuf.ProtoEnum(Name=@"JiaoXie", Value=81)]
        JiaoXie = 81,
        
        [global::ProtoBuf.ProtoEnum(Name=@"MianYiChenMo", Value=82)]
        MianYiChenMo = 82,
        
        [global::ProtoBuf.ProtoEnum(Name=@"CanNotBeTarget", Value=83)]
        CanNotBeTarget = 83,
		
		[global::ProtoBuf.ProtoEnum(Name=@"TransferBuff", Value=84)]
        TransferBuff = 84,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ForbidBlinkOrChangeWJ", Value=85)]
      	ForbidBlinkOrChangeWJ = 85,
		
		[global::ProtoBuf.ProtoEnum(Name=@"EnergyAddRatioModify", Value=86)]
        EnergyAddRatioModify = 86,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ChangeToOtherFightAttrByRatio", Value=87)]
        ChangeToOtherFightAttrByRatio = 87,
		
		[global::ProtoBuf.ProtoEnum(Name=@"IsMianYiCanBeTarget", Value=88)]
       	IsMianYiCanBeTarget = 88,
		
		[global::ProtoBuf.ProtoEnum(Name=@"RandomBuffInRange", Value=89)]
        RandomBuffInRange = 89,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ChangeWJUseEnergyModify", Value=90)]
        ChangeWJUseEnergyModify = 90,
		
		[global::ProtoBuf.ProtoEnum(Name=@"FrontBackDamageDecModify", Value=91)]
        FrontBackDamageDecModify = 91,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ChuFaShenXiao", Value=92)]
        ChuFaShenXiao = 92,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ChuFaShenXiaoTrigger", Value=93)]
        ChuFaShenXiaoTrigger = 93,
		
		/// <summary>
		/// This is the highest value (94) and has no trailing comma, so a member added after it
		/// needs a comma inserted here first.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"SkillCDSpeedModify", Value=94)]
        SkillCDSpeedModify = 94
    }

    /// <summary>
    /// Four codes run from 0 to 3, plus an alias. CTPIT_State is 0, which is also the type's
    /// default, so an unset value reads as CTPIT_State; there is no separate "none" member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ChangeTeamPlayerInfoType")]
    public enum ChangeTeamPlayerInfoType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"CTPIT_State", Value=0)]
        CTPIT_State = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CTPIT_WJIndex", Value=1)]
        CTPIT_WJIndex = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CTPIT_WJStar", Value=2)]
        CTPIT_WJStar = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CTPIT_FighterPow", Value=3)]
        CTPIT_FighterPow = 3,

        /// <summary>
        /// This is an alias of CTPIT_State with no ProtoEnum attribute. Both names are 0 and
        /// compare equal, and Enum.ToString may return either name for that value.
        /// </summary>
        CTPIT_TeamPlayerState = CTPIT_State
    }

    /// <summary>
    /// Codes run from 0 to 3 with no gaps, and 0 (E_DAT_NONE) is also the type's default value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"DailyActivityType")]
    public enum DailyActivityType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DAT_NONE", Value=0)]
        E_DAT_NONE = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DAT_PAOKU", Value=1)]
        E_DAT_PAOKU = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DAT_DAZHUANG", Value=2)]
        E_DAT_DAZHUANG = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DAT_ZHAOCHA", Value=3)]
        E_DAT_ZHAOCHA = 3,

        /// <summary>
        /// This is an alias of E_DAT_NONE (0) with no ProtoEnum attribute. A switch over this type
        /// cannot have case labels for both names, because they are the same constant and C#
        /// rejects duplicate case values.
        /// </summary>
        E_DAT_NULL = E_DAT_NONE
    }

    /// <summary>
    /// Values run from 0 to 5 with no gaps, so a value can serve directly as a zero-based index
    /// into a six-entry array, with index 0 for E_DAL_NONE.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"DailyActivityLevel")]
    public enum DailyActivityLevel
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DAL_NONE", Value=0)]
        E_DAL_NONE = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DAL_NOMRAL", Value=1)]
        E_DAL_NOMRAL = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DAL_DIFFICULTY", Value=2)]
        E_DAL_DIFFICULTY = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DAL_NIGHTMARE", Value=3)]
        E_DAL_NIGHTMARE = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DAL_FOUR", Value=4)]
        E_DAL_FOUR = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DAL_FIVE", Value=5)]
        E_DAL_FIVE = 5,

        // Other names: no level, and the first (easiest) level.
        E_DAL_NULL = E_DAL_NONE,
        E_DAL_EASY = E_DAL_NOMRAL
    }

    /// <summary>
    /// Each member's value is its position (0 to 5), not the number in its name: E_DASS_60 is sent
    /// as 1 and E_DASS_100 as 5. Casting the integer 80 to this type gives an undefined value, not
    /// E_DASS_80, so converting between the number in a name and a member has to go through the
    /// position. The contract name is spelled the same way as the C# type name.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"DailyActivityScroeStage")]
    public enum DailyActivityScroeStage
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DASS_0", Value=0)]
        E_DASS_0 = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DASS_60", Value=1)]
        E_DASS_60 = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DASS_70", Value=2)]
        E_DASS_70 = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DASS_80", Value=3)]
        E_DASS_80 = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DASS_90", Value=4)]
        E_DASS_90 = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"E_DASS_100", Value=5)]
        E_DASS_100 = 5
    }

    /// <summary>
    /// Codes run from 0 to 5 with no gaps, and DRT_NONE (0) is the default. DRT_One, DRT_Two and
    /// DRT_Three are 2, 3 and 4, one higher than the count word in their names, because DRT_Special
    /// takes 1.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"DrawRewardType")]
    public enum DrawRewardType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"DRT_NONE", Value=0)]
        DRT_NONE = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DRT_Special", Value=1)]
        DRT_Special = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DRT_One", Value=2)]
        DRT_One = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DRT_Two", Value=3)]
        DRT_Two = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DRT_Three", Value=4)]
        DRT_Three = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DRT_Hearten", Value=5)]
        DRT_Hearten = 5
    }
}
