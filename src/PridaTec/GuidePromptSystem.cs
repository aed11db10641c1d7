/*
 * Shows a ShouZhi hint with a prompt label and closes it on the first new touch after a delay.
 * Show or ShowForEditor opens the UI through Open, fills a fresh NonPersistenLogicMember and calls
 * CalculateRect to place the hint and the prompt; Update redoes that layout when the aspect ratio
 * changes. LateUpdate adds up unscaled time and, once mDelayCloseTime has passed, closes on any
 * touch that begins. Close then reports the result to the caller stored in mUserData through an
 * EN_COROUTINE_RESTOR event.
 */
namespace PridaTec {
    using System.Collections.Generic;
    using System;
    using UnityEngine;

    public class GuidePromptSystem {
        class NonPersistenLogicMember {
            public float shouZhi_min_x;
            public float shouZhi_max_x;
            public float shouZhi_y;
            public float promptX;
            public float promptY;

            /// <summary>
            /// mDelayCloseTime is the number of seconds before touches may close the view;
            /// mTimeDetla is the unscaled time added up toward it since Open.
            /// </summary>
            public float mDelayCloseTime;
            public float mOldRadio;
            public float mTimeDetla;
            /// <summary>
            /// Set by ShowForEditor; it stops relayout on ratio changes and disables closing by
            /// touch.
            /// </summary>
            public bool mOpenWithEditor;

            public string promptText = "";
        }

        class PersistenLogicMember {

        }

        UIModulesState mState;
        EventReceiver mEventReceiver;
        public UI2DBase mUI2DBase;

        NonPersistenLogicMember mNonPersistenLogicMember;

        string mUIName = "Guide_Prompt";
        string mHandle = "ShouZhi";
        public string mPrompt = "TiShiNormal";
        public string mPromptText = "TiShiNormal/WenZhi";
        PersistenLogicMember mPersistenLogicMember = new PersistenLogicMember();
        /// <summary>
        /// Caller id returned as funID on close; -1 means no caller is waiting.
        /// </summary>
        public int mUserData = -1;

        public GuidePromptSystem() {
        }

        public void Init() {
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
        }

