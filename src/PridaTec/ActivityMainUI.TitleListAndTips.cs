/*
 * Drives the activity window's title list and detail panels. ReInitPanels builds one title item
 * and one detail panel for each activity title in the player's activity status, and keeps
 * mTitleList and mDetailPanel paired by index. Refresh then reapplies the remembered selection in
 * mCurSelType, or the first title, and recomputes the titles' tip markers. SelectTitleList and
 * PointTitleList switch the visible panel and scroll the list. The rest keeps single panels
 * current: the energy claim object, the three-day recharge countdown and award rows, and the VIP
 * purchase rows, whose scroll position follows the first row not yet bought.
 */
using NetProto;
using UnityEngine;
using System;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

namespace PridaTec
{
    public partial class ActivityMainUI
    {
        /// <summary>
        /// Sends the energy-award request with no payload and changes no UI itself; it is attached
        /// to the clickable object in PlayChickenLegState state 1.
        /// </summary>
        public void OnClickGainTiLi(GameObject go)
        {
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestAwardTiLi, null, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// On press, shows the tooltip for the goods entry that mAllGoods holds under this object,
        /// at the mouse position; on release, hides it. The lookup expects go to be a key of
        /// mAllGoods.
        /// </summary>
        private void OnPressGoods(GameObject go, bool state)
        {
            if (state)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(mAllGoods[go], Input.mousePosition);
                
            }
            else
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
            }
        }

