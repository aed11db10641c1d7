/*
 * Enumerations shared by code that exchanges data through protobuf-net: task kinds, goods kinds,
 * monster and attack kinds, region kinds, admin command codes, hero attributes, currency kinds,
 * operation errors, relic kinds and SDK codes. The ProtoContract and ProtoEnum attributes give
 * each type and member the name and number it has in the protobuf contract. Every enum is backed
 * by int, and the explicit numbers are what get sent, so members can be reordered but not
 * renumbered without breaking the other side. A few members are aliases declared with no ProtoEnum
 * attribute; they share a number with an attributed member and so behave exactly like it.
 */
using ProtoBuf;

namespace PublicEnum
{
    /// <summary>
    /// Values run without gaps from 0 to 26. An unset field reads as EDTT_NONE because the C#
    /// default of any enum is 0.
    /// </summary>
    [ProtoContract(Name = "EDailyTaskType")]
    public enum EDailyTaskType : int
    {
        [ProtoEnum(Name = "EDTT_NONE", Value = 0)]
        EDTT_NONE = 0,
        [ProtoEnum(Name = "EDTT_SUCCESSANYNORMALFB", Value = 1)]
        EDTT_SUCCESSANYNORMALFB = 1,
        [ProtoEnum(Name = "EDTT_SUCCESSANYDIFFICULTFB", Value = 2)]
        EDTT_SUCCESSANYDIFFICULTFB = 2,
        [ProtoEnum(Name = "EDTT_SUCCESSRESETDIFFICULTFB", Value = 3)]
        EDTT_SUCCESSRESETDIFFICULTFB = 3,
        [ProtoEnum(Name = "EDTT_SUCCESSTeamPVEFB", Value = 4)]
        EDTT_SUCCESSTeamPVEFB = 4,
        [ProtoEnum(Name = "EDTT_SUCCESSJJC", Value = 5)]
        EDTT_SUCCESSJJC = 5,
        [ProtoEnum(Name = "EDTT_HEROCARD", Value = 6)]
        EDTT_HEROCARD = 6,
        [ProtoEnum(Name = "EDTT_ChouBaoXiang", Value = 7)]
        EDTT_ChouBaoXiang = 7,
        [ProtoEnum(Name = "EDTT_NIERSHOP", Value = 8)]
        EDTT_NIERSHOP = 8,
        [ProtoEnum(Name = "EDTT_DIANJINSHOU", Value = 9)]
        EDTT_DIANJINSHOU = 9,
        [ProtoEnum(Name = "EDTT_BUYTILI", Value = 10)]
        EDTT_BUYTILI = 10,
        /// <summary>
        /// From value 11 on, the members use the EDIT_ prefix while keeping the same numbering
        /// sequence. Callers match on the numbers, so the prefix change does not affect the
        /// contract.
        /// </summary>
        [ProtoEnum(Name = "EDIT_BUYEXPGOODS", Value = 11)]
        EDIT_BUYEXPGOODS = 11,
        [ProtoEnum(Name = "EDIT_GETFUWENPOW", Value = 12)]
        EDIT_GETFUWENPOW = 12,
        [ProtoEnum(Name = "EDIT_XINGCHENGXILIAN", Value = 13)]
        EDIT_XINGCHENGXILIAN = 13,
        [ProtoEnum(Name = "EDIT_COSTZUANSHI", Value = 14)]
        EDIT_COSTZUANSHI = 14,
        [ProtoEnum(Name = "EDIT_BUILDUNION", Value = 15)]
        EDIT_BUILDUNION = 15,
        [ProtoEnum(Name = "EDIT_CARDZHIYUAN", Value = 16)]
        EDIT_CARDZHIYUAN = 16,
        [ProtoEnum(Name = "EDIT_KUANGQUTUXI", Value = 17)]
        EDIT_KUANGQUTUXI = 17,
        [ProtoEnum(Name = "EDIT_JJCWinCount", Value = 18)]
        EDIT_JJCWinCount = 18,
        [ProtoEnum(Name = "EDIT_LOGIN", Value = 19)]
        EDIT_LOGIN = 19,
        [ProtoEnum(Name = "EDIT_ZHANCHANG", Value = 20)]
        EDIT_ZHANCHANG = 20,
        [ProtoEnum(Name = "EDIT_FUWENHELP", Value = 21)]
        EDIT_FUWENHELP = 21,
        [ProtoEnum(Name = "EDIT_UNIONTASK", Value = 22)]
        EDIT_UNIONTASK = 22,
        [ProtoEnum(Name = "EDIT_FENXIANG", Value = 23)]
        EDIT_FENXIANG = 23,
        [ProtoEnum(Name = "EDIT_JJCFIGHTSCORE", Value = 24)]
        EDIT_JJCFIGHTSCORE = 24,
        [ProtoEnum(Name = "EDIT_SHILIANWIN", Value = 25)]
        EDIT_SHILIANWIN = 25,
        [ProtoEnum(Name = "EDIT_PAIMINGJJC", Value = 26)]
        EDIT_PAIMINGJJC = 26,
    }

