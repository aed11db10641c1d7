/*
 * Shows a guided drag tutorial overlay and closes it once the player drags a finger from one
 * screen area to another. Show or ShowForEditor opens the UI through Open, stores the layout in a
 * fresh NonPersistenLogicMember and calls CalculateRect, which places the two drag areas, the
 * animated ShouZhi handle and the prompt, and turns the begin and end areas into screen-pixel
 * rectangles. LateUpdate tests touches against those rectangles each frame, Update reruns
 * CalculateRect when the aspect ratio changes, and Close tears the UI down and reports the result
 * through an EN_COROUTINE_RESTOR event carrying mUserData. Open must run first, because the
 * per-open state object is null while the view is not open.
 */
namespace PridaTec {
    using System.Collections.Generic;
    using System;
    using UnityEngine;

    public class GuideDragSystem {
        /// <summary>
        /// Tracks one finger: mBeginState is set when it goes down inside the begin rectangle,
        /// mEndState when it lifts inside the end rectangle.
        /// </summary>
        class PressState {
            public bool mBeginState = false;
            public bool mEndState = false;
        }

        /// <summary>
        /// Holds everything for one showing of the view; Open creates it and Close sets it to null,
        /// so touch tracking and layout do not carry over from one open-close cycle to the next.
        /// </summary>
        class NonPersistenLogicMember {
            public bool mPressAreaBeginState = false;
            public bool mPressAreaEndState = false;

            /// <summary>
            /// Screen-pixel bounds of the begin rectangle, filled by CalculateRect; the -1 defaults
            /// make every strict comparison in LateUpdate fail, so no touch counts until the layout
            /// has been computed.
            /// </summary>
            public float mPressAreaBeginScreenMinX = -1.0f;
            public float mPressAreaBeginScreenMinY = -1.0f;
            public float mPressAreaBeginScreenMaxX = -1.0f;
            public float mPressAreaBeginScreenMaxY = -1.0f;

            /// <summary>
            /// Screen-pixel bounds of the end rectangle, with the same -1 defaults.
            /// </summary>
            public float mPressAreaEndScreenMinX = -1.0f;
            public float mPressAreaEndScreenMinY = -1.0f;
            public float mPressAreaEndScreenMaxX = -1.0f;
            public float mPressAreaEndScreenMaxY = -1.0f;

            /// <summary>
            /// Layout in UI local units as passed to Show; CalculateRect interpolates each area's x
            /// between its _min and _max from the screen ratio, while y, width and height are used
            /// as given.
            /// </summary>
            public float area1_pos_x_min;
            public float area1_pos_x_max;
            public float area1_pos_y;
            public float area1_width;
            public float area1_height;
            public float area2_pos_x_min;
            public float area2_pos_x_max;
            public float area2_pos_y;
            public float area2_width;
            public float area2_height;
            /// <summary>
            /// isHorizontal picks which of the two full-screen overlay children is shown; DragDir
            /// true makes area1 the begin area and area2 the end area, false swaps them.
            /// </summary>
            public bool isHorizontal;
            public bool DragDir;
            public float DragTime; // 拖动过去的时间
            public float promptX;
            public float promptY;
            /// <summary>
            /// Width/height ratio at the last layout; Update compares the current ratio against it
            /// to detect a resize or rotation.
            /// </summary>
            public float mOldRadio;
            /// <summary>
            /// Set only by ShowForEditor; stops Update from redoing the layout when the ratio
            /// changes.
            /// </summary>
            public bool mOpenWithEditor;

            /// <summary>
            /// Per-finger state keyed by Touch.fingerId; entries are added on first sight and are
            /// discarded only when Open builds a new member object.
            /// </summary>
            public Dictionary<int, PressState> mPressAreaState = new Dictionary<int, PressState>();
            public string promptText = "";
        }

        class PersistenLogicMember {

        }

        /// <summary>
        /// Lifecycle state; Update, LateUpdate and Close do their work only while it is open.
        /// </summary>
        UIModulesState mState;
        EventReceiver mEventReceiver;
        public UI2DBase mUI2DBase;

        NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// Child paths looked up under the created UI's GameObject; mPromptText is a path below
        /// mPrompt, and Show reassigns both from its mirror flag.
        /// </summary>
        string mUIName = "Guide_Drag";
        string mPressArea1 = "DragArea1";
        string mPressArea2 = "DragArea2";
        string mAperture = "GuangQuan";
        string mQuanPingZhuDang_ShuiPing = "QuanPingZhuDang_ShuiPing";
        string QuanPingZhuDang_ChuiZhi = "QuanPingZhuDang_ChuiZhi";
        string mHandle = "ShouZhi";
        public string mPrompt = "TiShiNormal";
        public string mPromptText = "TiShiNormal/WenZhi";
        PersistenLogicMember mPersistenLogicMember = new PersistenLogicMember();
        /// <summary>
        /// Caller id sent back as funID when the view closes; -1 means no caller is waiting.
        /// </summary>
        public int mUserData = -1;

        public GuideDragSystem() {
        }

        /// <summary>
        /// Creates the event receiver bound to OnEvent, which returns true for every event, and
        /// marks the module initialised; Open does not require this state.
        /// </summary>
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

            // Example: rotating from 1920x1080 to 1080x1920 changes the ratio from 1.7778 to
            // 0.5625 and triggers a new layout; views opened by ShowForEditor keep their first
            // layout.
            float nowRatio = (float)(UnityEngine.Screen.width) / (float)UnityEngine.Screen.height;
            if (nowRatio != mNonPersistenLogicMember.mOldRadio && !mNonPersistenLogicMember.mOpenWithEditor) {
                CalculateRect();
                mNonPersistenLogicMember.mOldRadio = nowRatio;
            }
        }

        public void LateUpdate() {
            // Touches are ignored unless the view is open, the network state flag is set and
            // OtherPlaceLand is false.
            if (UIModulesState.open == mState && ConnectDetectSystem.GetSingleton().NetState && ! ConnectDetectSystem.GetSingleton().OtherPlaceLand) {
                for (int i = 0; i < UnityEngine.Input.touchCount; ++i) {
                    UnityEngine.Touch nTouch = UnityEngine.Input.GetTouch(i);

                    // 多点触摸
                    if (!mNonPersistenLogicMember.mPressAreaState.ContainsKey(nTouch.fingerId)) {
                        mNonPersistenLogicMember.mPressAreaState.Add(nTouch.fingerId, new PressState());
                    }

                    PressState nPState = mNonPersistenLogicMember.mPressAreaState[nTouch.fingerId];
                    // A touch that begins outside the begin rectangle leaves mBeginState false, so
                    // its later release cannot complete the gesture.
                    if (nTouch.phase == TouchPhase.Began) {
                        if (nTouch.position.x > mNonPersistenLogicMember.mPressAreaBeginScreenMinX
                            && nTouch.position.x < mNonPersistenLogicMember.mPressAreaBeginScreenMaxX
                            && nTouch.position.y > mNonPersistenLogicMember.mPressAreaBeginScreenMinY
                            && nTouch.position.y < mNonPersistenLogicMember.mPressAreaBeginScreenMaxY) {
                            nPState.mBeginState = true;
                        }
                    }

                    // A release outside the end rectangle clears both flags, so that finger has to
                    // start the drag again.
                    if (nTouch.phase == TouchPhase.Ended) {
                        if (nTouch.position.x > mNonPersistenLogicMember.mPressAreaEndScreenMinX
                            && nTouch.position.x < mNonPersistenLogicMember.mPressAreaEndScreenMaxX
                            && nTouch.position.y > mNonPersistenLogicMember.mPressAreaEndScreenMinY
                            && nTouch.position.y < mNonPersistenLogicMember.mPressAreaEndScreenMaxY) {
                            nPState.mEndState = true;
                            if (nPState.mBeginState && nPState.mEndState) {
                                nPState.mBeginState = false;
                                nPState.mEndState = false;
                                // Force false makes Close report Result true. The break is needed
                                // because Close sets mNonPersistenLogicMember to null and the
                                // state to close, so reading it for the remaining touches would
                                // fail.
                                Close(false);
                                break;
                            }
                        } else {
                            nPState.mBeginState = false;
                            nPState.mEndState = false;
                        }
                    }
                }
            }
        }

