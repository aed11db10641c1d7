/*
 * Runs an arena battle screen whose per-battle widgets live in a disposable holder, so one screen
 * object can serve battle after battle. Init must come first, because Open registers events on the
 * receiver that Init creates. Open builds the 2D prefab, fills a fresh holder, subscribes to five
 * events and registers for per-frame Update. Close tears these down in roughly reverse order.
 * While the screen is open, Update drives the holder each frame and OnEvent shows, hides or locks
 * parts of it; most public entry points return early unless the state is open, since the holder is
 * null outside an open session.
 */
using UnityEngine;
using System;

namespace PridaTec
{
    public class ArenaBattleUI : BaseUI
    {
        /// <summary>
        /// 为了让战斗UI可以复用游戏界面，把非持久逻辑变量集中在这个类里
        /// 这样只需要销毁并创建NonPersistenLogicMember，就可以达到重置的目的
        /// </summary>
        public NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// PVE切换界面
        /// </summary>
        private GameObject mPVEUI = null;

        /// <summary>
        /// 完成切换后回调
        /// </summary>
        private UIEventListener.VoidDelegate mFinishPVEAni;

        private string mUIName = "ArenaBattleUI";
        private string mPause = "LeftUp/PauseBtn";
        private string mBiFen = "LeftUp/BiFen";
        private string mCountDown = "CountDown";
        private string mFeiContainerName = "WuJiangUI/WuJiangUI/FeiContainer";
        private string mWuJiangUIRoot = "WuJiangUI/WuJiangUI";
        private string mWuJiangUI = "WuJiangUI/WuJiangUI/WuJiang";
        private string m321FightName = "321Fight/321Fight";
        private string mRightDownBtn = "RightDown/RightDown";
        private string mRightDownControl = "RightDown/RightDown/Auto";

        private string mWuJiangBackup = "Backup/Backup";
        private string mPress = "ExceptFromNGUI";
        private string mArenaKillUI = "ArenaKillUI/ArenaKillUI";

        // 飘字
        private string mSkillTips = "Tips";
        private string mZiDongBtn = "LeftUp/SwitchBattleModel";

        /// <summary>
        /// Built by Init with OnEvent as its handler and set to null by UnInit, so Open only works
        /// between Init and UnInit.
        /// </summary>
        private EventReceiver mEventReceiver;

        public override void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
			
			mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }


