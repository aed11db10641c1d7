/*
 * Shows a guide overlay that covers the screen except for one press area and a prompt label, and
 * closes when the player clicks inside that area, or, in press mode, after a second accepted
 * press. Open creates the UI and subscribes PressAreaOnClick to UICamera.mGuideEmptyAreaPressed. A
 * Show method then fills a fresh NonPersistenLogicMember and calls CalculateRect, and Update
 * repeats that calculation when the aspect ratio changes. Close undoes Open and reports through
 * events, and mUserData selects whether a restore event carrying a function id is sent.
 */
namespace PridaTec
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// 引导点击系统
    /// </summary>
    public class GuideClickSystem
    {
        #region 成员变量
        /// <summary>
        /// UI模块状态
        /// </summary>
        private UIModulesState mState;

        /// <summary>
        /// 事件接收器
        /// </summary>
        private EventReceiver mEventReceiver;

        /// <summary>
        /// UI对象
        /// </summary>
        public UI2DBase mUI2DBase;

        /// <summary>
        /// Replaced by a new instance on every Open and set to null on Close, so layout values and
        /// press state never carry over between openings; it is only valid while open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// UI预设名
        /// </summary>
        private string mUIName = "Guide_Click";
        /// <summary>
        /// Child paths under the prefab root, resolved with FindChild in CalculateRect.
        /// </summary>
        private string mPressArea = "PressArea";
        private string mHoldColliderUp = "QuanPingZhuDang/Up";
        private string mHoldColliderDown = "QuanPingZhuDang/Down";
        private string mHoldColliderLeft = "QuanPingZhuDang/Left";
        private string mHoldColliderRight = "QuanPingZhuDang/Right";
        /// <summary>
        /// Switched between the Normal and Mirror prompt by Show's mirror flag; ShowForEditor and
        /// Show_NoScript keep whatever value was set last.
        /// </summary>
        public string mPrompt = "TiShiNormal";
        public string mPromptText = "TiShiNormal/WenZhi";

        /// <summary>
        /// 持久性逻辑成员
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember = new PersistenLogicMember();
        /// <summary>
        /// -1 means no function id, int.MaxValue means no-script mode, and any other value is a
        /// function id that Close sends back in EN_COROUTINE_RESTOR.
        /// </summary>
        public int mUserData = -1;
        #endregion

        #region 初始化

        public GuideClickSystem()
        {
        }

        public void Init()
        {
            // OnEvent ignores its event and returns true.
            this.mEventReceiver = new EventReceiver(this.OnEvent);

            this.mState = UIModulesState.init;
        }

        public void UnInit()
        {
            this.mEventReceiver = null;

            this.mState = UIModulesState.unInit;
        }
        #endregion

        #region 用户操作方法

        /// <summary>
        /// Rebuilds the press rectangle when the window's aspect ratio changes, except for guides
        /// opened by ShowForEditor.
        /// </summary>
        public void Update()
        {
            if (UIModulesState.open != this.mState)
            {
                return;
            }
            float screenRation = (float)Screen.width / (float)Screen.height;
            // Exact float comparison; the Show methods seed mOldRadio with the current ratio, so
            // the first frame after showing does not recompute.
            if (screenRation != mNonPersistenLogicMember.mOldRadio && !mNonPersistenLogicMember.mOpenWithEditor)
            {
                CalculateRect();
                mNonPersistenLogicMember.mOldRadio = screenRation;
            }
        }

        /// <summary>
        /// mDelayPressActive starts at 1 and reaches 2 after the first LateUpdate, so a press
        /// delivered in the same frame as Open is rejected by PressAreaOnClick.
        /// </summary>
        public void LateUpdate()
        {
            if (UIModulesState.open != this.mState)
            {
                return;
            }
            mNonPersistenLogicMember.mDelayPressActive += 1;
        }

        /// <summary>
        /// 打开引导点击系统
        /// </summary>
        public void Open()
        {
            // Calling Open again while open keeps the existing UI and member object, so a second
            // Show only overwrites the layout values.
            if (UIModulesState.open == this.mState)
            {
                return;
            }
            //载入新数据
            this.mNonPersistenLogicMember = new NonPersistenLogicMember();
            this.mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);
            // The logic name is the prefab name prefixed with GuideManager.ExcludeKeyName.
            this.mUI2DBase.LogicUIName = GuideManager.ExcludeKeyName + mUIName;
            this.mUI2DBase.Show("");
			
			// Must stay paired with the unsubscribe in Close, or a closed guide would still
			// receive presses.
			UICamera.mGuideEmptyAreaPressed += PressAreaOnClick;
            // Active only while the guide is open; Close deactivates it again.
            UIManager.GetSingleton().BottomEventObject.SetActive(true);

            this.mState = UIModulesState.open;
        }
        /// <summary>
        /// Does nothing unless open. force becomes the inverted Result flag: Hide passes true
        /// (Result false), while the click paths pass false (Result true). editor only silences the
        /// error logged for mUserData == -1.
        /// </summary>
        public void Close(bool force, bool editor = false)
        {
            if (UIModulesState.open == this.mState)
            {
                //还原现场
                this.mNonPersistenLogicMember = null;
                UICamera.mGuideEmptyAreaPressed -= PressAreaOnClick;

                this.mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(this.mUI2DBase);
                this.mUI2DBase = null;
                this.mState = UIModulesState.close;

                UIManager.GetSingleton().BottomEventObject.SetActive(false);

                // In no-script mode no restore event is sent and mUserData is just reset; with -1
                // outside the editor only an exception is logged.
                if (int.MaxValue != this.mUserData)
                {
                    //有点击按钮，并且点击之前是单步生效
                    if (-1 != this.mUserData)
                    {
                        Event funcEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
                        funcEvent.AddParam("funID", this.mUserData);
                        Dictionary<string, object> paramDic = new Dictionary<string, object>();
                        paramDic["Result"] = !force;  //制作强制关闭标记
                        funcEvent.AddParam("funParam", paramDic);

                        // mUserData is reset before SendEvent, so a handler that reopens the guide
                        // and sets a new id is not overwritten afterwards.
                        this.mUserData = -1;
                        EventManager.GetSingleton().SendEvent(funcEvent);
                    }
                    else if (!editor)
                    {
                        Debug.LogException(new Exception("why the userdata is -1 in run time state??? except editor state!!!"));
                    }
                    
                }
                else
                {
                    this.mUserData = -1;
                }

                //通知关闭了引导点击系统
                Event eventGuidClickClosed = EventManager.GetSingleton().CreateEvent(EEventName.EN_GUIDCLICK_CLOSED);
                EventManager.GetSingleton().SendEvent(eventGuidClickClosed);
            }
        }
        #endregion

        #region 事件处理(EN)

        private bool OnEvent(Event evt)
        {

            return true;
        }
        #endregion

        #region 工具方法

        private class PressState
		{
			public bool mBeginState;
			public bool mEndState;
			public Vector2 mLastTouchPos;
			
		}

        /// <summary>
        /// Per-opening state: the layout inputs given to Show, the derived screen rectangle, cached
        /// blocker objects and press-tracking flags.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public GameObject mHodeColliderUp;
			public GameObject mHodeColliderDown;
			public GameObject mHodeColliderLeft;
			public GameObject mHodeColliderRight;
			public Vector2 mLastMousePos;
			public bool mAcceptPress;
			public bool mPressState;
            public float pos_x_min;
            public float pos_x_max;
            public float pos_y;
            public float width;
            public float height;
            public float promptX;
            public float promptY;
            public float mOldRadio;
            public bool mOpenWithEditor;

			/// <summary>
			/// Screen-pixel bounds of the press area, with the origin at the bottom left; they stay
			/// -1 until CalculateRect runs.
			/// </summary>
			public float mPressAreaScreenMinX = -1;
			public float mPressAreaScreenMinY = -1;
			public float mPressAreaScreenMaxX = -1;
			public float mPressAreaScreenMaxY = -1;
			
			/// <summary>
			/// Panel depth of the blocker, refreshed on every press by GetDepth.
			/// </summary>
			public int mCurColliderHolderDepth = -1;

			public int mDelayPressActive = 1;

            public Dictionary<int, PressState> mPressAreaState = new Dictionary<int, PressState>();
			public string mPressedObjName = "";
			public string promptText = "";
        }

        private class PersistenLogicMember
        {
            
        }
        #endregion
        /// <summary>
        /// Places the press area and prompt in UI units and then converts the area to screen pixels
        /// for the hit test in PressAreaOnClick.
        /// </summary>
        private void CalculateRect()
        {
            //适配前，适配过程中需要超过适配区域才可以
            mUI2DBase.GameObject.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, ScreenAdapterSystem.AdapterWidth + 2, ScreenAdapterSystem.AdapterHeight + 2);

            // Clamps the adapter's screen ratio into [MinScreenRadio, MaxScreenRadio].
            float temp_bk_screen_radio = ScreenAdapterSystem.ScreenRadio < ScreenAdapterSystem.MinScreenRadio ? ScreenAdapterSystem.MinScreenRadio : ScreenAdapterSystem.ScreenRadio;
            temp_bk_screen_radio = temp_bk_screen_radio > ScreenAdapterSystem.MaxScreenRadio ? ScreenAdapterSystem.MaxScreenRadio : temp_bk_screen_radio;
            // Interpolates x linearly: ratio 1.5 gives pos_x_min and 1.5 + 0.2778 gives pos_x_max.
            // For example, min 100, max 200 and ratio 1.6389 give 100 + 100 * 0.1389 / 0.2778 =
            // 150. Clamp bounds outside that span extrapolate past either end.
            float pos_x = mNonPersistenLogicMember.pos_x_min + ((mNonPersistenLogicMember.pos_x_max - mNonPersistenLogicMember.pos_x_min) * (temp_bk_screen_radio - 1.5f) / 0.2778f);
            
            GameObject pressArea = mUI2DBase.GameObject.transform.FindChild(mPressArea).gameObject;
            pressArea.transform.localPosition = new Vector3(pos_x, mNonPersistenLogicMember.pos_y, 0);
            UIWidget widget = pressArea.GetComponent<UIWidget>();
            // Width and height are truncated to whole UI units for the widget, while the screen
            // rectangle below uses the float values.
            widget.width = (int)mNonPersistenLogicMember.width;
            widget.height= (int)mNonPersistenLogicMember.height;
            // Reset takes height first, then width.
            mUI2DBase.GameObject.GetComponent<GuidePressArea>().Reset(ScreenAdapterSystem.AdapterHeight, ScreenAdapterSystem.AdapterWidth);

            mUI2DBase.GameObject.transform.FindChild(mPrompt).gameObject.SetActive(true);
            mUI2DBase.GameObject.transform.FindChild(mPrompt).gameObject.transform.localPosition = new Vector3(mNonPersistenLogicMember.promptX, mNonPersistenLogicMember.promptY, 0);
            // Wraps the prompt in NGUI colour markup; the closing [-] restores the previous
            // colour.
            mUI2DBase.GameObject.transform.FindChild(mPromptText).gameObject.GetComponent<UILabel>().text = "[402A14]" + mNonPersistenLogicMember.promptText + "[-]";


			// The Up blocker also serves PressAreaOnClick as the reference for depth comparison.
			mNonPersistenLogicMember.mHodeColliderUp = mUI2DBase.GameObject.transform.FindChild(mHoldColliderUp).gameObject;
			mNonPersistenLogicMember.mHodeColliderDown = mUI2DBase.GameObject.transform.FindChild(mHoldColliderDown).gameObject;
			mNonPersistenLogicMember.mHodeColliderLeft = mUI2DBase.GameObject.transform.FindChild(mHoldColliderLeft).gameObject;
			mNonPersistenLogicMember.mHodeColliderRight = mUI2DBase.GameObject.transform.FindChild(mHoldColliderRight).gameObject;
			
			
			
			// temp_screen_radio actually holds a reference width in UI units. Below the minimum
			// ratio it uses the adapter width, and the adapter height stretched by MinScreenRadio
			// / ScreenRadio; otherwise it uses the manual width and height.
			float temp_screen_radio = 0;
			float temp_screen_height = 0;
			if(ScreenAdapterSystem.ScreenRadio <	ScreenAdapterSystem.MinScreenRadio)
			{
				temp_screen_radio = ScreenAdapterSystem.AdapterWidth;
				temp_screen_height = ScreenAdapterSystem.AdapterHeight * ScreenAdapterSystem.MinScreenRadio / ScreenAdapterSystem.ScreenRadio;
			}else{
				temp_screen_radio = ScreenAdapterSystem.ManualWidth;
				temp_screen_height = ScreenAdapterSystem.ManualHeight;
			}
			
			// Maps the centre-origin UI position to pixels as (0.5 + pos / refWidth) *
			// Screen.width and then subtracts half the scaled width. For example, refWidth 1136,
			// Screen.width 2272, pos_x 0 and width 200 give MinX 1136 - 200 = 936 and MaxX 1336.
			mNonPersistenLogicMember.mPressAreaScreenMinX = (0.5f + pos_x / temp_screen_radio) * Screen.width - (mNonPersistenLogicMember.width / temp_screen_radio * Screen.width / 2);
			mNonPersistenLogicMember.mPressAreaScreenMaxX = mNonPersistenLogicMember.mPressAreaScreenMinX + mNonPersistenLogicMember.width / temp_screen_radio * Screen.width;
			mNonPersistenLogicMember.mPressAreaScreenMinY = (0.5f + (mNonPersistenLogicMember.pos_y / temp_screen_height)) * Screen.height - (mNonPersistenLogicMember.height/temp_screen_height * Screen.height / 2);
			mNonPersistenLogicMember.mPressAreaScreenMaxY = mNonPersistenLogicMember.mPressAreaScreenMinY + mNonPersistenLogicMember.height/temp_screen_height * Screen.height;

        }

        /// <summary>
        /// Open must run first because it creates the member object that the following lines fill.
        /// mUserData is left as the caller set it.
        /// </summary>
        public void Show(float pos_x_min, float pos_x_max, float pos_y, float width, float height, float promptX, float promptY, bool mirror, string promptText, bool acceptPress = false)
        {
			
			Open();
            mNonPersistenLogicMember.mOldRadio = (float)Screen.width / (float)Screen.height;
            mNonPersistenLogicMember.pos_x_min = pos_x_min;
            mNonPersistenLogicMember.pos_x_max = pos_x_max;
            mNonPersistenLogicMember.pos_y = pos_y;
            mNonPersistenLogicMember.width = width;
            mNonPersistenLogicMember.height = height;
            mNonPersistenLogicMember.promptX = promptX;
            mNonPersistenLogicMember.promptY = promptY;
            mNonPersistenLogicMember.promptText = promptText;
            mNonPersistenLogicMember.mAcceptPress = acceptPress;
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
            this.CalculateRect();
        }

        /// <summary>
        /// mOpenWithEditor stops Update from recalculating, press mode is always off, and the
        /// prompt variant stays as last set.
        /// </summary>
        public void ShowForEditor(float pos_x_min, float pos_x_max, float pos_y, float width, float height, float promptX, float promptY, string promptText)
        {
            //打开界面
            Open();
            //载入新数据
            mNonPersistenLogicMember.mOpenWithEditor = true;
            mNonPersistenLogicMember.mOldRadio = (float)Screen.width / (float)Screen.height;
            mNonPersistenLogicMember.pos_x_min = pos_x_min;
            mNonPersistenLogicMember.pos_x_max = pos_x_max;
            mNonPersistenLogicMember.pos_y = pos_y;
            mNonPersistenLogicMember.width = width;
            mNonPersistenLogicMember.height = height;
            mNonPersistenLogicMember.promptX = promptX;
            mNonPersistenLogicMember.promptY = promptY;
            mNonPersistenLogicMember.promptText = promptText;
            mNonPersistenLogicMember.mAcceptPress = false;
            this.CalculateRect();
        }

        public void Show_NoScript(float pos_x_min, float pos_x_max, float pos_y, float width, float height, float promptX, float promptY, string promptText, bool acceptPress = false)
        {
            Open();
            this.mNonPersistenLogicMember.mOldRadio = (float)Screen.width / (float)Screen.height;
            this.mNonPersistenLogicMember.pos_x_min = pos_x_min;
            this.mNonPersistenLogicMember.pos_x_max = pos_x_max;
            this.mNonPersistenLogicMember.pos_y = pos_y;
            this.mNonPersistenLogicMember.width = width;
            this.mNonPersistenLogicMember.height = height;
            this.mNonPersistenLogicMember.promptX = promptX;
            this.mNonPersistenLogicMember.promptY = promptY;
            this.mNonPersistenLogicMember.promptText = promptText;
            this.mNonPersistenLogicMember.mAcceptPress = acceptPress;
            this.CalculateRect();
            // Set after the layout so that Close treats this guide as having no function to
            // restore.
            this.mUserData = int.MaxValue;
        }

		/// <summary>
		/// Filters press events in this order: UI visibility, open state and frame delay, accepted
		/// event name, panel depth, and finally the press mode or the rectangle hit test.
		/// </summary>
		private void PressAreaOnClick(GameObject pressedObj, string funcName)
		{
			// Presses are ignored while the guide's object or the 2D UI root is hidden.
			if(!mUI2DBase.GameObject.activeSelf || !UIManager.GetSingleton().GetUI2DRootVisible())
            {
                return;
            }

			
			if(UIModulesState.open != this.mState || mNonPersistenLogicMember.mDelayPressActive < 2)
			{
				return;
			}
			
            if (!mNonPersistenLogicMember.mAcceptPress)
            {
                // Without press mode only OnClick counts; with it, OnPress also counts.
                if (funcName != "OnClick")
                {
                    return;
                }
            }
            else
            {
                if (funcName != "OnClick" && funcName != "OnPress")
                {
                    return;
                }
            }
			
			
			//如果最终点击对象比自己深
			int temp_depth = -1;
			// temp_depth stays -1 when the pressed object has no ancestor UIPanel, so such presses
			// always pass the depth check.
			GetDepth(pressedObj, ref temp_depth);
			
			GetDepth(mNonPersistenLogicMember.mHodeColliderUp, ref mNonPersistenLogicMember.mCurColliderHolderDepth);
			// A press landing on a panel at or above the blocker panel's depth belongs to other UI
			// and is ignored.
			if(temp_depth >= mNonPersistenLogicMember.mCurColliderHolderDepth)
			{
				return;
			}
            // In press mode the touch position is not checked: the first accepted event only arms
            // mPressState, and the second closes with Result true.
            if (mNonPersistenLogicMember.mAcceptPress)
            {
                if (!mNonPersistenLogicMember.mPressState)
                {
                    mNonPersistenLogicMember.mPressState = true;
                }
                else
                {
                    Close(false);
                }
                return;
            }

			//按键公共点击
			if(UICamera.currentTouch.pos.x > mNonPersistenLogicMember.mPressAreaScreenMinX
					&& UICamera.currentTouch.pos.x < mNonPersistenLogicMember.mPressAreaScreenMaxX
					&& UICamera.currentTouch.pos.y > mNonPersistenLogicMember.mPressAreaScreenMinY
					&& UICamera.currentTouch.pos.y < mNonPersistenLogicMember.mPressAreaScreenMaxY)
			{
				
				// The touch must lie strictly inside the rectangle computed by CalculateRect; a
				// press exactly on an edge does not close the guide.
				Close(false, false);
			}
			
		}

        /// <summary>
        /// 直接这是打开时候， 点击隐藏
        /// </summary>
        public void Hide() 
        {
            // Force-closes the guide, so a pending function id is restored with Result false.
            Close(true);
        }

		/// <summary>
		/// Walks up the parents recursively and takes the depth of the nearest ancestor UIPanel.
		/// The object's own panel is not checked, and depth keeps its incoming value when no
		/// ancestor has a panel.
		/// </summary>
		private void GetDepth(GameObject collider, ref int depth)
		{
			if(null != collider.transform.parent)
			{
				
				
				if(null != collider.transform.parent.gameObject.GetComponent<UIPanel>())
				{
					depth = collider.transform.parent.gameObject.GetComponent<UIPanel>().depth;	
					return;
				}
				GetDepth(collider.transform.parent.gameObject, ref depth);
			}
		}
    }
}
