/*
 * Handles server messages for the play state. Each handler receives the decoded message as an
 * object and casts it with as to the message type it expects, so a message of any other type
 * arrives as null. It copies any lasting values onto mainPlayer or the static fields declared
 * here, then usually posts an EventManager event carrying the message under a key such as "info"
 * so listeners can refresh. Player handlers work through UnitManager instead: nearby players are
 * queued for delayed creation, removed, or rebuilt with a new resource id, and a reconnect
 * snapshot is reconciled against the units the client already holds. Every handler returns true,
 * except the XiaGu boss handler when CheckKeyMsg rejects its guid.
 */
using System;
using System.Collections.Generic;
using NetProto;
using UnityEngine; 

namespace PridaTec
{
    public partial class PlayState : IGameState
    {
       
        
        /// <summary>
        /// Spawn position and facing yaw, written by S2CMsgPlayerPos from the server's MsgPos. They
        /// hold the origin and a zero yaw until that message arrives. Being static, they outlive
        /// any single PlayState instance.
        /// </summary>
        public static Vector3 newBornPos = Vector3.zero;
        public static float newBornYaw = 0f;
        //战争学院内场景ID
        public static readonly uint MainCityResId = 1;

        /// <summary>
        /// These static connection values are shared by every PlayState instance. They keep their
        /// starting values, 1 and false, until some code assigns them.
        /// </summary>
        public static uint regionSvrDynID = 1;
        public static bool isInitWithFightServer = false;
        public static bool isConnectRSBackFromFightServer = false;
        /// <summary>
        /// 当前场景正式资源号
        /// </summary>
        public static uint regionResId = 1;

        /// <summary>
        /// 当前副本、比武、活动等的唯一实例ID
        /// </summary>
        public static int CurRoomID = 0;
        /// <summary>
        /// Starts at 0 alongside CurRoomID, the value both hold before any room has been entered.
        /// </summary>
        public static int CurRoomType = 0;
        /// <summary>
        /// 上一次场景的正式资源号
        /// </summary>
        public static uint preRegionResId = 1;

        /// <summary>
        /// 是否忽略强行显示Loading场景
        /// </summary>
        public static bool ignoreLoadingScene = false;

        /// <summary>
        /// Current formation slot, starting at EFJ_NONE until a slot is chosen.
        /// </summary>
        public static eFormationJob CurKengwei = eFormationJob.EFJ_NONE;

        /// <summary>
        /// Current formation type, defaulting to FORMATION_TYPE_ARENA_1 rather than a neutral
        /// value.
        /// </summary>
        public static eFormationType CurZhenRong = eFormationType.FORMATION_TYPE_ARENA_1;

        /// <summary>
        /// Members after NONE are numbered implicitly: YXSJ is 1, ZBQH 2, HSJJ 3, NELY 4, GHRW 5
        /// and WYBQ 6.
        /// </summary>
        public enum returnMainCity
        {
            NONE = 0,
            YXSJ,   //王国地图-英雄试练
            ZBQH,      //武将背包-育成
            HSJJ,       //日常活动-混沌入侵
            NELY,      //新服关卡-暗影
            GHRW,   //英雄讨伐    
            WYBQ,   //王座武藏武背上

            /// <summary>
            /// re_createRoom is assigned NONE, so it carries the value 0 and any comparison with
            /// NONE also matches it. A switch over this enum cannot list the two as separate case
            /// labels.
            /// </summary>
            re_createRoom = NONE,   // a plain return from a team dungeon reopens its room
        };

        /// <summary>
        /// Pending return destination. It starts at NONE, which is also the value of re_createRoom.
        /// </summary>
        public static returnMainCity mReturnMainCity = returnMainCity.NONE;

        //[MissionTarget Begin]
        //判断游戏是否刚进入，当点击系统界面的任务目标按钮后，会自动到指定的位置，进入完后置为false
        //每次重新登入游戏置true
        public static bool firstEnterGame = false;
        //[MissionTarget End]

        //记录当前服类型
        public static int OnServerType = 0;