    /// <summary>
    /// Values 0 through 10 are attributed and contiguous, and EPT_NONE doubles as the default. The
    /// extra alias at the end adds a name but no new number.
    /// </summary>
    [ProtoContract(Name = "EGoodsPropertyType")]
    public enum EGoodsPropertyType : int
    {
        [ProtoEnum(Name = "EPT_NONE", Value = 0)]
        EPT_NONE = 0,
        [ProtoEnum(Name = "EPT_EXP_BAR", Value = 1)]
        EPT_EXP_BAR = 1,
        [ProtoEnum(Name = "EPT_WUJIANG_SUIPIAN", Value = 2)]
        EPT_WUJIANG_SUIPIAN = 2,
        [ProtoEnum(Name = "EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN", Value = 3)]
        EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN = 3,
        [ProtoEnum(Name = "EPT_FUWEN_SPEEDUP", Value = 4)]
        EPT_FUWEN_SPEEDUP = 4,
        [ProtoEnum(Name = "EPT_BAO_XIANG", Value = 5)]
        EPT_BAO_XIANG = 5,
        [ProtoEnum(Name = "EPT_DOUBLE_CHARGECARD", Value = 6)]
        EPT_DOUBLE_CHARGECARD = 6,
        [ProtoEnum(Name = "EPT_MOYIN", Value = 7)]
        EPT_MOYIN = 7,
        [ProtoEnum(Name = "EPT_EQUIP_PART", Value = 8)]
        EPT_EQUIP_PART = 8,
        [ProtoEnum(Name = "EPT_MOJIN", Value = 9)]
        EPT_MOJIN = 9,
        [ProtoEnum(Name = "EPT_FUWEN_JINHUA", Value = 10)]
        EPT_FUWEN_JINHUA = 10,

        /// <summary>
        /// EPT_UNKNOW has value 0 and no ProtoEnum attribute, so it serializes and compares equal
        /// to EPT_NONE. A switch cannot have case labels for both names because duplicate case
        /// values do not compile. Enum.ToString on 0 may return either name.
        /// </summary>
        EPT_UNKNOW = EPT_NONE,
    }

    /// <summary>
    /// Values 0 to 3, with EGT_NONE as the default for an unset field.
    /// </summary>
    [ProtoContract(Name = "EGoodsType")]
    public enum EGoodsType : int
    {
        [ProtoEnum(Name = "EGT_NONE", Value = 0)]
        EGT_NONE = 0,
        [ProtoEnum(Name = "EGT_MATERIAL", Value = 1)]
        EGT_MATERIAL = 1,
        [ProtoEnum(Name = "EGT_CONSUM", Value = 2)]
        EGT_CONSUM = 2,
        [ProtoEnum(Name = "EGT_COMPOSE", Value = 3)]
        EGT_COMPOSE = 3,
    }

