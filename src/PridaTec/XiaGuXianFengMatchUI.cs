/*
 * Runs the match screen for a five-player team mode: it shows the team's slots, the player's own
 * lead hero as a 3D model, and buttons to invite, queue, cancel and enter the fight. Init and
 * UnInit own the event receiver and the state that survives closing, such as the team info and the
 * time of leaving while matching. Open builds the UI and the per-open state, and Close tears both
 * down. Button handlers send team requests to the server. The server's replies come back through
 * RequestTeamOpt_Ret, GetForecastTime and UpdateTeamInfo, which store the team info and call
 * Refresh. Whether a match is running is read from and written to the waiting screen's shared
 * mOpenType, not kept here.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    //匹配界面
    class XiaGuXianFengMatchUI : BaseUI
    {
        #region 运行时不保留成员
        /// <summary>
        /// Holds state that exists only while the screen is open. Open creates a new instance, and
        /// Close calls Destory and then sets it to null. Any code that reads it, such as Update,
        /// RefreshMyWuJiang and the EN_UI_BuZhen_Close handler, may run only while mState is open.
        /// </summary>
        class NonPersistenLogicMember
        {
            /// <summary>
            /// Dynamic model of the lead hero, created in RefreshMyWuJiang and drawn through
            /// m3DModel. It is released by its id through FxDyanmcModelManager.
            /// </summary>
            public FxDynamicModel m3DFxDynamicModel;
            /// <summary>
            /// Snapshot of the formation at index mXiaGuEmBattleIndex. It is rebuilt after the
            /// formation screen closes and after RefreshMyWuJiang fills an empty formation.
            /// </summary>
            public EmBattleInfo mCurEmBattle;
            public UILabel mBiaoTiDisplayLabel;
            /// <summary>
            /// Open and Refresh clear this label when no match is running, and RefreshNumber fills
            /// it with the queued count.
            /// </summary>
            public UILabel mCurNumber;

            //界面按钮
            public GameObject mInviteButton;
            /// <summary>
            /// Stored in Open, but Update and MatchBtnOnClick look the match button up again by
            /// path or take it from the click argument.
            /// </summary>
            public GameObject mMatchButton;
            public GameObject mFightBeginButton;

            #region 销毁
            /// <summary>
            /// Detaches the dynamic model from both the particle host and its scene parent before
            /// the manager removes it by id, then unhooks and deletes the particle host. Each step
            /// is skipped when its field is already null, so calling this twice does no harm.
            /// </summary>
            public void Destory()
            {
                if (m3DFxDynamicModel != null)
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
            #endregion
            /// <summary>
            /// Accumulates frame time in Update and is compared against
            /// GlobalSetup.mZDFBInviteTime. Once past that value the invite button is redrawn and
            /// this is set back to float.MinValue.
            /// </summary>
            public float mInviteTime = float.MinValue;
            /// <summary>
            /// Seconds since the match button was last pressed, growing only while below 2. It
            /// starts at 1, so on a fresh open the button is re-enabled about one second in.
            /// MatchBtnOnClick sets it to 0, which gives a two-second lockout.
            /// </summary>
            public float mMatchTimes = 1f;

            //3D模型
            public NGUIParticle m3DModel = new NGUIParticle();
            // 武将表类型
            public BuZhenWuJiangContainerUI.TabType mTableType = BuZhenWuJiangContainerUI.TabType.All;
        }
        #endregion


        #region 运行时保留成员
        /// <summary>
        /// State that outlives Close, because Init creates it once and Open and Close never replace
        /// it. Server replies may arrive while the screen is closed and still update it.
        /// </summary>
        public class PersistenLogicMember
        {
            /// <summary>
            /// The current team as the server last sent it. Null means the player has no team, and
            /// most handlers branch on that: no team, leader, or member.
            /// </summary>
            public MsgOneTeamInfo mMsgOneTeamInfo = null;
            /// <summary>
            /// DateTime.MinValue means unset. CloseOnClick stamps the current time only when
            /// leaving while matching and the value is unset. Every path here that sends a queue
            /// cancel or a team leave resets it to MinValue.
            /// </summary>
            public DateTime lastTime = DateTime.MinValue;
        }
        #endregion


        #region 成员变量

        /// <summary>
        /// Static, so the choice is shared by all instances and kept across opens. When true, a
        /// leader who stops a running queue is asked to confirm. The dialog's extra toggle can turn
        /// it off for later clicks.
        /// </summary>
        public static bool mLiKaiDuiLieTiShi = true;

        public static bool mFanHuiDaTingTiShi = true;

        /// <summary>
        /// Static. When true, a member leaving the queue or team, or any team holder pressing back,
        /// gets a confirm dialog first, and the dialog can switch the prompt off.
        /// </summary>
        public static bool mTuiChuDuiWu = true;

        /// <summary>
        /// Expected wait time from the server's forecast message, forwarded with the event that
        /// opens the waiting screen.
        /// </summary>
        private float fExpectTime;


        /// <summary>
        /// Static flag set to true when the server's forecast arrives. While it is true,
        /// InviteBtnOnClick only shows a prompt and sends nothing.
        /// </summary>
        public static bool mIsXiaGuMatching = false;

        //峡谷布阵在布阵列表中的位置
        private const int mXiaGuEmBattleIndex = 8;

        /// <summary>
        /// Null whenever the screen is not open. See NonPersistenLogicMember.
        /// </summary>
        NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// Created in Init and never set to null, so the server reply handlers can use it while the
        /// screen is closed.
        /// </summary>
        public XiaGuXianFengMatchUI.PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Dispatches registered events to OnEvent. It is created in Init and set to null in
        /// UnInit, so the register helpers work only between those two calls.
        /// </summary>
        private EventReceiver mEventReceiver;

        #region Ui相关信息
        //按键
        private string mUIName = "BattlefieldMatch";
        /// <summary>
        /// Child paths relative to the root object of the 2D UI created in Open.
        /// </summary>
        private string mTipsBtn = "RightPanle/Tips";
        private string mInviteBtn = "RightPanle/InviteBtn";
        private string mMatchBtn = "RightPanle/MatchBtn";
        private string mFightBeginBtn = "RightPanle/FightBeginBtn";
        private string mQieHuanBtn = "QieHuanBtn";
        //武将3D模型
        private string mHeroName = "Panel/HeroName";
        private string mModel = "Model";

        //阵容界面
        //头像
        private string mWuJiangTouXiang = "RightPanle/Player/{0}/TouXiang";
        /// <summary>
        /// {0} takes a slot number from 1 to 5. This empty-slot object is bound to ClickInvite, so
        /// tapping an empty slot opens the invite list.
        /// </summary>
        private string mNoneWuJiang = "RightPanle/Player/{0}/NoPlayer";
        private string mPlayerName = "RightPanle/Player/{0}/Name";
        private string mLeaderFlag = "RightPanle/Player/{0}/Leader";
        private string mHeroClick = "Panel/HeroClick";
        /// <summary>
        /// A hidden label under the portrait that holds the slot's player id as text. Refresh
        /// writes it and ClickTouXiang parses it back with Convert.ToInt32.
        /// </summary>
        private string mWuJiangGUID = "RightPanle/Player/{0}/TouXiang/guid";
        //当前队伍情况
        private string mBiaoTiLabel = "RightPanle/Biaoti/Label";
        /// <summary>
        /// Label for the queued player count, written by RefreshNumber and cleared by Open and
        /// Refresh.
        /// </summary>
        private string mCurNumberLabel = "RightPanle/Biaoti/Number";
        #endregion

        #endregion

        #region 注册事件相关
        /// <summary>
        /// These events are listened to only while open, because their handling either touches the
        /// per-open state or only matters while the screen is shown.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_UI_BuZhen_Close);
            mEventReceiver.RegisterEvent(EEventName.EN_CANBEGIN_BATTLEFIELD);
            mEventReceiver.RegisterEvent(EEventName.EN_RESET_BATTLEFIELD_MATCH_STATE);
            mEventReceiver.RegisterEvent(EEventName.EN_BACKUP_TIME_RELOAD);
        }
        /// <summary>
        /// Must unregister exactly the set RegistNonPersistenEvent registers, or a closed screen
        /// would still receive an event whose handler reads the nulled per-open state.
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_UI_BuZhen_Close);
            mEventReceiver.UnregisterEvent(EEventName.EN_CANBEGIN_BATTLEFIELD);
            mEventReceiver.UnregisterEvent(EEventName.EN_RESET_BATTLEFIELD_MATCH_STATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_BACKUP_TIME_RELOAD);
        }
        /// <summary>
        /// Chat hyperlink clicks are registered from Init until UnInit, so a team link can be
        /// followed while this screen is closed. That branch of OnEvent uses only persistent state.
        /// </summary>
        private void RegistPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_CHAT_UI_HYPERLINK_CLICKED);
        }
        private void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_CHAT_UI_HYPERLINK_CLICKED);
        }
        #endregion

        #region 初始化关闭相关
        /// <summary>
        /// Creates the persistent state and the event receiver before registering, because
        /// RegistPersistenEvent needs mEventReceiver.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(this.OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }
        /// <summary>
        /// Unregisters before setting the receiver to null, since the unregister calls go through
        /// it.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        #endregion

        #region 打开界面相关
        /// <summary>
        /// Builds the screen from the prefab, hides every other 2D UI, binds the buttons and
        /// creates fresh per-open state. It marks the screen open before the first refresh, draws
        /// the team and the player's own hero, and then starts listening for the open-only events.
        /// </summary>
        public void Open()
        {
            // A second Open while already open does nothing, so the UI and the per-open state are
            // never built twice.
            if (mState == UIModulesState.open)
                return;
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // Creates the 2D UI from the BattlefieldMatch prefab at depth level 1000.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName,UI2DBase.DepthLevel.Level_1000 , UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show();
            // Hides every other UI except this one. Close undoes this with RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase });
            // Each button goes through UIButtonDelayMgr with the same argument 1 and a single
            // handler.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mTipsBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { TipsOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mQieHuanBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { QieHuanOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mInviteBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { InviteBtnOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mMatchBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { MatchBtnOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mFightBeginBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { FightBeginOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mHeroClick).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickWuJiangModel });


            #region 记录邀请和开始匹配按钮
            // Looked up with mUI2DBase.GetTransform, which is a different helper from the
            // CommonUtils.GetTransform used for the bindings above.
            mNonPersistenLogicMember.mInviteButton = (mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mInviteBtn).gameObject);
            mNonPersistenLogicMember.mMatchButton = (mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMatchBtn).gameObject);
            mNonPersistenLogicMember.mFightBeginButton = (mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFightBeginBtn).gameObject);
            #endregion

            #region 绑定可邀请按钮
            // Slots are numbered 1 to 5 in the prefab paths, hence i + 1.
            for (int i = 0; i < 5; i++)
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                    CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format(mNoneWuJiang, i + 1)).gameObject, 1, new UIEventListener.VoidDelegate[] { ClickInvite });

                // Portrait clicks set UIEventListener.onClick directly instead of going through
                // UIButtonDelayMgr, and this replaces any handler already assigned.
                UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangTouXiang, i + 1)).gameObject).onClick = ClickTouXiang;
            }
            // Slot 1 starts with the player's own name. Refresh writes the same name again when
            // there is no team.
            mUI2DBase.GameObject.transform.FindChild(string.Format(mPlayerName, "1")).GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mName;
            #endregion

            #region 获取武将成员
            //按钮与标签获取
            mNonPersistenLogicMember.mBiaoTiDisplayLabel = (mUI2DBase.GameObject.transform.FindChild(mBiaoTiLabel).gameObject.GetComponent<UILabel>());
            //文字显示
            mNonPersistenLogicMember.mBiaoTiDisplayLabel.text = StrTable.getStr(100318);
            // The count label starts empty. Only RefreshNumber fills it.
            mNonPersistenLogicMember.mCurNumber = ((mUI2DBase.GameObject.transform.FindChild(mCurNumberLabel).gameObject).GetComponent<UILabel>());
            mNonPersistenLogicMember.mCurNumber.text = "";
            #endregion

            // This must be set before Refresh below, because Refresh returns at once unless the
            // state is open.
            mState = UIModulesState.open;



            // Replaces the NGUIParticle made by the field initializer with the one on the prefab's
            // Model child under Panel. RefreshMyWuJiang attaches the hero model to this one.
            GameObject ParticleParent = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "Panel").gameObject;
            mNonPersistenLogicMember.m3DModel = CommonUtils.GetComponent<NGUIParticle>(ParticleParent, mModel);

            // Copies the formation at fixed index 8 into a snapshot, indexing EmBattles directly
            // rather than through GetFormationType.
            mNonPersistenLogicMember.mCurEmBattle = new EmBattleInfo(PlayState.mainPlayer.mCompleteMember.EmBattles[mXiaGuEmBattleIndex]);
            #region 自己的Update委托
            // Starts calls to Update, which drive the invite and match button timers. Close stops
            // them with UnRegistUpdate.
            RegistUpdate();
            #endregion

            #region 加入到ESC栈里面
            // Adds the back action to the TopUI back stack, so back runs CloseOnClick instead of
            // closing directly. Close pops it again.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(CloseOnClick, StrTable.getStr(100442));
            #endregion

            // Refresh first resets all five slots and draws the team, then RefreshMyWuJiang draws
            // this player's own hero over its slot. The events are registered last, after the
            // per-open state is complete.
            Refresh();
            RefreshMyWuJiang();
            RegistNonPersistenEvent();

            OpenPost();
        }

        #endregion

        #region 关闭界面相关
        /// <summary>
        /// Runs only when open, and undoes Open in reverse: it restores the hidden UIs, stops
        /// updates and events, and frees the 3D models before destroying the 2D UI. The persistent
        /// team state is kept.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Undoes the HideAll call in Open.
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                // Models must be freed while their parent objects still exist, that is, before
                // Destory2DUI below.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                //设定当前缺省时间状态
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanCalvaLinttleUI>().mPersistenLogicMember.mNowState =
                    BattlefieldWaitingUI.NowWaitingMe.None;
                // Hides and destroys the UI, then sets the reference to null, so any later use of
                // mUI2DBase before the next Open fails at once.
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                mState = UIModulesState.close;
                ClosePost();
            }
        }
        #endregion

        #region 刷新界面相关
        /// <summary>
        /// Handles both the open-only events and the persistent hyperlink event. It always returns
        /// false. For a chat link it checks the link type, splits the link data, applies the level
        /// and unlock check, and then either offers to apply to the linked team or shows a prompt.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName Evt = evt.GetName();
            if (Evt == EEventName.EN_UI_BuZhen_Close)
            {
                // A first hero index of 0 means the formation has no lead hero. In that case the
                // snapshot and the model are left as they are.
                if (PlayState.mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_BATTLE_XIAGU) != 0)
                {
                    mNonPersistenLogicMember.mCurEmBattle = new EmBattleInfo(PlayState.mainPlayer.mCompleteMember.EmBattles[mXiaGuEmBattleIndex]);
                    RefreshMyWuJiang();
                }
            }
            else if (Evt == EEventName.EN_RESET_BATTLEFIELD_MATCH_STATE)
            {

                // Clears the shared waiting state, so the match button and Refresh treat the team
                // as not queued.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mOpenType = XiaGuXianFengWaitingUI.OpenType.none;

            }
            else if (Evt == EEventName.EN_BACKUP_TIME_RELOAD)
            {
                // Logged only. No state changes for this event.
                Debug.Log("重新加载时间");
            }
            else if(Evt==EEventName.EN_CHAT_UI_HYPERLINK_CLICKED)
            {
                int hyperLinkType;
                // The link value is split on '_' and read as leader id, team id, leader name and
                // data id. The name is joined back from the middle parts and the data id is the
                // last part. Convert.ToInt32 throws on text that is not
                // numeric.
                string[] linkValue = Convert.ToString(evt.GetParam(ChatContent.hyperLinkInfoEventParam)).Split('_');
                // Only hyperlink type 4 is handled. A type that is not numeric fails TryParse, and
                // the event falls through to return false.
                if (int.TryParse(Convert.ToString(evt.GetParam(ChatContent.hyperLinkTypeEventParam)), out hyperLinkType)&&hyperLinkType==4)
                {
                    // At least four parts are required so that the name slice below has at least
                    // one part. With exactly four parts, Length - 3 is 1.
                    if(linkValue.Length<4)
                    {
                        Debug.Log("超链参数少于4个,检查服务器消息");
                        return false;
                    }
                    int leaderId= Convert.ToInt32(linkValue[0]);
                    int teamID= Convert.ToInt32(linkValue[1]);
                    // Example: the link "7_12_Red_Fox_34" splits into six parts, giving leaderId
                    // 7, teamID 12, leaderName "Red_Fox" (two parts starting at index 2, joined
                    // back with '_') and dataID 34.
                    string leaderName=string.Join("_", linkValue, 2, linkValue.Length - 3);
                    int dataID=Convert.ToInt32(linkValue[linkValue.Length - 1]);
                    // Only links whose data id is 34 are acted on. This is the same value
                    // InviteBtnOnClick sends as the invite type.
                    if(dataID==34)
                    {
                        // Opening condition 24 is also what ClickInvite reads for its level limit.
                        // If the player does not meet it, the link is ignored with no prompt.
                        OpeningCondition oc = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(24);
                        if(!CommonUtils.ReachCondition(oc.gKCondition,oc.levelCondition, oc.arenaStage, oc.victoryCount))
                        {
                            return false;
                        }
                        // The chat window is hidden before any dialog or prompt is shown.
                        if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().mState == UIModulesState.open)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().Hide();
                        }
                        // Only in the main city can the player act on the link. Anywhere else a
                        // prompt is posted instead.
                        if(Region.getCurRegionType()==PublicEnum.ERegionType.ERT_MainCity)
                        {
                            // Another player's team gets an apply dialog. The player's own link
                            // only yields a prompt, and which prompt depends on whether a team is
                            // stored.
                            if (leaderId != PlayState.mainPlayer.Id)
                            {
                                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(101186),leaderName), "", StrTable.getStr(100096), StrTable.getStr(100176),
                                delegate(UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }, delegate(UI2DBase self)
                                {
                                    // If both the arena formation and this mode's formation are
                                    // empty, a prompt is posted and no apply request is sent.
                                    if (PlayState.mainPlayer.GetEmBattle(PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)).IsEmpty()
                                        && PlayState.mainPlayer.GetEmBattle(eFormationType.FORMATION_TYPE_BATTLE_XIAGU).IsEmpty())
                                    {
                                        Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        evt1.AddParam("MSG", StrTable.getStr(100324));
                                        Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                                    }
                                    else 
                                    {
                                        // Applies to the team whose id was parsed from the link.
                                        // This lambda captures teamID, so the id is read when the
                                        // button is pressed.
                                        MsgTeamOpt msg = new MsgTeamOpt();
                                        msg.opt = (int)PublicEnum.TeamOpt.TO_APPLY;
                                        msg.teamid = teamID;
                                        msg.teamtype = (int)PublicEnum.eTeamType.eTT_BATTLE_XIAGU;
                                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg);
                                    }
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }, delegate(UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }, null);
                            }
                            else
                            {
                                // The player clicked a link whose leader id is their own. The two
                                // prompts differ only by whether a team is stored.
                                if (mPersistenLogicMember.mMsgOneTeamInfo == null)
                                {
                                    Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                    evt1.AddParam("MSG", StrTable.getStr(100325));
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                                }
                                else
                                {
                                     Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        evt1.AddParam("MSG", StrTable.getStr(100326));
                                        Singleton<EventManager>.GetSingleton().PostEvent(evt1); 
                                }
                            }
                        }
                        else
                        {
                            // Shown when the link is clicked outside the main city.
                            Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            evt1.AddParam("MSG", StrTable.getStr(100327));
                            Singleton<EventManager>.GetSingleton().PostEvent(evt1); 
                        }
                    }
                }
            }
            // No path returns true, so handling here never marks the event as consumed.
            return false;
        }

        //时间相关
        public override void Update(float deltaTime)
        {
            // Called every frame while open. It advances both button timers, redraws the invite
            // button once the invite timer passes the global limit, and re-enables the match
            // button every frame once two seconds have passed since the last match click.
            mNonPersistenLogicMember.mInviteTime += deltaTime;
            if (mNonPersistenLogicMember.mMatchTimes < 2f)
                mNonPersistenLogicMember.mMatchTimes += deltaTime;
            // When the limit is passed, the invite button's color components are disabled, its
            // sprite and label are redrawn, and the timer is set back to float.MinValue.
            if (mNonPersistenLogicMember.mInviteTime > Singleton<GlobalSetup>.GetSingleton().mZDFBInviteTime)
            {
                foreach (UIButtonColor btn
                    in CommonUtils.GetGameObject(mUI2DBase.GameObject, mInviteBtn).GetComponents<UIButtonColor>())
                {
                    btn.enabled = false;
                }
                CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase.GameObject, mInviteBtn), true);
                CommonUtils.GetGameObject(mUI2DBase.GameObject, mInviteBtn).GetComponentInChildren<UILabel>().color = Color.white;
                // Setting the timer back to float.MinValue keeps this block from running again on
                // the next frame.
                mNonPersistenLogicMember.mInviteTime = float.MinValue;
               
            }
            // Example: MatchBtnOnClick sets mMatchTimes to 0. After 2 seconds of deltaTime it
            // reaches 2 and stops growing, and the button's color, sprite and white label come
            // back, which MatchBtnOnClick treats as enabled.
            if (mNonPersistenLogicMember.mMatchTimes >= 2f)
            {
                mUI2DBase.GameObject.transform.FindChild(mMatchBtn).gameObject.GetComponent<UIButtonColor>().enabled = true;
                CommonUtils.BrightGreyIcon(mUI2DBase.GameObject.transform.FindChild(mMatchBtn).gameObject.GetComponentInChildren<UISprite>(), true);
                mUI2DBase.GameObject.transform.FindChild(mMatchBtn).gameObject.GetComponentInChildren<UILabel>().color = Color.white;
            }
        }
        #endregion

        #region 按键响应相关


        /// <summary>
        /// 规则解释按钮响应
        /// </summary>
        /// <param name="go"></param>
        private void TipsOnClick(GameObject go)
        {
            // Opens the rules page with the keys "PVP2" and "PlayingInstrution".
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("PVP2", "PlayingInstrution");
        }


        /// <summary>
        /// 切换武将上阵
        /// 战斗  布阵  —— 最后的出战
        /// </summary>
        /// <param name="go"></param>
        private void QieHuanOnClick(GameObject go)
        {
            // Copies the player's hero list into a new list, so the formation screen gets its own
            // list rather than the one held in mCompleteMember. The copy is shallow: the entries
            // are the same objects.
            List<WuJiangInfo> myWuJiangData = new List<WuJiangInfo>();
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count;i++ )
            {
                WuJiangInfo wuJiang = PlayState.mainPlayer.mCompleteMember.WuJiangData[i];
                myWuJiangData.Add(wuJiang);
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(eFormationType.FORMATION_TYPE_BATTLE_XIAGU, 1, myWuJiangData);
        }

        /// <summary>
        /// 邀请按钮事件
        /// 没有队伍时先创建队伍，再发出邀请
        /// </summary>
        /// <param name="go"></param>
        private void InviteBtnOnClick(GameObject go)
        {
            // Once a match forecast has arrived, inviting is blocked with a prompt.
            if (mIsXiaGuMatching)
            {
                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt1.AddParam("MSG", StrTable.getStr(100328));
                Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                return;
            }
            // With no team, a create request and an invite are sent one after the other without
            // waiting for the server's reply to the create.
            if(mPersistenLogicMember.mMsgOneTeamInfo==null)
            {
                MsgTeamOpt msg = new MsgTeamOpt();
                msg.opt = (int)PublicEnum.TeamOpt.TO_CREATE;
                msg.teamtype = (int)PublicEnum.eTeamType.eTT_BATTLE_XIAGU;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg);
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100329));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                // The invite type 34 is the same value OnEvent expects as the data id of a
                // followed team link.
                MsgInviteIntoBattle invite = new MsgInviteIntoBattle();
                invite.type = 34;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestInviteIntoBattle, invite);
            }
            else if (PlayState.mainPlayer.Attribute.mGuid == mPersistenLogicMember.mMsgOneTeamInfo.leaderid)
            {
                // Only the leader may invite into an existing team.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100329));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                MsgInviteIntoBattle invite = new MsgInviteIntoBattle();
                invite.type = 34;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestInviteIntoBattle, invite);
            }
            else
            {
                // A team member who is not the leader gets a prompt instead.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", string.Format(StrTable.getStr(100330)));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }

        /// <summary>
        /// Handles a tap on an empty slot. While a match is running it only shows a prompt.
        /// Otherwise it opens the friend invite list for this team type, limited by the level of
        /// opening condition 24, but only for a player with no team or for the leader.
        /// </summary>
        private void ClickInvite(GameObject go)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            // The running-match check reads the waiting screen's shared state, not
            // mIsXiaGuMatching.
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mOpenType==XiaGuXianFengWaitingUI.OpenType.StarPiPei)
            {
                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt1.AddParam("MSG", string.Format(StrTable.getStr(100331)));
                Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                return;
            }
            // The condition is read before the branch, but only the first two branches use it.
            OpeningCondition oc = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(24);
            if (mPersistenLogicMember.mMsgOneTeamInfo == null)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerFBInviteUI>().Open(MultiPlayerFBInviteUI.InviteType.Friend, PublicEnum.eTeamType.eTT_BATTLE_XIAGU, oc.levelCondition);
            }
            else if (PlayState.mainPlayer.Attribute.mGuid == mPersistenLogicMember.mMsgOneTeamInfo.leaderid)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerFBInviteUI>().Open(MultiPlayerFBInviteUI.InviteType.Friend, PublicEnum.eTeamType.eTT_BATTLE_XIAGU, oc.levelCondition);
            }
            else
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", string.Format(StrTable.getStr(100330)));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }

        /// <summary>
        /// 开始匹配
        /// </summary>
        /// <param name="go"></param>
        private void MatchBtnOnClick(GameObject go)
        {
            // The label color doubles as the enabled flag: grey means the two-second lockout set
            // at the end of this method is still running, and Update sets the label back to white.
            // The method sends one of start queue, cancel queue or leave team, depending on team
            // role and queue state.
            if (go.GetComponentInChildren<UILabel>().color != Color.grey)
            {
                //数组检验加于服务器端
                if ( mPersistenLogicMember.mMsgOneTeamInfo == null)
                {
                    // A player with no team can start a solo queue only when no match is running.
                    // Otherwise nothing is sent, but the button is still greyed below.
                    if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mOpenType== XiaGuXianFengWaitingUI.OpenType.none)
                    {
                        MsgTeamOpt msg1 = new MsgTeamOpt();
                        msg1.opt=(int)PublicEnum.TeamOpt.TO_BEGINQUEUE;
                        msg1.teamtype = (int)PublicEnum.eTeamType.eTT_BATTLE_XIAGU;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg1);
                    }
                }
                else if (PlayState.mainPlayer.Attribute.mGuid == mPersistenLogicMember.mMsgOneTeamInfo.leaderid)
                {
                    // A leader starts the queue when none is running. If one is running, the
                    // leader cancels it, asking first only while mLiKaiDuiLieTiShi is true.
                    if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mOpenType == XiaGuXianFengWaitingUI.OpenType.none)
                    {
                        MsgTeamOpt msg1 = new MsgTeamOpt();
                        msg1.opt = (int)PublicEnum.TeamOpt.TO_BEGINQUEUE;
                        msg1.teamtype = (int)PublicEnum.eTeamType.eTT_BATTLE_XIAGU;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg1);
                    }
                    else if (mLiKaiDuiLieTiShi)
                    {
                        // The dialog's toggle callback flips this local copy. Only the confirming
                        // callback writes it back to the static flag, so "don't ask again" takes
                        // effect only when the cancel goes through.
                        bool temp = mLiKaiDuiLieTiShi;
                        Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(StrTable.getStr(100302), StrTable.getStr(100332), " ", StrTable.getStr(100096), StrTable.getStr(100176),
                        delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            //保存下次免提示
                            mLiKaiDuiLieTiShi = temp;
                            // The leader's cancel also clears lastTime, so a later back-out while
                            // matching stamps a fresh time.
                            MsgTeamOpt msg = new MsgTeamOpt();
                            msg.opt = (int)PublicEnum.TeamOpt.TO_CANCELQUEUE;
                            msg.teamtype = (int)PublicEnum.eTeamType.eTT_BATTLE_XIAGU;
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg);
                            mPersistenLogicMember.lastTime = DateTime.MinValue;
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            // Flips the captured local each time the dialog's extra control is
                            // used. Two uses leave it at its original value.
                            if (temp)
                                temp = false;
                            else
                                temp = true;
                        });
                    }
                    else
                    {
                        // The prompt has been turned off, so the cancel is sent at once with the
                        // same side effects as the confirmed path.
                        MsgTeamOpt msg = new MsgTeamOpt();
                        msg.opt = (int)PublicEnum.TeamOpt.TO_CANCELQUEUE;
                        msg.teamtype = (int)PublicEnum.eTeamType.eTT_BATTLE_XIAGU;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg);
                        mPersistenLogicMember.lastTime = DateTime.MinValue;
                    }
                }
                else
                {
                    // A member leaves the queue if a match is running, or leaves the team if not.
                    // A confirm dialog comes first while mTuiChuDuiWu is true.
                    if (mTuiChuDuiWu)
                    {
                        bool temp = mTuiChuDuiWu;
                        Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(StrTable.getStr(100302), StrTable.getStr(100333), " ", StrTable.getStr(100096), StrTable.getStr(100176),
                        delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            //保存下次免提示
                            mTuiChuDuiWu = temp;
                            MsgTeamOpt msg = new MsgTeamOpt();
                            // The choice between cancel queue and leave team is made when the
                            // confirm button is pressed, not when the dialog opens, so a queue
                            // state change in between is respected.
                            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mOpenType
                                 == XiaGuXianFengWaitingUI.OpenType.StarPiPei)
                            {
                                msg.opt = (int)PublicEnum.TeamOpt.TO_CANCELQUEUE;
                                msg.teamtype = (int)PublicEnum.eTeamType.eTT_BATTLE_XIAGU;
                            }
                            else
                            {
                                msg.opt = (int)PublicEnum.TeamOpt.TO_CANCEL;
                                msg.teamtype = (int)PublicEnum.eTeamType.eTT_BATTLE_XIAGU;
                            }
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg);
                            mPersistenLogicMember.lastTime = DateTime.MinValue;
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            if (temp)
                                temp = false;
                            else
                                temp = true;
                        });
                    }
                    else
                    {
                        // Same choice as in the confirmed path above, without a dialog.
                        MsgTeamOpt msg = new MsgTeamOpt();
                        if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mOpenType
                                == XiaGuXianFengWaitingUI.OpenType.StarPiPei)
                        {
                            msg.opt = (int)PublicEnum.TeamOpt.TO_CANCELQUEUE;
                            msg.teamtype = (int)PublicEnum.eTeamType.eTT_BATTLE_XIAGU;
                        }
                        else
                        {
                            msg.opt = (int)PublicEnum.TeamOpt.TO_CANCEL;
                            msg.teamtype = (int)PublicEnum.eTeamType.eTT_BATTLE_XIAGU;
                        }
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg);
                        mPersistenLogicMember.lastTime = DateTime.MinValue;
                    }

                }
                // Every branch, including one that sent nothing, greys the button and sets its
                // timer to 0. Update re-enables it two seconds later.
                go.GetComponent<UIButtonColor>().enabled = false;
                CommonUtils.BrightGreyIcon(go.GetComponentInChildren<UISprite>(), false);
                go.GetComponentInChildren<UILabel>().color = Color.grey;
                mNonPersistenLogicMember.mMatchTimes = 0;
            }
            else
            {
                // A press during the lockout only shows a prompt and does not restart the timer.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", string.Format(StrTable.getStr(100334)));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }

        /// <summary>
        /// 进入战斗按钮
        /// </summary>
        /// <param name="go"></param>
        private void FightBeginOnClick(GameObject go)
        {
            // Sends the enter request with no message body, then clears the waiting screen's team
            // info and queue state on the client at once, without waiting for a reply.
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgEnterDuoQiRegin, null);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mTeamInfo = null;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mOpenType = XiaGuXianFengWaitingUI.OpenType.none;
        }

        /// <summary>
        /// 返回按钮点击事件
        /// </summary>
        /// <param name="go"></param>
        private void CloseOnClick(GameObject go)
        {
            // Back while a match is running closes the screen but leaves the queue running.
            // lastTime is stamped only if it is unset, so repeated back-outs keep the first time.
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mOpenType
                  == XiaGuXianFengWaitingUI.OpenType.StarPiPei)
            {
                Close();
                if (mPersistenLogicMember.lastTime == DateTime.MinValue)
                {
                    mPersistenLogicMember.lastTime = DateTime.Now;
                }
            }
            else
            {
                // With no team, back closes this screen and opens BattlefieldEnterUI.
                if (mPersistenLogicMember.mMsgOneTeamInfo == null)
                {
                    Close();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldEnterUI>().Open();
                }
                else if (mTuiChuDuiWu)
                {
                    // Holding a team, back sends a leave-team request, behind a confirm while
                    // mTuiChuDuiWu is true. This branch never calls Close itself.
                    bool temp = mTuiChuDuiWu;
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(StrTable.getStr(100302), StrTable.getStr(100333), " ", StrTable.getStr(100096), StrTable.getStr(100176),
                    delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate(UI2DBase self)
                    {
                        //保存下次免提示
                        mTuiChuDuiWu = temp;
                        MsgTeamOpt msg = new MsgTeamOpt();
                        msg.opt = (int)PublicEnum.TeamOpt.TO_CANCEL;
                        msg.teamtype = (int)PublicEnum.eTeamType.eTT_BATTLE_XIAGU;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg);
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate(UI2DBase self)
                    {
                        if (temp)
                            temp = false;
                        else
                            temp = true;
                    });
                }
                else
                {
                    // The prompt has been turned off, so the leave request is sent without a
                    // dialog. lastTime is not touched on this path.
                    MsgTeamOpt msg = new MsgTeamOpt();
                    msg.opt = (int)PublicEnum.TeamOpt.TO_CANCEL;
                    msg.teamtype = (int)PublicEnum.eTeamType.eTT_BATTLE_XIAGU;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg);
                }


            }
        }
        #endregion


        /// <summary>
        /// 刷新人数界面
        /// </summary>
        /// <param name="count"></param>
        public void RefreshNumber(int count)
        {
            // Ignored unless open. It shifts the title label to x -100 and shows the queued count.
            // Refresh moves the label back to x -30 once the queue state is none.
            if (mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.mBiaoTiDisplayLabel.transform.localPosition = new Vector3(-100, 0, 0);
                mNonPersistenLogicMember.mBiaoTiDisplayLabel.text = StrTable.getStr(100320);
                //当前匹配人数
                mNonPersistenLogicMember.mCurNumber.text = string.Format(StrTable.getStr(100321), count);
            }
        }

        #region 刷新与界面绑定的数据
        /// <summary>
        /// Redraws the team panel from the stored team info. All five slots are reset to empty,
        /// then filled in team order, with the leader marked. The match button label is set from
        /// the player's role and the queue state. With no team, only the player's own name and hero
        /// are drawn in slot 1.
        /// </summary>
        public void Refresh()
        {
            if (mState != UIModulesState.open)
                return;
            // Resetting every slot first clears slots left over from players who have left. A slot
            // stays at "???" and shows the empty-slot invite target until a team member fills it.
            for (int i = 0; i < 5; i++)
            {
                mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangTouXiang, (i + 1).ToString())).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(string.Format(mNoneWuJiang, (i + 1).ToString())).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(string.Format(mLeaderFlag, (i + 1).ToString())).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(string.Format(mPlayerName, (i + 1).ToString())).GetComponent<UILabel>().text = "???";
            }

            if (mPersistenLogicMember.mMsgOneTeamInfo != null)
            {
                // Team member j goes into slot j + 1, in the order the server lists them.
                for (int j = 0; j < mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count; j++)
                {
                    WuJiangPropertyCfg wujiang =
                        Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(
                            (uint)mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[j].resid);
                    //武将名称
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mPlayerName, (j + 1).ToString())).GetComponent<UILabel>().text = mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[j].playername;

                    //武将头像
                    CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangTouXiang, (j + 1).ToString())).GetComponent<UISprite>(), wujiang.uBigHeadAtalsName, wujiang.uBigHeadSpriteName);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangTouXiang, (j + 1).ToString())).gameObject.SetActive(true);
                    // Writes the player id into the hidden guid label that ClickTouXiang parses
                    // when the portrait is tapped.
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangGUID, (j + 1))).GetComponent<UILabel>().text = mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[j].playerid.ToString();
                     
                    //隐藏无武将标签
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mNoneWuJiang, (j + 1).ToString())).gameObject.SetActive(false);
                    //领队标识
                    if (mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[j].playerid == mPersistenLogicMember.mMsgOneTeamInfo.leaderid)
                    {
                        mUI2DBase.GameObject.transform.FindChild(string.Format(mLeaderFlag, (j + 1).ToString())).gameObject.SetActive(true);
                    }
                    else
                    {
                        mUI2DBase.GameObject.transform.FindChild(string.Format(mLeaderFlag, (j + 1).ToString())).gameObject.SetActive(false);
                    }
                }
                // The leader check here compares against mainPlayer.Id, while the button handlers
                // compare against Attribute.mGuid.
                if (PlayState.mainPlayer.Id == mPersistenLogicMember.mMsgOneTeamInfo.leaderid)
                {
                    // The leader's label follows the shared queue state. A non-leader always gets
                    // the same label.
                    if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mOpenType == XiaGuXianFengWaitingUI.OpenType.StarPiPei)
                    {
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMatchBtn + "/Label").text = StrTable.getStr(100335);
                    }
                    else
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMatchBtn).gameObject.SetActive(true);
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMatchBtn + "/Label").text = StrTable.getStr(100336);
                    }
                }
                else
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMatchBtn + "/Label").text = StrTable.getStr(100337);
                }
            }
            else
            {
                // With no team, slot 1 belongs to the player, and RefreshMyWuJiang draws their
                // hero and 3D model there.
                mUI2DBase.GameObject.transform.FindChild(string.Format(mPlayerName, "1")).GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mName;
                RefreshMyWuJiang();
            }

            // Only when the queue state is none does this put the title back to x -30 and clear
            // the count that RefreshNumber wrote.
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mOpenType == XiaGuXianFengWaitingUI.OpenType.none)
            {
                mNonPersistenLogicMember.mBiaoTiDisplayLabel.transform.localPosition = new Vector3(-30, 0, 0);
                mNonPersistenLogicMember.mBiaoTiDisplayLabel.text = StrTable.getStr(100318);
                mNonPersistenLogicMember.mCurNumber.text = "";
                //当前匹配人数
            }
        }

        /// <summary>
        /// 点击头像
        /// </summary>
        /// <param name="go"></param>
        public void ClickTouXiang(GameObject go)
        {
            // Reads the player id from the tapped portrait's guid label, finds that member in the
            // team info and opens their head info card. Taps with no team, on the player's own
            // portrait, or on an id not found in the team do nothing.
            if (mPersistenLogicMember.mMsgOneTeamInfo == null)
                return;
            int playerId = Convert.ToInt32(go.transform.FindChild("guid").GetComponent<UILabel>().text);
            if (playerId == PlayState.mainPlayer.Id)
                return;
            bool DidGetIt = false;
            ChatContentProp myProp = new ChatContentProp();
            // The loop does not stop at the first match, so if an id appeared twice, the last
            // entry would fill the card.
            foreach (MsgTeamPlayerInfo playerInfo in mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer)
            {
                if(playerInfo.playerid==playerId)
                {
                    myProp.ResID = (uint)(playerInfo.resid);
                    myProp.Name = playerInfo.playername;
                    myProp.Guild = playerInfo.unionname;
                    myProp.senderGUID = (uint)playerInfo.playerid;
                    myProp.Level = (uint)playerInfo.level;
                    DidGetIt = true;
                }
            }
            if(DidGetIt)
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatHeadInfo>().Open(myProp,HeadInfoType.Battlefield);
        }
        /// <summary>
        /// 更新界面文字
        /// </summary>
        public void GengXinWenZi()
        {
            // Only sets the match button's label from the shared queue state. Unlike Refresh, it
            // does not touch the slots.
            if (mState != UIModulesState.open)
                return;
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mOpenType == XiaGuXianFengWaitingUI.OpenType.StarPiPei)
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMatchBtn + "/Label").text = StrTable.getStr(100335);
            }
            else
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMatchBtn + "/Label").text = StrTable.getStr(100336);
            }
        }
        /// <summary>
        /// 队伍内改变自己的数据
        /// </summary>
        private void RefreshMyWuJiang()
        {
            //一个保护.首发武将阵营上为空的话直接把虎卫送上去。
            if (PlayState.mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_BATTLE_XIAGU) == 0) 
            {
                // Makes sure this mode's formation has a lead hero, then draws that hero's
                // portrait and name in the player's slot, rebuilds the 3D model when needed, and
                // writes the hero's config id into the player's own team entry. If the formation
                // is empty, it copies the first valid hero from the base formation, saves the
                // formation to the server and rebuilds the snapshot.
                BuZhenProperty buZhenInfo = Singleton<BuZhenPropertyMgr>.GetSingleton().GetBuZhenProperty(eFormationType.FORMATION_TYPE_BATTLE_XIAGU);
                // A base id of 0 or less means there is no base formation to copy from.
                if (buZhenInfo.mBaseID > 0)
                {
                    // Scans the base formation in slot order and copies the first non-zero hero
                    // that WJInValid does not reject into the same slot index of formation 8, then
                    // stops.
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.EmBattles[(int)(PlayState.mainPlayer.mCompleteMember.GetFormationType((eFormationType)buZhenInfo.mBaseID))].mEmWuJiang.Length; i++)
                    {
                        if (//布阵最前的武将必须开启出战位置
                            PlayState.mainPlayer.mCompleteMember.EmBattles[(int)(PlayState.mainPlayer.mCompleteMember.GetFormationType((eFormationType)buZhenInfo.mBaseID))].mEmWuJiang[i] != 0 &&
                            !buZhenInfo.WJInValid(PlayState.mainPlayer.mCompleteMember.EmBattles[(int)(PlayState.mainPlayer.mCompleteMember.GetFormationType((eFormationType)buZhenInfo.mBaseID))].mEmWuJiang[i]))
                        {
                            PlayState.mainPlayer.mCompleteMember.EmBattles[mXiaGuEmBattleIndex].mEmWuJiang[i] = (int)(PlayState.mainPlayer.mCompleteMember.EmBattles[(int)(PlayState.mainPlayer.mCompleteMember.GetFormationType((eFormationType)buZhenInfo.mBaseID))].mEmWuJiang[i]);
                            break;
                        }
                    }
                }
                // Runs when the copy above found nothing or no base formation exists. It writes
                // the value 1 into slot 1.
                if (PlayState.mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_BATTLE_XIAGU) == 0)
                {
                    PlayState.mainPlayer.mCompleteMember.EmBattles[mXiaGuEmBattleIndex].mEmWuJiang[1] = (int)(1);
                }
                // Saves the filled formation to the server and rebuilds the snapshot, so the slot
                // and the model below use the new lead hero.
                PlayState.mainPlayer.mCompleteMember.EmBattles[mXiaGuEmBattleIndex].UpdateToServer();
                mNonPersistenLogicMember.mCurEmBattle = new EmBattleInfo(PlayState.mainPlayer.mCompleteMember.EmBattles[mXiaGuEmBattleIndex]);
            }
            WuJiangPropertyCfg wuJiangPropertyCfg;
            // Both lookups use the formation's first hero index. wuJiangInfo is looked up but not
            // used in the lines below.
            WuJiangInfo wuJiangInfo = PlayState.mainPlayer.GetWuJiangDataByID(
                PlayState.mainPlayer.GetFirstWuJingIndex(NetProto.eFormationType.FORMATION_TYPE_BATTLE_XIAGU));
            wuJiangPropertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(
            (uint)PlayState.mainPlayer.GetFirstWuJingIndex(NetProto.eFormationType.FORMATION_TYPE_BATTLE_XIAGU));

            // In a team, the portrait goes into the slot of the member whose id equals the
            // player's. With no team, the player is always slot 1.
            if (mPersistenLogicMember.mMsgOneTeamInfo != null)
            {
                for (int i = 0; i < mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count; i++)
                {
                    if (mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].playerid == PlayState.mainPlayer.Id)
                    {
                        CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangTouXiang, (i + 1))).GetComponent<UISprite>(), wuJiangPropertyCfg.uBigHeadAtalsName, wuJiangPropertyCfg.uBigHeadSpriteName);
                        mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangTouXiang, (i + 1))).gameObject.SetActive(true);
                        mUI2DBase.GameObject.transform.FindChild(string.Format(mNoneWuJiang, (i + 1))).gameObject.SetActive(false);
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mHeroName).text = wuJiangPropertyCfg.strName;
                    }
                }
            }
            else
            {
                CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangTouXiang, ("1"))).GetComponent<UISprite>(), wuJiangPropertyCfg.uBigHeadAtalsName, wuJiangPropertyCfg.uBigHeadSpriteName);
                mUI2DBase.GameObject.transform.FindChild(string.Format(mWuJiangTouXiang, ("1"))).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(string.Format(mNoneWuJiang, ("1"))).gameObject.SetActive(false);
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mHeroName).text = wuJiangPropertyCfg.strName;
            }

            #region model
            // The model is rebuilt only when the hero's prefab name changed, the host has no
            // prefab name, or it has no instance, so a redraw with the same hero keeps the running
            // model.
            if (!mNonPersistenLogicMember.m3DModel.PrefabName.Equals(wuJiangPropertyCfg.strModel) ||
                string.IsNullOrEmpty(mNonPersistenLogicMember.m3DModel.PrefabName) || null == mNonPersistenLogicMember.m3DModel.mInstance)
            {
                // Frees the old dynamic model the same way Destory does, before a new one is
                // created.
                if (mNonPersistenLogicMember.m3DFxDynamicModel != null)
                {
                    mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleParent = null;
                    mNonPersistenLogicMember.m3DFxDynamicModel.mGameObject.transform.parent = null;
                    FxDyanmcModelManager.Instance().RemoveDynamicModel(mNonPersistenLogicMember.m3DFxDynamicModel.mID);
                    mNonPersistenLogicMember.m3DFxDynamicModel = null;
                }
                mNonPersistenLogicMember.m3DModel.UnHandleMatche();
                mNonPersistenLogicMember.m3DModel.HandleDelete();

                // Example: with mModelScale 1.5 the scale is 330 on every axis. With mModelYOffset
                // 0.1, y becomes -220.7 + 0.1 × 330 = -187.7.
                Vector3 rKeyScale = new Vector3(220f, 220f, 220f) * wuJiangPropertyCfg.mModelScale;

                Vector3 rKeyPosition = new Vector3(12.47f, -220.7f, 1300);
                rKeyPosition.y += (wuJiangPropertyCfg.mModelYOffset * rKeyScale.y);

                // The dynamic model is created at the origin with unit scale. The match fields
                // below carry the UI position, a rotation of -180 degrees on y, and the scale.
                mNonPersistenLogicMember.m3DFxDynamicModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang, wuJiangPropertyCfg.strModel,
                Vector3.zero, Quaternion.identity, Vector3.one);
                mNonPersistenLogicMember.m3DFxDynamicModel.mIsUIDynamicModel = true;
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleParent = mNonPersistenLogicMember.m3DModel;
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchPos = rKeyPosition;
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchRot = Quaternion.Euler(0f, -180f, 0f);
                mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchScale = rKeyScale;

                // After matching, the same position, rotation and scale are also set directly on
                // the host's instance transform.
                mNonPersistenLogicMember.m3DModel.HandleMatche(mNonPersistenLogicMember.m3DFxDynamicModel.mGameObject, false);

                mNonPersistenLogicMember.m3DModel.mInstance.transform.localPosition = rKeyPosition;
                mNonPersistenLogicMember.m3DModel.mInstance.transform.localRotation = Quaternion.Euler(0f, -180f, 0f);
                mNonPersistenLogicMember.m3DModel.mInstance.transform.localScale = rKeyScale;


                // Starts the model's "Idle" animation.
                FxSkillManager.Instance().PlaySkillForMovie("Idle", 1, SkillPhaseType.perform, mNonPersistenLogicMember.m3DFxDynamicModel);
            }
            #endregion

            #region Buchuang
            //军令数据
            if (mPersistenLogicMember.mMsgOneTeamInfo != null)
            {
                // Keeps the player's own team entry in step with the hero just drawn, by setting
                // its resid to the config's uId.
                for (int i = 0; i < mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count; i++)
                {
                    if (mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].playerid == PlayState.mainPlayer.Id)
                    {
                        mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].resid = (int)wuJiangPropertyCfg.uId;
                    }
                }
            }
            #endregion

        }
        #endregion


        /// <summary>
        /// Handles team replies from the server. While open, create and update store the team (only
        /// update redraws it), and kick-out and error close the screen, with kick-out also showing
        /// a notice. While closed, it shows team invites in the main city and clears queue state on
        /// queue exit.
        /// </summary>
        public void RequestTeamOpt_Ret(MsgOneTeamInfo msg)
        {
            if (mState == UIModulesState.open)
            {
                switch ((PublicEnum.TeamOpt)msg.Opt)
                {
                    // Only stores the team info. The screen is redrawn on a later update or
                    // refresh.
                    case PublicEnum.TeamOpt.TO_CREATE:
                        {
                            mPersistenLogicMember.mMsgOneTeamInfo = msg;
                        }
                        break;
                    case PublicEnum.TeamOpt.TO_UPDATE:
                        {
                            // More than five members is logged as an error. The message is still
                            // stored and drawn.
                            if (msg.TeamPlayer.Count > 5)
                            {
                                Debug.LogError("队伍信息错误，当前队员数量为  ：  " + msg.TeamPlayer.Count);
                            }
                            mPersistenLogicMember.mMsgOneTeamInfo = msg;
                            Refresh();
                        }
                        break;
                    // Close runs before the notice is shown, so the per-open state is gone by the
                    // time the dialog appears.
                    case PublicEnum.TeamOpt.TO_KickOut:
                        {
                            Close();
                            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026),
                                    string.Format(StrTable.getStr(100338)),
                            "", StrTable.getStr(100028), delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            },
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, null);
                            
                        }
                        break;
                    // On an error reply the screen just closes.
                    case PublicEnum.TeamOpt.TO_ERROR:
                        {
                            Close();
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch ((PublicEnum.TeamOpt)msg.Opt)
                {
                    // Invites are handled only while this screen is closed. They show a dialog
                    // only in the main city, and only when neither MultiPlayerFBDatingUI nor
                    // ZDFBListUI is open.
                    case PublicEnum.TeamOpt.TO_Invite:
                        {
                            //防止在剧情阶段弹出提示框
                            //主城 && 未打开匹配界面 && 邀请界面未打开
                            if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == PublicEnum.ERegionType.ERT_MainCity
                                && Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerFBDatingUI>().mState != UIModulesState.open
                                && Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZDFBListUI>().mState != UIModulesState.open
                                )
                            {
                                // The callbacks capture msg, so the answer later uses this
                                // invite's team id and the inviter's player id.
                                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100339), msg.leadername, StrTable.getStr(100340))
                                                                           , "", StrTable.getStr(100096), StrTable.getStr(100176),
                               delegate(UI2DBase self)
                               {
                                    // Refusing sends TO_REFUSED aimed at the player who sent the
                                    // invite.
                                    MsgTeamOpt msg1 = new MsgTeamOpt();
                                    msg1.opt = (int)PublicEnum.TeamOpt.TO_REFUSED;
                                    msg1.targetplayerid = msg.optplayerid;
                                    msg1.teamtype = (int)PublicEnum.eTeamType.eTT_BATTLE_XIAGU;
                                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg1);
                                   Singleton<MsgBox>.GetSingleton().Hide(self);
                               }, delegate(UI2DBase self)
                               {
                                   // Accepting is blocked with a prompt when both the arena
                                   // formation and this mode's formation are empty. Otherwise it
                                   // applies to the inviting team and hides chat.
                                   if (PlayState.mainPlayer.GetEmBattle(PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)).IsEmpty() 
                                       && PlayState.mainPlayer.GetEmBattle(eFormationType.FORMATION_TYPE_BATTLE_XIAGU).IsEmpty())
                                   {
                                       Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                       evt1.AddParam("MSG", StrTable.getStr(100324));
                                       Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                                   }
                                   else
                                   {
                                       MsgTeamOpt msgT = new MsgTeamOpt();
                                       msgT.opt = (int)PublicEnum.TeamOpt.TO_APPLY;
                                       msgT.teamid = msg.teamid;
                                       msgT.teamtype = (int)PublicEnum.eTeamType.eTT_BATTLE_XIAGU;
                                       Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msgT);
                                       if(Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().mState==UIModulesState.open)
                                       {
                                           Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().Hide();
                                       }
                                   }
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }, delegate(UI2DBase self)
                                {

                                }, null,true);
                            }
                        }
                        break;
                    // On queue exit the battlefield waiting screen is closed and its time and
                    // state are reset. The leader keeps the stored team and copies the reply's Opt
                    // and optplayerid into it.
                    case PublicEnum.TeamOpt.TO_EXITQUEUE: // 退出匹配队
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().Close();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mPiPeiShiJian = 0;
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mOpenType = BattlefieldWaitingUI.OpenType.none;
                            //是否退队伍？
                            //我是队长
                            if (mPersistenLogicMember.mMsgOneTeamInfo != null)
                            {
                                if (mPersistenLogicMember.mMsgOneTeamInfo.leaderid == PlayState.mainPlayer.Id)
                                {
                                    mPersistenLogicMember.mMsgOneTeamInfo.Opt = msg.Opt;
                                    mPersistenLogicMember.mMsgOneTeamInfo.optplayerid = msg.optplayerid;
                                }
                                else
                                {
                                    // A member's stored team is dropped, so the next Refresh shows
                                    // them alone.
                                    mPersistenLogicMember.mMsgOneTeamInfo = null;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Ignored unless open. It stores the expected time, marks the shared queue state as
        /// matching before Refresh so the labels reflect it, sets mIsXiaGuMatching, and posts the
        /// event that opens the waiting screen with the time and state.
        /// </summary>
        public void GetForecastTime(MsgTeamEnterFightReginTime msg)
        {
            if (mState != UIModulesState.open)
                return;
            fExpectTime = msg.time;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mOpenType = XiaGuXianFengWaitingUI.OpenType.StarPiPei;
            Refresh();
            mIsXiaGuMatching = true;
            // The event carries the expected time under "info2" and BattlefieldWaitingUI's
            // StarPiPei under "state".
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_WAIT_UI_XIAGU);
            evt.AddParam("info2", fExpectTime);
            evt.AddParam("state", BattlefieldWaitingUI.OpenType.StarPiPei);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// Tapping the hero model opens the same formation editor with a copied hero list, the same
        /// way the switch button does.
        /// </summary>
        void OnClickWuJiangModel(GameObject go)
        {
            List<WuJiangInfo> myWuJiangData = new List<WuJiangInfo>();
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count; i++)
            {
                WuJiangInfo wuJiang = PlayState.mainPlayer.mCompleteMember.WuJiangData[i];
                myWuJiangData.Add(wuJiang);
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(eFormationType.FORMATION_TYPE_BATTLE_XIAGU, 1, myWuJiangData);
        }
        
        /// <summary>
        ///  改变队伍成员信息
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateTeamInfo(MsgChangeTeamPlayerInfo msg)
        {
            // Ignored unless open. For the member whose id matches optplayerid, each change entry
            // sets one field chosen by its value type, and other types are skipped.
            if(mState!=UIModulesState.open)
            {
                return;
            }
            if (mPersistenLogicMember.mMsgOneTeamInfo != null)
            {
                for (int i = 0; i < mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer.Count; i++)
                {
                    if (mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].playerid == msg.optplayerid)
                    {
                        // Entries are applied in order, so if one field appears twice in the
                        // message, the later value wins.
                        for (int j = 0; j < msg.info.Count; j++)
                        {
                            MsgTeamPlayerChangeInfo mTPCI = msg.info[j];
                            if (mTPCI.valuetype ==ChangeTeamPlayerInfoType.CTPIT_TeamPlayerState)
                            {
                                mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].state = mTPCI.value;
                            }
                            else if (mTPCI.valuetype == ChangeTeamPlayerInfoType.CTPIT_WJIndex)
                            {
                                mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].resid = mTPCI.value;
                            }
                            else if (mTPCI.valuetype == ChangeTeamPlayerInfoType.CTPIT_WJStar)
                            {
                                mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].star = mTPCI.value;
                            }
                            else if (mTPCI.valuetype == ChangeTeamPlayerInfoType.CTPIT_FighterPow)
                            {
                                mPersistenLogicMember.mMsgOneTeamInfo.TeamPlayer[i].fightpow = mTPCI.value;
                            }
                            
                        }
                    }
                }
            }
            // Redraws even when no team is stored or no member matched.
            Refresh();
        }
    }
}