        /// <summary>
        /// Rebuilds the per-formation power lists on mCompleteMember from the server message, then
        /// sets the overall maximum and tells listeners. For example, an entry of type
        /// FORMATION_TYPE_NORMAL with the values [100, 200] leaves the NORMAL list holding exactly
        /// [100, 200].
        /// </summary>
        public bool UpdateFightPower(object inputStream)
        {
            MsgUpdateFightPower serverCfg = inputStream as MsgUpdateFightPower;
            // Each entry is tested against 15 formation types, and an entry of any other type is
            // skipped. If one message lists the same type twice, the later entry wins, because its
            // list is cleared before it is refilled.
            for (int i = 0; i < serverCfg.fight_power_list.Count; ++i)
            {
                if (serverCfg.fight_power_list[i].type == eFormationType.FORMATION_TYPE_NORMAL)
                {
                    // Clearing before adding makes each list an exact copy of
                    // fight_power_list_by_kw. An empty server list leaves the client list empty,
                    // not unchanged.
                    mainPlayer.mCompleteMember.mFORMATION_TYPE_NORMALBattleEffectiveness.Clear();
                    for(int j = 0; j < serverCfg.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                        mainPlayer.mCompleteMember.mFORMATION_TYPE_NORMALBattleEffectiveness.Add(serverCfg.fight_power_list[i].fight_power_list_by_kw[j]); 
                }
                else if (serverCfg.fight_power_list[i].type == eFormationType.FORMATION_TYPE_BATTLE)
                {
                    mainPlayer.mCompleteMember.mFORMATION_TYPE_BATTLEBattleEffectiveness.Clear();
                    for (int j = 0; j < serverCfg.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                        mainPlayer.mCompleteMember.mFORMATION_TYPE_BATTLEBattleEffectiveness.Add(serverCfg.fight_power_list[i].fight_power_list_by_kw[j]);
                }
                else if (serverCfg.fight_power_list[i].type == eFormationType.FORMATION_TYPE_DAZHUANG)
                {
                    mainPlayer.mCompleteMember.mFORMATION_TYPE_DAZHUANGBattleEffectiveness.Clear();
                    for (int j = 0; j < serverCfg.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                        mainPlayer.mCompleteMember.mFORMATION_TYPE_DAZHUANGBattleEffectiveness.Add(serverCfg.fight_power_list[i].fight_power_list_by_kw[j]);
                }
                else if (serverCfg.fight_power_list[i].type == eFormationType.FORMATION_TYPE_OUTDOOR)
                {
                    mainPlayer.mCompleteMember.mFORMATION_TYPE_OUTDOORBattleEffectiveness.Clear();
                    for (int j = 0; j < serverCfg.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                        mainPlayer.mCompleteMember.mFORMATION_TYPE_OUTDOORBattleEffectiveness.Add(serverCfg.fight_power_list[i].fight_power_list_by_kw[j]);
                }
                else if (serverCfg.fight_power_list[i].type == eFormationType.FORMATION_TYPE_PAOKU)
                {  
                    mainPlayer.mCompleteMember.mFORMATION_TYPE_PAOKUBattleEffectiveness.Clear();
                    for (int j = 0; j < serverCfg.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                        mainPlayer.mCompleteMember.mFORMATION_TYPE_PAOKUBattleEffectiveness.Add(serverCfg.fight_power_list[i].fight_power_list_by_kw[j]);
                }
                else if (serverCfg.fight_power_list[i].type == eFormationType.FORMATION_TYPE_QIECUO)
                {
                    mainPlayer.mCompleteMember.mFORMATION_TYPE_QIECUOBattleEffectiveness.Clear();
                    for (int j = 0; j < serverCfg.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                        mainPlayer.mCompleteMember.mFORMATION_TYPE_QIECUOBattleEffectiveness.Add(serverCfg.fight_power_list[i].fight_power_list_by_kw[j]);
                }
                else if (serverCfg.fight_power_list[i].type == eFormationType.FORMATION_TYPE_TEAM_FB)
                {
                    mainPlayer.mCompleteMember.mFORMATION_TYPE_TEAM_FBBattleEffectiveness.Clear();
                    for (int j = 0; j < serverCfg.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                        mainPlayer.mCompleteMember.mFORMATION_TYPE_TEAM_FBBattleEffectiveness.Add(serverCfg.fight_power_list[i].fight_power_list_by_kw[j]);
                }
                else if (serverCfg.fight_power_list[i].type == eFormationType.FORMATION_TYPE_ZHAOCHA)
                {
                    mainPlayer.mCompleteMember.mFORMATION_TYPE_ZHAOCHABattleEffectiveness.Clear();
                    for (int j = 0; j < serverCfg.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                        mainPlayer.mCompleteMember.mFORMATION_TYPE_ZHAOCHABattleEffectiveness.Add(serverCfg.fight_power_list[i].fight_power_list_by_kw[j]);
                }
                else if (serverCfg.fight_power_list[i].type == eFormationType.FORMATION_TYPE_ARENA_1)
                {
                    mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_1BattleEffectiveness.Clear();
                    for (int j = 0; j < serverCfg.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                        mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_1BattleEffectiveness.Add(serverCfg.fight_power_list[i].fight_power_list_by_kw[j]);
                }
                else if (serverCfg.fight_power_list[i].type == eFormationType.FORMATION_TYPE_ARENA_2)
                {
                    mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_2BattleEffectiveness.Clear();
                    for (int j = 0; j < serverCfg.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                        mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_2BattleEffectiveness.Add(serverCfg.fight_power_list[i].fight_power_list_by_kw[j]);
                }
                else if (serverCfg.fight_power_list[i].type == eFormationType.FORMATION_TYPE_ARENA_3)
                {
                    mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_3BattleEffectiveness.Clear();
                    for (int j = 0; j < serverCfg.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                        mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_3BattleEffectiveness.Add(serverCfg.fight_power_list[i].fight_power_list_by_kw[j]);
                }
                else if (serverCfg.fight_power_list[i].type == eFormationType.FORMATION_TYPE_BATTLE_XIAGU)
                {
                    // FORMATION_TYPE_BATTLE_XIAGU is stored in the list named with XIAGU, without
                    // the BATTLE part. A rename on either side must keep this pairing.
                    mainPlayer.mCompleteMember.mFORMATION_TYPE_XIAGUBattleEffectiveness.Clear();
                    for (int j = 0; j < serverCfg.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                        mainPlayer.mCompleteMember.mFORMATION_TYPE_XIAGUBattleEffectiveness.Add(serverCfg.fight_power_list[i].fight_power_list_by_kw[j]);
                }
                else if (serverCfg.fight_power_list[i].type == eFormationType.FORMATION_TYPE_SHI_LIAN)
                {
                    // FORMATION_TYPE_SHI_LIAN fills the list spelled ShiLian. The list names do
                    // not always mirror the enum names exactly.
                    mainPlayer.mCompleteMember.mFORMATION_TYPE_ShiLianBattleEffectiveness.Clear();
                    for (int j = 0; j < serverCfg.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                        mainPlayer.mCompleteMember.mFORMATION_TYPE_ShiLianBattleEffectiveness.Add(serverCfg.fight_power_list[i].fight_power_list_by_kw[j]);
                }
                else if (serverCfg.fight_power_list[i].type == eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF)
                {
                    // FORAMTION_TYPE_ARENA_OFFLINE_DEF, spelled as the enum spells it, fills the
                    // LXJJCFangShou list. ARENA_OFFLINE_ATK below fills the LXJJCJinGong list.
                    mainPlayer.mCompleteMember.mFORMATION_TYPE_LXJJCFangShouBattleEffectiveness.Clear();
                    for (int j = 0; j < serverCfg.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                        mainPlayer.mCompleteMember.mFORMATION_TYPE_LXJJCFangShouBattleEffectiveness.Add(
                            serverCfg.fight_power_list[i].fight_power_list_by_kw[j]);
                }
                else if (serverCfg.fight_power_list[i].type == eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)
                {
                    mainPlayer.mCompleteMember.mFORMATION_TYPE_LXJJCJinGongBattleEffectiveness.Clear();
                    for (int j = 0; j < serverCfg.fight_power_list[i].fight_power_list_by_kw.Count; j++)
                        mainPlayer.mCompleteMember.mFORMATION_TYPE_LXJJCJinGongBattleEffectiveness.Add(
                            serverCfg.fight_power_list[i].fight_power_list_by_kw[j]);
                }

            }
            // The maximum is written after the loop, so it updates even when the list is empty,
            // and the cast truncates any fraction. The BATTLEPOWCHANGE event has no parameters, so
            // listeners read the new values from mCompleteMember.
            mainPlayer.mCompleteMember.MaxFightPow = (int)serverCfg.max_fight_power;
            Event eve = Singleton<EventManager>.GetSingleton()
                .CreateEvent(EEventName.BATTLEPOWCHANGE);
            Singleton<EventManager>.GetSingleton().PostEvent(eve);
            return true;

        }

        //收到战力值更新
        //不需要更新protobuff里的战力值，在SCMsgWujiangOne里已经完成更新
        public bool SCMsgUpdateWJFightPower(object inputStream)
        {
            // Only MaxFightPow is touched here; the message itself is also handed to listeners.
            MsgUpdateWJFightPower fightPowerMsg = inputStream as MsgUpdateWJFightPower;

            // Skipped only when both values are 0. Otherwise after_fight_power is divided by 100
            // as a float and truncated: after 123456 gives 1234.56 and stores 1234, and after 0
            // with before 500 stores 0.
            if (fightPowerMsg.after_fight_power != 0 || fightPowerMsg.before_fight_power != 0)
            {
                float tmpAttr = fightPowerMsg.after_fight_power/100.0f;
                mainPlayer.mCompleteMember.MaxFightPow = (int)tmpAttr;
            }

            // The event is posted even when both values are zero. Unlike most handlers here, it
            // carries the message under the key "cfg" rather than "info".
            Event eve = Singleton<EventManager>.GetSingleton()
                .CreateEvent(EEventName.UPDATEWJFIGHTPOWER);

            eve.AddParam("cfg", fightPowerMsg);

            Singleton<EventManager>.GetSingleton().PostEvent(eve);
            
            return true;

        }      

        /// <summary>
        /// Passes the comment list through to REQUESTHEROCOMMENTSUCCESS listeners without keeping a
        /// copy on the client.
        /// </summary>
        public bool CCMsgRequestHeroComment_Ret(object inputStream)
        {
            MsgHeroCommentList heroCommentList = inputStream as MsgHeroCommentList;

            {
                Event newEvent = Singleton<EventManager>.GetSingleton().
                    CreateEvent(EEventName.REQUESTHEROCOMMENTSUCCESS);

                newEvent.AddParam("info", heroCommentList);

                Singleton<EventManager>.GetSingleton().PostEvent(newEvent);
            }

            return true;
        }

        public bool CCMsgBuyVIPGift_Ret(object inputStream)
        {
            MsgBuyVipGiftRet buyVIPGiftRet = inputStream as MsgBuyVipGiftRet;
            // The reward popup is shown and the gift id recorded before the success event.
            // Listeners therefore already find the gift in mVIPHadBuyGoods.
            CommonUtils.ShowRewardCommon(buyVIPGiftRet.prize);

            // The id is appended as given, so a repeated reply for the same gift adds it again.
            mainPlayer.Attribute.mVIPHadBuyGoods.Add(buyVIPGiftRet.vipgiftid);
            {
                Event buyVIPGiftSucessEvnt = Singleton<EventManager>.GetSingleton().
                    CreateEvent(EEventName.BUYVIPGIFTSUCCESS);
                Singleton<EventManager>.GetSingleton().PostEvent(buyVIPGiftSucessEvnt);
            }
            return true;
        }      
        /// <summary>
        /// Forwards the collection area state under "info"; nothing is stored on the client.
        /// </summary>
        public bool OnNET_S2CMsgUpdateCollectionAreaState(object inputStream)
        {
            CCMsgCollectionAreaState info = inputStream as CCMsgCollectionAreaState;
            Event updateInstansEvent = Singleton<EventManager>.GetSingleton().
                CreateEvent(EEventName.EN_UPDATE_COLLECTIONSTATE);

            updateInstansEvent.AddParam("info", info);

            Singleton<EventManager>.GetSingleton().
                PostEvent(updateInstansEvent);
            return true;
        }
        /// <summary>
        /// Forwards XiaGu info under "info" without storing it.
        /// </summary>
        public bool OnNET_S2CMsgUpdateXiaGuInfo(object inputStream)
        {
            CCMsgXiaGuInfo info = inputStream as CCMsgXiaGuInfo;

            Event updateInstansEvent = Singleton<EventManager>.GetSingleton().
                CreateEvent(EEventName.EN_UPDATE_XIAGUINFO);

            updateInstansEvent.AddParam("info", info);

            Singleton<EventManager>.GetSingleton().
                PostEvent(updateInstansEvent);

            return true;

        }
        public bool OnNET_S2CMsgRefashXiaGuBoss(object inputStream)
        {
            CCMsgXiaGuBoss info = inputStream as CCMsgXiaGuBoss;

            // The guid is converted to ulong because CheckKeyMsg takes that type.
            ulong CCGuid = (ulong)info.guid;

            // When CheckKeyMsg rejects the guid, the handler returns false and no refresh event is
            // posted. This is the only path in these handlers that returns false.
            if (CheckKeyMsg(CCGuid) == false)
            {
                return false;
            }

            Event updateInstansEvent = Singleton<EventManager>.GetSingleton().
                CreateEvent(EEventName.EN_REFRESH_XIAGUBOOS);

            updateInstansEvent.AddParam("info", info);

            Singleton<EventManager>.GetSingleton().
                PostEvent(updateInstansEvent);
            return true;
        }

        public bool CCMsgGetVipGiftEveryDay_Ret(object inputStream)
        {
            MsgGetVipGiftEveryDayRet vipGiftEveryDay_Ret = inputStream as MsgGetVipGiftEveryDayRet;

            // The daily gift value is stored before the rewards are shown. It is also posted under
            // "level", so listeners can use either source.
            mainPlayer.mCompleteMember.CurGetVipGift = vipGiftEveryDay_Ret.VipGiftEveryDay;
            CommonUtils.ShowRewardCommon(vipGiftEveryDay_Ret.award_list);

            {
                Event vipGiftUpdate = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GETVIPGIFTSUCCESS);
                vipGiftUpdate.AddParam("level",vipGiftEveryDay_Ret.VipGiftEveryDay);
                Singleton<EventManager>.GetSingleton().PostEvent(vipGiftUpdate);
            }

            return true;
        }

        public bool CCMsgMiniMapTalk_Ret(object inputStream)
        {
            MsgMiniMapTalk ret = inputStream as MsgMiniMapTalk;
            // The talk message goes straight to the MapUI instance rather than through an
            // EventManager event.
            MapUI.GetInstance().DuanYuRecived(ret);
            return true;

        }

        public bool CCMsgChangeTouXiangKuangID_Ret(object inputStream)
        {
            MsgChangeTouXiangKuangIDRet changeTouXiangKuangRet = inputStream as MsgChangeTouXiangKuangIDRet;

            // The reply's ret field is taken as the new head frame id. It is stored before the
            // success event so listeners see the change.
            mainPlayer.mCompleteMember.mHeadFrame.mCurHeadFramID = changeTouXiangKuangRet.ret;
            {
                Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CHANGEICONFRAMESUCCESS);

                Singleton<EventManager>.GetSingleton().PostEvent(eve);
            }

            return true;

        }

        public bool SCMsgComposeGoods_Ret(object inputStream)
        {
            // The reply's content is never read; only the success event is posted, with no
            // parameters.
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_HECHENGWUPINGSUCCESS);

            Singleton<EventManager>.GetSingleton().PostEvent(eve);

            return true;
        }
        //限时奖池优惠config
        public bool CCMsgNovicePrivilegeCfg(object inputStream)
        {
            // Config and info for the novice privilege are posted as separate events, each
            // carrying its own message under "info".
            CCMsgActivityNovicePrivilegeCfg info = inputStream as CCMsgActivityNovicePrivilegeCfg;

            Event refreshViewEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.YYACT_GETXINSHOUTEQUANCFG);
            refreshViewEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshViewEvent);

            return true;
        }
        //限时奖池优惠info
        public bool CCMsgNovicePrivilegeInfo(object inputStream)
        {
            CCMsgActivityNovicePrivilegeInfo info = inputStream as CCMsgActivityNovicePrivilegeInfo;

            Event refreshViewEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.YYACT_GETXINSHOUTEQUANINFO);
            refreshViewEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshViewEvent);

            return true;
        }

        //限时抽卡活动 领取大奖
        public bool CCMsgYY_ACT_AWARD(object inputStream)
        {
            // Forwards the award message under "info" without storing anything.
            MsgYYActAwards info = inputStream as MsgYYActAwards;

            Event refreshViewEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.YYACT_GETXINSHOUTEQUANPrize);
            refreshViewEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshViewEvent);

            return true;
        }

        //真钱消费特购商品ID-请求结果
        public bool CCMsgRealRMBShopGoodsID_Ret(object inputStream)
        {
            // The goods id reply is only forwarded. The purchase flag it relates to is cleared by
            // CCMsgUpdateDayChange.
            MsgRealRmbShopGoodsID info = inputStream as MsgRealRmbShopGoodsID;

            Event refreshViewEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GETRealRmbShopGoodsID);
            refreshViewEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshViewEvent);

            return true;
        }

        //角色状态--每日变化
        public bool CCMsgUpdateDayChange(object inputStream)
        {
            // The purchase flag is cleared before EN_UpdateDayChange is posted, so listeners see
            // the reset state.
            mainPlayer.Attribute.isBuyRealRMBShopGoods = false;

            Event refreshViewEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UpdateDayChange);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshViewEvent);

            // After the daily reset, the client asks again for the real money shop goods id. The
            // request has a null body and goes on the ENS_C2S session.
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRealRMBShopGoodsID, null, ENetSession.ENS_C2S);

            return true;
        }

