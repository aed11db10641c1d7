/*
 * Wires a battle pause button. A click opens PauseUI and passes whether the game should actually
 * pause; a battle finish or pre-finish event disables the button's collider so it can no longer be
 * pressed. When pausing is not requested, the button sprite is swapped to a different icon at
 * construction.
 */
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class PauseBtn : SubBaseUI
    {
        public PauseBtn(BaseUI baseUI, GameObject root, bool needPauseGame = true)
            : base(baseUI, root)
        {
            mNeedPauseGame = needPauseGame;

            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Pre_Finish);

            if(!mNeedPauseGame)
            {
                CommonUtils.SetIcon(root.GetComponent<UISprite>(),"JiChuTuBiao3","ZDJM_zantinganniu2");
            }


            UIButtonDelayMgr.GetSingleton().Bind(mBaseUI, mRoot, 1,
                                                 new UIEventListener.VoidDelegate[]
                { PauseOnClick },
                                                 null,
                                                 null);
        }

        private void PauseOnClick(GameObject obj)
        {
            // mNeedPauseGame is fixed in the constructor, so every click opens PauseUI the same
            // way.
            NewUIModulesManager.GetSingleton().GetUIModules<PauseUI>().Open(mNeedPauseGame);
        }

        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Pre_Finish);
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver = null;

            base.Destory();
        }

        private bool OnEvent(Event evt)
        {
            EEventName eventname = evt.GetName();
            if(eventname == EEventName.EN_Battle_Finsh
                || eventname == EEventName.EN_Battle_Pre_Finish)
            {
                // The collider is never re-enabled here, so once either event arrives the button
                // stays inert for this object's life.
                BoxCollider boxCollider = mBaseUI.mUI2DBase.GetComponent<BoxCollider>(mRoot.transform);
                if (null != boxCollider)
                    boxCollider.enabled = false;
            }
            return true;
        }

        private EventReceiver mEventReceiver;
        private bool mNeedPauseGame;
    }
}
