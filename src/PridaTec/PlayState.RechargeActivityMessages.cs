/*
 * Turns server replies for recharge, gift-pack and timed activities into client state changes and
 * UI events. Each handler casts the incoming object to one NetProto message type and then does one
 * or more of these things: caches the message on the main player or static holders, passes it to
 * ActivityPropertyMgr or a UI module, or posts EventManager events. Reward handlers find the
 * configured reward entry by activity sub id and requirement value, post one short prompt per
 * non-zero reward, and then post a refresh event keyed by the sub id. Every handler returns true.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic; 

namespace PridaTec
{
    public partial class PlayState : IGameState
    {
        #region 活动处理
       
        /// <summary>
        /// Posts a success or failure prompt for a limited gift-pack purchase, and then posts a
        /// refresh event carrying the pack index and sub id. The refresh event goes out whatever
        /// the result code is.
        /// </summary>
        public bool OnNET_CCMsgBuyQuanFuXianGouLiBao_Ret(System.Object inputStream)
        {
            // Precondition: inputStream must be this message type. Otherwise the as-cast yields
            // null and reading vMsg.ret throws.
            NetProto.CCMsgBuyQuanFuXianGouLiBao_Ret vMsg = inputStream as NetProto.CCMsgBuyQuanFuXianGouLiBao_Ret;
            
            Event vShortPromptEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            // Only a result code of exactly 0 selects string 100188. Any other value, negative
            // ones included, selects 100189.
            if (vMsg.ret == 0)
            {
                vShortPromptEvent.AddParam("MSG", StrTable.getStr(100188));
            }
            else
            {
                vShortPromptEvent.AddParam("MSG", StrTable.getStr(100189));
            }
            EventManager.GetSingleton().PostEvent(vShortPromptEvent);

            // Listeners read the keys "ID" and "subID" with this exact casing. The reward handlers
            // further down use "SubID" instead, so key spelling has to match per event.
            Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_REFRESH_QFLB_BUY_SUCCESS);
            vEvent.AddParam("ID", vMsg.liBaoIndex);
            vEvent.AddParam("subID", vMsg.subID);
            EventManager.GetSingleton().PostEvent(vEvent);

            return true;
        }

        /// <summary>
        /// Forwards the whole exchange-info reply to listeners under "Info" without caching it
        /// anywhere.
        /// </summary>
        public bool OnRequestXianShiDuiHuanInfo_Ret(System.Object inputStream)
        {
            NetProto.CCMsgRequestXianShiDuiHuanInfo_Ret vMsg = inputStream as NetProto.CCMsgRequestXianShiDuiHuanInfo_Ret;
           
            Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_REFRESH_XSDH);
            vEvent.AddParam("Info", vMsg);
            EventManager.GetSingleton().PostEvent(vEvent);

            return true;
        }

        /// <summary>
        /// Reports a completed exchange by posting the item index and sub id. No prompt is shown
        /// here.
        /// </summary>
        public bool OnBuyXianShiDuiHuanItem_Ret(System.Object inputStream)
        {
            NetProto.CCMsgBuyXianShiDuiHuanItem_Ret vMsg = inputStream as NetProto.CCMsgBuyXianShiDuiHuanItem_Ret;

            Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_REFRESH_XSDH_DH_SUCCESS);
            vEvent.AddParam("ID", vMsg.ItemIndex);
            vEvent.AddParam("subID", vMsg.subID);
            EventManager.GetSingleton().PostEvent(vEvent);

            return true;
        }

        public bool OnQueryDailyChongZhiAwardInfo_Ret(System.Object inputStream)
        {
            NetProto.CCMsgQueryDailyChongZhiAwardInfo_Ret vMsg = inputStream as NetProto.CCMsgQueryDailyChongZhiAwardInfo_Ret;

            // The reply is cached before IsCanGainActivity runs on the next line. That way the
            // activity badge on the main hall UI is computed after the new data is in place.
            PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mLastQueryDailyChongZhiInfo = vMsg;
            UIModulesManager.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
            Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_REFRESH_MRLC);
            vEvent.AddParam("Info", vMsg);
            EventManager.GetSingleton().PostEvent(vEvent);
            return true;
        }

        /// <summary>
        /// Passes the claim reply straight through to listeners. No cached state is updated here.
        /// </summary>
        public bool OnAwardDailyChongZhiAward_Ret(System.Object inputStream)
        {
            NetProto.CCMsgAwardDailyChongZhiAward vMsg = inputStream as NetProto.CCMsgAwardDailyChongZhiAward;
            Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_REFRESH_MRLC_LQ_SUCCESS);
            vEvent.AddParam("Info", vMsg);
            EventManager.GetSingleton().PostEvent(vEvent);
            return true;
        }

        public bool OnQueryVIPGiftInfo_Ret(System.Object inputStream)
        {
            NetProto.CCMsgQueryVIPGiftInfo_Ret vMsg = inputStream as NetProto.CCMsgQueryVIPGiftInfo_Ret;
            // Hands the list of already bought VIP gifts to the activity UI, which redraws from
            // it.
            UIModulesManager.GetSingleton().ActivityMainUI.RefreshVIPBuyed(vMsg.curBoughtVIPGifts);
            return true;
        }

        public bool OnBuyVIPGift_Ret(System.Object inputStream)
        {
            NetProto.CCMsgBuyVIPGift_Ret vMsg = inputStream as NetProto.CCMsgBuyVIPGift_Ret;
            // Finds the first configured VIP purchase whose mID equals the bought id. Find returns
            // null when none matches.
            VipBuyCfg vVipBuyCfg = Singleton<ActivityPropertyMgr>.GetSingleton().mVipBuy.Find(
                delegate(VipBuyCfg vInfo)
                {
                    return vInfo.mID == vMsg.buyID;
                }
                );
            if (vVipBuyCfg != null)
            {
                Event vShortPromptEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                // Formats string 100032 with the colored item name and the configured count. For
                // example, an entry with mCount 5 passes "5" as the second argument.
                vShortPromptEvent.AddParam("MSG", string.Format(StrTable.getStr(100032), CommonUtils.GoodsOrEquipColorText(vVipBuyCfg.mOriName), vVipBuyCfg.mCount.ToString()));
                EventManager.GetSingleton().PostEvent(vShortPromptEvent);

                UIModulesManager.GetSingleton().ActivityMainUI.RefreshVipTitle();
                UIModulesManager.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
            }
            else
            {
                // On a missing config entry, only an error is logged. No prompt is shown and
                // neither the title nor the badge is refreshed.
                Debug.LogError("vipBuyCfg not find ID: " + vMsg.buyID.ToString());
            }

            return true;
        }

        public bool OnQueryDailyUseZuanShiAwardInfo_Ret(System.Object inputStream)
        {
            NetProto.CCMsgQueryDailyUseZuanShiAwardInfo_Ret vMsg = inputStream as NetProto.CCMsgQueryDailyUseZuanShiAwardInfo_Ret;
            // The same order as the daily recharge handler applies here: cache the reply first,
            // then recompute the badge, then notify listeners with the same message object.
            PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mLastQueryDailyUseZuanShiInfo = vMsg;
            UIModulesManager.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
            Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_REFRESH_XHFL);
            vEvent.AddParam("Info", vMsg);
            EventManager.GetSingleton().PostEvent(vEvent);
            return true;
        }

        /// <summary>
        /// Relays the claim reply to listeners under "Info" and does nothing else.
        /// </summary>
        public bool OnAwardDailyUseZuanShiAward_Ret(System.Object inputStream)
        {
            NetProto.CCMsgAwardDailyUseZuanShiAward vMsg = inputStream as NetProto.CCMsgAwardDailyUseZuanShiAward;
            Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_REFRESH_XHFL_LQ_SUCCESS);
            vEvent.AddParam("Info", vMsg);
            EventManager.GetSingleton().PostEvent(vEvent);
            return true;
        }

        /// <summary>
        /// These three handlers only pass their config replies to ActivityPropertyMgr, which
        /// rebuilds its configuration from them. No event is posted.
        /// </summary>
        public bool OnCCMsgQuery1stChongZhiAward_Ret(System.Object inputStream)
        {
            NetProto.CCMsgQuery1stChongZhiAward_Ret vMsg = inputStream as NetProto.CCMsgQuery1stChongZhiAward_Ret;
            Singleton<ActivityPropertyMgr>.GetSingleton().Update1stChongZhiAwardItemCfg(vMsg);
            return true;
        }

        public bool OnCCMsgRequest3DayChongZhiConfigInfo_Ret(System.Object inputStream)
        {
            NetProto.CCMsgRequest3DayChongZhiConfigInfo_Ret vMsg = inputStream as NetProto.CCMsgRequest3DayChongZhiConfigInfo_Ret;
            Singleton<ActivityPropertyMgr>.GetSingleton().Update3DayChongZhiCfg(vMsg);
            return true;
        }

        public bool OnCCMsgQueryVIPGiftConfigInfo_Ret(System.Object inputStream)
        {
            NetProto.CCMsgQueryVIPGiftConfigInfo_Ret vMsg = inputStream as NetProto.CCMsgQueryVIPGiftConfigInfo_Ret;
            Singleton<ActivityPropertyMgr>.GetSingleton().UpdateVIPGiftCfg(vMsg);
            return true;
        }

        public bool OnCCMsgQuerySingleChognZhiInfo_Ret(System.Object inputStream)
        {
            // With no main player, the reply is dropped and nothing is cached. The handler still
            // returns true.
            if (mainPlayer == null)
            {
                return true;
            }
            NetProto.CCMsgQuerySingleChognZhiInfo_Ret vMsg = inputStream as NetProto.CCMsgQuerySingleChognZhiInfo_Ret;
            mainPlayer.mCompleteMember.activityStatusInfo.mLastQuerySingleChongZhiInfo = vMsg;
            UIModulesManager.GetSingleton().DaTingMainUISystem.SetActivityTiShi(mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
            Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_REFRESH_DCFL);
            vEvent.AddParam("Info", vMsg);
            EventManager.GetSingleton().PostEvent(vEvent);
            return true;
        }

        public bool OnCCMsgAwardSingleChognZhi_Ret(System.Object inputStream)
        {
            NetProto.CCMsgAwardSingleChognZhi vMsg = inputStream as NetProto.CCMsgAwardSingleChognZhi;
            // Reads the cached single-recharge reply. This relies on a query reply having been
            // stored before the award reply arrives.
            NetProto.CCMsgQuerySingleChognZhiInfo_Ret vInfo = PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mLastQuerySingleChongZhiInfo;
            // ID, oriName and count are read as parallel lists indexed alike. For example, with ID
            // [5,7,9] and an award for 7, index 1 supplies both the name and the count.
            for (int i = 0; i < vInfo.ID.Count; ++i)
            {
                if (vMsg.ID == vInfo.ID[i])
                {
                    Event vPromptEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    vPromptEvent.AddParam("MSG", string.Format(StrTable.getStr(100032), CommonUtils.GoodsOrEquipColorText(vInfo.oriName[i]), vInfo.count[i]));
                    EventManager.GetSingleton().PostEvent(vPromptEvent);
                    // Only the first matching ID produces a prompt. If no ID matches, the handler
                    // shows nothing.
                    break;
                }
            }
            return true;
        }
        #endregion

        #region 限时神将
        public bool OnMsgUpdateLTSJInfo(System.Object inputStream)
        {
            // Stores the message in the static XianShiShenJiang.mInfo. The event posted next
            // carries no parameters, so the data is only reachable through that field.
            XianShiShenJiang.mInfo = inputStream as NetProto.CMsgUpdateLTSJInfo;
            Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_UpdateLTSJInfo);
            EventManager.GetSingleton().PostEvent(vEvent);
            return true;
        }

        /// <summary>
        /// Posts one short prompt per positive currency amount, in this fixed order: jinBi,
        /// zuanShi, tiLi, wnsp, yingPo. After that it posts one prompt per listed award.
        /// </summary>
        public bool OnMsgUpdateLTSJPrize(System.Object inputStream)
        {
            NetProto.CMsgUpdateLTSJPrize vMsg = inputStream as NetProto.CMsgUpdateLTSJPrize;
       
            // A zero or negative amount posts nothing. For example, jinBi 500, zuanShi 0 and tiLi
            // 20 yield exactly two prompts, jinBi first.
            if (vMsg.jinBi > 0)
            {
                Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                vEvent.AddParam("MSG", CommonUtils.GetJinBiColorText(vMsg.jinBi));
                EventManager.GetSingleton().PostEvent(vEvent);
            }
            if (vMsg.zuanShi > 0)
            {
                Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                vEvent.AddParam("MSG", CommonUtils.GetRMBColorText(vMsg.zuanShi));
                EventManager.GetSingleton().PostEvent(vEvent);
            }
            if (vMsg.tiLi > 0)
            {
                Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                vEvent.AddParam("MSG", CommonUtils.GetTiLiColorText(vMsg.tiLi));
                EventManager.GetSingleton().PostEvent(vEvent);
            }
            if (vMsg.wnsp > 0)
            {
                Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                vEvent.AddParam("MSG", CommonUtils.GetWNSPColorText(vMsg.wnsp));
                EventManager.GetSingleton().PostEvent(vEvent);
            }
            if (vMsg.yingPo > 0)
            {
                Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                vEvent.AddParam("MSG", CommonUtils.GetYinPoColorText(vMsg.yingPo));
                EventManager.GetSingleton().PostEvent(vEvent);
            }
            for (int i = 0; i < vMsg.awards.Count; ++i)
            { 
                NetProto.CCMsgDrawBaoXiangAwrad awarded = vMsg.awards[i];
                // Only award types 2 and 3 produce a prompt. Entries of any other type are skipped
                // silently.
                switch(awarded.type)
                {
                    case 2:
                        {
                            // Type 2 entries look up the main player's data by roles.index.
                            // GetWuJiangColorText is then called with that data and 1.
                            WuJiangInfo vWuJiangInfo = mainPlayer.GetWuJiangDataByID(awarded.roles.index);
                            Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            vEvent.AddParam("MSG", CommonUtils.GetWuJiangColorText(vWuJiangInfo, 1));
                            EventManager.GetSingleton().PostEvent(vEvent);
                        }
                        break;
                    case 3:
                        {
                            GoodsPropertyCfg vInfo = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(awarded.items.oriName);

                            // A type 3 entry whose oriName has no goods config shows no prompt.
                            if (vInfo != null)
                            {
                                Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                // Goods with attribute EPT_WUJIANG_SUIPIAN use string 100190. All
                                // other goods use 100036. Both are formatted with the colored name
                                // and the item count.
                                if (vInfo.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                                {
                                    vEvent.AddParam("MSG", string.Format(StrTable.getStr(100190), CommonUtils.GoodsOrEquipColorText(awarded.items.oriName), awarded.items.count));
                                }
                                else
                                {
                                    vEvent.AddParam("MSG", string.Format(StrTable.getStr(100036), CommonUtils.GoodsOrEquipColorText(awarded.items.oriName),  awarded.items.count));
                                }
                                EventManager.GetSingleton().PostEvent(vEvent);
                            }
                        }
                        break;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Passes the exp update to listeners under a key named after the message type. No state is
        /// kept here.
        /// </summary>
        public bool OnMsgUpdateLTSJExp(System.Object inputStream)
        {
            NetProto.CMsgUpdateLTSJWenZiExp vMsg = inputStream as NetProto.CMsgUpdateLTSJWenZiExp;
            Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_UpdateLTSJWenZiExp);
            vEvent.AddParam("CMsgUpdateLTSJWenZiExp", vMsg);
            EventManager.GetSingleton().PostEvent(vEvent);
            return true;
        }

        /// <summary>
        /// Same pass-through as the exp update, using the box-state event and its own key.
        /// </summary>
        public bool OnMsgUpdateLTSJBaoXiangState(System.Object inputStream)
        {
            NetProto.CMsgUpdateLTSJBaoXiangState vMsg = inputStream as NetProto.CMsgUpdateLTSJBaoXiangState;
            Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_UpdateLTSJBaoXiangState);
            vEvent.AddParam("CMsgUpdateLTSJBaoXiangState", vMsg);
            EventManager.GetSingleton().PostEvent(vEvent);
            return true;
        }

        #endregion

        #region 特权卡
        public bool OnTeQuanCardInfoUpdate(System.Object inputStream)
        {
            // Without a main player, the whole update is ignored. No field changes and no refresh
            // event is sent.
            if (mainPlayer != null)
            {
                NetProto.CMsgTeQuanCardInfo vMsg = inputStream as NetProto.CMsgTeQuanCardInfo;
                mainPlayer.Attribute.mHasBoughtZhiZunCard = vMsg.hasBoughtZhiZunCard;
                mainPlayer.Attribute.mTodayHasAwardZhiZunCard = vMsg.todayHasAwardZhiZunCard;
                // An empty or null end time leaves the previously stored mTeQuanCardEndTime
                // unchanged.
                if (!string.IsNullOrEmpty(vMsg.teQuanCardEndTime))
                {
                    // ParseExact requires exactly a 4-digit year, then 2-digit month and day, then
                    // 24-hour hour, minute and second, separated as the pattern shows. Any other
                    // shape throws FormatException before the refresh event is sent. A null
                    // provider means the current culture is used.
                    mainPlayer.Attribute.mTeQuanCardEndTime = DateTime.ParseExact(vMsg.teQuanCardEndTime, "yyyy-MM-dd HH:mm:ss",null );
                }

                mainPlayer.Attribute.mTodayHasAwardTeQuanCard = vMsg.todayHasAwardTeQuanCard;
                // All attribute fields are written before this refresh, so listeners see the
                // complete card state. This call uses SendEvent where the other handlers use
                // PostEvent.
                EventManager.GetSingleton().SendEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_REFRESH_TEQUANFULI));
            }

            return true;
        }

        /// <summary>
        /// Builds the get-reward dialog for a card award: a title, a price list and a confirm
        /// handler that closes the dialog.
        /// </summary>
        public bool OnBuyTeQuanCardAward(System.Object inputStream)
        {
            NetProto.CMsgTeQuanCardAward vMsg = inputStream as NetProto.CMsgTeQuanCardAward;
            string vName = StrTable.getStr(100191);
            // Type 2 selects title string 100192. Every other type keeps 100191.
            if (vMsg.type == 2)
            {
                vName = StrTable.getStr(100192);
            }
            Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_GETREWARD_UI);
            vEvent.AddParam("TitleName", vName);

            // The zuanShi entry is always added first, even when zuanShiAward is 0. A goods entry
            // follows only when goodsCount is non-zero. For example, zuanShiAward 300 with
            // goodsCount 0 gives a one-item list.
            List<GetTaskRewardSystemInfo.PriceItem> vPrices = new List<GetTaskRewardSystemInfo.PriceItem>();
            GetTaskRewardSystemInfo.PriceItem vPriceItem = new GetTaskRewardSystemInfo.PriceItem();
            vPriceItem.mName = StrTable.getStr(100076);
            vPriceItem.mCount = vMsg.zuanShiAward;
            vPrices.Add(vPriceItem);

            if (vMsg.goodsCount != 0)
            {
                GetTaskRewardSystemInfo.PriceItem goodsPriceItem = new GetTaskRewardSystemInfo.PriceItem();
                goodsPriceItem.mName = vMsg.goodsAward;
                goodsPriceItem.mCount = vMsg.goodsCount;
                vPrices.Add(goodsPriceItem);
            }

            vEvent.AddParam("Prices", vPrices);
            // The handler runs when the player confirms, sending the close event for this same
            // dialog.
            GetTaskRewardSystemInfo.ConfirmDelegate handle = () =>
            {
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_CLOSE_GETREWARD_UI);
                EventManager.GetSingleton().SendEvent(evt);
            };
            vEvent.AddParam("ConfirmHandle", handle);
            EventManager.GetSingleton().PostEvent(vEvent);


            return true;
        }

        /// <summary>
        /// This handler and the two after it acknowledge their messages by returning true without
        /// changing any state.
        /// </summary>
        public bool OnZhiZunCardAward(System.Object inputStream)
        {
            return true;
        }

        public bool OnTeQuanCardAward(System.Object inputStream)
        {

            return true;
        }

        public bool OnZS10PriceUpdated(System.Object inputStream)
        {
            
            return true;
        }
        #endregion




        #region 豪华礼包


        /// <summary>
        /// Claims a multi-day cumulative recharge reward. It updates the player's claimed info,
        /// prompts each reward from the matching config entry, and posts EN_REFRESH_MDLJCZ with the
        /// sub id.
        /// </summary>
        public bool OnNET_CCMsgTimePayActiveAward_Ret(System.Object inputStream)
        {
            NetProto.CCMsgTimePayActiveAward vMsg = inputStream as NetProto.CCMsgTimePayActiveAward;
            // The player's claimed-award record is refreshed before any lookup. It is updated even
            // when no matching config exists.
            mainPlayer.RefreshTimePayActiveAward(vMsg.timePayAwardedInfo);
            // The ContainsKey check keeps the indexer below from throwing for an unknown sub id.
            // If the id is unknown, only the refresh event is posted.
            if (Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayChongZhiLimitAward.ContainsKey(vMsg.timePayActiveSubId))
            {
                // Within the sub id's list, the first entry whose chongZhiRMB equals the requested
                // recharge amount is the one whose rewards are shown.
                MulitDayChongZhiLimitAward vInfo = Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayChongZhiLimitAward[vMsg.timePayActiveSubId].Find(
                    delegate(MulitDayChongZhiLimitAward x)
                    {
                        return x.chongZhiRMB == vMsg.rmbChongZhiReq;
                    }
                    );
                // Each reward part is prompted only when present: gold if above 0, then RMB if
                // above 0, then every goods item in list order.
                if (vInfo != null)
                {
                    if (vInfo.jinbiAward > 0)
                    {
                        Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        vEvent.AddParam("MSG", CommonUtils.GetJinBiColorText(vInfo.jinbiAward));
                        EventManager.GetSingleton().PostEvent(vEvent);
                    }
                    if (vInfo.rmbAward > 0)
                    {
                        Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        vEvent.AddParam("MSG", CommonUtils.GetRMBColorText(vInfo.rmbAward));
                        EventManager.GetSingleton().PostEvent(vEvent);
                    }

                    for (int i = 0; i < vInfo.goodsAward.Count; ++i)
                    {
                        vInfo.goodsAward[i].ShowShortPrompt();
                    }
                }
            }

            // The refresh event is posted on every path, whether or not a matching reward entry
            // was found.
            Event refreshEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_REFRESH_MDLJCZ);
            refreshEvent.AddParam("SubID",vMsg.timePayActiveSubId);
            EventManager.GetSingleton().PostEvent(refreshEvent);
            return true;
        }

        /// <summary>
        /// Hands the multi-day recharge config reply to ActivityPropertyMgr and posts nothing.
        /// </summary>
        public bool OnNET_CCMsgTimePayActiveAwardInfo_Ret(System.Object inputStream)
        {
            NetProto.CCMsgRequestTimetotalPayChongZhiInfo_Ret vMsg = inputStream as NetProto.CCMsgRequestTimetotalPayChongZhiInfo_Ret;
            Singleton<ActivityPropertyMgr>.GetSingleton().UpdateMulitDayChongZhiCfg(vMsg);
            
            return true;
        }

      

        #endregion

        #region 激天返利
        /// <summary>
        /// Passes the rebate config reply to ActivityPropertyMgr. The claim handler below reads
        /// mJiTianFanLiLimitAward from the same manager.
        /// </summary>
        public bool OnNET_CCMsgTimeDayPayActiveAwardInfo_Ret(System.Object inputStream)
        {
            NetProto.CCMsgRequestTimeDayPayInfo_Ret vMsg = inputStream as NetProto.CCMsgRequestTimeDayPayInfo_Ret;
            Singleton<ActivityPropertyMgr>.GetSingleton().UpdateJiTianFanLiCfg(vMsg);

            return true;
        }

        public bool OnNET_CCMsgTimeDayPayActiveAward_Ret(System.Object inputStream)
        {
            NetProto.CCMsgTimeDayPayActiveAward vMsg = inputStream as NetProto.CCMsgTimeDayPayActiveAward;
            mainPlayer.RefreshTimeDayPayActiveAward(vMsg.timePayAwardedInfo);
            if (Singleton<ActivityPropertyMgr>.GetSingleton().mJiTianFanLiLimitAward.ContainsKey(vMsg.timePayActiveSubId))
            {
                JiTianFanLiLimitAward vInfo = Singleton<ActivityPropertyMgr>.GetSingleton().mJiTianFanLiLimitAward[vMsg.timePayActiveSubId].Find(
                    delegate(JiTianFanLiLimitAward x)
                    {
                        // Here the reward entry is matched by day count, comparing x.day with
                        // rmbChongZhiDayReq, rather than by recharge amount. Everything else
                        // follows the multi-day recharge handler.
                        return x.day == vMsg.rmbChongZhiDayReq;
                    }
                    );
                if (vInfo != null)
                {
                    if (vInfo.jinbiAward > 0)
                    {
                        Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        vEvent.AddParam("MSG", CommonUtils.GetJinBiColorText(vInfo.jinbiAward));
                        EventManager.GetSingleton().PostEvent(vEvent);
                    }
                    if (vInfo.rmbAward > 0)
                    {
                        Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        vEvent.AddParam("MSG", CommonUtils.GetRMBColorText(vInfo.rmbAward));
                        EventManager.GetSingleton().PostEvent(vEvent);
                    }

                    for (int i = 0; i < vInfo.goodsAward.Count; ++i)
                    {
                        vInfo.goodsAward[i].ShowShortPrompt();
                    }
                }
            }

            Event refreshEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_REFRESH_JTFL);
            refreshEvent.AddParam("SubID", vMsg.timePayActiveSubId);
            EventManager.GetSingleton().PostEvent(refreshEvent);
            return true;
        }
        #endregion

        #region 充值排行榜/消费排行榜

        /// <summary>
        /// Both ranking config handlers share one message type and one update method. Only the
        /// ActivityType argument separates the pay ranking from the charge ranking.
        /// </summary>
        public bool OnNET_CCMsgTimeRankPayActivityAwardInfo_Ret(System.Object inputStream)
        {
            NetProto.CCMsgRequestTimeRankInfo_Ret vMsg = inputStream as NetProto.CCMsgRequestTimeRankInfo_Ret;
            Singleton<ActivityPropertyMgr>.GetSingleton().UpdateRankPayOrChargeCfg(vMsg, NetProto.ActivityType.ACT_TIME_RANKPAY);
            return true;
        }

        public bool OnNET_CCMsgTimeRankChargeActivityAwardInfo_Ret(System.Object inputStream)
        {
            NetProto.CCMsgRequestTimeRankInfo_Ret vMsg = inputStream as NetProto.CCMsgRequestTimeRankInfo_Ret;
            Singleton<ActivityPropertyMgr>.GetSingleton().UpdateRankPayOrChargeCfg(vMsg, NetProto.ActivityType.ACT_TIME_RANKCHARGE);
            return true;
        }

        /// <summary>
        /// The rank-list replies follow the same pattern. The same UI module is refreshed, and the
        /// ActivityType tells it which ranking the data belongs to.
        /// </summary>
        public bool OnNET_CCMsgRequestTimePayActivityRankList_Ret(System.Object inputStream)
        {
            NetProto.CCMsgMyTimeRankActicityInfo vMsg = inputStream as NetProto.CCMsgMyTimeRankActicityInfo;
            UIModulesManager.GetSingleton().PayOrChagreRankList.Refresh(vMsg, NetProto.ActivityType.ACT_TIME_RANKPAY);

            return true;
        }

        public bool OnNET_CCMsgRequestTimeChargeActivityRankList_Ret(System.Object inputStream)
        {
            NetProto.CCMsgMyTimeRankActicityInfo vMsg = inputStream as NetProto.CCMsgMyTimeRankActicityInfo;
            UIModulesManager.GetSingleton().PayOrChagreRankList.Refresh(vMsg, NetProto.ActivityType.ACT_TIME_RANKCHARGE);

            return true;
        }
        #endregion



        #region 召唤武将
        /// <summary>
        /// Passes the summon activity config reply to ActivityPropertyMgr without posting any
        /// event.
        /// </summary>
        public bool OnNET_CCMsgTimeWujiangActivityAwardInfo_Ret(System.Object inputStream)
        {
            NetProto.CCMsgRequestTimeWujiangInfo_Ret vMsg = inputStream as NetProto.CCMsgRequestTimeWujiangInfo_Ret;
            Singleton<ActivityPropertyMgr>.GetSingleton().UpdateCallWuJiangAwardCfg(vMsg);

            return true;
        }

        /// <summary>
        /// Unlike the other reward handlers, this one calls no player refresh method. The
        /// dictionary maps a sub id directly to one award info, not to a list.
        /// </summary>
        public bool OnNET_CCMsgTimeWujiangActivityAward_Ret(System.Object inputStream)
        {
            NetProto.CCMsgTimeWujiangActivityAward vMsg = inputStream as NetProto.CCMsgTimeWujiangActivityAward;
           
            if (Singleton<ActivityPropertyMgr>.GetSingleton().mCallWuJiangGetAwardInfo.ContainsKey(vMsg.timeTimeWujiangActivitySubId))
            {
                // The stored value itself may be null, so the check below guards it separately
                // from ContainsKey.
                CallWuJiangGetAwardInfo vInfo = Singleton<ActivityPropertyMgr>.GetSingleton().mCallWuJiangGetAwardInfo[vMsg.timeTimeWujiangActivitySubId];
                
                if (vInfo != null)
                {
                    if (vInfo.jinbiAward > 0)
                    {
                        Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        vEvent.AddParam("MSG", CommonUtils.GetJinBiColorText(vInfo.jinbiAward));
                        EventManager.GetSingleton().PostEvent(vEvent);
                    }
                    if (vInfo.rmbAward > 0)
                    {
                        Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        vEvent.AddParam("MSG", CommonUtils.GetRMBColorText(vInfo.rmbAward));
                        EventManager.GetSingleton().PostEvent(vEvent);
                    }

                    for (int i = 0; i < vInfo.goodsAward.Count; ++i)
                    {
                        vInfo.goodsAward[i].ShowShortPrompt();
                    }
                }
            }

            // The summon state refresh is posted with "SubID" whether or not any reward prompt was
            // shown.
            Event refreshEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_ACT_REFRESH_CALLWUJIANG_GETAWRAD_STATE);
            refreshEvent.AddParam("SubID", vMsg.timeTimeWujiangActivitySubId);
            EventManager.GetSingleton().PostEvent(refreshEvent);

            return true;
        }
        #endregion

        #region VIP专享
        /// <summary>
        /// Passes the VIP-exclusive config reply to ActivityPropertyMgr.
        /// </summary>
        public bool OnNET_CCMsgTimeVipActivityAwardInfo_Ret(System.Object inputStream)
        {
            NetProto.CCMsgRequestTimeVipInfo_Ret vMsg = inputStream as NetProto.CCMsgRequestTimeVipInfo_Ret;
            Singleton<ActivityPropertyMgr>.GetSingleton().UpdateVIPAwardCfg(vMsg);

            return true;
        }

        /// <summary>
        /// First updates the player's VIP award record. It then prompts the rewards of the entry
        /// whose vip level equals vipReq, and finally posts the VIP refresh event.
        /// </summary>
        public bool OnNET_CCMsgTimeVipActivityAward_Ret(System.Object inputStream)
        {
            NetProto.CCMsgTimeVipActivityAward vMsg = inputStream as NetProto.CCMsgTimeVipActivityAward;
            mainPlayer.RefreshVIPAward(vMsg.timeVipAwardedInfo);
            if (Singleton<ActivityPropertyMgr>.GetSingleton().mVIPAwardInfo.ContainsKey(vMsg.timeVipActivitySubId))
            {
                VIPAwardInfo vInfo = Singleton<ActivityPropertyMgr>.GetSingleton().mVIPAwardInfo[vMsg.timeVipActivitySubId].Find(
                    delegate(VIPAwardInfo x)
                    {
                        // The first entry with a matching vip value wins. If none matches, no
                        // prompt is shown, but the refresh is still posted.
                        return x.vip == vMsg.vipReq;
                    }
                    );
                if (vInfo != null)
                {
                    if (vInfo.jinbiAward > 0)
                    {
                        Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        vEvent.AddParam("MSG", CommonUtils.GetJinBiColorText(vInfo.jinbiAward));
                        EventManager.GetSingleton().PostEvent(vEvent);
                    }
                    if (vInfo.rmbAward > 0)
                    {
                        Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        vEvent.AddParam("MSG", CommonUtils.GetRMBColorText(vInfo.rmbAward));
                        EventManager.GetSingleton().PostEvent(vEvent);
                    }

                    for (int i = 0; i < vInfo.goodsAward.Count; ++i)
                    {
                        vInfo.goodsAward[i].ShowShortPrompt();
                    }
                }
            }

            Event refreshEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_ACT_REFRESH_VIP_AWARD);
            refreshEvent.AddParam("SubID", vMsg.timeVipActivitySubId);
            EventManager.GetSingleton().PostEvent(refreshEvent);

            return true;
        }
        #endregion


        #region
        /// <summary>
        /// Passes the optional single-charge config reply to ActivityPropertyMgr.
        /// </summary>
        public bool OnNET_CCMsgTimeOptionalChargeActivityAwardInfo_Ret(System.Object inputStream)
        {
            NetProto.CCMsgRequestTimeOptionalInfo_Ret vMsg = inputStream as NetProto.CCMsgRequestTimeOptionalInfo_Ret;
            Singleton<ActivityPropertyMgr>.GetSingleton().UpdateSingleChargeSelectAwardCfg(vMsg);
           
            return true;
        }

        /// <summary>
        /// Finds the reward in two steps. First it picks the tier whose moneyDeal equals dealMoney,
        /// then the option within that tier whose awardSubId matches the chosen one.
        /// </summary>
        public bool OnNET_CCMsgTimeOptionalChargeActivityAward_Ret(System.Object inputStream)
        {
            NetProto.CCMsgTimeOptionalActivityAward vMsg = inputStream as NetProto.CCMsgTimeOptionalActivityAward;
           
            if (Singleton<ActivityPropertyMgr>.GetSingleton().mSingleChargeSelectAwardInfo.ContainsKey(vMsg.timeOptionalActivitySubId))
            {
                SingleChargeSelectAwardInfo vInfo = Singleton<ActivityPropertyMgr>.GetSingleton().mSingleChargeSelectAwardInfo[vMsg.timeOptionalActivitySubId].Find(
                    delegate(SingleChargeSelectAwardInfo x)
                    {
                        return x.moneyDeal == vMsg.dealMoney;
                    }
                    );
                // vAwardInfo stays null when the tier is missing. In that case the whole prompt
                // block is skipped.
                SingleChargeSelectAwardGoodsInfo vAwardInfo = null;
                if (vInfo != null)
                {
                    // For example, with a tier whose goodsAward options have sub ids 1, 2 and 3,
                    // an awardSubId of 2 selects the second option. Only that option's rewards are
                    // prompted.
                    vAwardInfo = vInfo.goodsAward.Find(delegate(SingleChargeSelectAwardGoodsInfo x)
                                                        {
                                                            return x.awardSubId == vMsg.awardSubId;
                                                        });
                }


                if (vAwardInfo != null)
                {
                    if (vAwardInfo.jinbiAward > 0)
                    {
                        Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        vEvent.AddParam("MSG", CommonUtils.GetJinBiColorText(vAwardInfo.jinbiAward));
                        EventManager.GetSingleton().PostEvent(vEvent);
                    }
                    if (vAwardInfo.rmbAward > 0)
                    {
                        Event vEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        vEvent.AddParam("MSG", CommonUtils.GetRMBColorText(vAwardInfo.rmbAward));
                        EventManager.GetSingleton().PostEvent(vEvent);
                    }

                    // Here goodsAward is one goods object rather than a list, so it is
                    // null-checked and prompted once.
                    if (vAwardInfo.goodsAward != null)
                    {
                        vAwardInfo.goodsAward.ShowShortPrompt();
                    }
                    
                }
            }

            // Posted on every path, carrying the sub id, so the option UI redraws even when no
            // reward was found.
            Event refreshEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_ACT_REFRESH_SINGLECHARGE_SELECTARAWD);
            refreshEvent.AddParam("SubID", vMsg.timeOptionalActivitySubId);
            EventManager.GetSingleton().PostEvent(refreshEvent);

            return true;
        }
        #endregion


        #region
        /// <summary>
        /// Hands the limited-buy config reply to ActivityPropertyMgr. No event is posted.
        /// </summary>
        public bool OnNET_CCMsgTimeLimitBuyActivityAwardInfo_Ret(System.Object inputStream)
        {
            NetProto.CCMsgRequestTimeLimitBuyInfo_Ret vMsg = inputStream as NetProto.CCMsgRequestTimeLimitBuyInfo_Ret;
            Singleton<ActivityPropertyMgr>.GetSingleton().UpdateBuyAppointGoodsInfoAwardCfg(vMsg);

            return true;
        }

        #endregion
    }
}
