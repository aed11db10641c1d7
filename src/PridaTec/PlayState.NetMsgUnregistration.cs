/*
 * Releases the server-to-client message handling held by PlayState. UnregisterNetMsg walks a
 * fixed, hand-written list of NET_MSG_S2C IDs and passes each one to UnregisterMessageDelegate on
 * the NetMsgGlobalHandler singleton. The list spans gift packs, positions, guild, mail, shop,
 * tasks, timed activities, combat sync, blood-line, equipment-slot and friend messages. Nothing in
 * PlayState itself is read or written; the only shared object is the handler, fetched again
 * through GetSingleton() for every call. The calls run strictly top to bottom with no branch or
 * loop, so an exception from any one of them stops everything after it.
 */
using UnityEngine;
using NetProto;
using PridaTec;

namespace PridaTec
{
    public partial class PlayState : IGameState
    {
        /// <summary>
        /// Takes no arguments and returns nothing. Every statement follows one pattern: fetch the
        /// handler with GetSingleton(), then call UnregisterMessageDelegate with a single enum
        /// value. No delegate is passed, so each removal is keyed by the message ID alone, and the
        /// handler decides what that means for whatever is attached to the ID. The list does not
        /// depend on what the state did while active: each named ID is passed whether or not
        /// anything was attached to it. No try/catch wraps the calls, so a throw partway down
        /// leaves every later ID untouched. To cover a new S2C ID, a maintainer must add its line
        /// by hand; nothing derives the list.
        /// </summary>
        public void UnregisterNetMsg()
        {
            //分享礼包返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsg_RequestGiftPack_Ret);          

            //同步自己位置
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgPlayerPos);  
            //同步其他玩家位置
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgAroundPlayer);
            //其他玩家离开
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgPlayerLeave);
            //改变资源
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateResID);
            //领取成长基金单个奖励
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgGetTeQuanKaOncePrize_Ret);
            //获取到副本完成的金币
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgGetJinBiInOutDoor);
            //更新阶段奖励信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateStagePrizeInfo);
            //返回阶段奖励
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestGetStagePrize_Ret);
            //通知客户端主角杀死玩家数量发生变化
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBattleKillInfo);
            //返回领取特权卡奖励
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgGetTeQuanKaPrize_Ret);
            //特权卡信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTeQuanKaInfo);
            //购买商品返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgBuyRealRMBShopGoods_Ret);
            //玩家数据天变更
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateDayChange);
            //购买返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRealRMBShopGoodsID_Ret);
            //结算元宝
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMSG_YY_ACT_AWARD);
            //获取当前新手特权礼包礼包购买情况
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNovicePrivilegeInfo);
            //获取当前新手特权礼包礼包配置
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNovicePrivilegeCfg);
            //合成武魂
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgComposeGoods_Ret);
            //更换口头像框
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgChangeTouXiangKuangID_Ret);
            //密语返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgMiniMapTalk_Ret);
            //领取每日VIP礼包
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgGetVipGiftEveryDay_Ret);
            //购买vip礼包
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyVIPGift_Ret);
            //更新领地探索状态
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateCollectionAreaState);
            // This ID and the next follow the territory-exploration line without a heading of
            // their own. They go through the same handler call as every other entry, keyed only by
            // the enum value. Each is a separate member of NET_MSG_S2C and needs its own line;
            // removing one does nothing to the other.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateXiaGuInfo);
            // The member is spelled Refash, and the line must match that spelling exactly. The
            // argument is a compile-time enum reference, not a string, so changing the spelling
            // here alone would stop the file from compiling.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRefashXiaGuBoss);
            //更新战斗力
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgUpdateWJFightPower);
            //查看评论返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestHeroComment_Ret);
            //私信返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgPersonalMailRet);
            //合成碎片返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgComposeSuiPian_Ret);
            //更新战斗力
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateFightPower);
            //发送私信返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgSendPersonalMail);           
            // NET_S2CMsgTransmit sits between the personal-mail reply and the guild block with no
            // heading. Its position in the list has no effect on the call: no statement reads
            // anything another statement produced.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgTransmit);            
            //公会发出的征召成功
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgUnionRecruitMember_Ret);
            //公告修改成功
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgModifyUnionNotice_Ret);
            //返回公会日志
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgRequestUnionLog_Ret);
            //公会建筑等级变化
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgUnionBuildingLevelUp);
            //成员变化时刷新全部信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgUnionLog);
            //公会建筑列表
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgGetUnionBuildingList_Ret);
            //公会退出返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgQuitUnion_Ret);
            //公会返回解散
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgNodifyDestroyUnion);
            //返回公会集资
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgUnionRequestSupportList_Ret);
            //修改公会图标
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgModifyUnionIcon_Ret);
            //踢出公会返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgUnionKickOut_Ret);
            //集资完成
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgSupport);
            //发起集资返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgRequestSupport);
            // 通知公会管理员有玩家请求进入公会
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret); 
            //一键升级的返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgEquipmentUpgradeAll_Ret); 
            //更新坑位附文属性
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateKenWeiFuWenAttri);
            //开服第三天的时候显示新礼包的小怪怎么送过来
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgSyncRandomMonsterToClient);
  			//删除副本中的角色
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgDeleteFighter);
            //进入主城评分系统
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgEnterOutDoorRoomRet);
            //更新领地探索的宝箱状态
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOutDoorBaoXiangState);
            //更新野外搜索对象信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CMsgUpdateRegionObject);
            //创建野外搜索对象
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CMsgCreateRegionObject);
            //更新野外搜索对象状态位置
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgCreateRegionObjectPos);
            //向服务器请求取得野外搜索对象返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestGetRegionObject_Ret);
            //更新所有野外搜索对象
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateAllRegionObject);
            //领地探索搜索返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestSearchOutDoorRoom_Ret);
            //增加结果
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOutDoorRoom);
            //返回状态
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateEnemyMonsterState);
            //请求武将对象属性信息和战斗状态
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_MsgWJDetailInfoAndState);
            //向服务器请求取得解开宝箱结果
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgOpenBaoXiang_Ret);
            //取得某一个章节的宝箱状态
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOneChapterBaoXiangState);
            //广播通知玩家状态
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgSyncBuffStatusToClient);
            //每日限时特卖刷新所有道具
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateAllDailyActShopGoods);
            //同步专属玩家排行分段数值
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgDailyAcrRankOverRecordToClient);
            //提交每日活动玩法结果返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgResultDailyActRegion_Ret);
            //进入副本是否领取每日活动的奖励
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateDailyActPrizeState);
            //请求每日活动指定排行版列表返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestDailyActRankList_Ret);
            //每日限时特卖商品
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateDailyActShopGoods);
            //请求每日活动类别返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestDAilyActType_Ret);
            //增加buff返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAddBuffByClient_Ret);
            //更改buffDEND_TIME返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgChangeBuffEndTimeByClient_Ret);
            //增加buff返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAddBuffByClientFB_Ret);
            //请求获取抽奖活动玩家基础信息返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestDrawRewardPlayerInfo_Ret);
            //通知中心服生成一个对应编号的怪返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgCreateMonsterFromClient_Ret);
            //通知中心服杀死一个指定编号的怪返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgKillMonsterFromClient_Ret);
            //副本中能打开同一个卡牌宝箱的的玩家信息更新
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCPlayerCardBaoXiangUpdate);
            //请求自己发起的组队的结果
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestTeamOpt_Ret);
            //是否为队长
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgFBInfo);
            // This starts a run of six IDs under the team-leader heading above, with no headings
            // of their own. NET_CSMsgTeamFBInfo is a separate enum member from NET_CSMsgFBInfo on
            // the line before, so both lines are needed. Releasing one does not release the other.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgTeamFBInfo);
            // NET_CCMsgIsReadyForFightRet and the NET_SCMsgIsReadyForFightRet on the next line
            // share a stem but differ in prefix. They are two enum members, so each is passed
            // separately.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgIsReadyForFightRet);
            // This is the SC-prefixed counterpart of the line above. Dropping either line would
            // leave that one ID out of this method's list while its twin is still removed.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgIsReadyForFightRet);
            // NET_SCMsgLevelLoadFinishRet is passed like the others, with no check on whether a
            // level is loading or finished. The method does the same work in any state it is
            // called from.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgLevelLoadFinishRet);
            // NET_CCMsgClientIsMainAI is released with no condition on which client holds that
            // role. Nothing here reads the message content or any flag.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgClientIsMainAI);
            // NET_CCMsgSyncMonsterInfo closes the run of six unheaded IDs. The next line returns
            // to commented entries.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgSyncMonsterInfo);
            //限时礼包返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeConsumeActiveAward_Ret);
            //限时礼包
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeConsumeActiveAwardInfo_Ret);
            //魔盒
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateMagicBoxInfo);
            // This continues the magic-box group started on the line above.
            // NET_CCMsgGiveMagicBoxPrizeInfo and the XiPai reply after it have no headings but
            // belong to the same set of IDs.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgGiveMagicBoxPrizeInfo);
            // This is the last of three magic-box IDs: info update, prize info, and this XiPai
            // reply. All three must be listed for the whole group to pass through
            // UnregisterMessageDelegate.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestMagicBoxXiPai_Ret);
            //兑换结果
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestExchangeGoodsInfo_Ret);
            // This is the second of the exchange pair. The info reply above and this goods reply
            // are different enum members, so each has its own call.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestExchangeGoods_Ret);
            // Three KaiFu found IDs follow in a row: the buy reply, the award reply and the
            // table-info reply. Found is the enum's own spelling and must stay as written for the
            // reference to compile.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgKaiFuBuyFoundRet);
            // This is the award reply of the KaiFu found trio. It is independent of the buy reply
            // above; either can be removed from the list without changing what the other line
            // does.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgKaiFuFoundGetAwardRet);
            // This is the table-info reply, the last KaiFu found ID. The three lines have no
            // heading and rely on their shared prefix to read as one group.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgKaiFuFoundTableInfoRet);
            // NET_CCMsgPostRoleState stands alone between the KaiFu found group and the paid-gift
            // heading. It goes through the same call with no condition.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgPostRoleState);
            //付费礼包信息返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimePayActiveAward_Ret);
            // This is the second half of the paid-gift pair. The list releases the Award_Ret and
            // AwardInfo_Ret variants separately, and the same Info/Award pairing repeats for the
            // daily-pay, Wujiang, VIP, optional-charge and limit-buy groups below.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimePayActiveAwardInfo_Ret);
            //付费礼包
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeDayPayActiveAwardInfo_Ret);
            // This is the award reply paired with the daily-pay info reply above. Each Info/Award
            // pair needs both lines; leaving one out keeps that one ID out of this method's list.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeDayPayActiveAward_Ret);
            //充值和消费的排行榜奖励信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeRankPayActivityAwardInfo_Ret);
            // The ranking group has four IDs: award info for Pay and Charge, then rank lists for
            // Pay and Charge. Pay and Charge are separate enum members at every step, so the group
            // takes four calls, not two.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeRankChargeActivityAwardInfo_Ret);
            // This is the Pay rank-list reply, third of the four ranking IDs. Its Charge
            // counterpart follows on the next line.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestTimePayActivityRankList_Ret);
            // This is the Charge rank-list reply, closing the four-ID ranking group.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestTimeChargeActivityRankList_Ret);
            //武将培养返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeWujiangActivityAwardInfo_Ret);
            // This is the award reply paired with the Wujiang activity award-info reply on the
            // line above.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeWujiangActivityAward_Ret);
            //VIP
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeVipActivityAwardInfo_Ret);
            // This is the award reply paired with the VIP activity award-info reply above. It is a
            // different ID from the VIP gift replies listed elsewhere in this method.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeVipActivityAward_Ret);
            //任选充返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeOptionalChargeActivityAwardInfo_Ret);
            // This is the award reply paired with the optional-charge award-info reply above.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeOptionalChargeActivityAward_Ret);
            //限时狂购
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeLimitBuyActivityAwardInfo_Ret);
            // This is the award reply paired with the limit-buy award-info reply above. It ends
            // the run of Info/Award pairs for timed activities.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTimeLimitBuyActivityAward_Ret);
            //扫荡资源副本返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestSaoDangResourceFB_Ret);
            //3连抽返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAwardToDayTeQuanCard_Ret);          
            // This follows the TeQuan card award line under the same heading. ZhiZun and TeQuan
            // are distinct enum members, so the card award replies take two calls.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAwardToDayZhiZunCard_Ret);
            //成长基金
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyTeQuanCardAward);
            // NET_CCMsgTeQuanCardInfo follows the TeQuan card purchase award under the growth-fund
            // heading. It is a different member from NET_CCMsgTeQuanKaInfo near the top of the
            // method; the two spellings name two separate IDs.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgTeQuanCardInfo);
            //更新某个章节的领取宝箱状态
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateLTSJBaoXiangState);
            //限时时间经验奖励
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateLTSJExp);
            //限时时间奖励
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateLTSJPrize);
            //限时时间活动信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateLTSJInfo);
            //领取返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAwardDailyUseZuanShiAward_Ret);
            // Four daily-reward IDs run here without headings. They are a query and an award for
            // ZuanShi use, then a query and an award for ChongZhi, with the ZuanShi award reply on
            // the line above. Each query/award pair needs both lines.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgQueryDailyUseZuanShiAwardInfo_Ret);
            // This is the ChongZhi query reply, matching the ZuanShi query on the previous line.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgQueryDailyChongZhiAwardInfo_Ret);
            // This is the ChongZhi award reply, the last of the four daily-reward IDs.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAwardDailyChongZhiAward_Ret);
            //购买vip礼包返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyVIPGift_Ret);
            // This is the VIP gift info query reply, listed after the VIP gift purchase reply
            // under the same heading. It is a different member from the VIP gift config query near
            // the end of the method.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgQueryVIPGiftInfo_Ret);
            //额度获取时长数据返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyXianShiDuiHuanItem_Ret);
            // This is the XianShiDuiHuan info reply, paired with the item purchase reply above.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestXianShiDuiHuanInfo_Ret);
            // A buy reply and an info reply for QuanFuXianGouLiBao follow, mirroring the
            // XianShiDuiHuan buy/info pair just above.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyQuanFuXianGouLiBao_Ret);
            // This is the info reply of the QuanFuXianGouLiBao pair, and the last entry before the
            // blank line that starts the region and attribute block.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestQuanFuXianGouLiBaoInfo_Ret);

            //开启新副本
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMSG_S2C_DEBUG_OPEN);
            //设置副本开启状态
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgQuestFirstEnterRegionRet);
            //通知服务器更改大厅特效
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNofiyDaTingEffect);
            // NET_CCMsgResultFB_Ret follows the lobby-effect line with no heading. Each line is
            // independent of its neighbours, so it can be moved within the list without effect.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgResultFB_Ret);
            //qie场景返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgChangeRegionRet);
            // NET_CSMsgSwitchToFightServerRegion is one of three region-change IDs, after the
            // change-region reply above. Sharing a topic does not group them in the handler call;
            // each must be passed on its own.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgSwitchToFightServerRegion);
            // This back-to-main-city notice is the third region-change ID. All three lines are
            // needed for the set to be covered.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgNotifyBackToRSMainCity);
            //返回当前阵型
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgFormation);
            //根据物品原始名称更新拥有的物品数量
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgUpdateGoodsCountByOriName);
            // NET_CSMsgAttriUpdate sits between the goods-count update and the guild attribute
            // update with no heading. It is a different member from the guild, WuJiang, KengWei
            // and MoWen attribute updates elsewhere in the list.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgAttriUpdate);
            //公会属性更新
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateUnionAttri);
            //武将属性更新
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgWuJiangAttriUpdate);
            //game server返回断线重连
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgReConnect_Ret);
            //断线重连场景数据
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CReConnectRegionInfo);
            //请求每日任务返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestDailyTask_Ret);
            //更新每日任务
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateDailyTask);
            //请求一次性任务
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestOnceTask_Ret);
            // This update ID pairs with the once-task request reply above, in the same
            // request-reply-plus-update shape as the daily-task pair before it.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOnceTask);
            //聊天返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgChatToCli);
            //聊天房间创建
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgChatRoomCreate);
            //进入聊天房间返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgChatRoomJoin);
            //增加一个新武将
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAddWuJiang);
            //请求所有的邮件返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestMail_Ret);
            //修改一个邮件状态
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOneMailHandleState);
            //更新一个邮件信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOneMail);
            //删除一个邮件
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgDelOneMail);
            //通知某个商店刷新
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNotifyShopRefresh);
            //更新某个商店的商品信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOneShopInfo);
            //刷新商品的抢购状态
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOneShopFieldSellOut);
            //重置某个商店的免费刷新时间
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgResetOneShopFreeRefreshTime);
            //请求签到信息返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestQianDaoInfo_Ret);
            //提示玩家签到
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNotifyClientTipsQianDao);
            //领取签到奖励返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgPrizeQianDaoSuccess);
            //请求创建公会返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestCreateUnion_Ret);
            //请求公会列表返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestUnions_Ret);
            //请求公会申请列表返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgGetUnionRequestPlayers_Ret);
            //处理公会请求返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNotifyPlayerJoinInUnion_Ret);
            //修改公会职务
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUnionJobUpdate);
            //退出公会返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgQuitUnion_Ret);
            //公会返回解散
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgDestroyUnion_Ret);
            //前3排通知新的公会长
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNotifyUnionOwner);
            //被挑战队伍返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestJJCQieCuoRealTime_Ret);
            //武将详细信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_MsgWJDetailInfo);
            //请求武将对象属性信息返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgQieCuoJJCRealFightTargetDetailInfoRealTimePvP);
            //领取章节宝箱返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgPrizeFBCapterBaoXiang_Ret);
            //扫荡结果
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgSaoDangResult);
            //更新所有活动信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateActivityStatus);
            //请求七天签到返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequest7DayQianDaoRet);
            //根据VIP等级重置钻石购买金币
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgResetBuyJinBiToday);
            //购买返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyTiLi_Ret);
            //根据VIP等级重置钻石购买体力
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgResetBuyTiLiToday);
            //客户端请求抽奖请求状态返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateLTExchangeInfo);
            //后台活动领取返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgLTExchangeLotteryRet);
            //米大师活动跳转返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgLTExchangeGoodsRet);
            //请求公会战斗力排行榜列表返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestUnionFightPowerRankList_Ret);
            //请求公会战斗力，排名，人数，图标，等级返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestUnionBriefInfo_FightPower_Ret);
            //获取其他玩家的武将详细信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRemotePlayerWuJiangDetail);
            //获取其他玩家的基本信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRemotePlayerBreifInfo);
            //资源副本数据同步
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgResouceFBDataUpdate);            
            //资源副本额外奖励
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgResouceFBExtAwards);
            //修改人物名字返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgModifyRoleName_Ret);
            //服务器要求修改人物姓名
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdatePlayerRoleName);
            //系统公告
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsg_SysAnnouncement);
            //第二天领取免费武将
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgPrizeSecondLoginDayWJ_Ret);  
            //公会领地信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestUnionPlayerResource_Ret);
            //副本开放信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateFBPlayTimeInfo);            
            //请求领取VIP等级奖励返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgPriceVIPLevelAward_Ret);
            //战斗同步消息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgFight_S2C_Sync_Pack);            
            //客户端请求设置目标返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgSetTarget_Ret);
            //技能激活
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgJiHuo);
            //技能闪现
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgBlink);
            //技能追随
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgFollow);
            //客户端请求复活
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgReBorn_Ret);
            //技能闪现
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgShanXian);
            //订单信息返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgSdkPayIdAsk_Ret);
            //订单支付成功返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgSdkPayResultCheck_Ret);
            //捐赠返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestUnionDonate_Ret);
            //通知公会界面及对讲机有新消息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNotifyUnionTips);
            //更新用户充值信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateUserPayInfo);
            //购买RMB商品支付成功
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyRMBGoodsPaySuc);
            //通知客户端有新邮件
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgNotifyNewMailToClient);
            //领取累计充值送元宝返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestAward3DayChongZhi_Ret);
            //请求累计充值送元宝配置信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequest3DayChongZhiConfigInfo_Ret);
            // Three IDs without headings follow the cumulative-charge config reply: the VIP gift
            // config query, then a query and an award for single charge.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgQueryVIPGiftConfigInfo_Ret);
            // The member is spelled ChognZhi, unlike the ChongZhi IDs elsewhere. The line must use
            // the enum's exact spelling or it will not compile.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgQuerySingleChognZhiInfo_Ret);
            // This is the single-charge award reply, paired with the query reply on the line above
            // and using the same ChognZhi spelling.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAwardSingleChognZhi_Ret);
            //弹出双充卡活动
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgPopDoubleChargeCard);
            //双充卡活动
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgDoubleChargeCard);
            //更新等级基金奖励信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgDengJiAwardInfoRet);           
            //领取等级基金返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgGetDengJiAwardRet);
            //通知同步血脉额外加成属性
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgSyncInbornAddHeroAttr);
            //通知客户端信仰加成
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgSyncInbornXinYangAttr);           
            //修改血脉信息返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornRename_Ret);
            //重置属性返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornReset_Ret);
            // NET_SCMsgInbornAddNew_Ret sits under the reset heading but is its own enum member.
            // The blood-line group has several Inborn replies here, each needing its own call.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornAddNew_Ret);
            //同步血脉信仰数量返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornGetStarCnt_Ret);
            //激活一个血脉信仰
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornSelect_Ret);
            //会根据配置表随机进行信仰系列选择
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornXiLian_Ret);
            //升级一个血脉
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornUpgrade_Ret);
            //查看商店信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgShopInfo);
            //客户端购买商品返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgBuyRet);
            //玩家通过拨测要求客户端重新登陆
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgClientReLogin);
            //购买金币返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgBuyJinBi_Ret);
            // NET_CCMsgUpdateUnionTaskList follows the gold purchase reply with no heading. It
            // covers the task list, while the one-task update two lines down is a separate ID.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateUnionTaskList);
            //请求公会任务奖励
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestUnionTaskPrize_Ret);
            // This single-task update is distinct from the task-list update above. Both lines are
            // needed so both guild task update IDs are passed.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateOneUnionTask);
            //界面X服请求增加随机任务完成次数返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestRandomTaskStar_Ret);
            // NET_S2CMsgUpdateDuoQiState opens the DuoQi-related IDs. Three more follow after the
            // team and QiZi lines.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgUpdateDuoQiState);
            //服务器通知客户端更新队伍中玩家的信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgChangeOneTeamPlayerInfoToClient);
            //服务器通知客户端发生改变的棋子
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgChangeBattleQiZi);
            //服务器通知增加协助到客户端
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgAddHelpHit);
            // Three unheaded IDs run here: team enter-fight time, DuoQi region creation and DuoQi
            // result. Regin and Seccess are the enum's spellings and must stay as they are.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgTeamEnterFightReginTime);
            // This is the DuoQi region creation notice, spelled with Regin and Seccess as in the
            // enum.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgCreateDuoQiReginSeccess);
            // NET_CCMsgDuoQiResult closes the short DuoQi run. It is independent of the state
            // update near the top of the group.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgDuoQiResult);
            //请求棋子的属性及技能的数据返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestGetBattleQiZi_Ret);
            //界面X服请求错过即将到来的战斗返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestMissBattleQiZi_Ret);
            //日刷新
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgShopDateReset);
            //活动
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgActMoneyChange);
            // Two unheaded IDs follow the activity money change: a guild brief-info reply and an
            // XSSJ box reply. NET_CCMsgRequestUnionBrefInfo_Ret is spelled Bref and is a different
            // member from the FightPower brief-info reply listed earlier.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestUnionBrefInfo_Ret);
            // This is the XSSJ box reply, released unconditionally like every other entry.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestXSSJBaoXiangRet);
            //限时礼包
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateTuiSongInfo);
            // This is the TuiSong purchase reply, paired with the TuiSong info update on the line
            // above under the timed-gift heading.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestTuisSongBuy_Ret);
            // NET_CCMsgRequestGetTiLi_Ret has no heading. It is a separate member from the stamina
            // purchase reply and reset IDs listed earlier.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestGetTiLi_Ret);
            // NET_CCMsgUpdateDayReset is a different member from NET_CCMsgUpdateDayChange near the
            // top of the list, so both appear.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateDayReset);
            //新手礼包信息变更
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgUpdateFirstEnterActivityInfo);
            //新手礼包购买返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestFirstEnterActivityBuy_Ret);
            //活动播报
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgActResult);
            // NET_S2CMsgActProto follows the activity-result broadcast under the same heading.
            // Each needs its own line.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgActProto);
            //一键领取返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestHuoYuePrize_Ret);
            // NET_CCMsgCommonRet stands alone between the one-click claim reply and the friend
            // block. It goes through the same call as everything else.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgCommonRet);
            //添加进入邀请公会好友申请列表
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgFriendAddReqList);
            // The friend block runs from the request-list ID above through the find-player ID
            // below, twelve IDs in all. Four kinds (plain, Teamate, Stranger, Black) each have an
            // Add and a Del here, so removing any one kind fully takes both lines.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgFriendAdd);
            // Teamate is the enum's spelling. This Add pairs with NET_S2CMsgTeamateFriendDel three
            // lines below.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgTeamateFriendAdd);
            // This Stranger Add pairs with NET_S2CMsgStrangerFriendDel three lines below.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgStrangerFriendAdd);
            // NET_S2CMsgFriendGetPlayerInfo is one of the three friend IDs with no Add/Del
            // partner. The other two are the friend update and find-player IDs.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgFriendGetPlayerInfo);
            // This is the Del half of the Teamate pair whose Add is three lines up.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgTeamateFriendDel);
            // This is the Del half of the Stranger pair whose Add is three lines up.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgStrangerFriendDel);
            // This is the Del half of the plain-friend pair whose Add opens the block.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgFriendDel);
            // This Black Del comes before its matching Add two lines below. The order within a
            // pair has no effect, since no call uses another's result.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgBlackFriendDel);
            // NET_S2CMsgFriendUpdate has no Add/Del partner and is released on its own.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgFriendUpdate);
            // This is the Black Add, completing the Black pair whose Del is two lines up.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgBlackFriendAdd);
            // NET_S2CMsgFriendFindPlayer is the last of the twelve friend-block IDs. The sparring
            // request heading follows.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgFriendFindPlayer);
            //请求切磋
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgReqQieCuo);
            //切磋已经完成
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgQieCuoReady);
            //发给被邀请加入公会者
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgInviteJionUnion);
            //请求取消切磋
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgCancelQieCuo);
            //开启开放第n个血脉
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgInbornOpen_Ret);
            //坑位属性更新
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgKengWeiAttriUpdate);
            //购买物品
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgBuyGoodsRet);
            //坑位装备进阶解锁返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgKengWeiJinJieUnlockRet);
            //坑位进阶
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgKengWeiJinJieRet);
            //坑位装备属性更新
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgKengWeiEquipmentUpdateAttr);
            //取得坑位精英
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgGetKengWeiInfo_Ret);
            //摘除某个坑位的附文
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgMoWenTakeOff_Ret);
            //将附文技能装备在指定坑位的指定部位
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgMoWenPutOn_Ret);
            //请求附文自动打造返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgMoWenMake_Ret);
            //分解附文返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgMoWenResolve_Ret);
            //更新附文返回
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgMoWenUpdate_Ret);
            //附文属性更新
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgMoWenAttriUpdate);
            //一键替换
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgMoWenAutoReplace_Ret);
            //同步所有附文信息
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgSyncAllMoWenInfo);
            //装备替换
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_SCMsgMoWenResolveFromPutOn_Ret);
            // The last two IDs have no headings: the card-box open reply and NET_S2CMsgAHProto.
            // The card-box reply is a different member from NET_CCMsgOpenBaoXiang_Ret and the
            // card-box player-info update listed earlier.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestOpenCardBaoXiang_Ret);
            // This is the final call. The method returns after it with no cleanup step, so any ID
            // not named above stays outside this method's effect.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgAHProto);
        }
    }
}
