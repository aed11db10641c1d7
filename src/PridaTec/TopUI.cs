/*
 * Drives the top bar: a back button and page title on the left, and on the right up to four
 * currency slots, a clock and a network-latency readout. Init registers currency-change events,
 * and Open builds the 2D UI, caches per-open widget references and binds the buy buttons and hover
 * tips; Close tears these down again. Pages call RegisterBackEvent when they show and
 * UnRegisterBackEvent when they leave, pushing and popping BackEvent snapshots whose top entry
 * sets the back handler, title, layout and shown currencies. Currency events flow through OnEvent
 * into updateALL, which picks the slot by its position in JiLuShowWhat, formats the value with
 * GetZhuanhuan and flashes the label.
 */
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Lifecycle runs Init, then Open and Close any number of times, then UnInit; mState records
    /// which of these ran last, and most public methods do nothing unless it is open.
    /// </summary>
    public class TopUI : BaseUI
    {
        /// <summary>
        /// Prefab name passed to UIManager.Create2DUI. The other string fields are child paths
        /// under that prefab's root, resolved through GetComponent or GetTransform each time they
        /// are used rather than cached.
        /// </summary>
        private string mUIName = "Top";
        /// <summary>
        /// Child toggled by SetZhuDang and clicked through ZhuDangOnClick; RegisterBackEvent
        /// records whether it is active in each BackEvent.
        /// </summary>
        private string mZhuDang = "ZhuDang";

        /// <summary>
        /// Back button whose onClick is replaced with the top BackEvent's cmd; ReturnDaTingUI and
        /// ReturnToWhat invoke that onClick directly to step back through pages.
        /// </summary>
        private string mBackBtn = "Left/Back";
        /// <summary>
        /// Label showing the current page's title, blanked for the lobby, login and avatar views.
        /// </summary>
        private string mLeftViewLabel = "Left/Text";

        /// <summary>
        /// Background shown or hidden per view, and also made visible through VisableByRot only
        /// when the top entry has a back command.
        /// </summary>
        private string mBacGround = "Ground";

        /// <summary>
        /// Container of the four currency slots, clock and latency; its UIWidget anchors are
        /// rewritten for the lobby and for views that fall into RegisterBackEvent's default branch.
        /// </summary>
        private string mRight = "Right";

        /// <summary>
        /// Each slot has a root, an Icon sprite and a Value label. The slot names do not fix which
        /// currency appears there: the position in JiLuShowWhat does, with 0 to HongZuan, 1 to
        /// LanZuan, 2 to TiLi and 3 to JinBi.
        /// </summary>
        private string mJinBi = "Right/JinBi";
        private string mJinBiIcon = "Right/JinBi/Icon";
        private string mJinBiCount = "Right/JinBi/Value";

        private string mTiLi = "Right/TiLi";
        private string mTiLiIcon = "Right/TiLi/Icon";
        private string mTiLiCount = "Right/TiLi/Value";

        private string mHongZuan = "Right/HongZuan";
        private string mHongZuanIcon = "Right/HongZuan/Icon";
        private string mHongZuanCount = "Right/HongZuan/Value";

        private string mLanZuan = "Right/LanZuan";
        private string mLanZuanIcon = "Right/LanZuan/Icon";
        private string mLanZuanCount = "Right/LanZuan/Value";

        /// <summary>
        /// The clock and latency widgets exist twice, under Right and under KaZhu, and
        /// updateNowTime and updateDelay write both copies.
        /// </summary>
        private string mNowTime = "Right/Time/Value";
        private string mWiff = "Right/Wiff";
        private string mNowDelay = "Right/Wiff/Value";

        private string mNowTime1 = "KaZhu/Time/Value";
        private string mWiff1 = "KaZhu/Wiff";
        private string mNowDelay1 = "KaZhu/Wiff/Value";
        //粒子
        private string mParticleJB = "Right/JinBi/ParticleJB";
        /// <summary>
        /// NGUIParticle holders, one per slot, filled by SetIconAndEffect with the effect GetEffect
        /// returns for that slot's currency.
        /// </summary>
        private string mParticleJL = "Right/TiLi/ParticleJL";
        private string mParticleHBS = "Right/HongZuan/ParticleHBS";
        private string mParticleLBS = "Right/LanZuan/ParticleLBS";
        private string mKaZhu = "KaZhu";


        /// <summary>
        /// Widget references that live for a single Open; Open creates a fresh instance and Close
        /// drops it, so any method reading these fields must only run while the UI is open.
        /// </summary>
        class NonPersistenLogicMember
        {
            public UILabel JinBiLabel;
            public UILabel TiLiLabel;
            public UILabel HongZuanLabel;
            public UILabel LanZuanLabel;
            public UILabel NowTime;
            public UILabel NowDelay;
            public UISprite Wiff;

            public UILabel NowTime1;
            public UILabel NowDelay1;
            public UISprite Wiff1;
            /// <summary>
            /// Each TweenScale sits on the same GameObject as a slot's Value label, so the flash
            /// code reaches the label's colour through the tween's gameObject.
            /// </summary>
            public TweenScale mRMBScale;
            public TweenScale mJingBiScale;
            public TweenScale mRealRMBScale;
            public TweenScale mTiLiScale;
            /// <summary>
            /// Maps each slot's Add button to the currency currently shown in that slot. updateALL
            /// writes entries, RegisterBackEvent and UnRegisterBackEvent clear it before refilling,
            /// and OnCurrencyOfType and TipsTypeOnclick read it to decide what to open or explain.
            /// </summary>
            public Dictionary<GameObject, PublicEnum.MoneyType> Link = new Dictionary<GameObject, PublicEnum.MoneyType>();
            public void Destory()
            {
                Link.Clear();
            }
        }
        /// <summary>
        /// Null outside Open/Close; Update, updateALL, the Tiao callbacks and the button handlers
        /// dereference it directly.
        /// </summary>
        NonPersistenLogicMember mNonPersistenLogicMember;

        class PersistenLogicMember
        {

        }

        /// <summary>
        /// Created in Init and holds no data.
        /// </summary>
        PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Created in Init with OnEvent as the handler; UnInit nulls it, so Init must run again
        /// before Open can register the region-change events.
        /// </summary>
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Per-slot flags that make the first write after Open skip the colour flash and tween. Any
        /// updateALL call that does not animate clears its slot's flag, including the silent calls
        /// made with usescale false.
        /// </summary>
        bool mFirstUpdateRMB = true;
        bool mFirstUpdateJingBi = true;
        bool mFirstUpdateTiLi = true;
        bool mFirstUpdateRealRMB = true;



        /// <summary>
        /// The region-change events are registered only while open because their handler reads
        /// mUI2DBase, which exists only between Open and Close.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_CHANGE_REGION_RET);
            mEventReceiver.RegisterEvent(EEventName.EN_CHANGE_REGION_RET_ForClient);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_CHANGE_REGION_RET);
            mEventReceiver.UnregisterEvent(EEventName.EN_CHANGE_REGION_RET_ForClient);
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }
        /// <summary>
        /// Registers the currency and attribute events for the module's whole lifetime, so values
        /// keep flowing to updateALL even though updateALL ignores them while closed.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_VP_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_RMB_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_REALRMB_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JINCUI_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_XINGCHEN_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_XINGLING_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JJCHUOBI_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_FUWEN);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JINGHUA_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_DailyActScore); // 日常活动分数
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_GONGHUIBI_UPDATE);    //公会币更新


            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_BATTLETODAY_PRIZE);    //  兑换个数
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Unregisters the same event set as Init and drops the receiver; after this, Open would
        /// fail at RegistNonPersistenEvent until Init runs again.
        /// </summary>
        public override void UnInit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_VP_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_RMB_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_REALRMB_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINCUI_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_FUWEN);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINGHUA_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_XINGCHEN_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_XINGLING_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JJCHUOBI_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_DailyActScore); // 日常活动分数
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_GONGHUIBI_UPDATE);

            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_BATTLETODAY_PRIZE);
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }


        /// <summary>
        /// Shows or hides the ZhuDang child; ignored unless open, because the child is looked up
        /// through mUI2DBase.
        /// </summary>
        public void SetZhuDang(bool what = false)
        {
            if (mState == UIModulesState.open)
            {
                if (what)
                {
                    mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mZhuDang).gameObject.SetActive(true);
                }
                else
                {
                    mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mZhuDang).gameObject.SetActive(false);
                }
            }
        }
        #region 转换
        /// <summary>
        /// Shortens a count for the narrow slot labels. Values of a million or more become "M" with
        /// at most one decimal, values of 10,000 up to a million become whole "K", and anything
        /// below 10,000, including zero and negatives, is printed in full.
        /// </summary>
        public static string GetZhuanhuan(int shuliang)
        {
            // A million and a thousand are the two divisors; division happens in float, so very
            // large counts lose low digits before formatting, which the truncation hides anyway.
            int zhuan = 1000 * 1000;
            int qian = 1000;
            float yi = (float)shuliang / zhuan ;     //E:千万级  M:百万级，9，10 Rule
            if ( yi >= 10)
            {
                // At 10M or more the number is rounded to one decimal and the last two characters,
                // the separator and decimal, are cut. For example, 12,345,678 gives 12.345678,
                // then "12.3", then "12", so the result is "12M".
                return string.Format("{0}M", yi.ToString("0.0").Substring(0, yi.ToString("0.0").Length - 2));
            }
            if (yi >=1 && yi < 10)
            {
                // Between 1M and 10M the number is rounded to two decimals and only the last digit
                // is cut, leaving one decimal. For example, 3,456,789 gives 3.456789, then "3.46",
                // then "3.4", so the result is "3.4M".
                return string.Format("{0}M", yi.ToString("0.00").Substring(0, yi.ToString("0.00").Length - 1));
            }
            if (yi < 1)
            {
                float wan = (float)shuliang / qian;
                if (wan >= 10)
                {
                    // From 10,000 up to 1M the thousands are rounded to one decimal and the
                    // decimal is cut. For example, 45,678 gives 45.678, then "45.7", then "45", so
                    // the result is "45K".
                    return  string.Format("{0}K", wan.ToString("0.0").Substring(0, wan.ToString("0.0").Length - 2));
                }
                else if (wan >= 1 && wan < 10)
                {
                    // Values from 1,000 to 9,999 stay exact, for example "5678", since they still
                    // fit the label.
                    return shuliang.ToString();

                }
                else if (wan < 1)
                {
                    return  shuliang.ToString();
                }
            }

            return shuliang.ToString();
        }
        #endregion

        /// <summary>
        /// A repeated Open while already open returns early, so the UI is never created twice. Open
        /// must follow Init.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            // Enables the per-frame Update calls for this module; Close disables them with
            // UnRegistUpdate.
            RegistUpdate();
            // Re-arms the first-update flags so values written on this Open appear without a
            // colour flash.
            mFirstUpdateRMB = true;
            mFirstUpdateJingBi = true;
            mFirstUpdateTiLi = true;
            mFirstUpdateRealRMB = true;
            mNonPersistenLogicMember = new NonPersistenLogicMember();



            // Creates the top bar at depth level 1900 with scene interaction marked invalid; the
            // result is owned here until Close passes it to Destory2DUI.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.InValid);
            mUI2DBase.Show(string.Empty);

            // The state must be open before the updateALL and updateNowTime calls below, since
            // both return immediately otherwise.
            mState = UIModulesState.open;

            // Caches the Value labels and clock/latency widgets once per Open so updateALL,
            // updateNowTime and the Tiao callbacks avoid repeated path lookups.
            mNonPersistenLogicMember.JinBiLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJinBiCount);
            mNonPersistenLogicMember.HongZuanLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mHongZuanCount);
            mNonPersistenLogicMember.LanZuanLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLanZuanCount);
            mNonPersistenLogicMember.TiLiLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTiLiCount);
            // The tweens come from the same Value objects as the labels: LanZuan drives mRMBScale,
            // JinBi mJingBiScale, HongZuan mRealRMBScale and TiLi mTiLiScale, which matches
            // updateALL's slot order 1, 3, 0 and 2.
            mNonPersistenLogicMember.mRMBScale = mUI2DBase.GetComponent<TweenScale>(mUI2DBase.GameObject.transform, mLanZuanCount);
            mNonPersistenLogicMember.mJingBiScale = mUI2DBase.GetComponent<TweenScale>(mUI2DBase.GameObject.transform, mJinBiCount);
            mNonPersistenLogicMember.mRealRMBScale = mUI2DBase.GetComponent<TweenScale>(mUI2DBase.GameObject.transform, mHongZuanCount);
            mNonPersistenLogicMember.mTiLiScale = mUI2DBase.GetComponent<TweenScale>(mUI2DBase.GameObject.transform, mTiLiCount);
            mNonPersistenLogicMember.NowTime = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowTime);
            mNonPersistenLogicMember.NowDelay = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay);

            mNonPersistenLogicMember.Wiff = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mWiff);
            mNonPersistenLogicMember.NowTime1 = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowTime1);
            mNonPersistenLogicMember.NowDelay1 = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay1);
            mNonPersistenLogicMember.Wiff1 = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mWiff1);

            // Each slot's Add button opens the buy page for whatever currency Link maps it to,
            // through OnCurrencyOfType.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mTiLi + "/Add").gameObject,
               (int)UIButtonDelayMgr.enumType.Click, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnCurrencyOfType) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mHongZuan + "/Add").gameObject,
               (int)UIButtonDelayMgr.enumType.Click, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnCurrencyOfType) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mLanZuan + "/Add").gameObject,
              (int)UIButtonDelayMgr.enumType.Click, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnCurrencyOfType) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mJinBi + "/Add").gameObject,
               (int)UIButtonDelayMgr.enumType.Click, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnCurrencyOfType) }, null, null, false);

            // Each slot root is bound with the Timer type and a bool delegate, so TipsTypeOnclick
            // receives true to show the tooltip and false to close it.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiLi).gameObject,
              (int)UIButtonDelayMgr.enumType.Timer, null, new UIEventListener.BoolDelegate[] { new UIEventListener.BoolDelegate(TipsTypeOnclick) }, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHongZuan).gameObject,
              (int)UIButtonDelayMgr.enumType.Timer, null, new UIEventListener.BoolDelegate[] { new UIEventListener.BoolDelegate(TipsTypeOnclick) }, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLanZuan).gameObject,
              (int)UIButtonDelayMgr.enumType.Timer, null, new UIEventListener.BoolDelegate[] { new UIEventListener.BoolDelegate(TipsTypeOnclick) }, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJinBi).gameObject,
              (int)UIButtonDelayMgr.enumType.Timer, null, new UIEventListener.BoolDelegate[] { new UIEventListener.BoolDelegate(TipsTypeOnclick) }, null, false);
            // The ZhuDang child forwards clicks as an EN_TOP_ZHUDANG_ONCLICK event.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mZhuDang).gameObject,
                 (int)UIButtonDelayMgr.enumType.Click, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(ZhuDangOnClick) }, null, null, false);




            // A temporary three-entry list lets the silent updateALL calls below fill slots 0 to 2
            // with blue diamond, red diamond and gold before any page registers. The order of that
            // list, not the call order, decides the slot.
            JiLuShowWhat = new List<PublicEnum.MoneyType>()
            {
                PublicEnum.MoneyType.MT_BlueDiamond,
                PublicEnum.MoneyType.MT_RedDiamond,
                PublicEnum.MoneyType.MT_JinBi,
            };

            // With usescale false these writes skip animation and clear the first-update flags for
            // slots 0, 1 and 2; slot 3's flag stays armed until its first write.
            updateALL(PublicEnum.MoneyType.MT_JinBi, false, true);
            updateALL(PublicEnum.MoneyType.MT_RedDiamond, false, true);
            updateALL(PublicEnum.MoneyType.MT_BlueDiamond, false, true);

            // Emptied so that currency events are ignored until a page's RegisterBackEvent
            // installs the real list.
            JiLuShowWhat.Clear();
            // Fills the clock immediately rather than waiting for Update to see a minute change.
            updateNowTime(CommonUtils.TimeNow.Hour, CommonUtils.TimeNow.Minute);
            RegistNonPersistenEvent();
        }

        /// <summary>
        /// Does nothing unless open. It unregisters the frame and region events, drops the per-open
        /// references and destroys the 2D UI. The back stack and JiLuShowWhat are not touched here.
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
        /// Currencies currently shown, in slot order. Index 0 is HongZuan, 1 is LanZuan, 2 is TiLi
        /// and 3 is JinBi. It is replaced by RegisterBackEvent and UnRegisterBackEvent, and
        /// updateALL searches it.
        /// </summary>
        public List<PublicEnum.MoneyType> JiLuShowWhat;
        /// <summary>
        /// Maps each currency event to its MoneyType and calls updateALL with animation on. The
        /// event's "info" parameter picks green for "up" and red for anything else, including a
        /// missing value.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName eEvent = evt.GetName();
            switch (eEvent)
            {
                case EEventName.EN_MAINPLAYER_VP_UPDATE:
                    {
                        bool what = ((string)evt.GetParam("info") == "up");
                        updateALL(PublicEnum.MoneyType.MT_TILI, true, what);
                        // A stamina change also asks BuyTiLiUI to reset its timer, whether or not
                        // the top bar is open.
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuyTiLiUI>().ResetTime();
                    }
                    break;
                case EEventName.EN_MAINPLAYER_JINBI_UPDATE:
                    {
                        bool what = ((string)evt.GetParam("info") == "up");
                        updateALL(PublicEnum.MoneyType.MT_JinBi, true, what);
                    }
                    break;
                case EEventName.EN_MAINPLAYER_RMB_UPDATE:
                    {
                        bool what = ((string)evt.GetParam("info") == "up");
                        updateALL(PublicEnum.MoneyType.MT_BlueDiamond, true, what);
                    }
                    break;
                case EEventName.EN_MAINPLAYER_REALRMB_UPDATE:
                    {
                        bool what = ((string)evt.GetParam("info") == "up");
                        updateALL(PublicEnum.MoneyType.MT_RedDiamond, true, what);
                    }
                    break;
                case EEventName.EN_MAINPLAYER_JINCUI_UPDATE:
                    {
                        bool what = ((string)evt.GetParam("info") == "up");
                        updateALL(PublicEnum.MoneyType.MT_MLJC, true, what);
                    }
                    break;
                case EEventName.EN_MAINPLAYER_JINGHUA_UPDATE:
                    {
                        bool what = ((string)evt.GetParam("info") == "up");
                        updateALL(PublicEnum.MoneyType.MT_FWJINGHUA, true, what);
                    }
                    break;
                case EEventName.EN_MAINPLAYER_XINGCHEN_UPDATE:
                    {
                        bool what = ((string)evt.GetParam("info") == "up");
                        updateALL(PublicEnum.MoneyType.MT_XINGCHEN, true, what);
                    }
                    break;
                case EEventName.EN_MAINPLAYER_XINGLING_UPDATE:
                    {
                        bool what = ((string)evt.GetParam("info") == "up");
                        updateALL(PublicEnum.MoneyType.MT_TIANFUDIAN, true, what);
                    }
                    break;
                case EEventName.EN_MAINPLAYER_JJCHUOBI_UPDATE:
                    {
                        bool what = ((string)evt.GetParam("info") == "up");
                        updateALL(PublicEnum.MoneyType.MT_JJCBi, true, what);
                    }
                    break;
                case EEventName.EN_UPDATE_FUWEN:
                    {
                        bool what = ((string)evt.GetParam("info") == "up");
                        updateALL(PublicEnum.MoneyType.MT_FWPOW, true, what);
                    }
                    break;
                case EEventName.EN_UPDATE_DailyActScore:    // 日常活动积分
                    {
                        bool what = ((string)evt.GetParam("info") == "up");
                        updateALL(PublicEnum.MoneyType.MT_NIERBi, true, what);
                    }
                    break;
                case EEventName.EN_MAINPLAYER_GONGHUIBI_UPDATE:
                    {
                        bool what = ((string)evt.GetParam("info") == "up");
                        updateALL(PublicEnum.MoneyType.MT_UNIONBI, true, what);
                    }
                    break;

                // A region change ends any guide step tied to the back button's instance id; this
                // reads mUI2DBase, which is why these two events are registered only while open.
                case EEventName.EN_CHANGE_REGION_RET:
                    {
                        //强制退出GUIDE层
                        GuideUI.Instance().GuideEnd(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBackBtn).gameObject.GetInstanceID());
                    }
                    break;
                case EEventName.EN_CHANGE_REGION_RET_ForClient:
                    {
                        //强制退出GUIDE层
                        GuideUI.Instance().GuideEnd(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBackBtn).gameObject.GetInstanceID());
                    }
                    break;



                case EEventName.EN_MAINPLAYER_BATTLETODAY_PRIZE:  // 兑换
                    {
                        bool what = ((string)evt.GetParam("info") == "up");
                        updateALL(PublicEnum.MoneyType.MT_BattlePrize, true, what);
                    }
                    break;

                default:
                    break;
            }
            // Returns false for every event, including handled ones.
            return false;
        }



        /// <summary>
        /// Refreshes the slot showing SUM. It finds SUM's index in JiLuShowWhat, which selects the
        /// label, tween, first-update flag and Add button for that position. A currency not in the
        /// list, or any call while closed, changes nothing.
        /// </summary>
        public void updateALL(PublicEnum.MoneyType SUM, bool usescale = true, bool up = true)
        {
            if (mState == UIModulesState.open)
            {

                // The search does not stop at the first match, so a currency listed twice would
                // update both of its slots.
                for (int i = 0; i < JiLuShowWhat.Count; i++)
                {
                    if (SUM == JiLuShowWhat[i])
                    {
                        if (i == 0)
                        {

                            // The flash plays only when animation is requested and this slot has
                            // been written before since Open. Otherwise the else branch just
                            // clears the flag, so the next animated write will flash.
                            if (!mFirstUpdateRealRMB && usescale)
                            {
                                if (up)
                                {
                                    mNonPersistenLogicMember.mRealRMBScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.green;
                                }
                                else
                                {
                                    mNonPersistenLogicMember.mRealRMBScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.red;
                                }

                                // Restarts the tween from its start and adds Tiao1 to onFinished,
                                // which turns the label white again when the tween ends; Update
                                // also forces white after two seconds.
                                mNonPersistenLogicMember.mRealRMBScale.ResetToBeginning();
                                mNonPersistenLogicMember.mRealRMBScale.PlayForward();
                                mNonPersistenLogicMember.mRealRMBScale.onFinished.Add(new EventDelegate(Tiao1));
                            }
                            else
                            {
                                mFirstUpdateRealRMB = false;
                            }
                            // GetValue returns -1 for currencies it does not know, and that -1
                            // would be shown as is.
                            int CurLoginWelfareDay = GetValue(SUM);
                            string what = GetZhuanhuan(CurLoginWelfareDay);
                            mNonPersistenLogicMember.HongZuanLabel.text = what;
                            // Records which currency this slot's Add button stands for, so clicks
                            // and hover tips act on the currency shown rather than the slot's
                            // name.
                            mNonPersistenLogicMember.Link[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHongZuan + "/Add").gameObject] = SUM;
                            // Stamina is shown as current/limit instead of the shortened form. The
                            // current value is coloured with the first colour tag only when it
                            // exceeds GlobalSetup's limit; for example, with a limit of 120 and
                            // 130 stamina the text reads "[03B6FAFF]130[FFFFFF]/120".
                            if (SUM == PublicEnum.MoneyType.MT_TILI)
                            {
                                string color = "";
                                if (CurLoginWelfareDay > Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit)
                                {
                                    color = "[03B6FAFF]";
                                }
                                else
                                {
                                    color = "[FFFFFF]";
                                }
                                mNonPersistenLogicMember.HongZuanLabel.text = color + CurLoginWelfareDay.ToString() + "[FFFFFF]" + "/" + Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit.ToString();
                            }

                        }

                        // Slot 1 repeats the same steps with the LanZuan label, mRMBScale,
                        // mFirstUpdateRMB and Tiao2.
                        if (i == 1)
                        {

                            if (!mFirstUpdateRMB && usescale)
                            {
                                if (up)
                                {
                                    mNonPersistenLogicMember.mRMBScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.green;
                                }
                                else
                                {
                                    mNonPersistenLogicMember.mRMBScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.red;
                                }
                                mNonPersistenLogicMember.mRMBScale.ResetToBeginning();
                                mNonPersistenLogicMember.mRMBScale.PlayForward();
                                mNonPersistenLogicMember.mRMBScale.onFinished.Add(new EventDelegate(Tiao2));
                            }
                            else
                            {
                                mFirstUpdateRMB = false;
                            }
                            int CurLoginWelfareDay = GetValue(SUM);
                            string what = GetZhuanhuan(CurLoginWelfareDay);
                            mNonPersistenLogicMember.LanZuanLabel.text = what;


                            mNonPersistenLogicMember.Link[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLanZuan + "/Add").gameObject] = SUM;
                            if (SUM == PublicEnum.MoneyType.MT_TILI)
                            {
                                string color = "";
                                if (CurLoginWelfareDay > Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit)
                                {
                                    color = "[03B6FAFF]";
                                }
                                else
                                {
                                    color = "[FFFFFF]";
                                }
                                mNonPersistenLogicMember.LanZuanLabel.text = color + CurLoginWelfareDay.ToString() + "[FFFFFF]" + "/" + Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit.ToString();
                            }
                        }

                        // Slot 2 uses the TiLi label with mTiLiScale, mFirstUpdateTiLi and Tiao4.
                        if (i == 2)
                        {

                            if (!mFirstUpdateTiLi && usescale)
                            {
                                if (up)
                                {
                                    mNonPersistenLogicMember.mTiLiScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.green;
                                }
                                else
                                {
                                    mNonPersistenLogicMember.mTiLiScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.red;
                                }
                                mNonPersistenLogicMember.mTiLiScale.ResetToBeginning();
                                mNonPersistenLogicMember.mTiLiScale.PlayForward();
                                mNonPersistenLogicMember.mTiLiScale.onFinished.Add(new EventDelegate(Tiao4));
                            }
                            else
                            {
                                mFirstUpdateTiLi = false;
                            }
                            int CurLoginWelfareDay = GetValue(SUM);
                            string what = GetZhuanhuan(CurLoginWelfareDay);
                            mNonPersistenLogicMember.TiLiLabel.text = what;


                            mNonPersistenLogicMember.Link[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiLi + "/Add").gameObject] = SUM;
                            if (SUM == PublicEnum.MoneyType.MT_TILI)
                            {
                                string color = "";
                                if (CurLoginWelfareDay > Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit)
                                {
                                    color = "[03B6FAFF]";
                                }
                                else
                                {
                                    color = "[FFFFFF]";
                                }
                                mNonPersistenLogicMember.TiLiLabel.text = color + CurLoginWelfareDay.ToString() + "[FFFFFF]" + "/" + Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit.ToString();
                            }
                        }

                        // Slot 3 uses the JinBi label with mJingBiScale, mFirstUpdateJingBi and
                        // Tiao3.
                        if (i == 3)
                        {

                            if (!mFirstUpdateJingBi && usescale)
                            {
                                if (up)
                                {
                                    mNonPersistenLogicMember.mJingBiScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.green;
                                }
                                else
                                {
                                    mNonPersistenLogicMember.mJingBiScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.red;
                                }
                                mNonPersistenLogicMember.mJingBiScale.ResetToBeginning();
                                mNonPersistenLogicMember.mJingBiScale.PlayForward();
                                mNonPersistenLogicMember.mJingBiScale.onFinished.Add(new EventDelegate(Tiao3));
                            }
                            else
                            {
                                mFirstUpdateJingBi = false;
                            }

                            int CurLoginWelfareDay = GetValue(SUM);
                            string what = GetZhuanhuan(CurLoginWelfareDay);
                            mNonPersistenLogicMember.JinBiLabel.text = what;


                            mNonPersistenLogicMember.Link[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJinBi + "/Add").gameObject] = SUM;
                            if (SUM == PublicEnum.MoneyType.MT_TILI)
                            {
                                string color = "";
                                if (CurLoginWelfareDay > Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit)
                                {
                                    color = "[03B6FAFF]";
                                }
                                else
                                {
                                    color = "[FFFFFF]";
                                }
                                mNonPersistenLogicMember.JinBiLabel.text = color + CurLoginWelfareDay.ToString() + "[FFFFFF]" + "/" + Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit.ToString();
                            }
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Writes HH:MM to both clock labels, zero-padding each part; for example, 9 and 5 give
        /// "09:05". Does nothing when closed.
        /// </summary>
        public void updateNowTime(int hour, int minuete)
        {
            if (mState == UIModulesState.open)
            {
                string hourStr = hour.ToString().PadLeft(2, '0');
                string minuteteStr = minuete.ToString().PadLeft(2, '0');
                mNonPersistenLogicMember.NowTime.text = hourStr + ":" + minuteteStr;
                mNonPersistenLogicMember.NowTime1.text = hourStr + ":" + minuteteStr;
            }
        }

        public enum delaytype
        {
            good,
            normal,
            bad,
        }
        /// <summary>
        /// Runs every two seconds from Update and classifies NetworkManager.mDelay into three
        /// bands. Below 200 it shows wifi01 with a green tag, from 200 to 350 inclusive wifi02 with
        /// a yellow tag, and above 350 wifi03 with a red tag. Above 9999 the number is replaced by
        /// "--".
        /// </summary>
        public void updateDelay()
        {
            if (mState == UIModulesState.open)
            {
                // The three range tests do not overlap, so exactly one band writes the icon and
                // the two labels on each call.
                if (Singleton<NetworkManager>.GetSingleton().mDelay < 200)
                {
                    CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi01");
                    // The delay is truncated to int and formatted with "N0", which adds group
                    // separators per the current culture; for example, 1234.7 shows as "1,234MS"
                    // in an English culture.
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay).text = "[00FF00FF]" + ((int)Singleton<NetworkManager>.GetSingleton().mDelay).ToString("N0") + "MS";
                    CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff1, "JiChuTuBiao", "TY_wifi01");
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay1).text = "[00FF00FF]" + ((int)Singleton<NetworkManager>.GetSingleton().mDelay).ToString("N0") + "MS";


                }

                if (Singleton<NetworkManager>.GetSingleton().mDelay <= 350 && Singleton<NetworkManager>.GetSingleton().mDelay >= 200)
                {
                    CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi02");
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay).text = "[FFE825FF]" + ((int)Singleton<NetworkManager>.GetSingleton().mDelay).ToString("N0") + "MS";
                    CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff1, "JiChuTuBiao", "TY_wifi02");
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay1).text = "[FFE825FF]" + ((int)Singleton<NetworkManager>.GetSingleton().mDelay).ToString("N0") + "MS";

                }

                if (Singleton<NetworkManager>.GetSingleton().mDelay > 350)
                {
                    if (Singleton<NetworkManager>.GetSingleton().mDelay > 9999)
                    {
                        CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi03");
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay).text = "[FF1E00FF]" + "--MS";
                        CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff1, "JiChuTuBiao", "TY_wifi03");
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay1).text = "[FF1E00FF]" + "--MS";
                    }
                    else
                    {
                        CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi03");
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay).text = "[FF1E00FF]" + ((int)Singleton<NetworkManager>.GetSingleton().mDelay).ToString("N0") + "MS";
                        CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff1, "JiChuTuBiao", "TY_wifi03");
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay1).text = "[FF1E00FF]" + ((int)Singleton<NetworkManager>.GetSingleton().mDelay).ToString("N0") + "MS";
                    }

                }


            }
        }





        /// <summary>
        /// Seconds accumulated since the last latency refresh; reset to zero each time it reaches
        /// two.
        /// </summary>
        float control = 0F;
        /// <summary>
        /// Called each frame while registered. It uses Time.deltaTime, not the deltaTime argument,
        /// for the two-second timer, and also checks for a minute change to refresh the clock.
        /// </summary>
        public override void Update(float deltaTime)
        {
            control += Time.deltaTime;
            if (control >= 2f)
            {
                updateDelay();
                control = 0F;
                // Any Value label still tinted after the two-second tick is forced back to white
                // at scale 1, which ends a flash even if its tween callback never ran.
                if (mNonPersistenLogicMember.mRealRMBScale != null && mNonPersistenLogicMember.mRealRMBScale.gameObject.GetComponent<UILabel>().color != UnityEngine.Color.white)
                {
                    mNonPersistenLogicMember.mRealRMBScale.gameObject.transform.localScale = new Vector3(1F, 1F, 1F);
                    mNonPersistenLogicMember.mRealRMBScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.white;
                }
                if (mNonPersistenLogicMember.mJingBiScale != null && mNonPersistenLogicMember.mJingBiScale.gameObject.GetComponent<UILabel>().color != UnityEngine.Color.white)
                {
                    mNonPersistenLogicMember.mJingBiScale.gameObject.transform.localScale = new Vector3(1F, 1F, 1F);
                    mNonPersistenLogicMember.mJingBiScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.white;
                }
                if (mNonPersistenLogicMember.mRMBScale != null && mNonPersistenLogicMember.mRMBScale.gameObject.GetComponent<UILabel>().color != UnityEngine.Color.white)
                {
                    mNonPersistenLogicMember.mRMBScale.gameObject.transform.localScale = new Vector3(1F, 1F, 1F);
                    mNonPersistenLogicMember.mRMBScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.white;
                }
                if (mNonPersistenLogicMember.mTiLiScale != null && mNonPersistenLogicMember.mTiLiScale.gameObject.GetComponent<UILabel>().color != UnityEngine.Color.white)
                {
                    mNonPersistenLogicMember.mTiLiScale.gameObject.transform.localScale = new Vector3(1F, 1F, 1F);
                    mNonPersistenLogicMember.mTiLiScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.white;
                }
            }

            // mUpTimeLabel starts at -1, so the first Update always refreshes the clock; after
            // that it refreshes only when the minute differs from the last frame's.
            if (CommonUtils.TimeNow.Minute != mUpTimeLabel)
            {
                updateNowTime(CommonUtils.TimeNow.Hour, CommonUtils.TimeNow.Minute);
            }

            mUpTimeLabel = CommonUtils.TimeNow.Minute;


        }
        /// <summary>
        /// Minute seen on the previous Update, or -1 before the first one.
        /// </summary>
        int mUpTimeLabel = -1;


        /// <summary>
        /// Snapshot of one page's top-bar setup, pushed by RegisterBackEvent and restored by
        /// UnRegisterBackEvent when the page above it leaves.
        /// </summary>
        public class BackEvent
        {
            public UIEventListener.VoidDelegate cmd;
            public string view;
            public List<PublicEnum.MoneyType> ShowWhat;
            public List<iconname> ShowIcon;
            public bool mZhuDang;
        }

        /// <summary>
        /// Returns the top page's view string, or an empty string when the stack is empty or its
        /// top entry is null.
        /// </summary>
        public string GetNowTopUI()
        {
            if (mBackEventQueue.Count > 0 && mBackEventQueue.Peek() != null)
            {
                return mBackEventQueue.Peek().view;
            }
            return "";
        }

        /// <summary>
        /// Clicks the back button repeatedly until the top entry's view is the lobby string. The
        /// loop ends only if each registered back command pops the stack, for example through
        /// UnRegisterBackEvent, and Stack.Peek throws InvalidOperationException if the stack
        /// empties first.
        /// </summary>
        public void ReturnDaTingUI()
        {
            while (mBackEventQueue.Peek().view != StrTable.getStr(100216, "Code.txt"))
            {
                UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBackBtn).gameObject).onClick(null);
            }
        }

        /// <summary>
        /// Same back-clicking loop as ReturnDaTingUI, but it also stops at the view named by what;
        /// if that view is not on the stack it runs back to the lobby.
        /// </summary>
        public void ReturnToWhat(string what)
        {
            while (mBackEventQueue.Peek().view != what && mBackEventQueue.Peek().view != StrTable.getStr(100216, "Code.txt"))
            {
                UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBackBtn).gameObject).onClick(null);
            }
        }




        /// <summary>
        /// Back stack of page snapshots. Only RegisterBackEvent pushes and UnRegisterBackEvent
        /// pops, and Close and Open leave it intact.
        /// </summary>
        Stack<BackEvent> mBackEventQueue = new Stack<BackEvent>();

        /// <summary>
        /// 判断图片类型
        /// </summary>
        public void Adap(UISprite sprite, int with, int height, PublicEnum.MoneyType what = PublicEnum.MoneyType.MT_NONE)
        {
            // Sizes a slot icon. Red and blue diamond get 38x29 and stamina 26x33. Any other icon
            // whose longer side exceeds 38 is scaled so that side is 38, with integer division on
            // the other side; icons of 38 or less keep their atlas size.
            if (what == PublicEnum.MoneyType.MT_BlueDiamond)
            {
                sprite.width = 38;
                sprite.height = 29;
            }
            else if (what == PublicEnum.MoneyType.MT_RedDiamond)
            {
                sprite.width = 38;
                sprite.height = 29;
            }
            else if (what == PublicEnum.MoneyType.MT_TILI)
            {
                sprite.width = 26;
                sprite.height = 33;
            }
            else
            {
                // When width equals height the width branch wins, so a 50x50 icon becomes 38x38.
                int max = with > height ? with : height;
                if (max > 38)
                {
                    if (max == with)
                    {
                        with = 38;
                        // For example, a 50x40 icon has max 50, so the width becomes 38 and the
                        // height 38*40/50, which is 1520/50 = 30.
                        height = 38 * height / max;
                        sprite.width = with;
                        sprite.height = height;

                    }
                    else if (max == height)
                    {
                        height = 38;
                        with = 38 * with / max;
                        sprite.width = with;
                        sprite.height = height;
                    }
                }

            }
        }

        /// <summary>
        /// Atlas name and sprite name for one slot icon, in that order, as passed to
        /// CommonUtils.SetIcon.
        /// </summary>
        public class iconname
        {
            public string altsname;
            public string prasname;
        }

        /// <summary>
        /// Builds four icon entries aligned with slot order; a slot whose currency has no case
        /// here, or is beyond the list, stays null, and SetIconAndEffect hides slots 1 to 3 when
        /// null. A list of more than four currencies would throw ArgumentOutOfRangeException at the
        /// fifth.
        /// </summary>
        public List<iconname> GetIcon(List<PublicEnum.MoneyType> mnum)
        {
            // Fixed at four entries to match the four slots.
            List<iconname> tiaotiao = new List<iconname>() { null, null, null,null };
            iconname pp = null;
            for (int i = 0; i < mnum.Count; i++)
            {
                switch (mnum[i])
                {
                    case PublicEnum.MoneyType.MT_RedDiamond:
                        pp = new iconname();
                        pp.altsname = "JiChuTuBiao2";
                        pp.prasname = "TY_bangzuan";
                        tiaotiao[i] = pp;
                        break;
                    case PublicEnum.MoneyType.MT_BlueDiamond:
                        pp = new iconname();
                        pp.altsname = "JiChuTuBiao2";
                        pp.prasname = "TY_zuanshi";
                        tiaotiao[i] = pp;
                        break;
                    case PublicEnum.MoneyType.MT_TILI:
                        pp = new iconname();
                        pp.altsname = "JiChuTuBiao";
                        pp.prasname = "TY_tili";
                        tiaotiao[i] = pp;
                        break;
                    case PublicEnum.MoneyType.MT_JinBi:
                        pp = new iconname();
                        pp.altsname = "JiChuTuBiao";
                        pp.prasname = "TY_jinbi";
                        tiaotiao[i] = pp;
                        break;
                    case PublicEnum.MoneyType.MT_MLJC:
                        pp = new iconname();
                        pp.altsname = "JiChuTuBiao3";
                        pp.prasname = "MW_mocheng";
                        tiaotiao[i] = pp;
                        break;
                    case PublicEnum.MoneyType.MT_FWPOW:
                        pp = new iconname();
                        pp.altsname = "JiChuTuBiao2";
                        pp.prasname = "FW_shuidi1";
                        tiaotiao[i] = pp;
                        break;
                    case PublicEnum.MoneyType.MT_FWJINGHUA:
                        pp = new iconname();
                        pp.altsname = "JiChuTuBiao2";
                        pp.prasname = "FW_shuidi2";
                        tiaotiao[i] = pp;
                        break;
                    case PublicEnum.MoneyType.MT_XINGCHEN:
                        pp = new iconname();
                        pp.altsname = "JiChuTuBiao3";
                        pp.prasname = "TF_xingcheng";
                        tiaotiao[i] = pp;
                        break;
                    case PublicEnum.MoneyType.MT_TIANFUDIAN:
                        pp = new iconname();
                        pp.altsname = "JiChuTuBiao3";
                        pp.prasname = "TF_tianfushi";
                        tiaotiao[i] = pp;
                        break;
                    case PublicEnum.MoneyType.MT_JJCBi:
                        pp = new iconname();
                        pp.altsname = "JiChuTuBiao";
                        pp.prasname = "JJC_huobi";
                        tiaotiao[i] = pp;
                        break;
                    case PublicEnum.MoneyType.MT_NIERBi:
                        pp = new iconname();
                        pp.altsname = "JiChuTuBiao5";
                        pp.prasname = "RELY_jifen";
                        tiaotiao[i] = pp;
                        break;
                    case PublicEnum.MoneyType.MT_UNIONBI:
                        pp = new iconname();
                        pp.altsname = "JiChuTuBiao5";
                        pp.prasname = "GH_jifen";
                        tiaotiao[i] = pp;
                        break;
                    case PublicEnum.MoneyType.MT_BattlePrize:
                        pp = new iconname();
                        pp.altsname = "JiChuTuBiao5";
                        pp.prasname = "SLB";
                        tiaotiao[i] = pp;
                        break;
                }
            }
            return tiaotiao;
        }

        /// <summary>
        /// Reads the player's current amount for a currency, or -1 for any type without a case.
        /// </summary>
        public int GetValue(PublicEnum.MoneyType leixing)
        {
            int LeiXingjilu = -1;
            switch (leixing)
            {
                case PublicEnum.MoneyType.MT_RedDiamond:
                    LeiXingjilu = PlayState.mainPlayer.Attribute.mCurRealRMB;
                    break;
                case PublicEnum.MoneyType.MT_BlueDiamond:
                    LeiXingjilu = PlayState.mainPlayer.Attribute.mCurRMB;
                    break;
                case PublicEnum.MoneyType.MT_TILI:
                    LeiXingjilu = PlayState.mainPlayer.Attribute.mCurTiLi;
                    break;
                case PublicEnum.MoneyType.MT_JinBi:
                    LeiXingjilu = PlayState.mainPlayer.Attribute.mCurJinBi;
                    break;
                case PublicEnum.MoneyType.MT_MLJC:
                    LeiXingjilu = PlayState.mainPlayer.Attribute.mMoLiJinCui;
                    break;
                case PublicEnum.MoneyType.MT_FWPOW:
                    LeiXingjilu = PlayState.mainPlayer.Attribute.FuWenPow;
                    break;
                case PublicEnum.MoneyType.MT_FWJINGHUA:
                    LeiXingjilu = PlayState.mainPlayer.Attribute.FuWenJingHua;
                    break;
                case PublicEnum.MoneyType.MT_XINGCHEN:
                    LeiXingjilu = PlayState.mainPlayer.Attribute.mXingChenConut;
                    break;
                case PublicEnum.MoneyType.MT_TIANFUDIAN:
                    // The talent point count is shown only while one of the two talent UIs is
                    // open, as the stored count minus the stars held in TianFuSystemUI's list;
                    // with neither open it shows 0.
                    if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuSystemUI>().mState == UIModulesState.open
                    || Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().mState == UIModulesState.open) //如果打开了天赋界面
                    {
                        LeiXingjilu = PlayState.mainPlayer.Attribute.mXingLingCount
                           - Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuSystemUI>()
                                .mPersistenLogicMember.listMsgStarInfo.Count; //保存洗练的星星数量
                    }
                    else
                    {
                        LeiXingjilu = 0;
                    }
                    break;
                case PublicEnum.MoneyType.MT_JJCBi:
                    LeiXingjilu = PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJJCMoney;
                    break;
                case PublicEnum.MoneyType.MT_NIERBi:
                    LeiXingjilu = PlayState.mainPlayer.Attribute.DailyActScore;
                    break;
                case PublicEnum.MoneyType.MT_UNIONBI:
                    LeiXingjilu = PlayState.mainPlayer.Attribute.mGongHuiBi;
                    break;

                case PublicEnum.MoneyType.MT_BattlePrize:
                    LeiXingjilu = PlayState.mainPlayer.Attribute.mGetBattlePrizeNum;
                    break;

            }
            return LeiXingjilu;
        }

        /// <summary>
        /// Returns the particle effect for a slot. Only the four main currencies have one; every
        /// other type returns an empty string, which makes SetIconAndEffect delete the slot's
        /// particle.
        /// </summary>
        public string GetEffect(PublicEnum.MoneyType leixing)
        {
            string huoqu = "";
            switch (leixing)
            {
                case PublicEnum.MoneyType.MT_RedDiamond:
                    huoqu = "eff_ui_lw_zhuchangj_hbs";
                    break;
                case PublicEnum.MoneyType.MT_BlueDiamond:
                    huoqu = "eff_ui_lw_zhuchangj_lbs";
                    break;
                case PublicEnum.MoneyType.MT_TILI:
                    huoqu = "eff_ui_lw_zhuchangj_jl";
                    break;
                case PublicEnum.MoneyType.MT_JinBi:
                    huoqu = "eff_ui_lw_zhuchangj_jinbi";
                    break;
                case PublicEnum.MoneyType.MT_MLJC:
                    huoqu = "";
                    break;
                case PublicEnum.MoneyType.MT_FWPOW:
                    huoqu = "";
                    break;
                case PublicEnum.MoneyType.MT_FWJINGHUA:
                    huoqu = "";
                    break;
                case PublicEnum.MoneyType.MT_NIERBi:
                    huoqu = "";
                    break;
                case PublicEnum.MoneyType.MT_UNIONBI:
                    huoqu = "";
                    break;
            }
            return huoqu;
        }

        /// <summary>
        /// Applies icons, Add-button visibility and particles to the four slots. xiaodi must have
        /// four entries and its first must be non-null, since slot 0 is always shown and
        /// dereferenced; slots 1 to 3 are hidden when their entry is null. JiLuShowWhat must be at
        /// least as long as the non-null entries.
        /// </summary>
        public void SetIconAndEffect(List<PublicEnum.MoneyType> JiLuShowWhat, List<iconname> xiaodi)
        {
            UISprite mSprite = null;
            mSprite = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mHongZuanIcon);
            CommonUtils.SetIcon(mSprite, xiaodi[0].altsname, xiaodi[0].prasname);
            // Resets the sprite to the atlas sprite's native size before Adap, so Adap scales from
            // the real image size rather than the previous icon's.
            mSprite.width = mSprite.GetAtlasSprite().width;
            mSprite.height = mSprite.GetAtlasSprite().height;
            Adap(mSprite, mSprite.width, mSprite.height, JiLuShowWhat[0]);
            string pinzhi = GetEffect(JiLuShowWhat[0]);
            // Only the four main currencies keep a visible Add button; for other currencies the
            // click and hover handlers have no Add target to reach.
            if (JiLuShowWhat[0] == PublicEnum.MoneyType.MT_RedDiamond ||
                JiLuShowWhat[0] == PublicEnum.MoneyType.MT_BlueDiamond ||
                JiLuShowWhat[0] == PublicEnum.MoneyType.MT_TILI ||
                JiLuShowWhat[0] == PublicEnum.MoneyType.MT_JinBi)
            {
                CommonUtils.GetTransform(mUI2DBase.GameObject, mHongZuan + "/Add").gameObject.SetActive(true);
            }
            else
            {
                CommonUtils.GetTransform(mUI2DBase.GameObject, mHongZuan + "/Add").gameObject.SetActive(false);
            }

            // An empty effect name deletes any particle left from the previous currency in this
            // slot.
            if (pinzhi != "")
            {
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleHBS).HandleCreate(pinzhi);
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleHBS).mInstance.transform.localPosition = new Vector3(0, -37.3f, 1000);
                // The scale is chosen by the effect-name substring, so each currency's particle
                // fits its icon; the checks run in order and the last match wins.
                if (pinzhi.Contains("hbs"))
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleHBS).mInstance.transform.localScale = new Vector3(500, 500, 1);
                }
                if (pinzhi.Contains("lbs"))
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleHBS).mInstance.transform.localScale = new Vector3(500, 450, 1);
                }

                if (pinzhi.Contains("jl"))
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleHBS).mInstance.transform.localScale = new Vector3(500, 530, 1);
                }
                if (pinzhi.Contains("jinbi"))
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleHBS).mInstance.transform.localScale = new Vector3(500, 550, 1);
                }
            }
            else
            {
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleHBS).HandleDelete();

            }


            // Slots 1 to 3 repeat slot 0's steps with their own icon path and particle holder, and
            // also toggle the slot root, hiding it when no currency fills that position.
            if (xiaodi[1] != null)
            {
                mSprite = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mLanZuanIcon);
                CommonUtils.SetIcon(mSprite, xiaodi[1].altsname, xiaodi[1].prasname);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLanZuan).gameObject.SetActive(true);
                mSprite.width = mSprite.GetAtlasSprite().width;
                mSprite.height = mSprite.GetAtlasSprite().height;
                Adap(mSprite, mSprite.width, mSprite.height, JiLuShowWhat[1]);
                pinzhi = GetEffect(JiLuShowWhat[1]);
                if (JiLuShowWhat[1] == PublicEnum.MoneyType.MT_RedDiamond ||
                JiLuShowWhat[1] == PublicEnum.MoneyType.MT_BlueDiamond ||
                JiLuShowWhat[1] == PublicEnum.MoneyType.MT_TILI ||
                JiLuShowWhat[1] == PublicEnum.MoneyType.MT_JinBi)
                {
                    CommonUtils.GetTransform(mUI2DBase.GameObject, mLanZuan + "/Add").gameObject.SetActive(true);
                }
                else
                {
                    CommonUtils.GetTransform(mUI2DBase.GameObject, mLanZuan + "/Add").gameObject.SetActive(false);
                }
                if (pinzhi != "")
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleLBS).HandleCreate(pinzhi);
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleLBS).mInstance.transform.localPosition = new Vector3(0, -37.3f, 1000);
                    if (pinzhi.Contains("hbs"))
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleLBS).mInstance.transform.localScale = new Vector3(500, 500, 1);
                    }
                    if (pinzhi.Contains("lbs"))
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleLBS).mInstance.transform.localScale = new Vector3(500, 450, 1);
                    }

                    if (pinzhi.Contains("jl"))
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleLBS).mInstance.transform.localScale = new Vector3(500, 530, 1);
                    }
                    if (pinzhi.Contains("jinbi"))
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleLBS).mInstance.transform.localScale = new Vector3(500, 550, 1);
                    }
                }
                else
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleLBS).HandleDelete();
                }
            }
            else
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLanZuan).gameObject.SetActive(false);
            }

            if (xiaodi[2] != null)
            {
                mSprite = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTiLiIcon);
                CommonUtils.SetIcon(mSprite, xiaodi[2].altsname, xiaodi[2].prasname);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiLi).gameObject.SetActive(true);
                mSprite.width = mSprite.GetAtlasSprite().width;
                mSprite.height = mSprite.GetAtlasSprite().height;
                Adap(mSprite, mSprite.width, mSprite.height, JiLuShowWhat[2]);
                pinzhi = GetEffect(JiLuShowWhat[2]);
                if (JiLuShowWhat[2] == PublicEnum.MoneyType.MT_RedDiamond ||
               JiLuShowWhat[2] == PublicEnum.MoneyType.MT_BlueDiamond ||
               JiLuShowWhat[2] == PublicEnum.MoneyType.MT_TILI ||
               JiLuShowWhat[2] == PublicEnum.MoneyType.MT_JinBi)
                {
                    CommonUtils.GetTransform(mUI2DBase.GameObject, mTiLi + "/Add").gameObject.SetActive(true);
                }
                else
                {
                    CommonUtils.GetTransform(mUI2DBase.GameObject, mTiLi + "/Add").gameObject.SetActive(false);
                }
                if (pinzhi != "")
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleJL).HandleCreate(pinzhi);
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleJL).mInstance.transform.localPosition = new Vector3(0, -37.3f, 1000);
                    if (pinzhi.Contains("hbs"))
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleJL).mInstance.transform.localScale = new Vector3(500, 500, 1);
                    }
                    if (pinzhi.Contains("lbs"))
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleJL).mInstance.transform.localScale = new Vector3(500, 450, 1);
                    }

                    if (pinzhi.Contains("jl"))
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleJL).mInstance.transform.localScale = new Vector3(500, 530, 1);
                    }
                    if (pinzhi.Contains("jinbi"))
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleJL).mInstance.transform.localScale = new Vector3(500, 550, 1);
                    }
                }
                else
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleJL).HandleDelete();
                }
            }
            else
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiLi).gameObject.SetActive(false);
            }

            if (xiaodi[3] != null)
            {
                mSprite = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mJinBiIcon);
                CommonUtils.SetIcon(mSprite, xiaodi[3].altsname, xiaodi[3].prasname);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJinBi).gameObject.SetActive(true);
                mSprite.width = mSprite.GetAtlasSprite().width;
                mSprite.height = mSprite.GetAtlasSprite().height;
                Adap(mSprite, mSprite.width, mSprite.height, JiLuShowWhat[3]);
                pinzhi = GetEffect(JiLuShowWhat[3]);
                if (JiLuShowWhat[3] == PublicEnum.MoneyType.MT_RedDiamond ||
                JiLuShowWhat[3] == PublicEnum.MoneyType.MT_BlueDiamond ||
                JiLuShowWhat[3] == PublicEnum.MoneyType.MT_TILI ||
                JiLuShowWhat[3] == PublicEnum.MoneyType.MT_JinBi)
                {
                    CommonUtils.GetTransform(mUI2DBase.GameObject, mJinBi + "/Add").gameObject.SetActive(true);
                }
                else
                {
                    CommonUtils.GetTransform(mUI2DBase.GameObject, mJinBi + "/Add").gameObject.SetActive(false);
                }
                if (pinzhi != "")
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleJB).HandleCreate(pinzhi);
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleJB).mInstance.transform.localPosition = new Vector3(0, -37.3f, 1000);
                    if (pinzhi.Contains("hbs"))
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleJB).mInstance.transform.localScale = new Vector3(500, 500, 1);
                    }
                    if (pinzhi.Contains("lbs"))
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleJB).mInstance.transform.localScale = new Vector3(500, 450, 1);
                    }

                    if (pinzhi.Contains("jl"))
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleJB).mInstance.transform.localScale = new Vector3(500, 530, 1);
                    }
                    if (pinzhi.Contains("jinbi"))
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleJB).mInstance.transform.localScale = new Vector3(500, 550, 1);
                    }
                }
                else
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleJB).HandleDelete();
                }
            }
            else
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJinBi).gameObject.SetActive(false);
            }
        }




        public void PaiXu(List<PublicEnum.MoneyType> mnum)
        {

        }


        /// <summary>
        /// Called when a page opens. It records that page's back command, title and currencies,
        /// pushes them as the new top of the back stack, and reconfigures the bar. Ignored unless
        /// open, so the push happens only while the UI exists.
        /// </summary>
        public void RegisterBackEvent(UIEventListener.VoidDelegate cmd, string view, List<PublicEnum.MoneyType> mnum = null)
        {
            if (mState == UIModulesState.open)
            {
                // Link is cleared first so Add buttons of slots left empty no longer map to a
                // previous page's currency.
                mNonPersistenLogicMember.Link.Clear();
                if (mnum == null)
                {
                    // Without an explicit list, a page shows red diamond, blue diamond and gold.
                    mnum = new List<PublicEnum.MoneyType>() { PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_BlueDiamond, PublicEnum.MoneyType.MT_JinBi };
                }
                // The list is reordered by HuoBiListMgr before use, so the final slot of each
                // currency comes from that order, not the caller's.
                mnum = Singleton<HuoBiListMgr>.GetSingleton().GetListPaiXu(mnum);
                JiLuShowWhat = new List<PublicEnum.MoneyType>(mnum);
                List<iconname> tupian = GetIcon(mnum);



                // Silent refresh of every shown slot; also rebuilds Link for the new currencies
                // and clears the first-update flags.
                for (int i = 0; i < JiLuShowWhat.Count; i++)
                {
                    updateALL(JiLuShowWhat[i], false, true);
                }

                var temp = new BackEvent();
                temp.cmd = cmd;
                temp.view = view;
                temp.ShowWhat = new List<PublicEnum.MoneyType>(mnum);
                temp.ShowIcon = new List<iconname>(tupian);
                // Captures whether ZhuDang is active at push time as part of the snapshot.
                temp.mZhuDang = mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mZhuDang).gameObject.activeSelf;

                mBackEventQueue.Push(temp);
                // A page registered with a null cmd hides both the background and the back button.
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBacGround).gameObject, temp.cmd != null);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBackBtn).gameObject, temp.cmd != null);
                // Replaces, rather than adds to, the back button's click handler, so only the top
                // page's command runs.
                UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBackBtn).gameObject).onClick = cmd;
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLeftViewLabel).text = view;
                // GetIcon is called again here with the same list, giving the same entries as
                // tupian.
                SetIconAndEffect(JiLuShowWhat, GetIcon(mnum));
                // Announces the new view to listeners through EN_ENTER_NEW_UI, with the view
                // string under "changjing".
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ENTER_NEW_UI);
                evt.AddParam("changjing", view);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);

                // The lobby view gets one frame sprite on all four slot roots and every other view
                // gets another; UnRegisterBackEvent repeats this choice for the restored page.
                if (view == StrTable.getStr(100216, "Code.txt"))
                {
                    CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mJinBi), "JiChuTuBiao", "ZJM_liaotiandi");
                    CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTiLi), "JiChuTuBiao", "ZJM_liaotiandi");
                    CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mHongZuan), "JiChuTuBiao", "ZJM_liaotiandi");
                    CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mLanZuan), "JiChuTuBiao", "ZJM_liaotiandi");
                }
                else
                {
                    CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mJinBi), "JiChuTuBiao", "TY_shuxingkuang");
                    CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTiLi), "JiChuTuBiao", "TY_shuxingkuang");
                    CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mHongZuan), "JiChuTuBiao", "TY_shuxingkuang");
                    CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mLanZuan), "JiChuTuBiao", "TY_shuxingkuang");
                }

                if (view == StrTable.getStr(100216, "Code.txt")) //大厅
                {
                    PlayState.CurZhenRong = eFormationType.FORMATION_TYPE_NORMAL;
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLeftViewLabel).text = "";
                    UIWidget right = mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mRight);
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>().RefreshOpenTips();
                    // On wide screens, with a ratio of 1.6 or more, the right panel's left edge
                    // sits 135 units left of the parent's right edge; otherwise 56 units to its
                    // right. The other anchors are the same in both cases.
                    if (ScreenAdapterSystem.ScreenRadio >= 1.6)
                    {
                        right.leftAnchor.absolute = -135;
                    }
                    else
                    {
                        right.leftAnchor.absolute = 56;
                    }

                    right.leftAnchor.relative = 1;
                    right.rightAnchor.absolute = -36;
                    right.rightAnchor.relative = 1;
                    right.topAnchor.absolute = -79;
                    right.topAnchor.relative = 1;
                    right.bottomAnchor.absolute = 21;
                    right.bottomAnchor.relative = 1;

                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRight).gameObject.SetActive(true);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaZhu).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBacGround).gameObject.SetActive(false);
                }
                else if (view == StrTable.getStr(100370, "Code.txt")) //登陆
                {
                    // Login hides the whole right panel, KaZhu and the background, and blanks the
                    // title.
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLeftViewLabel).text = "";
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRight).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaZhu).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBacGround).gameObject.SetActive(false);
                }
                else if (view == StrTable.getStr(100691, "Code.txt")) //头像系统
                {

                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLeftViewLabel).text = "";
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRight).gameObject.SetActive(true);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaZhu).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBacGround).gameObject.SetActive(false);
                }
                else if (view == StrTable.getStr(100288, "Code.txt"))    //任务
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRight).gameObject.SetActive(true);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaZhu).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBacGround).gameObject.SetActive(true);
                }
                else if (view == StrTable.getStr(100849, "Code.txt"))
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRight).gameObject.SetActive(true);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaZhu).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBacGround).gameObject.SetActive(true);
                }

                else
                {
                    // Any view without its own branch gets the wide-screen anchor layout, a
                    // visible background and panel, and the back-button tip hidden; the tip may be
                    // shown again by the check below.
                    UIRect right = mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mRight);
                    right.leftAnchor.absolute = -135;
                    right.leftAnchor.relative = 1;
                    right.rightAnchor.absolute = -36;
                    right.rightAnchor.relative = 1;
                    right.topAnchor.absolute = -79;
                    right.topAnchor.relative = 1;
                    right.bottomAnchor.absolute = 21;
                    right.bottomAnchor.relative = 1;


                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaZhu).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRight).gameObject.SetActive(true);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBacGround).gameObject.SetActive(true);
                    ((CommonUtils.GetComponent<UISprite>(mUI2DBase, "Left/Back/TiShi")).gameObject).SetActive(false);

                }

                // The back-button tip is considered only for these four views; every other view
                // hides it.
                if (view == StrTable.getStr(100849, "Code.txt")
                    || view == StrTable.getStr(100288, "Code.txt")
                    || view == StrTable.getStr(100266, "Code.txt")
                    || view == StrTable.getStr(100256, "Code.txt")
                 )
                {
                    // A pending task or lobby red point lights the tip. Otherwise, for the last
                    // two views only, it lights when ArenaEnter reports a prize is available; if
                    // neither holds, the tip keeps its previous state.
                    if (Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TaskRedPoint>().State || Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForDaTingUIBR>().State)
                    {
                        ((CommonUtils.GetComponent<UISprite>(mUI2DBase, "Left/Back/TiShi")).gameObject).SetActive(true);
                    }
                    else if (temp.view == StrTable.getStr(100266, "Code.txt") || temp.view ==
                               StrTable.getStr(100256, "Code.txt"))
                    {
                        if (ArenaEnter.IsCanGetPrize())
                        {
                            ((CommonUtils.GetComponent<UISprite>(mUI2DBase, "Left/Back/TiShi")).gameObject).SetActive(true);
                        }
                    }



                }
                else
                {
                    ((CommonUtils.GetComponent<UISprite>(mUI2DBase, "Left/Back/TiShi")).gameObject).SetActive(false);
                }

            }
        }



        /// <summary>
        /// Called when a page leaves. It ends any guide step on the back button, pops that page's
        /// snapshot and restores the bar from the new top entry; with nothing left it clears the
        /// back handler and title. Ignored unless open, and Stack.Pop throws
        /// InvalidOperationException on an empty stack.
        /// </summary>
        public void UnRegisterBackEvent()
        {
            if (mState == UIModulesState.open)
            {
                GuideUI.Instance().GuideEnd(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBackBtn).gameObject.GetInstanceID());
                mNonPersistenLogicMember.Link.Clear();
                mBackEventQueue.Pop();
                if (mBackEventQueue.Count > 0)
                {
                    BackEvent temp = mBackEventQueue.Peek();
                    UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBackBtn).gameObject).onClick = temp.cmd;
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLeftViewLabel).text = temp.view;

                    // A copy of the stored list is used, so later changes to JiLuShowWhat never
                    // alter the snapshot kept in the stack.
                    JiLuShowWhat = new List<PublicEnum.MoneyType>(temp.ShowWhat);
                    for (int i = 0; i < JiLuShowWhat.Count; i++)
                    {
                        updateALL(JiLuShowWhat[i], false, true);
                    }
                    List<iconname> mIconName = null;
                    mIconName = new List<iconname>(temp.ShowIcon);
                    // Restores the icons saved at push time instead of rebuilding them with
                    // GetIcon.
                    SetIconAndEffect(JiLuShowWhat, mIconName);
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ENTER_NEW_UI);
                    evt.AddParam("changjing", temp.view);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);

                    if (temp.view == StrTable.getStr(100216, "Code.txt"))
                    {
                        CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mJinBi), "JiChuTuBiao", "ZJM_liaotiandi");
                        CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTiLi), "JiChuTuBiao", "ZJM_liaotiandi");
                        CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mHongZuan), "JiChuTuBiao", "ZJM_liaotiandi");
                        CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mLanZuan), "JiChuTuBiao", "ZJM_liaotiandi");
                    }
                    else
                    {
                        CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mJinBi), "JiChuTuBiao", "TY_shuxingkuang");
                        CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTiLi), "JiChuTuBiao", "TY_shuxingkuang");
                        CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mHongZuan), "JiChuTuBiao", "TY_shuxingkuang");
                        CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mLanZuan), "JiChuTuBiao", "TY_shuxingkuang");
                    }

                    if (temp.view == StrTable.getStr(100216, "Code.txt")) //大厅
                    {
                        PlayState.CurZhenRong = eFormationType.FORMATION_TYPE_NORMAL;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>().RefreshOpenTips();
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLeftViewLabel).text = "";
                        UIWidget right = mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mRight);

                        if (ScreenAdapterSystem.ScreenRadio >= 1.6)
                        {
                            right.leftAnchor.absolute = -135;
                        }
                        else
                        {
                            right.leftAnchor.absolute = 56;
                        }

                        right.leftAnchor.relative = 1;
                        right.rightAnchor.absolute = -36;
                        right.rightAnchor.relative = 1;
                        right.topAnchor.absolute = -79;
                        right.topAnchor.relative = 1;
                        right.bottomAnchor.absolute = 21;
                        right.bottomAnchor.relative = 1;

                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRight).gameObject.SetActive(true);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaZhu).gameObject.SetActive(false);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBacGround).gameObject.SetActive(true);

                        // Returning to the lobby also triggers the union-creation tween check and
                        // sends an EN_TUI_SONG_INFO event, steps that RegisterBackEvent does not
                        // take.
                        CommonUtils.IsPlayFristTween(CreatUnionUI.mCreateUnionOK);

                        Event evtss = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_TUI_SONG_INFO);
                        Singleton<EventManager>.GetSingleton().SendEvent(evtss);

                    }
                    else if (temp.view == StrTable.getStr(100370, "Code.txt")) //登陆
                    {
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLeftViewLabel).text = "";
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRight).gameObject.SetActive(false);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaZhu).gameObject.SetActive(false);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBacGround).gameObject.SetActive(false);
                    }
                    else if (temp.view == StrTable.getStr(100288, "Code.txt"))    //任务
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRight).gameObject.SetActive(true);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaZhu).gameObject.SetActive(false);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBacGround).gameObject.SetActive(true);
                    }
                    else if (temp.view == StrTable.getStr(100691, "Code.txt")) //头像系统
                    {
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLeftViewLabel).text = "";
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRight).gameObject.SetActive(true);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaZhu).gameObject.SetActive(false);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBacGround).gameObject.SetActive(false);
                    }
                    else if (temp.view == StrTable.getStr(100849, "Code.txt"))
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRight).gameObject.SetActive(true);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaZhu).gameObject.SetActive(false);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBacGround).gameObject.SetActive(true);
                    }
                    else
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRight).gameObject.SetActive(true);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaZhu).gameObject.SetActive(false);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBacGround).gameObject.SetActive(true);
                    }

                    if (temp.view == StrTable.getStr(100849, "Code.txt")
                     || temp.view == StrTable.getStr(100288, "Code.txt")
                     || temp.view == StrTable.getStr(100266, "Code.txt")
                     || temp.view == StrTable.getStr(100256, "Code.txt")
                      )
                    {
                        if (Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TaskRedPoint>().State || Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForDaTingUIBR>().State)
                        {
                            ((CommonUtils.GetComponent<UISprite>(mUI2DBase, "Left/Back/TiShi")).gameObject).SetActive(true);
                        }
                        else if (temp.view == StrTable.getStr(100266, "Code.txt") || temp.view ==
                               StrTable.getStr(100256, "Code.txt"))
                        {
                            if (ArenaEnter.IsCanGetPrize())
                            {
                                ((CommonUtils.GetComponent<UISprite>(mUI2DBase, "Left/Back/TiShi")).gameObject).SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        ((CommonUtils.GetComponent<UISprite>(mUI2DBase, "Left/Back/TiShi")).gameObject).SetActive(false);
                    }
                }
                else
                {
                    // With an empty stack the back handler is removed, so clicking the button does
                    // nothing.
                    UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBackBtn).gameObject).onClick = null;
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLeftViewLabel).text = "";
                    ((CommonUtils.GetComponent<UISprite>(mUI2DBase, "Left/Back/TiShi")).gameObject).SetActive(false);
                }


                // Back button and background visibility follow the new top entry's cmd, and are
                // hidden when the stack is empty.
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBackBtn).gameObject, mBackEventQueue.Count > 0 && mBackEventQueue.Peek().cmd != null);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBacGround).gameObject, mBackEventQueue.Count > 0 && mBackEventQueue.Peek().cmd != null);
            }
        }

        /// <summary>
        /// Changes only the visible title; the top BackEvent keeps its original view, so a later
        /// restore shows the registered string again.
        /// </summary>
        public void RefreshBackLable(string view)
        {
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLeftViewLabel).text = view;
        }

        /// <summary>
        /// Opens the buy page for the currency mapped to the clicked Add button: stamina opens
        /// BuyTiLiUI at depth level 1910, gold opens DianJinShouUI, and either diamond opens the
        /// VIP UI.
        /// </summary>
        public void OnCurrencyOfType(GameObject go)
        {
            PublicEnum.MoneyType leixing = PublicEnum.MoneyType.MT_NONE;
            // If the button is not in Link, TryGetValue sets leixing to
            // default(PublicEnum.MoneyType), replacing the MT_NONE it was initialised with.
            mNonPersistenLogicMember.Link.TryGetValue(go, out leixing);


            if (leixing == PublicEnum.MoneyType.MT_TILI)
            {
                //体力
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuyTiLiUI>().Open(UI2DBase.DepthLevel.Level_1910);
            }
            else if (leixing == PublicEnum.MoneyType.MT_JinBi)
            {
                //进入店金手界面
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<DianJinShouUI>().Open();
            }
            else if (leixing == PublicEnum.MoneyType.MT_RedDiamond)
            {
                //VIP 
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewVIPUISystem>().Open();
            }
            else if (leixing == PublicEnum.MoneyType.MT_BlueDiamond)
            {
                //VIP 
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewVIPUISystem>().Open();
            }

        }

        /// <summary>
        /// Hover handler on a slot root. It finds the slot's "Add" child, looks up the currency
        /// Link maps it to, and shows or closes the tooltip for that currency.
        /// </summary>
        public void TipsTypeOnclick(GameObject go, bool state) //Tips
        {
            PublicEnum.MoneyType leixing = PublicEnum.MoneyType.MT_NONE;
            // Link is keyed by the Add button, not the slot root, so the root must keep a child
            // named "Add" for this lookup.
            mNonPersistenLogicMember.Link.TryGetValue(go.transform.FindChild("Add").gameObject, out leixing);
            PublicEnum.MoneyType tTips;

            // Passes the listed currencies through unchanged and turns any other value into
            // MT_NONE, so the tooltip receives only types it has a case for.
            switch (leixing)
            {
                case PublicEnum.MoneyType.MT_TILI:
                    tTips = PublicEnum.MoneyType.MT_TILI;
                    break;
                case PublicEnum.MoneyType.MT_FWJINGHUA:
                    tTips = PublicEnum.MoneyType.MT_FWJINGHUA;
                    break;
                case PublicEnum.MoneyType.MT_FWPOW:
                    tTips = PublicEnum.MoneyType.MT_FWPOW;
                    break;
                case PublicEnum.MoneyType.MT_JJCBi:
                    tTips = PublicEnum.MoneyType.MT_JJCBi;
                    break;
                case PublicEnum.MoneyType.MT_XINGCHEN:
                    tTips = PublicEnum.MoneyType.MT_XINGCHEN;
                    break;
                case PublicEnum.MoneyType.MT_TIANFUDIAN:
                    tTips = PublicEnum.MoneyType.MT_TIANFUDIAN;
                    break;
                case PublicEnum.MoneyType.MT_JinBi:
                    tTips = PublicEnum.MoneyType.MT_JinBi;
                    break;
                case PublicEnum.MoneyType.MT_MLJC:
                    tTips = PublicEnum.MoneyType.MT_MLJC;
                    break;
                case PublicEnum.MoneyType.MT_NONE:
                    tTips = PublicEnum.MoneyType.MT_NONE;
                    break;
                case PublicEnum.MoneyType.MT_RedDiamond:
                    tTips = PublicEnum.MoneyType.MT_RedDiamond;
                    break;
                case PublicEnum.MoneyType.MT_BlueDiamond:
                    tTips = PublicEnum.MoneyType.MT_BlueDiamond;
                    break;
                case PublicEnum.MoneyType.MT_UNIONBI:
                    {
                        tTips = PublicEnum.MoneyType.MT_UNIONBI;
                    }
                    break;
                case PublicEnum.MoneyType.MT_NIERBi: // 日常活动
                    {
                        tTips = PublicEnum.MoneyType.MT_NIERBi;
                    }
                    break;
                case PublicEnum.MoneyType.MT_BattlePrize: // 兑换
                    {
                        tTips = PublicEnum.MoneyType.MT_BattlePrize;
                    }
                    break;
                default:
                    tTips = PublicEnum.MoneyType.MT_NONE;
                    break;
            }

            if (state)
            {
                // A true state shows the tooltip 20 pixels right of and 20 pixels below the
                // pointer in screen coordinates, where y grows upward; false closes it.
                Singleton<UIModulesManager>.GetSingleton().TopToolTip.Show(tTips, new Vector2(Input.mousePosition.x + 20, Input.mousePosition.y - 20));
            }
            else
            {
                Singleton<UIModulesManager>.GetSingleton().TopToolTip.Close();
            }

        }
        /// <summary>
        /// Only posts EN_TOP_ZHUDANG_ONCLICK; the response is left to that event's listeners.
        /// </summary>
        public void ZhuDangOnClick(GameObject go)
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_TOP_ZHUDANG_ONCLICK);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        #region 变色
        /// <summary>
        /// Tween-finished callbacks that turn one slot's Value label back to white: Tiao1 for slot
        /// 0, Tiao2 for slot 1, Tiao3 for slot 3 and Tiao4 for slot 2. They assume
        /// mNonPersistenLogicMember is still set.
        /// </summary>
        public void Tiao1()
        {
            mNonPersistenLogicMember.mRealRMBScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.white;
        }
        public void Tiao2()
        {
            mNonPersistenLogicMember.mRMBScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.white;
        }
        public void Tiao3()
        {
            mNonPersistenLogicMember.mJingBiScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.white;
        }
        public void Tiao4()
        {
            mNonPersistenLogicMember.mTiLiScale.gameObject.GetComponent<UILabel>().color = UnityEngine.Color.white;
        }

        #endregion
    }
}
