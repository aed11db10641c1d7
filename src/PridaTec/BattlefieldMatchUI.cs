/*
 * Drives the team-matching screen for a battlefield mode. It shows five team slots and the
 * player's lead hero as a 3D model, with buttons to invite, start or cancel matching, and enter
 * the fight. State is split in two: PersistenLogicMember (queue flag, current team info, a
 * timestamp) lives from Init onward, while NonPersistenLogicMember holds scene objects and timers
 * created in Open and dropped in Close. Clicks send MsgTeamOpt requests through NetworkManager,
 * and server results arrive in RequestTeamOpt_Ret, GetForecastTime and UpdateTeamInfo, which store
 * team info and call Refresh to redraw. Init must run before Open, and most drawing methods return
 * early unless the module is open.
 */
using System;
using System.Collections.Generic;
using NetProto;
using PublicEnum;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// OnEvent and RequestTeamOpt_Ret also run while the screen is closed, when
    /// mNonPersistenLogicMember is null, so their closed-state paths must only touch persistent
    /// state and other modules.
    /// </summary>
    class BattlefieldMatchUI: BaseUI
    {
        #region values
        /// <summary>
        /// Per-opening state: created fresh at the start of Open and dropped in Close after
        /// Destory, so timers such as mMatchTimes restart at their initial values each time the
        /// screen opens.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public NGUIParticle m3DModel;
            public FxDynamicModel m3DFxDynamicModel;
            /// <summary>
            /// Built from entry 3 of the player's EmBattles in Open, again when the formation
            /// screen closes with a hero set, and after RefreshMyWuJiang fills that entry.
            /// </summary>
            public EmBattleInfo mCurEmBattle;
            /// <summary>
            /// Accumulated by Update; once it passes GlobalSetup.mZDFBInviteTime the invite button
            /// is restyled and the value is set back to float.MinValue.
            /// </summary>
            public float mInviteTime = float.MinValue;
            /// <summary>
            /// Seconds since the last unlocked match click, and Update stops adding once it reaches
            /// 2. MatchBtnOnClick sets it to 0, and Update re-enables the button once it is back at
            /// 2. Starting at 1 puts it one second from that limit when the screen opens.
            /// </summary>
            public float mMatchTimes = 1f;
            public UILabel mBiaoTiDisplayLabel;
            public UILabel mCurNumber;
            public GameObject mInviteButton;
            public GameObject mMatchButton;
            public GameObject mFightBeginButton;
            public BuZhenWuJiangContainerUI.TabType mTableType = BuZhenWuJiangContainerUI.TabType.All;

            /// <summary>
            /// Releases both 3D objects. The dynamic model is detached from the NGUI particle and
            /// unparented before the manager removes it by ID. The particle then drops its match
            /// and its instance. Each step is behind a null check and nulls its field, so a second
            /// call does nothing.
            /// </summary>
            public void Destory()
            {
                if (null != m3DFxDynamicModel)
                {
                    m3DFxDynamicModel.mNGUIParticleParent = null;
                    m3DFxDynamicModel.mGameObject.transform.parent = null;
                    FxDyanmcModelManager.Instance().RemoveDynamicModel(m3DFxDynamicModel.mID);
                    m3DFxDynamicModel = null;
                }
                if (null != m3DModel)
                {
                    m3DModel.UnHandleMatche();
                    m3DModel.HandleDelete();
                    m3DModel = null;
                }
            }
        }
        /// <summary>
        /// State that Close does not touch: created in Init, so a player can close the screen while
        /// queued or in a team and find the same state on reopening.
        /// </summary>
        public class PersistenLogicMember
        {
            /// <summary>
            /// Set true only by GetForecastTime. Cleared by the reset event, the exit, destroy and
            /// queue-exit results, FightBeginOnClick and finish. Invite, slot and match clicks
            /// branch on it.
            /// </summary>
            public bool isMatching = false;
            /// <summary>
            /// Null means the player is not in a team. Otherwise it holds the last team snapshot
            /// from the server, which UpdateTeamInfo and RefreshMyWuJiang patch in place.
            /// </summary>
            public NetProto.MsgOneTeamInfo mMsgOneTeamInfo = null;
            /// <summary>
            /// DateTime.MinValue marks it unset. CloseOnClick records Now only the first time the
            /// screen is closed while queued, and every unmatch or exit request sets it back to
            /// MinValue.
            /// </summary>
            public DateTime lastTime = DateTime.MinValue;
        }

        public static LoadingUI.LoadingType mType = LoadingUI.LoadingType.None;
        public static LoadingUI.DuoQiLeiXing mLeiXing = LoadingUI.DuoQiLeiXing.NorMal;
        /// <summary>
        /// Length passed to the fight-begin countdown, read from DuoQiZhanCfg.maxQueneTime. The
        /// EN_CANBEGIN_BATTLEFIELD handler uses it and then reloads the config value, so a value
        /// written here affects only the next countdown.
        /// </summary>
        public static int DaoJiShi = Singleton<DuoQiZhanCfg>.GetSingleton().maxQueneTime;
        string mUIName = "BattlefieldMatch";

        /// <summary>
        /// Child paths below the UI root, passed to CommonUtils and FindChild; they must match the
        /// prefab's hierarchy or the lookups fail.
        /// </summary>
        string mTipsBtn = "RightPanle/Tips";
        string mInviteBtn = "RightPanle/InviteBtn";
        string mMatchBtn = "RightPanle/MatchBtn";
        string mFightBeginBtn = "RightPanle/FightBeginBtn";
        string mQieHuanBtn = "QieHuanBtn";

        string mHeroName = "Panel/HeroName";
        string mModel = "Model";
        /// <summary>
        /// Slot paths: {0} takes the slot number 1 to 5, so a zero-based loop index i is formatted
        /// as i + 1.
        /// </summary>
        string mWuJiangTouXiang = "RightPanle/Player/{0}/TouXiang";
        /// <summary>
        /// Hidden label that Refresh fills with the member's player id and ClickTouXiang parses
        /// back to find who was clicked.
        /// </summary>
        string mWuJiangGUID = "RightPanle/Player/{0}/TouXiang/guid";
        string mNoneWuJiang = "RightPanle/Player/{0}/NoPlayer";
        string mPlayerName = "RightPanle/Player/{0}/Name";
        string mLeaderFlag = "RightPanle/Player/{0}/Leader";

        string mHeroClick = "Panel/HeroClick";

        string mBiaoTiLabel = "RightPanle/Biaoti/Label";
        string mCurNumberLabel = "RightPanle/Biaoti/Number";

        /// <summary>
        /// Static, so they keep their value across every opening in the process. mLiKaiDuiLieTiShi
        /// gates the cancel-matching confirmation and mTuiChuDuiWu the leave-team one. Confirming a
        /// dialog after its fourth callback has flipped the choice sets the flag false, and later
        /// requests then skip the dialog.
        /// </summary>
        public static bool mStartMatchTiShi = true;
        public static bool mLiKaiDuiLieTiShi = true;
        public static bool mTuiChuDuiWu = true;

        /// <summary>
        /// Countdown created by the EN_CANBEGIN_BATTLEFIELD handler on the title label; Close
        /// deletes it and clears this reference.
        /// </summary>
        public CountDownManager.CountDownWithLabel remaindCountDown = null;

        /// <summary>
        /// Expected wait from the last MsgTeamEnterFightReginTime, forwarded to the waiting screen
        /// as the info2 parameter.
        /// </summary>
        private float fExpectTime;

        NonPersistenLogicMember mNonPersistenLogicMember = null;
        public PersistenLogicMember mPersistenLogicMember = null;
        EventReceiver mEventReceiver;
        #endregion
        #region EventRelative
        /// <summary>
        /// These handlers dereference mNonPersistenLogicMember, so they are registered at the end
        /// of Open and removed in Close, only while that object exists.
        /// </summary>
        void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_UI_BuZhen_Close);
            mEventReceiver.RegisterEvent(EEventName.EN_CANBEGIN_BATTLEFIELD);
            mEventReceiver.RegisterEvent(EEventName.EN_RESET_BATTLEFIELD_MATCH_STATE);
            mEventReceiver.RegisterEvent(EEventName.EN_BACKUP_TIME_RELOAD);
        }

        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_UI_BuZhen_Close);
            mEventReceiver.UnregisterEvent(EEventName.EN_CANBEGIN_BATTLEFIELD);
            mEventReceiver.UnregisterEvent(EEventName.EN_RESET_BATTLEFIELD_MATCH_STATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_BACKUP_TIME_RELOAD);
        }

        /// <summary>
        /// The chat hyperlink event stays registered from Init to UnInit, so a battlefield link in
        /// chat works even while this screen is closed.
        /// </summary>
        void RegistPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_CHAT_UI_HYPERLINK_CLICKED);
        }

        void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_CHAT_UI_HYPERLINK_CLICKED);
        }
        #endregion
        #region implments from BaseUI

        /// <summary>
        /// Must run before Open: Open registers events through mEventReceiver, and every click
        /// handler reads mPersistenLogicMember. OnEvent is the single callback for every event this
        /// receiver registers.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Does not close the screen or clear the persistent state. Close unregisters events
        /// through mEventReceiver, so it has to run before this sets the receiver to null.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Builds the screen from scratch each time. mState is set to open before Refresh because
        /// Refresh returns early otherwise. The non-persistent events are registered last, once
        /// every object their handlers use exists.
        /// </summary>
        public void Open()
        {
            // A second Open while open is ignored, so buttons are not bound twice and the UI is
            // not created again.
            if (mState == UIModulesState.open) return;
            
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            #region NonPersistenMember
            // Created at depth level 1000. HideAll then hides other 2D UIs except this one, and
            // Close undoes that with RestoreHideAll.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);
            
            #region 按钮
            // Each button is bound through UIButtonDelayMgr with the Enter delay type. The hero
            // area (mHeroClick) shares QieHuanOnClick with the switch button, so tapping the model
            // also opens the formation screen.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mTipsBtn).gameObject, (int)UIButtonDelayType.Enter, new UIEventListener.VoidDelegate[] { TipsOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mQieHuanBtn).gameObject, (int)UIButtonDelayType.Enter, new UIEventListener.VoidDelegate[] { QieHuanOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mInviteBtn).gameObject, (int)UIButtonDelayType.Enter, new UIEventListener.VoidDelegate[] { InviteBtnOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mMatchBtn).gameObject, (int)UIButtonDelayType.Enter, new UIEventListener.VoidDelegate[] { MatchBtnOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mFightBeginBtn).gameObject, (int)UIButtonDelayType.Enter, new UIEventListener.VoidDelegate[] { FightBeginOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mHeroClick).gameObject, (int)UIButtonDelayType.Enter, new UIEventListener.VoidDelegate[] { QieHuanOnClick });

            // Kept so the EN_CANBEGIN_BATTLEFIELD handler and Refresh can toggle these buttons
            // without searching the hierarchy again.
            mNonPersistenLogicMember.mInviteButton = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mInviteBtn).gameObject;
            mNonPersistenLogicMember.mMatchButton = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMatchBtn).gameObject;
            mNonPersistenLogicMember.mFightBeginButton = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFightBeginBtn).gameObject;

            #endregion

            #region 武将头像
            // For slots 1 to 5, the empty placeholder opens the invite list and the filled head
            // opens that member's info card. Heads use a plain UIEventListener rather than the
            // delay manager.
            for (int i = 0; i < 5; i++)
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format(mNoneWuJiang, i + 1)).gameObject, (int)UIButtonDelayType.Enter, new UIEventListener.VoidDelegate[] { ClickInvite });
                UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangTouXiang, i + 1)).gameObject).onClick = ClickTouXiang;
            }

            // Until team info exists, slot 1 stands for the player alone; Refresh rewrites the
            // names once a team arrives.
            mUI2DBase.GameObject.transform.FindChild(string.Format(mPlayerName, "1")).GetComponent<UILabel>().text = (PlayState.mainPlayer).Attribute.mName;
            #endregion

            mNonPersistenLogicMember.mBiaoTiDisplayLabel = mUI2DBase.GameObject.transform.FindChild(mBiaoTiLabel).GetComponent<UILabel>();
            // Same idle title that Refresh restores when the waiting screen's open type is none.
            mNonPersistenLogicMember.mBiaoTiDisplayLabel.text = StrTable.getStr(100318, "Code.txt");

            mNonPersistenLogicMember.mCurNumber = mUI2DBase.GameObject.transform.FindChild(mCurNumberLabel).GetComponent<UILabel>();
            mNonPersistenLogicMember.mCurNumber.text = "";

            #endregion

            mState = UIModulesState.open;

            // The NGUIParticle named Model under Panel is the anchor that RefreshMyWuJiang
            // attaches the hero model to.
            GameObject panel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "Panel").gameObject;
            mNonPersistenLogicMember.m3DModel = CommonUtils.GetComponent<NGUIParticle>(panel, mModel);
            // Entry 3 of EmBattles is the same entry that RefreshMyWuJiang fills and that the
            // formation-close handler rereads.
            mNonPersistenLogicMember.mCurEmBattle = new EmBattleInfo(PlayState.mainPlayer.mCompleteMember.EmBattles[3]);


            // From here Update runs each frame until Close unregisters it.
            RegistUpdate();

            TopUI mTopUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
            // CloseOnClick becomes the top bar's back action, shown with string 100319 and the
            // four listed currencies.
            mTopUI.RegisterBackEvent(CloseOnClick, StrTable.getStr(100319, "Code.txt"), new List<MoneyType>() { MoneyType.MT_RedDiamond, MoneyType.MT_BlueDiamond, MoneyType.MT_BattlePrize, MoneyType.MT_JinBi });
            Refresh();
            // Covers the team case. With no team, Refresh has already called RefreshMyWuJiang
            // once.
            RefreshMyWuJiang();
            RegistNonPersistenEvent();
            OpenPost();
        }

        /// <summary>
        /// Switches the title to the queue display: it moves the title to x = -100 and formats
        /// count into string 100321. Refresh moves it back to x = -30 and clears the number when
        /// the waiting screen's open type is none. Ignored while closed, because the labels belong
        /// to the non-persistent state.
        /// </summary>
        public void RefreshNumber(int count)
        {
            if (mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.mBiaoTiDisplayLabel.transform.localPosition = new Vector3(-100, 0, 0);
                mNonPersistenLogicMember.mBiaoTiDisplayLabel.text = StrTable.getStr(100320, "Code.txt");
                mNonPersistenLogicMember.mCurNumber.text = string.Format(StrTable.getStr(100321, "Code.txt"), count);
            }
        }

        /// <summary>
        /// Only acts when open, so repeated or early calls do nothing. mPersistenLogicMember is
        /// left as it is, so queue and team state survive the close. Only the countdown is
        /// cancelled.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                UnRegistUpdate();
                // Update and the non-persistent events are removed before mNonPersistenLogicMember
                // is set to null, since both dereference it.
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                // Deleting the countdown here means a later Open starts without one, and finish is
                // not left pointing at a closed screen.
                if (remaindCountDown != null)
                {
                    Singleton<CountDownManager>.GetSingleton().Delete(remaindCountDown);
                    remaindCountDown = null;
                }

                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanCalvaLinttleUI>().mPersistenLogicMember.mNowState = 0;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
               
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                mState = UIModulesState.close;
                ClosePost();
            }
        }

        /// <summary>
        /// Single handler for every event this receiver registers. It returns false on every path.
        /// </summary>
        bool OnEvent(Event _event)
        {
            EEventName eventName = _event.GetName();
            switch (eventName)
            {
                case EEventName.EN_UI_BuZhen_Close:
                    {
                        // Rebuilds only when the battle formation has a hero. If the player left
                        // it empty, the old copy and model stay, and RefreshMyWuJiang's fallback
                        // is not run from here.
                        if (PlayState.mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_BATTLE) != 0)
                        {
                            mNonPersistenLogicMember.mCurEmBattle = new EmBattleInfo(PlayState.mainPlayer.mCompleteMember.EmBattles[3]);
                            RefreshMyWuJiang();
                        }
                    }
                    break;
                case EEventName.EN_CANBEGIN_BATTLEFIELD:
                    {
                        // Only the fight-begin button stays visible. The title label gets a
                        // countdown of DaoJiShi with finish as its callback. While this button is
                        // active, Refresh skips its leader label logic.
                        mNonPersistenLogicMember.mFightBeginButton.SetActive(true);
                        mNonPersistenLogicMember.mInviteButton.SetActive(false);
                        mNonPersistenLogicMember.mMatchButton.SetActive(false);
                        remaindCountDown = Singleton<CountDownManager>.GetSingleton().CreateCountDownLabel(DaoJiShi, mNonPersistenLogicMember.mBiaoTiDisplayLabel, null, finish, StrTable.getStr(100322, "Code.txt"));
                        DaoJiShi = Singleton<DuoQiZhanCfg>.GetSingleton().maxQueneTime;
                    }
                    break;
                // Clears the local queue flag and the waiting screen's open type without
                // redrawing.
                case EEventName.EN_RESET_BATTLEFIELD_MATCH_STATE:
                    {
                        mPersistenLogicMember.isMatching = false;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mOpenType = BattlefieldWaitingUI.OpenType.none;
                    }
                    break;
                case EEventName.EN_BACKUP_TIME_RELOAD:
                    {
                        Debug.Log("重新加载时间");
                    }
                    break;
                case EEventName.EN_CHAT_UI_HYPERLINK_CLICKED:
                    {
                        // The hyperlink info is an underscore-separated list: [0] the sender's
                        // player id, [1] the team id, then the name shown in the prompt, joined
                        // back from the middle fields, and last the team type. Convert.ToInt32
                        // throws on a non-numeric field.
                        string hyperLinkType = Convert.ToString(_event.GetParam(ChatContent.hyperLinkTypeEventParam));
                        int intHyperLinkType = 0;
                        string hyperLinkInfo = Convert.ToString(_event.GetParam(ChatContent.hyperLinkInfoEventParam));
                        string[] strInfo = hyperLinkInfo.Split('_');
                        // Non-numeric link types and other link kinds fall through to break with
                        // no message.
                        if (int.TryParse(hyperLinkType, out intHyperLinkType))
                        {
                            if (intHyperLinkType == (int)ChatContent.EChatHyperLinkType.CHLT_Battlefield)
                            {
                                // Links with fewer than four fields are logged and ignored. Extra
                                // fields are read as part of the name.
                                if (strInfo.Length < 4)
                                {
                                    Debug.Log("超链参数少于4个,检查服务器消息");
                                    return false;
                                }

                                int strInt0 = Convert.ToInt32(strInfo[0]);
                                int strInt1 = Convert.ToInt32(strInfo[1]);
                                // Example: "12_34_Red_Team_5" splits into five fields. Join takes
                                // 5 - 3 = 2 fields from index 2 and gives "Red_Team", the team id
                                // is 34 and the type is the last field, 5.
                                string strString2 = string.Join("_", strInfo, 2, strInfo.Length - 3);
                                int strInt3 = Convert.ToInt32(strInfo[strInfo.Length - 1]);
                                if (strInt3 == (int)eTeamType.eTT_BATTLE_DUOQI)
                                {
                                    // Joining needs opening condition 24. If the player has not
                                    // reached it, the click returns with no prompt.
                                    OpeningCondition openingCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(24);
                                    if (!CommonUtils.ReachCondition(openingCondition.gKCondition, openingCondition.levelCondition, openingCondition.arenaStage, openingCondition.victoryCount))
                                    {
                                        return false;
                                    }
                                    // The chat window is hidden before any dialog or prompt below
                                    // is shown.
                                    if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().mState == UIModulesState.open)
                                    {
                                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().Hide();
                                    }

                                    // Joining is offered only in the main city; anywhere else
                                    // prompt 100327 is shown.
                                    if (Region.getCurRegionType() == ERegionType.ERT_MainCity)
                                    {
                                        // A link sent by someone else offers to join that team. A
                                        // link the player sent shows prompt 100325 when not in a
                                        // team and 100326 when in one.
                                        if (strInt0 != PlayState.mainPlayer.Id)
                                        {
                                            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"), string.Format(StrTable.getStr(100323, "Code.txt"), strString2), "", StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100176, "Code.txt"),
                                            delegate(UI2DBase self)
                                            {
                                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                            },
                                            delegate(UI2DBase self)
                                            {
                                                // The join is refused with prompt 100324 only when
                                                // both the first arena formation and the battle
                                                // formation are empty. Otherwise a TO_JumpTeam
                                                // request for the team id from field [1] is sent
                                                // with team type eTT_DUOQIPVP.
                                                if (PlayState.mainPlayer.GetEmBattle(PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)).IsEmpty()
                                                    && PlayState.mainPlayer.GetEmBattle(eFormationType.FORMATION_TYPE_BATTLE).IsEmpty())
                                                {
                                                    Event shortPrompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                                    shortPrompt.AddParam("MSG", StrTable.getStr(100324, "Code.txt"));
                                                    Singleton<EventManager>.GetSingleton().PostEvent(shortPrompt);
                                                }
                                                else
                                                {
                                                    NetProto.MsgTeamOpt data = new NetProto.MsgTeamOpt();
                                                    data.opt = (int)PublicEnum.TeamOpt.TO_JumpTeam;
                                                    data.teamid = strInt1;
                                                    data.teamtype = (int)eTeamType.eTT_DUOQIPVP;
                                                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, data, ENetSession.ENS_C2S);
                                                }
                                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                            },
                                            delegate(UI2DBase self)
                                            {
                                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                            }, null, false);
                                        }
                                        else
                                        {
                                            if (mPersistenLogicMember.mMsgOneTeamInfo == null)
                                            {
                                                Event shortPrompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                                shortPrompt.AddParam("MSG", StrTable.getStr(100325, "Code.txt"));
                                                Singleton<EventManager>.GetSingleton().PostEvent(shortPrompt);
                                            }
                                            else
                                            {
                                                Event shortPrompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                                shortPrompt.AddParam("MSG", StrTable.getStr(100326, "Code.txt"));
                                                Singleton<EventManager>.GetSingleton().PostEvent(shortPrompt);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Event shortPrompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        shortPrompt.AddParam("MSG", StrTable.getStr(100327, "Code.txt"));
                                        Singleton<EventManager>.GetSingleton().PostEvent(shortPrompt);
                                    }
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Runs each frame between Open and Close, and handles two timers: the invite restyle and
        /// the match button cooldown.
        /// </summary>
        public override void Update(float deltaTime)
        {
            mNonPersistenLogicMember.mInviteTime += deltaTime;
            // Growth stops once the value reaches 2, so it stays bounded. Example: a click sets 0,
            // and at 60 fps about 120 frames of 1/60 s pass before the branch below re-enables the
            // button.
            if (mNonPersistenLogicMember.mMatchTimes < 2f)
                mNonPersistenLogicMember.mMatchTimes += deltaTime;
            // Once the invite timer passes the configured limit, the invite button's colour tweens
            // are disabled, its sprite gets BrightGreyIcon with true and its label turns white.
            // The timer is then set back to float.MinValue.
            if (mNonPersistenLogicMember.mInviteTime > Singleton<GlobalSetup>.GetSingleton().mZDFBInviteTime)
            {
                UIButtonColor[] uiColor = CommonUtils.GetGameObject(mUI2DBase.GameObject, mInviteBtn).GetComponents<UIButtonColor>();
                foreach (UIButtonColor c in uiColor)
                {
                    c.enabled = false;
                }
                CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase.GameObject, mInviteBtn), true);
                CommonUtils.GetGameObject(mUI2DBase.GameObject, mInviteBtn).GetComponentInChildren<UILabel>().color = Color.white;

                mNonPersistenLogicMember.mInviteTime = float.MinValue;
            }
            // Runs every frame once the cooldown has passed. It restores the colour tween,
            // BrightGreyIcon(true) and the white label that MatchBtnOnClick set; the white label
            // is what lets the next click through.
            if (mNonPersistenLogicMember.mMatchTimes >= 2f)
            {
                mUI2DBase.GameObject.transform.FindChild(mMatchBtn).gameObject.GetComponent<UIButtonColor>().enabled = true;
                CommonUtils.BrightGreyIcon(mUI2DBase.GameObject.transform.FindChild(mMatchBtn).gameObject.GetComponentInChildren<UISprite>(), true);
                mUI2DBase.GameObject.transform.FindChild(mMatchBtn).gameObject.GetComponentInChildren<UILabel>().color = Color.white;
            }
        }
        #endregion
        #region 按钮相应
        void TipsOnClick(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("PVP1", "PlayingInstrution");
        }

        /// <summary>
        /// Gives the formation screen a new list holding every WuJiangData entry for the battle
        /// formation. The list object is separate, so adding or removing entries there does not
        /// change WuJiangData.
        /// </summary>
        void QieHuanOnClick(GameObject go)
        {
            //当前的武将数据
            List<WuJiangInfo> DataList = new List<WuJiangInfo>();
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count; i++)
            {
                WuJiangInfo tmpWuJiangInfo = PlayState.mainPlayer.mCompleteMember.WuJiangData[i];

                DataList.Add(tmpWuJiangInfo);
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(eFormationType.FORMATION_TYPE_BATTLE, 1, DataList);
        }

        /// <summary>
        /// Without a team it creates a DUOQIPVP team and invites. A leader only sends the battle
        /// invite, and a non-leader gets prompt 100330.
        /// </summary>
        void InviteBtnOnClick(GameObject go)
        {
            // No invites while queued.
            if (mPersistenLogicMember.isMatching)
            {
                Event shortPrompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                shortPrompt.AddParam("MSG", StrTable.getStr(100328, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(shortPrompt);
                return;
            }

            if (mPersistenLogicMember.mMsgOneTeamInfo == null)
            {
                NetProto.MsgTeamOpt msg = new NetProto.MsgTeamOpt();
                msg.opt = (int)PublicEnum.TeamOpt.TO_CREATE;
                msg.teamtype = (int)PublicEnum.eTeamType.eTT_DUOQIPVP;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);

                Event shortPrompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                shortPrompt.AddParam("MSG", StrTable.getStr(100329, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(shortPrompt);

                // The invite is sent right after the create request, without waiting for the
                // TO_CREATE result that stores the team.
                NetProto.MsgInviteIntoBattle inviteMsg = new NetProto.MsgInviteIntoBattle();
                inviteMsg.type = (int)eTeamType.eTT_BATTLE_DUOQI;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestInviteIntoBattle, inviteMsg, ENetSession.ENS_C2S);
            }
            else
            {
                // The leader test here, as in ClickInvite and MatchBtnOnClick, compares
                // Attribute.mGuid with leaderid; Refresh and RefreshMyWuJiang compare
                // mainPlayer.Id.
                if (PlayState.mainPlayer.Attribute.mGuid == mPersistenLogicMember.mMsgOneTeamInfo.leaderid)
                {
                    Event shortPrompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    shortPrompt.AddParam("MSG", StrTable.getStr(100329, "Code.txt"));
                    Singleton<EventManager>.GetSingleton().PostEvent(shortPrompt);

                    NetProto.MsgInviteIntoBattle msg = new NetProto.MsgInviteIntoBattle();
                    msg.type = (int)eTeamType.eTT_BATTLE_DUOQI;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestInviteIntoBattle, msg, ENetSession.ENS_C2S);
                }
                else
                {
                    Event shortPrompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    shortPrompt.AddParam("MSG", string.Format(StrTable.getStr(100330, "Code.txt")));
                    Singleton<EventManager>.GetSingleton().PostEvent(shortPrompt);
                }
            }
        }

        /// <summary>
        /// Handler for the empty slot placeholders. Unlike the invite button, it creates no team:
        /// it opens the friend invite list with the level from opening condition 24 as the limit.
        /// The mState check drops clicks that arrive after Close.
        /// </summary>
        void ClickInvite(GameObject go)
        {
            if (mState != UIModulesState.open)
                return;
            int limitLevel = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(24).levelCondition;

            if (mPersistenLogicMember.isMatching)
            {
                Event shortPrompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                shortPrompt.AddParam("MSG", string.Format(StrTable.getStr(100331, "Code.txt")));
                Singleton<EventManager>.GetSingleton().PostEvent(shortPrompt);
                return;
            }

            if (mPersistenLogicMember.mMsgOneTeamInfo == null)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerFBInviteUI>().Open(MultiPlayerFBInviteUI.InviteType.Friend, eTeamType.eTT_BATTLE_DUOQI, limitLevel);
            }
            else
            {
                if (PlayState.mainPlayer.Attribute.mGuid == mPersistenLogicMember.mMsgOneTeamInfo.leaderid)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerFBInviteUI>().Open(MultiPlayerFBInviteUI.InviteType.Friend, eTeamType.eTT_BATTLE_DUOQI, limitLevel);
                }
                else
                {
                    Event shortPrompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    shortPrompt.AddParam("MSG", string.Format(StrTable.getStr(100330, "Code.txt")));
                    Singleton<EventManager>.GetSingleton().PostEvent(shortPrompt);
                }
            }
        }

        /// <summary>
        /// One button with three roles. Solo or as leader, it starts matching when not queued, and
        /// a queued leader cancels. A non-leader leaves, sending TO_BATTLE_UNMATCH if queued and
        /// TO_EXIT otherwise. Confirmation dialogs depend on the static flags.
        /// </summary>
        void MatchBtnOnClick(GameObject go)
        {
            // The grey label is the lock. This method sets Color.grey at its end and Update
            // replaces it with white after the cooldown. A click during the cooldown only shows
            // prompt 100334.
            if (go.GetComponentInChildren<UILabel>().color != Color.grey)
            {
                if (mPersistenLogicMember.mMsgOneTeamInfo == null)
                {
                    // A solo player who is already queued sends nothing here, but the button is
                    // still greyed below.
                    if (!mPersistenLogicMember.isMatching)
                    {
                        NetProto.MsgTeamOpt msg = new NetProto.MsgTeamOpt();
                        msg.opt = (int)PublicEnum.TeamOpt.TO_BATTLE_MATCHING;
                        msg.teamtype = (int)PublicEnum.eTeamType.eTT_DUOQIPVP;
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);
                    }
                }
                else
                {
                    if (PlayState.mainPlayer.Attribute.mGuid == mPersistenLogicMember.mMsgOneTeamInfo.leaderid)
                    {
                        if (!mPersistenLogicMember.isMatching)
                        {
                            NetProto.MsgTeamOpt msg = new NetProto.MsgTeamOpt();
                            msg.opt = (int)PublicEnum.TeamOpt.TO_BATTLE_MATCHING;
                            msg.teamtype = (int)PublicEnum.eTeamType.eTT_DUOQIPVP;
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);
                        }
                        else
                        {
                            // mSelect starts true, and the fourth callback flips it on each call.
                            // Confirming stores it into the static flag. Example: flip once and
                            // confirm, and the flag becomes false, so the next cancel sends
                            // TO_BATTLE_UNMATCH at once.
                            if (mLiKaiDuiLieTiShi)
                            {
                                bool mSelect = true;
                                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(StrTable.getStr(100302, "Code.txt"), StrTable.getStr(100332, "Code.txt"), " ", StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100176, "Code.txt"),
                                delegate(UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                },
                                delegate(UI2DBase self)
                                {
                                    mLiKaiDuiLieTiShi = mSelect;
                                    NetProto.MsgTeamOpt msg = new NetProto.MsgTeamOpt();
                                    msg.opt = (int)PublicEnum.TeamOpt.TO_BATTLE_UNMATCH;
                                    msg.teamtype = (int)PublicEnum.eTeamType.eTT_DUOQIPVP;
                                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);
                                    // lastTime is reset on each unmatch or exit request, so
                                    // CloseOnClick can record a fresh time for the next queue.
                                    mPersistenLogicMember.lastTime = DateTime.MinValue;
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                },
                                delegate(UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                },
                                delegate(UI2DBase self)
                                {
                                    if (mSelect)
                                        mSelect = false;
                                    else
                                        mSelect = true;
                                }, false, null, false);
                            }
                            else
                            {
                                NetProto.MsgTeamOpt msg = new NetProto.MsgTeamOpt();
                                msg.opt = (int)PublicEnum.TeamOpt.TO_BATTLE_UNMATCH;
                                msg.teamtype = (int)PublicEnum.eTeamType.eTT_DUOQIPVP;
                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);
                                mPersistenLogicMember.lastTime = DateTime.MinValue;
                            }

                        }
                    }
                    else
                    {
                        if (mTuiChuDuiWu)
                        {
                            bool mSelect = true;
                            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(StrTable.getStr(100302, "Code.txt"), StrTable.getStr(100333, "Code.txt"), " ", StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100176, "Code.txt"),
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            },
                            delegate(UI2DBase self)
                            {
                                mTuiChuDuiWu = mSelect;
                                NetProto.MsgTeamOpt msg = new NetProto.MsgTeamOpt();
                                // isMatching is read when the player confirms, not when the dialog
                                // opened. If the queue state changes in between, the request
                                // matches the state at confirm time.
                                if (mPersistenLogicMember.isMatching)
                                {
                                    msg.opt = (int)PublicEnum.TeamOpt.TO_BATTLE_UNMATCH;
                                    msg.teamtype = (int)PublicEnum.eTeamType.eTT_DUOQIPVP;
                                }
                                else
                                {
                                    msg.opt = (int)PublicEnum.TeamOpt.TO_EXIT;
                                    msg.teamtype = (int)PublicEnum.eTeamType.eTT_DUOQIPVP;
                                }
                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);
                                mPersistenLogicMember.lastTime = DateTime.MinValue;
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            },
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            },
                            delegate(UI2DBase self)
                            {
                                if (mSelect)
                                    mSelect = false;
                                else
                                    mSelect = true;
                            }, false, null, false);
                        }
                        else
                        {
                            NetProto.MsgTeamOpt msg = new NetProto.MsgTeamOpt();
                            if (mPersistenLogicMember.isMatching)
                            {
                                msg.opt = (int)PublicEnum.TeamOpt.TO_BATTLE_UNMATCH;
                                msg.teamtype = (int)PublicEnum.eTeamType.eTT_DUOQIPVP;
                            }
                            else
                            {
                                msg.opt = (int)PublicEnum.TeamOpt.TO_EXIT;
                                msg.teamtype = (int)PublicEnum.eTeamType.eTT_DUOQIPVP;
                            }
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);
                            mPersistenLogicMember.lastTime = DateTime.MinValue;
                        }
                    }
                }
                // Runs on every unlocked click, even when a dialog is still waiting for an answer
                // or nothing was sent.
                go.GetComponent<UIButtonColor>().enabled = false;
                CommonUtils.BrightGreyIcon(go.GetComponentInChildren<UISprite>(), false);
                go.GetComponentInChildren<UILabel>().color = Color.grey;
                mNonPersistenLogicMember.mMatchTimes = 0;
            }
            else
            {
                Event shortPrompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                shortPrompt.AddParam("MSG", string.Format(StrTable.getStr(100334, "Code.txt")));
                Singleton<EventManager>.GetSingleton().PostEvent(shortPrompt);
            }

        }

        /// <summary>
        /// Sends the enter request with no body and clears the local queue and team state at once,
        /// without waiting for a reply. The screen itself is not closed here.
        /// </summary>
        void FightBeginOnClick(GameObject go)
        {
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgEnterDuoQiRegin, null, ENetSession.ENS_C2S);
            mPersistenLogicMember.isMatching = false;
            mPersistenLogicMember.mMsgOneTeamInfo = null;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mOpenType = BattlefieldWaitingUI.OpenType.none;
        }

        /// <summary>
        /// Back action from TopUI. While queued, the screen closes but the queue stays, and the
        /// first such close records lastTime. With no team and no queue it closes and opens
        /// BattlefieldEnterUI. In a team it only requests TO_EXIT and stays open; the open-state
        /// TO_EXIT result then clears the team, redraws and calls TopUI.ReturnToWhat.
        /// </summary>
        void CloseOnClick(GameObject go)
        {
            if (mPersistenLogicMember.isMatching)
            {
                if (mPersistenLogicMember.lastTime == System.DateTime.MinValue)
                    mPersistenLogicMember.lastTime = System.DateTime.Now;
                Close();
            }
            else
            {
                if (mPersistenLogicMember.mMsgOneTeamInfo == null)
                {
                    Close();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldEnterUI>().Open();
                }
                else
                {
                    // Shares the static mTuiChuDuiWu with the leave path in MatchBtnOnClick, so
                    // turning the confirmation off in one turns it off in the other.
                    if (mTuiChuDuiWu)
                    {
                        bool mSelect = true;
                        Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(StrTable.getStr(100302, "Code.txt"), StrTable.getStr(100333, "Code.txt"), " ", StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100176, "Code.txt"),
                        delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        delegate(UI2DBase self)
                        {
                            mTuiChuDuiWu = mSelect;
                            NetProto.MsgTeamOpt msg = new NetProto.MsgTeamOpt();
                            msg.opt = (int)PublicEnum.TeamOpt.TO_EXIT;
                            msg.teamtype = (int)PublicEnum.eTeamType.eTT_DUOQIPVP;
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        delegate(UI2DBase self)
                        {
                            if (mSelect)
                                mSelect = false;
                            else
                                mSelect = true;
                        }, false, null, false);
                    }
                    else
                    {
                        NetProto.MsgTeamOpt msg = new NetProto.MsgTeamOpt();
                        msg.opt = (int)PublicEnum.TeamOpt.TO_EXIT;
                        msg.teamtype = (int)PublicEnum.eTeamType.eTT_DUOQIPVP;
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Redraws the five slots from mMsgOneTeamInfo. Each slot is first reset to empty: head
        /// hidden, placeholder shown, leader flag off and name "???". Members are then written in
        /// list order into slots 1, 2 and so on, so when a member leaves, the later ones move up.
        /// It ends by restoring the idle title when the waiting screen's open type is none.
        /// </summary>
        void Refresh()
        {
            if (mState != UIModulesState.open)
                return;
            for (int i = 0; i < 5; ++i)
            {
                mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangTouXiang, (i + 1).ToString())).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(string.Format(mNoneWuJiang, (i + 1).ToString())).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(string.Format(mLeaderFlag, (i + 1).ToString())).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(string.Format(mPlayerName, (i + 1).ToString())).GetComponent<UILabel>().text = "???";
            }
            if (mPersistenLogicMember.mMsgOneTeamInfo != null)
            {
                for (int i = 0; i < mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count; ++i)
                {
                    // The head icon comes from the config of the member's resid, which
                    // UpdateTeamInfo (CTPIT_WJIndex) and RefreshMyWuJiang keep current.
                    WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)(mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].resid));
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mPlayerName, (i + 1).ToString())).GetComponent<UILabel>().text = mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].playername;
                    CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangTouXiang, (i + 1).ToString())).GetComponent<UISprite>(),
                        cfg.uBigHeadAtalsName, cfg.uBigHeadSpriteName);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangTouXiang, (i + 1).ToString())).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangGUID, (i + 1))).GetComponent<UILabel>().text = mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].playerid.ToString();
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mNoneWuJiang, (i + 1).ToString())).gameObject.SetActive(false);
                    if (mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].playerid == mPersistenLogicMember.mMsgOneTeamInfo.leaderid)
                    {
                        mUI2DBase.GameObject.transform.FindChild(string.Format(mLeaderFlag, (i + 1).ToString())).gameObject.SetActive(true); ;
                    }
                    else
                    {
                        mUI2DBase.GameObject.transform.FindChild(string.Format(mLeaderFlag, (i + 1).ToString())).gameObject.SetActive(false); ;
                    }

                    // The hero name under the model is taken from the player's own entry in the
                    // team list.
                    if (PlayState.mainPlayer.Id == mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].playerid)
                    {
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mHeroName).text = cfg.strName;
                    }
                }
                // The label logic is skipped while the fight-begin button is showing. A queued
                // leader sees 100335, an idle leader gets the button re-shown with 100336, and
                // everyone else sees 100337.
                if (PlayState.mainPlayer.Id == mPersistenLogicMember.mMsgOneTeamInfo.leaderid && !mNonPersistenLogicMember.mFightBeginButton.activeSelf)
                {
                    //是队长，并且按钮还未改变
                    if (mPersistenLogicMember.isMatching)
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMatchBtn + "/Label").text = StrTable.getStr(100335, "Code.txt");
                    else
                    {
                        mUI2DBase.GameObject.transform.FindChild(mMatchBtn).gameObject.SetActive(true);
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMatchBtn + "/Label").text = StrTable.getStr(100336, "Code.txt");
                    }
                }
                else
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMatchBtn + "/Label").text = StrTable.getStr(100337, "Code.txt");
                }

            }
            else
            {
                // Solo view: slot 1 shows the player's name and RefreshMyWuJiang draws the
                // player's hero into it.
                mUI2DBase.GameObject.transform.FindChild(string.Format(mPlayerName, "1")).GetComponent<UILabel>().text = (PlayState.mainPlayer).Attribute.mName;
                RefreshMyWuJiang();
            }

            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mOpenType == BattlefieldWaitingUI.OpenType.none)
            {
                mNonPersistenLogicMember.mBiaoTiDisplayLabel.transform.localPosition = new Vector3(-30, 0, 0);
                mNonPersistenLogicMember.mBiaoTiDisplayLabel.text = StrTable.getStr(100318, "Code.txt");
                mNonPersistenLogicMember.mCurNumber.text = "";
            }

        }

        /// <summary>
        /// Sets the match label from isMatching with the same two strings Refresh uses for a
        /// leader. It skips the leader and fight-begin checks and does nothing while closed.
        /// </summary>
        public void GengXinWenZi()
        {
            if (mState != UIModulesState.open)
                return;
            //开始匹配

            if (mPersistenLogicMember.isMatching)
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMatchBtn + "/Label").text = StrTable.getStr(100335, "Code.txt");
            else
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMatchBtn + "/Label").text = StrTable.getStr(100336, "Code.txt");
        }

        /// <summary>
        /// Makes sure the battle formation has a hero, then shows it: in slot 1 when there is no
        /// team, and always as the 3D model. If the battle formation's first hero index is 0, the
        /// first arena-formation entry that is non-zero and not in mInValidWJIndex is copied into
        /// entry 3 of EmBattles at the same position. If the index is still 0, position 1 of entry
        /// 3 is set to 1. The entry is then sent with UpdateToServer.
        /// </summary>
        void RefreshMyWuJiang()
        {
            BuZhenProperty mBuZhenProperty = Singleton<BuZhenPropertyMgr>.GetSingleton().GetBuZhenProperty(eFormationType.FORMATION_TYPE_BATTLE);
            if (PlayState.mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_BATTLE) == 0)
            {
                for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang.Length; ++i)
                {
                    int something = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[i];
                    // Example: arena entries [0, 0, 7, 9, 0] with 7 not excluded copy 7 into
                    // position 2 and stop; only one hero is ever copied.
                    if (something != 0 && (!mBuZhenProperty.mInValidWJIndex.Contains(something)))
                    {
                        PlayState.mainPlayer.mCompleteMember.EmBattles[3].mEmWuJiang[i] = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[i];
                        break;
                    }
                }
                if (PlayState.mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_BATTLE) == 0)
                {
                    PlayState.mainPlayer.mCompleteMember.EmBattles[3].mEmWuJiang[1] = 1;
                }
                PlayState.mainPlayer.mCompleteMember.EmBattles[3].UpdateToServer();
                mNonPersistenLogicMember.mCurEmBattle = new EmBattleInfo(PlayState.mainPlayer.mCompleteMember.EmBattles[3]);
            }

            WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByID(PlayState.mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_BATTLE));
            WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)PlayState.mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_BATTLE));

            if (mPersistenLogicMember.mMsgOneTeamInfo == null)
            {
                CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangTouXiang, "1")).GetComponent<UISprite>(), cfg.uBigHeadAtalsName, cfg.uBigHeadSpriteName);
                mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangTouXiang, "1")).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(string.Format(mNoneWuJiang, "1")).gameObject.SetActive(false);
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mHeroName).text = cfg.strName;
            }



            // The model is rebuilt unless the particle already holds this config's prefab name,
            // that name is non-empty and an instance exists. An unchanged hero therefore keeps its
            // current model.
            if (!(mNonPersistenLogicMember.m3DModel.PrefabName.Equals(cfg.strModel) && (!string.IsNullOrEmpty(mNonPersistenLogicMember.m3DModel.PrefabName)) && null != mNonPersistenLogicMember.m3DModel.mInstance))
            {
                //清理原始动态模型数据
                if (null != mNonPersistenLogicMember.m3DFxDynamicModel)
                {
                    mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleParent = null;
                    mNonPersistenLogicMember.m3DFxDynamicModel.mGameObject.transform.parent = null;
                    FxDyanmcModelManager.Instance().RemoveDynamicModel(mNonPersistenLogicMember.m3DFxDynamicModel.mID);
                    mNonPersistenLogicMember.m3DFxDynamicModel = null;
                }
                mNonPersistenLogicMember.m3DModel.UnHandleMatche();
                mNonPersistenLogicMember.m3DModel.HandleDelete();

                //根据武将状态设置模型位置
                Vector3 vNewScale = new Vector3(220f, 220f, 220f) * cfg.mModelScale;
                // Scale is 220 times the config scale, and the height offset is counted in scaled
                // units. Example: mModelScale 1.5 gives 330 on each axis, and mModelYOffset 0.2
                // then raises y from -220.7 by 66 to -154.7.
                Vector3 vNewPos = new Vector3(12.47f, -220.7f, 1300f);
                vNewPos.y += (cfg.mModelYOffset * vNewScale.y);

                //创建新的动态模型
                mNonPersistenLogicMember.m3DFxDynamicModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang,
                     cfg.strModel, Vector3.zero, Quaternion.identity, Vector3.one);
                // The dynamic model is created at the origin with unit scale. These fields record
                // the particle as its parent and the computed position, a -180 degree turn about
                // Y, and the scale.
                mNonPersistenLogicMember.m3DFxDynamicModel.mIsUIDynamicModel = true;
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleParent = mNonPersistenLogicMember.m3DModel;
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchPos = vNewPos;
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchRot = Quaternion.Euler(0, -180, 0);
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchScale = vNewScale;

                // After HandleMatche, the particle's instance transform is also set directly to
                // the same position, rotation and scale. The Idle skill is then played on the
                // dynamic model.
                mNonPersistenLogicMember.m3DModel.HandleMatche(mNonPersistenLogicMember.m3DFxDynamicModel.mGameObject, false);
                mNonPersistenLogicMember.m3DModel.mInstance.transform.localPosition = vNewPos;
                mNonPersistenLogicMember.m3DModel.mInstance.transform.localRotation = Quaternion.Euler(0, -180, 0);
                mNonPersistenLogicMember.m3DModel.mInstance.transform.localScale = vNewScale;
                FxSkillManager.Instance().PlaySkillForMovie("Idle", 1, SkillPhaseType.perform, mNonPersistenLogicMember.m3DFxDynamicModel, null, 0, true);
            }

            // In a team, the player's own entry gets this config's uId as resid, so the next
            // Refresh shows the current hero without waiting for the server.
            if (mPersistenLogicMember.mMsgOneTeamInfo != null)
            {
                for (int i = 0; i < mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count; ++i)
                {
                    if (mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].playerid == PlayState.mainPlayer.Id)
                    {
                        mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].resid = (int)(cfg.uId);
                    }
                }
            }
        }

        /// <summary>
        /// Applies a server team-operation result under different rules for the open and closed
        /// screen. While open it mostly stores or clears team info and redraws. While closed it
        /// only keeps persistent state in step, may show an invite dialog, and on TO_UPDATE may
        /// open the screen.
        /// </summary>
        public void RequestTeamOpt_Ret(NetProto.MsgOneTeamInfo msg)
        {
            if (mState == UIModulesState.open)
            {
                switch ((PublicEnum.TeamOpt)msg.Opt)
                {
                    case PublicEnum.TeamOpt.TO_CREATE:
                        {
                            mPersistenLogicMember.mMsgOneTeamInfo = msg;
                            Refresh();
                        }
                        break;
                    case PublicEnum.TeamOpt.TO_UPDATE:
                        {
                            // More than five members is logged as an error, but the info is still
                            // stored and drawn.
                            if (msg.TeamPlayer.Count > 5)
                            {
                                Debug.LogError("队伍信息错误，当前队员数量为  ：  " + msg.TeamPlayer.Count);
                            }
                            mPersistenLogicMember.mMsgOneTeamInfo = msg;
                            Refresh();
                        }
                        break;
                    // Leaving clears team and queue and resets the waiting screen's type. It then
                    // redraws the solo view and calls TopUI.ReturnToWhat with string 100300.
                    case PublicEnum.TeamOpt.TO_EXIT:
                        {
                            mPersistenLogicMember.isMatching = false;
                            mPersistenLogicMember.mMsgOneTeamInfo = null;
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mOpenType = BattlefieldWaitingUI.OpenType.none;
                            Refresh();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().ReturnToWhat(StrTable.getStr(100300, "Code.txt"));
                        }
                        break;
                    case PublicEnum.TeamOpt.TO_DESTORY:
                        {
                            mPersistenLogicMember.isMatching = false;
                            mPersistenLogicMember.mMsgOneTeamInfo = null;
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mOpenType = BattlefieldWaitingUI.OpenType.none;
                            Refresh();
                        }
                        break;
                    // Kicked out: the screen is closed first, then the one-button message 100338
                    // is shown.
                    case PublicEnum.TeamOpt.TO_KickOut:
                        {
                            Close();
                            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026, "Code.txt"), string.Format(StrTable.getStr(100338, "Code.txt")), "", StrTable.getStr(100028, "Code.txt"), delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, null, false);
                        }
                        break;
                    case PublicEnum.TeamOpt.TO_ERROR:
                        {
                            Close();
                        }
                        break;
                    // Leaving the queue keeps the team list; only Opt and optplayerid of the
                    // stored info are overwritten from the result.
                    case PublicEnum.TeamOpt.TO_EXITQUEUE:
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().Close();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mPiPeiShiJian = 0;
                            mPersistenLogicMember.isMatching = false;
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mOpenType = BattlefieldWaitingUI.OpenType.none;
                            if (mPersistenLogicMember.mMsgOneTeamInfo != null)
                            {
                                mPersistenLogicMember.mMsgOneTeamInfo.Opt = msg.Opt;
                                mPersistenLogicMember.mMsgOneTeamInfo.optplayerid = msg.optplayerid;
                            }
                            Refresh();
                        }
                        break;
                }
            }
            else
            {
                switch ((PublicEnum.TeamOpt)msg.Opt)
                {
                    // A closed-state TO_UPDATE is ignored until the gate and level parts of
                    // opening condition 24 are met; a missing condition does not block it. The
                    // result is stored on the BattlefieldMatchUI module from NewUIModulesManager,
                    // which is opened only when this instance had no team info before.
                    case PublicEnum.TeamOpt.TO_UPDATE:
                        {
                            NetProto.MsgOneTeamInfo _information = null;
                            _information = mPersistenLogicMember.mMsgOneTeamInfo;

                            OpeningCondition openingCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(24);
                            if (openingCondition != null && !CommonUtils.ReachCondition(openingCondition.gKCondition, openingCondition.levelCondition))
                            {
                                return;
                            }

                            Close();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = msg;
                            if (null == _information)
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().Open();
                            }
                        }
                        break;
                    case PublicEnum.TeamOpt.TO_Invite:
                        {
                            // Invites are shown only in the main city and while neither
                            // MultiPlayerFBDatingUI nor ZDFBListUI is open; otherwise they are
                            // dropped with no reply. The first callback sends TO_INVITE_REFUSE to
                            // optplayerid. The second joins msg.teamid after the same
                            // empty-formation check as the chat link, and the third does nothing.
                            if ((Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == ERegionType.ERT_MainCity) &&
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerFBDatingUI>().mState != UIModulesState.open
                                && Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZDFBListUI>().mState != UIModulesState.open)
                            {
                                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"), string.Format(StrTable.getStr(100339, "Code.txt"), msg.leadername, StrTable.getStr(100340, "Code.txt")), "", StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100176, "Code.txt"),
                                delegate(UI2DBase self)
                                {
                                    NetProto.MsgTeamOpt data = new NetProto.MsgTeamOpt();
                                    data.opt = (int)PublicEnum.TeamOpt.TO_INVITE_REFUSE;
                                    data.targetplayerid = msg.optplayerid;
                                    data.teamtype = (int)PublicEnum.eTeamType.eTT_DUOQIPVP;
                                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, data, ENetSession.ENS_C2S);
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                },
                                delegate(UI2DBase self)
                                {
                                    if (PlayState.mainPlayer.GetEmBattle(PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)).IsEmpty()
                                                    && PlayState.mainPlayer.GetEmBattle(eFormationType.FORMATION_TYPE_BATTLE).IsEmpty())
                                    {
                                        Event shortPrompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        shortPrompt.AddParam("MSG", StrTable.getStr(100324, "Code.txt"));
                                        Singleton<EventManager>.GetSingleton().PostEvent(shortPrompt);
                                    }
                                    else
                                    {
                                        NetProto.MsgTeamOpt data = new NetProto.MsgTeamOpt();
                                        data.opt = (int)PublicEnum.TeamOpt.TO_JumpTeam;
                                        data.teamid = msg.teamid;
                                        data.teamtype = (int)PublicEnum.eTeamType.eTT_DUOQIPVP;
                                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, data, ENetSession.ENS_C2S);
                                    }
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                },
                                delegate(UI2DBase self)
                                {
                                }, null, true);
                            }
                        }
                        break;
                    // Closed-state leave: clears team and queue, resets the waiting screen's type
                    // and time, and closes it.
                    case PublicEnum.TeamOpt.TO_EXIT:
                        {
                            mPersistenLogicMember.isMatching = false;
                            mPersistenLogicMember.mMsgOneTeamInfo = null;
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mOpenType = BattlefieldWaitingUI.OpenType.none;
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mPiPeiShiJian = 0;
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().Close();
                            Close();
                        }
                        break;
                    // Closed-state queue exit: a leader keeps the team info with the new Opt and
                    // optplayerid, while a member's team info is dropped.
                    case PublicEnum.TeamOpt.TO_EXITQUEUE:
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().Close();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mPiPeiShiJian = 0;
                            mPersistenLogicMember.isMatching = false;
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mOpenType = BattlefieldWaitingUI.OpenType.none;
                            if (
                                mPersistenLogicMember.mMsgOneTeamInfo != null
                                )
                            {
                                if (mPersistenLogicMember.mMsgOneTeamInfo.leaderid == PlayState.mainPlayer.Id)
                                {
                                    mPersistenLogicMember.mMsgOneTeamInfo.Opt = msg.Opt;
                                    mPersistenLogicMember.mMsgOneTeamInfo.optplayerid = msg.optplayerid;

                                }
                                else
                                {
                                    mPersistenLogicMember.mMsgOneTeamInfo = null;
                                }
                            }
                        }
                        break;
                    // Team destruction while closed leaves the stored state unchanged.
                    case PublicEnum.TeamOpt.TO_DESTORY:
                        {

                        }
                        break;
                }
            }

        }

        /// <summary>
        /// The only place isMatching becomes true. Ignored while closed, so a result arriving after
        /// Close leaves isMatching as it was. Refresh switches a leader's label to 100335, then
        /// EN_OPEN_WAIT_UI is posted with the expected time and StarPiPei.
        /// </summary>
        public void GetForecastTime(NetProto.MsgTeamEnterFightReginTime msg)
        {
            if (mState != UIModulesState.open)
                return;
            fExpectTime = msg.time;
            mPersistenLogicMember.isMatching = true;
            Refresh();

            Event iuiEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_WAIT_UI);
            iuiEvent.AddParam("info2", fExpectTime);
            iuiEvent.AddParam("state", BattlefieldWaitingUI.OpenType.StarPiPei);
            Singleton<EventManager>.GetSingleton().PostEvent(iuiEvent);

        }


        /// <summary>
        /// Passed to the countdown as its callback. It clears the queue flag and closes the screen,
        /// which deletes the countdown, then shows message 100341. Team info is kept.
        /// </summary>
        void finish()
        {
            mPersistenLogicMember.isMatching = false;
            Close();
            //显示弹出界面
            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026, "Code.txt"), StrTable.getStr(100341, "Code.txt"), "", StrTable.getStr(100028, "Code.txt"), delegate(UI2DBase self)
            {
                Singleton<MsgBox>.GetSingleton().Hide(self);
            }, delegate(UI2DBase self)
            {
                Singleton<MsgBox>.GetSingleton().Hide(self);
            }, null, false);
        }

        /// <summary>
        /// Patches the member whose playerid equals optplayerid with each change in msg.info:
        /// state, hero index stored as resid, star, or fight power. Other value types are ignored.
        /// Refresh runs even when there is no team info or no matching member.
        /// </summary>
        public void UpdateTeamInfo(NetProto.MsgChangeTeamPlayerInfo msg)
        {
            if (mState != UIModulesState.open)
                return;
            if (null != mPersistenLogicMember.mMsgOneTeamInfo)
            {
                for (int k = 0; k < mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count; ++k)
                {
                    if (mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[k].playerid == msg.optplayerid)
                    {
                        for (int i = 0; i < msg.info.Count; ++i)
                        {
                            NetProto.MsgTeamPlayerChangeInfo _info = msg.info[i];
                            switch (_info.valuetype)
                            {

                                case NetProto.ChangeTeamPlayerInfoType.CTPIT_State:
                                    mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[k].state = _info.value;
                                    break;
                                case NetProto.ChangeTeamPlayerInfoType.CTPIT_WJIndex:
                                    mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[k].resid = _info.value;
                                    break;
                                case NetProto.ChangeTeamPlayerInfoType.CTPIT_WJStar:
                                    mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[k].star = _info.value;
                                    break;
                                case NetProto.ChangeTeamPlayerInfoType.CTPIT_FighterPow:
                                    mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[k].fightpow = _info.value;
                                    break;
                            }
                        }
                    }
                }
            }
            Refresh();
        }

        /// <summary>
        /// Reads the player id from the slot's hidden guid label, which Refresh fills;
        /// Convert.ToInt32 throws if that text is not an integer. Clicks with no team, or on the
        /// player's own head, do nothing. The matching member fills a ChatContentProp that opens
        /// ChatHeadInfo in Battlefield mode.
        /// </summary>
        public void ClickTouXiang(GameObject go)
        {
            if (mPersistenLogicMember.mMsgOneTeamInfo == null)
                return;
            int guid = Convert.ToInt32(go.transform.FindChild("guid").GetComponent<UILabel>().text);
            if (guid == PlayState.mainPlayer.Id)
                return;
            bool isPlayer = false;
            ChatContentProp propInfo = new ChatContentProp();

            // The loop does not stop at a match, so if several entries share the id, the last one
            // fills propInfo.
            foreach (NetProto.MsgTeamPlayerInfo data in mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer)
            {
                if (data.playerid == guid)
                {
                    propInfo.ResID = (uint)data.resid;
                    propInfo.Name = data.playername;
                    propInfo.Guild = data.unionname;
                    propInfo.senderGUID = (uint)data.playerid;
                    propInfo.Level = (uint)data.level;
                    isPlayer = true;
                }
            }
            if (isPlayer)
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatHeadInfo>().Open(propInfo, HeadInfoType.Battlefield);
        }
    }
}
