/*
 * Runs a screen with two card-draw pools, laid out under "Moon" (type 1) and "Sun" (type 2) UI
 * paths: it shows costs, the Moon pool's level and experience, and optional supplement-hero slots,
 * and sends draw requests. Init creates state that survives closing (chosen supplement heroes and
 * reminder toggles). Each Open builds a fresh NonPersistenLogicMember, swaps the camera and render
 * settings, builds a 3D backdrop, binds buttons, and fills the view through Refresh and
 * RefreshQiYuanInfo. Click handlers check tickets, currency and the daily limit, may show message
 * boxes, then call SendMessege. Replies arrive as events in OnEvent, which refreshes the view;
 * FlashUI and Update animate the experience bar. Close undoes Open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class CallCradUI : BaseUI
    {
        /// <summary>
        /// Time elapsed since the last recorded Sun-pool draw. ChangeEffect sets it just before it
        /// computes Totalhours.
        /// </summary>
        private System.TimeSpan timespan;

        /// <summary>
        /// Label under the Sun tips path. Open looks it up once for each opening.
        /// </summary>
        private UILabel label;

        /// <summary>
        /// Prefab name passed to UIManager.Create2DUI in Open. The result becomes mUI2DBase, and
        /// every path string below resolves against it.
        /// </summary>
        private string mUIname = "CalledTemple";

        /// <summary>
        /// The path strings from here on are child paths that CommonUtils.GetComponent and
        /// GetGameObject look up under mUI2DBase on each access. "Moon/..." entries belong to the
        /// type-1 pool and "Sun/..." entries to the type-2 pool, so renaming a node in the prefab
        /// means editing the matching string here.
        /// </summary>
        private string mMoonButton = "Moon/CallButton";

        private string mSunButton = "Sun/CallButton";

        private string mSunTips = "Sun/Tips";

        private string Level = "Moon/Level";

        private string jingyantiao = "Moon/jingyantiao";

        private string dikuang = "Moon/dikuang";

        private string BulediamondNum = "Moon/CallButton/BulediamondNum";

        private string mBulediamondsprite = "Moon/CallButton/Bulediamond";

        private string mReddiamondsprite = "Sun/CallButton/Reddiamond";

        /// <summary>
        /// CheckCardPoolButtonBule and CheckCardPoolButtonBule1 are two separate buttons. Open
        /// binds both to CheckCardPoolBule.
        /// </summary>
        private string CheckCardPoolButtonBule = "Moon/ChaKanBtn";

        private string CheckCardPoolButtonRed = "Sun/CheckCardPoolButton";

        private string CheckCardPoolButtonBule1 = "Moon/CheckCardPoolButton";

        private string ReddiamondNum = "Sun/CallButton/ReddiamondNum";

        private string ReddiamondZheKou = "Sun/CallButton/ReddiamondZheKou";

        private string mSunZheKou = "Sun/ValueZheKou";

        private string mZheKouSpr = "Sun/ZheKou";

        /// <summary>
        /// Refresh puts this atlas and sprite on the Sun single-draw and ten-draw cost icons
        /// whenever the player lacks enough Sun tickets, so the price is shown with this icon
        /// instead of the ticket icon.
        /// </summary>
        private string mBuleDemonAtlas = "JiChuTuBiao2";

        private string mBuleDemonSprites = "TY_zuanshi";

        private string mRedDemonAtlas = "JiChuTuBiao2";

        private string mRedDemonSprites = "TY_bangzuan";

        /// <summary>
        /// Hours left in the Sun pool's free cycle, computed by ChangeEffect as
        /// RedCheckCardFreeCycle minus the hours elapsed. The starting value is positive, so before
        /// the first computation it does not count as elapsed.
        /// </summary>
        private double Totalhours = 1.0;

        private string mParticle_Moon = "Moon/Particle_Moon";

        private string mParticle_sun = "Sun/Particle_sun";

        private string mMoonCanCalledNum = "Moon/CardNum/AllNum";

        private string mSunCanCalledNum = "Sun/CardNum/AllNum";

        private string mTiShiMoon = "Moon/TiShi";

        private string mTiShiSun = "Sun/TiShi";

        private string mParticle_jindutiao = "Moon/Particle_jindutiao";

        private string mBaoDianTiShi = "Sun/BaoDianTiShi";

        /// <summary>
        /// Path of the daily-limit label. Refresh hides it when CanCallCardTimesOneDay is below 1.
        /// </summary>
        private string mCallTimes = "CallTimes";

        private string mMoonSup = "Moon/QiYuan";

        private string mMoonSupUnChoose = "Moon/QiYuan/None";

        private string mMoonSupTimesLabel = "Moon/QiYuan/Times";

        private string mSunSup = "Sun/QiYuan";

        private string mSunSupUnChoose = "Sun/QiYuan/None";

        private string mSunSupTimesLabel = "Sun/QiYuan/Times";

        private string mTenCallForBuleBtn = "Moon/TenCallButton";

        private string mTenCallForBuleMoney = "Moon/TenCallButton/BulediamondNum";

        private string mTenCallForBuleLabel = "Moon/TenCallButton/Label";

        private string mTenCallForRedBtn = "Sun/TenCallButton";

        private string mTenCallForRedBtnMoney = "Sun/TenCallButton/ReddiamondNum";

        private string mTenCallForRedLabel = "Sun/TenCallButton/Label";

        private string mTenCallforBuleParticle = "Moon/TenCallButton/Particle_Moon";

        private string mTenCallForRedDamSpr = "Sun/TenCallButton/Reddiamond";

        private string mTemCallForRedParticle = "Sun/TenCallButton/Particle_sun";

        /// <summary>
        /// Per-opening state. Open creates it and Close destroys it and sets it to null, so the
        /// click handlers, OnEvent and Update, which all dereference it, can only work while the
        /// screen is open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// Created once in Init and kept across Close and Open. Hero choices and reminder toggles
        /// made during one opening are still there at the next one.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Dispatches the registered events to OnEvent. Init creates it and UnInit drops it, so the
        /// event registration calls in Open and Close need Init to have run first.
        /// </summary>
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Set when a draw result arrives (EN_KAPIAN) or when the result screen closes
        /// (CALLSUCCESSUICLOSE). Update keeps rewriting the level and experience labels while it is
        /// true, and clears it once the slider has reached the current experience ratio.
        /// </summary>
        private bool IsChange;

        private float time;

        /// <summary>
        /// Cleared by EN_KAPIAN. While true, ChangeEffect shows the Sun particle no matter how much
        /// time remains.
        /// </summary>
        private bool ischangeover;

        /// <summary>
        /// Holds everything that exists only while the screen is open: config snapshots, cached
        /// widgets, scene objects, computed prices and supplement counts. Destory releases the
        /// scene side of it.
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Last Sun draw time copied from the player attribute as a string. ChangeEffect treats
            /// an empty string as no time recorded and parses any other value with DateTime.Parse.
            /// </summary>
            public string timeforcard;

            public CardPoolProperty cardpoolprty;

            /// <summary>
            /// Moon pool level and experience as last shown. FlashUI compares them with the
            /// player's current values to size the slider growth, then overwrites them. Open sets
            /// the first values.
            /// </summary>
            public int level;

            public int Exp;

            /// <summary>
            /// Coroutine handle to stop on the GameManager singleton in Destory. It is null when
            /// nothing is running.
            /// </summary>
            public Coroutine mRefresh;

            public CameraChangeMoudle mCameraChangeMoudle;

            public RenderSettingChangeModule mRenderSettingChangeModule;

            public GameObject mSceneRoot;

            public GameObject mScene_HeroUI_plane;

            public UIRoleModelMoudle mWuJiangModel1;

            public UIRoleModelMoudle mWuJiangModel2;

            /// <summary>
            /// Animated slider on the dikuang path. FlashUI feeds it growth amounts and sets mFinsh
            /// so that OnFinishJinDuTiao runs when the animation ends.
            /// </summary>
            public AutoGrowSlider mGrowSlider;

            /// <summary>
            /// Discounted price of one Sun draw, shown in the discount label. Refresh computes it
            /// only when the player has no Sun ticket.
            /// </summary>
            public int mCurRedAch;

            /// <summary>
            /// Full price of one Sun draw, taken from the last entry of BaseConsumeForRed. Refresh
            /// assigns it only when the player holds no Sun ticket, so it stays zero until that
            /// case has happened at least once. RedZuanshiOnClick compares the player's currency
            /// against this value.
            /// </summary>
            public int mMaxRedAch;

            /// <summary>
            /// Daily draw limit from CanCallCardTimesOneDay. The single-draw handlers enforce it
            /// only when it is above zero, so 0 or a negative value means no limit is checked here.
            /// </summary>
            public int MaxCallTimes;

            public GameObject mMoonQiYuan;

            public GameObject mSunQiYuan;

            public UILabel mMoonSupTimesLabel;

            public UILabel mSunSupTimesLabel;

            /// <summary>
            /// Supplement picks still available for the Moon and Sun pools: the type's allowance
            /// minus the sum of used counts. RefreshQiYuanInfo computes both, and they can go
            /// negative. The slot click handlers open the selection screen only when the value is
            /// above zero.
            /// </summary>
            public int mBDTimes;

            public int mRDTimes;

            /// <summary>
            /// Minimum Moon pool level at which the supplement slots are shown and the supplement
            /// reminders appear. Note that the Sun handlers also compare against the Moon pool
            /// level.
            /// </summary>
            public int mOpenQiYuanLevel;

            /// <summary>
            /// Goods ID of the Sun-pool ticket, from RedCallCardForFreeGoodsID. Its count decides
            /// whether the Sun buttons show the ticket cost or the currency price.
            /// </summary>
            public string mRDAchID;

            /// <summary>
            /// Ten-draw prices computed once in Open from the pool config. They are not recomputed
            /// when Refresh runs.
            /// </summary>
            public int mTenCallForBuleMoney;

            public int mTenCallForRedMoney;

            /// <summary>
            /// Ends the coroutine if one is running, then destroys both role models through their
            /// own Destory before the scene root is removed. The root, made in CreatScene, was
            /// passed to both models and is the parent of the backdrop plane. DestroyImmediate
            /// removes the root and its children at once rather than at the end of the frame.
            /// Calling this twice would fail, because the models are set to null here.
            /// </summary>
            public void Destory()
            {
                if (this.mRefresh != null)
                {
                    GameManager.GetSingleton().StopCoroutine(this.mRefresh);
                    this.mRefresh = null;
                }
                this.mCameraChangeMoudle = null;
                this.mRenderSettingChangeModule = null;
                this.mWuJiangModel1.Destory();
                this.mWuJiangModel2.Destory();
                this.mWuJiangModel1 = null;
                this.mWuJiangModel2 = null;
                UnityEngine.Object.DestroyImmediate(this.mSceneRoot);
                this.mSceneRoot = null;
            }
        }

        /// <summary>
        /// Values here outlive a single opening. A hero ID of 0 means no supplement hero is chosen
        /// for that pool, and RefreshQiYuanInfo resets an ID to 0 when its pool or quality
        /// allowance is used up.
        /// </summary>
        private class PersistenLogicMember
        {
            public int mMoonSupHeroID;

            public int mSunSupHeroID;

            /// <summary>
            /// Whether to show the "no supplement hero chosen" reminder before a single draw. The
            /// checkbox delegate in each reminder box flips the matching flag.
            /// </summary>
            public bool IsShowTipsForMoonSup = true;

            public bool IsShowTipsForSunSup = true;
        }

        /// <summary>
        /// Registers the four events OnEvent handles. Open calls this and Close calls
        /// UnRegistNonPersistenEvent, so the two lists must stay in step or events would still
        /// reach OnEvent after mNonPersistenLogicMember is set to null.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_KAPIAN);
            mEventReceiver.RegisterEvent(EEventName.EN_PLAYERCARDBAOXIANGUPDATE);
            mEventReceiver.RegisterEvent(EEventName.CALLSUCCESSUICLOSE);
            mEventReceiver.RegisterEvent(EEventName.EN_CARDPOOLSUPSUCCESS);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.CALLSUCCESSUICLOSE);
            mEventReceiver.UnregisterEvent(EEventName.EN_KAPIAN);
            mEventReceiver.UnregisterEvent(EEventName.EN_PLAYERCARDBAOXIANGUPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_CARDPOOLSUPSUCCESS);
        }

        /// <summary>
        /// Hooks for events that should live from Init to UnInit. Both are empty, so nothing is
        /// registered for that span.
        /// </summary>
        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Must run before Open. Open, the click handlers and the event registration all rely on
        /// mPersistenLogicMember and mEventReceiver being set here.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Steps are ordered: the per-opening state and mUI2DBase must exist before any CommonUtils
        /// lookup, and cardpoolprty, mRDAchID, mOpenQiYuanLevel and the cached slot objects must be
        /// set before Refresh and RefreshQiYuanInfo read them. A second call while already open
        /// returns at once.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // Registers ExistOnClick as the top bar's back action, with a title from string 100389
            // and three currency types to display. Close undoes this with UnRegisterBackEvent.
            TopUI topUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
            UIEventListener.VoidDelegate backHandler = ExistOnClick;
            string title = StrTable.getStr(100389u, "Code.txt");
            List<PublicEnum.MoneyType> moneyTypes = new List<PublicEnum.MoneyType>();
            moneyTypes.Add(PublicEnum.MoneyType.MT_RedDiamond);
            moneyTypes.Add(PublicEnum.MoneyType.MT_BlueDiamond);
            moneyTypes.Add(PublicEnum.MoneyType.MT_JinBi);
            topUI.RegisterBackEvent(backHandler, title, moneyTypes);
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIname, UI2DBase.DepthLevel.Level_1500, UI2DBase.IntractiveWhitSceneType.Default);
            // Hides every other 2D UI except this one. Close reverses this with RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[]
            {
                mUI2DBase
            });
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            // Camera target is the scene offset plus (0, 0, -3.64), which gives (3300, -5000,
            // 6996.36). That is 3.64 units in front of the root that CreatScene places at (3300,
            // -5000, 7000), so the camera looks at the backdrop. Both offsets must change
            // together.
            mNonPersistenLogicMember.mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(0f, 0f, -3.64f) + new Vector3(3300f, -5000f, 7000f), Quaternion.Euler(new Vector3(0f, 0f, 0f)), 30f, -1f);
            mNonPersistenLogicMember.mCameraChangeMoudle.ChangeCamera();
            mNonPersistenLogicMember.mRenderSettingChangeModule = new RenderSettingChangeModule(RenderSettingChangeModule.UseType.CallCard);
            mNonPersistenLogicMember.mRenderSettingChangeModule.ChangeRenderSetting();
            CreatScene();
            // The supplement count labels are cached here because RefreshQiYuanInfo writes their
            // color and text every time it runs.
            mNonPersistenLogicMember.mMoonSupTimesLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mMoonSupTimesLabel);
            mNonPersistenLogicMember.mSunSupTimesLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mSunSupTimesLabel);
            RegistUpdate();
            RegistNonPersistenEvent();
            // Each button is bound through UIButtonDelayMgr with this screen as owner, a numeric
            // argument, and the handler to call on click.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mMoonButton).gameObject, 9, new UIEventListener.VoidDelegate[] { BuleZuanshiOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mSunButton).gameObject, 1, new UIEventListener.VoidDelegate[] { RedZuanshiOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UIWidget>(mUI2DBase, CheckCardPoolButtonBule).gameObject, 9, new UIEventListener.VoidDelegate[] { CheckCardPoolBule }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UIWidget>(mUI2DBase, CheckCardPoolButtonRed).gameObject, 9, new UIEventListener.VoidDelegate[] { CheckCardPoolRed }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UIWidget>(mUI2DBase, CheckCardPoolButtonBule1).gameObject, 9, new UIEventListener.VoidDelegate[] { CheckCardPoolBule }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UIWidget>(mUI2DBase, mBaoDianTiShi).gameObject, 9, new UIEventListener.VoidDelegate[] { mBaoDianTiShiOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UIWidget>(mUI2DBase, mTenCallForBuleBtn).gameObject, 9, new UIEventListener.VoidDelegate[] { TenCallForBuleOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UIWidget>(mUI2DBase, mTenCallForRedBtn).gameObject, 9, new UIEventListener.VoidDelegate[] { TenCallForRedOnClick }, null, null, false);
            // Baseline values: the last Sun draw time for ChangeEffect, the pool config snapshot,
            // and the Moon level and experience that FlashUI later compares against.
            mNonPersistenLogicMember.timeforcard = PlayState.mainPlayer.Attribute.mLastRDGetCardTime;
            mNonPersistenLogicMember.cardpoolprty = Singleton<CardPoolCfgMgr>.GetSingleton().GetcardProty();
            // The supplement unlock level is the PaiDianLevelCondition of the opening condition
            // with this ID.
            OpeningCondition openingConditionById = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(130);
            mNonPersistenLogicMember.mOpenQiYuanLevel = openingConditionById.PaiDianLevelCondition;
            mNonPersistenLogicMember.level = PlayState.mainPlayer.Attribute.mBDPoolLevel;
            mNonPersistenLogicMember.Exp = PlayState.mainPlayer.Attribute.mBDPoolExp;
            mNonPersistenLogicMember.mRDAchID = mNonPersistenLogicMember.cardpoolprty.RedCallCardForFreeGoodsID;
            label = CommonUtils.GetComponent<UILabel>(mUI2DBase, mSunTips);
            mNonPersistenLogicMember.mMoonQiYuan = CommonUtils.GetGameObject(mUI2DBase, mMoonSup);
            mNonPersistenLogicMember.mSunQiYuan = CommonUtils.GetGameObject(mUI2DBase, mSunSup);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mNonPersistenLogicMember.mMoonQiYuan, 1, new UIEventListener.VoidDelegate[] { mOpenMoonSupOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mNonPersistenLogicMember.mSunQiYuan, 1, new UIEventListener.VoidDelegate[] { mOpenSunSupOnClick }, null, null, false);
            // Config for the current Moon level. Its UpgradeExpLimit is the denominator for the
            // experience label and the slider. At max level the label reads "MAX" instead of
            // experience/limit.
            CardPoolCfg cardPoolCfg = Singleton<CardPoolCfgMgr>.GetSingleton().GetCardPoolCfg(1, PlayState.mainPlayer.Attribute.mBDPoolLevel);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, Level).text = "Lv." + PlayState.mainPlayer.Attribute.mBDPoolLevel;
            if (PlayState.mainPlayer.Attribute.mBDPoolLevel == Singleton<CardPoolCfgMgr>.GetSingleton().GetMaxLevel(1))
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, jingyantiao).text = "MAX";
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, jingyantiao).text = PlayState.mainPlayer.Attribute.mBDPoolExp + "/" + cardPoolCfg.UpgradeExpLimit;
            }
            // The slider starts at the experience ratio. For example, 30 experience with an
            // UpgradeExpLimit of 120 gives 0.25, and the label above reads "30/120".
            CommonUtils.GetComponent<UISlider>(mUI2DBase, dikuang).value = (float)PlayState.mainPlayer.Attribute.mBDPoolExp / ((float)cardPoolCfg.UpgradeExpLimit);
            // Attaches the four red-point indicators to the draw buttons. Close detaches them with
            // UnRegisterGameObject.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForBDcard>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Moon/CallButton/RedPoint"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForRDcard>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Sun/CallButton/RedPoint"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForTenBDcard>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Moon/TenCallButton/RedPoint"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForTenRDcard>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Sun/TenCallButton/RedPoint"));
            mNonPersistenLogicMember.mGrowSlider = CommonUtils.GetComponent<AutoGrowSlider>(mUI2DBase, dikuang);
            // Ten-draw Moon price is the unit price × draw count × discount out of 10000,
            // truncated to int. For example, 100 × 10 × 9000/10000 gives 900.
            mNonPersistenLogicMember.mTenCallForBuleMoney = (int)((float)mNonPersistenLogicMember.cardpoolprty.CheckCardByBuleForDiamond * (float)mNonPersistenLogicMember.cardpoolprty.BuleCheckTimes * (float)((float)mNonPersistenLogicMember.cardpoolprty.BuleCheckZheKou / 10000.0));
            // Ten-draw Sun price uses the last (highest) BaseConsumeForRed entry as the unit
            // price. For example, 300 × 10 × 8000/10000 gives 2400. The list must not be empty, or
            // the index becomes -1 and the lookup throws.
            mNonPersistenLogicMember.mTenCallForRedMoney = (int)((float)mNonPersistenLogicMember.cardpoolprty.BaseConsumeForRed[mNonPersistenLogicMember.cardpoolprty.BaseConsumeForRed.Count - 1] * (float)mNonPersistenLogicMember.cardpoolprty.RedCheckTimes * (float)((float)mNonPersistenLogicMember.cardpoolprty.RedCheckZheKou / 10000.0));
            // The round strings are '|'-separated. Only the first field is shown, so "10|20"
            // displays "10".
            string[] blueCallNums = mNonPersistenLogicMember.cardpoolprty.BuleCheckNumsRound.Split('|');
            string[] redCallNums = mNonPersistenLogicMember.cardpoolprty.RedCheckNumsRound.Split('|');
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mMoonCanCalledNum).text = $"{blueCallNums[0]}";
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mSunCanCalledNum).text = $"{redCallNums[0]}";
            // Refresh fills the costs. RefreshQiYuanInfo then may clear stale hero choices and
            // redraws both slots itself. The two slot calls after it redraw them again from the
            // same IDs.
            Refresh();
            RefreshQiYuanInfo();
            SupForMoonRefreshHeroInfo(mPersistenLogicMember.mMoonSupHeroID);
            SupForSunRefreshHeroInfo(mPersistenLogicMember.mSunSupHeroID);
            OpenPost();
        }

        /// <summary>
        /// Writes the computed ten-draw prices and the string-100390 button captions. Refresh
        /// instead writes "xN" ticket counts on the Moon ten-draw cost label, and writes either
        /// "xN" or the currency price on the Sun one.
        /// </summary>
        private void RefreshDuoChou()
        {
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mTenCallForBuleMoney).text = mNonPersistenLogicMember.mTenCallForBuleMoney.ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mTenCallForRedBtnMoney).text = mNonPersistenLogicMember.mTenCallForRedMoney.ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mTenCallForBuleLabel).text = string.Format(StrTable.getStr(100390u, "Code.txt"), CommonUtils.GetChineseNumber(mNonPersistenLogicMember.cardpoolprty.BuleCheckTimes));
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mTenCallForRedLabel).text = string.Format(StrTable.getStr(100390u, "Code.txt"), CommonUtils.GetChineseNumber(mNonPersistenLogicMember.cardpoolprty.RedCheckTimes));
        }

        /// <summary>
        /// The ten-draw Moon path needs BuleCheckTimes × CheckCardByBuleForArch tickets. For
        /// example, 10 × 1 requires 10 tickets, and 9 shows the short prompt. When the shared
        /// reminder flag is on and the Moon level has reached the unlock level, a confirmation box
        /// comes first. Otherwise the multi-draw request is sent at once.
        /// </summary>
        private void TenCallForBuleOnClick(GameObject go)
        {
            CardPoolProperty cardPoolProperty = Singleton<CardPoolCfgMgr>.GetSingleton().GetcardProty();
            if (CommonUtils.GetGoodsCount(cardPoolProperty.BuleCallCardForFreeGoodsID) < cardPoolProperty.BuleCheckTimes * cardPoolProperty.CheckCardByBuleForArch)
            {
                Event @event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                @event.AddParam("MSG", StrTable.getStr(101401u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(@event);
                return;
            }
            if (Singleton<UserCfgManager>.GetSingleton().CallCardQiYuanTiShi && PlayState.mainPlayer.Attribute.mBDPoolLevel >= mNonPersistenLogicMember.mOpenQiYuanLevel)
            {
                // Of the four delegates, only the second sends the draw. The others just hide the
                // box, except the last, which flips CallCardQiYuanTiShi so the player can stop
                // future reminders from the checkbox.
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(StrTable.getStr(100026u, "Code.txt"), StrTable.getStr(100392u, "Code.txt"), " ", StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100176u, "Code.txt"), delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    SendMessege(1, true);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate
                {
                    Singleton<UserCfgManager>.GetSingleton().CallCardQiYuanTiShi = !Singleton<UserCfgManager>.GetSingleton().CallCardQiYuanTiShi;
                }, false, null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, StrTable.getStr(100393u, "Code.txt"));
            }
            else
            {
                SendMessege(1, true);
            }
        }

        /// <summary>
        /// Refuses only when both payments fall short: total currency below the ten-draw price and
        /// fewer tickets than RedCheckTimes. For example, 2000 currency against a 2400 price with 3
        /// of 10 tickets shows the pay prompt, whose second delegate sends EN_OPEN_VIP_UI with the
        /// PAY type.
        /// </summary>
        private void TenCallForRedOnClick(GameObject go)
        {
            int goodsCount = CommonUtils.GetGoodsCount(mNonPersistenLogicMember.mRDAchID);
            CardPoolProperty cardPoolProperty = Singleton<CardPoolCfgMgr>.GetSingleton().GetcardProty();
            if (PlayState.mainPlayer.Attribute.GetAllRMB() < mNonPersistenLogicMember.mTenCallForRedMoney && goodsCount < cardPoolProperty.RedCheckTimes)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026u, "Code.txt"), string.Format(StrTable.getStr(100391u, "Code.txt"), (object)mNonPersistenLogicMember.mTenCallForRedMoney), "", StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100099u, "Code.txt"), delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Event event2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                    event2.AddParam("type", VIPUIType.PAY);
                    Singleton<EventManager>.GetSingleton().SendEvent(event2);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");
            }
            else
            {
                // Covers the case where mCurRMB alone is short but GetAllRMB covers the price, the
                // CurUsRDTips setting is on, and tickets are insufficient. The box gets the price
                // and the shortfall. For example, a 2400 price with mCurRMB 2000 passes 400. Its
                // checkbox flips CurUsRDTips, and after showing the box the handler returns
                // without sending.
                if (PlayState.mainPlayer.Attribute.mCurRMB < mNonPersistenLogicMember.mTenCallForRedMoney && PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.mTenCallForRedMoney && PlayState.mainPlayer.mCompleteMember.CurUsRDTips && goodsCount < cardPoolProperty.RedCheckTimes)
                {
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026u, "Code.txt"), mNonPersistenLogicMember.mTenCallForRedMoney, mNonPersistenLogicMember.mTenCallForRedMoney - PlayState.mainPlayer.Attribute.mCurRMB, StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100176u, "Code.txt"), delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate (UI2DBase self)
                    {
                        SendMessege(2, true);
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate
                    {
                        PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                    }, true, null, true, UI2DBase.DepthLevel.Level_5000);
                    return;
                }
                // Same reminder as the Moon ten-draw, gated on the shared CallCardQiYuanTiShi flag
                // and the Moon pool level. The confirm delegate sends the type-2 multi-draw.
                if (Singleton<UserCfgManager>.GetSingleton().CallCardQiYuanTiShi && Singleton<UserCfgManager>.GetSingleton().CallCardQiYuanTiShi && PlayState.mainPlayer.Attribute.mBDPoolLevel >= mNonPersistenLogicMember.mOpenQiYuanLevel)
                {
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(StrTable.getStr(100026u, "Code.txt"), StrTable.getStr(100392u, "Code.txt"), " ", StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100176u, "Code.txt"), delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate (UI2DBase self)
                    {
                        SendMessege(2, true);
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate
                    {
                        Singleton<UserCfgManager>.GetSingleton().CallCardQiYuanTiShi = !Singleton<UserCfgManager>.GetSingleton().CallCardQiYuanTiShi;
                    }, false, null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, StrTable.getStr(100393u, "Code.txt"));
                }
                else
                {
                    SendMessege(2, true);
                }
            }
        }

        /// <summary>
        /// Runs once per slider animation, because it clears mFinsh as its first effect on the
        /// slider. It plays the bar particle, writes the now-current level, and at max level pins
        /// the slider to 1 with a "Max" label.
        /// </summary>
        private void OnFinishJinDuTiao()
        {
            NGUIParticle barParticle = CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle_jindutiao);
            barParticle.HandleCreate();
            barParticle.mInstance.transform.localScale = new Vector3(0.64f, 1f, 1f);
            mNonPersistenLogicMember.mGrowSlider.mFinsh = null;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, Level).text = $"Lv.{PlayState.mainPlayer.Attribute.mBDPoolLevel}";
            if (PlayState.mainPlayer.Attribute.mBDPoolLevel == Singleton<CardPoolCfgMgr>.GetSingleton().GetMaxLevel(1))
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, jingyantiao).text = "Max";
                CommonUtils.GetComponent<UISlider>(mUI2DBase, dikuang).value = 1f;
            }
        }

        /// <summary>
        /// Opens the supplement selection screen for pool type 1 only while picks remain. At zero
        /// or below it shows the string-100395 prompt. The Sun version below does the same with
        /// type 2 and mRDTimes.
        /// </summary>
        private void mOpenMoonSupOnClick(GameObject go)
        {
            if (mNonPersistenLogicMember.mBDTimes > 0)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CallCardSupplicaltionUI>().Open(1);
                return;
            }
            Event @event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            @event.AddParam("MSG", StrTable.getStr(100395u, "Code.txt"));
            Singleton<EventManager>.GetSingleton().PostEvent(@event);
        }

        private void mOpenSunSupOnClick(GameObject go)
        {
            if (mNonPersistenLogicMember.mRDTimes > 0)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CallCardSupplicaltionUI>().Open(2);
                return;
            }
            Event @event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            @event.AddParam("MSG", StrTable.getStr(100395u, "Code.txt"));
            Singleton<EventManager>.GetSingleton().PostEvent(@event);
        }

        /// <summary>
        /// Recomputes both pools' remaining supplement picks from the per-quality usage lists. For
        /// example, an allowance of 5 with entries counted 2 and 1 leaves 3, shown in green. At 0
        /// or below the label turns red and the chosen hero is cleared. It ends by redrawing both
        /// slots, so any clearing done here shows up at once.
        /// </summary>
        private void RefreshQiYuanInfo()
        {
            int moonSupTimes = Singleton<CardPoolCfgMgr>.GetSingleton().GetSupTimesByType(1);
            int sunSupTimes = Singleton<CardPoolCfgMgr>.GetSingleton().GetSupTimesByType(2);
            WuJiangPropertyCfg moonHeroCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mPersistenLogicMember.mMoonSupHeroID);
            // With no hero chosen, the config lookup returns null and quality None is used to
            // fetch the per-quality cap.
            int moonPinZhiSupTimes = Singleton<CardPoolCfgMgr>.GetSingleton().GetCurPinZhiSupTimesByType(1, (int)((moonHeroCfg != null) ? moonHeroCfg.mPinZhi : NetProto.PinZhi.None));
            WuJiangPropertyCfg sunHeroCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mPersistenLogicMember.mSunSupHeroID);
            Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel);
            Singleton<TeQuanKaPropertyMgr>.GetSingleton().GetQiYuanCount();
            int sunPinZhiSupTimes = Singleton<CardPoolCfgMgr>.GetSingleton().GetCurPinZhiSupTimesByType(2, (int)((sunHeroCfg != null) ? sunHeroCfg.mPinZhi : NetProto.PinZhi.None));
            int usedSupTimes = 0;
            for (int i = 0; i < PlayState.mainPlayer.Attribute.mBDSupCard.Count; i++)
            {
                usedSupTimes += PlayState.mainPlayer.Attribute.mBDSupCard[i].count;
                // Each entry in mBDSupCard adds its count to the used total. If the chosen moon
                // hero's quality has already reached its per-quality cap, the choice is cleared so
                // it is not sent with the next draw. moonHeroCfg is read here only when a hero is
                // chosen.
                if (mPersistenLogicMember.mMoonSupHeroID != 0 && PlayState.mainPlayer.Attribute.mBDSupCard[i].pinzhi == (int)moonHeroCfg.mPinZhi && PlayState.mainPlayer.Attribute.mBDSupCard[i].count >= moonPinZhiSupTimes)
                {
                    mPersistenLogicMember.mMoonSupHeroID = 0;
                }
            }
            mNonPersistenLogicMember.mBDTimes = moonSupTimes - usedSupTimes;
            if (mNonPersistenLogicMember.mBDTimes > 0)
            {
                mNonPersistenLogicMember.mMoonSupTimesLabel.color = Color.green;
            }
            else
            {
                mNonPersistenLogicMember.mMoonSupTimesLabel.color = Color.red;
                mPersistenLogicMember.mMoonSupHeroID = 0;
            }
            mNonPersistenLogicMember.mMoonSupTimesLabel.text = (moonSupTimes - usedSupTimes).ToString();
            // The counter is reset so the Sun total does not include the Moon entries. The loop
            // then applies the same per-quality clearing to mRDSupCard and the Sun choice.
            usedSupTimes = 0;
            for (int j = 0; j < PlayState.mainPlayer.Attribute.mRDSupCard.Count; j++)
            {
                usedSupTimes += PlayState.mainPlayer.Attribute.mRDSupCard[j].count;
                if (mPersistenLogicMember.mSunSupHeroID != 0 && PlayState.mainPlayer.Attribute.mRDSupCard[j].pinzhi == (int)sunHeroCfg.mPinZhi && PlayState.mainPlayer.Attribute.mRDSupCard[j].count >= sunPinZhiSupTimes)
                {
                    mPersistenLogicMember.mSunSupHeroID = 0;
                }
            }
            mNonPersistenLogicMember.mRDTimes = sunSupTimes - usedSupTimes;
            if (mNonPersistenLogicMember.mRDTimes > 0)
            {
                mNonPersistenLogicMember.mSunSupTimesLabel.color = Color.green;
            }
            else
            {
                mNonPersistenLogicMember.mSunSupTimesLabel.color = Color.red;
                mPersistenLogicMember.mSunSupHeroID = 0;
            }
            // A purple-quality Sun choice is always cleared here, after counting. SendMessege adds
            // such IDs to mRDBeforeVipQiYuanID when a single Sun draw is sent with one.
            if (sunHeroCfg != null && sunHeroCfg.mPinZhi == NetProto.PinZhi.Purple)
            {
                mPersistenLogicMember.mSunSupHeroID = 0;
            }
            mNonPersistenLogicMember.mSunSupTimesLabel.text = mNonPersistenLogicMember.mRDTimes.ToString();
            SupForMoonRefreshHeroInfo(mPersistenLogicMember.mMoonSupHeroID);
            SupForSunRefreshHeroInfo(mPersistenLogicMember.mSunSupHeroID);
        }

        /// <summary>
        /// With a positive ID, shows the Icon child and builds a new AnyItemUI for that hero on the
        /// slot, with default press behavior turned off. With 0 or less, shows the None child and
        /// resets the slot sprite to the empty frame. The Sun version below mirrors this on
        /// mSunQiYuan.
        /// </summary>
        private void SupForMoonRefreshHeroInfo(int HeroID)
        {
            if (HeroID > 0)
            {
                mNonPersistenLogicMember.mMoonQiYuan.transform.FindChild("Icon").gameObject.SetActive(value: true);
                mNonPersistenLogicMember.mMoonQiYuan.transform.FindChild("None").gameObject.SetActive(value: false);
                AnyItemInfo anyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                anyItemInfo.FillData(RewardLibrary.AnyItemType.WuJiang, HeroID.ToString(), -1);
                anyItemInfo.mDefaultOnPressEnable = false;
                new AnyItemUI(this, mNonPersistenLogicMember.mMoonQiYuan, anyItemInfo);
            }
            else
            {
                mNonPersistenLogicMember.mMoonQiYuan.transform.FindChild("Icon").gameObject.SetActive(value: false);
                mNonPersistenLogicMember.mMoonQiYuan.transform.FindChild("None").gameObject.SetActive(value: true);
                mNonPersistenLogicMember.mMoonQiYuan.GetComponent<UISprite>().spriteName = "TY_pinzhikuang06";
            }
        }

        private void SupForSunRefreshHeroInfo(int HeroID)
        {
            if (HeroID > 0)
            {
                mNonPersistenLogicMember.mSunQiYuan.transform.FindChild("Icon").gameObject.SetActive(value: true);
                mNonPersistenLogicMember.mSunQiYuan.transform.FindChild("None").gameObject.SetActive(value: false);
                AnyItemInfo anyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                anyItemInfo.FillData(RewardLibrary.AnyItemType.WuJiang, HeroID.ToString(), -1);
                anyItemInfo.mDefaultOnPressEnable = false;
                new AnyItemUI(this, mNonPersistenLogicMember.mSunQiYuan, anyItemInfo);
            }
            else
            {
                mNonPersistenLogicMember.mSunQiYuan.transform.FindChild("Icon").gameObject.SetActive(value: false);
                mNonPersistenLogicMember.mSunQiYuan.transform.FindChild("None").gameObject.SetActive(value: true);
                mNonPersistenLogicMember.mSunQiYuan.GetComponent<UISprite>().spriteName = "TY_pinzhikuang06";
            }
        }

        /// <summary>
        /// Rebuilds the whole cost display from current goods counts. It covers supplement slot
        /// visibility, the daily limit label, the single and ten-draw Moon costs, the ten-draw Sun
        /// cost, and finally the single Sun cost with its discount badge. It reads a fresh config,
        /// not the snapshot in cardpoolprty, except for the Moon ten-draw caption.
        /// </summary>
        private void Refresh()
        {
            CardPoolProperty cardPoolProperty = Singleton<CardPoolCfgMgr>.GetSingleton().GetcardProty();
            if (PlayState.mainPlayer.Attribute.mBDPoolLevel >= mNonPersistenLogicMember.mOpenQiYuanLevel)
            {
                mNonPersistenLogicMember.mSunQiYuan.SetActive(value: true);
                mNonPersistenLogicMember.mMoonQiYuan.SetActive(value: true);
            }
            else
            {
                mNonPersistenLogicMember.mSunQiYuan.SetActive(value: false);
                mNonPersistenLogicMember.mMoonQiYuan.SetActive(value: false);
            }
            mNonPersistenLogicMember.MaxCallTimes = cardPoolProperty.CanCallCardTimesOneDay;
            if (mNonPersistenLogicMember.MaxCallTimes < 1)
            {
                CommonUtils.GetGameObject(mUI2DBase, mCallTimes).SetActive(value: false);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mCallTimes).SetActive(value: true);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mCallTimes).text = string.Format(StrTable.getStr(100396u, "Code.txt"), mNonPersistenLogicMember.MaxCallTimes);
            }
            // The Moon cost icon always uses the ticket goods' own atlas and sprite, scaled to
            // 0.4. The Moon pool has no currency fallback in this method.
            int blueTicketCount = CommonUtils.GetGoodsCount(cardPoolProperty.BuleCallCardForFreeGoodsID);
            GoodsPropertyCfg blueTicketCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(cardPoolProperty.BuleCallCardForFreeGoodsID);
            UISprite moonCostIcon = CommonUtils.GetComponent<UISprite>(mUI2DBase, mBulediamondsprite);
            CommonUtils.SetIcon(moonCostIcon, blueTicketCfg.mIconAtlasName, blueTicketCfg.mIconSpriteName);
            CommonUtils.AdjustSizeByResoruce(moonCostIcon);
            moonCostIcon.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
            // Enough for a single Moon draw when the count reaches CheckCardByBuleForArch. It
            // shows "have/need", for example "3/1", and starts the particle. When short, the count
            // is wrapped in NGUI color markup so it renders red, and the particle is deleted.
            if (blueTicketCount >= cardPoolProperty.CheckCardByBuleForArch)
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, BulediamondNum).text = $"{blueTicketCount}/{cardPoolProperty.CheckCardByBuleForArch}";
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle_Moon).HandleCreate();
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle_Moon).mInstance.transform.localScale = new Vector3(300f, 300f, 1f);
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, BulediamondNum).text = $"[FF0000]{blueTicketCount}[-]/{cardPoolProperty.CheckCardByBuleForArch}";
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle_Moon).HandleDelete();
            }
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mTenCallForBuleLabel).text = string.Format(StrTable.getStr(100390u, "Code.txt"), CommonUtils.GetChineseNumber(mNonPersistenLogicMember.cardpoolprty.BuleCheckTimes));
            // Ten-draw Moon readiness uses the full multi-draw requirement: BuleCheckTimes ×
            // CheckCardByBuleForArch. For example, 10 × 1 needs 10 tickets before the particle
            // appears.
            if (blueTicketCount >= cardPoolProperty.BuleCheckTimes * cardPoolProperty.CheckCardByBuleForArch)
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTenCallForBuleMoney).text = $"x{cardPoolProperty.BuleCheckTimes}";
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mTenCallforBuleParticle).HandleCreate();
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mTenCallforBuleParticle).mInstance.transform.localScale = new Vector3(300f, 300f, 1f);
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTenCallForBuleMoney).text = $"[FF0000]x{cardPoolProperty.BuleCheckTimes}";
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mTenCallforBuleParticle).HandleDelete();
            }
            UISprite tenRedCostIcon = CommonUtils.GetComponent<UISprite>(mUI2DBase, mTenCallForRedDamSpr);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mTenCallForRedLabel).text = string.Format(StrTable.getStr(100390u, "Code.txt"), CommonUtils.GetChineseNumber(cardPoolProperty.RedCheckTimes));
            int redTicketCount = CommonUtils.GetGoodsCount(mNonPersistenLogicMember.mRDAchID);
            GoodsPropertyCfg redTicketCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mRDAchID);
            // With at least RedCheckTimes tickets, the Sun ten-draw shows the ticket icon and
            // "xN". Otherwise it falls back to the diamond icon at full scale and the price
            // computed in Open.
            if (redTicketCount >= cardPoolProperty.RedCheckTimes)
            {
                CommonUtils.SetIcon(tenRedCostIcon, redTicketCfg.mIconAtlasName, redTicketCfg.mIconSpriteName);
                CommonUtils.AdjustSizeByResoruce(tenRedCostIcon);
                tenRedCostIcon.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTenCallForRedBtnMoney).text = $"x{cardPoolProperty.RedCheckTimes}";
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mTemCallForRedParticle).HandleCreate();
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mTemCallForRedParticle).mInstance.transform.localScale = new Vector3(300f, 300f, 1f);
            }
            else
            {
                CommonUtils.SetIcon(tenRedCostIcon, mBuleDemonAtlas, mBuleDemonSprites);
                CommonUtils.AdjustSizeByResoruce(tenRedCostIcon);
                tenRedCostIcon.transform.localScale = new Vector3(1f, 1f, 1f);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTenCallForRedBtnMoney).text = mNonPersistenLogicMember.mTenCallForRedMoney.ToString();
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mTemCallForRedParticle).HandleDelete();
            }
            UISprite sunCostIcon = CommonUtils.GetComponent<UISprite>(mUI2DBase, mReddiamondsprite);
            // Holding any Sun ticket switches the single Sun draw to "count/1" with the ticket
            // icon and hides the three discount widgets. The price path below runs only with zero
            // tickets, and it is the only place mMaxRedAch and mCurRedAch are set.
            if (redTicketCount > 0)
            {
                CommonUtils.GetGameObject(mUI2DBase, mZheKouSpr).SetActive(value: false);
                CommonUtils.GetGameObject(mUI2DBase, ReddiamondZheKou).SetActive(value: false);
                CommonUtils.GetGameObject(mUI2DBase, mSunZheKou).SetActive(value: false);
                CommonUtils.SetIcon(sunCostIcon, redTicketCfg.mIconAtlasName, redTicketCfg.mIconSpriteName);
                CommonUtils.AdjustSizeByResoruce(sunCostIcon);
                sunCostIcon.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, ReddiamondNum).text = $"{redTicketCount}/{1}";
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle_sun).HandleCreate();
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle_sun).mInstance.transform.localScale = new Vector3(300f, 300f, 1f);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mZheKouSpr).SetActive(value: true);
                CommonUtils.GetGameObject(mUI2DBase, ReddiamondZheKou).SetActive(value: true);
                CommonUtils.GetGameObject(mUI2DBase, mSunZheKou).SetActive(value: true);
                CommonUtils.SetIcon(sunCostIcon, mBuleDemonAtlas, mBuleDemonSprites);
                CommonUtils.AdjustSizeByResoruce(sunCostIcon);
                sunCostIcon.transform.localScale = new Vector3(1f, 1f, 1f);
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle_sun).HandleDelete();
                mNonPersistenLogicMember.mMaxRedAch = cardPoolProperty.BaseConsumeForRed[cardPoolProperty.BaseConsumeForRed.Count - 1];
                int dailyRedPrice = 0;
                // Today's price steps through BaseConsumeForRed by today's draw count, then stays
                // at the last entry. With [100, 200, 300]: after 1 draw it gives 200, and after 3
                // draws 3 + 1 > 3, so it uses 300.
                dailyRedPrice = ((PlayState.mainPlayer.Attribute.mRDTodayGetCardTimes + 1 <= cardPoolProperty.BaseConsumeForRed.Count) ? cardPoolProperty.BaseConsumeForRed[PlayState.mainPlayer.Attribute.mRDTodayGetCardTimes] : mNonPersistenLogicMember.mMaxRedAch);
                UILabel discountPriceLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, ReddiamondZheKou);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, ReddiamondNum).text = mNonPersistenLogicMember.mMaxRedAch.ToString();
                int vIPLv = 0;
                // GetChouKaZeKou returns a discount out of 10000 and fills vIPLv by reference. The
                // discount applies only while mRDChouKaZheKouTimes is below vIPLv. For example,
                // 8000 gives 0.8, so a 200 price shows 160.
                int chouKaZeKou = Singleton<TeQuanKaPropertyMgr>.GetSingleton().GetChouKaZeKou(ref vIPLv);
                float discountFactor;
                if (chouKaZeKou > 0)
                {
                    discountFactor = ((PlayState.mainPlayer.Attribute.mRDChouKaZheKouTimes < vIPLv) ? ((float)chouKaZeKou / 10000f) : 1f);
                }
                else
                {
                    discountFactor = 1f;
                }
                mNonPersistenLogicMember.mCurRedAch = (int)((float)dailyRedPrice * discountFactor);
                discountPriceLabel.text = mNonPersistenLogicMember.mCurRedAch.ToString();
                // discountTenths is the current price relative to the full price, on a scale of 10. For
                // example, 240 / 300 × 10 gives 8. The value is passed through string format
                // 100397. mMaxRedAch must not be zero here.
                float discountTenths = (float)dailyRedPrice * discountFactor / (float)mNonPersistenLogicMember.mMaxRedAch * 10f;
                UISprite discountBadge = CommonUtils.GetComponent<UISprite>(mUI2DBase, mZheKouSpr);
                // A ratio of 10 or more means no discount, so the discount label, badge and
                // discounted price are hidden. Their text is still written below.
                if (discountTenths >= 10f)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mSunZheKou).gameObject.SetActive(value: false);
                    discountBadge.gameObject.SetActive(value: false);
                    discountPriceLabel.gameObject.SetActive(value: false);
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mSunZheKou).gameObject.SetActive(value: true);
                    discountBadge.gameObject.SetActive(value: true);
                    discountPriceLabel.gameObject.SetActive(value: true);
                }
                string discountFormat = StrTable.getStr(100397u, "Code.txt");
                discountBadge.width = 70;
                discountBadge.height = 48;
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mSunZheKou).text = string.Format(discountFormat, discountTenths);
            }
        }

        /// <summary>
        /// Decides whether the Sun particle shows from the free cycle. For example, with a 24-hour
        /// cycle and 30 hours since the last draw, Totalhours is -6 and the particle is created.
        /// With 10 hours elapsed it is 14 and the particle is deleted. DateTime.Parse follows the
        /// current culture's date format.
        /// </summary>
        private void ChangeEffect()
        {
            if (mNonPersistenLogicMember.timeforcard != "")
            {
                timespan = System.DateTime.Now - System.DateTime.Parse(PlayState.mainPlayer.Attribute.mLastRDGetCardTime);
                Totalhours = mNonPersistenLogicMember.cardpoolprty.RedCheckCardFreeCycle - timespan.TotalHours;
            }
            if (mNonPersistenLogicMember.timeforcard == "" || Totalhours <= 0.0 || ischangeover)
            {
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle_sun).HandleCreate();
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle_sun).mInstance.transform.localScale = new Vector3(300f, 300f, 1f);
            }
            else
            {
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle_sun).HandleDelete();
            }
        }

        /// <summary>
        /// Works only when open. It stops updates and events first so nothing touches the
        /// per-opening state once it is destroyed. It restores the camera and render settings
        /// before destroying the scene, and restores hidden UIs before destroying this one. The
        /// back handler is removed last, before ClosePost.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForBDcard>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForRDcard>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForTenBDcard>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForTenRDcard>().UnRegisterGameObject();
                mNonPersistenLogicMember.mCameraChangeMoudle.ResumeCamera();
                mNonPersistenLogicMember.mRenderSettingChangeModule.ResumeRenderSetting();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                ClosePost("");
            }
        }

        /// <summary>
        /// Handles the four registered events and returns false in every case. It assumes the
        /// screen is open, since every branch uses the per-opening state or mUI2DBase.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            uint heroId;
            switch (name)
            {
                // On a chest update, refreshes the stored Sun draw time and the supplement slot
                // visibility, then recomputes the remaining picks.
                case EEventName.EN_PLAYERCARDBAOXIANGUPDATE:
                    {
                        mNonPersistenLogicMember.timeforcard = PlayState.mainPlayer.Attribute.mLastRDGetCardTime;
                        Singleton<CardPoolCfgMgr>.GetSingleton().GetcardProty();
                        if (PlayState.mainPlayer.Attribute.mBDPoolLevel >= mNonPersistenLogicMember.mOpenQiYuanLevel)
                        {
                            mNonPersistenLogicMember.mSunQiYuan.SetActive(value: true);
                            mNonPersistenLogicMember.mMoonQiYuan.SetActive(value: true);
                        }
                        else
                        {
                            mNonPersistenLogicMember.mSunQiYuan.SetActive(value: false);
                            mNonPersistenLogicMember.mMoonQiYuan.SetActive(value: false);
                        }
                        RefreshQiYuanInfo();
                        break;
                    }
                // A draw result: ends any guide step on both single-draw buttons, redraws costs
                // and supplement counts, and arms IsChange. It then passes the "info" parameter,
                // cast to CCMsgOpenCardBaoXiang_Ret, to the draw animation screen.
                case EEventName.EN_KAPIAN:
                    GuideUI.Instance().GuideEnd(CommonUtils.GetGameObject(mUI2DBase, mMoonButton).GetInstanceID());
                    GuideUI.Instance().GuideEnd(CommonUtils.GetGameObject(mUI2DBase, mSunButton).GetInstanceID());
                    Refresh();
                    mNonPersistenLogicMember.timeforcard = PlayState.mainPlayer.Attribute.mLastRDGetCardTime;
                    IsChange = true;
                    ischangeover = false;
                    RefreshQiYuanInfo();
                    {
                        NetProto.CCMsgOpenCardBaoXiang_Ret param = evt.GetParam("info") as NetProto.CCMsgOpenCardBaoXiang_Ret;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CallCardMovieUI>().Open(param);
                        break;
                    }
                // The result screen has closed, so FlashUI can start the experience bar animation
                // and Update can start catching the labels up.
                case EEventName.CALLSUCCESSUICLOSE:
                    FlashUI();
                    IsChange = true;
                    break;
                case EEventName.EN_CARDPOOLSUPSUCCESS:
                    {
                        // Unboxing with (uint) and (int) requires "heroid" to have been boxed as
                        // uint and "type" as int. Any other boxed type throws
                        // InvalidCastException. Type 1 fills the Moon slot; any other value fills
                        // the Sun slot.
                        heroId = (uint)evt.GetParam("heroid");
                        if ((int)evt.GetParam("type") == 1)
                        {
                            SupForMoonRefreshHeroInfo((int)heroId);
                            mPersistenLogicMember.mMoonSupHeroID = (int)heroId;
                        }
                        else
                        {
                            SupForSunRefreshHeroInfo((int)heroId);
                            mPersistenLogicMember.mSunSupHeroID = (int)heroId;
                        }
                        break;
                    }
            }
            return false;
        }

        /// <summary>
        /// Returns true when CallSuccessUI is in the close state.
        /// </summary>
        private bool IsOpen()
        {
            return Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CallSuccessUI>().mState == UIModulesState.close;
        }

        /// <summary>
        /// Waits until CallSuccessUI reports closed, then yields one more frame.
        /// </summary>
        private IEnumerator LevelUpUI(int levelnow)
        {
            yield return new WaitUntil(() => IsOpen());
            yield return null;
        }

        /// <summary>
        /// Runs only while IsChange is set. At the same level the experience label updates at once.
        /// After a level change the level label waits until the slider is near full (0.99). The
        /// flag clears once slider + 0.001 reaches the current ratio. For example, 60/120 gives
        /// 0.5, so a slider at 0.499 qualifies. A zero UpgradeExpLimit makes the target 1.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (PlayState.mainPlayer != null && IsChange)
            {
                CardPoolCfg cardPoolCfg = Singleton<CardPoolCfgMgr>.GetSingleton().GetCardPoolCfg(1, PlayState.mainPlayer.Attribute.mBDPoolLevel);
                if (mNonPersistenLogicMember.level == PlayState.mainPlayer.Attribute.mBDPoolLevel)
                {
                    if (PlayState.mainPlayer.Attribute.mBDPoolLevel == Singleton<CardPoolCfgMgr>.GetSingleton().GetMaxLevel(1))
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, jingyantiao).text = "MAX";
                    }
                    else
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, jingyantiao).text = PlayState.mainPlayer.Attribute.mBDPoolExp + "/" + cardPoolCfg.UpgradeExpLimit;
                    }
                }
                else if ((double)CommonUtils.GetComponent<UISlider>(mUI2DBase, dikuang).value >= 0.99)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, Level).text = $"Lv.{PlayState.mainPlayer.Attribute.mBDPoolLevel}";
                    if (PlayState.mainPlayer.Attribute.mBDPoolLevel == Singleton<CardPoolCfgMgr>.GetSingleton().GetMaxLevel(1))
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, jingyantiao).text = "MAX";
                    }
                    else
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, jingyantiao).text = PlayState.mainPlayer.Attribute.mBDPoolExp + "/" + cardPoolCfg.UpgradeExpLimit;
                    }
                }
                if ((double)CommonUtils.GetComponent<UISlider>(mUI2DBase, dikuang).value + 0.001 >= ((cardPoolCfg.UpgradeExpLimit != 0) ? ((float)PlayState.mainPlayer.Attribute.mBDPoolExp / (float)cardPoolCfg.UpgradeExpLimit) : 1f))
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, Level).text = $"Lv.{PlayState.mainPlayer.Attribute.mBDPoolLevel}";
                    if (PlayState.mainPlayer.Attribute.mBDPoolLevel == Singleton<CardPoolCfgMgr>.GetSingleton().GetMaxLevel(1))
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, jingyantiao).text = "MAX";
                    }
                    else
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, jingyantiao).text = PlayState.mainPlayer.Attribute.mBDPoolExp + "/" + cardPoolCfg.UpgradeExpLimit;
                    }
                    IsChange = false;
                }
            }
        }

        /// <summary>
        /// Starts the bar animation only when CallSuccessUI is closed. After a level-up it also
        /// opens the level-up screen. It adds the old level's remainder plus the new level's
        /// fraction, for example 90/120 old gives 0.25 and 30/200 new gives 0.15, so the slider
        /// grows by 0.4. Otherwise it adds (new - old)/limit, for example (90 - 60)/120 = 0.25.
        /// </summary>
        private void FlashUI()
        {
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CallSuccessUI>().mState == UIModulesState.close)
            {
                CardPoolCfg cardPoolCfg = Singleton<CardPoolCfgMgr>.GetSingleton().GetCardPoolCfg(1, PlayState.mainPlayer.Attribute.mBDPoolLevel);
                float growth;
                if (mNonPersistenLogicMember.level < PlayState.mainPlayer.Attribute.mBDPoolLevel)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CallCardPoolLevelUpUI>().Open(PlayState.mainPlayer.Attribute.mBDPoolLevel);
                    CardPoolCfg oldLevelCfg = Singleton<CardPoolCfgMgr>.GetSingleton().GetCardPoolCfg(1, mNonPersistenLogicMember.level);
                    growth = (float)(oldLevelCfg.UpgradeExpLimit - mNonPersistenLogicMember.Exp) / (float)oldLevelCfg.UpgradeExpLimit + ((cardPoolCfg.UpgradeExpLimit != 0) ? ((float)PlayState.mainPlayer.Attribute.mBDPoolExp / (float)cardPoolCfg.UpgradeExpLimit) : 0f);
                }
                else
                {
                    CardPoolCfg oldLevelCfg = Singleton<CardPoolCfgMgr>.GetSingleton().GetCardPoolCfg(1, mNonPersistenLogicMember.level);
                    growth = ((float)PlayState.mainPlayer.Attribute.mBDPoolExp - (float)mNonPersistenLogicMember.Exp) / (float)oldLevelCfg.UpgradeExpLimit;
                }
                mNonPersistenLogicMember.mGrowSlider.AddValue(growth);
                // The finish callback is attached after AddValue. The snapshot then moves to the
                // current values so the next call measures only new growth.
                mNonPersistenLogicMember.mGrowSlider.mFinsh = OnFinishJinDuTiao;
                mNonPersistenLogicMember.level = PlayState.mainPlayer.Attribute.mBDPoolLevel;
                mNonPersistenLogicMember.Exp = PlayState.mainPlayer.Attribute.mBDPoolExp;
            }
        }

        /// <summary>
        /// Closes the draw animation screen before closing this one, only while open.
        /// </summary>
        private void ExistOnClick(GameObject obj)
        {
            if (mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CallCardMovieUI>().Close();
                Close();
            }
        }

        /// <summary>
        /// Clears CallSuccessUI.NewHeroId before every request. Single draws send the chosen
        /// supplement hero ID (0 when none) and increment CallCardMovieUI.CallCardTimes.
        /// Multi-draws leave qiyuanid unset and do not touch the counter. A type other than 1 or 2
        /// sends nothing.
        /// </summary>
        private void SendMessege(int type, bool islianchou = false)
        {
            CallSuccessUI.NewHeroId.Clear();
            if (type == 1 && !islianchou)
            {
                NetProto.CCMsgOpenCardBaoXiang cCMsgOpenCardBaoXiang = new NetProto.CCMsgOpenCardBaoXiang();
                cCMsgOpenCardBaoXiang.type = 1;
                cCMsgOpenCardBaoXiang.lianchou = false;
                cCMsgOpenCardBaoXiang.qiyuanid = mPersistenLogicMember.mMoonSupHeroID;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestOpenCardBaoXiang, cCMsgOpenCardBaoXiang, ENetSession.ENS_C2S);
                CallCardMovieUI.CallCardTimes++;
            }
            else if (type == 2 && !islianchou)
            {
                NetProto.CCMsgOpenCardBaoXiang cCMsgOpenCardBaoXiang2 = new NetProto.CCMsgOpenCardBaoXiang();
                cCMsgOpenCardBaoXiang2.type = 2;
                cCMsgOpenCardBaoXiang2.lianchou = false;
                cCMsgOpenCardBaoXiang2.qiyuanid = mPersistenLogicMember.mSunSupHeroID;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestOpenCardBaoXiang, cCMsgOpenCardBaoXiang2, ENetSession.ENS_C2S);
                // When a purple-quality hero is chosen as the Sun supplement, its ID is added to
                // the player's mRDBeforeVipQiYuanID list after the request is sent.
                if (mPersistenLogicMember.mSunSupHeroID != 0)
                {
                    WuJiangPropertyCfg propertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mPersistenLogicMember.mSunSupHeroID);
                    if (propertyCfg.mPinZhi == NetProto.PinZhi.Purple)
                    {
                        PlayState.mainPlayer.Attribute.mRDBeforeVipQiYuanID.Add((int)propertyCfg.uId);
                    }
                }
                CallCardMovieUI.CallCardTimes++;
            }
            else if (type == 1 & islianchou)
            {
                NetProto.CCMsgOpenCardBaoXiang cCMsgOpenCardBaoXiang3 = new NetProto.CCMsgOpenCardBaoXiang();
                cCMsgOpenCardBaoXiang3.type = 1;
                cCMsgOpenCardBaoXiang3.lianchou = true;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestOpenCardBaoXiang, cCMsgOpenCardBaoXiang3, ENetSession.ENS_C2S);
            }
            else if (type == 2 & islianchou)
            {
                NetProto.CCMsgOpenCardBaoXiang cCMsgOpenCardBaoXiang4 = new NetProto.CCMsgOpenCardBaoXiang();
                cCMsgOpenCardBaoXiang4.type = 2;
                cCMsgOpenCardBaoXiang4.lianchou = true;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestOpenCardBaoXiang, cCMsgOpenCardBaoXiang4, ENetSession.ENS_C2S);
            }
        }

        /// <summary>
        /// Checks run in order: daily limit against mTotalGetCardTimes, at least one ticket, then
        /// the reminder. The reminder shows only when no Moon hero is chosen, picks remain, the
        /// toggle is on and the Moon level allows supplements. Otherwise the single Moon draw is
        /// sent directly.
        /// </summary>
        private void BuleZuanshiOnClick(GameObject go)
        {
            if (mNonPersistenLogicMember.MaxCallTimes > 0 && PlayState.mainPlayer.Attribute.mTotalGetCardTimes >= mNonPersistenLogicMember.MaxCallTimes)
            {
                Event @event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                @event.AddParam("MSG", StrTable.getStr(100398u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(@event);
                return;
            }
            if (CommonUtils.GetGoodsCount(mNonPersistenLogicMember.cardpoolprty.BuleCallCardForFreeGoodsID) <= 0)
            {
                Event event2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                event2.AddParam("MSG", StrTable.getStr(101401u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(event2);
            }
            else if (mPersistenLogicMember.mMoonSupHeroID == 0 && mNonPersistenLogicMember.mBDTimes > 0 && mPersistenLogicMember.IsShowTipsForMoonSup && PlayState.mainPlayer.Attribute.mBDPoolLevel >= mNonPersistenLogicMember.mOpenQiYuanLevel)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(StrTable.getStr(100026u, "Code.txt"), StrTable.getStr(100400u, "Code.txt"), " ", StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100176u, "Code.txt"), delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    SendMessege(1);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate
                {
                    mPersistenLogicMember.IsShowTipsForMoonSup = !mPersistenLogicMember.IsShowTipsForMoonSup;
                }, false, null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");
            }
            else
            {
                SendMessege(1);
            }
        }

        /// <summary>
        /// Checks run in order: daily limit, then a pay prompt when total currency is below
        /// mMaxRedAch and no ticket is held. Next comes the supplement reminder, then the
        /// partial-currency box. Only when none of these apply is the single Sun draw sent
        /// directly.
        /// </summary>
        private void RedZuanshiOnClick(GameObject go)
        {
            if (mNonPersistenLogicMember.MaxCallTimes > 0 && PlayState.mainPlayer.Attribute.mTotalGetCardTimes >= mNonPersistenLogicMember.MaxCallTimes)
            {
                Event @event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                @event.AddParam("MSG", StrTable.getStr(100398u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(@event);
                return;
            }
            if (PlayState.mainPlayer.Attribute.GetAllRMB() < mNonPersistenLogicMember.mMaxRedAch && CommonUtils.GetGoodsCount(mNonPersistenLogicMember.mRDAchID) < 1)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026u, "Code.txt"), string.Format(StrTable.getStr(100401u, "Code.txt"), (object)mNonPersistenLogicMember.mMaxRedAch), "", StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100099u, "Code.txt"), delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Event event2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                    event2.AddParam("type", VIPUIType.PAY);
                    Singleton<EventManager>.GetSingleton().SendEvent(event2);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");
            }
            else if (mPersistenLogicMember.mSunSupHeroID == 0 && mNonPersistenLogicMember.mRDTimes > 0 && mPersistenLogicMember.IsShowTipsForSunSup && PlayState.mainPlayer.Attribute.mBDPoolLevel >= mNonPersistenLogicMember.mOpenQiYuanLevel)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(StrTable.getStr(100026u, "Code.txt"), StrTable.getStr(100400u, "Code.txt"), " ", StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100176u, "Code.txt"), delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    // The confirm delegate repeats the partial-currency check. When it holds, a
                    // second box opens and sends only on its own confirm, and the outer reminder
                    // box is hidden right after either path.
                    if (PlayState.mainPlayer.Attribute.mCurRMB < mNonPersistenLogicMember.mMaxRedAch && PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.mMaxRedAch && PlayState.mainPlayer.mCompleteMember.CurUsRDTips && CommonUtils.GetGoodsCount(mNonPersistenLogicMember.mRDAchID) < 1)
                    {
                        Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026u, "Code.txt"), mNonPersistenLogicMember.mMaxRedAch, mNonPersistenLogicMember.mMaxRedAch - PlayState.mainPlayer.Attribute.mCurRMB, StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100176u, "Code.txt"), delegate (UI2DBase self1)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self1);
                        }, delegate (UI2DBase self1)
                        {
                            SendMessege(2);
                            Singleton<MsgBox>.GetSingleton().Hide(self1);
                        }, delegate (UI2DBase self1)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self1);
                        }, delegate
                        {
                            PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                        }, true, null, true, UI2DBase.DepthLevel.Level_5000);
                    }
                    else
                    {
                        SendMessege(2);
                    }
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate
                {
                    mPersistenLogicMember.IsShowTipsForSunSup = !mPersistenLogicMember.IsShowTipsForSunSup;
                }, false, null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");
            }
            else if (PlayState.mainPlayer.Attribute.mCurRMB < mNonPersistenLogicMember.mMaxRedAch && PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.mMaxRedAch && PlayState.mainPlayer.mCompleteMember.CurUsRDTips && CommonUtils.GetGoodsCount(mNonPersistenLogicMember.mRDAchID) < 1)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026u, "Code.txt"), mNonPersistenLogicMember.mMaxRedAch, mNonPersistenLogicMember.mMaxRedAch - PlayState.mainPlayer.Attribute.mCurRMB, StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100176u, "Code.txt"), delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    SendMessege(2);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate
                {
                    PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                }, true, null, true, UI2DBase.DepthLevel.Level_5000);
            }
            else
            {
                SendMessege(2);
            }
        }

        /// <summary>
        /// Opens HeroCardList for pool type 1. CheckCardPoolRed below opens it for type 2.
        /// </summary>
        private void CheckCardPoolBule(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HeroCardList>().Open(1);
        }

        private void CheckCardPoolRed(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HeroCardList>().Open(2);
        }

        /// <summary>
        /// Opens BaoDianCommonUI with two fixed key strings.
        /// </summary>
        private void mBaoDianTiShiOnClick(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("Playcard", "PlayingInstrution");
        }

        /// <summary>
        /// Builds the 3D backdrop under a new root at (3300, -5000, 7000). This must match the
        /// camera position in Open. The plane sits 13.17 units along local z, turned 180° around Y.
        /// The two role models stand mirrored at x = ±2.45, each set to Idle and then forced out of
        /// the skilling state. Destory removes all of it.
        /// </summary>
        private void CreatScene()
        {
            mNonPersistenLogicMember.mSceneRoot = new GameObject("CallCardUI_Scene");
            mNonPersistenLogicMember.mSceneRoot.transform.localPosition = new Vector3(3300f, -5000f, 7000f);
            mNonPersistenLogicMember.mScene_HeroUI_plane = UnityEngine.Object.Instantiate(ResourceControl.ResourceManager.LoadPrefab("Scene_CallCardUI_plane"));
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localPosition = new Vector3(0f, 0f, 13.17f);
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localScale = new Vector3(1.005f, 1.005f, 1.005f);
            mNonPersistenLogicMember.mWuJiangModel1 = new UIRoleModelMoudle("CBX_02", mNonPersistenLogicMember.mSceneRoot, new Vector3(-2.45f, -1f, 8.19f), new Vector3(0f, 180f, 0f), new Vector3(1f, 1f, 1f));
            mNonPersistenLogicMember.mWuJiangModel2 = new UIRoleModelMoudle("CBX_01", mNonPersistenLogicMember.mSceneRoot, new Vector3(2.45f, -1f, 8.19f), new Vector3(0f, 180f, 0f), new Vector3(1f, 1f, 1f));
            mNonPersistenLogicMember.mWuJiangModel1.PlaySkill("Idle");
            mNonPersistenLogicMember.mWuJiangModel1.ForceSetInSkillingFalse();
            mNonPersistenLogicMember.mWuJiangModel2.PlaySkill("Idle");
            mNonPersistenLogicMember.mWuJiangModel2.ForceSetInSkillingFalse();
        }

        /// <summary>
        /// Shows or hides the Moon tip object. It needs the screen to be open, because it looks the
        /// object up under mUI2DBase.
        /// </summary>
        public void ShowTiShiMoon(bool Moon)
        {
            if (Moon)
            {
                CommonUtils.GetGameObject(mUI2DBase, mTiShiMoon).SetActive(value: true);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mTiShiMoon).SetActive(value: false);
            }
        }
    }
}