    /// <summary>
    /// There is no NONE member here, so 0 is a real kind. An unassigned EMonsterType field, or one
    /// not present in a message, reads as E_MT_NORMAL rather than as "unset".
    /// </summary>
    [ProtoContract(Name = "EMonsterType")]
    public enum EMonsterType : int
    {
        [ProtoEnum(Name = "E_MT_NORMAL", Value = 0)]
        E_MT_NORMAL = 0,
        [ProtoEnum(Name = "E_MT_CHIEF", Value = 1)]
        E_MT_CHIEF = 1,
        [ProtoEnum(Name = "E_MT_BOSS", Value = 2)]
        E_MT_BOSS = 2,
    }

    /// <summary>
    /// E_NAT_NONE (0) is the default. The other three values, 1 to 3, are distinct kinds.
    /// </summary>
    [ProtoContract(Name = "ENormalAttackType")]
    public enum ENormalAttackType : int
    {
        [ProtoEnum(Name = "E_NAT_NONE", Value = 0)]
        E_NAT_NONE = 0,
        [ProtoEnum(Name = "E_NAT_PHY", Value = 1)]
        E_NAT_PHY = 1,
        [ProtoEnum(Name = "E_NAT_MAGIC", Value = 2)]
        E_NAT_MAGIC = 2,
        [ProtoEnum(Name = "E_NAT_NORMAL", Value = 3)]
        E_NAT_NORMAL = 3,
    }

    /// <summary>
    /// Values run contiguously from 0 to 11, with EOTT_NONE as the default.
    /// </summary>
    [ProtoContract(Name = "EOnceTaskType")]
    public enum EOnceTaskType : int
    {
        [ProtoEnum(Name = "EOTT_NONE", Value = 0)]
        EOTT_NONE = 0,
        [ProtoEnum(Name = "EOTT_PLAYERLEVEL", Value = 1)]
        EOTT_PLAYERLEVEL = 1,
        [ProtoEnum(Name = "EOTT_JJCDUANWEI", Value = 2)]
        EOTT_JJCDUANWEI = 2,
        [ProtoEnum(Name = "EOTT_JJCSUCCESS", Value = 3)]
        EOTT_JJCSUCCESS = 3,
        [ProtoEnum(Name = "EOTT_SUCCESSFBCAPTER", Value = 4)]
        EOTT_SUCCESSFBCAPTER = 4,
        [ProtoEnum(Name = "EOTT_SUCCESSDIFFICULTFBCAPTER", Value = 5)]
        EOTT_SUCCESSDIFFICULTFBCAPTER = 5,
        [ProtoEnum(Name = "EOTT_WuJiangCount", Value = 6)]
        EOTT_WuJiangCount = 6,
        [ProtoEnum(Name = "EOTT_WuJiangStar", Value = 7)]
        EOTT_WuJiangStar = 7,
        [ProtoEnum(Name = "EOTT_FIGHTPOW", Value = 8)]
        EOTT_FIGHTPOW = 8,
        [ProtoEnum(Name = "EOTT_FIVEKILL", Value = 9)]
        EOTT_FIVEKILL = 9,
        [ProtoEnum(Name = "EOTT_THREEKILL", Value = 10)]
        EOTT_THREEKILL = 10,
        [ProtoEnum(Name = "EOTT_ZUANSHI", Value = 11)]
        EOTT_ZUANSHI = 11,
    }

