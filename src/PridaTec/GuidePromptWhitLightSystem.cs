/*
 * Shows a guide overlay that highlights one rectangular area, places a prompt bubble beside it,
 * and closes on the first new touch. Show opens the UI through Open, stores the layout in a
 * NonPersistenLogicMember created for each opening, and lays it out with CalculateRect. Update
 * lays it out again whenever the screen's width-to-height ratio changes. LateUpdate and Hide both
 * end in Close, which destroys the UI. When a caller has set mUserData, Close also sends an
 * EN_COROUTINE_RESTOR event carrying that id and a Result flag, so the waiting caller can resume.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class GuidePromptWhitLightSystem
    {
        /// <summary>
        /// Lifecycle state. Update, LateUpdate and Close act only while it is open, and Open
        /// returns early when it already is.
        /// </summary>
        private UIModulesState mState;
        private EventReceiver mEventReceiver;        
        public UI2DBase mUI2DBase;
        private NonPersistenLogicMember mNonPersistenLogicMember;

        private string mLightArea = "LightArea";
        private string mUIName = "Guide_Prompt_Light";
        public string mPrompt = "TiShiNormal";
        public string mPromptText = "TiShiNormal/WenZhi";

        /// <summary>
        /// Layout for the current opening. Open creates it fresh and Close sets it to null, so it
        /// must not be read once the guide is closed.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public float pos_x_min = 0f;
            public float pos_x_max = 0f;
            public float pos_y = 0f;
            public float width = 0f;
            public float height = 0f;
            public float promptX = 0f;
            public float promptY = 0f;            
            /// <summary>
            /// Screen width divided by height at the last layout. Update compares against it to
            /// detect a change.
            /// </summary>
            public float mOldRadio = 0;
            public string promptText = "";
        }

        private class PersistenLogicMember
        {
        }

        private PersistenLogicMember mPersistenLogicMember = new PersistenLogicMember();

        /// <summary>
        /// Id of the waiting caller to resume on close. -1 means none, and Close puts it back to -1
        /// after sending the event.
        /// </summary>
        public int mUserData = -1;

        public GuidePromptWhitLightSystem()
        {
        }

        public void Init()
        {
            // OnEvent on this receiver returns true without acting on the event.
            mEventReceiver = new EventReceiver(OnEvent);

            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        public void Update()
        {
            if (UIModulesState.open != mState)
            {
                return;
            }

            // For example, a 1280x720 window gives about 1.7778. Any resize or rotation that
            // changes this value triggers a new layout, and the new value is then stored.
            float nowRatio = (float)Screen.width / (float)Screen.height;
            if (nowRatio != mNonPersistenLogicMember.mOldRadio)
            {
                CalculateRect();
                mNonPersistenLogicMember.mOldRadio = nowRatio;
            }
        }

        public void LateUpdate()
        {
            // Touches close the guide only while ConnectDetectSystem's NetState is true and
            // OtherPlaceLand is false. Otherwise touches are ignored and the guide stays up.
            if (UIModulesState.open == mState
                && Singleton<ConnectDetectSystem>.GetSingleton().NetState
                && !Singleton<ConnectDetectSystem>.GetSingleton().OtherPlaceLand)
            {
                // gester detect
                bool haveGesterPress = false;
                // Only a finger whose phase is Began this frame counts. Fingers held or moving
                // from earlier frames do not close the guide.
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    Touch touchItem = Input.GetTouch(i);
                    if (TouchPhase.Began == touchItem.phase)
                    {
                        haveGesterPress = true;
                        break;
                    }
                }

                if (haveGesterPress)
                {
                    // Not forced, so the resumed caller receives Result true.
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

            // A fresh layout object for each opening, so values from an earlier opening do not
            // carry over.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_2000,
                UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.LogicUIName = GuideManager.ExcludeKeyName + mUIName;
            mUI2DBase.Show("");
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
                    // Tells the waiting caller to resume. funID is mUserData, and funParam.Result
                    // is true for a touch close and false for a forced close such as Hide.
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
                    evt.AddParam("funID", mUserData);
                    Dictionary<string, object> funcParm = new Dictionary<string, object>();
                    funcParm["Result"] = !force;
                    evt.AddParam("funParam", funcParm);
                    // Cleared before sending, so a handler that shows the guide again and sets a
                    // new id during SendEvent keeps that new id.
                    mUserData = -1;
                    Singleton<EventManager>.GetSingleton().SendEvent(evt);
                }
                else
                {
                    if (!editor)
                    {
                        // A close with no caller id is logged as an exception unless editor is
                        // true. The UI has already been torn down either way.
                        Debug.LogException(new System.Exception("why the userdata is -1 in run time state??? except editor state!!!"));
                    }                   
                }
            }
        }

        private bool OnEvent(Event evt)
        {
            return true;
        }

        /// <summary>
        /// Positions and sizes the highlight and the prompt from the stored layout and
        /// ScreenAdapterSystem's adapted size. It needs the UI open and mNonPersistenLogicMember
        /// set.
        /// </summary>
        private void CalculateRect()
        {
            // 调整遮罩
            mUI2DBase.GameObject.GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, ScreenAdapterSystem.AdapterWidth + 2, ScreenAdapterSystem.AdapterHeight + 2);
            // The ratio is clamped into the range MinScreenRadio to MaxScreenRadio before it is
            // used.
            float finalScreenRadio = (ScreenAdapterSystem.ScreenRadio < ScreenAdapterSystem.MinScreenRadio) ? ScreenAdapterSystem.MinScreenRadio : ScreenAdapterSystem.ScreenRadio;
            finalScreenRadio = (finalScreenRadio > ScreenAdapterSystem.MaxScreenRadio) ? ScreenAdapterSystem.MaxScreenRadio : finalScreenRadio;
            // X moves linearly with the clamped ratio: it equals pos_x_min at 1.5 and pos_x_max at
            // 1.7778. Example: min 100, max 200 and ratio 1.6389 give 100 * 0.1389 / 0.2778 = 50,
            // so x is 150. Above 1.7778 the value goes past pos_x_max unless the clamp stops it.
            float XOffset = (mNonPersistenLogicMember.pos_x_max - mNonPersistenLogicMember.pos_x_min) * (finalScreenRadio - 1.5f) / 0.2778f;
            float pos_x = mNonPersistenLogicMember.pos_x_min + XOffset;
            GameObject lightArea = mUI2DBase.GameObject.transform.FindChild(mLightArea).gameObject;
            lightArea.transform.localPosition = new Vector3(pos_x, mNonPersistenLogicMember.pos_y, 0.0f);
            UIWidget lightBg = lightArea.GetComponent<UIWidget>();
            // Width and height are truncated to int, so 120.9 becomes 120.
            lightBg.width = (int)mNonPersistenLogicMember.width;
            lightBg.height = (int)mNonPersistenLogicMember.height;
            // GuidePressArea.Reset takes the adapted height first, then the width.
            mUI2DBase.GameObject.GetComponent<GuidePressArea>().Reset(ScreenAdapterSystem.AdapterHeight, ScreenAdapterSystem.AdapterWidth);
            mUI2DBase.GameObject.transform.FindChild(mPrompt).gameObject.SetActive(true);
            mUI2DBase.GameObject.transform.FindChild(mPrompt).gameObject.transform.localPosition = new Vector3(mNonPersistenLogicMember.promptX, mNonPersistenLogicMember.promptY, 0.0f);
            UILabel promptTextLb = mUI2DBase.GameObject.transform.FindChild(mPromptText).gameObject.GetComponent<UILabel>();
            // NGUI colour markup wraps the text, and [-] ends the colour.
            promptTextLb.text = "[402A14]" + mNonPersistenLogicMember.promptText + "[-]";
        }

        /// <summary>
        /// Opens the UI if needed, stores the layout, picks the normal or mirrored prompt node and
        /// lays everything out at once. Calling it while already open reuses the open UI and
        /// overwrites the stored layout.
        /// </summary>
        public void Show(float pos_x_min, float pos_x_max, float pos_y, float width, float height, float promptX, float promptY, bool mirror, string promptText)
        {
            Open();

            // Recording the current ratio here stops the next Update from repeating the layout
            // done below.
            mNonPersistenLogicMember.mOldRadio = (float)Screen.width / (float)Screen.height;

            mNonPersistenLogicMember.pos_x_min = pos_x_min;
            mNonPersistenLogicMember.pos_x_max = pos_x_max;
            mNonPersistenLogicMember.pos_y = pos_y;
            mNonPersistenLogicMember.width = width;
            mNonPersistenLogicMember.height = height;
            mNonPersistenLogicMember.promptX = promptX;
            mNonPersistenLogicMember.promptY = promptY;
            mNonPersistenLogicMember.promptText = promptText;

            // CalculateRect activates only the chosen prompt node and does not touch the other
            // one.
            if(mirror)
            {
                mPrompt = "TiShiMirror";
                mPromptText = "TiShiMirror/WenZhi";
            }
            else
            {
                mPrompt = "TiShiNormal";
                mPromptText = "TiShiNormal/WenZhi";
            }            
            CalculateRect();
        }

        /// <summary>
        /// Forced close, so the resumed caller receives Result false.
        /// </summary>
        public void Hide()
        {
            Close(true);
        }

        /// <summary>
        /// Starts at the parent of collider, not the object itself. It writes the depth of the
        /// first ancestor that has a UIPanel, and leaves depth as passed when no ancestor has one.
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
