namespace PridaTec
{
    // Ids of OpeningCondition rows (OpeningConditionProperty.GetOpeningConditionById), named after
    // the feature each one opens. Where the code checks a feature with a plain number elsewhere,
    // the name takes that number.

    public enum DownActionIcon
    {
        YangCheng = 3,      // 强化
        RenWu = 6,
        PaiDian = 11,
        GongHui = 14,
        JiaoYi = 15,        // 商店
        HeiShi = 17,
        BuZhen = 20,        // 升星
        PaiKu = 21,         // 觉醒
        TiSheng = 9,
    }

    public enum RightActionIcon
    {
        JuQing = 8,
        RiChang = 13,
        JingJi = 18,        // 角斗场
        JingJiiShanggu = 25,// 强者之路
    }

    public enum eOpeningConditionType
    {
        biaojuetai = (int)RightActionIcon.JingJi,
        qiangzhezhilu = (int)RightActionIcon.JingJiiShanggu,
    }

    public enum RiChangActivityOpenConditionParamType
    {
        EN_ZUDUI = 12,
        EN_NIER = 13,
        EN_OUTDOOR = 22,
        EN_PVPZHANCHANG = 24,
        EN_RONGYAOSHILIAN = 29,
    }

    public enum EOpeningConditionID
    {
        EOCI_UNION_MISSSION = 23,
        EOCI_UNION_SHOP = 32,
        EOCI_UNION_MINING = 35,
    }

    public static class FunctionOpenMap
    {
        public static class OpenType
        {
            public const int OT_PutOnMoWen = 30;
        }
    }

    /// <summary>
    /// 魂石 level-up (opening condition 5).
    /// </summary>
    public enum HsOpening
    {
        HsOpen = 5,
    }

    /// <summary>
    /// The type argument of GlobalSetup.GetHsOpen.
    /// </summary>
    public enum HsOpen
    {
        FB = 1,
        Le = 2,
        JJCWin = 3,
    }

    /// <summary>
    /// Each mode button is the child named with the number (see ArenaEnter.OnClickArenaMode).
    /// </summary>
    public enum eArenaMode
    {
        BJT = 0,    // 角斗场
        GD = 1,     // 强者之路
        WDPM = 2,
    }

    // String ids in Code.txt.

    public enum errorCode
    {
        CODENAME100026 = 100026,
        CODENAME100096 = 100096,
        CODENAME100176 = 100176,
        CODENAME100591 = 100591,
        CODENAME100592 = 100592,
        CODENAME100593 = 100593,
        CODENAME100594 = 100594,
        CODENAME100595 = 100595,
    }

    public enum StrTableIndex
    {
        str100302 = 100302,
        str100303 = 100303,
        str100304 = 100304,
        str100305 = 100305,
        str100307 = 100307,
        str100962 = 100962,
    }

    public enum PX_SITE_STATE
    {
        LOCK,
        UNINLAY,
        INLAY,
    }

    public enum EEquipGetType
    {
        EEGT_INSTANCE,
        EEGT_SHOP_JJC,
        EEGT_SHOP_SM,
        EEGT_SHOP_GH,
        EEGT_PROMOTION,
        EEGT_RESOLVE,
    }

    /// <summary>
    /// The "Type" of EN_OPEN_SG_VIEW_WUJIANG_UI; 1 is a hero.
    /// </summary>
    public enum GSendGoodsType
    {
        WuJiang = 1,
        HouRen = 2,
        TuZhi = 3,
    }

    /// <summary>
    /// Quality numbers as SetGoodsQualityIcon takes them (1 white ... 5 gold).
    /// </summary>
    public enum ItemQualityColor
    {
        ItemQuality_Purple = 4,
    }

    /// <summary>
    /// Award types of activity prize lists (1 a hero, 2 goods, as RewardLibrary.AnyItemType).
    /// </summary>
    public enum PrizeType
    {
        ChouKa = (int)RewardLibrary.AnyItemType.WuJiang,
        Goods = (int)RewardLibrary.AnyItemType.Goods,
    }

    public enum GameTeQuanCardIndex
    {
        Monthe = (int)PublicEnum.UserPayGoodsType.UPT_YUEKA,
        Seasone = (int)PublicEnum.UserPayGoodsType.UPT_JIKA,
    }

    /// <summary>
    /// Chat hyperlink types, the numbers of PublicEnum.ChatHyperLinkType.
    /// </summary>
    public enum HyperLinkType
    {
        EHLT_Invite_TeamPK = (int)PublicEnum.ChatHyperLinkType.PVE_TEAM,
        EHLT_GuildInfo = (int)PublicEnum.ChatHyperLinkType.UNION_Recruit,
        EHLT_HuoDong = (int)PublicEnum.ChatHyperLinkType.OUTDOOR,
    }

    public static class UILastAudio
    {
        // Sound types of UISoundType.txt (1 is the confirm click).
        public enum UIAKind
        {
            Open = 2,
            Close = 3,
        }
    }

    /// <summary>
    /// The type argument of BOSSDescirbeUISystem.Open (1 normal, 2 movie).
    /// </summary>
    public static class BossDescirbeRenderMode
    {
        public const int MovieRenderMode = 2;
    }

    /// <summary>
    /// The depth argument of UIModelManager.CreateUIParticle.
    /// </summary>
    public static class ModelParticleType
    {
        public const int PT_UIParticle = 0;
    }

    /// <summary>
    /// DaiBi reward ids are PublicEnum.MoneyType numbers.
    /// </summary>
    public enum DaiBiType
    {
        RealRMB = (int)PublicEnum.MoneyType.MT_BlueDiamond,
    }

    public static class ESceneType
    {
        public const UI2DBase.IntractiveWhitSceneType ESceneType_Relevance = UI2DBase.IntractiveWhitSceneType.Default;
    }

    public static class VPAwardType
    {
        public const int NONE = 0;
    }

    public enum ConditionType
    {
        CT_Max = (int)msg_php.E_YYAct_TargetType.E_YY_TT_COUNT,
    }

    public static class Act_TimeType
    {
        public const int Act_timetype_none = 0;
        public const int Act_timetype_onetime = 1;
        public const int Act_timetype_repeat = 2;
    }

    /// <summary>
    /// Refusals of FollowMeComponent.Request (3 not enough energy, 4 no lead hero).
    /// </summary>
    public enum ST
    {
        ST_CANNOT_FOLLOW = 3,
        ST_PARTNER_CANNOT_FOLLOW = 4,
    }
}
