using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    // 战斗模式 手动 自动
    public class SwitchBattleModelUI : SubBaseUI
    {
        /// <summary>
        /// Handle is manual fighting, Auto is automatic.
        /// </summary>
        public enum BattleModel
        {
            Handle,
            Auto
        }

        private EventReceiver mEventReceiver;

        public BattleModel mBattleModel;
        /// <summary>
        /// Public; nothing in this class reads or writes it.
        /// </summary>
        public BattleModel mOldBattleModel;

        private string mPromptLabel = "Label";

        /// <summary>
        /// Unlike the auto-skill variant, the root's active state is left to RefreshUI and the
        /// unlock check.
        /// </summary>
        public SwitchBattleModelUI(BaseUI baseUI, GameObject root, BattleModel battleModel)
            : base(baseUI, root)
        {
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.RegisterEvent(EEventName.EN_AUTOFIGHT_SHOW);
            mEventReceiver.RegisterEvent(EEventName.EN_AUTOFIGHT_HIDE);
            mEventReceiver.RegisterEvent(EEventName.EN_AUTO_BATTLE_REFRESH);

            mBattleModel = battleModel;

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, mRoot, 1, new UIEventListener.VoidDelegate[] { SwitchOnClick }, null, null);

            RefreshUI();
        }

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
            mRoot.transform.FindChild(mPromptLabel).GetComponent<UILabel>().text = mBattleModel == BattleModel.Handle ? StrTable.getStr(101260u, "Code.txt") : StrTable.getStr(101261u, "Code.txt");

            // 是否通关当前副本只有当前副本通关后出现自动战斗的功能
            mRoot.SetActive(ChapterGuanKaCommonInfo.GuanKaHasPassed((uint)(Singleton<GlobalSetup>.GetSingleton().mAutoFightPassedGuanKa * 10 + 1)));
        }

        /// <summary>
        /// No unlock check here; the button is only reachable while RefreshUI keeps the root
        /// visible.
        /// </summary>
        private void SwitchOnClick(GameObject obj)
        {
            if (BattleModel.Handle == mBattleModel)
            {
                mBattleModel = BattleModel.Auto;
            }
            else if (BattleModel.Auto == mBattleModel)
            {
                mBattleModel = BattleModel.Handle;
            }
            RefreshUI();
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_AUTO_BATTLE);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_Battle_Finsh:
                    {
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
                        // Resyncs with the player's AutoBattleEnable flag.
                        mBattleModel = (PlayState.mainPlayer.mCompleteMember.AutoBattleEnable) ? BattleModel.Auto : BattleModel.Handle;
                        RefreshUI();
                        break;
                    }
            }

            return true;
        }


        /// <summary>
        /// One-way switch to manual: does nothing when already manual, and posts the same toggle
        /// event as a click only when leaving auto.
        /// </summary>
        public void SwitchAutoBattle()
        {
            if (BattleModel.Handle == mBattleModel)
            {
                return;
            }
            else if (BattleModel.Auto == mBattleModel)
            {
                mBattleModel = BattleModel.Handle;
            }
            RefreshUI();

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_AUTO_BATTLE);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }
    }
}
