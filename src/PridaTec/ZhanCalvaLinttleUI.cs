/*
 * Drives an in-battle NGUI screen showing team flag scores, the player's kill/death/assist counts,
 * skill and unit widgets, a tip banner and a network-delay readout. Init creates the state and
 * event receiver that last for the module's lifetime. Open then builds a fresh set of widgets into
 * a NonPersistenLogicMember, seeding its scores from the longer-lived PersistenLogicMember, and
 * registers for per-frame updates and battle events. Update ticks the widgets, refreshes the delay
 * readout every two seconds, runs a revive timer and shows queued tips one at a time through a
 * coroutine. UpdateFlagCount either posts a win event or starts a countdown that ends in
 * RefreshFlag; Close unregisters everything before releasing the widgets.
 */
using NetProto;
using ResourceControl;
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;

namespace PridaTec
{
class ZhanCalvaLinttleUI: BaseUI
{
	public static float remaindTime;
	
    /// <summary>
    /// Name passed to UIManager.Create2DUI in Open to build the screen's root object.
    /// </summary>
    protected string mUIName = "ZhanCalvaLinttle";
    
    /// <summary>
    /// These path strings are resolved against the created UI root in Open; a renamed node in the
    /// UI asset breaks the lookup that uses it.
    /// </summary>
    protected string mPause = "LeftUp/PauseBtn";
    
    protected string mCountDown = "LeftUp/CountDown";

    protected string mReadyTimeNode = "LeftUp/TimeDisplay";
    
    protected string mTimeDisplay = "LeftUp/TimeDisplay/Value";

    protected string mNormalAttack = "RightDown/NormalAttack";
    protected string mSkillA = "RightDown/SkillA";
    protected string mSkillB = "RightDown/SkillB";

    protected string mWuJiang = "RightCenter/WuJiang";
    /// <summary>
    /// Format path for a unit slot, filled with the slot index, so slot 0 resolves to
    /// "RightCenter/WuJiang/0".
    /// </summary>
    protected string mWuJiangUI = "RightCenter/WuJiang/{0}";
    protected string mFeiContainerName = "RightCenter/FeiContainer";   
    
    /// <summary>
    /// The red fields resolve under the "lan" node and the blue fields under "hong";
    /// UpdateFlagCount writes my team's points into the red label and the enemy's into the blue
    /// one.
    /// </summary>
    protected string mRedTeamScore = "TopInfo/TeamScore/lan/nowScore";
    protected string mRedTeamAllScore = "TopInfo/TeamScore/lan/allScore";
    protected string mBlueTeamScore = "TopInfo/TeamScore/hong/nowScore";
    protected string mBlueTeamAllScore = "TopInfo/TeamScore/hong/allScore";

    protected string mPlayerKill = "TopInfo/KDA/Kill";
    protected string mPlayerDeath = "TopInfo/KDA/Death";
    protected string mPlayerAssist = "TopInfo/KDA/Assist";
    
    /// <summary>
    /// Prefab name loaded for each tip banner in MuBiaoTips; its child "Value" holds the message
    /// text.
    /// </summary>
    protected string mMuBiaoTipsItem = "MuBiaoTipsItem";
    protected string mMuBiaoTipsItemLabel = "Value";

    protected string mQieHuan = "RightDown/QieHuan";

	protected string mJiNengXiangXiBtn = "JiNengXiangXiBtn/JiNengXiangXiBtn";

    //Line
    protected string mWiff = "Line/Panel/Wiff";
    protected string mNowDelay = "Line/Panel/Wiff/Value";

    protected string mAttackRoot = "RightDown";
    /// <summary>
    /// Child whose press state turns SelectTargetComponet.mIsRaySelect on while held and off on
    /// release.
    /// </summary>
    protected string mPress = "ExceptFromNGUI";

    /// <summary>
    /// Created by UpdateFlagCount each time a refresh countdown starts; it writes into the time
    /// label and calls RefreshFlag when it finishes.
    /// </summary>
    public CountDownManager.CountDownWithLabel remaindCountDown;

