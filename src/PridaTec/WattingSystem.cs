/*
 * Shows and hides a waiting indicator built from a 2D UI, and animates two of its dots in a loop.
 * Open creates the UI and fresh per-showing state, Update advances the dot cycle only while open,
 * and Close destroys the UI, fires the one-shot close callback and clears it.
 */
using UnityEngine;

namespace PridaTec
{
    public class WattingSystem
    {
        public delegate void HadnleClose();
        private UIModulesState mState;
        private UI2DBase mUI2DBase;
        public HadnleClose mHadnleClose;

        #region 非public成员预定义
        /// <summary>
        /// Exists only between Open and Close, so every showing restarts its timer and looks up the
        /// dots again.
        /// </summary>
        class NonPersistenLogicMember
        {
            public GameObject mPoint2;
            public GameObject mPoint3;
            public float mWattingTime;
        }
        private NonPersistenLogicMember mNonPersistenLogicMember;
        #endregion

        private string mWattingUIName = "Waitting";
        private string mPointLableName = "dian";

        public WattingSystem()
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
        /// <summary>
        /// Runs one dot cycle per second. At 0.3 s both dots are on, after 0.75 s both are off, and
        /// past 1 s the timer restarts.
        /// </summary>
        public void Update()
        {
            if (UIModulesState.open == mState)
            {
                // Unscaled time keeps the dots moving even when Time.timeScale is zero.
                float DeltaTime = Time.unscaledDeltaTime;
                mNonPersistenLogicMember.mWattingTime += DeltaTime;
                if (!mNonPersistenLogicMember.mPoint2.activeSelf && (mNonPersistenLogicMember.mWattingTime < 0.5f))
                {
                    mNonPersistenLogicMember.mPoint2.SetActive(true);
                }
                // Dot 3 lights only between 0.25 s and 0.5 s, a quarter second after dot 2.
                if (!mNonPersistenLogicMember.mPoint3.activeSelf && (mNonPersistenLogicMember.mWattingTime > 0.25f) && (mNonPersistenLogicMember.mWattingTime < 0.5f))
                {
                    mNonPersistenLogicMember.mPoint3.SetActive(true);
                }

                // Repeats every frame until the reset, keeping both dots hidden for the last
                // quarter second.
                if (mNonPersistenLogicMember.mWattingTime > 0.75f)
                {
                    mNonPersistenLogicMember.mPoint2.SetActive(false);
                    mNonPersistenLogicMember.mPoint3.SetActive(false);
                }
                if (mNonPersistenLogicMember.mWattingTime > 1)
                {
                    mNonPersistenLogicMember.mWattingTime = 0;
                }
            }
        }
        public void Open()
        {
            // Prevents a second UI from being created while one is already open.
            if (UIModulesState.open == mState)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mWattingUIName, UI2DBase.DepthLevel.Level_1000,
                UI2DBase.IntractiveWhitSceneType.Default);
            mNonPersistenLogicMember.mPoint2 = mUI2DBase.GameObject.transform.Find(mPointLableName + "/2").gameObject;
            mNonPersistenLogicMember.mPoint3 = mUI2DBase.GameObject.transform.Find(mPointLableName + "/3").gameObject;
            mUI2DBase.Show("");
            mNonPersistenLogicMember.mWattingTime = 0;
            mState = UIModulesState.open;
        }

        public void Close()
        {
            // Does nothing unless the UI is open, so the callback cannot fire twice.
            if (UIModulesState.open == mState)
            {
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                if (null != mHadnleClose)
                {
                    mHadnleClose();
                    // Clearing it means a later Close needs a new handler assigned.
                    mHadnleClose = null;
                }
                mState = UIModulesState.close;
            }
        }
    }
}
