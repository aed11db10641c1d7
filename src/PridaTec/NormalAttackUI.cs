/*
 * Drives the normal-attack button for one WuJiang. Holding the button issues EN_INPUT_ATTACK_CMD
 * with the normal skill index: once on press if the skill is ready, then on every Update frame
 * while the press flag stays set and UICamera.isOverUI is true. mNormalSkillButtonPress is the
 * shared state; the press callback sets it, and click, guide close, pause and battle finish clear
 * it. Battle finish also disables the collider and sets mFinish, which stops Update for good.
 * Destory undoes the five event registrations made in the constructor.
 */
using UnityEngine;
using System;
using NetProto;

namespace PridaTec
{
    public class NormalAttackUI : SubBaseUI
    {
        /// <summary>
        /// wujiang must be non-null because its normal skill is read here; the button is bound at
        /// index 1 with click and press handlers, and the returned binding gets a scale style of
        /// 0.01 and 1.1 on each axis.
        /// </summary>
        public NormalAttackUI(BaseUI baseUI, GameObject root, WuJiang wujiang)
            : base(baseUI, root)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.RegisterEvent(EEventName.EN_GUIDE_UI_CLOSE);
            mEventReceiver.RegisterEvent(EEventName.EN_NORMALATTACK_HIDE);
            mEventReceiver.RegisterEvent(EEventName.EN_NORMALATTACK_SHOW);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Pause);

            mWuJiang = wujiang;
            mNormalSkillButtonPress = false;
            mNormalSkillCD = mWuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL);

            UIButtonDelayMgr.GetSingleton().Bind(mBaseUI, root, 1,
                                                 new UIEventListener.VoidDelegate[]
                { ButtonOnClick },
                                                 new UIEventListener.BoolDelegate[]
                { ButtonOnPress },
                                                 null).mScaleTypeStyle = new object[] { 0.01f, new Vector3(1.1f, 1.1f, 1.1f) };
        }

        /// <summary>
        /// Unregisters exactly the events the constructor registered, so the two lists must be
        /// changed together when an event is added or removed.
        /// </summary>
        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.UnregisterEvent(EEventName.EN_GUIDE_UI_CLOSE);
            mEventReceiver.UnregisterEvent(EEventName.EN_NORMALATTACK_HIDE);
            mEventReceiver.UnregisterEvent(EEventName.EN_NORMALATTACK_SHOW);
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Pause);
            mEventReceiver = null;
            mWuJiang = null;
            mNormalSkillCD = null;

            base.Destory();
        }

        /// <summary>
        /// Swaps the unit whose normal skill is checked on press; event registrations and the
        /// button binding stay as they are, and wujiang must not be null.
        /// </summary>
        public void ChangeWuJiang(WuJiang wujiang)
        {
            mWuJiang = wujiang;
            mNormalSkillCD = mWuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL);
        }

        public void Update()
        {
            if (mFinish) return;

            // There is no IsReady check here, so once a press is held the command is posted every
            // frame, including while the skill is cooling down.
            if (mNormalSkillButtonPress && UICamera.isOverUI)
            {
                Event sendEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_INPUT_ATTACK_CMD);
                sendEvent.AddParam("localSkillIndex", EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL);
                EventManager.GetSingleton().PostEvent(sendEvent);
            }
        }

        private void ButtonOnPress(GameObject obj, bool state)
        {
            // Stored before the readiness check: a press during cooldown sends nothing now, but
            // the held flag still feeds Update.
            mNormalSkillButtonPress = state;
            if (mNormalSkillCD == null || !mNormalSkillCD.IsReady)
                return;

            if (mNormalSkillButtonPress)
            {
                Event sendEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_INPUT_ATTACK_CMD);
                sendEvent.AddParam("localSkillIndex", EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL);
                EventManager.GetSingleton().SendEvent(sendEvent);
            }
        }

        private void ButtonOnClick(GameObject obj)
        {
            mNormalSkillButtonPress = false;
        }


        private bool OnEvent(Event evt)
        {
            EEventName eventname = evt.GetName();
            switch (eventname)
            {
                case EEventName.EN_Battle_Finsh:
                    {
                        mNormalSkillButtonPress = false;
                        // Looks the collider up through mUI2DBase from the root transform, unlike
                        // Grey, which reads it straight off mRoot.
                        BoxCollider boxCollider = mBaseUI.mUI2DBase.GetComponent<BoxCollider>(mRoot.transform);
                        if (null != boxCollider)
                            boxCollider.enabled = false;
                        mFinish = true;
                    }
                    break;
                case EEventName.EN_GUIDE_UI_CLOSE:
                    {
                        mNormalSkillButtonPress = false;
                    }
                    break;
                case EEventName.EN_NORMALATTACK_HIDE:
                    {
                        mRoot.SetActive(false);
                    }
                    break;
                case EEventName.EN_NORMALATTACK_SHOW:
                    {
                        mRoot.SetActive(true);
                    }
                    break;
                case EEventName.EN_Battle_Pause:
                    {
                        // Only a pause clears the held press; an unpause event leaves the flag
                        // untouched.
                        bool isPause = Convert.ToBoolean(evt.GetParam("Pause"));
                        if(isPause)
                        {
                            mNormalSkillButtonPress = false;
                        }
                    }
                    break;
            }
            return true;
        }

        public void Grey()
        {
            // Greys the root sprite and disables its collider; nothing here undoes this or sets
            // mFinish, so Update keeps running.
            CommonUtils.NewGreyIcon(mRoot.GetComponent<UISprite>());

            BoxCollider boxCollider = mRoot.GetComponent<BoxCollider>();
            if (null != boxCollider)
                boxCollider.enabled = false;
        }

        private EventReceiver mEventReceiver;

        private WuJiang mWuJiang;
        private bool mNormalSkillButtonPress;
        private ISkillCD mNormalSkillCD;
        private bool mFinish;
    }
}
