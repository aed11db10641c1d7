/*
 * Handles decoded server messages for the play state: each handler casts the untyped payload to
 * its protocol class and sends it on to one or more of four places. These are the main player's
 * data, the ActivityPropertyMgr singleton, a UI module fetched from NewUIModulesManager, or an
 * event posted through EventManager for listeners elsewhere. When a handler both writes data and
 * raises an event, the write comes first, so listeners read updated values. Shared state touched
 * here includes mainPlayer, the mFbInfo field, a static field on BattleController and a static
 * count on UnionHuZhu. Every handler returns true, including its early exits. GetItemInfoByFBInfo
 * is a static helper that turns a stage-info message's drop lists into display items.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;
using System;

namespace PridaTec
{
    public partial class PlayState:IGameState
    {
        //限时购买活动   领取奖励返回
        public bool OnNET_CCMsgTimeLimitBuyActivityAward_Ret( object inputStream )
        {
            // The claimed-state snapshot is written to the player before any prompt or refresh
            // event, so the refreshed panel shows the tier as already taken.
            CCMsgTimeLimitBuyActivityAward 	info = inputStream as CCMsgTimeLimitBuyActivityAward;
            //重置玩家号数据
            mainPlayer.RefreshTimeLimitBuyActivityAward(info.timeLimitBuyAwardedInfo);
            // Reward tiers are stored per sub-activity id. When the id is unknown, no prompts are
            // shown, but the refresh event below is still posted.
            if (Singleton<ActivityPropertyMgr>.GetSingleton().mBuyAppointGoodsInfoAwardInfo.ContainsKey(info.timeLimitBuyActivitySubId))
            {
                // A tier matches only when both goods id and goods count equal the message's
                // values. For example, with tiers (goods 5, count 1) and (goods 5, count 10), a
                // message with goodsId 5 and goodsNum 10 picks the second. Find returns the first
                // match, or null when none matches.
                BuyAppointGoodsInfo t = Singleton<ActivityPropertyMgr>.GetSingleton().mBuyAppointGoodsInfoAwardInfo[info.timeLimitBuyActivitySubId].Find(x => x.buyGoodId == info.goodsId && x.buyGoodNum==info.goodsNum);
                if (t != null)
                {
                    // Each reward kind gets its own short prompt, and only when its amount is
                    // positive. A tier with gold, diamonds and two items therefore produces four
                    // prompts.
                    if (t.jinbiAward > 0)
                    {
                        Event refreshEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        refreshEvent.AddParam("MSG", CommonUtils.GetJinBiColorText(t.jinbiAward));
                        Singleton<EventManager>.GetSingleton().PostEvent(refreshEvent);
                    }
                    // The diamond prompt is built by the same steps as the gold prompt, using the
                    // RMB color-text helper.
                    if (t.rmbAward > 0)
                    {
                        Event refreshEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        refreshEvent.AddParam("MSG", CommonUtils.GetRMBColorText(t.rmbAward));
                        Singleton<EventManager>.GetSingleton().PostEvent(refreshEvent);
                    }
                    // Item rewards show their own prompts one by one, in list order, after the
                    // currency prompts.
                    for (int i = 0; i < t.goodsAward.Count; i++)
                    {
                        t.goodsAward[i].ShowShortPrompt();

                    }
                   
                }
            }
            //发送刷新界面事件
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ACT_REFRESH_BUYAPPOINTGOODS);
            // The sub-activity id goes with the event so listeners can tell which panel to
            // refresh. This is posted whether or not a tier matched.
            eve.AddParam("SubID",info.timeLimitBuyActivitySubId);
            Singleton<EventManager>.GetSingleton().PostEvent(eve);
            return true;
        }
        
        //消费领取奖励返回
        public bool OnNET_CCMsgTimeConsumeActiveAward_Ret( object inputStream )
        {
            // Same flow as the limited-time purchase handler, but tiers are matched on spend
            // threshold alone. For example, tiers at 100 and 500 with consumeZuanShiReq 500 select
            // the 500 tier.
            CCMsgTimeConsumeActiveAward 	info = inputStream as CCMsgTimeConsumeActiveAward;
            //重置玩家号数据
            mainPlayer.RefreshTimeConsumeActiveAward(info.timeConsumeAwardedInfo);
            if (Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayXiaoFeiLimitAward.ContainsKey(info.timeConsumeActiveSubId))
            {
                // An exact equality match is used, so a request value lying between two thresholds
                // finds no tier and shows no prompts.
                MulitDayXiaoFeiLimitAward t = Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayXiaoFeiLimitAward[info.timeConsumeActiveSubId].Find(x => x.xiaoFeiRMB == info.consumeZuanShiReq);
                if (t != null)
                {
                    if (t.jinbiAward > 0)
                    {
                        Event refreshEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        refreshEvent.AddParam("MSG", CommonUtils.GetJinBiColorText(t.jinbiAward));
                        Singleton<EventManager>.GetSingleton().PostEvent(refreshEvent);
                    }
                    if (t.rmbAward > 0)
                    {
                        Event refreshEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        refreshEvent.AddParam("MSG", CommonUtils.GetRMBColorText(t.rmbAward));
                        Singleton<EventManager>.GetSingleton().PostEvent(refreshEvent);
                    }
                    for (int i = 0; i < t.goodsAward.Count; i++)
                    {
                        t.goodsAward[i].ShowShortPrompt();

                    }
                   
                }
            }
            //发送刷新界面事件
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_MDLJXF);
            // The refresh event differs from the purchase handler's, so a different panel listens
            // for it, again keyed by sub-activity id.
            eve.AddParam("SubID",info.timeConsumeActiveSubId);
            Singleton<EventManager>.GetSingleton().PostEvent(eve);
            return true;
        }

        //消费活动 已经累计充值的钻石数目
        public bool OnNET_CCMsgTimeConsumeActiveAwardInfo_Ret( object inputStream )
        {
            // The accumulated-spend message is only handed to ActivityPropertyMgr. No event is
            // raised here, so any UI refresh depends on that manager.
            CCMsgRequestTimetotalConsumeInfo_Ret 	info = inputStream as CCMsgRequestTimetotalConsumeInfo_Ret;
            //更新一份数据到 activitypropertymgr                     
            Singleton<ActivityPropertyMgr>.GetSingleton().UpdateMulitDayXiaoFeiCfg(info);
            return true;
        }
        //魔盒奖励下发
        public bool OnNET_CCMsgUpdateMagicBoxInfo(object inputStream)
        {
            CCMsgMagicBoxInfo info = inputStream as CCMsgMagicBoxInfo;

            // The whole magic-box message is stored through the manager. This handler posts
            // nothing itself.
            Singleton<ActivityPropertyMgr>.GetSingleton().UpdateMagicBoxCfg(info);
            return true;
        }

        //魔盒领取物品 发送消息
        public bool OnNET_CCMsgGiveMagicBoxPrizeInfo(object inputStream)
        {
            // The message object itself travels as the "info" parameter, so listeners of
            // EN_REFRESH_PRIZE cast it back to read the prize.
            CCMsgMagicBoxGivePrizeInfo _info = inputStream as CCMsgMagicBoxGivePrizeInfo;
            Event refreshEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_PRIZE);
            refreshEvent.AddParam("info", _info);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshEvent);

            return true;
        }

        /// <summary>
        /// The payload is ignored. The arrival of the reply is the only signal, raised as a
        /// parameterless shuffle-refresh event.
        /// </summary>
        public bool OnNET_CCMsgRequestMagicBoxXiPai_Ret(object inputStream)
        {
            Event refreshEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_WASHCARD);
            Singleton<EventManager>.GetSingleton().PostEvent(refreshEvent);
            return true;
        }

        //get exchange activity config info
       public bool OnNET_CCMsgExchangeGoodsActive_Ret( object inputStream )
        {
           // Exchange-activity config goes straight to ActivityPropertyMgr, with no local
           // bookkeeping.
           NetProto.CCMsgExchangeGoodsInfo  info =  inputStream as NetProto.CCMsgExchangeGoodsInfo;
           Singleton<ActivityPropertyMgr>.GetSingleton().UpdateExchangeGoodsActivityCfg(info);
           
           return true;
        }

        //exchange award ret
       public bool OnNET_CCMsgExchangeGoodsActive_Exchange_Ret( object inputStream )
       {
           // Exchange result is forwarded unchanged. Success handling is left to
           // UpdateExchangeGoodsIsSucceed.
           NetProto.CCMsgRequestExchangeGoods info = inputStream as NetProto.CCMsgRequestExchangeGoods;
           Singleton<ActivityPropertyMgr>.GetSingleton().UpdateExchangeGoodsIsSucceed(info);
           return true;
       }

       /// <summary>
       /// Shares its message type with the next handler, but calls the pop-up update on the manager
       /// instead of the refresh update.
       /// </summary>
       public bool OnCCMsgPopDoubleChargeCard_Ret(object inputStream)//运营活动双倍 Pop
       {
           NetProto.CCMsgDoubleChargeCard info = inputStream as NetProto.CCMsgDoubleChargeCard;
           Singleton<ActivityPropertyMgr>.GetSingleton().UpdatePopDoubleChargeCard(info);
           return true;
       }
       /// <summary>
       /// Same payload class as the pop-up handler, routed to the refresh update, so the two
       /// replies are kept apart only by which handler the dispatcher invokes.
       /// </summary>
       public bool OnCCMsgDoubleChargeCard_Ret(object inputStream)//运营活动双倍刷新
       {
           NetProto.CCMsgDoubleChargeCard info = inputStream as NetProto.CCMsgDoubleChargeCard;
           Singleton<ActivityPropertyMgr>.GetSingleton().UpdateDoubleChargeCard(info);
           return true;
       }
       /// <summary>
       /// The three seed-fund replies (buy, claim award, table info) each forward their message to
       /// a matching manager update and do nothing else.
       /// </summary>
       public bool OnNET_CCMsgKaiFuBuyFoundRet(object inputStream)//种子基金返回request buy
       {
           NetProto.CCMsgKaiFuBuyFoundRet info = inputStream as NetProto.CCMsgKaiFuBuyFoundRet;
           Singleton<ActivityPropertyMgr>.GetSingleton().UpdateKaiFuBuyFoundSuccessd(info);
           return true;
       }
       public bool OnNET_CCMsgKaiFuFoundGetAwardRet(object inputStream)//种子基金 返回request getaward
       {
           NetProto.CCMsgKaiFuFoundGetAwardRet info = inputStream as NetProto.CCMsgKaiFuFoundGetAwardRet;
           Singleton<ActivityPropertyMgr>.GetSingleton().UpdateKaiFuFoundGetAwardSuccessd(info);
           return true;
       }
       public bool OnNET_CCMsgkaiFuFoundTableInfoRet(object inputStream)//种子基金 返回 buyphases
       {
           NetProto.CCMsgKaiFuFoundTableInfo info = inputStream as NetProto.CCMsgKaiFuFoundTableInfo;
           Singleton<ActivityPropertyMgr>.GetSingleton().UpdateKaiFuFoundGetTableInfoSuccessd(info);
           return true;
       }
       /// <summary>
       /// Level-gift task list and claim results likewise go only to ActivityPropertyMgr.
       /// </summary>
       public bool OnNET_CCMsgGradeAwardInfo_Ret(object inputStream)//等级礼包中任务列表
       {
           NetProto.CCMsgDengjiAwardTableInfo info = inputStream as NetProto.CCMsgDengjiAwardTableInfo;
           Singleton<ActivityPropertyMgr>.GetSingleton().UpdateGradeAwardInfo(info);
           return true;
       }
       public bool OnNET_CCMsgGradeAwardGetResultInfo_Ret(object inputStream)//等级礼包中领取奖励成功返回
       {
           NetProto.CCMsgGetDengJiAwardRet info = inputStream as NetProto.CCMsgGetDengJiAwardRet;
           Singleton<ActivityPropertyMgr>.GetSingleton().UpdateGradeAwardGetResultInfo(info);
           return true;
       }
       /// <summary>
       /// The payload is ignored. A fixed text, looked up by id from the "Code.txt" string table,
       /// is shown as a short prompt.
       /// </summary>
       public bool OnNET_CCMsgCloneRequestQuickJoinRoomFailed( object inputStream )//[通知]:服务器通知请求快速加入失败（幸运之神）
       {
           Event msgEvent = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_SHORTPROMPT_SHOW_MSG );
           msgEvent.AddParam( "MSG" , StrTable.getStr( 100193u, "Code.txt" ) );
           Singleton<EventManager>.GetSingleton().PostEvent( msgEvent );
           return true;
       }

       /// <summary>
       /// Same pattern as the quick-join failure, with a different string id from the same table.
       /// </summary>
       public bool OnCloneFightRet_RoomTeamChanged( object inputStream )//[通知]:全局战斗返回——房间阵容已经发生改变，停止自动上阵（幸运之神）
       {
           Event msgEvent = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_SHORTPROMPT_SHOW_MSG );
           msgEvent.AddParam( "MSG" , StrTable.getStr( 100194u, "Code.txt" ) );
           Singleton<EventManager>.GetSingleton().PostEvent( msgEvent );
           return true;
       }

       //激活活动首次登陆弹出
       public bool OnNET_CCMsgActivityPopup_Ret(object inputStream)
       {
           NetProto.CCMsgFirstEnterActivityInfo info = inputStream as NetProto.CCMsgFirstEnterActivityInfo;

           // First-login activity pop-up data is stored through the manager, which decides whether
           // to show anything.
           Singleton<ActivityPropertyMgr>.GetSingleton().UpdateActivityPopupInfo(info);

           return true;
       }

       /// <summary>
       /// The purchase reply carries nothing read here. The manager call takes no argument and
       /// updates its own state.
       /// </summary>
       public bool OnNET_CCMsgActivityPopupBuy_Ret(object inputStream)
       {
           Singleton<ActivityPropertyMgr>.GetSingleton().UpdateActivityPopupBuyInfo();
           return true;
       }

       public bool OnNET_CCMsgClientIsMainAI(object inputStream)
       {
           MsgClientIsMainAI info = inputStream as MsgClientIsMainAI;
           // The guid is checked through CheckKeyMsg. When the check fails, the message is
           // dropped, yet true is still returned so it counts as handled.
           if (!CheckKeyMsg((ulong)info.guid))
               return true;
           // The main-AI flag is logged to the Unity console before it is broadcast.
           Debug.Log("Main AI:" + info.is_main_ai.ToString());
           Event mainAIEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REALTIMEClientIsMainAI);
           // The flag is passed on under "is_main_ai" for realtime listeners.
           mainAIEvent.AddParam("is_main_ai",info.is_main_ai);
           Singleton<EventManager>.GetSingleton().PostEvent(mainAIEvent);
           return true;
       }

       public bool OnMsgSyncMonsterInfo(object inputStream)
       {
           MsgSyncMonsterInfo info = inputStream as MsgSyncMonsterInfo;

           // Monster info is stored in RegionServerManager before either event is posted, so
           // listeners reacting to the trigger id find the synced data.
           Singleton<RegionServerManager>.GetSingleton().SyncMonsterInfo(info);

           Event refreshEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGIONTRIGGER_ENTER);
           refreshEvent.AddParam("TriggerId", info.trigger_id);
           // This trigger entry is raised with "local" set to false, which lets
           // EN_REGIONTRIGGER_ENTER listeners tell it apart from posts that set the flag
           // otherwise.
           refreshEvent.AddParam("local", false);
           Singleton<EventManager>.GetSingleton().PostEvent(refreshEvent);

           // A second event with the same trigger id answers anyone waiting on a monster-info
           // request for that trigger.
           refreshEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NET_CCMsgRequestMonsterInfoByTriggerID_Ret);
           refreshEvent.AddParam("TriggerId", info.trigger_id);
           Singleton<EventManager>.GetSingleton().PostEvent(refreshEvent);
           return true;
       }

       public bool OnMsgActResult(object inputStream)
       {
           NetProto.MsgActResult result = inputStream as NetProto.MsgActResult;

           // The battle result is wrapped in an event as "info", with no local state change.
           Event refreshEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Result);
           refreshEvent.AddParam("info", result);
           Singleton<EventManager>.GetSingleton().PostEvent(refreshEvent);

           return true;
       }

       public bool OnMsgActProto(object inputStream)
       {
           NetProto.MsgActProtos actProto = inputStream as NetProto.MsgActProtos;

           // 由于协议重复，只能在这里做最终处理，将提前分发事件的模块，将数据写回本地库
           if (actProto.act_type == eActType.AT_ARENA
               || actProto.act_type == eActType.AT_ARENA_FOR_FUN)
           {
               // Both arena kinds read from the arena field: the player activity data goes into
               // arena info, and the whole arena block goes into the rank list.
               mainPlayer.mCompleteMember.mArenaInfo.UnPacket(actProto.arena.pl_act_data);
               mainPlayer.mCompleteMember.rankListInfo.UnPacket(actProto.arena);
           }
           if (actProto.act_type == eActType.AT_OFFLINE_ARENA)
           {
               // Offline arena takes the same two steps from its own offline_arena field.
               mainPlayer.mCompleteMember.mArenaInfo.UnPacket(actProto.offline_arena.data);
               mainPlayer.mCompleteMember.rankListInfo.UnPacket(actProto.offline_arena);
           }
           // Trial rank data is written only when the rank list reply is present, so a trial
           // message without it leaves the stored rank list as it was.
           if( actProto.act_type == eActType.AT_SHI_LIAN && actProto.shi_lian.rank_list_ret!= null )
                mainPlayer.mCompleteMember.rankListInfo.UpdateRankList(actProto.shi_lian.rank_list_ret);

           Event refreshEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_ActProto);
           refreshEvent.AddParam("info", actProto);
           // This handler raises its event with SendEvent, where the others use PostEvent. The
           // write-back above runs first in either case.
           Singleton<EventManager>.GetSingleton().SendEvent(refreshEvent);

           return true;
       }

       //排行榜信息
       public bool OnMsgR2KMsgRankInfo(object inputStream)
       {
           NetProto.MsgRankList msgrankInfo = inputStream as NetProto.MsgRankList;

           // The rank list message replaces or merges into the player's rank data through
           // UpdateRankList, with no event raised.
           mainPlayer.mCompleteMember.rankListInfo.UpdateRankList(msgrankInfo);
           return true;
       }
       //坑位属性信息
       public bool OnMsgKengWeiAttriInfo(object inputStream)
       {
           MsgKengWeiAttriUpdate kengWeiAttriInfo = inputStream as MsgKengWeiAttriUpdate;
           // The numeric slot index is cast to eFormationJob to key KengWeiData. An unknown slot
           // is skipped, but the UI and event updates below still run.
           if (mainPlayer.mCompleteMember.KengWeiData.ContainsKey((eFormationJob)kengWeiAttriInfo.index))
           {
               mainPlayer.mCompleteMember.KengWeiData[(eFormationJob)kengWeiAttriInfo.index].mKengWeiInfo.UpdateAttribute(kengWeiAttriInfo);
           }
           //发送升级提升事件
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<RoleLevelupUI>().UpdateAttri(kengWeiAttriInfo); 
           //发送事件 刷新主界面坑位显示
           Event upKenweiEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.NEWKENGWEISHENGJIUPDATE);
           // A parameterless event tells the main screen to redraw slot displays from the data
           // just updated.
           Singleton<EventManager>.GetSingleton().PostEvent(upKenweiEvent);
           return true;

       }

       //购买物品
       public bool OnMsgBugGoodsInfo(object inputStream)
       {
           NetProto.MsgBuyGoods con = inputStream as NetProto.MsgBuyGoods;
           // Purchase results go straight to the BuyGoodsUI module, which holds whatever state it
           // needs.
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuyGoodsUI>().UpdateGoodsInfo(con);
           return true;
       }

       public bool OnMsgKengweiUnlockInfo(object inputStream)//坑位解锁
       {
           NetProto.MsgKengWeiUnlock con = inputStream as NetProto.MsgKengWeiUnlock;
           //更新坑位信息
           mainPlayer.mCompleteMember.KengWeiData[con.kw_index].mKengWeiInfo.UpdateKengweiUnlock(con);
           //更新进阶界面坑位信息显示
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JieyinUI>().UpdateKengweiUnlockInfo(con);
           //通知主界面晋阶列表更新
           Event upJinjieEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.En_UPDATEJINJIE);
           // The slot index is sent as an int, and the equipment index is fixed at 1 for every
           // unlock message.
           upJinjieEvent.AddParam("kengweiIndex", (int)con.kw_index);
           upJinjieEvent.AddParam("equipmentIndex", 1);
           Singleton<EventManager>.GetSingleton().PostEvent(upJinjieEvent);
           return true;
       }
       //进阶结果包
       public bool OnMsgJinjie(object inputStream)
       {
           NetProto.MsgCommonRet con = inputStream as NetProto.MsgCommonRet;
           // The advancement result is given only to JieyinUI. Player data is not touched here.
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JieyinUI>().UpdateJinjie(con);
           return true;
       }
       //装备
       public bool OnMsgEquipment(object inputStream)
       {
           NetProto.MsgEquipmentUpdateAttr con = inputStream as NetProto.MsgEquipmentUpdateAttr;
           // Equipment attribute changes are written into the slot keyed by kw_index, with no UI
           // call or event.
           mainPlayer.mCompleteMember.KengWeiData[con.kw_index].mKengWeiInfo.UpdateKengweiEquipment(con);
           return true;
       }

       //扶文充能
       public bool OnMsgFuwenPowOpt( object inputStream )
       {
           int oldFuWenPowCnt = 0;
           // The four rune-charge counters below are copied from the message into the player's
           // attributes.
           oldFuWenPowCnt = mainPlayer.Attribute.GetFWPowCount;
           NetProto.MsgUpdataFuWenPowData con = inputStream as NetProto.MsgUpdataFuWenPowData;
           mainPlayer.Attribute.FuWenPowStartTime = con.startTime;
           mainPlayer.Attribute.UseZuanShiChongNengCount = con.UseZuanShiChongNengCount;
           mainPlayer.Attribute.GetFWPowCount = con.GetFuWenPowCount;
           mainPlayer.Attribute.FWHlepedCount = con.fwhelpedcount;
           int newFuWenPowCnt = mainPlayer.Attribute.GetFWPowCount;

           // The update event has no parameters, so listeners must read the new counters from
           // mainPlayer.Attribute.
           Event eve = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_UPDATE_FUWEN );
           Singleton<EventManager>.GetSingleton().PostEvent( eve );
           return true;
       }//扶文升级
       public bool OnMsgFuwenLevelUp( object inputStream )
       {
           NetProto.MsgFuWenLevelUp con = inputStream as NetProto.MsgFuWenLevelUp;
           // Only the level of the rune at position Pos is replaced. Pos is cast to int to index
           // FuWenData.
           mainPlayer.mCompleteMember.FuWenData[(int)con.Pos].level=con.level ;

           Event eve = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_UPDATE_FUWENLEVEL);
           Singleton<EventManager>.GetSingleton().PostEvent( eve );

           return true;
       }
       //扶文帮助
       public bool OnMsgFuWenPowSpeedUp_Ret( object inputStream )
       {
           MsgFuWenPowSpeedUp con = inputStream as MsgFuWenPowSpeedUp;
           // The help count is stored before the event, and the full message is attached for
           // listeners that need more than the count.
           mainPlayer.Attribute.FWHelpCount= con.fwhelpcount;
           Event en = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.UNION_FWHUZHBIEREN );
           en.AddParam( "info",con );
           Singleton<EventManager>.GetSingleton().PostEvent( en );

           return true;
       }
       public bool OnMsgUnionFWHelperList( object inputStream )
       {
           MsgBeHelperList con = inputStream as MsgBeHelperList;
           // The helpable-player count equals the number of player ids in the list. For example, a
           // list of 3 ids sets it to 3, and an empty list sets it to 0.
           UnionHuZhu.CanHuZhuPeopleCount = con.playersid.Count;
           Event en = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.UNION_FWHUZHULIST );
           en.AddParam( "info", con );
           Singleton<EventManager>.GetSingleton().PostEvent( en );
           // The rune mutual-help red point is told to update with EN_NONE after the count and
           // event are updated.
           Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FuWenHuZhuPoint>().ChangeState( EEventName.EN_NONE);

           return true;
       }

       public bool OnMsgUpdateKengwei(object inputStream)
       {
           MsgGetKengWeiInfo con = inputStream as MsgGetKengWeiInfo;
           // List position maps to formation slot i + 1, so a list of three entries fills slots 1,
           // 2 and 3.
           for (int i=0;i<con.kw_info .Count;i++)
            {
                MsgKengWeiInfo info=con.kw_info[i];
                if (mainPlayer.mCompleteMember.KengWeiData.ContainsKey((eFormationJob)(i + 1)))
                {
                    // A slot already present has its info refreshed in place, keeping its KengWei
                    // object.
                    mainPlayer.mCompleteMember.KengWeiData[(eFormationJob)(i + 1)].KengWeiInfo.RefreshKengWeiInfo(info);
                }
                else
                {
                    // A missing slot gets a new KengWei built around info from this entry.
                    KengWei kw = new KengWei();
                    kw.mKengWeiInfo = new KengWeiInfo(info);
                    mainPlayer.mCompleteMember.KengWeiData[(eFormationJob)(i+1)]=kw;
                }
                // Suit attributes are updated and then the slot's attributes are initialised. Both
                // run for refreshed and new slots alike.
                mainPlayer.mCompleteMember.KengWeiData[(eFormationJob)(i + 1)].mKengWeiInfo.UpdateSuitAttri();
                mainPlayer.mCompleteMember.KengWeiData[(eFormationJob)(i + 1)].IniAttribute();
            }
           // One refresh event is posted after all slots are processed, not once per slot.
           Event refreshChaoxi = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATEKENGWEI);
           Singleton<EventManager>.GetSingleton().PostEvent(refreshChaoxi);
            return true;
       }
       /// <summary>
       /// 拍卖行响应
       /// </summary>
       /// <param name="inputStream"></param>
       /// <returns></returns>
       public bool OnMsgUpdatePMH( object inputStream )
       {
           MsgAHProto con = inputStream as MsgAHProto;
           // The auction-house message is handed whole to its UI module.
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PaiMaiHangUIcs>().OnUpdatePMH(con);
           return true;
       }

       public bool OnMsgUpdateJJCBiaoQing(object inputStream)
       {
           MsgBiaoQing con = inputStream as MsgBiaoQing;
           // Both the guid and the emote id are narrowed to int for the arena emote animation.
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBiaoqingUI>().PlayTween((int)con.guid, (int)(con.biao_qing));
           return true;
       }
       /// <summary>
       /// 摘取铭文
       /// </summary>
       /// <param name="inputStream"></param>
       /// <returns></returns>
       public bool OnMsgMoWenTakeoff(object inputStream)
       {
           // Take-off replies reuse the put-on message class. The inlay info panel gets its own
           // take-off call.
           MsgMoWenPutOn con = inputStream as MsgMoWenPutOn;
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiPyxInlayInfo>().PutOffFromSrv(con);
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiPyxInlayUI>().PutOnOrOffFromSrv( con );
           // The config UI's shared put-on/off method is told which case applies through the
           // TAKE_OFF type.
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxAndFuWenConfigUI>().PutOnOrOffFromSrv( con ,MsgMoWenAttrUpdateType.E_MWAT_TAKE_OFF);
           Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPyxEnter>().ChangeState( EEventName.EN_NONE );
           // After the three UI updates and the red-point refresh, a become-stronger update event
           // is posted.
           Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_BESTRONGUPDATE);
           Singleton<EventManager>.GetSingleton().PostEvent(eve);
           return true;
       }
       /// <summary>
       /// 铭文镶嵌
       /// </summary>
       /// <param name="inputStream"></param>
       /// <returns></returns>
       public bool SCMsgMoWenPutOnRet( object inputStream )
       {
           //添加当前铭文在坑位上的信息
           MsgMoWenPutOn con = inputStream as MsgMoWenPutOn;
           // Mirrors the take-off handler: three UI modules, the red point and the become-stronger
           // event, with PUT_ON passed to the config UI.
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiPyxInlayInfo>().PutOnFromSrv( con );
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiPyxInlayUI>().PutOnOrOffFromSrv(con);
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxAndFuWenConfigUI>().PutOnOrOffFromSrv( con, MsgMoWenAttrUpdateType.E_MWAT_PUT_ON);
           Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPyxEnter>().ChangeState( EEventName.EN_NONE );
           Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_BESTRONGUPDATE);
           Singleton<EventManager>.GetSingleton().PostEvent(eve);
           return true;
       }
       /// <summary>
       /// 铭文进阶
       /// </summary>
       /// <param name="inputStream"></param>
       /// <returns></returns>
       public bool SCMsgMoWenMakeRet( object inputStream )
       {
           MsgMoWenUpgrade con = inputStream as MsgMoWenUpgrade;
           // The upgrade result refreshes the package first, then the making dialog. The config
           // panel is refreshed only if its inner config UI exists.
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxPackage>().RefreshFromServer( con );
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxMakingDialog>().MakeServerReturn( con );
           Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPyxEnter>().ChangeState( EEventName.EN_NONE );
           if ( Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxAndFuWenConfigUI>().mPyxConfigUI!=null)
               Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxAndFuWenConfigUI>().mPyxConfigUI.Refresh();
           return true;
       }
       /// <summary>
       /// 铭文分解
       /// </summary>
       /// <param name="inputStream"></param>
       /// <returns></returns>
       public bool SCMsgMoWenResolveRet( object inputStream )
       {
           MsgMoWenResolve con = inputStream as MsgMoWenResolve;
           // A resolve result also notifies the batch-resolve UI, in addition to the package, the
           // dialog and the optional config refresh.
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxPackage>().RefreshFromServer( con );
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxMakingDialog>().FenJieServerReturn();
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BatchFenJieUI>().ServerReturn();
           Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPyxEnter>().ChangeState( EEventName.EN_NONE );
           if ( Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxAndFuWenConfigUI>().mPyxConfigUI!=null)
               Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxAndFuWenConfigUI>().mPyxConfigUI.Refresh();
           return true;
       }
       /// <summary>
       /// 铭文精研分解
       /// </summary>
       /// <param name="inputStream"></param>
       /// <returns></returns>
       public bool OnNET_SCMsgMoWenResolveFromPutOn_Ret(object inputStream)
       {
           MsgMoWenResolve con = inputStream as MsgMoWenResolve;
           // Resolving from an inlaid item uses the same message class but updates fewer modules:
           // no batch-resolve UI and no config refresh.
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxPackage>().RefreshFromServer(con);
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxMakingDialog>().FenJieServerReturn();
           Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPyxEnter>().ChangeState(EEventName.EN_NONE);
           return true;
       }
       /// <summary>
        /// 同步铭文镶嵌信息
       /// </summary>
       /// <param name="inputStream"></param>
       /// <returns></returns>
       public bool OnNET_SCMsgSyncAllMoWenInfo( object inputStream )
       {
           MsgPutOnMoWenList list = inputStream as MsgPutOnMoWenList;
           // Each entry names its slot, page and position. The page index is cast to
           // eFormationType before the inscription name is stored there.
           for ( int i=0;i<list.list.Count;i++)
           {
               MsgPutOnFuWenInfo con = list.list[i];
               // The slot key comes straight from the message, so each entry is written into the
               // existing slot with that kw_index.
               mainPlayer.mCompleteMember.KengWeiData[con.index.kw_index].KengWeiInfo.AddOrUpdatePyx( (eFormationType)con.index.page_idx, con.index.mw_pos, con.mw_ori_name );

           }
           // The red point is refreshed once after the whole list, not per entry.
           Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPyxEnter>().ChangeState( EEventName.EN_NONE );
           return true;
       }

       /// <summary>
       /// 铭文生成或更新
       /// </summary>
       /// <param name="inputStream"></param>
       /// <returns></returns>
       public bool SCMsgMoWenUpdateRet( object inputStream )
       {
           MsgPutOnMoWenList list = inputStream as MsgPutOnMoWenList;
           // Same list class as the inlay sync, but here it is unpacked into the player's
           // inscription inventory rather than into slots.
           mainPlayer.mCompleteMember.mPyxInfo.UnPack( list );
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxComposeUI>().ServerReturnCompose( list );
           Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPyxEnter>().ChangeState( EEventName.EN_NONE );
           return true;
       }

       /// <summary>
       /// 铭文熔炼
       /// </summary>
       /// <param name="inputStream"></param>
       /// <returns></returns>
       public bool SCMsgMoWenRongLianRet( object inputStream )
       {
           MsgMoWenRongLianRet con = inputStream as MsgMoWenRongLianRet;
           // The smelt result is passed only to PyxSmeltUI.
           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxSmeltUI>().ServerReturnSmelt( con );
           return true;
       }
       /// <summary>
       /// 铭文属性更新
       /// </summary>
       /// <param name="inputStream"></param>
       /// <returns></returns>
       public bool OnNET_CSMsgMoWenAttriUpdate( object inputStream )
       {
           MsgMoWenAttrUpdate con = inputStream as MsgMoWenAttrUpdate;
           // Updates for a slot the player does not have are ignored.
           if ( !mainPlayer.mCompleteMember.KengWeiData.ContainsKey(con.idx.kw_index) )
               return true;
           KengWei kw = mainPlayer.mCompleteMember.KengWeiData[con.idx.kw_index];
           // PUT_ON adds or replaces the inscription at page and position using str_value.
           // TAKE_OFF removes it. Any other type changes nothing.
           if (con.type==MsgMoWenAttrUpdateType.E_MWAT_PUT_ON)
               kw.KengWeiInfo.AddOrUpdatePyx((eFormationType)con.idx.page_idx, con.idx.mw_pos, con.str_value);
           else if(con.type==MsgMoWenAttrUpdateType.E_MWAT_TAKE_OFF)
               kw.KengWeiInfo.RemovePyx((eFormationType)con.idx.page_idx, con.idx.mw_pos);
           return true;
       }
       /// <summary>
       /// 一键镶嵌
       /// </summary>
       /// <param name="inputStream"></param>
       /// <returns></returns>
       public bool OnNET_CSMsgMoWenAutoReplaceRet( object inputStream )
       {
           MsgPutOnMoWenList con = inputStream as MsgPutOnMoWenList;
           // The auto-inlay result reaches the config UI only while its module is open. The red
           // point is refreshed either way.
           if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxAndFuWenConfigUI>().mState==UIModulesState.open)
               Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxAndFuWenConfigUI>().mPyxConfigUI.AutoReplaceReturn( con );
           Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPyxEnter>().ChangeState( EEventName.EN_NONE );
           return true;
       }

       // 获取FB Info
       public bool OnGetFBInfo( object inputStream )
       {
           // The field is overwritten on every call; a failed cast stores null.
           mFbInfo = inputStream as NetProto.CCSMsgFBInfo;
           if(mFbInfo != null)
           {
               // The realtime-PVP flag is copied only when the message is present, so a null
               // payload leaves the previous flag unchanged.
               GameManager.GetSingleton().IsServerRealPVP = mFbInfo.needCheck;
           }
           return true;
       }

       // 获取host的FB信息
       public bool OnNET_CSMsgTeamFBInfo(object inputStream)
       {
           // The team stage info is kept in a static field on BattleController, replacing any
           // earlier value.
           PridaTec.BattleController.mCCSMsgTeamFBInfo = inputStream as NetProto.CCSMsgTeamFBInfo;
           return true;
       }

       // 根据FBInfo获取关卡掉落信息
       public static List<AnyItemInfo> GetItemInfoByFBInfo( NetProto.CCSMsgFBInfo fbInfo)
       {
           // A new list is built on each call. A null fbInfo, or one with no drop lists, returns
           // it empty.
           List<AnyItemInfo> ret = new List<AnyItemInfo>();
           if(fbInfo != null)
           {
               // 掉落物品
               if (fbInfo.dropGoods != null)
               {
                   // Goods drops come first in the result, followed by role drops.
                   for (int i = 0; i < fbInfo.dropGoods.Count; ++i)
                   {
                       NetProto.CMsgDropGoods dropInfo = fbInfo.dropGoods[i];
                       // Drops whose config is not found are skipped. For example, three drops
                       // with one unknown oriName yield two items.
                       GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(dropInfo.oriName);
                       if (cfg != null)
                       {
                           AnyItemInfo info = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                           cfg.ConvertBaseInfoToAnyItemInfo(info);
                           // The count from the drop overrides whatever the config conversion set.
                           info.mNum = dropInfo.count;
                           ret.Add(info);
                       }
                   }
               }
               // 掉落武将
               if (fbInfo.dropRoles != null)
               {
                   // Role drops are looked up by role id cast to uint in the role config manager,
                   // with the same skip-if-missing rule.
                   for (int i = 0; i < fbInfo.dropRoles.Count; ++i)
                   {
                       NetProto.CMsgDropRoles dropInfo = fbInfo.dropRoles[i];
                       WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)dropInfo.roleid);
                       if (cfg != null)
                       {
                           AnyItemInfo info = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                           cfg.ConvertBaseInfoToAnyItemInfo(info);
                           // The role drop's count becomes the item count, as with goods.
                           info.mNum = dropInfo.count;
                           ret.Add(info);
                       }
                   }
               }

           }
           // The caller receives goods and role items in message order within each group.
           return ret;
       }


    }

}
