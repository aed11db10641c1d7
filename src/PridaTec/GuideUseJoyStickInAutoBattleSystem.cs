/*
 * Shows a joystick guide with a prompt and an animated finger during auto battle, and closes it
 * when the player issues a move command. Init registers OnEvent for EN_INPUT_MOVE_CMD and UnInit
 * unregisters it, so the two calls belong together. Show opens the UI, sets the prompt text, and
 * sets the finger tween's target and duration. Open sets EasyJoystick.mHideDeadTexture and Close
 * clears it. Close also sends EN_COROUTINE_RESTOR to the caller held in mUserData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class GuideUseJoyStickInAutoBattleSystem
    {
        /// <summary>
        /// Open returns early while the guide is open, and Close acts only while it is open.
        /// </summary>
        private UIModulesState mState;
        private EventReceiver mEventReceiver;

        public UI2DBase mUI2DBase;
        private NonPersistenLogicMember mNonPersistenLogicMember;

        private string mUIName = "Guide_JoyStick_InAutoFight";

        private class NonPersistenLogicMember
        {
            public float shouZhi_min_x = 0f;
            public float shouZhi_max_x = 0f;
            public float shouZhi_y = 0f;
            public float promptX = 0f;
            public float promptY = 0f;
            public float mDelayCloseTime = 0f;
            public float mOldRadio = 0;
            public float mTimeDetla = 0;
            public string promptText = "";
        }

        private class PersistenLogicMember
        {
        }

        private PersistenLogicMember mPersistenLogicMember = new PersistenLogicMember();

        /// <summary>
        /// Caller id for the resume event. -1 means none.
        /// </summary>
        public int mUserData = -1;

        public GuideUseJoyStickInAutoBattleSystem()
        {
        }

        public void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);

            // Move commands arrive even while the guide is closed. Close then does nothing,
            // because the state is not open.
            Singleton<EventManager>.GetSingleton().RegisterEvent(mEventReceiver, EEventName.EN_INPUT_MOVE_CMD);

            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            // Unregisters the same receiver object that Init created, so it must run before that
            // field is replaced.
            Singleton<EventManager>.GetSingleton().UnregisterEvent(mEventReceiver, EEventName.EN_INPUT_MOVE_CMD);

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        public void Update()
        {
            if (UIModulesState.open != mState)
            {
                return;
            }

            // Only records the ratio; nothing is laid out again here.
            float nowRatio = (float)Screen.width / (float)Screen.height;
            if (nowRatio != mNonPersistenLogicMember.mOldRadio)
            {
                mNonPersistenLogicMember.mOldRadio = nowRatio;
            }
        }

        public void LateUpdate()
        {
            
        }

        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_2000,
                UI2DBase.IntractiveWhitSceneType.InValid);
            mUI2DBase.LogicUIName = GuideManager.ExcludeKeyName + mUIName;
            mUI2DBase.Show("");

            // A static flag on EasyJoystick. It stays true until Close in this class sets it back.
            EasyJoystick.mHideDeadTexture = true;

            mState = UIModulesState.open;
        }

        public void Close(bool force, bool editor = false)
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
                    // True when a move command closed the guide, false when Hide forced it.
                    funcParm["Result"] = !force;
                    evt.AddParam("funParam", funcParm);
                    // Cleared before sending, so a handler that sets a new id during SendEvent
                    // keeps it.
                    mUserData = -1;
                    Singleton<EventManager>.GetSingleton().SendEvent(evt);
                }
                else
                {
                    // A close with no caller id logs an exception unless editor is true. The UI is
                    // still torn down and the joystick flag is still reset below.
                    if (!editor)
                    {
                        Debug.LogException(new System.Exception("why the userdata is -1 in run time state??? except editor state!!!"));
                    }
                }

                // Undoes the flag set in Open. This runs only when the guide was open.
                EasyJoystick.mHideDeadTexture = false;
            }
        }

        /// <summary>
        /// Any move command closes the guide unforced. Other events are ignored, and true is
        /// returned either way.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                case EEventName.EN_INPUT_MOVE_CMD:
                    Close(false);
                    break;
            }

            return true;
        }

        /// <summary>
        /// The prompt label and finger are found by fixed child paths under the created UI. Only
        /// the tween's end point and duration are set; its start position is left as it is.
        /// </summary>
        public void Show(string prompt, float shouZhiDest_X, float shouZhiDest_Y, float shouZhiMoveTime)
        {
            Open();

            UILabel promptTextLb = mUI2DBase.GameObject.transform.FindChild("GuideJoyStick/TiShi/WenZhi").gameObject.GetComponent<UILabel>();
            promptTextLb.text = "[402A14]" + prompt + "[-]";

            TweenPosition shouZhiTween = mUI2DBase.GameObject.transform.FindChild("GuideJoyStick/ShouZhi").gameObject.GetComponent<TweenPosition>();
            shouZhiTween.to = new Vector3(shouZhiDest_X, shouZhiDest_Y, 0.0f);
            shouZhiTween.duration = shouZhiMoveTime;
        }

        public void Hide()
        {
            Close(true);
        }

        /// <summary>
        /// Finds the depth of the nearest ancestor with a UIPanel, starting at the parent. depth is
        /// left unchanged when no ancestor has one.
        /// </summary>
        private void GetDepth(GameObject collider, ref int depth)
        {
            if (null != collider.transform.parent)
            {
                if (null != collider.transform.parent.gameObject.GetComponent<UIPanel>())
                {
                    depth = collider.transform.parent.gameObject.GetComponent<UIPanel>().depth;
                    return;
                }

                GetDepth(collider.transform.parent.gameObject, ref depth);
            }
        }
    }
}