    #region
    //实例化
    public class NonPersistenLogicMember
    {
        /// <summary>
        /// Units passed to Open; index 0 is the player's own unit, used for skills, the attack
        /// range and the death check, and slot i of mBattleWuJiangUI reads wjs[i], so the array
        /// needs at least as many entries as there are slots.
        /// </summary>
        public WuJiang[] wjs;
        public float time;
        public PauseBtn mPauseBtn;
        /// <summary>
        /// Seconds accumulated by Update while myWuJiangIsDead is set, compared against the
        /// configured revive time.
        /// </summary>
        public float fFuHuoTime;
        public Coroutine mMuBiaoTipsObjCoroutine;
        public GameObject mMuBiaoTipsObj;
        /// <summary>
        /// True while a MuBiaoTips coroutine is showing a message; Update dequeues the next message
        /// only when this is false, and the coroutine clears it after its banner is removed.
        /// </summary>
        public bool mWaitTipsMsgFinish;
        public Queue<string> mMuBiaoTipsMsg = new Queue<string>();

        public BattleCountDownUI mCountDownUI;
        public NormalAttackUI mNormalAttackUI;
        /// <summary>
        /// The array's length of 1 sets how many unit slots Open builds, updates and refreshes.
        /// </summary>
        public BattleWuJiangUI[] mBattleWuJiangUI = new BattleWuJiangUI[1];
        public SkillButtonUI mSkillAButtonUI;
        public SkillButtonUI mSkillBButtonUI;
        public FeiContainerUI mFeiContainerUI;
        public ThreeTwoOneFightUI m321FightUI;
        public GoodHPUI mGoodHPUI;
        
        //时间
        public UILabel ShangHai;
        public UILabel mTimeDisplayLabel;

        //飞相关
        public Transform FeiContainer;
        public Transform WuJiang;

        //出战队列
        public WuJiangBackupQueue mWJBackupQueue;

        public UILabel mTeamScoreOfRed;             //Self
        public UILabel mTeamScoreOfBlue;            //Enermy

        public UILabel mYourKill;
        public UILabel mYourDeath;
        public UILabel mYourAssist;
        
        /// <summary>
        /// Copied from the persistent points in Open, so a reopened screen starts from the last
        /// scores received.
        /// </summary>
        public int redTeamFlagCount;
        public int buleTeamFlagCount;
        /// <summary>
        /// Kill, death and assist counts start at zero on each Open, because this whole object is
        /// created anew.
        /// </summary>
        public int killCount;//击杀数
        public int deathCount;//死亡数
        public int assistCount;//助攻数
        public GameObject objReadyTimeNode;
        /// <summary>
        /// Taken from the uCaseRange of the own unit's normal skill during Open.
        /// </summary>
        public float mMyWJAttackRange;

        public UILabel NowDelay;
        public UISprite Wiff;

        /// <summary>
        /// Releases each widget that exists and nulls its field, so a second call skips anything
        /// already released.
        /// </summary>
        public void Destory()
        {
            if (mPauseBtn != null)
            {
                this.mPauseBtn.Destory();
                this.mPauseBtn = null;
            }
            if (mCountDownUI != null)
			{
				this.mCountDownUI.Destory();
				this.mCountDownUI = null;
			}
			if (mNormalAttackUI != null)
			{
				this.mNormalAttackUI.Destory();
				this.mNormalAttackUI = null;
			}
			if(mSkillAButtonUI != null)
			{
				this.mSkillAButtonUI.Destory();
				this.mSkillAButtonUI = null;
			}
            if (mSkillBButtonUI != null)
            {
                this.mSkillBButtonUI.Destory();
                this.mSkillBButtonUI = null;
            }
            if(mFeiContainerUI != null)
			{
				this.mFeiContainerUI.Destory();
				this.mFeiContainerUI = null;
            }
			if (mGoodHPUI != null)
			{
				mGoodHPUI.Destory();
				this.mGoodHPUI = null;
			}
            for (int i = 0; i < mBattleWuJiangUI.Length; ++i)
            {
                if (mBattleWuJiangUI[i] != null)
                {
                    mBattleWuJiangUI[i].Destory();
                    mBattleWuJiangUI[i] = null;
                }
            }

            if (this.mMuBiaoTipsObjCoroutine != null)
            {
                // The tip coroutine was started on the GameManager singleton, so it has to be
                // stopped on that same object.
                GameManager.GetSingleton().StopCoroutine(this.mMuBiaoTipsObjCoroutine);
                this.mMuBiaoTipsObjCoroutine = null;
            }

            if (mChangeTargetUI != null)
            {
                this.mChangeTargetUI.Destory();
				this.mChangeTargetUI = null;
            }
        
        }

