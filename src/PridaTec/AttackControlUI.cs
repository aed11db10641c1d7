/*
 * Drives the battle attack controls: a normal-attack widget and two skill buttons, each bound to
 * one unit and found by child name under the current root, plus target-switch objects found beside
 * that root. The constructor wires the controls for the starting mode. Update forwards each frame
 * to every control that exists, and Refresh rebinds them all to another unit. SwitchDisplayMode
 * tears the controls down, swaps the root to the sibling named mAuto or mHand, rebuilds them for
 * the battle controller's main unit and fades the new root in. Four show/hide events toggle two
 * flags, and Destory must be called to unregister them.
 */
using UnityEngine;

namespace PridaTec
{
    public class AttackControlUI : SubBaseUI
    {
                /// <summary>
                /// Child names looked up under the root or its parent; mAuto and mHand name the two
                /// sibling roots that SwitchDisplayMode switches between.
                /// </summary>
                private string mAuto = "Auto";
                private string mHand = "Hand";
                private string mNormalAttack = "NormalAttack";
                private string mSkillA = "SkillA";
                private string mSkillB = "SkillB";
        private string mChangeTargetYX = "QieHuanYingXiong";
        private string mChangeTargetGW = "QieHuanGuaiWu";

                /// <summary>
                /// Null when the root has no child named mNormalAttack, and in auto mode after
                /// SwitchDisplayMode; Update, Refresh and Destory all check for that.
                /// </summary>
                public NormalAttackUI mNormalAttackUI;
                private SkillButtonUI mSkillAButtonUI;
                private SkillButtonUI mSkillBButtonUI;

                /// <summary>
                /// Current mode; the skill buttons accept clicks only while this is false.
                /// </summary>
                private bool mAutoBattle;

                private SkillTipsUI mSkillTipsUI;
        
        /// <summary>
        /// Start from CommonUtils.ReachCondition with 100 and 102, and afterwards follow the show
        /// and hide events handled in OnEvent.
        /// </summary>
        private bool showFollow;
        private bool showSwitch;

        /// <summary>
        /// Set only for the battle kinds matched in the constructor and null otherwise, which is
        /// why SwitchDisplayMode checks them before toggling.
        /// </summary>
        private UnityEngine.Transform mYX;
        private UnityEngine.Transform mGW;
        private EventReceiver mEventReceiver;
        public AttackControlUI(BaseUI baseUI, UnityEngine.GameObject root, WuJiang[] wujiangs, bool auto, SkillTipsUI skillTipsUI = null)
            :
            base(baseUI, root)
        {
            // These four registrations are undone only in Destory.
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_HIDE_Follow);
            mEventReceiver.RegisterEvent(EEventName.EN_SHOW_Follow);
            mEventReceiver.RegisterEvent(EEventName.EN_HIDE_SwitchMain);
            mEventReceiver.RegisterEvent(EEventName.EN_SHOW_SwitchMain);

            showFollow = CommonUtils.ReachCondition(100, true);
            showSwitch = CommonUtils.ReachCondition(102, true);
            
            mSkillTipsUI = skillTipsUI;
            if (root.GetComponent<UIWidget>() != null)
            {
                root.GetComponent<UIWidget>().alpha = 1;
            }
            mAutoBattle = auto;
            // The normal attack child is optional, but every control binds to wujiangs[0], so the
            // array must hold at least one unit.
            if (root.transform.FindChild(mNormalAttack))
            {
                mNormalAttackUI = new NormalAttackUI(baseUI, root.transform.FindChild(mNormalAttack).gameObject, wujiangs[0]);
            }

            // Unlike the normal attack, the skill children are not checked: a missing SkillA or
            // SkillB child throws when .gameObject is read.
            mSkillAButtonUI = new SkillButtonUI(baseUI, root.transform.FindChild(mSkillA).gameObject, wujiangs[0], EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA, skillTipsUI);
            mSkillBButtonUI = new SkillButtonUI(baseUI, root.transform.FindChild(mSkillB).gameObject, wujiangs[0], EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB, skillTipsUI);
            mSkillAButtonUI.CanOnClick = !mAutoBattle;
            mSkillBButtonUI.CanOnClick = !mAutoBattle;

