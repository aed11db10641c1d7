/*
 * Drives the arena main screen and its score-to-box progress bar. Open builds the 2D UI, binds the
 * buttons, registers red points, asks the server for fresh arena player data and fills labels from
 * PlayState's arena info through Refresh. Server replies arrive as EN_Battle_ActProto events; a
 * player data update triggers Refresh and RefreshJFPrize, which animates the score from the last
 * battle into a progress bar with tick marks and particle effects. Per-open objects and counters
 * live in a nested holder that Open creates and Close destroys, while the last shown score is
 * static so it survives between opens. Init must run before Open, because Open and Close use the
 * event receiver that Init creates.
 */
using NetProto;
using ProtoBuf;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
	public class ArenaMainUI : BaseUI
	{
		/// <summary>
		/// Holds every reference and counter that is valid only while the screen is open. Open
		/// creates a new instance, and Close calls Destroy and then drops it. Code that touches it
		/// therefore has to run only while mState is open.
		/// </summary>
		private class NonPersistenLogicMember
		{
			public UILabel mJiangBei;

			public UILabel mDuanWeiName;

			public UILabel mShengLvName;

			/// <summary>
			/// Found lazily by RefreshJFPrize. Update advances the countdown only while this label
			/// exists and is active.
			/// </summary>
			public UILabel mRestoreTimeLabel;

			/// <summary>
			/// Whole seconds left until the next box restore, as last computed by Update and used
			/// to format the countdown text.
			/// </summary>
			public int mRestoreTime;

			/// <summary>
			/// Seconds that Update waits, once the countdown reaches zero, before it sends another
			/// data-update request. RefreshJFPrize resets it to 0, so the next zero sends a request
			/// at once.
			/// </summary>
			public float mRestoreSendTime;

			public UITexture mDuanWeiIcon;

			public NGUIParticle mParticle;

			public NGUIParticle mGoBaoXiang;

			public NGUIParticle mGetEffect;

			public NGUIParticle mFullEffect;

			public Animator mAnimator;

			/// <summary>
			/// Running score shown on the bar while each animated item adds one point.
			/// RefreshJFPrize seeds it with the score before the last battle.
			/// </summary>
			public int mTempJinDu;

			/// <summary>
			/// Tick objects on the progress bar. Entries 0 to 4 are the bar's existing children;
			/// SetShuXian appends any further clones. Destroy detaches and destroys every entry.
			/// </summary>
			public List<GameObject> mListShuXian = new List<GameObject>();

			public GameObject mBaoXiangObj;

			/// <summary>
			/// Set by Open. Close copies it before the holder is dropped and uses it to decide
			/// whether to reactivate ArenaEnter's root object.
			/// </summary>
			public bool mHelpShowArenaEnter;

			/// <summary>
			/// Returns pooled particle instances, deletes the box model, destroys the ticks and
			/// resets the running score. mGetEffect and mFullEffect are null-checked because only
			/// RefreshJFPrize assigns them, and it may not have run during this open.
			/// </summary>
			public void Destroy()
			{
				// mParticle comes from the find-match button's effect child, which Open looks up.
				if (this.mParticle.mInstance != null)
				{
					Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(this.mParticle.mInstance, false);
					this.mParticle.UnHandleMatche();
				}
				if (this.mGetEffect != null && this.mGetEffect.mInstance != null)
				{
					Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(this.mGetEffect.mInstance, false);
					this.mGetEffect.UnHandleMatche();
				}
				if (this.mFullEffect != null && this.mFullEffect.mInstance != null)
				{
					Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(this.mFullEffect.mInstance, false);
					this.mFullEffect.UnHandleMatche();
				}
				if (this.mGoBaoXiang != null)
				{
					this.mGoBaoXiang.HandleDelete();
					this.mGoBaoXiang = null;
					this.mAnimator = null;
				}
				for (int i = 0; i < this.mListShuXian.Count; i++)
				{
					// Detaching first takes each tick out of the bar's hierarchy before it is
					// destroyed.
					this.mListShuXian[i].transform.parent = null;
					UnityEngine.Object.DestroyImmediate(this.mListShuXian[i]);
				}
				this.mListShuXian.Clear();
				this.mTempJinDu = 0;
			}
		}

		public const string mFindPlayerBtn = "FindMatchPlayerBtn";

		public const string mFindPlayerBtnEff = "FindMatchPlayerBtn/Effect";

		public const string mEmBtn = "ButtomButton/EmBattleBtn";

		public const string mRankBtn = "ButtomButton/RankBtn";

		public const string mBattleReportBtn = "ButtomButton/BattleReportBtn";

		public const string mJiaoXueBtn = "ButtomButton/JiaoXueBtn";

		public const string mShopBtn = "ButtomButton/ShopBtn";

		public const string mShopBtnTiShi = "ButtomButton/ShopBtn/TiShi";

		public const string mHeroBtn = "ButtomButton/HeroBtn";

		public const string mHeroBtnTiShi = "ButtomButton/HeroBtn/TiShi";

		public const string mDelayLoadTex1 = "ArenaStage/LeftTex";

		public const string mDelayLoadTex2 = "ArenaStage/RightTex";

		public const string mEmBtnTiShi = "ButtomButton/EmBattleBtn/TiShi";

		private string mUIName = "ArenaMainUI";

		private string mJiangBei = "JiangBei/Label";

		private string mJiangBeiChangeUp = "JiangBei/JiangBeiChangeUp";

		private string mJiangBeiChangeDown = "JiangBei/JiangBeiChangeDown";

		private string mDuanWeiName = "ArenaStage/Title";

		private string mShengLv = "ArenaStage/ShengLv";

		private string mDuanWeiNameIcon = "ArenaStage/StageMainIcon";

		private string mAwardBtn = "ButtomButton/AwardBtn";

		private string mAwardTiShi = "ButtomButton/AwardBtn/TiShi";

		private string mJiaoXueTiShi = "ButtomButton/JiaoXueBtn/TiShi";

		private string mNextStageName = "JiangBei/NextStage/Label";

		private string mNextStageJB = "JiangBei/NextStage/Num";

		private string mNextStage = "JiangBei/NextStage";

		public const string mJFPrizeRoot = "JiFenAward";

		public const string mBaoXiang = "BaoXiang";

		public const string mBaoXiangCount = "BaoXiangCount";

		public const string mJinDu = "JinDu";

		public const string mJinDuLabel = "JinDu/Label";

		private string mExp = "Exp";

		public const string OpenDuanwei = "OpenDuanwei";

		public const string SysName = "SysName";

		public const string SysIcon = "SysIcon";

		public const string Par = "Particle";

		public const string mSysOpen = "SysOpenTishi";

		public const string mGetEffect = "GetEffect";

		public const string mFullEffect = "FullEffect";

		/// <summary>
		/// Area in local UI units from which RefreshJFPrize picks a random waypoint for each
		/// animated item. Built from x, y, width and height, it spans x -461.4 to -371.4 and y 0 to
		/// 143.
		/// </summary>
		public static Rect mRect = new Rect(-461.4f, 0f, 90f, 143f);

		public const string mBaoXiangModelName = "CBX_03";

		/// <summary>
		/// Static so the previously shown score persists across Close and Open. A value of 0 means
		/// it has not been seeded, and Open seeds it from mJJCScore. The first SetJiangBei then
		/// sees no difference and plays no change animation.
		/// </summary>
		private static int mLastBeiCount = 0;

		private EventReceiver mEventReceiver;

		private ArenaMainUI.NonPersistenLogicMember mNonPersistenLogicMember;

		/// <summary>
		/// Test-mode cursor. curWJIndex is the configuration key under test, curWJJob is the
		/// formation slot it occupies and curWJTestCnt counts runs with the current key. listWJ is
		/// scratch space for the other keys.
		/// </summary>
		private int curWJIndex = 1;

		private int curWJJob = 1;

		private int curWJTestCnt = 0;

		private List<int> listWJ = new List<int>();

		/// <summary>
		/// Registers only the events this module needs while closed. Open adds EN_Battle_ActProto
		/// and EN_MapLoadFinish, and Close removes them.
		/// </summary>
		public override void Init()
		{
			this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
			this.mEventReceiver.RegisterEvent(EEventName.EN_ENTER_DATING_FINISH);
			this.mEventReceiver.RegisterEvent(EEventName.EN_CLOSE_ARENAMAIN_UI);
			this.mState = UIModulesState.init;
		}

		/// <summary>
		/// Also unregisters EN_MapLoadFinish, which Open registers.
		/// </summary>
		public override void UnInit()
		{
			this.mEventReceiver.UnregisterEvent(EEventName.EN_ENTER_DATING_FINISH);
			this.mEventReceiver.UnregisterEvent(EEventName.EN_CLOSE_ARENAMAIN_UI);
			this.mEventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);
			this.mEventReceiver = null;
			this.mState = UIModulesState.unInit;
		}

		/// <summary>
		/// Returns early when already open; otherwise it builds the UI and wires everything. The
		/// helpShowArenaEnter flag passes to Close, which may reactivate ArenaEnter's root object.
		/// </summary>
		public void Open(bool helpShowArenaEnter = false)
		{
			if (this.mState == UIModulesState.open)
			{
				return;
			}
			// A fresh holder for each open, so nothing from an earlier open is reused.
			this.mNonPersistenLogicMember = new ArenaMainUI.NonPersistenLogicMember();
			this.mNonPersistenLogicMember.mHelpShowArenaEnter = helpShowArenaEnter;
			this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
			this.mNonPersistenLogicMember.mJiangBei = this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mJiangBei);
			this.mNonPersistenLogicMember.mDuanWeiName = this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mDuanWeiName);
			this.mNonPersistenLogicMember.mShengLvName = this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mShengLv);
			this.mNonPersistenLogicMember.mDuanWeiIcon = this.mUI2DBase.GetComponent<UITexture>(this.mUI2DBase.GameObject.transform, this.mDuanWeiNameIcon);
			this.mNonPersistenLogicMember.mParticle = this.mUI2DBase.GetComponent<NGUIParticle>(this.mUI2DBase.GameObject.transform, "FindMatchPlayerBtn/Effect");
			// Every button is bound through UIButtonDelayMgr with the same arguments, each to its
			// own click handler.
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, "FindMatchPlayerBtn").gameObject, 1, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.OnClickFindPlayer)
			}, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, "ButtomButton/EmBattleBtn").gameObject, 1, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.OnClickEm)
			}, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, "ButtomButton/RankBtn").gameObject, 1, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.OnClickRankList)
			}, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, "ButtomButton/BattleReportBtn").gameObject, 1, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.OnClickBttleReport)
			}, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, "ButtomButton/AwardBtn").gameObject, 1, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.OnClickRward)
			}, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, "ButtomButton/HeroBtn").gameObject, 1, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.OnClickHero)
			}, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, "ButtomButton/ShopBtn").gameObject, 1, new UIEventListener.VoidDelegate[]
			{
				new UIEventListener.VoidDelegate(this.OnClickShop)
			}, null, null, false);
			// The stage icon closes this screen and opens ArenaStageInfoUI, whose callback reopens
			// this screen with helpShowArenaEnter false.
			UIEventListener.Get(this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, "ArenaStage/StageMainIcon").gameObject).onClick = delegate(GameObject go)
			{
				this.Close();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaStageInfoUI>().Open(delegate(GameObject obj)
				{
					this.Open(false);
				});
			};
			Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, this.mUI2DBase.GetComponent<UITexture>(this.mUI2DBase.GameObject.transform, "ArenaStage/LeftTex"), "JJC_huawen", null, 2, null);
			Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, this.mUI2DBase.GetComponent<UITexture>(this.mUI2DBase.GameObject.transform, "ArenaStage/RightTex"), "JJC_huawen", null, 2, null);
			// Seeds the static score only on first use, so a score change made while the screen
			// was closed is animated by SetJiangBei on the next open.
			if (ArenaMainUI.mLastBeiCount == 0)
			{
				ArenaMainUI.mLastBeiCount = PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJJCScore;
			}
			// Both change labels start hidden; SetJiangBei shows one of them when the score
			// differs.
			this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mJiangBeiChangeUp).gameObject.SetActive(false);
			this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mJiangBeiChangeDown).gameObject.SetActive(false);
			this.mUI2DBase.Show("");
			// Hides every other 2D UI except this one. Close undoes this with RestoreHideAll.
			Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[]
			{
				this.mUI2DBase
			});
			this.mState = UIModulesState.open;
			// The shared top bar's back button is routed to OnClickClose. Close unregisters it.
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(new UIEventListener.VoidDelegate(this.OnClickClose), StrTable.getStr(101429u, "Code.txt"), new List<PublicEnum.MoneyType>
			{
				PublicEnum.MoneyType.MT_RedDiamond,
				PublicEnum.MoneyType.MT_BlueDiamond,
				PublicEnum.MoneyType.MT_JinBi
			});
			// Server replies are handled only while the screen is open, since Close unregisters
			// this event.
			this.mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);
			Transform jiFenAwardRoot = this.mUI2DBase.GameObject.transform.FindChild("JiFenAward");
			this.mNonPersistenLogicMember.mBaoXiangObj = jiFenAwardRoot.FindChild("BaoXiang").gameObject;
			this.mNonPersistenLogicMember.mGoBaoXiang = this.mNonPersistenLogicMember.mBaoXiangObj.GetComponent<NGUIParticle>();
			// Creates the box model under the BaoXiang child, then reads its Animator and sets
			// local position and scale on the created instance.
			this.mNonPersistenLogicMember.mGoBaoXiang.HandleCreate(ArenaMainUI.mBaoXiangModelName);
			this.mNonPersistenLogicMember.mAnimator = this.mNonPersistenLogicMember.mGoBaoXiang.mInstance.GetComponent<Animator>();
			this.mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localPosition = new Vector3(-0.5f, 8.3f, 0f);
			this.mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localScale = new Vector3(25f, 25f, 25f);
			UIEventListener.Get(this.mNonPersistenLogicMember.mBaoXiangObj).onClick = new UIEventListener.VoidDelegate(this.OnClickGetBaoXiang);
			// Requests ARENA_PLAYER_DATA_UPDATE. OnEvent handles the reply, and that reply is what
			// calls RefreshJFPrize.
			MsgActProtos msgActProtos = new MsgActProtos();
			msgActProtos.act_type = eActType.AT_ARENA;
			msgActProtos.arena = new MsgArenaProto();
			msgActProtos.arena.sub_proto = MsgArenaProto.eSubProtoID.ARENA_PLAYER_DATA_UPDATE;
			Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, msgActProtos, ENetSession.ENS_C2S);
			// Each red point is bound to its tip object here and unbound in Close.
			Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPVPUIStarorBR>().RegisterGameObject(CommonUtils.GetGameObject(this.mUI2DBase, ArenaMainUI.mHeroBtnTiShi));
			Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPVPStagePrize>().RegisterGameObject(this.mUI2DBase.GameObject.transform.FindChild(this.mAwardTiShi).gameObject);
			Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPVPJiaoXue>().RegisterGameObject(this.mUI2DBase.GameObject.transform.FindChild(this.mJiaoXueTiShi).gameObject);
			Singleton<RedPointSystem>.GetSingleton().GetRedPoint<JJCZhenRongRedPoint>().RegisterGameObject(this.mUI2DBase.GameObject.transform.FindChild(ArenaMainUI.mEmBtnTiShi).gameObject);
			Singleton<RedPointSystem>.GetSingleton().GetRedPoint<JJCShopRedPoint>().RegisterGameObject(this.mUI2DBase.GameObject.transform.FindChild(ArenaMainUI.mShopBtnTiShi).gameObject);
			this.mEventReceiver.RegisterEvent(EEventName.EN_MapLoadFinish);
			this.RegistUpdate();
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OpenGamePlayUI>().Handle();
			// Refresh first fills the labels from cached player data, before the server reply
			// arrives.
			this.OpenPost();
			this.Refresh();
		}

		/// <summary>
		/// Acts only when open. The help flag is copied before the holder is destroyed and set to
		/// null, because the flag is read again near the end.
		/// </summary>
		public override void Close()
		{
			if (this.mState == UIModulesState.open)
			{
				bool mHelpShowArenaEnter = this.mNonPersistenLogicMember.mHelpShowArenaEnter;
				this.UnRegistUpdate();
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
				this.mNonPersistenLogicMember.Destroy();
				this.mNonPersistenLogicMember = null;
				this.mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
				Singleton<UIManager>.GetSingleton().RestoreHideAll();
				this.mUI2DBase = null;
				this.mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
				this.mEventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);
				this.mState = UIModulesState.close;
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPVPUIStarorBR>().UnRegisterGameObject();
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPVPStagePrize>().UnRegisterGameObject();
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPVPJiaoXue>().UnRegisterGameObject();
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<JJCZhenRongRedPoint>().UnRegisterGameObject();
				Singleton<RedPointSystem>.GetSingleton().GetRedPoint<JJCShopRedPoint>().UnRegisterGameObject();
				// Reactivates ArenaEnter's root object only when this screen was opened with the
				// help flag and that UI still has a live GameObject.
				if (mHelpShowArenaEnter && Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaEnter>().mUI2DBase != null && null != Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaEnter>().mUI2DBase.GameObject)
				{
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaEnter>().mUI2DBase.GameObject.SetActive(true);
				}
				UI2DBase.AdjustIntractiveWhitScene();
				this.ClosePost("");
			}
		}

		private void OnClickClose(GameObject obj)
		{
			this.Close();
		}

		/// <summary>
		/// Dispatches on the event name and returns true for every event.
		/// </summary>
		private bool OnEvent(Event evt)
		{
			if (evt.GetName() == EEventName.EN_Battle_ActProto)
			{
				MsgActProtos msgActProtos = evt.GetParam("info") as MsgActProtos;
				if (msgActProtos != null && msgActProtos.act_type == eActType.AT_ARENA)
				{
					// On a match start, the find button's guide step ends and the guide id is
					// stored. The find-player UI opens with the reported cost_time unless the
					// player is in IsJiaoXue mode.
					if (msgActProtos.arena.start_match != null)
					{
						GuideUI.Instance().GuideEnd(this.mUI2DBase.FindChild("FindMatchPlayerBtn").gameObject.GetInstanceID());
						PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJiaoXueGuanKaId = (int)msgActProtos.arena.start_match.guide;
						if (!PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue)
						{
							Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaFindPlayerUI>().Open((int)msgActProtos.arena.start_match.cost_time, msgActProtos.act_type);
						}
					}
					// client_user_data carries a client-chosen value back in the reply.
					// OPEN_BATTLE_REPORT refreshes the battle report from the cached record.
					if (msgActProtos.arena.pl_act_data != null && msgActProtos.arena.pl_act_data.client_user_data != null)
					{
						eArenaClientAction value = (eArenaClientAction)msgActProtos.arena.pl_act_data.client_user_data.value;
						if (value == eArenaClientAction.OPEN_BATTLE_REPORT)
						{
							Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleReport>().Refresh(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mArenaRecord, 0);
						}
					}
					// On a data update, the box state is redrawn. The stage-up display runs once
					// per rise because mPreStage is raised to mCurStage right after PlayStageUp
					// reads both.
					if (msgActProtos.arena.sub_proto == MsgArenaProto.eSubProtoID.ARENA_PLAYER_DATA_UPDATE)
					{
						GuideUI.Instance().GuideEnd(this.mNonPersistenLogicMember.mBaoXiangObj.GetInstanceID());
						this.Refresh();
						this.RefreshJFPrize();
						if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mPreStage < PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage)
						{
							this.PlayStageUp(true);
							PlayState.mainPlayer.mCompleteMember.mArenaInfo.mPreStage = PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage;
						}
					}
				}
			}
			else if (evt.GetName() == EEventName.EN_ENTER_DATING_FINISH)
			{
				// Handles the return to the main city by the previous region type. From ERT_ARENA
				// the arena screens reopen, unless mLeiXing is Diffrent. From ETR_OFFLINE_ARENA,
				// ArenaEnter and the ranking PVP UI open. Any other return to the main city just
				// requests fresh arena data.
				PublicEnum.ERegionType regionType = Region.getRegionType(PlayState.regionResId);
				PublicEnum.ERegionType preRegionType = Region.getRegionType(PlayState.preRegionResId);
				if (regionType == PublicEnum.ERegionType.ERT_MainCity && preRegionType == PublicEnum.ERegionType.ERT_ARENA && BattlefieldMatchUI.mLeiXing != LoadingUI.DuoQiLeiXing.Diffrent)
				{
					// Outside IsJiaoXue, ArenaEnter opens and then this screen with the help flag
					// set. In IsJiaoXue but not IsFBJiaoXue, the leisure and JJCJiaoXueMainUI
					// screens open instead. With both set, nothing opens.
					if (!PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue)
					{
						Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaEnter>().Open(false);
						this.Open(true);
					}
					else if (!PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsFBJiaoXue)
					{
						Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaEnter>().Open(false);
						Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaLeisureMode>().Open(true);
						Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JJCJiaoXueMainUI>().Open(null);
					}
				}
				else if (regionType == PublicEnum.ERegionType.ERT_MainCity && preRegionType == PublicEnum.ERegionType.ETR_OFFLINE_ARENA && BattlefieldMatchUI.mLeiXing != LoadingUI.DuoQiLeiXing.Diffrent)
				{
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaEnter>().Open(true);
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JJCPaiMingPVPUI>().Open();
				}
				else if (regionType == PublicEnum.ERegionType.ERT_MainCity)
				{
					MsgActProtos msgActProtos = new MsgActProtos();
					msgActProtos.act_type = eActType.AT_ARENA;
					msgActProtos.arena = new MsgArenaProto();
					msgActProtos.arena.sub_proto = MsgArenaProto.eSubProtoID.ARENA_PLAYER_DATA_UPDATE;
					Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, msgActProtos, ENetSession.ENS_C2S);
				}
			}
			else if (evt.GetName() == EEventName.EN_CLOSE_ARENAMAIN_UI)
			{
				if (this.mState == UIModulesState.open)
				{
					this.Close();
				}
			}
			else if (evt.GetName() == EEventName.EN_MapLoadFinish)
			{
				// Each finished map load runs the next test-mode iteration, which itself starts
				// another match.
				this.DoArenaTestMode();
			}
			return true;
		}

		/// <summary>
		/// Queues a DelegateArenaStageUpUI from mPreStage to mCurStage. The caller must update
		/// mPreStage only after this call, as OnEvent does.
		/// </summary>
		public void PlayStageUp(bool isPlay)
		{
			Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(8);
			if (isPlay)
			{
				DelegateArenaStageUpUI c = new DelegateArenaStageUpUI(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mPreStage, PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage, null, null);
				Singleton<DelegateOpenUIMgr>.GetSingleton().Open(c);
			}
		}

		/// <summary>
		/// Reads the stored id from the player variable ArenaPreTiShiId, treating an empty string
		/// as 0, and 0 hides the panel. Otherwise it fills the icon, the name and one status text.
		/// The checks run in this order: condition reached, then arena stage, then victories still
		/// needed, then level. For example, victoryCount 10 with mWinCount 7 formats 3.
		/// </summary>
		private void RefreshOpenTiShi(bool isPlayAni = false)
		{
			string playerVaris = PlayState.mainPlayer.GetPlayerVaris("ArenaPreTiShiId");
			int preTiShiId = Convert.ToInt32((playerVaris == "") ? "0" : playerVaris);
			Transform trans = this.mUI2DBase.GameObject.transform.FindChild("SysOpenTishi");
			if (preTiShiId == 0)
			{
				trans.gameObject.SetActive(false);
				return;
			}
			UIEventListener.Get(trans.gameObject).onClick = new UIEventListener.VoidDelegate(this.SysOpenClick);
			trans.gameObject.GetComponent<UISprite>().ResetAndUpdateAnchors();
			UpcomingList upcomingList = Singleton<UpcomingListkMrg>.GetSingleton().GstSysOpenParm(preTiShiId);
			OpeningCondition openingConditionById = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(upcomingList.Opnelevel);
			trans.gameObject.SetActive(true);
			// After the icon loads, its width is adjusted to the resource while the texture keeps
			// its current height.
			Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, trans.FindChild("SysIcon").GetComponent<UITexture>(), upcomingList.uiIcon, null, 2, delegate(UITexture tex)
			{
				CommonUtils.AdjustSizeByResoruce(tex, 0, tex.height);
			});
			trans.FindChild("SysName").GetComponent<UILabel>().text = upcomingList.SysName;
			if (CommonUtils.ReachCondition(openingConditionById, true))
			{
				trans.FindChild("OpenDuanwei").GetComponent<UILabel>().text = StrTable.getStr(100260u, "Code.txt");
			}
			else if (openingConditionById.arenaStage != 0)
			{
				trans.FindChild("OpenDuanwei").GetComponent<UILabel>().text = string.Format(StrTable.getStr(100261u, "Code.txt"), Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageName(openingConditionById.arenaStage));
			}
			else if (openingConditionById.victoryCount != 0)
			{
				trans.FindChild("OpenDuanwei").GetComponent<UILabel>().text = string.Format(StrTable.getStr(100262u, "Code.txt"), openingConditionById.victoryCount - PlayState.mainPlayer.mCompleteMember.mArenaInfo.mWinCount);
			}
			else if (openingConditionById.levelCondition != 0)
			{
				trans.FindChild("OpenDuanwei").GetComponent<UILabel>().text = string.Format(StrTable.getStr(100263u, "Code.txt"), openingConditionById.levelCondition);
			}
			// With animation, any existing particle is deleted and the panel slides in, rotates
			// and scales. The particle is recreated when the rotation tween finishes. Without
			// animation, the particle is only created if missing.
			if (isPlayAni)
			{
				if (trans.FindChild("Particle").GetComponent<NGUIParticle>().mInstance != null)
				{
					trans.FindChild("Particle").GetComponent<NGUIParticle>().HandleDelete();
				}
				TweenPosition positionTween = trans.gameObject.GetComponent<TweenPosition>();
				positionTween.enabled = true;
				positionTween.to = trans.localPosition;
				// The slide starts at x 0 on the panel's own y and ends at its current position. A
				// panel at (120, -40, 0) moves from (0, -40, 0) to (120, -40, 0).
				positionTween.from = new Vector3(0f, positionTween.to.y, 0f);
				positionTween.ResetToBeginning();
				positionTween.PlayForward();
				TweenRotation rotationTween = trans.gameObject.GetComponent<TweenRotation>();
				rotationTween.enabled = true;
				rotationTween.ResetToBeginning();
				rotationTween.PlayForward();
				rotationTween.SetOnFinished(delegate()
				{
					if (trans.FindChild("Particle").GetComponent<NGUIParticle>().mInstance == null)
					{
						trans.FindChild("Particle").GetComponent<NGUIParticle>().HandleCreate(null);
					}
				});
				TweenScale scaleTween = trans.gameObject.GetComponent<TweenScale>();
				scaleTween.enabled = true;
				scaleTween.ResetToBeginning();
				scaleTween.PlayForward();
			}
			else if (trans.FindChild("Particle").GetComponent<NGUIParticle>().mInstance == null)
			{
				trans.FindChild("Particle").GetComponent<NGUIParticle>().HandleCreate(null);
			}
		}

		/// <summary>
		/// Runs only while mTestModeBegin is set, which OnClickFindPlayer does when
		/// GameCfg.ArenaTestMode is on. Each call places curWJIndex in one slot and fills the other
		/// four at random, uploads the formation and starts a match. Test mode stops when the index
		/// is no longer a key of WuJiangPropertyCfgListMine.
		/// </summary>
		private void DoArenaTestMode()
		{
			if (!PlayState.mainPlayer.mCompleteMember.mArenaInfo.mTestModeBegin)
			{
				return;
			}
			// After 200 runs with one key, the index moves to the next integer key and the count
			// restarts.
			if (this.curWJTestCnt >= 200)
			{
				this.curWJIndex++;
				this.curWJTestCnt = 0;
			}
			if (!Singleton<WuJiangPropertyCfgMgr>.GetSingleton().WuJiangPropertyCfgListMine.ContainsKey((uint)this.curWJIndex))
			{
				PlayState.mainPlayer.mCompleteMember.mArenaInfo.mTestModeBegin = false;
				return;
			}
			// Slot is count / 40 + 1, so runs 0 to 39 use slot 1 and runs 160 to 199 use slot 5,
			// spreading the 200 runs evenly across the five slots.
			this.curWJJob = this.curWJTestCnt / 40 + 1;
			PlayState.mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[this.curWJJob] = this.curWJIndex;
			this.listWJ.Clear();
			// Collects every key except the one under test. Removing each pick below keeps the
			// four other slots distinct.
			using (Dictionary<uint, WuJiangPropertyCfg>.Enumerator enumerator = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().WuJiangPropertyCfgListMine.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<uint, WuJiangPropertyCfg> current = enumerator.Current;
					if ((int)current.Key != this.curWJIndex)
					{
						this.listWJ.Add((int)current.Key);
					}
				}
			}
			for (int i = 1; i <= 5; i++)
			{
				if (i != this.curWJJob)
				{
					int index = UnityEngine.Random.Range(0, this.listWJ.Count);
					PlayState.mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[i] = this.listWJ[index];
					this.listWJ.RemoveAt(index);
				}
			}
			PlayState.mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].UpdateToServer();
			this.OnClickFindPlayer(null);
			this.curWJTestCnt++;
		}

		/// <summary>
		/// Sends the enter-activity request and replays the click effect. Any current instance goes
		/// back to the pool before a new one is attached, so the effects do not stack.
		/// </summary>
		private void OnClickFindPlayer(GameObject obj)
		{
			MsgReqEnterAct msgReqEnterAct = new MsgReqEnterAct();
			msgReqEnterAct.act_type = eActType.AT_ARENA;
			Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2RMsgReqEnterAct, msgReqEnterAct, ENetSession.ENS_C2S);
			if (this.mNonPersistenLogicMember.mParticle.mInstance != null)
			{
				Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(this.mNonPersistenLogicMember.mParticle.mInstance, false);
				this.mNonPersistenLogicMember.mParticle.UnHandleMatche();
			}
			this.mNonPersistenLogicMember.mParticle.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_dianji", false, 0, false).ParticleGO, false);
			if (Singleton<GameCfg>.GetSingleton().ArenaTestMode)
			{
				PlayState.mainPlayer.mCompleteMember.mArenaInfo.mTestModeBegin = true;
			}
		}

		private void OnClickEm(GameObject button)
		{
			// Ends any guide step tied to this button before opening the formation UI for the
			// arena formation type.
			GuideUI.Instance().GuideEnd(button.GetInstanceID());
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1), -1, null);
		}

		private void OnClickRankList(GameObject obj)
		{
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<RankListMainUI>().OpenRanListByType(eRankType.RT_ARENA_LOCAL);
		}

		/// <summary>
		/// Sends a data-update request carrying client_user_data 0, which the reply echoes back to
		/// OnEvent, and opens the report UI at the same time.
		/// </summary>
		private void OnClickBttleReport(GameObject obj)
		{
			MsgActProtos msgActProtos = new MsgActProtos();
			msgActProtos.act_type = eActType.AT_ARENA;
			msgActProtos.arena = new MsgArenaProto();
			msgActProtos.arena.sub_proto = MsgArenaProto.eSubProtoID.ARENA_PLAYER_DATA_UPDATE;
			msgActProtos.arena.pl_act_data = new MsgArenaPlayerData();
			msgActProtos.arena.pl_act_data.client_user_data = new MsgInt();
			msgActProtos.arena.pl_act_data.client_user_data.value = 0;
			Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, msgActProtos, ENetSession.ENS_C2S);
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleReport>().Open();
		}

		private void OnClickRward(GameObject button)
		{
			GuideUI.Instance().GuideEnd(button.GetInstanceID());
			// Opens the prize UI and then refreshes it.
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaPrizeUI>().Open();
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaPrizeUI>().Refresh();
		}

		private void OnClickHero(GameObject go)
		{
			GuideUI.Instance().GuideEnd(go.GetInstanceID());
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<WuJiangRongQi>().Open();
		}

		private void OnClickShop(GameObject go)
		{
			GuideUI.Instance().GuideEnd(go.GetInstanceID());
			// The shop opens only when opening condition 18 is reached; otherwise the click just
			// ends the guide step.
			OpeningCondition openingConditionById = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(18);
			if (!CommonUtils.ReachCondition(openingConditionById.gKCondition, openingConditionById.levelCondition, openingConditionById.arenaStage, openingConditionById.victoryCount, false, 0))
			{
				return;
			}
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaShopUI>().Open();
		}

		/// <summary>
		/// Shows the old static score first. If the new score differs, it shows a signed delta
		/// label and tweens it, and writes the new value with a scale pulse once the position tween
		/// finishes. For example, 120 to 135 shows "+15". The static value updates only while the
		/// screen is open.
		/// </summary>
		public void SetJiangBei(int nJiangBei)
		{
			int beginbei = ArenaMainUI.mLastBeiCount;
			int nowbei = nJiangBei;
			if (this.mState == UIModulesState.open)
			{
				this.mNonPersistenLogicMember.mJiangBei.text = ArenaMainUI.mLastBeiCount.ToString();
				if (nJiangBei != ArenaMainUI.mLastBeiCount)
				{
					UILabel upLabel = this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mJiangBeiChangeUp);
					UILabel downLabel = this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mJiangBeiChangeDown);
					if (ArenaMainUI.mLastBeiCount > nJiangBei)
					{
						this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mJiangBeiChangeDown).gameObject.SetActive(true);
						downLabel.text = "-" + (beginbei - nowbei);
						downLabel.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
						downLabel.gameObject.GetComponent<TweenAlpha>().PlayForward();
						downLabel.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
						downLabel.gameObject.GetComponent<TweenPosition>().PlayForward();
						// nowbei is captured, so the callback writes the value from this call even
						// if a later call changes the static score.
						downLabel.gameObject.GetComponent<TweenPosition>().SetOnFinished(delegate
						{
							this.mNonPersistenLogicMember.mJiangBei.text = nowbei.ToString();
							this.mNonPersistenLogicMember.mJiangBei.gameObject.GetComponent<TweenScale>().ResetToBeginning();
							this.mNonPersistenLogicMember.mJiangBei.gameObject.GetComponent<TweenScale>().PlayForward();
						});
					}
					else
					{
						this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mJiangBeiChangeUp).gameObject.SetActive(true);
						upLabel.text = "+" + (nowbei - beginbei);
						upLabel.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
						upLabel.gameObject.GetComponent<TweenAlpha>().PlayForward();
						upLabel.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
						upLabel.gameObject.GetComponent<TweenPosition>().PlayForward();
						upLabel.gameObject.GetComponent<TweenPosition>().SetOnFinished(delegate
						{
							this.mNonPersistenLogicMember.mJiangBei.text = nowbei.ToString();
							this.mNonPersistenLogicMember.mJiangBei.gameObject.GetComponent<TweenScale>().ResetToBeginning();
							this.mNonPersistenLogicMember.mJiangBei.gameObject.GetComponent<TweenScale>().PlayForward();
						});
					}
				}
				ArenaMainUI.mLastBeiCount = nJiangBei;
			}
		}

		/// <summary>
		/// Sets the stage name, colour and icon. ArenaInfo's colour and alpha arrays are indexed by
		/// mBigTeamID - 1, so mBigTeamID counts from 1.
		/// </summary>
		public void SetArenaStage(int stage)
		{
			if (this.mState == UIModulesState.open)
			{
				ArenaStageProperty arenaStageById = Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageById(stage);
				UISprite findMatchButtonSprite = this.mUI2DBase.GameObject.transform.FindChild("FindMatchPlayerBtn").gameObject.GetComponent<UISprite>();
				this.mNonPersistenLogicMember.mDuanWeiName.text = arenaStageById.mName;
				ArenaInfo.ArenaStageColor[arenaStageById.mBigTeamID - 1].ApplyColor(this.mNonPersistenLogicMember.mDuanWeiName);
				Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, this.mNonPersistenLogicMember.mDuanWeiIcon, arenaStageById.mTeamTex, ArenaInfo.ArenaStageIconAlpha[arenaStageById.mBigTeamID - 1], 2, null);
			}
		}

		/// <summary>
		/// Win rate is truncated to a whole percent, and zero battles gives 0 instead of dividing.
		/// For example, 2 wins and 1 loss gives 66.
		/// </summary>
		public void SetShengLv(int nVictory, int nFail)
		{
			if (this.mState == UIModulesState.open)
			{
				int battleCount = nVictory + nFail;
				float winRate = 0f;
				if (battleCount != 0)
				{
					winRate = (float)nVictory / (float)battleCount;
				}
				this.mNonPersistenLogicMember.mShengLvName.text = string.Format(StrTable.getStr(100267u, "Code.txt"), (int)(winRate * 100f), nVictory, nFail);
			}
		}

		/// <summary>
		/// The slider shows mCurExp over the level's mExperience; 250 of 1000 gives 0.25. A level
		/// whose requirement is 0 shows a full bar.
		/// </summary>
		public void SetExpValue()
		{
			if (this.mState == UIModulesState.open)
			{
				Transform expRoot = this.mUI2DBase.FindChild("Exp");
				expRoot.FindChild("Label").gameObject.GetComponent<UILabel>().text = string.Format("Lv.{0}", PlayState.mainPlayer.Attribute.mLevel);
				RoleLevelUpgradeCfg roleLevelUpgradeCfg = Singleton<RoleLevelUpgradeCfgMgr>.GetSingleton().mRoleLevelUpgradeCfg[PlayState.mainPlayer.Attribute.mLevel];
				expRoot.FindChild("JinDu").gameObject.GetComponent<UISlider>().value = ((roleLevelUpgradeCfg.mExperience == 0) ? 1f : ((float)PlayState.mainPlayer.Attribute.mCurExp / (float)roleLevelUpgradeCfg.mExperience));
			}
		}

		/// <summary>
		/// Below the top stage, it shows the next stage's name and the current stage's
		/// mLevelUpScore + 1 as the score to reach; 999 shows 1000. At the top stage the panel is
		/// hidden. Then it refreshes the status panel, score, stage and win rate.
		/// </summary>
		public void Refresh()
		{
			if (this.mState == UIModulesState.open)
			{
				if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage < Singleton<ArenaStagePropertyMgr>.GetSingleton().mMaxStageId)
				{
					this.mUI2DBase.GameObject.transform.FindChild(this.mNextStage).gameObject.SetActive(true);
					ArenaStageProperty arenaStageById = Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageById(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage);
					this.mUI2DBase.GameObject.transform.FindChild(this.mNextStageJB).gameObject.GetComponent<UILabel>().text = (arenaStageById.mLevelUpScore + 1).ToString();
					this.mUI2DBase.GameObject.transform.FindChild(this.mNextStageName).gameObject.GetComponent<UILabel>().text = Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageName(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage + 1) + ":";
				}
				else
				{
					this.mUI2DBase.GameObject.transform.FindChild(this.mNextStage).gameObject.SetActive(false);
				}
				this.RefreshOpenTiShi(false);
				this.SetJiangBei(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJJCScore);
				this.SetArenaStage(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage);
				this.SetShengLv(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mWinCount, PlayState.mainPlayer.mCompleteMember.mArenaInfo.mFailCount);
			}
		}

		/// <summary>
		/// Stores the id in the player variable that RefreshOpenTiShi and SysOpenClick read, then
		/// plays the panel's entry animation.
		/// </summary>
		public void OpenSysPrePrompt(int openId)
		{
			PlayState.mainPlayer.SetPlayerVaris("ArenaPreTiShiId", Convert.ToString(openId));
			this.RefreshOpenTiShi(true);
		}

		/// <summary>
		/// Parses the stored id the same way as RefreshOpenTiShi and opens the detail UI only for a
		/// nonzero id.
		/// </summary>
		private void SysOpenClick(GameObject obj)
		{
			string playerVaris = PlayState.mainPlayer.GetPlayerVaris("ArenaPreTiShiId");
			int preTiShiId = Convert.ToInt32((playerVaris == "") ? "0" : playerVaris);
			if (preTiShiId != 0)
			{
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OpenGamePlayNewUI>().Open(preTiShiId);
			}
		}

		/// <summary>
		/// Needs mCurScore to have reached MaxJFForBaoXiang. With at least one box, it sends the
		/// open request and hides the five animated items "0" to "4" under JiFenAward. With no box,
		/// it shows a short prompt.
		/// </summary>
		public void OnClickGetBaoXiang(GameObject go)
		{
			if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurScore < Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang)
			{
				return;
			}
			if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBaoXiangCount >= 1)
			{
				CCMsgOpenCardBaoXiang cCMsgOpenCardBaoXiang = new CCMsgOpenCardBaoXiang();
				cCMsgOpenCardBaoXiang.type = 3;
				Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestOpenCardBaoXiang, cCMsgOpenCardBaoXiang, ENetSession.ENS_C2S);
				Transform jiFenAwardRoot = this.mUI2DBase.GameObject.transform.FindChild("JiFenAward");
				for (int i = 0; i < 5; i++)
				{
					jiFenAwardRoot.FindChild(i.ToString()).gameObject.SetActive(false);
				}
				return;
			}
			Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(100257u, "Code.txt"));
		}

		/// <summary>
		/// Ticks the box countdown only while the label is shown and today's count is below the
		/// daily maximum. The restore moment is mRestoreBaoXiangTime converted by
		/// CommonUtils.GetTime1970, plus mBaoXiangRecoverTime seconds. The remainder is truncated
		/// to whole seconds.
		/// </summary>
		public override void Update(float deltaTime)
		{
			if (this.mNonPersistenLogicMember.mRestoreTimeLabel != null && this.mNonPersistenLogicMember.mRestoreTimeLabel.gameObject.activeSelf)
			{
				if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mTodayBaoXiangCount < Singleton<ArenaProperty>.GetSingleton().mDailyMaxBaoXiang)
				{
					DateTime t = CommonUtils.GetTime1970(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mRestoreBaoXiangTime).AddSeconds((double)Singleton<ArenaProperty>.GetSingleton().mBaoXiangRecoverTime);
					DateTime now = CommonUtils.TimeNow;
					TimeSpan lhs = t - now;
					if (this.mNonPersistenLogicMember.mRestoreTime != lhs.TotalSeconds)
					{
						this.mNonPersistenLogicMember.mRestoreTime = (int)lhs.TotalSeconds;
						// Once the countdown reaches zero, a data request is sent, then repeated
						// about every 3 seconds until RefreshJFPrize resets the timer or the label
						// is hidden.
						if (this.mNonPersistenLogicMember.mRestoreTime <= 0)
						{
							this.mNonPersistenLogicMember.mRestoreTime = 0;
							if (this.mNonPersistenLogicMember.mRestoreSendTime <= 0f)
							{
								// deltaTime is added because it is subtracted right after, which
								// leaves 3 seconds.
								this.mNonPersistenLogicMember.mRestoreSendTime = 3f + deltaTime;
                                MsgActProtos msgActProtos = new MsgActProtos();
                                msgActProtos.act_type = eActType.AT_ARENA;
                                msgActProtos.arena = new MsgArenaProto();
                                msgActProtos.arena.sub_proto = MsgArenaProto.eSubProtoID.ARENA_PLAYER_DATA_UPDATE;
                                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, msgActProtos, ENetSession.ENS_C2S);
							}
							this.mNonPersistenLogicMember.mRestoreSendTime -= deltaTime;
						}
						// Shows hours when there is at least one hour; 3725 seconds gives 1, 2 and
						// 5. Otherwise it shows minutes and seconds; 125 gives 2 and 5.
						if (this.mNonPersistenLogicMember.mRestoreTime / 3600 != 0)
						{
							this.mNonPersistenLogicMember.mRestoreTimeLabel.text = string.Format(StrTable.getStr(100264u, "Code.txt"), this.mNonPersistenLogicMember.mRestoreTime / 3600, this.mNonPersistenLogicMember.mRestoreTime % 3600 / 60, this.mNonPersistenLogicMember.mRestoreTime % 60);
						}
						else
						{
							this.mNonPersistenLogicMember.mRestoreTimeLabel.text = string.Format(StrTable.getStr(100265u, "Code.txt"), this.mNonPersistenLogicMember.mRestoreTime / 60, this.mNonPersistenLogicMember.mRestoreTime % 60);
						}
					}
				}
			}
		}

		/// <summary>
		/// Places ticks on a 167-unit bar starting at -82.6. Tick k sits at -82.6 + k * (167 /
		/// total) and is shown only while k is below both cur and total. With total 10 and cur 4,
		/// ticks 1 to 3 sit at -65.9, -49.2 and -32.5.
		/// </summary>
		private void SetShuXian(int cur, int total)
		{
			Transform jinDuBar = this.mUI2DBase.FindChild("JiFenAward").FindChild("JinDu");
			// The first call collects the bar's five existing children "0" to "4".
			if (this.mNonPersistenLogicMember.mListShuXian.Count == 0)
			{
				for (int i = 0; i < 5; i++)
				{
					this.mNonPersistenLogicMember.mListShuXian.Add(jinDuBar.FindChild(Convert.ToString(i)).gameObject);
				}
			}
			float tickSpacing = 167f / (float)total;
			// A total needs total - 1 ticks, so clones of the first tick are added only when total
			// exceeds 6.
			if (total - 1 > this.mNonPersistenLogicMember.mListShuXian.Count)
			{
				for (int j = this.mNonPersistenLogicMember.mListShuXian.Count; j < total - 1; j++)
				{
					GameObject tick = UnityEngine.Object.Instantiate<GameObject>(this.mNonPersistenLogicMember.mListShuXian[0]);
					tick.name = j.ToString();
					CommonUtils.AddChild(jinDuBar.gameObject, tick);
					this.mNonPersistenLogicMember.mListShuXian.Add(tick);
				}
			}
			// Any tick past the needed range is hidden, which also covers ticks left over from an
			// earlier larger total.
			for (int k = 1; k <= this.mNonPersistenLogicMember.mListShuXian.Count; k++)
			{
				if (k < cur && k < total)
				{
					this.mNonPersistenLogicMember.mListShuXian[k - 1].SetActive(true);
					this.mNonPersistenLogicMember.mListShuXian[k - 1].transform.localPosition = new Vector3(-82.6f + (float)k * tickSpacing, 0f, 0f);
				}
				else
				{
					this.mNonPersistenLogicMember.mListShuXian[k - 1].SetActive(false);
				}
			}
		}

		/// <summary>
		/// Only while open. It resets the countdown send timer and finds the label and effects on
		/// first use. Then it sets the box count and countdown state, draws the bar at the score
		/// before the last battle, and animates the battle's points in one by one.
		/// </summary>
		public void RefreshJFPrize()
		{
			if (this.mState != UIModulesState.open)
			{
				return;
			}
			this.mNonPersistenLogicMember.mRestoreSendTime = 0f;
			Transform transRoot = this.mUI2DBase.GameObject.transform.FindChild("JiFenAward");
			transRoot.gameObject.SetActive(true);
			if (this.mNonPersistenLogicMember.mRestoreTimeLabel == null)
			{
				this.mNonPersistenLogicMember.mRestoreTimeLabel = transRoot.FindChild("Info").gameObject.GetComponent<UILabel>();
			}
			if (this.mNonPersistenLogicMember.mGetEffect == null)
			{
				this.mNonPersistenLogicMember.mGetEffect = transRoot.FindChild("GetEffect").gameObject.GetComponent<NGUIParticle>();
			}
			if (this.mNonPersistenLogicMember.mFullEffect == null)
			{
				this.mNonPersistenLogicMember.mFullEffect = transRoot.FindChild("FullEffect").gameObject.GetComponent<NGUIParticle>();
			}
			transRoot.FindChild("BaoXiangCount").gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100258u, "Code.txt"), PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBaoXiangCount);
			// With boxes full, the countdown is hidden. Below the daily limit, it is shown and
			// Update fills it. With the daily limit used and no box left, a fixed text is shown;
			// otherwise the label is hidden.
			if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBaoXiangCount == Singleton<ArenaProperty>.GetSingleton().mMaxBaoXiang)
			{
				this.mNonPersistenLogicMember.mRestoreTimeLabel.gameObject.SetActive(false);
			}
			else if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mTodayBaoXiangCount < Singleton<ArenaProperty>.GetSingleton().mDailyMaxBaoXiang)
			{
				this.mNonPersistenLogicMember.mRestoreTimeLabel.gameObject.SetActive(true);
			}
			else if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBaoXiangCount <= 0)
			{
				this.mNonPersistenLogicMember.mRestoreTimeLabel.gameObject.SetActive(true);
				this.mNonPersistenLogicMember.mRestoreTimeLabel.text = string.Format(StrTable.getStr(100259u, "Code.txt"), new object[0]);
			}
			else
			{
				this.mNonPersistenLogicMember.mRestoreTimeLabel.gameObject.SetActive(false);
			}
			// The bar starts at mCurScore - mCurBattleScore. For example, a score of 8 with 3 from
			// the last battle and a maximum of 10 draws 5/10, and the animation below lifts it to
			// 8/10.
			int startScore = PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurScore - PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBattleScore;
			transRoot.FindChild("JinDu").gameObject.GetComponent<UISprite>().fillAmount = (float)startScore / (float)Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang;
			transRoot.FindChild("JinDu/Label").gameObject.GetComponent<UILabel>().text = string.Format("{0}/{1}", startScore, Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang);
			this.SetShuXian(startScore, Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang);
			// The full effect is attached when the bar starts full and removed otherwise. The
			// animation can attach it again later.
			if (startScore >= Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang)
			{
				if (this.mNonPersistenLogicMember.mFullEffect.mInstance != null)
				{
					Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(this.mNonPersistenLogicMember.mFullEffect.mInstance, false);
					this.mNonPersistenLogicMember.mFullEffect.UnHandleMatche();
				}
				this.mNonPersistenLogicMember.mFullEffect.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_jindutiao_02", false, 0, false).ParticleGO, false);
			}
			else if (this.mNonPersistenLogicMember.mFullEffect.mInstance != null)
			{
				Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(this.mNonPersistenLogicMember.mFullEffect.mInstance, false);
				this.mNonPersistenLogicMember.mFullEffect.UnHandleMatche();
			}
			if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBattleScore > 0)
			{
				// At most five items animate, one per point of the last battle, and each uses
				// child "0" to "4" under JiFenAward.
				this.mNonPersistenLogicMember.mTempJinDu = startScore;
				for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBattleScore; i++)
				{
					if (i >= 5)
					{
						break;
					}
					Transform crown = transRoot.FindChild(i.ToString());
					crown.gameObject.SetActive(true);
					// The first TweenPosition ends at a random point inside mRect and the second
					// starts from it, so each item passes through its own random waypoint.
					Vector3 to = new Vector3(UnityEngine.Random.Range(ArenaMainUI.mRect.xMin, ArenaMainUI.mRect.xMax), UnityEngine.Random.Range(ArenaMainUI.mRect.yMin, ArenaMainUI.mRect.yMax), 0f);
					TweenPosition[] components = crown.gameObject.GetComponents<TweenPosition>();
					components[0].to = to;
					components[1].from = to;
					// When an item's scale tween finishes, it adds one point. It then redraws the
					// bar, label and ticks, replays the get effect and plays a sound. The full
					// effect is attached when the running score reaches exactly MaxJFForBaoXiang.
					crown.gameObject.GetComponent<TweenScale>().SetOnFinished(delegate
					{
						this.mNonPersistenLogicMember.mTempJinDu++;
						transRoot.FindChild("JinDu").gameObject.GetComponent<UISprite>().fillAmount = (float)this.mNonPersistenLogicMember.mTempJinDu / (float)Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang;
						transRoot.FindChild("JinDu/Label").gameObject.GetComponent<UILabel>().text = string.Format("{0}/{1}", this.mNonPersistenLogicMember.mTempJinDu, Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang);
						this.SetShuXian(this.mNonPersistenLogicMember.mTempJinDu, Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang);
						if (this.mNonPersistenLogicMember.mGetEffect.mInstance != null)
						{
							Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(this.mNonPersistenLogicMember.mGetEffect.mInstance, false);
							this.mNonPersistenLogicMember.mGetEffect.UnHandleMatche();
						}
						this.mNonPersistenLogicMember.mGetEffect.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_jingdutiao", false, 0, false).ParticleGO, false);
						if (this.mNonPersistenLogicMember.mTempJinDu == Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang)
						{
							if (this.mNonPersistenLogicMember.mFullEffect.mInstance != null)
							{
								Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(this.mNonPersistenLogicMember.mFullEffect.mInstance, false);
								this.mNonPersistenLogicMember.mFullEffect.UnHandleMatche();
							}
							this.mNonPersistenLogicMember.mFullEffect.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_jindutiao_02", false, 0, false).ParticleGO, false);
						}
						Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_015", UISoundManager.UISoundType._force, 0f);
					});
					// The third argument grows by 0.3 per item: 0.1, 0.4, 0.7 and so on.
					Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/Crown_Appear", UISoundManager.UISoundType._force, 0.1f + 0.3f * (float)i);
				}
				// Cleared so that a later refresh draws the bar at the current score without
				// replaying these items.
				PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBattleScore = 0;
			}
		}
	}
}
