/*
 * Drives the lobby's main screen. Open builds the 2D UI, binds its buttons to other modules or to
 * posted events, fills the currency, level, name and head labels from the main player, and sets up
 * red-dot prompts, particle effects and the row of time-limited entries. Init creates one event
 * receiver, and OnEvent uses it to keep that screen in step while it is open. Every object made in
 * Open that must be released is held in a NonPersistenLogicMember, which Close destroys before it
 * destroys the UI. Most handlers and public helpers check for the open state first, because
 * mDaTingMainUI is null before Open and after Close. Update runs each frame only while open and
 * recomputes the new-function open effects.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using ProtoBuf;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// The lifecycle is Init, then any number of Open/Close pairs, then unInit. Open returns at
    /// once when already open, and Close, Show and Hide do nothing unless open, so calling any of
    /// them a second time has no effect.
    /// </summary>
    public class DaTingMainUISystem
	{
		/// <summary>
		/// Holds the prompts, particles and open-effect helper that belong to one opened instance
		/// of the screen. Open allocates a fresh one every time and Close calls Destory on it, so
		/// nothing here outlives a Close. mJiangliEntryParticle is shared by the SecondDay,
		/// XianShiShenJiang, TeQuanFuLi and ExchangeInATime entries, and each of them creates it
		/// only while it is still null.
		/// </summary>
		private class NonPersistenLogicMember
		{
			/// <summary>
			/// mToTalPrompt is registered first in Open. It is then passed as the second argument
			/// when the WuJiang container, tavern, union, equipment and bag prompts are registered,
			/// while the task, sign-in and PVE prompts get null there.
			/// </summary>
			public UIPrompt		mToTalPrompt = null;
			public UIPrompt		mUITaskPrompt = null;
			public UIPrompt		mWuJiangContainerPrompt = null;
			public UIPrompt		mSignPrompt = null;
			public UIPrompt		mBuyTreasurePrompt = null;
			public UIPrompt		mUnionPrompt = null;
			public UIPrompt		mPVEPrompt = null;
			public UIPrompt		mEquipmentPrompt = null;
			public UIPrompt		mBagPrompt = null;

			/// <summary>
			/// Each particle here comes from UIModelManager.CreateUIParticle and is shown by
			/// assigning its renderTexture to a UITexture. Each one is returned through
			/// RemoveUIRender in Destory.
			/// </summary>
			public UIParticle mChongZhiEffect = null;
			public UIParticle mZhaoHuanEffect = null;
			public UIParticle mJinBiEffect = null;
			public UIParticle mRmbEffect = null;
            public UIParticle mJiangliEntryParticle = null;
            public UIParticle mShouChongParticle = null;
            public UIParticle mVIPParticle = null;

			public ManagerOpenEffect mManagerOpenEffect = null;

			/// <summary>
			/// Prompts are passed to UnRegister without a null check. Particles are checked for
			/// null first, because several are only created while their entry is visible. The
			/// open-effect helper is destroyed through its own Destory so that its particle is
			/// returned as well.
			/// </summary>
			public void Destory()
			{
				Singleton<UIPromptManager>.GetSingleton().UnRegister(mToTalPrompt);
				Singleton<UIPromptManager>.GetSingleton().UnRegister(mUITaskPrompt);
				Singleton<UIPromptManager>.GetSingleton().UnRegister(mWuJiangContainerPrompt);
				Singleton<UIPromptManager>.GetSingleton().UnRegister(mSignPrompt);
				Singleton<UIPromptManager>.GetSingleton().UnRegister(mBuyTreasurePrompt);
				Singleton<UIPromptManager>.GetSingleton().UnRegister(mUnionPrompt);
				Singleton<UIPromptManager>.GetSingleton().UnRegister(mPVEPrompt);
				Singleton<UIPromptManager>.GetSingleton().UnRegister(mEquipmentPrompt);
				Singleton<UIPromptManager>.GetSingleton().UnRegister(mBagPrompt);
                if (mJiangliEntryParticle != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mJiangliEntryParticle);
                }
                if (mChongZhiEffect != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mChongZhiEffect);
                    mChongZhiEffect = null;
                }
                if (mZhaoHuanEffect != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mZhaoHuanEffect);
                    mZhaoHuanEffect = null;
                }
                if (mJinBiEffect != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mJinBiEffect);
                    mJinBiEffect = null;
                }
                if (mRmbEffect != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mRmbEffect);
                    mRmbEffect = null;
                }
                if (mShouChongParticle != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mShouChongParticle);
                    mShouChongParticle = null;
                }
				if(null != mManagerOpenEffect)
				{
					mManagerOpenEffect.Destory();
					mManagerOpenEffect = null;
				}
				
				if (mVIPParticle != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mVIPParticle);
                    mVIPParticle = null;
                }
			}

		}

		/// <summary>
		/// Shows one shared opening particle on shop and equipment entries whose condition
		/// currently holds. The constructor looks up a child texture named by mOpenEffectTexture
		/// under six entry paths of the parent, so it can only be built once the parent's
		/// mDaTingMainUI exists. Update re-evaluates the conditions every frame and lazily creates
		/// a single particle whose render texture feeds every texture that is shown.
		/// </summary>
		private class ManagerOpenEffect
		{
			private DaTingMainUISystem mParent;
			private UITexture mBuddiesTexture;
			private UITexture mCaiJieTexture;
			private UITexture mNormalShopTexture;
			private UITexture mDuiHuanShopTexture;
			private UITexture mEquipmentTexture;
			private UITexture mMarketTexture;
			/// <summary>
			/// Created on the first texture that needs it and kept until Destory, even while every
			/// texture is hidden.
			/// </summary>
			private UIParticle mParticle;
			/// <summary>
			/// The name of the child looked up under each entry path; for example, the normal shop
			/// texture is found at mNormalShopName + "/KaiQi".
			/// </summary>
			private string mOpenEffectTexture = "KaiQi";

			/// <summary>
			/// The FindChild results are dereferenced directly, so if the prefab lacks this child
			/// under any of the six entries, the constructor throws a NullReferenceException.
			/// </summary>
			public ManagerOpenEffect(DaTingMainUISystem parent)
			{
				this.mParent = parent;
				Transform root = this.mParent.mDaTingMainUI.GameObject.transform;
				this.mBuddiesTexture = root.FindChild(parent.mJiBanButton + "/" + this.mOpenEffectTexture).gameObject.GetComponent<UITexture>();
				this.mCaiJieTexture = root.FindChild(parent.mEquipDecomposeBtnName + "/" + this.mOpenEffectTexture).gameObject.GetComponent<UITexture>();
				this.mNormalShopTexture = root.FindChild(parent.mNormalShopName + "/" + this.mOpenEffectTexture).gameObject.GetComponent<UITexture>();
				this.mDuiHuanShopTexture = root.FindChild(parent.mDuiHuanShopName + "/" + this.mOpenEffectTexture).gameObject.GetComponent<UITexture>();
				this.mEquipmentTexture = root.FindChild(parent.mZhuangBeiRootEntry + "/" + this.mOpenEffectTexture).gameObject.GetComponent<UITexture>();
				this.mMarketTexture = root.FindChild(parent.mShangDianRootEntry + "/" + this.mOpenEffectTexture).gameObject.GetComponent<UITexture>();
			}

			/// <summary>
			/// Only the particle goes back to UIModelManager; the texture fields are just cleared.
			/// Update dereferences those fields, so it cannot run after this, and the parent drops
			/// its reference right after calling Destory.
			/// </summary>
			public void Destory()
			{
				if (this.mParticle != null)
				{
					Singleton<UIModelManager>.GetSingleton().RemoveUIRender(this.mParticle);
					this.mParticle = null;
				}
				this.mBuddiesTexture = null;
				this.mCaiJieTexture = null;
				this.mNormalShopTexture = null;
				this.mDuiHuanShopTexture = null;
				this.mEquipmentTexture = null;
				this.mMarketTexture = null;
			}

			/// <summary>
			/// Called every frame from the parent's Update. The buddies texture is looked up in the
			/// constructor but is not refreshed here. CaiJieActive returns false, so the CaiJie and
			/// equipment textures are never switched on by this loop; if the prefab leaves them
			/// active, the first frame hides them.
			/// </summary>
			public void Update()
			{
				this.RefreshEntryEffect(this.mCaiJieTexture, this.CaiJieActive());
				this.RefreshEntryEffect(this.mNormalShopTexture, this.NormalShopActive());
				this.RefreshEntryEffect(this.mDuiHuanShopTexture, this.DuiHuanShopActive());
				this.RefreshEntryEffect(this.mEquipmentTexture, this.EquipmentActive());
				this.RefreshEntryEffect(this.mMarketTexture, this.MarketActive());
			}

			//按入口是否新开启，显示或隐藏开启特效
			private void RefreshEntryEffect(UITexture texture, bool active)
			{
				// Acts only on transitions. When the condition turns true while the texture is
				// hidden, the particle is created if needed and attached. When it turns false
				// while the texture is shown, the texture is detached and hidden. When condition
				// and visibility already agree nothing happens, so the per-frame call does little
				// once the state is settled.
				bool shown = texture.gameObject.activeSelf;
				if (active && !shown)
				{
					this.CreateParticle();
					texture.mainTexture = this.mParticle.renderTexture;
					texture.gameObject.SetActive(true);
				}
				else if (!active && shown)
				{
					texture.mainTexture = null;
					texture.gameObject.SetActive(false);
				}
			}

			private void CreateParticle()
			{
				// Only the first call creates the "eff_ui_renwu" particle; later calls reuse it,
				// so every entry that shows the effect displays the same render texture.
				if (this.mParticle == null)
				{
					this.mParticle = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_renwu", 64, 5, 0, 1);
				}
			}

			private bool CaiJieActive()
			{
				return false;
			}

			private bool NormalShopActive()
			{
				// True from level 1 upward while GetPlayerVaris returns an empty string for the
				// key GNXZKQZT_PS. Once that variable holds any other value, the effect is turned
				// off on the next frame.
				return PlayState.mainPlayer.Attribute.mLevel >= 1 && "" == PlayState.mainPlayer.GetPlayerVaris("GNXZKQZT_PS");
			}

			private bool DuiHuanShopActive()
			{
				// Needs three things at once: a level at or above mShenMiModuleLevelLimit (the
				// level is widened to Int64 for this comparison), a passed stage whose id is
				// mOpenShenMiModuleGuanKaLimit * 10 + 1, and an empty GNXZKQZT_DS variable. For
				// example, a limit of 3 checks stage 31.
				return (Int64)PlayState.mainPlayer.Attribute.mLevel >= Singleton<GlobalSetup>.GetSingleton().mShenMiModuleLevelLimit
					&& ChapterGuanKaCommonInfo.GuanKaHasPassed(Singleton<GlobalSetup>.GetSingleton().mOpenShenMiModuleGuanKaLimit * 10 + 1)
					&& "" == PlayState.mainPlayer.GetPlayerVaris("GNXZKQZT_DS");
			}

			private bool EquipmentActive()
			{
				// Mirrors CaiJieActive, so the equipment root shows the effect exactly when the
				// decompose entry would.
				return this.CaiJieActive();
			}

			private bool MarketActive()
			{
				// The shop root shows the effect if either of its sub-shops does. For example,
				// when only the exchange shop's condition holds, both its own entry and the
				// ShangDian root show the particle.
				return this.NormalShopActive() || this.DuiHuanShopActive();
			}
		}

        /// <summary>
        /// Hierarchy paths passed to FindChild under the root of mDaTingMainUI. The lookups are
        /// dereferenced without null checks, so if a node is renamed or moved in the prefab, the
        /// matching string here has to change with it.
        /// </summary>
        private string mDaTingMainUIName = "DaTingUI";//2D UI的名字
        private string mRec = "Rec";
        private string mStop = "stop";
        private string mBagButtonName = "DiBuAnNiuPanel/DiBan/BeiBao";
		private string mBagTiShi = "DiBuAnNiuPanel/DiBan/BeiBao/tishi";
        private string mMainPlayerBg = "ZhuWanJiaMianBan";
        private string mMainPlayerHeadSpriteName = "ZhuWanJiaMianBan/WuJiangPinZhi/WuJiangTouXiang";
        private string mMainPlayerLevelLableName = "ZhuWanJiaMianBan/DengJiDiBan/DengJi";
        private string mRMBCountStr = "RMBDiBanBan/diBan/Label";
        private string mRMBStr = "RMBDiBanBan/diBan/";
        private string mJingBiCountStr = "JinBiDiBan/diBan/Label";
        private string mJinBiCountAdd = "JinBiDiBan/diBan";
        private string mJingLiCountStr = "TiLiDiBan/diBan/Label";
        private string mBuyVpBtn = "TiLiDiBan/diBan";
        private string mBattleName = "YouBianAnNiuPanel2/DiBan/TaoFa";
        private string mOnceTaskName = "YouBianAnNiuPanel2/DiBan/RenWu";
        private string mWujiangContainerName = "DiBuAnNiuPanel/DiBan/JuSe";
        private string mPaiHangBang = "PaiHang";
        private string mActivityName = "HuoDong";
        private string mActivityTiShi = "HuoDong/tishi";
        private string mMailBtnName = "YouXiang";
        private string mShangDianRootEntry = "DiBuAnNiuPanel/DiBan/ShangDian";
        private string mNormalShopName = "DiBuAnNiuPanel/DiBan/ShangDian/Panel/DiBan/PuTong";
        private string mDuiHuanShopName = "DiBuAnNiuPanel/DiBan/ShangDian/Panel/DiBan/DuiHuan";
		private string mSignInName = "QianDao";
        private string mChongZhiName = "ChongZhi";
        private string mZhuangBeiRootEntry = "DiBuAnNiuPanel/DiBan/ZhuangBei";
        private string mEquipmentBtnName = "DiBuAnNiuPanel/DiBan/ZhuangBei/Panel/DiBan/DaZao";
        private string mEquipComposeBtnName = "DiBuAnNiuPanel/DiBan/ZhuangBei/Panel/DiBan/HeCheng";
        private string mEquipDecomposeBtnName = "DiBuAnNiuPanel/DiBan/ZhuangBei/Panel/DiBan/ChaiJie";
        private string mTimeRockComposeBtnName = "DiBuAnNiuPanel/DiBan/BaoShi/Panel/DiBan/HeCheng";
        private string mTimeRockGainBtnName = "DiBuAnNiuPanel/DiBan/BaoShi/Panel/DiBan/HuoQu";
        private string mTimeRockTransBtnName = "DiBuAnNiuPanel/DiBan/BaoShi/Panel/DiBan/BianHuan";
        private string mUnionName = "DiBuAnNiuPanel/DiBan/GongHui";
        private string mArenaEnter = "YouBianAnNiuPanel2/DiBan/JingJi";
        private string mTiaoZhanTiShi = "YouBianAnNiuPanel2/DiBan/JingJi/tishi";
        private string mGMBtnName = "GM";

        /// <summary>
        /// Each special entry has a root object, a Particle child whose UITexture receives a render
        /// texture and, for most of them, a tishi red-dot child. The roots are laid out by
        /// RePosSpecialEntryPosition.
        /// </summary>
        private string mSecondDayEntry = "SecondDay";
        private string mSecondDayEntryParticle = "SecondDay/Particle";
        private string mSecondDayTiShi = "SecondDay/tishi";

        private string mShouChongEntry = "ShouChong";
        private string mShouChongEntryParticle = "ShouChong/Particle";
        private string mShouChongTiShi = "ShouChong/tishi";

        private string mXianShiShenJiangEntry = "XianShiShenJiang";
        private string mXianShiShenJiangParticle = "XianShiShenJiang/Particle";
        private string mXianShiShenJiangTiShi = "XianShiShenJiang/tishi";

        private string mTeQuanFuLiEntry = "TeQuanFuLi";
        private string mTeQuanFuLiParticle = "TeQuanFuLi/Particle";

        private string mExchangeInATime = "ExchangeInATime";
        private string mExchangeInATimeParticle = "ExchangeInATime/Particle";

        private string mDaZhuanPan = "DaZhuanPan";

        private string mActivityPopup = "ActivityPopup";
        private string mActivityPopupTitle = "ActivityPopup/Label";

		private string mMainPlayerNameLabel = "ZhuWanJiaMianBan/XingMingDiBan/XingMing";

        private string mTavernButton = "DiBuAnNiuPanel/DiBan/JiuGuan";

        private string mJiBanButton = "DiBuAnNiuPanel/DiBan/JiBan";
        private string mJiBanTiShi = "DiBuAnNiuPanel/DiBan/JiBan/tishi";

        private string mQieHuanButton = "QieHuanAnNiuDiBan";
        private string mVIPStr = "ZhuWanJiaMianBan/VIP/VIP Level";
        private string mVipTiShi = "ChongZhi/tishi";
        /// <summary>
        /// The red-dot child name appended to several button paths, as in mOnceTaskName + "/" +
        /// mPromptSpriteName, and looked up under the mail button.
        /// </summary>
        private string mPromptSpriteName = "tishi";
        private string mChongZhiTexture = "ChongZhi/Texture";
        private string mZhaoHuanTexture = "DiBuAnNiuPanel/DiBan/JiuGuan/Icon/Texture";
        private string mVIPEffectTexture = "ZhuWanJiaMianBan/VIP/Texture";
        /// <summary>
        /// unInit before Init and after unInit, init after Init, open after Open, and close after
        /// Close. Almost every check in this class tests only for open.
        /// </summary>
        public UIModulesState mState = UIModulesState.unInit;
		/// <summary>
		/// True from Open until the first real change of the matching value; updateJingBi shows how
		/// these flags keep that first change from pulsing.
		/// </summary>
		private bool mFirstUpdateRMB = true;
		private bool mFirstUpdateJingBi = true;
		private bool mFirstUpdateJingLi = true;
		//赋值型数据
		public UILabel mVIPLabel;
		private UILabel mRMBCountLabel;
        private UILabel mRMBCountLabelShadow;
		private GameObject mRMB;
		private UILabel mJingBiCountLabel;
        private UILabel mJingBiCountLabelShadow;
		private UILabel mJingLiCountLabel;
        private UILabel mJingLiCountLabelShadow;
		private UILabel mMainPlayerLevelLable;
		private UILabel mMainPlayerName;
		/// <summary>
		/// The TweenScale components on the count labels. The update methods rewind and replay them
		/// to pulse a label when its value changes.
		/// </summary>
		private TweenScale mRMBScale;
		private TweenScale mJingBiScale;
		private TweenScale mJingLiScale;

		private UISprite mMainPlayerHeadSprite;	// 玩家头像

		/// <summary>
		/// The label texts captured in Open before the labels are first written, so they hold
		/// whatever placeholder text the prefab contained. The update methods compare the current
		/// text against them to tell the placeholder from a real value.
		/// </summary>
		private string mOldRMBCount;
		private string mOldJingBiCount;
		private string mOldJingLiCount;

        /// <summary>
        /// Flipped each time the QieHuan button's tween finishes and reset to false by Open. It is
        /// public so other code can read it.
        /// </summary>
        public bool mQieHuanType = false;

        EventReceiver mEventReciver;

        public UI2DBase mDaTingMainUI = null;
		/// <summary>
		/// Recreated in every Open and destroyed in Close. Any method that reaches through it may
		/// only run while the state is open.
		/// </summary>
		private NonPersistenLogicMember mNonPersistenLogicMember = null;

		/// <summary>
		/// A read-only view of mState for other modules.
		/// </summary>
		public UIModulesState State
		{
			get
			{
				return this.mState;
			}
		}
        
		/// <summary>
		/// Creates the event receiver and subscribes to every event that OnEvent handles. It builds
		/// no UI, so nothing is shown until Open. A second call replaces mEventReciver with a new
		/// receiver and drops the reference to the first one.
		/// </summary>
		public void Init()
		{			
			this.mDaTingMainUI = null;
			
			this.mEventReciver = new EventReceiver(new LogicEventHandler(this.OnEvent));

			this.mEventReciver.RegisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
			this.mEventReciver.RegisterEvent(EEventName.EN_MAINPLAYER_VP_UPDATE);
			this.mEventReciver.RegisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
			this.mEventReciver.RegisterEvent(EEventName.EN_MAINPLAYER_RMB_UPDATE);
			this.mEventReciver.RegisterEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            this.mEventReciver.RegisterEvent(EEventName.EN_SET_DATING_TISHI_MAINUI);
			this.mEventReciver.RegisterEvent(EEventName.EN_MAINPLAYER_UPDATE_RES);
			this.mEventReciver.RegisterEvent(EEventName.EN_GOODS_SUIPIAN_ADD);
			this.mEventReciver.RegisterEvent(EEventName.EN_GOODS_SUIPIAN_SET);
			this.mEventReciver.RegisterEvent(EEventName.EN_FIRSTUPDATE_ONCETASK);
			this.mEventReciver.RegisterEvent(EEventName.EN_REFRESH_ONCETASK);
			this.mEventReciver.RegisterEvent(EEventName.EN_FIRSTUPDATE_DAILYTESK);
			this.mEventReciver.RegisterEvent(EEventName.EN_REFRESH_DAILYTASK);
            this.mEventReciver.RegisterEvent(EEventName.EN_REFRESH_TEQUANFULI);
			this.mEventReciver.RegisterEvent(EEventName.EN_SIGNIN_PROMPT_UPDATE);
			this.mEventReciver.RegisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
			this.mEventReciver.RegisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
			this.mEventReciver.RegisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
			this.mEventReciver.RegisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
			this.mEventReciver.RegisterEvent(EEventName.EN_CHOUBAOXIANG_UPDATE);
			this.mEventReciver.RegisterEvent(EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE);

			this.mEventReciver.RegisterEvent(EEventName.EN_UNION_JOINREQUEST);
			this.mEventReciver.RegisterEvent(EEventName.EN_NORMAL_FB_SELECT_BAOXIANG_UPDATE);
            this.mEventReciver.RegisterEvent(EEventName.EN_UpdateLTSJInfo);
			
			this.mEventReciver.RegisterEvent(EEventName.EN_REFRESH_ACTIVITY_UI);
            this.mEventReciver.RegisterEvent(EEventName.EN_UpdateZhuanPanStatus);

			this.mState = UIModulesState.init;
        }

        /// <summary>
        /// Unregisters the Init set except EN_UNION_JOINREQUEST.
        /// </summary>
        public void unInit()
        {
			// Works on the receiver made by Init, so it needs Init to have run first. It does not
			// call Close or touch the UI; it only overwrites mState.
			this.mEventReciver.UnregisterEvent(EEventName.EN_SET_DATING_TISHI_MAINUI);
			this.mEventReciver.UnregisterEvent(EEventName.EN_MAINPLAYER_VP_UPDATE);
			this.mEventReciver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
			this.mEventReciver.UnregisterEvent(EEventName.EN_MAINPLAYER_RMB_UPDATE);
			this.mEventReciver.UnregisterEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
			this.mEventReciver.UnregisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
			this.mEventReciver.UnregisterEvent(EEventName.EN_MAINPLAYER_UPDATE_RES);
			this.mEventReciver.UnregisterEvent(EEventName.EN_GOODS_SUIPIAN_ADD);
			this.mEventReciver.UnregisterEvent(EEventName.EN_GOODS_SUIPIAN_SET);
			this.mEventReciver.UnregisterEvent(EEventName.EN_FIRSTUPDATE_ONCETASK);
			this.mEventReciver.UnregisterEvent(EEventName.EN_REFRESH_ONCETASK);
			this.mEventReciver.UnregisterEvent(EEventName.EN_FIRSTUPDATE_DAILYTESK);
			this.mEventReciver.UnregisterEvent(EEventName.EN_REFRESH_DAILYTASK);
            this.mEventReciver.UnregisterEvent(EEventName.EN_REFRESH_TEQUANFULI);
			this.mEventReciver.UnregisterEvent(EEventName.EN_SIGNIN_PROMPT_UPDATE);
			this.mEventReciver.UnregisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
			this.mEventReciver.UnregisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
			this.mEventReciver.UnregisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
			this.mEventReciver.UnregisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
			this.mEventReciver.UnregisterEvent(EEventName.EN_CHOUBAOXIANG_UPDATE);
			this.mEventReciver.UnregisterEvent(EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE);
			this.mEventReciver.UnregisterEvent(EEventName.EN_NORMAL_FB_SELECT_BAOXIANG_UPDATE);
            this.mEventReciver.UnregisterEvent(EEventName.EN_UpdateLTSJInfo); 
			this.mEventReciver.UnregisterEvent(EEventName.EN_REFRESH_ACTIVITY_UI);
            this.mEventReciver.UnregisterEvent(EEventName.EN_UpdateZhuanPanStatus);
			this.mState = UIModulesState.unInit;
        }

        public void Open()
        {
			// Keeps a second Open from building a second UI and a second set of prompts and
			// particles over the ones already in use.
			if(this.mState == UIModulesState.open)
			{
				return;
			}
			
			// Must exist before any of the Update*Entry calls below, because they store particles
			// on it.
			this.mNonPersistenLogicMember = new NonPersistenLogicMember();
			// Reset so that the label-pulse logic starts over for this instance of the screen.
			this.mFirstUpdateRMB = true;
			this.mFirstUpdateJingBi = true;
			this.mFirstUpdateJingLi = true;
			this.mQieHuanType = false;
			// Every later lookup goes through this instance's GameObject, and the
			// ManagerOpenEffect constructor reads it through its parent, so this call has to come
			// first.
			this.mDaTingMainUI = Singleton<UIManager>.GetSingleton().Create2DUI(mDaTingMainUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValidDaTingSlip);
			
			GameObject bagButton = this.mDaTingMainUI.GameObject.transform.FindChild(mBagButtonName).gameObject;
			GameObject jingBiCountLabel = mDaTingMainUI.GameObject.transform.FindChild(mJingBiCountStr).gameObject;
			this.mRMBCountLabel = this.mDaTingMainUI.GameObject.transform.FindChild(mRMBCountStr).gameObject.GetComponent<UILabel>();
            this.mRMBCountLabelShadow = this.mDaTingMainUI.GameObject.transform.FindChild(mRMBCountStr+"/Shadow").gameObject.GetComponent<UILabel>();
			this.mRMB = this.mDaTingMainUI.GameObject.transform.FindChild(mRMBStr).gameObject;
			this.mJingBiCountLabel = this.mDaTingMainUI.GameObject.transform.FindChild(mJingBiCountStr).gameObject.GetComponent<UILabel>();
            this.mJingBiCountLabelShadow = this.mDaTingMainUI.GameObject.transform.FindChild(mJingBiCountStr+"/Shadow").gameObject.GetComponent<UILabel>();
			this.mJingLiCountLabel = this.mDaTingMainUI.GameObject.transform.FindChild(mJingLiCountStr).gameObject.GetComponent<UILabel>();
            this.mJingLiCountLabelShadow = this.mDaTingMainUI.GameObject.transform.FindChild(mJingLiCountStr + "/Shadow").gameObject.GetComponent<UILabel>();
			this.mRMBScale = mRMBCountLabel.GetComponent<TweenScale>();
			this.mJingBiScale = mJingBiCountLabel.GetComponent<TweenScale>();
			this.mJingLiScale = mJingLiCountLabel.GetComponent<TweenScale>();
			
			this.mMainPlayerLevelLable = this.mDaTingMainUI.GameObject.transform.FindChild(mMainPlayerLevelLableName).gameObject.GetComponent<UILabel>();
			this.mMainPlayerName = this.mDaTingMainUI.GameObject.transform.FindChild(mMainPlayerNameLabel).gameObject.GetComponent<UILabel>();
			
			// Captured before updateRMB, updateJingBi and updateJingLi write real values, so these
			// hold the prefab's own label text.
			this.mOldRMBCount = this.mRMBCountLabel.text;
			this.mOldJingBiCount = this.mJingBiCountLabel.text;
			this.mOldJingLiCount = this.mJingLiCountLabel.text;
			this.mMainPlayerHeadSprite = this.mDaTingMainUI.GameObject.transform.FindChild(mMainPlayerHeadSpriteName).gameObject.GetComponent<UISprite>();
			this.mVIPLabel = this.mDaTingMainUI.GameObject.transform.FindChild(mVIPStr).gameObject.GetComponent<UILabel>();
			// Written directly here; later VIP changes arrive through
			// EN_MAINPLAYER_BUYZUANSHI_UPDATE.
			this.mVIPLabel.text = PlayState.mainPlayer.Attribute.mVIPLevel.ToString();
			// The first refresh of each value. The labels still equal the captured old texts, so
			// none of these calls plays a scale tween.
			this.updateRMB();
			this.updateJingBi();
			this.updateJingLi();
			this.updateMainPlayerLevel();
			this.updateMainPlayerHeadInfo();

			this.UpdateMail();
			this.UpdateName();

			UIEventListener.Get(bagButton).onClick += this.BagOnClick;
			UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mBattleName).gameObject).onClick += this.BattleOnClick;//战斗按钮
            UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mArenaEnter).gameObject).onClick += this.TiaoZhanOnClick;//竞技按钮
			UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mOnceTaskName).gameObject).onClick += this.OnceTaskOnClick; //竞技按钮
            UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mWujiangContainerName).gameObject).onClick += this.WuJiangContainerOnClick; //武将容器
			UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mMainPlayerBg).gameObject).onClick += this.MainPlayerHeadOnClick;
            UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mMailBtnName).gameObject).onClick += this.MailBtnOnClick;
            UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mActivityName).gameObject).onClick += this.ActivityBtnOnClick; //活动
			UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mChongZhiName).gameObject).onClick += this.ChongZhiOnClick;
            UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mPaiHangBang).gameObject).onClick += this.PaiHangBangOnClick;
			UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mSignInName).gameObject).onClick += this.SignInOnClick;
            UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mTavernButton).gameObject).onClick += this.TavernButtonOnClick;
            UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mBuyVpBtn).gameObject).onClick += this.OnClickBuyVp;
            UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mJinBiCountAdd).gameObject).onClick += this.OnClickBuyJinBi;
            UIEventListener.Get(this.mRMB).onClick += this.OnClickRMB;

            // The lambdas look up the module singletons at click time, not when they are bound.
            UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mSecondDayEntry).gameObject).onClick +=(GameObject go)=>
                {
                    Singleton<UIModulesManager>.GetSingleton().SecondLoginDay.Open();
                };

            UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mShouChongEntry).gameObject).onClick += (GameObject go) =>
                {
                    // Sets mCurSelType on the activity UI, with subID 0, before calling Open on
                    // it. The TeQuanFuLi handler below does the same with ACT_TE_QUAN_CARD.
                    Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.mCurSelType.type = ActivityType.ACT_1ST_CHONGZHI;
					Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.mCurSelType.subID = 0;
                    Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.Open();
                };
            // Each Update*Entry call decides one special entry's visibility and particle and then
            // lays out the row again. The SecondDay and XianShiShenJiang entries are set later,
            // after the state becomes open.
            UpdateShouChongBtn();

            UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mXianShiShenJiangEntry).gameObject).onClick += (GameObject go) =>
                {
                    Singleton<UIModulesManager>.GetSingleton().XianShiShenJiang.Open();
                };

            UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mTeQuanFuLiEntry).gameObject).onClick += (GameObject go) =>
                {
                    Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.mCurSelType.type = ActivityType.ACT_TE_QUAN_CARD;
					Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.mCurSelType.subID = 0;
                    Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.Open();
                };
            UpdateTeQuanEntry();

            UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mExchangeInATime).gameObject).onClick += (GameObject go) =>
                {
                    Singleton<UIModulesManager>.GetSingleton().ExchangeInATime.Open();
					Singleton<UIModulesManager>.GetSingleton().ExchangeInATime.Refresh();
                };
            UpdateExchangeInATimeEntry();

            UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mActivityPopup).gameObject).onClick += (GameObject self) =>
                {
                    Singleton<UIModulesManager>.GetSingleton().ActivityPopup.Open();
                };
            UpdateActivityPopupEntry();

            RePosSpecialEntryPosition();
			
			// The GM button is hidden here, but its handler is still attached, so it responds only
			// if something else activates the button.
			this.mDaTingMainUI.GameObject.transform.FindChild(mGMBtnName).gameObject.SetActive(false);
			UIEventListener.Get(this.mDaTingMainUI.GameObject.transform.FindChild(mGMBtnName).gameObject).onClick += OnClickQiFu;
			
			// Each time this tween finishes, QieHuanButtonTweenFinish flips mQieHuanType.
			this.mDaTingMainUI.GameObject.transform.FindChild(mQieHuanButton).gameObject.GetComponent<UIPlayTween>().onFinished.Add(new EventDelegate(this.QieHuanButtonTweenFinish));

			// Registration order matters: mToTalPrompt has to exist before the registrations below
			// that pass it as their second argument.
			this.mNonPersistenLogicMember.mToTalPrompt = Singleton<UIPromptManager>.GetSingleton().Register(this.mDaTingMainUI.GameObject.transform.FindChild(mQieHuanButton+ "/" + mPromptSpriteName).gameObject, null);
			this.mNonPersistenLogicMember.mUITaskPrompt = Singleton<UIPromptManager>.GetSingleton().Register(mDaTingMainUI.GameObject.transform.FindChild(mOnceTaskName + "/" +mPromptSpriteName).gameObject, null);
			this.mNonPersistenLogicMember.mWuJiangContainerPrompt = Singleton<UIPromptManager>.GetSingleton().Register(mDaTingMainUI.GameObject.transform.FindChild(mWujiangContainerName + "/" + mPromptSpriteName).gameObject, this.mNonPersistenLogicMember.mToTalPrompt);
			this.mNonPersistenLogicMember.mSignPrompt = Singleton<UIPromptManager>.GetSingleton().Register(this.mDaTingMainUI.GameObject.transform.FindChild(mSignInName + "/" + mPromptSpriteName).gameObject, null);
			this.mNonPersistenLogicMember.mBuyTreasurePrompt = Singleton<UIPromptManager>.GetSingleton().Register(this.mDaTingMainUI.GameObject.transform.FindChild(mTavernButton + "/" + mPromptSpriteName).gameObject, this.mNonPersistenLogicMember.mToTalPrompt);
			this.mNonPersistenLogicMember.mUnionPrompt = Singleton<UIPromptManager>.GetSingleton().Register(this.mDaTingMainUI.GameObject.transform.FindChild(mUnionName + "/" + mPromptSpriteName).gameObject, this.mNonPersistenLogicMember.mToTalPrompt);
			this.mNonPersistenLogicMember.mPVEPrompt = Singleton<UIPromptManager>.GetSingleton().Register(this.mDaTingMainUI.GameObject.transform.FindChild(mBattleName + "/" + mPromptSpriteName).gameObject, null);
			this.mNonPersistenLogicMember.mEquipmentPrompt = Singleton<UIPromptManager>.GetSingleton().Register(mDaTingMainUI.GameObject.transform.FindChild(mZhuangBeiRootEntry + "/" + mPromptSpriteName).gameObject, this.mNonPersistenLogicMember.mToTalPrompt);
			this.mNonPersistenLogicMember.mBagPrompt = Singleton<UIPromptManager>.GetSingleton().Register(mDaTingMainUI.GameObject.transform.FindChild(mBagTiShi).gameObject, mNonPersistenLogicMember.mToTalPrompt);

			// Seeds each prompt's sub-states from current player data; later changes arrive
			// through OnEvent. One prompt can carry several sub-states, as the task prompt does
			// here with once tasks, daily tasks and TeQuanFuLi.
			this.mNonPersistenLogicMember.mUITaskPrompt.ChangeSubState(UIPromptSubName.DATING_TASK_ONCETASK, PlayState.mainPlayer.OnceTaskPromptState());
			this.mNonPersistenLogicMember.mUITaskPrompt.ChangeSubState(UIPromptSubName.DATING_TASK_DAILYTASK, PlayState.mainPlayer.DailyTaskPromptState());
            this.mNonPersistenLogicMember.mUITaskPrompt.ChangeSubState(UIPromptSubName.DATING_TASK_TeQuanFuLi, PlayState.mainPlayer.TeQuanFuLiPromptState());
			this.mNonPersistenLogicMember.mWuJiangContainerPrompt.ChangeSubState(UIPromptSubName.DATING_WUJIANGCONTAINER_COMPOSED, PlayState.mainPlayer.HasCanComposedWuJiang());
			this.mNonPersistenLogicMember.mWuJiangContainerPrompt.ChangeSubState(UIPromptSubName.DATING_WUJIANGCONTAINER_UPGRADESTAR, PlayState.mainPlayer.HasCanUpgradeStar());
			this.mNonPersistenLogicMember.mSignPrompt.ChangeSubState(UIPromptSubName.DATING_SIGNIN, PlayState.mainPlayer.mCompleteMember.mSignNeedPrompt);
			this.mNonPersistenLogicMember.mBuyTreasurePrompt.ChangeSubState(UIPromptSubName.DATING_BUYTREASURE, PlayState.mainPlayer.FreeThreasure());

			// These two red dots are plain GameObjects toggled directly, not prompts registered
			// with UIPromptManager.
			this.mDaTingMainUI.GameObject.transform.FindChild(mActivityTiShi).gameObject.SetActive(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
			this.mDaTingMainUI.GameObject.transform.FindChild(mVipTiShi).gameObject.SetActive(PlayState.mainPlayer.hasVIPRewards());

			this.mNonPersistenLogicMember.mUnionPrompt.ChangeSubState(UIPromptSubName.DATING_UNION, PlayState.mainPlayer.DatingUnionTips());
			//武将合成， 武将升星都挂载到总提示上。

			this.mNonPersistenLogicMember.mPVEPrompt.ChangeSubState(UIPromptSubName.CHAPTER_BAOXIANG, PlayState.mainPlayer.CanGetChapterStarBaoXiang());

			// The bag dot is on when the player has a box or a double-pay card. The goods events
			// in OnEvent apply the same rule.
			if (PlayState.mainPlayer.hasBaoXiang() || PlayState.mainPlayer.hasDoublePayCard())
			{
				this.mNonPersistenLogicMember.mBagPrompt.ChangeSubState(UIPromptSubName.DATING_BAG, true);
			}
			else
			{
				this.mNonPersistenLogicMember.mBagPrompt.ChangeSubState(UIPromptSubName.DATING_BAG, false);
			}

			// The state becomes open only after the UI is shown. EnableSecondLoginDayEntry,
			// SecondLoginDayRewardCanGetAble and UpdateXianShiShenJiangEntry below do nothing
			// unless the state is open, so they have to stay after this point.
			this.mDaTingMainUI.Show(mRec);
			this.mState = UIModulesState.open;
			Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_CHATBUTTONANDTIPS_UI));

			// The second-day entry stays visible until that prize has been drawn.
			this.EnableSecondLoginDayEntry(!PlayState.mainPlayer.Attribute.mIsDrawSecondDayLoginPrized);
			// Any remaining time below 0.001 counts as reached, which avoids comparing a
			// floating-point value to zero exactly; for example, 0.0004 lights the second-day red
			// dot.
			this.SecondLoginDayRewardCanGetAble(PlayState.mainPlayer.Attribute.mLeftTimeToSecondLoginDay < 0.001d);
            // XianShiShenJiang.mInfo may still be null here; UpdateXianShiShenJiangEntry ignores a
            // null and waits for EN_UpdateLTSJInfo.
            this.UpdateXianShiShenJiangEntry(XianShiShenJiang.mInfo);

			// Three always-on particles, each drawn into a UITexture through its render texture
			// and released in NonPersistenLogicMember.Destory.
			this.mNonPersistenLogicMember.mChongZhiEffect = Singleton<UIModelManager>.GetSingleton().CreateUIParticle(Singleton<UIManager>.GetSingleton().mDaTingChongZhi, 64, 5, 0, 1);
			this.mDaTingMainUI.GameObject.transform.FindChild(mChongZhiTexture).gameObject.GetComponent<UITexture>().mainTexture = this.mNonPersistenLogicMember.mChongZhiEffect.renderTexture;

			this.mNonPersistenLogicMember.mZhaoHuanEffect = Singleton<UIModelManager>.GetSingleton().CreateUIParticle(Singleton<UIManager>.GetSingleton().mDaTingZhaoHuang, 64, 5, 0, 1);
			this.mDaTingMainUI.GameObject.transform.FindChild(mZhaoHuanTexture).gameObject.GetComponent<UITexture>().mainTexture = this.mNonPersistenLogicMember.mZhaoHuanEffect.renderTexture;

            this.mNonPersistenLogicMember.mVIPParticle = Singleton<UIModelManager>.GetSingleton().CreateUIParticle(Singleton<UIManager>.GetSingleton().mDaTingVIP, 64, 5, 0, 1);
            this.mDaTingMainUI.GameObject.transform.FindChild(mVIPEffectTexture).gameObject.GetComponent<UITexture>().mainTexture = this.mNonPersistenLogicMember.mVIPParticle.renderTexture;

            // Built only after the UI exists, because its constructor looks up textures under
            // mDaTingMainUI.
            this.mNonPersistenLogicMember.mManagerOpenEffect = new ManagerOpenEffect(this);

            // Greys out entries that are locked at the current level; this runs again on every
            // EN_MAINPLAYER_LEVELUP.
            this.RefreshGongNengLockState();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(null, StrTable.getStr(100216), null);
        }

        /// <summary>
        /// Shows the first-recharge entry while that activity is open and its award has not been
        /// taken. The particle is created only when the entry is visible and the particle is null,
        /// and it is released and detached once the entry is hidden, so repeated calls in the same
        /// state create nothing new. Called from Open and on EN_MAINPLAYER_BUYZUANSHI_UPDATE.
        /// </summary>
        private void UpdateShouChongBtn()
        {
            UISprite mShouchongSprite = mDaTingMainUI.GameObject.transform.FindChild(mShouChongEntry).GetComponent<UISprite>();
            mShouchongSprite.gameObject.SetActive(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsActiveOpen(ActivityType.ACT_1ST_CHONGZHI, 0) && !PlayState.mainPlayer.Attribute.mHasGet1stChongZhiAward);
            if (mShouchongSprite.gameObject.activeSelf)
            {
                if (this.mNonPersistenLogicMember.mShouChongParticle == null)
                {
                    this.mNonPersistenLogicMember.mShouChongParticle = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_shouchong_guanghuan_02", 64, 5, 0, 1);
                    mDaTingMainUI.GameObject.transform.FindChild(mShouChongEntryParticle).GetComponent<UITexture>().mainTexture = this.mNonPersistenLogicMember.mShouChongParticle.renderTexture;
                }
            }
            else
            {
                if (this.mNonPersistenLogicMember.mShouChongParticle != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(this.mNonPersistenLogicMember.mShouChongParticle);
                    this.mNonPersistenLogicMember.mShouChongParticle = null;
                    this.mDaTingMainUI.GameObject.transform.FindChild(mShouChongEntryParticle).GetComponent<UITexture>().mainTexture = null;
                }
            }
            // The red dot needs both a visible entry and mHas1stChongZhi.
            this.mDaTingMainUI.GameObject.transform.FindChild(this.mShouChongTiShi).gameObject.SetActive(mShouchongSprite.gameObject.activeSelf && PlayState.mainPlayer.Attribute.mHas1stChongZhi);
            this.RePosSpecialEntryPosition();
        }

        /// <summary>
        /// Unlike UpdateShouChongBtn, a hidden entry only detaches the shared jiangli particle from
        /// its own texture. Returning that particle here would blank the other entries that still
        /// draw it.
        /// </summary>
        public void UpdateTeQuanEntry()
        {
            UISprite mTeQuanFuLiEntrySprite = mDaTingMainUI.GameObject.transform.FindChild(mTeQuanFuLiEntry).GetComponent<UISprite>();
            mTeQuanFuLiEntrySprite.gameObject.SetActive(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsActiveOpen(ActivityType.ACT_TE_QUAN_CARD, 0));
            if (mTeQuanFuLiEntrySprite.gameObject.activeSelf)
            {
                if (this.mNonPersistenLogicMember.mJiangliEntryParticle == null)
                {
                    this.mNonPersistenLogicMember.mJiangliEntryParticle = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_jiangli", 64, 5, 0, 1);
                }
                mDaTingMainUI.GameObject.transform.FindChild(this.mTeQuanFuLiParticle).GetComponent<UITexture>().mainTexture = this.mNonPersistenLogicMember.mJiangliEntryParticle.renderTexture;
            }
            else
            {
                mDaTingMainUI.GameObject.transform.FindChild(this.mTeQuanFuLiParticle).GetComponent<UITexture>().mainTexture = null;
            }
            this.RePosSpecialEntryPosition();
        }

        /// <summary>
        /// A missing player, complete member or exchange info is treated as closed, and the entry
        /// is hidden.
        /// </summary>
        public void UpdateExchangeInATimeEntry()
        {
            Transform mExchangeInATimeParentGo = mDaTingMainUI.GameObject.transform.FindChild(mExchangeInATime);
            if (PlayState.mainPlayer != null && PlayState.mainPlayer.mCompleteMember != null && PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo != null)
            {
                mExchangeInATimeParentGo.gameObject.SetActive(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.IsOpenExchange);
            }
            else
            {
                mExchangeInATimeParentGo.gameObject.SetActive(false);
            }
            if (mExchangeInATimeParentGo.gameObject.activeSelf)
            {
                if (this.mNonPersistenLogicMember.mJiangliEntryParticle == null)
                {
                    this.mNonPersistenLogicMember.mJiangliEntryParticle = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_jiangli", 64, 5, 0, 1);
                }
                mDaTingMainUI.GameObject.transform.FindChild(this.mExchangeInATimeParticle).GetComponent<UITexture>().mainTexture = this.mNonPersistenLogicMember.mJiangliEntryParticle.renderTexture;
            }
            else
            {
                mDaTingMainUI.GameObject.transform.FindChild(this.mExchangeInATimeParticle).GetComponent<UITexture>().mainTexture = null;
            }
            this.RePosSpecialEntryPosition();
        }

        /// <summary>
        /// A maxNum of zero hides the popup entry; any other value shows it with title string
        /// 101278. Both branches return before the layout step while the UI does not exist, so
        /// outside code can call this while the screen is closed.
        /// </summary>
        public void UpdateActivityPopupEntry()
        {
            if (Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.maxNum == 0)
            {
                if (null == this.mDaTingMainUI)
                {
                    return;
                }
                this.mDaTingMainUI.GameObject.transform.FindChild(mActivityPopup).gameObject.SetActive(false);
            }
            else
            {
                if (null == this.mDaTingMainUI)
                {
                    return;
                }
                this.mDaTingMainUI.GameObject.transform.FindChild(mActivityPopup).gameObject.SetActive(true);
				this.mDaTingMainUI.GameObject.transform.FindChild(mActivityPopupTitle).GetComponent<UILabel>().text = StrTable.getStr(101278);
            }
            this.RePosSpecialEntryPosition();
        }

        //特殊按钮逻辑
        public void RePosSpecialEntryPosition()
        {
            // Packs the visible special entries into slots in list order. Each visible sprite
            // takes the first remaining pair, using x as its left-anchor offset and y as its
            // right-anchor offset, and that pair is then removed. With SecondDay hidden and only
            // ShouChong and TeQuanFuLi visible, ShouChong gets -506/-426 and TeQuanFuLi gets
            // -599/-521. There are seven pairs for seven sprites, so the list never runs out.
            List<Vector2> mPosList = new List<Vector2> { 
                new Vector2 (-506, -426),
                new Vector2 (-599, -521),
                new Vector2 (-690, -618),
                new Vector2 (-791, -707),
                new Vector2 (-884, -804),
                new Vector2 (-982, -900),
                new Vector2 (-1080, -996)
            };
            UISprite mSecondDaySprite = this.mDaTingMainUI.GameObject.transform.FindChild(mSecondDayEntry).GetComponent<UISprite>();
            UISprite mShouChongSprite = this.mDaTingMainUI.GameObject.transform.FindChild(mShouChongEntry).GetComponent<UISprite>();
            UISprite mXianShiShenJiangSprite = mDaTingMainUI.GameObject.transform.FindChild(mXianShiShenJiangEntry).GetComponent<UISprite>();
            UISprite mTeQuanFuLiSprite = mDaTingMainUI.GameObject.transform.FindChild(mTeQuanFuLiEntry).GetComponent<UISprite>();
            UISprite mExchangeInATimeSprite = mDaTingMainUI.GameObject.transform.FindChild(mExchangeInATime).GetComponent<UISprite>();
            UISprite mDaZhuanPanSprite = mDaTingMainUI.GameObject.transform.FindChild(this.mDaZhuanPan).GetComponent<UISprite>();
            UISprite mActivityPopupSprite = mDaTingMainUI.GameObject.transform.FindChild(this.mActivityPopup).GetComponent<UISprite>();

            // The order of this array decides the slot order. DaZhuanPan takes part in the layout
            // even though no method here toggles it.
            UISprite[] mGoList = { mSecondDaySprite, mShouChongSprite, mXianShiShenJiangSprite, mTeQuanFuLiSprite, mExchangeInATimeSprite, mDaZhuanPanSprite, mActivityPopupSprite };
            foreach (UISprite mGo in mGoList)
            {
                if (mGo.gameObject.activeSelf)
                {
                    // The sprite's size is reset to its pixel-perfect dimensions before its anchor
                    // offsets are set.
                    mGo.MakePixelPerfect();
                    mGo.leftAnchor.absolute = (int)mPosList[0].x;
                    mGo.rightAnchor.absolute = (int)mPosList[0].y;
                    mPosList.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Tears down in order: prompts and particles are released while the UI still exists, then
        /// the UI is hidden, destroyed and its reference nulled so the guarded methods see it gone.
        /// It acts only while open; EN_UNITY_SCENE_LOAD_BEGIN also calls it.
        /// </summary>
        public void Close()
        {
			if(this.mState == UIModulesState.open)
			{
				this.mNonPersistenLogicMember.Destory();
				this.mDaTingMainUI.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(this.mDaTingMainUI);
				this.mDaTingMainUI = null;
				this.mState = UIModulesState.close;
			}
        }

        /// <summary>
        /// Toggles only the root's active state and destroys nothing; ignored unless open.
        /// </summary>
        public void Show()
        {
			if(this.mState == UIModulesState.open)
			{
				this.mDaTingMainUI.GameObject.SetActive(true);
			}
        }

        public void Hide()
        {
			if(this.mState == UIModulesState.open)
			{
				this.mDaTingMainUI.GameObject.SetActive(false);
			}
        }

        /// <summary>
        /// Per-frame work, also skipped while the main player is null. The arena red dot is forced
        /// off every frame, so anything else that turns it on is undone on the next frame.
        /// ManagerOpenEffect recomputes its entry conditions here.
        /// </summary>
        public void Update(float fDeltaTime)
        {
			if(this.mState != UIModulesState.open)
			{
				return;
			}
			
			if(null == PlayState.mainPlayer)
			{
				return;
			}
			
			this.UpdateTiaoZhanTiShi(false);
			this.mNonPersistenLogicMember.mManagerOpenEffect.Update();
        }


        /// <summary>
        /// Dispatches the events registered in Init. Most cases return early unless the state is
        /// open, because they reach into mNonPersistenLogicMember. The VP, gold, attribute and
        /// resource cases rely on the null checks inside their helpers instead. Always returns
        /// true.
        /// </summary>
        private bool OnEvent(Event evt)
        {
			switch(evt.GetName())
			{
				case EEventName.EN_UpdateLTSJInfo:
					if(UIModulesState.open != this.mState)
					{
						break;
					}
					{
                        // mInfo is read from the static field again rather than from the event.
                        UpdateXianShiShenJiangEntry(XianShiShenJiang.mInfo);
					}
					break;
				case EEventName.EN_UNITY_SCENE_LOAD_BEGIN:
				{
					//场景loading　界面出来，关闭这些ＵＩ
					this.Close();
					break;
				}
				case EEventName.EN_MAINPLAYER_VP_UPDATE:
				{
					this.updateJingLi();
					break;
				}
				case EEventName.EN_MAINPLAYER_JINBI_UPDATE:
				{
					// Gold is refreshed before the state check. The star-upgrade sub-state is
					// rechecked on every gold change, but only while open.
					this.updateJingBi();

					if(UIModulesState.open != this.mState)
					{
						break;
					}

					this.mNonPersistenLogicMember.mWuJiangContainerPrompt.ChangeSubState(UIPromptSubName.DATING_WUJIANGCONTAINER_UPGRADESTAR, PlayState.mainPlayer.HasCanUpgradeStar());
					break;
				}
				case EEventName.EN_MAINPLAYER_RMB_UPDATE:
				{
					this.updateRMB();
					// An RMB change also re-evaluates the activity red dot; SetActivityTiShi
					// checks the open state itself.
					this.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
					break;
				}
				case EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE:
				{
					this.updateMainPlayerLevel();
					this.UpdateName();
					break;
				}
				case EEventName.EN_MAINPLAYER_UPDATE_RES:
				{
					//playerres change
					this.updateMainPlayerHeadInfo();
					break;
				}
				case EEventName.EN_GOODS_SUIPIAN_ADD:
				case EEventName.EN_GOODS_SUIPIAN_SET:
				{
					if(UIModulesState.open != this.mState)
					{
						break;
					}
					// Fragment changes recheck both WuJiang container sub-states, composing and
					// star upgrade.
					this.mNonPersistenLogicMember.mWuJiangContainerPrompt.ChangeSubState(UIPromptSubName.DATING_WUJIANGCONTAINER_COMPOSED, PlayState.mainPlayer.HasCanComposedWuJiang());
					this.mNonPersistenLogicMember.mWuJiangContainerPrompt.ChangeSubState(UIPromptSubName.DATING_WUJIANGCONTAINER_UPGRADESTAR, PlayState.mainPlayer.HasCanUpgradeStar());
					break;
				}
				case EEventName.EN_MAINPLAYER_ADD_GOODS:
				case EEventName.EN_MAINPLAYER_REMOVE_GOODS:
				case EEventName.EN_MAINPLAYER_SET_GOODS:
				{
					if(UIModulesState.open != this.mState)
					{
						break;
					}
					// The same box or double-pay-card rule that Open uses for the bag dot.
					if(PlayState.mainPlayer.hasBaoXiang() || PlayState.mainPlayer.hasDoublePayCard())
					{
						this.mNonPersistenLogicMember.mBagPrompt.ChangeSubState(UIPromptSubName.DATING_BAG, true);

					}
					else
					{
						this.mNonPersistenLogicMember.mBagPrompt.ChangeSubState(UIPromptSubName.DATING_BAG, false);
					}
					break;
				}
				case EEventName.EN_SIGNIN_PROMPT_UPDATE:
				{
					if(UIModulesState.open != this.mState)
					{
						break;
					}

					this.mNonPersistenLogicMember.mSignPrompt.ChangeSubState(UIPromptSubName.DATING_SIGNIN, PlayState.mainPlayer.mCompleteMember.mSignNeedPrompt);
					break;
				}
				case EEventName.EN_MAINPLAYER_LEVELUP:
				{
					if(UIModulesState.open != this.mState)
					{
						break;
					}

					this.mNonPersistenLogicMember.mBuyTreasurePrompt.ChangeSubState(UIPromptSubName.DATING_BUYTREASURE, PlayState.mainPlayer.FreeThreasure());
					// A level-up can unlock the shops or the tavern, so the greying is recomputed
					// along with the tavern prompt.
					this.RefreshGongNengLockState();
					break;
				}
				
				case EEventName.EN_CHOUBAOXIANG_UPDATE:
				{
					if(this.mState != UIModulesState.open)
					{
						break;
					}
					this.mNonPersistenLogicMember.mBuyTreasurePrompt.ChangeSubState(UIPromptSubName.DATING_BUYTREASURE, PlayState.mainPlayer.FreeThreasure());
					break;
				}
				case EEventName.EN_FIRSTUPDATE_ONCETASK:
				case EEventName.EN_REFRESH_ONCETASK:
				{
					if(this.mState != UIModulesState.open)
					{
						break;
					}
					this.mNonPersistenLogicMember.mUITaskPrompt.ChangeSubState(UIPromptSubName.DATING_TASK_ONCETASK,  PlayState.mainPlayer.OnceTaskPromptState());
					break;
				}
				case EEventName.EN_FIRSTUPDATE_DAILYTESK:
				case EEventName.EN_REFRESH_DAILYTASK:
				{
					if(this.mState != UIModulesState.open)
					{
						break;
					}
					this.mNonPersistenLogicMember.mUITaskPrompt.ChangeSubState(UIPromptSubName.DATING_TASK_DAILYTASK,  PlayState.mainPlayer.DailyTaskPromptState());
					break;
				}
				case EEventName.EN_REFRESH_TEQUANFULI:
                {
                    if (this.mState != UIModulesState.open)
                    {
                        break;
                    }
                    this.mNonPersistenLogicMember.mUITaskPrompt.ChangeSubState(UIPromptSubName.DATING_TASK_TeQuanFuLi, PlayState.mainPlayer.TeQuanFuLiPromptState());
                    break;
                }
				case EEventName.EN_UNION_JOINREQUEST:
				{
					if(this.mState != UIModulesState.open)
					{
						break;
					}
					this.mNonPersistenLogicMember.mUnionPrompt.ChangeSubState(UIPromptSubName.DATING_UNION, PlayState.mainPlayer.DatingUnionTips());
					break;
				}
				case EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE:
				{
					if(this.mState != UIModulesState.open)
					{
						break;
					}
					// A diamond purchase refreshes the VIP label, the first-recharge entry and the
					// VIP red dot together.
					this.mVIPLabel.text = PlayState.mainPlayer.Attribute.mVIPLevel.ToString();

                    this.UpdateShouChongBtn();

					this.SetVipTiShi();
					break;
				}

                case EEventName.EN_NORMAL_FB_SELECT_BAOXIANG_UPDATE:
                {
                    if (this.mState != UIModulesState.open)
                    {
                        break;
                    }
					this.mNonPersistenLogicMember.mPVEPrompt.ChangeSubState(UIPromptSubName.CHAPTER_BAOXIANG, PlayState.mainPlayer.CanGetChapterStarBaoXiang());
                    break;
                }
				case EEventName.EN_REFRESH_ACTIVITY_UI:
                {
                    if(UIModulesState.open == this.mState)
					{
                        // Only the TeQuanFuLi entry is refreshed for this event; the other special
                        // entries keep their state.
                        UpdateTeQuanEntry();
                    }
					break;
                }
			}
			return true;
        }

		private void updateJingBi()
		{
			// Gold is formatted with group separators through "N0"; for example, 1234567 becomes
			// "1,234,567" in an English culture. A pulse plays only when the label already differs
			// from both the captured old text and the new text, and it is skipped for the first
			// such change after Open. At Open the label equals mOldJingBiCount, so nothing plays.
			// The next change only clears mFirstUpdateJingBi, and later changes pulse. The shadow
			// label always receives the same text.
			if(null != this.mJingBiCountLabel && null != PlayState.mainPlayer)
			{
				string newLabelText = PlayState.mainPlayer.Attribute.mCurJinBi.ToString("N0");
				if(this.mJingBiCountLabel.text != this.mOldJingBiCount && this.mJingBiCountLabel.text != newLabelText)
				{
					if(false == this.mFirstUpdateJingBi)
					{
						this.mJingBiScale.ResetToBeginning();
						this.mJingBiScale.PlayForward();
					}
					else
					{
						this.mFirstUpdateJingBi = false;
					}
				}
				
				this.mJingBiCountLabel.text = newLabelText;
                this.mJingBiCountLabelShadow.text = newLabelText;
			}
		}
		
		void UpdateName()
		{
			// Writes the name only when it differs from the label text.
			if(null != PlayState.mainPlayer && null != this.mMainPlayerName && this.mMainPlayerName.text != PlayState.mainPlayer.Attribute.mName)
			{
				this.mMainPlayerName.text = PlayState.mainPlayer.Attribute.mName;
			}
		}

		private void updateRMB()
		{
			// Same flow as updateJingBi, applied to the RMB labels and the mFirstUpdateRMB flag.
			if(null != this.mRMBCountLabel && null != PlayState.mainPlayer)
			{
				string newLabelText = PlayState.mainPlayer.Attribute.mCurRMB.ToString("N0");
				if(this.mRMBCountLabel.text != this.mOldRMBCount && this.mRMBCountLabel.text != newLabelText)
				{
					if(false == this.mFirstUpdateRMB)
					{
						this.mRMBScale.ResetToBeginning();
						this.mRMBScale.PlayForward();
					}
					else
					{
						this.mFirstUpdateRMB = false;
					}
				}
				
				this.mRMBCountLabel.text = newLabelText;
                this.mRMBCountLabelShadow.text = newLabelText;
			}
		}

		private void updateJingLi()
		{
			// The label shows "current/limit"; for example, 45 stamina with a limit of 120 shows
			// "45/120". The pulse check compares the label against the bare current value, not
			// against that combined text.
			if(null != this.mJingLiCountLabel && null != PlayState.mainPlayer)
			{
				if(this.mJingLiCountLabel.text != this.mOldJingLiCount && this.mJingLiCountLabel.text != PlayState.mainPlayer.Attribute.mCurTiLi.ToString())
				{
					if(false == this.mFirstUpdateJingLi)
					{
						this.mJingLiScale.ResetToBeginning();
						this.mJingLiScale.PlayForward();
					}
					else
					{
						this.mFirstUpdateJingLi = false;
					}
				}
				
				this.mJingLiCountLabel.text = PlayState.mainPlayer.Attribute.mCurTiLi.ToString()+ "/" + Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit.ToString();
                this.mJingLiCountLabelShadow.text = this.mJingLiCountLabel.text;
			}
		}
		
		private void updateMainPlayerLevel()
		{
			// Both the label and the main player are checked, so this does nothing before Open
			// finds the label.
			if(null != this.mMainPlayerLevelLable && null != PlayState.mainPlayer)
			{
				this.mMainPlayerLevelLable.text = PlayState.mainPlayer.Attribute.mLevel.ToString();
			}
		}

		//玩家头像显示
		private void updateMainPlayerHeadInfo()
		{
			// Sets the head sprite from the player's small head image, using its atlas and its
			// sprite name.
			if(null != this.mMainPlayerHeadSprite && null != PlayState.mainPlayer)
			{
				PlayerHeadImg playerHeadImg = PlayState.mainPlayer.GetSmallHeadImg();
				CommonUtils.SetIcon(this.mMainPlayerHeadSprite, playerHeadImg.headImgAltas, playerHeadImg.headImg);
			}
		}

		//判断是否要显示邮件图标
		public void UpdateMail()
		{
            // Public and guarded against a missing UI, so it can be called while the screen is
            // closed. The mail red dot follows mNewMail.
            if (null == this.mDaTingMainUI)
            {
                return;
            }

			GameObject mailButton = this.mDaTingMainUI.GameObject.transform.FindChild(mMailBtnName).gameObject;
			if(null != mailButton && null != PlayState.mainPlayer)
			{
				GameObject tishi = mailButton.transform.FindChild(this.mPromptSpriteName).gameObject;
				tishi.SetActive(PlayState.mainPlayer.Attribute.mNewMail);
			}			
		}

		#region main button event response

		public void UpdateTiaoZhanTiShi(bool enable)
		{
            // Public and guarded against a missing UI; it toggles the arena red dot only when the
            // dot's state differs from the requested one. Update passes false every frame, so the
            // dot stays hidden while the screen is open.
            if (null == this.mDaTingMainUI)
            {
                return;
            }

			GameObject mTiTiaoZhanTiShi = this.mDaTingMainUI.GameObject.transform.FindChild(mTiaoZhanTiShi).gameObject;
			if(mTiTiaoZhanTiShi.activeSelf != enable)
			{
				mTiTiaoZhanTiShi.SetActive(enable);
			}
		}
		
		//包裹菜单按钮
		private void BagOnClick(GameObject go)
		{
			// Posts an event instead of opening the bag module directly.
			Event evtOpenBagUI = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_BAG_UI);
			Singleton<EventManager>.GetSingleton().PostEvent(evtOpenBagUI);
		}
		
		//战斗系统按钮
		private void BattleOnClick(GameObject obj)
		{
			// Always opens with the fixed arguments 1, 1 and EFBRL_NORMAL.
			ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.Normal, 1, 1, EFBRegionLevel.EFBRL_NORMAL);
		}
		
		//竞技
		private void TiaoZhanOnClick(GameObject obj)
		{
              Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<WuJiangCaoZuoUI>().Open(WuJiangCaoZuoUI.OperType.BuZhen, null);
        }

		private void OnceTaskOnClick(GameObject obj)
		{
            // Opens ArenaMainUI with false and refreshes it immediately.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaMainUI>().Open(false);
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaMainUI>().Refresh();
		}

        /// <summary>
        /// Empty: clicking does nothing, though this entry's prompt is still kept up to date.
        /// </summary>
        private void WuJiangContainerOnClick(GameObject obj)
        {
        }


        private void MainPlayerHeadOnClick(GameObject obj)
        {
            Event evtOpenMainPlayer = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_MAINPLAYER_UI);
            Singleton<EventManager>.GetSingleton().PostEvent(evtOpenMainPlayer);
        }

		//邮件
		private void MailBtnOnClick(GameObject go)
		{
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HunsiEnterUI>().Open();
		}

		//活动
		private void ActivityBtnOnClick(GameObject go)
		{
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_ACTIVITY_UI);
			Singleton<EventManager>.GetSingleton().PostEvent(evt);
		}
		
		//充值
		private void ChongZhiOnClick(GameObject go)
		{
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
			// Opens the VIP UI on the TEQUAN page when VIP rewards are waiting, otherwise on the
			// PAY page. This is the same check that drives the VIP red dot.
			if (PlayState.mainPlayer.hasVIPRewards())
			{
				evt.AddParam("type", VIPUIType.TEQUAN);
			}
			else
			{
				evt.AddParam("type", VIPUIType.PAY);
			}
			
			Singleton<EventManager>.GetSingleton().PostEvent(evt);
			
		}
		
		//排行榜
		private void PaiHangBangOnClick(GameObject go)
		{
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_RANKLIST_UI);
			Singleton<EventManager>.GetSingleton().PostEvent(evt);
		}

		public void SetActivityTiShi(bool show)
		{
			// Ignored unless open, so callers need not check the state first.
			if(this.mState == UIModulesState.open)
			{
				this.mDaTingMainUI.GameObject.transform.FindChild(mActivityTiShi).gameObject.SetActive(show);
			}
		}

		public void SetVipTiShi()
		{
			if(this.mState == UIModulesState.open)
			{
				// The red dot follows hasVIPRewards; ignored unless open.
				this.mDaTingMainUI.GameObject.transform.FindChild(mVipTiShi).gameObject.SetActive(PlayState.mainPlayer.hasVIPRewards());
			}
		}
		//签到
		private void SignInOnClick(GameObject obj)
		{
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_SIGNIN_UI);
			Singleton<EventManager>.GetSingleton().PostEvent(evt);
		}
		#endregion

		#region qiehuan

		private void QieHuanButtonTweenFinish()
		{
			// Each finished tween flips the flag once, so two finishes return it to its previous
			// value.
			this.mQieHuanType = !this.mQieHuanType;
		}

        private void OnClickBuyVp(GameObject go)
        {
            Singleton<UIModulesManager>.GetSingleton().BuyTiLiZhiDialog.Open();
        }
        private void OnClickBuyJinBi(GameObject go)
        {
            Singleton<UIModulesManager>.GetSingleton().BuyJinBiDialog.Open();
        }

        private void OnClickRMB(GameObject go)
        {
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
			evt.AddParam("type", VIPUIType.PAY);
			// Uses SendEvent rather than the PostEvent used by the other handlers here, and always
			// asks for the PAY page.
			Singleton<EventManager>.GetSingleton().SendEvent(evt);
        }

		//酒馆，抽宝箱按钮
		private void TavernButtonOnClick(GameObject obj)
		{
			// The level is widened to Int64 and compared with mLevelRequire, the same rule as
			// IsTavernLocked. Below the requirement, a short message formatted from string 100169
			// with the required level is posted instead of opening the tavern.
			if ((Int64)PlayState.mainPlayer.Attribute.mLevel < Singleton<DrawBaoXiangProperty>.GetSingleton().mLevelRequire)
			{
				Event evtTips = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
				evtTips.AddParam("MSG", string.Format(StrTable.getStr(100169), Singleton<DrawBaoXiangProperty>.GetSingleton().mLevelRequire.ToString()));
				Singleton<EventManager>.GetSingleton().PostEvent(evtTips);
			}
			else
			{
				Event evtOpenbuytreasure = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_BUYTREASURE_UI);
				Singleton<EventManager>.GetSingleton().PostEvent(evtOpenbuytreasure);
			}
		}
		#endregion
        
        #region EntryList
        public void EnableSecondLoginDayEntry(bool enable)
        {
            // Ignored unless open. Showing the entry attaches the shared jiangli particle,
            // creating it if it is null; hiding it only clears this texture. The row is laid out
            // again in both cases.
            if (this.mState == UIModulesState.open)
            {
                this.mDaTingMainUI.GameObject.transform.FindChild(mSecondDayEntry).gameObject.SetActive(enable);
                if (enable)
                {
                    if (this.mNonPersistenLogicMember.mJiangliEntryParticle == null)
                    {
                        this.mNonPersistenLogicMember.mJiangliEntryParticle = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_jiangli", 64, 5, 0, 1);
                    }
                    this.mDaTingMainUI.GameObject.transform.FindChild(this.mSecondDayEntryParticle).GetComponent<UITexture>().mainTexture = this.mNonPersistenLogicMember.mJiangliEntryParticle.renderTexture;
                }
                else
                {
                    this.mDaTingMainUI.GameObject.transform.FindChild(this.mSecondDayEntryParticle).GetComponent<UITexture>().mainTexture = null;
                }
                this.RePosSpecialEntryPosition();
            }
        }

        public void UpdateXianShiShenJiangEntry(CMsgUpdateLTSJInfo info)
        {
            // Ignored when closed or when info is null. ActiveID above 0 shows the entry. The red
            // dot is on if FreeTimes is above 0, otherwise if WuJiangState is 1, otherwise if any
            // PrizeGoodsState element equals 1. For example, FreeTimes 0, WuJiangState 0 and
            // PrizeGoodsState [0, 2, 1] turn it on. The loop does not stop at the first match, but
            // the result is the same.
            if (this.mState == UIModulesState.open && info != null)
            {
                bool isOpenThisEntry = info.ActiveID > 0;
                this.mDaTingMainUI.GameObject.transform.FindChild(this.mXianShiShenJiangEntry).gameObject.SetActive(isOpenThisEntry);
                if (isOpenThisEntry)
                {
                    if (this.mNonPersistenLogicMember.mJiangliEntryParticle == null)
                    {
                        this.mNonPersistenLogicMember.mJiangliEntryParticle = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_jiangli", 64, 5, 0, 1);
                    }
                    this.mDaTingMainUI.GameObject.transform.FindChild(this.mXianShiShenJiangParticle).GetComponent<UITexture>().mainTexture = this.mNonPersistenLogicMember.mJiangliEntryParticle.renderTexture;
                }
                else
                {
                    this.mDaTingMainUI.GameObject.transform.FindChild(this.mXianShiShenJiangParticle).GetComponent<UITexture>().mainTexture = null;
                }
                bool isTiShi = false;
                if (info.FreeTimes > 0)
                {
                    isTiShi = true;
                }
                else if (info.WuJiangState == 1)
                {
                    isTiShi = true;
                }
                else
                {
                    int count = 0;
                    while (count < info.PrizeGoodsState.Count)
                    {
                        if (info.PrizeGoodsState[count] == 1)
                        {
                            isTiShi = true;
                        }
                        count++;
                    }
                }
                this.mDaTingMainUI.GameObject.transform.FindChild(this.mXianShiShenJiangTiShi).gameObject.SetActive(isTiShi);
                this.RePosSpecialEntryPosition();
            }
        }

        public void SecondLoginDayRewardCanGetAble(bool enable)
        {
            if (this.mState == UIModulesState.open)
            {
                // Toggles the second-day red dot only when its current state differs; ignored
                // unless open.
                if (this.mDaTingMainUI.GameObject.transform.FindChild(this.mSecondDayTiShi).gameObject.activeSelf != enable)
                {
                    this.mDaTingMainUI.GameObject.transform.FindChild(this.mSecondDayTiShi).gameObject.SetActive(enable);
                }
            }
        }
        #endregion


        #region 解锁逻辑

        private bool IsPuTongShopLocked()
        {
            // Locked below level 1. RefreshGongNengLockState combines this with
            // IsDuiHuanShopLocked for the shop root.
            return PlayState.mainPlayer.Attribute.mLevel < 1;
        }

        private bool IsDuiHuanShopLocked()
        {
            // Uses the same stage id formula as DuiHuanShopActive, mOpenShenMiModuleGuanKaLimit *
            // 10 + 1, cast to int here.
            return !ChapterGuanKaCommonInfo.GuanKaHasPassed(((int)Singleton<GlobalSetup>.GetSingleton().mOpenShenMiModuleGuanKaLimit) * 10 + 1);
        }

        private bool IsTavernLocked()
        {
            return (Int64)PlayState.mainPlayer.Attribute.mLevel < Singleton<DrawBaoXiangProperty>.GetSingleton().mLevelRequire;
        }

        private void SetGongNengLockState(Transform trans, bool bGrey)
        {
            // GetComponentsInChildren is called without includeInactive, so only active children
            // are visited, and objects hidden at this moment keep their current look. Sprites
            // without an atlas sprite and the LockMask itself are skipped.
            UISprite[] sprites = trans.GetComponentsInChildren<UISprite>();
            foreach (UISprite sprite in sprites)
            {
                if (sprite.GetAtlasSprite() != null && sprite.name != "LockMask")
                {
					// Stripping "Grey" first keeps the calls repeatable: an atlas named "IconGrey"
					// becomes "Icon", and greying it again yields "IconGrey" rather than
					// "IconGreyGrey".
					string atlasName = sprite.atlas.name.Replace("Grey", "");
                    if (bGrey)
                    {
						CommonUtils.SetIcon(sprite, atlasName + "Grey", sprite.spriteName);
                    }
                    else
                    {
						CommonUtils.SetIcon(sprite, atlasName, sprite.spriteName);
                    }
                }
            }

            // Locking also removes label gradients and disables textures and play-tweens, so under
            // a locked entry the open-effect textures stop drawing and the tweens no longer react.
            UILabel[] labels = trans.GetComponentsInChildren<UILabel>();
            foreach (UILabel label in labels)
            {
                label.applyGradient = !bGrey;
            }

            UITexture[] textures = trans.GetComponentsInChildren<UITexture>();
            foreach (UITexture texture in textures)
            {
                texture.enabled = !bGrey;
            }

            UIPlayTween[] tweens = trans.GetComponentsInChildren<UIPlayTween>();
            foreach (UIPlayTween tween in tweens)
            {
                tween.enabled = !bGrey;
            }

            // The mask is created once under the entry as a 68 by 68 sprite at depth 50, using
            // atlas JiChuTuBiao_New_4 and sprite BZ_houbeisuo. Later calls only toggle it. Its
            // name keeps the greying loop above from recoloring it.
            Transform maskTrans = trans.FindChild("LockMask");
            if (bGrey)
            {
                if (maskTrans == null)
                {
                    GameObject maskObj = new GameObject();
                    maskObj.name = "LockMask";
                    maskObj.layer = trans.gameObject.layer;
                    maskObj.transform.parent = trans;
                    maskObj.transform.localPosition = Vector3.zero;
                    maskObj.transform.localScale = Vector3.one;
                    UISprite mask = maskObj.AddComponent<UISprite>();
                    CommonUtils.SetIcon(mask, "JiChuTuBiao_New_4", "BZ_houbeisuo");
                    mask.depth = 50;
                    mask.SetDimensions(68, 68);
                }
                else
                {
                    maskTrans.gameObject.SetActive(true);
                }
            }
            else
            {
                if (maskTrans != null)
                {
                    maskTrans.gameObject.SetActive(false);
                }
            }
        }

        private void RefreshGongNengLockState()
        {
            // The shop root is greyed only when both sub-shops are locked. For example, at level 1
            // without the exchange stage passed, only the DuiHuan entry greys and the root stays
            // normal. The tavern follows IsTavernLocked.
            Transform zhuangBeiRootEntry = this.mDaTingMainUI.GameObject.transform.FindChild(mZhuangBeiRootEntry);
            Transform chengzhangEntry = this.mDaTingMainUI.GameObject.transform.FindChild(mEquipComposeBtnName).transform;
            Transform putongEntry = this.mDaTingMainUI.GameObject.transform.FindChild(mEquipmentBtnName);
            Transform caijieEntry = this.mDaTingMainUI.GameObject.transform.FindChild(mEquipDecomposeBtnName);
            Transform jiBanEntry = this.mDaTingMainUI.GameObject.transform.FindChild(mJiBanButton);
            Transform unionEntry = this.mDaTingMainUI.GameObject.transform.FindChild(mUnionName);

            Transform shopEntryRoot = this.mDaTingMainUI.GameObject.transform.FindChild(mShangDianRootEntry);
            this.SetGongNengLockState(shopEntryRoot, (IsPuTongShopLocked() && IsDuiHuanShopLocked()));
            Transform puTongEntry = this.mDaTingMainUI.GameObject.transform.FindChild(mNormalShopName);
            this.SetGongNengLockState(puTongEntry, IsPuTongShopLocked());
            Transform duiHuanEntry = this.mDaTingMainUI.GameObject.transform.FindChild(mDuiHuanShopName);
            this.SetGongNengLockState(duiHuanEntry, IsDuiHuanShopLocked());

            Transform jiuGuanEntry = this.mDaTingMainUI.GameObject.transform.FindChild(mTavernButton);
            this.SetGongNengLockState(jiuGuanEntry, IsTavernLocked());
        }
		
		#endregion


		#region otherfunction
		void OnClickQiFu(GameObject go)
		{
			// Shows a two-button GM dialog. On confirm, a player not at level 80 sends two
			// ECT_DEBUG chat messages and then sees string 100941; a player already at level 80
			// sees string 100942. Either way the confirm dialog hides itself afterwards, and both
			// other callbacks just hide it.
			Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100940), StrTable.getStr(100939), "", StrTable.getStr(100134), StrTable.getStr(100138), (UI2DBase self) =>
				{
					if(80 != PlayState.mainPlayer.Attribute.mLevel)
					{
						CCMsgChatToSvr chat = new CCMsgChatToSvr();
						chat.type = EChatType.ECT_DEBUG;
						// The same message object is sent twice, with its Text changed between the
						// two Send calls.
						chat.Text = "//allall";
						
						Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgChatToSvr, chat, ENetSession.ENS_C2S);
						chat.Text = "//setlevel 80";
						Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgChatToSvr, chat, ENetSession.ENS_C2S);

                        Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100940), StrTable.getStr(100941), "", StrTable.getStr(100028), new MsgBox.VoidDelegate((UI2DBase localself) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(localself);
                        }), new MsgBox.VoidDelegate((UI2DBase localself) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(localself);
                        }));
					}
					else
					{
                        Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100940), StrTable.getStr(100942), "", StrTable.getStr(100028), new MsgBox.VoidDelegate((UI2DBase localself) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(localself);
                        }), new MsgBox.VoidDelegate((UI2DBase localself) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(localself);
                        }));
					}
					
					Singleton<MsgBox>.GetSingleton().Hide(self);
				}, (UI2DBase self) =>
				{
					Singleton<MsgBox>.GetSingleton().Hide(self);
				}, (UI2DBase self) =>
				{
					Singleton<MsgBox>.GetSingleton().Hide(self);
				}, "GM", false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");
		}
		#endregion
    }
}
