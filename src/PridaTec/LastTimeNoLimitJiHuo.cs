/*
 * Plays a short overlay that closes itself after two seconds. PreLoadUI queues the
 * "UISounds/UI_Last60Sec" sound. Open creates the layer hidden and resets the timer. Play starts
 * the sound and tweens, shows the layer and registers for Update. Update adds up deltaTime and
 * closes the layer once the total reaches 2 seconds. Play must follow Open, since it uses the
 * layer Open creates.
 */
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class LastTimeNoLimitJiHuo : BaseUI
    {
        private string mUIName = "LastTimeNoLimitJiHuo";
        private string mText = "TexLabel";
        private string mJiHuo = "JiHuo";

        private float mOpenTimeLong = 0.0f;

        public override void Init()
        {
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void PreLoadUI()
        {
            Singleton<SoundPreLoadManager>.GetSingleton().AddOtherPreLoadSound("UISounds/UI_Last60Sec");
        }

        public void Open()
        {
            if (mState == UIModulesState.open)
                return;

            // Created with interaction type InValid and hidden right after Show, so nothing is
            // visible until Play.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);

            // Reset on each open so the two-second count starts fresh.
            mOpenTimeLong = 0.0f;

            mUI2DBase.Show("");


            mState = UIModulesState.open;

            CommonUtils.VisableByRot(mUI2DBase.GameObject, false);
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

            }
        }

        public void Play()
        {
            Singleton<SoundManager>.GetSingleton().PlayMusic("UISounds/UI_Last60Sec", 1.0f, false);
            CommonUtils.VisableByRot(mUI2DBase.GameObject, false);
            // The text's TweenPosition and every TweenScale on JiHuo are enabled while the layer
            // is hidden, and then the layer is shown.
            mUI2DBase.FindChild(mText).GetComponent<TweenPosition>().enabled = true;
            TweenScale[] tweenScales = mUI2DBase.FindChild(mJiHuo).GetComponents<TweenScale>();
            foreach (TweenScale tmp in tweenScales)
            {
                tmp.enabled = true;
            }
            CommonUtils.VisableByRot(mUI2DBase.GameObject, true);
            RegistUpdate();
        }

        /// <summary>
        /// Counts only frames after Play has registered Update. For example, at about 0.0167 s per
        /// frame it closes after about 120 frames.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mState == UIModulesState.open)
            {
                mOpenTimeLong += deltaTime;
                if (mOpenTimeLong >= 2.0f)
                {
                    Close();
                }
            }
        }

    }
}
