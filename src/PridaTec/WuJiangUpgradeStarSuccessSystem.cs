/*
 * Shows a full-screen result panel after a star upgrade. Open creates the UI at depth 1000,
 * renders the character's 3D model into a texture and shows its star row, all taken from the
 * static CurrentInfo, which must be filled before Open. Per-open state lives in
 * NonPersistenLogicMember, which is created in Open and dropped in Close. Update adds unscaled
 * time while the panel is open, and a click on the full-screen blocker closes it only after more
 * than 2 seconds.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    public class WuJiangUpgradeStarSuccessInfo
    {
        public WuJiangInfo mWuJiangInfo;
    }

    public class WuJiangUpgradeStarSuccessSystem
    {
        private UIModulesState mState = UIModulesState.init;
        private UI2DBase mUI2DBase = null;
        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private string mUIName = "ShengXinChengGong";
        private string m3DModelTexture = "XianShi_5_20/3DModelTexture";
        private string mStar = "XianShi_5_20/XinJi";
        private string mClose = "QuanPingZhuDang";

        /// <summary>
        /// The caller sets mWuJiangInfo here before Open; Refresh reads it without a null check.
        /// </summary>
        public static WuJiangUpgradeStarSuccessInfo CurrentInfo = new WuJiangUpgradeStarSuccessInfo();
        private class NonPersistenLogicMember
        {
            public UIModel mWuJiangModel = null;
            /// <summary>
            /// Seconds since Open, counted with unscaled delta time, so it keeps advancing even
            /// when Time.timeScale is 0.
            /// </summary>
            public float CloseActiveTime = 0.0f;
        };
        public void Init()
        {
            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void Update()
        {
            if (UIModulesState.open == mState)
            {
                mNonPersistenLogicMember.CloseActiveTime += Time.unscaledDeltaTime;
            }
        }

        public void Open()
        {
            // A second Open while the panel is open does nothing, so no second UI or model is
            // created.
            if (UIModulesState.open == mState)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            BindEvent();
            Refresh();
            mUI2DBase.Show();
            mState = UIModulesState.open;
        }

        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                // The model's renderer is removed from UIModelManager before the reference is
                // dropped.
                if (mNonPersistenLogicMember.mWuJiangModel != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mNonPersistenLogicMember.mWuJiangModel);
                }
                mNonPersistenLogicMember.mWuJiangModel = null;
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        private void BindEvent()
        {
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mClose).gameObject).onClick += CloseOnClick;
        }

        private void Refresh()
        {
            mNonPersistenLogicMember.mWuJiangModel = null;
            mNonPersistenLogicMember.CloseActiveTime = 0.0f;
            // 获取武将配置
            WuJiangPropertyCfg propertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)CurrentInfo.mWuJiangInfo.Index);
            // 设置3D模型
            mNonPersistenLogicMember.mWuJiangModel = Singleton<UIModelManager>.GetSingleton().CreateUIModel(propertyCfg.strModel, null, 1024, 1.0f); 
            // The model's render texture is assigned to the UITexture, which is how the 3D model
            // appears in the 2D panel.
            mUI2DBase.GameObject.transform.FindChild(m3DModelTexture).gameObject.GetComponent<UITexture>().mainTexture = mNonPersistenLogicMember.mWuJiangModel.renderTexture;
            // 设置星级
            WuJiangUpStarProperty.UpdateWuJiangStarIcon(CurrentInfo.mWuJiangInfo.Stars, WuJiangUpStarProperty.GetStarViewCount(CurrentInfo.mWuJiangInfo.Stars), mUI2DBase.GameObject.transform.FindChild(mStar + WuJiangUpStarProperty.GetStarViewCount(CurrentInfo.mWuJiangInfo.Stars).ToString()).gameObject.GetComponent<UISprite>());
            // The star group's path is built from the view count. Example: a count of 3 gives
            // "XianShi_5_20/XinJi3". Only that group is updated and activated; other groups are
            // left as they are.
            mUI2DBase.GameObject.transform.FindChild(mStar + WuJiangUpStarProperty.GetStarViewCount(CurrentInfo.mWuJiangInfo.Stars).ToString()).gameObject.SetActive(true);
        }

        void CloseOnClick(GameObject obj)
        {
            // Example: a tap at 1.5 s is ignored, and a tap at 2.1 s closes the panel.
            if (mNonPersistenLogicMember.CloseActiveTime > 2.0f)
            {
                Close();
            }
        }
    }
}