        public void UnInit() {
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Update() {
            if (UIModulesState.open != mState) {
                return;
            }

            float nowRatio = (float)(UnityEngine.Screen.width) / (float)UnityEngine.Screen.height;
            if (nowRatio != mNonPersistenLogicMember.mOldRadio && !mNonPersistenLogicMember.mOpenWithEditor) {
                CalculateRect();
                mNonPersistenLogicMember.mOldRadio = nowRatio;
            }
        }

        public void LateUpdate() {
            // Views opened by ShowForEditor are never closed by touch here.
            if (UIModulesState.open == mState && ConnectDetectSystem.GetSingleton().NetState && !ConnectDetectSystem.GetSingleton().OtherPlaceLand && !mNonPersistenLogicMember.mOpenWithEditor) {
                // Unscaled time keeps counting when Time.timeScale is 0. With a delay of 1.5 at 60
                // frames per second, touches are ignored for about the first 90 frames, and a
                // touch that began earlier is not remembered.
                mNonPersistenLogicMember.mTimeDetla += Time.unscaledDeltaTime;
                if (mNonPersistenLogicMember.mTimeDetla > mNonPersistenLogicMember.mDelayCloseTime) {
                    bool mAnyIputMean = false;
                    for (int i = 0; i < UnityEngine.Input.touchCount; ++i) {
                        UnityEngine.Touch nTouch = UnityEngine.Input.GetTouch(i);
                        // Only a touch in its Began phase counts; fingers that are already down or
                        // moving do not.
                        if (nTouch.phase == TouchPhase.Began) {
                            mAnyIputMean = true;
                            break;
                        }
                    }

                    if (mAnyIputMean) {
                        // Force false makes Close report Result true to the caller.
                        Close(false);
                    }
                }
            }
        }

        public void Open() {
            // Returning early means a second Show while already open keeps the existing UI and
            // member object.
            if (UIModulesState.open == mState) {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.LogicUIName = GuideManager.ExcludeKeyName + mUIName;
            mUI2DBase.Show("");
            mState = UIModulesState.open;
        }

        /// <summary>
        /// Does nothing unless open. Force true, as Hide passes, reports Result false; force false
        /// reports true. Unlike the drag view, this does not touch BottomEventObject.
        /// </summary>
        public void Close(bool force, bool editor = false) {
            if (UIModulesState.open == mState) {
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                if (-1 != mUserData) {
                    Event nEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
                    nEvent.AddParam("funID", mUserData);
                    Dictionary<string, object> ret = new Dictionary<string, object>();
                    ret["Result"] = !force;
                    nEvent.AddParam("funParam", ret);
                    // Cleared before SendEvent, so an id that a handler stores during the send is
                    // not overwritten.
                    mUserData = -1;
                    EventManager.GetSingleton().SendEvent(nEvent);
                } else {
                    if (!editor) {
                        UnityEngine.Debug.LogException(new Exception("why the userdata is -1 in run time state??? except editor state!!!"));
                    }
                }
            }
        }

        bool OnEvent(Event evt) {
            return true;
        }

        /// <summary>
        /// Clamps the screen ratio into the range from MinScreenRadio to MaxScreenRadio, then
        /// positions the hint and fills the chosen prompt child.
        /// </summary>
        void CalculateRect() {
            float mUseOldRatio;
            if (ScreenAdapterSystem.ScreenRadio < ScreenAdapterSystem.MinScreenRadio) {
                mUseOldRatio = ScreenAdapterSystem.MinScreenRadio;
            } else {
                mUseOldRatio = ScreenAdapterSystem.ScreenRadio;
            }

            if (mUseOldRatio > ScreenAdapterSystem.MaxScreenRadio) {
                mUseOldRatio = ScreenAdapterSystem.MaxScreenRadio;
            }

            // Same interpolation as the drag areas: ratio 1.5 gives shouZhi_min_x, 1.7778 gives
            // shouZhi_max_x, and 1.6389 lands halfway between them.
            float mShouZhi_x = mNonPersistenLogicMember.shouZhi_min_x + (mNonPersistenLogicMember.shouZhi_max_x - mNonPersistenLogicMember.shouZhi_min_x) * (mUseOldRatio - 1.5f) / 0.2778f;
            mUI2DBase.GameObject.transform.FindChild(mHandle).gameObject.transform.localPosition = new Vector3(mShouZhi_x, mNonPersistenLogicMember.shouZhi_y, 0.0f);

            mUI2DBase.GameObject.transform.FindChild(mPrompt).gameObject.SetActive(true);
            mUI2DBase.GameObject.transform.FindChild(mPrompt).gameObject.transform.localPosition = new Vector3(mNonPersistenLogicMember.promptX, mNonPersistenLogicMember.promptY, 0.0f);
            // The text is wrapped in an NGUI colour tag, and [-] closes it.
            mUI2DBase.GameObject.transform.FindChild(mPromptText).gameObject.GetComponent<UILabel>().text = "[402A14]" + mNonPersistenLogicMember.promptText + "[-]";
        }

        /// <summary>
        /// Open must come first because it creates the member object written below; delayTime
        /// becomes mDelayCloseTime, and mirror picks which prompt child is used.
        /// </summary>
        public void Show(float shouZhi_min_x, float shouZhi_max_x, float shouZhi_y, float promptX, float promptY, bool mirror, string promptText, float delayTime) {
            Open();
            mNonPersistenLogicMember.mOldRadio = (float)(UnityEngine.Screen.width) / (float)UnityEngine.Screen.height;
            mNonPersistenLogicMember.shouZhi_min_x = shouZhi_min_x;
            mNonPersistenLogicMember.shouZhi_max_x = shouZhi_max_x;
            mNonPersistenLogicMember.shouZhi_y = shouZhi_y;
            mNonPersistenLogicMember.promptX = promptX;
            mNonPersistenLogicMember.promptY = promptY;
            mNonPersistenLogicMember.promptText = promptText;
            mNonPersistenLogicMember.mDelayCloseTime = delayTime;

            if (mirror) {
                mPrompt = "TiShiMirror";
                mPromptText = "TiShiMirror/WenZhi";
            } else {
                mPrompt = "TiShiNormal";
                mPromptText = "TiShiNormal/WenZhi";
            }

            CalculateRect();
        }

        /// <summary>
        /// Editor variant: prompt position and text stay 0 and empty, and the view stays open until
        /// Hide or Close is called.
        /// </summary>
        public void ShowForEditor(float shouZhi_min_x, float shouZhi_max_x, float shouZhi_y) {
            Open();
            mNonPersistenLogicMember.mOpenWithEditor = true;
            mNonPersistenLogicMember.mOldRadio = (float)(UnityEngine.Screen.width) / (float)UnityEngine.Screen.height;
            mNonPersistenLogicMember.shouZhi_min_x = shouZhi_min_x;
            mNonPersistenLogicMember.shouZhi_max_x = shouZhi_max_x;
            mNonPersistenLogicMember.shouZhi_y = shouZhi_y;
            CalculateRect();
        }

        /// <summary>
        /// Closes with force true, so a waiting caller gets Result false; a missing caller id is
        /// logged.
        /// </summary>
        public void Hide() {
            Close(true);
        }

        /// <summary>
        /// Walks up the parents recursively and writes the depth of the nearest ancestor that has a
        /// UIPanel; if none is found, depth keeps its incoming value.
        /// </summary>
        private void GetDepth(GameObject collider, ref int depth) {
            if (null != collider.transform.parent) {
                if (null != collider.transform.parent.gameObject.GetComponent<UIPanel>()) {
                    depth = collider.transform.parent.gameObject.GetComponent<UIPanel>().depth;
                } else {
                    GetDepth(collider.transform.parent.gameObject, ref depth);
                }
            }
        }
    }
}
