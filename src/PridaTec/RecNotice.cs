/*
 * Shows a notice with an OK button and a toggle, and calls OnOk after it is confirmed. When
 * UserCfgManager's IgnoreRecNotice is set, Open skips the notice and OnOk is not called. While the
 * view is open a scene-effect time control is switched on, and Close switches it off again.
 */
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    public class RecNotice
    {
        private string mUIName = "RecNotice";
        private string WeiXuanZhong = "Msg2/WeiXuanZhong";
        private string mOk = "OK";

        /// <summary>
        /// Assigned by the caller, and invoked only from the OK button after the notice has closed.
        /// </summary>
        public VoidDelegate OnOk;
        public delegate void VoidDelegate();

        private UIModulesState mState;
        private UI2DBase mUI2DBase;

        public void Init()
        {
            mState = UIModulesState.init;
        }
        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }
        public void Open()
        {
            if (Singleton<UserCfgManager>.GetSingleton().IgnoreRecNotice)
            {
                Close();
                return;
            }
            if (UIModulesState.open == mState)
                return;
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mOk).gameObject).onClick += this.ConfirmOnClick;
            mUI2DBase.Show();
            Singleton<SceneEffectManager>.GetSingleton().TimeControl(true, null, 0, true, false);
            mState = UIModulesState.open;
        }
        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                // Paired with the TimeControl call in Open, so closing undoes that setting; it
                // runs only for an open notice.
                Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, null, 1, false, false);
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        private void ConfirmOnClick(GameObject obj)
        {
            // The toggle's value becomes the ignore flag, and it must be read before Close sets
            // mUI2DBase to null.
            Singleton<UserCfgManager>.GetSingleton().IgnoreRecNotice = mUI2DBase.GameObject.transform.FindChild(WeiXuanZhong).GetComponent<UIToggle>().value;
            Close();
            if (OnOk != null) OnOk();
        }

        private void CancelOnClick(GameObject obj)
        {
            Close();
        }
    }
}