    /// <summary>
    /// The numbering is sparse. It jumps from 7 to 10, skips 12–19, 26–29 and 44–97, and ends with
    /// 98 and 99. Values therefore cannot serve as dense array indexes, and a range check such as
    /// value &lt;= ERT_HUANGYE does not prove a value is defined. For example,
    /// Enum.IsDefined(typeof(ERegionType), 12) returns false.
    /// </summary>
    [ProtoContract(Name = "ERegionType")]
    public enum ERegionType : int
    {
        [ProtoEnum(Name = "ERT_Unknown", Value = 0)]
        ERT_Unknown = 0,
        [ProtoEnum(Name = "ERT_MainCity", Value = 1)]
        ERT_MainCity = 1,
        [ProtoEnum(Name = "ERT_FB", Value = 2)]
        ERT_FB = 2,
        [ProtoEnum(Name = "ERT_FB_2", Value = 3)]
        ERT_FB_2 = 3,
        [ProtoEnum(Name = "ERT_FB_3", Value = 4)]
        ERT_FB_3 = 4,
        [ProtoEnum(Name = "ERT_FB_4", Value = 5)]
        ERT_FB_4 = 5,
        [ProtoEnum(Name = "ERT_FB_5", Value = 6)]
        ERT_FB_5 = 6,
        [ProtoEnum(Name = "ERT_FB_6", Value = 7)]
        ERT_FB_6 = 7,
        /// <summary>
        /// Values 8 and 9 are unused, so the next member after ERT_FB_6 (7) is 10.
        /// </summary>
        [ProtoEnum(Name = "ERT_Movie", Value = 10)]
        ERT_Movie = 10,
        [ProtoEnum(Name = "ERT_ARENA_FOR_FUN", Value = 11)]
        ERT_ARENA_FOR_FUN = 11,
        [ProtoEnum(Name = "ERT_RealTime_QIE_CUO", Value = 20)]
        ERT_RealTime_QIE_CUO = 20,
        [ProtoEnum(Name = "ERT_TeamFB", Value = 21)]
        ERT_TeamFB = 21,
        [ProtoEnum(Name = "ERT_ARENA", Value = 22)]
        ERT_ARENA = 22,
        [ProtoEnum(Name = "ERT_PAOKU", Value = 23)]
        ERT_PAOKU = 23,
        [ProtoEnum(Name = "ERT_DAZHUANG", Value = 24)]
        ERT_DAZHUANG = 24,
        [ProtoEnum(Name = "ERT_ZHAOCHA", Value = 25)]
        ERT_ZHAOCHA = 25,
        /// <summary>
        /// Members 30 to 35 use the ETR_ prefix instead of ERT_, but they belong to the same enum
        /// and numbering.
        /// </summary>
        [ProtoEnum(Name = "ETR_ORE_FIGHT", Value = 30)]
        ETR_ORE_FIGHT = 30,
        [ProtoEnum(Name = "ETR_OUTDOOR", Value = 31)]
        ETR_OUTDOOR = 31,
        [ProtoEnum(Name = "ETR_DuoQi", Value = 32)]
        ETR_DuoQi = 32,
        [ProtoEnum(Name = "ETR_SHI_LIAN", Value = 33)]
        ETR_SHI_LIAN = 33,
        [ProtoEnum(Name = "ETR_XIAGU", Value = 34)]
        ETR_XIAGU = 34,
        [ProtoEnum(Name = "ETR_OFFLINE_ARENA", Value = 35)]
        ETR_OFFLINE_ARENA = 35,
        [ProtoEnum(Name = "ERT_QI_KA_PAN", Value = 36)]
        ERT_QI_KA_PAN = 36,
        [ProtoEnum(Name = "ERT_DaXiYou", Value = 37)]
        ERT_DaXiYou = 37,
        [ProtoEnum(Name = "ERT_DaMaoXian", Value = 38)]
        ERT_DaMaoXian = 38,
        [ProtoEnum(Name = "ERT_DaFanChang", Value = 39)]
        ERT_DaFanChang = 39,
        [ProtoEnum(Name = "ERT_SHAMO", Value = 40)]
        ERT_SHAMO = 40,
        [ProtoEnum(Name = "ERT_XUKONG", Value = 41)]
        ERT_XUKONG = 41,
        [ProtoEnum(Name = "ERT_YINDU", Value = 42)]
        ERT_YINDU = 42,
        [ProtoEnum(Name = "ERT_HUANGYE", Value = 43)]
        ERT_HUANGYE = 43,
        /// <summary>
        /// ERT_NEWUSER_FB (99) is declared before ERT_ROLE_CREATE (98). Enum.GetValues returns
        /// values sorted by number, so it yields 98 before 99 regardless of declaration order.
        /// </summary>
        [ProtoEnum(Name = "ERT_NEWUSER_FB", Value = 99)]
        ERT_NEWUSER_FB = 99,
        [ProtoEnum(Name = "ERT_ROLE_CREATE", Value = 98)]
        ERT_ROLE_CREATE = 98,
    }

