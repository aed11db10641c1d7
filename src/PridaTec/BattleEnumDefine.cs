namespace PridaTec
{
    /// <summary>
    /// Indexes into the XiaGu region's OtherBornPos list.
    /// </summary>
    public enum XiaGuBornPos
    {
        BLUE_BORN_POS1 = 0,
        RED_BORN_POS1 = 1,
        BLUE_BOSS_POS = 2,
        RED_BOSS_POS = 3,
    }

    // MainPlayerCompleteMember.EmBattles is indexed by formation type.

    public enum BATTLE_TYPE
    {
        BATTLE_STYLE_XIAGUXIANFENG = (int)NetProto.eFormationType.FORMATION_TYPE_BATTLE_XIAGU,
    }

    public enum BattleTypeIndex
    {
        BTI_XIAGU = (int)NetProto.eFormationType.FORMATION_TYPE_BATTLE_XIAGU,
    }

    /// <summary>
    /// Team types of MsgOneTeamInfo, the numbers of PublicEnum.eTeamType.
    /// </summary>
    public enum ETeamType
    {
        TEAM_TYPE_ONPLAYER = (int)PublicEnum.eTeamType.eTT_PVE,
        TEAM_TYPE_BATTLE = (int)PublicEnum.eTeamType.eTT_BATTLE_DUOQI,
        TEAM_TYPE_XIAGUXIANFENG = (int)PublicEnum.eTeamType.eTT_BATTLE_XIAGU,
    }

    /// <summary>
    /// States of the flag battle region as the server reports them; 0 is none yet.
    /// </summary>
    public enum MULTIFB_STATE
    {
        MFST_PREPARE = 1,
        MFST_TILADING = 2,
    }

    /// <summary>
    /// YWRegionObject.type (1 is a gathering object).
    /// </summary>
    public enum YWRegionObjectType
    {
        cjw = 1,    // 采集物
        gkw = 2,
        cjwfb = 3,
        hsw = 4,
    }

    public enum eRegionPlayerInfoType
    {
        eRPIT_Battlefield = 1,  // 战场变身
    }

    /// <summary>
    /// event_type of the region trigger sync, an EEventName number like the other sync events.
    /// </summary>
    public enum eRegionType
    {
        ERT_RealTimeTeamTriggerEnter = (int)EEventName.EN_REGIONTRIGGER_ENTER,
    }

    /// <summary>
    /// The type of a daily activity result (CCMsgResultDailyActToclinet): a play or a wipe-up.
    /// </summary>
    public enum OpenType
    {
        OT_DAILY_GRANTLIMIT_OPEN = 0,
        OT_DAILY_GRANTLIMIT_WIPEUP = 1,
    }

    // Server result codes: 0 is success.

    public enum EModifyRoleNameRet
    {
        Allow = 0,
        NameExist = 1,
    }

    public enum EResultType
    {
        E_SUCCESS = 0,
    }

    public enum Errors
    {
        ERROR_SUCCESSED = 0,
    }
}
