/*
 * Routes named UI events to a fixed set of UI subsystem objects and runs their lifecycle from one
 * singleton. Init creates an EventReceiver bound to onEvent, registers the event names, constructs
 * every subsystem and then calls each one's Init. UnInit tears them down, drops the references and
 * unregisters the events. In between, update and LateUpdate forward frame ticks, and onEvent
 * copies event parameters into the target subsystem before calling Open, Close, Show or Hide. A
 * scene-load-begin event closes most subsystems at once through ChangeSceneClose.
 */
using System;
using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// Reached through Singleton&lt;UIModulesManager&gt;. Every subsystem field is null until Init
    /// runs and is cleared again by UnInit, so update, LateUpdate, ChangeSceneClose and onEvent
    /// depend on Init having run first. The property getters at the end do not fail in that state;
    /// they just return null.
    /// </summary>
    public class UIModulesManager : Singleton<UIModulesManager>
    {
        /// <summary>
        /// Runs in three phases whose order matters: event registration, construction of all
        /// subsystem objects, then Init on each. All objects are built before any Init call, so a
        /// subsystem Init that reaches a sibling through this manager's properties gets an object,
        /// not null. A second call builds a new EventReceiver and new subsystem objects and
        /// overwrites the fields; this class calls no UnInit on the objects it replaces.
        /// </summary>
        public void Init()
        {
            // LogicEventHandler wraps onEvent, so every name registered below is delivered to that
            // one switch. UnInit later unregisters through this same mEventHandle instance, which
            // is why the receiver is kept in a field rather than a local.
            this.mEventHandle = new EventReceiver(new LogicEventHandler(this.onEvent));
            // A scene-load-begin event is handled by calling ChangeSceneClose, which closes nearly
            // every subsystem in one pass.
            this.mEventHandle.RegisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            // Create-role opens mCreateRoleSystem. EN_CLOSE_LOGIN_UI on the next line matches no
            // case in onEvent, so receiving it leaves the switch with no action and onEvent
            // returns false.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_CREATE_ROLE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_LOGIN_UI);
            // Neither time-dial event has a case in onEvent; both pass through the switch without
            // effect here.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_TIMEDIAL_MAIN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_TIMEDIAL_MAIN_UI);
            // For the embattle open event, onEvent first reads a "type" parameter and may set
            // EmBattleSystem.CurrentInfo before Open. The close event just calls Close.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_EMBATTLE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_EMBATTLE_UI);
            // The waiting-UI close event may carry a "HandleClose" delegate, which onEvent stores
            // on the waiting system before closing it.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_WATTING_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_WATTING_UI);
            // The normal, resource and rob-mine battle main-UI events registered here have no case
            // in onEvent, so they produce no action in this class.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_NORMAL_FB_MAINUI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_NORMAL_FB_MAINUI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_RESOURCE_BATTLE_MAINUI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_QIANGKUANG_BATTLE_MAINUI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_QIANGKUANG_BATTLE_MAINUI);
            // The four lobby events go to two different objects. Open goes to
            // NewDaTingMainUISystem, fetched from NewUIModulesManager. Close, show and hide act on
            // this class's own mDaTingMainUISystem.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_DATING_MAINUI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_DATING_MAINUI);
            this.mEventHandle.RegisterEvent(EEventName.EN_SHOW_DATING_MAINUI);
            this.mEventHandle.RegisterEvent(EEventName.EN_HIDE_DATING_MAINUI);
            // Bag open and close map directly to mBagUISystem.Open and Close with no parameters.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_BAG_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_BAG_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_NORMAL_FB_ACCOUNT_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_NORMAL_FB_ACCOUNT_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_NORMAL_FB_GOODSGRANT_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_NORMAL_FB_GOODSGRANT_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_UNION_JIESUAN);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_UNION_JIESUAN);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_JIEBIAO_JIESUAN);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_JIEBIAO_JIESUAN);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GONGHUIZHAN_JIESUAN);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_GONGHUIZHAN_JIESUAN);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_BAOSHIHECHENG);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_BAOSHIHECHENG);
            // Victory and PVP-success have no case. Fail and PVP-fail share one path: both open
            // mFail with the event's "Type" parameter converted to a string.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_VICTORY);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_FAIL);
            this.mEventHandle.RegisterEvent(EEventName.EN_PVP_SUCCESS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_PVP_FAIL_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_RANKLIST_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_RANKLIST_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_MAIN_SUSPEND_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_MAIN_SUSPEND_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_UPDATE_CHAT_SHOW_HIDE);
            this.mEventHandle.RegisterEvent(EEventName.EN_MOVEIN_CHAT_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_MOVEOUT_CHAT_UI);
            // The task events only write a warning to the log in onEvent; no task UI is opened or
            // closed by this class.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_TASK_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_TASK_UI);
            // The container open event honours an optional "KeepViewInfo" parameter. Without it,
            // the container's stored view state is cleared before Open.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_WUJIANGCONTAINER_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_WUJIANGCONTAINER_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_WUJIANGDETAIL_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_WUJIANGDETAIL_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_WUJIANGJINJIESUCCESS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_WUJIANGJINJIE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_GETWUJIANGFRAGMENT_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_WUJIANGUPGRADESTARCONFIRM_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_WUJIANGUPGRADESTAR_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_WUJIANGATTRIBUTEDETAIL_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_WUJIANGATTRIBUTEDETAIL_UI);
            // Main-player, player-container, activity, athletics-shop, sign-in and exchange-shop
            // events map to Open and Close on their systems. The normal-shop, mystery-shop and
            // buy-confirm events have no case.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_MAINPLAYER_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_MAINPLAYER_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_PLAYERCONTAINER_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_PLAYERCONTAINER_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_NORMALSHOP_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_NORMALSHOP_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_ACTIVITY_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_ACTIVITY_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_MYSTERYSHOP_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_MYSTERYSHOP_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_AHLETICSSHOP_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_AHLETICSSHOP_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_CONFIRMBUTGOODS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_CONFIRMBUYGOODS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_SIGNIN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_SIGNIN_UI);
            // The union create/join and union-manager events have no case.
            // EN_OPEN_WUJIANGUPGRADESTARSUCESS_UI is handled and passes a WuJiangInfo into
            // CurrentInfo. The BOSS-appear prompt event has no case.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_UNIONCREATEANDJOIN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_UNIONCREATEANDJOIN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_MANAGER_UNION);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_MANAGER_UNION);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_WUJIANGUPGRADESTARSUCESS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_BOSSAPPEARPROMPT_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_JJCBATTLEUI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_JJCBATTLEUI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_ARENAMAIN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_ARENAMAIN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_QIECUOBATTLEUI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_QIECUOBATTLEUI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_QIECUOREALTIMEPVPBATTLEUI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_QIECUOREALTIMEPVPBATTLEUI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_BATTLESTATISTICS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_ARENASTATISTICS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_UNIONSTATICS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_JIEBIAOBATTLESTATICS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_CLONEZHANBATTLESTATICS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_REALTIMEPVPQIECUOBATTLESTATICS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_QIECUOSTATISTICS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_CHALLENGESTATICS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_MIRRORSTATISTICS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_DEADLYGAME_STATISTICS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_SCYTHEOFFATE_STATISTICS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_SANTAFORT_STATISTICS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_QIANGKUANGSTATISTICS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GONGHUIZHANDOU_BATTLESTATICS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_KFZ_STATISTICS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_MAINPLAYER_VP_UPDATE);
            this.mEventHandle.RegisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            this.mEventHandle.RegisterEvent(EEventName.EN_ENTER_MAINFB_ZONE);
            this.mEventHandle.RegisterEvent(EEventName.EN_MAINCITY_PLAY_ENTRY);
            this.mEventHandle.RegisterEvent(EEventName.EN_ENTER_CHALLENGE_ZONE);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_SIWANGDUOBI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_JINGXIANGTIAOZHAN);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_ZHIMINGYOUXI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_SHENGDANBILEI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_MINGYUNZHILIAN);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_ROBMINE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_ROBMINE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_QIANGKUANG_VICTORY_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_QIANGKUANG_VICTORY_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_QIANGKUANG_FAIL_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_QIANGKUANG_FAIL_UI);
            // Reward open and close use different objects. Open shows PrizeDialog from
            // NewUIModulesManager with the "Prices" list, while close calls
            // mGetTaskRewardSystem.Close.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GETREWARD_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_GETREWARD_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_NAVIGATIONSTATE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_NAVIGATIONSTATE_UI);
            // The two BOB events have no case. Buy-treasure open and close map straight to
            // mBuyTreasureSystem.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_BOB_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_BOBCHALLENGEMAP);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_BUYTREASURE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_BUYTREASURE_UI);
            // The special-goods view open event is ignored while that view is already open. For
            // Type 1 it fills CurrentInfo from about a dozen parameters.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_SG_VIEW_WUJIANG_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_SG_VIEW_WUJIANG_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_SKILLOPEN_TISHI_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_SKILLOPEN_TISHI_UI);
            // The full-screen block, auto-sell and stamina-purchase events are handled. The
            // stamina event shows a fixed one-button message box instead of opening a subsystem.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_FULLSCREENBLOCK_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_FULLSCREENBLOCK_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_AUTOSELL_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_AUTOSELL_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_BUYTILI_UIEX);
            // Plain notice events have no case. The in-game notice open is skipped when
            // GameManager reports isIOSFake.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_NOTICE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_NOTICE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_INGAME_NOTICE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_INGAME_NOTICE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_UNIONBASE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_UNIONBASE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GH_ZUOZHANSHI_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GH_YISHITING_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GH_XUNLIANCHANG_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GH_CHUFANG_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GH_SHANGCHENG_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_DUIHUANSHOP_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_DUIHUANSHOP_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GH_MAJIU_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GH_YIYUAN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_GH_YIYUAN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GH_MAJIUBASE_PAIQIAN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_GH_MAJIUBASE_PAIQIAN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GH_MAJIUBASE_LANJIE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_GH_MAJIUBASE_LANJIE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_MAJIULOOTRANKLIST_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_MAJIULOOTRANKLIST_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_MAJIUSHUAXIN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_MAJIUSHUAXIN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_MAJIUPAIQIAN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_MAJIUPAIQIAN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_MAJIUDUIWULIEBIAO_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_MAJIUDUIWULIEBIAO_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_MAJIULANJIEDUIWU_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_MAJIULANJIEDUIWU_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_MAJIUGETAWARD_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_MAJIUGETAWARD_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GONGHUIZHANBASE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_GONGHUIZHANBASE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GONGHUIZHANEND_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_GONGHUIZHANEND_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GONGHUIZHANJOIN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_GONGHUIZHANJOIN_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GONGHUIZHANMYTEAM_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_GONGHUIZHANMYTEAM_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GONGHUIZHANBUFANG_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_GONGHUIZHANBUFANG_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GONGHUIZHANADDTEAM_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_GONGHUIZHANADDTEAM_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GONGHUIZHANJUDIAN_ATTACK_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_GONGHUIZHANJUDIAN_ATTACK_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_CHATBUTTONANDTIPS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_CHATBUTTONANDTIPS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_SHOW_CHATBUTTONANDTIPS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_HIDE_CHATBUTTONANDTIPS_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_UNION_BATTLE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_UNION_BATTLE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_JIEBIAO_BATTLE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_JIEBIAO_BATTLE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_GONGHUIZHAN_BATTLE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_GONGHUIZHAN_BATTLE_UI);
            // Hero intro, activation and BOSS-description close are handled. Performance notice
            // and BOSS-description open have no case.
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_HEROINTRO_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_HEROINTRO_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_ACTIVATION_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_ACTIVATION_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_PERFORMANCENOTICE_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_BOSS_DES);
            this.mEventHandle.RegisterEvent(EEventName.EN_CLOSE_BOSS_DES);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_QIHUN);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_ZHENGBAZHAN);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_ZHENGBAZHANDFDJ);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_USERAGREEMENT_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_DOUBLEPAYCARD_UI);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_CLONEZHAN);
            this.mEventHandle.RegisterEvent(EEventName.EN_OPEN_CLONEZHAN_BATTLE_UI);
            // Every subsystem field is assigned here before any Init call below starts, so each
            // subsystem's Init sees all of its siblings already constructed.
            this.mCreateRoleSystem = new CreateRoleSystem();
            this.mEmBattleSystem = new EmBattleSystem();
            this.mWattingSystem = new WattingSystem();
            this.mDaTingMainUISystem = new DaTingMainUISystem();
            this.mBagUISystem = new BagUISystem();
            this.mFail = new Fail();
            this.mWuJiangContainerSystem = new WuJiangContainerSystem();
            this.mWuJiangDetailSystem = new WuJiangDetailSystem();
            this.mGetWuJiangFragmentSystem = new GetWuJiangFragmentSystem();
            this.mWuJiangUpgradeStarConfirmSystem = new WuJiangUpgradeStarConfirmSystem();
            this.mWuJiangAttributeDetailSystem = new WuJiangAttributeDetailSystem();
            this.mMainPlayerSystem = new MainPlayerSystem();
            this.mPlayerContainerSystem = new PlayerContainerSystem();
            this.mMailSystem = new MailSystem();
            this.mAhleticsShopSystem = new AhleticsShopSystem();
            this.mDuiHuanShopSystem = new DuiHuanShopSystem();
            this.mBlackList = new BlackList();
            this.mSignInSystem = new SignInSystem();
            this.mActivityMainUI = new ActivityMainUI();
            this.mWuJiangUpgradeStarSuccessSystem = new WuJiangUpgradeStarSuccessSystem();
            this.mBOSSAppearPromptSystem = new BOSSAppearPromptSystem();
            this.mMingJiangXiaoGuoUI = new MingJiangXiaoGuoUI();
            this.mBattleStatisticsUI = new BattleStatisticsUI();
            this.mGuaiWuTooltip = new GuaiWuTooltip();
            this.mWuPingTooltip = new WuPingTooltip();
            this.mHuoBiTooltip = new HuoBiTooltip();
            this.mCommonTooltip = new CommonTooltip();
            this.mGuideClickSystem = new GuideClickSystem();
            this.mGuideClickChapterBuildSystem = new GuideClickChapterBuildSystem();
            this.mGuideDragSystem = new GuideDragSystem();
            this.mGuidePromptSystem = new GuidePromptSystem();
            this.mGuideUseJoyStickInAutoBattleSystem = new GuideUseJoyStickInAutoBattleSystem();
            this.mGongLueZuShengJiUI = new GongLueZuShengJiUI();
            this.mExchangeResultUI = new ExchangeResultUI();
            this.mExchangeInATime = new ExchangeInATime();
            this.mExchangeRankAward = new ExchangeRankAward();
            this.mExchangeGoods = new ExchangeGoods();
            this.mExchangeRankList = new ExchangeRankList();
            this.mBuyTiLiZhiDialog = new BuyTiLiZhiDialog();
            this.mBuyJinBiDialog = new BuyJinBiDialog();
            this.mGetTaskRewardSystem = new GetTaskRewardSystem();
            this.mNavigationStateSystem = new NavigationStateSystem();
            this.mCommonGuiZeShuoMing = new CommonGuiZeShuoMing();
            this.mBuyTreasureSystem = new BuyTreasureSystem();
            this.mGetSpecialGoodsViewSystem = new GetSpecialGoodsViewSystem();
            this.mSkillOpenTiShiUISystem = new SkillOpenTiShiUISystem();
            this.mAutoNaviUI = new AutoNaviUI();
            this.mXingXiangJieSuoUISystem = new XingXiangJieSuoUISystem();
            this.mFullScreenBlockSystem = new FullScreenBlockSystem();
            this.mAutoSellSystem = new AutoSellSystem();
            this.mGuideText = new GuideText();
            this.mGuidePromptWhitLightSystem = new GuidePromptWhitLightSystem();
            this.mInGameNoticeSystem = new InGameNoticeSystem();
            this.mSecondLoginDay = new SecondLoginDay();
            this.mVIPUISystem = new VIPUISystem();
            this.mBOSSDescirbeUISystem = new BOSSDescirbeUISystem();
            this.mRecommendTeamUI = new RecommendTeamUI();
            this.mHeroIntroUI = new HeroIntroUI();
            this.mGongNengOpenTiShiUISystem = new GongNengOpenTiShiUISystem();
            this.mTopToolTip = new TopToolTip();
            this.mActivationCodeSystem = new ActivationCodeSystem();
            this.mPerformanceNotice = new PerformanceNotice();
            this.mUntouchableSaoDangNotice = new UntouchableSaoDangNotice();
            this.mRecNotice = new RecNotice();
            this.mXianShiShenJiang = new XianShiShenJiang();
            this.mPayOrChagreRankList = new PayOrChagreRankList();
            this.mViewMagicCardUI = new ViewMagicCardUI();
            this.mUserAgreement = new UserAgreement();
            this.mActivityPopup = new ActivityPopup();
            this.mArenaFailDialog = new ArenaFailDialog();
            // Each subsystem's own Init runs in list order, which matches construction order
            // except that mTopToolTip is moved to the end. mPayOrChagreRankList and
            // mArenaFailDialog do not appear in this list.
            this.mCreateRoleSystem.Init();
            this.mEmBattleSystem.Init();
            this.mWattingSystem.Init();
            this.mDaTingMainUISystem.Init();
            this.mBagUISystem.Init();
            this.mFail.Init();
            this.mWuJiangContainerSystem.Init();
            this.mWuJiangDetailSystem.Init();
            this.mGetWuJiangFragmentSystem.Init();
            this.mWuJiangUpgradeStarConfirmSystem.Init();
            this.mWuJiangAttributeDetailSystem.Init();
            this.mMainPlayerSystem.Init();
            this.mPlayerContainerSystem.Init();
            this.mMailSystem.Init();
            this.mAhleticsShopSystem.Init();
            this.mDuiHuanShopSystem.Init();
            this.mBlackList.Init();
            this.mSignInSystem.Init();
            this.mActivityMainUI.Init();
            this.mWuJiangUpgradeStarSuccessSystem.Init();
            this.mBOSSAppearPromptSystem.Init();
            this.mMingJiangXiaoGuoUI.Init();
            this.mBattleStatisticsUI.Init();
            this.mGuaiWuTooltip.Init();
            this.mWuPingTooltip.Init();
            this.mHuoBiTooltip.Init();
            this.mCommonTooltip.Init();
            this.mGuideClickSystem.Init();
            this.mGuideClickChapterBuildSystem.Init();
            this.mGuideDragSystem.Init();
            this.mGuidePromptSystem.Init();
            this.mGuideUseJoyStickInAutoBattleSystem.Init();
            this.mGongLueZuShengJiUI.Init();
            this.mExchangeResultUI.Init();
            this.mExchangeInATime.Init();
            this.mExchangeRankAward.Init();
            this.mExchangeGoods.Init();
            this.mExchangeRankList.Init();
            this.mBuyTiLiZhiDialog.Init();
            this.mBuyJinBiDialog.Init();
            this.mGetTaskRewardSystem.Init();
            this.mNavigationStateSystem.Init();
            this.mCommonGuiZeShuoMing.Init();
            this.mBuyTreasureSystem.Init();
            this.mGetSpecialGoodsViewSystem.Init();
            this.mSkillOpenTiShiUISystem.Init();
            this.mAutoNaviUI.Init();
            this.mXingXiangJieSuoUISystem.Init();
            this.mFullScreenBlockSystem.Init();
            this.mAutoSellSystem.Init();
            this.mGuideText.Init();
            this.mGuidePromptWhitLightSystem.Init();
            this.mInGameNoticeSystem.Init();
            this.mSecondLoginDay.Init();
            this.mVIPUISystem.Init();
            this.mBOSSDescirbeUISystem.Init();
            this.mRecommendTeamUI.Init();
            this.mHeroIntroUI.Init();
            this.mGongNengOpenTiShiUISystem.Init();
            this.mActivationCodeSystem.Init();
            this.mPerformanceNotice.Init();
            this.mUntouchableSaoDangNotice.Init();
            this.mRecNotice.Init();
            this.mXianShiShenJiang.Init();
            this.mViewMagicCardUI.Init();
            this.mUserAgreement.Init();
            this.mActivityPopup.Init();
            this.mTopToolTip.Init();
        }

        /// <summary>
        /// Runs teardown in three steps: UnInit on each subsystem, clearing the fields, then
        /// unregistering events through mEventHandle. Because the fields become null, any later
        /// call to update, LateUpdate, ChangeSceneClose or a subsystem-touching case in onEvent
        /// throws NullReferenceException. The property getters return null instead.
        /// </summary>
        public void UnInit()
        {
            // Teardown order roughly reverses construction. VIPUISystem, XingXiangJieSuoUISystem,
            // BagUISystem, DaTingMainUISystem, WattingSystem and SkillOpenTiShiUISystem spell the
            // method unInit in lower case, so a call here has to use the exact name the type
            // declares.
            this.mViewMagicCardUI.UnInit();
            this.mXianShiShenJiang.UnInit();
            this.mPerformanceNotice.UnInit();
            this.mUntouchableSaoDangNotice.UnInit();
            this.mRecNotice.UnInit();
            this.mActivationCodeSystem.UnInit();
            this.mGongNengOpenTiShiUISystem.UnInit();
            this.mHeroIntroUI.UnInit();
            this.mRecommendTeamUI.UnInit();
            this.mBOSSDescirbeUISystem.UnInit();
            this.mVIPUISystem.unInit();
            this.mSecondLoginDay.UnInit();
            this.mInGameNoticeSystem.UnInit();
            this.mGuidePromptWhitLightSystem.UnInit();
            this.mGuideText.UnInit();
            this.mAutoSellSystem.UnInit();
            this.mXingXiangJieSuoUISystem.unInit();
            this.mFullScreenBlockSystem.UnInit();
            this.mAutoNaviUI.UnInit();
            this.mGetSpecialGoodsViewSystem.UnInit();
            this.mBuyTreasureSystem.UnInit();
            this.mNavigationStateSystem.UnInit();
            this.mGetTaskRewardSystem.UnInit();
            this.mGuidePromptSystem.UnInit();
            this.mGuideUseJoyStickInAutoBattleSystem.UnInit();
            this.mGuideDragSystem.UnInit();
            this.mGongLueZuShengJiUI.UnInit();
            this.mGuideClickSystem.UnInit();
            this.mGuideClickChapterBuildSystem.UnInit();
            this.mCommonTooltip.UnInit();
            this.mWuPingTooltip.UnInit();
            this.mHuoBiTooltip.UnInit();
            this.mGuaiWuTooltip.UnInit();
            this.mBattleStatisticsUI.UnInit();
            this.mMingJiangXiaoGuoUI.UnInit();
            this.mBOSSAppearPromptSystem.UnInit();
            this.mWuJiangUpgradeStarSuccessSystem.UnInit();
            this.mSignInSystem.UnInit();
            this.mAhleticsShopSystem.UnInit();
            this.mDuiHuanShopSystem.UnInit();
            this.mPlayerContainerSystem.UnInit();
            this.mMainPlayerSystem.UnInit();
            this.mWuJiangAttributeDetailSystem.UnInit();
            this.mWuJiangUpgradeStarConfirmSystem.UnInit();
            this.mGetWuJiangFragmentSystem.UnInit();
            this.mWuJiangDetailSystem.UnInit();
            this.mWuJiangContainerSystem.UnInit();
            this.mBagUISystem.unInit();
            this.mDaTingMainUISystem.unInit();
            this.mFail.UnInit();
            this.mWattingSystem.unInit();
            this.mEmBattleSystem.UnInit();
            this.mCreateRoleSystem.UnInit();
            this.mMailSystem.UnInit();
            this.mBlackList.UnInit();
            this.mActivityMainUI.UnInit();
            this.mExchangeResultUI.UnInit();
            this.mExchangeInATime.UnInit();
            this.mExchangeRankAward.UnInit();
            this.mExchangeGoods.UnInit();
            this.mExchangeRankList.UnInit();
            this.mBuyTiLiZhiDialog.UnInit();
            this.mBuyJinBiDialog.UnInit();
            this.mCommonGuiZeShuoMing.UnInit();
            this.mSkillOpenTiShiUISystem.unInit();
            this.mUserAgreement.UnInit();
            this.mActivityPopup.UnInit();
            this.mTopToolTip.UnInit();
            // Clearing the references lets the subsystems be collected once nothing else holds
            // them. From here on the public getters return null.
            this.mCreateRoleSystem = null;
            this.mEmBattleSystem = null;
            this.mWattingSystem = null;
            this.mDaTingMainUISystem = null;
            this.mBagUISystem = null;
            this.mFail = null;
            this.mWuJiangContainerSystem = null;
            this.mWuJiangDetailSystem = null;
            this.mGetWuJiangFragmentSystem = null;
            this.mWuJiangUpgradeStarConfirmSystem = null;
            this.mWuJiangAttributeDetailSystem = null;
            this.mMainPlayerSystem = null;
            this.mPlayerContainerSystem = null;
            this.mMailSystem = null;
            this.mAhleticsShopSystem = null;
            this.mDuiHuanShopSystem = null;
            this.mBlackList = null;
            this.mSignInSystem = null;
            this.mActivityMainUI = null;
            this.mWuJiangUpgradeStarSuccessSystem = null;
            this.mBOSSAppearPromptSystem = null;
            this.mMingJiangXiaoGuoUI = null;
            this.mBattleStatisticsUI = null;
            this.mGuaiWuTooltip = null;
            this.mWuPingTooltip = null;
            this.mHuoBiTooltip = null;
            this.mCommonTooltip = null;
            this.mGuideClickSystem = null;
            this.mGuideClickChapterBuildSystem = null;
            this.mGuideDragSystem = null;
            this.mGuidePromptSystem = null;
            this.mGuideUseJoyStickInAutoBattleSystem = null;
            this.mGongLueZuShengJiUI = null;
            this.mExchangeResultUI = null;
            this.mExchangeInATime = null;
            this.mExchangeRankAward = null;
            this.mExchangeGoods = null;
            this.mExchangeRankList = null;
            this.mBuyTiLiZhiDialog = null;
            this.mBuyJinBiDialog = null;
            this.mGetTaskRewardSystem = null;
            this.mNavigationStateSystem = null;
            this.mCommonGuiZeShuoMing = null;
            this.mBuyTreasureSystem = null;
            this.mGetSpecialGoodsViewSystem = null;
            this.mSkillOpenTiShiUISystem = null;
            this.mAutoNaviUI = null;
            this.mFullScreenBlockSystem = null;
            this.mAutoSellSystem = null;
            this.mGuidePromptWhitLightSystem = null;
            this.mInGameNoticeSystem = null;
            this.mSecondLoginDay = null;
            this.mVIPUISystem = null;
            this.mBOSSDescirbeUISystem = null;
            this.mRecommendTeamUI = null;
            this.mHeroIntroUI = null;
            this.mGongNengOpenTiShiUISystem = null;
            this.mActivationCodeSystem = null;
            this.mPerformanceNotice = null;
            this.mUntouchableSaoDangNotice = null;
            this.mRecNotice = null;
            this.mXianShiShenJiang = null;
            this.mPayOrChagreRankList = null;
            this.mViewMagicCardUI = null;
            this.mUserAgreement = null;
            this.mActivityPopup = null;
            this.mTopToolTip = null;
            // Unregistration comes last, after the fields are null. The names are grouped in a
            // different order from Init's registration list, so a new RegisterEvent in Init needs
            // its own matching UnregisterEvent line here.
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_BOSS_DES);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_BOSS_DES);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_PERFORMANCENOTICE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_ACTIVATION_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_ACTIVATION_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_HEROINTRO_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_HEROINTRO_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_VIP_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_NOTICE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_NOTICE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_INGAME_NOTICE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_INGAME_NOTICE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_AUTOSELL_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_AUTOSELL_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_FULLSCREENBLOCK_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_FULLSCREENBLOCK_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_SKILLOPEN_TISHI_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_SKILLOPEN_TISHI_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_SG_VIEW_WUJIANG_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_SG_VIEW_WUJIANG_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_BUYTREASURE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_BUYTREASURE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_NAVIGATIONSTATE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_NAVIGATIONSTATE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GETREWARD_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_GETREWARD_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_QIANGKUANG_VICTORY_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_QIANGKUANG_VICTORY_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_QIANGKUANG_FAIL_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_QIANGKUANG_FAIL_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_ROBMINE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_ROBMINE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_BOSSAPPEARPROMPT_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_WUJIANGUPGRADESTARSUCESS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_MANAGER_UNION);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_MANAGER_UNION);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_UNIONCREATEANDJOIN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_UNIONCREATEANDJOIN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_CONFIRMBUYGOODS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_CONFIRMBUTGOODS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_AHLETICSSHOP_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_AHLETICSSHOP_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_MYSTERYSHOP_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_MYSTERYSHOP_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_NORMALSHOP_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_NORMALSHOP_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_PLAYERCONTAINER_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_ACTIVITY_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_ACTIVITY_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_PLAYERCONTAINER_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_MAINPLAYER_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_MAINPLAYER_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_WUJIANGATTRIBUTEDETAIL_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_WUJIANGATTRIBUTEDETAIL_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_WUJIANGUPGRADESTAR_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_WUJIANGUPGRADESTARCONFIRM_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_GETWUJIANGFRAGMENT_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_WUJIANGJINJIE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_WUJIANGJINJIESUCCESS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_WUJIANGDETAIL_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_WUJIANGDETAIL_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_TASK_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_TASK_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_MAIN_SUSPEND_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_MAIN_SUSPEND_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_RANKLIST_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_RANKLIST_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_FAIL);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_VICTORY);
            this.mEventHandle.UnregisterEvent(EEventName.EN_PVP_SUCCESS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_PVP_FAIL_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_NORMAL_FB_GOODSGRANT_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_NORMAL_FB_GOODSGRANT_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_UNION_JIESUAN);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_UNION_JIESUAN);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_JIEBIAO_JIESUAN);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_JIEBIAO_JIESUAN);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GONGHUIZHAN_JIESUAN);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_GONGHUIZHAN_JIESUAN);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_BAOSHIHECHENG);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_BAOSHIHECHENG);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_NORMAL_FB_ACCOUNT_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_NORMAL_FB_ACCOUNT_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_WATTING_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_WATTING_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_EMBATTLE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_EMBATTLE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_TIMEDIAL_MAIN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_TIMEDIAL_MAIN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_LOGIN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_CREATE_ROLE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_NORMAL_FB_MAINUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_RESOURCE_BATTLE_MAINUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_DATING_MAINUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_DATING_MAINUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_SHOW_DATING_MAINUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_HIDE_DATING_MAINUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_BAG_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_BAG_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            this.mEventHandle.UnregisterEvent(EEventName.EN_UPDATE_CHAT_SHOW_HIDE);
            this.mEventHandle.UnregisterEvent(EEventName.EN_MOVEIN_CHAT_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_MOVEOUT_CHAT_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_JJCBATTLEUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_JJCBATTLEUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_ARENAMAIN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_ARENAMAIN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_QIECUOBATTLEUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_QIECUOBATTLEUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_QIECUOREALTIMEPVPBATTLEUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_QIECUOREALTIMEPVPBATTLEUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_BATTLESTATISTICS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_MIRRORSTATISTICS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_DEADLYGAME_STATISTICS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_SCYTHEOFFATE_STATISTICS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_SANTAFORT_STATISTICS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_QIANGKUANGSTATISTICS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_ARENASTATISTICS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_UNIONSTATICS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_JIEBIAOBATTLESTATICS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_CLONEZHANBATTLESTATICS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_REALTIMEPVPQIECUOBATTLESTATICS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_QIECUOSTATISTICS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_CHALLENGESTATICS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GONGHUIZHANDOU_BATTLESTATICS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_KFZ_STATISTICS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_MAINPLAYER_VP_UPDATE);
            this.mEventHandle.UnregisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_NORMAL_FB_MAINUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_RESOURCE_BATTLE_MAINUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_ENTER_MAINFB_ZONE);
            this.mEventHandle.UnregisterEvent(EEventName.EN_MAINCITY_PLAY_ENTRY);
            this.mEventHandle.UnregisterEvent(EEventName.EN_ENTER_CHALLENGE_ZONE);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_SIWANGDUOBI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_JINGXIANGTIAOZHAN);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_ZHIMINGYOUXI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_SHENGDANBILEI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_MINGYUNZHILIAN);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_QIANGKUANG_BATTLE_MAINUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_QIANGKUANG_BATTLE_MAINUI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_BOB_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_BOBCHALLENGEMAP);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_BUYTILI_UIEX);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_UNIONBASE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_UNIONBASE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GH_ZUOZHANSHI_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GH_YISHITING_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GH_XUNLIANCHANG_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GH_CHUFANG_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GH_SHANGCHENG_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_DUIHUANSHOP_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_DUIHUANSHOP_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GH_MAJIU_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_GH_YIYUAN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GH_YIYUAN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GH_MAJIUBASE_PAIQIAN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_GH_MAJIUBASE_PAIQIAN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GH_MAJIUBASE_LANJIE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_GH_MAJIUBASE_LANJIE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_MAJIULOOTRANKLIST_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_MAJIULOOTRANKLIST_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_MAJIUSHUAXIN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_MAJIUSHUAXIN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_MAJIUPAIQIAN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_MAJIUPAIQIAN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_MAJIUDUIWULIEBIAO_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_MAJIUDUIWULIEBIAO_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_MAJIULANJIEDUIWU_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_MAJIULANJIEDUIWU_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_MAJIUGETAWARD_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_MAJIUGETAWARD_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GONGHUIZHANBASE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_GONGHUIZHANBASE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GONGHUIZHANEND_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_GONGHUIZHANEND_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GONGHUIZHANJOIN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_GONGHUIZHANJOIN_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GONGHUIZHANMYTEAM_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_GONGHUIZHANMYTEAM_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GONGHUIZHANBUFANG_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_GONGHUIZHANBUFANG_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GONGHUIZHANADDTEAM_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_GONGHUIZHANADDTEAM_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GONGHUIZHANJUDIAN_ATTACK_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_GONGHUIZHANJUDIAN_ATTACK_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_CHATBUTTONANDTIPS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_CHATBUTTONANDTIPS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_SHOW_CHATBUTTONANDTIPS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_HIDE_CHATBUTTONANDTIPS_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_UNION_BATTLE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_UNION_BATTLE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_JIEBIAO_BATTLE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_JIEBIAO_BATTLE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_GONGHUIZHAN_BATTLE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_CLOSE_GONGHUIZHAN_BATTLE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_QIHUN);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_ZHENGBAZHAN);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_ZHENGBAZHANDFDJ);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_USERAGREEMENT_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_CLONEZHAN);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_CLONEZHAN_BATTLE_UI);
            this.mEventHandle.UnregisterEvent(EEventName.EN_OPEN_DOUBLEPAYCARD_UI);
        }

        /// <summary>
        /// Per-frame tick forwarded only to subsystems that have an Update. Some take the frame
        /// delta and others take no argument. Calls go out whether or not a subsystem is open, so
        /// each Update has to cope with its own closed state. Init must have run first, or the
        /// first call dereferences a null field.
        /// </summary>
        public void update(float fDeltaTime)
        {
            this.mCreateRoleSystem.Update();
            this.mDaTingMainUISystem.Update(fDeltaTime);
            this.mFail.Update(fDeltaTime);
            this.mWattingSystem.Update();
            this.mWuJiangDetailSystem.Update(fDeltaTime);
            this.mWuJiangUpgradeStarSuccessSystem.Update();
            this.mBOSSAppearPromptSystem.Update();
            this.mSignInSystem.Update();
            this.mGuideClickSystem.Update();
            this.mGuideClickChapterBuildSystem.Update();
            this.mGuideDragSystem.Update();
            this.mGuidePromptSystem.Update();
            this.mGuideUseJoyStickInAutoBattleSystem.Update();
            this.mGuidePromptWhitLightSystem.Update();
            this.mGuideText.Update();
            this.mExchangeResultUI.Update(fDeltaTime);
            this.mBuyTiLiZhiDialog.Update(fDeltaTime);
            this.mEmBattleSystem.Update(fDeltaTime);
            this.mBuyTreasureSystem.Update();
            this.mGuaiWuTooltip.Update();
            this.mWuPingTooltip.Update(fDeltaTime);
            this.mHuoBiTooltip.Update(fDeltaTime);
            this.mCommonTooltip.Update(fDeltaTime);
            this.mGetSpecialGoodsViewSystem.Update();
            this.mSecondLoginDay.Update();
            this.mPlayerContainerSystem.Update();
            this.mCommonGuiZeShuoMing.Update();
            this.mDuiHuanShopSystem.Update();
            this.mGongNengOpenTiShiUISystem.Update(fDeltaTime);
            this.mXianShiShenJiang.Update(fDeltaTime);
            this.mVIPUISystem.Update(fDeltaTime);
            this.mTopToolTip.Update(fDeltaTime);
        }
        /// <summary>
        /// Only the six guide systems receive a late tick, in the same relative order as in update.
        /// </summary>
        public void LateUpdate(float fDeltaTime)
        {
            this.mGuideClickSystem.LateUpdate();
            this.mGuideClickChapterBuildSystem.LateUpdate();
            this.mGuideDragSystem.LateUpdate();
            this.mGuidePromptSystem.LateUpdate();
            this.mGuideUseJoyStickInAutoBattleSystem.LateUpdate();
            this.mGuidePromptWhitLightSystem.LateUpdate();
        }

        /// <summary>
        /// Closes the subsystems as one batch when a scene load begins. The guide systems, bag,
        /// mail, blacklist, notices and ActivityPopup are not closed here, so their state is
        /// untouched by this method. The order matters at two points that call UIManager directly
        /// rather than a subsystem.
        /// </summary>
        public void ChangeSceneClose()
        {
            this.mCreateRoleSystem.Close();
            this.mDaTingMainUISystem.Close();
            this.mEmBattleSystem.Close();
            this.mFail.Close();
            this.mWattingSystem.Close();
            this.mWuJiangAttributeDetailSystem.Close();
            this.mWuJiangUpgradeStarConfirmSystem.Close();
            this.mGetWuJiangFragmentSystem.Close();
            this.mWuJiangDetailSystem.Close();
            this.mWuJiangContainerSystem.Close();
            this.mPlayerContainerSystem.Close();
            this.mMainPlayerSystem.Close();
            this.mAhleticsShopSystem.Close();
            this.mDuiHuanShopSystem.Close();
            this.mSignInSystem.Close();
            this.mActivityMainUI.Close();
            this.mWuJiangUpgradeStarSuccessSystem.Close();
            this.mBOSSAppearPromptSystem.Close();
            this.mMingJiangXiaoGuoUI.Close();
            this.mBattleStatisticsUI.Close();
            this.mGuaiWuTooltip.Close();
            this.mWuPingTooltip.Close();
            this.mHuoBiTooltip.Close();
            this.mCommonTooltip.Close();
            this.mGongLueZuShengJiUI.Close();
            this.mGetTaskRewardSystem.Close();
            this.mNavigationStateSystem.Close();
            this.mCommonGuiZeShuoMing.Close();
            this.mBuyTreasureSystem.Close();
            this.mGetSpecialGoodsViewSystem.Close();
            // This and the GongNengOpenTiShiUISystem call further down are the only Close calls in
            // this method that take an argument; both pass true.
            this.mSkillOpenTiShiUISystem.Close(true);
            this.mAutoNaviUI.Close();
            this.mFullScreenBlockSystem.Close();
            // ResumeDrag on the UIManager singleton runs right after the full-screen block system
            // closes, as part of every scene-change close.
            Singleton<UIManager>.GetSingleton().ResumeDrag();
            this.mAutoSellSystem.Close();
            this.mVIPUISystem.Close();
            // Closes every UI that UIManager records as created from script, through its static
            // API_UIManager. The subsystems after this line are then closed one by one.
            UIManager.API_UIManager.CloseAllUIInScriptCreate();
            this.mBOSSDescirbeUISystem.Close();
            this.mExchangeInATime.Close();
            this.mExchangeRankAward.Close();
            this.mExchangeGoods.Close();
            this.mExchangeRankList.Close();
            this.mExchangeResultUI.Close();
            this.mRecommendTeamUI.Close();
            this.mHeroIntroUI.Close();
            this.mGongNengOpenTiShiUISystem.Close(true);
            this.mSecondLoginDay.Close();
            this.mBuyTiLiZhiDialog.Close();
            this.mActivationCodeSystem.Close();
            this.mPerformanceNotice.Close();
            this.mUntouchableSaoDangNotice.Close();
            this.mXianShiShenJiang.Close();
            this.mPayOrChagreRankList.Close();
            this.mViewMagicCardUI.Close();
            this.mUserAgreement.Close();
            this.mTopToolTip.Close();
        }

        /// <summary>
        /// Single dispatch point for every registered event: reads the name, runs the matching case
        /// and returns false on every path. Names with no case fall out of the switch untouched.
        /// Most open cases take no Open arguments and instead write parameters into the target's
        /// CurrentInfo or fields first, so that data is in place when Open runs.
        /// </summary>
        private bool onEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                // Shows a fixed one-button message box with title, body and button text taken from
                // Code.txt by string ID. Both callbacks do nothing but hide the box, so the choice
                // the user makes has no further effect here.
                case EEventName.EN_OPEN_BUYTILI_UIEX:
                    {
                        MsgBox.VoidDelegate msgBoxConfirmCallBack = delegate (UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        };
                        MsgBox.VoidDelegate msgBoxCancelCallBack = delegate (UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        };
                        // The empty strings fill unused text slots. The box sits at depth
                        // Level_5000 with left-aligned text, the same settings the double-pay-card
                        // box uses.
                        Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026u, "Code.txt"), StrTable.getStr(101349u, "Code.txt"), "", StrTable.getStr(100028u, "Code.txt"), msgBoxConfirmCallBack, msgBoxCancelCallBack, null, false, UI2DBase.DepthLevel.Level_5000, global::NGUIText.Alignment.Left, "");
                        break;
                    }
                case EEventName.EN_OPEN_CREATE_ROLE_UI:
                    {
                        this.mCreateRoleSystem.Open();
                        break;
                    }
                case EEventName.EN_OPEN_EMBATTLE_UI:
                    {
                        // The "type" parameter is unboxed straight to eFormationType, so it has to
                        // be boxed as that enum or a compatible integer. A missing parameter fails
                        // the unbox instead of giving a default.
                        NetProto.eFormationType type = (NetProto.eFormationType)evt.GetParam("type");
                        // NORMAL and QIE-CUO both select the first saved formation. Any other type
                        // leaves EmBattleSystem.CurrentInfo as the last open set it, and Open then
                        // runs with that earlier value.
                        switch (type)
                        {
                            case NetProto.eFormationType.FORMATION_TYPE_NORMAL:
                                // Indexes EmBattles at 0, so an empty formation collection throws
                                // here before Open is reached.
                                PridaTec.EmBattleSystem.CurrentInfo = PlayState.mainPlayer.mCompleteMember.EmBattles[0];
                                break;
                            case NetProto.eFormationType.FORMATION_TYPE_QIECUO:
                                PridaTec.EmBattleSystem.CurrentInfo = PlayState.mainPlayer.mCompleteMember.EmBattles[0];
                                break;
                        }
                        this.mEmBattleSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_EMBATTLE_UI:
                    {
                        this.mEmBattleSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_WATTING_UI:
                    {
                        this.mWattingSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_WATTING_UI:
                    {
                        // The "as" cast yields null when the parameter is missing or of another
                        // type. In that case the handler stored by an earlier close event stays on
                        // mHadnleClose and is kept for this Close.
                        WattingSystem.HadnleClose hanleClose = evt.GetParam("HandleClose") as WattingSystem.HadnleClose;
                        if (hanleClose != null)
                        {
                            this.mWattingSystem.mHadnleClose = hanleClose;
                        }
                        this.mWattingSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_DATING_MAINUI:
                    {
                        // Opens the lobby through NewUIModulesManager's module rather than
                        // mDaTingMainUISystem. The close, show and hide cases below still act on
                        // mDaTingMainUISystem.
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>().Open();
                        break;
                    }
                case EEventName.EN_CLOSE_DATING_MAINUI:
                    {
                        this.mDaTingMainUISystem.Close();
                        break;
                    }
                case EEventName.EN_SHOW_DATING_MAINUI:
                    {
                        this.mDaTingMainUISystem.Show();
                        break;
                    }
                case EEventName.EN_HIDE_DATING_MAINUI:
                    {
                        this.mDaTingMainUISystem.Hide();
                        break;
                    }
                case EEventName.EN_OPEN_BAG_UI:
                    {
                        this.mBagUISystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_BAG_UI:
                    {
                        this.mBagUISystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_FAIL:
                    {
                        // Convert.ToString turns a missing "Type" parameter into an empty string,
                        // so mFail.Open always receives a non-null string.
                        this.mFail.Open(Convert.ToString(evt.GetParam("Type")));
                        break;
                    }
                case EEventName.EN_PVP_FAIL_UI:
                    {
                        this.mFail.Open(Convert.ToString(evt.GetParam("Type")));
                        break;
                    }
                case EEventName.EN_OPEN_TASK_UI:
                    {
                        // Only logs a warning; the task UI itself is not touched by this class.
                        Debug.LogWarning("任务打开");
                        break;
                    }
                case EEventName.EN_CLOSE_TASK_UI:
                    {
                        Debug.LogWarning("任务关闭");
                        break;
                    }
                case EEventName.EN_OPEN_WUJIANGCONTAINER_UI:
                    {
                        // Only a null value clears the view info. Any non-null value keeps it,
                        // including a boxed false, so passing false still preserves the stored
                        // view.
                        if (evt.GetParam("KeepViewInfo") == null)
                        {
                            this.mWuJiangContainerSystem.mPersistenLogicMember.ClearViewInfo();
                        }
                        this.mWuJiangContainerSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_WUJIANGCONTAINER_UI:
                    {
                        this.mWuJiangContainerSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_WUJIANGDETAIL_UI:
                    {
                        // Convert.ToUInt32 returns 0 for a null parameter and throws
                        // OverflowException for negative values. Example: ID 1001 gives wuJiangID
                        // 1001, which is used for both the player's data lookup and the property
                        // config lookup.
                        uint wuJiangID = Convert.ToUInt32(evt.GetParam("ID"));
                        PridaTec.WuJiangDetailSystem.CurrentInfo.WuJiangID = wuJiangID;
                        // The uint is cast to int for GetWuJiangDataByID. With default unchecked
                        // arithmetic, values above int.MaxValue become negative.
                        PridaTec.WuJiangDetailSystem.CurrentInfo.mWuJiang = PlayState.mainPlayer.GetWuJiangDataByID((int)wuJiangID);
                        PridaTec.WuJiangDetailSystem.CurrentInfo.mWuJiangProperty = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(wuJiangID);
                        this.mWuJiangDetailSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_WUJIANGDETAIL_UI:
                    {
                        // The detail view's current panel name is reset to "XiangQing" before
                        // Close, so Close and any later Open see that value rather than the panel
                        // last shown.
                        this.mWuJiangDetailSystem.mPersistenLogicMember.mCurPlaneName = "XiangQing";
                        this.mWuJiangDetailSystem.Close();
                        break;
                    }
                case EEventName.EN_CLOSE_GETWUJIANGFRAGMENT_UI:
                    {
                        this.mGetWuJiangFragmentSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_WUJIANGUPGRADESTARCONFIRM_UI:
                    {
                        // Writes through the instance property, so CurrentInfo here belongs to the
                        // confirm system object. Missing star or level parameters become 0 through
                        // Convert.ToInt32. A WuJiangProperty of another type becomes null through
                        // the "as" cast.
                        this.WuJiangUpgradeStarConfirmSystem.CurrentInfo.mWuJiangStar = Convert.ToInt32(evt.GetParam("WuJiangStar"));
                        this.WuJiangUpgradeStarConfirmSystem.CurrentInfo.mWuJiangLevel = Convert.ToInt32(evt.GetParam("WuJiangLevel"));
                        this.WuJiangUpgradeStarConfirmSystem.CurrentInfo.mWuJiangProperty = (evt.GetParam("WuJiangProperty") as WuJiangPropertyCfg);
                        this.mWuJiangUpgradeStarConfirmSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_WUJIANGUPGRADESTAR_UI:
                    {
                        this.mWuJiangUpgradeStarConfirmSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_WUJIANGATTRIBUTEDETAIL_UI:
                    {
                        // Same lookup as the detail case: the ID is used once as uint for the
                        // property config and once as int for the player's data.
                        uint wuJiangID = Convert.ToUInt32(evt.GetParam("ID"));
                        PridaTec.WuJiangAttributeDetailSystem.CurrentInfo.mWuJiangID = wuJiangID;
                        PridaTec.WuJiangAttributeDetailSystem.CurrentInfo.mWuJiangInfo = PlayState.mainPlayer.GetWuJiangDataByID((int)wuJiangID);
                        PridaTec.WuJiangAttributeDetailSystem.CurrentInfo.mWuJiangProperty = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(wuJiangID);
                        this.mWuJiangAttributeDetailSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_WUJIANGATTRIBUTEDETAIL_UI:
                    {
                        this.mWuJiangAttributeDetailSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_MAINPLAYER_UI:
                    {
                        this.mMainPlayerSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_MAINPLAYER_UI:
                    {
                        this.mMainPlayerSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_PLAYERCONTAINER_UI:
                    {
                        this.mPlayerContainerSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_PLAYERCONTAINER_UI:
                    {
                        this.mPlayerContainerSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_ACTIVITY_UI:
                    {
                        // Goes through the ActivityMainUI property, which returns the same
                        // mActivityMainUI field the other cases use directly.
                        this.ActivityMainUI.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_ACTIVITY_UI:
                    {
                        this.ActivityMainUI.Close();
                        break;
                    }
                case EEventName.EN_OPEN_AHLETICSSHOP_UI:
                    {
                        this.mAhleticsShopSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_AHLETICSSHOP_UI:
                    {
                        this.mAhleticsShopSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_SIGNIN_UI:
                    {
                        this.mSignInSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_SIGNIN_UI:
                    {
                        this.mSignInSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_DUIHUANSHOP_UI:
                    {
                        this.mDuiHuanShopSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_DUIHUANSHOP_UI:
                    {
                        this.mDuiHuanShopSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_WUJIANGUPGRADESTARSUCESS_UI:
                    {
                        // A missing or wrongly typed "mWuJiangInfo" parameter stores null in
                        // CurrentInfo before Open.
                        PridaTec.WuJiangUpgradeStarSuccessSystem.CurrentInfo.mWuJiangInfo = (evt.GetParam("mWuJiangInfo") as WuJiangInfo);
                        this.mWuJiangUpgradeStarSuccessSystem.Open();
                        break;
                    }
                case EEventName.EN_OPEN_BATTLESTATISTICS_UI:
                    {
                        // The statistics cases call a fill method on the shared
                        // mBattleStatisticsUI rather than Open. PVE and real-time qie-cuo data go
                        // through separate methods.
                        this.mBattleStatisticsUI.FillPVEInfos();
                        break;
                    }
                case EEventName.EN_OPEN_REALTIMEPVPQIECUOBATTLESTATICS_UI:
                    {
                        this.mBattleStatisticsUI.FillRealTimePvPQieCuoInfos();
                        break;
                    }
                case EEventName.EN_MAINPLAYER_VP_UPDATE:
                    {
                        bool bLevelChanged = PlayState.mainPlayer.mCompleteMember.bHadLevelUpdateOnNetworkFrame;
                        if (bLevelChanged)
                        {
                            PublicEnum.ERegionType rType = Region.getRegionType(PlayState.regionResId);
                        }
                        break;
                    }
                case EEventName.EN_MAINPLAYER_LEVELUP:
                    {
                        PublicEnum.ERegionType rType2 = Region.getRegionType(PlayState.regionResId);
                        if (rType2 == PublicEnum.ERegionType.ERT_MainCity)
                        {
                            uint preLevel = (uint)evt.GetParam("Pre");
                            uint curLevel = (uint)evt.GetParam("Cur");
                        }
                        break;
                    }
                case EEventName.EN_OPEN_GETREWARD_UI:
                    {
                        // The "as" cast passes null to PrizeDialog.Open when "Prices" is missing
                        // or not a List<PrizeDialog.PrizeItemInfo>. The other arguments are fixed.
                        List<PrizeDialog.PrizeItemInfo> list = evt.GetParam("Prices") as List<PrizeDialog.PrizeItemInfo>;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(list, null, false, false, "");
                        break;
                    }
                case EEventName.EN_CLOSE_GETREWARD_UI:
                    {
                        // Close goes to mGetTaskRewardSystem, not to the PrizeDialog the open case
                        // shows.
                        this.mGetTaskRewardSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_NAVIGATIONSTATE_UI:
                    {
                        this.mNavigationStateSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_NAVIGATIONSTATE_UI:
                    {
                        this.mNavigationStateSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_BUYTREASURE_UI:
                    {
                        this.mBuyTreasureSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_BUYTREASURE_UI:
                    {
                        this.mBuyTreasureSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_SG_VIEW_WUJIANG_UI:
                    {
                        // Returns early while the view is open, so a second event does not
                        // overwrite CurrentInfo or reopen the view until it closes.
                        if (this.mGetSpecialGoodsViewSystem.mState == UIModulesState.open)
                        {
                            break;
                        }
                        // Only Type 1 fills CurrentInfo. Any other value, including 0 from a
                        // missing parameter, opens the view with whatever CurrentInfo the last
                        // Type 1 event left.
                        int type = Convert.ToInt32(evt.GetParam("Type"));
                        if (type == 1)
                        {
                            PridaTec.GetSpecialGoodsViewSystem.CurrentInfo.mType = 1;
                            PridaTec.GetSpecialGoodsViewSystem.CurrentInfo.mDisPlayName = Convert.ToString(evt.GetParam("DisPlayName"));
                            PridaTec.GetSpecialGoodsViewSystem.CurrentInfo.mWuJiangModeName = Convert.ToString(evt.GetParam("ModeName"));
                            PridaTec.GetSpecialGoodsViewSystem.CurrentInfo.mWuJiangStar = Convert.ToInt32(evt.GetParam("StarCount"));
                            // A direct cast: null passes through as null, but an object of another
                            // type throws InvalidCastException.
                            PridaTec.GetSpecialGoodsViewSystem.CurrentInfo.mWuJiangCfg = (WuJiangPropertyCfg)evt.GetParam("WuJiangCfg");
                            // IsSuiPian is optional. A missing parameter gives false, and a
                            // present one goes through Convert.ToBoolean.
                            PridaTec.GetSpecialGoodsViewSystem.CurrentInfo.mWuJiangIsSuiPian = (evt.GetParam("IsSuiPian") != null && Convert.ToBoolean(evt.GetParam("IsSuiPian")));
                            // SuiPianCount is optional and defaults to 0 when missing.
                            PridaTec.GetSpecialGoodsViewSystem.CurrentInfo.mWuJiangSuiPianCount = ((evt.GetParam("SuiPianCount") == null) ? 0 : Convert.ToInt32(evt.GetParam("SuiPianCount")));
                            PridaTec.GetSpecialGoodsViewSystem.CurrentInfo.mWuJiangDingWei = Convert.ToString(evt.GetParam("HeroDingWei"));
                            PridaTec.GetSpecialGoodsViewSystem.CurrentInfo.mWuJiangDesc = Convert.ToString(evt.GetParam("HeroDesc"));
                            PridaTec.GetSpecialGoodsViewSystem.CurrentInfo.mWuJiangLiLiang = Convert.ToString(evt.GetParam("HeroLiLiangGrow"));
                            PridaTec.GetSpecialGoodsViewSystem.CurrentInfo.mWuJiangZhiLi = Convert.ToString(evt.GetParam("HeroZhiLiGrow"));
                            PridaTec.GetSpecialGoodsViewSystem.CurrentInfo.mWuJiangMinJie = Convert.ToString(evt.GetParam("HeroMinJieGrow"));
                            // HandleFinish is set only when the parameter is present. Otherwise
                            // the delegate from an earlier Type 1 event stays in CurrentInfo.
                            if ((evt.HasParam("HandleFinish")))
                            {
                                PridaTec.GetSpecialGoodsViewSystem.CurrentInfo.mHandleFinish = evt.GetParam("HandleFinish") as GetSpecialGoodsViewSystem.VoidDelegate;
                            }
                        }
                        this.mGetSpecialGoodsViewSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_SG_VIEW_WUJIANG_UI:
                    {
                        this.mGetSpecialGoodsViewSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_FULLSCREENBLOCK_UI:
                    {
                        this.mFullScreenBlockSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_FULLSCREENBLOCK_UI:
                    {
                        this.mFullScreenBlockSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_AUTOSELL_UI:
                    {
                        // The goods list is stored before Open. A missing or wrongly typed
                        // "AllGoods" parameter stores null.
                        PridaTec.AutoSellSystem.CurrentInfo.mAllGoods = (evt.GetParam("AllGoods") as List<MainPlayerGoodsInfo>);
                        this.mAutoSellSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_AUTOSELL_UI:
                    {
                        this.mAutoSellSystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_INGAME_NOTICE_UI:
                    {
                        // The in-game notice opens only when isIOSFake is false. The close case
                        // below runs either way.
                        if (!GameManager.GetSingleton().isIOSFake)
                        this.mInGameNoticeSystem.Open();
                        break;
                    }
                case EEventName.EN_CLOSE_INGAME_NOTICE_UI:
                    {
                        this.mInGameNoticeSystem.Close();
                        break;
                    }
                case EEventName.EN_CLOSE_VIP_UI:
                    {
                        this.mVIPUISystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_HEROINTRO_UI:
                    {
                        // The "WJIndex" parameter is unboxed straight to uint, so it has to be
                        // boxed as uint. A boxed int or a missing value throws instead of
                        // converting.
                        this.mHeroIntroUI.ShowHeroIntro((uint)evt.GetParam("WJIndex"));
                        break;
                    }
                case EEventName.EN_CLOSE_HEROINTRO_UI:
                    {
                        this.mHeroIntroUI.Close();
                        break;
                    }
                case EEventName.EN_OPEN_ACTIVATION_UI:
                    {
                        // A missing "Account" parameter reaches Open as an empty string through
                        // Convert.ToString.
                        this.mActivationCodeSystem.Open(Convert.ToString(evt.GetParam("Account")));
                        break;
                    }
                case EEventName.EN_CLOSE_ACTIVATION_UI:
                    {
                        this.mActivationCodeSystem.Close();
                        break;
                    }
                case EEventName.EN_CLOSE_BOSS_DES:
                    {
                        this.mBOSSDescirbeUISystem.Close();
                        break;
                    }
                case EEventName.EN_OPEN_DOUBLEPAYCARD_UI:
                    {
                        // Builds a time-left notice for the double-charge cards listed in
                        // ActivityPropertyMgr. With an empty list nothing is shown. The chosen
                        // card starts as card 0 and can be replaced in the loop. Its config's
                        // mCustomParam2 is used as a day count added to the card's getTime, and
                        // mCustomParam1 is the value the message shows.
                        if (ActivityPropertyMgr.GetSingleton().mDoubleChargeCardInfo.Count > 0)
                        {
                            // Message template whose two placeholders later receive the coloured
                            // mCustomParam1 value and the formatted time left.
                            string content1 = StrTable.getStr(101352u, "Code.txt");
                            string oriGoodsName = ActivityPropertyMgr.GetSingleton().mDoubleChargeCardInfo[0].oriName;
                            // Config lookup by card 0's oriName. If card 0 has no config, the
                            // whole notice is skipped, even when later cards would have one.
                            GoodsPropertyCfg goodsCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(oriGoodsName);

                            if (goodsCfg != null)
                            {
                                string str = null;
                                // getTime has to match yyyy-MM-dd HH:mm:ss exactly, or ParseExact
                                // throws FormatException. The null provider means the current
                                // culture's format info is used.
                                DateTime dt1 = DateTime.ParseExact(ActivityPropertyMgr.GetSingleton().mDoubleChargeCardInfo[0].getTime, "yyyy-MM-dd HH:mm:ss", null);
                                // Time left is getTime plus mCustomParam2 days minus
                                // CommonUtils.TimeNow. Example: a card obtained 3 days ago with
                                // mCustomParam2 of 7 gives about 4 days; one obtained 9 days ago
                                // gives about −2 days.
                                TimeSpan ts1 = dt1.AddDays(Convert.ToInt32(goodsCfg.mCustomParam2)) - CommonUtils.TimeNow;
                                // minDt holds card 0's time and is not reassigned anywhere in the
                                // loop.
                                DateTime minDt = DateTime.ParseExact(ActivityPropertyMgr.GetSingleton().mDoubleChargeCardInfo[0].getTime, "yyyy-MM-dd HH:mm:ss", null);
                                // Counts how many times the loop replaced the chosen card. It
                                // stays 0 when card 0 is kept.
                                int numtTime = 0;
                                // The loop starts at index 0, so card 0 is compared with itself.
                                // It is never earlier than minDt, and the equal-time branch skips
                                // it through the i != 0 test.
                                for (int i = 0; i < ActivityPropertyMgr.GetSingleton().mDoubleChargeCardInfo.Count; i++)
                                {
                                    DateTime dt2 = DateTime.ParseExact(ActivityPropertyMgr.GetSingleton().mDoubleChargeCardInfo[i].getTime, "yyyy-MM-dd HH:mm:ss", null);
                                    // Each card is compared with card 0's time. Example: times T0,
                                    // T0 − 2 days, T0 − 1 day in list order; indices 1 and 2 are
                                    // both earlier, so index 2, processed last, ends up chosen and
                                    // numtTime is 2.
                                    if (dt2 < minDt)
                                    {
                                        goodsCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(ActivityPropertyMgr.GetSingleton().mDoubleChargeCardInfo[i].oriName);
                                        ts1 = DateTime.ParseExact(ActivityPropertyMgr.GetSingleton().mDoubleChargeCardInfo[i].getTime, "yyyy-MM-dd HH:mm:ss", null).AddDays(Convert.ToInt32(goodsCfg.mCustomParam2)) - CommonUtils.TimeNow;
                                        numtTime += 1;
                                    }
                                    // For a later card with the same time as card 0, its
                                    // mCustomParam1 is compared with that of the card just before
                                    // it in the list, and the higher one is taken. Example: cards
                                    // 0 and 1 share a time with param1 50 and 100, so index 1 is
                                    // chosen.
                                    if (dt2 == minDt && i != 0)
                                    {
                                        GoodsPropertyCfg curGoodCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(ActivityPropertyMgr.GetSingleton().mDoubleChargeCardInfo[i].oriName);
                                        GoodsPropertyCfg lastGoodCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(ActivityPropertyMgr.GetSingleton().mDoubleChargeCardInfo[i - 1].oriName);
                                        if (Convert.ToInt32(curGoodCfg.mCustomParam1) > Convert.ToInt32(lastGoodCfg.mCustomParam1))
                                        {
                                            goodsCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(ActivityPropertyMgr.GetSingleton().mDoubleChargeCardInfo[i].oriName);
                                            ts1 = DateTime.ParseExact(ActivityPropertyMgr.GetSingleton().mDoubleChargeCardInfo[i].getTime, "yyyy-MM-dd HH:mm:ss", null).AddDays(Convert.ToInt32(goodsCfg.mCustomParam2)) - CommonUtils.TimeNow;
                                            numtTime += 1;
                                        }
                                    }
                                }
                                // With no replacement, the span is recomputed from dt1 and card
                                // 0's config. This gives the same value as the first computation,
                                // apart from clock movement in between.
                                if (numtTime == 0)
                                {
                                    ts1 = dt1.AddDays(Convert.ToInt32(goodsCfg.mCustomParam2)) - CommonUtils.TimeNow;
                                }
                                // Picks the largest unit above zero. Examples: 2 d 3 h 15 min
                                // gives the first template with 2, 3, 15; 5 h 10 min gives the
                                // hours template with 5, 10; 45 min 30 s gives the minutes
                                // template with 45. Spans under a minute reach the seconds
                                // template, and so do negative spans; exactly −10 min shows 0
                                // seconds.
                                if (ts1.Days > 0)
                                {
                                    str = string.Format(StrTable.getStr(100065u, "Code.txt"), ts1.Days, ts1.Hours, ts1.Minutes);
                                }
                                else if (ts1.Hours > 0)
                                {
                                    str = string.Format(StrTable.getStr(100066u, "Code.txt"), ts1.Hours, ts1.Minutes);
                                }
                                else if (ts1.Minutes > 0)
                                {
                                    str = string.Format(StrTable.getStr(100067u, "Code.txt"), ts1.Minutes);
                                }
                                else
                                {
                                    str = string.Format(StrTable.getStr(100068u, "Code.txt"), ts1.Seconds);
                                }
                                // Both inserted values are wrapped in an NGUI colour tag, with [-]
                                // closing each tag.
                                content1 = string.Format(content1, "[ff0000]" + goodsCfg.mCustomParam1.ToString() + "[-]", "[ff0000]" + str + "[-]");
                                // On confirm, opens the VIP UI on the privilege tab when the
                                // player has VIP rewards and on the pay tab otherwise, then hides
                                // the message box. The callback reads this.mVIPUISystem when
                                // clicked, not when the box is built.
                                MsgBox.VoidDelegate msgBoxConfirmCallBack = delegate (UI2DBase self)
                                {
                                    VIPUIType tabType = VIPUIType.PAY;
                                    if (PlayState.mainPlayer.hasVIPRewards())
                                    {
                                        tabType = VIPUIType.TEQUAN;
                                    }
                                    else
                                    {
                                        tabType = VIPUIType.PAY;
                                    }
                                    // The tab is stored before Open, so the chosen tab is in place
                                    // when the VIP UI opens.
                                    this.mVIPUISystem.mCurVIPUIType = tabType;
                                    this.mVIPUISystem.Open();
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                };
                                MsgBox.VoidDelegate msgBoxCancelCallBack = delegate (UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                };
                                // Title and button text come from Code.txt string IDs, and the
                                // body is the formatted content1. Depth and alignment match the
                                // stamina box above.
                                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100034u, "Code.txt"), content1, "", StrTable.getStr(100035u, "Code.txt"), msgBoxConfirmCallBack, msgBoxCancelCallBack, null, false, UI2DBase.DepthLevel.Level_5000, global::NGUIText.Alignment.Left, "");
                            }
                        }
                        break;
                    }
                case EEventName.EN_UNITY_SCENE_LOAD_BEGIN:
                    {
                        // Reuses the same batch close that other callers reach through
                        // ChangeSceneClose, so both paths close the same set of subsystems.
                        this.ChangeSceneClose();
                        break;
                    }
            }
            // onEvent returns false for every event, handled or not, so it never reports a
            // different result to the EventReceiver.
            return false;
        }

        /// <summary>
        /// Adds nothing to allPrefabsName; the list passed by ref comes back as it went in.
        /// </summary>
        public void GetPreLoadPrefab(ref List<string> allPrefabsName)
        {
        }

        /// <summary>
        /// Takes no action for either value of dating.
        /// </summary>
        public void GetPreInstanceUIItem(bool dating = false)
        {
        }

        /// <summary>
        /// The receiver created in Init that delivers every registered event to onEvent. UnInit
        /// unregisters through it but does not clear it.
        /// </summary>
        private EventReceiver mEventHandle;

        /// <summary>
        /// Subsystem fields below are assigned only in Init. Most are set back to null in UnInit,
        /// and each is exposed unchanged through a read-only property further down.
        /// </summary>
        private CreateRoleSystem mCreateRoleSystem;

        private EmBattleSystem mEmBattleSystem;

        /// <summary>
        /// onEvent writes mHadnleClose on this object when a close event carries a HandleClose
        /// delegate.
        /// </summary>
        private WattingSystem mWattingSystem;

        private DaTingMainUISystem mDaTingMainUISystem;

        private BagUISystem mBagUISystem;

        private Fail mFail;

        private WuJiangContainerSystem mWuJiangContainerSystem;

        private WuJiangDetailSystem mWuJiangDetailSystem;

        private GetWuJiangFragmentSystem mGetWuJiangFragmentSystem;

        private WuJiangUpgradeStarConfirmSystem mWuJiangUpgradeStarConfirmSystem;

        private WuJiangAttributeDetailSystem mWuJiangAttributeDetailSystem;

        private MainPlayerSystem mMainPlayerSystem;

        private PlayerContainerSystem mPlayerContainerSystem;

        private MailSystem mMailSystem;

        private AhleticsShopSystem mAhleticsShopSystem;

        private DuiHuanShopSystem mDuiHuanShopSystem;

        private BlackList mBlackList;

        private SignInSystem mSignInSystem;

        private ActivityMainUI mActivityMainUI;

        private HuoBiTooltip mHuoBiTooltip;

        private TopToolTip mTopToolTip;

        private WuJiangUpgradeStarSuccessSystem mWuJiangUpgradeStarSuccessSystem;

        private BOSSAppearPromptSystem mBOSSAppearPromptSystem;

        private MingJiangXiaoGuoUI mMingJiangXiaoGuoUI;

        private BattleStatisticsUI mBattleStatisticsUI;

        private GuaiWuTooltip mGuaiWuTooltip;

        private WuPingTooltip mWuPingTooltip;

        private CommonTooltip mCommonTooltip;

        private GuideClickSystem mGuideClickSystem;

        private GuideClickChapterBuildSystem mGuideClickChapterBuildSystem;

        private GuideDragSystem mGuideDragSystem;

        private GuidePromptSystem mGuidePromptSystem;

        private GuideUseJoyStickInAutoBattleSystem mGuideUseJoyStickInAutoBattleSystem;

        private GongLueZuShengJiUI mGongLueZuShengJiUI;

        private ExchangeResultUI mExchangeResultUI;

        private ExchangeInATime mExchangeInATime;

        private ExchangeRankAward mExchangeRankAward;

        private ExchangeGoods mExchangeGoods;

        private ExchangeRankList mExchangeRankList;

        private BuyTiLiZhiDialog mBuyTiLiZhiDialog;

        private BuyJinBiDialog mBuyJinBiDialog;

        private GetTaskRewardSystem mGetTaskRewardSystem;

        private NavigationStateSystem mNavigationStateSystem;

        private CommonGuiZeShuoMing mCommonGuiZeShuoMing;

        private BuyTreasureSystem mBuyTreasureSystem;

        /// <summary>
        /// onEvent reads this object's mState to drop open requests while the view is already open.
        /// </summary>
        private GetSpecialGoodsViewSystem mGetSpecialGoodsViewSystem;

        private SkillOpenTiShiUISystem mSkillOpenTiShiUISystem;

        private AutoNaviUI mAutoNaviUI;

        private XingXiangJieSuoUISystem mXingXiangJieSuoUISystem;

        private FullScreenBlockSystem mFullScreenBlockSystem;

        private AutoSellSystem mAutoSellSystem;

        private GuideText mGuideText;

        private GuidePromptWhitLightSystem mGuidePromptWhitLightSystem;

        private InGameNoticeSystem mInGameNoticeSystem;

        private SecondLoginDay mSecondLoginDay;

        /// <summary>
        /// Besides the lifecycle calls, the double-pay-card confirm callback sets mCurVIPUIType on
        /// this object and opens it.
        /// </summary>
        private VIPUISystem mVIPUISystem;

        private BOSSDescirbeUISystem mBOSSDescirbeUISystem;

        private RecommendTeamUI mRecommendTeamUI;

        private HeroIntroUI mHeroIntroUI;

        private GongNengOpenTiShiUISystem mGongNengOpenTiShiUISystem;

        private ActivationCodeSystem mActivationCodeSystem;

        private PerformanceNotice mPerformanceNotice;

        private UntouchableSaoDangNotice mUntouchableSaoDangNotice;

        private RecNotice mRecNotice;

        private XianShiShenJiang mXianShiShenJiang;

        private PayOrChagreRankList mPayOrChagreRankList;

        private ViewMagicCardUI mViewMagicCardUI;

        private UserAgreement mUserAgreement;

        private ActivityPopup mActivityPopup;

        private ArenaFailDialog mArenaFailDialog;

        /// <summary>
        /// Each getter returns its field as is, so it returns null before Init and after UnInit.
        /// </summary>
        public CreateRoleSystem CreateRoleSystem
        {
            get
            {
                return this.mCreateRoleSystem;
            }
        }

        public EmBattleSystem EmBattleSystem
        {
            get
            {
                return this.mEmBattleSystem;
            }
        }

        public WattingSystem WattingSystem
        {
            get
            {
                return this.mWattingSystem;
            }
        }

        public DaTingMainUISystem DaTingMainUISystem
        {
            get
            {
                return this.mDaTingMainUISystem;
            }
        }

        public BagUISystem BagUISystem
        {
            get
            {
                return this.mBagUISystem;
            }
        }

        public Fail Fail
        {
            get
            {
                return this.mFail;
            }
        }

        public WuJiangContainerSystem WuJiangContainerSystem
        {
            get
            {
                return this.mWuJiangContainerSystem;
            }
        }

        public WuJiangDetailSystem WuJiangDetailSystem
        {
            get
            {
                return this.mWuJiangDetailSystem;
            }
        }

        public GetWuJiangFragmentSystem GetWuJiangFragmentSystem
        {
            get
            {
                return this.mGetWuJiangFragmentSystem;
            }
        }

        /// <summary>
        /// onEvent writes the upgrade-star confirm payload through this property rather than
        /// through the field.
        /// </summary>
        public WuJiangUpgradeStarConfirmSystem WuJiangUpgradeStarConfirmSystem
        {
            get
            {
                return this.mWuJiangUpgradeStarConfirmSystem;
            }
        }

        public WuJiangAttributeDetailSystem WuJiangAttributeDetailSystem
        {
            get
            {
                return this.mWuJiangAttributeDetailSystem;
            }
        }

        public MainPlayerSystem MainPlayerSystem
        {
            get
            {
                return this.mMainPlayerSystem;
            }
        }

        public PlayerContainerSystem PlayerContainerSystem
        {
            get
            {
                return this.mPlayerContainerSystem;
            }
        }

        public MailSystem MailSystem
        {
            get
            {
                return this.mMailSystem;
            }
        }

        public BlackList BlackList
        {
            get
            {
                return this.mBlackList;
            }
        }

        public AhleticsShopSystem AhleticsShopSystem
        {
            get
            {
                return this.mAhleticsShopSystem;
            }
        }

        public DuiHuanShopSystem DuiHuanShopSystem
        {
            get
            {
                return this.mDuiHuanShopSystem;
            }
        }

        public SignInSystem SignInSystem
        {
            get
            {
                return this.mSignInSystem;
            }
        }

        public TopToolTip TopToolTip
        {
            get
            {
                return this.mTopToolTip;
            }
        }

        /// <summary>
        /// onEvent opens and closes the activity UI through this property.
        /// </summary>
        public ActivityMainUI ActivityMainUI
        {
            get
            {
                return this.mActivityMainUI;
            }
        }

        public WuJiangUpgradeStarSuccessSystem WuJiangUpgradeStarSuccessSystem
        {
            get
            {
                return this.mWuJiangUpgradeStarSuccessSystem;
            }
        }

        public BOSSAppearPromptSystem BOSSAppearPromptSystem
        {
            get
            {
                return this.mBOSSAppearPromptSystem;
            }
        }

        public MingJiangXiaoGuoUI MingJiangXiaoGuoUI
        {
            get
            {
                return this.mMingJiangXiaoGuoUI;
            }
        }

        public BattleStatisticsUI BattleStatisticsUI
        {
            get
            {
                return this.mBattleStatisticsUI;
            }
        }

        public GuaiWuTooltip GuaiWuTooltip
        {
            get
            {
                return this.mGuaiWuTooltip;
            }
        }

        public WuPingTooltip WuPingTooltip
        {
            get
            {
                return this.mWuPingTooltip;
            }
        }

        public HuoBiTooltip HuoBiTooltip
        {
            get
            {
                return this.mHuoBiTooltip;
            }
        }

        public CommonTooltip CommonTooltip
        {
            get
            {
                return this.mCommonTooltip;
            }
        }

        public GuideClickSystem GuideClickSystem
        {
            get
            {
                return this.mGuideClickSystem;
            }
        }

        public GuideClickChapterBuildSystem GuideClickChapterBuildSystem
        {
            get
            {
                return this.mGuideClickChapterBuildSystem;
            }
        }

        public GuideDragSystem GuideDragSystem
        {
            get
            {
                return this.mGuideDragSystem;
            }
        }

        public GuidePromptSystem GuidePromptSystem
        {
            get
            {
                return this.mGuidePromptSystem;
            }
        }

        public GuideUseJoyStickInAutoBattleSystem GuideUseJoyStickInAutoBattleSystem
        {
            get
            {
                return this.mGuideUseJoyStickInAutoBattleSystem;
            }
        }

        public GongLueZuShengJiUI GongLueZuShengJiUI
        {
            get
            {
                return this.mGongLueZuShengJiUI;
            }
        }

        public ExchangeResultUI ExchangeResultUI
        {
            get
            {
                return this.mExchangeResultUI;
            }
        }

        public ExchangeInATime ExchangeInATime
        {
            get
            {
                return this.mExchangeInATime;
            }
        }

        public ExchangeRankAward ExchangeRankAward
        {
            get
            {
                return this.mExchangeRankAward;
            }
        }

        public ExchangeGoods ExchangeGoods
        {
            get
            {
                return this.mExchangeGoods;
            }
        }

        public ExchangeRankList ExchangeRankList
        {
            get
            {
                return this.mExchangeRankList;
            }
        }

        public BuyTiLiZhiDialog BuyTiLiZhiDialog
        {
            get
            {
                return this.mBuyTiLiZhiDialog;
            }
        }

        public BuyJinBiDialog BuyJinBiDialog
        {
            get
            {
                return this.mBuyJinBiDialog;
            }
        }

        public GetTaskRewardSystem GetTaskRewardSystem
        {
            get
            {
                return this.mGetTaskRewardSystem;
            }
        }

        public NavigationStateSystem NavigationStateSystem
        {
            get
            {
                return this.mNavigationStateSystem;
            }
        }

        public CommonGuiZeShuoMing CommonGuiZeShuoMing
        {
            get
            {
                return this.mCommonGuiZeShuoMing;
            }
        }

        public BuyTreasureSystem BuyTreasureSystem
        {
            get
            {
                return this.mBuyTreasureSystem;
            }
        }

        public GetSpecialGoodsViewSystem GetSpecialGoodsViewSystem
        {
            get
            {
                return this.mGetSpecialGoodsViewSystem;
            }
        }

        public SkillOpenTiShiUISystem SkillOpenTiShiUISystem
        {
            get
            {
                return this.mSkillOpenTiShiUISystem;
            }
        }

        public AutoNaviUI AutoNaviUI
        {
            get
            {
                return this.mAutoNaviUI;
            }
        }

        public XingXiangJieSuoUISystem XingXiangJieSuoUISystem
        {
            get
            {
                return this.mXingXiangJieSuoUISystem;
            }
        }

        public FullScreenBlockSystem FullScreenBlockSystem
        {
            get
            {
                return this.mFullScreenBlockSystem;
            }
        }

        public AutoSellSystem AutoSellSystem
        {
            get
            {
                return this.mAutoSellSystem;
            }
        }

        public GuideText GuideText
        {
            get
            {
                return this.mGuideText;
            }
        }

        public GuidePromptWhitLightSystem GuidePromptWhitLightSystem
        {
            get
            {
                return this.mGuidePromptWhitLightSystem;
            }
        }

        public InGameNoticeSystem InGameNoticeSystem
        {
            get
            {
                return this.mInGameNoticeSystem;
            }
        }

        public SecondLoginDay SecondLoginDay
        {
            get
            {
                return this.mSecondLoginDay;
            }
        }

        public VIPUISystem VIPUISystem
        {
            get
            {
                return this.mVIPUISystem;
            }
        }

        public BOSSDescirbeUISystem BOSSDescirbeUISystem
        {
            get
            {
                return this.mBOSSDescirbeUISystem;
            }
        }

        public RecommendTeamUI RecommendTeamUI
        {
            get
            {
                return this.mRecommendTeamUI;
            }
        }

        public HeroIntroUI HeroIntroUI
        {
            get
            {
                return this.mHeroIntroUI;
            }
        }

        public GongNengOpenTiShiUISystem GongNengOpenTiShiUISystem
        {
            get
            {
                return this.mGongNengOpenTiShiUISystem;
            }
        }

        public ActivationCodeSystem ActivationCodeSystem
        {
            get
            {
                return this.mActivationCodeSystem;
            }
        }

        public PerformanceNotice PerformanceNotice
        {
            get
            {
                return this.mPerformanceNotice;
            }
        }

        public UntouchableSaoDangNotice UntouchableSaoDangNotice
        {
            get
            {
                return this.mUntouchableSaoDangNotice;
            }
        }

        public RecNotice RecNotice
        {
            get
            {
                return this.mRecNotice;
            }
        }

        public XianShiShenJiang XianShiShenJiang
        {
            get
            {
                return this.mXianShiShenJiang;
            }
        }

        /// <summary>
        /// This object is constructed in Init and closed in ChangeSceneClose; the Init loop and
        /// UnInit make no lifecycle calls on it.
        /// </summary>
        public PayOrChagreRankList PayOrChagreRankList
        {
            get
            {
                return this.mPayOrChagreRankList;
            }
        }

        public ViewMagicCardUI ViewMagicCardUI
        {
            get
            {
                return this.mViewMagicCardUI;
            }
        }

        public UserAgreement UserAgreement
        {
            get
            {
                return this.mUserAgreement;
            }
        }

        public ActivityPopup ActivityPopup
        {
            get
            {
                return this.mActivityPopup;
            }
        }

        /// <summary>
        /// Constructed in Init and cleared by no method in this class; the getter returns that
        /// instance.
        /// </summary>
        public ArenaFailDialog ArenaFailDialog
        {
            get
            {
                return this.mArenaFailDialog;
            }
        }
    }
}
