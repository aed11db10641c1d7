/*
 * Drives a guide overlay that marks one press area on screen and shows a prompt label next to it.
 * A Show variant opens the UI, stores the area and prompt parameters in a fresh
 * NonPersistenLogicMember, and calls CalculateRect. CalculateRect lays the area out for the
 * current aspect ratio and converts it to a pixel rectangle; Update repeats that layout whenever
 * the screen ratio changes. While the overlay is open, any of seven EN_OPEN_GH_* events closes it
 * as a normal completion. Close unregisters those events and destroys the UI, and depending on
 * mUserData it sends EN_COROUTINE_RESTOR before always sending EN_GUIDCLICK_CLOSED.
 */
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class GuideClickChapterBuildSystem
    {
        /// <summary>
        /// Only creates the receiver. Event names are registered in Open and unregistered in Close,
        /// so the overlay hears them only while it is open.
        /// </summary>
        public void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);

            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        //ONLY FOR THE WHOLE UPDATE LOGIC ! NOT THE DRAW LOOP !!
        public void Update()
        {
            if (UIModulesState.open != mState)
                return;
            // Uses the raw Screen ratio, while CalculateRect works from ScreenAdapterSystem
            // values. Any change in the Screen.width / Screen.height ratio lays the area out
            // again.
            float cur_radio = (float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height;
            if (cur_radio != mNonPersistenLogicMember.mOldRadio)
            {
                CalculateRect();
                mNonPersistenLogicMember.mOldRadio = cur_radio;
            }
        }

        public void LateUpdate()
        {
            if (UIModulesState.open != mState)
                return;

            // Counts late updates during the current showing; the counter starts at 1 in each new
            // NonPersistenLogicMember.
            mNonPersistenLogicMember.mDelayPressActive++;
        }

        /// <summary>
        /// Any of the seven listed events ends the guide while it is open, with force false, so the
        /// restore event reports Result true. Returns true for every event, including other names
        /// and calls made while closed.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (UIModulesState.open == mState)
            {
                switch (evt.GetName())
                {
                    case EEventName.EN_OPEN_GH_ZUOZHANSHI_UI:
                    case EEventName.EN_OPEN_GH_YISHITING_UI:
                    case EEventName.EN_OPEN_GH_XUNLIANCHANG_UI:
                    case EEventName.EN_OPEN_GH_CHUFANG_UI:
                    case EEventName.EN_OPEN_GH_SHANGCHENG_UI:
                    case EEventName.EN_OPEN_GH_MAJIU_UI:
                    case EEventName.EN_OPEN_GH_YIYUAN_UI:
                        Close(false);
                        break;
                }
            }
            return true;
        }

        public void Open()
        {
            // Returning early means a second Show keeps the current UI and state object and only
            // overwrites the stored parameters.
            if (UIModulesState.open == mState)
                return;

            Singleton<EventManager>.GetSingleton().RegisterEvent(mEventReceiver, EEventName.EN_OPEN_GH_ZUOZHANSHI_UI);
            Singleton<EventManager>.GetSingleton().RegisterEvent(mEventReceiver, EEventName.EN_OPEN_GH_YISHITING_UI);
            Singleton<EventManager>.GetSingleton().RegisterEvent(mEventReceiver, EEventName.EN_OPEN_GH_XUNLIANCHANG_UI);
            Singleton<EventManager>.GetSingleton().RegisterEvent(mEventReceiver, EEventName.EN_OPEN_GH_CHUFANG_UI);
            Singleton<EventManager>.GetSingleton().RegisterEvent(mEventReceiver, EEventName.EN_OPEN_GH_SHANGCHENG_UI);
            Singleton<EventManager>.GetSingleton().RegisterEvent(mEventReceiver, EEventName.EN_OPEN_GH_MAJIU_UI);
            Singleton<EventManager>.GetSingleton().RegisterEvent(mEventReceiver, EEventName.EN_OPEN_GH_YIYUAN_UI);

            //反正每次都是new 所以不用刷新
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            // The per-showing state object was replaced just above, so no press data from a
            // previous showing survives into this one.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.LogicUIName = GuideManager.ExcludeKeyName + mUIName;
            mUI2DBase.Show("");

            mState = UIModulesState.open;
        }

        /// <summary>
        /// Sets the Result reported to the waiting function to !force. Hide passes true and so
        /// reports false, while the event-driven close passes false and reports true. editor only
        /// silences the exception logged when mUserData is -1.
        /// </summary>
        public void Close(bool force, bool editor = false)
        {
            if (UIModulesState.open == mState)
            {
                Singleton<EventManager>.GetSingleton().UnregisterEvent(mEventReceiver, EEventName.EN_OPEN_GH_ZUOZHANSHI_UI);
                Singleton<EventManager>.GetSingleton().UnregisterEvent(mEventReceiver, EEventName.EN_OPEN_GH_YISHITING_UI);
                Singleton<EventManager>.GetSingleton().UnregisterEvent(mEventReceiver, EEventName.EN_OPEN_GH_XUNLIANCHANG_UI);
                Singleton<EventManager>.GetSingleton().UnregisterEvent(mEventReceiver, EEventName.EN_OPEN_GH_CHUFANG_UI);
                Singleton<EventManager>.GetSingleton().UnregisterEvent(mEventReceiver, EEventName.EN_OPEN_GH_SHANGCHENG_UI);
                Singleton<EventManager>.GetSingleton().UnregisterEvent(mEventReceiver, EEventName.EN_OPEN_GH_MAJIU_UI);
                Singleton<EventManager>.GetSingleton().UnregisterEvent(mEventReceiver, EEventName.EN_OPEN_GH_YIYUAN_UI);
                
                //反正每次都是new 所以不用刷新
                mNonPersistenLogicMember = null;
                
                mUI2DBase.Hide();

                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                // State is set to close before any event is sent, so a handler that calls Close
                // again returns at the first check.
                mState = UIModulesState.close;

                // mUserData has three cases. int.MaxValue, set by Show_NoScript, is reset to -1
                // with no restore event. -1 logs an exception unless editor is true. Any other
                // value is sent as funID.
                if (int.MaxValue != mUserData)
                {
                    if (-1 != mUserData)
                    {
                        Event userRestorEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
                        userRestorEvent.AddParam("funID", mUserData);
                        Dictionary<string, object> funParam = new Dictionary<string, object>();
                        funParam.Add("Result", !force);
                        userRestorEvent.AddParam("funParam", funParam);
                        // mUserData is reset before SendEvent, so a value assigned to it while the
                        // event is handled is not overwritten afterwards.
                        mUserData = -1;
                        Singleton<EventManager>.GetSingleton().SendEvent(userRestorEvent);
                    }
                    else if (!editor)
                    {
                        UnityEngine.Debug.LogException(new Exception("why the userdata is -1 in run time state??? except editor state!!!"));
                    }
                }
                else
                {
                    mUserData = -1;
                }

                // Sent on every close from the open state, whichever mUserData branch ran.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GUIDCLICK_CLOSED);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);
            }
        }

        private class PressState
        {
            public bool mBeginState = false;
            public bool mEndState = false;
            public UnityEngine.Vector2 mLastTouchPos = new UnityEngine.Vector2(0, 0);
        }

        /// <summary>
        /// Per-showing state, created in Open and set to null in Close. The Show methods and
        /// CalculateRect therefore need the overlay to be open.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UnityEngine.GameObject mHodeColliderUp = null;
            public UnityEngine.GameObject mHodeColliderDown = null;
            public UnityEngine.GameObject mHodeColliderLeft = null;
            public UnityEngine.GameObject mHodeColliderRight = null;
            public UnityEngine.Vector2 mLastMousePos = new UnityEngine.Vector2(0, 0);
            public bool mAcceptPress = false;
            public bool mPressState = false;
            /// <summary>
            /// Pixel bounds of the press area computed by CalculateRect; each stays -1 until the
            /// first layout.
            /// </summary>
            public float mPressAreaScreenMinX = -1.0f;
            public float mPressAreaScreenMinY = -1.0f;
            public float mPressAreaScreenMaxX = -1.0f;
            public float mPressAreaScreenMaxY = -1.0f;
            /// <summary>
            /// Press-area x positions for screen ratios 1.5 and 1.7778; CalculateRect interpolates
            /// between them.
            /// </summary>
            public float pos_x_min = 0.0f;
            public float pos_x_max = 0.0f;
            public float pos_y = 0.0f;
            public float width = 0.0f;
            public float height = 0.0f;
            public float promptX = 0.0f;
            public float promptY = 0.0f;
            public int mCurColliderHolderDepth = -1;
            public string mPressedObjName = "";
            /// <summary>
            /// Screen width/height ratio at the last layout, compared against the current ratio in
            /// Update.
            /// </summary>
            public float mOldRadio = 0.0f;
            public int mDelayPressActive = 1;
            public Dictionary<int, PressState> mPressAreaState = new Dictionary<int, PressState>();
            public string promptText = "";
        }

        private class PersistenLogicMember
        {

        }

        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = new PersistenLogicMember();

        private UIModulesState mState = UIModulesState.init;
        private EventReceiver mEventReceiver = null;

        public UI2DBase mUI2DBase = null;

        private string mUIName = "Guide_Click";
        private string mPressArea = "PressArea";
        private string mHoldColliderUp = "QuanPingZhuDang/Up";
        private string mHoldColliderDown = "QuanPingZhuDang/Down";
        private string mHoldColliderLeft = "QuanPingZhuDang/Left";
        private string mHoldColliderRight = "QuanPingZhuDang/Right";
        private string mPrompt = "TiShiNormal";
        private string mPromptText = "TiShiNormal/WenZhi";

        //折返点ID
        public int mUserData = -1;

        private void GetDepth(UnityEngine.GameObject collider, ref int depth)
        {
            if (null != collider.transform.parent)
            {
                if (null != collider.transform.parent.gameObject.GetComponent<UIPanel>())
                {
                    depth = collider.transform.parent.gameObject.GetComponent<UIPanel>().depth;
                }
                else
                {
                    GetDepth(collider.transform.parent.gameObject, ref depth);
                }
            }
        }

        /// <summary>
        /// mirror chooses the TiShiMirror or TiShiNormal prompt node. That choice stays in mPrompt
        /// for later ShowForEditor and Show_NoScript calls, which do not set it. mUserData is not
        /// touched here.
        /// </summary>
        public void Show(float pos_x_min, float pos_x_max, float pos_y, float width, float height, float promptX, float promptY, bool mirror, string promptText, bool acceptPress = false)
        {
            Open();

            mNonPersistenLogicMember.mOldRadio = (float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height;
            mNonPersistenLogicMember.pos_x_min = pos_x_min;
            mNonPersistenLogicMember.pos_x_max = pos_x_max;
            mNonPersistenLogicMember.pos_y = pos_y;
            mNonPersistenLogicMember.width = width;
            mNonPersistenLogicMember.height = height;
            mNonPersistenLogicMember.promptX = promptX;
            mNonPersistenLogicMember.promptY = promptY;
            mNonPersistenLogicMember.promptText = promptText;

            mNonPersistenLogicMember.mAcceptPress = acceptPress;

            if (mirror == true)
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
        /// Works like Show without the mirror selection, and mAcceptPress is always false.
        /// </summary>
        public void ShowForEditor(float pos_x_min, float pos_x_max, float pos_y, float width, float height, float promptX, float promptY, string promptText)
        {
            Open();

            mNonPersistenLogicMember.mOldRadio = (float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height;
            mNonPersistenLogicMember.pos_x_min = pos_x_min;
            mNonPersistenLogicMember.pos_x_max = pos_x_max;
            mNonPersistenLogicMember.pos_y = pos_y;
            mNonPersistenLogicMember.width = width;
            mNonPersistenLogicMember.height = height;
            mNonPersistenLogicMember.promptX = promptX;
            mNonPersistenLogicMember.promptY = promptY;
            mNonPersistenLogicMember.promptText = promptText;

            mNonPersistenLogicMember.mAcceptPress = false;

            CalculateRect();
        }

        /// <summary>
        /// After layout, marks mUserData with int.MaxValue, so Close resets it to -1 and sends no
        /// EN_COROUTINE_RESTOR.
        /// </summary>
        public void Show_NoScript(float pos_x_min, float pos_x_max, float pos_y, float width, float height, float promptX, float promptY, string promptText, bool acceptPress = false)
        {
            Open();

            mNonPersistenLogicMember.mOldRadio = (float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height;
            mNonPersistenLogicMember.pos_x_min = pos_x_min;
            mNonPersistenLogicMember.pos_x_max = pos_x_max;
            mNonPersistenLogicMember.pos_y = pos_y;
            mNonPersistenLogicMember.width = width;
            mNonPersistenLogicMember.height = height;
            mNonPersistenLogicMember.promptX = promptX;
            mNonPersistenLogicMember.promptY = promptY;
            mNonPersistenLogicMember.promptText = promptText;

            mNonPersistenLogicMember.mAcceptPress = acceptPress;

            CalculateRect();

            //为了防止受到Logic里面的通信影响
            mUserData = int.MaxValue;
        }

        //当分辨率发生变化时 再一次计算相关数据
        private void CalculateRect()
        {
            // The clip region is the adapter size plus 2 in each dimension, centred on the panel
            // origin.
            mUI2DBase.GameObject.GetComponent<UIPanel>().baseClipRegion = new UnityEngine.Vector4(0, 0, ScreenAdapterSystem.AdapterWidth + 2, ScreenAdapterSystem.AdapterHeight + 2);
            
            //通过分辨率计算 出相对屏幕的坐标
            float screenRadio = ScreenAdapterSystem.ScreenRadio < ScreenAdapterSystem.MinScreenRadio ? ScreenAdapterSystem.MinScreenRadio : ScreenAdapterSystem.ScreenRadio;
            // Ratio clamped into [MinScreenRadio, MaxScreenRadio] before the interpolation below.
            screenRadio = screenRadio > ScreenAdapterSystem.MaxScreenRadio ? ScreenAdapterSystem.MaxScreenRadio : screenRadio;
            
            //做线性计算
            float draw_pos_x = (mNonPersistenLogicMember.pos_x_min + (mNonPersistenLogicMember.pos_x_max - mNonPersistenLogicMember.pos_x_min) * (screenRadio - 1.5f) / 0.2778f);
            UnityEngine.GameObject pressAreaObj = mUI2DBase.GameObject.transform.FindChild(mPressArea).gameObject;
            pressAreaObj.transform.localPosition = new UnityEngine.Vector3(draw_pos_x, mNonPersistenLogicMember.pos_y, 0);

            UIWidget widget = pressAreaObj.GetComponent<UIWidget>();
            // width and height are truncated to int for the widget, while the pixel rectangle
            // below uses the unrounded floats.
            widget.width = (int)(mNonPersistenLogicMember.width);
            widget.height = (int)(mNonPersistenLogicMember.height);
            
            mUI2DBase.GameObject.GetComponent<GuidePressArea>().Reset(ScreenAdapterSystem.AdapterHeight, ScreenAdapterSystem.AdapterWidth);

            // Only the node named by mPrompt is activated here.
            mUI2DBase.GameObject.transform.FindChild(mPrompt).gameObject.SetActive(true);
            mUI2DBase.GameObject.transform.FindChild(mPrompt).gameObject.transform.localPosition = new UnityEngine.Vector3(mNonPersistenLogicMember.promptX, mNonPersistenLogicMember.promptY, 0);
            // The text is wrapped in an NGUI colour tag, and [-] ends it.
            mUI2DBase.GameObject.transform.FindChild(mPromptText).gameObject.GetComponent<UILabel>().text = "[402A14]" + mNonPersistenLogicMember.promptText + "[-]";

            //由于这些属于EditorOnly的物体所以才在JS里面 这里如果做成了EditorOnly 就造成了无法Show非预激活的UI
            //如果FindChild放在try里面做 好像速度极慢... 参考 http://forum.unity3d.com/threads/why-find-child-is-so-slow-when-gameobject-is-in-ui.282349/
            mNonPersistenLogicMember.mHodeColliderUp = mUI2DBase.GameObject.transform.FindChild(mHoldColliderUp).gameObject;
            // The four blocker objects are fetched again on every layout and stored for the
            // current showing.
            mNonPersistenLogicMember.mHodeColliderDown = mUI2DBase.GameObject.transform.FindChild(mHoldColliderDown).gameObject;
            mNonPersistenLogicMember.mHodeColliderLeft = mUI2DBase.GameObject.transform.FindChild(mHoldColliderLeft).gameObject;
            mNonPersistenLogicMember.mHodeColliderRight = mUI2DBase.GameObject.transform.FindChild(mHoldColliderRight).gameObject;

            //由于裁剪算法的因素 需要在这里做一次转换
            float tempAdapterWidth = 0;
            float tempAdapterHeight = 0;
            // Below MinScreenRadio, the adapter height is stretched by MinScreenRadio /
            // ScreenRadio. Otherwise ManualWidth and ManualHeight are the basis.
            if (ScreenAdapterSystem.ScreenRadio < ScreenAdapterSystem.MinScreenRadio)
            {
                tempAdapterWidth = ScreenAdapterSystem.AdapterWidth;
                tempAdapterHeight = ScreenAdapterSystem.AdapterHeight * ScreenAdapterSystem.MinScreenRadio / ScreenAdapterSystem.ScreenRadio;
            }
            else
            {
                tempAdapterWidth = ScreenAdapterSystem.ManualWidth;
                tempAdapterHeight = ScreenAdapterSystem.ManualHeight;
            }

            // Converts the panel-centred area to pixels: (0.5 + x / W) * Screen.width is the
            // centre, and half the scaled width is subtracted. With W 1280, Screen.width 1920,
            // draw_pos_x 0 and width 200, the centre is 960 and the half-width 150, so MinX is 810
            // and MaxX 1110. y follows the same rule with the height basis.
            mNonPersistenLogicMember.mPressAreaScreenMinX = (0.5f + draw_pos_x / tempAdapterWidth) * UnityEngine.Screen.width - mNonPersistenLogicMember.width / tempAdapterWidth * (UnityEngine.Screen.width) / (float)2.0;
            mNonPersistenLogicMember.mPressAreaScreenMaxX = mNonPersistenLogicMember.mPressAreaScreenMinX + mNonPersistenLogicMember.width / tempAdapterWidth * (UnityEngine.Screen.width);
            mNonPersistenLogicMember.mPressAreaScreenMinY = (0.5f + mNonPersistenLogicMember.pos_y / tempAdapterHeight) * UnityEngine.Screen.height - mNonPersistenLogicMember.height / tempAdapterHeight * (UnityEngine.Screen.height) / (float)2.0;
            mNonPersistenLogicMember.mPressAreaScreenMaxY = mNonPersistenLogicMember.mPressAreaScreenMinY + mNonPersistenLogicMember.height / tempAdapterHeight * (UnityEngine.Screen.height);
        }

        /// <summary>
        /// Closes with force true, so a waiting function receives Result false.
        /// </summary>
        public void Hide()
        {
            Close(true);
        }
    }
}
