/*
 * Drives the main lobby screen. Open creates the 2D UI and caches its widgets in a
 * NonPersistenLogicMember. It then fills the player panel, binds each entry button through
 * UIButtonDelayMgr, attaches red-point rules, lays out the icon rows and sends the startup
 * requests. After that, OnEvent reacts to player, activity and replay events by re-running the
 * same Update, Refresh and Rest methods, and Update polls until the fight-power rank activity
 * becomes joinable. Icon layout works by packing: a method decides which entries are active,
 * collects them in a fixed order, and gives the nth active entry the nth slot of a matching
 * position array. Init must run before Open, and Close undoes Open and drops the per-open state,
 * so methods that read that state only work while mState is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using NetProto;
using ProtoBuf;

using msg_php;

namespace PridaTec
{
    /// <summary>
    /// Lobby module reached through NewUIModulesManager. The string fields in the UI path region at
    /// the end hold the hierarchy paths that every lookup in this class uses, so renaming an object
    /// in the UI means editing the matching path there.
    /// </summary>
    public class NewDaTingMainUISystem
        : BaseUI
    {

        /// <summary>
        /// Per-open state. Open creates it fresh and Close sets it to null, so any code reading it
        /// must run while the lobby is open. It holds cached widgets, toggle flags, the
        /// unlock-overlay paths and the coroutine handles that Destory stops. Nothing in it
        /// survives a close, so every open starts with the bottom bar shown and the HuiKui table
        /// collapsed.
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Label widgets of the player panel. Open caches them, and UpdateVip, UpdateDengJi,
            /// UpdateZhanLi and UpdateName write into them.
            /// </summary>
            public UILabel VipLevel = null;
            public UILabel DengjiLevel = null;
            public UILabel ZhanLiNumber = null;
            public UILabel PlayerName = null;

            /// <summary>
            /// Player head icon. UpdateTouXiang sets its atlas and sprite.
            /// </summary>
            public UISprite WanJiaTouXiang = null;

            public NGUIParticle mParticle = null;

            /// <summary>
            /// Panel that announces the next system still locked. UpdateSysOpen fills, shows or
            /// hides it, and PlayerTweenFrist animates it in. SysOPenIcon is its child, found by
            /// the mSysIcon name.
            /// </summary>
            public UISprite SysOpenUI = null;
            public GameObject SysOPenIcon = null;

            /// <summary>
            /// Left/KuoChong/Container. ShowAnima slides it between x -70 and 0 and fades it.
            /// </summary>
            public Transform Container = null;
            public UITable mUITbel1 = null;

            public NetProto.MsgYYActCondPlayerData m7DaysData;
            public DateTime mTimesOut;
            /// <summary>
            /// Handle of the latest ShowAnima or ShowAnima1 coroutine. Each start overwrites it, so
            /// Destory stops the most recent one. Those coroutines do all their work before their
            /// single yield.
            /// </summary>
            public UnityEngine.Coroutine mRefresh;

            public List<NetProto.MsgYYActCondCfgItem> mMsgTargetRewrad = new List<MsgYYActCondCfgItem>();

            public MsgYYActCfg7Days mMsgYYActCfg7Days;

            /// <summary>
            /// Hierarchy paths stored by PlayParticlForUnLock. IsShowTiShiForNewChapter uses them,
            /// when the fade ends, to know which lock overlay to hide and which particle to delete.
            /// </summary>
            public string mRuKou;
            public string mParticles;

            /// <summary>
            /// Child UI that Open builds on JieDuanMuBiaoRoot/Root. Destory releases it through its
            /// own Destory method.
            /// </summary>
            public JieDuanMuBiaoUI mJieDuanMuBiaoUI;
            /// <summary>
            /// Transform of ZuDangPanel/Down. ShowDownAnNiu slides and fades it, and mDown1
            /// supplies its shown position.
            /// </summary>
            public Transform mMoveDown;
            /// <summary>
            /// True while the bottom button bar is shown. OpenActionSprOnClick flips it before
            /// starting ShowDownAnNiu, which reads the new value to pick the direction.
            /// </summary>
            public bool mIsOpenDownAnNiu = true;
            /// <summary>
            /// Handle of the ShowDownAnNiu coroutine, kept so Destory can stop it.
            /// </summary>
            public Coroutine mShowDownAnNiu;

            /// <summary>
            /// Arrow sprite under JiaoYi. ShowAnima1 turns it between 0 and 180 degrees about Z as
            /// the sub-menu opens or closes.
            /// </summary>
            public UISprite mJiaoYiXuanZhuanAnNiu;

            /// <summary>
            /// Arrow sprite at OpenActionSpr. ShowDownAnNiu turns it as the bottom bar hides or
            /// shows.
            /// </summary>
            public UISprite mOpenActionSpr;

            /// <summary>
            /// Whether the HuiKui activity table is expanded. It starts false on each open, and
            /// OpenHuiKuionClick flips it before OpenOrColseHuiKui reads it.
            /// </summary>
            public bool mIsOpenHuiKui = false;

            /// <summary>
            /// ZuDangPanel/Down1. Its local position marks where the bottom bar sits when shown.
            /// </summary>
            public Transform mDown1;
            /// <summary>
            /// Stops both coroutines through the same GameManager that started them, and releases
            /// the JieDuanMuBiaoUI. Each handle is set to null, so a repeat call skips them. Close
            /// calls this just before dropping the whole member.
            /// </summary>
            public void Destory()
            {
                if (mRefresh != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mRefresh);
                    mRefresh = null;
                }
                if (mShowDownAnNiu != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mShowDownAnNiu);
                    mShowDownAnNiu = null;
                }
                if (mJieDuanMuBiaoUI != null)
                {
                    mJieDuanMuBiaoUI.Destory();
                    mJieDuanMuBiaoUI = null;
                }

            }


            /// <summary>
            /// Time of the last OpenShangDian click that went through, from
            /// Time.realtimeSinceStartup. It starts at 0 on each open, so the first click always
            /// passes.
            /// </summary>
            public float TimesForJiaoYiOnClick;

            /// <summary>
            /// Server and account creation times, copied from the main player's attributes in Open.
            /// </summary>
            public DateTime mOpenSeverTime;
            public DateTime mCreatAccountTime;
        }

        /// <summary>
        /// 玩家断线重连后需要处理的数据
        /// </summary>
        private class PersistenLogicMember
        {
        }

        /// <summary>
        /// Cached module instance. Instance fills it on first use.
        /// </summary>
        static NewDaTingMainUISystem mInstance;
        /// <summary>
        /// Null except between Open and Close.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Created in Init and kept across opens. It has no members yet.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;
        /// <summary>
        /// SysID of the first locked system found by UpdateSysOpen or PlayerTweenFrist.
        /// SysOpenClick passes it to OpenGamePlayNewUI. When no locked system is left, it keeps its
        /// previous value.
        /// </summary>
        private int CurSysID;

        /// <summary>
        /// Returns the cached module, asking NewUIModulesManager for it on the first call. Several
        /// click handlers and coroutines reach mNonPersistenLogicMember through this accessor.
        /// </summary>
        public static NewDaTingMainUISystem Instance()
        {
            if (mInstance == null)
            {
                mInstance = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>();
            }
            return mInstance;
        }

        /// <summary>
        /// Shows or hides the TQK entry inside the HuiKui table and re-packs the table. It is
        /// ignored unless the lobby is open, because mUI2DBase exists only then. Open passes
        /// whether GlobalSetup.mTequanka equals 1.
        /// </summary>
        public void OpenTeQuanKa(bool info)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            // The entry is looked up by path. It is switched before RestActivityPosion runs, so
            // the packer sees its new active flag.
            mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mTeQuanKa).gameObject.SetActive(info);
            RestActivityPosion();
        }
        /// <summary>
        /// Same as OpenTeQuanKa, but for the XSTQ entry. Open passes the isOpen flag held by
        /// XinShouTeQuanActivityUI.
        /// </summary>
        public void OpenXinShouTeQuan(bool info)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mActXSTQ).gameObject.SetActive(info);
            RestActivityPosion();
        }
        #region Regist
        /// <summary>
        /// Subscribes to the events OnEvent handles while the lobby is open.
        /// UnRegistNonPersistenEvent removes the same 26 names in another order, so a name added
        /// here must also be added there. EN_OPEN_WAIT_UI, EN_MapLoadFinish, BUYVIPGIFTSUCCESS and
        /// EN_LOADUI_OPEN have no case in OnEvent and pass through its switch without action.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mEventReceiver.RegisterEvent(EEventName.EN_NEWFUNCTIONOPEN_FINISH);
            mEventReceiver.RegisterEvent(EEventName.EN_ZHUJIANMIANRIGHT);
            mEventReceiver.RegisterEvent(EEventName.EN_OPEN_WAIT_UI);
            mEventReceiver.RegisterEvent(EEventName.EN_REPLAY_BATTLEFIELD);
            mEventReceiver.RegisterEvent(EEventName.EN_REPLAY_XIAGUXIANFENG);
            mEventReceiver.RegisterEvent(EEventName.EN_REPLAY_Nier);
            mEventReceiver.RegisterEvent(EEventName.EN_REPLAY_OUTDOOR);
            mEventReceiver.RegisterEvent(EEventName.OPEN_THE_UNIONTASK_PANEL);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_HEADICON_REFRESH);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            mEventReceiver.RegisterEvent(EEventName.BATTLEPOWCHANGE);
            mEventReceiver.RegisterEvent(EEventName.EN_MapLoadFinish);
            mEventReceiver.RegisterEvent(EEventName.FIRST_CHARAGE_ALL_GETTED);
            mEventReceiver.RegisterEvent(EEventName.EN_TUI_SONG_INFO);
            mEventReceiver.RegisterEvent(EEventName.SevenDaysActGetReward);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_EXP);
            mEventReceiver.RegisterEvent(EEventName.EN_LEVELUP_OPENID);
            mEventReceiver.RegisterEvent(EEventName.YYACT_FIGHTRANKSUCC);
            mEventReceiver.RegisterEvent(EEventName.EN_ACTIVITY_TIME_END);
            mEventReceiver.RegisterEvent(EEventName.BUYVIPGIFTSUCCESS);
            mEventReceiver.RegisterEvent(EEventName.EN_CHANGEICONFRAMESUCCESS);
            mEventReceiver.RegisterEvent(EEventName.EN_GETSECONDREWARDSUCCESS);
            mEventReceiver.RegisterEvent(EEventName.EN_LOADUI_OPEN);
            mEventReceiver.RegisterEvent(EEventName.UPDATEWJFIGHTPOWER);
            mEventReceiver.RegisterEvent(EEventName.EN_OUTDOOR_BACK_MAINCITY);
        }

        /// <summary>
        /// Called from Close while mEventReceiver still exists. The order of the calls does not
        /// matter; what matters is that every name registered in RegistNonPersistenEvent appears
        /// here.
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.UPDATEWJFIGHTPOWER);
            mEventReceiver.UnregisterEvent(EEventName.EN_LOADUI_OPEN);
            mEventReceiver.UnregisterEvent(EEventName.EN_GETSECONDREWARDSUCCESS);
            mEventReceiver.UnregisterEvent(EEventName.EN_CHANGEICONFRAMESUCCESS);
            mEventReceiver.UnregisterEvent(EEventName.BUYVIPGIFTSUCCESS);
            mEventReceiver.UnregisterEvent(EEventName.EN_ACTIVITY_TIME_END);
            mEventReceiver.UnregisterEvent(EEventName.YYACT_FIGHTRANKSUCC);
            mEventReceiver.UnregisterEvent(EEventName.SevenDaysActGetReward);
            mEventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mEventReceiver.UnregisterEvent(EEventName.EN_NEWFUNCTIONOPEN_FINISH);
            mEventReceiver.UnregisterEvent(EEventName.EN_ZHUJIANMIANRIGHT);
            mEventReceiver.UnregisterEvent(EEventName.EN_OPEN_WAIT_UI);
            mEventReceiver.UnregisterEvent(EEventName.EN_REPLAY_BATTLEFIELD);
            mEventReceiver.UnregisterEvent(EEventName.EN_REPLAY_XIAGUXIANFENG);
            mEventReceiver.UnregisterEvent(EEventName.EN_REPLAY_Nier);
            mEventReceiver.UnregisterEvent(EEventName.EN_REPLAY_OUTDOOR);
            mEventReceiver.UnregisterEvent(EEventName.OPEN_THE_UNIONTASK_PANEL);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_HEADICON_REFRESH);
            mEventReceiver.UnregisterEvent(EEventName.BATTLEPOWCHANGE);
            mEventReceiver.UnregisterEvent(EEventName.FIRST_CHARAGE_ALL_GETTED);
            mEventReceiver.UnregisterEvent(EEventName.EN_TUI_SONG_INFO);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_EXP);
            mEventReceiver.UnregisterEvent(EEventName.EN_LEVELUP_OPENID);
            mEventReceiver.UnregisterEvent(EEventName.EN_OUTDOOR_BACK_MAINCITY);
        }

        /// <summary>
        /// Hooks for events that must survive a reconnect. Both are empty, so Init and UnInit only
        /// create and drop the receiver.
        /// </summary>
        private void RegistPersistenEvent()
        {

        }

        private void UnRegistPersistenEvent()
        {

        }
        #endregion

        #region UI Logic
        /// <summary>
        /// Runs before Open. It creates the persistent member and the EventReceiver that routes to
        /// OnEvent, then marks the module as initialised. Open registers its events on the receiver
        /// created here.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Drops the receiver. Before this module is opened again, Init has to run again so Open
        /// has a receiver to register on.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Builds the lobby. The UI is created and mState set to open before anything else, because
        /// OpenTeQuanKa, PiaoChuangTiShi, QiTianLeRedPoint and RefreshOpenTips, called later in
        /// this method, return early unless the state is open. A second call while already open
        /// returns at once, so no button is bound twice.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            // Fresh per-open state. Nothing cached by a previous open is carried over.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            // The UI is created at depth level 1000 and shown before the widget lookups below,
            // which all search under its root.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);
            mUI2DBase.Show();
            mState = UIModulesState.open;

            // Caches the player panel widgets. These lookups must come before the Update calls
            // below, which write into them.
            mNonPersistenLogicMember.VipLevel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mVipLabel);
            mNonPersistenLogicMember.PlayerName = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNameLabel);
            mNonPersistenLogicMember.ZhanLiNumber = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZhanLiLabel);
            mNonPersistenLogicMember.DengjiLevel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mDengJiLabel);
            mNonPersistenLogicMember.WanJiaTouXiang = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mWanJiaTouXiang);
            mNonPersistenLogicMember.SysOpenUI = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mSysOpen);
            // SysOPenIcon is looked up under SysOpenUI, so SysOpenUI must be found first.
            mNonPersistenLogicMember.SysOPenIcon = mNonPersistenLogicMember.SysOpenUI.transform.FindChild(mSysIcon).gameObject;
            mNonPersistenLogicMember.Container = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContainer);
            mNonPersistenLogicMember.mUITbel1 = mUI2DBase.GetComponent<UITable>(mUI2DBase.GameObject.transform, mTable1);
            mNonPersistenLogicMember.mMoveDown = mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mZuDangDown);
            mNonPersistenLogicMember.mOpenActionSpr = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mOpenActionSpr);
            mNonPersistenLogicMember.mJiaoYiXuanZhuanAnNiu = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mJiaoYiXuanZhuanAnNiu);
            mNonPersistenLogicMember.mDown1 = mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mDown1);
            UpdateVip();
            UpdateZhanLi();
            UpdateDengJi();
            UpdateName();
            UpdateTouXiang();
            UpdateSysOpen();
            UpDateVipIconFrame();
            // The child UI gets this module and the root object found at JieDuanMuBiaoRoot/Root.
            mNonPersistenLogicMember.mJieDuanMuBiaoUI = new JieDuanMuBiaoUI(this, CommonUtils.GetGameObject(mUI2DBase, "JieDuanMuBiaoRoot/Root"));

            // Opens the shared top bar, and the chat button module in lobby mode. It then
            // registers a back entry on the top bar with no callback, text from StrTable id
            // 100216, and four money types.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().Open();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().Open(UINodeTpye.DaTing);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(null, StrTable.getStr(100216), new List<PublicEnum.MoneyType> { PublicEnum.MoneyType.MT_TILI, PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_BlueDiamond, PublicEnum.MoneyType.MT_JinBi });

            // Each entry object is bound to its click handler through UIButtonDelayMgr, with this
            // module as owner. OpenActionSpr and HuiKui pass 12 as the third argument, BuZhen
            // passes 1, and the others pass 4. An entry hidden later still keeps its binding.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UIWidget>(mUI2DBase, mOpenActionSpr).gameObject, 12, new UIEventListener.VoidDelegate[] { OpenActionSprOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UIWidget>(mUI2DBase, mHuiKui).gameObject, 12, new UIEventListener.VoidDelegate[] { OpenHuiKuionClick }, null, null, false);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanJiaMianBanDi).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenWanJiaMianBan }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPaiHang).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenPaiHang }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mYouXiang).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenYouXiang }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHuoDong).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenHuoDong }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBeiBao).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenBeiBao }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHaoYou).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenHaoYou }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJingJi).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenJingJi }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJuQing).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenJuQing }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRiChang).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenRiChang }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mGongHui).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenGongHui }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChongZhi).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenChongZhi }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPaiDian).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenPaiDian }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQiTianLe).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenLinShiHuoDong1 }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShouChong).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenLinShiHuoDong2 }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJuBaoPeng).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenJuBaoPeng }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLimitShenJiang).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenXianShiShenJiang }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRankAvtivity).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenRankActivity }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mYangCheng).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenYangCheng }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPaiKu).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenPaiKu }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiSheng).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenTiSheng }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRenWu).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenRenWu }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiaoYi).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenJiaoYi }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShangDian).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenShangDian }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPaiMai).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenPaiMai }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHeiShi).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenHeiShi }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mActXSTQ).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenXSTQ }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTeQuanKa).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenTeQuanKa }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCiRiHuoDong).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenCiRiHuoDong }, null, null, false);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBeStrong).gameObject, 4, new UIEventListener.VoidDelegate[] { OpenGetStrong }, null, null, false);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBuZhenBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickEm }, null, null, false);
            // Creates the BeStrong and VIP particles. The VIP particle is then moved and scaled by
            // hand, which needs HandleCreate to have filled mInstance first.
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mBeStrongParticle).HandleCreate();

            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleVIP).HandleCreate();
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleVIP).mInstance.transform.localPosition = new Vector3(-75.2f, 1.1f, 0f);
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleVIP).mInstance.transform.localScale = new Vector3(290f, 320f, 0f);


            // Caches the creation times before the activity checks below run.
            mNonPersistenLogicMember.mOpenSeverTime = (PlayState.mainPlayer as MainPlayer).Attribute.mSeverCreateTime;
            mNonPersistenLogicMember.mCreatAccountTime = (PlayState.mainPlayer as MainPlayer).Attribute.mAccountCreateTime;
            // Starts the per-frame Update calls; Close stops them with UnRegistUpdate.
            RegistUpdate();
            // Sets the visibility of each activity entry. Most of these end by re-packing the
            // HuiKui table or the top row, so the final layout follows the last of them.
            OpenOrCloseSevenDaysButton();
            OnDisplayShouChongIcon();
            OnDisplauLimitShenJiangIcon();
            JuBaoPenCloseOrOpen();
            OpenOrCloseFightPowRankButton();
            QiTianLeRedPoint();
            CiRiHuoDongCloseOrOpen();
            RegistNonPersistenEvent();
            // The TQK entry shows only when GlobalSetup.mTequanka is 1.
            OpenTeQuanKa(Singleton<GlobalSetup>.GetSingleton().mTequanka == 1);
            // PlayState.isUnionOpen marks a pending union notice, which lights the GongHui dot
            // here. OpenGongHui clears both the flag and the dot.
            if (PlayState.isUnionOpen)
            {
                CommonUtils.GetGameObject(mUI2DBase, "ZuDangPanel/Down/GongHui/TiShi").SetActive(true);
            }
            // Attaches each red-point rule to the TiShi dot of its entry; Close detaches them.
            // TiShengRedPoint also has ChangeState called once with EN_NONE right after it is
            // attached.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingJuQingRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Right/JuQing/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForDaTingUIStar>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "ZuDangPanel/Down/PaiKu/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForDaTingUIBR>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "ZuDangPanel/Down/PaiDian/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsNewShop>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "ZuDangPanel/Down/JiaoYi/ShangDian/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<HunsiEnterRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "ZuDangPanel/Down/YangCheng/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TaskRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "ZuDangPanel/Down/RenWu/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TiShengRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "ZuDangPanel/Down/TiSheng/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TiShengRedPoint>().ChangeState(EEventName.EN_NONE);
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPVPEnter>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Right/JingJi/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingRedSystemForBeiBao>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Left/BeiBao/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Left/KuoChong/Container/HaoYou/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingShiChangRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "ZuDangPanel/Down/JiaoYi/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingHeiShiEnterRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "ZuDangPanel/Down/JiaoYi/HeiShi/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingGongHuiRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "ZuDangPanel/Down/GongHui/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<RiChangRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Right/RiChang/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<YYActListRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Right/HuoDong/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<YYActJuBaoPenRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Right/HuiKui/LinShiHuoDong/Table1/Three/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ActivitySecondAward>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Right/CiRi/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TeQuanKaRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Right/HuiKui/LinShiHuoDong/Table1/TQK/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingDiAnNiuRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "OpenAction/OpenActionTiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingHuiKuiAnNiuRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Right/HuiKui/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingZhenRongRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "ZuDangPanel/Down/BuZhen/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FirstChargeRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Right/Two/TiShi"));
            // Lock overlays, the chapter hint and the experience bar are refreshed only now, after
            // the widgets they touch exist. EN_UI_NEWDATING_OPEN is then posted to other
            // listeners.
            RefreshOpenTips();
            ZhangJieYuTiShiLabel();
            refreshExp();
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UI_NEWDATING_OPEN));
            OpenPost();

            // Asks the server for union detail info, the building list, union request players and
            // the be-helper list. It then asks for updated activity config, sending the version
            // held in actversion with the request.
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestUnionDetailInfo, null);

            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgGetBuildingList, null);
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgGetUnionRequestPlayers, null);
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgrequestUnionBeHelperList, null);
            NetProto.MsgAllYYActCfg m = new NetProto.MsgAllYYActCfg();
            m.version = (PlayState.mainPlayer as MainPlayer).Attribute.actversion;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgRequestUpdateActCfg, m);
            // Final visual state: the JingJi pop hint, the XSTQ entry, the packed bottom and right
            // rows, and the level-gated TiSheng hint.
            PiaoChuangTiShi();
            OpenXinShouTeQuan(Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XinShouTeQuanActivityUI>().mPersistenLogicMember.isOpen);
            RefreshDownActionIcon();
            RefreshRightActionIcon();
            RefreshSaoDangTiShi();
        }

        /// <summary>
        /// Shows the hint under TiSheng only at levels 10 and 11. Level 9 or level 12 hides it.
        /// </summary>
        private void RefreshSaoDangTiShi()
        {
            int lv = (int)(PlayState.mainPlayer as MainPlayer).Attribute.mLevel;
            if (lv >= 10 && lv < 12)
            {
                CommonUtils.GetGameObject(mUI2DBase, mSaoDangTiShiUI).SetActive(true);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mSaoDangTiShiUI).SetActive(false);
            }
        }

        /// <summary>
        /// Paths of the bottom-row entries in packing order, paired by index with
        /// mDownActionIconPosition. Both arrays hold 8 items, so the packed list can never run past
        /// the positions.
        /// </summary>
        private string[] mDownActionIcons = new string[8] { "ZuDangPanel/Down/PaiDian", "ZuDangPanel/Down/RenWu", "ZuDangPanel/Down/GongHui", "ZuDangPanel/Down/JiaoYi", "ZuDangPanel/Down/BuZhen", "ZuDangPanel/Down/PaiKu", "ZuDangPanel/Down/YangCheng", "ZuDangPanel/Down/TiSheng" };
        /// <summary>
        /// Slots from right to left on y -257, roughly 95 to 100 units apart. Slot 0 is the
        /// rightmost.
        /// </summary>
        private Vector3[] mDownActionIconPosition = new Vector3[8]
        {
            new Vector3(419,-257,0),
            new Vector3(323,-257,0),
            new Vector3(225,-257,0),
            new Vector3(125,-257,0),
            new Vector3(29,-257,0),
            new Vector3(-68,-257,0),
            new Vector3(-161,-257,0),
            new Vector3(-259,-257,0)
        };

        /// <summary>
        /// Right-column entries, paired by index with mRightActionPostion.
        /// </summary>
        private string[] mRightActionIcons = new string[3] { "Right/JuQing", "Right/JingJi", "Right/RiChang" };
        /// <summary>
        /// Arrow sprite of the HuiKui toggle, turned by OpenOrColseHuiKui.
        /// </summary>
        private string mHuiKuiXuanZhuanAnNiu = "Right/HuiKui/XuanZhuan";
        private string mJiaoYiXuanZhuanAnNiu = "ZuDangPanel/Down/JiaoYi/XuanZhuan";
        /// <summary>
        /// The HuiKui table itself. It is shown or hidden by rotation rather than by active state.
        /// </summary>
        private string mLingShiHuoDong = "Right/HuiKui/LinShiHuoDong";
        private string mZuDangDown = "ZuDangPanel/Down";
        private string mOpenActionSpr = "OpenActionSpr";
        private string mOpenActJianTou = "OpenActionSpr/Spr";

        /// <summary>
        /// Shows each right-column entry whose unlock condition holds, then packs the shown entries
        /// from the top. JingJi opens on either of two conditions. Example: JuQing and RiChang open
        /// with JingJi closed puts JuQing at y 56 and RiChang at y -52, leaving the lowest slot
        /// empty.
        /// </summary>
        private void RefreshRightActionIcon()
        {
            List<string> icons = new List<string>();

            if (CommonUtils.ReachCondition((int)RightActionIcon.JuQing, true) == true)
            {
                CommonUtils.GetGameObject(mUI2DBase, mRightActionIcons[0]).SetActive(true);
                icons.Add(mRightActionIcons[0]);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mRightActionIcons[0]).SetActive(false);
            }
            if (CommonUtils.ReachCondition((int)RightActionIcon.JingJiiShanggu, true) == true ||
                CommonUtils.ReachCondition((int)RightActionIcon.JingJi, true) == true)
            {
                CommonUtils.GetGameObject(mUI2DBase, mRightActionIcons[1]).SetActive(true);
                icons.Add(mRightActionIcons[1]);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mRightActionIcons[1]).SetActive(false);
            }
            if (CommonUtils.ReachCondition((int)RightActionIcon.RiChang, true) == true)
            {
                CommonUtils.GetGameObject(mUI2DBase, mRightActionIcons[2]).SetActive(true);
                icons.Add(mRightActionIcons[2]);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mRightActionIcons[2]).SetActive(false);
            }
            for (int i = 0; i < icons.Count; ++i)
            {
                CommonUtils.GetGameObject(mUI2DBase, icons[i]).transform.localPosition = mRightActionPostion[i];
            }
        }

        /// <summary>
        /// Three slots on x 504, from top to bottom.
        /// </summary>
        private Vector3[] mRightActionPostion = new Vector3[3] {new Vector3(504,56,0),new Vector3(504,-52,0),new Vector3(504,-167,0)};
        /// <summary>
        /// Packs the bottom row the same way. BuZhen and PaiKu are always added to the list after
        /// JiaoYi and are never switched here, so they always take two slots. Example: with only
        /// PaiDian and TiSheng unlocked, PaiDian goes to x 419, BuZhen to 323, PaiKu to 225 and
        /// TiSheng to 125.
        /// </summary>
        private void RefreshDownActionIcon()
        {
            List<string> icons = new List<string>();

            if (CommonUtils.ReachCondition((int)DownActionIcon.PaiDian, true) == true)
            {
                CommonUtils.GetGameObject(mUI2DBase, mDownActionIcons[0]).SetActive(true);
                icons.Add(mDownActionIcons[0]);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mDownActionIcons[0]).SetActive(false);
            }
            if (CommonUtils.ReachCondition((int)DownActionIcon.RenWu, true) == true)
            {
                CommonUtils.GetGameObject(mUI2DBase, mDownActionIcons[1]).SetActive(true);
                icons.Add(mDownActionIcons[1]);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mDownActionIcons[1]).SetActive(false);
            }
            if (CommonUtils.ReachCondition((int)DownActionIcon.GongHui, true) == true)
            {
                CommonUtils.GetGameObject(mUI2DBase, mDownActionIcons[2]).SetActive(true);
                icons.Add(mDownActionIcons[2]);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mDownActionIcons[2]).SetActive(false);
            }
            // JiaoYi holds the shop, auction and HeiShi entries, so it appears when either JiaoYi
            // or HeiShi is unlocked.
            if (CommonUtils.ReachCondition((int)DownActionIcon.JiaoYi, true) == true ||
                CommonUtils.ReachCondition((int)DownActionIcon.HeiShi, true) == true)
            {
                CommonUtils.GetGameObject(mUI2DBase, mDownActionIcons[3]).SetActive(true);
                icons.Add(mDownActionIcons[3]);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mDownActionIcons[3]).SetActive(false);
            }
            icons.Add(mDownActionIcons[4]);
            icons.Add(mDownActionIcons[5]);
            // YangCheng stays visible when any of YangCheng, BuZhen or PaiKu is unlocked, which is
            // the same test OpenYangCheng uses.
            if (CommonUtils.ReachCondition((int)DownActionIcon.YangCheng, true) == true ||
                CommonUtils.ReachCondition((int)DownActionIcon.BuZhen, true) == true ||
                CommonUtils.ReachCondition((int)DownActionIcon.PaiKu, true) == true)
            {
                CommonUtils.GetGameObject(mUI2DBase, mDownActionIcons[6]).SetActive(true);
                icons.Add(mDownActionIcons[6]);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mDownActionIcons[6]).SetActive(false);
            }
            if (CommonUtils.ReachCondition((int)DownActionIcon.TiSheng, true) == true)
            {
                CommonUtils.GetGameObject(mUI2DBase, mDownActionIcons[7]).SetActive(true);
                icons.Add(mDownActionIcons[7]);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mDownActionIcons[7]).SetActive(false);
            }

            // Only listed entries are moved. A hidden entry keeps its old position, which does not
            // matter while it is inactive.
            for (int i = 0; i < icons.Count; ++i)
            {
                CommonUtils.GetGameObject(mUI2DBase, icons[i]).transform.localPosition = mDownActionIconPosition[i];
            }
        }

        /// <summary>
        /// Flips the expanded flag first, then plays the animation for the new value.
        /// </summary>
        private void OpenHuiKuionClick(GameObject go)
        {
            mNonPersistenLogicMember.mIsOpenHuiKui = !mNonPersistenLogicMember.mIsOpenHuiKui;
            OpenOrColseHuiKui();
        }

        /// <summary>
        /// The table is shown by setting its rotation to identity, and hidden by turning it 90
        /// degrees about X so it stands edge-on. The arrow sprite turns from 0 to 180 degrees or
        /// back over 0.3 s. Its TweenRotation is added on first use and reused after that.
        /// </summary>
        private void OpenOrColseHuiKui()
        {
            UISprite ysp = CommonUtils.GetComponent<UISprite>(mUI2DBase, mHuiKuiXuanZhuanAnNiu);
            if (mNonPersistenLogicMember.mIsOpenHuiKui)
            {
                CommonUtils.GetGameObject(mUI2DBase, mLingShiHuoDong).transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                if (null == ysp.GetComponent<TweenRotation>())
                {
                    ysp.gameObject.AddComponent<TweenRotation>();
                }
                TweenRotation m_twieen = ysp.GetComponent<TweenRotation>();
                m_twieen.from = new Vector3(0, 0, 0);
                m_twieen.to = new Vector3(0, 0, 180);
                m_twieen.duration = 0.3f;
                // Two keys with zero tangents give a curve that starts and ends flat, so the tween
                // eases in and out. The same curve is used by every tween in this file except
                // those in PlayerTweenFrist.
                Keyframe[] keyfor = new Keyframe[2];
                keyfor[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor[1] = new Keyframe(1f, 1f, 0f, 0f);
                m_twieen.animationCurve = new AnimationCurve(keyfor);
                // ResetToBeginning before PlayForward restarts the tween from its new from value,
                // even if an earlier run already finished.
                m_twieen.ResetToBeginning();
                m_twieen.PlayForward();
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mLingShiHuoDong).transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
                if (null == ysp.GetComponent<TweenRotation>())
                {
                    ysp.gameObject.AddComponent<TweenRotation>();
                }
                TweenRotation m_twieen = ysp.GetComponent<TweenRotation>();
                m_twieen.from = new Vector3(0, 0, 180);
                m_twieen.to = new Vector3(0, 0, 0);
                m_twieen.duration = 0.3f;
                Keyframe[] keyfor = new Keyframe[2];
                keyfor[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor[1] = new Keyframe(1f, 1f, 0f, 0f);
                m_twieen.animationCurve = new AnimationCurve(keyfor);
                m_twieen.ResetToBeginning();
                m_twieen.PlayForward();
            }
        }

        /// <summary>
        /// Ends any guide step tied to this button, then opens BuZhenUI on the player's normal
        /// formation, with -1 and null as the other arguments.
        /// </summary>
        private void OnClickEm(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open((PlayState.mainPlayer as MainPlayer).mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_NORMAL), -1, null);
        }
        #region 动画
        /// <summary>
        /// Handles clicks on the arrow at OpenActionSpr. If the JiaoYi sub-menu is expanded
        /// (Control2 true), it flips Control2 and plays ShowAnima1 to collapse it, so the sub-menu
        /// does not stay expanded as the bar moves. Then the bar flag flips and ShowDownAnNiu
        /// animates the bar to the new state.
        /// </summary>
        private void OpenActionSprOnClick(GameObject go)
        {
            if (Control2 == true)
            {
                Control2 = !Control2;
                NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(ShowAnima1());
            }
            NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mIsOpenDownAnNiu = !NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mIsOpenDownAnNiu;
            NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mShowDownAnNiu = GameManager.GetSingleton().StartCoroutine(ShowDownAnNiu());
        }

        /// <summary>
        /// Does all its work before the single yield, so the coroutine ends on the next frame.
        /// Hiding slides ZuDangPanel/Down from mDown1's position to (950, 220) in 0.4 s while
        /// fading out in 0.3 s. Showing reverses the slide and fades in over 0.2 s. The arrow turns
        /// 0 to 180 on hide and back on show, in 0.2 s.
        /// </summary>
        IEnumerator ShowDownAnNiu()
        {
            if (!NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mIsOpenDownAnNiu)
            {
                if (null == NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mMoveDown.GetComponent<TweenPosition>())
                {
                    NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mMoveDown.gameObject.AddComponent<TweenPosition>();
                }
                TweenPosition m_twieen = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mMoveDown.GetComponent<TweenPosition>();
                // mDown1 is a separate marker transform. Its position is where the bar returns, so
                // moving the marker in the UI moves the bar's shown position.
                m_twieen.from = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mDown1.localPosition;
                m_twieen.to = new Vector3(950, 220, 0);
                m_twieen.duration = 0.4f;
                Keyframe[] keyfor = new Keyframe[2];
                keyfor[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor[1] = new Keyframe(1f, 1f, 0f, 0f);
                m_twieen.animationCurve = new AnimationCurve(keyfor);
                m_twieen.ResetToBeginning();
                m_twieen.PlayForward();
                if (null == NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mMoveDown.GetComponent<TweenAlpha>())
                {
                    NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mMoveDown.gameObject.AddComponent<TweenAlpha>();
                }

                TweenAlpha t_twieen = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mMoveDown.GetComponent<TweenAlpha>();
                t_twieen.from = 1;
                t_twieen.to = 0;
                // Style.Once plays the fade a single time and stops at the target alpha.
                t_twieen.style = UITweener.Style.Once;
                t_twieen.duration = 0.3f;
                Keyframe[] keyfor01 = new Keyframe[2];
                keyfor01[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor01[1] = new Keyframe(1f, 1f, 0f, 0f);
                t_twieen.animationCurve = new AnimationCurve(keyfor01);
                t_twieen.ResetToBeginning();
                t_twieen.PlayForward();

                if (null == NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mOpenActionSpr.GetComponent<TweenRotation>())
                {
                    NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mOpenActionSpr.gameObject.AddComponent<TweenRotation>();
                }
                TweenRotation rot_twieen = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mOpenActionSpr.GetComponent<TweenRotation>();
                rot_twieen.from = new Vector3(0, 0, 0);
                rot_twieen.to = new Vector3(0, 0, 180);
                rot_twieen.duration = 0.2f;
                Keyframe[] keyfor3 = new Keyframe[2];
                keyfor3[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor3[1] = new Keyframe(1f, 1f, 0f, 0f);
                rot_twieen.animationCurve = new AnimationCurve(keyfor3);
                rot_twieen.ResetToBeginning();
                rot_twieen.PlayForward();
            }
            else
            {
                if (null == NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mMoveDown.GetComponent<TweenPosition>())
                {
                    NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mMoveDown.gameObject.AddComponent<TweenPosition>();
                }
                TweenPosition m_twieen = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mMoveDown.GetComponent<TweenPosition>();
                m_twieen.from = new Vector3(950, 220, 0);
                m_twieen.to = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mDown1.localPosition;
                m_twieen.duration = 0.4f;
                Keyframe[] keyfor = new Keyframe[2];
                keyfor[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor[1] = new Keyframe(1f, 1f, 0f, 0f);
                m_twieen.animationCurve = new AnimationCurve(keyfor);
                m_twieen.ResetToBeginning();
                m_twieen.PlayForward();

                if (null == NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mMoveDown.GetComponent<TweenAlpha>())
                {
                    NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mMoveDown.gameObject.AddComponent<TweenAlpha>();
                }

                TweenAlpha t_twieen = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mMoveDown.GetComponent<TweenAlpha>();
                t_twieen.from = 0f;
                t_twieen.to = 1f;
                t_twieen.style = UITweener.Style.Once;
                t_twieen.duration = 0.2f;
                Keyframe[] keyfor01 = new Keyframe[2];
                keyfor01[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor01[1] = new Keyframe(1f, 1f, 0f, 0f);
                t_twieen.animationCurve = new AnimationCurve(keyfor01);
                t_twieen.ResetToBeginning();
                t_twieen.PlayForward();

                if (null == NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mOpenActionSpr.GetComponent<TweenRotation>())
                {
                    NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mOpenActionSpr.gameObject.AddComponent<TweenRotation>();
                }
                TweenRotation rot_twieen = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mOpenActionSpr.GetComponent<TweenRotation>();
                rot_twieen.from = new Vector3(0, 0, 180);
                rot_twieen.to = new Vector3(0, 0, 0);
                rot_twieen.duration = 0.2f;
                Keyframe[] keyfor3 = new Keyframe[2];
                keyfor3[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor3[1] = new Keyframe(1f, 1f, 0f, 0f);
                rot_twieen.animationCurve = new AnimationCurve(keyfor3);
                rot_twieen.ResetToBeginning();
                rot_twieen.PlayForward();
            }
            yield return null;
        }

        #endregion

        private void OpenGetStrong(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BeStrongerUI>().Open();
        }

        /// <summary>
        /// Hides the JingJi pop hint when called with true, or when the player is below level 3;
        /// otherwise shows it. Open and the attribute-update event call it without arguments, so
        /// only the level rule applies there.
        /// </summary>
        public void PiaoChuangTiShi(bool ishandle = false)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (ishandle)
            {
                CommonUtils.GetGameObject(mUI2DBase, mPiaoChuang).SetActive(false);
                return;
            }
            if ((PlayState.mainPlayer as MainPlayer).Attribute.mLevel < 3)
            {
                CommonUtils.GetGameObject(mUI2DBase, mPiaoChuang).SetActive(false);
                return;
            }

            CommonUtils.GetGameObject(mUI2DBase, mPiaoChuang).SetActive(true);

        }

        /// <summary>
        /// Fills the experience bar with current experience divided by the experience entry for the
        /// current level in RoleLevelUpgradeCfgMgr. Example: 450 out of 1000 sets the slider to
        /// 0.45. It is refreshed on open and on EN_MAINPLAYER_EXP.
        /// </summary>
        public void refreshExp()
        {
            uint level = (PlayState.mainPlayer as MainPlayer).Attribute.mLevel;
            RoleLevelUpgradeCfg cost = Singleton<RoleLevelUpgradeCfgMgr>.GetSingleton().mRoleLevelUpgradeCfg[level];
            int ccExp = (PlayState.mainPlayer as MainPlayer).Attribute.mCurExp;
            CommonUtils.GetComponent<UISlider>(mUI2DBase, mWangJiaExp).value = (float)ccExp / (float)cost.mExperience;
        }

        public void UpdateCenterUI()
        {

        }

        /// <summary>
        /// Looks up the head image by the player's resource id, then sets its atlas and sprite on
        /// the cached icon.
        /// </summary>
        public void UpdateTouXiang()
        {
            PlayerHeadImg m = Player.GetHeadImg((uint)(PlayState.mainPlayer as MainPlayer).Attribute.mRes_id);
            CommonUtils.SetIcon(mNonPersistenLogicMember.WanJiaTouXiang, m.headImgAltas, m.headImg);
        }

        public void UpdateVip()
        {
            mNonPersistenLogicMember.VipLevel.text = (PlayState.mainPlayer as MainPlayer).Attribute.mVIPLevel.ToString();
        }

        /// <summary>
        /// Shows the frame sprite named by VipIconSprName, or hides the widget when that method
        /// returns its "0" marker.
        /// </summary>
        public void UpDateVipIconFrame()
        {
            UISprite sp = CommonUtils.GetComponent<UISprite>(mUI2DBase, mVipIcon);
            string spName = VipIconSprName();
            if (spName != "0")
            {
                sp.gameObject.SetActive(true);
                sp.spriteName = spName;
            }
            else
            {
                sp.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Static, so it needs no open lobby. It returns the sprite name of the player's current
        /// head frame, or "0" when HeadFrameMgr has no config for that frame id.
        /// </summary>
        public static string VipIconSprName()
        {
            HeadFrameCfg frame = Singleton<HeadFrameMgr>.GetSingleton().GetHeadFrameCfg((PlayState.mainPlayer as MainPlayer).mCompleteMember.mHeadFrame.mCurHeadFramID);
            if (frame != null)
            {
                return frame.mIconSpriteName;
            }
            return "0";
        }

        /// <summary>
        /// Shows MaxFightPow from the player's complete member. Both fight-power events refresh it.
        /// </summary>
        public void UpdateZhanLi()
        {
            mNonPersistenLogicMember.ZhanLiNumber.text = (PlayState.mainPlayer as MainPlayer).mCompleteMember.MaxFightPow.ToString();
        }

        public void UpdateDengJi()
        {
            mNonPersistenLogicMember.DengjiLevel.text = (PlayState.mainPlayer as MainPlayer).Attribute.mLevel.ToString();
        }

        public void UpdateName()
        {
            mNonPersistenLogicMember.PlayerName.text = (PlayState.mainPlayer as MainPlayer).Attribute.mName;
        }

        /// <summary>
        /// Picks the first UpcomingList entry whose opening condition is not yet reached, skipping
        /// keys below 10 and going in the manager's UpdateParam order, and stores its SysID in
        /// CurSysID. The panel stays hidden unless the player variable for that SysID reads "true",
        /// which PlayerTweenFrist sets. Once it does, icon, name and condition text are filled, the
        /// click is bound and the particle is recreated.
        /// </summary>
        public void UpdateSysOpen()
        {
            UpcomingList mUpcomingList = null;
            foreach (var d in Singleton<UpcomingListkMrg>.GetSingleton().UpdateParam)
            {
                if (d.Key < 10)
                {
                    continue;
                }
                OpeningCondition t_OpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(d.Value.Opnelevel);
                if (CommonUtils.ReachCondition(t_OpeningCondition.gKCondition, t_OpeningCondition.levelCondition, t_OpeningCondition.arenaStage, t_OpeningCondition.victoryCount, true) == false)
                {
                    mUpcomingList = d.Value;
                    CurSysID = mUpcomingList.SysID;
                    break;
                }
            }

            // No locked system is left, so the panel hides and CurSysID keeps its previous value.
            if (mUpcomingList == null)
            {
                mNonPersistenLogicMember.SysOpenUI.gameObject.SetActive(false);
                return;
            }
            if (mUpcomingList != null && (PlayState.mainPlayer as MainPlayer).GetPlayerVaris(CurSysID.ToString()) == "true")
            {
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, mNonPersistenLogicMember.SysOpenUI.transform.FindChild(mSysIcon).GetComponent<UITexture>(), mUpcomingList.uiIcon, null);
                mNonPersistenLogicMember.SysOpenUI.transform.FindChild(mSysName).GetComponent<UILabel>().text = mUpcomingList.SysName;
                OpeningCondition tOpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(mUpcomingList.Opnelevel);

                string conditionText = "";
                // The condition text comes from the first non-zero field, checked in the order
                // stage, level, arena stage, then victory count.
                if (tOpeningCondition.gKCondition != 0)
                {
                    // Example: id 10021 ends in 1, so StrTable 100826 is used; any other last
                    // digit uses 100102. The first four digits, 1002, select the region config,
                    // and id / 10 = 1002 gives the stage text 1-2. Substring(0, 4) needs an id of
                    // at least four digits.
                    int id = tOpeningCondition.gKCondition;
                    string tString = id % 10 == 1 ? StrTable.getStr(100826) : StrTable.getStr(100102);
                    RegionPropertyCfg tRegionPropertyCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(uint.Parse(id.ToString().Substring(0, 4)));
                    if (tRegionPropertyCfg == null)
                    {
                        // A missing region config returns before the panel is filled or shown,
                        // leaving it as it was.
                        return;
                    }
                    string name = tRegionPropertyCfg.mName;
                    string stageText = string.Format("{0}-{1}", id / 10 / 1000, id / 10 % 1000);
                    conditionText = string.Format(StrTable.getStr(100827), tString, stageText);
                }
                else if (tOpeningCondition.levelCondition != 0)
                {
                    conditionText = string.Format(StrTable.getStr(100263), tOpeningCondition.levelCondition);
                }
                else if (tOpeningCondition.arenaStage != 0)
                {
                    conditionText = string.Format(StrTable.getStr(101432), Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageName(tOpeningCondition.arenaStage));
                }
                else
                {
                    conditionText = string.Format(StrTable.getStr(100828), tOpeningCondition.victoryCount);
                }
                mNonPersistenLogicMember.SysOpenUI.transform.FindChild(mOpenLvel).GetComponent<UILabel>().text = conditionText;

                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mNonPersistenLogicMember.SysOpenUI.gameObject, 4, new UIEventListener.VoidDelegate[] { SysOpenClick }, null, null, false);
                mNonPersistenLogicMember.SysOpenUI.gameObject.SetActive(true);
                // Creates the particle if it has no instance, then calls HandleCreate again and
                // turns the instance 180 degrees about Y.
                if (mNonPersistenLogicMember.SysOpenUI.transform.FindChild("Particle").GetComponent<NGUIParticle>().mInstance == null)
                {
                    mNonPersistenLogicMember.SysOpenUI.transform.FindChild("Particle").GetComponent<NGUIParticle>().HandleCreate();
                }

                NGUIParticle mParticle = mNonPersistenLogicMember.SysOpenUI.transform.FindChild("Particle").GetComponent<NGUIParticle>();
                mParticle.HandleCreate();
                mParticle.mInstance.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }
            else
            {
                mNonPersistenLogicMember.SysOpenUI.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The end of PlayerTweenFrist's slide and EN_NEWFUNCTIONOPEN_FINISH both arrive here. The
        /// panel is made visible, and UpdateSysOpen then settles its content and hides it again
        /// when no flagged system remains.
        /// </summary>
        private void OnSysPlayTweenBack()
        {
            mNonPersistenLogicMember.SysOpenUI.gameObject.SetActive(true);
            UpdateSysOpen();

        }

        /// <summary>
        /// Runs on EN_ZHUJIANMIANRIGHT to introduce the next locked system. It finds the entry the
        /// same way UpdateSysOpen does and sets that SysID's player variable to "true" so
        /// UpdateSysOpen will show it. Then it removes the particle, zeroes alpha and places the
        /// panel 200 units right of the Container widget. After a 0.6 s delay four tweens run
        /// together: scale in with overshoot, slide left, turn from 180 degrees about Y, and fade
        /// in.
        /// </summary>
        private void PlayerTweenFrist()
        {
            UpcomingList mUpcomingList = null;
            mNonPersistenLogicMember.SysOpenUI.gameObject.SetActive(false);

            foreach (var d in Singleton<UpcomingListkMrg>.GetSingleton().UpdateParam)
            {
                if (d.Key < 10)
                {
                    continue;
                }
                OpeningCondition t_OpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(d.Value.Opnelevel);
                if (CommonUtils.ReachCondition(t_OpeningCondition.gKCondition, t_OpeningCondition.levelCondition, t_OpeningCondition.arenaStage, t_OpeningCondition.victoryCount, true) == false)
                {
                    mUpcomingList = d.Value;
                    CurSysID = mUpcomingList.SysID;
                    break;
                }
            }

            // The SysID is written again from the found entry before the variable is saved, so
            // CurSysID and the flag always name the same system.
            if (mUpcomingList != null)
            {
                CurSysID = mUpcomingList.SysID;
                PlayState.mainPlayer.SetPlayerVaris(CurSysID.ToString(), "true");
            }

            UpdateSysOpen();
            mNonPersistenLogicMember.SysOpenUI.transform.FindChild("Particle").GetComponent<NGUIParticle>().HandleDelete();
            mNonPersistenLogicMember.SysOpenUI.alpha = 0f;

            // Container's local position is the panel's resting place; the slide starts 200 units
            // to its right on x.
            Vector3 pos = CommonUtils.GetGameObject(mUI2DBase, mSysOpenTishiPosWidget).transform.localPosition;
            mNonPersistenLogicMember.SysOpenUI.transform.localPosition = new Vector3(pos.x + 200, mNonPersistenLogicMember.SysOpenUI.gameObject.transform.localPosition.y, 0);

            // The scale curve rises past 1, to about 1.18 near its middle, then settles at 1,
            // giving a bounce. The target is the panel's scale as it was before the tween.
            TweenScale twieenScale = mNonPersistenLogicMember.SysOpenUI.gameObject.AddComponent<TweenScale>();
            twieenScale.from = new Vector3(0, 0, 0);
            twieenScale.to = mNonPersistenLogicMember.SysOpenUI.gameObject.transform.localScale;
            twieenScale.style = UITweener.Style.Once;
            twieenScale.duration = 0.7f;
            twieenScale.delay = 0.6f;
            Keyframe[] ke;
            ke = new Keyframe[3];
            ke[0] = new Keyframe(0, 0, 2f, 2f);
            ke[1] = new Keyframe(0.5098053f, 1.183372f, 0.8937716f, 0.8937716f);
            ke[2] = new Keyframe(1, 1, 0f, 0f);
            twieenScale.animationCurve = new AnimationCurve(ke);
            TweenPosition twieenPosition = mNonPersistenLogicMember.SysOpenUI.gameObject.AddComponent<TweenPosition>();
            twieenPosition.to = pos;
            twieenPosition.from = new Vector3(pos.x + 200, pos.y, 0);
            twieenPosition.duration = 0.6f;
            twieenPosition.delay = 0.6f;
            ke = new Keyframe[2];
            ke[0] = new Keyframe(0, 0, 0f, 1f);
            ke[1] = new Keyframe(1, 1, 1f, 0f);
            twieenPosition.animationCurve = new AnimationCurve(ke);
            // When the position tween finishes, Finish refreshes the panel through
            // OnSysPlayTweenBack.
            twieenPosition.AddOnFinished(Finish);
            TweenRotation twieenRotation = mNonPersistenLogicMember.SysOpenUI.gameObject.AddComponent<TweenRotation>();
            twieenRotation.enabled = true;
            twieenRotation.from = new Vector3(0, 180f, 0);
            twieenRotation.to = new Vector3(0, 0, 0);
            twieenRotation.duration = 0.6f;
            twieenRotation.delay = 0.6f;
            twieenRotation.ResetToBeginning();
            twieenRotation.PlayForward();
            TweenAlpha tweenAlpha = mNonPersistenLogicMember.SysOpenUI.gameObject.AddComponent<TweenAlpha>();
            tweenAlpha.from = 0;
            tweenAlpha.to = 1;
            tweenAlpha.duration = 0.5f;
            tweenAlpha.delay = 0.6f;
            ke = new Keyframe[2];
            ke[0] = new Keyframe(0, 0, 0f, 1f);
            ke[1] = new Keyframe(1, 1, 1f, 0f);
            tweenAlpha.animationCurve = new AnimationCurve(ke);
        }

        /// <summary>
        /// Callback of the position tween started in PlayerTweenFrist.
        /// </summary>
        private void Finish()
        {
            OnSysPlayTweenBack();
        }

        /// <summary>
        /// Opens the detail UI for the system announced on the panel.
        /// </summary>
        private void SysOpenClick(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OpenGamePlayNewUI>().Open(CurSysID);
        }

        private void OpenWanJiaMianBan(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<YingXiongTuanUI>().Open();
        }

        /// <summary>
        /// Returns when opening condition 8 is not reached. If the player already stands inside the
        /// PVE point's radius times sqrt(1.5), the stage UI opens through ChapterGuanKaControl.
        /// Otherwise, if the player object is active, mPVEType is set to 1, a navigation command
        /// with stop distance 1 is posted to the player's receiver, and AutoNaviUI opens.
        /// </summary>
        private void OpenJuQing(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            OpeningCondition tOpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(8);
            if (CommonUtils.ReachCondition(tOpeningCondition.gKCondition, tOpeningCondition.levelCondition, tOpeningCondition.arenaStage, tOpeningCondition.victoryCount) == false)
            {
                return;
            }

            Vector3 mycurpos = PlayState.mainPlayer.GetPosition();
            Vector3 destpos = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVEDestination();
            float pveDestRadius = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVEDestinationRadius();

            // Squared distances avoid a square root. Example: radius 4 gives a limit of 4 * 4 *
            // 1.5 = 24, so within about 4.9 units counts as arrived.
            if ((mycurpos - destpos).sqrMagnitude < pveDestRadius * pveDestRadius * 1.5f)
            {
                ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.Normal, 1, 1, EFBRegionLevel.EFBRL_NORMAL);
            }
            else
            {
                if (PlayState.mainPlayer.GetActive())
                {
                    DaTingController.mPVEType = 1;
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                    evt.AddParam("Destination", destpos);
                    evt.AddParam("StopDist", 1.0f);     
                    Singleton<EventManager>.GetSingleton().PostEvent(evt, PlayState.mainPlayer.eventReceiver);
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<AutoNaviUI>().Open();
                }
            }
        }

        private void OpenZhanXingTai(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuSystemUI>().Open();
        }

        private void OpenDaJiaoTang(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(eFormationType.FORMATION_TYPE_NORMAL, -1, null);
        }

        /// <summary>
        /// PaiDian needs opening condition 11 before CallCradUI opens.
        /// </summary>
        private void OpenPaiDian(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            OpeningCondition tOpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(11);
            if (CommonUtils.ReachCondition(tOpeningCondition.gKCondition, tOpeningCondition.levelCondition, tOpeningCondition.arenaStage, tOpeningCondition.victoryCount) == false)
            {
                return;
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CallCradUI>().Open();
        }

        /// <summary>
        /// Needs opening condition 10 before FuWenUI opens in OnlyFuWen mode.
        /// </summary>
        private void OpenMoFaShuiJing(GameObject obj)
        {
            OpeningCondition tOpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(10);
            if (CommonUtils.ReachCondition(tOpeningCondition.gKCondition, tOpeningCondition.levelCondition, tOpeningCondition.arenaStage, tOpeningCondition.victoryCount) == false)
            {
                return;
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FuWenUI>().Open(PyxAndFuWenConfigUI.ConfigName.OnlyFuWen);
        }

        private void OpenChuanSongMen(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorMainUI>().Open(-1);
        }

        /// <summary>
        /// Opens RiChangActivityUI if any of opening conditions 13, 22, 29, 12 and 24 is reached.
        /// The same five ids drive mRiChangNotOpen in RefreshOpenTips, so the two lists must change
        /// together.
        /// </summary>
        private void OpenRiChang(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            bool overState = false;
            OpeningCondition tOpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(13);
            OpeningCondition tOpeningCondition1 = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(22);
            OpeningCondition tOpeningCondition2 = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(29);
            OpeningCondition tOpeningCondition3 = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(12);
            OpeningCondition tOpeningCondition4 = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(24);
            if (CommonUtils.ReachCondition(tOpeningCondition.gKCondition, tOpeningCondition.levelCondition, tOpeningCondition.arenaStage, tOpeningCondition.victoryCount, true) == false
                && CommonUtils.ReachCondition(tOpeningCondition1.gKCondition, tOpeningCondition1.levelCondition, tOpeningCondition1.arenaStage, tOpeningCondition1.victoryCount, true) == false
                && CommonUtils.ReachCondition(tOpeningCondition2.gKCondition, tOpeningCondition2.levelCondition, tOpeningCondition2.arenaStage, tOpeningCondition2.victoryCount, true) == false
                && CommonUtils.ReachCondition(tOpeningCondition3.gKCondition, tOpeningCondition3.levelCondition, tOpeningCondition3.arenaStage, tOpeningCondition3.victoryCount, true) == false
                && CommonUtils.ReachCondition(tOpeningCondition4.gKCondition, tOpeningCondition4.levelCondition, tOpeningCondition4.arenaStage, tOpeningCondition4.victoryCount, true) == false)
            {
                overState = false;
            }
            else
            {
                overState = true;
            }
            if (overState == true)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<RiChangActivityUI>().Open();
            }
            else
            {
                // When none is reached, condition 13 is checked again with false as the last
                // argument and the result discarded.
                CommonUtils.ReachCondition(tOpeningCondition.gKCondition, tOpeningCondition.levelCondition, tOpeningCondition.arenaStage, tOpeningCondition.victoryCount, false);
            }
        }

        /// <summary>
        /// Flips Control1 and plays ShowAnima for the new value.
        /// </summary>
        private void OpenKuoChongLeft(GameObject obj)
        {
            Control1 = !Control1;
            NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(ShowAnima());
        }

        /// <summary>
        /// Flips Control2 and plays ShowAnima1: true expands the shop, auction and HeiShi entries,
        /// false collapses them.
        /// </summary>
        private void OpenJiaoYi(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            Control2 = !Control2;
            NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(ShowAnima1());
        }

        /// <summary>
        /// Ignores a click within 0.2 s of the last accepted one. With the last click at 10.0 s, a
        /// click at 10.15 s returns and one at 10.25 s goes through. An accepted click flips
        /// Control2, animates the sub-menu, then opens the player shop.
        /// </summary>
        private void OpenShangDian(GameObject obj)
        {
            if (0.2f + NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.TimesForJiaoYiOnClick > Time.realtimeSinceStartup)
            {
                return;
            }
            NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.TimesForJiaoYiOnClick = Time.realtimeSinceStartup;
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            Control2 = !Control2;
            NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(ShowAnima1());

            OpeningCondition tOpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(15);
            // A missing condition 15 opens the shop without any check.
            if (tOpeningCondition != null)
            {
                // Only the stage and level parts are checked here; arena stage and victory count
                // are passed as 0.
                if (CommonUtils.ReachCondition(tOpeningCondition.gKCondition, tOpeningCondition.levelCondition, 0, 0) == true)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().Open(EShopType.EST_PLAYER);
                }
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().Open(EShopType.EST_PLAYER);
            }
        }

        /// <summary>
        /// Same steps as OpenShangDian without the time guard, using condition 16 and the auction
        /// UI.
        /// </summary>
        private void OpenPaiMai(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            Control2 = !Control2;
            NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(ShowAnima1());

            OpeningCondition tOpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(16);
            if (tOpeningCondition != null)
            {
                if (CommonUtils.ReachCondition(tOpeningCondition.gKCondition, tOpeningCondition.levelCondition, 0, 0) == true)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PaiMaiHangUIcs>().Open();
                }
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PaiMaiHangUIcs>().Open();
            }
        }

        /// <summary>
        /// Same steps again, using condition 17 and HeiShiUI.
        /// </summary>
        private void OpenHeiShi(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            Control2 = !Control2;
            NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(ShowAnima1());

            OpeningCondition tOpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(17);
            if (tOpeningCondition != null)
            {
                if (CommonUtils.ReachCondition(tOpeningCondition.gKCondition, tOpeningCondition.levelCondition, 0, 0) == true)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HeiShiUI>().Open();
                }
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HeiShiUI>().Open();
            }
        }

        private void OpenXSTQ(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XinShouTeQuanActivityUI>().Open();
        }
        /// <summary>
        /// Click handler for the TQK entry. It shares a name with the bool overload, which only
        /// switches the entry's visibility.
        /// </summary>
        private void OpenTeQuanKa(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HongZuanShopUI>().Open();
        }

        /// <summary>
        /// Proceeds when either JingJi condition holds. Otherwise the JingJiiShanggu check is
        /// repeated with false and the click ends. Within sqrt(1.5) times the PVP radius,
        /// ArenaEnter opens directly. Farther away, an active player is sent there by navigation,
        /// with AutoNaviUI shown. Unlike OpenJuQing, it leaves mPVEType alone.
        /// </summary>
        private void OpenJingJi(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            if(CommonUtils.ReachCondition((int)RightActionIcon.JingJi, true) == false && CommonUtils.ReachCondition((int)RightActionIcon.JingJiiShanggu, true) == false)
            {
                CommonUtils.ReachCondition((int)RightActionIcon.JingJiiShanggu, false);
                return;
            }

            Vector3 mycurpos = PlayState.mainPlayer.GetPosition();
            Vector3 destpos = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVPDestination();
            float pvpDestRadius = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVPDestinationRadius();
            if ((mycurpos - destpos).sqrMagnitude < pvpDestRadius * pvpDestRadius * 1.5f)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaEnter>().Open(true);
                return;
            }

            if (PlayState.mainPlayer.GetActive())
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                evt.AddParam("Destination", destpos);
                evt.AddParam("StopDist", 1.0f); 
                Singleton<EventManager>.GetSingleton().PostEvent(evt, PlayState.mainPlayer.eventReceiver);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<AutoNaviUI>().Open();
            }
        }

        /// <summary>
        /// Needs opening condition 6 before the task UI opens.
        /// </summary>
        private void OpenRenWu(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            OpeningCondition tOpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(6);
            if (CommonUtils.ReachCondition(tOpeningCondition.gKCondition, tOpeningCondition.levelCondition, tOpeningCondition.arenaStage, tOpeningCondition.victoryCount) == false)
            {
                return;
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTaskSystem>().Open(false);
        }

        private void OpenHaoYou(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().Open();
        }

        private void OpenBeiBao(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewBagSystemUI>().Open(NewBagSystemUI.OpenSclect.ALL);
        }

        /// <summary>
        /// Guarded by condition 14, the same id that EN_LEVELUP_OPENID uses to light the union dot.
        /// A pending notice clears the dot and PlayState.isUnionOpen either way. Then the union
        /// scene opens for a member, and the create-union UI opens otherwise.
        /// </summary>
        private void OpenGongHui(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            OpeningCondition tOpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(14);
            if (CommonUtils.ReachCondition(tOpeningCondition.gKCondition, tOpeningCondition.levelCondition, tOpeningCondition.arenaStage, tOpeningCondition.victoryCount) == false)
            {
                return;
            }
            if ((PlayState.mainPlayer as MainPlayer).Attribute.mHaveUnion)
            {
                if (PlayState.isUnionOpen)
                {
                    CommonUtils.GetGameObject(mUI2DBase, "ZuDangPanel/Down/GongHui/TiShi").SetActive(false);
                    PlayState.isUnionOpen = false;
                }
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().Open();
            }
            else
            {
                if (PlayState.isUnionOpen)
                {
                    CommonUtils.GetGameObject(mUI2DBase, "ZuDangPanel/Down/GongHui/TiShi").SetActive(false);
                    PlayState.isUnionOpen = false;
                }
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CreatUnionUI>().Open();
            }
        }

        private void OpenHuoDong(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewActListUI>().Open();
        }

        private void OpenPaiKu(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<WuJiangRongQi>().Open();
        }

        /// <summary>
        /// Uses the same three-way test as RefreshDownActionIcon, so a visible YangCheng entry
        /// always passes it.
        /// </summary>
        private void OpenYangCheng(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());

            if(CommonUtils.ReachCondition((int)DownActionIcon.YangCheng, true) == false && CommonUtils.ReachCondition((int)DownActionIcon.BuZhen, true) == false
                && CommonUtils.ReachCondition((int)DownActionIcon.PaiKu, true) == false)
            {
                CommonUtils.ReachCondition((int)DownActionIcon.YangCheng, false);
                return;
            }
            // Opens KengWeiEquipmentUI on the normal formation in QiangHua mode.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentUI>().Open(eFormationType.FORMATION_TYPE_NORMAL, 1, 1, KengWeiEquipmentUI.EquipmentSystemType.QiangHua);
        }

        private void OpenTiSheng(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TiShengUI>().Open(0);
        }

        private void OpenLinShiHuoDong1(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<SevenDaysPartyUI>().Open();
        }

        private void OpenLinShiHuoDong2(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FirstChargeActivityUI>().Open();
        }

        private void OpenXianShiShenJiang(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LimitShenJiangActivityUI>().Open();
        }

        private void OpenJuBaoPeng(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JuBaoPengUI>().Open();
        }

        private void OpenChongZhi(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewVIPUISystem>().Open();
        }

        /// <summary>
        /// Sends the activity request with the fight-power rank activity's actid. The panel opens
        /// later, when YYACT_FIGHTRANKSUCC reaches OnEvent. The entry is shown only by
        /// OpenOrCloseFightPowRankButton, and only when that activity exists.
        /// </summary>
        private void OpenRankActivity(GameObject go)
        {
            FightPowRankActivity mFightPowRankActivity = Singleton<ActivityManager>.GetSingleton().GetYYActObjectByType(YYActivityType.YYACT_PlayerPower_RankList) as FightPowRankActivity;
            NetProto.MsgYYActProto p = new NetProto.MsgYYActProto();
            p.id = mFightPowRankActivity.ActCfg.actid;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, p);
        }

        private void OpenYouXiang(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MailSystem>().Open();
        }

        /// <summary>
        /// 修改邮件提醒图标以及数字
        /// </summary>
        /// <param name="Num">最新邮件数量</param>
        public void UpdateMailHandlerNum(int Num)
        {
            // A positive count shows the mail badge with the number. Zero or less hides it, after
            // running the friend-request check and, when that returns false, the friend-message
            // check.
            if (Num > 0)
            {
                mUI2DBase.GameObject.transform.FindChild(mMialIcon).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mMialHandlerNum).GetComponent<UILabel>().text = Num.ToString();
            }
            else
            {
                if (!FriendRequsetRedPoint.CheckNewFriendRequset())
                {
                    FriendMsgRedPoint.CheckNewFriendMsg();
                }
                mUI2DBase.GameObject.transform.FindChild(mMialIcon).gameObject.SetActive(false);
            }
        }

        private void OpenPaiHang(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<RankListMainUI>().OpenRanListByType(eRankType.RT_LEVEL);
        }

        private void OpenCiRiHuoDong(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ActivityNextLoginPrizeUI>().Open();
        }

        /// <summary>
        /// Returns without change while IsCanSetActive is set, so a lock overlay shown by
        /// SetAcTiveTrueForLock is not hidden before its unlock animation runs. Otherwise it sets
        /// the NotOpen overlays of JuQing (condition 8), RiChang (any of 13, 22, 29, 12, 24) and
        /// JingJi (either JingJi condition), and clears the JuQing YuTiShi label.
        /// </summary>
        public void RefreshOpenTips()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (IsCanSetActive)
            {
                return;
            }

            OpeningCondition tOpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(8);
            if (CommonUtils.ReachCondition(tOpeningCondition.gKCondition, tOpeningCondition.levelCondition, tOpeningCondition.arenaStage, tOpeningCondition.victoryCount, true) == false)
            {
                CommonUtils.GetGameObject(mUI2DBase, mJuQingNotOpen).SetActive(true);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mJuQingNotOpen).SetActive(false);
            }

            OpeningCondition tOpeningCondition0 = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(13);
            OpeningCondition tOpeningCondition1 = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(22);
            OpeningCondition tOpeningCondition2 = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(29);
            OpeningCondition tOpeningCondition3 = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(12);
            OpeningCondition tOpeningCondition4 = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(24);
            if (CommonUtils.ReachCondition(tOpeningCondition0.gKCondition, tOpeningCondition0.levelCondition, tOpeningCondition0.arenaStage, tOpeningCondition0.victoryCount, true) == false
                && CommonUtils.ReachCondition(tOpeningCondition1.gKCondition, tOpeningCondition1.levelCondition, tOpeningCondition1.arenaStage, tOpeningCondition1.victoryCount, true) == false
                && CommonUtils.ReachCondition(tOpeningCondition2.gKCondition, tOpeningCondition2.levelCondition, tOpeningCondition2.arenaStage, tOpeningCondition2.victoryCount, true) == false
                && CommonUtils.ReachCondition(tOpeningCondition3.gKCondition, tOpeningCondition3.levelCondition, tOpeningCondition3.arenaStage, tOpeningCondition3.victoryCount, true) == false
                && CommonUtils.ReachCondition(tOpeningCondition4.gKCondition, tOpeningCondition4.levelCondition, tOpeningCondition4.arenaStage, tOpeningCondition4.victoryCount, true) == false)
            {
                CommonUtils.GetGameObject(mUI2DBase, mRiChangNotOpen).SetActive(true);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mRiChangNotOpen).SetActive(false);
            }
            tOpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(14);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, "Right/JuQing/YuTiShi").text = "";
            if (CommonUtils.ReachCondition((int)RightActionIcon.JingJiiShanggu, true) == false && CommonUtils.ReachCondition((int)RightActionIcon.JingJi, true) == false)
            {
                CommonUtils.GetGameObject(mUI2DBase, mJinJiNotOpen).SetActive(true);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mJinJiNotOpen).SetActive(false);
            }

        }
        /// <summary>
        /// Finish callback of the fade started in PlayParticlForUnLock. It hides the overlay and
        /// deletes the particle at the paths that method stored.
        /// </summary>
        public void IsShowTiShiForNewChapter()
        {
            CommonUtils.GetGameObject(mUI2DBase, mNonPersistenLogicMember.mRuKou).SetActive(false);
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mNonPersistenLogicMember.mParticles).HandleDelete();
        }
        /// <summary>
        /// Maps ids 8, 31, 32 and 14 to the NotOpen overlay of JuQing, JingJi, RiChang and GongHui,
        /// shows that overlay and sets IsCanSetActive. Any other id returns without change.
        /// </summary>
        public void SetAcTiveTrueForLock(int id)
        {
            string particleName = "";
            if (id == 8)
            {
                particleName = "Right/JuQing/NotOpen";
            }
            else if (id == 31)
            {
                particleName = "Right/JingJi/NotOpen";
            }
            else if (id == 32)
            {
                particleName = "Right/RiChang/NotOpen";
            }
            else if (id == 14)
            {
                particleName = "Right/GongHui/NotOpen";
            }
            else
            {
                return;
            }
            CommonUtils.GetGameObject(mUI2DBase, particleName).SetActive(true);
            IsCanSetActive = true;
        }
        /// <summary>
        /// Static, so it outlives a close. Close and PlayParticlForUnLock reset it to false.
        /// </summary>
        public static bool IsCanSetActive = false;

        /// <summary>
        /// Uses the same id mapping as SetAcTiveTrueForLock. It shows the overlay, stores its
        /// paths, starts the unlock particle, and fades the overlay from 1 to 0 over 0.2 s after a
        /// 0.3 s delay. The TweenAlpha must already be on the overlay object, since it is fetched
        /// and not added.
        /// </summary>
        public void PlayParticlForUnLock(int id)
        {
            string particleName = "";
            string particle = "";
            if (id == 8)
            {
                particleName = "Right/JuQing/NotOpen";
                particle = "Right/JuQing/Particle";
            }
            else if (id == 31)
            {
                particleName = "Right/JingJi/NotOpen";
                particle = "Right/JingJi/Particle";
            }
            else if (id == 32)
            {
                particleName = "Right/RiChang/NotOpen";
                particle = "Right/RiChang/Particle";
            }
            else if (id == 14)
            {
                particleName = "Right/GongHui/NotOpen";
                particle = "Right/GongHui/Particle";
            }
            else
            {
                return;
            }
            CommonUtils.GetGameObject(mUI2DBase, particleName).SetActive(true);
            mNonPersistenLogicMember.mRuKou = particleName;
            mNonPersistenLogicMember.mParticles = particle;
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, particle).HandleCreate();
            TweenAlpha m_twieen =CommonUtils.GetGameObject(mUI2DBase, particleName).GetComponent<TweenAlpha>();
            m_twieen.enabled = true;
            m_twieen.from = 1;
            m_twieen.to = 0;
            m_twieen.duration = 0.2f;
            m_twieen.delay = 0.3f;
            m_twieen.style = UITweener.Style.Once;
            m_twieen.SetOnFinished(IsShowTiShiForNewChapter);
            // Clearing the flag hands the overlays back to RefreshOpenTips.
            IsCanSetActive = false;
        }

        /// <summary>
        /// 章节UI提示
        /// </summary>
        /// <returns></returns>
        public string ZhangJieYuTiShiLabel()
        {
            // Returns the chapter hint text, or an empty string when no hint applies. Above level
            // 7, an unmet condition 7 takes priority and reports its level requirement.
            OpeningCondition tOpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(7);
            if ((PlayState.mainPlayer as MainPlayer).Attribute.mLevel > 7)
            {
                if (CommonUtils.ReachCondition(tOpeningCondition, true) == false)
                {
                    return string.Format(StrTable.getStr(100829), tOpeningCondition.levelCondition);
                }
            }

            // LastMainFBNormal packs chapter and stage together: 3012 gives chapter 3, stage 12.
            int chapterid = (PlayState.mainPlayer as MainPlayer).Attribute.LastMainFBNormal / 1000;
            int stageid = (PlayState.mainPlayer as MainPlayer).Attribute.LastMainFBNormal % 1000;
            // With no chapter yet, the hint describes condition 8 by its first non-zero field.
            if (chapterid <= 0)
            {
                OpeningCondition tOpeningCondition1 = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(8);

                if (CommonUtils.ReachCondition(tOpeningCondition1.gKCondition, tOpeningCondition1.levelCondition, tOpeningCondition1.arenaStage, tOpeningCondition1.victoryCount, true) == false
                    )
                {
                    string tiShi;
                    if (tOpeningCondition1.gKCondition > 0)
                    {
                        // Same stage split as UpdateSysOpen: gKCondition 10021 gives 1 and 2.
                        tiShi = string.Format(StrTable.getStr(100103), tOpeningCondition1.gKCondition / 10 / 1000, tOpeningCondition1.gKCondition / 10 % 1000);
                    }
                    else if (tOpeningCondition1.levelCondition > 0)
                    {
                        tiShi = string.Format(StrTable.getStr(100830), tOpeningCondition1.levelCondition, 1);
                    }
                    else if (tOpeningCondition1.arenaStage > 0)
                    {
                        tiShi = string.Format(StrTable.getStr(100831), Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageName(tOpeningCondition1.arenaStage));
                    }
                    else
                    {
                        tiShi = string.Format(StrTable.getStr(100832), tOpeningCondition1.victoryCount);
                    }
                    return tiShi;
                }
                else
                {
                    return "";
                }
            }


            // Only when the reached stage equals the chapter's normal stage count, and a later
            // chapter is open, does the next chapter's requirement matter. Example: 3012, with 12
            // normal stages in chapter 3 and ChapterMaxOpenedID 5, checks chapter 4. If chapter
            // 4's level and arena requirements are met, the result is empty.
            if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPuTongGuanKaCount(chapterid) == stageid
                && chapterid < Singleton<ChapterConfigManager>.GetSingleton().ChapterMaxOpenedID)
            {
                // The arena side compares mMaxStage + 1 with mOpenDuanWei, so a max stage one
                // below the required value already passes.
                if ((PlayState.mainPlayer as MainPlayer).Attribute.mLevel >= Singleton<ChapterConfigManager>.GetSingleton().GetChapterConfig(chapterid + 1).mOpenLevel
                    &&
                    (PlayState.mainPlayer as MainPlayer).mCompleteMember.mArenaInfo.mMaxStage + 1 >= Singleton<ChapterConfigManager>.GetSingleton().GetChapterConfig(chapterid + 1).mOpenDuanWei)
                {
                    return "";
                }
                else
                {
                    // Chooses between the arena-stage message and the level message by comparing
                    // that stage's mTeamID - 1 with the required level.
                    if (Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageById(Singleton<ChapterConfigManager>.GetSingleton().GetChapterConfig(chapterid + 1).mOpenDuanWei).mTeamID - 1 > Singleton<ChapterConfigManager>.GetSingleton().GetChapterConfig(chapterid + 1).mOpenLevel)
                    {
                        return string.Format(StrTable.getStr(100833), Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageName(Singleton<ChapterConfigManager>.GetSingleton().GetChapterConfig(chapterid + 1).mOpenDuanWei), chapterid + 1);
                    }
                    else
                    {
                        return string.Format(StrTable.getStr(100830), Singleton<ChapterConfigManager>.GetSingleton().GetChapterConfig(chapterid + 1).mOpenLevel, chapterid + 1);
                    }
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Queues hint windows through DelegateOpenUIMgr. It uses opentype 1 with the new chapter
        /// name when GetLockNewChapterName returns a non-empty name for the current level. It uses
        /// opentype 2 with the task list when that list is not empty.
        /// </summary>
        private void IsOpenTishiUI()
        {
            List<string> AddNewChaper = new List<string>();
            string Newcha = Singleton<ChapterConfigManager>.GetSingleton().GetLockNewChapterName((int)(PlayState.mainPlayer as MainPlayer).Attribute.mLevel);
            if (Newcha != "")
            {
                AddNewChaper.Add(Newcha);
                DelegateNewTiShiForJQandRWUI delegateTiShi = new DelegateNewTiShiForJQandRWUI();
                delegateTiShi.opentype = 1;
                delegateTiShi.mValue = AddNewChaper;
                Singleton<DelegateOpenUIMgr>.GetSingleton().Open(delegateTiShi);
            }
            List<string> AddMainTask = new List<string>();
            AddMainTask = Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().GetLockNewTask((int)(PlayState.mainPlayer as MainPlayer).Attribute.mLevel);
            if (AddMainTask.Count > 0)
            {
                DelegateNewTiShiForJQandRWUI delegateTiShi1 = new DelegateNewTiShiForJQandRWUI();
                delegateTiShi1.opentype = 2;
                delegateTiShi1.mValue = AddMainTask;
                Singleton<DelegateOpenUIMgr>.GetSingleton().Open(delegateTiShi1);
            }
        }

        /// <summary>
        /// Runs only while open, and tears down in an order that keeps lookups valid. Per-frame
        /// updates and events stop first, red points detach while their objects still exist, and
        /// coroutines stop through Destory. Then the UI is hidden and destroyed and the state
        /// becomes close. IsCanSetActive is reset here because it is static.
        /// </summary>
        public override void Close()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            UnRegistUpdate();
            IsCanSetActive = false;
            UnRegistNonPersistenEvent();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<RiChangRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TiShengRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingGongHuiRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingLeftJiantouRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingShiChangRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingJuQingRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<HunsiEnterRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsNewShop>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingRedSystemForBeiBao>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingHeiShiEnterRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForDaTingUIStar>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForDaTingUIBR>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TaskRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<YYActListRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<YYActJuBaoPenRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ActivitySecondAward>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TeQuanKaRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingDiAnNiuRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingHuiKuiAnNiuRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingZhenRongRedPoint>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPVPEnter>().UnRegisterGameObject();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FirstChargeRedPoint>().UnRegisterGameObject();

            // After this, mNonPersistenLogicMember is null, so the coroutines that read it have to
            // be stopped in Destory first.
            mNonPersistenLogicMember.Destory();
            mNonPersistenLogicMember = null;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().Close();
            mUI2DBase.Hide();
            Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
            mUI2DBase = null;
            mState = UIModulesState.close;

            ClosePost();
        }

        #endregion

        #region event handle logic

        /// <summary>
        /// Routes each registered event to the refresh methods and always returns false. Event
        /// names without a case do nothing here.
        /// </summary>
        private bool OnEvent(Event evt)
        {

            switch (evt.GetName())
            {
                // A general attribute change refreshes the whole player panel, the locked-system
                // panel and both icon rows.
                case EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE:
                    UpdateDengJi();
                    UpdateName();
                    UpdateVip();
                    UpdateTouXiang();
                    UpdateZhanLi();
                    UpdateSysOpen();
                    PiaoChuangTiShi();
                    UpDateVipIconFrame();
                    RefreshDownActionIcon();
                    RefreshRightActionIcon();
                    RefreshSaoDangTiShi();
                    break;
                // Same result as the end of PlayerTweenFrist's slide.
                case EEventName.EN_NEWFUNCTIONOPEN_FINISH:
                    {
                        OnSysPlayTweenBack();
                    }
                    break;
                case EEventName.EN_ZHUJIANMIANRIGHT:
                    {
                        PlayerTweenFrist();
                    }
                    break;
                case EEventName.EN_REPLAY_BATTLEFIELD:
                    {
                        Singleton<HandleOpenSeriesUIMoudle>.GetSingleton().BattlefieldReplay();
                    }
                    break;
                case EEventName.EN_REPLAY_XIAGUXIANFENG:
                    {
                        Singleton<HandleOpenSeriesUIMoudle>.GetSingleton().XiaGuReplay();
                    }
                    break;
                case EEventName.EN_REPLAY_Nier:
                    {
                        Singleton<HandleOpenSeriesUIMoudle>.GetSingleton().NierReplay();
                    }
                    break;
                // Requests entry into an outdoor room of UnionTaskFollow.nRoomType with room id 0,
                // and records 0 as the current room before any reply.
                case EEventName.EN_REPLAY_OUTDOOR:
                    {
                        MsgRequsetEnterRoom r = new MsgRequsetEnterRoom();
                        r.type = UnionTaskFollow.nRoomType;
                        r.roomid = 0;
                        PlayState.CurRoomID = r.roomid;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestEnterOutDoorRoom, r);
                    }
                    break;
                case EEventName.EN_OUTDOOR_BACK_MAINCITY:
                    {
                        Singleton<HandleOpenSeriesUIMoudle>.GetSingleton().OutDoorReplay();
                    }
                    break;
                case EEventName.OPEN_THE_UNIONTASK_PANEL:
                    {
                        Singleton<HandleOpenSeriesUIMoudle>.GetSingleton().OpenUnionTaskPanle();
                    }
                    break;
                case EEventName.EN_MAINPLAYER_HEADICON_REFRESH:
                    {
                        UpdateTouXiang();
                    }
                    break;
                case EEventName.EN_MAINPLAYER_EXP:
                    {
                        refreshExp();
                    }
                    break;
                case EEventName.EN_LEVELUP_OPENID:
                    {
                        // Id 14 is the union's opening condition, also checked in OpenGongHui.
                        if (Convert.ToInt32(evt.GetParam("ID")) == 14)
                        {
                            CommonUtils.GetGameObject(mUI2DBase, "ZuDangPanel/Down/GongHui/TiShi").SetActive(true);
                        }                      
                    }
                    break;
                case EEventName.EN_MAINPLAYER_LEVELUP:
                    {
                        OpenOrCloseFightPowRankButton();
                    }
                    break;

                // Both fight-power events only refresh the label.
                case EEventName.BATTLEPOWCHANGE:
                case EEventName.UPDATEWJFIGHTPOWER:
                    {
                        UpdateZhanLi();
                    }
                    break;
                case EEventName.SevenDaysActGetReward:
                    {
                        OpenOrCloseSevenDaysButton();
                        QiTianLeRedPoint();
                    }
                    break;
                case EEventName.FIRST_CHARAGE_ALL_GETTED:
                    {
                        OnDisplayShouChongIcon();
                    }
                    break;
                // Reads the pending push message held by LiBaoTuiSong. No message does nothing.
                // InterfaceType 1 opens the first-charge UI and clears the message. InterfaceType
                // 2 opens LiBaoTuiSong and keeps the message. Any other type is ignored.
                case EEventName.EN_TUI_SONG_INFO:
                    {
                        if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LiBaoTuiSong>().mPersistenLogicMember.mMsgFromSever == null)
                        {
                            break;
                        }
                        int type = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LiBaoTuiSong>().mPersistenLogicMember.mMsgFromSever.InterfaceType;
                        if (type == 1)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FirstChargeActivityUI>().Open();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LiBaoTuiSong>().mPersistenLogicMember.mMsgFromSever = null;
                            break;
                        }
                        if (type != 2)
                        {
                            break;
                        }
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LiBaoTuiSong>().Open();
                        break;
                    }
                case EEventName.YYACT_FIGHTRANKSUCC:
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FightPowRankActivityUI>().Open();
                        break;
                    }
               
                // The ended activity's type selects which entry to re-check. Types without an
                // entry in this lobby break out without action.
                case EEventName.EN_ACTIVITY_TIME_END:
                    {
                        // The actinfo parameter must be a MsgYYActCfg for acttype to be read.
                        YYActivityType actType = (YYActivityType)(evt.GetParam("actinfo") as MsgYYActCfg).acttype;
                        switch (actType)
                        {
                            case YYActivityType.YYACT_NONE:
                                break;
                            case YYActivityType.YYACT_TimeOff:
                                break;
                            case YYActivityType.YYACT_CHARGE_VALUE:
                                break;
                            case YYActivityType.YYACT_GOODS_EXCHANGE:
                                break;
                            case YYActivityType.YYACT_7_DAYS:
                                OpenOrCloseSevenDaysButton();
                                break;
                            case YYActivityType.YYACT_JuBaoPen:
                                {
                                    JuBaoPenCloseOrOpen();
                                    break;
                                }
                            case YYActivityType.YYACT_XIANSHISHENJIANG:
                                OnDisplauLimitShenJiangIcon();
                                break;
                            case YYActivityType.YYACT_PlayerPower_RankList:
                                OpenOrCloseFightPowRankButton();
                                break;
                            default:
                                break;
                        }

                    }
                    break;

                case EEventName.EN_CHANGEICONFRAMESUCCESS:
                    {
                        UpDateVipIconFrame();
                        break;
                    }
                case EEventName.EN_GETSECONDREWARDSUCCESS:
                    {
                        CiRiHuoDongCloseOrOpen();
                        break;
                    }



            }
            return false; 
        }
        #endregion 

        #region Update

        /// <summary>
        /// Set once the fight-power activity is seen as joinable; from then on Update does nothing.
        /// It is an instance field and Close does not reset it.
        /// </summary>
        bool isfightpowactopen = false;
        /// <summary>
        /// Polls every frame, once RegistUpdate has run, until GetTouchInFightPowActivity finds the
        /// fight-power rank activity joinable.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (isfightpowactopen == false)
            {
                GetTouchInFightPowActivity();
            }
        }
        /// <summary>
        /// Refreshes the rank entry and stops the polling as soon as the activity exists and the
        /// player can join it.
        /// </summary>
        private void GetTouchInFightPowActivity()
        {
            FightPowRankActivity mFightPowRankActivity = Singleton<ActivityManager>.GetSingleton().GetYYActObjectByType(YYActivityType.YYACT_PlayerPower_RankList) as FightPowRankActivity;
            if (mFightPowRankActivity != null)
            {
                if (Singleton<ActivityManager>.GetSingleton().IsPlayerCanJoinInThisAct(mFightPowRankActivity.ActCfg))
                {
                    OpenOrCloseFightPowRankButton();
                    isfightpowactopen = true;
                }
            }
        }

        #endregion

        #region 7天乐相关，战力排行

        public static bool IsShowLevelUp = false;
        public static uint mLevelBefore = 0;

        private void Get7DaysTimesOut()
        {
            if (mNonPersistenLogicMember.mMsgYYActCfg7Days == null)
            {
                return;
            }
            TimeSpan span = new TimeSpan((int)Singleton<GlobalSetup>.GetSingleton().dailyRestTimeNotZero, 0, 0);
        }

        /// <summary>
        /// Shows the first-charge entry unless the activity is missing, or there are exactly four
        /// finish records and all of them are claimed. Example: four records all with is_get true
        /// leave lingQu false and hide the entry. An unclaimed record among the four, or a list of
        /// three, keeps it shown. The top row is re-packed afterwards.
        /// </summary>
        public void OnDisplayShouChongIcon()
        {
            MsgFirstActCfg mMsgFirstActCfg = Singleton<ActivityManager>.GetSingleton().GetYYActObjectByType(YYActivityType.YYACT_FIRST_CHARGE) as MsgFirstActCfg;
            if (mMsgFirstActCfg != null)
            {
                bool lingQu = true;
                if (mMsgFirstActCfg.mMsgPlayerOneYYActData.player_data.finish_data_list.Count == 4)
                {
                    for (int i = 0; i < mMsgFirstActCfg.mMsgPlayerOneYYActData.player_data.finish_data_list.Count; i++)
                    {
                        if (mMsgFirstActCfg.mMsgPlayerOneYYActData.player_data.finish_data_list[i].is_get)
                        {
                            lingQu = false;
                        }
                        else
                        {
                            lingQu = true;
                            break;
                        }
                    }
                }

                CommonUtils.GetGameObject(mUI2DBase, mShouChong).SetActive(lingQu);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mShouChong).SetActive(false);
            }
            RestTopMianBanPos();
        }

        /// <summary>
        /// Shows the LimitShenJiang entry only when the activity and its mMsgYYXSSJData exist, it
        /// has begun and it has not ended. Then it re-packs the HuiKui table.
        /// </summary>
        private void OnDisplauLimitShenJiangIcon()
        {
            YYACTLimitShenJiang mYYACTLimitShenJiang = Singleton<ActivityManager>.GetSingleton().GetYYActObjectByType(YYActivityType.YYACT_XIANSHISHENJIANG) as YYACTLimitShenJiang;
            if (mYYACTLimitShenJiang != null)
            {
                if (mYYACTLimitShenJiang.mMsgYYXSSJData != null)
                {
                    bool mIsBeginThisActivity = Singleton<ActivityManager>.GetSingleton().IsBeginThisActivity(mYYACTLimitShenJiang.ActCfg);
                    bool mIsEndThisActivity = Singleton<ActivityManager>.GetSingleton().IsEndThisActivity(mYYACTLimitShenJiang.ActCfg);
                    CommonUtils.GetGameObject(mUI2DBase, mLimitShenJiang).SetActive(mIsBeginThisActivity && mIsEndThisActivity == false);
                }
                else
                {
                    CommonUtils.GetGameObject(mUI2DBase, mLimitShenJiang).SetActive(false);
                }
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mLimitShenJiang).SetActive(false);
            }

            RestActivityPosion();
        }

        /// <summary>
        /// Updates the dot on the seven-day entry. The first seven-day config in AllYYActCfg is
        /// examined.
        /// </summary>
        public void QiTianLeRedPoint()
        {
            // Does nothing unless open. The dot lights when SevenDaysPartyUI reports a point for
            // any day from 0 to 6. Otherwise, the first config item of target type 8 or 9 that has
            // a finish record decides: unclaimed lights the dot, claimed clears it. With no such
            // match, the dot is cleared.
            if (mState == UIModulesState.open)
            {
                MsgYYActCfg7Days mMsgYYActCfg7Days = null;
                foreach (var data in Singleton<ActivityManager>.GetSingleton().AllYYActCfg)
                {
                    MsgYYActCfg7Days mMsgYYActCfg7Dayss = data.Value as MsgYYActCfg7Days;
                    if (mMsgYYActCfg7Dayss == null)
                    {
                        continue;
                    }
                    else
                    {
                        mMsgYYActCfg7Days = mMsgYYActCfg7Dayss;
                        break;
                    }
                }
                if (mMsgYYActCfg7Days == null)
                {
                    CommonUtils.GetGameObject(mUI2DBase, mQiTianLeTiShi).SetActive(false);
                    RestActivityPosion();
                    return;
                }
                MsgYYActCondPlayerData m7DaysData = mMsgYYActCfg7Days.mMsgPlayerOneYYActData;
                List<NetProto.MsgYYActCondCfgItem> mMsgTargetRewrad = new List<MsgYYActCondCfgItem>();
                mMsgTargetRewrad = mMsgYYActCfg7Days.ActCfg.yy_act_7_days_cfg.cfg.cfg_item_list;
                // Day points are checked first, so they win over the target rewards.
                for (int i = 0; i < 7; i++)
                {
                    if (SevenDaysPartyUI.SevenDaysPointForDays(i))
                    {
                        CommonUtils.GetGameObject(mUI2DBase, mQiTianLeTiShi).SetActive(true);
                        RestActivityPosion();
                        return;
                    }
                }
                for (int i = 0; i < mMsgTargetRewrad.Count; i++)
                {
                    for (int j = 0; j < m7DaysData.finish_data_list.Count; j++)
                    {
                        // Only target types 8 and 9 count, and the first matching id ends the
                        // search.
                        if (mMsgTargetRewrad[i].target_type == 9 || mMsgTargetRewrad[i].target_type == 8)
                        {

                            if (mMsgTargetRewrad[i].id == m7DaysData.finish_data_list[j].id)
                            {

                                if (m7DaysData.finish_data_list[j].is_get)
                                {
                                    CommonUtils.GetGameObject(mUI2DBase, mQiTianLeTiShi).SetActive(false);
                                }
                                else
                                {
                                    CommonUtils.GetGameObject(mUI2DBase, mQiTianLeTiShi).SetActive(true);
                                }
                                RestActivityPosion();
                                return;
                            }
                        }
                    }
                }
                CommonUtils.GetGameObject(mUI2DBase, mQiTianLeTiShi).SetActive(false);
                RestActivityPosion();
            }
        }

        /// <summary>
        /// Updates the dot on the limited-hero entry. Like the seven-day check, it looks at the
        /// first limited-hero config.
        /// </summary>
        public void LimitShenJiangRedPoint()
        {
            // Does nothing unless open. If any score the player has already claimed a prize for
            // equals some prize's needjifen, the state becomes getted and the dot is left as it
            // was. Otherwise the dot lights when some prize needs no more than the current score.
            // Example: with nothing claimed, prizes at 100 and 300, and a score of 150, the first
            // prize qualifies.
            if (mState == UIModulesState.open)
            {
                YYACTLimitShenJiang mYYACTLimitShenJiang = null;
                foreach (var data in Singleton<ActivityManager>.GetSingleton().AllYYActCfg)
                {
                    YYACTLimitShenJiang mYYACTLimitShenJiangs = data.Value as YYACTLimitShenJiang;
                    if (mYYACTLimitShenJiangs == null)
                    {
                        continue;
                    }
                    else
                    {
                        mYYACTLimitShenJiang = mYYACTLimitShenJiangs;
                        break;
                    }
                }
                if (mYYACTLimitShenJiang == null)
                {
                    CommonUtils.GetGameObject(mUI2DBase, mLimitShenJiangTiShi).SetActive(false);
                    RestActivityPosion();
                    return;
                }
                LimitBaoXiangState state = LimitBaoXiangState.can_not_get;
                MsgYYXSSJ mMsgYYXSSJData = mYYACTLimitShenJiang.mMsgYYXSSJData;
                List<NetProto.MsgXSSJPrize> mMsgTargetRewrad = new List<MsgXSSJPrize>();
                mMsgTargetRewrad = mYYACTLimitShenJiang.ActCfg.yy_act_xssj.prize;
                List<int> mMyGetPrize = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LimitShenJiangActivityUI>().GetNowMyselfGetPrize();

                for (int i = 0; i < mMyGetPrize.Count; i++)
                {
                    foreach (NetProto.MsgXSSJPrize mtargetreward in mMsgTargetRewrad)
                    {
                        if (mtargetreward.needjifen == mMyGetPrize[i])
                        {
                            if (state != LimitBaoXiangState.getted)
                            {
                                state = LimitBaoXiangState.getted;
                            }
                            break;
                        }
                    }
                }

                // When a prize was already claimed this block is skipped, so only the re-pack
                // below runs.
                if (state != LimitBaoXiangState.getted)
                {
                    int mylimitscore = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LimitShenJiangActivityUI>().GetNowMyselfJiFen();
                    foreach (NetProto.MsgXSSJPrize ctargetreward in mMsgTargetRewrad)
                    {
                        if (ctargetreward.needjifen <= mylimitscore)
                        {
                            state = LimitBaoXiangState.can_get;
                            break;
                        }
                        else
                        {
                            state = LimitBaoXiangState.can_not_get;
                        }
                    }
                    CommonUtils.GetGameObject(mUI2DBase, mLimitShenJiangTiShi).SetActive(state == LimitBaoXiangState.can_get ? true : false);
                }
                RestActivityPosion();
            }
        }

        /// <summary>
        /// 聚宝盆图表开关ui
        /// </summary>
        private void JuBaoPenCloseOrOpen()
        {
            // Hides the entry when the activity is missing or ActivityManager reports it can be
            // closed, and re-packs the table on every path.
            YYACTJuBaoPeng mYYACTJuBaoPeng = Singleton<ActivityManager>.GetSingleton().GetYYActObjectByType(YYActivityType.YYACT_JuBaoPen) as YYACTJuBaoPeng;
            if (mYYACTJuBaoPeng != null)
            {
                if (Singleton<ActivityManager>.GetSingleton().IsCanCloseThisActivityByID(mYYACTJuBaoPeng.ActCfg.actid))
                {
                    CommonUtils.GetGameObject(mUI2DBase, mJuBaoPeng).SetActive(false);
                }
                else
                {
                    CommonUtils.GetGameObject(mUI2DBase, mJuBaoPeng).SetActive(true);
                }
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mJuBaoPeng).SetActive(false);
            }
            RestActivityPosion();
        }

        /// <summary>
        /// Hides the CiRi entry when second-day login drawing is disabled, returning before any
        /// re-pack. Otherwise it shows the entry until the reward is taken, then re-packs the top
        /// row.
        /// </summary>
        private void CiRiHuoDongCloseOrOpen()
        {
            if(!(PlayState.mainPlayer as MainPlayer).mCompleteMember.mNextLoginReward.DrawSecondDayLoginEnable)
            {
                CommonUtils.GetGameObject(mUI2DBase, mCiRiHuoDong).SetActive(false);
                return;
            }
            if ((PlayState.mainPlayer as MainPlayer).mCompleteMember.mNextLoginReward.IsGet == true)
            {
                CommonUtils.GetGameObject(mUI2DBase, mCiRiHuoDong).SetActive(false);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mCiRiHuoDong).SetActive(true);
            }
            RestTopMianBanPos();
        }

        /// <summary>
        /// Shows the rank entry only while the activity has begun, the player can join it, and its
        /// show time is still ahead of CommonUtils.TimeNow. Each path re-packs the HuiKui table
        /// once.
        /// </summary>
        private void OpenOrCloseFightPowRankButton()
        {
            FightPowRankActivity mFightPowRankActivity = Singleton<ActivityManager>.GetSingleton().GetYYActObjectByType(YYActivityType.YYACT_PlayerPower_RankList) as FightPowRankActivity;
            if (mFightPowRankActivity != null)
            {
                TimeSpan spanFightPow = Singleton<ActivityManager>.GetSingleton().GetActivityBeginTime(mFightPowRankActivity.ActCfg) - CommonUtils.TimeNow;
                bool mIsBeginThisActivity = Singleton<ActivityManager>.GetSingleton().IsBeginThisActivity(mFightPowRankActivity.ActCfg);
                bool mIsEndThisActivity = Singleton<ActivityManager>.GetSingleton().IsPlayerCanJoinInThisAct(mFightPowRankActivity.ActCfg);
                if (mIsBeginThisActivity == false || mIsEndThisActivity == false)
                {
                    CommonUtils.GetGameObject(mUI2DBase, mRankAvtivity).SetActive(false);
                    RestActivityPosion();
                    return;
                }
                else
                {
                    TimeSpan spanFightPowShow = Singleton<ActivityManager>.GetSingleton().GetActivityShowTime(mFightPowRankActivity.ActCfg) - CommonUtils.TimeNow;
                    // Zero or less remaining show time hides the entry, even while the player
                    // could still join.
                    if (spanFightPowShow.TotalSeconds <= 0.0f)
                    {
                        CommonUtils.GetGameObject(mUI2DBase, mRankAvtivity).SetActive(false);
                    }
                    else
                    {
                        CommonUtils.GetGameObject(mUI2DBase, mRankAvtivity).SetActive(true);
                    }
                }
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mRankAvtivity).SetActive(false);
            }

            RestActivityPosion();
        }

        /// <summary>
        /// Hides the seven-day entry when no seven-day config exists, when its show time has
        /// passed, or when any item of target type 8 has a claimed finish record; otherwise it
        /// shows it. Example: a show time 30 s ahead with no claimed type-8 record leaves it
        /// visible.
        /// </summary>
        private void OpenOrCloseSevenDaysButton()
        {
            MsgYYActCfg7Days mMsgYYActCfg7Days = null;
            foreach (var data in Singleton<ActivityManager>.GetSingleton().AllYYActCfg)
            {
                MsgYYActCfg7Days mMsgYYActCfg7Dayss = data.Value as MsgYYActCfg7Days;
                if (mMsgYYActCfg7Dayss == null)
                {
                    continue;
                }
                else
                {
                    mMsgYYActCfg7Days = mMsgYYActCfg7Dayss;
                    break;
                }
            }

            if (mMsgYYActCfg7Days == null)
            {
                CommonUtils.GetGameObject(mUI2DBase, mQiTianLe).SetActive(false);
                RestActivityPosion();
                return;
            }
            MsgYYActCondPlayerData m7DaysData = mMsgYYActCfg7Days.mMsgPlayerOneYYActData;
            List<NetProto.MsgYYActCondCfgItem> mMsgTargetRewrad = new List<MsgYYActCondCfgItem>();
            mMsgTargetRewrad = mMsgYYActCfg7Days.ActCfg.yy_act_7_days_cfg.cfg.cfg_item_list;
            TimeSpan span = Singleton<ActivityManager>.GetSingleton().GetActivityShowTime(mMsgYYActCfg7Days.ActCfg) - CommonUtils.TimeNow;
            // Only a negative span hides the entry; exactly zero seconds left still passes.
            if (span.TotalSeconds < 0)
            {
                CommonUtils.GetGameObject(mUI2DBase, mQiTianLe).SetActive(false);
                RestActivityPosion();
                return;
            }

            for (int i = 0; i < mMsgTargetRewrad.Count; i++)
            {
                if (mMsgTargetRewrad[i].target_type == 8)
                {
                    for (int j = 0; j < m7DaysData.finish_data_list.Count; j++)
                    {
                        if (mMsgTargetRewrad[i].id == m7DaysData.finish_data_list[j].id)
                        {
                            if (m7DaysData.finish_data_list[j].is_get)
                            {
                                CommonUtils.GetGameObject(mUI2DBase, mQiTianLe).SetActive(false);
                                RestActivityPosion();
                                return;
                            }
                        }
                    }
                }
            }
            CommonUtils.GetGameObject(mUI2DBase, mQiTianLe).SetActive(true);
            RestActivityPosion();
        }

        #endregion

        #region 活动入口位置
        /// <summary>
        /// Packs the active entries among HuiKui, HuoDong, Two and CiRi, in that order, into x 405,
        /// 314, 220 and 120. Example: with HuiKui and CiRi hidden, HuoDong moves to 405 and Two to
        /// 314.
        /// </summary>
        private void RestTopMianBanPos()
        {
            List<string> icons = new List<string>();
            for (int i = 0; i < mHuodongRuKou.Length; ++i)
            {
                // activeSelf reads the object's own flag, so an entry under an inactive parent
                // still counts as shown.
                if (CommonUtils.GetGameObject(mUI2DBase, mHuodongRuKou[i]).activeSelf)
                {
                    icons.Add(mHuodongRuKou[i]);
                }
            }
            for (int i = 0; i < icons.Count; ++i)
            {
                CommonUtils.GetGameObject(mUI2DBase, icons[i]).transform.localPosition = mHuoDongRuKouPos[i];
            }
        }

        /// <summary>
        /// Packs the active entries of the HuiKui table into mYYactPosition, four to a row. The
        /// background becomes two rows high (184) for more than four entries and one row (92)
        /// otherwise. HuiKui hides when no entry is active, and the top row is re-packed because
        /// HuiKui's visibility may have changed. Example: five active entries fill the first row
        /// and put the fifth at (54, -219) with height 184.
        /// </summary>
        private void RestActivityPosion()
        {
            List<string> icons = new List<string>();
            UISprite diBan = CommonUtils.GetComponent<UISprite>(mUI2DBase, mHuiKuiDiBan);
            for (int i = 0; i < mYYactLocation.Length; ++i)
            {
                if (CommonUtils.GetGameObject(mUI2DBase, mYYactLocation[i]).activeSelf)
                {
                    icons.Add(mYYactLocation[i]);
                }
            }
            for (int i = 0; i < icons.Count; ++i)
            {
                CommonUtils.GetGameObject(mUI2DBase, icons[i]).transform.localPosition = mYYactPosition[i];
            }
            if (icons.Count > 4)
            {
                diBan.height = 184;
            }
            else
            {
                diBan.height = 92;
            }
            if (icons.Count <= 0)
            {
                CommonUtils.GetGameObject(mUI2DBase, mHuiKui).SetActive(false);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mHuiKui).SetActive(true);
            }
            RestTopMianBanPos();
        }

        /// <summary>
        /// Packs CiRi and Two into two fixed slots, in the same way as the other packers.
        /// </summary>
        private void RestActivityPosionOut()
        {
            List<string> icons = new List<string>();
            for (int i = 0; i < mYYactLocationOut.Length; ++i)
            {
                if (CommonUtils.GetGameObject(mUI2DBase, mYYactLocationOut[i]).activeSelf)
                {
                    icons.Add(mYYactLocationOut[i]);
                }
            }
            for (int i = 0; i < icons.Count; ++i)
            {
                CommonUtils.GetGameObject(mUI2DBase, icons[i]).transform.localPosition = mYYactPositionOut[i];
            }
        }
        #endregion

        #region control 界面开始控制
        /// <summary>
        /// Control1 tracks the shown state of the left container for ShowAnima, and starts true.
        /// Control2 tracks whether the JiaoYi sub-menu is expanded for ShowAnima1, and starts
        /// false. Each click handler flips its flag before starting the coroutine that reads it.
        /// </summary>
        private bool Control1 = true;
        private bool Control2 = false;
        /// <summary>
        /// Reports the sub-menu as open only when the lobby is open and the ShangDian sprite colour
        /// is exactly opaque white. ShowAnima1's alpha tween changes that sprite's alpha, so any
        /// value below full alpha counts as closed.
        /// </summary>
        public bool JiaoYiIsOpen()
        {
            if (mState == UIModulesState.open)
            {
                if (mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShangDian).gameObject.GetComponent<UISprite>().color == new Color(1f, 1f, 1f, 1f))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// With Control1 true, the arrow turns 180 degrees about Y and the container slides from x
        /// -70 to 0 while fading in over 0.3 s. With Control1 false, the arrow resets, and the
        /// container slides back and fades out over 0.2 s.
        /// </summary>
        private IEnumerator ShowAnima()
        {
            if (Control1)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKuoChongLeft).localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                TweenPosition t_twieen = null;
                // The assignment inside the test keeps the found component; Unity's overloaded
                // null test on it adds a new one only when none exists.
                if (!(t_twieen = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.Container.gameObject.GetComponent<TweenPosition>()))
                {
                    t_twieen = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.Container.gameObject.AddComponent<TweenPosition>();
                }
                t_twieen.from = new Vector3(-70, 0, 0);
                t_twieen.to = new Vector3(0, 0, 0);
                t_twieen.duration = 0.3f;
                Keyframe[] keyfor = new Keyframe[2];
                keyfor[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor[1] = new Keyframe(1f, 1f, 0f, 0f);
                t_twieen.animationCurve = new AnimationCurve(keyfor);
                t_twieen.ResetToBeginning();
                t_twieen.PlayForward();
                TweenAlpha g_twieen = null;
                if (!(g_twieen = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.Container.gameObject.GetComponent<TweenAlpha>()))
                {
                    g_twieen = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.Container.gameObject.AddComponent<TweenAlpha>();
                }
                g_twieen.from = 0f;
                g_twieen.to = 1f;
                g_twieen.style = UITweener.Style.Once;
                g_twieen.duration = 0.3f;
                Keyframe[] keyfor01 = new Keyframe[2];
                keyfor01[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor01[1] = new Keyframe(1f, 1f, 0f, 0f);
                g_twieen.animationCurve = new AnimationCurve(keyfor01);
                g_twieen.ResetToBeginning();
                g_twieen.PlayForward();
            }
            else
            {
                TweenPosition t_twieen = null;
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKuoChongLeft).localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                if (!(t_twieen = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.Container.gameObject.GetComponent<TweenPosition>()))
                {
                    t_twieen = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.Container.gameObject.AddComponent<TweenPosition>();
                }
                t_twieen.from = new Vector3(0, 0, 0);
                t_twieen.to = new Vector3(-70, 0, 0);
                t_twieen.duration = 0.2f;
                Keyframe[] keyfor = new Keyframe[2];
                keyfor[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor[1] = new Keyframe(1f, 1f, 0f, 0f);
                t_twieen.animationCurve = new AnimationCurve(keyfor);
                t_twieen.ResetToBeginning();
                t_twieen.PlayForward();
                TweenAlpha g_twieen = null;
                if (!(g_twieen = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.Container.gameObject.GetComponent<TweenAlpha>()))
                {
                    g_twieen = NewDaTingMainUISystem.Instance().mNonPersistenLogicMember.Container.gameObject.AddComponent<TweenAlpha>();
                }
                g_twieen.from = 1f;
                g_twieen.to = 0f;
                g_twieen.style = UITweener.Style.Once;
                g_twieen.duration = 0.2f;
                Keyframe[] keyfor01 = new Keyframe[2];
                keyfor01[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor01[1] = new Keyframe(1f, 1f, 0f, 0f);
                g_twieen.animationCurve = new AnimationCurve(keyfor01);
                g_twieen.ResetToBeginning();
                g_twieen.PlayForward();
            }
            yield return null;
        }

        /// <summary>
        /// With Control2 true, ShangDian, PaiMai and HeiShi scale from 0.8 to 1 and fade in over
        /// 0.2 s, while the JiaoYi arrow turns 0 to 180 over 0.3 s. With Control2 false, the same
        /// steps run in reverse. The faded alpha is what JiaoYiIsOpen reads.
        /// </summary>
        private IEnumerator ShowAnima1()
        {
            if (Control2)
            {
                TweenScale t_twieen = null;
                if (!(t_twieen = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShangDian).gameObject.GetComponent<TweenScale>()))
                {
                    t_twieen = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShangDian).gameObject.AddComponent<TweenScale>();
                }
                t_twieen.from = new Vector3(0.8f, 0.8f, 0.8f);
                t_twieen.to = new Vector3(1.0f, 1.0f, 1.0f);
                t_twieen.duration = 0.2f;
                Keyframe[] keyfor = new Keyframe[2];
                keyfor[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor[1] = new Keyframe(1f, 1f, 0f, 0f);
                t_twieen.animationCurve = new AnimationCurve(keyfor);
                t_twieen.ResetToBeginning();
                t_twieen.PlayForward();
                TweenAlpha g_twieen = null;
                if (!(g_twieen = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShangDian).gameObject.GetComponent<TweenAlpha>()))
                {
                    g_twieen = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShangDian).gameObject.AddComponent<TweenAlpha>();
                }
                g_twieen.from = 0f;
                g_twieen.to = 1f;
                g_twieen.duration = 0.2f;
                Keyframe[] keyfor01 = new Keyframe[2];
                keyfor01[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor01[1] = new Keyframe(1f, 1f, 0f, 0f);
                g_twieen.animationCurve = new AnimationCurve(keyfor01);
                g_twieen.ResetToBeginning();
                g_twieen.PlayForward();

                TweenScale t_twieen1 = null;
                if (!(t_twieen1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPaiMai).gameObject.GetComponent<TweenScale>()))
                {
                    t_twieen1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPaiMai).gameObject.AddComponent<TweenScale>();
                }
                t_twieen1.from = new Vector3(0.8f, 0.8f, 0.8f);
                t_twieen1.to = new Vector3(1.0f, 1.0f, 1.0f);
                t_twieen1.duration = 0.2f;
                Keyframe[] keyfor1 = new Keyframe[2];
                keyfor1[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor1[1] = new Keyframe(1f, 1f, 0f, 0f);
                t_twieen1.animationCurve = new AnimationCurve(keyfor1);
                t_twieen1.ResetToBeginning();
                t_twieen1.PlayForward();
                TweenAlpha g_twieen1 = null;
                if (!(g_twieen1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPaiMai).gameObject.GetComponent<TweenAlpha>()))
                {
                    g_twieen1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPaiMai).gameObject.AddComponent<TweenAlpha>();
                }
                g_twieen1.from = 0f;
                g_twieen1.to = 1f;
                g_twieen1.duration = 0.2f;
                Keyframe[] keyfor2 = new Keyframe[2];
                keyfor2[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor2[1] = new Keyframe(1f, 1f, 0f, 0f);
                g_twieen1.animationCurve = new AnimationCurve(keyfor2);
                g_twieen1.ResetToBeginning();
                g_twieen1.PlayForward();

                TweenScale t_twieen2 = null;
                if (!(t_twieen2 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHeiShi).gameObject.GetComponent<TweenScale>()))
                {
                    t_twieen2 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHeiShi).gameObject.AddComponent<TweenScale>();
                }
                t_twieen2.from = new Vector3(0.8f, 0.8f, 0.8f);
                t_twieen2.to = new Vector3(1.0f, 1.0f, 1.0f);
                t_twieen2.duration = 0.2f;
                Keyframe[] keyfor3 = new Keyframe[2];
                keyfor3[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor3[1] = new Keyframe(1f, 1f, 0f, 0f);
                t_twieen2.animationCurve = new AnimationCurve(keyfor3);
                t_twieen2.ResetToBeginning();
                t_twieen2.PlayForward();
                TweenAlpha g_twieen2 = null;
                if (!(g_twieen2 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHeiShi).gameObject.GetComponent<TweenAlpha>()))
                {
                    g_twieen2 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHeiShi).gameObject.AddComponent<TweenAlpha>();
                }
                g_twieen2.from = 0f;
                g_twieen2.to = 1f;
                g_twieen2.duration = 0.2f;
                Keyframe[] keyfor4 = new Keyframe[2];
                keyfor4[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor4[1] = new Keyframe(1f, 1f, 0f, 0f);
                g_twieen2.animationCurve = new AnimationCurve(keyfor4);
                g_twieen2.ResetToBeginning();
                g_twieen2.PlayForward();

                if (null == mNonPersistenLogicMember.mJiaoYiXuanZhuanAnNiu.GetComponent<TweenRotation>())
                {
                    mNonPersistenLogicMember.mJiaoYiXuanZhuanAnNiu.gameObject.AddComponent<TweenRotation>();
                }
                TweenRotation rot_twieen = mNonPersistenLogicMember.mJiaoYiXuanZhuanAnNiu.GetComponent<TweenRotation>();
                rot_twieen.from = new Vector3(0, 0, 0);
                rot_twieen.to = new Vector3(0, 0, 180);
                rot_twieen.duration = 0.3f;
                Keyframe[] keyfor31 = new Keyframe[2];
                keyfor31[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor31[1] = new Keyframe(1f, 1f, 0f, 0f);
                rot_twieen.animationCurve = new AnimationCurve(keyfor31);
                rot_twieen.ResetToBeginning();
                rot_twieen.PlayForward();

            }
            else
            {
                TweenScale t_twieen = null;
                if (!(t_twieen = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShangDian).gameObject.GetComponent<TweenScale>()))
                {
                    t_twieen = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShangDian).gameObject.AddComponent<TweenScale>();
                }
                t_twieen.from = new Vector3(1f, 1f, 1f);
                t_twieen.to = new Vector3(0.8f, 0.8f, 0.8f);
                t_twieen.duration = 0.2f;
                Keyframe[] keyfor = new Keyframe[2];
                keyfor[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor[1] = new Keyframe(1f, 1f, 0f, 0f);
                t_twieen.animationCurve = new AnimationCurve(keyfor);
                t_twieen.ResetToBeginning();
                t_twieen.PlayForward();
                TweenAlpha g_twieen = null;
                if (!(g_twieen = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShangDian).gameObject.GetComponent<TweenAlpha>()))
                {
                    g_twieen = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShangDian).gameObject.AddComponent<TweenAlpha>();
                }
                g_twieen.from = 1f;
                g_twieen.to = 0f;
                g_twieen.duration = 0.2f;
                Keyframe[] keyfor01 = new Keyframe[2];
                keyfor01[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor01[1] = new Keyframe(1f, 1f, 0f, 0f);
                g_twieen.animationCurve = new AnimationCurve(keyfor01);
                g_twieen.ResetToBeginning();
                g_twieen.PlayForward();

                TweenScale t_twieen1 = null;
                if (!(t_twieen1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPaiMai).gameObject.GetComponent<TweenScale>()))
                {
                    t_twieen1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPaiMai).gameObject.AddComponent<TweenScale>();
                }
                t_twieen1.from = new Vector3(1f, 1f, 1f);
                t_twieen1.to = new Vector3(0.8f, 0.8f, 0.8f);
                t_twieen1.duration = 0.2f;
                Keyframe[] keyfor1 = new Keyframe[2];
                keyfor1[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor1[1] = new Keyframe(1f, 1f, 0f, 0f);
                t_twieen1.animationCurve = new AnimationCurve(keyfor1);
                t_twieen1.ResetToBeginning();
                t_twieen1.PlayForward();
                TweenAlpha g_twieen1 = null;
                if (!(g_twieen1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPaiMai).gameObject.GetComponent<TweenAlpha>()))
                {
                    g_twieen1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPaiMai).gameObject.AddComponent<TweenAlpha>();
                }
                g_twieen1.from = 1f;
                g_twieen1.to = 0f;
                g_twieen1.duration = 0.2f;
                Keyframe[] keyfor2 = new Keyframe[2];
                keyfor2[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor2[1] = new Keyframe(1f, 1f, 0f, 0f);
                g_twieen1.animationCurve = new AnimationCurve(keyfor2);
                g_twieen1.ResetToBeginning();
                g_twieen1.PlayForward();

                TweenScale t_twieen2 = null;
                if (!(t_twieen2 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHeiShi).gameObject.GetComponent<TweenScale>()))
                {
                    t_twieen2 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHeiShi).gameObject.AddComponent<TweenScale>();
                }
                t_twieen2.from = new Vector3(1f, 1f, 1f);
                t_twieen2.to = new Vector3(0.8f, 0.8f, 0.8f);
                t_twieen2.duration = 0.2f;
                Keyframe[] keyfor3 = new Keyframe[2];
                keyfor3[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor3[1] = new Keyframe(1f, 1f, 0f, 0f);
                t_twieen2.animationCurve = new AnimationCurve(keyfor3);
                t_twieen2.ResetToBeginning();
                t_twieen2.PlayForward();
                TweenAlpha g_twieen2 = null;
                if (!(g_twieen2 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHeiShi).gameObject.GetComponent<TweenAlpha>()))
                {
                    g_twieen2 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHeiShi).gameObject.AddComponent<TweenAlpha>();
                }
                g_twieen2.from = 1f;
                g_twieen2.to = 0f;
                g_twieen2.duration = 0.2f;
                Keyframe[] keyfor4 = new Keyframe[2];
                keyfor4[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor4[1] = new Keyframe(1f, 1f, 0f, 0f);
                g_twieen2.animationCurve = new AnimationCurve(keyfor4);
                g_twieen2.ResetToBeginning();
                g_twieen2.PlayForward();

                if (null == mNonPersistenLogicMember.mJiaoYiXuanZhuanAnNiu.GetComponent<TweenRotation>())
                {
                    mNonPersistenLogicMember.mJiaoYiXuanZhuanAnNiu.gameObject.AddComponent<TweenRotation>();
                }
                TweenRotation rot_twieen = mNonPersistenLogicMember.mJiaoYiXuanZhuanAnNiu.GetComponent<TweenRotation>();
                rot_twieen.from = new Vector3(0, 0, 180);
                rot_twieen.to = new Vector3(0, 0, 0);
                rot_twieen.duration = 0.3f;
                Keyframe[] keyfor31 = new Keyframe[2];
                keyfor31[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyfor31[1] = new Keyframe(1f, 1f, 0f, 0f);
                rot_twieen.animationCurve = new AnimationCurve(keyfor31);
                rot_twieen.ResetToBeginning();
                rot_twieen.PlayForward();
            }
            yield return null;
        }
        #endregion

        #region UI路径
        /// <summary>
        /// Name passed to Create2DUI; the paths below are looked up under the root of the UI it
        /// creates.
        /// </summary>
        private string mUIName = "DaTingUINew";
        private string mYouXiang = "Left/KuoChong/Container/YouXiang";
        private string mPaiHang = "Left/PaiHang";
        private string mKuoChongLeft = "Left/KuoChong/JianTou";
        private string mHaoYou = "Left/KuoChong/Container/HaoYou";
        private string mBeiBao = "Left/BeiBao";
        private string mHuoDong = "Right/HuoDong";
        private string mMialHandlerNum = "Left/KuoChong/Container/YouXiang/MialNum/num";
        private string mMialIcon = "Left/KuoChong/Container/YouXiang/MialNum";
        private string mContainer = "Left/KuoChong/Container";
        private string mKuoChongTiShi = "Left/KuoChong/TiShi";
        private string mJiaoYi = "ZuDangPanel/Down/JiaoYi";
        private string mShangDian = "ZuDangPanel/Down/JiaoYi/ShangDian";
        private string mPaiMai = "ZuDangPanel/Down/JiaoYi/PaiMai";
        private string mHeiShi = "ZuDangPanel/Down/JiaoYi/HeiShi";
        private string mBeStrong = "WanJiaMianBan/BeStrong";
        private string mBeStrongParticle = "WanJiaMianBan/BeStrong/Particle";
        private string mYangCheng = "ZuDangPanel/Down/YangCheng";
        private string mPaiKu = "ZuDangPanel/Down/PaiKu";
        private string mTiSheng = "ZuDangPanel/Down/TiSheng";
        private string mRenWu = "ZuDangPanel/Down/RenWu";
        private string mHuiKui = "Right/HuiKui";
        private string mHuiKuiTiShi = "Right/HuiKui/TiShi";
        private string mBuZhenBtn = "ZuDangPanel/Down/BuZhen";
        private string mPiaoChuang = "Right/JingJi/PiaoChuang";
        private string mJingJi = "Right/JingJi";
        private string mJuQing = "Right/JuQing";
        private string mRiChang = "Right/RiChang";
        private string mGongHui = "ZuDangPanel/Down/GongHui";
        private string mPaiDian = "ZuDangPanel/Down/PaiDian";
        private string mChongZhi = "Right/ChongZhi";
        private string mQiTianLe = "Right/HuiKui/LinShiHuoDong/Table1/One";
        private string mQiTianLeTiShi = "Right/HuiKui/LinShiHuoDong/Table1/One/TiShi";
        private string mShouChong = "Right/Two";
        private string mJuBaoPeng = "Right/HuiKui/LinShiHuoDong/Table1/Three";
        private string mLimitShenJiang = "Right/HuiKui/LinShiHuoDong/Table1/Four";
        private string mLimitShenJiangTiShi = "Right/HuiKui/LinShiHuoDong/Table1/Four/TiShi";
        private string mRankAvtivity = "Right/HuiKui/LinShiHuoDong/Table1/Five";
        private string mJuQingNotOpen = "Right/JuQing/NotOpen";
        private string mRiChangNotOpen = "Right/RiChang/NotOpen";
        private string mGongHuiNotOpen = "Right/GongHui/NotOpen";
        private string mTable1 = "Right/HuiKui/LinShiHuoDong/Table1";
        private string mJinJiNotOpen = "Right/JingJi/NotOpen";
        private string mCiRiHuoDong = "Right/CiRi";
        private string mHuiKuiDiBan = "Right/HuiKui/LinShiHuoDong/DiBan";
        private string mVipLabel = "WanJiaMianBan/Vip/VipLabel";
        private string mNameLabel = "WanJiaMianBan/NameLabel";
        private string mZhanLiLabel = "WanJiaMianBan/ZhanLi/NameLabel";
        private string mDengJiLabel = "WanJiaMianBan/DengJi/Label";
        private string mWanJiaTouXiang = "WanJiaMianBan/IconDiBan/Icon";
        private string mWanJiaMianBanDi = "WanJiaMianBan/IconDiBan";
        private string mWangJiaExp = "WanJiaMianBan/Exp";
        private string mVipIcon = "WanJiaMianBan/VipIcon";
        /// <summary>
        /// SysOpenTishi sits at the root; mOpenLvel, mSysIcon and mSysName are looked up as its
        /// children with FindChild.
        /// </summary>
        private string mSysOpen = "SysOpenTishi";
        private string mOpenLvel = "OpenLvel";
        private string mSysIcon = "SysIcon";
        private string mSysName = "SysName";
        private string mParticleVIP = "WanJiaMianBan/Vip/ParticleVIP";
        private string mActXSTQ = "Right/HuiKui/LinShiHuoDong/Table1/XSTQ";
        private string mTeQuanKa = "Right/HuiKui/LinShiHuoDong/Table1/TQK";
        /// <summary>
        /// The root-level Container widget whose position PlayerTweenFrist uses as the panel's
        /// resting place. It is a different object from Left/KuoChong/Container.
        /// </summary>
        private string mSysOpenTishiPosWidget = "Container";
        private string mDown1 = "ZuDangPanel/Down1";
        private string mSaoDangTiShiUI = "ZuDangPanel/Down/TiSheng/PiaoChuang";

        /// <summary>
        /// Six slots of the HuiKui table: a row of four, then a row of two. Packed entries from
        /// mYYactLocation take them in index order.
        /// </summary>
        private Vector3[] mYYactPosition = new Vector3[6]
        {
            new Vector3(53,-129,0),
            new Vector3(135,-129,0),
            new Vector3(212,-129,0),
            new Vector3(294,-129,0),
            new Vector3(54,-219,0),
            new Vector3(138,-219,0)
        };
        /// <summary>
        /// Packing order of the table entries: One, TQK, Five, Three, Four, XSTQ. Reordering this
        /// array reorders the entries on screen.
        /// </summary>
        private string[] mYYactLocation = new string[6] { "Right/HuiKui/LinShiHuoDong/Table1/One", "Right/HuiKui/LinShiHuoDong/Table1/TQK", "Right/HuiKui/LinShiHuoDong/Table1/Five", "Right/HuiKui/LinShiHuoDong/Table1/Three", "Right/HuiKui/LinShiHuoDong/Table1/Four", "Right/HuiKui/LinShiHuoDong/Table1/XSTQ" };
        private Vector3[] mYYactPositionOut = new Vector3[2] { new Vector3(220, 218, 0), new Vector3(120, 218, 0) };
        private string[] mYYactLocationOut = new string[2] { "Right/CiRi", "Right/Two" };
        /// <summary>
        /// Top-row packing order, paired by index with mHuoDongRuKouPos.
        /// </summary>
        private string[] mHuodongRuKou = new string[4] { "Right/HuiKui", "Right/HuoDong", "Right/Two", "Right/CiRi" };
        private Vector3[] mHuoDongRuKouPos = new Vector3[4]
        {
            new Vector3(405,216,0),
            new Vector3(314,216,0),
            new Vector3(220,216,0),
            new Vector3(120,216,0)
        };
        #endregion
    }
}
