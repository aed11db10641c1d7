/*
 * Defines a protobuf-net enum that gives a fixed integer code to each message kind in this set, so
 * that a message's kind can be written to the wire as a number and mapped back to a named member
 * on the other side. Each member has an explicit C# value and a ProtoEnum attribute repeating the
 * same name and number; in each pair shown, the two numbers match. Codes are grouped into numeric
 * bands, with many gaps between bands and a few members declared out of numeric order. Because the
 * number, not the member name, is what travels, the integer values must stay in step with whatever
 * peer encodes or decodes these codes.
 */
using ProtoBuf;
namespace NetProto
{
	/// <summary>
	/// The contract Name gives the enum a fixed name when protobuf-net builds a schema from it,
	/// independent of the C# identifier. It has no effect on which integers are written for
	/// members; those come from the values below.
	/// </summary>
	[ProtoContract(Name = "NET_MSG_S2C")]
	public enum NET_MSG_S2C
	{
		/// <summary>
		/// The lowest band is 1 to 3, followed by an unnamed run from 4 to 9. The ProtoEnum Value
		/// is the number protobuf-net uses for the member; it is set equal to the C# value here, so
		/// writing NET_CSMSG_INIT produces 1 and reading 1 gives NET_CSMSG_INIT back. Changing
		/// either number on its own would make the attribute and the cast disagree.
		/// </summary>
		[ProtoEnum(Name="NET_CSMSG_INIT",Value=1)]
		NET_CSMSG_INIT = 1,
		[ProtoEnum(Name="NET_CSMSG_DISCONNECT",Value=2)]
		NET_CSMSG_DISCONNECT = 2,
		[ProtoEnum(Name="NET_CCMsgHeartBeat_Ret",Value=3)]
		NET_CCMsgHeartBeat_Ret = 3,
		/// <summary>
		/// Values jump by tens here: 10, then 20 to 22, then 30, then 41 and 42, leaving 11 to 19,
		/// 23 to 29 and 31 to 40 without members. A new member placed in one of these gaps must
		/// take a number the peer does not already use for something else, since the receiver only
		/// sees the integer.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsg_RequestAccountQoneInfo_Ret",Value=10)]
		NET_CCMsg_RequestAccountQoneInfo_Ret = 10,
		[ProtoEnum(Name="NET_CCMsg_RequestGiftPack_Ret",Value=20)]
		NET_CCMsg_RequestGiftPack_Ret = 20,
		[ProtoEnum(Name="NET_CCMsg_NotifyClient_Check_JiHuoMa",Value=21)]
		NET_CCMsg_NotifyClient_Check_JiHuoMa = 21,
		[ProtoEnum(Name="NET_CCMsg_Account_Check_JiHuoMa_RetFail",Value=22)]
		NET_CCMsg_Account_Check_JiHuoMa_RetFail = 22,
		[ProtoEnum(Name="NET_CCMsg_SysAnnouncement",Value=30)]
		NET_CCMsg_SysAnnouncement = 30,
		[ProtoEnum(Name="NET_CCMSG_S2C_DEBUG_OPEN",Value=41)]
		NET_CCMSG_S2C_DEBUG_OPEN = 41,
		[ProtoEnum(Name="NET_S2C_MigicNum",Value=42)]
		NET_S2C_MigicNum = 42,
		/// <summary>
		/// The band from 101 to 120 is contiguous: each integer from 101 through 120 has exactly
		/// one member. Inserting a member here means renumbering neighbours, which changes the wire
		/// codes of existing messages, so additions fit better at the end of a band or in an empty
		/// range.
		/// </summary>
		[ProtoEnum(Name="NET_CSMsgAccountEnterRet",Value=101)]
		NET_CSMsgAccountEnterRet = 101,
		[ProtoEnum(Name="NET_CSMsgQuestFirstEnterRegionRet",Value=102)]
		NET_CSMsgQuestFirstEnterRegionRet = 102,
		[ProtoEnum(Name="NET_CSMsgChangeRegionRet",Value=103)]
		NET_CSMsgChangeRegionRet = 103,
		[ProtoEnum(Name="NET_CSMsgAccountEnterCheckRet",Value=104)]
		NET_CSMsgAccountEnterCheckRet = 104,
		[ProtoEnum(Name="NET_S2CMsgRemotePlayer",Value=105)]
		NET_S2CMsgRemotePlayer = 105,
		[ProtoEnum(Name="NET_CSMsgAroundPlayer",Value=106)]
		NET_CSMsgAroundPlayer = 106,
		[ProtoEnum(Name="NET_S2CMsgPlayerPos",Value=107)]
		NET_S2CMsgPlayerPos = 107,
		[ProtoEnum(Name="NET_S2CMsgPlayerLeave",Value=108)]
		NET_S2CMsgPlayerLeave = 108,
		[ProtoEnum(Name="NET_CCMsgUpdateResID",Value=109)]
		NET_CCMsgUpdateResID = 109,
		[ProtoEnum(Name="NET_CSMsgSwitchToFightServerRegion",Value=110)]
		NET_CSMsgSwitchToFightServerRegion = 110,
		[ProtoEnum(Name="NET_CSMsgNotifyBackToRSMainCity",Value=111)]
		NET_CSMsgNotifyBackToRSMainCity = 111,
		[ProtoEnum(Name="NET_S2CMsgJiHuo",Value=112)]
		NET_S2CMsgJiHuo = 112,
		[ProtoEnum(Name="NET_SCMsgLevelLoadFinishRet",Value=113)]
		NET_SCMsgLevelLoadFinishRet = 113,
		[ProtoEnum(Name="NET_SCMsgIsReadyForFightRet",Value=114)]
		NET_SCMsgIsReadyForFightRet = 114,
		[ProtoEnum(Name="NET_SCMsgSyncFighterGuid",Value=115)]
		NET_SCMsgSyncFighterGuid = 115,
		[ProtoEnum(Name="NET_S2CMsgBlink",Value=116)]
		NET_S2CMsgBlink = 116,
		[ProtoEnum(Name="NET_S2CMsgShanXian",Value=117)]
		NET_S2CMsgShanXian = 117,
		[ProtoEnum(Name="NET_CSMsgSetTarget_Ret",Value=118)]
		NET_CSMsgSetTarget_Ret = 118,
		[ProtoEnum(Name="NET_S2CReConnectRegionInfo",Value=119)]
		NET_S2CReConnectRegionInfo = 119,
		[ProtoEnum(Name="NET_S2CMsgFollow",Value=120)]
		NET_S2CMsgFollow = 120,
		/// <summary>
		/// A small band of 150 to 152 follows, with 121 to 149 left without members. The member
		/// names keep the exact spelling of their ProtoEnum Name strings, including their
		/// capitalisation, because the Name is what a generated schema would show.
		/// </summary>
		[ProtoEnum(Name="NET_MsgWJDetailInfo",Value=150)]
		NET_MsgWJDetailInfo = 150,
		[ProtoEnum(Name="NET_MsgWJDetailInfoAndState",Value=151)]
		NET_MsgWJDetailInfoAndState = 151,
		[ProtoEnum(Name="NET_S2CMsgResChange",Value=152)]
		NET_S2CMsgResChange = 152,
		/// <summary>
		/// The 200 band runs 200 to 204, then a single member at 301 and another band starting at
		/// 401. Gaps such as 205 to 300 carry no members, so casting one of those integers to this
		/// enum gives an unnamed value rather than throwing.
		/// </summary>
		[ProtoEnum(Name="NET_SC2MsgFormationUse",Value=200)]
		NET_SC2MsgFormationUse = 200,
		[ProtoEnum(Name="NET_CSMsgFormation",Value=201)]
		NET_CSMsgFormation = 201,
		[ProtoEnum(Name="NET_CCMsgReBorn_Ret",Value=202)]
		NET_CCMsgReBorn_Ret = 202,
		[ProtoEnum(Name="NET_CCMsgCreateMonsterFromClient_Ret",Value=203)]
		NET_CCMsgCreateMonsterFromClient_Ret = 203,
		[ProtoEnum(Name="NET_CCMsgKillMonsterFromClient_Ret",Value=204)]
		NET_CCMsgKillMonsterFromClient_Ret = 204,
		[ProtoEnum(Name="NET_CSMsgUpdateGoodsCountByOriName",Value=301)]
		NET_CSMsgUpdateGoodsCountByOriName = 301,
		/// <summary>
		/// The 400s band is split into three short runs: 401 to 403, 410, 420 and 421, and 450 to
		/// 452. The spelling "Resouce" in two member names is part of both the identifier and the
		/// ProtoEnum Name, so any code or schema matching on names must use it exactly as written.
		/// </summary>
		[ProtoEnum(Name="NET_CSMsgFBInfo",Value=401)]
		NET_CSMsgFBInfo = 401,
		[ProtoEnum(Name="NET_CCMsgPrizeFBCapterBaoXiang_Ret",Value=402)]
		NET_CCMsgPrizeFBCapterBaoXiang_Ret = 402,
		[ProtoEnum(Name="NET_CCMsgPrizeFBClearanceBaoXiang_Ret",Value=403)]
		NET_CCMsgPrizeFBClearanceBaoXiang_Ret = 403,
		[ProtoEnum(Name="NET_CCMsgSaoDangResult",Value=410)]
		NET_CCMsgSaoDangResult = 410,
		[ProtoEnum(Name="NET_CCMsgClientIsMainAI",Value=420)]
		NET_CCMsgClientIsMainAI = 420,
		[ProtoEnum(Name="NET_CCMsgSyncMonsterInfo",Value=421)]
		NET_CCMsgSyncMonsterInfo = 421,
		[ProtoEnum(Name="NET_CCMsgResouceFBDataUpdate",Value=450)]
		NET_CCMsgResouceFBDataUpdate = 450,
		[ProtoEnum(Name="NET_CCMsgResouceFBExtAwards",Value=451)]
		NET_CCMsgResouceFBExtAwards = 451,
		[ProtoEnum(Name="NET_CCMsgRequestSaoDangResourceFB_Ret",Value=452)]
		NET_CCMsgRequestSaoDangResourceFB_Ret = 452,
		/// <summary>
		/// The 500 band starts at 501 and runs to 513, but 504 has no member: 503 is followed
		/// directly by 505. Enum.IsDefined(typeof(NET_MSG_S2C), 504) is therefore false, and a
		/// received 504 would not map to any name in this list.
		/// </summary>
		[ProtoEnum(Name="NET_CSMsgAttriUpdate",Value=501)]
		NET_CSMsgAttriUpdate = 501,
		[ProtoEnum(Name="NET_CSMsgWuJiangAttriUpdate",Value=502)]
		NET_CSMsgWuJiangAttriUpdate = 502,
		[ProtoEnum(Name="NET_CSMsgKengWeiAttriUpdate",Value=503)]
		NET_CSMsgKengWeiAttriUpdate = 503,
		[ProtoEnum(Name="NET_CSMsgKengWeiJinJieUnlockRet",Value=505)]
		NET_CSMsgKengWeiJinJieUnlockRet = 505,
		[ProtoEnum(Name="NET_CSMsgKengWeiJinJieRet",Value=506)]
		NET_CSMsgKengWeiJinJieRet = 506,
		[ProtoEnum(Name="NET_CSMsgBuyGoodsRet",Value=507)]
		NET_CSMsgBuyGoodsRet = 507,
		[ProtoEnum(Name="NET_CSMsgFightAttrUpdate",Value=508)]
		NET_CSMsgFightAttrUpdate = 508,
		[ProtoEnum(Name="NET_CSMsgKengWeiEquipmentUpdateAttr",Value=509)]
		NET_CSMsgKengWeiEquipmentUpdateAttr = 509,
		[ProtoEnum(Name="NET_CCMsgGetKengWeiInfo_Ret",Value=510)]
		NET_CCMsgGetKengWeiInfo_Ret = 510,
		[ProtoEnum(Name="NET_CCMsgEquipmentUpgradeAll_Ret",Value=511)]
		NET_CCMsgEquipmentUpgradeAll_Ret = 511,
		[ProtoEnum(Name="NET_CCMsgUpdateFightPower",Value=512)]
		NET_CCMsgUpdateFightPower = 512,
		[ProtoEnum(Name="NET_SCMsgUpdateWJFightPower",Value=513)]
		NET_SCMsgUpdateWJFightPower = 513,
		/// <summary>
		/// Single members and short runs follow in hundreds: 701, then 801 to 804, then 901. Each
		/// stands alone in its hundred, so the rest of those hundreds, such as 702 to 800, remain
		/// free of members in this enum.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgSellGoods_Ret",Value=701)]
		NET_CCMsgSellGoods_Ret = 701,
		[ProtoEnum(Name="NET_CCMsgChatToCli",Value=801)]
		NET_CCMsgChatToCli = 801,
		[ProtoEnum(Name="NET_CCMsgRequestChatSound_Ret",Value=802)]
		NET_CCMsgRequestChatSound_Ret = 802,
		[ProtoEnum(Name="NET_CCMsgChatRoomJoin",Value=803)]
		NET_CCMsgChatRoomJoin = 803,
		[ProtoEnum(Name="NET_CCMsgChatRoomCreate",Value=804)]
		NET_CCMsgChatRoomCreate = 804,
		[ProtoEnum(Name="NET_CCMsgReConnect_Ret",Value=901)]
		NET_CCMsgReConnect_Ret = 901,
		/// <summary>
		/// The 1001 to 1004 run is contiguous, and the 1101 to 1104 run that follows is too. Names
		/// in this area mix the prefixes NET_CCMsg, NET_SCMsg and NET_CSMsg; the prefix is not tied
		/// to a numeric range, so neither band nor prefix can be read off the other.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgResultFB_Ret",Value=1001)]
		NET_CCMsgResultFB_Ret = 1001,
		[ProtoEnum(Name="NET_CCMsgUpdateFBPlayTimeInfo",Value=1002)]
		NET_CCMsgUpdateFBPlayTimeInfo = 1002,
		[ProtoEnum(Name="NET_CCMsgUpdateRelicPlayTimeInfo",Value=1003)]
		NET_CCMsgUpdateRelicPlayTimeInfo = 1003,
		[ProtoEnum(Name="NET_SCMsgRequestCombatStatisticsInfo_Ret",Value=1004)]
		NET_SCMsgRequestCombatStatisticsInfo_Ret = 1004,
		[ProtoEnum(Name="NET_CCMsgRequestDailyTask_Ret",Value=1101)]
		NET_CCMsgRequestDailyTask_Ret = 1101,
		[ProtoEnum(Name="NET_CCMsgUpdateDailyTask",Value=1102)]
		NET_CCMsgUpdateDailyTask = 1102,
		[ProtoEnum(Name="NET_CCMsgRequestOnceTask_Ret",Value=1103)]
		NET_CCMsgRequestOnceTask_Ret = 1103,
		[ProtoEnum(Name="NET_CCMsgUpdateOnceTask",Value=1104)]
		NET_CCMsgUpdateOnceTask = 1104,
		/// <summary>
		/// The 1200 band runs 1201 to 1208 with 1206 absent: 1205 is followed by 1207. A member
		/// named NET_CCMsgAddWuJiang sits at 1204 inside this band, so band membership says nothing
		/// certain about a member's topic; only the explicit number ties a member to its code.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgRequestMail_Ret",Value=1201)]
		NET_CCMsgRequestMail_Ret = 1201,
		[ProtoEnum(Name="NET_CCMsgUpdateOneMail",Value=1202)]
		NET_CCMsgUpdateOneMail = 1202,
		[ProtoEnum(Name="NET_CCMsgDelOneMail",Value=1203)]
		NET_CCMsgDelOneMail = 1203,
		[ProtoEnum(Name="NET_CCMsgAddWuJiang",Value=1204)]
		NET_CCMsgAddWuJiang = 1204,
		[ProtoEnum(Name="NET_CCMsgNotifyNewMailToClient",Value=1205)]
		NET_CCMsgNotifyNewMailToClient = 1205,
		[ProtoEnum(Name="NET_SCMsgSendPersonalMail",Value=1207)]
		NET_SCMsgSendPersonalMail = 1207,
		[ProtoEnum(Name="NET_CCMsgUpdateOneMailHandleState",Value=1208)]
		NET_CCMsgUpdateOneMailHandleState = 1208,
		/// <summary>
		/// Three members occupy 1301 to 1303, then a lone member at 1401 and a run from 1410 to
		/// 1413. Nothing in the enum links these numbers to one another; consumers that group codes
		/// by range do so by their own convention, not by anything this type enforces.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgNotifyCreateRole",Value=1301)]
		NET_CCMsgNotifyCreateRole = 1301,
		[ProtoEnum(Name="NET_CCMsgRequestCreateRole_Ret",Value=1302)]
		NET_CCMsgRequestCreateRole_Ret = 1302,
		[ProtoEnum(Name="NET_CCMsgPersonalMailRet",Value=1303)]
		NET_CCMsgPersonalMailRet = 1303,
		[ProtoEnum(Name="NET_CCMsgInfoToCli",Value=1401)]
		NET_CCMsgInfoToCli = 1401,
		[ProtoEnum(Name="NET_CCMsgNotifyShopRefresh",Value=1410)]
		NET_CCMsgNotifyShopRefresh = 1410,
		[ProtoEnum(Name="NET_CCMsgUpdateOneShopInfo",Value=1411)]
		NET_CCMsgUpdateOneShopInfo = 1411,
		[ProtoEnum(Name="NET_CCMsgUpdateOneShopFieldSellOut",Value=1412)]
		NET_CCMsgUpdateOneShopFieldSellOut = 1412,
		[ProtoEnum(Name="NET_CCMsgResetOneShopFreeRefreshTime",Value=1413)]
		NET_CCMsgResetOneShopFreeRefreshTime = 1413,
		/// <summary>
		/// The 1450 run skips 1452: it goes 1450, 1451, then 1453. As with other gaps, a cast of
		/// 1452 produces an unnamed value whose ToString() is "1452".
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgRequestQianDaoInfo_Ret",Value=1450)]
		NET_CCMsgRequestQianDaoInfo_Ret = 1450,
		[ProtoEnum(Name="NET_CCMsgNotifyClientTipsQianDao",Value=1451)]
		NET_CCMsgNotifyClientTipsQianDao = 1451,
		[ProtoEnum(Name="NET_CCMsgPrizeQianDaoSuccess",Value=1453)]
		NET_CCMsgPrizeQianDaoSuccess = 1453,
		/// <summary>
		/// The 1500 band is the longest contiguous run in the enum, every integer from 1500 through
		/// 1532 having one member. The spellings "Bref", "Nodify" and "Jion" in some names are also
		/// their Name strings and must be matched as written.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgRequestUnionBrefInfo_Ret",Value=1500)]
		NET_CCMsgRequestUnionBrefInfo_Ret = 1500,
		[ProtoEnum(Name="NET_CCMsgRequestCreateUnion_Ret",Value=1501)]
		NET_CCMsgRequestCreateUnion_Ret = 1501,
		[ProtoEnum(Name="NET_CCMsgDestroyUnion_Ret",Value=1502)]
		NET_CCMsgDestroyUnion_Ret = 1502,
		[ProtoEnum(Name="NET_CCMsgRequestUnions_Ret",Value=1503)]
		NET_CCMsgRequestUnions_Ret = 1503,
		[ProtoEnum(Name="NET_CCMsgNotifyPlayerJoinInUnion_Ret",Value=1504)]
		NET_CCMsgNotifyPlayerJoinInUnion_Ret = 1504,
		[ProtoEnum(Name="NET_CCMsgNotifyUnionOwnerOrElderRequesterJoinInUnion_Ret",Value=1505)]
		NET_CCMsgNotifyUnionOwnerOrElderRequesterJoinInUnion_Ret = 1505,
		[ProtoEnum(Name="NET_CCMsgRequestUnionDetailInfo_Ret",Value=1506)]
		NET_CCMsgRequestUnionDetailInfo_Ret = 1506,
		[ProtoEnum(Name="NET_CCMsgGetUnionRequestPlayers_Ret",Value=1507)]
		NET_CCMsgGetUnionRequestPlayers_Ret = 1507,
		[ProtoEnum(Name="NET_CCMsgUnionJobUpdate",Value=1508)]
		NET_CCMsgUnionJobUpdate = 1508,
		[ProtoEnum(Name="NET_CCMsgQuitUnion_Ret",Value=1509)]
		NET_CCMsgQuitUnion_Ret = 1509,
		[ProtoEnum(Name="NET_CCMsgAppointElder_Ret",Value=1510)]
		NET_CCMsgAppointElder_Ret = 1510,
		[ProtoEnum(Name="NET_CCMsgNotifyUnionOwner",Value=1511)]
		NET_CCMsgNotifyUnionOwner = 1511,
		[ProtoEnum(Name="NET_CCMsgNotifyUnionTips",Value=1512)]
		NET_CCMsgNotifyUnionTips = 1512,
		[ProtoEnum(Name="NET_CCMsgRequestUnionPlayerResource_Ret",Value=1513)]
		NET_CCMsgRequestUnionPlayerResource_Ret = 1513,
		[ProtoEnum(Name="NET_CCMsgUpdateUnionAttri",Value=1514)]
		NET_CCMsgUpdateUnionAttri = 1514,
		[ProtoEnum(Name="NET_CCMsgRequestUnionMemberInfo_Ret",Value=1515)]
		NET_CCMsgRequestUnionMemberInfo_Ret = 1515,
		[ProtoEnum(Name="NET_CCMsgRequestUnionFightPowerRankList_Ret",Value=1516)]
		NET_CCMsgRequestUnionFightPowerRankList_Ret = 1516,
		[ProtoEnum(Name="NET_CCMsgRequestUnionBriefInfo_FightPower_Ret",Value=1517)]
		NET_CCMsgRequestUnionBriefInfo_FightPower_Ret = 1517,
		[ProtoEnum(Name="NET_CCMsgRequestUnionDonate_Ret",Value=1518)]
		NET_CCMsgRequestUnionDonate_Ret = 1518,
		[ProtoEnum(Name="NET_CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret",Value=1519)]
		NET_CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret = 1519,
		[ProtoEnum(Name="NET_SCMsgRequestSupport",Value=1520)]
		NET_SCMsgRequestSupport = 1520,
		[ProtoEnum(Name="NET_SCMsgSupport",Value=1521)]
		NET_SCMsgSupport = 1521,
		[ProtoEnum(Name="NET_SCMsgUnionBuildingLevelUp",Value=1522)]
		NET_SCMsgUnionBuildingLevelUp = 1522,
		[ProtoEnum(Name="NET_SCMsgUnionKickOut_Ret",Value=1523)]
		NET_SCMsgUnionKickOut_Ret = 1523,
		[ProtoEnum(Name="NET_SCMsgUnionLog",Value=1524)]
		NET_SCMsgUnionLog = 1524,
		[ProtoEnum(Name="NET_SCMsgUnionRequestSupportList_Ret",Value=1525)]
		NET_SCMsgUnionRequestSupportList_Ret = 1525,
		[ProtoEnum(Name="NET_CCMsgModifyUnionIcon_Ret",Value=1526)]
		NET_CCMsgModifyUnionIcon_Ret = 1526,
		[ProtoEnum(Name="NET_SCMsgNodifyDestroyUnion",Value=1527)]
		NET_SCMsgNodifyDestroyUnion = 1527,
		[ProtoEnum(Name="NET_SCMsgGetUnionBuildingList_Ret",Value=1528)]
		NET_SCMsgGetUnionBuildingList_Ret = 1528,
		[ProtoEnum(Name="NET_SCMsgRequestUnionLog_Ret",Value=1529)]
		NET_SCMsgRequestUnionLog_Ret = 1529,
		[ProtoEnum(Name="NET_SCMsgModifyUnionNotice_Ret",Value=1530)]
		NET_SCMsgModifyUnionNotice_Ret = 1530,
		[ProtoEnum(Name="NET_SCMsgUnionRecruitMember_Ret",Value=1531)]
		NET_SCMsgUnionRecruitMember_Ret = 1531,
		[ProtoEnum(Name="NET_S2CMsgInviteJionUnion",Value=1532)]
		NET_S2CMsgInviteJionUnion = 1532,
		/// <summary>
		/// After 1532 comes a short run at 1601 and 1602, then 1650 to 1652 and a lone 1701.
		/// Neighbouring codes in these short runs follow the same explicit-number rule as
		/// everywhere else, so their relative order in the source has no effect on their values.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgModifyRoleName_Ret",Value=1601)]
		NET_CCMsgModifyRoleName_Ret = 1601,
		[ProtoEnum(Name="NET_CCMsgUpdatePlayerRoleName",Value=1602)]
		NET_CCMsgUpdatePlayerRoleName = 1602,
		[ProtoEnum(Name="NET_CCMsgRequestDrawBaoXiangRet",Value=1650)]
		NET_CCMsgRequestDrawBaoXiangRet = 1650,
		[ProtoEnum(Name="NET_CCPlayerDrawBaoXiangUpdate",Value=1651)]
		NET_CCPlayerDrawBaoXiangUpdate = 1651,
		[ProtoEnum(Name="NET_CCMsgRequestXSSJBaoXiangRet",Value=1652)]
		NET_CCMsgRequestXSSJBaoXiangRet = 1652,
		[ProtoEnum(Name="NET_CCMsgRestoreTiLiByNormal",Value=1701)]
		NET_CCMsgRestoreTiLiByNormal = 1701,
		/// <summary>
		/// The 1751 band runs to 1798 with two holes: 1765 has no member (1764 is followed by 1766)
		/// and neither has 1768 (1767 is followed by 1769). Any lookup table or switch built over
		/// this band must allow for those two missing integers rather than assume a continuous
		/// range.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgUpdateActivityStatus",Value=1751)]
		NET_CCMsgUpdateActivityStatus = 1751,
		[ProtoEnum(Name="NET_CCMsgRequest7DayQianDaoRet",Value=1752)]
		NET_CCMsgRequest7DayQianDaoRet = 1752,
		[ProtoEnum(Name="NET_CCMsgRequestAwardTiLiRet",Value=1753)]
		NET_CCMsgRequestAwardTiLiRet = 1753,
		[ProtoEnum(Name="NET_CCMsgRequestAward3DayChongZhi_Ret",Value=1754)]
		NET_CCMsgRequestAward3DayChongZhi_Ret = 1754,
		[ProtoEnum(Name="NET_CCMsgRequestQuanFuXianGouLiBaoInfo_Ret",Value=1755)]
		NET_CCMsgRequestQuanFuXianGouLiBaoInfo_Ret = 1755,
		[ProtoEnum(Name="NET_CCMsgBuyQuanFuXianGouLiBao_Ret",Value=1756)]
		NET_CCMsgBuyQuanFuXianGouLiBao_Ret = 1756,
		[ProtoEnum(Name="NET_CCMsgRequestXianShiDuiHuanInfo_Ret",Value=1757)]
		NET_CCMsgRequestXianShiDuiHuanInfo_Ret = 1757,
		[ProtoEnum(Name="NET_CCMsgBuyXianShiDuiHuanItem_Ret",Value=1758)]
		NET_CCMsgBuyXianShiDuiHuanItem_Ret = 1758,
		[ProtoEnum(Name="NET_CCMsgQueryVIPGiftInfo_Ret",Value=1759)]
		NET_CCMsgQueryVIPGiftInfo_Ret = 1759,
		[ProtoEnum(Name="NET_CCMsgBuyVIPGift_Ret",Value=1760)]
		NET_CCMsgBuyVIPGift_Ret = 1760,
		[ProtoEnum(Name="NET_CCMsgQueryDailyChongZhiAwardInfo_Ret",Value=1761)]
		NET_CCMsgQueryDailyChongZhiAwardInfo_Ret = 1761,
		[ProtoEnum(Name="NET_CCMsgAwardDailyChongZhiAward_Ret",Value=1762)]
		NET_CCMsgAwardDailyChongZhiAward_Ret = 1762,
		[ProtoEnum(Name="NET_CCMsgQueryDailyUseZuanShiAwardInfo_Ret",Value=1763)]
		NET_CCMsgQueryDailyUseZuanShiAwardInfo_Ret = 1763,
		[ProtoEnum(Name="NET_CCMsgAwardDailyUseZuanShiAward_Ret",Value=1764)]
		NET_CCMsgAwardDailyUseZuanShiAward_Ret = 1764,
		[ProtoEnum(Name="NET_CCMsgRequest3DayChongZhiConfigInfo_Ret",Value=1766)]
		NET_CCMsgRequest3DayChongZhiConfigInfo_Ret = 1766,
		[ProtoEnum(Name="NET_CCMsgQueryVIPGiftConfigInfo_Ret",Value=1767)]
		NET_CCMsgQueryVIPGiftConfigInfo_Ret = 1767,
		[ProtoEnum(Name="NET_CCMsgQuerySingleChognZhiInfo_Ret",Value=1769)]
		NET_CCMsgQuerySingleChognZhiInfo_Ret = 1769,
		[ProtoEnum(Name="NET_CCMsgAwardSingleChognZhi_Ret",Value=1770)]
		NET_CCMsgAwardSingleChognZhi_Ret = 1770,
		[ProtoEnum(Name="NET_CCMsgTimePayActiveAward_Ret",Value=1771)]
		NET_CCMsgTimePayActiveAward_Ret = 1771,
		[ProtoEnum(Name="NET_CCMsgTimePayActiveAwardInfo_Ret",Value=1772)]
		NET_CCMsgTimePayActiveAwardInfo_Ret = 1772,
		[ProtoEnum(Name="NET_CCMsgTimeDayPayActiveAward_Ret",Value=1773)]
		NET_CCMsgTimeDayPayActiveAward_Ret = 1773,
		[ProtoEnum(Name="NET_CCMsgTimeDayPayActiveAwardInfo_Ret",Value=1774)]
		NET_CCMsgTimeDayPayActiveAwardInfo_Ret = 1774,
		[ProtoEnum(Name="NET_CCMsgTimeVipActivityAward_Ret",Value=1775)]
		NET_CCMsgTimeVipActivityAward_Ret = 1775,
		[ProtoEnum(Name="NET_CCMsgTimeVipActivityAwardInfo_Ret",Value=1776)]
		NET_CCMsgTimeVipActivityAwardInfo_Ret = 1776,
		[ProtoEnum(Name="NET_CCMsgTimeLimitBuyActivityAward_Ret",Value=1777)]
		NET_CCMsgTimeLimitBuyActivityAward_Ret = 1777,
		[ProtoEnum(Name="NET_CCMsgTimeLimitBuyActivityAwardInfo_Ret",Value=1778)]
		NET_CCMsgTimeLimitBuyActivityAwardInfo_Ret = 1778,
		[ProtoEnum(Name="NET_CCMsgTimeLimitBuyActivityBuyGoods_Ret",Value=1779)]
		NET_CCMsgTimeLimitBuyActivityBuyGoods_Ret = 1779,
		/// <summary>
		/// The spelling "Acticity" in the two members at 1780 and 1781 differs from "Activity" used
		/// by their neighbours; both the identifiers and the Name strings use it, so name-based
		/// matching must keep it.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgTimePayActicityRank",Value=1780)]
		NET_CCMsgTimePayActicityRank = 1780,
		[ProtoEnum(Name="NET_CCMsgTimeChargeActicityRank",Value=1781)]
		NET_CCMsgTimeChargeActicityRank = 1781,
		[ProtoEnum(Name="NET_CCMsgKaiFuBuyFoundRet",Value=1782)]
		NET_CCMsgKaiFuBuyFoundRet = 1782,
		[ProtoEnum(Name="NET_CCMsgKaiFuFoundGetAwardRet",Value=1783)]
		NET_CCMsgKaiFuFoundGetAwardRet = 1783,
		[ProtoEnum(Name="NET_CCMsgKaiFuFoundTableInfoRet",Value=1784)]
		NET_CCMsgKaiFuFoundTableInfoRet = 1784,
		[ProtoEnum(Name="NET_CCMsgDengJiAwardInfoRet",Value=1785)]
		NET_CCMsgDengJiAwardInfoRet = 1785,
		[ProtoEnum(Name="NET_CCMsgGetDengJiAwardRet",Value=1786)]
		NET_CCMsgGetDengJiAwardRet = 1786,
		[ProtoEnum(Name="NET_CCMsgTimeWujiangActivityAwardInfo_Ret",Value=1787)]
		NET_CCMsgTimeWujiangActivityAwardInfo_Ret = 1787,
		[ProtoEnum(Name="NET_CCMsgTimeWujiangActivityAward_Ret",Value=1788)]
		NET_CCMsgTimeWujiangActivityAward_Ret = 1788,
		[ProtoEnum(Name="NET_CCMsgTimeRankPayActivityAwardInfo_Ret",Value=1789)]
		NET_CCMsgTimeRankPayActivityAwardInfo_Ret = 1789,
		[ProtoEnum(Name="NET_CCMsgTimeRankChargeActivityAwardInfo_Ret",Value=1790)]
		NET_CCMsgTimeRankChargeActivityAwardInfo_Ret = 1790,
		[ProtoEnum(Name="NET_CCMsgTimeOptionalChargeActivityAwardInfo_Ret",Value=1791)]
		NET_CCMsgTimeOptionalChargeActivityAwardInfo_Ret = 1791,
		[ProtoEnum(Name="NET_CCMsgTimeOptionalChargeActivityAward_Ret",Value=1792)]
		NET_CCMsgTimeOptionalChargeActivityAward_Ret = 1792,
		[ProtoEnum(Name="NET_CCMsgTimeOptionalPayActivityAwardInfo_Ret",Value=1793)]
		NET_CCMsgTimeOptionalPayActivityAwardInfo_Ret = 1793,
		[ProtoEnum(Name="NET_CCMsgTimeOptionalPayActivityAward_Ret",Value=1794)]
		NET_CCMsgTimeOptionalPayActivityAward_Ret = 1794,
		[ProtoEnum(Name="NET_CCMsgRequestTimePayActivityRankList_Ret",Value=1795)]
		NET_CCMsgRequestTimePayActivityRankList_Ret = 1795,
		[ProtoEnum(Name="NET_CCMsgRequestTimeChargeActivityRankList_Ret",Value=1796)]
		NET_CCMsgRequestTimeChargeActivityRankList_Ret = 1796,
		[ProtoEnum(Name="NET_CCMsgTimeConsumeActiveAward_Ret",Value=1797)]
		NET_CCMsgTimeConsumeActiveAward_Ret = 1797,
		[ProtoEnum(Name="NET_CCMsgTimeConsumeActiveAwardInfo_Ret",Value=1798)]
		NET_CCMsgTimeConsumeActiveAwardInfo_Ret = 1798,
		/// <summary>
		/// Codes move to 1850 to 1853, then 1901 to 1903, 1910, and 1950 to 1951. Runs in this
		/// stretch are contiguous within themselves but separated by wide gaps, such as 1854 to
		/// 1900.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgBuyTiLi_Ret",Value=1850)]
		NET_CCMsgBuyTiLi_Ret = 1850,
		[ProtoEnum(Name="NET_CCMsgResetBuyTiLiToday",Value=1851)]
		NET_CCMsgResetBuyTiLiToday = 1851,
		[ProtoEnum(Name="NET_CCMsgResetBuyJinBiToday",Value=1852)]
		NET_CCMsgResetBuyJinBiToday = 1852,
		[ProtoEnum(Name="NET_CCMsgBuyJinBi_Ret",Value=1853)]
		NET_CCMsgBuyJinBi_Ret = 1853,
		[ProtoEnum(Name="NET_S2CRankListInfo",Value=1901)]
		NET_S2CRankListInfo = 1901,
		[ProtoEnum(Name="NET_CCMsgRemotePlayerBreifInfo",Value=1902)]
		NET_CCMsgRemotePlayerBreifInfo = 1902,
		[ProtoEnum(Name="NET_CCMsgRemotePlayerWuJiangDetail",Value=1903)]
		NET_CCMsgRemotePlayerWuJiangDetail = 1903,
		[ProtoEnum(Name="NET_CCMsgPrizeSecondLoginDayWJ_Ret",Value=1910)]
		NET_CCMsgPrizeSecondLoginDayWJ_Ret = 1910,
		[ProtoEnum(Name="NET_CCMsgPriceVIPLevelAward_Ret",Value=1950)]
		NET_CCMsgPriceVIPLevelAward_Ret = 1950,
		[ProtoEnum(Name="NET_CCMsgUpdateUserPayInfo",Value=1951)]
		NET_CCMsgUpdateUserPayInfo = 1951,
		/// <summary>
		/// The 2000 band has 2001, then 2003 to 2005 (2002 has no member), then 2010 to 2012 and
		/// 2050 to 2051. Four more members in the 2664 to 2667 range are declared much further
		/// down, after 3663; by value they fall between 2051 and 3001.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgFight_S2C_Sync_Pack",Value=2001)]
		NET_CCMsgFight_S2C_Sync_Pack = 2001,
		[ProtoEnum(Name="NET_CCMsgIsReadyForFightRet",Value=2003)]
		NET_CCMsgIsReadyForFightRet = 2003,
		[ProtoEnum(Name="NET_CCMsgCommonRet",Value=2004)]
		NET_CCMsgCommonRet = 2004,
		[ProtoEnum(Name="NET_SCMsgRealTimePVPEntityPhyUpdate_Ret",Value=2005)]
		NET_SCMsgRealTimePVPEntityPhyUpdate_Ret = 2005,
		[ProtoEnum(Name="NET_CCMsgSdkPayIdAsk_Ret",Value=2010)]
		NET_CCMsgSdkPayIdAsk_Ret = 2010,
		[ProtoEnum(Name="NET_CCMsgSdkPayResultCheck_Ret",Value=2011)]
		NET_CCMsgSdkPayResultCheck_Ret = 2011,
		[ProtoEnum(Name="NET_CCMsgBuyRMBGoodsPaySuc",Value=2012)]
		NET_CCMsgBuyRMBGoodsPaySuc = 2012,
		[ProtoEnum(Name="NET_CCMsgOpenBaoXiang_Ret",Value=2050)]
		NET_CCMsgOpenBaoXiang_Ret = 2050,
		[ProtoEnum(Name="NET_CCMsgAskQQPayInfo",Value=2051)]
		NET_CCMsgAskQQPayInfo = 2051,
		/// <summary>
		/// The 3000 band begins with contiguous runs at 3001 to 3004, 3010 and 3011, and 3020 to
		/// 3023. From here the values in declaration order rise steadily until 3663, where the
		/// sequence drops back to 2664.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgUpdateLTSJInfo",Value=3001)]
		NET_CCMsgUpdateLTSJInfo = 3001,
		[ProtoEnum(Name="NET_CCMsgUpdateLTSJPrize",Value=3002)]
		NET_CCMsgUpdateLTSJPrize = 3002,
		[ProtoEnum(Name="NET_CCMsgUpdateLTSJExp",Value=3003)]
		NET_CCMsgUpdateLTSJExp = 3003,
		[ProtoEnum(Name="NET_CCMsgUpdateLTSJBaoXiangState",Value=3004)]
		NET_CCMsgUpdateLTSJBaoXiangState = 3004,
		[ProtoEnum(Name="NET_CCMsgGiveApplePayInfo_Ret",Value=3010)]
		NET_CCMsgGiveApplePayInfo_Ret = 3010,
		[ProtoEnum(Name="NET_CCMsgGiveGooglePayInfo_Ret",Value=3011)]
		NET_CCMsgGiveGooglePayInfo_Ret = 3011,
		[ProtoEnum(Name="NET_CCMsgTeQuanCardInfo",Value=3020)]
		NET_CCMsgTeQuanCardInfo = 3020,
		[ProtoEnum(Name="NET_CCMsgBuyTeQuanCardAward",Value=3021)]
		NET_CCMsgBuyTeQuanCardAward = 3021,
		[ProtoEnum(Name="NET_CCMsgAwardToDayTeQuanCard_Ret",Value=3022)]
		NET_CCMsgAwardToDayTeQuanCard_Ret = 3022,
		[ProtoEnum(Name="NET_CCMsgAwardToDayZhiZunCard_Ret",Value=3023)]
		NET_CCMsgAwardToDayZhiZunCard_Ret = 3023,
		/// <summary>
		/// Further short runs follow at 3100 to 3103, 3110 and 3111, 3201 to 3203, 3210 and 3211,
		/// 3250, 3301 and 3302, and 3310 and 3311. Each run leaves the rest of its ten or hundred
		/// unoccupied, which is where related new codes can be placed without renumbering.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgUpdateLTExchangeInfo",Value=3100)]
		NET_CCMsgUpdateLTExchangeInfo = 3100,
		[ProtoEnum(Name="NET_CCMsgLTExchangeLotteryRet",Value=3101)]
		NET_CCMsgLTExchangeLotteryRet = 3101,
		[ProtoEnum(Name="NET_CCMsgLTExchangeRankRet",Value=3102)]
		NET_CCMsgLTExchangeRankRet = 3102,
		[ProtoEnum(Name="NET_CCMsgLTExchangeGoodsRet",Value=3103)]
		NET_CCMsgLTExchangeGoodsRet = 3103,
		[ProtoEnum(Name="NET_CCMsgPostRoleState",Value=3110)]
		NET_CCMsgPostRoleState = 3110,
		[ProtoEnum(Name="NET_CCMsgNotifySdkActInfo_Ret",Value=3111)]
		NET_CCMsgNotifySdkActInfo_Ret = 3111,
		[ProtoEnum(Name="NET_CCMsgUpdateMagicBoxInfo",Value=3201)]
		NET_CCMsgUpdateMagicBoxInfo = 3201,
		[ProtoEnum(Name="NET_CCMsgGiveMagicBoxPrizeInfo",Value=3202)]
		NET_CCMsgGiveMagicBoxPrizeInfo = 3202,
		[ProtoEnum(Name="NET_CCMsgRequestMagicBoxXiPai_Ret",Value=3203)]
		NET_CCMsgRequestMagicBoxXiPai_Ret = 3203,
		[ProtoEnum(Name="NET_CCMsgRequestExchangeGoodsInfo_Ret",Value=3210)]
		NET_CCMsgRequestExchangeGoodsInfo_Ret = 3210,
		[ProtoEnum(Name="NET_CCMsgRequestExchangeGoods_Ret",Value=3211)]
		NET_CCMsgRequestExchangeGoods_Ret = 3211,
		[ProtoEnum(Name="NET_CCMsgNofiyDaTingEffect",Value=3250)]
		NET_CCMsgNofiyDaTingEffect = 3250,
		[ProtoEnum(Name="NET_CCMsgDoubleChargeCard",Value=3301)]
		NET_CCMsgDoubleChargeCard = 3301,
		[ProtoEnum(Name="NET_CCMsgPopDoubleChargeCard",Value=3302)]
		NET_CCMsgPopDoubleChargeCard = 3302,
		[ProtoEnum(Name="NET_CCMsgUpdateFirstEnterActivityInfo",Value=3310)]
		NET_CCMsgUpdateFirstEnterActivityInfo = 3310,
		[ProtoEnum(Name="NET_CCMsgRequestFirstEnterActivityBuy_Ret",Value=3311)]
		NET_CCMsgRequestFirstEnterActivityBuy_Ret = 3311,
		/// <summary>
		/// The 3400s hold 3401 and 3402, then a contiguous run from 3450 to 3456, then 3501 and
		/// 3502 and 3601 to 3603. The members at 3455 and 3456 are not obviously related by name to
		/// those before them; only the number binds each one.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgRequestJJCQieCuoRealTime_Ret",Value=3401)]
		NET_CCMsgRequestJJCQieCuoRealTime_Ret = 3401,
		[ProtoEnum(Name="NET_CCMsgQieCuoJJCRealFightTargetDetailInfoRealTimePvP",Value=3402)]
		NET_CCMsgQieCuoJJCRealFightTargetDetailInfoRealTimePvP = 3402,
		[ProtoEnum(Name="NET_CCMsgUpdateOneRelicBaseInfo",Value=3450)]
		NET_CCMsgUpdateOneRelicBaseInfo = 3450,
		[ProtoEnum(Name="NET_CCMsgRequestTeamOpt_Ret",Value=3451)]
		NET_CCMsgRequestTeamOpt_Ret = 3451,
		[ProtoEnum(Name="NET_CCMsgUpdateTeamList",Value=3452)]
		NET_CCMsgUpdateTeamList = 3452,
		[ProtoEnum(Name="NET_CCMsgChangeOneTeamPlayerInfoToClient",Value=3453)]
		NET_CCMsgChangeOneTeamPlayerInfoToClient = 3453,
		[ProtoEnum(Name="NET_CCMsgChangeOneTeamJoinInfoToClient",Value=3454)]
		NET_CCMsgChangeOneTeamJoinInfoToClient = 3454,
		[ProtoEnum(Name="NET_CCMsgKFToRSSessionClose",Value=3455)]
		NET_CCMsgKFToRSSessionClose = 3455,
		[ProtoEnum(Name="NET_CCMsgUpdateUnionMembersBaseInfo",Value=3456)]
		NET_CCMsgUpdateUnionMembersBaseInfo = 3456,
		[ProtoEnum(Name="NET_CCMsgRequestOpenCardBaoXiang_Ret",Value=3501)]
		NET_CCMsgRequestOpenCardBaoXiang_Ret = 3501,
		[ProtoEnum(Name="NET_CCPlayerCardBaoXiangUpdate",Value=3502)]
		NET_CCPlayerCardBaoXiangUpdate = 3502,
		[ProtoEnum(Name="NET_CCMsgUpdateWuJiangProperty",Value=3601)]
		NET_CCMsgUpdateWuJiangProperty = 3601,
		[ProtoEnum(Name="NET_CSMsgTeamFBInfo",Value=3602)]
		NET_CSMsgTeamFBInfo = 3602,
		[ProtoEnum(Name="NET_CSMsgPlayerEnterTeamFB",Value=3603)]
		NET_CSMsgPlayerEnterTeamFB = 3603,
		/// <summary>
		/// The 3650 band runs contiguously from 3650 to 3663 in declaration order. The next four
		/// members drop to 2664 through 2667, so declaration order and numeric order part ways
		/// here.
		/// </summary>
		[ProtoEnum(Name="NET_S2CMsgFriendAddReqList",Value=3650)]
		NET_S2CMsgFriendAddReqList = 3650,
		[ProtoEnum(Name="NET_S2CMsgFriendDelReqList",Value=3651)]
		NET_S2CMsgFriendDelReqList = 3651,
		[ProtoEnum(Name="NET_S2CMsgFriendAdd",Value=3652)]
		NET_S2CMsgFriendAdd = 3652,
		[ProtoEnum(Name="NET_S2CMsgFriendDel",Value=3653)]
		NET_S2CMsgFriendDel = 3653,
		[ProtoEnum(Name="NET_S2CMsgBlackFriendAdd",Value=3654)]
		NET_S2CMsgBlackFriendAdd = 3654,
		[ProtoEnum(Name="NET_S2CMsgBlackFriendDel",Value=3655)]
		NET_S2CMsgBlackFriendDel = 3655,
		[ProtoEnum(Name="NET_S2CMsgTeamateFriendAdd",Value=3656)]
		NET_S2CMsgTeamateFriendAdd = 3656,
		[ProtoEnum(Name="NET_S2CMsgTeamateFriendDel",Value=3657)]
		NET_S2CMsgTeamateFriendDel = 3657,
		[ProtoEnum(Name="NET_S2CMsgStrangerFriendAdd",Value=3658)]
		NET_S2CMsgStrangerFriendAdd = 3658,
		[ProtoEnum(Name="NET_S2CMsgStrangerFriendDel",Value=3659)]
		NET_S2CMsgStrangerFriendDel = 3659,
		[ProtoEnum(Name="NET_S2CMsgFriendFindPlayer",Value=3660)]
		NET_S2CMsgFriendFindPlayer = 3660,
		[ProtoEnum(Name="NET_S2CMsgFriendGetPlayerInfo",Value=3661)]
		NET_S2CMsgFriendGetPlayerInfo = 3661,
		[ProtoEnum(Name="NET_S2CMsgFriendUpdate",Value=3662)]
		NET_S2CMsgFriendUpdate = 3662,
		[ProtoEnum(Name="NET_S2CMsgReqQieCuo",Value=3663)]
		NET_S2CMsgReqQieCuo = 3663,
		/// <summary>
		/// This value, 2664, is lower than the 3663 declared just above it. Because every member
		/// sets its value explicitly, declaration position has no effect on the number.
		/// Enum.GetValues returns members sorted by value, not by declaration, so it lists 2664 to
		/// 2667 between 2051 and 3001. Code that walks GetValues and expects source order would see
		/// these four earlier.
		/// </summary>
		[ProtoEnum(Name="NET_S2CMsgQieCuoReady",Value=2664)]
		NET_S2CMsgQieCuoReady = 2664,
		[ProtoEnum(Name="NET_S2CMsgAddVirtualTeamate",Value=2665)]
		NET_S2CMsgAddVirtualTeamate = 2665,
		[ProtoEnum(Name="NET_S2CMsgDelVirtualTeamate",Value=2666)]
		NET_S2CMsgDelVirtualTeamate = 2666,
		[ProtoEnum(Name="NET_S2CMsgCancelQieCuo",Value=2667)]
		NET_S2CMsgCancelQieCuo = 2667,
		/// <summary>
		/// Values resume ascending at 3690, then 3695 to 3697. These sit after the 2664 run in the
		/// source but above 3663 in value, so by number they continue directly on from the 3650
		/// band.
		/// </summary>
		[ProtoEnum(Name="NET_S2CMsgAHProto",Value=3690)]
		NET_S2CMsgAHProto = 3690,
		[ProtoEnum(Name="NET_S2CMsgShopInfo",Value=3695)]
		NET_S2CMsgShopInfo = 3695,
		[ProtoEnum(Name="NET_S2CMsgBuyRet",Value=3696)]
		NET_S2CMsgBuyRet = 3696,
		[ProtoEnum(Name="NET_S2CMsgShopDateReset",Value=3697)]
		NET_S2CMsgShopDateReset = 3697,
		/// <summary>
		/// Two more runs follow: 3701 to 3707, which is contiguous, and a single member at 3802.
		/// The spellings "Acr" and "DAily" in names here are part of the Name strings as well.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgUpdateDailyActShopGoods",Value=3701)]
		NET_CCMsgUpdateDailyActShopGoods = 3701,
		[ProtoEnum(Name="NET_CCMsgDailyAcrRankOverRecordToClient",Value=3702)]
		NET_CCMsgDailyAcrRankOverRecordToClient = 3702,
		[ProtoEnum(Name="NET_CCMsgRequestDailyActRankList_Ret",Value=3703)]
		NET_CCMsgRequestDailyActRankList_Ret = 3703,
		[ProtoEnum(Name="NET_CCMsgUpdateDailyActPrizeState",Value=3704)]
		NET_CCMsgUpdateDailyActPrizeState = 3704,
		[ProtoEnum(Name="NET_CCMsgResultDailyActRegion_Ret",Value=3705)]
		NET_CCMsgResultDailyActRegion_Ret = 3705,
		[ProtoEnum(Name="NET_CCMsgRequestDAilyActType_Ret",Value=3706)]
		NET_CCMsgRequestDAilyActType_Ret = 3706,
		[ProtoEnum(Name="NET_CCMsgUpdateAllDailyActShopGoods",Value=3707)]
		NET_CCMsgUpdateAllDailyActShopGoods = 3707,
		[ProtoEnum(Name="NET_CCMsgRequestDrawRewardPlayerInfo_Ret",Value=3802)]
		NET_CCMsgRequestDrawRewardPlayerInfo_Ret = 3802,
		/// <summary>
		/// The four members at 3851 to 3854 use a lower-case "request" after the prefix, unlike
		/// most names; identifiers and Name strings agree on that casing, so lookups by name are
		/// case-sensitive for them.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgrequestFuWenPowOpt_Ret",Value=3851)]
		NET_CCMsgrequestFuWenPowOpt_Ret = 3851,
		[ProtoEnum(Name="NET_CCMsgrequestFuWenLevelup_Ret",Value=3852)]
		NET_CCMsgrequestFuWenLevelup_Ret = 3852,
		[ProtoEnum(Name="NET_CCMsgrequestFuWenPowSpeedUp_Ret",Value=3853)]
		NET_CCMsgrequestFuWenPowSpeedUp_Ret = 3853,
		[ProtoEnum(Name="NET_CCMsgrequestUnionBeHelperList_Ret",Value=3854)]
		NET_CCMsgrequestUnionBeHelperList_Ret = 3854,
		/// <summary>
		/// The 4000 pair is followed by a jump to 6350, leaving 4002 to 6349 free of members. The
		/// 6350 to 6352 and 6360 to 6364 runs are contiguous within themselves.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgRequestHuoYuePrize_Ret",Value=4000)]
		NET_CCMsgRequestHuoYuePrize_Ret = 4000,
		[ProtoEnum(Name="NET_CCMsgResetHuoYuePrize",Value=4001)]
		NET_CCMsgResetHuoYuePrize = 4001,
		[ProtoEnum(Name="NET_S2CMsgActProto",Value=6350)]
		NET_S2CMsgActProto = 6350,
		[ProtoEnum(Name="NET_S2CMsgActMoneyChange",Value=6351)]
		NET_S2CMsgActMoneyChange = 6351,
		[ProtoEnum(Name="NET_S2CMsgActResult",Value=6352)]
		NET_S2CMsgActResult = 6352,
		[ProtoEnum(Name="NET_S2CMSG_YY_ACT",Value=6360)]
		NET_S2CMSG_YY_ACT = 6360,
		[ProtoEnum(Name="NET_S2CMSG_YY_ACT_AWARD",Value=6361)]
		NET_S2CMSG_YY_ACT_AWARD = 6361,
		[ProtoEnum(Name="NET_CCMsgNovicePrivilegeInfo",Value=6362)]
		NET_CCMsgNovicePrivilegeInfo = 6362,
		[ProtoEnum(Name="NET_CCMsgNovicePrivilegeCfg",Value=6363)]
		NET_CCMsgNovicePrivilegeCfg = 6363,
		[ProtoEnum(Name="NET_CCMsgAddItemNotify_S_C",Value=6364)]
		NET_CCMsgAddItemNotify_S_C = 6364,
		/// <summary>
		/// The 6400 band runs 6400 to 6409 in declaration order. The next member declares 6580,
		/// well above the 6410 that follows it; in value order it comes after the final member,
		/// 6578, so GetValues places it last.
		/// </summary>
		[ProtoEnum(Name="NET_SCMsgMoWenPutOn_Ret",Value=6400)]
		NET_SCMsgMoWenPutOn_Ret = 6400,
		[ProtoEnum(Name="NET_SCMsgMoWenTakeOff_Ret",Value=6401)]
		NET_SCMsgMoWenTakeOff_Ret = 6401,
		[ProtoEnum(Name="NET_SCMsgMoWenResolve_Ret",Value=6402)]
		NET_SCMsgMoWenResolve_Ret = 6402,
		[ProtoEnum(Name="NET_SCMsgMoWenMake_Ret",Value=6403)]
		NET_SCMsgMoWenMake_Ret = 6403,
		[ProtoEnum(Name="NET_SCMsgMoWenUpdate_Ret",Value=6404)]
		NET_SCMsgMoWenUpdate_Ret = 6404,
		[ProtoEnum(Name="NET_CSMsgMoWenAutoReplace_Ret",Value=6405)]
		NET_CSMsgMoWenAutoReplace_Ret = 6405,
		[ProtoEnum(Name="NET_CSMsgMoWenAttriUpdate",Value=6406)]
		NET_CSMsgMoWenAttriUpdate = 6406,
		[ProtoEnum(Name="NET_SCMsgMoWenRequestCopy_Ret",Value=6407)]
		NET_SCMsgMoWenRequestCopy_Ret = 6407,
		[ProtoEnum(Name="NET_SCMsgMoWenResolveFromPutOn_Ret",Value=6408)]
		NET_SCMsgMoWenResolveFromPutOn_Ret = 6408,
		[ProtoEnum(Name="NET_SCMsgSyncAllMoWenInfo",Value=6409)]
		NET_SCMsgSyncAllMoWenInfo = 6409,
		[ProtoEnum(Name="NET_SCMsgMoWenRongLian_Ret",Value=6580)]
		NET_SCMsgMoWenRongLian_Ret = 6580,
		/// <summary>
		/// After the 6580 entry, values pick up again at 6410 and run contiguously to 6424. By
		/// value this run continues directly from 6409, so the 6580 member is the only break in the
		/// sequence.
		/// </summary>
		[ProtoEnum(Name="NET_SCMsgInbornOpen_Ret",Value=6410)]
		NET_SCMsgInbornOpen_Ret = 6410,
		[ProtoEnum(Name="NET_SCMsgInbornXiLian_Ret",Value=6411)]
		NET_SCMsgInbornXiLian_Ret = 6411,
		[ProtoEnum(Name="NET_SCMsgInbornUpgrade_Ret",Value=6412)]
		NET_SCMsgInbornUpgrade_Ret = 6412,
		[ProtoEnum(Name="NET_SCMsgSyncInbornAddHeroAttr",Value=6413)]
		NET_SCMsgSyncInbornAddHeroAttr = 6413,
		[ProtoEnum(Name="NET_SCMsgSyncInbornXinYangAttr",Value=6414)]
		NET_SCMsgSyncInbornXinYangAttr = 6414,
		[ProtoEnum(Name="NET_SCMsgInbornAddNew_Ret",Value=6415)]
		NET_SCMsgInbornAddNew_Ret = 6415,
		[ProtoEnum(Name="NET_SCMsgInbornRename_Ret",Value=6416)]
		NET_SCMsgInbornRename_Ret = 6416,
		[ProtoEnum(Name="NET_SCMsgInbornReset_Ret",Value=6417)]
		NET_SCMsgInbornReset_Ret = 6417,
		[ProtoEnum(Name="NET_SCMsgInbornSelect_Ret",Value=6418)]
		NET_SCMsgInbornSelect_Ret = 6418,
		[ProtoEnum(Name="NET_SCMsgInbornGetStarCnt_Ret",Value=6419)]
		NET_SCMsgInbornGetStarCnt_Ret = 6419,
		[ProtoEnum(Name="NET_CCMsgAddBuffByClient_Ret",Value=6420)]
		NET_CCMsgAddBuffByClient_Ret = 6420,
		[ProtoEnum(Name="NET_CCMsgChangeBuffEndTimeByClient_Ret",Value=6421)]
		NET_CCMsgChangeBuffEndTimeByClient_Ret = 6421,
		[ProtoEnum(Name="NET_CCMsgSyncBuffStatusToClient",Value=6422)]
		NET_CCMsgSyncBuffStatusToClient = 6422,
		[ProtoEnum(Name="NET_CCMsgAddBuffByClientFB_Ret",Value=6423)]
		NET_CCMsgAddBuffByClientFB_Ret = 6423,
		[ProtoEnum(Name="NET_SCMsgSyncBuffBriefStatusToClient",Value=6424)]
		NET_SCMsgSyncBuffBriefStatusToClient = 6424,
		/// <summary>
		/// The band from 6430 to 6450 has members at 6430 and 6431 and then a contiguous run from
		/// 6440 to 6450. Two members in this run use the prefix NET_CMsg rather than NET_CCMsg;
		/// both forms are kept as written.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgUpdateOneChapterBaoXiangState",Value=6430)]
		NET_CCMsgUpdateOneChapterBaoXiangState = 6430,
		[ProtoEnum(Name="NET_SCMsgClientReLogin",Value=6431)]
		NET_SCMsgClientReLogin = 6431,
		[ProtoEnum(Name="NET_CCMsgUpdateOutDoorRoom",Value=6440)]
		NET_CCMsgUpdateOutDoorRoom = 6440,
		[ProtoEnum(Name="NET_CCMsgUpdateEnemyMonsterState",Value=6441)]
		NET_CCMsgUpdateEnemyMonsterState = 6441,
		[ProtoEnum(Name="NET_CCMsgUpdateOutDoorBaoXiangState",Value=6442)]
		NET_CCMsgUpdateOutDoorBaoXiangState = 6442,
		[ProtoEnum(Name="NET_CCMsgRequestGetRegionObject_Ret",Value=6443)]
		NET_CCMsgRequestGetRegionObject_Ret = 6443,
		[ProtoEnum(Name="NET_CMsgCreateRegionObject",Value=6444)]
		NET_CMsgCreateRegionObject = 6444,
		[ProtoEnum(Name="NET_CMsgUpdateRegionObject",Value=6445)]
		NET_CMsgUpdateRegionObject = 6445,
		[ProtoEnum(Name="NET_CCMsgUpdateAllRegionObject",Value=6446)]
		NET_CCMsgUpdateAllRegionObject = 6446,
		[ProtoEnum(Name="NET_CCMsgRequestSearchOutDoorRoom_Ret",Value=6447)]
		NET_CCMsgRequestSearchOutDoorRoom_Ret = 6447,
		[ProtoEnum(Name="NET_CCMsgCreateRegionObjectPos",Value=6448)]
		NET_CCMsgCreateRegionObjectPos = 6448,
		[ProtoEnum(Name="NET_CCMsgEnterOutDoorRoomRet",Value=6449)]
		NET_CCMsgEnterOutDoorRoomRet = 6449,
		[ProtoEnum(Name="NET_CCMsgDeleteFighter",Value=6450)]
		NET_CCMsgDeleteFighter = 6450,
		/// <summary>
		/// The 6500s begin with a contiguous run from 6500 to 6503, then 6510 alone, then 6520 to
		/// 6528. The spelling "Regin" appears in several names in the 6520 run, matching their Name
		/// strings.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgUpdateUnionTaskList",Value=6500)]
		NET_CCMsgUpdateUnionTaskList = 6500,
		[ProtoEnum(Name="NET_CCMsgRequestUnionTaskPrize_Ret",Value=6501)]
		NET_CCMsgRequestUnionTaskPrize_Ret = 6501,
		[ProtoEnum(Name="NET_CCMsgUpdateOneUnionTask",Value=6502)]
		NET_CCMsgUpdateOneUnionTask = 6502,
		[ProtoEnum(Name="NET_CCMsgRequestRandomTaskStar_Ret",Value=6503)]
		NET_CCMsgRequestRandomTaskStar_Ret = 6503,
		[ProtoEnum(Name="NET_S2CMsgBiaoQing",Value=6510)]
		NET_S2CMsgBiaoQing = 6510,
		[ProtoEnum(Name="NET_CCMsgRequestGetBattleQiZi_Ret",Value=6520)]
		NET_CCMsgRequestGetBattleQiZi_Ret = 6520,
		[ProtoEnum(Name="NET_CCMsgRequestMissBattleQiZi_Ret",Value=6521)]
		NET_CCMsgRequestMissBattleQiZi_Ret = 6521,
		[ProtoEnum(Name="NET_CCMsgRefashBattleQiZi",Value=6522)]
		NET_CCMsgRefashBattleQiZi = 6522,
		[ProtoEnum(Name="NET_CCMsgDuoQiResult",Value=6523)]
		NET_CCMsgDuoQiResult = 6523,
		[ProtoEnum(Name="NET_S2CMsgTeamEnterFightReginTime",Value=6524)]
		NET_S2CMsgTeamEnterFightReginTime = 6524,
		[ProtoEnum(Name="NET_S2CMsgCreateDuoQiReginSeccess",Value=6525)]
		NET_S2CMsgCreateDuoQiReginSeccess = 6525,
		[ProtoEnum(Name="NET_S2CMsgCreateDuoQiReginTime",Value=6526)]
		NET_S2CMsgCreateDuoQiReginTime = 6526,
		[ProtoEnum(Name="NET_S2CMsgUpdateDuoQiState",Value=6527)]
		NET_S2CMsgUpdateDuoQiState = 6527,
		[ProtoEnum(Name="NET_S2CMsgChangeBattleQiZi",Value=6528)]
		NET_S2CMsgChangeBattleQiZi = 6528,
		/// <summary>
		/// Members at 6530 and 6540 stand alone, and from 6545 the values run contiguously up to
		/// 6562. The spelling "Refash" in the 6562 name is also used at 6522 and is carried into
		/// the Name strings.
		/// </summary>
		[ProtoEnum(Name="NET_SCMsgSyncRandomMonsterToClient",Value=6530)]
		NET_SCMsgSyncRandomMonsterToClient = 6530,
		[ProtoEnum(Name="NET_CCMsgTeQuanKaInfo",Value=6540)]
		NET_CCMsgTeQuanKaInfo = 6540,
		[ProtoEnum(Name="NET_CCMsgUpdateChongZhiPrizeState",Value=6545)]
		NET_CCMsgUpdateChongZhiPrizeState = 6545,
		[ProtoEnum(Name="NET_CCMsgUpdateKenWeiFuWenAttri",Value=6546)]
		NET_CCMsgUpdateKenWeiFuWenAttri = 6546,
		[ProtoEnum(Name="NET_S2CMsgTransmit",Value=6547)]
		NET_S2CMsgTransmit = 6547,
		[ProtoEnum(Name="NET_S2CMsgAddHelpHit",Value=6548)]
		NET_S2CMsgAddHelpHit = 6548,
		[ProtoEnum(Name="NET_S2CMsgComposeSuiPian_Ret",Value=6549)]
		NET_S2CMsgComposeSuiPian_Ret = 6549,
		[ProtoEnum(Name="NET_S2CMsgUpdateActGoods",Value=6550)]
		NET_S2CMsgUpdateActGoods = 6550,
		[ProtoEnum(Name="NET_S2CMsgUpdateActCfgs",Value=6551)]
		NET_S2CMsgUpdateActCfgs = 6551,
		[ProtoEnum(Name="NET_S2CMsgUpdateServerTime",Value=6552)]
		NET_S2CMsgUpdateServerTime = 6552,
		[ProtoEnum(Name="NET_S2CMsgUpdateActState",Value=6553)]
		NET_S2CMsgUpdateActState = 6553,
		[ProtoEnum(Name="NET_S2CMsgKillerInfo",Value=6554)]
		NET_S2CMsgKillerInfo = 6554,
		[ProtoEnum(Name="NET_CCMsgUpdateTuiSongInfo",Value=6555)]
		NET_CCMsgUpdateTuiSongInfo = 6555,
		[ProtoEnum(Name="NET_CCMsgRequestTuisSongBuy_Ret",Value=6556)]
		NET_CCMsgRequestTuisSongBuy_Ret = 6556,
		[ProtoEnum(Name="NET_CCMsgRequestGetTiLi_Ret",Value=6557)]
		NET_CCMsgRequestGetTiLi_Ret = 6557,
		[ProtoEnum(Name="NET_CCMsgRequestHeroComment_Ret",Value=6558)]
		NET_CCMsgRequestHeroComment_Ret = 6558,
		[ProtoEnum(Name="NET_CCMsgUpdateDayReset",Value=6559)]
		NET_CCMsgUpdateDayReset = 6559,
		[ProtoEnum(Name="NET_CCMsgUpdateCollectionAreaState",Value=6560)]
		NET_CCMsgUpdateCollectionAreaState = 6560,
		[ProtoEnum(Name="NET_CCMsgUpdateXiaGuInfo",Value=6561)]
		NET_CCMsgUpdateXiaGuInfo = 6561,
		[ProtoEnum(Name="NET_CCMsgRefashXiaGuBoss",Value=6562)]
		NET_CCMsgRefashXiaGuBoss = 6562,
		/// <summary>
		/// The last run starts at 6565 with 6563 and 6564 left without members, and continues
		/// contiguously to 6578. Together with the 6580 member declared earlier, the highest value
		/// in the enum is 6580, so a new member appended at the end must pick an unused number
		/// rather than simply taking the last value plus one.
		/// </summary>
		[ProtoEnum(Name="NET_CCMsgGetVipGiftEveryDay_Ret",Value=6565)]
		NET_CCMsgGetVipGiftEveryDay_Ret = 6565,
		[ProtoEnum(Name="NET_CCMsgMiniMapTalk_Ret",Value=6566)]
		NET_CCMsgMiniMapTalk_Ret = 6566,
		[ProtoEnum(Name="NET_CCMsgChangeTouXiangKuangID_Ret",Value=6567)]
		NET_CCMsgChangeTouXiangKuangID_Ret = 6567,
		[ProtoEnum(Name="NET_SCMsgComposeGoods_Ret",Value=6568)]
		NET_SCMsgComposeGoods_Ret = 6568,
		[ProtoEnum(Name="NET_CSMsgBuyRealRMBShopGoods_Ret",Value=6569)]
		NET_CSMsgBuyRealRMBShopGoods_Ret = 6569,
		[ProtoEnum(Name="NET_CSMsgGetTeQuanKaPrize_Ret",Value=6570)]
		NET_CSMsgGetTeQuanKaPrize_Ret = 6570,
		[ProtoEnum(Name="NET_CCMsgUpdateDayChange",Value=6571)]
		NET_CCMsgUpdateDayChange = 6571,
		[ProtoEnum(Name="NET_CCMsgRealRMBShopGoodsID_Ret",Value=6572)]
		NET_CCMsgRealRMBShopGoodsID_Ret = 6572,
		[ProtoEnum(Name="NET_CCMsgBattleKillInfo",Value=6573)]
		NET_CCMsgBattleKillInfo = 6573,
		[ProtoEnum(Name="NET_CCMsgUpdateStagePrizeInfo",Value=6574)]
		NET_CCMsgUpdateStagePrizeInfo = 6574,
		[ProtoEnum(Name="NET_CCMsgRequestGetStagePrize_Ret",Value=6575)]
		NET_CCMsgRequestGetStagePrize_Ret = 6575,
		[ProtoEnum(Name="NET_CSMsgBuyTeQuanKaPrize",Value=6576)]
		NET_CSMsgBuyTeQuanKaPrize = 6576,
		[ProtoEnum(Name="NET_CCMsgGetJinBiInOutDoor",Value=6577)]
		NET_CCMsgGetJinBiInOutDoor = 6577,
		/// <summary>
		/// This is the last member in source order but not the largest value: 6578 is below the
		/// 6580 declared earlier in the 6400 band. The enum has no final sentinel or count member,
		/// so code cannot derive the number of codes or their bounds from the last entry.
		/// </summary>
		[ProtoEnum(Name="NET_CSMsgGetTeQuanKaOncePrize_Ret",Value=6578)]
		NET_CSMsgGetTeQuanKaOncePrize_Ret = 6578,
	}
}
