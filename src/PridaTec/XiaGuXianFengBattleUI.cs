/*
 * Runs the battle HUD for a two-sided mode that tracks energy bars, monster waves,
 * kill/death/assist counts and network latency. Init creates the event receiver. Open creates the
 * 2D UI and builds a fresh NonPersistenLogicMember that holds every widget, counter and monster
 * list, then registers for per-frame updates and events. OnEvent, AddMonster, DeleteMonster and
 * GetKillInfo change that holder and redraw labels, and Update drives the child widgets, refreshes
 * latency every two seconds and redraws each side's monster HP. Close unregisters updates and
 * events first, then destroys the holder and the 2D UI, so Open must be preceded by Init.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    public class XiaGuXianFengBattleUI : BaseUI
    {
        public static bool isUseChangeWujiang;
        /// <summary>
        /// Prefab name passed to Create2DUI in Open.
        /// </summary>
        private string mUIName = "XiaGuXianFengBattle";
        /// <summary>
        /// Node paths below are relative to the created UI root and are resolved in Open, Update
        /// and RefreshXiGuInfo; a node renamed in the prefab must be renamed here or the lookup
        /// returns nothing and the dereference throws.
        /// </summary>
        private string mPause = "LeftUp/Panel/PauseBtn";
        private string mAuto = "LeftUp/SwitchBattleModel";
        private string mNormalAttack = "Panel/RightDown/NormalAttack";
        private string mSkillA = "Panel/RightDown/SkillA";
        private string mSkillB = "Panel/RightDown/SkillB";
        /// <summary>
        /// Format string filled with the array index in Open, so entry 0 resolves to
        /// "RightCenter/Panel1/WuJiang/0".
        /// </summary>
        private string mWuJiangUI = "RightCenter/Panel1/WuJiang/{0}";
        private string mFeiContainerName = "RightCenter/Panel/FeiContainer";
        private string mWuJiang = "RightCenter/Panel1/WuJiang";
        private string mCountDown = "LeftUp/Panel1/CountDown";
        private string mQieHuanYingXiong = "Panel/RightDown/QieHuanYingXiong";
        private string mQieHuanGuaiWu = "Panel/RightDown/QieHuanGuaiWu";
        /// <summary>
        /// "One" and "Two" nodes are the two sides of the top bar; side One shows pow2 and
        /// mOneBoSu, side Two shows pow1 and mTwoBoSu (see RefreshXiGuInfo).
        /// </summary>
        private string mOneJinDuValue = "Panel1/TopCenter/One/JinDu";
        private string mOneJinDuTiao = "Panel1/TopCenter/One/JinDu/JinDuTiao";
        private string mTwoJinDuValue = "Panel1/TopCenter/Two/JinDu";
        private string mTwoJinDuTiao = "Panel1/TopCenter/Two/JinDu/JinDuTiao";
        private string mOneJinDuLabel = "Panel1/TopCenter/One/JinDuLabel";
        private string mTwoJinDuLabel = "Panel1/TopCenter/Two/JinDuLabel";
        private string mOneJinDuWenZi = "Panel1/TopCenter/One/JinDuLabel/Label";
        private string mTwoJinDuWenZi = "Panel1/TopCenter/Two/JinDuLabel/Label";
        private string mOneIcon = "Panel1/TopCenter/One/Monster/Icon";
        private string mTwoIcon = "Panel1/TopCenter/Two/Monster/Icon";
        private string mOneCount = "Panel1/TopCenter/One/Monster/Count";
        private string mTwoCount = "Panel1/TopCenter/Two/Monster/Count";
        private string mOneHP = "Panel1/TopCenter/One/Monster/HP";
        private string mTwoHP = "Panel1/TopCenter/Two/Monster/HP";
        private string mEffName1 = "Panel1/TopCenter/Effect1";
        private string mEffName0 = "Panel1/TopCenter/Effect0";
        private string mEffJinDuTiao = "Panel1/TopCenter/EffectJinDuTiao";
        private string mWiff = "Line/Panel/Wiff";
        private string mNowDelay = "Line/Panel/Wiff/Value";
		private string mPlayerKill = "KDA/KDA/Kill";
		private string mPlayerDeath = "KDA/KDA/Death";
		private string mPlayerAssist = "KDA/KDA/Assist";
		private string mJiNengXiangXiBtn = "JiNengXiangXiBtn/JiNengXiangXiBtn";
        private string mKillUI = "KillUI/KillUI";
        private string mAttackRoot = "Panel/RightDown";
        /// <summary>
        /// Node whose press state is mirrored into SelectTargetComponet.mIsRaySelect by the handler
        /// set in Open.
        /// </summary>
        private string mPress = "ExceptFromNGUI";
        #region Logic Member
        /// <summary>
        /// Null until Open and set back to null by Close; Update and several public methods
        /// dereference it without a check, so they must only run while the UI is open.
        /// </summary>
        public NonPersistenLogicMember mNonPersistenLogicMember = null;
        /// <summary>
        /// Per-open state: a new instance is built on every Open, so counters, monster lists and
        /// energy history start from zero for each battle.
        /// </summary>
        public class NonPersistenLogicMember
        {
            /// <summary>
            /// Array passed to Open; index 0 is treated as the main player's general for the name
            /// label, skill buttons and death handling.
            /// </summary>
            public WuJiang[] wjs = null;
            public float time = 0;
            public PauseBtn mPauseBtn = null;
            public BattleCountDownUI mCountDownUI = null;
            public NormalAttackUI mNormalAttackUI = null;
            public SkillButtonUI mSkillAButtonUI = null;
            public SkillButtonUI mSkillBButtonUI = null;
            /// <summary>
            /// Length 1 fixes how many BattleWuJiangUI entries Open builds and RefreshWuJiang
            /// refreshes; both read wjs[i] for each index, so wjs needs at least this many entries.
            /// </summary>
            public BattleWuJiangUI[] mBattleWuJiangUI = new BattleWuJiangUI[1];
            public FeiContainerUI mFeiContainerUI = null;
            public Transform FeiContainer;
            public Transform WuJiang;
            public SwitchBattleModelUI mSwitchBattleModelUI = null;
            public int OneCount = 0;
            public int TwoCount = 0;
            /// <summary>
            /// Set by AddMonster and cleared by DeleteMonster when a side's last monster is
            /// removed; Update chooses between drawing live HP and the empty state from these
            /// flags.
            /// </summary>
            public bool OneHaveMonster = false;
            public bool TwoHaveMonster = false;
            /// <summary>
            /// Live monsters for each side, in the order they were added; Update draws the HP bar
            /// from element 0 and the count from the list size.
            /// </summary>
            public List<Monster> OneMonster = new List<Monster>();
            public List<Monster> TwoMonster = new List<Monster>();
            /// <summary>
            /// Starts as an empty message so the RefreshXiGuInfo call inside Open can read default
            /// pow values before any server update arrives.
            /// </summary>
            public CCMsgXiaGuInfo mXiaGuInfo = new CCMsgXiaGuInfo();
            /// <summary>
            /// Stays null until the first EN_UPDATE_XIAGUINFO; while null, rises in energy are
            /// measured against zero instead of a previous message.
            /// </summary>
            public CCMsgXiaGuInfo mOldXiaGuInfo = null;
            /// <summary>
            /// Wave counters increased by EN_REFRESH_XIAGUBOOS and used as the key for each side's
            /// maximum energy.
            /// </summary>
            public int mOneBoSu;
            public int mTwoBoSu;
            /// <summary>
            /// mEffect1 is played when the main player's team is 1 and mEffect0 when it is 0 (see
            /// AddEffect).
            /// </summary>
            public NGUIParticle mEffect1;
            public NGUIParticle mEffect0;
            public NGUIParticle mEffectJinDuTiao;
            public UILabel NowDelay;
            public UISprite Wiff;
            public UILabel mYourKill;
            public UILabel mYourDeath;
            public UILabel mYourAssist;
            public Transform KillUI;
            public UISprite KillTXLeft;
            public UISprite KillTXRight;
            public UISprite KillDKLeft;
            public UISprite KillDKRight;
            /// <summary>
            /// Kills are counted in GetKillInfo, deaths in the EN_WUJIANG_DIED case and assists in
            /// the EN_REFRESH_DUOQI_INFO case.
            /// </summary>
            public int killCount = 0;
            public int deathCount = 0;
            public int assistCount = 0;
            public ChangeTargetUI mChangeTargetUI = null;
            /// <summary>
            /// Each widget is destroyed only if it was created and its field is then nulled, so the
            /// method tolerates a holder that was only partly filled.
            /// </summary>
            public void Destory()
            {
                if (null != mCountDownUI)
                {
                    mCountDownUI.Destory();
                    mCountDownUI = null;
                }

                if (null != mPauseBtn)
                {
                    mPauseBtn.Destory();
                    mPauseBtn = null;
                }

                if (null != mSwitchBattleModelUI)
                {
                    mSwitchBattleModelUI.Destory();
                    mSwitchBattleModelUI = null;
                }


                if (null != mNormalAttackUI)
                {
                    mNormalAttackUI.Destory();
                    mNormalAttackUI = null;
                }

                if (null != mSkillAButtonUI)
                {
                    mSkillAButtonUI.Destory();
                    mSkillAButtonUI = null;
                }

                if (null != mSkillBButtonUI)
                {
                    mSkillBButtonUI.Destory();
                    mSkillBButtonUI = null;
                }

                for (int i = 0; i < mBattleWuJiangUI.Length; ++i)
                {
                    if (null != mBattleWuJiangUI[i])
                    {
                        mBattleWuJiangUI[i].Destory();
                        mBattleWuJiangUI[i] = null;
                    }
                }

                if (null != mFeiContainerUI)
                {
                    mFeiContainerUI.Destory();
                    mFeiContainerUI = null;
                }
                // The pooled instance goes back to ParticlePoolManager before UnHandleMatche
                // detaches it; an effect with no instance attached is left as it is.
                if (null != mEffect0 && null != mEffect0.mInstance)
                {
                    ParticlePoolManager.GetSingleton().RetrieveInstant(mEffect0.mInstance, false);
                    mEffect0.UnHandleMatche();
                    mEffect0 = null;
                }
                if (null != mEffect1 && null != mEffect1.mInstance)
                {
                    ParticlePoolManager.GetSingleton().RetrieveInstant(mEffect1.mInstance, false);
                    mEffect1.UnHandleMatche();
                    mEffect1 = null;
                }
                if (null != mEffectJinDuTiao && null != mEffectJinDuTiao.mInstance)
                {
                    ParticlePoolManager.GetSingleton().RetrieveInstant(mEffectJinDuTiao.mInstance, false);
                    mEffectJinDuTiao.UnHandleMatche();
                    mEffectJinDuTiao = null;
                }

                if (null != mChangeTargetUI)
                {
                    mChangeTargetUI.Destory();
                    mChangeTargetUI = null;
                }
                // Drops the reference to the caller's array without touching the generals
                // themselves.
                wjs = null;
            }

            /// <summary>
            /// Unlike Destory this has no null checks on the single widgets, so it relies on Open
            /// having built all of them; only the BattleWuJiangUI entries are checked.
            /// </summary>
            public void Update(float deltaTime)
            {
                mCountDownUI.Update(true);
                mNormalAttackUI.Update();
                mSkillAButtonUI.Update();
                mSkillBButtonUI.Update();
                for (int i = 0; i < mBattleWuJiangUI.Length; ++i)
                {
                    if (null != mBattleWuJiangUI[i])
                    {
                        mBattleWuJiangUI[i].Update();
                    }
                }
                mFeiContainerUI.Update();
            }
        }

        /// <summary>
        /// Created in Init but holds no state.
        /// </summary>
        private class PersistenLogicMember
        {
        }
        #endregion

        #region Logic Event
        /// <summary>
        /// Created in Init with OnEvent as its handler and nulled in UnInit; every register and
        /// unregister call goes through it, so it must exist for the whole time between Init and
        /// UnInit.
        /// </summary>
        private EventReceiver mEventReceiver = null;

        /// <summary>
        /// Called at the end of Open; the same eight events are removed in
        /// UnRegistNonPersistenEvent.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
            mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver.RegisterEvent(EEventName.EN_PICK_SCENE_POS);
            mEventReceiver.RegisterEvent(EEventName.EN_BEKILL_INFO);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_XIAGUINFO);
            mEventReceiver.RegisterEvent(EEventName.EN_REFRESH_XIAGUBOOS);
            mEventReceiver.RegisterEvent(EEventName.EN_REFRESH_DUOQI_INFO);
            mEventReceiver.RegisterEvent(EEventName.EN_BATTLEKILLINFO);
        }
        /// <summary>
        /// Called from Close so a closed UI no longer receives these events; the order differs from
        /// registration but the set is identical.
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
            mEventReceiver.UnregisterEvent(EEventName.EN_PICK_SCENE_POS);
            mEventReceiver.UnregisterEvent(EEventName.EN_BEKILL_INFO);
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_XIAGUINFO);
            mEventReceiver.UnregisterEvent(EEventName.EN_REFRESH_XIAGUBOOS);
            mEventReceiver.UnregisterEvent(EEventName.EN_REFRESH_DUOQI_INFO);
            mEventReceiver.UnregisterEvent(EEventName.EN_BATTLEKILLINFO);
        }
        #endregion
        #region UIPersistenEvent
        private void RegistPersistenEvent()
        {
            
        }
        private void UnRegistPersistenEvent()
        {

        }
        #endregion

        #region UILogic
        PersistenLogicMember mPersistenLogicMember = null;
        /// <summary>
        /// Must run before Open, because Open registers events on the receiver created here.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Drops the receiver, so Close should run first while the receiver still exists to
        /// unregister the battle events.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void OpenJindu()
        {
        }

        /// <summary>
        /// Counts a kill only when the attacker belongs to the main player; the target is not used,
        /// and the holder is dereferenced without a state check, so this must only be called while
        /// open.
        /// </summary>
        public void GetKillInfo(WuJiang attack, WuJiang target)
        {
            if (attack.ParentPlayerGUID == PlayState.mainPlayer.Id)
            {
                mNonPersistenLogicMember.killCount++;
                RefreshKDAInfo();
            }
        }

		/// <summary>
		/// Opens the skill detail UI with the same general array the HUD was opened with.
		/// </summary>
		private void JiNengXiangXiBtnOnClick(GameObject obj)
		{
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JiNengXiangXiUI>().Open(mNonPersistenLogicMember.wjs);
		}

        /// <summary>
        /// Builds the whole HUD for one battle; widgets, labels and effects are created first and
        /// updates and events are registered last, so neither callback ever sees a half-built
        /// holder.
        /// </summary>
        public void Open(WuJiang[] wjs)
        {
            // A second Open while already open is ignored and keeps the existing state and
            // counters.
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);
            this.mNonPersistenLogicMember.wjs = wjs;
	        // NGUI colour markup: [RRGGBBAA] starts a colour and [-] ends it, so the player name
	        // is drawn in opaque white.
	        mNonPersistenLogicMember.wjs[0]._headHp.HeadName.text = string.Format("[FFFFFFFF]{0}[-]", PlayState.mainPlayer.Attribute.mName);

	        // The union label is written only when the player has a union; otherwise it keeps
	        // whatever text it had before.
	        if (PlayState.mainPlayer.Attribute.mHaveUnion)
	        {
		        mNonPersistenLogicMember.wjs[0]._headHp.UnionName.text =
			        string.Format("[02E3FFFF]<{0}>[-]", PlayState.mainPlayer.Attribute.UnionName);
	        }
            // Each widget wraps the node found at its path under the UI root; a missing node makes
            // .gameObject throw here.
            mNonPersistenLogicMember.mPauseBtn = new PauseBtn(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mPause).gameObject,false);
            // The countdown starts paused with the configured fight time; BeginBattle(true) later
            // switches it to Normal.
            mNonPersistenLogicMember.mCountDownUI = new BattleCountDownUI(this, mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mCountDown).gameObject, BattleCountDownUI.CountDownState.Pause, XiaGuXianFengCfg.GetSingleton().fightTime);
            mNonPersistenLogicMember.mNormalAttackUI = new NormalAttackUI(this, mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mNormalAttack).gameObject, mNonPersistenLogicMember.wjs[0]);
            mNonPersistenLogicMember.mSkillAButtonUI = new SkillButtonUI(this, mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mSkillA).gameObject, mNonPersistenLogicMember.wjs[0], EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA, null);
            mNonPersistenLogicMember.mSkillBButtonUI = new SkillButtonUI(this, mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mSkillB).gameObject, mNonPersistenLogicMember.wjs[0], EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB, null);
            mNonPersistenLogicMember.mChangeTargetUI = new ChangeTargetUI(this, mUI2DBase.FindChild(mAttackRoot).gameObject, mNonPersistenLogicMember.wjs);
            // Each entry gets the shared array through mParentArray so it can reach its siblings,
            // and a 1-based index (i + 1) while its node path uses the 0-based i.
            for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; ++i)
            {
                mNonPersistenLogicMember.mBattleWuJiangUI[i] = new BattleWuJiangUI(this, mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, string.Format(mWuJiangUI, i)).gameObject, mNonPersistenLogicMember.wjs[i], i + 1);
                mNonPersistenLogicMember.mBattleWuJiangUI[i].mParentArray = mNonPersistenLogicMember.mBattleWuJiangUI;
            }
            mNonPersistenLogicMember.mFeiContainerUI = new FeiContainerUI(this, mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mFeiContainerName).gameObject);
            mNonPersistenLogicMember.FeiContainer = mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mFeiContainerName);
            mNonPersistenLogicMember.WuJiang = mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mWuJiang);

            WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfgMine(wjs[0].ResId);

            // Set to open before RefreshXiGuInfo, which returns early in any other state.
            mState = UIModulesState.open;
            RefreshXiGuInfo();
            // Team id of the main player in this battle mode; only 1 is tested here, so every
            // other value takes the else branch.
            int mainPlayerTeam = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)BATTLE_TYPE.BATTLE_STYLE_XIAGUXIANFENG].mTeamID;
            // Team 1 gets string 101184 with jindu1 and xuecao1 sprites on side One and string
            // 101185 with the "2" sprites on side Two; any other team gets the mirror image.
            if (mainPlayerTeam == 1)
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mOneJinDuWenZi).text = StrTable.getStr(101184, "Code.txt");
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTwoJinDuWenZi).text = StrTable.getStr(101185, "Code.txt");
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mOneJinDuTiao).spriteName = "XGXF_jindu1";
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTwoJinDuTiao).spriteName = "XGXF_jindu2";
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mOneHP).spriteName = "ZDFB_xuecao1";
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTwoHP).spriteName = "ZDFB_xuecao2";
            }
            else
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mOneJinDuWenZi).text = StrTable.getStr(101185, "Code.txt");
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTwoJinDuWenZi).text = StrTable.getStr(101184, "Code.txt");
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mOneJinDuTiao).spriteName = "XGXF_jindu2";
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTwoJinDuTiao).spriteName = "XGXF_jindu1";
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mOneHP).spriteName = "ZDFB_xuecao2";
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTwoHP).spriteName = "ZDFB_xuecao1";
            }
            // Opens the chat and tips module in its battlefield layout alongside this HUD.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().Open(UINodeTpye.ZhanChang);
            mNonPersistenLogicMember.mEffect1 = this.mUI2DBase.GetComponent<NGUIParticle>(this.mUI2DBase.GameObject.transform, mEffName1);
            mNonPersistenLogicMember.mEffect0 = this.mUI2DBase.GetComponent<NGUIParticle>(this.mUI2DBase.GameObject.transform, mEffName0);
            mNonPersistenLogicMember.mEffectJinDuTiao = this.mUI2DBase.GetComponent<NGUIParticle>(this.mUI2DBase.GameObject.transform, mEffJinDuTiao);
            // For team 1 the bar effect is flipped 180 degrees about Y and placed at x = -200;
            // otherwise it is unrotated at x = 200, mirroring its side.
            if (mainPlayerTeam == 1)
            {
                this.mUI2DBase.GetComponent<NGUIParticle>(this.mUI2DBase.GameObject.transform, mEffJinDuTiao).transform.localRotation = Quaternion.Euler(0, 180, 0);
                this.mUI2DBase.GetComponent<NGUIParticle>(this.mUI2DBase.GameObject.transform, mEffJinDuTiao).transform.localPosition = new Vector3(-200, 10, 0);
            }
            else
            {
                this.mUI2DBase.GetComponent<NGUIParticle>(this.mUI2DBase.GameObject.transform, mEffJinDuTiao).transform.localRotation = Quaternion.Euler(0, 0, 0);
                this.mUI2DBase.GetComponent<NGUIParticle>(this.mUI2DBase.GameObject.transform, mEffJinDuTiao).transform.localPosition = new Vector3(200, 10, 0);
            }
            // Any instance already attached is returned to the pool before a new one is attached,
            // so the effect holds at most one pooled instance.
            if (null != mNonPersistenLogicMember.mEffectJinDuTiao.mInstance)
            {
                ParticlePoolManager.GetSingleton().RetrieveInstant(mNonPersistenLogicMember.mEffectJinDuTiao.mInstance, false);
                mNonPersistenLogicMember.mEffectJinDuTiao.UnHandleMatche();
            }
            mNonPersistenLogicMember.mEffectJinDuTiao.HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant("eff_ui_hx_zhanchang_jindutiao_01").ParticleGO, false);
            mNonPersistenLogicMember.NowDelay = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay);
            mNonPersistenLogicMember.Wiff = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mWiff);
			mNonPersistenLogicMember.mYourKill = mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mPlayerKill).GetComponent<UILabel>();
			mNonPersistenLogicMember.mYourDeath = mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mPlayerDeath).GetComponent<UILabel>();
			mNonPersistenLogicMember.mYourAssist = mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mPlayerAssist).GetComponent<UILabel>();
	        // The counters are zero here because the holder was just created.
	        mNonPersistenLogicMember.mYourKill.text = mNonPersistenLogicMember.killCount.ToString();
	        mNonPersistenLogicMember.mYourDeath.text = mNonPersistenLogicMember.deathCount.ToString();
	        mNonPersistenLogicMember.mYourAssist.text = mNonPersistenLogicMember.assistCount.ToString();
			// Click handling goes through UIButtonDelayMgr with the AnyButton delay type rather
			// than a direct NGUI listener.
			UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetGameObject(this.mUI2DBase, mJiNengXiangXiBtn), EUIButtonDelayType.AnyButton, JiNengXiangXiBtnOnClick);
			mNonPersistenLogicMember.KillUI = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKillUI);
			mNonPersistenLogicMember.KillTXLeft = mNonPersistenLogicMember.KillUI.FindChild("Left/TouXiang").GetComponent<UISprite>();
			mNonPersistenLogicMember.KillDKLeft = mNonPersistenLogicMember.KillUI.FindChild("Left/DiKuang").GetComponent<UISprite>();
			mNonPersistenLogicMember.KillTXRight = mNonPersistenLogicMember.KillUI.FindChild("Right/TouXiang").GetComponent<UISprite>();
			mNonPersistenLogicMember.KillDKRight = mNonPersistenLogicMember.KillUI.FindChild("Right/DiKuang").GetComponent<UISprite>();

            // Pressing the node sets the flag to true and releasing it sets it back to false.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mPress).gameObject).onPress = delegate(GameObject go, bool state)
            {
                SelectTargetComponet.mIsRaySelect = state;
            };
            // Shows latency immediately instead of waiting the two seconds before Update first
            // calls it.
            updateDelay();
            this.mUI2DBase.Show("");


            // Registered last: Update and OnEvent both dereference the holder, which is complete
            // only at this point.
            RegistUpdate();
            RegistNonPersistenEvent();
        }
		/// <summary>
		/// Writes the three counters into their labels; called after each counter change.
		/// </summary>
		public void RefreshKDAInfo()
		{
			mNonPersistenLogicMember.mYourKill.text = mNonPersistenLogicMember.killCount.ToString();
			mNonPersistenLogicMember.mYourDeath.text = mNonPersistenLogicMember.deathCount.ToString();
			mNonPersistenLogicMember.mYourAssist.text = mNonPersistenLogicMember.assistCount.ToString();
		}
        /// <summary>
        /// Chooses the icon and colour from mDelay: below 200 is green with TY_wifi01, 200 to 350
        /// inclusive is yellow with TY_wifi02, above 350 is red with TY_wifi03, and above 9999 the
        /// number is replaced by "--". For example 123.7 is cast to 123 and shown as "123MS", while
        /// 1500 is formatted with N0 and shown with the culture's group separator, such as
        /// "1,500MS".
        /// </summary>
        public void updateDelay()
        {
            if (mState == UIModulesState.open)
            {
                if (NetworkManager.GetSingleton().mDelay < 200)
                {
                    CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi01");

                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay).text = "[00FF00FF]" + ((int)NetworkManager.GetSingleton().mDelay).ToString("N0") + "MS";
                }
                // The three ranges do not overlap, so exactly one branch writes the label on each
                // call.
                if (NetworkManager.GetSingleton().mDelay <= 350 && NetworkManager.GetSingleton().mDelay >= 200)
                {
                    CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi02");
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay).text = "[FFE825FF]" + ((int)NetworkManager.GetSingleton().mDelay).ToString("N0") + "MS";
                }
                if (NetworkManager.GetSingleton().mDelay > 350)
                {
                    if (NetworkManager.GetSingleton().mDelay > 9999)
                    {
                        CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi03");
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay).text = "[FF1E00FF]--MS";
                    }
                    else
                    {
                        CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi03");
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNowDelay).text = "[FF1E00FF]" + ((int)NetworkManager.GetSingleton().mDelay).ToString("N0") + "MS";
                    }
                }
            }
        }
        /// <summary>
        /// Resets the first child's rotation, then toggles the effect object inactive and active so
        /// it starts playing again from the beginning.
        /// </summary>
        void MyAddCoreEffect()
        {
            this.mNonPersistenLogicMember.mEffectJinDuTiao.gameObject.transform.GetChild(0).localRotation = Quaternion.Euler(0, 0, 0);
            this.mNonPersistenLogicMember.mEffectJinDuTiao.gameObject.SetActive(false);
            this.mNonPersistenLogicMember.mEffectJinDuTiao.gameObject.SetActive(true);
        }
        /// <summary>
        /// Converts a world position to screen pixels, scales it to the UI's virtual resolution and
        /// moves the origin to the screen centre. For example, with a 1920x1080 camera and a
        /// 1280x720 active UI size, the screen point (960,540) becomes (640,360) and then (0,0).
        /// The effect plays only when teamid equals the main player's team, and only teams 1 and 0
        /// have an effect.
        /// </summary>
        public void AddEffect(Vector3 frompos, int teamid)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            Vector3 fromposc = Singleton<CameraManager>.GetSingleton().Camera.WorldToScreenPoint(frompos);
            float width =  Singleton<UIManager>.GetSingleton().activeWidth*1.0f / Singleton<CameraManager>.GetSingleton().Camera.pixelWidth;
            float height = Singleton<UIManager>.GetSingleton().activeHeight * 1.0f / Singleton<CameraManager>.GetSingleton().Camera.pixelHeight;
            fromposc.x *= width;
            fromposc.y *= height;
            fromposc -= new Vector3(Singleton<UIManager>.GetSingleton().activeWidth / 2.0f, Singleton<UIManager>.GetSingleton().activeHeight / 2.0f,0);
            int mainPlayerTeam = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)BATTLE_TYPE.BATTLE_STYLE_XIAGUXIANFENG].mTeamID;
            if (mainPlayerTeam == teamid)
            {
                if (mainPlayerTeam == 1)
                {
                    // Any previous instance is returned to the pool first so that repeated kills
                    // restart a single effect instead of stacking them.
                    if (null != mNonPersistenLogicMember.mEffect1.mInstance)
                    {
                        ParticlePoolManager.GetSingleton().RetrieveInstant(mNonPersistenLogicMember.mEffect1.mInstance, false);
                        mNonPersistenLogicMember.mEffect1.UnHandleMatche();
                    }
                    mNonPersistenLogicMember.mEffect1.HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant("eff_ui_hx_zhanchang_nengliang_guiji_01").ParticleGO, false);
                    TweenPosition tw = mNonPersistenLogicMember.mEffect1.gameObject.GetComponent<TweenPosition>();
                    // The tween's start subtracts the UI root's and the effect parent's local
                    // positions, so the converted point is expressed in the effect parent's space;
                    // the end point stays as set on the component.
                    tw.from = fromposc - mUI2DBase.GameObject.transform.localPosition - mNonPersistenLogicMember.mEffect1.transform.parent.localPosition;
                    tw.ResetToBeginning();
                    tw.PlayForward();
                }
                if (mainPlayerTeam == 0)
                {
                    if (null != mNonPersistenLogicMember.mEffect0.mInstance)
                    {
                        ParticlePoolManager.GetSingleton().RetrieveInstant(mNonPersistenLogicMember.mEffect0.mInstance, false);
                        mNonPersistenLogicMember.mEffect0.UnHandleMatche();
                    }
                    mNonPersistenLogicMember.mEffect0.HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant("eff_ui_hx_zhanchang_nengliang_guiji_01").ParticleGO, false);
                    TweenPosition tw = mNonPersistenLogicMember.mEffect0.gameObject.GetComponent<TweenPosition>();
                    tw.from = fromposc - mUI2DBase.GameObject.transform.localPosition - mNonPersistenLogicMember.mEffect0.transform.parent.localPosition;
                    tw.ResetToBeginning();
                    tw.PlayForward();
                }
            }

        }

        /// <summary>
        /// Adds new TweenPosition components on every call and slides both panels in over 0.2
        /// seconds on a straight 0-to-1 curve; the containers move from x 192 to 37 and from x 155
        /// to 0.
        /// </summary>
        public void DongHua()
        {
            if (mState == UIModulesState.open)
            {
                TweenPosition tr = mNonPersistenLogicMember.FeiContainer.gameObject.AddComponent<TweenPosition>();
                tr.from = new Vector3(192, 27, 0);
                tr.to = new Vector3(37, 27, 0);
                tr.duration = 0.2f;
                Keyframe[] keys = new Keyframe[2];
                keys[0] = new Keyframe(0.0f, 0.0f, 0.0f, 0.0f);
                keys[1] = new Keyframe(1.0f, 1.0f, 0.0f, 0.0f);
                tr.animationCurve = new AnimationCurve(keys);

                TweenPosition tr1 = mNonPersistenLogicMember.WuJiang.gameObject.AddComponent<TweenPosition>();
                tr1.from = new Vector3(155, 0, 0);
                tr1.to = new Vector3(0, 0, 0);
                tr1.duration = 0.2f;
                Keyframe[] keys1 = new Keyframe[2];
                keys1[0] = new Keyframe(0.0f, 0.0f, 0.0f, 0.0f);
                keys1[1] = new Keyframe(1.0f, 1.0f, 0.0f, 0.0f);
                tr1.animationCurve = new AnimationCurve(keys1);
            }
        }
        
        /// <summary>
        /// true starts the battle by enabling energy particles, sliding in the panels and running
        /// the countdown; false freezes the listed monsters, pauses the countdown and closes this
        /// HUD and the map UI.
        /// </summary>
        public void BeginBattle(bool begin)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (begin)
            {
                for (int i = 0; i < this.mNonPersistenLogicMember.mBattleWuJiangUI.Length; ++i)
                {
                    this.mNonPersistenLogicMember.mBattleWuJiangUI[i].mIsCanShowEnergyParticle = true;
                }
                this.DongHua();
                this.mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Normal;
            }
            else
            {
                // Monster AI is disabled before Close, because Close discards the lists that hold
                // these monsters.
                for (int i = 0; i < mNonPersistenLogicMember.OneMonster.Count; ++i)
                {
                    mNonPersistenLogicMember.OneMonster[i].GetAI().Enable = false;
                }
                for (int i = 0; i < mNonPersistenLogicMember.TwoMonster.Count; ++i)
                {
                    mNonPersistenLogicMember.TwoMonster[i].GetAI().Enable = false;
                }
                this.mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Pause;
                // Close nulls the holder, so nothing after this line may touch
                // mNonPersistenLogicMember.
                Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Close();
            }
        }
        /// <summary>
        /// Does nothing unless open; updates and events are stopped before the holder is destroyed
        /// so no callback runs against a null holder.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Side One shows pow2 against the maximum for mOneBoSu and side Two shows pow1 against the
        /// maximum for mTwoBoSu. For example, pow2 = 30 with a maximum of 100 gives the label
        /// "30/100" and a slider value of 0.3; a maximum of 0 gives a non-finite slider value from
        /// the float division.
        /// </summary>
        public void RefreshXiGuInfo()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            int onexgmax = XiaGuXianFengCfg.GetSingleton().GetMaxNengLiang(mNonPersistenLogicMember.mOneBoSu);

            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mOneJinDuLabel).text = mNonPersistenLogicMember.mXiaGuInfo.pow2.ToString() + "/" + onexgmax;
            CommonUtils.GetComponent<UISlider>(mUI2DBase, mOneJinDuValue).value = (float)mNonPersistenLogicMember.mXiaGuInfo.pow2 / (float)onexgmax;

            // Both sides look up the same current monster name, so both icons always show the same
            // monster.
            string oneMonset = XiaGuXianFengCfg.GetSingleton().GetCurMonsterName();
            MonsterPropertyCfg info1 = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(oneMonset, true);
            CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(this.mUI2DBase.GameObject.transform, mOneIcon), info1.SmallHeadIconAtlasName, info1.SmallHeadIconSpriteNmae);

            int twoxgmax = XiaGuXianFengCfg.GetSingleton().GetMaxNengLiang(mNonPersistenLogicMember.mTwoBoSu);

            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTwoJinDuLabel).text = mNonPersistenLogicMember.mXiaGuInfo.pow1.ToString() + "/" + twoxgmax;
            CommonUtils.GetComponent<UISlider>(mUI2DBase, mTwoJinDuValue).value = (float)mNonPersistenLogicMember.mXiaGuInfo.pow1 / (float)twoxgmax;

            string TwoMonset = XiaGuXianFengCfg.GetSingleton().GetCurMonsterName();
            MonsterPropertyCfg info2 = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(TwoMonset, true);
            CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(this.mUI2DBase.GameObject.transform, mTwoIcon), info2.SmallHeadIconAtlasName, info2.SmallHeadIconSpriteNmae);
        }

        /// <summary>
        /// Team 1 goes to side One and every other team id goes to side Two; adding the same
        /// monster twice is not checked, so it would appear twice in the count.
        /// </summary>
        public void AddMonster(int teamid, Monster monster)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (teamid == 1)
            {
                mNonPersistenLogicMember.OneMonster.Add(monster);
                mNonPersistenLogicMember.OneHaveMonster = true;
            }
            else
            {
                mNonPersistenLogicMember.TwoMonster.Add(monster);
                mNonPersistenLogicMember.TwoHaveMonster = true;
            }
        }

        /// <summary>
        /// Removes the first entry with a matching server GUID from each list; the side's flag is
        /// cleared only when the removed entry was its last one. It reads the holder without a
        /// state check, so it must only be called while open.
        /// </summary>
        public void DeleteMonster(Monster monster)
        {
            for (int i = 0; i < mNonPersistenLogicMember.OneMonster.Count; ++i)
            {
                if (monster.GuidFromServer == mNonPersistenLogicMember.OneMonster[i].GuidFromServer)
                {
                    if (mNonPersistenLogicMember.OneMonster.Count == 1)
                    {
                        mNonPersistenLogicMember.OneHaveMonster = false;
                    }
                    mNonPersistenLogicMember.OneMonster.RemoveAt(i);
                    break;
                }
            }
            for (int i = 0; i < mNonPersistenLogicMember.TwoMonster.Count; ++i)
            {
                if (monster.GuidFromServer == mNonPersistenLogicMember.TwoMonster[i].GuidFromServer)
                {
                    if (mNonPersistenLogicMember.TwoMonster.Count == 1)
                    {
                        mNonPersistenLogicMember.TwoHaveMonster = false;
                    }
                    mNonPersistenLogicMember.TwoMonster.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Looks up killer and victim by fighter GUID, shows the killer's head on the left and the
        /// victim's on the right, and picks the frame sprites by whether the killer is on the main
        /// player's team. The popup is shown only when both are generals with ResId below 1000; the
        /// defaults of 1 apply only when a unit is missing or is not a general, and that case is
        /// filtered out anyway.
        /// </summary>
        public void PlayKill(MsgKillInfo info)
        {
			Dictionary<int, Unit> list = Singleton<UnitManager>.GetSingleton().unitListByFighterGuid;
			Unit killer=null;
			uint killerID=1;
			UNIT_TEAM kteam = UNIT_TEAM.NONE;
			// TryGetValue leaves killer null when the GUID is unknown, which the check below
			// rejects.
			bool flag=list.TryGetValue(info.killerguid, out killer);
			if (flag && killer.GetType() == UnitType.UT_WuJiang)
			{
				killerID = (killer as WuJiang).ResId;
				kteam = killer.mTeam;
			}

			Unit death = null;
			uint deathID = 1;
			flag=list.TryGetValue(info.deaderguid, out death);
			if (flag && death.GetType() == UnitType.UT_WuJiang)
			{
				deathID = (death as WuJiang).ResId;
			}
            if (killer != null && death != null
                && killer.GetType() == UnitType.UT_WuJiang && death.GetType() == UnitType.UT_WuJiang
                && killerID < 1000 && deathID < 1000)
            {
			    WuJiangPropertyCfg info1=WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(killerID);
			    WuJiangPropertyCfg info2=WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(deathID);
			    CommonUtils.SetIcon(mNonPersistenLogicMember.KillTXLeft, info1.uSmallHeadAtalsName, info1.uSmallHeadSpriteName);
                CommonUtils.SetIcon(mNonPersistenLogicMember.KillTXRight,info2.uSmallHeadAtalsName,info2.uSmallHeadSpriteName);
			    if (kteam == UNIT_TEAM.MAINPLAYER_TEAM)
			    {    
                    CommonUtils.SetIcon(mNonPersistenLogicMember.KillDKLeft, "JS_di1");
                    CommonUtils.SetIcon(mNonPersistenLogicMember.KillDKRight, "JS_di2");
			    }
			    else
			    {
                    CommonUtils.SetIcon(mNonPersistenLogicMember.KillDKLeft, "JS_di2");
                    CommonUtils.SetIcon(mNonPersistenLogicMember.KillDKRight, "JS_di1");
			    }
			    // Moves the popup back to its start position and restarts the alpha and scale
			    // tweens so every kill replays the full animation.
			    mNonPersistenLogicMember.KillUI.localPosition=new Vector3(0,181,0);
			    TweenAlpha te0 = mNonPersistenLogicMember.KillUI.GetComponent<TweenAlpha>();
			    te0.ResetToBeginning();
			    te0.PlayForward();
			    TweenScale te1 = mNonPersistenLogicMember.KillUI.GetComponent<TweenScale>();
			    te1.ResetToBeginning();
			    te1.PlayForward();
            }
        }
        /// <summary>
        /// Ignores every event while not open and returns false for every event, including those it
        /// handles.
        /// </summary>
        bool OnEvent(Event evt)
        {
            if (mState != UIModulesState.open)
            {
                return false;
            }
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
			case EEventName.EN_BATTLEKILLINFO:
				MsgKillInfo kinfo = evt.GetParam("info") as MsgKillInfo;
				PlayKill(kinfo);
				break;
			case EEventName.EN_REFRESH_DUOQI_INFO:
				mNonPersistenLogicMember.assistCount++;
				RefreshKDAInfo();
				break;
            // A boss refresh for team 1 advances side One's wave and any other team advances side
            // Two's, which changes the maximum shown by RefreshXiGuInfo.
            case EEventName.EN_REFRESH_XIAGUBOOS:
                CCMsgXiaGuBoss tb=evt.GetParam("info") as CCMsgXiaGuBoss;
                if (tb.teamid == 1)
                {
                    mNonPersistenLogicMember.mOneBoSu++;
                    
                }
                else
                {
                    mNonPersistenLogicMember.mTwoBoSu++;
                    
                }
                RefreshXiGuInfo();
                break;
            // The bar glow restarts when the main team's own energy rises: team 0 watches pow1 and
            // team 1 watches pow2. For example, a team-1 player whose previous pow2 was 10 and who
            // now receives 15 sees the effect again; on the first message any value above 0
            // triggers it.
            case EEventName.EN_UPDATE_XIAGUINFO:
                int mainPlayerTeam = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)BATTLE_TYPE.BATTLE_STYLE_XIAGUXIANFENG].mTeamID;
                CCMsgXiaGuInfo tb1 = evt.GetParam("info") as CCMsgXiaGuInfo;
                if (mNonPersistenLogicMember.mOldXiaGuInfo == null)
                {
                    if (tb1.pow1 > 0 && mainPlayerTeam == 0)
                    {
                        MyAddCoreEffect();
                    }
                    if (tb1.pow2 > 0 && mainPlayerTeam == 1)
                    {
                        MyAddCoreEffect();
                    }
                }
                else
                {
                    if (tb1.pow1 > mNonPersistenLogicMember.mOldXiaGuInfo.pow1 && mainPlayerTeam == 0)
                    {
                        MyAddCoreEffect();
                    }
                    if (tb1.pow2 > mNonPersistenLogicMember.mOldXiaGuInfo.pow2 && mainPlayerTeam == 1)
                    {
                        MyAddCoreEffect();
                    }
                }
                // The previous current message becomes the old one before the new message is
                // stored, so the next comparison is always against the last message applied.
                mNonPersistenLogicMember.mOldXiaGuInfo = mNonPersistenLogicMember.mXiaGuInfo;
                mNonPersistenLogicMember.mXiaGuInfo = tb1;
                RefreshXiGuInfo();

                break;
            case EEventName.EN_BEKILL_INFO:
                CCMsgKIllerInfo info = evt.GetParam("info") as CCMsgKIllerInfo;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorDieUI>().RefreshKillName(info);
                break;
            case EEventName.EN_WUJIANG_DIED:
                // Summoned units are ignored; of the rest, the main general's death counts a death
                // and opens the revive UI, and any unit on another team plays the flying energy
                // effect from where it died.
                Unit deathUnit = evt.GetParam("DeathUnit") as Player;
                if (!deathUnit.mIsSummon)
                {
                    if (deathUnit.mGuidFromServer == mNonPersistenLogicMember.wjs[0].mGuidFromServer)
                    {
                        mNonPersistenLogicMember.deathCount++;
                        RefreshKDAInfo();
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().Open(mNonPersistenLogicMember.wjs[0], 2);
                    }
                    // AddEffect is passed the main player's own team id, so for this path its team
                    // check always passes and the effect flies toward the main team's bar.
                    if (deathUnit.mTeam != mNonPersistenLogicMember.wjs[0].mTeam)
                    {
                        int team = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)BATTLE_TYPE.BATTLE_STYLE_XIAGUXIANFENG].mTeamID;
                        AddEffect(deathUnit.GetPosition(), team);
                    }
                }
                break;
            case EEventName.EN_PICK_SCENE_POS:
                break;
            case EEventName.EN_CAN_FIGHT:
                break;
            default :
                break;
            }
            return false;
        }
        /// <summary>
        /// Passes each general to its panel again so changed data is shown; wjs must still have an
        /// entry for every panel index.
        /// </summary>
        public void RefreshWuJiang()
        {
            if (UIModulesState.open == mState)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; ++i)
                {
                    this.mNonPersistenLogicMember.mBattleWuJiangUI[i].RefreshWJ(this.mNonPersistenLogicMember.wjs[i]);
                }
            }

        }
        /// <summary>
        /// Seconds since the last latency refresh.
        /// </summary>
        float control = 0;
        /// <summary>
        /// Only runs between RegistUpdate in Open and UnRegistUpdate in Close, because the holder
        /// is dereferenced without a check.
        /// </summary>
        public override void Update(float deltaTime)
        {
            mNonPersistenLogicMember.Update(deltaTime);
            // Accumulates Time.deltaTime instead of the deltaTime parameter.
            control += Time.deltaTime;
            // Every two seconds the latency is redrawn and the timer is reset to zero, which drops
            // any overshoot past two seconds.
            if (control >= 2.0f)
            {
                updateDelay();
                control = 0;
            }
            if (mNonPersistenLogicMember.OneHaveMonster)
            {
                if (mNonPersistenLogicMember.OneMonster.Count > 0)
                {
                    // The HP bar shows the first monster's current HP as a fraction of its
                    // maximum, for example 300 of 1200 gives a fill of 0.25, and the count label
                    // shows the list size as "x2".
                    float zhanbi = mNonPersistenLogicMember.OneMonster[0].Attribute.mCurHp * 1.0f / mNonPersistenLogicMember.OneMonster[0].Attribute.mMaxHp;
                    mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mOneHP).fillAmount = zhanbi;
                    CommonUtils.BrightGreyIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mOneIcon), mNonPersistenLogicMember.OneHaveMonster);
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mOneCount).text = "x" + mNonPersistenLogicMember.OneMonster.Count;
                }
            }
            if (mNonPersistenLogicMember.TwoHaveMonster)
            {
                if (mNonPersistenLogicMember.TwoMonster.Count > 0)
                {
                    float zhanbi = mNonPersistenLogicMember.TwoMonster[0].Attribute.mCurHp * 1.0f / mNonPersistenLogicMember.TwoMonster[0].Attribute.mMaxHp;
                    mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTwoHP).fillAmount = zhanbi;
                    CommonUtils.BrightGreyIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTwoIcon), mNonPersistenLogicMember.TwoHaveMonster);
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTwoCount).text = "x" + mNonPersistenLogicMember.TwoMonster.Count;
                }
            }
            // A side with no monster shows an empty bar, a greyed icon and a blank count.
            if (!mNonPersistenLogicMember.OneHaveMonster)
            {
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mOneHP).fillAmount = 0;
                CommonUtils.BrightGreyIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mOneIcon), mNonPersistenLogicMember.OneHaveMonster);
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mOneCount).text = "";
            }

            if (!mNonPersistenLogicMember.TwoHaveMonster)
            {
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTwoHP).fillAmount = 0;
                CommonUtils.BrightGreyIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTwoIcon), mNonPersistenLogicMember.TwoHaveMonster);
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTwoCount).text = "";
            }
        }
        #endregion
    }
}