        public void Open() {
            // Returning early means a second Show while already open keeps the existing UI, member
            // object and any mOpenWithEditor flag.
            if (UIModulesState.open == mState) {
                return;
            }

            // Fresh per-open state; Show and ShowForEditor fill it right after this call.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.LogicUIName = GuideManager.ExcludeKeyName + mUIName;
            mUI2DBase.Show("");
            // BottomEventObject stays active while the view is open and is switched off again in
            // Close.
            UIManager.GetSingleton().BottomEventObject.SetActive(true);
            mState = UIModulesState.open;
        }

        /// <summary>
        /// Does nothing unless open. Force true, as Hide passes, reports Result false to the
        /// waiting caller; force false, from a completed drag, reports true. The editor flag only
        /// suppresses the log when no caller id is set.
        /// </summary>
        public void Close(bool force, bool editor = false) {
            if (UIModulesState.open == mState) {
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                UIManager.GetSingleton().BottomEventObject.SetActive(false);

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
                        // Logs rather than throws, so the teardown above has already finished.
                        UnityEngine.Debug.LogException(new Exception("why the userdata is -1 in run time state??? except editor state!!!"));
                    }
                }
            }
        }

        bool OnEvent(Event evt) {
            return true;
        }

        /// <summary>
        /// Requires an open view with a filled member object, since it reads mUI2DBase and
        /// mNonPersistenLogicMember without checks.
        /// </summary>
        private void CalculateRect() {
            // The clip region is centred on the panel origin and is two units larger than the
            // adapter size in each dimension.
            mUI2DBase.GameObject.GetComponent<UIPanel>().baseClipRegion = new Vector4(0.0f, 0.0f, ScreenAdapterSystem.AdapterWidth + 2, ScreenAdapterSystem.AdapterHeight + 2);

            // 处理广泉的位置
            float mUseOldRatio;
            // Clamps the screen ratio into the range from MinScreenRadio to MaxScreenRadio before
            // interpolating.
            if (ScreenAdapterSystem.ScreenRadio < ScreenAdapterSystem.MinScreenRadio) {
                mUseOldRatio = ScreenAdapterSystem.MinScreenRadio;
            } else {
                mUseOldRatio = ScreenAdapterSystem.ScreenRadio;
            }

            if (mUseOldRatio > ScreenAdapterSystem.MaxScreenRadio) {
                mUseOldRatio = ScreenAdapterSystem.MaxScreenRadio;
            }

            // Linear interpolation on the clamped ratio: 1.5 gives area1_pos_x_min and 1.7778
            // gives area1_pos_x_max; with min 0, max 100 and ratio 1.6389 the x is 50. Ratios
            // outside that span extrapolate as far as the clamp allows.
            float mArea1Pos_x = mNonPersistenLogicMember.area1_pos_x_min + (mNonPersistenLogicMember.area1_pos_x_max - mNonPersistenLogicMember.area1_pos_x_min) * (mUseOldRatio - 1.5f) / 0.2778f;
            GameObject mGameObjectArea1 = mUI2DBase.GameObject.transform.FindChild(mPressArea1).gameObject;
            mGameObjectArea1.transform.localPosition = new Vector3(mArea1Pos_x, mNonPersistenLogicMember.area1_pos_y, 0.0f);
            UIWidget mWidgetArea1 = mGameObjectArea1.GetComponent<UIWidget>();
            // The int casts truncate toward zero, so 199.9 becomes 199.
            mWidgetArea1.width = (int)(mNonPersistenLogicMember.area1_width);
            mWidgetArea1.height = (int)(mNonPersistenLogicMember.area1_height);

            float mArea2Pos_x = mNonPersistenLogicMember.area2_pos_x_min + (mNonPersistenLogicMember.area2_pos_x_max - mNonPersistenLogicMember.area2_pos_x_min) * (mUseOldRatio - 1.5f) / 0.2778f;
            GameObject mGameObjectArea2 = mUI2DBase.GameObject.transform.FindChild(mPressArea2).gameObject;
            mGameObjectArea2.transform.localPosition = new Vector3(mArea2Pos_x, mNonPersistenLogicMember.area2_pos_y, 0.0f);
            UIWidget mWidgetArea2 = mGameObjectArea2.GetComponent<UIWidget>();
            mWidgetArea2.width = (int)(mNonPersistenLogicMember.area2_width);
            mWidgetArea2.height = (int)(mNonPersistenLogicMember.area2_height);

            // x and y are the screen size in UI units used to map local positions to pixels: below
            // MinScreenRadio the adapter height is stretched by MinScreenRadio / ScreenRadio,
            // otherwise the manual size is used.
            float x = 0.0f;
            float y = 0.0f;
            if (ScreenAdapterSystem.ScreenRadio < ScreenAdapterSystem.MinScreenRadio) {
                x = ScreenAdapterSystem.AdapterWidth;
                y = ScreenAdapterSystem.AdapterHeight * ScreenAdapterSystem.MinScreenRadio / ScreenAdapterSystem.ScreenRadio;
            } else {
                x = ScreenAdapterSystem.ManualWidth;
                y = ScreenAdapterSystem.ManualHeight;
            }

            // Each rectangle treats local (0,0) as the screen centre and is centred on its area's
            // local position. Example: x 1280, area x 0, width 200 on a 1920-pixel-wide screen
            // gives min 960 - 150 = 810 and max 810 + 300 = 1110. The else branch swaps which area
            // is begin and which is end.
            if (mNonPersistenLogicMember.DragDir) {
                mNonPersistenLogicMember.mPressAreaBeginScreenMinX = (0.5f + mArea1Pos_x / x) * UnityEngine.Screen.width - mNonPersistenLogicMember.area1_width / x * UnityEngine.Screen.width / 2.0f;
                mNonPersistenLogicMember.mPressAreaBeginScreenMaxX = mNonPersistenLogicMember.mPressAreaBeginScreenMinX + mNonPersistenLogicMember.area1_width / x * UnityEngine.Screen.width;
                mNonPersistenLogicMember.mPressAreaBeginScreenMinY = (0.5f + mNonPersistenLogicMember.area1_pos_y / y) * UnityEngine.Screen.height - mNonPersistenLogicMember.area1_height / y * UnityEngine.Screen.height / 2.0f;
                mNonPersistenLogicMember.mPressAreaBeginScreenMaxY = mNonPersistenLogicMember.mPressAreaBeginScreenMinY + mNonPersistenLogicMember.area1_height / y * UnityEngine.Screen.height;

                mNonPersistenLogicMember.mPressAreaEndScreenMinX = (0.5f + mArea2Pos_x / x) * UnityEngine.Screen.width - mNonPersistenLogicMember.area2_width / x * UnityEngine.Screen.width / 2.0f;
                mNonPersistenLogicMember.mPressAreaEndScreenMaxX = mNonPersistenLogicMember.mPressAreaEndScreenMinX + mNonPersistenLogicMember.area2_width / x * UnityEngine.Screen.width;
                mNonPersistenLogicMember.mPressAreaEndScreenMinY = (0.5f + mNonPersistenLogicMember.area2_pos_y / y) * UnityEngine.Screen.height - mNonPersistenLogicMember.area2_height / y * UnityEngine.Screen.height / 2.0f;
                mNonPersistenLogicMember.mPressAreaEndScreenMaxY = mNonPersistenLogicMember.mPressAreaEndScreenMinY + mNonPersistenLogicMember.area2_height / y * UnityEngine.Screen.height;
            } else {
                mNonPersistenLogicMember.mPressAreaEndScreenMinX = (0.5f + mArea1Pos_x / x) * UnityEngine.Screen.width - mNonPersistenLogicMember.area1_width / x * UnityEngine.Screen.width / 2.0f;
                mNonPersistenLogicMember.mPressAreaEndScreenMaxX = mNonPersistenLogicMember.mPressAreaEndScreenMinX + mNonPersistenLogicMember.area1_width / x * UnityEngine.Screen.width;
                mNonPersistenLogicMember.mPressAreaEndScreenMinY = (0.5f + mNonPersistenLogicMember.area1_pos_y / y) * UnityEngine.Screen.height - mNonPersistenLogicMember.area1_height / y * UnityEngine.Screen.height / 2.0f;
                mNonPersistenLogicMember.mPressAreaEndScreenMaxY = mNonPersistenLogicMember.mPressAreaEndScreenMinY + mNonPersistenLogicMember.area1_height / y * UnityEngine.Screen.height;

                mNonPersistenLogicMember.mPressAreaBeginScreenMinX = (0.5f + mArea2Pos_x / x) * UnityEngine.Screen.width - mNonPersistenLogicMember.area2_width / x * UnityEngine.Screen.width / 2.0f;
                mNonPersistenLogicMember.mPressAreaBeginScreenMaxX = mNonPersistenLogicMember.mPressAreaBeginScreenMinX + mNonPersistenLogicMember.area2_width / x * UnityEngine.Screen.width;
                mNonPersistenLogicMember.mPressAreaBeginScreenMinY = (0.5f + mNonPersistenLogicMember.area2_pos_y / y) * UnityEngine.Screen.height - mNonPersistenLogicMember.area2_height / y * UnityEngine.Screen.height / 2.0f;
                mNonPersistenLogicMember.mPressAreaBeginScreenMaxY = mNonPersistenLogicMember.mPressAreaBeginScreenMinY + mNonPersistenLogicMember.area2_height / y * UnityEngine.Screen.height;
            }


            // Afterwards exactly one of the two overlay children is active.
            if (mNonPersistenLogicMember.isHorizontal) {
                mUI2DBase.GameObject.transform.FindChild(mQuanPingZhuDang_ShuiPing).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(QuanPingZhuDang_ChuiZhi).gameObject.SetActive(false);
            } else {
                mUI2DBase.GameObject.transform.FindChild(mQuanPingZhuDang_ShuiPing).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(QuanPingZhuDang_ChuiZhi).gameObject.SetActive(true);
            }

            TweenPosition mTweenPosition = mUI2DBase.GameObject.transform.FindChild(mHandle).gameObject.GetComponent<TweenPosition>();
            UIWidget mSizeWidget1 = mUI2DBase.GameObject.transform.FindChild(mPressArea1 + "/" + mAperture).gameObject.GetComponent<UIWidget>();
            UIWidget mSizeWidget2 = mUI2DBase.GameObject.transform.FindChild(mPressArea2 + "/" + mAperture).gameObject.GetComponent<UIWidget>();

            // Handle endpoints are each area's local position shifted right by half the GuangQuan
            // widget's width and down by half its height; they are swapped when DragDir is false,
            // so the handle moves from the begin area to the end area.
            Vector3 pos1 = mUI2DBase.GameObject.transform.FindChild(mPressArea1).gameObject.transform.localPosition + new Vector3(mSizeWidget1.width / 2.0f, -mSizeWidget1.height / 2.0f, 0.0f);
            Vector3 pos2 = mUI2DBase.GameObject.transform.FindChild(mPressArea2).gameObject.transform.localPosition + new Vector3(mSizeWidget2.width / 2.0f, -mSizeWidget2.height / 2.0f, 0.0f);
            if (!mNonPersistenLogicMember.DragDir) {
                Vector3 tempPos = pos1;
                pos1 = pos2;
                pos2 = tempPos;
            }

            // The handle is placed at the start and the tween restarted, so every new layout
            // replays the animation from the beginning; DragTime is 0 when the view was opened
            // with ShowForEditor.
            mUI2DBase.GameObject.transform.FindChild(mHandle).gameObject.transform.localPosition = pos1;
            mTweenPosition.from = pos1;
            mTweenPosition.to = pos2;
            mTweenPosition.duration = mNonPersistenLogicMember.DragTime;
            mTweenPosition.ResetToBeginning();
            mTweenPosition.PlayForward();

            mUI2DBase.GameObject.transform.FindChild(mPrompt).gameObject.SetActive(true);
            mUI2DBase.GameObject.transform.FindChild(mPrompt).gameObject.transform.localPosition = new Vector3(mNonPersistenLogicMember.promptX, mNonPersistenLogicMember.promptY, 0.0f);
            // The text is wrapped in an NGUI colour tag, and [-] closes it.
            mUI2DBase.GameObject.transform.FindChild(mPromptText).gameObject.GetComponent<UILabel>().text = "[402A14]" + mNonPersistenLogicMember.promptText + "[-]";

            // GuidePressArea receives the adapter height first, then the width.
            mUI2DBase.GameObject.GetComponent<GuidePressArea>().Reset(ScreenAdapterSystem.AdapterHeight, ScreenAdapterSystem.AdapterWidth);
        }

        /// <summary>
        /// Open must come first because it creates the member object written below; mOldRadio is
        /// stored so that the next Update does not redo the layout that CalculateRect performs at
        /// the end.
        /// </summary>
        public void Show(float area1_pos_x_min, float area1_pos_x_max, float area1_pos_y, float area1_width, float area1_height
            , float area2_pos_x_min, float area2_pos_x_max, float area2_pos_y, float area2_width, float area2_height
            , bool isHorizontal, bool DragDir, float DragTime, float promptX, float promptY, bool mirror, string promptText) {
            Open();
            mNonPersistenLogicMember.mOldRadio = (float)(UnityEngine.Screen.width) / (float)UnityEngine.Screen.height;
            mNonPersistenLogicMember.area1_pos_x_min = area1_pos_x_min;
            mNonPersistenLogicMember.area1_pos_x_max = area1_pos_x_max;
            mNonPersistenLogicMember.area1_pos_y = area1_pos_y;
            mNonPersistenLogicMember.area1_width = area1_width;
            mNonPersistenLogicMember.area1_height = area1_height;
            mNonPersistenLogicMember.area2_pos_x_min = area2_pos_x_min;
            mNonPersistenLogicMember.area2_pos_x_max = area2_pos_x_max;
            mNonPersistenLogicMember.area2_pos_y = area2_pos_y;
            mNonPersistenLogicMember.area2_width = area2_width;
            mNonPersistenLogicMember.area2_height = area2_height;
            mNonPersistenLogicMember.isHorizontal = isHorizontal;
            mNonPersistenLogicMember.DragDir = DragDir;
            mNonPersistenLogicMember.DragTime = DragTime;
            mNonPersistenLogicMember.promptX = promptX;
            mNonPersistenLogicMember.promptY = promptY;
            mNonPersistenLogicMember.promptText = promptText;

            // Mirror only decides which prompt child CalculateRect activates, positions and fills.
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
        /// Editor variant: drag time, prompt position and prompt text are not set, so they stay 0
        /// or empty, and mOpenWithEditor freezes the layout against ratio changes. LateUpdate still
        /// handles touches, and the prompt child is whichever one mPrompt last named.
        /// </summary>
        public void ShowForEditor(float area1_pos_x_min, float area1_pos_x_max, float area1_pos_y, float area1_width, float area1_height
            , float area2_pos_x_min, float area2_pos_x_max, float area2_pos_y, float area2_width, float area2_height
            , bool isHorizontal, bool DragDir) {
            Open();
            mNonPersistenLogicMember.mOpenWithEditor = true;
            mNonPersistenLogicMember.mOldRadio = (float)(UnityEngine.Screen.width) / (float)UnityEngine.Screen.height;
            mNonPersistenLogicMember.area1_pos_x_min = area1_pos_x_min;
            mNonPersistenLogicMember.area1_pos_x_max = area1_pos_x_max;
            mNonPersistenLogicMember.area1_pos_y = area1_pos_y;
            mNonPersistenLogicMember.area1_width = area1_width;
            mNonPersistenLogicMember.area1_height = area1_height;
            mNonPersistenLogicMember.area2_pos_x_min = area2_pos_x_min;
            mNonPersistenLogicMember.area2_pos_x_max = area2_pos_x_max;
            mNonPersistenLogicMember.area2_pos_y = area2_pos_y;
            mNonPersistenLogicMember.area2_width = area2_width;
            mNonPersistenLogicMember.area2_height = area2_height;
            mNonPersistenLogicMember.isHorizontal = isHorizontal;
            mNonPersistenLogicMember.DragDir = DragDir;
            CalculateRect();
        }

        /// <summary>
        /// Closes with force true, so a waiting caller gets Result false; because the editor flag
        /// stays false, a missing caller id is logged.
        /// </summary>
        public void Hide() {
            Close(true);
        }

        /// <summary>
        /// Walks up the parents recursively, skipping the object itself, and writes the depth of
        /// the nearest ancestor that has a UIPanel; if none is found, depth keeps its incoming
        /// value.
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
