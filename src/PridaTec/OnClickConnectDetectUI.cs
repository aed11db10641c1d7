/*
 * A small overlay controlled by Open and Close. Open creates and shows the UI named mWattingUIName
 * at depth Level_9999999, and Close hides and destroys it. The state flag makes a second Open or
 * Close do nothing.
 */
using UnityEngine;

namespace PridaTec
{
    public class OnClickConnectDetectUI
    {
        private string mWattingUIName = "DianJiLianJieJianCe";

        private UIModulesState mState;

        private UI2DBase mUI2DBase;
            
        public OnClickConnectDetectUI()
        {

        }

        public void Init()
        {
            mState = UIModulesState.init;
        }

        public void unInit()
        {
            mState = UIModulesState.unInit;
        }


        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mWattingUIName, UI2DBase.DepthLevel.Level_9999999,
                UI2DBase.IntractiveWhitSceneType.InValid);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
        }

        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }
    }
}