        /// <summary>
        /// Puts a claim button into one of three looks. 0 switches to the Grey atlas, shows string
        /// 100243 and disables clicks. 1 uses the plain atlas, shows string 101162 with the
        /// colorEnable prefix on the front label, and enables clicks. 2 uses the Grey atlas, shows
        /// string 101162 and disables clicks. Any other value leaves the button untouched.
        /// </summary>
        public void SetGainButtonState(Transform Trans, int nState)
        {
            if (0 == nState)
            {
                UISprite tSprite = Trans.gameObject.GetComponent<UISprite>();
                // Removing Grey before appending it keeps the name stable across repeated calls:
                // atlas Act becomes ActGrey, and ActGrey stays ActGrey.
                CommonUtils.SetIcon(tSprite, tSprite.atlas.name.Replace("Grey", "") + "Grey", tSprite.spriteName);
                Trans.FindChild(mGainButtonText).GetComponent<UILabel>().text = StrTable.getStr(100243);
                Trans.FindChild(mGainButtonTextShadow).GetComponent<UILabel>().text = StrTable.getStr(100243);
                Trans.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            else if (1 == nState)
            {
                UISprite tSprite = Trans.gameObject.GetComponent<UISprite>();
                // Removing the suffix maps ActGrey back to Act and leaves a plain name unchanged.
                CommonUtils.SetIcon(tSprite, tSprite.atlas.name.Replace("Grey", ""), tSprite.spriteName);
                // Only the front label gets the colorEnable prefix; the shadow label keeps the
                // plain text.
                Trans.FindChild(mGainButtonText).GetComponent<UILabel>().text = colorEnable + StrTable.getStr(101162);
                Trans.FindChild(mGainButtonTextShadow).GetComponent<UILabel>().text = StrTable.getStr(101162);
                Trans.gameObject.GetComponent<BoxCollider>().enabled = true;                
            }
            else if (2 == nState)
            {
                UISprite tSprite = Trans.gameObject.GetComponent<UISprite>();
                CommonUtils.SetIcon(tSprite, tSprite.atlas.name.Replace("Grey", "") + "Grey", tSprite.spriteName);
                Trans.FindChild(mGainButtonText).GetComponent<UILabel>().text = StrTable.getStr(101162);
                Trans.FindChild(mGainButtonTextShadow).GetComponent<UILabel>().text = StrTable.getStr(101162);
                Trans.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }

        /// <summary>
        /// Sets the energy panel for a state. 0 clears animator flags 3 and 4, hides both effects
        /// and disables clicks. 1 sets flag 3, shows mIdleEffect, enables clicks and hooks
        /// OnClickGainTiLi. 2 sets flag 4, shows mDeadEffect, disables clicks and plays a UI sound.
        /// Nothing happens unless the energy-award activity is the current selection.
        /// </summary>
        public void PlayChickenLegState(int nState)
        {
            if (mCurSelType.type != ActivityType.ACT_ENERGY_AWARD)
                return;

            // Matched by type alone, so the first energy-award panel in the list is used whatever
            // its sub ID.
            ActDetailPanel tActDetailPanel = mDetailPanel.Find(delegate(ActDetailPanel m)
            {
                return m.mType == ActivityType.ACT_ENERGY_AWARD;
            });
            if (tActDetailPanel == null)
                return;

            Transform tChickenLegObj = tActDetailPanel.mPanel.transform.FindChild("JiTui");

            if (nState == 0)
            {
                mAnimator.SetBool("3", false);
                mAnimator.SetBool("4", false);
                mDeadEffect.gameObject.SetActive(false);
                mIdleEffect.gameObject.SetActive(false);
                tChickenLegObj.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            else if (nState == 1)
            {
                mAnimator.SetBool("3", true);
                mAnimator.SetBool("4", false);
                mDeadEffect.gameObject.SetActive(false);
                mIdleEffect.gameObject.SetActive(true);
                tChickenLegObj.gameObject.GetComponent<BoxCollider>().enabled = true ;
                UIEventListener.Get(tChickenLegObj.gameObject).onClick += OnClickGainTiLi;
            }
            else if (nState == 2)
            {
                mAnimator.SetBool("3", false);
                mAnimator.SetBool("4", true);
                mDeadEffect.gameObject.SetActive(true);
                mIdleEffect.gameObject.SetActive(false);
                tChickenLegObj.gameObject.GetComponent<BoxCollider>().enabled = false;
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_37", UISoundManager.UISoundType._force);
            }
        }

        /// <summary>
        /// Selects the given entry and scrolls the title list so the target lands where the
        /// previously selected item was. The current and the target title and panel must all exist;
        /// otherwise the method returns and even the selection stays unchanged.
        /// </summary>
        public void PointTitleList(ActivityType type, int subID)
        {
            // These lookups read mCurSelType before SelectTitleList overwrites it, because the
            // scroll offset needs the old item's position.
            ActTitleItem tCurActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == mCurSelType.type && m.mSubID == mCurSelType.subID;
            });
            ActDetailPanel tCurActDetailPanel = mDetailPanel.Find(delegate(ActDetailPanel m)
            {
                return m.mType == mCurSelType.type && m.mSubID == mCurSelType.subID;
            });

            if (tCurActTitleItem == null || tCurActDetailPanel == null)
                return;

            ActTitleItem tTagertActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == type && m.mSubID == subID;
            });
            ActDetailPanel tTargetActDetailPanel = mDetailPanel.Find(delegate(ActDetailPanel m)
            {
                return m.mType == type && m.mSubID == subID;
            });

            if (tTargetActDetailPanel == null || tTagertActTitleItem == null)
                return;

            SelectTitleList(type, subID);

