/*
 * Runs a popup panel for a timed activity in which the player pays a tier cost and gets back an
 * amount shown as digits on five cards. Open builds the UI, binds the buttons, reads the activity
 * config and the player's progress, prints the date range, asks for rankings and starts the
 * per-frame countdown. GetOnClick checks time, VIP level and currency, then sends a request. The
 * server's answer comes back as EN_JUBAOPENSUCCESS, which starts a coroutine that shuffles the
 * cards, shows the digits, opens a prize dialog and refreshes the labels. Per-open state lives in
 * NonPersistenLogicMember, created in Open and dropped in Close, and Init must run before Open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// mState moves through init, open, close and unInit, and Open and Close both check it, so a
    /// repeated Open or Close does nothing.
    /// </summary>
    public class JuBaoPengUI : BaseUI
    {
        /// <summary>
        /// Prefab name passed to Create2DUI; the path fields below are looked up relative to the
        /// created mUI2DBase.
        /// </summary>
        private string mUIName = "JuBaoPengUI";

        private string mTotalDays = "ToTalDays";

        private string mDaoJiShi = "DaoJiShi";

        private string mCloseBtn = "CloseBtn";

        private string mNeedDamNum = "NeedNum";

        private string mLastDamNum = "LastNum";

        private string mNowCanGetMax = "NowCanGetMax";

        private string mGetBtn = "GetBtn";

        /// <summary>
        /// Label nested under the get button; it shows the VIP requirement or the all-tiers-used
        /// text.
        /// </summary>
        private string mBtnLabel = "GetBtn/TeQuanLabel";

        private string mActTime = "ActTime/Time";

        /// <summary>
        /// The five card paths are ordered left to right; the tween slot formula -124 + 122 * i and
        /// the five digits from ToString("D5") both rely on this order and count.
        /// </summary>
        private string[] mCards = new string[5]
        {
            "Cards/0",
            "Cards/1",
            "Cards/2",
            "Cards/3",
            "Cards/4"
        };

        /// <summary>
        /// Back sprite put on every card by ClearCardsOnBack before a request is sent.
        /// </summary>
        private string mCardBackSprName = "HD_ZSFS_pukebei";

        /// <summary>
        /// Normal get-button sprite, restored at the end of CardPlayTweenCallBack.
        /// </summary>
        private string mHD_ZSFS_anniu_up = "HD_ZSFS_anniu_up";

        /// <summary>
        /// Pressed get-button sprite, shown while the card animation runs.
        /// </summary>
        private string mHD_ZSFS_anniu_down = "HD_ZSFS_anniu_down";

        /// <summary>
        /// Created on each Open and set to null in Close, so Update, OnEvent and the click handlers
        /// may only touch it while the panel is open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// Allocated in Init; its class holds nothing.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Created in Init with OnEvent as its handler; Open and Close register and unregister
        /// events on it.
        /// </summary>
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Formatted with a row index 0 to 4; the row root holds both the name label and the game
        /// object toggled by ShowRankTable.
        /// </summary>
        private string mShowListName = "ShowList/{0}";

        private string mShowListMoneyNum = "ShowList/{0}/Money";

        /// <summary>
        /// These two events are only listened for while the panel is open.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_JUBAOPENSUCCESS);
            mEventReceiver.RegisterEvent(EEventName.EN_JUBAOPENRANK);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_JUBAOPENSUCCESS);
            mEventReceiver.UnregisterEvent(EEventName.EN_JUBAOPENRANK);
        }

        /// <summary>
        /// Empty hooks for events kept for the module's whole lifetime, paired with Init and
        /// UnInit.
        /// </summary>
        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Must run before Open, because Open registers events through mEventReceiver.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            // Fresh per-open state, so nothing from a previous opening carries over.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName,
                UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show();
            mState = UIModulesState.open;

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mCloseBtn).gameObject,
                9, new UIEventListener.VoidDelegate[1]
                {
                    CloseOnClick,
                });
            mNonPersistenLogicMember.NeedNumLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mNeedDamNum);
            mNonPersistenLogicMember.LastNumLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mLastDamNum);
            mNonPersistenLogicMember.NowCanGetMax = CommonUtils.GetComponent<UILabel>(mUI2DBase, mNowCanGetMax);
            mNonPersistenLogicMember.mActThroughTime = CommonUtils.GetComponent<UILabel>(mUI2DBase, mActTime);
            mNonPersistenLogicMember.ToTalDaysLabel =
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTotalDays);
            mNonPersistenLogicMember.DaoJiShiLabel =
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mDaoJiShi);
            mNonPersistenLogicMember.TeQuanLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mBtnLabel);

            // The activity object is fetched and cast, and its player data is taken as the
            // starting progress; EN_JUBAOPENSUCCESS later replaces that data with the server's
            // copy.
            mNonPersistenLogicMember.mYYACTJuBaoPeng =
                Singleton<ActivityManager>.GetSingleton().GetYYActObjectByType(msg_php.YYActivityType.YYACT_JuBaoPen) as YYACTJuBaoPeng;
            mNonPersistenLogicMember.mMsgYYActJuBaoPenPlayerData =
                mNonPersistenLogicMember.mYYACTJuBaoPeng.mMsgYYActJuBaoPenPlayerData;
            // times indexes ju_bao_pen_list, so the get button is bound only while an unused tier
            // remains; when times equals Count, every tier has been used.
            if (mNonPersistenLogicMember.mMsgYYActJuBaoPenPlayerData.times <
                mNonPersistenLogicMember.mYYACTJuBaoPeng.ActCfg.yy_ju_bao_pen_cfg.ju_bao_pen_list.Count)
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, mGetBtn).gameObject,
                    12, new UIEventListener.VoidDelegate[1]
                    {
                        GetOnClick,
                    });
            }

            // TimeEnd also drives the countdown in Update and the expiry check in GetOnClick.
            mNonPersistenLogicMember.TimeBegin =
                Singleton<ActivityManager>.GetSingleton().GetActivityBeginTime(mNonPersistenLogicMember.mYYACTJuBaoPeng.ActCfg);
            mNonPersistenLogicMember.TimeEnd =
                Singleton<ActivityManager>.GetSingleton().GetActivityEndTime(mNonPersistenLogicMember.mYYACTJuBaoPeng.ActCfg);
            // Month, day and hour of the begin time, then of the end time, fill the six slots of
            // the string table format.
            mNonPersistenLogicMember.mActThroughTime.text = string.Format(StrTable.getStr(100657u),
                mNonPersistenLogicMember.TimeBegin.Month, mNonPersistenLogicMember.TimeBegin.Day,
                mNonPersistenLogicMember.TimeBegin.Hour, mNonPersistenLogicMember.TimeEnd.Month,
                mNonPersistenLogicMember.TimeEnd.Day, mNonPersistenLogicMember.TimeEnd.Hour);
            // Update reads the labels assigned above, so registering happens only after they are
            // set.
            RegistUpdate();
            ShowRedDamInfo();
            // Requests ranking data; the reply arrives as an event that fills the rank rows.
            SendMsgForRankList();
            RegistNonPersistenEvent();
        }

        /// <summary>
        /// Gives a current time unless TimeType is 2. In that case, a Conditions[0] other than -1
        /// also gives now, and a Conditions[2] other than -1 gives account creation time plus that
        /// many days; e.g. Conditions {-1, 5, 3} yields creation + 3 days, and Conditions[1] is
        /// never read.
        /// </summary>
        private System.DateTime GetOpenTime()
        {
            if (mNonPersistenLogicMember.mYYACTJuBaoPeng.ActCfg.TimeType == 2)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mYYACTJuBaoPeng.ActCfg.Conditions.Count; i++)
                {
                    if (i == 0 && mNonPersistenLogicMember.mYYACTJuBaoPeng.ActCfg.Conditions[i] != -1)
                    {
                        return CommonUtils.TimeNow;
                    }

                    if (i == 2 && mNonPersistenLogicMember.mYYACTJuBaoPeng.ActCfg.Conditions[i] != -1)
                    {
                        System.DateTime result;
                        result = PlayState.mainPlayer.Attribute.mAccountCreateTime;
                        result = result.AddDays(mNonPersistenLogicMember.mYYACTJuBaoPeng.ActCfg.Conditions[i]);
                        return result;
                    }
                }
            }

            return CommonUtils.TimeNow;
        }

        /// <summary>
        /// Fills the cost, the largest possible return and the balance for the tier at index times,
        /// or switches to the finished state once every tier is used.
        /// </summary>
        private void ShowRedDamInfo()
        {
            // Finished state: the button is greyed and its collider disabled so it can't be
            // pressed, and the cost and max labels are emptied while the balance stays visible.
            if (mNonPersistenLogicMember.mMsgYYActJuBaoPenPlayerData.times >=
                mNonPersistenLogicMember.mYYACTJuBaoPeng.ActCfg.yy_ju_bao_pen_cfg.ju_bao_pen_list.Count)
            {
                CommonUtils.NewGreyIcon(
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, mGetBtn));
                if (CommonUtils.GetComponent<BoxCollider>(mUI2DBase, mGetBtn) != null)
                {
                    CommonUtils.GetComponent<BoxCollider>(mUI2DBase, mGetBtn).enabled = false;
                }

                mNonPersistenLogicMember.TeQuanLabel.text = StrTable.getStr(100658u);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mNeedDamNum).text = "";
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mLastDamNum).text =
                    PlayState.mainPlayer.Attribute.mCurRMB.ToString();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mNowCanGetMax).text = "";
                return;
            }

            // Safe to index here because the branch above returned when times reached Count.
            NetProto.MsgJuBaoPenCfgItem msgJuBaoPenCfgItem = mNonPersistenLogicMember.mYYACTJuBaoPeng.ActCfg.yy_ju_bao_pen_cfg.ju_bao_pen_list[mNonPersistenLogicMember.mMsgYYActJuBaoPenPlayerData.times];
            int costNum = msgJuBaoPenCfgItem.cost_money;
            float topRatio = 0f;
            // The largest end in add_ratio_list is a percent bonus. Cost 100 with a largest end of
            // 50 gives topRatio 1.5 and a max of 150. Cost 33 with end 10 gives 36.3, which
            // CeilToInt rounds up to 37. An empty list leaves topRatio 0, so the max equals the
            // cost.
            List<NetProto.MsgJuBaoPenCfgItem.MsgAddRatioInfo> ratioList =
                new List<NetProto.MsgJuBaoPenCfgItem.MsgAddRatioInfo>(msgJuBaoPenCfgItem.add_ratio_list);
            for (int i = 0; i < ratioList.Count; i++)
            {
                if (topRatio < ratioList[i].end)
                {
                    topRatio = ratioList[i].end;
                }
            }

            topRatio = 1f + topRatio / 100f;
            mNonPersistenLogicMember.NeedNumLabel.text = costNum.ToString();
            mNonPersistenLogicMember.NowCanGetMax.text =
                Mathf.CeilToInt(costNum * topRatio).ToString();
            mNonPersistenLogicMember.LastNumLabel.text =
                PlayState.mainPlayer.Attribute.mCurRMB.ToString();
            // Shows the required VIP level when the player is below it; otherwise shows a fixed
            // string.
            if (msgJuBaoPenCfgItem.need_vip > PlayState.mainPlayer.Attribute.mVIPLevel)
            {
                mNonPersistenLogicMember.TeQuanLabel.text =
                    string.Format(StrTable.getStr(100659u), msgJuBaoPenCfgItem.need_vip);
            }
            else
            {
                mNonPersistenLogicMember.TeQuanLabel.text = StrTable.getStr(100660u);
            }
        }

        /// <summary>
        /// Always walks five rows: a null or shorter list hides the rows past its end, and entries
        /// past the fifth are ignored.
        /// </summary>
        private void ShowRankTable(List<MsgJuBaoPenRankItem> yy_ju_bao_pen_rank)
        {
            for (int i = 0; i < 5; i++)
            {
                if (yy_ju_bao_pen_rank != null && i < yy_ju_bao_pen_rank.Count)
                {
                    CommonUtils.GetGameObject(mUI2DBase, string.Format(mShowListName, i)).SetActive(true);
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mShowListName, i)).text =
                        yy_ju_bao_pen_rank[i].player_name;
                    CommonUtils.GetComponent<UILabel>(mUI2DBase,
                            string.Format(mShowListMoneyNum, i)).text =
                        yy_ju_bao_pen_rank[i].add_money.ToString();
                }
                else
                {
                    CommonUtils.GetGameObject(mUI2DBase, string.Format(mShowListName, i)).SetActive(false);
                }
            }
        }

        /// <summary>
        /// Turns every card face down before a request, so the previous result's digits aren't
        /// visible while the reply is pending.
        /// </summary>
        private void ClearCardsOnBack()
        {
            for (int i = 0; i < mCards.Length; i++)
            {
                CommonUtils.SetIcon(
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, mCards[i]), mCardBackSprName);
            }
        }

        /// <summary>
        /// Animation run after a successful draw. It locks the button, gathers the cards into the
        /// first slot, spreads them back out with the new digits, then unlocks the button, shows
        /// the prize and refreshes the tier labels.
        /// </summary>
        IEnumerator CardPlayTweenCallBack()
        {
            // The collider is disabled so a second request can't be sent mid-animation.
            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mGetBtn), mHD_ZSFS_anniu_down);

            CommonUtils.GetComponent<BoxCollider>(mUI2DBase, mGetBtn).enabled = false;

            //动作--------------------------------
            Keyframe[] framalpha = new Keyframe[2]
            {
                new Keyframe(0f, 0f, 0f, 0f),
                new Keyframe(1f, 1f, 0f, 0f)
            };
            // First pass: card i moves from its slot x = -124 + 122 * i to the first slot at -124.
            // The delay is 0.5 - 0.1i and the duration 0.1i, so every card finishes at 0.5 s; e.g.
            // card 4 starts at 0.1 s and travels from 364.
            int tmpindex = 0;
            for (int i = 0; i < mCards.Length; i++)
            {
                var ji = CommonUtils.GetComponent<UISprite>(mUI2DBase, mCards[i]);

                if (ji.gameObject.GetComponent<TweenPosition>() == null)
                {
                    ji.gameObject.AddComponent<TweenPosition>();
                }

                TweenPosition tp = ji.gameObject.GetComponent<TweenPosition>();

                tp.from = new Vector3(-124 + 122 * tmpindex, 85, 0);
                tp.to = new Vector3(-124, 85, 0);

                tp.style = UITweener.Style.Once;
                tp.delay = 0.5f - (float)tmpindex * 0.1f;
                tp.duration = 0.1f * (float)tmpindex;
                tp.animationCurve = new AnimationCurve(framalpha);
                tmpindex = tmpindex + 1;
            }

            // WaitForSecondsRealtime ignores Time.timeScale; 0.6 s covers the 0.5 s end of every
            // first-pass tween.
            yield return new WaitForSecondsRealtime(0.6f);

            // The finished tweens are destroyed so the second pass gets new components instead of
            // reusing their settings.
            for (int i = 0; i < mCards.Length; i++)
            {
                var ji = CommonUtils.GetComponent<UISprite>(mUI2DBase, mCards[i]);

                if (ji.gameObject.GetComponent<TweenPosition>() != null)
                {
                    GameObject.DestroyImmediate(ji.gameObject.GetComponent<TweenPosition>());
                }
            }

            //再一次------------------------------------------------------->
            tmpindex = 0;
            // Second pass reverses the move, from -124 out to each slot. The delay is 1 - 0.25i
            // and the duration 0.1i, so card i ends at 1 - 0.15i: card 4 finishes at 0.4 s and
            // card 0 at 1.0 s.
            for (int i = 0; i < mCards.Length; i++)
            {
                var ji = CommonUtils.GetComponent<UISprite>(mUI2DBase, mCards[i]);

                if (ji.gameObject.GetComponent<TweenPosition>() == null)
                {
                    ji.gameObject.AddComponent<TweenPosition>();
                }

                if (ji.gameObject.GetComponent<TweenAlpha>() == null)
                {
                    ji.gameObject.AddComponent<TweenAlpha>();
                }

                TweenPosition tp = ji.gameObject.GetComponent<TweenPosition>();

                tp.to = new Vector3(-124 + 122 * tmpindex, 85, 0);
                tp.from = new Vector3(-124, 85, 0);

                tp.style = UITweener.Style.Once;
                tp.delay = 1f - (float)tmpindex * 0.25f;
                tp.duration = 0.1f * (float)tmpindex;

                tp.animationCurve = new AnimationCurve(framalpha);
                tmpindex = tmpindex + 1;
            }

            // Digits are applied as the cards start spreading, so the amount appears as they fan
            // out.
            RefreshNumOnCardsSpr();
            // One second covers the latest second-pass end at 1.0 s, after which the tweens are
            // removed.
            yield return new WaitForSecondsRealtime(1.0f);

            for (int i = 0; i < mCards.Length; i++)
            {
                var ji = CommonUtils.GetComponent<UISprite>(mUI2DBase, mCards[i]);

                if (ji.gameObject.GetComponent<TweenPosition>() != null)
                {
                    GameObject.DestroyImmediate(ji.gameObject.GetComponent<TweenPosition>());
                }
            }

            // Re-enabled before ShowRedDamInfo, which disables it again if this draw used the last
            // tier.
            CommonUtils.GetComponent<BoxCollider>(mUI2DBase, mGetBtn).enabled = true;

            // mMoney starts at -1 and is set by the success event, so the prize dialog opens only
            // for a positive amount.
            if (mNonPersistenLogicMember.mMoney > 0)
            {
                List<PrizeDialog.PrizeItemInfo> tmpprizelist = new List<PrizeDialog.PrizeItemInfo>();
                PrizeDialog.PrizeItemInfo ttmp = new PrizeDialog.PrizeItemInfo();
                ttmp.mType = RewardLibrary.AnyItemType.DaiBi;
                ttmp.mID = 2.ToString();
                ttmp.mNum = mNonPersistenLogicMember.mMoney;
                tmpprizelist.Add(ttmp);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(
                    tmpprizelist, null);
            }

            ShowRedDamInfo();
            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mGetBtn), mHD_ZSFS_anniu_up);
            // Ends the coroutine one frame later.
            yield return null;
        }

        /// <summary>
        /// Entry animation. Each card starts invisible. Position runs from -124 to its slot with
        /// delay 1 - 0.1i and duration 0.5i, so card 4 runs from 0.6 s to 2.6 s. Alpha fades 0 to 1
        /// over 0.2 s after a 0.7 - 0.1i delay.
        /// </summary>
        private void CardPlayTweenPush()
        {
            //动作--------------------------------
            Keyframe[] framalpha = new Keyframe[2]
            {
                new Keyframe(0f, 0f, 0f, 0f),
                new Keyframe(1f, 1f, 0f, 0f)
            };

            for (int i = 0; i < mCards.Length; i++)
            {
                var ji = CommonUtils.GetComponent<UISprite>(mUI2DBase, mCards[i]);
                ji.alpha = 0f;

                if (ji.gameObject.GetComponent<TweenPosition>() == null)
                {
                    ji.gameObject.AddComponent<TweenPosition>();
                }

                if (ji.gameObject.GetComponent<TweenAlpha>() == null)
                {
                    ji.gameObject.AddComponent<TweenAlpha>();
                }

                TweenPosition tp = ji.gameObject.GetComponent<TweenPosition>();


                tp.to = new Vector3(-124 + 122 * i, 85, 0);
                tp.from = new Vector3(-124, 85, 0);

                tp.style = UITweener.Style.Once;
                tp.delay = 1f - i * 0.1f;
                tp.duration = 0.5f * (float)i;
                tp.animationCurve = new AnimationCurve(framalpha);
                tp.enabled = true;

                TweenAlpha ta = ji.gameObject.GetComponent<TweenAlpha>();
                ta.from = 0f;
                ta.to = 1f;
                ta.style = UITweener.Style.Once;
                ta.delay = 0.7f - i * 0.1f;
                ta.duration = 0.2f;
                ta.animationCurve = new AnimationCurve(framalpha);
                ta.enabled = true;
            }
        }

        /// <summary>
        /// Update and events are unhooked before the state is destroyed, so neither runs against a
        /// null mNonPersistenLogicMember. Destory stops a running card coroutine before mUI2DBase
        /// is cleared.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Events are handled only while the panel is open; the handler returns false in every
        /// case.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (mState == UIModulesState.open)
            {
                switch (evt.GetName())
                {
                    case EEventName.EN_JUBAOPENSUCCESS:
                        // The info payload replaces the player data, so times now points at the
                        // next tier when the coroutine's ShowRedDamInfo runs.
                        mNonPersistenLogicMember.mMoney = (int)evt.GetParam("Money");
                        mNonPersistenLogicMember.mMsgYYActJuBaoPenPlayerData =
                            evt.GetParam("info") as NetProto.MsgYYActJuBaoPenPlayerData;
                        // The coroutine is started on the GameManager singleton and its handle
                        // kept so Close can stop it through Destory.
                        mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(this.CardPlayTweenCallBack());
                        ShowRankTable(
                            evt.GetParam("Rank") as List<MsgJuBaoPenRankItem>);
                        break;
                    case EEventName.EN_JUBAOPENRANK:
                        ShowRankTable(evt.GetParam("Rank") as List<MsgJuBaoPenRankItem>);
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// D5 pads the amount to five digits, one per card: 1234 becomes "01234", so card 0 shows
        /// the digit 0 sprite and cards 1 to 4 show 1, 2, 3 and 4.
        /// </summary>
        private void RefreshNumOnCardsSpr()
        {
            char[] chars = mNonPersistenLogicMember.mMoney.ToString("D5").ToCharArray();
            for (int i = 0; i < mCards.Length; i++)
            {
                CommonUtils.SetIcon(
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, mCards[i]),
                    GetSprNameByNum(int.Parse(chars[i].ToString())));
            }
        }

        /// <summary>
        /// Digits 1 to 9 get their own sprite; 0, and any value outside 0 to 9, falls back to the
        /// same sprite name.
        /// </summary>
        private string GetSprNameByNum(int digit)
        {
            switch (digit)
            {
                case 0:
                    return "HD_ZSFS_puke_no";
                case 1:
                    return "HD_ZSFS_puke1";
                case 2:
                    return "HD_ZSFS_puke2";
                case 3:
                    return "HD_ZSFS_puke3";
                case 4:
                    return "HD_ZSFS_puke4";
                case 5:
                    return "HD_ZSFS_puke5";
                case 6:
                    return "HD_ZSFS_puke6";
                case 7:
                    return "HD_ZSFS_puke7";
                case 8:
                    return "HD_ZSFS_puke8";
                case 9:
                    return "HD_ZSFS_puke9";
            }

            return "HD_ZSFS_puke_no";
        }

        /// <summary>
        /// Remaining time is TimeEnd minus now. 1 day 2 h 3 min 4 s shows "1" in the days label and
        /// "02:03:04" in the clock. Zero or negative shows "0" and "00:00:00". mToTalTimes is kept
        /// for GetOnClick.
        /// </summary>
        public override void Update(float deltaTime)
        {
            mNonPersistenLogicMember.mToTalTimes = mNonPersistenLogicMember.TimeEnd - CommonUtils.TimeNow;
            if (mNonPersistenLogicMember.mToTalTimes.TotalSeconds > 0.0)
            {
                mNonPersistenLogicMember.ToTalDaysLabel.text =
                    mNonPersistenLogicMember.mToTalTimes.Days.ToString();
                mNonPersistenLogicMember.DaoJiShiLabel.text =
                    string.Format("{0:D2}:{1:D2}:{2:D2}", mNonPersistenLogicMember.mToTalTimes.Hours,
                        mNonPersistenLogicMember.mToTalTimes.Minutes, mNonPersistenLogicMember.mToTalTimes.Seconds);
            }
            else
            {
                mNonPersistenLogicMember.ToTalDaysLabel.text = "0";
                mNonPersistenLogicMember.DaoJiShiLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}", 0, 0, 0);
            }
        }

        private void CloseOnClick(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Checks run in order: activity expired, VIP level too low, total currency short; the
        /// first failure posts a short prompt and stops.
        /// </summary>
        private void GetOnClick(GameObject go)
        {
            // mToTalTimes comes from the latest Update; before the first Update it is zero, which
            // also counts as expired.
            if (mNonPersistenLogicMember.mToTalTimes.TotalSeconds <= 0.0)
            {
                Event evt = Singleton<EventManager>.GetSingleton()
                    .CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100661u));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }

            // Same tier lookup as ShowRedDamInfo. The button is bound only while times is below
            // Count.
            MsgJuBaoPenCfgItem config =
                mNonPersistenLogicMember.mYYACTJuBaoPeng.ActCfg.yy_ju_bao_pen_cfg.ju_bao_pen_list[mNonPersistenLogicMember.mMsgYYActJuBaoPenPlayerData.times];

            if (config.need_vip > PlayState.mainPlayer.Attribute.mVIPLevel)
            {
                Event evt = Singleton<EventManager>.GetSingleton()
                    .CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100662u));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }

            // GetAllRMB must cover the cost, even when mCurRMB alone does not.
            if (config.cost_money > PlayState.mainPlayer.Attribute.GetAllRMB())
            {
                Event evt = Singleton<EventManager>.GetSingleton()
                    .CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100455u));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }

            // When mCurRMB alone is short but GetAllRMB covers the cost and CurUsRDTips is set, a
            // confirm box shows the cost and the shortfall; e.g. cost 100 with mCurRMB 60 shows
            // 40. Otherwise the request is sent at once.
            if (PlayState.mainPlayer.Attribute.mCurRMB < config.cost_money &&
                PlayState.mainPlayer.Attribute.GetAllRMB() >= config.cost_money &&
                PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
            {
                // The first and third callbacks only hide the box, the second clears the cards,
                // sends the request and hides, and the fourth flips CurUsRDTips.
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(
                    StrTable.getStr(100026u), config.cost_money, config.cost_money - PlayState.mainPlayer.Attribute.mCurRMB,
                    StrTable.getStr(100096u), StrTable.getStr(100176u), delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate(UI2DBase self)
                    {
                        ClearCardsOnBack();
                        // The request carries the activity id and the tier's config id; the answer
                        // comes back through EN_JUBAOPENSUCCESS in OnEvent.
                        MsgYYActProto msgYYActProto = new MsgYYActProto();
                        msgYYActProto.id = mNonPersistenLogicMember.mYYACTJuBaoPeng.ActCfg.actid;
                        MsgYYActJuBaoPenPlayerData msgYYActJuBaoPenPlayerData =
                            new MsgYYActJuBaoPenPlayerData();
                        msgYYActJuBaoPenPlayerData.id = config.id;
                        msgYYActProto.yy_ju_bao_pen = msgYYActJuBaoPenPlayerData;
                        Singleton<NetworkManager>.GetSingleton().Send(
                            NetProto.NET_MSG_C2S.NET_C2SMSG_YY_ACT, msgYYActProto);
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate { PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips; },
                    true, null, true, UI2DBase.DepthLevel.Level_5000);
            }
            else
            {
                ClearCardsOnBack();
                MsgYYActProto msgYYActProto = new MsgYYActProto();
                msgYYActProto.id = mNonPersistenLogicMember.mYYACTJuBaoPeng.ActCfg.actid;
                MsgYYActJuBaoPenPlayerData msgYYActJuBaoPenPlayerData =
                    new MsgYYActJuBaoPenPlayerData();
                msgYYActJuBaoPenPlayerData.id = config.id;
                msgYYActProto.yy_ju_bao_pen = msgYYActJuBaoPenPlayerData;
                Singleton<NetworkManager>.GetSingleton().Send(
                    NetProto.NET_MSG_C2S.NET_C2SMSG_YY_ACT, msgYYActProto);
            }
        }

        /// <summary>
        /// Clears the finish callbacks on the first card's position and alpha tweens; both
        /// components must exist on that card.
        /// </summary>
        private void ClearDelegate()
        {
            UISprite firstCard = CommonUtils.GetComponent<UISprite>(mUI2DBase, mCards[0]);
            firstCard.gameObject.GetComponent<TweenPosition>().onFinished.Clear();
            firstCard.gameObject.GetComponent<TweenAlpha>().onFinished.Clear();
        }

        /// <summary>
        /// Sends only the activity id, with no yy_ju_bao_pen payload, unlike the draw request in
        /// GetOnClick.
        /// </summary>
        private void SendMsgForRankList()
        {
            MsgYYActProto msgYYActProto = new MsgYYActProto();
            msgYYActProto.id = mNonPersistenLogicMember.mYYACTJuBaoPeng.ActCfg.actid;
            Singleton<NetworkManager>.GetSingleton().Send(
                NetProto.NET_MSG_C2S.NET_C2SMSG_YY_ACT, msgYYActProto);
        }

        /// <summary>
        /// Holds everything tied to one opening: the activity object and player data, the labels
        /// resolved in Open, the time window, the last result and the running coroutine.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public YYACTJuBaoPeng mYYACTJuBaoPeng = null;

            /// <summary>
            /// Replaced by each success event's payload; its times field selects the current tier.
            /// </summary>
            public NetProto.MsgYYActJuBaoPenPlayerData mMsgYYActJuBaoPenPlayerData = null;

            public UILabel NeedNumLabel;

            public UILabel LastNumLabel;

            public UILabel NowCanGetMax;

            public UILabel mActThroughTime;

            public UILabel ToTalDaysLabel;

            public UILabel DaoJiShiLabel;

            public UILabel TeQuanLabel;

            public System.DateTime TimeBegin;

            public System.DateTime TimeEnd;

            /// <summary>
            /// Written by every Update and read by GetOnClick for the expiry check.
            /// </summary>
            public System.TimeSpan mToTalTimes;

            /// <summary>
            /// Amount from the last success event; -1 until one arrives.
            /// </summary>
            public int mMoney = -1;

            /// <summary>
            /// Handle of the running card coroutine, so Destory can stop it.
            /// </summary>
            public Coroutine mRefresh = null;

            /// <summary>
            /// Stops the card coroutine if one is running, so it can't keep touching the UI after
            /// Close clears it.
            /// </summary>
            public void Destory()
            {
                if (mRefresh != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mRefresh);
                    mRefresh = null;
                }
            }
        }

        /// <summary>
        /// Holds nothing; an instance is created in Init.
        /// </summary>
        private class PersistenLogicMember
        {
        }
    }
}
