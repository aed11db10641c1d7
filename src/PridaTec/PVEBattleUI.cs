/*
 * Builds and runs the heads-up display for a PVE battle. Init creates the event receiver. Open
 * builds the 2D UI and a set of widgets held in a NonPersistenLogicMember, picking parts by region
 * type, then starts updates and events and opens companion modules. Update ticks every widget each
 * frame and refreshes the network-delay icon every two seconds of real time. OnEvent reacts to
 * three events only while the display is open, and Close stops updates and events before it
 * destroys the widgets and the 2D UI.
 */
#define MOBILE
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using PublicEnum;
namespace PridaTec {
	public class PVEBattleUI : BaseUI {
		/// <summary>
		/// mUIName is the prefab name passed to Create2DUI. The other strings are child paths under
		/// the created UI root, resolved with GetTransform, FindChild or CommonUtils.GetGameObject.
		/// </summary>
		string mUIName = "PVEBattle";
		string mPause = "LeftUp/LeftUp/PauseBtn";
		string mAuto = "LeftUp/LeftUp/SwitchBattleModel";
		string mCountDown = "LeftUp/LeftUp/CountDown";
		string mSkillTips = "Tips";
		string mAttackRoot = "RightDown/RightDown";
		string mWuJiangUI = "RightCenter/RightCenter/WuJiang";
		string mFeiContainerName = "RightCenter/RightCenter/FeiContainer";
		string mBackUp = "Backup/Backup";
		/// <summary>
		/// Open fills {0} with team index 0 or 1, so only DuiYuan/0 and DuiYuan/1 are ever used.
		/// </summary>
		string mTeamWuJiangUIName = "RightUp/RightUp/DuiYuan/{0}";
		string mJiNengXiangXiBtn = "JiNengXiangXiBtn/JiNengXiangXiBtn";
		string mPress = "ExceptFromNGUI";

