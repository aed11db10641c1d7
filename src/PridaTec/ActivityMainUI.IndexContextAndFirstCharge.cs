/*
 * Fills the activity window's detail panels for the selected activity tab. RefreshIndexContext
 * finds the title item and detail panel that match a type and sub ID, then branches on the type.
 * The seven-day sign-in and energy-award panels are filled directly from the main player's status
 * and the activity config. The privilege-card panel gets a built description and a buy button.
 * Most other types only send that activity's info request to the server. RefreshVipBuyGiftAll,
 * RefreshVipTitle and Update1stChongZhiPanel refresh the VIP purchase tab and the first-charge
 * panel, and these methods share fields such as mAllGoods, m1stTipItems, isRepostion, mSC_3DModle
 * and mGoodsParticle across calls.
 */
using UnityEngine;
using ProtoBuf;
using NetProto;
using System;
namespace PridaTec
{
    public partial class ActivityMainUI
 {
        /// <summary>
        /// subID tells apart several panels of the same activity type and defaults to 0. It is also
        /// copied into most of the server requests sent below.
        /// </summary>
        public void RefreshIndexContext(ActivityType type, int subID = 0)
        {
            // Both lookups take the first entry whose type and subID both match. If either the
            // title or the detail panel is missing, the method returns at once and neither the
            // widgets nor the network are touched.
            ActTitleItem actTitleItem = mTitleList.Find(m => m.mType == type && m.mSubID == subID);
            ActDetailPanel actDetialPanel = mDetailPanel.Find(m => m.mType == type && m.mSubID == subID);

            if (actDetialPanel == null || actTitleItem == null) return;

            Transform go = actDetialPanel.mPanel.transform;
            // The first-charge panel is not filled here. Update1stChongZhiPanel in this class
            // finds and fills the panel of this type.
            if (type == ActivityType.ACT_1ST_CHONGZHI)
            {
                return;
            }
            else if (type == ActivityType.ACT_7DAY_SIGNIN)
            {
                Transform panel = go.FindChild("BG");
                // Gives the sign-in BG panel the same depth as the panel holding the title table,
                // so both draw at the same layer.
                panel.GetComponent<UIPanel>().depth =  mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;
                // Passes to the title item whether a sign-in reward can be claimed now.
                actTitleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGain7DaySignIn());

                // mAllGoods is rebuilt from scratch below, with one entry per goods frame object,
                // so entries from an earlier refresh do not remain.
                mAllGoods.Clear();
                // There are exactly seven rows, so SignInContext must hold at least seven entries
                // or the index goes out of range.
                for (int i = 0; i < 7; ++i)
                {
                    C7SignInItem item = ActivityPropertyMgr.GetSingleton().m7DaySignIn.SignInContext[i];
                    // count is the next free reward slot in this row. The slots are named Item0 to
                    // Item3, which gives four per row, as the hiding loop below assumes.
                    int count = 0;
                    // Slot Item0 is fetched before knowing whether a diamond reward exists. If
                    // there is none, the gold or goods branches fetch it again by count.
                    Transform itemGo = panel.FindChild("Table/" + i.ToString() + "/Item" + count.ToString());
                    //砖石
                    if (item.RMB != 0)
                    {
                        // The diamond reward uses the purple frame from the public icon config.
                        // Only the frame and count are written; the five star objects and the
                        // fragment icon are hidden.
                        string[] iconName = PublicIconPropertyCfg.GetSingleton().mPingJiePurpleIconName;
                        CommonUtils.SetIcon(itemGo.FindChild(DiKuang).gameObject.GetComponent<UISprite>(), iconName[0], iconName[1]);
                        itemGo.FindChild(mCount).gameObject.GetComponent<UILabel>().text = item.RMB.ToString();
                        for (int j = 1; j <= 5; ++j)
                        {
                            itemGo.FindChild(mStar + j.ToString()).gameObject.SetActive(false);
                        }
                        itemGo.FindChild(mSuiPianIcon).gameObject.SetActive(false);
                        ++count;
                    }
                    //金币
                    if (item.JinBi != 0)
                    {
                        // Gold takes whatever slot is next. With a diamond reward it lands in
                        // Item1, and without one it lands in Item0.
                        itemGo = panel.FindChild("Table/" + i.ToString() + "/Item" + count.ToString());
                        string[] iconName = PublicIconPropertyCfg.GetSingleton().mPingJiePurpleIconName;
                        CommonUtils.SetIcon(itemGo.FindChild(DiKuang).gameObject.GetComponent<UISprite>(), iconName[0], iconName[1]);

                        CommonUtils.SetIcon(itemGo.FindChild(mItemIcon).gameObject.GetComponent<UISprite>(), PublicIconPropertyCfg.GetSingleton().mGoldIconName[0], PublicIconPropertyCfg.GetSingleton().mGoldIconName[1]);

                        itemGo.FindChild(mCount).gameObject.GetComponent<UILabel>().text = item.JinBi.ToString();
                        for (int j = 1; j <= 5; ++j)
                        {
                            itemGo.FindChild(mStar + j.ToString()).gameObject.SetActive(false);
                        }
                        itemGo.FindChild(mSuiPianIcon).gameObject.SetActive(false);
                        ++count;
                    }

                    //物品
                    for (int j = 0; j < item.Awards.Length; ++j )
                    {
                        C7SignInAwards awardItem = item.Awards[j];
                        if (awardItem.nCount > 0)
                        {
							if( count >= 4 )
							{
								break;
							}
					       itemGo = panel.FindChild("Table/" + i.ToString() + "/Item" + count.ToString());
                            // When no goods config is found for OriName, the slot is left as it
                            // was but still uses up a slot, because count is incremented after the
                            // if.
                            GoodsPropertyCfg goodsCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(awardItem.OriName);
                            if (goodsCfg != null)
                            {
                                CommonUtils.SetGoodsQualityIcon(itemGo.FindChild(DiKuang).gameObject.GetComponent<UISprite>(), goodsCfg);

                                CommonUtils.SetIcon(itemGo.FindChild(mItemIcon).gameObject.GetComponent<UISprite>(), goodsCfg.mIconAtlasName, goodsCfg.mIconSpriteName);
                                 
                                itemGo.FindChild(mCount).gameObject.GetComponent<UILabel>().text = awardItem.nCount.ToString();
                                for (int jStar = 1; jStar <= 5; ++jStar)
                                {
                                    itemGo.FindChild(mStar + jStar.ToString()).gameObject.SetActive(false);
                                }
                                CommonUtils.UpdateSuiPianIcon(goodsCfg, itemGo.FindChild(mSuiPianIcon).gameObject, false);
                                // Records the frame object together with the goods' OriName and
                                // hooks OnPressGoods to presses on that same frame object.
                                mAllGoods.Add(itemGo.FindChild(DiKuang).gameObject, awardItem.OriName);
                                UIEventListener.Get(itemGo.FindChild(DiKuang).gameObject).onPress += OnPressGoods;
                            }
                            ++count;
                        }
                    }

                    // Hides each unused slot from count up to Item3. For example, a count of 2
                    // hides Item2 and Item3.
                    for (int j = count; j < 4; ++j)
                    {
                        panel.FindChild("Table/" + i.ToString() + "/Item" + j.ToString()).gameObject.SetActive(false);
                    }

                    // Sets the button state from the sign-in count. Rows below mCur7DaySignInCount
                    // get state 0. The row equal to the count gets state 1 if the player has not
                    // signed in today, and every other row gets state 2. For example, with a count
                    // of 3 and no sign-in today, rows 0–2 get 0, row 3 gets 1 and rows 4–6 get 2.
                    // After signing in today, row 3 gets 2.
                    if (i < PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mCur7DaySignInCount)
                    {
                        //设置已领取按钮
                        SetGainButtonState(panel.FindChild("Table/" + i.ToString() + "/GainBtn"), 0);
                    }
                    else if (!PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mTodaySignIn && PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mCur7DaySignInCount == i)
                    {
                        //设置可领取按钮
                        SetGainButtonState(panel.FindChild("Table/" + i.ToString() + "/GainBtn"), 1);
                        // isRepostion is a one-shot flag. The scroll view moves by mItemHeight
                        // times the claimable row's index, so row 3 moves it three row heights.
                        // The flag is cleared only after a scroll view was found, so the move is
                        // not repeated on later refreshes.
                        if (isRepostion)
                        {
                            //设置到当前天数按钮的位置
                            Transform bg = actDetialPanel.mPanel.transform.FindChild("BG");
                            if (bg != null)
                            {
                                UIScrollView scrollView = bg.GetComponent<UIScrollView>();
                                if (scrollView != null)
                                {
                                    scrollView.MoveRelative(new Vector3(0, mItemHeight * i, 0));
                                    isRepostion = false;
                                }
                            }
                        }                       
                    }
                    else
                    {
                        //设置不可领取按钮
                        SetGainButtonState(panel.FindChild("Table/" + i.ToString() + "/GainBtn"), 2);
                    }
                    // Removing the handler before adding it keeps exactly one OnClickGainButton
                    // subscription per button, however often the panel is refreshed.
                    UIEventListener.Get(panel.FindChild("Table/" + i.ToString() + "/GainBtn").gameObject).onClick -= OnClickGainButton;
                    UIEventListener.Get(panel.FindChild("Table/" + i.ToString() + "/GainBtn").gameObject).onClick += OnClickGainButton;
                }

            }
            else if (type == ActivityType.ACT_ENERGY_AWARD)
            {

                // Passes to the title item whether the energy reward can be claimed now.
                actTitleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainVp());

