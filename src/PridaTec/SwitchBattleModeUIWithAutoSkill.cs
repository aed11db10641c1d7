using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    // 战斗模式 手动 自动
    public class SwitchBattleModeUIWithAutoSkill : SubBaseUI
    {
        static string mAutoCastSkillDiBan = "AutoCastNode/Panel/AutoCastSkillDiBan";
        static string mAutoCastSkillButton = "AutoCastNode/Panel/AutoCastSkillDiBan/AutoCastSkill";
        static string mAutoCastSkillSign = "AutoCastNode/Panel/AutoCastSkillDiBan/AutoCastSkill/Sign";

        EventReceiver mEventReceiver;

        BattleModel mBattleModel;

        string mPromptLabel = "Label";

        public enum BattleModel
        {
            Handle,
            Auto,
        }

        /// <summary>
        /// Builds the manual/auto switch plus the auto-cast toggle; the root is forced active here,
        /// but RefreshUI hides it again until the unlock stage is cleared.
        /// </summary>
        public SwitchBattleModeUIWithAutoSkill(BaseUI baseUI, GameObject root, BattleModel battleModel)
            : base(baseUI, root)
        {
            root.SetActive(true);

            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.RegisterEvent(EEventName.EN_AUTOFIGHT_SHOW);
            mEventReceiver.RegisterEvent(EEventName.EN_AUTOFIGHT_HIDE);
            mEventReceiver.RegisterEvent(EEventName.EN_AUTO_BATTLE_REFRESH);

			mBattleModel = battleModel;
            // The root itself is the mode button; the auto-cast button is bound separately with
            // its own delay value.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, mRoot, 1, new UIEventListener.VoidDelegate[] { SwitchOnClick }, null, null);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
                mBaseUI,
                mRoot.transform.FindChild(mAutoCastSkillButton).gameObject,
                4,
                new UIEventListener.VoidDelegate[] { OnClickAutoCastSkill },
                null, null);

            // Runs last so the icon, label and check mark reflect the passed-in mode and the
            // player's current auto-cast flag.
            RefreshUI();
        }

        /// <summary>
        /// Unregisters the same four events registered in the constructor; the receiver is dropped
        /// afterwards, so this must run only once.
        /// </summary>
        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.UnregisterEvent(EEventName.EN_AUTOFIGHT_SHOW);
            mEventReceiver.UnregisterEvent(EEventName.EN_AUTOFIGHT_HIDE);
            mEventReceiver.UnregisterEvent(EEventName.EN_AUTO_BATTLE_REFRESH);
            mEventReceiver = null;
            base.Destory();
        }

        private void RefreshUI()
        {
			CommonUtils.SetIcon(mRoot.GetComponent<UISprite>(), mBattleModel == BattleModel.Handle ? "ZDJM_shoudonganniu" : "ZDJM_zidongzhandou");

            if (BattleModel.Handle == mBattleModel)
            {
                mRoot.transform.FindChild(mPromptLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(101260u, "Code.txt");
            }
            else
            {
                mRoot.transform.FindChild(mPromptLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(101261u, "Code.txt");
            }
            // The check mark mirrors the player's stored flag rather than local state, so any
            // refresh resyncs it with the game.
            mRoot.transform.FindChild(mAutoCastSkillSign).gameObject.SetActive(PlayState.mainPlayer.mCompleteMember.AutoCastSpellEnable);

            // 是否通关当前副本只有当前副本通关后出现自动战斗的功能
            if (!ChapterGuanKaCommonInfo.GuanKaHasPassed((uint)(Singleton<GlobalSetup>.GetSingleton().mAutoFightPassedGuanKa * 10 + 1)))
            {
                mRoot.SetActive(false);
            }
            else
            {
                mRoot.SetActive(true);
            }
            
        }

        private void SwitchOnClick(GameObject obj)
        {
            // Same unlock check as RefreshUI; when locked, shows the unmet condition for that
            // stage and leaves the mode unchanged.
            if (!ChapterGuanKaCommonInfo.GuanKaHasPassed((uint)(Singleton<GlobalSetup>.GetSingleton().mAutoFightPassedGuanKa * 10 + 1)))
            {
                CommonUtils.ReachCondition((uint)(Singleton<GlobalSetup>.GetSingleton().mAutoFightPassedGuanKa * 10 + 1), 0, 0, 0, false, 0);
                return;
            }


            if (BattleModel.Handle == mBattleModel)
            {
				mBattleModel = BattleModel.Auto;
            }
			else if (BattleModel.Auto == mBattleModel)
            {
				mBattleModel = BattleModel.Handle;
            }
			// The UI flips first and the event carries no mode, so listeners must toggle on their
			// side to stay in step.
			RefreshUI();
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_AUTO_BATTLE);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// Toggles the check mark, then posts its new state as "Enable"; the mark is the only local
        /// record of the setting.
        /// </summary>
        private void OnClickAutoCastSkill(GameObject go)
        {
            GameObject goSign = mRoot.transform.FindChild(mAutoCastSkillSign).gameObject;
            goSign.SetActive(!goSign.activeSelf);

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_AUTO_CAST_SPELL);
            evt.AddParam("Enable", goSign.activeSelf);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_Battle_Finsh:
                    {
                        // Disables the collider when the battle ends so the mode cannot be
                        // switched afterwards; a missing collider is skipped.
                        if (null != mBaseUI.mUI2DBase.GetComponent<BoxCollider>(mRoot.transform, null))
                        {
                            mBaseUI.mUI2DBase.GetComponent<BoxCollider>(mRoot.transform, null).enabled = false;
                        }
                        break;
                    }
                case EEventName.EN_AUTOFIGHT_SHOW:
                    {
                        mRoot.SetActive(true);
                        break;
                    }
                case EEventName.EN_AUTOFIGHT_HIDE:
                    {
                        mRoot.SetActive(false);
                        break;
                    }
                case EEventName.EN_AUTO_BATTLE_REFRESH:
                    {
						// Takes the mode from the player's AutoBattleEnable flag so server-driven
						// changes override the local toggle.
						mBattleModel = (PlayState.mainPlayer.mCompleteMember.AutoBattleEnable) ? BattleModel.Auto : BattleModel.Handle;
                        RefreshUI();
                        break;
                    }
            }

            // Returning true for every event, including ones not handled here.
            return true;
        }
    }
}