            { //计算滑动位置，使选择项显示为标题列表第一项
                // Example: the current item is at y = -100 and the target at y = -400, so the
                // offset is 300. Moving the scroll view up by 300 puts the target at the old
                // item's place.
                float tOffset = tCurActTitleItem.mTitleItem.transform.localPosition.y - tTagertActTitleItem.mTitleItem.transform.localPosition.y;
                UIScrollView tScrollView = mUI2DBase.GameObject.transform.Find(mTitleScrollView).gameObject.GetComponent<UIScrollView>();
                if (tScrollView != null)
                {
                    tScrollView.MoveRelative(new Vector3(0f, tOffset, 0f));
                }
            }

        }

        /// <summary>
        /// Stores the selection, then walks mTitleList and activates the detail panel at the same
        /// index as the matching title, hiding all other panels. It also copies the title name into
        /// the header and its shadow. This relies on mDetailPanel being index-aligned with
        /// mTitleList. If nothing matches, every panel is hidden and the header keeps its old text.
        /// </summary>
        public void SelectTitleList(ActivityType type, int subID = 0)
        {
            //存储当前选中状态
            mCurSelType.type = type;
            mCurSelType.subID = subID;

            for (int i = 0; i < mTitleList.Count; i++)
            {
                if (mTitleList[i].mType == mCurSelType.type && mTitleList[i].mSubID == mCurSelType.subID)
                {
                    mTitleList[i].SetSelected(true);
                    mDetailPanel[i].mPanel.SetActive(true);
                    mUI2DBase.GameObject.transform.Find(mTitleName).gameObject.GetComponent<UILabel>().text = mTitleList[i].mTitleName;
                    mUI2DBase.GameObject.transform.Find(mTitleNameShadow).gameObject.GetComponent<UILabel>().text = mTitleList[i].mTitleName;
                }
                else
                {
                    mTitleList[i].SetSelected(false);
                    mDetailPanel[i].mPanel.SetActive(false);
                }

            }

            // Runs after the visibility loop, so the selected panel is already active when its
            // content is refreshed.
            RefreshIndexContext(mCurSelType.type, mCurSelType.subID);
        }

        /// <summary>
        /// Rebuilds both lists from the player's activity status: it destroys every old title item
        /// and panel, then creates one pair per CCMsgActivityTitle. Afterwards it restores or
        /// resets the selection, records the three-day table's starting y, flags the VIP rows for
        /// rebuilding and calls Refresh.
        /// </summary>
        public void ReInitPanels()
        {
            //清理原右侧面板
            for (int i = 0; i < mTitleList.Count; i++)
            {
                mTitleList[i].DestroySelf();
            }
            mTitleList.Clear();

            for (int i = 0; i < mDetailPanel.Count; i++)
            {
                mDetailPanel[i].DestroySelf();
            }
            mDetailPanel.Clear();

            //开始创建新的右侧面板
            List<CCMsgActivityTitle> tTitleList = PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mTitleList;
            for (int i = 0; i < tTitleList.Count; i++)
            {
                ActTitleItem tActTitleItem = ActTitleItem.CreateTitleItem(mTitleTableObj, tTitleList[i]);
                // The panel is chosen by the title's type, cast to ActivityType, and its sub ID;
                // the title item receives the whole message.
                ActDetailPanel tActDetailPanel = ActDetailPanel.CreateDetailPanel(mPanelRoot, (ActivityType)tTitleList[i].type, tTitleList[i].subID);

                // If either half of a pair fails, the half that was built is destroyed and neither
                // is added, so the two lists stay aligned by index.
                if (null == tActTitleItem || null == tActDetailPanel)
                {
                    if (null != tActTitleItem)
                    {
                        tActTitleItem.DestroySelf();                        
                    }

                    if (null != tActDetailPanel)
                    {
                        tActDetailPanel.DestroySelf();
                    }

                    // The failed title is logged and skipped, so the window still opens with the
                    // remaining activities.
                    Debug.LogError(string.Format("活动页面生成出错，未能创建type={0}，subID={1}的活动面板", tTitleList[i].type.ToString(), tTitleList[i].subID));
                    continue;
                }

                mTitleList.Add(tActTitleItem);
                mDetailPanel.Add(tActDetailPanel);
                UIEventListener.Get(tActTitleItem.mClickArea).onClick += OnClickTitleList;

            }

            //校验
            if (mTitleList.Count != mDetailPanel.Count)
            {
                // A count mismatch would break the index pairing that SelectTitleList depends on,
                // so the window closes instead of showing wrong panels.
                Debug.LogError("活动页面生成出错，标签与详情页个数不匹配!");
                Close();
                return;
            }

            //如果没能在新的list中找到当前选择项则重置
            if (mCurSelType.type != ActivityType.ACT_NONE)
            {
                // A remembered selection missing from the new list falls back to energy award, sub
                // ID 0, even if that title is absent too. ACT_NONE is left alone so Refresh picks
                // the first title.
                if (mTitleList.Find(delegate(ActTitleItem m)
                {
                    return m.mType == mCurSelType.type && m.mSubID == mCurSelType.subID;
                }) == null)
                {
                    mCurSelType.type = ActivityType.ACT_ENERGY_AWARD;
                    mCurSelType.subID = 0;
                }
            }

            isRepostion = true;

            ActDetailPanel Detail = mDetailPanel.Find(delegate(ActDetailPanel m)
            {
                return m.mType == ActivityType.ACT_3_DAY_CHONGZHI;
            });
            if (Detail != null)
            {
                GameObject ActiveObj = Detail.mPanel.gameObject;
                if (ActiveObj != null)
                {
                    // Records the y of the three-day table's parent right after the panel is
                    // created, in m3DayChongZhiScrollViewRawPos.
                    m3DayChongZhiScrollViewRawPos = ActiveObj.transform.FindChild(_3DayActivityTable).GetComponent<UITable>().transform.parent.localPosition.y;
                }
            }

            // Set before Refresh so that the next RefreshVipBuy call rebuilds the VIP rows in the
            // newly created panel.
            mRefreshVipBuyOnce = true;
            Refresh();
        }

        /// <summary>
        /// Does nothing while the window is not open or has no titles. With no selection it takes
        /// the first title's type and sub ID, then reapplies the selection and recomputes the tip
        /// markers.
        /// </summary>
        public void Refresh()
        {
            if (mState != UIModulesState.open || mTitleList.Count <= 0)
                return;

            RefreshCountDown();

            if (ActivityType.ACT_NONE == mCurSelType.type)
            {
                mCurSelType.type = mTitleList[0].mType;
                mCurSelType.subID = mTitleList[0].mSubID;
            }

            SelectTitleList(mCurSelType.type, mCurSelType.subID);
            RefreshAllTitleTiShi();                     
        }

        /// <summary>
        /// Recomputes the titles' tip markers. Single-instance activities are matched by type, or
        /// by type with sub ID 0. Timed activities loop over each sub ID that ActivityPropertyMgr
        /// holds configuration for. A configured sub ID without a title is ignored inside its
        /// helper. A title without configuration keeps its previous marker.
        /// </summary>
        public void RefreshAllTitleTiShi()
        {
            Update1stTip();
            Update3DayTip();
            RefreshVipTitle();
            
            RefreshXFFLTitle();
            RefreshMRLCTitle();
            RefreshDCFLTitle();
            
            RefreshKaiFuTitleTiShi();
            RefreshGradeAwardTitle();
            foreach (KeyValuePair<int, ExchangeGoodsInfo> item in Singleton<ActivityPropertyMgr>.GetSingleton().mExchangeGoodsInfoList)
            {
                RefreshExchangeGoodsTitle(item.Key);
            }


            // The energy and seven-day sign-in titles are matched with sub ID 0 only.
            ActTitleItem tActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == ActivityType.ACT_ENERGY_AWARD && m.mSubID == 0;     //获得体力
            });
            if (tActTitleItem != null)
            {
                tActTitleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainVp());
            }

            tActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == ActivityType.ACT_7_DAY_SIGNIN && m.mSubID == 0;           //七天签到
            });
            if (tActTitleItem != null)
            {
                tActTitleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGain7DaySignIn());
            }

            foreach (KeyValuePair<int, List<MulitDayChongZhiLimitAward>> Item in Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayChongZhiLimitAward)
            {
                UpdateMulityDayTip(Item.Key);
            }

            foreach (KeyValuePair<int, List<JiTianFanLiLimitAward>> Item in Singleton<ActivityPropertyMgr>.GetSingleton().mJiTianFanLiLimitAward)
            {
                UpdateJiTianFanLiTip(Item.Key);
            }

            foreach (KeyValuePair<int, CallWuJiangGetAwardInfo> Item in Singleton<ActivityPropertyMgr>.GetSingleton().mCallWuJiangGetAwardInfo)
            {
                UpdateCallWuJiangGetAwardTip(Item.Key);
            }

            foreach (KeyValuePair<int, List<VIPAwardInfo>> Item in Singleton<ActivityPropertyMgr>.GetSingleton().mVIPAwardInfo)
            {
                UpdateVIPAwardTip(Item.Key);
            }

            foreach (KeyValuePair<int, List<SingleChargeSelectAwardInfo>> Item in Singleton<ActivityPropertyMgr>.GetSingleton().mSingleChargeSelectAwardInfo)
            {
                UpdateSingleChargeSelectAwardTip(Item.Key);
            }

			foreach (KeyValuePair<int, List<BuyAppointGoodsInfo>> Item in Singleton<ActivityPropertyMgr>.GetSingleton().mBuyAppointGoodsInfoAwardInfo)
            {
                UpdateBuyAppointGoodsGetAwardTip(Item.Key);
            }

			foreach (KeyValuePair<int, List<MulitDayXiaoFeiLimitAward>> Item in Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayXiaoFeiLimitAward)
            {
                UpdateMulityDayXiaoFeiTip(Item.Key);
            }
        }

        /// <summary>
        /// Rebate marker for sub ID 0 from IsXFFLCanGetAward; no matching title means no change.
        /// </summary>
        public void RefreshXFFLTitle()      //消费返利
        {
            ActTitleItem tActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == ActivityType.ACT_REBATE && m.mSubID == 0;           
            });
            if (tActTitleItem != null)
            {
                tActTitleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsXFFLCanGetAward());
            }
        }

        /// <summary>
        /// Same pattern for daily cumulative recharge, using IsDailyChongZhiCanGetAward.
        /// </summary>
        public void RefreshMRLCTitle()      //每日累充
        {
            ActTitleItem tActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == ActivityType.ACT_DAILY_CHONGZHI && m.mSubID == 0;           
            });
            if (tActTitleItem != null)
            {
                tActTitleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsDailyChongZhiCanGetAward());
            }
        }

        /// <summary>
        /// Same pattern for single recharge rebate, using IsSingleChongZhiCanGetAward.
        /// </summary>
        public void RefreshDCFLTitle()          //单次返利
        {
            ActTitleItem tActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == ActivityType.ACT_SINGLE_CHONGZHI && m.mSubID == 0;           
            });
            if (tActTitleItem != null)
            {
                tActTitleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsSingleChongZhiCanGetAward());
            }
        }

        /// <summary>
        /// While the window is open, updates the three-day tip and fills the recharge-total and
        /// countdown labels. It then rebuilds one award row per configured award and refreshes each
        /// row's claim status.
        /// </summary>
        public void Refresh3DayChongZhi()
        {
            if (mState != UIModulesState.open)
                return;

            Update3DayTip();

            ActDetailPanel tDetail = mDetailPanel.Find(delegate(ActDetailPanel m)
            {
                return m.mType == ActivityType.ACT_3_DAY_CHONGZHI;
            });
            if (tDetail == null)
                return;

            GameObject ActiveObj = tDetail.mPanel.gameObject;
            if (null == ActiveObj)
                return;
            
            UILabel _3DayActivityTimeLabel = ActiveObj.transform.FindChild(_3DayActivityTime).GetComponent<UILabel>();
            // The label's first text is kept as a template, so later calls format from the
            // template rather than from text already formatted.
            if (_3DayTimeEndFlag == null)
                _3DayTimeEndFlag = _3DayActivityTimeLabel.text;

            UILabel _3DayLeiJiChongZhiLabel = ActiveObj.transform.FindChild(_3DayLeiJiChongZhi).GetComponent<UILabel>();
            // Same for the recharge total: the first format argument becomes mCurBuyRMB.
            if (_3DayLeiJiChongZhiFlag == null)
                _3DayLeiJiChongZhiFlag = _3DayLeiJiChongZhiLabel.text;
            _3DayLeiJiChongZhiLabel.text = string.Format(_3DayLeiJiChongZhiFlag, PlayState.mainPlayer.Attribute.mCurBuyRMB);

            System.DateTime _3DayActivityValidDateTime = PlayState.mainPlayer.Attribute.mAccountCreateTime.AddDays(3);
            // The time of day is dropped. An account created on day D at 15:30 gets an end of
            // 00:00 on day D+3.
            DateTime _3DayActivityEndTime = new DateTime(_3DayActivityValidDateTime.Year, _3DayActivityValidDateTime.Month, _3DayActivityValidDateTime.Day, 0, 0, 0);
            CActivityEndTime tCActivityEndTime = PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mActivityEndTime.Find(delegate(CActivityEndTime m)
            {
                return m.type == ActivityType.ACT_3_DAY_CHONGZHI;
            });

            // With no configured end for this activity type, the countdown runs to the computed
            // end.
            DateTime CountDownEndTime = _3DayActivityEndTime;
            if (tCActivityEndTime != null)
            {
                if (tCActivityEndTime.endDate < _3DayActivityEndTime) //如果配置时间小于活动结束时间，则倒计时倒到配置时间              
                    CountDownEndTime = tCActivityEndTime.endDate; 
            }

            _3DayActivityTimeLabel.text = CActivityEndTime.GetTimeCountDown(_3DayTimeEndFlag, CountDownEndTime);

            UITable _3DayActivityTableObj = ActiveObj.transform.FindChild(_3DayActivityTable).GetComponent<UITable>();
            _3DayActivityTableObj.transform.parent.GetComponent<UIPanel>().depth = mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;
            // Old rows are destroyed and the list cleared first, so m3DayChongZhiItems holds only
            // this refresh's rows.
            for (int i = 0; i < m3DayChongZhiItems.Count; i++)
            {
                m3DayChongZhiItems[i].Destory();
            }
            m3DayChongZhiItems.Clear();
            //刷新table
            for (int i = 0; i < Singleton<ActivityPropertyMgr>.GetSingleton().m3DayChongZhiAward.Count; i++)
            {
                // Rows follow the configuration order; with no configured awards the table stays
                // empty.
                m3DayChongZhiItems.Add(new _3DayChongZhiAwardItem(_3DayActivityTableObj, Singleton<ActivityPropertyMgr>.GetSingleton().m3DayChongZhiAward[i]));
                _3DayActivityTableObj.repositionNow = true;                                         
            }

            _3DayActivityTableObj.Reposition();

            // Zero means no request. A nonzero value moves the table to that y once after layout,
            // and the reset below stops later refreshes from repeating the move.
            if (s3DayTableNeedTableYPos != 0)
            {
                Vector3 vPos = _3DayActivityTableObj.transform.localPosition;
                _3DayActivityTableObj.transform.localPosition = new Vector3(vPos.x, s3DayTableNeedTableYPos, vPos.z);
            }
            s3DayTableNeedTableYPos = 0;
            _3DayActivityTableObj.repositionNow = true;
            Update3DayChongZhiItems();
        }

        /// <summary>
        /// Builds the VIP rows only when mRefreshVipBuyOnce is set. It caches the level label,
        /// table and scroll view in fields that RefreshVipCanBuyItem uses. The flag is then
        /// cleared, so later calls do nothing until it is set again, as ReInitPanels does.
        /// </summary>
        private void RefreshVipBuy()
        {
            ActDetailPanel tDetail = mDetailPanel.Find(delegate(ActDetailPanel m)
            {
                return m.mType == ActivityType.ACT_VIP_BUY;
            });
            if (tDetail == null)
                return;

            GameObject ActiveObj = tDetail.mPanel.gameObject;
            if (null == ActiveObj)
                return;

            if (mRefreshVipBuyOnce == true)
            {
                _VIPBuyLevelLabel = ActiveObj.transform.FindChild(_VIPBuyLevelLabelName).GetComponent<UILabel>();
                _VIPBuyTable = ActiveObj.transform.FindChild(_VIPBuyTableName).GetComponent<UITable>();
                _VIPBuyScrollView = ActiveObj.transform.FindChild(_VIPBuyScrollViewName).GetComponent<UIScrollView>();

                // The VIP level label is written only when the rows are rebuilt, not on later
                // calls.
                _VIPBuyLevelLabel.text = Singleton<VipManager>.GetSingleton().GetVIPLevel().ToString();
                for (int i = 0; i < mVipBuyItems.Count; i++)
                {
                    mVipBuyItems[i].Destory();
                }
                mVipBuyItems.Clear();
                UITable vipTable = ActiveObj.transform.FindChild(_VIPBuyTableName).gameObject.GetComponent<UITable>();
                vipTable.transform.parent.GetComponent<UIPanel>().depth = mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;
               //可购买物品读表                
                if (mVipBuyItems.Count == 0)
                {                  
                    for (int i = 0; i < Singleton<ActivityPropertyMgr>.GetSingleton().mVipBuy.Count; i++)
                    {
                        VipBuyItem item = new VipBuyItem(vipTable.gameObject, Singleton<ActivityPropertyMgr>.GetSingleton().mVipBuy[i]);
						// Every row starts with its buy button disabled; RefreshVipCanBuyItem
						// enables the rows that are not yet bought.
						item.EnableBuyButton(false);
                        mVipBuyItems.Add(item);
                    }

                    _VIPBuyTable.Reposition();                   
                    // ResetPosition puts the scroll view back at its start once the new rows are
                    // laid out.
                    _VIPBuyScrollView.ResetPosition();                  
                }
                mRefreshVipBuyOnce = false;
            }
        }

        /// <summary>
        /// While the window is open, refreshes each VIP row. A row is marked bought when
        /// mCurBoughtVIPGifts contains its ID wrapped in pipes; otherwise its buy button is
        /// enabled.
        /// </summary>
        private void RefreshVipCanBuyItem()
        {
            if (mState != UIModulesState.open)
                return;

            int itemCount = 0;
            // Reset on every call, so a row bought since the last refresh stops counting. It stays
            // -1 when every row is bought.
            mVipCanBuyItemCount = -1;
            for (int i = 0; i < mVipBuyItems.Count; i++)
            {
                // Incremented before the check, so itemCount is the 1-based position of row i.
                itemCount++;
                mVipBuyItems[i].RefreshVipBuyItem();
                // The pipes keep IDs distinct: ID 2 is looked up as |2|, which does not match
                // |12|.
                if(mCurBoughtVIPGifts.Contains("|" + mVipBuyItems[i].mVipBuyCfg.mID + "|") == true)
                {                       
                    mVipBuyItems[i].SetBuyedText(true);
                }
                else
                {
                    if (mVipCanBuyItemCount == -1)
                        mVipCanBuyItemCount = itemCount;

                    mVipBuyItems[i].EnableBuyButton(true);
                }
            }

            // Shifts the table once each time mRefreshVipBuyPosOnce is set, and only with more
            // than three rows and at least one buyable row. The target is capped at itemCount - 2.
            // Example: 10 rows with the first buyable at 10 gives 8, and y becomes the original
            // plus (8 - 1) * 124 = 868.
            if (itemCount > 3 && mRefreshVipBuyPosOnce == true && mVipCanBuyItemCount != -1)
            {
                mRefreshVipBuyPosOnce = false;

                if (mVipCanBuyItemCount > (itemCount - 2))
                    mVipCanBuyItemCount = itemCount - 2;

                // A value at or below -1000 means the original y was not yet captured. Once
                // captured, every shift starts from that original and not from an already shifted
                // y.
                if (mOldVipTableY <= -1000)
                {
                    mOldVipTableY = _VIPBuyTable.transform.localPosition.y;
                }

                _VIPBuyTable.transform.localPosition = new Vector3(_VIPBuyTable.transform.localPosition.x, mOldVipTableY + ((mVipCanBuyItemCount - 1) * 124), _VIPBuyTable.transform.localPosition.z);
            }
        }

        /// <summary>
        /// Refreshes each three-day row's claim status, only while the window is open.
        /// </summary>
        private void Update3DayChongZhiItems()
        {
            if (mState != UIModulesState.open)
                return;

            for (int i = 0; i < m3DayChongZhiItems.Count; i++)
            {
                m3DayChongZhiItems[i].RefreshLingQuStatus();
            }

        }

        /// <summary>
        /// The first-recharge marker shows only when a first recharge exists and its award is not
        /// yet taken; the title is matched by type alone.
        /// </summary>
        private void Update1stTip()
        {
            ActTitleItem tActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == ActivityType.ACT_1ST_CHONGZHI;
            });
            if (tActTitleItem == null)
                return;

            tActTitleItem.SetTiShi(PlayState.mainPlayer.Attribute.mHas1stChongZhi && PlayState.mainPlayer.Attribute.mHasGet1stChongZhiAward == false);
        }

        /// <summary>
        /// Matched by type alone, unlike the timed helpers below, which also compare the sub ID.
        /// </summary>
        private void Update3DayTip()
        {
            ActTitleItem tActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == ActivityType.ACT_3_DAY_CHONGZHI;     //三日限时首充
            });
            if (tActTitleItem == null)
                return;

            tActTitleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.Is3DayChongZhiHasCanGetAward());
        }

        /// <summary>
        /// The Update…Tip helpers from here on share one pattern: find the title of their type with
        /// the given sub ID and set its marker from the matching activity-status check. A sub ID
        /// with no title is ignored.
        /// </summary>
        private void UpdateMulityDayTip(int subID)
        {
            ActTitleItem tActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == ActivityType.ACT_TIME_TOTALPAY && m.mSubID == subID;
            });
            if (tActTitleItem == null)
                return;

            tActTitleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsMulitDayChongZhiCanGetAward(subID));
        }

        /// <summary>
        /// Timed daily-pay instance, checked with IsJiTianFanLiCanGetAward for this sub ID.
        /// </summary>
        private void UpdateJiTianFanLiTip(int subID)      //连续充值
        {
            ActTitleItem tActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == ActivityType.ACT_TIME_DAYPAY && m.mSubID == subID;      
            });
            if (tActTitleItem != null)
            {
                tActTitleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsJiTianFanLiCanGetAward(subID));
            }
        }

        /// <summary>
        /// Timed general-summoning instance, checked with IsCallWuJiangCanGetAward.
        /// </summary>
        private void UpdateCallWuJiangGetAwardTip(int subID)
        {
            ActTitleItem tActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == ActivityType.ACT_TIME_WUJIANG && m.mSubID == subID;      
            });
            if (tActTitleItem != null)
            {
                tActTitleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCallWuJiangCanGetAward(subID));
            }
        }

        /// <summary>
        /// Timed VIP instance, checked with IsVIPAwardCanGetAward.
        /// </summary>
        private void UpdateVIPAwardTip(int subID)
        {
            ActTitleItem tActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == ActivityType.ACT_TIME_VIP && m.mSubID == subID;      
            });
            if (tActTitleItem != null)
            {
                tActTitleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsVIPAwardCanGetAward(subID));
            }
        }

        /// <summary>
        /// Timed optional-charge instance, checked with IsSingleChargeSelectAward.
        /// </summary>
        private void UpdateSingleChargeSelectAwardTip(int subID)
        {
            ActTitleItem tActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == ActivityType.ACT_TIME_OPTIONALCHARGE && m.mSubID == subID;      
            });
            if (tActTitleItem != null)
            {
                tActTitleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsSingleChargeSelectAward(subID));
            }
        }

        /// <summary>
        /// Timed limited-buy instance, checked with IsBuyAppointGoodsAward.
        /// </summary>
        private void UpdateBuyAppointGoodsGetAwardTip(int subID)
        {
            ActTitleItem tActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == ActivityType.ACT_TIME_LIMITBUY && m.mSubID == subID;      
            });
            if (tActTitleItem != null)
            {
                tActTitleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsBuyAppointGoodsAward(subID));
            }
        }

        /// <summary>
        /// Timed total-consume instance, checked with IsMulitDayXiaoFeiCanGetAward.
        /// </summary>
        private void UpdateMulityDayXiaoFeiTip(int subID)
        {
            ActTitleItem tActTitleItem = mTitleList.Find(delegate(ActTitleItem m)
            {
                return m.mType == ActivityType.ACT_TIME_TOTALCONSUME && m.mSubID == subID;      
            });
            if (tActTitleItem != null)
            {
                tActTitleItem.SetTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsMulitDayXiaoFeiCanGetAward(subID));
            }
        }

    }
}