        //购买限时神将特购-请求结果
        public bool CCMsgBuyRealRMBShopGoods_Ret(object inputStream)
        {
            // The buy reply reuses the CCMsgOpenBaoXiang_Ret type, as do the TeQuanKa prize and
            // stage prize replies below. Each is told apart only by the event name it posts.
            CCMsgOpenBaoXiang_Ret info = inputStream as CCMsgOpenBaoXiang_Ret;

            Event refreshViewEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
            refreshViewEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshViewEvent);

            return true;
        }

        public bool CCMsgCMsgTeQuanKaInfo(object inputStream)
        {
            CMsgTeQuanKaInfo info = inputStream as CMsgTeQuanKaInfo;

            // The TeQuanKa value is stored on the attribute before forwarding, so listeners and
            // later reads agree.
            mainPlayer.Attribute.mTeQuanKa = info.TeQuanKa;

            Event refreshViewEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_TeQuanKaInfo);
            refreshViewEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshViewEvent);

            return true;
        }

        //限时神将特购-领取大奖
        public bool CCMsgGetTeQuanKaPrize_Ret(object inputStream)
        {
            CCMsgOpenBaoXiang_Ret info = inputStream as CCMsgOpenBaoXiang_Ret;

            // Uses the same message type and key as the once-prize handler. It posts
            // EN_GetTeQuanKaPrize_RET instead of EN_GetTeQuanKaOnePrize.
            Event refreshViewEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GetTeQuanKaPrize_RET);
            refreshViewEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshViewEvent);

            return true;
        }

        //战斗内单人击杀信息
        public bool CCMsgBattleKillInfo(object inputStream)
        {
            // Forwards one kill record from the battle under "info".
            MsgKillInfo info = inputStream as MsgKillInfo;

            Event refreshViewEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_BATTLEKILLINFO);
            refreshViewEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshViewEvent);

            return true;
        }
        //进度奖励状态刷新
        public bool CCMsgUpdateStagePrizeInfo(object inputStream)
        {
            NetProto.CMsgStagePrizeInfo serverCfg = inputStream as NetProto.CMsgStagePrizeInfo;

            // Four stage fields are copied onto mCompleteMember. The event that follows has no
            // parameters, so listeners must read these copied fields.
            mainPlayer.mCompleteMember.mCurStagePrizeID = serverCfg.mCurStagePrizeID;
            mainPlayer.mCompleteMember.mGetCurStagePrize = serverCfg.mGetCurStagePrize;
            mainPlayer.mCompleteMember.mCurStageOpen = serverCfg.mCurStageOpen;
            mainPlayer.mCompleteMember.mCurStageValue = serverCfg.mCurStageValue;

            Event refreshViewEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UpdateStagePrizeInfo);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshViewEvent);
            return true;
        }

        //进度达成-请求领取-结果
        public bool CCMsgRequestGetStagePrize_Ret(object inputStream)
        {
            // Forwards the stage prize claim result under "info"; the stage fields themselves
            // change only through CCMsgUpdateStagePrizeInfo.
            CCMsgOpenBaoXiang_Ret info = inputStream as CCMsgOpenBaoXiang_Ret;

            Event refreshViewEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_RequestGetStagePrize_Ret);
            refreshViewEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshViewEvent);
            return true;
        }
        //资源找回--金币副本--返回
        public bool CCMsgGetJinBiInOutDoor(object inputStream)
        {
            // Forwards the gold reclaim reply without storing it.
            MsgGetJinBiInOutDoor info = inputStream as MsgGetJinBiInOutDoor;

            Event refreshViewEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GetJinBiInOutDoor);
            refreshViewEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshViewEvent);
            return true;
        }

        //限时神将特购-领取大奖
        public bool CCMsgGetTeQuanKaOncePrize_Ret(object inputStream)
        {
            // Uses the same message type and key as CCMsgGetTeQuanKaPrize_Ret, but posts
            // EN_GetTeQuanKaOnePrize.
            CCMsgOpenBaoXiang_Ret info = inputStream as CCMsgOpenBaoXiang_Ret;

            Event refreshViewEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GetTeQuanKaOnePrize);
            refreshViewEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshViewEvent);

            return true;
        }     
       
        public bool S2CMsgPlayerPos(object inputStream)
        {
            MsgPos msgPos = inputStream as MsgPos;

            // The position and yaw are only stored and no event is posted. They take effect when
            // other code reads newBornPos and newBornYaw.
            newBornPos = new Vector3(msgPos.pos.x, msgPos.pos.y, msgPos.pos.z);
            newBornYaw = msgPos.yaw;
           
            return true;
        }

        /// <summary>
        /// 收到附近玩家信息，加入延迟创建队列；重连时与客户端已有玩家对比更新
        /// </summary>
        public bool OnAroundPlayer(object inputStream)
        {
            // is_reconn decides between a fresh snapshot, handled by queuing every player, and a
            // reconnect, handled by reconciling against what the client holds.
            MsgRemotePlayers serverMsg = inputStream as MsgRemotePlayers;

            if (!serverMsg.is_reconn)
            {
                // In a fresh snapshot, each listed player is queued through CreateDelayUnit,
                // without checking whether the client already has that guid.
                for (int i = 0; i < serverMsg.pls.Count; i++)
                {
                    MsgRemotePlayer remotePlayer = serverMsg.pls[i];
                    DelayCreateUnit mDelayCreateUnit = new DelayCreateUnit();
                    mDelayCreateUnit.id = remotePlayer.guid;
                    mDelayCreateUnit.type = UnitType.UT_RemotePlayer;
                    mDelayCreateUnit.resid = (uint)remotePlayer.res_id;
                    mDelayCreateUnit.Name = remotePlayer.name;
                    mDelayCreateUnit.x = remotePlayer.pos.pos.x;
                    mDelayCreateUnit.y = remotePlayer.pos.pos.y;
                    mDelayCreateUnit.z = remotePlayer.pos.pos.z;
                    mDelayCreateUnit.yaw = remotePlayer.pos.yaw;

                    // The indexer overwrites any earlier entry for the same guid, so
                    // allRemotePlayers keeps the latest server record.
                    DaTingController.allRemotePlayers[remotePlayer.guid] = remotePlayer;

                    Singleton<UnitManager>.GetSingleton().CreateDelayUnit(mDelayCreateUnit);
                }
            }
            else
            {
                #region 重连刷新玩家选择性更新处理
                // Reconciles three client collections: the delayed-creation queue, the around
                // units and the added units. For example, with A queued, B in around, C in added,
                // and a server list of A, B and D: A is updated in the queue, B is moved, C is
                // destroyed and D is queued.
                Dictionary<int, Unit> aroundUnits = Singleton<UnitManager>.GetSingleton().GetAroundUnit();
                Dictionary<int, Unit> aroundAddedUnits = Singleton<UnitManager>.GetSingleton().GetAddedUnit();
                List<DelayCreateUnit> unitToCreateDelay = Singleton<UnitManager>.GetSingleton().GetDelayUnit();
                List<int> mShowsIDsOnClient = new List<int>();
                List<int> mNeedDelIDsOnClient = new List<int>();
                List<int> mDelaycreateAdded = new List<int>(); // 已经更新过的延迟创建玩家
                List<int> mRealAddedUnits = new List<int>();// 刷新队列已经发过的玩家

                //延时创建队列刷新 （玩家信息刷新进去）
                for (int i = 0; i < unitToCreateDelay.Count; ++i)
                {
                    // Only remote players take part. Other unit types in these collections are
                    // neither updated nor deleted.
                    if (UnitType.UT_RemotePlayer == unitToCreateDelay[i].type)
                    {
                        //统计客户端已经存在的玩家
                        mShowsIDsOnClient.Add(unitToCreateDelay[i].id);

                        // Linear search of the server list for this id; the first match wins.
                        MsgRemotePlayer s2cAroundMonster = null;
                        for (int j = 0; j < serverMsg.pls.Count; ++j)
                        {
                            MsgRemotePlayer curMonsterSetInfo = serverMsg.pls[j];
                            if (curMonsterSetInfo.guid == unitToCreateDelay[i].id)
                            {
                                s2cAroundMonster = curMonsterSetInfo;
                                break;
                            }
                        }

                        if (null != s2cAroundMonster)
                        {
                            // The matched guid is recorded so the two dictionary passes below skip
                            // it. The queued entry is updated in place and keeps its position in
                            // the queue.
                            mDelaycreateAdded.Add(s2cAroundMonster.guid);
                            unitToCreateDelay[i].type = UnitType.UT_RemotePlayer;
                            unitToCreateDelay[i].resid = (uint)s2cAroundMonster.res_id;
                            unitToCreateDelay[i].Name = s2cAroundMonster.name;
                            unitToCreateDelay[i].x = s2cAroundMonster.pos.pos.x;
                            unitToCreateDelay[i].y = s2cAroundMonster.pos.pos.y;
                            unitToCreateDelay[i].z = s2cAroundMonster.pos.pos.z;
                            unitToCreateDelay[i].yaw = s2cAroundMonster.pos.yaw;
                        }
                        else
                        {
                             //当前玩家在服务器附近几乎查找不到则从客户端存在队列中去除
                            mNeedDelIDsOnClient.Add(unitToCreateDelay[i].id);
                        }
                    }
                }

                //创建完成及正在创建当中的队列刷新 （服务器和客户端其中只要一个有就更新）
                foreach (KeyValuePair<int, Unit> u in aroundUnits)
                {
                    // Created units only get position and rotation refreshed; name and resource id
                    // are left as they are.
                    if (UnitType.UT_RemotePlayer == u.Value.GetType())
                    {
                        //统计客户端已经存在的玩家
                        mShowsIDsOnClient.Add(u.Key);

                        MsgRemotePlayer s2cAroundMonster = null;
                        for (int j = 0; j < serverMsg.pls.Count; ++j)
                        {
                            MsgRemotePlayer curMonsterSetInfo = serverMsg.pls[j];
                            // 延迟创建中已经由上边处理
                            if (mDelaycreateAdded.Contains(curMonsterSetInfo.guid))
                            {
                                // A guid already matched in the delay queue is skipped. A unit
                                // here with that same id finds no match and ends up on the delete
                                // list.
                                continue;
                            }
                            
                            if (curMonsterSetInfo.guid == u.Key)
                            {
                                s2cAroundMonster = curMonsterSetInfo;
                                break;
                            }
                        }

                        //此处更新不同于UnitManager中的UpDateOtherType，客户端会判断各个属性是否相同来统一更新玩家信息
                        if (null != s2cAroundMonster)
                        {
                            // The guid is recorded so the next pass skips it. Yaw is applied as a
                            // rotation about the Y axis only.
                            mRealAddedUnits.Add(s2cAroundMonster.guid);
                            u.Value.SetPosition(new Vector3(s2cAroundMonster.pos.pos.x, s2cAroundMonster.pos.pos.y, s2cAroundMonster.pos.pos.z));
                            u.Value.SetRotation(Quaternion.Euler(0f, s2cAroundMonster.pos.yaw, 0f));
                        }
                        else
                        {
                            //当前玩家在服务器附近几乎查找不到则从客户端存在队列中去除
                            mNeedDelIDsOnClient.Add(u.Key);
                        }
                    }
                }
                //正在创建完成及正在创建当中的队列刷新 （服务器和客户端其中只要一个有就更新）
                foreach (KeyValuePair<int, Unit> w in aroundAddedUnits)
                {
                    // Matched the same way as the around units, but server entries claimed by
                    // either earlier pass are skipped. A guid held in two collections therefore
                    // keeps only its first match.
                    if (UnitType.UT_RemotePlayer == w.Value.GetType())
                    {
                        //统计客户端已经存在的玩家
                        mShowsIDsOnClient.Add(w.Key);

                        MsgRemotePlayer s2cAroundMonster = null;
                        for (int j = 0; j < serverMsg.pls.Count; ++j)
                        {
                            MsgRemotePlayer curMonsterSetInfo = serverMsg.pls[j];
                            // 延迟创建中 已经由上边处理
                            if (mDelaycreateAdded.Contains(curMonsterSetInfo.guid))
                            {
                                continue;
                            }
                            // 已经完成创建 已经由上边处理
                            if (mRealAddedUnits.Contains(curMonsterSetInfo.guid))
                            {
                                continue;
                            }

                            if (curMonsterSetInfo.guid == w.Key)
                            {
                                s2cAroundMonster = curMonsterSetInfo;
                                break;
                            }
                        }

                        //此处更新不同于UnitManager中的UpDateOtherType，客户端会判断各个属性是否相同来统一更新玩家信息
                        if (null != s2cAroundMonster)
                        {
                            w.Value.SetPosition(new Vector3(s2cAroundMonster.pos.pos.x, s2cAroundMonster.pos.pos.y, s2cAroundMonster.pos.pos.z));
                            w.Value.SetRotation(Quaternion.Euler(0f, s2cAroundMonster.pos.yaw, 0f));
                        }
                        else
                        {
                            //当前玩家在服务器附近几乎查找不到则从客户端存在队列中去除
                            mNeedDelIDsOnClient.Add(w.Key);
                        }
                    }
                }

                //去除已经不存在的玩家实例（多余的客户端玩家信息没有同步给服务器）
                for (int j = 0; j < mNeedDelIDsOnClient.Count; j++)
                {
                    // Ids gathered across all three passes are destroyed only after every pass has
                    // finished.
                    Singleton<UnitManager>.GetSingleton().DestoryUnit(mNeedDelIDsOnClient[j]);
                }

                //将服务器上存在而客户端不存在的玩家实例加入延迟队列（服务器数据多）
                for (int i = 0; i < serverMsg.pls.Count; i++)
                {
                    MsgRemotePlayer aroundMonster = serverMsg.pls[i];
                    // mShowsIDsOnClient holds every remote player id the client had in any
                    // collection, including ones just deleted. So only guids new to the client are
                    // queued here, and matched players are not rewritten into allRemotePlayers.
                    if (!mShowsIDsOnClient.Contains(aroundMonster.guid))
                    {
                        DelayCreateUnit mDelayCreateUnit = new DelayCreateUnit();
                        mDelayCreateUnit.id = aroundMonster.guid;
                        mDelayCreateUnit.type = UnitType.UT_RemotePlayer;
                        mDelayCreateUnit.resid = (uint)aroundMonster.res_id;
                        mDelayCreateUnit.Name = aroundMonster.name;
                        mDelayCreateUnit.x = aroundMonster.pos.pos.x;
                        mDelayCreateUnit.y = aroundMonster.pos.pos.y;
                        mDelayCreateUnit.z = aroundMonster.pos.pos.z;
                        mDelayCreateUnit.yaw = aroundMonster.pos.yaw;

                        DaTingController.allRemotePlayers[aroundMonster.guid] = aroundMonster;

                        Singleton<UnitManager>.GetSingleton().CreateDelayUnit(mDelayCreateUnit);
                    }
                }
                #endregion 重连刷新玩家选择性更新处理
            }

            return true;
        }       

        public bool OnAroundEntityRemove(object inputStream)
        {
            MsgInt serverMsg = inputStream as MsgInt;
            // The message value is the unit id, cast to int to match the keys UnitManager uses.
            Singleton<UnitManager>.GetSingleton().DestoryUnit((int)serverMsg.value);
            return true;
        }

        public bool OnPlayerResIDUpdate(object inputStream)
        {
            // The key is the unit id and the value is the new resource id. Changing the resource
            // id means destroying the unit and creating a new one.
            MsgKeyValue keyValue = inputStream as MsgKeyValue;

            int unitID = keyValue.key;
            int resID = keyValue.value;

            if (mainPlayer.Id == unitID)
            {
                // The member data, attributes and active flag are taken from the old main player
                // before it is destroyed.
                MainPlayerCompleteMember tmpMainPlayerCompleteMember = mainPlayer.mCompleteMember;
                MainPlayerAttribute tmpMPAttribute = mainPlayer.Attribute;
                bool tmpActive = mainPlayer.GetActive();
                Singleton<UnitManager>.GetSingleton().DestoryUnit(mainPlayer.Id);
                Vector3 pos = mainPlayer.GetPosition();
                Quaternion rot = mainPlayer.GetRotation();
                
                // The new main player has the same id, the new resource id, and the position and
                // rotation read from the old object.
                mainPlayer = Singleton<UnitManager>.GetSingleton().
                            CreateUnit(unitID,
                            UnitType.UT_MainPlayer, (uint)resID,
                            pos, rot) as MainPlayer;
                // The same mCompleteMember object is reattached and the saved attributes are
                // applied, so player data carries over to the new model.
                mainPlayer.mCompleteMember = tmpMainPlayerCompleteMember;
                mainPlayer.ChangeAttribute(tmpMPAttribute);

                (battleController as DaTingController).SetMainPlayer(mainPlayer);
                // The new instance is given to battleController, which must be a DaTingController
                // or the cast yields null. It is then bound to a head info from the pool.
                mainPlayer.mSceneHeadInfo = Singleton<SceneHeadInfoPoolManager>.GetSingleton().Bind(mainPlayer);
            }
            else
            {
                RemotePlayer remotePlayer = Singleton<UnitManager>.GetSingleton().GetUnit(unitID) as RemotePlayer;
                // The as cast yields null for units of other classes, and the unit type is checked
                // as well.
                if (null != remotePlayer && UnitType.UT_RemotePlayer == remotePlayer.GetType())
                {
                    // Attribute, position and rotation are saved before DestoryUnit and applied to
                    // the new instance. RefreshEquipEffect then reapplies equipment effects on it.
                    UnitAttribute tmpMPAttribute = remotePlayer.Attribute;
                    Vector3 pos = remotePlayer.GetPosition();
                    Quaternion rot = remotePlayer.GetRotation();
                    Singleton<UnitManager>.GetSingleton().DestoryUnit(remotePlayer.Id);

                    remotePlayer = Singleton<UnitManager>.GetSingleton().
                               CreateUnit(unitID,
                               UnitType.UT_RemotePlayer, (uint)resID,
                               pos, rot) as RemotePlayer;
                    remotePlayer.ChangeAttribute(tmpMPAttribute);
                    remotePlayer.RefreshEquipEffect();
                }
                else
                {
                    // An unknown id or a non-remote unit is only logged, and the handler still
                    // returns true.
                    Debug.Log("NET_CCMsgUpdateResID msg error!!!");
                }
            }


            return true;
        }


		/// <summary>
		/// 从服务器端收到礼包兑换码结果，因是返回的结果，则将当前兑换码及服务器处理的兑换码结果一起返回
		/// </summary>
        public bool OnMsg_RequestGiftPack_Ret(object inputStream)
        {
			// The gift pack result is forwarded whole under "info"; nothing is stored.
			CMsgGiftPackRet packRet = inputStream as CMsgGiftPackRet;
            
            Event packEvent = Singleton<EventManager>.GetSingleton().
                    CreateEvent(EEventName.EN_DuiHuanMa_RET);
            packEvent.AddParam("info", packRet);
            Singleton<EventManager>.GetSingleton().PostEvent(packEvent);

            return true;
        }

        /// <summary>
        /// Static and null until assigned, so readers must handle the null case.
        /// </summary>
        public static NetProto.MsgRandomMonsterArea mCurAllMonsters = null;

        //收到服务器消息中的key，如果已经处理过，则丢弃消息
        //目的防止消息多发
        static Dictionary<ulong, ulong> keyMsgGuidList = new Dictionary<ulong, ulong>();
        /// <summary>
        /// The seen-key dictionary and its queue are static, so keys already handled persist across
        /// PlayState instances.
        /// </summary>
        static Queue<ulong> keyMsgQueue = new Queue<ulong>();

        /// <summary>
        /// Starts empty and, being static, is shared by every PlayState instance.
        /// </summary>
        static Queue<ulong> mSyncSkillCDGuidList = new Queue<ulong>();
    }
}
