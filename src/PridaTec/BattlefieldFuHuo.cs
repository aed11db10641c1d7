/*
 * Shows a paid-revive popup for a fallen WuJiang in one of two modes, chosen by the type passed to
 * Open: type 1 reads DuoQiZhanCfg and any other value reads XiaGuXianFengCfg. Open looks up the
 * price for the current revive count, builds the UI, fills the reward line from
 * BattlefieldPublicCfg and starts a countdown. The player either pays through FuHuoOnClick or
 * waits for the countdown to call Finish. Both paths show a full-screen FuHuoScreen overlay, call
 * ReBorn and then Close. The revive count lives in PersistenLogicMember, so it survives Close and
 * grows with each EN_SPEND_RMB_FUHUO event until ClearFuHuoCountDate resets it.
 */
using System;
using ResourceControl;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    class BattlefieldFuHuo : BaseUI
    {
        //--------------ui-------------
        private string mUIName = "BattlefieldFuHuo";

        string mFuHuoSpend = "Diban/FuHuoSpend";
        string mFuHuoTime = "Diban/FuHuoTime";
        string mFuHuoJiangLi = "Diban/FuHuoJiangLi";
        string mFuHuoBtn = "FuHuoBtn";
        string mClose = "Close";

        /// <summary>
        /// Per-session data. Open creates it and Close sets it to null, so it only exists while the
        /// state is open.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public WuJiang wjs;
            public UILabel mFuHuoTimeLabel;
            public UILabel mFuHuoSpendLabel;
            public int mType = 1;//1副本 2挑战

            public void Destory()
            {
            }
        }

        /// <summary>
        /// Created once in Init rather than in Open, so mNowFuHuoCount is kept across Close/Open
        /// cycles.
        /// </summary>
        private class PersistenLogicMember
        {
            /// <summary>
            /// Index into setupCfgList for the next price. It starts at 1, so the first revive
            /// reads element [1], not [0].
            /// </summary>
            public int mNowFuHuoCount = 1;
        }

        /// <summary>
        /// Open sets only the field that matches the mode; Close deletes whichever one is non-null.
        /// </summary>
        public CountDownManager.CountDownWithLabel FuHuoCountDown;
        public CountDownManager.CountDownWithLabel FuHuoCountDownXiaGu;

        /// <summary>
        /// Price of the current revive. Open computes it and FuHuoOnClick compares it against the
        /// sum of mCurRMB and mCurRealRMB. Being static, it is shared by every instance of this
        /// class.
        /// </summary>
        static private int iFuHuoSpend;

        /// <summary>
        /// Overlay shown on revive. Close does not destroy it, so it stays up after the popup
        /// closes; it is only hidden and destroyed when a later revive replaces it.
        /// </summary>
        public UI2DBase mFlashBaseUI;

        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;

        #region Init
        /// <summary>
        /// Subscribed in Open and removed in Close. OnEvent only acts on EN_SPEND_RMB_FUHUO.
        /// </summary>
        void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver.RegisterEvent(EEventName.EN_SPEND_RMB_FUHUO);
        }

        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver.UnregisterEvent(EEventName.EN_SPEND_RMB_FUHUO);
        }

        void RegistPersistenEvent()
        {
        }

        void UnRegistPersistenEvent()
        {
        }
        #endregion

        #region Public

        //1.init
        override public void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            // The receiver is created here and outlives Close, but the events it listens to are
            // only registered between Open and Close.
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        //2. unInit
        override public void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        public void Open(WuJiang wj,int type=1)
        {
            // A second Open while already open is ignored, so the WuJiang, type and price from the
            // first call stay in effect.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.wjs = wj;
            mNonPersistenLogicMember.mType = type;

            // Picks the price list by mode and reads the entry at mNowFuHuoCount, converting it
            // with Convert.ToInt32. For example, after two EN_SPEND_RMB_FUHUO events the count is
            // 3 and element [3] is used. The list must have an entry at that index.
            iFuHuoSpend = System.Convert.ToInt32((type == 1 ? Singleton<DuoQiZhanCfg>.GetSingleton().setupCfgList : Singleton<XiaGuXianFengCfg>.GetSingleton().setupCfgList)[mPersistenLogicMember.mNowFuHuoCount]);

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            mUI2DBase.Show("");

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mClose).gameObject, 1, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnClickClose) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mFuHuoBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(FuHuoOnClick) }, null, null, false);

            mNonPersistenLogicMember.mFuHuoTimeLabel = mUI2DBase.GameObject.transform.FindChild(mFuHuoTime).GetComponent<UILabel>();
            mNonPersistenLogicMember.mFuHuoSpendLabel = mUI2DBase.GameObject.transform.FindChild(mFuHuoSpend).GetComponent<UILabel>();

            mNonPersistenLogicMember.mFuHuoSpendLabel.text = iFuHuoSpend.ToString();

            if (type == 1)
            {
                // The reward line is shown only when the mode's getLotteryOfFuhuo is positive. Its
                // text is still written below even when it is hidden.
                if (Singleton<DuoQiZhanCfg>.GetSingleton().getLotteryOfFuhuo > 0)
                {
                    mUI2DBase.GameObject.transform.FindChild(mFuHuoJiangLi).gameObject.SetActive(true);
                }
                else
                {
                    mUI2DBase.GameObject.transform.FindChild(mFuHuoJiangLi).gameObject.SetActive(false);
                }
                // awardType picks how awardOriName is resolved. With 2 it is treated as a goods
                // key and that item's display name is used; with 3 it is converted to a number and
                // the currency name is looked up. Any other value leaves the label text as the
                // prefab has it.
                if (Singleton<BattlefieldPublicCfg>.GetSingleton().awardType == 2)
                {
                    //临时道具，有attr
                    GoodsPropertyCfg geCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Singleton<BattlefieldPublicCfg>.GetSingleton().awardOriName);
                    mUI2DBase.GameObject.transform.FindChild(mFuHuoJiangLi).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100316), geCfg.mDisplayName,Singleton<DuoQiZhanCfg>.GetSingleton().getLotteryOfFuhuo);
                }
                else if (Singleton<BattlefieldPublicCfg>.GetSingleton().awardType == 3)
                {
                    PublicEnum.MoneyType type1 = Singleton<HuoBiListMgr>.GetSingleton().GetTypeByID(System.Convert.ToInt32(Singleton<BattlefieldPublicCfg>.GetSingleton().awardOriName));
                    HuoBiList hoiBiList = Singleton<HuoBiListMgr>.GetSingleton().GetInfo(type1);
                    mUI2DBase.GameObject.transform.FindChild(mFuHuoJiangLi).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100316), hoiBiList.StrName, Singleton<DuoQiZhanCfg>.GetSingleton().getLotteryOfFuhuo);
                }
                // The countdown runs from fuhuoTime + 1 into the time label and calls Finish when
                // it ends, which revives without the currency check if the player has not paid
                // first.
                FuHuoCountDown = Singleton<CountDownManager>.GetSingleton().CreateCountDownLabel(Singleton<DuoQiZhanCfg>.GetSingleton().fuhuoTime + 1, mNonPersistenLogicMember.mFuHuoTimeLabel, null, Finish, "{0}", 2, false);
            
            }
            else
            {
                if (Singleton<XiaGuXianFengCfg>.GetSingleton().getLotteryOfFuhuo > 0)
                {
                    mUI2DBase.GameObject.transform.FindChild(mFuHuoJiangLi).gameObject.SetActive(true);
                }
                else
                {
                    mUI2DBase.GameObject.transform.FindChild(mFuHuoJiangLi).gameObject.SetActive(false);
                }
                if (Singleton<BattlefieldPublicCfg>.GetSingleton().awardType == 2)
                {
                    //临时道具，有attr
                    GoodsPropertyCfg geCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Singleton<BattlefieldPublicCfg>.GetSingleton().awardOriName);
                    mUI2DBase.GameObject.transform.FindChild(mFuHuoJiangLi).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100316), geCfg.mDisplayName, Singleton<XiaGuXianFengCfg>.GetSingleton().getLotteryOfFuhuo);
                }
                else if (Singleton<BattlefieldPublicCfg>.GetSingleton().awardType == 3)
                {
                    PublicEnum.MoneyType type1 = Singleton<HuoBiListMgr>.GetSingleton().GetTypeByID(System.Convert.ToInt32(Singleton<BattlefieldPublicCfg>.GetSingleton().awardOriName));
                    HuoBiList hoiBiList = Singleton<HuoBiListMgr>.GetSingleton().GetInfo(type1);
                    mUI2DBase.GameObject.transform.FindChild(mFuHuoJiangLi).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100316), hoiBiList.StrName, Singleton<XiaGuXianFengCfg>.GetSingleton().getLotteryOfFuhuo);
                }
                FuHuoCountDownXiaGu = Singleton<CountDownManager>.GetSingleton().CreateCountDownLabel(Singleton<XiaGuXianFengCfg>.GetSingleton().fuhuoTime + 1, mNonPersistenLogicMember.mFuHuoTimeLabel, null, Finish, "{0}", 2, false);
 
            }
            // The state is set to open before events are registered and OpenPost runs, because
            // Finish and Close both test it.
            mState = UIModulesState.open;

            RegistNonPersistenEvent();

            OpenPost();
        }

        //2.close
        override public void Close()
        {
            // Teardown happens only when the state is open, so a second call to Close does
            // nothing.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent(); 

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                
                // Deleting the countdown here keeps Finish from firing after a paid revive. Finish
                // also returns early if the state is not open.
                if (FuHuoCountDown != null)
                {
                    Singleton<CountDownManager>.GetSingleton().Delete(FuHuoCountDown);
                    FuHuoCountDown = null;
                }
                if (FuHuoCountDownXiaGu != null)
                {
                    Singleton<CountDownManager>.GetSingleton().Delete(FuHuoCountDownXiaGu);
                    FuHuoCountDownXiaGu = null;
                }

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);

                mUI2DBase = null;

                mState = UIModulesState.close;
                ClosePost("");
            }
        }
        #endregion

        #region private
        /// <summary>
        /// Counts paid revives: each EN_SPEND_RMB_FUHUO raises the index used for the next price.
        /// False is returned for every event.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName evtName = evt.GetName();

            if (evtName == EEventName.EN_SPEND_RMB_FUHUO)
            {
                mPersistenLogicMember.mNowFuHuoCount++;
            }
            return false;
        }
        public override void Update(float deltaTime)
        {

        }

        void OnClickClose(GameObject go)
        {
            // Only deactivates the UI object. The state stays open and the countdown keeps
            // running, so Finish can still revive and close later.
            mUI2DBase.GameObject.SetActive(false);
        }

        void FuHuoOnClick(GameObject go)
        {
            // Nothing here deducts the price. The revive count only rises when an
            // EN_SPEND_RMB_FUHUO event arrives.
            if ((PlayState.mainPlayer.Attribute.mCurRMB + PlayState.mainPlayer.Attribute.mCurRealRMB >= iFuHuoSpend))
            {
                if (mFlashBaseUI != null)
                {
                    mFlashBaseUI.Hide();
                    Singleton<UIManager>.GetSingleton().Destory2DUI(mFlashBaseUI);
                    mFlashBaseUI = null;
                }
                if (mNonPersistenLogicMember.mType == 1)
                {
                    mFlashBaseUI = Singleton<UIManager>.GetSingleton().Create2DUI("FuHuoScreen", UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.InValid);
                }
                else
                {
                    mFlashBaseUI = Singleton<UIManager>.GetSingleton().Create2DUI("FuHuoScreen1", UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.InValid);
                }
                mFlashBaseUI.Show("");

                // ReBorn runs before Close, while mNonPersistenLogicMember is still set, because
                // Close nulls it.
                mNonPersistenLogicMember.wjs.ReBorn();
                Close();
            }
            else
            {
                // When the sum is short, a short prompt event carrying StrTable entry 100317 under
                // key MSG is posted and the popup stays open.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100317));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }

        void Finish()
        {
            // Guards against a countdown callback that arrives after Close, when
            // mNonPersistenLogicMember is already null.
            if (UIModulesState.open != mState)
            {
                return;
            }

            if (mFlashBaseUI != null)
            {
                mFlashBaseUI.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mFlashBaseUI);
                mFlashBaseUI = null;
            }

            if (mNonPersistenLogicMember.mType == 1)
            {
                mFlashBaseUI = Singleton<UIManager>.GetSingleton().Create2DUI("FuHuoScreen", UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.InValid);
            }
            else
            {
                mFlashBaseUI = Singleton<UIManager>.GetSingleton().Create2DUI("FuHuoScreen1", UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.InValid);
            }
            mFlashBaseUI.Show("");
            mNonPersistenLogicMember.wjs.ReBorn();
            Close();
        }
        
        /// <summary>
        /// Resets the price index to 1 so the next Open charges the first tier again. It does not
        /// touch the static iFuHuoSpend or the label of a popup that is already open.
        /// </summary>
        public void ClearFuHuoCountDate()
        {
            mPersistenLogicMember.mNowFuHuoCount = 1;
        }
        #endregion
    }
}
