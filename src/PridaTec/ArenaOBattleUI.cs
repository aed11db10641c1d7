/*
 * Builds and runs the arena battle HUD: Open creates a 2D UI and wraps its child objects (pause
 * button, countdown, backup queue, 321 intro, score, kill display, WuJiang controls and energy
 * label) in a NonPersistenLogicMember that exists only while the UI is open. Close tears that
 * holder down again. Update forwards each registered tick to the holder, which refreshes every
 * widget and the energy text. BeginBattle switches the widgets between the paused pre-fight layout
 * and the running fight. Event handling shows or hides the backup queue when the surrender UI
 * opens or closes. Every public action except PreLoadUI and RefreshWuJiang returns early unless
 * the state is open.
 */
using UnityEngine;
using System;

namespace PridaTec
{
	public class ArenaOBattleUI : BaseUI
	{	
		/// <summary>
		/// Name handed to UIManager.Create2DUI to build this UI's prefab.
		/// </summary>
		private string mUIName = "ArenaOBattleUI";
		/// <summary>
		/// Child paths below are resolved against the 2D UI's root transform when Open wraps each
		/// widget.
		/// </summary>
		private string mPause = "LeftUp/PauseBtn";
		private string mBiFen = "LeftUp/BiFen";
		private string mCountDown = "CountDown";
		/// <summary>
		/// Parent of the WuJiang bar; BeginBattle slides and fades this node, not the inner WuJiang
		/// node.
		/// </summary>
		private string mWuJiangUIRoot = "WuJiangUI/WuJiangUI";
		private string mWuJiangUI = "WuJiangUI/WuJiangUI/WuJiang";
		private string mFeiYong = "WuJiangUI/WuJiangUI/Total/Value";

		private string m321FightName = "321Fight/321Fight";

		private string mWuJiangBackup = "Backup/Backup";
		private string mArenaKillUI = "ArenaKillUI/ArenaKillUI";

		/// <summary>
		/// Holds every widget built by one Open call, so that Close can drop them all together and
		/// the next Open starts from fresh objects.
		/// </summary>
		public class NonPersistenLogicMember
		{
			public WuJiang[] wjs = null;

			public PauseBtn				mPauseBtn = null;
			public BattleCountDownUI	mCountDownUI = null;
			public WuJiangBackupQueue	mWJBackupQueue = null;
			public ThreeTwoOneFightUI	m321FightUI = null;
			public ArenaBiFen			mBiFen = null;
			public ArenaKillUI			mArenaKillUI = null;
			public BattleWuJiangControlUI mBattleWuJiangControlUI=null;

			public UILabel mFeiYongValue = null;

			/// <summary>
			/// Tears down the pause button, countdown, backup queue, score and WuJiang controls,
			/// nulling each one so a second call does nothing.
			/// </summary>
			public void Destroy()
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
				if (mBiFen != null)
				{
					mBiFen.Destory();
					mBiFen = null;
				}
				if(mBattleWuJiangControlUI!=null)
				{
					mBattleWuJiangControlUI.Destory();
					mBattleWuJiangControlUI=null;
				}
				wjs = null;
			}

			/// <summary>
			/// Every member used here is assigned in Open before RegistUpdate, so this runs only
			/// after the holder is fully built.
			/// </summary>
			public void Update(float deltaTime)
			{
				mCountDownUI.Update(true);
				m321FightUI.Update(deltaTime);
				mWJBackupQueue.Update(deltaTime);
				mBattleWuJiangControlUI.Update();
				mBiFen.Update();
				mArenaKillUI.Update();

				// Shows the main player's energy as truncated current over max, e.g. 7.8 of 10
				// renders as "7/10".
				mFeiYongValue.text = string.Format("{0}/{1}", (int)PlayState.mainPlayer.Attribute.mCurEnergy, PlayState.mainPlayer.Attribute.mMaxEnergy);
			}
		}
		/// <summary>
		/// Null while closed; set by Open and cleared by Close.
		/// </summary>
		public NonPersistenLogicMember mNonPersistenLogicMember = null;