            // The target-switch objects are siblings of the root and are shown only in manual
            // mode. YWBattle uses both; PVEBattle uses only mGW and only when the current region
            // passes IsRT_TEAMFB.
            if (baseUI.mUI2DBase.LogicUIName == "YWBattle")
            {
                mYX = mRoot.transform.parent.FindChild(mChangeTargetYX);
                mGW = mRoot.transform.parent.FindChild(mChangeTargetGW);
                mGW.gameObject.SetActive(!mAutoBattle);
                mYX.gameObject.SetActive(!mAutoBattle);
            }
            else if (baseUI.mUI2DBase.LogicUIName == "PVEBattle" && Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)PlayState.regionResId))
            {
                mGW = mRoot.transform.parent.FindChild(mChangeTargetGW);
                mGW.gameObject.SetActive(!mAutoBattle);
            }
        }

        /// <summary>
        /// Only updates the two flags, and returns true for every event.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_HIDE_Follow:
                    showFollow = false;
                    break;
                case EEventName.EN_SHOW_Follow:
                    showFollow = true;
                    break;
                case EEventName.EN_HIDE_SwitchMain:
                    showSwitch = false;
                    break;
                case EEventName.EN_SHOW_SwitchMain:
                    showSwitch = true;
                    break;
            }
            return true;
        }
        
        /// <summary>
        /// Destroys each control and nulls it, so a second call skips them.
        /// </summary>
        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_HIDE_Follow);
            mEventReceiver.UnregisterEvent(EEventName.EN_SHOW_Follow);
            mEventReceiver.UnregisterEvent(EEventName.EN_HIDE_SwitchMain);
            mEventReceiver.UnregisterEvent(EEventName.EN_SHOW_SwitchMain);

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
        }

        public void Refresh(WuJiang wj)
        {
            if (mNormalAttackUI != null)
            {
                mNormalAttackUI.ChangeWuJiang(wj);
            }
            mSkillAButtonUI.ChangeWuJiang(wj, EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA,false);
            mSkillBButtonUI.ChangeWuJiang(wj, EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB,false);
        }

        public void Update()
        {
            if (mNormalAttackUI != null)
            {
                mNormalAttackUI.Update();
            }

            if (mSkillAButtonUI != null)
            {
                mSkillAButtonUI.Update();
            }

            if (mSkillBButtonUI != null)
            {
                mSkillBButtonUI.Update();
            }
        }
        /// <summary>
        /// Rebuilds the controls for a new mode and does nothing if the mode is unchanged. This
        /// avoids destroying and recreating the buttons on repeated calls.
        /// </summary>
        public void SwitchDisplayMode(bool autoBattle)
        {
            if (this.mAutoBattle == autoBattle)
                return;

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


            // The current game state must be a PlayState; otherwise the cast yields null and
            // reading BattleController throws.
            BaseController bc = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController;
            this.mAutoBattle = autoBattle;
            // The old root is hidden before mRoot is replaced by its sibling. Example: going from
            // false to true hides "Hand" and shows "Auto", and the target-switch objects are
            // hidden.
            mRoot.SetActive(false);
            if (autoBattle)
            {
                mRoot = mRoot.transform.parent.FindChild(mAuto).gameObject;

                if (mGW != null)
                { mGW.gameObject.SetActive(false); }
                if (mYX != null)
                { mYX.gameObject.SetActive(false); }
            }
            else
            {
                // Only manual mode recreates the normal attack widget, so after a switch to auto
                // mNormalAttackUI stays null until the next switch back.
                mRoot = mRoot.transform.parent.FindChild(mHand).gameObject;

                mNormalAttackUI = new NormalAttackUI(mBaseUI, mRoot.transform.FindChild(mNormalAttack).gameObject,
                    bc.myWuJiang[bc.MainCommandIndex]);

                if (mGW != null)
                { mGW.gameObject.SetActive(true); }
                if (mYX != null)
                { mYX.gameObject.SetActive(true); }
            }
            mRoot.SetActive(true);
            // Both modes rebuild the skill buttons on the new root for the main unit,
            // myWuJiang[MainCommandIndex]. Clicks are disabled again when in auto mode.
            mSkillAButtonUI = new SkillButtonUI(this.mBaseUI, mRoot.transform.FindChild(mSkillA).gameObject, bc.myWuJiang[bc.MainCommandIndex], EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA, this.mSkillTipsUI);
            mSkillBButtonUI = new SkillButtonUI(this.mBaseUI, mRoot.transform.FindChild(mSkillB).gameObject, bc.myWuJiang[bc.MainCommandIndex], EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB,
                    this.mSkillTipsUI);
            mSkillAButtonUI.CanOnClick = !mAutoBattle;
            mSkillBButtonUI.CanOnClick = !mAutoBattle;

            // Restarts the fade-in from its first frame, so the new root must carry a TweenAlpha
            // component.
            mRoot.GetComponent<TweenAlpha>().enabled = true;
            mRoot.GetComponent<TweenAlpha>().ResetToBeginning();
            mRoot.GetComponent<TweenAlpha>().PlayForward();
        }
    }
}
