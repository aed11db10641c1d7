/*
 * Shows a performance notice that the user can opt out of. When UserCfgManager's
 * IgnorePerformanceNotice is set, Open only closes any open instance. Otherwise it creates the
 * view and binds both the IKnow and close buttons to one handler, which stores a toggle's value
 * into that flag and closes the view.
 */
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    public class PerformanceNotice
    {
        private string mUIName = "PerformanceNotice";
        private string mClose = "GuanBi";
        private string WeiXuanZhong = "Msg2/WeiXuanZhong";
        private string IKnow = "IKnow";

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
            if (Singleton<UserCfgManager>.GetSingleton().IgnorePerformanceNotice)
            {
                Close();
                return;
            }
            if (UIModulesState.open == mState)
                return;
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(IKnow).gameObject).onClick += this.ConfirmOnClick;
            // Closing through this button also saves the toggle, exactly like IKnow.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mClose).gameObject).onClick += this.ConfirmOnClick;
            mUI2DBase.Show();
            mState = UIModulesState.open;
        }
        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        private void ConfirmOnClick(GameObject obj)
        {
            // The toggle is read before Close, which sets mUI2DBase to null.
            Singleton<UserCfgManager>.GetSingleton().IgnorePerformanceNotice = mUI2DBase.GameObject.transform.FindChild(WeiXuanZhong).GetComponent<UIToggle>().value;
            Close();
        }
    }
}
