/*
 * Drives the result window shown after a daily activity run. It fills the score, time and
 * difficulty labels from server messages, then hands out queued prize chests one at a time before
 * the player can continue. State is split in two: a per-opening holder built in Open and torn down
 * in Close, and a holder created in Init whose prize queue, level and record flag are cleared on
 * every Close. Prizes queued with AddPrize are revealed by Update after a two-second delay.
 * Tapping the chest plays its "Born" animation; Update waits for it to finish and calls
 * PopNextPlayAnimation, whose prize dialog calls back into PlayAnimation to build the next chest.
 * The Continue button appears only once the queue is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Result window module. Init must run before anything else. refresh, refresh1 and AddPrize may
    /// arrive in any order, because Open returns early once the window is open.
    /// </summary>
    public class NELYWinUI : BaseUI
    {
        #region Logic

        /// <summary>
        /// Prefab name handed to UIManager.Create2DUI; every path string below is resolved against
        /// the root of the object it creates.
        /// </summary>
        private string mUIName = "NELYWin";

        private string mFenShu = "CenTer/beMaster/FenShuLabel/FenShu";
        private string mJiangLi = "CenTer/beMaster/JiangLiLabel/JiangLi";

        /// <summary>
        /// Caption node of the clear-time row; refresh picks its text per activity type, while the
        /// Label child under it holds the value.
        /// </summary>
        private string mTongGuanLabel = "CenTer/beMaster/ChengJiDan/TongGuanShiJian";
        private string mTongGuan = "CenTer/beMaster/ChengJiDan/TongGuanShiJian/Label";
        private string mZuiYou = "CenTer/beMaster/ChengJiDan/LiShiZuiYou/Label";
        private string mPingJun = "CenTer/beMaster/ChengJiDan/PingJunTongJi/Label";

        /// <summary>
        /// Record-broken banner; refresh1 makes it visible only when the server reports a new
        /// record.
        /// </summary>
        private string mPoJiLu = "CenTer/PoJiLu";
        private string mPoJiLuLabel = "CenTer/PoJiLu/Label";

        /// <summary>
        /// Continue button. Open hides it, and it is shown again only when the prize queue is found
        /// empty: after the initial delay, on a chest tap, or after the last prize dialog.
        /// </summary>
        private string mJiXu = "CenTer/Continue";
        private string mNandu = "CenTer/NanDu/Label";

        /// <summary>
        /// Chest object. Its tap handler is Pop, its NGUIParticle hosts the 3D chest model, and its
        /// BoxCollider serves as a lock while the opening animation plays.
        /// </summary>
        private string mDaBaoXiang = "CenTer/BaoXiang";
        /// <summary>
        /// Looked up from the window root and switched on by Update once AddPrize has seen a prize
        /// of type 2.
        /// </summary>
        private string mPoJiLuParticle = "Particle";

        private string mTexture = "CenTer/Effect";
        private string mZhanBao = "CenTer/ZhanBao";
        /// <summary>
        /// References and state that live for a single opening of the window; Open builds a fresh
        /// instance, and Close calls Destory on it and drops it.
        /// </summary>
        class NonPersistenLogicMember
        {
            public UILabel JiangLi;

            public UILabel TongGuan;
            public UILabel ZuiYou;
            public UILabel PingJun;
            public UILabel PoJilu;
            public UILabel NanDu;

            public UILabel TongGuanLabel;

            /// <summary>
            /// While false, refresh fills the difficulty label from the player's current activity
            /// level.
            /// </summary>
            public bool kongzhi = false;

            public TexRankNumberUI texNumber;

            public bool mIsPoJiLu = false;

            /// <summary>
            /// Last result message passed to refresh, stored as given.
            /// </summary>
            public NetProto.CCMsgResultDailyActToclinet jieguo=new NetProto.CCMsgResultDailyActToclinet();

            public GameObject mBaoXiangObj;
            public NGUIParticle mGoBaoXiang;
            public Animator mAnimator;

            public UIRoleModelMoudle mWuJiangModel;

            /// <summary>
            /// Seconds of unscaled time before Update first shows the chest or the Continue button.
            /// After that, Update writes -1000 so the "&gt; -100" test stays false for the rest of
            /// this opening.
            /// </summary>
            public float mXianShiTime = 2f;
            /// <summary>
            /// 3D chest model currently attached to the chest particle; replaced by PlayAnimation
            /// and by the delayed branch of Update, released by Destory.
            /// </summary>
            public FxDynamicModel m3DFxDynamicModel;
            /// <summary>
            /// Releases the chest model before Close destroys the UI. It clears the particle parent
            /// link, detaches the model's GameObject from any parent, and removes the model from
            /// FxDyanmcModelManager by ID. It then unhooks the particle's match and drops the
            /// animator so Update stops polling it; the animator is cleared only when the particle
            /// reference exists.
            /// </summary>
            public void Destory()
            {
                if (null != m3DFxDynamicModel)
                {
                    m3DFxDynamicModel.mNGUIParticleParent = null;
                    if (null != m3DFxDynamicModel.mGameObject && null != m3DFxDynamicModel.mGameObject.transform.parent)
                    {
                        m3DFxDynamicModel.mGameObject.transform.parent = null;
                    }
                    FxDyanmcModelManager.Instance().RemoveDynamicModel(m3DFxDynamicModel.mID);
                    m3DFxDynamicModel = null;
                }
                if (null != mGoBaoXiang)
                {
                    mGoBaoXiang.UnHandleMatche();
                    mGoBaoXiang = null;
                    mAnimator = null;
                }
            }
        }
        /// <summary>
        /// State that outlives a single opening: created once in Init, filled by refresh2 and
        /// AddPrize (possibly before Open), and reset in Close.
        /// </summary>
        class PersistenLogicMember
        {
            public NetProto.DailyActivityLevel mHaveJinJieShuJu=NetProto.DailyActivityLevel.E_DAL_NONE;
            /// <summary>
            /// Queue of prizes still to be shown; AddPrize appends to the back and
            /// PopNextPlayAnimation removes from the front.
            /// </summary>
            public NetProto.MsgDailyActPrzie mPrize = new NetProto.MsgDailyActPrzie();

            /// <summary>
            /// Set by AddPrize when any queued prize has type 2; Update then turns on the record
            /// particle.
            /// </summary>
            public bool mHavePoJiLu=false;
        }
        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// BASECONTROLLEREVENT is only listened to while the window is open: Open registers it,
        /// Close unregisters it, and OnEvent handles it.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.BASECONTROLLEREVENT);
        }
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.BASECONTROLLEREVENT);
        }
        private void RegistPersistenEvent()
        {

        }
        private void UnRegistPersistenEvent()
        {

        }
        EventReceiver mEventReceiver;

        #endregion

        #region Interface

        /// <summary>
        /// Creates the persistent holder and the event receiver that Open, AddPrize and refresh2
        /// rely on.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }
        /// <summary>
        /// Leaves an open window alone; Close is what releases the UI and the chest model.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        /// <summary>
        /// Builds the window and its per-opening state. Calling it again while open returns at
        /// once, so refresh and refresh1 can both call it without creating a second window or
        /// counting the entry twice.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            // Fresh per-opening state, so the two-second timer and the label references start over
            // on every opening.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            // Continue stays hidden until the prize queue has been worked through; see Update, Pop
            // and PlayAnimation.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiXu).gameObject.SetActive(false);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiXu).gameObject, UIEventListener.TouchType.kTTDown, new UIEventListener.VoidDelegate[] { JiXu });
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhanBao).gameObject, UIEventListener.TouchType.kTTDown, new UIEventListener.VoidDelegate[] { ZhanBao });
            // When NELYSystemUI.mIsSaoDang is set, the statistics button is hidden, and refresh
            // does not re-show it.
            if (NELYSystemUI.mIsSaoDang)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhanBao).gameObject.SetActive(false);
            }
            // Update runs from here until Close unregisters it.
            RegistUpdate();


            mNonPersistenLogicMember.JiangLi = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJiangLi);

            mNonPersistenLogicMember.PingJun = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mPingJun);
            mNonPersistenLogicMember.TongGuan = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTongGuan);
            mNonPersistenLogicMember.ZuiYou = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZuiYou);
            mNonPersistenLogicMember.PoJilu = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mPoJiLuLabel);
            mNonPersistenLogicMember.NanDu = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNandu);

            mNonPersistenLogicMember.TongGuanLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTongGuanLabel);
            RegistNonPersistenEvent();


            // Counted once per opening because of the early return above.
            PlayState.mainPlayer.Attribute.EnterDailyActCount += 1;

            // Chest taps go to Pop; the chest's NGUIParticle is cached as the host for the 3D
            // chest model.
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaBaoXiang).gameObject, UIEventListener.TouchType.kTTDown, new UIEventListener.VoidDelegate[] { Pop });
            mNonPersistenLogicMember.mBaoXiangObj = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaBaoXiang).gameObject;

            mNonPersistenLogicMember.mGoBaoXiang = mNonPersistenLogicMember.mBaoXiangObj.GetComponent<NGUIParticle>();
          


        }

        public void refreshBaoXiang()
        {

        }

        /// <summary>
        /// Fills the result labels from the server result, opening the window first if needed. The
        /// activity type decides the statistics button, the time format and the caption text.
        /// </summary>
        public void refresh(NetProto.CCMsgResultDailyActToclinet msg, NetProto.DailyActivityType leixing)
        {
            Open();
            // Only E_DAT_DAZHUANG shows the statistics button (unless mIsSaoDang is set) and
            // pushes the mark to DaZhuangBattleUI.
            if (leixing == NetProto.DailyActivityType.E_DAT_DAZHUANG)
            {
   
                if (!NELYSystemUI.mIsSaoDang)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhanBao).gameObject.SetActive(true);
                }
                NewUIModulesManager.GetSingleton().GetUIModules<DaZhuangBattleUI>().refreshFenShu(msg.Mark);
            }

            mNonPersistenLogicMember.jieguo = msg;

            // The bonus score is appended inside an NGUI color tag. For example, Score 120 with
            // ExScore 30 gives "120 [00FF00FF]+30"; with ExScore 0 or less, only "120" is shown.
            if (msg.ExScore > 0)
            {
                mNonPersistenLogicMember.JiangLi.text = msg.Score.ToString()+" [00FF00FF]+"+ msg.ExScore.ToString();
            }
            else
            {
                mNonPersistenLogicMember.JiangLi.text = msg.Score.ToString();
            }

            // The mark is drawn through TexRankNumberUI on the FenShu node rather than as label
            // text.
            mNonPersistenLogicMember.texNumber = new TexRankNumberUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFenShu).gameObject, msg.Mark);

            // Params arrive in thousandths and are shown with two decimals, so 12340 becomes
            // "12.34s". E_DAT_ZHAOCHA gets no "s" suffix, and any other type leaves these three
            // labels untouched.
            switch (leixing)
            {
                case NetProto.DailyActivityType.E_DAT_PAOKU:
                    mNonPersistenLogicMember.ZuiYou.text = (msg.OptimalParam / 1000f).ToString("f2") + "s";
                    mNonPersistenLogicMember.PingJun.text = (msg.AverageParam / 1000f).ToString("f2") + "s";
                    mNonPersistenLogicMember.TongGuan.text = (msg.Param / 1000f).ToString("f2") + "s";
                    mNonPersistenLogicMember.TongGuanLabel.text = StrTable.getStr(100772);
                    break;
                case NetProto.DailyActivityType.E_DAT_DAZHUANG:
                    mNonPersistenLogicMember.ZuiYou.text = (msg.OptimalParam / 1000f).ToString("f2") + "s";
                    mNonPersistenLogicMember.PingJun.text = (msg.AverageParam / 1000f).ToString("f2") + "s";
                    mNonPersistenLogicMember.TongGuan.text = (msg.Param / 1000f).ToString("f2") + "s";
                    mNonPersistenLogicMember.TongGuanLabel.text = StrTable.getStr(100773);

                    break;
                case NetProto.DailyActivityType.E_DAT_ZHAOCHA:
                    mNonPersistenLogicMember.ZuiYou.text = (msg.OptimalParam / 1000f).ToString("f2") + "";
                    mNonPersistenLogicMember.PingJun.text = (msg.AverageParam / 1000f).ToString("f2") + "";
                    mNonPersistenLogicMember.TongGuan.text = (msg.Param / 1000f).ToString("f2") + "";
                    mNonPersistenLogicMember.TongGuanLabel.text = StrTable.getStr(100773);
                    break;
            }

            if (!mNonPersistenLogicMember.kongzhi)
            {
                // CurDailyActLevel is indexed by the activity type's value minus one, so a type
                // valued 2 reads slot 1. E_DAL_NONE shares the normal-level text, and an unlisted
                // level leaves the label empty.
                NetProto.DailyActivityLevel tempType =(NetProto.DailyActivityLevel)PlayState.mainPlayer.Attribute.CurDailyActLevel[(int)leixing - 1];
                string mxian="";
                switch (tempType)
                {
                    case NetProto.DailyActivityLevel.E_DAL_NONE:
                    case NetProto.DailyActivityLevel.E_DAL_NOMRAL:
                        mxian = StrTable.getStr(100743);
                        break;
                    case NetProto.DailyActivityLevel.E_DAL_DIFFICULTY:
                        mxian = StrTable.getStr(100744);
                        break;
                    case NetProto.DailyActivityLevel.E_DAL_NIGHTMARE:
                        mxian = StrTable.getStr(100774);
                        break;
                    case NetProto.DailyActivityLevel.E_DAL_FOUR:
                        mxian = StrTable.getStr(100785);
                        break;
                    case NetProto.DailyActivityLevel.E_DAL_FIVE:
                        mxian = StrTable.getStr(100786);
                        break;
                }
                mNonPersistenLogicMember.NanDu.text = mxian;
            } 
        }

        /// <summary>
        /// Handles the server's record report. When overrecord is set, it marks this opening as a
        /// record, shows the banner and formats the record text with the activity's name; otherwise
        /// it only makes sure the window is open.
        /// </summary>
        public void refresh1(NetProto.MsgDailyActOverRecord msg)
        {

            Open();
            if (msg.overrecord)
            {
                mNonPersistenLogicMember.mIsPoJiLu = true;
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPoJiLu).gameObject, true);
                string mstr="";
                switch (msg.type)
                {
                    case NetProto.DailyActivityType.E_DAT_PAOKU:
                        mstr = StrTable.getStr(100775);
                        break;
                    case NetProto.DailyActivityType.E_DAT_DAZHUANG:
                        mstr = StrTable.getStr(100776);
                        break;
                    case NetProto.DailyActivityType.E_DAT_ZHAOCHA:
                        mstr = StrTable.getStr(100777);
                        break;
                }
                // An unlisted type leaves mstr empty, so the format string is filled with an empty
                // name.
                mNonPersistenLogicMember.PoJilu.text = string.Format(StrTable.getStr(100778), mstr);
            }
        }

        /// <summary>
        /// Only stores the level; Close resets it to E_DAL_NONE.
        /// </summary>
        public void refresh2(NetProto.DailyActivityLevel nandu)
        {
            mPersistenLogicMember.mHaveJinJieShuJu = nandu;
        }

        /// <summary>
        /// Appends the server's prizes to the queue and rescans the whole queue. One type-2 entry
        /// anywhere sets mHavePoJiLu, and nothing here clears it, so it stays set until Close.
        /// </summary>
        public void AddPrize(NetProto.MsgDailyActPrzie prize)
        {
            mPersistenLogicMember.mPrize.onePrize.AddRange(prize.onePrize);

            for (int tempIndex = 0; tempIndex < mPersistenLogicMember.mPrize.onePrize.Count; ++tempIndex)
            {
                if (mPersistenLogicMember.mPrize.onePrize[tempIndex].type == 2)
                {
                    mPersistenLogicMember.mHavePoJiLu = true;
                }
            }
        }
        /// <summary>
        /// Shows battle statistics. In server PVP it asks the server with
        /// NET_CSMsgRequestCombatStatisticsInfo; otherwise it opens ZhanDouTongJiUI directly with
        /// the local BaseController.listBattleTongJi.
        /// </summary>
        private void ZhanBao(GameObject go)
        {
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgRequestCombatStatisticsInfo, null);
            }
            else
            {
                NewUIModulesManager.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.win, BaseController.listBattleTongJi);
            }
        }
        /// <summary>
        /// Continue handler. With mIsSaoDang set, it closes, clears the flag and refreshes
        /// NELYSystemUI. Otherwise it marks NELY as the return source, asks the server to go back
        /// to the main city, and closes.
        /// </summary>
        private void JiXu(GameObject go)
        {
            if (NELYSystemUI.mIsSaoDang)
            {
                Close();
                NELYSystemUI.mIsSaoDang = false;
                NewUIModulesManager.GetSingleton().GetUIModules<NELYSystemUI>().Refresh();
            }
            else
            {
                PlayState.mReturnMainCity = PlayState.returnMainCity.NELY;
                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
                Close();
            }
        }
        private void OnClickClose(GameObject go)
        {
            Close();
        }
        /// <summary>
        /// Acts only when open, so a second call does nothing. It stops Update and events first,
        /// then releases the chest model before the UI holding it is destroyed. Finally it resets
        /// the persistent prize queue, level and record flag so the next opening starts empty.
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
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                mPersistenLogicMember.mHaveJinJieShuJu = NetProto.DailyActivityLevel.E_DAL_NONE;
                mPersistenLogicMember.mPrize.onePrize.Clear();
                mPersistenLogicMember.mHavePoJiLu = false;
            }
        }

        /// <summary>
        /// Acts only while open. It strips every entry with a monster config from the shared
        /// listBattleTongJi and opens ZhanDouTongJiUI with what remains. The index steps back after
        /// each RemoveAt so the element that slid into the freed slot is checked too; for example,
        /// [A(monster), B(monster), C] becomes [C]. Returns false in all cases.
        /// </summary>
        bool OnEvent(Event evt)
        {
            if (mState == UIModulesState.open && evt.GetName() == EEventName.BASECONTROLLEREVENT)
            {
                for (int tempIndex = 0; tempIndex < BaseController.listBattleTongJi.Count; ++tempIndex)
                {
                    if (null != BaseController.listBattleTongJi[tempIndex].mMonsterCfg)
                    {
                        BaseController.listBattleTongJi.RemoveAt(tempIndex);
                        --tempIndex;
                    }
                }
                NewUIModulesManager.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.win, BaseController.listBattleTongJi);
            }
            return false;
        }
        
        /// <summary>
        /// Called from Update when the chest's "Born" animation ends; the queue must hold at least
        /// one entry here. It hides the chest, takes the front prize off the queue, and converts
        /// its award_list into PrizeDialog items. It then opens the dialog with PlayAnimation as
        /// the callback that builds the next chest.
        /// </summary>
        public void PopNextPlayAnimation()
        {
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaBaoXiang).gameObject.SetActive(false);
            NetProto.MsgDailyActOnePrzie tempTemp = mPersistenLogicMember.mPrize.onePrize[0];
            mPersistenLogicMember.mPrize.onePrize.RemoveAt(0);
            NetProto.CCMsgOpenBaoXiang_Ret oBaoXiangListInfo = tempTemp.prize;
            List<PrizeDialog.PrizeItemInfo> mList = new List<PrizeDialog.PrizeItemInfo>();
            for (int j = 0; j < oBaoXiangListInfo.award_list.Count; ++j)
            {
                PrizeDialog.PrizeItemInfo itemInfo = new PrizeDialog.PrizeItemInfo();
                itemInfo.mType = (RewardLibrary.AnyItemType)oBaoXiangListInfo.award_list[j].type;
                itemInfo.mNum = oBaoXiangListInfo.award_list[j].count;
                itemInfo.mID = oBaoXiangListInfo.award_list[j].name;
                mList.Add(itemInfo);
            }
            // The stage checks come after the type check, so a matching stage replaces the type-2
            // caption. A type-2 prize at E_DASS_80 shows the text for 100782, and a prize matching
            // neither keeps an empty caption.
            string str = "";
            if (tempTemp.type == 2)
            {
                str = StrTable.getStr(100779);
            }
            if (tempTemp.stage == NetProto.DailyActivityScroeStage.E_DASS_60)
            {
                str = StrTable.getStr(100780);
            }
            if (tempTemp.stage == NetProto.DailyActivityScroeStage.E_DASS_70)
            {
                str = StrTable.getStr(100781);
            }
            if (tempTemp.stage == NetProto.DailyActivityScroeStage.E_DASS_80)
            {
                str = StrTable.getStr(100782);
            }
            if (tempTemp.stage == NetProto.DailyActivityScroeStage.E_DASS_90)
            {
                str = StrTable.getStr(100783);
            }
            if (tempTemp.stage == NetProto.DailyActivityScroeStage.E_DASS_100)
            {
                str = StrTable.getStr(100784);
            }

            NewUIModulesManager.GetSingleton().GetUIModules<PrizeDialog>().Open(mList, PlayAnimation, false, false, str);
        }

        /// <summary>
        /// Chest tap handler. The collider is switched off first, so further taps are ignored until
        /// Update re-enables it when "Born" finishes. With an empty queue it shows Continue and
        /// returns with the collider still off; otherwise it plays the "Born" skill on the current
        /// chest model.
        /// </summary>
        public void Pop(GameObject go)
        {

            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaBaoXiang).GetComponent<BoxCollider>().enabled = false;
            if (mPersistenLogicMember.mPrize.onePrize.Count <= 0)
            {
                if (!mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiXu).gameObject.activeSelf)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiXu).gameObject.SetActive(true);
                }
                return;
            }

            FxSkillManager.Instance().PlaySkillForMovie("Born", 1, SkillPhaseType.perform, mNonPersistenLogicMember.m3DFxDynamicModel);

        }

        /// <summary>
        /// PrizeDialog callback. With an empty queue it reveals Continue; otherwise it releases the
        /// previous chest model, builds a new one for the next prize and shows the chest again.
        /// </summary>
        public void PlayAnimation()
        {

            if (mPersistenLogicMember.mPrize.onePrize.Count <= 0)
            {
                if (!mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiXu).gameObject.activeSelf)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiXu).gameObject.SetActive(true);
                }
                return;
            }

            // Same teardown as NonPersistenLogicMember.Destory, done here so only one chest model
            // is attached to the particle at a time.
            if (null != mNonPersistenLogicMember.m3DFxDynamicModel)
            {
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleParent = null;
                mNonPersistenLogicMember.m3DFxDynamicModel.mGameObject.transform.parent = null;
                FxDyanmcModelManager.Instance().RemoveDynamicModel(mNonPersistenLogicMember.m3DFxDynamicModel.mID);
                mNonPersistenLogicMember.m3DFxDynamicModel = null;
                mNonPersistenLogicMember.mGoBaoXiang.UnHandleMatche();
            }

            // Type-2 prizes use the Baoxiang_CQ model and all others use Baoxiang_GH. Both are
            // placed identically, 200 units down, turned 180 degrees about Y and scaled by 200,
            // with the values set on the model's match fields and on the particle instance. The
            // Animator cached here is what Update polls for the end of "Born".
            if (mPersistenLogicMember.mPrize.onePrize[0].type == 2)
            {
                mNonPersistenLogicMember.m3DFxDynamicModel =FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang, "Baoxiang_CQ", Vector3.zero, Quaternion.identity, Vector3.one);
                mNonPersistenLogicMember.m3DFxDynamicModel.mIsUIDynamicModel = true;
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleParent = mNonPersistenLogicMember.mGoBaoXiang;
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchPos = new Vector3(0, -200f, 0);
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchRot = Quaternion.Euler(0, -180, 0);
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchScale = new Vector3(200f, 200f, 200f);
                mNonPersistenLogicMember.mGoBaoXiang.HandleMatche(mNonPersistenLogicMember.m3DFxDynamicModel.mGameObject);
                mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localPosition = new Vector3(0, -200f, 0);
                mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localRotation = Quaternion.Euler(0, -180, 0);
                mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localScale = new Vector3(200f, 200f, 200f);
                mNonPersistenLogicMember.mAnimator = mNonPersistenLogicMember.m3DFxDynamicModel.mGameObject.GetComponent<Animator>();
            }
            else
            {
                mNonPersistenLogicMember.m3DFxDynamicModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang, "Baoxiang_GH", Vector3.zero, Quaternion.identity, Vector3.one);
                mNonPersistenLogicMember.m3DFxDynamicModel.mIsUIDynamicModel = true;
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleParent = mNonPersistenLogicMember.mGoBaoXiang;
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchPos = new Vector3(0, -200f, 0);
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchRot = Quaternion.Euler(0, -180, 0);
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchScale = new Vector3(200f, 200f, 200f);
                mNonPersistenLogicMember.mGoBaoXiang.HandleMatche(mNonPersistenLogicMember.m3DFxDynamicModel.mGameObject);
                mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localPosition = new Vector3(0, -200f, 0);
                mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localRotation = Quaternion.Euler(0, -180, 0);
                mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localScale = new Vector3(200f, 200f, 200f);
                mNonPersistenLogicMember.mAnimator = mNonPersistenLogicMember.m3DFxDynamicModel.mGameObject.GetComponent<Animator>();
            }
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaBaoXiang).gameObject.SetActive(true);
        }

        /// <summary>
        /// Per-frame driver with three jobs: a one-shot delay that reveals either Continue or the
        /// first chest, keeping the record particle on, and watching the chest animator to advance
        /// the prize chain.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mNonPersistenLogicMember.mXianShiTime > -100f)
            {
                // Uses unscaled time, so the delay runs at the same pace whatever Time.timeScale
                // is, including zero.
                mNonPersistenLogicMember.mXianShiTime -= Time.unscaledDeltaTime;
                if (mNonPersistenLogicMember.mXianShiTime < 0f)
                {
                    if (mPersistenLogicMember.mPrize.onePrize.Count <= 0)
                    {
                        if (!mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiXu).gameObject.activeSelf)
                        {
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiXu).gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        // A chest that is already active is left as it is, so no second model is
                        // created.
                        if (!mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaBaoXiang).gameObject.activeSelf)
                        {
                            if (mPersistenLogicMember.mPrize.onePrize[0].type == 2)
                            {
                                mNonPersistenLogicMember.m3DFxDynamicModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang, "Baoxiang_CQ", Vector3.zero, Quaternion.identity, Vector3.one);
                                mNonPersistenLogicMember.m3DFxDynamicModel.mIsUIDynamicModel = true;
                                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleParent = mNonPersistenLogicMember.mGoBaoXiang;
                                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchPos = new Vector3(0, -200f, 0);
                                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchRot = Quaternion.Euler(0, -180, 0);
                                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchScale = new Vector3(200f, 200f, 200f);
                                mNonPersistenLogicMember.mGoBaoXiang.HandleMatche(mNonPersistenLogicMember.m3DFxDynamicModel.mGameObject);
                                mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localPosition = new Vector3(0, -200f, 0);
                                mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localRotation = Quaternion.Euler(0, -180, 0);
                                mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localScale = new Vector3(200f, 200f, 200f);
                                mNonPersistenLogicMember.mAnimator = mNonPersistenLogicMember.m3DFxDynamicModel.mGameObject.GetComponent<Animator>();
                            }
                            else
                            {
                                mNonPersistenLogicMember.m3DFxDynamicModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang, "Baoxiang_GH", Vector3.zero, Quaternion.identity, Vector3.one);
                                mNonPersistenLogicMember.m3DFxDynamicModel.mIsUIDynamicModel = true;
                                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleParent = mNonPersistenLogicMember.mGoBaoXiang;
                                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchPos = new Vector3(0, -200f, 0);
                                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchRot = Quaternion.Euler(0, -180, 0);
                                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchScale = new Vector3(200f, 200f, 200f);
                                mNonPersistenLogicMember.mGoBaoXiang.HandleMatche(mNonPersistenLogicMember.m3DFxDynamicModel.mGameObject);
                                mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localPosition = new Vector3(0, -200f, 0);
                                mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localRotation = Quaternion.Euler(0, -180, 0);
                                mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localScale = new Vector3(200f, 200f, 200f);
                                mNonPersistenLogicMember.mAnimator = mNonPersistenLogicMember.m3DFxDynamicModel.mGameObject.GetComponent<Animator>();
                            }
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaBaoXiang).gameObject.SetActive(true);
                        }
                    }
                    // A sentinel below -100, so this block never runs again in this opening.
                    mNonPersistenLogicMember.mXianShiTime = -1000;
                }
            }

            if (mPersistenLogicMember.mHavePoJiLu)
            {
                if (!mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPoJiLuParticle).gameObject.activeSelf)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPoJiLuParticle).gameObject.SetActive(true);
                }
            }
            if (null != mNonPersistenLogicMember && null != mNonPersistenLogicMember.mAnimator)
            {
                AnimatorStateInfo tempInfo = mNonPersistenLogicMember.mAnimator.GetCurrentAnimatorStateInfo(0);
                // A normalizedTime of 1 or more means the "Born" clip has played through once.
                // This advances to the prize dialog and unlocks the chest collider that Pop
                // disabled.
                if (tempInfo.IsName("Born") && tempInfo.normalizedTime >= 1.0f)
                {
                    PopNextPlayAnimation();
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaBaoXiang).GetComponent<BoxCollider>().enabled = true;
                }
            }
            
        }
        #endregion

    }

}