    /// <summary>
    /// Command codes run contiguously from 0 to 16, followed by CMD_NUM. CMD_None (0) is the
    /// default for an unset field.
    /// </summary>
    [ProtoContract(Name = "GM_CMD_TYPE")]
    public enum GM_CMD_TYPE : int
    {
        [ProtoEnum(Name = "CMD_None", Value = 0)]
        CMD_None = 0,
        [ProtoEnum(Name = "CMD_SendMessage", Value = 1)]
        CMD_SendMessage = 1,
        [ProtoEnum(Name = "CMD_KickOut", Value = 2)]
        CMD_KickOut = 2,
        [ProtoEnum(Name = "CMD_KickOutByName", Value = 3)]
        CMD_KickOutByName = 3,
        [ProtoEnum(Name = "CMD_KickOutAllPkayer", Value = 4)]
        CMD_KickOutAllPkayer = 4,
        [ProtoEnum(Name = "CMD_FreezeAccount", Value = 5)]
        CMD_FreezeAccount = 5,
        [ProtoEnum(Name = "CMD_UnFreezeAccount", Value = 6)]
        CMD_UnFreezeAccount = 6,
        [ProtoEnum(Name = "CMD_StartOneServer", Value = 7)]
        CMD_StartOneServer = 7,
        [ProtoEnum(Name = "CMD_CloseOneServer", Value = 8)]
        CMD_CloseOneServer = 8,
        [ProtoEnum(Name = "CMD_ReLoadSetup", Value = 9)]
        CMD_ReLoadSetup = 9,
        [ProtoEnum(Name = "CMD_SendGMMail", Value = 10)]
        CMD_SendGMMail = 10,
        [ProtoEnum(Name = "CMD_UpdateServer", Value = 11)]
        CMD_UpdateServer = 11,
        [ProtoEnum(Name = "CMD_CheckServer", Value = 12)]
        CMD_CheckServer = 12,
        [ProtoEnum(Name = "CMD_SendRealRMB", Value = 13)]
        CMD_SendRealRMB = 13,
        [ProtoEnum(Name = "CMD_SendRealRMBItem", Value = 14)]
        CMD_SendRealRMBItem = 14,
        [ProtoEnum(Name = "CMD_DeletepList", Value = 15)]
        CMD_DeletepList = 15,
        [ProtoEnum(Name = "CMD_SendGlobalMail", Value = 16)]
        CMD_SendGlobalMail = 16,
        /// <summary>
        /// CMD_NUM is 17, which equals the count of commands 0 through 16 above it. Any code that
        /// bounds or sizes by it needs the value raised when a command is added before it.
        /// </summary>
        [ProtoEnum(Name = "CMD_NUM", Value = 17)]
        CMD_NUM = 17,
    }

    /// <summary>
    /// No member has value 0. An unassigned HeroAttackRange field therefore holds a value with no
    /// name, and ToString on it returns "0".
    /// </summary>
    [ProtoContract(Name = "HeroAttackRange")]
    public enum HeroAttackRange : int
    {
        [ProtoEnum(Name = "HAR_JinChen", Value = 1)]
        HAR_JinChen = 1,
        [ProtoEnum(Name = "HAR_DuanChen", Value = 2)]
        HAR_DuanChen = 2,
        [ProtoEnum(Name = "HAR_ZhongChen", Value = 3)]
        HAR_ZhongChen = 3,
        [ProtoEnum(Name = "HAR_YuanChen", Value = 4)]
        HAR_YuanChen = 4,
    }

