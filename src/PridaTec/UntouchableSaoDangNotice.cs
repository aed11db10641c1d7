/*
 * Shows a confirmation dialog with a "don't show again" toggle. Open skips the dialog when the
 * user config says to ignore it. Confirm saves the toggle into that config, closes, and then
 * invokes the OnOk callback. Cancel and the close button just close, without saving or calling
 * OnOk.
 */
using UnityEngine;
using NetProto;





namespace PridaTec
{
    public class UntouchableSaoDangNotice
    {
        private string mUIName                                  = "UntouchableSaoDangNotice";
        private string mClose                                   = "GuanBi";
        private string WeiXuanZhong                             = "Msg2/WeiXuanZhong";
        private string mOk                                      = "OK";
        private string mCancel                                  = "Cancel";

        private UIModulesState mState                           = UIModulesState.unInit;

        private UI2DBase mUI2DBase;
        public void Init()
        {
            mState  = UIModulesState.init;
        }
        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            // In this path OnOk is not called, so callers cannot rely on it to continue after a
            // skipped dialog.
            if (UserCfgManager.GetSingleton().IgnoreUntouchableSaoDangNotice)
            {
                Close();
                return;
            }

            if (UIModulesState.open == mState)
            {
                return;
            }

            mUI2DBase           = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mOk).gameObject).onClick += ConfirmOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mClose).gameObject).onClick += CancelOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCancel).gameObject).onClick += CancelOnClick;
			
			mUI2DBase.Show("");

            mState              = UIModulesState.open;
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
        public delegate void VoidDelegate();
        public VoidDelegate OnOk;

        private void ConfirmOnClick(GameObject obj)
        {
            // The toggle is read before Close, because Close destroys the UI and nulls mUI2DBase.
            UserCfgManager.GetSingleton().IgnoreUntouchableSaoDangNotice = mUI2DBase.GameObject.transform.FindChild(WeiXuanZhong).GetComponent<UIToggle>().value;
            Close();
            if (OnOk != null)
            {
                OnOk();
            }
        }
        /// <summary>
        /// Shared by the close and cancel buttons; it leaves the ignore setting and OnOk untouched.
        /// </summary>
        private void CancelOnClick(GameObject obj)
        {
            Close();
        }
    }
}
