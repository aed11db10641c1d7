#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace NetProto
{
    /// <summary>
    /// The common codes sit at 1 to 3, with the end marker at 100, leaving 4 to 99 unnamed. No
    /// member here or in any other enum in this file is 0, so default(NET_MSG_COMMON) and an unset
    /// field both read as a number with no name, and Enum.IsDefined returns false for them.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NET_MSG_COMMON")]
    public enum NET_MSG_COMMON
    {
        /// <summary>
        /// Each member states its number twice, once in the attribute Value and once as the C#
        /// constant. Keep the two equal when editing, because a peer that decodes by number would
        /// otherwise see a different member than the one the name suggests.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_MSG_INIT", Value = 1)]
        NET_MSG_INIT = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_MSG_DISCONNECT", Value = 2)]
        NET_MSG_DISCONNECT = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_MSG_HEART_BEAT", Value = 3)]
        NET_MSG_HEART_BEAT = 3,

        /// <summary>
        /// NET_MSG_COMMON_END is 100, above every other common member. NET_D2RMsgInitRet in
        /// NET_MSG_D2R is also 100, and a C# cast of 100 to either enum succeeds, so the enum
        /// chosen by the reader decides which name the number gets.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_MSG_COMMON_END", Value = 100)]
        NET_MSG_COMMON_END = 100
    }

    /// <summary>
    /// The numbers run in tens, with sub-codes after some of them: 30, 31 and 32 for account
    /// checks, then 40 and 41. Names ending in Ret pair by name with NET_MSG_R2Centre members, but
    /// not always by number. The gift-pack check is 10 in both enums, while the account check is 20
    /// there and 30 here.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NET_MSG_Centre2R")]
    public enum NET_MSG_Centre2R
    {
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgCheckGiftPackKeyRet", Value = 10)]
        NET_CMsgCheckGiftPackKeyRet = 10,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_SysAnnouncement_Centre", Value = 20)]
        NET_CCMsg_SysAnnouncement_Centre = 20,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgCheckAccountRet", Value = 30)]
        NET_CMsgCheckAccountRet = 30,

        /// <summary>
        /// Pairs by name with NET_CMsg_Account_Check_JiHuoMa, which is 21 in NET_MSG_R2Centre. The
        /// reply number is the request number plus 10, the same offset as the account check (20 to
        /// 30). The gift-pack pair does not follow this offset.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsg_Account_Check_JiHuoMa_Ret", Value = 31)]
        NET_CMsg_Account_Check_JiHuoMa_Ret = 31,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsg_Account_Check_IsJiHuo_Ret", Value = 32)]
        NET_CMsg_Account_Check_IsJiHuo_Ret = 32,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsg_ActivityDate_Update", Value = 40)]
        NET_CMsg_ActivityDate_Update = 40,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsg_CenterServerClose", Value = 41)]
        NET_CMsg_CenterServerClose = 41,

        /// <summary>
        /// This is the highest number in the enum. A new member needs a number not already used
        /// here, so that each number maps back to exactly one name when protobuf-net or
        /// Enum.GetName resolves it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_MSG_C2RInitRet", Value = 50)]
        NET_MSG_C2RInitRet = 50
    }

    /// <summary>
    /// The numbers start at 100 and step by 10. Those at 110 and 120 share their numbers with
    /// NET_MSG_R2D, where the names differ only in D2R versus R2D. Members at 100 and 130 have no
    /// counterpart there.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NET_MSG_D2R")]
    public enum NET_MSG_D2R
    {
        [global::ProtoBuf.ProtoEnum(Name = @"NET_D2RMsgInitRet", Value = 100)]
        NET_D2RMsgInitRet = 100,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_D2RMsgKeyMsgRet", Value = 110)]
        NET_D2RMsgKeyMsgRet = 110,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_D2RMsgAHProto", Value = 120)]
        NET_D2RMsgAHProto = 120,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_D2RMsgLoadPlayer", Value = 130)]
        NET_D2RMsgLoadPlayer = 130
    }

    /// <summary>
    /// The numbers come in blocks: 5 to 8, then 10, 20, 30 to 33, 35 and 36 (34 is unused), 40 to
    /// 44, and finally 110 upward. Nothing in the file reserves the gaps, so any of them can be
    /// taken by a new member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NET_MSG_F2K")]
    public enum NET_MSG_F2K
    {
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_KuaFu_Chat_F2K", Value = 5)]
        NET_CCMsg_KuaFu_Chat_F2K = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_SysAnnouncement_F2K", Value = 6)]
        NET_CCMsg_SysAnnouncement_F2K = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_RequestChatSoundID_F2K", Value = 7)]
        NET_CCMsg_RequestChatSoundID_F2K = 7,

        /// <summary>
        /// The suffix reads F2R while its neighbours read F2K. Membership in this enum, not the
        /// suffix, decides that the number 8 belongs to NET_MSG_F2K.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_SysAnnouncement_F2R", Value = 8)]
        NET_CCMsg_SysAnnouncement_F2R = 8,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgCurLoadCnt", Value = 10)]
        NET_CCMsgCurLoadCnt = 10,

        /// <summary>
        /// The similarly named transfer messages carry different numbers in each enum: 20 here, 22
        /// in NET_MSG_K2F, 30 in NET_MSG_K2R and 20 for NET_R2KF_TransMsg in NET_MSG_R2K. A shared
        /// handler cannot rely on one constant for all of them.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_F2KR_TransMsg", Value = 20)]
        NET_F2KR_TransMsg = 20,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_F2KMsgKuaFuCreateRegionRet", Value = 30)]
        NET_F2KMsgKuaFuCreateRegionRet = 30,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_F2KMsgAddKuaFuPlayerRet", Value = 31)]
        NET_F2KMsgAddKuaFuPlayerRet = 31,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_F2KMsgActResult", Value = 32)]
        NET_F2KMsgActResult = 32,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_F2KMsgActProto", Value = 33)]
        NET_F2KMsgActProto = 33,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_F2KMsgOnlineState", Value = 35)]
        NET_F2KMsgOnlineState = 35,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_F2KMsgFriendSSProto", Value = 36)]
        NET_F2KMsgFriendSSProto = 36,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgDelGoods_F2K", Value = 40)]
        NET_CCMsgDelGoods_F2K = 40,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgDelRMB_F2K", Value = 41)]
        NET_CCMsgDelRMB_F2K = 41,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgPlayerEnterActRegin_F2K", Value = 42)]
        NET_CCMsgPlayerEnterActRegin_F2K = 42,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgTeamOpt_F2K", Value = 43)]
        NET_CCMsgTeamOpt_F2K = 43,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgPlayerExitActRegin_F2K", Value = 44)]
        NET_CCMsgPlayerExitActRegin_F2K = 44,

        /// <summary>
        /// Starts the block from 110 upward. 110 is the KeyMsgRet number in every enum that has
        /// one, which are D2R, F2K, K2F, K2R, R2D and R2K.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_F2KMsgKeyMsgRet", Value = 110)]
        NET_F2KMsgKeyMsgRet = 110,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_F2KRMsgBackToRs", Value = 115)]
        NET_F2KRMsgBackToRs = 115,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_F2KMsgDBLog", Value = 120)]
        NET_F2KMsgDBLog = 120,

        /// <summary>
        /// Here PLAYER_VAR is 121 and UPDATE_BATTLE_COUNT is 122. The corresponding NET_MSG_K2R
        /// members are 121 and 125, so the same-named pairs do not line up by number.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_F2K_PLAYER_VAR", Value = 121)]
        NET_F2K_PLAYER_VAR = 121,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_F2K_UPDATE_BATTLE_COUNT", Value = 122)]
        NET_F2K_UPDATE_BATTLE_COUNT = 122,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_F2K_PlayerInOutDoor", Value = 123)]
        NET_F2K_PlayerInOutDoor = 123
    }

    /// <summary>
    /// The numbers begin at 15, not at a low single digit as in NET_MSG_F2K and NET_MSG_K2R. The
    /// tail runs 110 to 114 without gaps.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NET_MSG_K2F")]
    public enum NET_MSG_K2F
    {
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_WorldChat_K2F", Value = 15)]
        NET_CCMsg_WorldChat_K2F = 15,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_RequestChatSoundID_K2F_Ret", Value = 16)]
        NET_CCMsg_RequestChatSoundID_K2F_Ret = 16,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgCreateFightRegionForPlayers", Value = 20)]
        NET_CCMsgCreateFightRegionForPlayers = 20,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgForwardingPlayerSwitchToFightServer", Value = 21)]
        NET_CCMsgForwardingPlayerSwitchToFightServer = 21,

        /// <summary>
        /// This is 22 rather than 20, unlike NET_F2KR_TransMsg in NET_MSG_F2K and NET_R2KF_TransMsg
        /// in NET_MSG_R2K.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2F_TransMsg", Value = 22)]
        NET_K2F_TransMsg = 22,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2FMsgCreateRegion", Value = 30)]
        NET_K2FMsgCreateRegion = 30,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2FPlayerFighterInfo", Value = 31)]
        NET_K2FPlayerFighterInfo = 31,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgRequestTeamOptToFS", Value = 32)]
        NET_CCMsgRequestTeamOptToFS = 32,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2FMsgActProto", Value = 33)]
        NET_K2FMsgActProto = 33,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2FMsgKeyMsgRet", Value = 110)]
        NET_K2FMsgKeyMsgRet = 110,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2FMsgPlayerOnlineInRS", Value = 111)]
        NET_K2FMsgPlayerOnlineInRS = 111,

        /// <summary>
        /// A member spelled the same way exists in NET_MSG_R2K at 116, and this one is 112. The
        /// ProtoEnum Name copies the spelling exactly. Protobuf names are case- and
        /// spelling-sensitive, so any lookup by name must use it as written.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgCreateDuoQiReginSeccess_K2F", Value = 112)]
        NET_CCMsgCreateDuoQiReginSeccess_K2F = 112,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2FMsgServerClose", Value = 113)]
        NET_K2FMsgServerClose = 113,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgDelOutDoorRegion_K2F", Value = 114)]
        NET_CCMsgDelOutDoorRegion_K2F = 114
    }

    /// <summary>
    /// This is the largest enum in the file. Its _Ret members pair by name with NET_MSG_R2K
    /// requests, but with different numbers. For example, NET_CCMsgRequestTeamListInfoToKF_Ret is
    /// 41 here, while NET_CCMsgRequestTeamListInfoToKF is 51 there. Mapping a request to its reply
    /// therefore takes a name match or an explicit table, not arithmetic on the value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NET_MSG_K2R")]
    public enum NET_MSG_K2R
    {
        /// <summary>
        /// The names at 5, 6 and 7 end in K2RAndK2F. They still belong only to NET_MSG_K2R, and
        /// NET_MSG_K2F has no members at those numbers.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_KuaFu_Chat_K2RAndK2F", Value = 5)]
        NET_CCMsg_KuaFu_Chat_K2RAndK2F = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_SysAnnouncement_K2RAndK2F", Value = 6)]
        NET_CCMsg_SysAnnouncement_K2RAndK2F = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_KuaFu_Chat_K2RAndK2F_BySystem", Value = 7)]
        NET_CCMsg_KuaFu_Chat_K2RAndK2F_BySystem = 7,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_RequestChatSoundID_K2R", Value = 10)]
        NET_CCMsg_RequestChatSoundID_K2R = 10,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_SysAnnouncement_K2R", Value = 11)]
        NET_CCMsg_SysAnnouncement_K2R = 11,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_SysAnnouncementToUnion", Value = 20)]
        NET_CCMsg_SysAnnouncementToUnion = 20,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2R_TransMsg", Value = 30)]
        NET_K2R_TransMsg = 30,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2RMsgKuaFuActRet", Value = 32)]
        NET_K2RMsgKuaFuActRet = 32,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2RMsgAddKuaFuPlayerRet", Value = 33)]
        NET_K2RMsgAddKuaFuPlayerRet = 33,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2RMsgActResult", Value = 34)]
        NET_K2RMsgActResult = 34,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2RMsgActProto", Value = 35)]
        NET_K2RMsgActProto = 35,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2RMsgOnlineState", Value = 36)]
        NET_K2RMsgOnlineState = 36,

        /// <summary>
        /// The team replies run 41 to 47 without gaps. Their request counterparts in NET_MSG_R2K
        /// sit at 51, 52 and 60 to 63, so the replies are not a fixed offset from the requests.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgRequestTeamListInfoToKF_Ret", Value = 41)]
        NET_CCMsgRequestTeamListInfoToKF_Ret = 41,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgUpdateTeamInfoToKF_Ret", Value = 42)]
        NET_CCMsgUpdateTeamInfoToKF_Ret = 42,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgRequestTeamOptToKF_Ret", Value = 43)]
        NET_CCMsgRequestTeamOptToKF_Ret = 43,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgOptInfo", Value = 44)]
        NET_CCMsgOptInfo = 44,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgRequestChangeOneTeamPlayerInfoToKF_Ret", Value = 45)]
        NET_CCMsgRequestChangeOneTeamPlayerInfoToKF_Ret = 45,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgRequestChangeOneTeamJoinInfoToKF_Ret", Value = 46)]
        NET_CCMsgRequestChangeOneTeamJoinInfoToKF_Ret = 46,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgTeamEnterFightReginTime", Value = 47)]
        NET_CCMsgTeamEnterFightReginTime = 47,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgDelGoods_K2R", Value = 50)]
        NET_CCMsgDelGoods_K2R = 50,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgDelRMB_K2R", Value = 51)]
        NET_CCMsgDelRMB_K2R = 51,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgPlayerEntertActRegion_K2R", Value = 52)]
        NET_CCMsgPlayerEntertActRegion_K2R = 52,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgPlayerExitActRegin_K2R", Value = 53)]
        NET_CCMsgPlayerExitActRegin_K2R = 53,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgUpdateAllDailyActRankList", Value = 60)]
        NET_CCMsgUpdateAllDailyActRankList = 60,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgUpdateOneDailyActRankList", Value = 61)]
        NET_CCMsgUpdateOneDailyActRankList = 61,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgDailyAcrRankOverRecord", Value = 62)]
        NET_CCMsgDailyAcrRankOverRecord = 62,

        /// <summary>
        /// The same-named NET_R2KMsgCreateVPlayer is 80 in NET_MSG_R2K, ten above this member's 70.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2RMsgCreateVPlayer", Value = 70)]
        NET_K2RMsgCreateVPlayer = 70,

        /// <summary>
        /// Lottery and mail replies occupy 80 to 84. Their NET_MSG_R2K requests are 85, 86 and 87,
        /// so here the reply numbers are lower than the request numbers.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgCreateLotteryTicketToKF_Ret", Value = 80)]
        NET_CCMsgCreateLotteryTicketToKF_Ret = 80,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgUpdataLotteryTicketTotalZuanShi", Value = 81)]
        NET_CCMsgUpdataLotteryTicketTotalZuanShi = 81,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgUpdateAllLotteryTicketData", Value = 82)]
        NET_CCMsgUpdateAllLotteryTicketData = 82,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgSysMailSendToPlayerToKF_Ret", Value = 83)]
        NET_CCMsgSysMailSendToPlayerToKF_Ret = 83,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgPersonalMailSendToPlayer2KF_Ret", Value = 84)]
        NET_CCMsgPersonalMailSendToPlayer2KF_Ret = 84,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2RMsgFriendSSProto", Value = 100)]
        NET_K2RMsgFriendSSProto = 100,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2RMsgFriendAllRSProto", Value = 101)]
        NET_K2RMsgFriendAllRSProto = 101,

        /// <summary>
        /// Begins the run from 110 to 114. 110 is the KeyMsgRet number shared with the other enums.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2RMsgKeyMsgRet", Value = 110)]
        NET_K2RMsgKeyMsgRet = 110,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2RMsgTwoSameServerID", Value = 111)]
        NET_K2RMsgTwoSameServerID = 111,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2RMsgUpdataAllOutDoorInfo", Value = 112)]
        NET_K2RMsgUpdataAllOutDoorInfo = 112,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2RMsgUpdataOneOutDoorInfo", Value = 113)]
        NET_K2RMsgUpdataOneOutDoorInfo = 113,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2RMsgRefreshRank", Value = 114)]
        NET_K2RMsgRefreshRank = 114,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2RMsgDBLog", Value = 120)]
        NET_K2RMsgDBLog = 120,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2R_PLAYER_VAR", Value = 121)]
        NET_K2R_PLAYER_VAR = 121,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2R_HERO_COMMENT", Value = 122)]
        NET_K2R_HERO_COMMENT = 122,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2R_ZengSong_TeQuanKa", Value = 123)]
        NET_K2R_ZengSong_TeQuanKa = 123,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2RMsgServerClose", Value = 124)]
        NET_K2RMsgServerClose = 124,

        /// <summary>
        /// This member is 125, the highest number in the enum. The 120 to 125 block has no gaps,
        /// and 115 to 119 are unused.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_K2R_UPDATE_BATTLE_COUNT", Value = 125)]
        NET_K2R_UPDATE_BATTLE_COUNT = 125
    }

    /// <summary>
    /// This enum has two members, 10 and 11. Its name-paired request enum, NET_MSG_R2LOGIN, has a
    /// single member, also at 10.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NET_MSG_LOGIN2R")]
    public enum NET_MSG_LOGIN2R
    {
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgCheckLoginRet", Value = 10)]
        NET_CMsgCheckLoginRet = 10,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgLoginServerClose", Value = 11)]
        NET_CMsgLoginServerClose = 11
    }

    /// <summary>
    /// The numbers begin with a block of 10, 11 and 12, then step by 10 up to 60. Several distinct
    /// messages each take their own ten-slot, leaving the numbers between them free.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NET_MSG_R2BILL")]
    public enum NET_MSG_R2BILL
    {
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgBillGetPayId", Value = 10)]
        NET_CMsgBillGetPayId = 10,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgBillSuccessDealPay", Value = 11)]
        NET_CMsgBillSuccessDealPay = 11,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgBillCheckPay", Value = 12)]
        NET_CMsgBillCheckPay = 12,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgGetTuiPayInfo", Value = 20)]
        NET_CMsgGetTuiPayInfo = 20,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgQQPayInfo", Value = 30)]
        NET_CMsgQQPayInfo = 30,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgApplePayInfo", Value = 40)]
        NET_CMsgApplePayInfo = 40,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgGooglePayInfo", Value = 50)]
        NET_CMsgGooglePayInfo = 50,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgServerClose", Value = 60)]
        NET_CMsgServerClose = 60
    }

    /// <summary>
    /// The numbers are 10, 20 to 22, and 30 to 31. Replies for the first four are named with Ret in
    /// NET_MSG_Centre2R. No member in this file has a Ret name for 30 or 31.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NET_MSG_R2Centre")]
    public enum NET_MSG_R2Centre
    {
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgCheckGiftPackKey", Value = 10)]
        NET_CMsgCheckGiftPackKey = 10,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgCheckAccount", Value = 20)]
        NET_CMsgCheckAccount = 20,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsg_Account_Check_JiHuoMa", Value = 21)]
        NET_CMsg_Account_Check_JiHuoMa = 21,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsg_Account_Check_IsJiHuo", Value = 22)]
        NET_CMsg_Account_Check_IsJiHuo = 22,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgRecordPlayerRoleThisServerID", Value = 30)]
        NET_CMsgRecordPlayerRoleThisServerID = 30,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgRecordPlayerRoleLastOnlineServerID", Value = 31)]
        NET_CMsgRecordPlayerRoleLastOnlineServerID = 31
    }

    /// <summary>
    /// Holds the same two numbers as NET_MSG_D2R's 110 and 120. The names differ only in the R2D
    /// prefix.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NET_MSG_R2D")]
    public enum NET_MSG_R2D
    {
        [global::ProtoBuf.ProtoEnum(Name = @"NET_R2DMsgKeyMsgRet", Value = 110)]
        NET_R2DMsgKeyMsgRet = 110,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_R2DMsgAHProto", Value = 120)]
        NET_R2DMsgAHProto = 120
    }

    /// <summary>
    /// This is the largest request-side enum. The numbers are grouped in blocks: 10 to 13, then 20,
    /// 40 to 42, 51 to 52, 60 to 63, 70 to 72, 80, 85 to 87, 100 to 101, 110, 115 to 116, and 120
    /// to 123.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NET_MSG_R2K")]
    public enum NET_MSG_R2K
    {
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_KuaFu_Chat_R2K", Value = 10)]
        NET_CCMsg_KuaFu_Chat_R2K = 10,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_SysAnnouncement_R2K", Value = 11)]
        NET_CCMsg_SysAnnouncement_R2K = 11,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_KuaFu_Chat_R2K_BySystem", Value = 12)]
        NET_CCMsg_KuaFu_Chat_R2K_BySystem = 12,

        /// <summary>
        /// Despite the Ret ending, this member sits in NET_MSG_R2K. The similarly named
        /// NET_CCMsg_RequestChatSoundID_K2F_Ret is in NET_MSG_K2F at 16, a different number.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsg_RequestChatSoundID_R2K_Ret", Value = 13)]
        NET_CCMsg_RequestChatSoundID_R2K_Ret = 13,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_R2KF_TransMsg", Value = 20)]
        NET_R2KF_TransMsg = 20,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_R2KMsgReqEnterAct", Value = 40)]
        NET_R2KMsgReqEnterAct = 40,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_R2KMsgFighterInfo", Value = 41)]
        NET_R2KMsgFighterInfo = 41,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_R2KMsgActProto", Value = 42)]
        NET_R2KMsgActProto = 42,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgRequestTeamListInfoToKF", Value = 51)]
        NET_CCMsgRequestTeamListInfoToKF = 51,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgUpdateTeamInfoToKF", Value = 52)]
        NET_CCMsgUpdateTeamInfoToKF = 52,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgRequestTeamOptToKF", Value = 60)]
        NET_CCMsgRequestTeamOptToKF = 60,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgOptInfoToKF", Value = 61)]
        NET_CCMsgOptInfoToKF = 61,

        /// <summary>
        /// This member's Name copies the NET_CCMSg capitalisation exactly. The same-named member at
        /// 63 does too, while the NET_MSG_K2R replies read NET_CCMsg. Because protobuf names are
        /// case-sensitive, a name-based match must keep this spelling.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMSgRequestChangeOneTeamPlayerInfoToKF", Value = 62)]
        NET_CCMSgRequestChangeOneTeamPlayerInfoToKF = 62,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMSgRequestChangeOneTeamJoinInfoToKF", Value = 63)]
        NET_CCMSgRequestChangeOneTeamJoinInfoToKF = 63,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgRequestEnterTeamFBToKF", Value = 70)]
        NET_CCMsgRequestEnterTeamFBToKF = 70,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgCheckIsInKF", Value = 71)]
        NET_CCMsgCheckIsInKF = 71,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgDailyActRankAddNewItem", Value = 72)]
        NET_CCMsgDailyActRankAddNewItem = 72,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_R2KMsgCreateVPlayer", Value = 80)]
        NET_R2KMsgCreateVPlayer = 80,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgCreateLotteryTicketToKF", Value = 85)]
        NET_CCMsgCreateLotteryTicketToKF = 85,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgSysMailSendToPlayerToKF", Value = 86)]
        NET_CCMsgSysMailSendToPlayerToKF = 86,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgPersonalMailSendToPlayer2KF", Value = 87)]
        NET_CCMsgPersonalMailSendToPlayer2KF = 87,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_R2KMsgFriendSSProto", Value = 100)]
        NET_R2KMsgFriendSSProto = 100,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_R2KMsgFriendAllRSProto", Value = 101)]
        NET_R2KMsgFriendAllRSProto = 101,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_R2KMsgKeyMsgRet", Value = 110)]
        NET_R2KMsgKeyMsgRet = 110,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_R2KMsgEnterOutDoor", Value = 115)]
        NET_R2KMsgEnterOutDoor = 115,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_CCMsgCreateDuoQiReginSeccess", Value = 116)]
        NET_CCMsgCreateDuoQiReginSeccess = 116,

        /// <summary>
        /// Starts the 120 to 123 block. 122 and 123 share their numbers with NET_K2R_HERO_COMMENT
        /// and NET_K2R_ZengSong_TeQuanKa in NET_MSG_K2R.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_R2KMsgOnlineInRS", Value = 120)]
        NET_R2KMsgOnlineInRS = 120,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_R2KMsgRankInfo", Value = 121)]
        NET_R2KMsgRankInfo = 121,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_R2K_HERO_COMMENT", Value = 122)]
        NET_R2K_HERO_COMMENT = 122,

        [global::ProtoBuf.ProtoEnum(Name = @"NET_R2K_ZengSong_TeQuanKa", Value = 123)]
        NET_R2K_ZengSong_TeQuanKa = 123
    }

    /// <summary>
    /// This enum has a single member, 10, which shares its number with NET_CMsgCheckLoginRet in
    /// NET_MSG_LOGIN2R. As elsewhere, 0 is unnamed, so default(NET_MSG_R2LOGIN) is not
    /// NET_CMsgCheckLogin.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NET_MSG_R2LOGIN")]
    public enum NET_MSG_R2LOGIN
    {
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgCheckLogin", Value = 10)]
        NET_CMsgCheckLogin = 10
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