		/// <summary>
		/// Created in Init and cleared in UnInit, so Open and Close must fall between those two
		/// calls.
		/// </summary>
		private EventReceiver mEventReceiver=null;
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
		/// Calling this while already open does nothing, so widgets are never built twice.
		/// </summary>
		public void Open(WuJiang[] wjs)
		{
			if(mState == UIModulesState.open)
				return;

			mNonPersistenLogicMember = new NonPersistenLogicMember();
			
			// Depth level 1000 with default scene interaction; the returned mUI2DBase is the root
			// for every later child lookup.
			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

			mNonPersistenLogicMember.wjs = wjs;

			//创建挂件
			mNonPersistenLogicMember.mPauseBtn = new PauseBtn(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPause).gameObject, false);
			// The countdown starts paused at the arena's maximum time; BeginBattle(true) later
			// switches it to Normal.
			mNonPersistenLogicMember.mCountDownUI = new BattleCountDownUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCountDown).gameObject, BattleCountDownUI.CountDownState.Pause, Singleton<ArenaProperty>.GetSingleton().ArenaMaxTime, false);;
			mNonPersistenLogicMember.mWJBackupQueue = new WuJiangBackupQueue(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWuJiangBackup).gameObject, wjs, BattleType.BTTYPE_ARENA_O);
			mNonPersistenLogicMember.m321FightUI = new ThreeTwoOneFightUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, m321FightName).gameObject);
			mNonPersistenLogicMember.mBiFen = new ArenaBiFen(this, mUI2DBase.GameObject.transform.FindChild(mBiFen).gameObject);
			mNonPersistenLogicMember.mFeiYongValue = mUI2DBase.FindChild(mFeiYong).gameObject.GetComponent<UILabel>();



			// Registers a callback at ArenaMaxTime minus mJiHuoNoLimitTime (for example 180 - 30 =
			// 150) that posts EN_Battle_LastTime to mark the final stretch of the match.
			mNonPersistenLogicMember.mCountDownUI.mCountDown.mCountDown.AddTimeEvent(
				Singleton<ArenaProperty>.GetSingleton().ArenaMaxTime - Singleton<FightCfg>.GetSingleton().mJiHuoNoLimitTime,
				delegate(float time)
				{
					Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_LastTime));	
				}
			);

			// Registered through AddComponent, which is how RefreshWuJiang and BeginBattle later
			// fetch it with GetComponent; it shares the backup queue built above.
			mNonPersistenLogicMember.mBattleWuJiangControlUI = AddComponent<BattleWuJiangControlUI>(new BattleWuJiangControlUI(this,mUI2DBase.FindChild(mWuJiangUI).gameObject, mNonPersistenLogicMember.wjs, mNonPersistenLogicMember.mWJBackupQueue, true, BattleType.BTTYPE_ARENA_O));
			mNonPersistenLogicMember.mArenaKillUI = new ArenaKillUI(this,mUI2DBase.FindChild(mArenaKillUI).gameObject);

			//打开功能界面
			mUI2DBase.Show("");
			// State becomes open before RegistUpdate, after every widget exists, because Update
			// dereferences all of them.
			mState = UIModulesState.open;
			
			RegistUpdate();

			// These registrations are undone in Close, and OnEvent still checks the state because
			// an event can arrive after the UI has closed.
			mEventReceiver.RegisterEvent(EEventName.EN_OPEN_BATTLE_TOUXIANG_UI);
			mEventReceiver.RegisterEvent(EEventName.EN_CLOSE_BATTLE_TOUXIANG_UI);
		}

		/// <summary>
		/// Update is unregistered first, so no tick reaches the holder after it has been destroyed
		/// and nulled.
		/// </summary>
		public override void Close()
		{
			if(mState == UIModulesState.open)
			{
				//反注册
				UnRegistUpdate();

				//销毁功能对象
				mNonPersistenLogicMember.Destroy();
				mNonPersistenLogicMember = null;
				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
				
				mEventReceiver.UnregisterEvent(EEventName.EN_OPEN_BATTLE_TOUXIANG_UI);
				mEventReceiver.UnregisterEvent(EEventName.EN_CLOSE_BATTLE_TOUXIANG_UI);

				mState = UIModulesState.close;
			}
			
		}

		/// <summary>
		/// Always returns true; both events are ignored unless the UI is open.
		/// </summary>
		bool OnEvent(Event evt)
		{
			if(evt.GetName() == EEventName.EN_OPEN_BATTLE_TOUXIANG_UI)
			{
				if(mState != UIModulesState.open)
					return true;

				// Only a backup queue marked open is shown, and its alpha tween replays from the
				// start so it fades in each time.
				if(mNonPersistenLogicMember.mWJBackupQueue.mIsOpen)
				{
					mNonPersistenLogicMember.mWJBackupQueue.mRoot.GetComponent<TweenAlpha>().enabled=true;
					mNonPersistenLogicMember.mWJBackupQueue.mRoot.GetComponent<TweenAlpha>().ResetToBeginning();
					mNonPersistenLogicMember.mWJBackupQueue.mRoot.GetComponent<TweenAlpha>().PlayForward();
					mNonPersistenLogicMember.mWJBackupQueue.mRoot.SetActive(true);
				}
			}
			else if(evt.GetName()==EEventName.EN_CLOSE_BATTLE_TOUXIANG_UI)
			{
				if(mState!=UIModulesState.open)
					return true;

				mNonPersistenLogicMember.mWJBackupQueue.mRoot.SetActive(false);
			}
			
			return true;

		}

		public override void Update(float deltaTime)
		{
			mNonPersistenLogicMember.Update(deltaTime);
		}

		/// <summary>
		/// Pairs WuJiang slot i with wjs[i], so wjs must have at least as many entries as
		/// mBattleWuJiangUI.
		/// </summary>
		public void RefreshWuJiang()
		{
			BattleWuJiangControlUI wjcui = GetComponent<BattleWuJiangControlUI>();

			for(int i = 0; i < wjcui.mBattleWuJiangUI.Length; ++i)
			{
				wjcui.mBattleWuJiangUI[i].ShowDragDownPrompt(false);
				wjcui.mBattleWuJiangUI[i].RefreshWJ(mNonPersistenLogicMember.wjs[i]);
			}
		}

		/// <summary>
		/// true starts the fight (countdown runs, WuJiang bar slides in); false returns to the
		/// paused layout and resets the tweens.
		/// </summary>
		public void BeginBattle(bool begin)
		{
			if(mState != UIModulesState.open)
				return;
			
			if(begin)
			{
				mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Normal;

				// The backup queue's fade is enabled only if its root is already visible.
				if(mNonPersistenLogicMember.mWJBackupQueue.mRoot.activeSelf)
				{
					mNonPersistenLogicMember.mWJBackupQueue.mRoot.GetComponent<TweenAlpha>().enabled = true;
				}
				
				
				Component wuJiangUIRoot = mUI2DBase.FindChild(mWuJiangUIRoot);
				CommonUtils.VisableIconByAlpha(wuJiangUIRoot.gameObject.GetComponent<UIWidget>(),true);
				
				// The tween rises from 157 units below the bar's current spot to that spot, e.g.
				// localPosition (0,-300) animates from (0,-457) to (0,-300).
				TweenPosition tp =wuJiangUIRoot.gameObject.GetComponent<TweenPosition>();
				tp.to = tp.transform.localPosition;
				tp.from = tp.transform.localPosition + new Vector3(0.0f, -157.0f);
				tp.enabled=true;

				mNonPersistenLogicMember.mWJBackupQueue.BeginFight(begin);

				BattleWuJiangControlUI wjcui = GetComponent<BattleWuJiangControlUI>();
				for(int i = 0; i < wjcui.mBattleWuJiangUI.Length; ++i)
				{
					wjcui.mBattleWuJiangUI[i].mIsCanShowEnergyParticle=false;
				}
			}
			else
			{

				// Reverse play followed by ResetToBeginning leaves each tween at its start pose
				// for the next BeginBattle(true).
				mNonPersistenLogicMember.mCountDownUI.State=BattleCountDownUI.CountDownState.Pause;

				Component wuJiangUIRoot = mUI2DBase.FindChild(mWuJiangUIRoot);				
				
				wuJiangUIRoot.gameObject.GetComponent<TweenPosition>().PlayReverse();
				wuJiangUIRoot.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
				
				mNonPersistenLogicMember.mWJBackupQueue.mRoot.GetComponent<TweenAlpha>().PlayReverse();
				mNonPersistenLogicMember.mWJBackupQueue.mRoot.GetComponent<TweenAlpha>().ResetToBeginning();
				mNonPersistenLogicMember.mWJBackupQueue.BeginFight(begin);

				BattleWuJiangControlUI wjcui = GetComponent<BattleWuJiangControlUI>();
				for(int i = 0; i < wjcui.mBattleWuJiangUI.Length; ++i)
				{
					wjcui.mBattleWuJiangUI[i].ShowDragUPPrompt(false);
					wjcui.mBattleWuJiangUI[i].ShowDragDownPrompt(false);
					wjcui.mBattleWuJiangUI[i].mIsCanShowEnergyParticle=false;
				}
				
				// Clears any energy-cost prompts still on screen.
				Singleton<EnergyConsumePrompt>.GetSingleton().RetriveAll();
			}
		}

		public void PreLoadUI()
		{
			// Queues four sounds, Other/MultiKill_2 through Other/MultiKill_5, for preloading.
			for(int nIndex = 2; nIndex <= 5; ++nIndex)
			{
				Singleton<SoundPreLoadManager>.GetSingleton().AddOtherPreLoadSound(string.Format("Other/MultiKill_{0}", nIndex));
			}
		}

		/// <summary>
		/// Restarts the 321 intro with a 1.0 argument; does nothing when the UI is closed or the
		/// intro widget is absent.
		/// </summary>
		public void Play321()
		{
			if(mState != UIModulesState.open)
				return;

			if (mNonPersistenLogicMember.m321FightUI != null)
			{
				mNonPersistenLogicMember.m321FightUI.ResetAndPlay(1.0f);
			}
		}

		/// <summary>
		/// Forwards both kill counts and a world position to the score widget; ignored while
		/// closed.
		/// </summary>
		public void SetScore(int myKill, int matchKill, Vector3 pos)
		{
			if(mState != UIModulesState.open)
				return;
			
			mNonPersistenLogicMember.mBiFen.ChangeScore(myKill, matchKill, pos);
		}
	}
}