        /// <summary>
        /// Widgets are called without null checks, apart from the unit slots, so this relies on
        /// Open having built every one of them; deltaTime is not passed on.
        /// </summary>
        public void Update(float deltaTime)
        {
            mCountDownUI.Update();
            mNormalAttackUI.Update();
            mSkillAButtonUI.Update();
            mSkillBButtonUI.Update();
            mFeiContainerUI.Update();
            mGoodHPUI.Update();

            for(int i=0; i < mBattleWuJiangUI.Length; ++i)
            {
                if(mBattleWuJiangUI[i] != null)
                {
                    mBattleWuJiangUI[i].Update();
                }
            }
        }

        /// <summary>
        /// Built in Open over the "RightDown" root with all units, and released in Destory.
        /// </summary>
        public ChangeTargetUI mChangeTargetUI;
    }

    //声明周期内不清理的部分
    public class PersistenLogicMember
    {
        /// <summary>
        /// Created once in Init and left untouched by Close, so the last state and team points
        /// carry over into the next Open.
        /// </summary>
        public int mNowState;
        public int mMyteamPoint;
        public int mEnemyteamPoint;
    }
    /// <summary>
    /// Static flag set when the own unit dies; while it is true, Update advances the revive timer.
    /// </summary>
    private static bool myWuJiangIsDead = false;
    public static bool isUseChangeWujiang = false;
    #endregion

    #region
    //生命周期注册和反注册
    void RegistNonPersistenEvent()
    {
        // Registered in Open only after the state becomes open, and unregistered in Close; OnEvent
        // also ignores anything that arrives while the screen is not open.
        mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
        mEventReceiver.RegisterEvent(EEventName.EN_REFRESH_FLAG);
        mEventReceiver.RegisterEvent(EEventName.EN_REFRESH_DUOQI_INFO);
        mEventReceiver.RegisterEvent(EEventName.EN_SHOW_DUOQI_END_TIME);
    }
    void UnRegistNonPersistenEvent()
    {
        mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
        mEventReceiver.UnregisterEvent(EEventName.EN_REFRESH_FLAG);
        mEventReceiver.UnregisterEvent(EEventName.EN_REFRESH_DUOQI_INFO);
        mEventReceiver.UnregisterEvent(EEventName.EN_SHOW_DUOQI_END_TIME);
    }
    /// <summary>
    /// Empty hooks, still called by Init and UnInit around the receiver's lifetime.
    /// </summary>
    void RegistPersistenEvent()
    {
    }
    
    void UnRegistPersistenEvent()
    {
    }
    #endregion

    #region
    public NonPersistenLogicMember mNonPersistenLogicMember;
    public PersistenLogicMember mPersistenLogicMember;
    #endregion

    #region
    //生命周期
    EventReceiver mEventReceiver;

    /// <summary>
    /// Must run before Open, which registers events through mEventReceiver and reads the persistent
    /// points.
    /// </summary>
    public override void Init()
	{
        mPersistenLogicMember = new PersistenLogicMember();
        
        mEventReceiver = new EventReceiver(this.OnEvent);
        RegistPersistenEvent();

        mState = UIModulesState.init;
	}

	/// <summary>
	/// Undoes Init; the receiver is dropped, so Init has to run again before the next Open.
	/// </summary>
	public override void UnInit()
	{
        UnRegistPersistenEvent();

        mEventReceiver = null;
        
        mState = UIModulesState.unInit;
	}

    /// <summary>
    /// Returns at once if the screen is already open, so a repeated call keeps the current widgets.
    /// Otherwise it needs a non-empty wjs and config entries for wjs[0] and its normal skill.
    /// </summary>
    public void Open(WuJiang[] wjs)
    {
        if (this.mState == UIModulesState.open)
        {
            return;
        }

        this.mNonPersistenLogicMember = new NonPersistenLogicMember();

        this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIName,
                                                                         UI2DBase.DepthLevel.Level_1000,
                                                                         UI2DBase.IntractiveWhitSceneType.InValid);
        // Looks up the own unit's config, then its normal skill, to cache that skill's range.
        WuJiangPropertyCfg wpc = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfgMine(wjs[0].ResId);
        SkillPropertyCfg spc = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(wpc.uNormalSkillIndex);
        mNonPersistenLogicMember.mMyWJAttackRange = spc.uCaseRange;

        this.mNonPersistenLogicMember.wjs = wjs;
        
        this.mNonPersistenLogicMember.mPauseBtn = new PauseBtn(this, this.mUI2DBase.GetTransform( this.mUI2DBase.GameObject.transform, this.mPause).gameObject, false);

