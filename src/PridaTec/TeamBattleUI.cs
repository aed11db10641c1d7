/*
 * Runs the team battle HUD. Open builds each sub-widget onto its child node of the panel, starting
 * the countdown paused and setting the battle mode from the main player's auto-battle flag. It
 * also opens IndicateUI and the chat button module alongside the HUD. All per-opening widgets live
 * in NonPersistenLogicMember, which Update ticks every frame and Close destroys. The EN_CAN_FIGHT
 * event starts the countdown running. Update and the event are registered only between Open and
 * Close, so the widgets exist whenever either runs.
 */
using System;
using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// 战斗界面
    /// </summary>
    public class TeamBattleUI : BaseUI
    {
        #region Module members defines

        /// <summary>
        /// Owns every widget made for one opening; none of it survives Close.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public WuJiang mWj = null;
            public PauseBtn mPauseBtn = null;
            public SwitchBattleModeUIWithAutoSkill mSwitchBattleModelUI = null;
            public BattleCountDownUI mCountDownUI = null;
            public NormalAttackUI mNormalAttackUI = null;
            public SkillButtonUI mSkillAButtonUI = null;
            public SkillButtonUI mSkillBButtonUI = null;
            public BattleWuJiangUI mBattleWuJiangUI = null;
            public FeiContainerUI mFeiContainerUI = null;
            public WillDeadPrompt mWillDeadPrompt = null;
            public GoodHPUI mGoodHPUI = null;
            public TeamWuJiangUI[] mTeamWuJiangUIs = null;
            /// <summary>
            /// Each widget is destroyed and cleared only if it was created. The team array keeps
            /// its length, but its entries are set to null.
            /// </summary>
            public void Destory()
            {
                if (mPauseBtn != null)
                {
                    mPauseBtn.Destory();
                    mPauseBtn = null;
                }
                if (mSwitchBattleModelUI != null)
                {
                    mSwitchBattleModelUI.Destory();
                    mSwitchBattleModelUI = null;
                }
                if (mCountDownUI != null)
                {
                    mCountDownUI.Destory();
                    mCountDownUI = null;
                }
                if (mNormalAttackUI != null)
                {
                    mNormalAttackUI.Destory();
                    mNormalAttackUI = null;
                }
                if (mSkillAButtonUI != null)
                {
                    mSkillAButtonUI.Destory();
                    mSkillAButtonUI = null;
                }
                if (mSkillBButtonUI != null)
                {
                    mSkillBButtonUI.Destory();
                    mSkillBButtonUI = null;
                }
                if (mBattleWuJiangUI != null)
                {
                    mBattleWuJiangUI.Destory();
                    mBattleWuJiangUI = null;
                }
                if (mFeiContainerUI != null)
                {
                    mFeiContainerUI.Destory();
                    mFeiContainerUI = null;
                }
                if (mWillDeadPrompt != null)
                {
                    mWillDeadPrompt.Destory();
                    mWillDeadPrompt = null;
                }
                if (mGoodHPUI != null)
                {
                    mGoodHPUI.Destory();
                    mGoodHPUI = null;
                }
                if (mTeamWuJiangUIs != null)
                {
                    for (int i = 0; i < mTeamWuJiangUIs.Length; ++i)
                    {
                        if (mTeamWuJiangUIs[i] != null)
                        {
                            mTeamWuJiangUIs[i].Destory();
                            mTeamWuJiangUIs[i] = null;
                        }
                    }
                }

                mWj = null;
            }
            /// <summary>
            /// Called once per frame through TeamBattleUI.Update. The pause button and the mode
            /// switch are not ticked here. The other single widgets are called without null checks,
            /// so Open must have created them all.
            /// </summary>
            public void Update()
            {
                mCountDownUI.Update(true);
                mNormalAttackUI.Update();
                mSkillAButtonUI.Update();
                mSkillBButtonUI.Update();
                mBattleWuJiangUI.Update();
                mFeiContainerUI.Update();
                mWillDeadPrompt.Update();
                mGoodHPUI.Update();

                // Team slots are checked for null one by one.
                for (int i = 0; i < mTeamWuJiangUIs.Length;++i)
                {
                    if (mTeamWuJiangUIs[i] != null)
                    {
                        mTeamWuJiangUIs[i].Update();
                    }
                }
            }
        }

        private class PersistenLogicMember
        {
            public PersistenLogicMember()
            {
            }
        }



        #endregion

        #region Module methods defines

        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
        }
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
        }
        private void RegistPersistenEvent()
        {
        }
        private void UnRegistPersistenEvent()
        {
        }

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
        /// wj drives the player's own widgets. teamWuJiangs and mPlayers are read in parallel by
        /// index for the team slots. guanKaID picks the stage config whose time sets the countdown.
        /// </summary>
        public void Open(WuJiang wj, List<WuJiang> teamWuJiangs, List<MatchPlayer> mPlayers, uint guanKaID)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);

            mNonPersistenLogicMember.mWj = wj;
            mNonPersistenLogicMember.mPauseBtn = new PauseBtn(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPause).gameObject);

            // The mode switch starts Automatic when the main player's AutoBattleEnable is set, and
            // Manual otherwise.
            mNonPersistenLogicMember.mSwitchBattleModelUI = new SwitchBattleModeUIWithAutoSkill(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAuto).gameObject, PlayState.mainPlayer.mCompleteMember.AutoBattleEnable ? SwitchBattleModeUIWithAutoSkill.BattleModel.Automatic : SwitchBattleModeUIWithAutoSkill.BattleModel.Manual);
            // The countdown starts paused with the stage's mGuanKaTime. OnEvent sets it to Normal
            // when EN_CAN_FIGHT arrives.
            mNonPersistenLogicMember.mCountDownUI = new BattleCountDownUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCountDown).gameObject, BattleCountDownUI.CountDownState.Pause, Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(guanKaID).mGuanKaTime);
            mNonPersistenLogicMember.mNormalAttackUI = new NormalAttackUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNormalAttack).gameObject, mNonPersistenLogicMember.mWj);
            mNonPersistenLogicMember.mSkillAButtonUI = new SkillButtonUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSkillA).gameObject, mNonPersistenLogicMember.mWj, EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA);
            mNonPersistenLogicMember.mSkillBButtonUI = new SkillButtonUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSkillB).gameObject, mNonPersistenLogicMember.mWj, EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB);
            // The player's own unit fills slot 0, giving the node path RightCenter/WuJiang/0.
            mNonPersistenLogicMember.mBattleWuJiangUI = new BattleWuJiangUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mWuJiangUI, 0)).gameObject, mNonPersistenLogicMember.mWj, 1, true);
            mNonPersistenLogicMember.mFeiContainerUI = new FeiContainerUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFeiContainerName).gameObject);
            // These two widgets get no child node. They receive only the module and, for the first
            // one, the hero.
            mNonPersistenLogicMember.mWillDeadPrompt = new WillDeadPrompt(this, null, mNonPersistenLogicMember.mWj);
            mNonPersistenLogicMember.mGoodHPUI = new GoodHPUI(this, null);

            // At most two team slots are built. For example, 3 teammates give 2 widgets at
            // RightUp/DuiYuan/0 and RightUp/DuiYuan/1, 1 teammate gives one widget, and none gives
            // an empty array. mPlayers must have at least as many entries as the slots built.
            int minSize = Mathf.Min(2, teamWuJiangs.Count);
            mNonPersistenLogicMember.mTeamWuJiangUIs = new TeamWuJiangUI[minSize];
            for (int i = 0; i < minSize;++i )
            {
                mNonPersistenLogicMember.mTeamWuJiangUIs[i] = new TeamWuJiangUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mTeamWuJiangUIName, i)).gameObject, teamWuJiangs[i], mPlayers[i]);
            }
            // The state turns open only after every widget exists, and Update and the event are
            // registered after that, so neither sees a half-built HUD.
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            RegistUpdate();
            RegistNonPersistenEvent();

            // These two modules are opened together with the HUD. Close shuts IndicateUI.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<IndicateUI>().Open();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().Open(UINodeTpye.ZhanChang);
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<IndicateUI>().Close();

                UnRegistUpdate();
                UnRegistNonPersistenEvent();

                // Update is unregistered before the widgets are destroyed, so no frame ticks a
                // cleared widget.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        private bool OnEvent(Event evt)
        {
            // The per-opening widgets exist only while the HUD is open, so events that arrive at
            // other times are ignored.
            if (mState != UIModulesState.open)
            {
                return false;
            }
            EEventName _eventName = evt.GetName();
            if (_eventName == EEventName.EN_CAN_FIGHT)
            {
                mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Normal;
            }
            return false;
        }

        public override void Update(float deltaTime)
        {
            // Runs only between Open and Close, while the per-opening state is set.
            mNonPersistenLogicMember.Update();
        }

        #endregion

        #region Module memers

        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;
        private EventReceiver mEventReceiver = null;

        private string mUIName = "TEAMBattle";
        #region UI item
        private string mPause = "LeftUp/PauseBtn";//UIButton
        private string mAuto = "LeftUp/SwitchBattleModel";
        private string mCountDown = "LeftUp/CountDown";
        private string mNormalAttack = "RightDown/NormalAttack";
        private string mSkillA = "RightDown/SkillA";
        private string mSkillB = "RightDown/SkillB";
        /// <summary>
        /// In these patterns, {0} takes the slot index.
        /// </summary>
        private string mWuJiangUI = "RightCenter/WuJiang/{0}";
        private string mFeiContainerName = "RightCenter/FeiContainer";
        private string mTeamWuJiangUIName = "RightUp/DuiYuan/{0}";
        #endregion

        #endregion
    }
}
