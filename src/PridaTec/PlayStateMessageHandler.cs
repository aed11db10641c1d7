/*
 * Binds server-to-client message ids from NET_MSG_S2C to PlayState handler methods through the
 * shared NetMsgGlobalHandler dispatcher. Replies and pushes for goods, VIP and payment offers,
 * mail, sign-in, unions, friends, fights, regions, chat, tasks, shops and buffs all reach the play
 * state this way. RegisterNetMsg makes one RegisterMessageDelegate call per binding. Each call
 * gives an id, a handler and, for most ids, a NetProto class for the message body. The only state
 * involved is the dispatcher returned by Singleton<NetMsgGlobalHandler>.GetSingleton(), so this
 * method has to run before any of these messages can be handled by this PlayState.
 */
using UnityEngine;
using System.Security.Cryptography;
using NetProto;
using ProtoBuf;


namespace PridaTec
{
    public partial class PlayState : IGameState
    {
        /// <summary>
        /// Fills the dispatcher's table in one pass; it returns nothing and calls no handler
        /// itself. Each statement fetches the dispatcher again through GetSingleton, so the outcome
        /// depends on that shared instance and on no field of this PlayState. A call with two
        /// arguments gives no body type, as for the day-reset, new-mail and relogin ids below. A
        /// call with three arguments pairs the id with the NetProto class its body is declared as.
        /// Every handler named here must be a PlayState method with the delegate shape
        /// RegisterMessageDelegate accepts, or the class does not compile.
        /// </summary>
        public void RegisterNetMsg()
        {
            //注册消息处理函数
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgComposeGoods_Ret, SCMsgComposeGoods_Ret, typeof(NetProto.MsgCommonRet));
            //更换头像框ID
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgChangeTouXiangKuangID_Ret, CCMsgChangeTouXiangKuangID_Ret, typeof(NetProto.MsgChangeTouXiangKuangIDRet));
            //领取VIP每日礼包
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgGetVipGiftEveryDay_Ret, CCMsgGetVipGiftEveryDay_Ret, typeof(NetProto.MsgGetVipGiftEveryDayRet));
            //购买VIP特权礼包
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyVIPGift_Ret, CCMsgBuyVIPGift_Ret, typeof(NetProto.MsgBuyVipGiftRet));
            //请求武将评论
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestHeroComment_Ret, CCMsgRequestHeroComment_Ret, typeof(NetProto.MsgHeroCommentList));
            //武将战斗力刷新
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgUpdateWJFightPower, SCMsgUpdateWJFightPower, typeof(NetProto.MsgUpdateWJFightPower));
            //请求售出物品
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgSellGoods_Ret, CCMsgSellGoods_Ret, typeof(NetProto.CCMsgSellGoodsRet));
            // Player-wide fight power goes to UpdateFightPower with MsgUpdateFightPower as body
            // type. The NET_SCMsgUpdateWJFightPower binding above uses a different id, handler and
            // type (MsgUpdateWJFightPower). A change to one power update therefore does not carry
            // over to the other, and the two body types cannot be swapped between the calls.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateFightPower, UpdateFightPower, typeof(NetProto.MsgUpdateFightPower));
            //请求碎片合成  
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgComposeSuiPian_Ret, ComposeSuiPianRet, typeof(NetProto.CMsgComposeSuiPian));
            //请求第一次进入RegionServer
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgQuestFirstEnterRegionRet, OnQuestFirstEnterRegionRet, typeof(NetProto.CCMsgMainPlayer));
            // NET_CCMsgNofiyDaTingEffect is bound to OnNofiyDaTingEffect, and its body is typed as
            // CCMsgDaTingEffect. The id and the handler share the same spelling. A rename on
            // either the enum side or the method side has to be matched on the other, or this
            // statement stops compiling.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNofiyDaTingEffect, OnNofiyDaTingEffect, typeof(NetProto.CCMsgDaTingEffect));
            //回应请求战场准备
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgIsReadyForFightRet, OnIsReadyForFightRet, typeof(NetProto.CCMsgSyncDataRet));
            // The level-load-finish reply reuses CCMsgSyncDataRet, the same body type as the
            // fight-readiness reply two statements up. Both messages therefore have one shape, and
            // only the id and the handler (OnIsReadyForFightRet versus OnMsgLevelLoadFnishRet)
            // tell them apart. Any field added to CCMsgSyncDataRet is seen by both handlers.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgLevelLoadFinishRet, OnMsgLevelLoadFnishRet, typeof(NetProto.CCMsgSyncDataRet));
            //回应结算数据
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgResultFB_Ret, OnMsgResultFBRet, typeof(NetProto.CCMsgResultFB));
            //回应请求切换场景
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgChangeRegionRet, OnChangeRegionRet, typeof(NetProto.CCMsgChangeRegion));
            //通知玩家切换到对战服地图
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgSwitchToFightServerRegion, OnSwitchToFightServerRegion, typeof(NetProto.CSMsgSwitchToFightServerRegion));
            //回应战场结算请求主城数据
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgNotifyBackToRSMainCity, OnNotifyBackToRSMainCity);
            //通知阵型数据
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgFormation, OnEmBattleUpdateFromServer, typeof(NetProto.CMsgFormation));
            //回应收到要更新物品数量的消息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgUpdateGoodsCountByOriName, OnUpdateGoodsCount, typeof(NetProto.CMsgGoods));
            //属性更新消息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgAttriUpdate, OnAttriUpdate, typeof(NetProto.CCSMsgAttriUpdate));
            //军团属性更新
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateUnionAttri, OnUnionAttriUpdate, typeof(NetProto.CCMsgUnionAttriUpdate));
            // Hero attribute pushes use CCSMsgWuJiangAttriUpdate. This type differs from
            // CCSMsgAttriUpdate, which the plain attribute id above uses, and from
            // CCMsgUnionAttriUpdate, which the union attribute id uses. Three ids with three types
            // keep the three attribute layouts apart, so each handler reads only its own.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgWuJiangAttriUpdate, OnWuJiangAttriUpdate, typeof(NetProto.CCSMsgWuJiangAttriUpdate));
            //回应重连回来
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgReConnect_Ret, OnReConnectRet, typeof(NetProto.CCMsgReConnect_Ret));
            //服务器发回的关卡相关信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CReConnectRegionInfo, OnReconnectRegionInfo, typeof(NetProto.MsgReConnRegionInfo));
            //收到服务器发回的增加人物消息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAddWuJiang, OnAddWuJiang, typeof(NetProto.CMsgAddWuJiang));
            //刷新一个商店
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOneShopInfo, OnUpdateOneShopInfo);
            //请求邮件相关
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestMail_Ret, OnRequestMailRet, typeof(NetProto.CPlayerMailsInfo));
            //刷新一条邮件
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOneMail, OnUpdateOneMail, typeof(NetProto.CPlayerMailsInfo));
            //刷新邮件发送器受领取历史
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOneMailHandleState, OnUpdateMailHander, typeof(NetProto.CMailDynID));
            //删除一条邮件
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgDelOneMail, OnDelOneMail);
            //请求签到信息返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestQianDaoInfo_Ret, OnRequestQianDaoInfo_Ret, typeof(NetProto.CCMsgQianDaoInfo));
            //提示玩家有签到可领取 
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNotifyClientTipsQianDao, OnNotifyClientTipsQianDao);
            //领取单次签到奖励成功
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgPrizeQianDaoSuccess, OnPrizeQianDaoSuccess, typeof(NetProto.CCMsgPrizeOneTimeQianDao));
            //请求创建军团的返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestCreateUnion_Ret, OnRequestCreateUnion_Ret, typeof(NetProto.CCMsgRequestCreateUnion_Ret));
            //请求军团简略信息列表的返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestUnions_Ret, OnRequestUnionsList_Ret, typeof(NetProto.CCMsgRequestUnions_Ret));
            //请求军团详细信息的返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestUnionDetailInfo_Ret, OnRequestUnionDetailInfo_Ret, typeof(NetProto.CUnionDetailInfo));
            //战团长获取玩家列表返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgGetUnionRequestPlayers_Ret, OnGetUnionRequestPlayers_Ret, typeof(NetProto.CCMsgGetUnionRequestPlayers_Ret));
            //通知玩家加入军团返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNotifyPlayerJoinInUnion_Ret, OnNotifyPlayerJoinInUnion_Ret, typeof(NetProto.CCMsgNotifyPlayerJoinInUnion_Ret));
            //通知军团职位更新
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUnionJobUpdate, OnUnionJobUpdate, typeof(NetProto.MsgUnionJobList));
            //任命副团长的返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAppointElder_Ret, OnAppointElder_Ret, typeof(NetProto.CCMsgAppointElder_Ret));
            //通知玩家成为团长
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNotifyUnionOwner, OnNotifyUnionOwner, typeof(NetProto.CCMsgPlayerGuid));
            //服务器返回玩家角色信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_MsgWJDetailInfo, OnNET_MsgWJDetailInfo, typeof(NetProto.MsgRegionWujiang));
            //发送关卡首次领取宝箱奖励请求返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgPrizeFBCapterBaoXiang_Ret, OnPrizeFBCapterBaoXiang_Ret, typeof(NetProto.CMsgPrizeCapterBaoXiang));
            //扫荡结果返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgSaoDangResult, OnSaoDangResult, typeof(NetProto.CCMsgSaoDangResult));
            //玩家活动开启状态变化
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateActivityStatus, OnUpdateActivityStatus, typeof(NetProto.CCMsgUpdateActivityStatus));
            //请求领取7日签到奖励
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequest7DayQianDaoRet, OnRequest7DayQianDaoRet, typeof(NetProto.CCMsgRequest7DayQianDaoRet));
            //重置每日购买金币
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgResetBuyJinBiToday, OnResetBuyJinBiToday);
            //回应购买体力
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyTiLi_Ret, OnBuyTiLiRet, typeof(NetProto.CCMsgBuyTiLi_Ret));
            //重置每日购买体力
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgResetBuyTiLiToday, OnResetBuyTiLiToday);
            //角斗场积分兑换券刷新
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateLTExchangeInfo, OnUpdateLTExchangeInfo, typeof(NetProto.CMsgUpdateLTExchangeInfo));
            // The LT exchange lottery reply (NET_CCMsgLTExchangeLotteryRet) is read as
            // CMsgUpdateLTExchangePrizeRet, a type whose name does not follow the id's name. When
            // either side changes, check this pairing directly rather than deriving the type from
            // the id.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgLTExchangeLotteryRet, OnLTExchangeLotteryRet, typeof(NetProto.CMsgUpdateLTExchangePrizeRet));
            // The LT exchange goods reply pairs with CMsgLTExchangeGoodsRet and its own handler,
            // OnLTExchangeGoodsRet. It is separate from the exchange-info push bound just above
            // with CMsgUpdateLTExchangeInfo, so a purchase reply and a state refresh arrive
            // through different methods.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgLTExchangeGoodsRet, OnLTExchangeGoodsRet, typeof(NetProto.CMsgLTExchangeGoodsRet));
            // The LT exchange rank reply carries CCMsgLTExchangeRankListInfo. That is a third body
            // type in this exchange group, alongside the info and goods types. OnLTExchangeRankRet
            // is the only handler in the group that receives a rank list.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgLTExchangeRankRet, OnLTExchangeRankRet, typeof(NetProto.CCMsgLTExchangeRankListInfo));
            
            //角斗场远程数据请求返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRemotePlayerWuJiangDetail, OnRemotePlayerWuJiangDetail, typeof(NetProto.CCMsgRemotePlayerWuJiangDetail));
            //修改玩家名称返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgModifyRoleName_Ret, OnModifyRoleNameRet, typeof(NetProto.CCMsgModifyRoleName_Ret));
            //更新玩家名称
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdatePlayerRoleName, OnUpdatePlayerRoleName, typeof(NetProto.CCMsgUpdatePlayerRoleName));
            //通知更新宝箱领取状态（目前为战斗副本，角斗场，玩家挖宝）
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCPlayerDrawBaoXiangUpdate, OnPlayerDrawBaoXiangUpdate, typeof(NetProto.CCPlayerDrawBaoXiangUpdate));
            //请求领取宝箱的返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestDrawBaoXiangRet, OnRequestDrawBaoXiangRet, typeof(NetProto.CCMsgOpenBaoXiangToClint));
            //服务器播报消息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsg_SysAnnouncement, OnNewSysAnnouncement, typeof(NetProto.CCMsg_SysAnnouncement));
            //领取第2 - 7天领取武将
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgPrizeSecondLoginDayWJ_Ret, OnSecondLoginDayGetPrizeRet, typeof(NetProto.CCMsgPrizeSecondLoginDayWJ_Ret));
            //副本游戏次数增加
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateFBPlayTimeInfo, OnFBPlayTimeUpdate, typeof(NetProto.CCMsgFBPlayTimeInfoMultiple));
            //领取VIP等级礼包
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgPriceVIPLevelAward_Ret, OnPriceVIPLevelAward_Ret, typeof(NetProto.CCMsgPriceVIPLevelAwardRet));
            //服务器转发客户端玩家操作请求到其他客户端
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgFight_S2C_Sync_Pack, OnFight_S2C_Sync_Pack, typeof(NetProto.CCMsgFightS2CSyncPack));
            //实时对战服务器更新玩家属性和状态
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgRealTimePVPEntityPhyUpdate_Ret, OnFight_RealTimePVPEntityPhyUpdate_Ret, typeof(NetProto.CCMsgRealPVPEntityPhyInfo));
            //请求战斗统计相关数据
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgRequestCombatStatisticsInfo_Ret, OnFight_RequestCombatStatisticsInfo_Ret, typeof(NetProto.MsgCombatStatisticsList));
            //设置目标返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgSetTarget_Ret, OnFight_SetTargetRet, typeof(NetProto.MsgSetTarget));
            //激活技能
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgJiHuo, OnMsgJiHuo, typeof(NetProto.MsgJiHuo));
            //跟随技能
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgFollow, OnMsgFollow, typeof(NetProto.MsgFollow));
            //闪现位置设定
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgBlink, OnMsgBlink, typeof(NetProto.MsgBlink));
            //服务器返回玩家复活信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgReBorn_Ret, OnNET_CCMSGReBornRet, typeof(NetProto.MsgReBorn));
            //闪现成功请求
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgShanXian, OnMsgShanXian, typeof(NetProto.MsgShanXian));
            //请求Debug信息消息返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMSG_S2C_DEBUG_OPEN, OnNET_CCMSG_S2C_DEBUG_OPEN);
            //角色申请orderid成功
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgSdkPayIdAsk_Ret, OnSdkPayIdAskRet, typeof(NetProto.CCMsgSdkPayIdAsk_Ret));
            //角色支付订单检查查询成功
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgSdkPayResultCheck_Ret, OnSdkPayResultCheckRet,typeof(NetProto.CCMsgSdkPayResultCheck_Ret));
            //请求军团捐献的返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestUnionDonate_Ret, OnUnionDonateRet);
            //通知玩家军团小版本
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNotifyUnionTips, OnNotifyUnionTips);
            //服务器通知玩家充值状态
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateUserPayInfo, OnPlayerPayInfoUpdate, typeof(NetProto.CCMsgUserPayInfo));
            //通知玩家充值成功，用于弹出完成
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyRMBGoodsPaySuc, OnBuyRMBGoodsPaySuc, typeof(NetProto.CCMsgBuyRMBGoodsPaySuc));
            //通知玩家有新邮件到来
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNotifyNewMailToClient, OnNotifyMailUpdate);
            //请求连续三天充值奖励领取
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestAward3DayChongZhi_Ret, OnGet3DayAwardsSuc);
            //获取全服限购的回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestQuanFuXianGouLiBaoInfo_Ret, OnRequestQuanFuXianGouLiBaoInfo_Ret, typeof(NetProto.CCMsgRequestQuanFuXianGouLiBaoInfo_Ret));
            //购买全服限购的回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyQuanFuXianGouLiBao_Ret, OnNET_CCMsgBuyQuanFuXianGouLiBao_Ret, typeof(NetProto.CCMsgBuyQuanFuXianGouLiBao_Ret));
            //请求限时兑换信息回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestXianShiDuiHuanInfo_Ret, OnRequestXianShiDuiHuanInfo_Ret, typeof(NetProto.CCMsgRequestXianShiDuiHuanInfo_Ret));
            //限时兑换的回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyXianShiDuiHuanItem_Ret, OnBuyXianShiDuiHuanItem_Ret, typeof(NetProto.CCMsgBuyXianShiDuiHuanItem_Ret));
            //请求VIP礼包回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgQueryVIPGiftInfo_Ret, OnQueryVIPGiftInfo_Ret, typeof(NetProto.CCMsgQueryVIPGiftInfo_Ret));
            //购买VIP特权礼包回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyVIPGift_Ret, OnBuyVIPGift_Ret, typeof(NetProto.CCMsgBuyVIPGift_Ret));
            //请求每日充值领取奖励信息回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgQueryDailyChongZhiAwardInfo_Ret, OnQueryDailyChongZhiAwardInfo_Ret, typeof(NetProto.CCMsgQueryDailyChongZhiAwardInfo_Ret));
            //领取每日充值奖励回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAwardDailyChongZhiAward_Ret, OnAwardDailyChongZhiAward_Ret, typeof(NetProto.CCMsgAwardDailyChongZhiAward));
            //请求每日消费钻石领取奖励回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgQueryDailyUseZuanShiAwardInfo_Ret, OnQueryDailyUseZuanShiAwardInfo_Ret, typeof(NetProto.CCMsgQueryDailyUseZuanShiAwardInfo_Ret));
            //领取每日消费钻石奖励回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAwardDailyUseZuanShiAward_Ret, OnAwardDailyUseZuanShiAward_Ret, typeof(NetProto.CCMsgAwardDailyUseZuanShiAward));
            //请求三天充值配置消息回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequest3DayChongZhiConfigInfo_Ret, OnCCMsgRequest3DayChongZhiConfigInfo_Ret, typeof(NetProto.CCMsgRequest3DayChongZhiConfigInfo_Ret));
            //请求VIP礼包配置消息回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgQueryVIPGiftConfigInfo_Ret, OnCCMsgQueryVIPGiftConfigInfo_Ret, typeof(NetProto.CCMsgQueryVIPGiftConfigInfo_Ret));
            //请求单笔充值数据消息回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgQuerySingleChognZhiInfo_Ret, OnCCMsgQuerySingleChognZhiInfo_Ret, typeof(NetProto.CCMsgQuerySingleChognZhiInfo_Ret));
            //领取单笔充值消息回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAwardSingleChognZhi_Ret, OnCCMsgAwardSingleChognZhi_Ret, typeof(NetProto.CCMsgAwardSingleChognZhi));
            //角斗场更新
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateLTSJInfo, OnMsgUpdateLTSJInfo, typeof(NetProto.CMsgUpdateLTSJInfo));
            //角斗场更新奖励
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateLTSJPrize, OnMsgUpdateLTSJPrize, typeof(NetProto.CMsgUpdateLTSJPrize));
            //角斗场更新经验心得战法
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateLTSJExp, OnMsgUpdateLTSJExp, typeof(NetProto.CMsgUpdateLTSJWenZiExp));
            //角斗场更新宝箱状态
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateLTSJBaoXiangState, OnMsgUpdateLTSJBaoXiangState, typeof(NetProto.CMsgUpdateLTSJBaoXiangState));
            //特权卡信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTeQuanCardInfo, OnTeQuanCardInfoUpdate, typeof(NetProto.CMsgTeQuanCardInfo));
            //购买特权卡回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyTeQuanCardAward, OnBuyTeQuanCardAward, typeof(NetProto.CMsgTeQuanCardAward));
            //领取至尊卡奖励回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAwardToDayZhiZunCard_Ret, OnZhiZunCardAward, typeof(NetProto.CMsgTeQuanCardAward));
            //领取特权卡奖励回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAwardToDayTeQuanCard_Ret, OnTeQuanCardAward, typeof(NetProto.CMsgTeQuanCardAward));
            //扫荡资源副本
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestSaoDangResourceFB_Ret, OnSaoDangResult, typeof(NetProto.CCMsgSaoDangResult));
            // This is the award reply of the timed total-pay activity, with body
            // CCMsgTimePayActiveAward. From here down to the consume pair, most timed activities
            // come as an info reply and an award reply. Each reply has its own handler and body
            // type, so adding such an activity usually takes two statements.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimePayActiveAward_Ret, OnNET_CCMsgTimePayActiveAward_Ret, typeof(NetProto.CCMsgTimePayActiveAward));
            // The timed total-pay info reply is typed as CCMsgRequestTimetotalPayChongZhiInfo_Ret.
            // That name follows the request rather than this reply id. The award reply on the line
            // above uses a different class, so the info and award payloads are kept distinct.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimePayActiveAwardInfo_Ret, OnNET_CCMsgTimePayActiveAwardInfo_Ret, typeof(NetProto.CCMsgRequestTimetotalPayChongZhiInfo_Ret));
            // The timed day-pay info reply is read as CCMsgRequestTimeDayPayInfo_Ret. It is the
            // info half of the day-pay pair, and its award half follows immediately below.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeDayPayActiveAwardInfo_Ret, OnNET_CCMsgTimeDayPayActiveAwardInfo_Ret, typeof(NetProto.CCMsgRequestTimeDayPayInfo_Ret));
            // The timed day-pay award reply carries CCMsgTimeDayPayActiveAward and goes to
            // OnNET_CCMsgTimeDayPayActiveAward_Ret. This completes the day-pay pair started on the
            // line above.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeDayPayActiveAward_Ret, OnNET_CCMsgTimeDayPayActiveAward_Ret, typeof(NetProto.CCMsgTimeDayPayActiveAward));
            // The rank-pay info reply uses CCMsgRequestTimeRankInfo_Ret. The rank-charge info
            // reply on the next line uses the same type, so a change to that class affects both
            // handlers at once.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeRankPayActivityAwardInfo_Ret, OnNET_CCMsgTimeRankPayActivityAwardInfo_Ret, typeof(NetProto.CCMsgRequestTimeRankInfo_Ret));
            // The rank-charge info reply shares CCMsgRequestTimeRankInfo_Ret with the rank-pay
            // info reply above. Only the id and the handler
            // (OnNET_CCMsgTimeRankChargeActivityAwardInfo_Ret) tell a charge ranking from a pay
            // ranking.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeRankChargeActivityAwardInfo_Ret, OnNET_CCMsgTimeRankChargeActivityAwardInfo_Ret, typeof(NetProto.CCMsgRequestTimeRankInfo_Ret));
            // The pay rank-list reply is read as CCMsgMyTimeRankActicityInfo. The charge rank-list
            // reply below shares this type, so the pay and charge lists have one layout and are
            // separated by id and handler only.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestTimePayActivityRankList_Ret, OnNET_CCMsgRequestTimePayActivityRankList_Ret, typeof(NetProto.CCMsgMyTimeRankActicityInfo));
            // The charge rank-list reply reuses CCMsgMyTimeRankActicityInfo from the pay rank-list
            // line above. It goes to OnNET_CCMsgRequestTimeChargeActivityRankList_Ret.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestTimeChargeActivityRankList_Ret, OnNET_CCMsgRequestTimeChargeActivityRankList_Ret, typeof(NetProto.CCMsgMyTimeRankActicityInfo));
            // The timed Wujiang activity info reply is typed as CCMsgRequestTimeWujiangInfo_Ret.
            // It is the info half of a pair whose award half is on the next line.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeWujiangActivityAwardInfo_Ret, OnNET_CCMsgTimeWujiangActivityAwardInfo_Ret, typeof(NetProto.CCMsgRequestTimeWujiangInfo_Ret));
            // The timed Wujiang award reply carries CCMsgTimeWujiangActivityAward and is handled
            // by OnNET_CCMsgTimeWujiangActivityAward_Ret.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeWujiangActivityAward_Ret, OnNET_CCMsgTimeWujiangActivityAward_Ret, typeof(NetProto.CCMsgTimeWujiangActivityAward));
            // The timed VIP activity info reply uses CCMsgRequestTimeVipInfo_Ret. This timed
            // activity is apart from the VIP gift and VIP level bindings earlier in the method,
            // which have their own ids and types.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeVipActivityAwardInfo_Ret, OnNET_CCMsgTimeVipActivityAwardInfo_Ret, typeof(NetProto.CCMsgRequestTimeVipInfo_Ret));
            // The timed VIP award reply carries CCMsgTimeVipActivityAward and goes to
            // OnNET_CCMsgTimeVipActivityAward_Ret. This closes the timed VIP pair.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeVipActivityAward_Ret, OnNET_CCMsgTimeVipActivityAward_Ret, typeof(NetProto.CCMsgTimeVipActivityAward));
            // The optional-charge activity info reply is read as CCMsgRequestTimeOptionalInfo_Ret.
            // The matching award reply follows.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeOptionalChargeActivityAwardInfo_Ret, OnNET_CCMsgTimeOptionalChargeActivityAwardInfo_Ret, typeof(NetProto.CCMsgRequestTimeOptionalInfo_Ret));
            // The optional-charge award reply uses CCMsgTimeOptionalActivityAward. The class name
            // leaves out the Charge word that appears in the id and the handler, so match them by
            // this statement rather than by name.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeOptionalChargeActivityAward_Ret, OnNET_CCMsgTimeOptionalChargeActivityAward_Ret, typeof(NetProto.CCMsgTimeOptionalActivityAward));
            // The limit-buy activity info reply is typed as CCMsgRequestTimeLimitBuyInfo_Ret.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeLimitBuyActivityAwardInfo_Ret, OnNET_CCMsgTimeLimitBuyActivityAwardInfo_Ret, typeof(NetProto.CCMsgRequestTimeLimitBuyInfo_Ret));
            // The limit-buy award reply carries CCMsgTimeLimitBuyActivityAward and is handled by
            // OnNET_CCMsgTimeLimitBuyActivityAward_Ret.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeLimitBuyActivityAward_Ret, OnNET_CCMsgTimeLimitBuyActivityAward_Ret, typeof(NetProto.CCMsgTimeLimitBuyActivityAward));
            // The consume activity award reply uses CCMsgTimeConsumeActiveAward. In this pair the
            // award line comes before the info line, the reverse of the order most other pairs
            // here use.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeConsumeActiveAward_Ret, OnNET_CCMsgTimeConsumeActiveAward_Ret, typeof(NetProto.CCMsgTimeConsumeActiveAward));
            // The consume activity info reply is read as CCMsgRequestTimetotalConsumeInfo_Ret.
            // This is the last of the timed info/award bindings.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeConsumeActiveAwardInfo_Ret, OnNET_CCMsgTimeConsumeActiveAwardInfo_Ret, typeof(NetProto.CCMsgRequestTimetotalConsumeInfo_Ret));
            // The magic-box state push carries CCMsgMagicBoxInfo and goes to
            // OnNET_CCMsgUpdateMagicBoxInfo.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateMagicBoxInfo, OnNET_CCMsgUpdateMagicBoxInfo, typeof(NetProto.CCMsgMagicBoxInfo));
            // The magic-box prize push uses a separate type, CCMsgMagicBoxGivePrizeInfo. Prize
            // data and box state therefore reach different handlers.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgGiveMagicBoxPrizeInfo, OnNET_CCMsgGiveMagicBoxPrizeInfo, typeof(NetProto.CCMsgMagicBoxGivePrizeInfo));
            // The magic-box XiPai reply is registered without a body type, unlike the two
            // magic-box bindings above it.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestMagicBoxXiPai_Ret, OnNET_CCMsgRequestMagicBoxXiPai_Ret);
            // The exchange-goods info reply (NET_CCMsgRequestExchangeGoodsInfo_Ret) goes to
            // OnNET_CCMsgExchangeGoodsActive_Ret with body CCMsgExchangeGoodsInfo.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestExchangeGoodsInfo_Ret, OnNET_CCMsgExchangeGoodsActive_Ret, typeof(NetProto.CCMsgExchangeGoodsInfo));
            // The exchange action reply is read as CCMsgRequestExchangeGoods, a type named like a
            // request. Its handler name adds _Exchange to the info handler's name above, which
            // keeps the two apart.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestExchangeGoods_Ret, OnNET_CCMsgExchangeGoodsActive_Exchange_Ret, typeof(NetProto.CCMsgRequestExchangeGoods));
            // The KaiFu fund purchase reply carries CCMsgKaiFuBuyFoundRet, one of three KaiFu fund
            // bindings in a row.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgKaiFuBuyFoundRet, OnNET_CCMsgKaiFuBuyFoundRet, typeof(NetProto.CCMsgKaiFuBuyFoundRet));
            // The KaiFu fund award reply uses CCMsgKaiFuFoundGetAwardRet and goes to its own
            // handler.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgKaiFuFoundGetAwardRet, OnNET_CCMsgKaiFuFoundGetAwardRet, typeof(NetProto.CCMsgKaiFuFoundGetAwardRet));
            // The KaiFu fund table reply is typed as CCMsgKaiFuFoundTableInfo. The handler's name
            // is written with a lower-case k (OnNET_CCMsgkaiFuFoundTableInfoRet), and the method
            // has to match that spelling exactly.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgKaiFuFoundTableInfoRet, OnNET_CCMsgkaiFuFoundTableInfoRet, typeof(NetProto.CCMsgKaiFuFoundTableInfo));
            // The pop-up double-charge-card message and the plain double-charge-card message on
            // the next line both use CCMsgDoubleChargeCard. They differ only in id and in handler
            // (OnCCMsgPopDoubleChargeCard_Ret here).
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgPopDoubleChargeCard, OnCCMsgPopDoubleChargeCard_Ret, typeof(NetProto.CCMsgDoubleChargeCard));
            // The plain double-charge-card message reuses CCMsgDoubleChargeCard from the line
            // above and goes to OnCCMsgDoubleChargeCard_Ret.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgDoubleChargeCard, OnCCMsgDoubleChargeCard_Ret, typeof(NetProto.CCMsgDoubleChargeCard));

            // NET_CCMsgDengJiAwardInfoRet is bound to OnNET_CCMsgGradeAwardInfo_Ret, and its body
            // is CCMsgDengjiAwardTableInfo, spelled with a lower-case j. The id, the handler and
            // the type each use a different name, so this statement is the only link between them.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgDengJiAwardInfoRet, OnNET_CCMsgGradeAwardInfo_Ret, typeof(NetProto.CCMsgDengjiAwardTableInfo));
            // The matching award-claim reply, NET_CCMsgGetDengJiAwardRet, goes to
            // OnNET_CCMsgGradeAwardGetResultInfo_Ret with CCMsgGetDengJiAwardRet as body type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgGetDengJiAwardRet, OnNET_CCMsgGradeAwardGetResultInfo_Ret, typeof(NetProto.CCMsgGetDengJiAwardRet));
 
            
            // The first-enter activity info push is routed to OnNET_CCMsgActivityPopup_Ret and
            // read as CCMsgFirstEnterActivityInfo.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateFirstEnterActivityInfo, OnNET_CCMsgActivityPopup_Ret, typeof(NetProto.CCMsgFirstEnterActivityInfo));
            // The buy reply for the same first-enter activity has no body type. Its handler name,
            // OnNET_CCMsgActivityPopupBuy_Ret, pairs it with the popup handler above.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestFirstEnterActivityBuy_Ret,OnNET_CCMsgActivityPopupBuy_Ret);


            // NET_CCMsgClientIsMainAI goes to OnNET_CCMsgClientIsMainAI with MsgClientIsMainAI as
            // body type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgClientIsMainAI, OnNET_CCMsgClientIsMainAI, typeof(NetProto.MsgClientIsMainAI));
            //怪物数量信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgSyncMonsterInfo, OnMsgSyncMonsterInfo, typeof(NetProto.MsgSyncMonsterInfo));
            //战场结算
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgActResult, OnMsgActResult, typeof(NetProto.MsgActResult));
            //跑广播
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgActProto, OnMsgActProto, typeof(NetProto.MsgActProtos));

            //排行榜信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CRankListInfo, OnMsgR2KMsgRankInfo, typeof(NetProto.MsgRankList));
            //勇武坑位属性
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgKengWeiAttriUpdate, OnMsgKengWeiAttriInfo, typeof(NetProto.MsgKengWeiAttriUpdate));
            //勇武坑位购买
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgBuyGoodsRet, OnMsgBugGoodsInfo, typeof(NetProto.MsgBuyGoods));
            //开通勇武坑位回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgKengWeiJinJieUnlockRet, OnMsgKengweiUnlockInfo, typeof(NetProto.MsgKengWeiUnlock));
            //进阶勇武坑位回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgKengWeiJinJieRet, OnMsgJinjie, typeof(NetProto.MsgCommonRet));
            //装备赋灵回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgKengWeiEquipmentUpdateAttr, OnMsgEquipment, typeof(NetProto.MsgEquipmentUpdateAttr));

            //赋灵开始升级
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgrequestFuWenPowOpt_Ret, OnMsgFuwenPowOpt, typeof(NetProto.MsgUpdataFuWenPowData));

            //赋灵升级
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgrequestFuWenLevelup_Ret, OnMsgFuwenLevelUp, typeof(NetProto.MsgFuWenLevelUp));
            //赋灵免费升级回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgrequestFuWenPowSpeedUp_Ret, OnMsgFuWenPowSpeedUp_Ret, typeof(NetProto.MsgFuWenPowSpeedUp));

            //获取助战好友列表回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgrequestUnionBeHelperList_Ret, OnMsgUnionFWHelperList, typeof(NetProto.MsgBeHelperList));
            //更新坑位回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgGetKengWeiInfo_Ret, OnMsgUpdateKengwei, typeof(NetProto.MsgGetKengWeiInfo));

            //更新表情
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgBiaoQing, OnMsgUpdateJJCBiaoQing, typeof(NetProto.MsgBiaoQing));
            //大将军印章卸载
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgMoWenTakeOff_Ret, OnMsgMoWenTakeoff, typeof(NetProto.MsgMoWenPutOn));
            //大将军印章穿戴
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgMoWenPutOn_Ret, SCMsgMoWenPutOnRet, typeof(NetProto.MsgMoWenPutOn));
            //大将军印章强化
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgMoWenMake_Ret, SCMsgMoWenMakeRet, typeof(NetProto.MsgMoWenUpgrade));
            //大将军印章分解
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgMoWenResolve_Ret, SCMsgMoWenResolveRet, typeof(NetProto.MsgMoWenResolve));
            //大将军印章领悟
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgMoWenUpdate_Ret, SCMsgMoWenUpdateRet, typeof(NetProto.MsgPutOnMoWenList));
            //大将军印章属性变更
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgMoWenAttriUpdate, OnNET_CSMsgMoWenAttriUpdate, typeof(NetProto.MsgMoWenAttrUpdate));
            //大将军印章自动替换
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgMoWenAutoReplace_Ret, OnNET_CSMsgMoWenAutoReplaceRet, typeof(NetProto.MsgPutOnMoWenList));
            //大将军印章材料信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgSyncAllMoWenInfo, OnNET_SCMsgSyncAllMoWenInfo, typeof(NetProto.MsgPutOnMoWenList));
            //大将军印章直接分解
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgMoWenResolveFromPutOn_Ret, OnNET_SCMsgMoWenResolveFromPutOn_Ret, typeof(NetProto.MsgMoWenResolve));
            //大将军印章熔炼
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgMoWenRongLian_Ret, SCMsgMoWenRongLianRet, typeof(NetProto.MsgMoWenRongLianRet));

            //多人副本
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgFBInfo, OnGetFBInfo, typeof(NetProto.CCSMsgFBInfo));
            //队伍信息 
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestTeamOpt_Ret, OnNET_CCMsgRequestTeamOpt_Ret, typeof(NetProto.MsgOneTeamInfo));
            //多人副本
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgTeamFBInfo, OnNET_CSMsgTeamFBInfo, typeof(NetProto.CCSMsgTeamFBInfo));

            // NET_S2CMsgAHProto is bound to OnMsgUpdatePMH, whose name does not follow the id,
            // with MsgAHProto as body type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgAHProto, OnMsgUpdatePMH, typeof(NetProto.MsgAHProto));

            //日常任务初始
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestDailyTask_Ret, OnFirstUpdateDailyTask, typeof(NetProto.CCMsgRequestDailyTask_Ret));
            //日常任务更新
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateDailyTask, OnUpdateDailyTask, typeof(NetProto.CCMsgRequestDailyTask_Ret));
            //成就
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestOnceTask_Ret, OnFirstUpdateOnceTask, typeof(NetProto.CCMsgRequestOnceTask_Ret));
            // The once-task update reuses CCMsgRequestOnceTask_Ret, the type of the initial
            // once-task reply on the line above. The daily-task pair above does the same with
            // CCMsgRequestDailyTask_Ret. The first full reply and later updates share one type and
            // differ only in id and handler.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOnceTask, OnUpdateOnceTask, typeof(NetProto.CCMsgRequestOnceTask_Ret));

            //聊天信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgChatToCli, OnChatMsgAddedToClient, typeof(NetProto.CCMsgChatToCli));

            //聊天房间创建
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgChatRoomCreate, OnChatRoomCreate);
            //聊天房间加入
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgChatRoomJoin, OnChatRoomJoin, typeof(NetProto.CCMsgChatRoomId));

            //通用返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgCommonRet, OnNET_CCMsgCommonRet, typeof(NetProto.MsgCommonRet));

            //好友系统信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgFriendAddReqList, OnNET_S2CMsgFriendAddReqList, typeof(NetProto.MsgFriendInfo));

            // The friend-add push uses MsgFriendInfo. The same type serves the request list above,
            // the teammate and stranger adds below and both QieCuo messages, so a change to
            // MsgFriendInfo reaches all six handlers.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgFriendAdd, OnNET_S2CMsgFriendAdd, typeof(NetProto.MsgFriendInfo));

            // The teammate-friend add reuses MsgFriendInfo. Only the id separates it from the
            // plain friend add, and it goes to OnNET_S2CMsgTeamateFriendAdd.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgTeamateFriendAdd, OnNET_S2CMsgTeamateFriendAdd, typeof(NetProto.MsgFriendInfo));

            // The stranger-friend add is also read as MsgFriendInfo and handled by
            // OnNET_S2CMsgStrangerFriendAdd.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgStrangerFriendAdd, OnNET_S2CMsgStrangerFriendAdd, typeof(NetProto.MsgFriendInfo));

            // The player-info reply in the friend group uses MsgGetPlayerInfo, a type separate
            // from MsgFriendInfo.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgFriendGetPlayerInfo, OnNET_S2CMsgFriendGetPlayerInfo, typeof(NetProto.MsgGetPlayerInfo));

            // The teammate-friend delete carries a MsgInt body. The stranger, friend and
            // black-list deletes below use the same type, so all four deletes share one payload
            // shape.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgTeamateFriendDel, OnNET_S2CMsgTeamateFriendDel, typeof(NetProto.MsgInt));

            // The stranger-friend delete reads MsgInt and goes to OnNET_S2CMsgStrangerFriendDel.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgStrangerFriendDel, OnNET_S2CMsgStrangerFriendDel, typeof(NetProto.MsgInt));

            // The friend delete reads MsgInt. NET_S2CMsgPlayerLeave near the end of the method
            // also uses MsgInt, with an unrelated handler.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgFriendDel, OnNET_S2CMsgFriendDel, typeof(NetProto.MsgInt));

            // The black-list delete reads MsgInt, while the black-list add below uses its own
            // MsgBlackFriendInfo type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgBlackFriendDel, OnNET_S2CMsgBlackFriendDel, typeof(NetProto.MsgInt));

            // Friend updates come as MsgFriendInfoUpdate rather than MsgFriendInfo, so
            // OnNET_S2CMsgFriendUpdate reads a different layout from the add handlers.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgFriendUpdate, OnNET_S2CMsgFriendUpdate, typeof(NetProto.MsgFriendInfoUpdate));

            // The black-list add uses MsgBlackFriendInfo, not MsgFriendInfo, unlike the other
            // friend adds.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgBlackFriendAdd, OnNET_S2CMsgBlackFriendAdd, typeof(NetProto.MsgBlackFriendInfo));

            // The find-player reply is typed as MsgFriendFindPlayer and handled by
            // OnNET_S2CMsgFriendFindPlayer.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgFriendFindPlayer, OnNET_S2CMsgFriendFindPlayer, typeof(NetProto.MsgFriendFindPlayer));

            // The QieCuo request reuses MsgFriendInfo and goes to OnNET_S2CMsgReqQieCuo.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgReqQieCuo, OnNET_S2CMsgReqQieCuo, typeof(NetProto.MsgFriendInfo));

            // The QieCuo-ready push also reads MsgFriendInfo and goes to OnNET_S2CMsgQieCuoReady.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgQieCuoReady, OnNET_S2CMsgQieCuoReady, typeof(NetProto.MsgFriendInfo));

            // The union invite sent through the friend group carries MsgInviteJionUnion, spelled
            // as declared.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgInviteJionUnion, OnNET_S2CMsgInviteJionUnion, typeof(NetProto.MsgInviteJionUnion));

            // The QieCuo cancel carries a MsgStr body, unlike the request and ready messages
            // above, which carry MsgFriendInfo.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgCancelQieCuo, OnNET_S2CMsgCancelQieCuo, typeof(NetProto.MsgStr));

            // The HuoYue prize reply uses MsgHuoYuePrize.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestHuoYuePrize_Ret, OnNET_CCMsgRequestHuoYuePrize_Ret, typeof(NetProto.MsgHuoYuePrize));

            // The Inborn open reply uses MsgInbornOpen. The Inborn bindings from here to the
            // select reply each have their own id and handler.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornOpen_Ret, OnNET_SCMsgInbornOpen_Ret, typeof(NetProto.MsgInbornOpen));

            // The Inborn XiLian reply is read as MsgInbornXiLian.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornXiLian_Ret, OnNET_SCMsgInbornXiLian_Ret, typeof(NetProto.MsgInbornXiLian));

            // The Inborn upgrade reply carries MsgInbornUpgrade.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornUpgrade_Ret, OnNET_SCMsgInbornUpgrade_Ret, typeof(NetProto.MsgInbornUpgrade));

            // The hero-attribute sync for Inborn uses MsgInbornSyncAddHeroAttr.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgSyncInbornAddHeroAttr, OnNET_SCMsgSyncInbornAddHeroAttr, typeof(NetProto.MsgInbornSyncAddHeroAttr));

            // The XinYang attribute sync for Inborn uses MsgInbornSyncXinYangAttr, which is
            // separate from the hero sync above.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgSyncInbornXinYangAttr, OnNET_SCMsgSyncInbornXinYangAttr, typeof(NetProto.MsgInbornSyncXinYangAttr));

            // The Inborn rename reply carries MsgInbornRename.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornRename_Ret, OnNET_SCMsgInbornRename_Ret, typeof(NetProto.MsgInbornRename));

            // The Inborn reset reply only has the generic MsgCommonRet, so its handler gets no
            // Inborn-specific body.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornReset_Ret, OnNET_SCMsgInbornReset_Ret, typeof(NetProto.MsgCommonRet));

            // The Inborn add-new reply also uses MsgCommonRet, like the reset reply above.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornAddNew_Ret, OnNET_SCMsgInbornAddNew_Ret, typeof(NetProto.MsgCommonRet));

            // The Inborn star-count reply is typed as MsgInbornGetStarLeft.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornGetStarCnt_Ret, OnNET_SCMsgInbornGetStarCnt_Ret, typeof(NetProto.MsgInbornGetStarLeft));

            // The Inborn select reply uses MsgInbornSelect, the last of the Inborn group.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornSelect_Ret, OnNET_SCMsgInbornSelect_Ret, typeof(NetProto.MsgInbornSelect));

            // The shop-info push uses MsgShopInfo. The shop-date-reset push further down reuses
            // this type with a different handler.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgShopInfo, OnNET_S2CMsgShopInfo, typeof(NetProto.MsgShopInfo));

            // The shop buy reply carries MsgShopBuy and goes to OnNET_S2CMsgBuyRet.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgBuyRet, OnNET_S2CMsgBuyRet, typeof(NetProto.MsgShopBuy));

            // The client-relogin message is registered without a body type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgClientReLogin, OnNET_SCMsgClientReLogin);

            // The JinBi purchase reply uses CCMsgBuyJinBi_Ret. It is separate from the daily JinBi
            // purchase reset registered earlier without a type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyJinBi_Ret, OnNET_CCMsgBuyJinBi_Ret, typeof(NetProto.CCMsgBuyJinBi_Ret));

            // The union task list push carries CMsgUnionTaskList.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateUnionTaskList, OnNET_CCMsgUpdateUnionTaskList, typeof(NetProto.CMsgUnionTaskList));

            // The union task prize reply uses CMsgUnionTaskPrize.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestUnionTaskPrize_Ret, OnNET_CCMsgRequestUnionTaskPrize_Ret, typeof(NetProto.CMsgUnionTaskPrize));

            // The single union task update uses CMsgUpdateOneUnionTask, which differs from the
            // list type above.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOneUnionTask, OnNET_CCMsgUpdateOneUnionTask, typeof(NetProto.CMsgUpdateOneUnionTask));

            // The random-star reply for union tasks is read as CMsgUnionTaskRandomStar.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestRandomTaskStar_Ret, OnNET_CCMsgRequestRandomTaskStar_Ret, typeof(NetProto.CMsgUnionTaskRandomStar));

            // The team-enter-fight-region time push uses MsgTeamEnterFightReginTime, spelled as
            // declared.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgTeamEnterFightReginTime, OnNET_S2CMsgTeamEnterFightReginTime, typeof(NetProto.MsgTeamEnterFightReginTime));
            //同步创建器夺旗战区成功消息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgCreateDuoQiReginSeccess, OnNET_S2CMsgCreateDuoQiReginSeccess, typeof(NetProto.CCMsgDuoQiTeamID));

            // The DuoQi result uses CMsgDuoQiResult, one of several DuoQi bindings that each have
            // their own type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgDuoQiResult, OnNET_CCMsgDuoQiResult, typeof(NetProto.CMsgDuoQiResult));

            // The battle QiZi get reply carries CMsgBattleQiZi.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestGetBattleQiZi_Ret, OnNET_CCMsgRequestGetBattleQiZi_Ret, typeof(NetProto.CMsgBattleQiZi));

            // The battle QiZi miss reply is read as CMsgDuoQiMissRet.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestMissBattleQiZi_Ret, OnNET_CCMsgRequestMissBattleQiZi_Ret, typeof(NetProto.CMsgDuoQiMissRet));

            // The DuoQi region state push uses MsgDuoQiRegionState.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgUpdateDuoQiState, OnNET_S2CMsgUpdateDuoQiState, typeof(NetProto.MsgDuoQiRegionState));

            // The team player info change uses MsgChangeTeamPlayerInfo.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgChangeOneTeamPlayerInfoToClient, OnNET_CCMsgChangeOneTeamPlayerInfoToClient, typeof(NetProto.MsgChangeTeamPlayerInfo));

            // The battle QiZi change push carries MsgChangeQiZi.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgChangeBattleQiZi, OnNET_S2CMsgChangeBattleQiZi, typeof(NetProto.MsgChangeQiZi));

            // NET_S2CMsgAddHelpHit is registered without a body type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgAddHelpHit, OnNET_S2CMsgAddHelpHit);

            // The shop-date-reset push reuses MsgShopInfo from the shop-info binding above, with
            // its own handler.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgShopDateReset, OnNET_S2CMsgShopDateReset, typeof(NetProto.MsgShopInfo));

            // The activity money change carries MsgKeyValue. NET_CCMsgUpdateResID near the end of
            // the method shares this type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgActMoneyChange, OnNET_S2CMsgActMoneyChange, typeof(NetProto.MsgKeyValue));

            // The union brief info reply uses MsgRequestUnionBrefInfo.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestUnionBrefInfo_Ret, OnNET_CCMsgRequestUnionBrefInfo_Ret, typeof(NetProto.MsgRequestUnionBrefInfo));

            // The XSSJ box reply is read as CCMsgOpenBaoXiangToClint, the same type as the
            // draw-box reply earlier.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestXSSJBaoXiangRet, OnNET_CCMsgRequestXSSJBaoXiangRet, typeof(NetProto.CCMsgOpenBaoXiangToClint));

            // The TuiSong info push uses CCMsgTuiSongInfo.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateTuiSongInfo, OnNET_CCMsgUpdateTuiSongInfo, typeof(NetProto.CCMsgTuiSongInfo));

            // The TuiSong buy reply has no body type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestTuisSongBuy_Ret, OnNET_CCMsgRequestTuisSongBuy_Ret);

            // The TiLi get reply carries CCMsgeGetTiLiRet, spelled as declared.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestGetTiLi_Ret, OnNET_CCMsgRequestGetTiLi_Ret, typeof(NetProto.CCMsgeGetTiLiRet));

            // The day-reset push is registered without a body type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateDayReset, OnNET_CCMsgUpdateDayReset);

            // The card box open reply uses CCMsgOpenCardBaoXiang_Ret.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestOpenCardBaoXiang_Ret, OnMsgOpenCardBaoXiang_Ret, typeof(NetProto.CCMsgOpenCardBaoXiang_Ret));
            // The card box state push carries CCPlayerCardBaoXiangUpdate.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCPlayerCardBaoXiangUpdate, OnMsgPlayerCardBaoXiangUpdate, typeof(NetProto.CCPlayerCardBaoXiangUpdate));

            //玩法--每日活动
            //每日活动勇武类型返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestDAilyActType_Ret, OnMsgDAilyActType_Ret, typeof(NetProto.CMsgDailyuActType));
            //更新每日活动商店商品
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateDailyActShopGoods, OnMsgUpdateDailyActShopGoods, typeof(NetProto.MsgBuyDailyActShopGoods));
            //请求每日活动排行榜回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestDailyActRankList_Ret, OnMsgUpdateDailyRankList, typeof(NetProto.MsgDailyActRankData));
            //每日活动结算
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateDailyActPrizeState, OnMsgUpdateDailyActPrize, typeof(NetProto.MsgDailyActPrzie));
            //结算排名数区数据
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgResultDailyActRegion_Ret, OnMsgUpdateResultDailyActRegion, typeof(NetProto.CCMsgResultDailyActToclinet));
            //每日活动排行历史记录
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgDailyAcrRankOverRecordToClient, OnMsgUpdateDailyRankOverRecord, typeof(NetProto.MsgDailyActOverRecord));
            //每日活动商店
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateAllDailyActShopGoods, OnMsgUpdateShopGoods, typeof(NetProto.MsgUpdateAllDailyActShopGoods));

            //玩家领取福利相关列表
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestDrawRewardPlayerInfo_Ret, OnDrawRewardPlayerInfo_Ret, typeof(NetProto.MsgDrawRewardPlayerInfo));

            //监听服务器发回创建怪物请求
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgCreateMonsterFromClient_Ret, OnNET_CCMsgCreateMonsterFromClient_Ret, typeof(NetProto.MsgCreateMonsterFromClient));

            //收到请求杀死一个怪的返回信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgKillMonsterFromClient_Ret, OnNET_CCMsgKillMonsterFromClient_Ret, typeof(NetProto.MsgKillMonsterFromClient));
            //添加增益buff消息返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAddBuffByClient_Ret, OnNET_CCMsgAddBuffByClient_Ret, typeof(NetProto.MsgCommonRet));
            //修改BUFF时间
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgChangeBuffEndTimeByClient_Ret, OnNET_CCMsgChangeBuffEndTimeByClient_Ret, typeof(NetProto.MsgCommonRet));
            //副本中添加增益buff消息返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAddBuffByClientFB_Ret, OnNET_CCMsgAddBuffByClientFB_Ret, typeof(NetProto.MsgCommonRet));
            //收到buff状态更新消息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgSyncBuffStatusToClient, OnNET_CCMsgSyncBuffStatusToClient, typeof(NetProto.MsgSyncBuffStatus));
            // The brief buff status sync reuses MsgSyncBuffStatus from the full buff sync above.
            // The two differ only by id and handler.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgSyncBuffBriefStatusToClient, OnNET_SCMsgSyncBuffBriefStatusToClient, typeof(NetProto.MsgSyncBuffStatus));

            // The chapter box state push uses MsgUpdateChapterBaoXiangState.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOneChapterBaoXiangState, OnNET_CCMsgUpdateOneChapterBaoXiangState, typeof(NetProto.MsgUpdateChapterBaoXiangState));

            // The box open reply carries CCMsgOpenBaoXiang_Ret. Several reward replies near the
            // end of the method reuse this same type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgOpenBaoXiang_Ret, OnNET_CCMsgOpenBaoXiang_Ret, typeof(NetProto.CCMsgOpenBaoXiang_Ret));
            
            //服务器返回wj信息和状态
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_MsgWJDetailInfoAndState,
                OnNET_CCMsgInitWJDetailInfoAndState, typeof(NetProto.MsgRegionWujiangAndState));
            
            //服务器通知客户端刷新地图怪物信息状态
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateEnemyMonsterState,
                OnNET_CCMsgUPMonsterState, typeof(NetProto.MsgRegionMonsterState));
            
            
            // The outdoor room update uses MsgOutDoorInfo. The room search reply below shares this
            // type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOutDoorRoom,
                OnNET_CCMsgUPRoom, typeof(NetProto.MsgOutDoorInfo));
            
           // The room search reply reuses MsgOutDoorInfo and is handled by OnNET_CCMsgSearchRoom.
           Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestSearchOutDoorRoom_Ret,
                OnNET_CCMsgSearchRoom, typeof(NetProto.MsgOutDoorInfo));

            
            // The all-region-object push carries CMsgAllRegionObjcet, spelled as declared.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateAllRegionObject,
               OnNET_CCMsgUpdateAllRegion, typeof(NetProto.CMsgAllRegionObjcet));
            
            // The get-region-object reply goes to OnNET_CCMsgGETBaoXiang with
            // CMsgRequestGetRegionObjectRet as body type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestGetRegionObject_Ret,
               OnNET_CCMsgGETBaoXiang, typeof(NetProto.CMsgRequestGetRegionObjectRet));
            
            // The region object position push uses CMsgCreateRegionObjectPos.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgCreateRegionObjectPos,
              OnNET_CCMsgCREATRegionPos, typeof(NetProto.CMsgCreateRegionObjectPos));

           // The killer info carries CCMsgKIllerInfo and goes to OnNET_CCMsgKillerInfo.
           Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgKillerInfo,
              OnNET_CCMsgKillerInfo, typeof(NetProto.CCMsgKIllerInfo));
            
            // The create-region-object push is read as CMsgCreateRegionObject.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CMsgCreateRegionObject,
               OnNET_CCMsgCREATRegion, typeof(NetProto.CMsgCreateRegionObject));
            
            // The region object update uses CMsgRegionObject and goes to OnNET_CCMsgUPRegionState.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CMsgUpdateRegionObject,
               OnNET_CCMsgUPRegionState, typeof(NetProto.CMsgRegionObject));

            // The outdoor box state push carries MsgUpdateOutDoorBaoXiangStateAndPosGroup.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOutDoorBaoXiangState,
                OnNET_CCMsgUPCZBaoXiang, typeof(NetProto.MsgUpdateOutDoorBaoXiangStateAndPosGroup));

            // The enter-outdoor-room reply uses MsgOneRoomInfo, which differs from the
            // MsgOutDoorInfo used by the room list messages.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgEnterOutDoorRoomRet,
                OnNET_CCMsgEnterOutDoorRoomRet, typeof(NetProto.MsgOneRoomInfo));

            // The delete-fighter push carries MsgDeleteFighter.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgDeleteFighter,
                OnNET_CCMsgDeleteFighter, typeof(NetProto.MsgDeleteFighter));
            
            
            // The random monster sync uses MsgRandomMonsterArea and goes to
            // OnNET_CCMsgRandomMonsterToClient.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgSyncRandomMonsterToClient,
                OnNET_CCMsgRandomMonsterToClient, typeof(NetProto.MsgRandomMonsterArea));
            
            //勇武坑位符文属性
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateKenWeiFuWenAttri, OnNET_CCMsgUpdateKenWeiFuWenAttri, typeof(NetProto.MsgKenWeiFuWenAttr));
            //一键升级回应
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgEquipmentUpgradeAll_Ret, OnNET_CCMsgEquipmentUpgradeAll_Ret, typeof(NetProto.MsgEquipmentUpgradeAll));


            //军团长同意/拒绝某玩家请求加入到自己的军团
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret, OnNotifyUnionOwnerOrElderRequesterJoinInUnion_Ret, typeof(NetProto.CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret));
            //军团长踢除人
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgUnionKickOut_Ret, OnNET_CCMsgUnionKickOut_Ret, typeof(NetProto.CMsgUnionGuid));
            //军团助威
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgSupport, OnNET_CCMsgUnionSupport, typeof(NetProto.MsgSupport));
            //别人向自己发起的助威
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgRequestSupport, OnNET_CCMsgUnionRequestSupport, typeof(NetProto.MsgSupport));
            //请求助威列表
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgUnionRequestSupportList_Ret, OnNET_CCMsgUnionRequestSupportList, typeof(NetProto.MsgSupportList));
            //修改军团名字返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgModifyUnionIcon_Ret, OnNET_CCMsgUnionModifyUnionName_Ret, typeof(NetProto.MsgCommonRet));
            //解散军团返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgNodifyDestroyUnion, OnNET_CCMsgDestroyUnion);
            //退出军团返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgQuitUnion_Ret, OnNET_CCMsgQuitUnion_Ret, typeof(NetProto.MsgPlayerGuid));
            //建筑信息返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgGetUnionBuildingList_Ret, OnNET_CCMsgUnionBuildingList_Ret, typeof(NetProto.MsgUnionBuildingList));
            //主动推送军团日志信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgUnionLog, OnNET_CCMsgUnionLog, typeof(NetProto.MsgUnionLog));
            //建筑升级返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgUnionBuildingLevelUp, OnNET_CCMsgUnionBuildingLevelUp, typeof(NetProto.MsgUnionBuildingLevelUp));
            //军团日志信息返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgRequestUnionLog_Ret, OnNET_S2CMsgUnionLogList, typeof(NetProto.MsgUnionLogList));
            //修改军团公告返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgModifyUnionNotice_Ret, OnNET_S2CMsgModifyUnionNotice_Ret, typeof(NetProto.CCMsgModifyUnionNotice));
            //军团招募返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgUnionRecruitMember_Ret, OnNET_S2CMsgUnionRecruitMember_Ret, typeof(NetProto.MsgUnionRecruitMemberInfo));

            //传送点
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgTransmit, OnNET_S2CMsgTransmit, typeof(NetProto.MsgTransmit));

            //个人邮件
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_SCMsgSendPersonalMail, OnNET_S2CMsgPersonalMail, typeof(NetProto.MsgPersonalMailInfo));
            // The personal mail reply uses MsgPersonalMailRet. The personal mail push on the line
            // above carries MsgPersonalMailInfo instead.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgPersonalMailRet, OnNET_S2CMsgPersonalMailRet, typeof(NetProto.MsgPersonalMailRet));

            //采集点
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateCollectionAreaState, OnNET_S2CMsgUpdateCollectionAreaState, typeof(NetProto.CCMsgCollectionAreaState));
            //夏谷信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateXiaGuInfo, OnNET_S2CMsgUpdateXiaGuInfo, typeof(NetProto.CCMsgXiaGuInfo));
            // The XiaGu boss refresh uses CCMsgXiaGuBoss, which is separate from the XiaGu info
            // type above.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRefashXiaGuBoss, OnNET_S2CMsgRefashXiaGuBoss, typeof(NetProto.CCMsgXiaGuBoss));
            
            // The mini-map talk reply carries MsgMiniMapTalk and goes to CCMsgMiniMapTalk_Ret.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgMiniMapTalk_Ret, CCMsgMiniMapTalk_Ret, typeof(NetProto.MsgMiniMapTalk));
            //特权说明
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNovicePrivilegeCfg, CCMsgNovicePrivilegeCfg, typeof(NetProto.CCMsgActivityNovicePrivilegeCfg));
            //新的特权礼包信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNovicePrivilegeInfo, CCMsgNovicePrivilegeInfo, typeof(NetProto.CCMsgActivityNovicePrivilegeInfo));
            // The YY activity award push uses MsgYYActAwards.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMSG_YY_ACT_AWARD, CCMsgYY_ACT_AWARD, typeof(NetProto.MsgYYActAwards));
            //ios充值物品ID
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRealRMBShopGoodsID_Ret, CCMsgRealRMBShopGoodsID_Ret, typeof(NetProto.MsgRealRmbShopGoodsID));
            // The day-change push is registered without a body type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateDayChange, CCMsgUpdateDayChange);
            //购买充值物品返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgBuyRealRMBShopGoods_Ret, CCMsgBuyRealRMBShopGoods_Ret, typeof(NetProto.CCMsgOpenBaoXiang_Ret));
            //特权卡信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTeQuanKaInfo, CCMsgCMsgTeQuanKaInfo, typeof(NetProto.CMsgTeQuanKaInfo));
            //领取特权卡专属奖励
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgGetTeQuanKaPrize_Ret, CCMsgGetTeQuanKaPrize_Ret, typeof(NetProto.CCMsgOpenBaoXiang_Ret));
            //受到击杀信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBattleKillInfo, CCMsgBattleKillInfo, typeof(NetProto.MsgKillInfo));
            //更新通关奖励信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateStagePrizeInfo, CCMsgUpdateStagePrizeInfo, typeof(NetProto.CMsgStagePrizeInfo));
            //领取通关奖励
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestGetStagePrize_Ret, CCMsgRequestGetStagePrize_Ret, typeof(NetProto.CCMsgOpenBaoXiang_Ret));
            //外地图增益资源战增益奖励
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgGetJinBiInOutDoor, CCMsgGetJinBiInOutDoor, typeof(NetProto.MsgGetJinBiInOutDoor));
            //领取特权卡每日奖励
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgGetTeQuanKaOncePrize_Ret, CCMsgGetTeQuanKaOncePrize_Ret, typeof(NetProto.CCMsgOpenBaoXiang_Ret));

            //服务器通知客户端玩家单点移动轨迹
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgPlayerPos, S2CMsgPlayerPos, typeof(NetProto.MsgPos));
            //服务器直接发回玩家信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgAroundPlayer, OnAroundPlayer, typeof(NetProto.MsgRemotePlayers));
            //服务器通知客户端玩家离开视野
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgPlayerLeave, OnAroundEntityRemove, typeof(NetProto.MsgInt));
            //服务器通知玩家resId更新
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateResID, OnPlayerResIDUpdate, typeof(NetProto.MsgKeyValue));
            // The gift pack reply carries CMsgGiftPackRet. It is the last binding, so a handler
            // added after this statement is also registered in the same pass.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsg_RequestGiftPack_Ret, OnMsg_RequestGiftPack_Ret, typeof(NetProto.CMsgGiftPackRet));
        }
    }
}
