/*
 * Defers button setup on NGUI objects by two frames. Bind packs the target object, its owning
 * BaseUI, a buttonType flag set and the click, press and finish handlers into a CmdInfo. It files
 * that CmdInfo in a dictionary under the frame number two frames ahead. When Update is called on
 * that frame, it handles each entry whose object and screen are still live: it adds a collider and
 * the color, scale, drag and sound components the flags ask for. It then rebuilds the event
 * listener with the handlers, calls the finish callback, and drops that frame's list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
	public class UIButtonDelayMgr : Singleton<UIButtonDelayMgr> 
	{
		/// <summary>
		/// One pending binding. Bind returns it, so a caller can still change its public fields,
		/// such as mScaleTypeStyle, until Update reaches its frame.
		/// </summary>
		public class CmdInfo
		{
		    public BaseUI mBaseUI;
			public GameObject obj;
			/// <summary>
			/// Each handler is added to the listener's onClick in array order; null means no click
			/// handlers.
			/// </summary>
			public UIEventListener.VoidDelegate[] onClick;
			public UIEventListener.BoolDelegate[] onPress;
			/// <summary>
			/// Called with obj after all setup, and only if the screen was still open when the
			/// frame came.
			/// </summary>
			public UIEventListener.VoidDelegate mFinishCallback = null;
            public bool mForceButtonAudio = false;
			/// <summary>
			/// ButtonType flags, tested bit by bit in Update.
			/// </summary>
			public int mButtonType;
			/// <summary>
			/// Optional scale style: element 0 is converted to a float for the tween duration and
			/// element 1 is unboxed as the pressed scale. Null keeps 0.1 s and 1.05.
			/// </summary>
			public object[] mScaleTypeStyle;
		
			public CmdInfo(BaseUI baseUI, GameObject _obj, UIEventListener.VoidDelegate[] _onClick, UIEventListener.BoolDelegate[] _onPress, int _ButtonType, UIEventListener.VoidDelegate finishCallback, bool forceButtonAudio)
			{
			    mBaseUI = baseUI;
				obj = _obj;
				onClick = _onClick;
				onPress = _onPress;
				mButtonType = _ButtonType;
				mScaleTypeStyle = null;
				mFinishCallback = finishCallback;
			    mForceButtonAudio = forceButtonAudio;
			}
		}
		
		/// <summary>
		/// Bit flags combined into buttonType; bit 2 has no flag, so 5 means Color plus Scale and
		/// 13 adds WithChild.
		/// </summary>
		public enum ButtonType
		{
			None = 0x0,
			Color = 0x1,
			Scale = 0x4,
			WithChild = 0x8,
			DragScrollView = 0x10,

			/// <summary>
			/// BT_Mask is 0, which sets up only the collider and listener; BT_Normal and built_in
			/// equal Color.
			/// </summary>
			BT_Mask = None,
			BT_Normal = Color,
			built_in = Color
		}

		// Names the screens give a buttonType; each is a set of ButtonType flags. A name ending
		// in a number is that flag value.
		public static class EventType { public const int eNormal = (int)ButtonType.Color, MouseUp = (int)ButtonType.Color, DefaultClick = (int)ButtonType.Color, DefaultPress = (int)ButtonType.Color, DefaultHold = (int)ButtonType.Color; }
		/// <summary>
		/// For example, ECType_9 is 9 = Color (1) + WithChild (8), so the button and each child get
		/// a color tint.
		/// </summary>
		public static class MEventCDType { public const int ECType_0 = 0, ECType_4 = 4, ECType_9 = 9, ECType_16 = 16; }
		public static class EButtonGroupState { public const int State_OnStopAllLock = (int)ButtonType.Color; }
		public static class DelayTime { public const int Normal = (int)ButtonType.Color; }
		public static class DelayType { public const int Common = (int)ButtonType.Color, BaoDian = (int)ButtonType.Color; }
		public static class enumType { public const int Click = (int)ButtonType.Color, Timer = (int)ButtonType.Color; }
		/// <summary>
		/// SINGLE_3 is 3: bit 1 gives Color, and bit 2 matches no flag Update tests, so it acts
		/// like Color.
		/// </summary>
		public static class UIButtonType { public const int Defaule = (int)ButtonType.Color, SINGLE = (int)ButtonType.Color, SINGLE_3 = 3, Tween = (int)ButtonType.Scale; }
		public static class DelayLevel { public const int Level_0 = 0, Level_1 = 1; }
		public static class ePriority { public const int MaxPriority = (int)ButtonType.Color, LowPriority = (int)ButtonType.Color, CloseBtnPriority = (int)ButtonType.Color; }
		public static class EButtonType { public const int ETuiJian = (int)ButtonType.Color, ENotChange = (int)ButtonType.None; }
		public static class PressType { public const int LeftMouse = (int)ButtonType.Color; }
		public static class eBIND { public const int Delay_0 = 0, Delay_1 = 1, Delay_9 = 9; }
		public static class MouseType { public const int MT_CLICK = (int)ButtonType.Color; }
		public static class BtnClassify { public const int Close = (int)ButtonType.Color, Onechicken = (int)ButtonType.Color, ChooseHuoyueGift = (int)ButtonType.Color; }
		public static class GroupType { public const int OpenUI = (int)ButtonType.Color, YWLogic = (int)ButtonType.Color; }
		public static class EvenType { public const int EvenType_Press = (int)ButtonType.Color; }
		public static class UIButtonDelayMoudle { public const int UIButtonDelayModule_Regular = (int)ButtonType.Color, UIButtonDelayModule_CJXS = (int)ButtonType.Color; }
		public static class ButtonEvent { public const int OnClick = (int)ButtonType.Color, OnPress = (int)ButtonType.Color; }
		public static class DelayModule { public const int delayModule4 = 4; }
		public static class ButtonClickDelayType { public const int Click = (int)ButtonType.Color, BaoDian = (int)ButtonType.Color; }
		public static class EffectType { public const int ET_DEFAULT = (int)ButtonType.Color, ET_NORMAL = (int)ButtonType.Color; }
		public static class ButtonMode { public const int Common = (int)ButtonType.Color, Release2Close = (int)ButtonType.Color; }
		public static class ELiuChengKongZhi { public const int OpenOrClose = (int)ButtonType.Color, OtherClick = (int)ButtonType.Color; }
		public static class EForceIndex { public const int EF_JiHuoUI = (int)ButtonType.Color; }
		public static class EUIButtonDelayType { public const int None = (int)ButtonType.None; }
		public static class DelayStyle { public const int CLICK = (int)ButtonType.Color; }
		
		/// <summary>
		/// Pending bindings keyed by the frame number they are due on. Update removes a key once it
		/// has handled it, and each list keeps bind order.
		/// </summary>
		Dictionary<int, List<CmdInfo>> mAllOnClick = new Dictionary<int, List<CmdInfo>>();
		
		/// <summary>
		/// Files the binding two frames ahead: a bind on frame 100 runs when Update sees frame 102.
		/// Bindings made in the same frame share one list and run in the order made.
		/// </summary>
		public CmdInfo Bind(BaseUI baseUI, GameObject obj, int buttonType, UIEventListener.VoidDelegate[] onClick = null, UIEventListener.BoolDelegate[] onPress = null, UIEventListener.VoidDelegate finishCallback = null, bool forceButtonAudio = false)
		{
			int frameCount = Time.frameCount + 2;
			List<CmdInfo> frameList;
			CmdInfo info;
			
			// Both branches build the same CmdInfo; only a missing list is created and stored
			// first.
			if (mAllOnClick.TryGetValue(frameCount, out frameList))
			{
				info = new CmdInfo(baseUI, obj, onClick, onPress, buttonType, finishCallback, forceButtonAudio);
			}
			else
			{
				frameList = new List<CmdInfo>();
				info = new CmdInfo(baseUI, obj, onClick, onPress, buttonType, finishCallback, forceButtonAudio); 
				mAllOnClick.Add(frameCount, frameList);
			}
			
			frameList.Add(info);
			return info;
		}

		// The same with a single click and/or press handler.
		public CmdInfo Bind(BaseUI baseUI, GameObject obj, int buttonType, UIEventListener.VoidDelegate onClick, UIEventListener.BoolDelegate onPress = null, UIEventListener.VoidDelegate finishCallback = null, bool forceButtonAudio = false)
		{
			// Null handlers stay null rather than becoming one-element arrays holding null, so
			// Update skips them.
			return Bind(baseUI, obj, buttonType, onClick == null ? null : new UIEventListener.VoidDelegate[] { onClick }, onPress == null ? null : new UIEventListener.BoolDelegate[] { onPress }, finishCallback, forceButtonAudio);
		}

		/// <summary>
		/// Generic form for BaseUI subclasses. It forwards the click handlers to the array overload
		/// with no press handler, no finish callback and no forced sound.
		/// </summary>
		public CmdInfo Bind<T>(T baseUI, GameObject obj, int buttonType, UIEventListener.VoidDelegate[] onClick) where T : BaseUI
		{
			return Bind(baseUI, obj, buttonType, onClick, null);
		}
		
		/// <summary>
		/// Handles only the list keyed to the exact current frame, so a frame on which Update is
		/// not called leaves its list in the dictionary.
		/// </summary>
		public void Update()
		{
			List<CmdInfo> cmdList;
			// The Count check skips the lookup when nothing is pending.
			if (mAllOnClick.Count > 0 && mAllOnClick.TryGetValue(Time.frameCount, out cmdList))
			{
				for (int i = 0; i < cmdList.Count; ++i)
				{
					// An object destroyed since Bind compares equal to null under Unity's
					// overloaded equality, so it is skipped.
					if (null != cmdList[i].obj)
					{
					    //检测界面是否关闭,是则跳过
					    if(cmdList[i].mBaseUI.mState != UIModulesState.close && cmdList[i].mBaseUI.mState != UIModulesState.unInit)
					    {
					        // NGUI sends events only to objects with a collider; AddWidgetCollider
					        // fits one to the widget.
					        if (null == cmdList[i].obj.GetComponent<BoxCollider>())
					        {
					            NGUITools.AddWidgetCollider(cmdList[i].obj);
					        }
					
					        if ((cmdList[i].mButtonType & (int) ButtonType.Color) > 0)
					        {
					            // An existing UIButtonColor is left as it is, so binding the same
					            // object again keeps its first setup.
					            if (null == cmdList[i].obj.GetComponent<UIButtonColor>())
					            {
					                UIButtonColor buttonColor = cmdList[i].obj.AddComponent<UIButtonColor>();
					                buttonColor.tweenTarget = cmdList[i].obj;
					                buttonColor.duration = 0.1f;
					                buttonColor.defaultColor = Color.white;
					                buttonColor.hover = Color.white;
					                // Pressing darkens the tint to about two thirds brightness
					                // over 0.1 s; the other states stay white.
					                buttonColor.pressed = new Color(0.666f, 0.666f, 0.666f);
					                buttonColor.disabledColor = Color.white;
					            }
					        }
					
					        if ((cmdList[i].mButtonType & (int) ButtonType.Scale) > 0)
					        {
					            if (null == cmdList[i].obj.GetComponent<UIButtonScale>())
					            {
					                UIButtonScale btnScale = cmdList[i].obj.AddComponent<UIButtonScale>();
					                btnScale.tweenTarget = cmdList[i].obj.transform;
					                btnScale.hover = Vector3.one;
					
					                // With no style given, the button grows 5% over 0.1 s when
					                // pressed.
					                if (cmdList[i].mScaleTypeStyle == null)
					                {
					                    btnScale.duration = 0.1f;
					                    btnScale.pressed = new Vector3(1.05f, 1.05f, 1.05f);
					                }
					                else
					                {
                                        // Element 0 may be any convertible number, e.g. a double
                                        // 0.2 becomes 0.2f. Element 1 must be a boxed Vector3 or
                                        // the cast throws.
                                        btnScale.duration = Convert.ToSingle(cmdList[i].mScaleTypeStyle[0]);
					                    btnScale.pressed = (Vector3)cmdList[i].mScaleTypeStyle[1];
					                }
					            }
					        }
					        // Child tints and scales are added to obj itself, one component per
					        // child, each aimed at that child. They are added every time an entry
					        // runs: a button with three children and Color gets three more
					        // UIButtonColor components.
					        if ((cmdList[i].mButtonType & (int)ButtonType.WithChild) > 0)
					        {
					            // WithChild alone adds nothing; it needs Color or Scale set too.
					            if ((cmdList[i].mButtonType & (int)ButtonType.Color) > 0)
					            {
					                for (int j = 0; j < cmdList[i].obj.transform.childCount; ++j )
					                {
					                    UIButtonColor buttonColor = cmdList[i].obj.AddComponent<UIButtonColor>();
					                    buttonColor.tweenTarget = cmdList[i].obj.transform.GetChild(j).gameObject;
					                    buttonColor.duration = 0.1f;
					                    buttonColor.defaultColor = Color.white;
					                    buttonColor.hover = Color.white;
					                    buttonColor.pressed = new Color(0.666f, 0.666f, 0.666f);
					                    buttonColor.disabledColor = Color.white;
					                }
					            }
					            if ((cmdList[i].mButtonType & (int)ButtonType.Scale) > 0)
					            {
					                for (int j = 0; j < cmdList[i].obj.transform.childCount; ++j)
					                {
					                    UIButtonScale btnScale = cmdList[i].obj.AddComponent<UIButtonScale>();
					                    btnScale.tweenTarget = cmdList[i].obj.transform.GetChild(j);
					                    btnScale.hover = Vector3.one;
					                    if (cmdList[i].mScaleTypeStyle == null)
					                    {
					                        btnScale.duration = 0.1f;
					                        btnScale.pressed = new Vector3(1.05f, 1.05f, 1.05f);
					                    }
					                    else
					                    {
					                        btnScale.duration = Convert.ToSingle(cmdList[i].mScaleTypeStyle[0]);
					                        btnScale.pressed = (Vector3)cmdList[i].mScaleTypeStyle[1];
					                    }
					                }
					            }
                                
					        }
					        if ((cmdList[i].mButtonType & (int)ButtonType.DragScrollView) > 0)
					        {
					            if (null == cmdList[i].obj.GetComponent<UIDragScrollView>())
					            {
					                cmdList[i].obj.AddComponent<UIDragScrollView>();
					            }
					        }

					        // An existing sound component is reused, and only its forced click
					        // sound type is set.
					        if (cmdList[i].mForceButtonAudio)
					        {
					            var soundCmp = cmdList[i].obj.GetComponent<UIButtonSound>();
					            if (null == soundCmp)
					            {
					                soundCmp = cmdList[i].obj.AddComponent<UIButtonSound>();
					            }
					            soundCmp.mForceOnClickSoundType = 1;	//设置为确定键效果音
					        }

					        // DestroyImmediate removes the old listener at once, so
					        // UIEventListener.Get below adds a fresh one. The handlers the old
					        // listener held are dropped and only this bind's handlers remain. A
					        // deferred Destroy would leave the old listener for Get to find within
					        // this frame.
					        UIEventListener uiEL = cmdList[i].obj.GetComponent<UIEventListener>();
					        if (null != uiEL)
					        {
					            UnityEngine.Object.DestroyImmediate(uiEL);
					        }

					        if (cmdList[i].onClick != null)
					        {
					            for (int k = 0; k < cmdList[i].onClick.Length; ++k)
					            {
					                // Get is called once per handler; after the first call it
					                // finds the listener just added.
					                UIEventListener.Get(cmdList[i].obj).onClick += cmdList[i].onClick[k];
					            }
					        }
					        if (cmdList[i].onPress != null)
					        {
					            for (int k = 0; k < cmdList[i].onPress.Length; ++k)
					            {
					                UIEventListener.Get(cmdList[i].obj).onPress += cmdList[i].onPress[k];
					            }
					        }
					        // Runs last, after components and handlers are in place, so the
					        // callback sees the finished button.
					        if (cmdList[i].mFinishCallback != null)
					        {
					            cmdList[i].mFinishCallback(cmdList[i].obj);
					        }
					    }
					}
				}
				
				// Entries skipped for a missing object or closed screen are dropped with the list,
				// not retried on a later frame.
				cmdList.Clear();
				mAllOnClick.Remove(Time.frameCount);
			}
		}
			
	}
}
