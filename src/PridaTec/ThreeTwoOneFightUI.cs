/*
 * Plays a 3-2-1-Fight countdown from four child textures, each scaled in by its TweenScale.
 * ResetAndPlay sets the time and starts playback, and Update must be fed the frame delta. Each
 * step is shown on the first frame its time slot is reached. Once time runs out with Fight
 * visible, the Fight texture is hidden and EN_321Fight_Finish is posted once.
 */
using UnityEngine;

namespace PridaTec
{
    public class ThreeTwoOneFightUI : SubBaseUI
    {
        private UITexture mFightTex;
        
        private UITexture mThree;
        private UITexture mTwo;
        private UITexture mOne;

        private float curTime;

        /// <summary>
        /// This is false until ResetAndPlay is called, so Update does nothing after construction.
        /// </summary>
        private bool mIsPlay ;

        static string mFight = "Fight";
        
        public ThreeTwoOneFightUI(BaseUI baseUI, GameObject root)
            :base(baseUI,root)
        {
            mFightTex = baseUI.mUI2DBase.GetComponent<UITexture>(root.transform, mFight);
            mThree = baseUI.mUI2DBase.GetComponent<UITexture>(root.transform, "3");
            mTwo = baseUI.mUI2DBase.GetComponent<UITexture>(root.transform, "2");
            mOne = baseUI.mUI2DBase.GetComponent<UITexture>(root.transform, "1");

            curTime = 0;

            mFightTex.gameObject.SetActive(false);
            mThree.gameObject.SetActive(false);
            mTwo.gameObject.SetActive(false);
            mOne.gameObject.SetActive(false);
        }

        public override void Destory()
        {
            // The textures are left as they are; only the base teardown runs.
            base.Destory();
        }

        /// <summary>
        /// With the default of 4, Three shows while the time is in [3,4), Two in [2,3), One in
        /// [1,2), and Fight below 1. A start below 3 skips the earlier digits; a start of 6 shows
        /// nothing for the first two seconds.
        /// </summary>
        public void ResetAndPlay(float timeLong = 4)
        {
            curTime = timeLong;
            mIsPlay = true;
            mFightTex.gameObject.SetActive(false);
            mThree.gameObject.SetActive(false);
            mTwo.gameObject.SetActive(false);
            mOne.gameObject.SetActive(false);
        }

        public void Update(float fDeltaTime)
        {
            if (!mIsPlay)
            {
                return;
            }
            // Time has run out; the finish event fires once Fight has been shown.
            if (curTime < 0)
            {
                // Fight is always shown for at least one frame before the finish event. If
                // timeLong starts below zero, Fight never appears and the finish event is never
                // posted.
                if (mFightTex.gameObject.activeSelf)
                {
                    mIsPlay = false;
                    mFightTex.gameObject.SetActive(false);
                    Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_321Fight_Finish));
                }
                
            }
            else
            {
                curTime -= fDeltaTime;
                // The int cast truncates toward zero, and the activeSelf check starts each tween
                // only on the first frame of its slot.
                if ((int)curTime == 3 && !mThree.gameObject.activeSelf)
                {
                    mThree.gameObject.SetActive(true);
                    mThree.GetComponent<TweenScale>().ResetToBeginning();
                    mThree.GetComponent<TweenScale>().PlayForward();
                }
                else if ((int)curTime == 2 && !mTwo.gameObject.activeSelf)
                {
                    mThree.gameObject.SetActive(false);
                    mTwo.gameObject.SetActive(true);
                    mTwo.GetComponent<TweenScale>().ResetToBeginning();
                    mTwo.GetComponent<TweenScale>().PlayForward();
                }
                else if ((int)curTime == 1 && !mOne.gameObject.activeSelf)
                {
                    mTwo.gameObject.SetActive(false);
                    mOne.gameObject.SetActive(true);
                    mOne.GetComponent<TweenScale>().ResetToBeginning();
                    mOne.GetComponent<TweenScale>().PlayForward();
                }
                else if (curTime < 1 && !mFightTex.gameObject.activeSelf)
                {
                    mThree.gameObject.SetActive(false);
                    mTwo.gameObject.SetActive(false);
                    mOne.gameObject.SetActive(false);
                    mFightTex.gameObject.SetActive(true);
                    mFightTex.GetComponent<TweenScale>().ResetToBeginning();
                    mFightTex.GetComponent<TweenScale>().PlayForward();
                }
            }

            
        }
    }
}
