/*
 * Shows the BXTiShi prompt at a given local position and lets it drift upward. Open creates a
 * Level_1910 2D UI, finds the child that has the same name, places it at pos and points that
 * child's TweenPosition 2 units up before enabling it. There are no event subscriptions, and Close
 * destroys the UI only while it is open.
 */
using System.Linq;
using PublicEnum;
using UnityEngine;

namespace PridaTec
{
    public class PopTiShiUI : BaseUI
    {
        private string mUIName = "BXTiShi";

        #region 接口函数

        public override void Init()
        {
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void Open(Vector3 pos)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.InValid);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            TweenPosition tween = mUI2DBase.FindChild(mUIName).gameObject.GetComponent<TweenPosition>();
            tween.gameObject.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
            tween.from = new Vector3(pos.x, pos.y, pos.z);
            // For pos (10, 20, 0) the tween runs from (10, 20, 0) to (10, 22, 0); its duration and
            // style are whatever the child's tween already has.
            tween.to = new Vector3(pos.x, pos.y + 2, pos.z);
            tween.enabled = true;
            OpenPost();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        #endregion
    }
}
