/*
 * Shows a full-screen door animation with a sound, then closes itself once a fixed timeline has
 * run. The UI can be shown at once with Open, or later with DelayOpen, which starts a negative
 * timer and leaves Update to build the UI when it reaches zero. Update advances mOpenTimeLong and
 * moves mShowStep through its phases, enables the hint fade at one point, and finally invokes the
 * callback and calls Close. Close tears everything down and resets the timer, so the sequence can
 * start again.
 */
using UnityEngine;

namespace PridaTec
{
    public class CloseOpenDoor : BaseUI
    {
        string mUIName = "CloseOpenDoor";
        string mDoorName = "Door";
        float mOpenTimeLong;
        /// <summary>
        /// Particle component on the "Door" child; its mInstance transform is set to the same
        /// scale, rotation and position whenever the UI is built.
        /// </summary>
        NGUIParticle mDoor;
        public delegate void ShowFinish();
        ShowFinish mShowFinish = null;
        /// <summary>
        /// Phase of the timeline: -1 waits out the DelayOpen delay, 0 to 2 are timed phases after
        /// the UI is shown.
        /// </summary>
        int mShowStep = 0;

        public override void Init()
        {
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Sets no callback, so the timeline ends with only Close unless mShowFinish was already
        /// set.
        /// </summary>
        public void DelayOpen( float delayTime = 0.0f)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mShowStep = -1;
            // Stored negative so Update counts up to zero; DelayOpen(2) gives -2, and the UI
            // appears on the first frame where the sum reaches 0 or more.
            mOpenTimeLong = -delayTime;
            // Marked open before the UI exists, so a second DelayOpen or Open during the delay
            // returns early, and Close skips hiding the not yet built mUI2DBase.
            mState = UIModulesState.open;
            RegistUpdate();
        }

        /// <summary>
        /// Builds and shows the UI right away and registers for Update; a call while already open
        /// is ignored and keeps the first callback.
        /// </summary>
        public void Open(ShowFinish finishCB)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);
            mDoor = mUI2DBase.FindChild(mDoorName).gameObject.GetComponent<NGUIParticle>();
            mDoor.mInstance.transform.localScale = new Vector3(80.0f, 80.0f, 80.0f);
            mDoor.mInstance.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.up);
            mDoor.mInstance.transform.localPosition = new Vector3(0.0f, 0.0f, 600.0f);
            RegistUpdate();
            mOpenTimeLong = 0.0f;
            mShowStep = 0;
            mShowFinish = finishCB;
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UI_OpenDoor", UISoundManager.UISoundType._force, 0.2f);
            PlayState.mainPlayer.SetPlayerVaris("JiaoXueDoor", "true");
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            OpenPost();
        }

        /// <summary>
        /// Only acts while open, so repeated calls, or a call before any open, do nothing.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Cleared first so a finished or cancelled sequence can never fire an old
                // callback.
                mShowFinish = null;
                UnRegistUpdate();
                if (mUI2DBase != null)
                {
                    mUI2DBase.Hide();
                    Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                }
                mUI2DBase = null;
                mState = UIModulesState.close;
                mOpenTimeLong = 0.0f;
                mDoor = null;
                ClosePost("");
            }
        }

        public override void Update(float deltaTime)
        {
            if (mState == UIModulesState.open)
            {
                // Elapsed time drives every phase; one frame can move at most one phase, because
                // each transition returns.
                mOpenTimeLong += deltaTime;
                if (mShowStep == -1)
                {
                    if (mOpenTimeLong >= 0.0f)
                    {
                        // Same build as in Open; the timer reset below makes later thresholds
                        // count from when the door appears, not from DelayOpen.
                        mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);
                        mDoor = mUI2DBase.FindChild(mDoorName).gameObject.GetComponent<NGUIParticle>();
                        mDoor.mInstance.transform.localScale = new Vector3(80.0f, 80.0f, 80.0f);
                        mDoor.mInstance.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.up);
                        mDoor.mInstance.transform.localPosition = new Vector3(0.0f, 0.0f, 600.0f);
                        mOpenTimeLong = 0.0f;
                        mShowStep = 0;
                        Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UI_OpenDoor", UISoundManager.UISoundType._force, 0.2f);
                        PlayState.mainPlayer.SetPlayerVaris("JiaoXueDoor", "true");
                        mUI2DBase.Show("");                        
                        OpenPost(); 
                    }
                    return;
                }
                else if (mShowStep == 0)
                {
                    // Thresholds are cumulative on the one timer: about 3.5 s, then 6 s, then 9 s
                    // after the UI is shown.
                    if (mOpenTimeLong > 3.5f)
                    {
                        mShowStep = 1;
                        return;
                    }

                }
                else if (mShowStep == 1)
                {
                    if (mOpenTimeLong > 6.0f)
                    {
                        mShowStep = 2;
                        // At the 6 s mark the "TiShi" child starts its alpha tween.
                        mUI2DBase.FindChild("TiShi").gameObject.GetComponent<TweenAlpha>().enabled = true;
                        return;
                    }
                }
                else if (mShowStep == 2)
                {
                    if (mOpenTimeLong > 9.0f)
                    {
                        if (mShowFinish != null)
                        {
                            // Runs while the UI is still shown; if the callback itself calls
                            // Close, the Close below finds the state closed and does nothing.
                            mShowFinish();
                        }
                        Close();
                        return;
                    }
                }
            }
        }
    }
}
