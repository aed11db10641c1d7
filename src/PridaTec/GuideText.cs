/*
 * Shows a guide prompt bubble with text at a given position and closes it after a timeout or on
 * Hide. Show opens the UI, activates the normal or mirrored prompt node, and positions it and sets
 * its text. Update adds unscaled frame time and closes the prompt once that total passes the show
 * time. Close destroys the UI and, if mUserData holds a caller id, sends EN_COROUTINE_RESTOR with
 * Result true for a timeout and false for Hide.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class GuideText
    {
        private UIModulesState mState;
        private UI2DBase mUI2DBase;
        private NonPersistenLogicMember mNonPersistenLogicMember;

        private string mUIName = "Guide_Text";
        public string mPrompt = "TiShiNormal";
        public string mPromptText = "TiShiNormal/WenZhi";

        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Seconds before the automatic close. -1 turns the timer off, so only Hide or another
            /// Close call ends the prompt.
            /// </summary>
            public float mShowTime = -1; // -1表示一直等待       
            public float mDeltaTime = 0;

            /// <summary>
            /// Puts the timer back to the wait-forever state with no elapsed time.
            /// </summary>
            public void Destory()
            {
                mShowTime = -1;
                mDeltaTime = 0;
            }
        }

        /// <summary>
        /// Caller id to resume on close. -1 means none, and Close then sends no event.
        /// </summary>
        public int mUserData = -1;

        public GuideText()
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

        public void Update()
        {
            if (UIModulesState.open == mState && -1f != mNonPersistenLogicMember.mShowTime)
            {
                // Unscaled time keeps the timeout running while Time.timeScale is 0 or slowed.
                // Example: with showTime 3, the prompt closes on the first frame where the summed
                // time exceeds 3 seconds.
                mNonPersistenLogicMember.mDeltaTime += Time.unscaledDeltaTime;
                if (mNonPersistenLogicMember.mDeltaTime > mNonPersistenLogicMember.mShowTime)
                {
                    Close(false);
                }
            }
        }

        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }

            // A new timer for each opening, with elapsed time starting at 0.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_2000,
                UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.LogicUIName = GuideManager.ExcludeKeyName + mUIName;
            mUI2DBase.Show("");
            mState = UIModulesState.open;
        }

        public void Close(bool force)
        {
            if (UIModulesState.open == mState)
            {
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                if (-1 != mUserData)
                {
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
                    evt.AddParam("funID", mUserData);
                    Dictionary<string, object> funcParm = new Dictionary<string, object>();
                    // True when the timeout closed the prompt, false when Hide forced it.
                    funcParm["Result"] = !force;
                    evt.AddParam("funParam", funcParm);
                    // Cleared before sending, so a handler that sets a new id during SendEvent
                    // keeps it.
                    mUserData = -1;
                    Singleton<EventManager>.GetSingleton().SendEvent(evt);
                }
            }
        }

        private bool OnEvent(Event evt)
        {
            return false;
        }

        public void Show(float promptX, float promptY, bool mirror, string promptText, float showTime)
        {
            Open();

            // Show while already open keeps the running mDeltaTime, so the new showTime is
            // measured from the first opening.
            mNonPersistenLogicMember.mShowTime = showTime;

            if (mirror)
            {
                mPrompt = "TiShiMirror";
                mPromptText = "TiShiMirror/WenZhi";
            }
            else
            {
                mPrompt = "TiShiNormal";
                mPromptText = "TiShiNormal/WenZhi";
            }
            mUI2DBase.GameObject.transform.FindChild(mPrompt).gameObject.SetActive(true);
            mUI2DBase.GameObject.transform.FindChild(mPrompt).gameObject.transform.localPosition = new Vector3(promptX, promptY, 0.0f);
            UILabel promptTextLb = mUI2DBase.GameObject.transform.FindChild(mPromptText).gameObject.GetComponent<UILabel>();
            promptTextLb.text = "[402A14]" + promptText + "[-]";
        }

        public void Hide()
        {
            Close(true);
        }
    }
}
