/*
 * Plays a pooled particle effect at a given position in its own high-depth 2D view for a fixed
 * time, then closes itself. Open takes the instance from ParticlePoolManager by name and registers
 * for Update. Once the elapsed time reaches playTime, Update runs the optional callback and
 * closes, and Close returns the instance to the pool.
 */
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    public class PlayUIEffect : BaseUI
    {
        private string mUIName = "PlayUIEffect";
        private FinishCallBack mFinishCallBack;
        private NGUIParticle mEffect;

        private float openTimeLong;
        private float mNeedPlayTime;

        public delegate void FinishCallBack();

        public override void Init()
        {
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// posx and posy set the effect's local position within the view; a playTime of 0 or less
        /// closes on the first Update.
        /// </summary>
        public void Open(string name, float playTime, float posx, float posy, FinishCallBack finishCB = null)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show();
            mState = UIModulesState.open;
            RegistUpdate();
            mFinishCallBack = finishCB;
            mEffect = mUI2DBase.FindChild("Effect").gameObject.GetComponent<NGUIParticle>();
            mEffect.transform.localPosition = new Vector3(posx, posy, 0);
            openTimeLong = 0;
            mNeedPlayTime = playTime;
            mEffect.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant(name).ParticleGO);
            OpenPost();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // The instance is handed back to the pool only if one is attached.
                if(mEffect.mInstance != null)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mEffect.mInstance);
                    mEffect.UnHandleMatche();
                }
                
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                UnRegistUpdate();
                mState = UIModulesState.close;
                ClosePost();
            }
        }

        public override void Update(float deltaTime)
        {
            openTimeLong += deltaTime;
            // Example: playTime 1.5 with deltas of 0.5 reaches 1.5 on the third Update. The
            // callback runs before Close while the state is still open, so an Open issued from it
            // returns without effect.
            if (openTimeLong >= mNeedPlayTime)
            {
                if (mFinishCallBack != null)
                {
                    mFinishCallBack();
                }

                Close();
            }
        }
    }
}