        /// <summary>
        /// A second call while already open is ignored, so the existing holder and prefab are kept.
        /// </summary>
        public void Open(WuJiang[] wjs, BattleType battleType = BattleType.BTTYPE_ARENA)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            // A new holder per Open means nothing from a previous battle's widgets carries over;
            // Close destroys it and sets it to null.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // Friend challenges call Create2DUI without the scene-interaction argument; every
            // other battle type passes InValid.
            if (battleType == BattleType.BTTYPE_ARENA_O)//朋友挑战
            {
                mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000);
            }
            else
            {
                mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);
            }

            mNonPersistenLogicMember.wjs = wjs;
            // 和时间有关的模块

            mNonPersistenLogicMember.mPauseBtn = new PauseBtn(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPause).gameObject);
            // The countdown starts in the Pause state with ArenaMaxTime; it only begins counting
            // when BeginBattle(true) switches it to Normal.
            mNonPersistenLogicMember.mCountDownUI = new BattleCountDownUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCountDown).gameObject, BattleCountDownUI.CountDownState.Pause, Singleton<ArenaProperty>.GetSingleton().ArenaMaxTime);
            mNonPersistenLogicMember.mWJBackupQueue = new WuJiangBackupQueue(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWuJiangBackup).gameObject, wjs, battleType);

            // 飞
            mNonPersistenLogicMember.mFeiContainerUI = new FeiContainerUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFeiContainerName).gameObject);
            mNonPersistenLogicMember.mFeiContainerUI.mHorizontalFull = true;

            // 动画
            mNonPersistenLogicMember.m321FightUI = new ThreeTwoOneFightUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, m321FightName).gameObject);
            mNonPersistenLogicMember.mBiFen = new ArenaBiFen(this, mUI2DBase.GameObject.transform.FindChild(mBiFen).gameObject);

            // The energy label is optional in the prefab; when it is absent the field stays null,
            // and both the holder's update and the EN_MOVIE_SHOW_MATCHPLAYER_FEI handler skip it.
            if(mUI2DBase.FindChild("MatchPlayerEnergy") != null)
            {
                mNonPersistenLogicMember.mMatchPlayerEnergy = mUI2DBase.FindChild("MatchPlayerEnergy").gameObject.GetComponent<UILabel>();
            }  


            // The countdown gets a callback keyed at ArenaMaxTime minus mJiHuoNoLimitTime, for
            // example 180 and 30 give 150; when that time event fires, EN_Battle_LastTime is
            // posted through the event manager.
            mNonPersistenLogicMember.mCountDownUI.mCountDown.mCountDown.AddTimeEvent(Singleton<ArenaProperty>.GetSingleton().ArenaMaxTime - (float)Singleton<FightCfg>.GetSingleton().mJiHuoNoLimitTime, (time) =>
            {
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_LastTime));
            }
            );


            // The control UI is attached as a component and also kept in the holder; OnEvent,
            // RefreshWuJiang and BeginBattle reach it through GetComponent, and the holder's
            // Update drives it.
            mNonPersistenLogicMember.mBattleWuJiangControlUI = this.AddComponent<BattleWuJiangControlUI>(new BattleWuJiangControlUI(this, mUI2DBase.FindChild
			    (mWuJiangUI).gameObject, mNonPersistenLogicMember.wjs,mNonPersistenLogicMember.mWJBackupQueue, true, battleType));



            mNonPersistenLogicMember.mSkillTipsUI = new SkillTipsUI(this, CommonUtils.GetGameObject(mUI2DBase, mSkillTips));

            // Attack control is created only for battles other than friend challenges, so
            // mAttackControlUI stays null there and every later use checks for null first.
            if (battleType != BattleType.BTTYPE_ARENA_O)//朋友挑战
            {
                mNonPersistenLogicMember.mAttackControlUI = this.AddComponent<AttackControlUI>(new AttackControlUI(this, (mUI2DBase.FindChild(mRightDownControl)).gameObject, mNonPersistenLogicMember.wjs, true,mNonPersistenLogicMember.mSkillTipsUI));
            }
            // While the pointer is held on this object, SelectTargetComponet.mIsRaySelect is true;
            // releasing sets it back to false.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mPress).gameObject).onPress = (go, state) =>
            {
                SelectTargetComponet.mIsRaySelect = state;
            };

            mNonPersistenLogicMember.mArenaKillUI = new ArenaKillUI(this, (mUI2DBase.FindChild(mArenaKillUI)).gameObject);
            // 按钮逻辑
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZiDongBtn).gameObject, 4, new UIEventListener.VoidDelegate[1] { ZiDongClick });
			mUI2DBase.Show();

            // The state becomes open before RegistUpdate, so the first Update already sees a fully
            // built holder.
            mState = UIModulesState.open;
            RegistUpdate();

            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_STOP_SWITCH);
            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_RESUMSE_SWITCH);

            mEventReceiver.RegisterEvent(EEventName.EN_OPEN_BATTLE_TOUXIANG_UI);
            mEventReceiver.RegisterEvent(EEventName.EN_CLOSE_BATTLE_TOUXIANG_UI);

            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_SHOW_MATCHPLAYER_FEI);

            // The expression UI is opened only when the player's arena info is not flagged
            // IsJiaoXue.
            if (!PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBiaoqingUI>().Open();
            }

        }


        public override void Close()
        {
            // Closing a screen that is not open does nothing, so repeated Close calls are
            // harmless.
            if (mState == UIModulesState.open)
            {
                // Update is unregistered first because the holder is set to null below and Update
                // dereferences it without a check.
                UnRegistUpdate();
                if (mFinishPVEAni != null)
                {
                    mFinishPVEAni = null;
                }

                // The PVE object is destroyed only if one exists, and the reference is cleared.
                if (mPVEUI != null)
                {
                    GameObject.Destroy(mPVEUI);
                    mPVEUI = null;
                }

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                GetComponent<BattleWuJiangControlUI>().Destory();
                RemoveCompoent<BattleWuJiangControlUI>();

                // The AttackControlUI component exists only for non-friend battles, hence the
                // check before destroying and removing it.
                if(GetComponent<AttackControlUI>() != null)
                {
                    this.GetComponent<AttackControlUI>().Destory();
                    this.RemoveCompoent<AttackControlUI>();
                }

                mUI2DBase.Hide();
                // After the prefab is destroyed the reference is cleared; the events are then
                // unsubscribed to match the five registered in Open.
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_STOP_SWITCH);
                mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_RESUMSE_SWITCH);
                mEventReceiver.UnregisterEvent(EEventName.EN_OPEN_BATTLE_TOUXIANG_UI);
                mEventReceiver.UnregisterEvent(EEventName.EN_CLOSE_BATTLE_TOUXIANG_UI);
                mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_SHOW_MATCHPLAYER_FEI);
                mState = UIModulesState.close;
            }

        }


        /// <summary>
        /// Dispatches by event name. Only the two touxiang branches check the open state, returning
        /// true early when the screen is not open; every other path returns false.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if(evt.GetName() == EEventName.EN_MOVIE_STOP_SWITCH)
            {
                // Locks switching on every wujiang slot; the resume branch below clears the same
                // flag on every slot.
                for (int i = 0; i < GetComponent<BattleWuJiangControlUI>().mBattleWuJiangUI.Length; i++)
                {
                    GetComponent<BattleWuJiangControlUI>().mBattleWuJiangUI[i].mIsStopSwitch = true;
                }
            } 
            else if(evt.GetName() == EEventName.EN_MOVIE_RESUMSE_SWITCH)
            {
                for (int i = 0; i < GetComponent<BattleWuJiangControlUI>().mBattleWuJiangUI.Length; i++)
                {
                    GetComponent<BattleWuJiangControlUI>().mBattleWuJiangUI[i].mIsStopSwitch = false;
                }
            }
            else if (evt.GetName() == EEventName.EN_OPEN_BATTLE_TOUXIANG_UI)
            {
				if (mState != UIModulesState.open)
				{
					return true;
				}
                // Shows the fei container's parent, then fades in the backup queue only if it is
                // marked open, and fades in the right-down buttons only when attack control
                // exists.
                mNonPersistenLogicMember.mFeiContainerUI.mRoot.transform.parent.gameObject.SetActive(true);
                if (mNonPersistenLogicMember.mWJBackupQueue.mIsOpen)
                {
                    mNonPersistenLogicMember.mWJBackupQueue.mRoot.GetComponent<TweenAlpha>().enabled = true;
                    mNonPersistenLogicMember.mWJBackupQueue.mRoot.GetComponent<TweenAlpha>().ResetToBeginning();
                    mNonPersistenLogicMember.mWJBackupQueue.mRoot.GetComponent<TweenAlpha>().PlayForward();
                    mNonPersistenLogicMember.mWJBackupQueue.mRoot.SetActive(true);
                }
				if(mNonPersistenLogicMember.mAttackControlUI != null)
				{
					mUI2DBase.GameObject.transform.FindChild(mRightDownBtn).gameObject.SetActive(true);
					mUI2DBase.GameObject.transform.FindChild(mRightDownBtn).gameObject.GetComponent<TweenAlpha>().enabled = true;
					mUI2DBase.GameObject.transform.FindChild(mRightDownBtn).gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
					mUI2DBase.GameObject.transform.FindChild(mRightDownBtn).gameObject.GetComponent<TweenAlpha>().PlayForward();
				}

                CommonUtils.VisableIconByAlpha(mNonPersistenLogicMember.mFeiContainerUI.mRoot.transform.parent.gameObject.GetComponent<UIWidget>(), true);

                // The tween ends at the current position and starts 175 units lower; for example,
                // a local y of 40 animates from -135 up to 40.
                TweenPosition tweenPosition = mNonPersistenLogicMember.mFeiContainerUI.mRoot.transform.parent.gameObject.GetComponent<TweenPosition>();
                tweenPosition.to = tweenPosition.transform.localPosition;
                tweenPosition.from = tweenPosition.transform.localPosition - new Vector3(0, 175, 0);
                tweenPosition.enabled = true;
                tweenPosition.ResetToBeginning();
                tweenPosition.PlayForward();
            }
            else if (evt.GetName() == EEventName.EN_CLOSE_BATTLE_TOUXIANG_UI)
            {
				if (mState != UIModulesState.open)
				{
					return true;
				}
                // Hides the fei container's parent, the right-down buttons and the backup queue
                // without animation, whether or not attack control exists.
                mNonPersistenLogicMember.mFeiContainerUI.mRoot.transform.parent.gameObject.SetActive(false);

                mUI2DBase.GameObject.transform.FindChild(mRightDownBtn).gameObject.SetActive(false);
                mNonPersistenLogicMember.mWJBackupQueue.mRoot.SetActive(false);
            }
            else if (evt.GetName() == EEventName.EN_MOVIE_SHOW_MATCHPLAYER_FEI)
            {
                // The Show parameter is cast straight to bool, so the event must carry a boolean
                // under that key.
                bool visiable = (bool)evt.GetParam("Show");
                if(mNonPersistenLogicMember.mMatchPlayerEnergy != null)
                {
                    mNonPersistenLogicMember.mMatchPlayerEnergy.gameObject.SetActive(visiable);
                }
            }
            return false;
        }

		public override void Update(float deltaTime)
		{
			// The holder updates its own widgets, and the attack control, when present, is updated
			// after them.
			mNonPersistenLogicMember.Update(deltaTime);
            if (mNonPersistenLogicMember.mAttackControlUI != null)
            {
                mNonPersistenLogicMember.mAttackControlUI.Update();
            }
		}



        /// <summary>
        /// Holds every widget tied to one battle session; dropping it is how the screen resets
        /// between battles.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public WuJiang[] wjs;
            public PauseBtn mPauseBtn;
            public BattleCountDownUI mCountDownUI;
            public WuJiangBackupQueue mWJBackupQueue;
            public FeiContainerUI mFeiContainerUI;
            public ThreeTwoOneFightUI m321FightUI;
            public ArenaBiFen mBiFen;
            public JiHuoUI mJiHuoUI;
            public BlinkUI mBlinkUI;
            public UILabel mMatchPlayerEnergy;
            public ArenaKillUI mArenaKillUI;
            public AttackControlUI mAttackControlUI;

            public SkillTipsUI mSkillTipsUI;
            public BattleWuJiangControlUI mBattleWuJiangControlUI;


            /// <summary>
            /// Each member is null-checked, destroyed, then set to null, so a partly built holder
            /// can still be torn down and a repeated call does no work.
            /// </summary>
            public void Destory()
            {

                if (mPauseBtn != null)
                {
                    mPauseBtn.Destory();
                    mPauseBtn = null;
                }
                if (mCountDownUI != null)
                {
                    mCountDownUI.Destory();
                    mCountDownUI = null;
                }
                if (mWJBackupQueue != null)
                {
                    mWJBackupQueue.Destory();
                    mWJBackupQueue = null;
                }
                if (mFeiContainerUI != null)
                {
                    mFeiContainerUI.Destory();
                    mFeiContainerUI = null;
                }

                if (mArenaKillUI != null)
                {
                    mArenaKillUI.Destory();
                    mArenaKillUI = null;
                }


                if (mBiFen != null)
                {
                    mBiFen.Destory();
                    mBiFen = null;
                }
                if (mBattleWuJiangControlUI != null)
                {
                    mBattleWuJiangControlUI.Destory();
                    mBattleWuJiangControlUI = null;

                }


                wjs = null;
            }
            /// <summary>
            /// Nothing here is null-checked, so the countdown, fei container, 321 animation, backup
            /// queue, control UI, score and kill UI must all be set, as Open does.
            /// </summary>
            public void Update(float deltaTime)
            {
                mCountDownUI.Update(true);
                mFeiContainerUI.Update();
                m321FightUI.Update(deltaTime);
                mWJBackupQueue.Update(deltaTime);
                mBattleWuJiangControlUI.Update();
                mBiFen.Update();
                mArenaKillUI.Update();

                // Starting at 5, the first call increments to 6 and refreshes at once; after the
                // reset to 0 it refreshes again on every fifth call.
                ++UpdateDeltaFrame;
                if (UpdateDeltaFrame >= 5)
                {
                    UpdateDeltaFrame = 0;
                    // The first match player's energy is truncated to an int, so 37.8 shows as
                    // "37", and the label is written only when that text differs.
                    if (mMatchPlayerEnergy != null && !mMatchPlayerEnergy.text.Equals(Convert.ToString((int)Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0].Attribute.mCurEnergy)))
                    {
                        mMatchPlayerEnergy.text = Convert.ToString((int)Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0].Attribute.mCurEnergy);
                    }
                }
            }

            /// <summary>
            /// Frame counter for the energy label refresh; it starts at the threshold so the label
            /// is filled on the very first update.
            /// </summary>
            private int UpdateDeltaFrame = 5;
        }


        /// <summary>
        /// Slot i is refreshed with wjs[i], so wjs must have at least as many entries as there are
        /// slots; each slot's drag-down prompt is hidden first.
        /// </summary>
        public void RefreshWuJiang() {
            BattleWuJiangControlUI ui = GetComponent<BattleWuJiangControlUI>();
            for (int i = 0; i < ui.mBattleWuJiangUI.Length; i++)
            {
                ui.mBattleWuJiangUI[i].ShowDragDownPrompt(false);
                ui.mBattleWuJiangUI[i].RefreshWJ(mNonPersistenLogicMember.wjs[i]);
            }
            if (mNonPersistenLogicMember.mAttackControlUI != null)
            {
                // Attack control is refreshed with the wujiang at the battle controller's
                // MainCommandIndex, and only when the current game state is a PlayState that has a
                // controller.
                PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
                if (playState != null && playState.BattleController != null)
                {
                    mNonPersistenLogicMember.mAttackControlUI.Refresh(mNonPersistenLogicMember.wjs[playState.BattleController.MainCommandIndex]);
                }
            }
        }

        public void StopBlink(int guid)
        {
        }


		/// <summary>
		/// Ignored unless open. True starts the countdown and plays the widgets in; false pauses
		/// it, plays the tweens in reverse, and clears prompts and energy particles.
		/// </summary>
		public void BeginBattle(bool begin)
		{
		    if (mState != UIModulesState.open)
		    {
		        return;
		    }
            if (begin)
            {
                mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Normal;
                if(mNonPersistenLogicMember.mAttackControlUI != null)
                {
                    mUI2DBase.GameObject.transform.FindChild(mRightDownBtn).gameObject.GetComponent<TweenAlpha>().enabled = true;
                }
                if (mNonPersistenLogicMember.mWJBackupQueue.mRoot.activeSelf)
                {
                    mNonPersistenLogicMember.mWJBackupQueue.mRoot.GetComponent<TweenAlpha>().enabled = true;
                }

                Component wj = mUI2DBase.FindChild(mWuJiangUIRoot);

                CommonUtils.VisableIconByAlpha(wj.gameObject.GetComponent<UIWidget>(), true);

                // The wujiang root slides in from 251 units to the right; for example, a local x
                // of 0 tweens from 251 to 0.
                TweenPosition tweenPositionWJ = wj.gameObject.GetComponent<TweenPosition>();
                tweenPositionWJ.to = tweenPositionWJ.transform.localPosition;
                tweenPositionWJ.from = tweenPositionWJ.transform.localPosition + new Vector3(251, 0, 0);
                tweenPositionWJ.enabled = true;

                // The backup queue is told the new fight state in both branches, after the tweens
                // are set up.
                mNonPersistenLogicMember.mWJBackupQueue.BeginFight(begin);

                BattleWuJiangControlUI ui = GetComponent<BattleWuJiangControlUI>();
                for (int i = 0; i < ui.mBattleWuJiangUI.Length; i++)
                {
                    ui.mBattleWuJiangUI[i].mIsCanShowEnergyParticle = true;
                }
            }
            else
            {
                mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Pause;

                mUI2DBase.FindChild(mWuJiangUIRoot).gameObject.GetComponent<TweenPosition>().PlayReverse();

                if (mNonPersistenLogicMember.mAttackControlUI != null)
                {
                    mUI2DBase.GameObject.transform.FindChild(mRightDownBtn).gameObject.GetComponent<TweenAlpha>().PlayReverse();
                }
                mNonPersistenLogicMember.mWJBackupQueue.mRoot.GetComponent<TweenAlpha>().PlayReverse();






                mNonPersistenLogicMember.mWJBackupQueue.BeginFight(begin);
                BattleWuJiangControlUI ui = GetComponent<BattleWuJiangControlUI>();
                for (int i = 0; i < ui.mBattleWuJiangUI.Length; i++)
                {
                    ui.mBattleWuJiangUI[i].ShowDragUPPrompt(false);
                    ui.mBattleWuJiangUI[i].ShowDragDownPrompt(false);
                    ui.mBattleWuJiangUI[i].ShowEnergyPrompt(false);
                    ui.mBattleWuJiangUI[i].mIsCanShowEnergyParticle = false;
                }

                // 回收怒气提示
                Singleton<EnergyConsumePrompt>.GetSingleton().RetriveAll();
            }
		}

        public void PreLoadUI()
        {
            // Queues four sounds for preloading, Other/MultiKill_2 through Other/MultiKill_5.
            for (int i = 2; i <= 5; i++)
            {
                Singleton<SoundPreLoadManager>.GetSingleton().AddOtherPreLoadSound(string.Format("Other/MultiKill_{0}", i));
            }
        }

		/// <summary>
		/// 播放321
		/// </summary>
		public void Play321()
		{
            if (mState != UIModulesState.open)
            {
                return;
            }
			// Replays the 321 animation from its start with the argument 1f, only when the screen
			// is open and the animation exists.
			if (mNonPersistenLogicMember.m321FightUI != null)
			{
				mNonPersistenLogicMember.m321FightUI.ResetAndPlay(1f);
			}
		}

        /// <summary>
        /// 开始激活倒计时
        /// </summary>
        public void BeginJiHuoCountDown()
        {
		}

        public void SetScore(int myKill, int matchKill, Vector3 pos)
        {
            if(mState != UIModulesState.open)
            {
                return;
            }
            // My kills, the opponent's kills and a position go straight to the score widget.
            mNonPersistenLogicMember.mBiFen.ChangeScore(myKill, matchKill, pos);
        }

        public void SetMatchWuJiang(WuJiang[] wj)
        {
			if (mState != UIModulesState.open)
			{
				return;
			}
        }

        public void MatchPlayerChangeWJ()
        {
			if (mState != UIModulesState.open)
			{
				return;
			}
        }
        private void ZiDongClick(GameObject obj)
        {
            // The mode-switch button shows a message box with string 100252 from Code.txt; Open
            // binds it through the button delay manager.
            HunsiEnterUI.BoxMsg(StrTable.getStr(100252, "Code.txt"));
        }

        /// <summary>
        /// 停止武将招式选中
        /// </summary>
        public void StopControl()
        {
            if (mState == UIModulesState.open)
            {
                // Activates the NoneControl child, but only while the screen is open.
                mUI2DBase.FindChild("NoneControl").gameObject.SetActive(true);
            }
        }

    }




}