		string mWiff = "Line/Panel/Wiff";
		string mLeftButton = "LeftUp/LeftUp";
		/// <summary>
		/// Rebuilt on every Open and set to null by Close. BeginFight checks it for null because it
		/// can be called after Close.
		/// </summary>
		public NonPersistenLogicMember mNonPersistenLogicMember;
		class PersistenLogicMember {

		}
		PersistenLogicMember mPersistenLogicMember;
		EventReceiver mEventReceiver;
		/// <summary>
		/// Called at the end of Open and undone in Close, so these three events reach OnEvent only
		/// while the display is open. It relies on mEventReceiver, which Init creates.
		/// </summary>
		void RegistNonPersistenEvent() {
			mEventReceiver.RegisterEvent(EEventName.EN_PVE_BATTLE_UI_MJMODULE_ENTER_SHOW);
			mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
			mEventReceiver.RegisterEvent(EEventName.EN_NEWUSERFB_CHANGEWUJIANGSTATE);
		}
		void UnRegistNonPersistenEvent() {
			mEventReceiver.UnregisterEvent(EEventName.EN_PVE_BATTLE_UI_MJMODULE_ENTER_SHOW);
			mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
			mEventReceiver.UnregisterEvent(EEventName.EN_NEWUSERFB_CHANGEWUJIANGSTATE);
		}
		/// <summary>
		/// Both persistent hooks are empty, so Init and UnInit register nothing beyond creating or
		/// dropping the receiver.
		/// </summary>
		void RegistPersistenEvent() {
		}
		void UnRegistPersistenEvent() {
		}
		#region Life
		/// <summary>
		/// Must run before Open, because Open's RegistNonPersistenEvent uses the receiver built
		/// here around OnEvent.
		/// </summary>
		public override void Init() {
			mPersistenLogicMember = new PersistenLogicMember();
			mEventReceiver = new EventReceiver(OnEvent);
			RegistPersistenEvent();
			mState = UIModulesState.init;
		}
		public override void UnInit() {
			UnRegistPersistenEvent();
			mEventReceiver = null;
			mState = UIModulesState.unInit;
		}
		#endregion
		#region Logic
		/// <summary>
		/// Returns at once if already open, so a second call does not rebuild the display. wjs
		/// needs at least one entry, because wjs[0] is read as the controlled general. Team widgets
		/// are built only when both teamWuJiangs and mPlayers are non-null.
		/// </summary>
		public void Open(WuJiang[] wjs, uint guanKaID, List<WuJiang> teamWuJiangs = null, List<MatchPlayer> mPlayers = null) {
			if(mState == UIModulesState.open) {
				return;
			}
			// The region type comes from PlayState.regionResId, not from guanKaID. guanKaID is
			// used only to read the stage time limit for the countdown.
			var regionType = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType;
			// NonPersistenLogicMember
			mNonPersistenLogicMember = new NonPersistenLogicMember();
			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);
			mNonPersistenLogicMember.wjs = wjs;
			mNonPersistenLogicMember.mPauseBtn = new PauseBtn(this,
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPause).gameObject
				,teamWuJiangs == null
				);
			// In ETR_SHI_LIAN regions there is no battle-mode switch, a BattleTimeRecodeUI
			// replaces the countdown, and the attack panel is forced to "Auto". Both timer widgets
			// start Paused until BeginFight sets them to Normal.
			if(regionType != ERegionType.ETR_SHI_LIAN) {
				mNonPersistenLogicMember.mSwitchBattleModelUI = new SwitchBattleModeUIWithAutoSkill(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAuto).gameObject, PlayState.mainPlayer.mCompleteMember.AutoBattleEnable ? SwitchBattleModeUIWithAutoSkill.BattleModel.Auto : SwitchBattleModeUIWithAutoSkill.BattleModel.Handle);
			}
			mNonPersistenLogicMember.mSkillTipsUI = new SkillTipsUI(this, CommonUtils.GetGameObject(mUI2DBase, mSkillTips));
			if(regionType == ERegionType.ETR_SHI_LIAN) {
				mNonPersistenLogicMember.mBattleTimeRecodeUI = new BattleTimeRecodeUI(this,
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCountDown).gameObject
				, BattleCountDownUI.CountDownState.Pause
				);
			} else {
				mNonPersistenLogicMember.mCountDownUI = new BattleCountDownUI(this,
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCountDown).gameObject, BattleCountDownUI.CountDownState.Pause,
				Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(guanKaID).mGuanKaTime
				);
			}

			// The new-user dungeon hides the left buttons, the backup queue, general slots 1 and
			// 2, and the skill-detail button. EN_NEWUSERFB_CHANGEWUJIANGSTATE turns the slots and
			// the backup queue back on later.
			if(ERegionType.ERT_NEWUSER_FB == regionType) {
				CommonUtils.GetGameObject(mUI2DBase, mLeftButton).SetActive(false);
				CommonUtils.GetGameObject(mUI2DBase, mBackUp).SetActive(false);
				CommonUtils.GetGameObject(mUI2DBase, mWuJiangUI + "/1").SetActive(false);
				CommonUtils.GetGameObject(mUI2DBase, mWuJiangUI + "/2").SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, mJiNengXiangXiBtn).SetActive(false);
			}
			mNonPersistenLogicMember.mWJBackupQueue = new WuJiangBackupQueue(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBackUp).gameObject, wjs, BattleType.BTTYPE_NONE);
			mNonPersistenLogicMember.mFeiContainerUI = new FeiContainerUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFeiContainerName).gameObject);
			// WillDeadPrompt and GoodHPUI get no root object. The prompt follows wjs[0], and
			// RefreshWuJiang retargets it.
			mNonPersistenLogicMember.mWillDeadPrompt = new WillDeadPrompt(this, null, mNonPersistenLogicMember.wjs[0]);
			mNonPersistenLogicMember.mGoodHPUI = new GoodHPUI(this, null);
			if(teamWuJiangs != null && mPlayers != null) {
				// At most two team widgets are built. For example, three team generals give two
				// widgets, for DuiYuan/0 and DuiYuan/1. mPlayers is indexed the same way, so it
				// needs at least that many entries.
				var teamWuJiangCount = Mathf.Min(2, teamWuJiangs.Count);
				mNonPersistenLogicMember.mTeamWuJiangUIs = new TeamWuJiangUI[teamWuJiangCount];
				for(int i=0; i<teamWuJiangCount; i++) {
					mNonPersistenLogicMember.mTeamWuJiangUIs[i] = new TeamWuJiangUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mTeamWuJiangUIName, i)).gameObject, teamWuJiangs[i], mPlayers[i]);
				}
			}
			//技能详细按键
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mJiNengXiangXiBtn), 0, JiNengXiangXiBtnOnClick);
			// WujiangControl
			mNonPersistenLogicMember.mBattleWuJiangControlUI = AddComponent<BattleWuJiangControlUI>(new BattleWuJiangControlUI(this,
				mUI2DBase.FindChild(mWuJiangUI).gameObject, mNonPersistenLogicMember.wjs,
				mNonPersistenLogicMember.mWJBackupQueue, true, BattleType.BTTYPE_NONE
				));
			// The attack panel uses the "Auto" child when auto battle is enabled and the "Hand"
			// child otherwise. It is stored both in the holder and as a component, and Close
			// removes it through GetComponent.
			if(regionType != ERegionType.ETR_SHI_LIAN) {
				if(PlayState.mainPlayer.mCompleteMember.AutoBattleEnable) {
					mNonPersistenLogicMember.mAttackControlUI = AddComponent<AttackControlUI>(new AttackControlUI(this,
						mUI2DBase.FindChild(mAttackRoot).FindChild("Auto").gameObject, mNonPersistenLogicMember.wjs,
						PlayState.mainPlayer.mCompleteMember.AutoBattleEnable, mNonPersistenLogicMember.mSkillTipsUI));
				} else {
					mNonPersistenLogicMember.mAttackControlUI = AddComponent<AttackControlUI>(new AttackControlUI(this,
						mUI2DBase.FindChild(mAttackRoot).FindChild("Hand").gameObject, mNonPersistenLogicMember.wjs,
						PlayState.mainPlayer.mCompleteMember.AutoBattleEnable, mNonPersistenLogicMember.mSkillTipsUI));
				}
			} else {
				mNonPersistenLogicMember.mAttackControlUI = AddComponent<AttackControlUI>(new AttackControlUI(this,
						mUI2DBase.FindChild(mAttackRoot).FindChild("Auto").gameObject, mNonPersistenLogicMember.wjs,
						true, mNonPersistenLogicMember.mSkillTipsUI));
			}

			// 大招瞄准线
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mPress).gameObject).onPress = (go, state) => {
				SelectTargetComponet.mIsRaySelect = state;
			};
			// 目标切换显示
			if(Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)PlayState.regionResId)) {
				mNonPersistenLogicMember.mChangeTargetUI = new ChangeTargetUI(this,
					mUI2DBase.FindChild(mAttackRoot).gameObject, mNonPersistenLogicMember.wjs);
			}
			mNonPersistenLogicMember.Wiff = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mWiff);
			// The state becomes open only after every widget exists. OnEvent, updateDelay,
			// ChangeWJ and RefreshWuJiang check the state, so they never see a half-built holder.
			mUI2DBase.Show();
			mState = UIModulesState.open;
			RegistUpdate();
			RegistNonPersistenEvent();
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<IndicateUI>().Open();
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEBattleInfoUI>().Open();
			// The chat button module opens everywhere except the new-user dungeon.
			if(regionType != ERegionType.ERT_NEWUSER_FB) {
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().Open(UINodeTpye.ZhanChang);
			}
			var navi = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NaviUI>();
			navi.Open(mNonPersistenLogicMember.wjs[0]);
		}
		/// <summary>
		/// Exactly one icon is chosen per call. A delay below 200 gives wifi01, 200 to 350
		/// inclusive gives wifi02, and above 350 gives wifi03. For example, 350 maps to wifi02 and
		/// 351 to wifi03.
		/// </summary>
		public void updateDelay() {
			if(mState == UIModulesState.open) {
				if(Singleton<NetworkManager>.GetSingleton().mDelay < 200) {
					CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi01");
				}
				if(Singleton<NetworkManager>.GetSingleton().mDelay <= 350 && Singleton<NetworkManager>.GetSingleton().mDelay >= 200) {
					CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi02");
				}
				if(Singleton<NetworkManager>.GetSingleton().mDelay > 350) {
					CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi03");
				}

			}
		}
		public override void Close() {
			// Update and events are removed first, so no callback reaches the holder while it is
			// being destroyed. Then the holder goes, then the two control components fetched by
			// type, then the 2D UI.
			if(mState == UIModulesState.open ) {
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<IndicateUI>().Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEBattleInfoUI>().Close();
				UnRegistUpdate();
				UnRegistNonPersistenEvent();
				mNonPersistenLogicMember.Destory();
				mNonPersistenLogicMember = null;
				GetComponent<BattleWuJiangControlUI>().Destory();
				RemoveCompoent<BattleWuJiangControlUI>();
				GetComponent<AttackControlUI>().Destory();
				RemoveCompoent<AttackControlUI>();
				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
				mState = UIModulesState.close;
			}
		}
		#endregion
		#region LogicEvent
		/// <summary>
		/// Returns false when the display is not open, and true for any event once it is open,
		/// handled or not.
		/// </summary>
		bool OnEvent(Event evt) {
			if(mState != UIModulesState.open) {
				return false;
			}
			EEventName eventName = evt.GetName();
			switch(eventName) {
				case EEventName.EN_PVE_BATTLE_UI_MJMODULE_ENTER_SHOW:
					// 目标进入屏幕后名将头像的出现动画
					if(mNonPersistenLogicMember.mMingJiangModuleEnterShowAnimationCoroutine != null) {
						GameManager.GetSingleton().StopCoroutine(mNonPersistenLogicMember.mMingJiangModuleEnterShowAnimationCoroutine);
						mNonPersistenLogicMember.mMingJiangModuleEnterShowAnimationCoroutine = null;
					}
					mNonPersistenLogicMember.mMingJiangModuleEnterShowAnimationCoroutine = GameManager.GetSingleton().StartCoroutine(MingJiangModuleEnterShowAnimation());
					break;
				case EEventName.EN_WUJIANG_DIED:
					// Acts only in real-time team mode and only when the dead unit is wjs[0]. The
					// fei container and the normal-attack button are greyed, destroyed and set to
					// null, so Update and JiHuoSelecting skip them afterwards.
					WuJiang deadBody = (WuJiang)evt.GetParam("DeathUnit");
					if(deadBody != null && Region.IsRealTimeTeam && mNonPersistenLogicMember.wjs[0] == deadBody) {
						if(mNonPersistenLogicMember.mFeiContainerUI != null) {
							mNonPersistenLogicMember.mFeiContainerUI.Grey();
							mNonPersistenLogicMember.mFeiContainerUI.Destory();
							mNonPersistenLogicMember.mFeiContainerUI = null;
						}
						if(mNonPersistenLogicMember.mAttackControlUI != null && mNonPersistenLogicMember.mAttackControlUI.mNormalAttackUI != null) {
							mNonPersistenLogicMember.mAttackControlUI.mNormalAttackUI.Grey();
							mNonPersistenLogicMember.mAttackControlUI.mNormalAttackUI.Destory();
							mNonPersistenLogicMember.mAttackControlUI.mNormalAttackUI = null;
						}
					}
					break;
				case EEventName.EN_NEWUSERFB_CHANGEWUJIANGSTATE:
					// zhenweiid 1 to 3 selects wjs and slot index 0 to 2, and 4 re-shows the
					// backup queue. For example, id 2 activates wjs[1], moves it to pos, turns it
					// roty degrees about Y, and shows slot WuJiang/1.
					int shuziindex = (int)evt.GetParam("zhenweiid");
					int roty = (int)evt.GetParam("quaterniony");
					UnityEngine.Vector3 pos = (UnityEngine.Vector3)evt.GetParam("pos");
					if(shuziindex != 4) {
						mNonPersistenLogicMember.wjs[shuziindex - 1].SetActive(true);
						mNonPersistenLogicMember.wjs[shuziindex - 1].SetPosition(pos);
						mNonPersistenLogicMember.wjs[shuziindex - 1].SetRotation(UnityEngine.Quaternion.Euler(0, roty, 0));
						CommonUtils.GetGameObject(mUI2DBase, $"{mWuJiangUI}/{shuziindex - 1}").SetActive(true);
					} else {
						CommonUtils.GetGameObject(mUI2DBase, mBackUp).SetActive(true);
					}
					break;
			}
			return true;
		}
		#endregion

		/// <summary>
		/// Runs through RegistUpdate. It adds unscaled time, so pausing time scale does not stop
		/// the delay icon. Because only 2 is subtracted, a value of 2.1 leaves 0.1 toward the next
		/// refresh.
		/// </summary>
		public override void Update(float deltaTime) {
			mNonPersistenLogicMember.Update(deltaTime);
			mNonPersistenLogicMember.control += Time.unscaledDeltaTime;
			if(mNonPersistenLogicMember.control > 2) {
				mNonPersistenLogicMember.control -= 2;
				updateDelay();
			}
		}
		public void BeginJiHuoCountDown() {

		}

		/// <summary>
		/// While a selection is active, the fei container's parent and the backup queue are hidden,
		/// and they are shown again afterwards. The fei container may already be gone after the
		/// lead general's death.
		/// </summary>
		public void JiHuoSelecting(bool select) {
			if(select) {
				// 飞提示
				if(mNonPersistenLogicMember.mFeiContainerUI != null) {
					mNonPersistenLogicMember.mFeiContainerUI.mRoot.transform.parent.gameObject.SetActive(false);
				}
				// 后备将领
				mNonPersistenLogicMember.mWJBackupQueue.mRoot.SetActive(false);
			} else {
				// 飞提示
				if(mNonPersistenLogicMember.mFeiContainerUI != null) {
					mNonPersistenLogicMember.mFeiContainerUI.mRoot.transform.parent.gameObject.SetActive(true);
				}
				// 后备将领
				mNonPersistenLogicMember.mWJBackupQueue.mRoot.SetActive(true);
			}
		}

		#region callback
		/// <summary>
		/// This can run after Close has cleared the members. The control component is read only
		/// while it still exists.
		/// </summary>
		public void BeginFight(bool bBegin) {
			// Only one of the two timers exists for a region. Whichever exists moves from the
			// Paused state set in Open to Normal.
			if(mNonPersistenLogicMember != null) {
				if(mNonPersistenLogicMember.mCountDownUI != null) {
					mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Normal;
				}
				if(mNonPersistenLogicMember.mBattleTimeRecodeUI != null) {
					mNonPersistenLogicMember.mBattleTimeRecodeUI.State = BattleCountDownUI.CountDownState.Normal;
				}
				mNonPersistenLogicMember.mWJBackupQueue.BeginFight(bBegin);
			}
			var bui = GetComponent<BattleWuJiangControlUI>();
			// The null check sits in the loop condition, so the loop does nothing once Close has
			// removed the component.
			for( int i = 0; bui != null && i < bui.mBattleWuJiangUI.Length; ++i ) {
				bui.mBattleWuJiangUI[i].mIsCanShowEnergyParticle = bBegin;
			}
		}
		/// <summary>
		/// Only the backup queue is refreshed, and only while open.
		/// </summary>
		public void ChangeWJ(WuJiang outwj) {
			if( UIModulesState.open == mState ) {
				mNonPersistenLogicMember.mWJBackupQueue.Refresh();
			}
		}
		public void RefreshWuJiang() {
			if(UIModulesState.open == mState) {
				// Rebinds the attack panel and the dying prompt to the current wjs[0], then
				// redraws the backup queue.
				mNonPersistenLogicMember.mAttackControlUI.Refresh(mNonPersistenLogicMember.wjs[0]);
				mNonPersistenLogicMember.mWJBackupQueue.Refresh();
				mNonPersistenLogicMember.mWillDeadPrompt.ChangeWuJiang(mNonPersistenLogicMember.wjs[0]);
			}
		}
		#endregion

		/// <summary>
		/// Holds every widget created by one Open, so Close can drop them all at once.
		/// </summary>
		public class NonPersistenLogicMember {
			public WuJiang[] wjs;
			public PauseBtn mPauseBtn;
			public SwitchBattleModeUIWithAutoSkill mSwitchBattleModelUI;
			public BattleCountDownUI mCountDownUI;
			public BattleTimeRecodeUI mBattleTimeRecodeUI;
			public SkillTipsUI mSkillTipsUI;
			public AttackControlUI mAttackControlUI;
			public WuJiangBackupQueue mWJBackupQueue;
			public FeiContainerUI mFeiContainerUI;
			public WillDeadPrompt mWillDeadPrompt;
			public GoodHPUI mGoodHPUI;
			public TeamWuJiangUI[] mTeamWuJiangUIs;
			public UISprite Wiff;
			/// <summary>
			/// Seconds of unscaled time since the delay icon last refreshed. Update keeps it
			/// between 0 and just over 2.
			/// </summary>
			public float control;
			public BattleWuJiangControlUI mBattleWuJiangControlUI;
			public ChangeTargetUI mChangeTargetUI;
			public Coroutine mMingJiangModuleEnterShowAnimationCoroutine;
			/// <summary>
			/// Each member is null-checked, so a holder missing region-specific widgets still tears
			/// down. The attack control and general control panels are destroyed by Close through
			/// their components, not here.
			/// </summary>
			public void Destory() {
				if(mPauseBtn != null) {
					mPauseBtn.Destory();
					mPauseBtn = null;
				}
				if(mSwitchBattleModelUI != null) {
					mSwitchBattleModelUI.Destory();
					mSwitchBattleModelUI = null;
				}
				if(mCountDownUI != null) {
					mCountDownUI.Destory();
					mCountDownUI = null;
				}
				if(mSkillTipsUI != null) {
					mSkillTipsUI.Destory();
					mSkillTipsUI = null;
				}
				if(mBattleTimeRecodeUI != null) {
					mBattleTimeRecodeUI.Destory();
					mBattleTimeRecodeUI = null;
				}
				if(mWJBackupQueue != null) {
					mWJBackupQueue.Destory();
					mWJBackupQueue = null;
				}
				if(mFeiContainerUI != null) {
					mFeiContainerUI.Destory();
					mFeiContainerUI = null;
				}
				if(mWillDeadPrompt != null) {
					mWillDeadPrompt.Destory();
					mWillDeadPrompt = null;
				}
				if(mGoodHPUI != null) {
					mGoodHPUI.Destory();
					mGoodHPUI = null;
				}
				if(mTeamWuJiangUIs != null) {
					for(int i=0; i< mTeamWuJiangUIs.Length; i++) {
						if(mTeamWuJiangUIs[i] != null) {
							mTeamWuJiangUIs[i].Destory();
							mTeamWuJiangUIs[i] = null;
						}
					}
				}
				if( mMingJiangModuleEnterShowAnimationCoroutine != null ) {
					GameManager.GetSingleton().StopCoroutine( mMingJiangModuleEnterShowAnimationCoroutine );
				}
				mMingJiangModuleEnterShowAnimationCoroutine = null;
				wjs = null;
			}
			/// <summary>
			/// The countdown, time record, fei container and team widgets are optional and checked.
			/// The backup queue, attack control, general control, dying prompt and HP widget are
			/// called directly because Open always creates them.
			/// </summary>
			public void Update(float deltaTime) {
				if(mCountDownUI != null) {
					mCountDownUI.Update(true);
				}
				if(mBattleTimeRecodeUI != null) {
					mBattleTimeRecodeUI.Update(true);
				}
				mWJBackupQueue.Update(deltaTime);
				mAttackControlUI.Update();
				mBattleWuJiangControlUI.Update();
				if(mFeiContainerUI != null) {
					mFeiContainerUI.Update();
				}
				mWillDeadPrompt.Update();
				mGoodHPUI.Update();
				if(mTeamWuJiangUIs != null) {
					for(int i = 0; i < mTeamWuJiangUIs.Length;i++) {
						if(mTeamWuJiangUIs[i] != null) {
							mTeamWuJiangUIs[i].Update();
						}
					}
				}
			}
		}

		/// <summary>
		/// 目标进入屏幕后名将头像的出现动画
		/// </summary>
		IEnumerator MingJiangModuleEnterShowAnimation() {
			// Snaps the general panel to x 162 and the fei container to x 197.2, then tweens them
			// to 0 and 35.2 over 0.25 seconds. Any old TweenPosition is destroyed immediately
			// first, so repeated triggers do not stack tweens.
			if( mState == UIModulesState.open ) {
				// 将领
				var tweenLeftObject = CommonUtils.GetGameObject( mUI2DBase, "RightCenter/RightCenter/WuJiang" );
				tweenLeftObject.transform.localPosition = new Vector3( 162, 0, 0 );
				var leftTween = tweenLeftObject.GetComponent<TweenPosition>();
				if( null != leftTween ) {
					UnityEngine.Object.DestroyImmediate( leftTween );
				}
				leftTween = tweenLeftObject.AddComponent<TweenPosition>();
				leftTween.from = new Vector3( 162, 0, 0 );
				leftTween.to = new Vector3( 0, 0, 0 );
				leftTween.style = UITweener.Style.Once;
				leftTween.duration = 0.25f;
				Keyframe[] leftAnimationCurveKeyframes = new Keyframe[2];
				leftAnimationCurveKeyframes[0] = new Keyframe( 0, 0, 0, 1 );
				leftAnimationCurveKeyframes[1] = new Keyframe( 1, 1, 1, 0 );
				leftTween.animationCurve = new AnimationCurve( leftAnimationCurveKeyframes );
				// 飞
				var feiTweenObject = CommonUtils.GetGameObject( mUI2DBase, "RightCenter/RightCenter/FeiContainer" );
				feiTweenObject.transform.localPosition = new Vector3( 197.2f, 0f, 0 );
				var feiTween = feiTweenObject.GetComponent<TweenPosition>();
				if( null != feiTween ) {
					UnityEngine.Object.DestroyImmediate( feiTween );
				}
				feiTween = feiTweenObject.AddComponent<TweenPosition>();
				feiTween.from = new Vector3( 197.2f, 27, 0 );
				feiTween.to = new Vector3( 35.2f, 27, 0 );
				feiTween.style = UITweener.Style.Once;
				feiTween.duration = 0.25f;
				feiTween.animationCurve = new AnimationCurve( leftAnimationCurveKeyframes );
				// Real-time waiting ignores time scale, so the tweens are cleaned up even if the
				// game is paused.
				yield return new WaitForSecondsRealtime( 0.25f );
				UnityEngine.Object.DestroyImmediate( leftTween );
				UnityEngine.Object.DestroyImmediate( feiTween );
			}
		}
		/// <summary>
		/// Bound with delay 0 through UIButtonDelayMgr. It opens the skill detail module with the
		/// whole general array.
		/// </summary>
		private void JiNengXiangXiBtnOnClick(GameObject obj) {
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JiNengXiangXiUI>().Open(mNonPersistenLogicMember.wjs);
		}
	}
}
