/*
 * The waiting overlay shown while the connection is down. Open creates it at depth Level_10000000
 * with its background hidden. Update shows the particle and background once the overlay has been
 * open for more than a second. Close destroys it and runs the one-shot mHadnleClose callback. A
 * state flag makes Open and Close do nothing when repeated.
 */
using UnityEngine;

namespace PridaTec
{
    public class ConnectDetectUI
    {
        private string mWattingUIName = "Waitting";
        private string mPointLableName = "dian";

        private UIModulesState mState;

        private UI2DBase mUI2DBase;

        private string mWattingParticle = "WaittingParticle";

        private string mParticle = "Particle";

        private string mBeiJing = "BeiJing";

        private UnityEngine.Transform BeiJing;

        private GameObject mPoint2;
        private GameObject mPoint3;

        private float mWattingTime;

        /// <summary>
        /// Called once on the next Close of an open overlay, then cleared.
        /// </summary>
        public HadnleClose mHadnleClose;

        public delegate void HadnleClose();

        public ConnectDetectUI()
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

        public void Update()
        {
            if (UIModulesState.open == mState)
            {
                float timeDelta = Time.unscaledDeltaTime;
                mWattingTime += timeDelta;
                //1秒，展示
                if (mWattingTime > 1) 
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle).HandleCreate();
                    CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mBeiJing), true);
                    // Example: at 1.02 seconds the reveal runs, and the timer drops to -10000. It
                    // would need more than 10000 more seconds to pass 1 again, so the reveal runs
                    // once per Open, which resets the timer to 0.
                    mWattingTime = -10000;
                }
            }
        }

        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mWattingParticle, UI2DBase.DepthLevel.Level_10000000,
            UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");

            mWattingTime = 0;

            mState = UIModulesState.open;

            // The background starts hidden, and Update reveals it later.
            CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mBeiJing), false);
        }

     

        /// <summary>
        /// Does nothing unless open, so the callback cannot fire twice.
        /// </summary>
        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                if (mHadnleClose != null)
                {
                    mHadnleClose();
                    mHadnleClose = null;
                }
                mState = UIModulesState.close;
            }
        }
    }
}