    /// <summary>
    /// HJ_None (0) is the default, and values 1 to 5 are the named jobs.
    /// </summary>
    [ProtoContract(Name = "HeroJob")]
    public enum HeroJob : int
    {
        [ProtoEnum(Name = "HJ_None", Value = 0)]
        HJ_None = 0,
        [ProtoEnum(Name = "HJ_Gong", Value = 1)]
        HJ_Gong = 1,
        [ProtoEnum(Name = "HJ_Fang", Value = 2)]
        HJ_Fang = 2,
        [ProtoEnum(Name = "HJ_FU", Value = 3)]
        HJ_FU = 3,
        [ProtoEnum(Name = "HJ_Sang", Value = 4)]
        HJ_Sang = 4,
        [ProtoEnum(Name = "HJ_Summon", Value = 5)]
        HJ_Summon = 5,
    }

    /// <summary>
    /// Members start at 1, so the default value 0 has no name. A range check on this type needs to
    /// accept 1 through 5 only.
    /// </summary>
    [ProtoContract(Name = "HeroRace")]
    public enum HeroRace : int
    {
        [ProtoEnum(Name = "HR_RenLei", Value = 1)]
        HR_RenLei = 1,
        [ProtoEnum(Name = "HR_ManZu", Value = 2)]
        HR_ManZu = 2,
        [ProtoEnum(Name = "HR_SenLin", Value = 3)]
        HR_SenLin = 3,
        [ProtoEnum(Name = "HR_ShenZu", Value = 4)]
        HR_ShenZu = 4,
        [ProtoEnum(Name = "HR_NiEr", Value = 5)]
        HR_NiEr = 5,
    }

    /// <summary>
    /// HS_None is 3, not 0. An unassigned HeroSex is 0, which matches no member and is not equal to
    /// HS_None.
    /// </summary>
    [ProtoContract(Name = "HeroSex")]
    public enum HeroSex : int
    {
        [ProtoEnum(Name = "HS_Man", Value = 1)]
        HS_Man = 1,
        [ProtoEnum(Name = "HS_Woman", Value = 2)]
        HS_Woman = 2,
        [ProtoEnum(Name = "HS_None", Value = 3)]
        HS_None = 3,
    }

    /// <summary>
    /// Values 0 to 16 are attributed and contiguous, and MT_NONE is the default. Two aliases at the
    /// end reuse existing numbers rather than adding new ones.
    /// </summary>
    [ProtoContract(Name = "MoneyType")]
    public enum MoneyType : int
    {
        [ProtoEnum(Name = "MT_NONE", Value = 0)]
        MT_NONE = 0,
        [ProtoEnum(Name = "MT_JinBi", Value = 1)]
        MT_JinBi = 1,
        [ProtoEnum(Name = "MT_BlueDiamond", Value = 2)]
        MT_BlueDiamond = 2,
        [ProtoEnum(Name = "MT_RedDiamond", Value = 3)]
        MT_RedDiamond = 3,
        [ProtoEnum(Name = "MT_TILI", Value = 4)]
        MT_TILI = 4,
        [ProtoEnum(Name = "MT_MLJC", Value = 5)]
        MT_MLJC = 5,
        [ProtoEnum(Name = "MT_FWPOW", Value = 6)]
        MT_FWPOW = 6,
        [ProtoEnum(Name = "MT_FWJINGHUA", Value = 7)]
        MT_FWJINGHUA = 7,
        [ProtoEnum(Name = "MT_TIANFUDIAN", Value = 8)]
        MT_TIANFUDIAN = 8,
        [ProtoEnum(Name = "MT_XINGCHEN", Value = 9)]
        MT_XINGCHEN = 9,
        [ProtoEnum(Name = "MT_UNIONBI", Value = 10)]
        MT_UNIONBI = 10,
        [ProtoEnum(Name = "MT_MOJIN", Value = 11)]
        MT_MOJIN = 11,
        [ProtoEnum(Name = "MT_BattlePrize", Value = 12)]
        MT_BattlePrize = 12,
        [ProtoEnum(Name = "MT_JJCBi", Value = 13)]
        MT_JJCBi = 13,
        [ProtoEnum(Name = "MT_NIERBi", Value = 14)]
        MT_NIERBi = 14,
        [ProtoEnum(Name = "MT_EXP", Value = 15)]
        MT_EXP = 15,
        [ProtoEnum(Name = "MT_VIPEXP", Value = 16)]
        MT_VIPEXP = 16,

