/*
 * Manages opening and closing the WuJiang attribute detail window through a state flag. Open
 * builds the window through UIManager, hooks its close button to Close, refreshes and shows it.
 * Close hides and destroys it. CurrentInfo is a static slot shared across the program.
 */
using ProtoBuf;
using UnityEngine;

namespace PridaTec
{
    /// <summary> 
    /// 武将培养系统  > 属性详情系统需要用到的信息
    /// </summary>
    public class WuJiangAttributeDetailInfo
    {
        public uint mWuJiangID;
        public WuJiangInfo mWuJiangInfo;
        public WuJiangPropertyCfg mWuJiangProperty;
    }

    public class WuJiangAttributeDetailSystem
    {
        /// <summary>
        /// Static, so every instance shares this one object.
        /// </summary>
        public static WuJiangAttributeDetailInfo CurrentInfo = new WuJiangAttributeDetailInfo();

        private UIModulesState mState;
        private UI2DBase mUI2DBase;
        private string mUIName = "WuJiangXiangXiShuXinJieMian";

        //界面控件
        private string mCloseButton = "xianshi_3_10/guanbi";

        private string mHPLable = "xianshi_3_10/jichushuxing/shengming";
        private string mPhyAktLable = "xianshi_3_10/jichushuxing/wuligongji";
        private string mMagicAktLable = "xianshi_3_10/jichushuxing/mofagongji";
        private string mPhyDefLable = "xianshi_3_10/jichushuxing/wulifangyu";
        private string mMagicDefLable = "xianshi_3_10/jichushuxing/mofafangyu";
        private string mAglityLable = "xianshi_3_10/chengzhang/wuli";
        private string mZhiLiLable = "xianshi_3_10/chengzhang/zhili";
        private string mStrengthLable = "xianshi_3_10/chengzhang/tili";

        public WuJiangAttributeDetailSystem()
        {

        }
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
            // A second Open is ignored. Open does not check that Init ran, so any state other than
            // open builds a new window.
            if (UIModulesState.open == mState)
            {
                return;
            }

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName,
                UI2DBase.DepthLevel.Level_1000
                , UI2DBase.IntractiveWhitSceneType.Default);

            //关闭按钮
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton).gameObject).onClick += CloseOnClick;

            Refresh();

            mUI2DBase.Show("");
            mState = UIModulesState.open;
        }

        public void Close()
        {
            // Only an open window is torn down. Afterwards the state is close, so a later Open
            // builds a fresh window and hooks a new close listener.
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                // Cleared so that nothing keeps the destroyed window.
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }


        private void Refresh()
        { 

        }

        /// <summary>
        /// Click handler for the close button, attached in Open.
        /// </summary>
        private void CloseOnClick(GameObject obj)
        {
            Close();  
        }

    }
}