        // The battle countdown starts paused with the configured fight time; BeginBattle(true)
        // later switches it to Normal.
        this.mNonPersistenLogicMember.mCountDownUI = new BattleCountDownUI(this,
                                                                           this.mUI2DBase.GetTransform( this.mUI2DBase.GameObject.transform, this.mCountDown).gameObject, 
                                                                           BattleCountDownUI.CountDownState.Pause,
                                                                           Singleton<DuoQiZhanCfg>.GetSingleton().fightTime,
                                                                           false);

        mNonPersistenLogicMember.mTimeDisplayLabel = this.mUI2DBase.GetTransform( this.mUI2DBase.GameObject.transform, this.mTimeDisplay).GetComponent<UILabel>(); ;
        
        mNonPersistenLogicMember.objReadyTimeNode = this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mReadyTimeNode).gameObject;
        // The refresh-timer node stays hidden until UpdateFlagCount starts a countdown, and
        // RefreshFlag hides it again.
        mNonPersistenLogicMember.objReadyTimeNode.SetActive(false);
        
        this.mNonPersistenLogicMember.mNormalAttackUI = new NormalAttackUI(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mNormalAttack).gameObject, this.mNonPersistenLogicMember.wjs[0]);
        this.mNonPersistenLogicMember.mSkillAButtonUI = new SkillButtonUI(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mSkillA).gameObject,  this.mNonPersistenLogicMember.wjs[0], EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA, null);
        this.mNonPersistenLogicMember.mSkillBButtonUI = new SkillButtonUI(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mSkillB).gameObject, this.mNonPersistenLogicMember.wjs[0], EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB, null);
        mNonPersistenLogicMember.mChangeTargetUI=new ChangeTargetUI(this, mUI2DBase.FindChild(mAttackRoot).gameObject, this.mNonPersistenLogicMember.wjs);

        // Slot i binds to node "RightCenter/WuJiang/i" and unit wjs[i], and is given the number i
        // + 1.
        for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length;++i)
        {
            this.mNonPersistenLogicMember.mBattleWuJiangUI[i] = new BattleWuJiangUI(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, string.Format(mWuJiangUI, i)).gameObject, this.mNonPersistenLogicMember.wjs[i], i + 1);
            // Each slot gets a reference to the whole slot array, and no backup queue is used
            // here.
            this.mNonPersistenLogicMember.mBattleWuJiangUI[i].mParentArray = this.mNonPersistenLogicMember.mBattleWuJiangUI;
            this.mNonPersistenLogicMember.mBattleWuJiangUI[i].mWuJiangBackupQueue = null;
        }

        this.mNonPersistenLogicMember.mFeiContainerUI = new FeiContainerUI(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mFeiContainerName).gameObject);

		mNonPersistenLogicMember.mGoodHPUI = new GoodHPUI(this);
        this.mNonPersistenLogicMember.FeiContainer = this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mFeiContainerName);
        this.mNonPersistenLogicMember.WuJiang = this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mWuJiang);

        this.mNonPersistenLogicMember.mTeamScoreOfRed = this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mRedTeamScore).GetComponent<UILabel>();
        this.mNonPersistenLogicMember.mTeamScoreOfBlue = this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mBlueTeamScore).GetComponent<UILabel>();

        // Both totals show the same configured maximum, so a maximum of 5 shows "/5" on each side.
        this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mBlueTeamAllScore).GetComponent<UILabel>().text = "/" + Singleton<DuoQiZhanCfg>.GetSingleton().maxGetFlagCount.ToString();
        this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mRedTeamAllScore).GetComponent<UILabel>().text = "/" + Singleton<DuoQiZhanCfg>.GetSingleton().maxGetFlagCount.ToString();

        this.mNonPersistenLogicMember.mYourKill = this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mPlayerKill).GetComponent<UILabel>();
        this.mNonPersistenLogicMember.mYourDeath = this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mPlayerDeath).GetComponent<UILabel>();
        this.mNonPersistenLogicMember.mYourAssist = this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mPlayerAssist).GetComponent<UILabel>();

        // Seeds the displayed team scores from the persistent points that UpdateFlagCount last
        // stored.
        mNonPersistenLogicMember.redTeamFlagCount = this.mPersistenLogicMember.mMyteamPoint;
        mNonPersistenLogicMember.buleTeamFlagCount = this.mPersistenLogicMember.mEnemyteamPoint;
        mNonPersistenLogicMember.mTeamScoreOfRed.text = mNonPersistenLogicMember.redTeamFlagCount.ToString();
        mNonPersistenLogicMember.mTeamScoreOfBlue.text = mNonPersistenLogicMember.buleTeamFlagCount.ToString();

        mNonPersistenLogicMember.mYourKill.text = mNonPersistenLogicMember.killCount.ToString();
        mNonPersistenLogicMember.mYourDeath.text = mNonPersistenLogicMember.deathCount.ToString();
        mNonPersistenLogicMember.mYourAssist.text = mNonPersistenLogicMember.assistCount.ToString();

        //聊天
        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().Open(UINodeTpye.ZhanChang);

        //技能详细
        Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                                                    CommonUtils.GetGameObject(mUI2DBase, this.mJiNengXiangXiBtn),
                                                    0,
                                                    new UIEventListener.VoidDelegate[] { JiNengXiangXiBtnOnClick },
                                                    null,
                                                    null,
                                                    false);

        //Line
        mNonPersistenLogicMember.NowDelay = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, this.mNowDelay);
        mNonPersistenLogicMember.Wiff = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, this.mWiff);
        // True on press down and false on release, so ray selection stays on only while the node
        // is held.
        UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mPress).gameObject).onPress = (GameObject go, bool state) =>
        {
            if (state)
            {
                SelectTargetComponet.mIsRaySelect = true;
            }
            else
            {
                SelectTargetComponet.mIsRaySelect = false;
            }
        };

        updateDelay();

        this.mUI2DBase.Show("");

        // The state is set to open before update and event registration, because OnEvent and the
        // guarded methods check for the open state.
        this.mState = UIModulesState.open;
        RegistUpdate();
        RegistNonPersistenEvent();

        OpenPost();
	}
    
	/// <summary>
	/// Only acts when open. Update and event registration are removed before the member object is
	/// destroyed and nulled, so neither path touches it afterwards.
	/// </summary>
	public override void Close()
	{
		if (this.mState == UIModulesState.open) 
		{
            // Passes true to the scene effect manager's TimeControl as the screen closes.
            Singleton<SceneEffectManager>.GetSingleton().TimeControl(true);
			this.UnRegistUpdate();
            UnRegistNonPersistenEvent();
            
            this.mNonPersistenLogicMember.Destory();
            this.mNonPersistenLogicMember = null;
            
            this.mUI2DBase.Hide();
            Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
            this.mUI2DBase = null;

			this.mState = UIModulesState.close;
            ClosePost("");
		}
	}
    
	/// <summary>
	/// Returns false for every event it handles or ignores.
	/// </summary>
	private bool OnEvent(Event evt)
	{
		if (this.mState != UIModulesState.open) 
		{
			return false;
		}

        EEventName name = evt.GetName();
		switch (name)
		{
            case EEventName.EN_WUJIANG_DIED:
                // Death counts only when the DeathUnit, cast to Player, has the same server GUID
                // as the own unit; for any other unit wj stays null, but the KDA labels are still
                // refreshed.
                WuJiang wj =((Player)evt.GetParam("DeathUnit")).mGuidFromServer == this.mNonPersistenLogicMember.wjs[0].mGuidFromServer?
                            this.mNonPersistenLogicMember.wjs[0]:
                            null;
                if (wj != null)
                {
                    //死亡计数
                    this.mNonPersistenLogicMember.deathCount++;

                    // Opens the revive screen for the own unit and starts the revive timer through
                    // the static flag.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().Open(this.mNonPersistenLogicMember.wjs[0],1);
                    myWuJiangIsDead = true;
                }
				
                //刷新战斗数据
				RefreshBattleInfo();
				break;
            case EEventName.EN_REFRESH_FLAG:
                CMsgDuoQiMissRet ret = ((CMsgDuoQiMissRet)evt.GetParam("info"));
                // Only an info message with teamid -1 triggers RefreshFlag; any other team id is
                // ignored.
                if (ret.teamid == -1)
                {
                    RefreshFlag();
                }
                break;
            case EEventName.EN_REFRESH_DUOQI_INFO:
                // Every EN_REFRESH_DUOQI_INFO event adds one assist.
                mNonPersistenLogicMember.assistCount++;//助攻计数
                RefreshBattleInfo();
                break;
            case EEventName.EN_SHOW_DUOQI_END_TIME:
                // The "time" parameter is cast to int and formatted into string-table entry 101223
                // as a short prompt.
                int timeNum = (int)evt.GetParam("time");
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(string.Format(StrTable.getStr((uint)(101223)), timeNum));
                break;
			default:
				break;
		}

		return false;
	}

    private void JiNengXiangXiBtnOnClick(GameObject obj)
    {
        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JiNengXiangXiUI>().Open(this.mNonPersistenLogicMember.wjs);
    }

    /// <summary>
    /// Chooses an icon and colour by delay band: below 200 is green with wifi01, 200 to 350
    /// inclusive is yellow with wifi02, and above 350 is red with wifi03. Delays above 9999 show
    /// "--MS". For example, a delay of 250 shows "[FFE825FF]250MS". The NGUI colour prefix is
    /// RRGGBBAA, and "N0" adds group separators, so 1500 shows as "1,500MS" under a comma culture.
    /// </summary>
    public void updateDelay()
    {
        if (mState == UIModulesState.open)
        {
            if (Singleton<NetworkManager>.GetSingleton().mDelay < 200)
            {
                CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi01");
                this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNowDelay).text = "[00FF00FF]" + ((int)Singleton<NetworkManager>.GetSingleton().mDelay).ToString("N0") + "MS";
            }

            if (Singleton<NetworkManager>.GetSingleton().mDelay <= 350f && Singleton<NetworkManager>.GetSingleton().mDelay >= 200)
            {
                CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi02");
                this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNowDelay).text = "[FFE825FF]" + ((int)Singleton<NetworkManager>.GetSingleton().mDelay).ToString("N0") + "MS";
            }

            if (Singleton<NetworkManager>.GetSingleton().mDelay > 350)
            {
                if (Singleton<NetworkManager>.GetSingleton().mDelay > 9999f)
                {
                    CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi03");
                    this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNowDelay).text = "[FF1E00FF]" + "--MS";
                }
                else
                {
                    CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi03");
                    this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mNowDelay).text = "[FF1E00FF]" + ((int)Singleton<NetworkManager>.GetSingleton().mDelay).ToString("N0") + "MS";
                }
            }
        }
    }

    /// <summary>
    /// Accumulates Time.deltaTime rather than the deltaTime parameter and resets after two seconds,
    /// so the delay readout refreshes about every 2 s.
    /// </summary>
    private float control = 0f;
    public override void Update(float deltaTime)
    {
        this.mNonPersistenLogicMember.Update(deltaTime);

        control += Time.deltaTime;
        if (control >= 2f)
        {
            updateDelay();
            control = 0f;
        }

        // Once the revive time is reached, the auto-revive event is posted on that Update and on
        // every later one while myWuJiangIsDead stays true.
        if (myWuJiangIsDead)
        {
            mNonPersistenLogicMember.fFuHuoTime += deltaTime;
            if (mNonPersistenLogicMember.fFuHuoTime >= Singleton<DuoQiZhanCfg>.GetSingleton().fuhuoTime)
            {
                Event myEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WUJIANG_AUTO_FUHUO);
                Singleton<EventManager>.GetSingleton().PostEvent(myEvt);
            }
        }

		// Starts at most one tip coroutine at a time; later messages wait in the queue until the
		// current banner clears the wait flag.
		if (!mNonPersistenLogicMember.mWaitTipsMsgFinish && 
			mNonPersistenLogicMember.mMuBiaoTipsMsg.Count > 0)
		{
			mNonPersistenLogicMember.mWaitTipsMsgFinish = true;
			this.mNonPersistenLogicMember.mMuBiaoTipsObjCoroutine = GameManager.GetSingleton().StartCoroutine(this.MuBiaoTips(mNonPersistenLogicMember.mMuBiaoTipsMsg.Dequeue()));
		}
    }

    //三二一1开始
    public void BeginBattle(bool begin)
    {
        // true lets each unit slot show its energy particle and starts the countdown; false pauses
        // the countdown again.
        if (UIModulesState.open != this.mState )
        {
            return;
        }
        if (begin)
        {
            for (int i = 0; i < this.mNonPersistenLogicMember.mBattleWuJiangUI.Length; ++i)
            {
                this.mNonPersistenLogicMember.mBattleWuJiangUI[i].mIsCanShowEnergyParticle = true;
            }
            
            this.mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Normal;
        }
        else
        {
            this.mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Pause;
        }
    }

    //View层刷新UI界面
    public void RefreshWuJiang()
    {
        // Rebinds slot i to wjs[i]; does nothing unless the screen is open.
        if (UIModulesState.open == this.mState)
        {
            for (int i = 0; i < this.mNonPersistenLogicMember.mBattleWuJiangUI.Length; ++i)
            {
                this.mNonPersistenLogicMember.mBattleWuJiangUI[i].RefreshWJ(this.mNonPersistenLogicMember.wjs[i]);
            }
        }
    }
    /// <summary>
    /// Has no state check, so it must only run while open, because it writes into labels held by
    /// the non-persistent member.
    /// </summary>
    public void RefreshBattleInfo()
    {
        //update kda
        mNonPersistenLogicMember.mYourKill.text = mNonPersistenLogicMember.killCount.ToString();
        mNonPersistenLogicMember.mYourDeath.text = mNonPersistenLogicMember.deathCount.ToString();
        mNonPersistenLogicMember.mYourAssist.text = mNonPersistenLogicMember.assistCount.ToString();
    }
    /// <summary>
    /// Adds new TweenPosition components each call: FeiContainer slides from x 192 to 37 and
    /// WuJiang rises from y -253 to 0, both over 0.2 s on a 0-to-1 curve.
    /// </summary>
    public void DongHua()
    {
        TweenPosition tpo = mNonPersistenLogicMember.FeiContainer.gameObject.AddComponent<TweenPosition>();

        tpo.from = new Vector3(192,27, 0);
        tpo.to = new Vector3(37, 27, 0);
        tpo.duration = 0.2f;

        Keyframe k1 = new Keyframe();
        k1.value = 0;
        k1.time = 0;
        Keyframe k2 = new Keyframe();
        k2.value = 1;
        k2.time = 1;
        Keyframe[] ks = new Keyframe[2] { k1, k2 };
        AnimationCurve c = new AnimationCurve(ks);
        tpo.animationCurve = c;

        TweenPosition tpo2 = mNonPersistenLogicMember.WuJiang.gameObject.AddComponent<TweenPosition>();

        tpo2.from = new Vector3(0, -253, 0);
        tpo2.to = new Vector3(0, 0, 0);
        tpo2.duration = 0.2f;

        Keyframe k11 = new Keyframe();
        k11.value = 0;
        k11.time = 0;
        Keyframe k21 = new Keyframe();
        k21.value = 1;
        k21.time = 1;
        Keyframe[] ks2 = new Keyframe[2] { k1, k2 };
        AnimationCurve c2 = new AnimationCurve(ks2);

        tpo2.animationCurve = c2;
    }
    
    /// <summary>
    /// Called when a refresh countdown finishes or when a teamid -1 flag event arrives; it hides
    /// the timer node and sends EN_DISPLAY_FLAG.
    /// </summary>
    public void RefreshFlag()
    {
        if (UIModulesState.open != this.mState)
        {
            return;
        }
        
        mNonPersistenLogicMember.objReadyTimeNode.SetActive(false);
        
        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DISPLAY_FLAG);        
        Singleton<EventManager>.GetSingleton().SendEvent(evt);
    }

    /// <summary>
    /// Counts a kill only when the attacker's parent player id equals the main player's id.
    /// </summary>
    public void GetKillInfo(WuJiang attack,WuJiang target)
    {
        if (attack.ParentPlayerGUID == PlayState.mainPlayer.Id)
        {
            mNonPersistenLogicMember.killCount++;
            RefreshBattleInfo();
        }
    }

    //消息接收
    //Team1 :myteam,Team2 enermyteam
    public void UpdateFlagCount(MsgDuoQiRegionState msg)
    {
        // Team1 is the player's team and Team2 the enemy's. The state and points are stored in the
        // persistent member first, so a later Open shows them.
        mPersistenLogicMember.mNowState = msg.state;
        mPersistenLogicMember.mMyteamPoint = msg.Team1QiziCount;
        mPersistenLogicMember.mEnemyteamPoint = msg.Team2QiziCount;
        mNonPersistenLogicMember.mTeamScoreOfBlue.text = mPersistenLogicMember.mEnemyteamPoint.ToString();
        mNonPersistenLogicMember.mTeamScoreOfRed.text = mPersistenLogicMember.mMyteamPoint.ToString();

        // If either side reaches the configured maximum, for example 3 of 3, the win event is
        // posted and no refresh countdown is started.
        if (mPersistenLogicMember.mEnemyteamPoint == Singleton<DuoQiZhanCfg>.GetSingleton().maxGetFlagCount ||
            mPersistenLogicMember.mMyteamPoint == Singleton<DuoQiZhanCfg>.GetSingleton().maxGetFlagCount)
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FLAG_MAX_OF_WIN);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
            
            return;
        }

        mNonPersistenLogicMember.objReadyTimeNode.SetActive(true);
        
        // Shows the timer node and counts down flagRefreshTime into the time label with format
        // "{0}", calling RefreshFlag when it ends.
        remaindCountDown = Singleton<CountDownManager>.GetSingleton().CreateCountDownLabel(Singleton<DuoQiZhanCfg>.GetSingleton().flagRefreshTime,
                                                                                           mNonPersistenLogicMember.mTimeDisplayLabel,
                                                                                           null,
                                                                                           RefreshFlag,
                                                                                           "{0}",
                                                                                           2,
                                                                                           false);
    }
    #endregion

    #region
    /// <summary>
    /// Each stage runs only if the screen is still open when it resumes, so closing between waits
    /// skips the remaining stages. It replaces any previous banner, fades the new one in over 0.5
    /// s, holds until 1.3 s have passed, fades out over 1.0 s, then destroys the banner and clears
    /// the wait flag. WaitForSecondsRealtime keeps these timings independent of Time.timeScale.
    /// </summary>
    private IEnumerator MuBiaoTips(string msg)
    {
        if (UIModulesState.open == mState)
        {
            if (null != this.mNonPersistenLogicMember.mMuBiaoTipsObj)
            {
                UnityEngine.Object.DestroyImmediate(this.mNonPersistenLogicMember.mMuBiaoTipsObj);
				this.mNonPersistenLogicMember.mMuBiaoTipsObj = null;
			}

            this.mNonPersistenLogicMember.mMuBiaoTipsObj = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefabCareLocal(this.mMuBiaoTipsItem)) as GameObject;
            CommonUtils.AddChild(this.mUI2DBase.GameObject, this.mNonPersistenLogicMember.mMuBiaoTipsObj);

            UILabel label = CommonUtils.GetComponent<UILabel>(this.mNonPersistenLogicMember.mMuBiaoTipsObj, this.mMuBiaoTipsItemLabel);
            label.text = msg;
        }

        //淡入
        if (UIModulesState.open == mState)
        {
            TweenAlpha ta = this.mNonPersistenLogicMember.mMuBiaoTipsObj.AddComponent<TweenAlpha>();
            ta.from = 0;
            ta.to = 1;
            ta.style = UITweener.Style.Once;
            ta.duration = 0.5f;
            Keyframe k1 = new Keyframe();
            k1.value = 0;
            k1.time = 0;
            k1.outTangent = 1;
            Keyframe k2 = new Keyframe();
            k2.value = 1;
            k2.time = 1;
            k2.inTangent = 1;
            Keyframe[] ks = new Keyframe[2] { k1, k2 };

            AnimationCurve c = new AnimationCurve(ks);
            ta.animationCurve = c;

            yield return new WaitForSecondsRealtime(1.3f);
        }

        if (UIModulesState.open == mState)
        {
            //淡出
            TweenAlpha ta2 = this.mNonPersistenLogicMember.mMuBiaoTipsObj.GetComponent<TweenAlpha>();
            // Removes the fade-in tween before adding the fade-out, so the banner object holds
            // only one TweenAlpha.
            if (null != ta2)
            {
                UnityEngine.Object.DestroyImmediate(ta2);
				ta2 = null;
			}
            ta2 = this.mNonPersistenLogicMember.mMuBiaoTipsObj.AddComponent<TweenAlpha>();
            ta2.from = 1;
            ta2.to = 0;
            ta2.style = UITweener.Style.Once;
            ta2.duration = 1.0f;
            Keyframe k3 = new Keyframe();
            k3.value = 0;
            k3.time = 0;
            k3.outTangent = 1;
            Keyframe k4 = new Keyframe();
            k4.value = 1;
            k4.time = 1;
            k4.inTangent = 1;
            Keyframe[] ks2 = new Keyframe[2] { k3, k4 };

            AnimationCurve c2 = new AnimationCurve(ks2);
            ta2.animationCurve = c2;

            yield return new WaitForSecondsRealtime(1.0f);
        }
        if (UIModulesState.open == mState)
        {
            //删除
            if (null != this.mNonPersistenLogicMember.mMuBiaoTipsObj)
            {
                UnityEngine.Object.DestroyImmediate(this.mNonPersistenLogicMember.mMuBiaoTipsObj);
				this.mNonPersistenLogicMember.mMuBiaoTipsObj = null;
			}
            
            mNonPersistenLogicMember.mWaitTipsMsgFinish = false;
        }
    }
    #endregion
}
}