        // The union mine war box pays these two (shown as its Fwpow and FWjinghua).
        MT_ZhengqiPoint = MT_FWPOW,
        /// <summary>
        /// Both aliases lack a ProtoEnum attribute and share values with attributed members:
        /// MT_ZhengqiPoint is 6, the same as MT_FWPOW, and MT_WarOfOrePoint is 7, the same as
        /// MT_FWJINGHUA. They serialize and compare identically to those members, and a switch
        /// cannot list an alias alongside its original.
        /// </summary>
        MT_WarOfOrePoint = MT_FWJINGHUA,
    }

    /// <summary>
    /// OE_NONE (0) means no error and is what an unset field reads as. The other codes run from 1
    /// to 14.
    /// </summary>
    [ProtoContract(Name = "OptError")]
    public enum OptError : int
    {
        [ProtoEnum(Name = "OE_NONE", Value = 0)]
        OE_NONE = 0,
        [ProtoEnum(Name = "OE_NO_TEAM", Value = 1)]
        OE_NO_TEAM = 1,
        [ProtoEnum(Name = "OE_TEAM_ENOUGH", Value = 2)]
        OE_TEAM_ENOUGH = 2,
        [ProtoEnum(Name = "OE_Had_TEAM", Value = 3)]
        OE_Had_TEAM = 3,
        [ProtoEnum(Name = "OE_NO_IN_TEAM", Value = 4)]
        OE_NO_IN_TEAM = 4,
        [ProtoEnum(Name = "OE_NOT_LEADER", Value = 5)]
        OE_NOT_LEADER = 5,
        [ProtoEnum(Name = "OE_Invite_Refuse", Value = 6)]
        OE_Invite_Refuse = 6,
        [ProtoEnum(Name = "OE_Relic_NoTimes", Value = 7)]
        OE_Relic_NoTimes = 7,
        /// <summary>
        /// Value 8 is skipped, so OE_Relic_UnLock is 9 and comes directly after OE_Relic_NoTimes
        /// (7).
        /// </summary>
        [ProtoEnum(Name = "OE_Relic_UnLock", Value = 9)]
        OE_Relic_UnLock = 9,
        [ProtoEnum(Name = "OE_TEAM_DISABLE_JOIN", Value = 10)]
        OE_TEAM_DISABLE_JOIN = 10,
        [ProtoEnum(Name = "OE_TEAM_NO_ALL_READY", Value = 11)]
        OE_TEAM_NO_ALL_READY = 11,
        [ProtoEnum(Name = "OE_TEAM_NO_ENOUGH", Value = 12)]
        OE_TEAM_NO_ENOUGH = 12,
        [ProtoEnum(Name = "OE_InvitePlayer_Relic_UnLock", Value = 13)]
        OE_InvitePlayer_Relic_UnLock = 13,
        [ProtoEnum(Name = "OE_InvitePlayer_Relic_NoTimes", Value = 14)]
        OE_InvitePlayer_Relic_NoTimes = 14,
    }

    /// <summary>
    /// This enum has only RST_NONE, so every value other than 0 is undefined.
    /// </summary>
    [ProtoContract(Name = "RandSystemType")]
    public enum RandSystemType : int
    {
        [ProtoEnum(Name = "RST_NONE", Value = 0)]
        RST_NONE = 0,
    }