                // The animator and the two particle systems are stored in fields rather than
                // locals, so other members of the class can reach them after this call.
                mAnimator = go.FindChild(mChikenLegModel).gameObject.GetComponent<Animator>();
                mDeadEffect = go.FindChild(mChikenLegDeadEffect).gameObject.GetComponent<ParticleSystem>();
                mIdleEffect = go.FindChild(mChikenLegIdleEffect).gameObject.GetComponent<ParticleSystem>();

                //鸡腿状态更新
                if(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mCurVPAwardType != VPAwardType.NONE && !PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsGainByType(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mCurVPAwardType))
                {

                    // Reached when a current VP award type is set and not yet gained. It plays
                    // state 1, shows the VP amount, its shadow, base and icon with a "×" prefix
                    // (for example "×60"), and restarts the talk bubble's fade from the beginning.
                    PlayChickenLegState(1);
                    VpAward award = ActivityPropertyMgr.GetSingleton().GetVpAwardByType(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mCurVPAwardType);
                    go.FindChild(mVpNum).gameObject.SetActive(true);
                    go.FindChild(mVpNumShadow).gameObject.SetActive(true);
                    go.FindChild(mVpDiBan).gameObject.SetActive(true);
                    go.FindChild(mVpIcon).gameObject.SetActive(true);
                    go.FindChild(mVpNum).gameObject.GetComponent<UILabel>().text = "×" + award.awardVp.ToString();
                    go.FindChild(mVpNumShadow).gameObject.GetComponent<UILabel>().text = "×" + award.awardVp.ToString();
                    TweenAlpha tweenAlpha = go.FindChild(mTalk).gameObject.GetComponent<TweenAlpha>();
                    tweenAlpha.ResetToBeginning();
                    tweenAlpha.PlayForward();


                    // The talk label and its shadow use two different table strings, each
                    // formatted with the award's name.
                    go.FindChild(mTalkContext).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100160), award.name);
                    go.FindChild(mTalkContextShadow).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100161), award.name);
                }
                else
                {
                    // Reached when no VP award type is current or the current one was already
                    // gained. The amount widgets and the dead effect are hidden, and the bubble
                    // shows a time window for the award returned by GetLastVpAward instead.
                    mDeadEffect.gameObject.SetActive(false);
                    go.FindChild(mVpNum).gameObject.SetActive(false);
                    go.FindChild(mVpNumShadow).gameObject.SetActive(false);
                    go.FindChild(mVpDiBan).gameObject.SetActive(false);
                    go.FindChild(mVpIcon).gameObject.SetActive(false);
                    bool isEnd = true;
                    // isEnd starts as true and is passed by ref, so GetLastVpAward can change it.
                    // Its final value picks which pair of table strings is used below.
                    VpAward award = ActivityPropertyMgr.GetSingleton().GetLastVpAward(ref isEnd);
                    TweenAlpha tweenAlpha = go.FindChild(mTalk).gameObject.GetComponent<TweenAlpha>();
                    tweenAlpha.ResetToBeginning();
                    tweenAlpha.PlayForward();
                    // Hours and minutes are padded to two digits. A window from 9:05 to 12:30
                    // becomes "09:05~12:30".
                    string period = string.Format("{0:D2}:{1:D2}~{2:D2}:{3:D2}", award.beginTime.Hour, award.beginTime.Minute, award.endTime.Hour, award.endTime.Minute);
                    // The label and its shadow each pick from their own pair of table strings,
                    // 100854/100855 and 100856/100857, both chosen by the same isEnd value.
                    if (isEnd)
                    {
                        go.FindChild(mTalkContext).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100854), period, award.name);
                    }
                    else
                    {
                        go.FindChild(mTalkContext).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100855), (period), (award.name));
                    }

                    if (isEnd)
                    {
                        go.FindChild(mTalkContextShadow).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100856), period, award.name);
                    }
                    else
                    {
                        go.FindChild(mTalkContextShadow).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100857), (period), (award.name));
                    }
                }
            }
            else if (type == ActivityType.ACT_GIFT_BUY)
            {
                // Fills the VIP level, the extra buy count from VipManager and a fixed table
                // string in the rest-count label. It then requests the limited gift info for this
                // subID.
                go.FindChild(mQFLB_VIP).gameObject.GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mVIPLevel.ToString();
                go.FindChild(mQFLB_ExtraBuyCount).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100164), VipManager.GetSingleton().GiftBuyCount.ToString());
                go.FindChild(mQFLB_RestCount).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100110);
                CCMsgRequestQuanFuXianGouLiBaoInfo request = new CCMsgRequestQuanFuXianGouLiBaoInfo();
                request.subID = subID;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestQuanFuXianGouLiBaoInfo, request);

            }
            else if (type == ActivityType.ACT_EXCHANGE)
            {
                // This branch and most of the ones below only send a request. Requests built from
                // a message class carry subID, while the ones sent with just a message ID do not.
                CCMsgRequestXianShiDuiHuanInfo request = new CCMsgRequestXianShiDuiHuanInfo();
                request.subID = subID;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestXianShiDuiHuanInfo, request);
            }
            else if (type == ActivityType.ACT_DAILY_CHONGZHI)
            {
                // No sub ID is sent for daily charge, so only the message ID goes out.
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQueryDailyChongZhiAwardInfo);
            }
            else if (type == ActivityType.ACT_VIP_BUY)
            {
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQueryVIPGiftConfigInfo);
            }
            else if (type == ActivityType.ACT_REBATE)
            {
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQueryDailyUseZuanShiAwardInfo);
            }
            else if (type == ActivityType.ACT_3_DAY_CHONGZHI)
            {
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequest3DayChongZhiConfigInfo);
            }
            else if (type == ActivityType.ACT_SINGLE_CHONGZHI)
            {
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQuerySingleChognZhiInfo);
            }
            else if (type == ActivityType.ACT_TE_QUAN_CARD)
            {
                //点击请求内容初始化
                string tip = "";
                // Builds one description from the Monthe and Seasone card configs and their pay
                // configs. The first format string also receives the card's Day value; the second
                // does not.
                uint index = 0;
                index = (uint)GameTeQuanCardIndex.Monthe;
                tip += string.Format(StrTable.getStr(100122), new object[] { UserPayCfg.GetPayCfgByType(index).rmbCount, TeQuanCardCfg.GetCardCfg(index).Name, TeQuanCardCfg.GetCardCfg(index).LiJiFanZuan, TeQuanCardCfg.GetCardCfg(index).PerDayFanZuan, TeQuanCardCfg.GetCardCfg(index).Day });
                index = (uint)GameTeQuanCardIndex.Seasone;
                tip += string.Format(StrTable.getStr(100123), new object[]{UserPayCfg.GetPayCfgByType(index).rmbCount, TeQuanCardCfg.GetCardCfg(index).Name, TeQuanCardCfg.GetCardCfg(index).LiJiFanZuan, TeQuanCardCfg.GetCardCfg(index).PerDayFanZuan});
                go.FindChild(mTQCARD_Desc).GetComponent<UILabel>().text = tip;
                // onClick is assigned with = rather than +=, so repeated refreshes replace the
                // handler instead of stacking it.
                UIEventListener.Get(go.FindChild(mTQCARD_GoToBuy).gameObject).onClick = delegate(GameObject go1){
                    //打开VIP界面
                    Event e = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                    // The open-VIP event carries the PAY type as its "type" parameter, so the
                    // receiver can pick the payment view.
                    e.AddParam("type", VIPUIType.PAY);
                    EventManager.GetSingleton().SendEvent(e);
                };

            }
            else if (type == ActivityType.ACT_TIME_TOTALPAY)
            {
                // Each of the timed-activity branches that follow sends its own info request
                // tagged with subID.
                CCMsgTimePayActiveAwardInfo cmd = new CCMsgTimePayActiveAwardInfo();
                cmd.subID = subID;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimePayActiveAwardInfo, cmd);
            }
            else if (type == ActivityType.ACT_TIME_DAYPAY)
            {
                CCMsgTimeDayPayActiveAwardInfo cmd = new CCMsgTimeDayPayActiveAwardInfo();
                cmd.subID = subID;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeDayPayActiveAwardInfo, cmd);
            }
            else if (type == ActivityType.ACT_TIME_RANKPAY)
            {
                CCMsgTimeRankPayActivityAwardInfo cmd = new CCMsgTimeRankPayActivityAwardInfo();
                cmd.subID = subID;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeRankPayActivityAwardInfo, cmd);
            }
            else if (type == ActivityType.ACT_TIME_RANKCHARGE)
            {
                CCMsgTimeRankChargeActivityAwardInfo cmd = new CCMsgTimeRankChargeActivityAwardInfo();
                cmd.subID = subID;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeRankChargeActivityAwardInfo, cmd);
            }
            else if (type == ActivityType.ACT_TIME_WUJIANG)
            {
                CCMsgTimeWujiangActivityAwardInfo cmd = new CCMsgTimeWujiangActivityAwardInfo();
                cmd.subID = subID;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeWujiangActivityAwardInfo, cmd);
            }
            else if (type == ActivityType.ACT_TIME_VIP)
            {
                CCMsgTimeVipActivityAwardInfo cmd = new CCMsgTimeVipActivityAwardInfo();
                cmd.subID = subID;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeVipActivityAwardInfo, cmd);
            }
            else if (type == ActivityType.ACT_TIME_OPTIONALCHARGE)
            {
                CCMsgTimeOptionalAwardInfo cmd = new CCMsgTimeOptionalAwardInfo();
                cmd.subID = subID;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeOptionalChargeActivityAwardInfo, cmd);
            }
            else if (type == ActivityType.ACT_TIME_LIMITBUY)
            {
                CCMsgTimeLimitBuyActivityAwardInfo cmd = new CCMsgTimeLimitBuyActivityAwardInfo();
                cmd.subID = subID;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeLimitBuyActivityAwardInfo, cmd);
            }
            else if (type == ActivityType.ACT_TIME_TOTALCONSUME)
            {
                CCMsgTimeConsumeActiveAwardInfo cmd = new CCMsgTimeConsumeActiveAwardInfo();
                cmd.subID = subID;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeConsumeActiveAwardInfo, cmd);
            }
            else if (type == ActivityType.ACT_MagicBox)
            {
                // The magic box request carries no sub ID.
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestMagicBoxInfo);
            }
            else if (type == ActivityType.ACT_GOODS_EXCHANGE)
            {//物品兑换请求
                // Goods exchange is the one branch here besides the timed activities that tags its
                // request class with subID.
                CCMsgRequestExchangeGoodsInfo cmd = new CCMsgRequestExchangeGoodsInfo();
                cmd.subID = subID;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestExchangeGoodsInfo, cmd);
            }
            else if (type == ActivityType.ACT_KAIFU_FOUND)
            {//开服基金
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgKaiFuFoundTableInfo);
            }
            else if (type == ActivityType.ACT_DENGJI_AWARD)
            {//等级礼包
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgDengJiAwardInfo);
            }
        }
        
        /// <summary>
        /// Does nothing unless the module state is open. When open, it refreshes the title tip,
        /// then the buy content, then the can-buy items, in that order.
        /// </summary>
        public void RefreshVipBuyGiftAll()
        {
            if (mState != UIModulesState.open) return;

            RefreshVipTitle();

            RefreshVipBuy();

            RefreshVipCanBuyItem();
        }
        public void RefreshVipTitle()
        {
            // Matches on type only, so when several VIP-buy titles exist, only the first one found
            // is updated. The tip follows HasVipBuyItem.
            ActTitleItem vip = mTitleList.Find(m => m.mType == ActivityType.ACT_VIP_BUY);
            if (vip == null) return;
            vip.SetTiShi(ActivityPropertyMgr.GetSingleton().HasVipBuyItem());
        }
        

        /// <summary>
        /// 1元充值信息初始化
        /// </summary>
        public void Update1stChongZhiPanel()
        {
            // Returns when the module is not open. Update1stTip runs before the panel lookup, so
            // the tip is refreshed even if no first-charge panel exists.
            if (mState != UIModulesState.open) return;
            Update1stTip();
            ActDetailPanel actDetialPanel = mDetailPanel.Find(m => m.mType == ActivityType.ACT_1ST_CHONGZHI);
            if (actDetialPanel == null) return;
            Transform go = actDetialPanel.mPanel.transform;
            // The 3D model is created only once and then reused. The hero ID comes from the player
            // variable "CRT" converted to an int, and a copy of that hero's info is kept in
            // mSC_WuJiangInfo.
            if (mSC_3DModle == null)
            {
                
                int crt = Convert.ToInt32(PlayState.mainPlayer.GetPlayerVaris("CRT"));
                WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByID(crt);
                mSC_WuJiangInfo = new WuJiangInfo(info);
                mSC_3DModle = UIModelManager.GetSingleton().CreateUIModel(info.WuJiangCfg.strModel, mSC_WuJiangInfo, 1024, 1, true); 
            }
            // The model's render texture is assigned on every call, not only when the model is
            // first created.
            go.FindChild(mSC_3DModleTexture).GetComponent<UITexture>().mainTexture = mSC_3DModle.renderTexture; 
            
            GameObject btn = go.FindChild(mSC_Button).gameObject;
            UILabel btnMs = go.FindChild(mSC_ButtonMisoShu).gameObject.GetComponent<UILabel>();

            UISprite sp = go.FindChild(mSC_Button).gameObject.GetComponent<UISprite>();
            // The button look is switched by atlas name. Before the award is taken, a "Grey"
            // suffix is removed, and after it is taken, one is appended; for example "Common"
            // becomes "CommonGrey" and back. The Contains checks stop the suffix from being added
            // twice or removed when absent.
            if (!PlayState.mainPlayer.Attribute.mHasGet1stChongZhiAward)
            {
                // Before the award is taken, the label text depends on whether the first charge
                // has already been made, and clicks go to SC_ButtonOnClick.
                btnMs.text = PlayState.mainPlayer.Attribute.mHas1stChongZhi ? StrTable.getStr(100124) : StrTable.getStr(100099);
                UIEventListener.Get(btn).onClick = SC_ButtonOnClick;
                if (sp.atlas.name.Contains("Grey"))
                {
                    CommonUtils.SetIcon(sp, sp.atlas.name.Replace("Grey", ""), sp.spriteName);
                }
            }
            else
            {
                btnMs.text = StrTable.getStr(100243);
                if (!sp.atlas.name.Contains("Grey"))
                {
                    CommonUtils.SetIcon(sp, sp.atlas.name + "Grey", sp.spriteName);
                }
            }

            // m1stTipItems is rebuilt on every call, with one entry for each award slot that gets
            // shown.
            m1stTipItems.Clear();
            //物品
            for (int i = 1; i <= ActivityPropertyMgr.GetSingleton().m1stChongZhiAward.Length; ++i)
            {
                // i is 1-based because the tier children are named "1", "2" and so on under
                // mSC_JP. Index i-1 reads the matching award.
                C1stChongZhiAward award = ActivityPropertyMgr.GetSingleton().m1stChongZhiAward[i-1];
                go.FindChild(mSC_JP + "/" + i.ToString() + "/" + mSC_JP_MS).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100165), award.mJE);
                // j is the next slot within the tier, counted from 1. The j < 5 checks below limit
                // each tier to four slots.
                int j = 1;
                for (int m = 0; m < 4; ++m )
                {
                    // Each tier has four goods entries. An entry is skipped if its name is "0" or
                    // its count is not positive.
                    if ("0" != award.oriName[m] && award.count[m] > 0)
                    {
                        GoodsPropertyCfg goodsCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(award.oriName[m]);
                        if (goodsCfg == null)
                        {
                            // When the goods config is missing, an exception is logged rather than
                            // thrown, and continue skips the entry before j is incremented, so the
                            // slot stays free for the next award.
                            Debug.LogException(new Exception("找不到物品:" + award.oriName[m]));
                            continue;
                        }
                        GameObject itemGo = go.FindChild(mSC_JP + "/" + i.ToString() + "/" + j.ToString()).gameObject;
                        CommonUtils.UpdatePinJieKuang(award.oriName[m], itemGo.GetComponent<UISprite>());
                        string iconAtlas = goodsCfg != null ? goodsCfg.mIconAtlasName : "";
                        string iconSprite = goodsCfg != null ? goodsCfg.mIconSpriteName : "";

                        CommonUtils.SetIcon(itemGo.transform.FindChild(mSC_JP_TB).GetComponent<UISprite>(), iconAtlas, iconSprite);
                        itemGo.transform.FindChild(mSC_JP_ShuLiang).GetComponent<UILabel>().text = "x" + award.count[m].ToString();
                        itemGo.transform.FindChild(mSC_JP_WenHao).gameObject.SetActive(false);
                        if (goodsCfg != null)
                        {
                            CommonUtils.UpdateSuiPianIcon(goodsCfg, itemGo.transform.FindChild(mSC_JP_SuiPian).gameObject, false);
                        }
                        // Shows the first mStart stars and hides the rest up to five. With mStart
                        // 3, stars 1–3 are on and 4–5 are off.
                        for (int n = 1; n <= award.mStart[m]; ++n )
                        {
                            itemGo.transform.FindChild(mSC_JP_XinJi + "/" + n).gameObject.SetActive(true);
                        }
                        for (int n = award.mStart[m] + 1; n <= 5; ++n)
                        {
                            itemGo.transform.FindChild(mSC_JP_XinJi + "/" + n).gameObject.SetActive(false);
                        }
                        
                        // A single particle is created on first use and shared by all slots. Only
                        // awards flagged as shining get its texture; the others get null.
                        if (mGoodsParticle == null)
                        {
                            mGoodsParticle = UIModelManager.GetSingleton().CreateUIParticle("eff_ui_shouchong_guanghuan", 64, 5,ModelParticleType.PT_UIParticle,1);
                        }
                        itemGo.transform.FindChild(mSC_JP_TeXiao).GetComponent<UITexture>().mainTexture = award.isShining[m] ? mGoodsParticle.renderTexture : null;
                        itemGo.SetActive(true);
                        // Each tip item records the slot object, name, count and stars for the
                        // award shown there.
                        _1stTipItem item = new _1stTipItem();
                        item.go = itemGo;
               
                        item.oriName = award.oriName[m];
                        item.count = award.count[m];
                        item.start = award.mStart[m];
                        m1stTipItems.Add(item);

                        // Click handling is cleared and presses are routed to
                        // OnPress1stChongZhiAward, both by plain assignment so nothing stacks
                        // across calls.
                        UIEventListener.Get(itemGo).onClick = null;
                        UIEventListener.Get(itemGo).onPress = OnPress1stChongZhiAward;
                        ++j;
                    }
                }
                // Diamonds take the next slot only if one is left, with the marker name "RMB".
                // Only the count label is written here; the slot's icon is not changed.
                if (j < 5 && award.mRmb > 0)//显示砖石
                {
                    GameObject itemGo = go.FindChild(mSC_JP + "/" + i.ToString() + "/" + j.ToString()).gameObject;
                    itemGo.transform.FindChild(mSC_JP_ShuLiang).GetComponent<UILabel>().text = "x" + award.mRmb.ToString();
                    _1stTipItem item = new _1stTipItem();
                    item.go = itemGo;
                  
                    item.oriName = "RMB";
                    item.count = award.mRmb;
                    m1stTipItems.Add(item);
                    UIEventListener.Get(itemGo).onPress = OnPress1stChongZhiAward;
                    itemGo.SetActive(true);
                    ++j;
                }
                // Gold comes last, with the marker name "JB" and the gold icon from the public
                // config. For example, if three goods fill slots 1–3 and diamonds take slot 4, j
                // becomes 5 and gold is not shown.
                if (j < 5 && award.mJinBi > 0)//显示金币
                {
                    GameObject itemGo = go.FindChild(mSC_JP + "/" + i.ToString() + "/" + j.ToString()).gameObject;
                    CommonUtils.SetIcon(itemGo.transform.FindChild(mSC_JP_TB).GetComponent<UISprite>(), PublicIconPropertyCfg.GetSingleton().mGoldIconName[0], PublicIconPropertyCfg.GetSingleton().mGoldIconName[1]);

                    itemGo.transform.FindChild(mSC_JP_ShuLiang).GetComponent<UILabel>().text = "x" + award.mJinBi.ToString();
                    _1stTipItem item = new _1stTipItem();
                    item.go = itemGo;
                    
                    item.oriName = "JB";
                    item.count = award.mJinBi;
                    m1stTipItems.Add(item);
                    UIEventListener.Get(itemGo).onPress = OnPress1stChongZhiAward;
                    itemGo.SetActive(true);
                    ++j;
                }
            }
        }
    }
}