    /// <summary>
    /// Values 0 to 4 are attributed. RT_XIAGU takes its number from eTeamType.eTT_BATTLE_XIAGU and
    /// has no ProtoEnum attribute, so changing that team type's number also changes this one. If
    /// that number equals 0–4, RT_XIAGU becomes an alias of the matching member here.
    /// </summary>
    [ProtoContract(Name = "RelicType")]
    public enum RelicType : int
    {
        [ProtoEnum(Name = "RT_NONE", Value = 0)]
        RT_NONE = 0,
        [ProtoEnum(Name = "RT_TEAMFB", Value = 1)]
        RT_TEAMFB = 1,
        [ProtoEnum(Name = "RT_BOSSFB7", Value = 2)]
        RT_BOSSFB7 = 2,
        [ProtoEnum(Name = "RT_BAOXIANG", Value = 3)]
        RT_BAOXIANG = 3,
        [ProtoEnum(Name = "RT_SHENXIANG", Value = 4)]
        RT_SHENXIANG = 4,

        // Sent as the team type of a XiaGu team request, so it is that team type's number.
        RT_XIAGU = (int)eTeamType.eTT_BATTLE_XIAGU,
    }

    /// <summary>
    /// Members start at 1, so the default value 0 has no name.
    /// </summary>
    [ProtoContract(Name = "SdkActivityType")]
    public enum SdkActivityType : int
    {
        [ProtoEnum(Name = "SDKACT_FACEBOOKLIKE", Value = 1)]
        SDKACT_FACEBOOKLIKE = 1,
        [ProtoEnum(Name = "SDKACT_FACEBOOKSHARE", Value = 2)]
        SDKACT_FACEBOOKSHARE = 2,
        [ProtoEnum(Name = "SDKACT_FACEBOOKINVITE", Value = 3)]
        SDKACT_FACEBOOKINVITE = 3,
    }

    /// <summary>
    /// Codes are large, non-contiguous numbers, and there is no member for 0. Declaration order
    /// does not follow value order.
    /// </summary>
    [ProtoContract(Name = "SdkType")]
    public enum SdkType : int
    {
        [ProtoEnum(Name = "SDK_HUANYUE", Value = 10000)]
        SDK_HUANYUE = 10000,
        [ProtoEnum(Name = "SDK_FL", Value = 10001)]
        SDK_FL = 10001,
        [ProtoEnum(Name = "SDK_360_new", Value = 10002)]
        SDK_360_new = 10002,
        [ProtoEnum(Name = "SDK_UC_new", Value = 10003)]
        SDK_UC_new = 10003,
        [ProtoEnum(Name = "SDK_XiaoMi", Value = 10004)]
        SDK_XiaoMi = 10004,
        [ProtoEnum(Name = "SDK_FL_IOS", Value = 20001)]
        SDK_FL_IOS = 20001,
        [ProtoEnum(Name = "SDK_YZ_Android", Value = 11000)]
        SDK_YZ_Android = 11000,
        [ProtoEnum(Name = "SDK_YZ_GooglePlay", Value = 11001)]
        SDK_YZ_GooglePlay = 11001,
        [ProtoEnum(Name = "SDK_YZ_AppStore", Value = 21000)]
        SDK_YZ_AppStore = 21000,
        /// <summary>
        /// SDK_YSDK_QQ (10005) and SDK_YSDK_WX (10006) are declared after 21000 but continue the
        /// 10000–10004 run. Enum.GetValues sorts by number, so it places them after SDK_XiaoMi.
        /// </summary>
        [ProtoEnum(Name = "SDK_YSDK_QQ", Value = 10005)]
        SDK_YSDK_QQ = 10005,
        [ProtoEnum(Name = "SDK_YSDK_WX", Value = 10006)]
        SDK_YSDK_WX = 10006,
    }
}
