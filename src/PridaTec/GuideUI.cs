/*
 * Runs one tutorial guide step at a time over the 2D UI. Open splits a type string on underscores
 * to pick a GuideType, finds or builds the target object and creates a guide UI prefab named by
 * mUIName. Per-step state lives in a fresh NonPersistenLogicMember, while PersistenLogicMember
 * keeps one index across steps. Update watches the target each frame, rebuilds an interactive copy
 * over the guide UI when the target changes, and steps effects with unscaled time. User input,
 * events routed through OnEvent, GuideEnd and the skip message box all end in Close(force,
 * justCloseUI), which tears the step down and then reports the result; Init must run before Open
 * because it creates the event receiver.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace PridaTec
{
    /// <summary>
    /// Module obtained through Instance(). Only one step can be showing, because Open returns at
    /// once while mState is open.
    /// </summary>
    public class GuideUI : BaseUI
    {
        public static bool TiaoGuoYinDaoStateBeError = true;

        /// <summary>
        /// Per-step state. Open creates a new instance for every step and Close destroys it and
        /// sets the field to null, so each step starts from these defaults. Handlers read it
        /// without null checks and depend on the mState checks to guard them.
        /// </summary>
        public class NonPersistenLogicMember
        {
            /// <summary>
            /// Object the step points at. For ChangePath it is moved under the guide UI while the
            /// step is open and put back by Close.
            /// </summary>
            public UnityEngine.GameObject mGuideNodeObj = null;
            /// <summary>
            /// World position recorded at Open and after each move-triggered rebuild; Update
            /// rebuilds the copy when the target leaves this position.
            /// </summary>
            public Vector3 mGuideNodeObjPos = Vector3.zero;
            /// <summary>
            /// Snapshot used by Update to detect a change in the target: its component count, the
            /// number of UISprites under it that have an atlas, and the number of active objects in
            /// its hierarchy. Because the snapshot starts at zero and every object has at least a
            /// Transform, the first Update always sees a change and builds the copy, unless a
            /// ButtonUI rule suppresses it.
            /// </summary>
            public int mOldGuideNodeObjComps = 0; 
            public int mOldGuideNodeObjUISprites = 0;
            public int mOldActiveGuideObj = 0;
            public string mGuideNodePath = "";
            public string mGuideNodePathType = "0";
            public string mDescribe = "";
            /// <summary>
            /// Clamped to 1..4 in Open; minus one, it indexes mJianTouPos, mJianTouRot, mMiaoShuPos
            /// and mMiaoShuPos_QieHuan.
            /// </summary>
            public int mAnchorType = 1;
            /// <summary>
            /// Copied from Open's arguments: whether the BeiJing node is shown, whether the
            /// KillEvent collider is active, and whether clicking KillEvent closes the step.
            /// </summary>
            public bool mViewBeiJing = true;
            public bool mBeiJingCollider = true;
            public bool mBeiJingColliderOnClick = false;
            /// <summary>
            /// KillEvent clicks and the Building pick are ignored until the DeltaTime field, which
            /// gains unscaled time every frame, reaches this value. For example, 1.5 means the
            /// first 1.5 seconds after Open do nothing.
            /// </summary>
            public float mKillBeiJingColliderOnClickTime = 0f;
            public float mKillBeiJingColliderOnClickDeltaTime = 0f;
            /// <summary>
            /// ButtonUI field 10. When true, every BoxCollider in the copy except the first one
            /// found is disabled after each rebuild.
            /// </summary>
            public bool mHideAllCollider = false;
            public GuideType mGuideType = GuideType.None;
            /// <summary>
            /// ButtonUI field 1. When true, the copy is built only when EN_GUIDEUI_CLONE arrives,
            /// never by Update's change check.
            /// </summary>
            public bool mCloneBtnByEvent = false;
            /// <summary>
            /// ButtonUI field 2. When false, Open hides the BeiJing node until the first rebuild
            /// shows it again.
            /// </summary>
            public bool mWaitCloneNeedBeiJing = true;
            public UnityEngine.GameObject mCloneGuideNodeObj = null;
            /// <summary>
            /// Camera instantiated from the BuildingGuide prefab for Building and the XuanQu types.
            /// Update keeps its pose and field of view in step with the world camera, and Destory
            /// removes it.
            /// </summary>
            public UnityEngine.GameObject mBuildGuideCamera = null;
            /// <summary>
            /// Copy of the scene object named by the path, placed on the BuildingGuide layer so the
            /// pick raycast can hit it.
            /// </summary>
            public UnityEngine.GameObject mBuildGuideBuildObj = null;
            /// <summary>
            /// Building field 2 as x and y, added to the EffectNode's local position in
            /// RefreshGuideUI.
            /// </summary>
            public UnityEngine.Vector3 mEffectNodeObjOffset = UnityEngine.Vector3.zero;
            /// <summary>
            /// Depths of the UIPanels under the ChangePath target, recorded in
            /// GetComponentsInChildren order at Open. Close writes them back in the same order, and
            /// only if the panel count still matches.
            /// </summary>
            public System.Collections.Generic.List<int> mOldPanelDepthsInChangePath = new System.Collections.Generic.List<int>();
            public bool MarkPlaneChangeInChangePath = false;
            /// <summary>
            /// ButtonUI field 4. When true, the copy forwards OnPress instead of OnClick, and only
            /// a release closes an unverified step.
            /// </summary>
            public bool mBtnNeedPress = false;
            public bool mHideParticle = false; 
            /// <summary>
            /// ButtonUI field 6. When true, EN_GUIDE_BTN_FINISH is registered and closes the step.
            /// </summary>
            public bool mBtnFinishByEvent = false;
            /// <summary>
            /// ButtonUI field 7. When true, the KuoSanParticle effect is recreated with the _02
            /// variant at Open.
            /// </summary>
            public bool mShowContinueGuanQuan = false;
            /// <summary>
            /// ButtonUI field 8. When true, RefreshGuideUI hides the arrow and the description
            /// right after setting them up.
            /// </summary>
            public bool mHideMiaoShu = false;
            /// <summary>
            /// Offset added to the EffectNode's local position: for ButtonUI after each rebuild,
            /// for ChangePath once at Open.
            /// </summary>
            public Vector3 mBtnOffsetPos = Vector3.zero;
            public UnityEngine.GameObject mJiHuoWJSelect = null;
            public bool mHideAllExSelfMeshAndCollider = false;
            /// <summary>
            /// When true, Update steps the active particle systems under the guide UI with unscaled
            /// time.
            /// </summary>
            public bool mForbidTime = false;
            /// <summary>
            /// Set from field 1 of the QieHuan, ShanXian and AoYi types. For ShanXian and AoYi it
            /// selects the fixed MiaoShuDown position used in CloneGuideNode.
            /// </summary>
            public bool mPVE = false;
            public Transform mGuideNodeParentNode = null;
            public UnityEngine.GameObject mXuanQuPromptMark = null;
            /// <summary>
            /// AoYi field 3 equal to 0. It moves the description x from 611 to 180.
            /// </summary>
            public bool mLeftLocationMiaoShu = false;
            public int mBuZhenCardIndex = 0;
            public int mBuZhenEmPosIndex = 0;
            public float mBuZhenTweenDuration = 0f;
            /// <summary>
            /// Durations of the two BuZhen hand segments, 40% and 60% of mBuZhenTweenDuration. For
            /// example, a duration of 2.0 gives 0.8 and 1.2 seconds.
            /// </summary>
            public float[] mBuZhenTweenTimeDelta = new float[2];
            public Transform mBuZhenCardTra = null;
            public Transform mBuZhenEmPosTra = null;
            /// <summary>
            /// TweenPosition that Update adds to the Handle node for the current BuZhen segment.
            /// </summary>
            public TweenPosition mBuZhenTween = null;
            /// <summary>
            /// Optional (x,y,z) from field 4 of BuZhen and BuZhen2, added to the description
            /// position once in Open.
            /// </summary>
            public Vector3 mBuZhenRelativePos = Vector3.zero;
            /// <summary>
            /// Current BuZhen segment (0 or 1) and the unscaled time spent in it. A time of exactly
            /// 0 makes Update rebuild the tween for that segment.
            /// </summary>
            public int mBuZhenTweenIndex = 0;
            public float mBuZhenTweenTime = 0;
            public int mBuZhenEmPosIndex1 = 0;
            public int mBuZhenEmPosIndex2 = 0;
            public Transform mBuZhenEmPosTra1 = null;
            public Transform mBuZhenEmPosTra2 = null;
            /// <summary>
            /// The ChangePath target's own onClick, saved when GuideNodeOnClick replaces it. The
            /// click is forwarded to it, and Close restores it.
            /// </summary>
            public UIEventListener.VoidDelegate mChangePathOnClick;
            /// <summary>
            /// ChangePath field 1. When true, clicks on the target go through GuideNodeOnClick
            /// before reaching the saved handler.
            /// </summary>
            public bool mChangePathNeedCloseOnClick = false;
            /// <summary>
            /// World position for the PureText description, parsed from field 1.
            /// </summary>
            public Vector3 mPureTextPos = Vector3.zero;
            /// <summary>
            /// Frame counter for the one-time operability check in Update. It climbs once per frame
            /// until it passes the frame count (30, or 90 for ButtonUI cloned by event). The check
            /// then runs and the counter is set to -1 so it never runs again.
            /// </summary>
            public int mDelayCheckOperateValid = 0;
            public int mDelayCheckOperateValidFrameCount = 30;
            /// <summary>
            /// Counts failed drag-end events in JinJie steps. JinJie_Tuo force-closes at the
            /// threshold of 3 and JinJie_Hua at the threshold plus 2.
            /// </summary>
            public int mSpecialCheckTimes=0;
            public int mSpecialCheckTimesThreshold = 3;
            /// <summary>
            /// When true, clicking the copy does not close the step. The step waits for GuideEnd or
            /// its type event, and each attempt is counted by VerifyOpera.
            /// </summary>
            public bool mNeedVerify = false;
            /// <summary>
            /// Set by the delayed operability check when the target cannot be used. The click
            /// handlers then close with force instead of a normal close.
            /// </summary>
            public bool mBeInRongCuo = false;
            public float mTouchBegainTime = 0f;
            public Vector2 mGestureSwipeScale = new Vector2(0.01f, 0.02f);
            public Vector3 mLastFrameTouchPos = Vector3.zero;
            public Vector3 mCurFrameTouchPos = Vector3.zero;
            /// <summary>
            /// Longest gap, in seconds, between press and release for a Building press to count as
            /// a click.
            /// </summary>
            public float mClickThreshold = 1f;
            /// <summary>
            /// Quick taps counted while skipping is allowed, and the unscaled seconds gathered
            /// since the first of them. Either value passing its GlobalSetup limit opens the skip
            /// message box.
            /// </summary>
            public int mTouchScreenCount = 0;
            public float mTimeBeginTouchScreen = 0f;
            public float mTiaoGuoTouchBegainTime = 0f;
            /// <summary>
            /// A press released within 0.5 seconds counts as a tap toward mTouchScreenCount.
            /// </summary>
            public float mTiaoGuoClickThreshold = 0.5f;
            /// <summary>
            /// Tap counting runs only while this is true. Open replaces this default with the
            /// BeiJing collider flag.
            /// </summary>
            public bool mValidTiaoGuoYinDao = true;
            /// <summary>
            /// Instance IDs that GuideEnd accepts as finishing the step. Open fills it only for
            /// verified ButtonUI, ScrollView, ChangePath and Building steps.
            /// </summary>
            public System.Collections.Generic.List<int> mInstanceID = new System.Collections.Generic.List<int>();
            public int mVerifyCount = 0;
            /// <summary>
            /// VerifyOpera opens the skip box once mVerifyCount passes this value, that is, on the
            /// sixth counted operation.
            /// </summary>
            public int mVerifyCountUpper = 5;
            /// <summary>
            /// True while the skip message box is showing, so that neither tap counting nor
            /// VerifyOpera opens a second box.
            /// </summary>
            public bool mTiaoGuoYingDaoMsgBox = false;
            /// <summary>
            /// IDs of the NGUIParticle instances hidden while a movie plays. Only these are shown
            /// again when the movie ends.
            /// </summary>
            public System.Collections.Generic.List<int> mHideParticleInstanceID = new System.Collections.Generic.List<int>();
            /// <summary>
            /// Records that the movie hide has been applied, so the hide and the restore each run
            /// once per movie.
            /// </summary>
            public bool mOperaPlayMovieState = false;
            /// <summary>
            /// Log lines written through GuideLineManager: the begin line after Open succeeds, the
            /// end line at Close.
            /// </summary>
            public string mbegin_log;
            public string mend_log;
            public int mDragHelpMark = 0;

            /// <summary>
            /// Copied from Open. It turns verification on for QieHuan and AoYi, and it decides
            /// whether choosing skip closes with justCloseUI and posts the resume events.
            /// </summary>
            public bool mFromAPIOpen = false;

            /// <summary>
            /// Destroys the objects this step instantiated (guide camera, building copy, prompt
            /// mark, JiHuoWJ effect) and drops the reference to the target, which belongs to the
            /// scene or UI and is not destroyed. The interactive copy is not handled here.
            /// </summary>
            public void Destory()
            {
                mGuideNodeObj = null;
                if (null != mBuildGuideCamera)
                {
                    UnityEngine.Object.DestroyImmediate(mBuildGuideCamera);
                    mBuildGuideCamera = null;
                }
                if (null != mBuildGuideBuildObj)
                {
                    UnityEngine.Object.DestroyImmediate(mBuildGuideBuildObj);
                    mBuildGuideBuildObj = null;
                }
                if (mXuanQuPromptMark != null)
                {
                    UnityEngine.Object.DestroyImmediate(mXuanQuPromptMark);
                    mXuanQuPromptMark = null;
                }
                if (null != mJiHuoWJSelect)
                {
                    UnityEngine.Object.DestroyImmediate(mJiHuoWJSelect);
                    mJiHuoWJSelect = null;
                }
            }
        }

        /// <summary>
        /// State kept across steps. Init creates it once and Close never resets it.
        /// </summary>
        public class PersistenLogicMember
        {
            /// <summary>
            /// 1-based index into mJinJieTuoBeginPos and the KillTuo child name. The SuiPian
            /// parameter of an EN_PINTUY_YINDAO event is stored here for the next JinJie_Tuo step,
            /// and with six start positions it must stay within 1..6.
            /// </summary>
            public int mJinJieTuoIndex = 1;
        }
        
        /// <summary>
        /// Callback assigned by the caller. Close takes it and clears it before calling it with
        /// !force. When the type is nil, Open calls it with true directly.
        /// </summary>
        public GuideFinish mGuideFinish = null;
        public NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;
        private EventReceiver mEventReceiver = null;
        /// <summary>
        /// Step kinds, chosen by the first field of Open's type string: 1 ButtonUI, 2 ScrollView, 3
        /// Building, 4 YaoGan, 5 QieHuan, 6 JinJie_Tuo, 7 JinJie_Hua, 8 ChangePath, 9 FeiValue, 10
        /// ShanXian, 11 ShanXian_XuanQu, 12 AoYi, 13 BuZhen, 14 YaoGan2, 15 YiDong_XuanQu, 16
        /// BuZhen2, 17 PureText. An unknown code leaves None.
        /// </summary>
        public enum GuideType
        {
            None,
            ButtonUI,
            ScrollView,
            Building,
            YaoGan,
            QieHuan,
            JinJie_Tuo,
            JinJie_Hua,
            ChangePath,
            FeiValue,
            ShanXian,
            ShanXian_XuanQu,
            AoYi,
            BuZhen,
            YaoGan2,
            YiDong_XuanQu,
            BuZhen2,
            PureText,
        }
        /// <summary>
        /// Prefab name passed to Create2DUI. Most types set their own in Open, and Close resets it
        /// to GuideUI, which ButtonUI, ScrollView, Building and ChangePath then use.
        /// </summary>
        private string mUIName = "GuideUI";
        /// <summary>
        /// Local position of JianTouNode for anchor types 1 to 4, indexed by mAnchorType - 1.
        /// </summary>
        Vector3[] mJianTouPos = new Vector3[] {
            new Vector3(0f, 90f, 0f),
            new Vector3(90f, 0f, 0f),
            new Vector3(0f, -90f, 0f),
            new Vector3(-90f, 0f, 0f),
        };
        /// <summary>
        /// Euler rotations paired index for index with mJianTouPos: 0, -90, 180 and 90 degrees
        /// about z.
        /// </summary>
        Vector3[] mJianTouRot = new Vector3[] {
            new Vector3(0f, 0f, 0f),
            new Vector3(0f, 0f, -90f),
            new Vector3(0f, 0f, 180f),
            new Vector3(0f, 0f, 90f),
        };
        /// <summary>
        /// Local position of the description node for anchor types 1 to 4. RefreshGuideUI applies
        /// it to every type except FeiValue.
        /// </summary>
        Vector3[] mMiaoShuPos = new Vector3[] {
            new Vector3(0f, 132f, 0f),
            new Vector3(304f, 37f, 0f),
            new Vector3(0f, -133f, 0f),
            new Vector3(-304f, 37f, 0f),
        };
        /// <summary>
        /// Six start positions of the JinJie_Tuo Handle and of its TweenPosition, indexed by
        /// mJinJieTuoIndex - 1.
        /// </summary>
        Vector3[] mJinJieTuoBeginPos = {
            new Vector3(194f, 11f, 0f),
            new Vector3(316f, -205f, 0f),
            new Vector3(191f, -424f, 0f),
            new Vector3(-56f, -422f, 0f),
            new Vector3(-184f, -210f, 0f),
            new Vector3(-62f, 10f, 0f),
        };
        /// <summary>
        /// MiaoShuUp local positions for QieHuan steps, indexed by anchor type - 1.
        /// </summary>
        Vector3[] mMiaoShuPos_QieHuan = new Vector3[] {
            new Vector3(268f, 189f, 0f),//p4
            new Vector3(386, 189f, 0f),//p2
            new Vector3(630f, 109f, 0f),
            new Vector3(396, 9f, 0f)//pve
        };

        public static GuideUI mInstance = null;
        /// <summary>
        /// Fetches the module from NewUIModulesManager on the first call and caches it in
        /// mInstance.
        /// </summary>
        public static GuideUI Instance()
        {
            if( null == mInstance )
            {
                mInstance = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GuideUI>();
            }

            return mInstance;
        }
        
        /// <summary>
        /// Registers only the events that OnEvent handles for the current step's type and flags.
        /// Open calls it after mState becomes open, and UnRegistNonPersistenEvent undoes the same
        /// set from Close, so both must read the same flags.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            if (mNonPersistenLogicMember.mCloneBtnByEvent)
            {
                mEventReceiver.RegisterEvent(EEventName.EN_GUIDEUI_CLONE);
            }

            if( mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI )
            {
                if (mNonPersistenLogicMember.mBtnFinishByEvent)
                {
                    mEventReceiver.RegisterEvent(EEventName.EN_GUIDE_BTN_FINISH);
                }
            }
            else if( mNonPersistenLogicMember.mGuideType == GuideType.QieHuan )
            {
                mEventReceiver.RegisterEvent(EEventName.EN_QIEHUAN_SUCCESS);
                mEventReceiver.RegisterEvent(EEventName.EN_GUIDEUI_QIEHUAN_CLOENEFFECT);
            }
            else if (mNonPersistenLogicMember.mGuideType == GuideType.JinJie_Tuo)
            {
                mEventReceiver.RegisterEvent(EEventName.EN_JINJIEPINTU_TUO_END);
                mEventReceiver.RegisterEvent(EEventName.EN_JINJIEPINTU_TUO_SUCCESS);
            }
            else if (mNonPersistenLogicMember.mGuideType == GuideType.JinJie_Hua)
            {
                mEventReceiver.RegisterEvent(EEventName.EN_PINTUY_END);
                mEventReceiver.RegisterEvent(EEventName.EN_PINTUY_YINDAO);
            }
            else if( mNonPersistenLogicMember.mGuideType == GuideType.ShanXian )
            {
                mEventReceiver.RegisterEvent(EEventName.EN_SHANXIAN_SUCCESS);
            }
            else if (mNonPersistenLogicMember.mGuideType == GuideType.ShanXian_XuanQu)
            {
                mEventReceiver.RegisterEvent(EEventName.EN_SHANXIAN_XUANQU_SUCCESS);
            }
            else if( mNonPersistenLogicMember.mGuideType == GuideType.AoYi )
            {
                mEventReceiver.RegisterEvent(EEventName.EN_AOYI_SUCCESS);
                mEventReceiver.RegisterEvent(EEventName.EN_GUIDEUI_AOYI_CLOENEFFECT);
            }
            else if( mNonPersistenLogicMember.mGuideType == GuideType.BuZhen || mNonPersistenLogicMember.mGuideType == GuideType.BuZhen2 )
            {
                mEventReceiver.RegisterEvent(EEventName.EN_BuZhen_WJCard_DropFinish);
            }

            // EN_TOP_ZHUDANG_ONCLICK is wanted only when the KillEvent collider is active but does
            // not close on click. OnEvent then restarts the KuoSanParticle effect.
            if (mNonPersistenLogicMember.mBeiJingCollider && !mNonPersistenLogicMember.mBeiJingColliderOnClick)
            {
                mEventReceiver.RegisterEvent(EEventName.EN_TOP_ZHUDANG_ONCLICK);
            }

            if (mNonPersistenLogicMember.mGuideType == GuideType.YiDong_XuanQu)
            {
                mEventReceiver.RegisterEvent(EEventName.EN_MOVE_XUANQU_SUCCESS);
            }
        }

        /// <summary>
        /// Called from Close before mNonPersistenLogicMember is dropped, because its type and flags
        /// decide which events to remove.
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            if (mNonPersistenLogicMember.mCloneBtnByEvent)
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_GUIDEUI_CLONE);
            }

            if (mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI)
            {
                if (mNonPersistenLogicMember.mBtnFinishByEvent)
                {
                    mEventReceiver.UnregisterEvent(EEventName.EN_GUIDE_BTN_FINISH);
                }
            }
            else if( mNonPersistenLogicMember.mGuideType == GuideType.QieHuan )
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_QIEHUAN_SUCCESS);
                mEventReceiver.UnregisterEvent(EEventName.EN_GUIDEUI_QIEHUAN_CLOENEFFECT);
            }
            else if (mNonPersistenLogicMember.mGuideType == GuideType.JinJie_Tuo) 
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_JINJIEPINTU_TUO_END);
                mEventReceiver.UnregisterEvent(EEventName.EN_JINJIEPINTU_TUO_SUCCESS);
            }
            else if (mNonPersistenLogicMember.mGuideType == GuideType.JinJie_Hua)
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_PINTUY_END);
                mEventReceiver.UnregisterEvent(EEventName.EN_PINTUY_YINDAO);
            }
            else if( mNonPersistenLogicMember.mGuideType == GuideType.ShanXian )
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_SHANXIAN_SUCCESS);
            }
            else if (mNonPersistenLogicMember.mGuideType == GuideType.ShanXian_XuanQu)
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_SHANXIAN_XUANQU_SUCCESS);
            }
            else if( mNonPersistenLogicMember.mGuideType == GuideType.AoYi )
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_AOYI_SUCCESS);
                mEventReceiver.UnregisterEvent(EEventName.EN_GUIDEUI_AOYI_CLOENEFFECT);
            }

            if(mNonPersistenLogicMember.mBeiJingCollider && !mNonPersistenLogicMember.mBeiJingColliderOnClick)
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_TOP_ZHUDANG_ONCLICK);
            }

            if (mNonPersistenLogicMember.mGuideType == GuideType.BuZhen ||
                mNonPersistenLogicMember.mGuideType == GuideType.BuZhen2)
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_BuZhen_WJCard_DropFinish);
            }

            if (mNonPersistenLogicMember.mGuideType == GuideType.YiDong_XuanQu)
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_MOVE_XUANQU_SUCCESS);
            }
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Creates the persistent member and the event receiver that routes to OnEvent. Open and
        /// Close use mEventReceiver, so Init must come first.
        /// </summary>
        public override void Init() 
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Drops the receiver and marks the module uninitialised. Any open step is not closed here.
        /// </summary>
        public override void UnInit() 
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Starts a guide step. GuideNodePathType is an underscore-separated list: the first field
        /// picks the type and the later fields are per-type options, mostly integers where 1 means
        /// on. For example, 1_0_1_0_1 is a ButtonUI step not cloned by event that keeps the BeiJing
        /// node and needs a press. Any exception during setup is logged and ends in a forced close.
        /// </summary>
        public void Open(string GuideNodePath, string GuideNodePathType, string describe, int archorType, bool viewBeiJing, bool beiJingCollider, bool beiJingColliderOnClick, float killBeiJingColliderOnClickTime, bool killPick, bool NeedVerify, UI2DBase.DepthLevel depthLevel = UI2DBase.DepthLevel.Level_2000, string begin_log = null, string end_log = null, bool intractiveWhitSceneType = true/*指引UI不影响操作*/, bool fromAPIOpen = false)
        {
            // A second Open while a step is showing is ignored, not queued.
            if (mState == UIModulesState.open)
            {
                return;
            }

            // The nil type finishes at once with a true result. It creates no UI and leaves mState
            // unchanged.
            if( GuideNodePathType.Equals("nil") )
            {
                if( null != mGuideFinish )
                {
                    mGuideFinish(true);
                    mGuideFinish = null;
                }
                return;
            }

            // Closes the delay-notify module, which a previous ButtonUI step opened in Close.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GuideUI_DelayNotify>().Close();
            try 
            {
                mNonPersistenLogicMember = new NonPersistenLogicMember();

                string[] paramStr = GuideNodePathType.Split('_');
                // ButtonUI: the path is looked up under the 2D UI root. Fields 1 to 10 are
                // optional and read only when present, so a bare "1" keeps every default.
                if (paramStr[0].Equals("1"))
                {
                    mNonPersistenLogicMember.mGuideNodeObj = CommonUtils.GetGameObject(Singleton<UIManager>.GetSingleton().UIRoot2D, GuideNodePath);
                    mNonPersistenLogicMember.mGuideType = GuideType.ButtonUI;
                    if (paramStr.Length >= 2)
                    {
                        mNonPersistenLogicMember.mCloneBtnByEvent = System.Convert.ToInt32(paramStr[1]) == 1;
                    }
                    if (mNonPersistenLogicMember.mCloneBtnByEvent)
                    {
                        // When cloning waits for an event, the operability check is delayed to 90
                        // frames so the clone event has time to arrive.
                        mNonPersistenLogicMember.mDelayCheckOperateValidFrameCount = 90;
                    }
                    if (paramStr.Length >= 3)
                    {
                        mNonPersistenLogicMember.mWaitCloneNeedBeiJing = System.Convert.ToInt32(paramStr[2]) == 1;
                    }
                    if (paramStr.Length >= 4)
                    {
                        mNonPersistenLogicMember.mForbidTime = System.Convert.ToInt32(paramStr[3]) == 1;
                    }
                    if (paramStr.Length >= 5)
                    {
                        mNonPersistenLogicMember.mBtnNeedPress = System.Convert.ToInt32(paramStr[4]) == 1;
                    }
                    if (paramStr.Length >= 6)
                    {
                        mNonPersistenLogicMember.mHideParticle = System.Convert.ToInt32(paramStr[5]) == 1;
                    }
                    if (paramStr.Length >= 7)
                    {
                        mNonPersistenLogicMember.mBtnFinishByEvent = System.Convert.ToInt32(paramStr[6]) == 1;
                    }
                    if (paramStr.Length >= 8)
                    {
                        mNonPersistenLogicMember.mShowContinueGuanQuan = System.Convert.ToInt32(paramStr[7]) == 1;
                    }
                    if (paramStr.Length >= 9)
                    {
                        mNonPersistenLogicMember.mHideMiaoShu = System.Convert.ToInt32(paramStr[8]) == 1;
                    }
                    if (paramStr.Length >= 10)
                    {
                        // Field 9 is a comma-separated offset; for example, 0,40,0 raises the
                        // EffectNode by 40 on y after each rebuild. Fewer than three numbers
                        // throws, and the step is force-closed.
                        string[] paramVec3 = paramStr[9].Split(',');
                        mNonPersistenLogicMember.mBtnOffsetPos.x = System.Convert.ToSingle(paramVec3[0]);
                        mNonPersistenLogicMember.mBtnOffsetPos.y = System.Convert.ToSingle(paramVec3[1]);
                        mNonPersistenLogicMember.mBtnOffsetPos.z = System.Convert.ToSingle(paramVec3[2]);
                    }

                    if (paramStr.Length >= 11)
                    {
                        mNonPersistenLogicMember.mHideAllCollider = System.Convert.ToInt32(paramStr[10]) == 1;
                    }
                }
                else if (paramStr[0].Equals("2"))
                {
                    // ScrollView: the path names a grid. Its children are sorted into reading
                    // order and field 1 picks one. An optional nonzero field 2 picks a child of
                    // that item, and an optional field 3 names a descendant of the result.
                    GameObject graSource = CommonUtils.GetGameObject(Singleton<UIManager>.GetSingleton().UIRoot2D, GuideNodePath);
                    // An empty grid throws, so the step is force-closed.
                    if (graSource.transform.childCount == 0)
                    {
                        throw new Exception();
                    }

                    System.Collections.Generic.List<Transform> graGens = new System.Collections.Generic.List<Transform>();
                    for (int i = 0; i < graSource.transform.childCount; ++i)
                    {
                        graGens.Add(graSource.transform.GetChild(i));
                    }
                    // Sorts by row from top to bottom (larger y first), then left to right by x.
                    // Ties fall back to instance ID so the order stays fixed.
                    graGens.Sort((a, b) =>
                    {
                        if (a.localPosition.y > b.localPosition.y)
                        {
                            return -1;
                        }
                        else if (a.localPosition.y < b.localPosition.y)
                        {
                            return 1;
                        }

                        if (a.localPosition.x > b.localPosition.x)
                        {
                            return 1;
                        }
                        else if (a.localPosition.x < b.localPosition.x)
                        {
                            return -1;
                        }

                        return a.GetInstanceID() - b.GetInstanceID();
                    });

                    // Field 1 is 1-based; for example, 3 picks the third item in reading order. 0
                    // or a value past the count throws.
                    int graGenChildIndex = System.Convert.ToInt32(paramStr[1]);
                    Transform tragraGen = graGens[graGenChildIndex - 1];
                    // If field 2 is larger than the item's child count, mGuideNodeObj stays null,
                    // and the step fails through an exception further on.
                    if (paramStr.Length > 2 && !paramStr[2].Equals("0"))
                    {
                        int itemIndex = System.Convert.ToInt32(paramStr[2]);
                        if (tragraGen.childCount >= itemIndex)
                        {
                            tragraGen = tragraGen.GetChild(itemIndex - 1);
                            mNonPersistenLogicMember.mGuideNodeObj = tragraGen.gameObject;
                        }
                    }
                    else
                    {
                        mNonPersistenLogicMember.mGuideNodeObj = tragraGen.gameObject;
                    }
                    if (paramStr.Length > 3)
                    {
                        mNonPersistenLogicMember.mGuideNodeObj = mNonPersistenLogicMember.mGuideNodeObj.transform.FindChild(paramStr[3]).gameObject;
                    }
                    mNonPersistenLogicMember.mGuideType = GuideType.ScrollView;
                }
                else if (paramStr[0].Equals("3"))
                {
                    // Building: a camera from the BuildingGuide prefab copies the world camera's
                    // pose and field of view, and Update keeps it in step.
                    mNonPersistenLogicMember.mBuildGuideCamera = UnityEngine.Object.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal("BuildingGuide")) as GameObject;
                    mNonPersistenLogicMember.mBuildGuideCamera.transform.localPosition = Singleton<CameraManager>.GetSingleton().Camera.transform.localPosition;
                    mNonPersistenLogicMember.mBuildGuideCamera.transform.localRotation = Singleton<CameraManager>.GetSingleton().Camera.transform.localRotation;
                    mNonPersistenLogicMember.mBuildGuideCamera.GetComponent<Camera>().fieldOfView = Singleton<CameraManager>.GetSingleton().Camera.fieldOfView;
                    GameObject buildObj = GameObject.Find(GuideNodePath);
                    if (null != buildObj)
                    {
                        // The copy is placed at the original's world transform. Instantiate
                        // without a parent leaves it at the root, so copying lossyScale into
                        // localScale keeps the world size.
                        mNonPersistenLogicMember.mBuildGuideBuildObj = UnityEngine.Object.Instantiate(buildObj) as GameObject;
                        mNonPersistenLogicMember.mBuildGuideBuildObj.name = buildObj.name;
                        mNonPersistenLogicMember.mBuildGuideBuildObj.transform.position = buildObj.transform.position;
                        mNonPersistenLogicMember.mBuildGuideBuildObj.transform.rotation = buildObj.transform.rotation;
                        mNonPersistenLogicMember.mBuildGuideBuildObj.transform.localScale = buildObj.transform.lossyScale;
                        // move to up to avoid complex z width view camera.
                        mNonPersistenLogicMember.mBuildGuideBuildObj.transform.localPosition = mNonPersistenLogicMember.mBuildGuideBuildObj.transform.localPosition - new Vector3(0, 0, 0.01f);

                        // The BuildingGuide layer is one of the two layers that
                        // GetOveredBuilding's raycast tests.
                        NGUITools.SetLayer(mNonPersistenLogicMember.mBuildGuideBuildObj, LayerMask.NameToLayer("BuildingGuide"), false);
                        // For an object with a CharacterController, the colliders on its direct
                        // children are disabled, which leaves the controller, itself a collider,
                        // as the hit target.
                        if (null != mNonPersistenLogicMember.mBuildGuideBuildObj.GetComponent<CharacterController>())
                        {
                            for(int i = 0; i < mNonPersistenLogicMember.mBuildGuideBuildObj.transform.childCount; ++i)
                            {
                                Collider collider = mNonPersistenLogicMember.mBuildGuideBuildObj.transform.GetChild(i).GetComponent<Collider>();
                                if(null != collider)
                                {
                                    collider.enabled = false;
                                }
                            }
                        }
                    }

                    // Field 1 equal to 1 sets the copy's Animator integer State to 1. This
                    // requires the path to have resolved to an object.
                    if (paramStr.Length > 1 && paramStr[1].Equals("1"))
                    {
                        mNonPersistenLogicMember.mBuildGuideBuildObj.GetComponent<Animator>().SetInteger("State", 1);
                    }
                    if (paramStr.Length > 2)
                    {
                        // Field 2 has the form (x,y), with parentheses and commas all treated as
                        // separators. For example, (12,-30) stores an EffectNode offset of 12 and
                        // -30.
                        char[] removeSplitChar = { '(', ',', ')' };
                        string[] paramVec = paramStr[2].Split(removeSplitChar, StringSplitOptions.RemoveEmptyEntries);
                        mNonPersistenLogicMember.mEffectNodeObjOffset.x = System.Convert.ToSingle(paramVec[0]);
                        mNonPersistenLogicMember.mEffectNodeObjOffset.y = System.Convert.ToSingle(paramVec[1]);
                    }
                    if (paramStr.Length > 3)
                    {
                        // A field 3 of any value spawns the JiHuoWJEffect instance, whose Node
                        // Update keeps on the EffectNode.
                        mNonPersistenLogicMember.mJiHuoWJSelect = UnityEngine.Object.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal("JiHuoWJEffect")) as GameObject;
                    }
                    if (paramStr.Length > 4)
                    {
                        // Field 4 equal to 1 deactivates the copy's direct children that have
                        // neither a SkinnedMeshRenderer nor a BoxCollider.
                        mNonPersistenLogicMember.mHideAllExSelfMeshAndCollider = System.Convert.ToInt32(paramStr[4]) == 1;
                        if ( mNonPersistenLogicMember.mHideAllExSelfMeshAndCollider )
                        {
                            for( int i = 0; i < mNonPersistenLogicMember.mBuildGuideBuildObj.transform.childCount; ++i )
                            {
                                Transform child = mNonPersistenLogicMember.mBuildGuideBuildObj.transform.GetChild(i);
                                if( null == child.GetComponent<SkinnedMeshRenderer>() && null == child.GetComponent<BoxCollider>())
                                {
                                    child.gameObject.SetActive(false);
                                }
                            }
                        }
                    }
                    mNonPersistenLogicMember.mGuideType = GuideType.Building;
                }
                else if (paramStr[0].Equals("4"))
                {
                    mUIName = "GuideUI_YaoGan";
                    mNonPersistenLogicMember.mGuideType = GuideType.YaoGan;
                }
                else if (paramStr[0].Equals("5"))
                {
                    // QieHuan requires fields 1 and 2, the PVE flag and ForbidTime, each on only
                    // when "1". If either is missing, an exception force-closes the step.
                    mNonPersistenLogicMember.mPVE = paramStr[1].Equals("1");
                    mNonPersistenLogicMember.mForbidTime = paramStr[2].Equals("1");
                    mUIName = "GuideUI_QieHuan";
                    mNonPersistenLogicMember.mGuideNodeObj = CommonUtils.GetGameObject(Singleton<UIManager>.GetSingleton().UIRoot2D, GuideNodePath);
                    mNonPersistenLogicMember.mGuideType = GuideType.QieHuan;
                }
                else if (paramStr[0].Equals("6"))
                {
                    mUIName = "GuideUI_JinJie_Tuo";
                    mNonPersistenLogicMember.mGuideType = GuideType.JinJie_Tuo;
                    // Set for JinJie_Tuo steps and cleared again in Close.
                    JinjiePintuUI.KillFaZhenRot = true;
                }
                else if (paramStr[0].Equals("7"))
                {
                    mUIName = "GuideUI_JinJie_Hua";
                    mNonPersistenLogicMember.mGuideType = GuideType.JinJie_Hua;
                }
                else if (paramStr[0].Equals("8"))
                {
                    // ChangePath: field 1 turns on close-on-click, field 2 is an x,y,z offset for
                    // the EffectNode, field 3 an optional unit ID, field 4 ForbidTime and field 5
                    // the panel-depth handling.
                    if (paramStr.Length >= 2)
                    {
                        mNonPersistenLogicMember.mChangePathNeedCloseOnClick = System.Convert.ToInt32(paramStr[1]) == 1;
                    }
                    if (paramStr.Length >= 3)
                    {
                        string[] paramVec3 = paramStr[2].Split(new char[] { ',' });
                        mNonPersistenLogicMember.mBtnOffsetPos.x = System.Convert.ToSingle(paramVec3[0]);
                        mNonPersistenLogicMember.mBtnOffsetPos.y = System.Convert.ToSingle(paramVec3[1]);
                        mNonPersistenLogicMember.mBtnOffsetPos.z = System.Convert.ToSingle(paramVec3[2]);
                    }

                    if (paramStr.Length >= 4)
                    {
                        // A nonzero field 3 is a unit instance ID; the target becomes that unit's
                        // head HP job icon instead of the path lookup.
                        int instanceId = System.Convert.ToInt32(paramStr[3]);
                        if (instanceId != 0)
                        {
                            Unit unit = Singleton<UnitManager>.GetSingleton().GetUnit(instanceId);
                            mNonPersistenLogicMember.mGuideNodeObj = unit._headHp._jobIcon.gameObject;
                        }
                        else
                        {
                            mNonPersistenLogicMember.mGuideNodeObj = CommonUtils.GetGameObject(Singleton<UIManager>.GetSingleton().UIRoot2D, GuideNodePath);
                        }
                    }
                    else
                    {
                        mNonPersistenLogicMember.mGuideNodeObj = CommonUtils.GetGameObject(Singleton<UIManager>.GetSingleton().UIRoot2D, GuideNodePath);
                    }

                    if (paramStr.Length >= 5)
                    {
                        mNonPersistenLogicMember.mForbidTime = System.Convert.ToInt32(paramStr[4]) == 1;
                    }

                    if (paramStr.Length >= 6)
                    {
                        mNonPersistenLogicMember.MarkPlaneChangeInChangePath = System.Convert.ToInt32(paramStr[5]) == 1;
                    }
                    
                    // The original parent is saved so Close and CloseOnKillEvent can put the
                    // target back after it is moved under the guide UI.
                    mNonPersistenLogicMember.mGuideNodeParentNode = mNonPersistenLogicMember.mGuideNodeObj.transform.parent;
                    mNonPersistenLogicMember.mGuideType = GuideType.ChangePath;
                }
                else if (paramStr[0].Equals("9"))
                {
                    mUIName = "GuideUI_FeiValue";
                    if (paramStr.Length >= 2)
                    {
                        // 1 keeps the plain FeiValue prefab; any other value picks the mirror
                        // variant.
                        mUIName = System.Convert.ToInt32(paramStr[1]) == 1 ? "GuideUI_FeiValue" : "GuideUI_FeiValue_Mirror";
                    }
                    mNonPersistenLogicMember.mGuideType = GuideType.FeiValue;
                    mNonPersistenLogicMember.mGuideNodeObj = CommonUtils.GetGameObject(Singleton<UIManager>.GetSingleton().UIRoot2D, GuideNodePath);
                }
                else if (paramStr[0].Equals("10"))
                {
                    mNonPersistenLogicMember.mPVE = paramStr[1].Equals("1");
                    mNonPersistenLogicMember.mForbidTime = paramStr[2].Equals("1");
                    mUIName = "GuideUI_ShanXian";
                    mNonPersistenLogicMember.mGuideNodeObj = CommonUtils.GetGameObject(Singleton<UIManager>.GetSingleton().UIRoot2D, GuideNodePath);
                    mNonPersistenLogicMember.mGuideType = GuideType.ShanXian;
                }
                else if (paramStr[0].Equals("11"))
                {
                    // ShanXian_XuanQu: field 1 has the form (x,y,z,radius,delay). For example,
                    // (10,0,5,2,0.5) places the eff_scene_jiantou mark at local 10,0,5 and sends
                    // EN_MOVIE_BLINK_SPECIAL_POS with that position, Radius 2 and DelayTime 0.5.
                    mNonPersistenLogicMember.mBuildGuideCamera = UnityEngine.Object.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal("BuildingGuide")) as GameObject;
                    mNonPersistenLogicMember.mBuildGuideCamera.transform.localPosition = Singleton<CameraManager>.GetSingleton().Camera.transform.localPosition;
                    mNonPersistenLogicMember.mBuildGuideCamera.transform.localRotation = Singleton<CameraManager>.GetSingleton().Camera.transform.localRotation;
                    mNonPersistenLogicMember.mBuildGuideCamera.GetComponent<Camera>().fieldOfView = Singleton<CameraManager>.GetSingleton().Camera.fieldOfView;
                    char[] removeSplitChar = { '(', ',', ')' };
                    string[] paramVec = paramStr[1].Split(removeSplitChar, StringSplitOptions.RemoveEmptyEntries);
                    mNonPersistenLogicMember.mXuanQuPromptMark = UnityEngine.Object.Instantiate(ResourceControl.ResourceManager.LoadPrefab("eff_scene_jiantou")) as GameObject;
                    mNonPersistenLogicMember.mXuanQuPromptMark.transform.localPosition = new Vector3(
                        System.Convert.ToSingle(System.Convert.ToSingle(paramVec[0])),
                        System.Convert.ToSingle(System.Convert.ToSingle(paramVec[1])),
                        System.Convert.ToSingle(System.Convert.ToSingle(paramVec[2])));
                    NGUITools.SetLayer(mNonPersistenLogicMember.mXuanQuPromptMark, LayerMask.NameToLayer("BuildingGuide"), false);
                    Event move = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVIE_BLINK_SPECIAL_POS);
                    move.AddParam("Pos", mNonPersistenLogicMember.mXuanQuPromptMark.transform.localPosition);
                    move.AddParam("Radius", System.Convert.ToSingle(paramVec[3]));
                    move.AddParam("DelayTime", System.Convert.ToSingle(paramVec[4]));
                    Singleton<EventManager>.GetSingleton().SendEvent(move);

                    mUIName = "GuideUI_ShanXian_XuanQu";
                    mNonPersistenLogicMember.mGuideType = GuideType.ShanXian_XuanQu;
                }
                else if( paramStr[0].Equals("12") )
                {
                    // AoYi requires fields 1 and 2 like QieHuan. An optional field 3 equal to 0
                    // moves the description to the left position.
                    mNonPersistenLogicMember.mPVE = paramStr[1].Equals("1");
                    mNonPersistenLogicMember.mForbidTime = paramStr[2].Equals("1");
                    if (paramStr.Length > 3)
                    {
                        mNonPersistenLogicMember.mLeftLocationMiaoShu = paramStr[3].Equals("0");
                    }

                    mUIName = "GuideUI_AoYi";
                    mNonPersistenLogicMember.mGuideNodeObj = CommonUtils.GetGameObject(Singleton<UIManager>.GetSingleton().UIRoot2D, GuideNodePath);
                    mNonPersistenLogicMember.mGuideType = GuideType.AoYi;
                }
                else if( paramStr[0].Equals("13") )
                {
                    // BuZhen requires a 1-based card index, an EmPos index and a tween duration in
                    // fields 1 to 3. An optional field 4 (x,y,z) is an extra description offset.
                    // BuZhenUI is told to enter its state with the two indices.
                    mUIName = "GuideUI_BuZhen";
                    mNonPersistenLogicMember.mBuZhenCardIndex = System.Convert.ToInt32(paramStr[1]);
                    mNonPersistenLogicMember.mBuZhenEmPosIndex = System.Convert.ToInt32(paramStr[2]);
                    mNonPersistenLogicMember.mBuZhenTweenDuration = System.Convert.ToSingle(paramStr[3]);
                    if (paramStr.Length > 4)
                    {
                        char[] removeSplitChar = { '(', ',', ')' };
                        string[] paramVec = paramStr[4].Split(removeSplitChar, StringSplitOptions.RemoveEmptyEntries);
                        mNonPersistenLogicMember.mBuZhenRelativePos.x = System.Convert.ToSingle(paramVec[0]);
                        mNonPersistenLogicMember.mBuZhenRelativePos.y = System.Convert.ToSingle(paramVec[1]);
                        mNonPersistenLogicMember.mBuZhenRelativePos.z = System.Convert.ToSingle(paramVec[2]);
                    }
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().EnetrBuZhenState(mNonPersistenLogicMember.mBuZhenCardIndex, mNonPersistenLogicMember.mBuZhenEmPosIndex);
                    mNonPersistenLogicMember.mGuideType = GuideType.BuZhen;
                }
                else if( paramStr[0].Equals("14") )
                {
                    mUIName = "GuideUI_YaoGan2";
                    mNonPersistenLogicMember.mGuideType = GuideType.YaoGan2;
                }
                else if (paramStr[0].Equals("15"))
                {
                    // YiDong_XuanQu is built like type 11, except that it sends
                    // EN_MOVE_SPECIAL_POS and uses its own prefab.
                    mNonPersistenLogicMember.mBuildGuideCamera = UnityEngine.Object.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal("BuildingGuide")) as GameObject;
                    mNonPersistenLogicMember.mBuildGuideCamera.transform.localPosition = Singleton<CameraManager>.GetSingleton().Camera.transform.localPosition;
                    mNonPersistenLogicMember.mBuildGuideCamera.transform.localRotation = Singleton<CameraManager>.GetSingleton().Camera.transform.localRotation;
                    mNonPersistenLogicMember.mBuildGuideCamera.GetComponent<Camera>().fieldOfView = Singleton<CameraManager>.GetSingleton().Camera.fieldOfView;
                    char[] removeSplitChar = { '(', ',', ')' };
                    string[] paramVec = paramStr[1].Split(removeSplitChar, StringSplitOptions.RemoveEmptyEntries);
                    mNonPersistenLogicMember.mXuanQuPromptMark = UnityEngine.Object.Instantiate(ResourceControl.ResourceManager.LoadPrefab("eff_scene_jiantou")) as GameObject;
                    mNonPersistenLogicMember.mXuanQuPromptMark.transform.localPosition = new Vector3(
                        System.Convert.ToSingle(paramVec[0]),
                        System.Convert.ToSingle(paramVec[1]),
                        System.Convert.ToSingle(paramVec[2]));
                    NGUITools.SetLayer(mNonPersistenLogicMember.mXuanQuPromptMark, LayerMask.NameToLayer("BuildingGuide"), false);
                    Event move = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVE_SPECIAL_POS);
                    move.AddParam("Pos", mNonPersistenLogicMember.mXuanQuPromptMark.transform.localPosition);
                    move.AddParam("Radius", System.Convert.ToSingle(paramVec[3]));
                    move.AddParam("DelayTime", System.Convert.ToSingle(paramVec[4]));
                    Singleton<EventManager>.GetSingleton().SendEvent(move);

                    mUIName = "GuideUI_YiDong_XuanQu";
                    mNonPersistenLogicMember.mGuideType = GuideType.YiDong_XuanQu;
                }
                else if (paramStr[0].Equals("16"))
                {
                    // BuZhen2 takes two EmPos indices and a duration. The hand then loops from the
                    // first EmPos to the second.
                    mUIName = "GuideUI_BuZhen";
                    mNonPersistenLogicMember.mBuZhenEmPosIndex1 = System.Convert.ToInt32(paramStr[1]);
                    mNonPersistenLogicMember.mBuZhenEmPosIndex2 = System.Convert.ToInt32(paramStr[2]);
                    mNonPersistenLogicMember.mBuZhenTweenDuration = System.Convert.ToSingle(paramStr[3]);
                    if (paramStr.Length > 4)
                    {
                        char[] removeSplitChar = { '(', ',', ')' };
                        string[] paramVec = paramStr[4].Split(removeSplitChar, StringSplitOptions.RemoveEmptyEntries);
                        mNonPersistenLogicMember.mBuZhenRelativePos.x = System.Convert.ToSingle(paramVec[0]);
                        mNonPersistenLogicMember.mBuZhenRelativePos.y = System.Convert.ToSingle(paramVec[1]);
                        mNonPersistenLogicMember.mBuZhenRelativePos.z = System.Convert.ToSingle(paramVec[2]);
                    }
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().EnetrBuZhenState2(mNonPersistenLogicMember.mBuZhenEmPosIndex1, mNonPersistenLogicMember.mBuZhenEmPosIndex2);
                    mNonPersistenLogicMember.mGuideType = GuideType.BuZhen2;
                }
                else if( paramStr[0].Equals("17") )
                {
                    // PureText: field 1 has the form (x,y,z) and is used as the description's
                    // world position.
                    mUIName = "GuideUI_PureText";
                    char[] removeSplitChar = { '(', ',', ')' };
                    string[] posStr = paramStr[1].Split(removeSplitChar, StringSplitOptions.RemoveEmptyEntries);
                    mNonPersistenLogicMember.mPureTextPos.x = System.Convert.ToSingle(posStr[0]);
                    mNonPersistenLogicMember.mPureTextPos.y = System.Convert.ToSingle(posStr[1]);
                    mNonPersistenLogicMember.mPureTextPos.z = System.Convert.ToSingle(posStr[2]);
                    mNonPersistenLogicMember.mGuideType = GuideType.PureText;
                }

                // These types cannot work without a target. A failed lookup throws with the path
                // in the message, and the catch then force-closes the step.
                if (mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI ||
                    mNonPersistenLogicMember.mGuideType == GuideType.ScrollView ||
                    mNonPersistenLogicMember.mGuideType == GuideType.QieHuan ||
                    mNonPersistenLogicMember.mGuideType == GuideType.ShanXian ||
                    mNonPersistenLogicMember.mGuideType == GuideType.AoYi)
                {
                    if (null == mNonPersistenLogicMember.mGuideNodeObj)
                    {
                        throw new Exception(string.Format("can not find {0} node", GuideNodePath));
                    }
                }

                mNonPersistenLogicMember.mGuideNodePath = GuideNodePath;
                mNonPersistenLogicMember.mGuideNodePathType = GuideNodePathType;
                mNonPersistenLogicMember.mDescribe = describe;
                // Clamping keeps the four-entry tables in range; for example, 0 becomes 1 and 7
                // becomes 4.
                mNonPersistenLogicMember.mAnchorType = Mathf.Clamp(archorType, 1, 4);
                mNonPersistenLogicMember.mViewBeiJing = viewBeiJing;
                mNonPersistenLogicMember.mBeiJingCollider = beiJingCollider;
                mNonPersistenLogicMember.mBeiJingColliderOnClick = beiJingColliderOnClick;
                mNonPersistenLogicMember.mKillBeiJingColliderOnClickTime = killBeiJingColliderOnClickTime;
                mNonPersistenLogicMember.mNeedVerify = NeedVerify;
                mNonPersistenLogicMember.mbegin_log = begin_log;
                mNonPersistenLogicMember.mend_log = end_log;

                mNonPersistenLogicMember.mFromAPIOpen = fromAPIOpen;

                // Tap counting for skip runs only when the BeiJing collider is active.
                mNonPersistenLogicMember.mValidTiaoGuoYinDao = mNonPersistenLogicMember.mBeiJingCollider;

                if (null != mNonPersistenLogicMember.mGuideNodeObj)
                {
                    mNonPersistenLogicMember.mGuideNodeObjPos = mNonPersistenLogicMember.mGuideNodeObj.transform.position;
                }
                // The guide UI is always created at depth level 2000. intractiveWhitSceneType
                // picks Focus when true and Intractive otherwise.
                mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_2000, intractiveWhitSceneType ? UI2DBase.IntractiveWhitSceneType.Focus : UI2DBase.IntractiveWhitSceneType.Intractive);
                // Prefixed with GuideManager.ExcludeKeyName. Close reads this name back and passes
                // it to ClosePost.
                mUI2DBase.LogicUIName = GuideManager.ExcludeKeyName + mUIName;

                GameObject killPick_obj = CommonUtils.GetGameObject(mUI2DBase, "KillPick");
                if (null != killPick_obj)
                {
                    killPick_obj.SetActive(killPick);
                }
                Transform beiJing = CommonUtils.GetTransform(mUI2DBase, "BeiJing");
                if (null != beiJing)
                {
                    beiJing.gameObject.SetActive(mNonPersistenLogicMember.mViewBeiJing);
                }
                Transform killEvent = CommonUtils.GetTransform(mUI2DBase, "KillEvent");
                if (null != killEvent)
                {
                    // KillEvent is active only when there is a BeiJing collider. With click-close,
                    // a click goes to CloseOnKillEvent; otherwise a click restarts the
                    // KuoSanParticle effect.
                    killEvent.gameObject.SetActive(mNonPersistenLogicMember.mBeiJingCollider);
                    if (mNonPersistenLogicMember.mBeiJingColliderOnClick)
                    {
                        UIEventListener.Get(killEvent.gameObject).onClick += CloseOnKillEvent;
                    }
                    if(mNonPersistenLogicMember.mBeiJingCollider && !mNonPersistenLogicMember.mBeiJingColliderOnClick)
                    {
                        UIEventListener.Get(killEvent.gameObject).onClick += KillEventOnClickForKuoSanParticle;
                    }
                }

                // Verified ButtonUI, ScrollView and ChangePath steps register the target's ID for
                // GuideEnd, and Building registers both the copy and the scene original. Every
                // other type has verification turned off here.
                if (mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI ||
                    mNonPersistenLogicMember.mGuideType == GuideType.ScrollView ||
                    mNonPersistenLogicMember.mGuideType == GuideType.ChangePath )
                {
                    if (mNonPersistenLogicMember.mNeedVerify)
                    {
                        mNonPersistenLogicMember.mInstanceID.Add(mNonPersistenLogicMember.mGuideNodeObj.GetInstanceID());
                    }
                }
                else if (mNonPersistenLogicMember.mGuideType == GuideType.Building)
                {
                    if( mNonPersistenLogicMember.mNeedVerify )
                    {
                        mNonPersistenLogicMember.mInstanceID.Add(mNonPersistenLogicMember.mBuildGuideBuildObj.GetInstanceID());
                        mNonPersistenLogicMember.mInstanceID.Add(GameObject.Find(mNonPersistenLogicMember.mGuideNodePath).gameObject.GetInstanceID());
                    }
                }
                else
                {
                    mNonPersistenLogicMember.mNeedVerify = false;
                }

                if( mNonPersistenLogicMember.mFromAPIOpen )
                {
                    // API-opened QieHuan and AoYi steps are verified again without any registered
                    // ID, so GuideEnd cannot close them and they end through their success events.
                    if( mNonPersistenLogicMember.mGuideType == GuideType.QieHuan ||
                        mNonPersistenLogicMember.mGuideType == GuideType.AoYi )
                    {
                        mNonPersistenLogicMember.mNeedVerify = true;
                    }
                }

                if(mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI)
                {
                    // Without WaitCloneNeedBeiJing the BeiJing node is hidden, and the next
                    // CloneGuideNode shows it again according to mViewBeiJing.
                    if(!mNonPersistenLogicMember.mWaitCloneNeedBeiJing)
                    {
                        if (null != beiJing)
                        {
                            beiJing.gameObject.SetActive(false);
                        }
                    }
                    if(mNonPersistenLogicMember.mShowContinueGuanQuan)
                    {
                        // Recreates the KuoSanParticle effect with the _02 variant. A later
                        // KillEvent click replaces it with _01.
                        GameObject kuoSanParticle = CommonUtils.GetGameObject(mUI2DBase.GameObject, "EffectNode/KuoSanParticle");
                        if(null != kuoSanParticle)
                        {
                            NGUIParticle particle = kuoSanParticle.GetComponent<NGUIParticle>();
                            if(null != particle)
                            {
                                particle.HandleDelete();
                                particle.HandleCreate("eff_ui_hx_yindao_guangquan_02");
                            }
                        }
                    }
                }
                else if( mNonPersistenLogicMember.mGuideType == GuideType.Building )
                {
                    // Camera not update, have to do.
                    Vector3 viewPort = Singleton<CameraManager>.GetSingleton().Camera.WorldToViewportPoint(mNonPersistenLogicMember.mBuildGuideBuildObj.transform.position);
                    // Fix one bug, Invalid Screen position const in 3d game world.
                    // eq    A.WorldToScreenPoint(B) A.WorldToViewportPoint(B) must A and B can view, other methods.
                    viewPort.z = 0;
                    // The building copy is projected to viewport space through the world camera, z
                    // is set to zero, and the point is mapped back through the 2D camera. For
                    // example, a building at viewport (0.5,0.5) puts the EffectNode at the centre
                    // of the 2D camera's view.
                    RefreshGuideUI(Singleton<UIManager>.GetSingleton()._2DCamera.ViewportToWorldPoint(viewPort));
                }
                else if( mNonPersistenLogicMember.mGuideType == GuideType.YaoGan )
                {
                    // Any drag on the YaoGan node ends the step with a normal close. onDrag is
                    // assigned rather than added, so it replaces any earlier handler.
                    UIEventListener.Get(CommonUtils.GetGameObject(mUI2DBase, "YaoGan")).onDrag = YaoGanOnDrag;
                    UILabel yaoGanMiaoShu = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/MiaoShuUp").transform.FindChild("Label").GetComponent<UILabel>();
                    yaoGanMiaoShu.text = mNonPersistenLogicMember.mDescribe;
                }
                else if (mNonPersistenLogicMember.mGuideType == GuideType.QieHuan)
                {
                    GameObject qieHuanMiaoShuObj = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/MiaoShuUp");
                    UILabel qieHuanMiaoShu = qieHuanMiaoShuObj.transform.FindChild("Label").GetComponent<UILabel>();
                    qieHuanMiaoShu.text = mNonPersistenLogicMember.mDescribe;
                    // Places the QieHuan description at the position for its anchor type.
                    qieHuanMiaoShuObj.transform.localPosition = mMiaoShuPos_QieHuan[mNonPersistenLogicMember.mAnchorType - 1];
                }
                else if (mNonPersistenLogicMember.mGuideType == GuideType.JinJie_Tuo)
                {
                    UILabel jinjietuoDesObj = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/MiaoShuDown").transform.FindChild("Label").GetComponent<UILabel>();
                    jinjietuoDesObj.text = mNonPersistenLogicMember.mDescribe;
                    GameObject handleObj = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/Handle");
                    // The Handle and its tween start from the slot chosen by the persistent index.
                    handleObj.transform.localPosition = mJinJieTuoBeginPos[mPersistenLogicMember.mJinJieTuoIndex - 1];
                    handleObj.GetComponent<TweenPosition>().from = mJinJieTuoBeginPos[mPersistenLogicMember.mJinJieTuoIndex - 1];
                    // Hides the KillTuo child numbered by the index; for example, index 3 hides
                    // KillTuo/3.
                    CommonUtils.GetGameObject(mUI2DBase, string.Format("KillTuo/{0}", mPersistenLogicMember.mJinJieTuoIndex)).SetActive(false);
                }
                else if( mNonPersistenLogicMember.mGuideType == GuideType.JinJie_Hua )
                {
                    UILabel jinjiehuaDesObj = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/MiaoShuDown").transform.FindChild("Label").GetComponent<UILabel>();
                    jinjiehuaDesObj.text = mNonPersistenLogicMember.mDescribe;
                }
                else if( mNonPersistenLogicMember.mGuideType == GuideType.ChangePath )
                {
                    // The target is moved under the guide UI, and the EffectNode is placed on its
                    // world position.
                    mNonPersistenLogicMember.mGuideNodeObj.transform.parent = mUI2DBase.GameObject.transform;
                    RefreshGuideUI(mNonPersistenLogicMember.mGuideNodeObj.transform.position);
                    if( mNonPersistenLogicMember.MarkPlaneChangeInChangePath )
                    {
                        // With field 5 on, panel depths are recorded before MarkPlaneChange(true),
                        // so Close can write them back.
                        UIPanel[] panels = mNonPersistenLogicMember.mGuideNodeObj.GetComponentsInChildren<UIPanel>();
                        for(int i = 0; i < panels.Length; ++i)
                        {
                            mNonPersistenLogicMember.mOldPanelDepthsInChangePath.Add(panels[i].depth);
                        }
                        mUI2DBase.MarkPlaneChange(true);
                    }
                    {
                        GameObject effectNode = CommonUtils.GetGameObject(mUI2DBase, "EffectNode");
                        effectNode.transform.localPosition = effectNode.transform.localPosition + mNonPersistenLogicMember.mBtnOffsetPos;
                    }
                    if (mNonPersistenLogicMember.mChangePathNeedCloseOnClick)
                    {
                        // The target's own onClick is saved and replaced with GuideNodeOnClick,
                        // which forwards to it.
                        mNonPersistenLogicMember.mChangePathOnClick = UIEventListener.Get(mNonPersistenLogicMember.mGuideNodeObj).onClick;
                        UIEventListener.Get(mNonPersistenLogicMember.mGuideNodeObj).onClick = GuideNodeOnClick;
                    }
                    // Toggling the target off and on runs its components' disable and enable
                    // callbacks under the new parent.
                    mNonPersistenLogicMember.mGuideNodeObj.SetActive(false);
                    mNonPersistenLogicMember.mGuideNodeObj.SetActive(true);
                }
                else if (mNonPersistenLogicMember.mGuideType == GuideType.FeiValue)
                {
                    GameObject feiValueMiaoShuObj = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/MiaoShuUp");
                    UILabel feiValueMiaoShu = feiValueMiaoShuObj.transform.FindChild("Label").GetComponent<UILabel>();
                    feiValueMiaoShu.text = mNonPersistenLogicMember.mDescribe;
                }
                else if( mNonPersistenLogicMember.mGuideType == GuideType.ShanXian )
                {
                    UILabel shanXianMiaoShu = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/MiaoShuDown").transform.FindChild("Label").GetComponent<UILabel>();
                    shanXianMiaoShu.text = mNonPersistenLogicMember.mDescribe;
                }
                else if( mNonPersistenLogicMember.mGuideType == GuideType.ShanXian_XuanQu )
                {
                    Vector3 viewPort = Singleton<CameraManager>.GetSingleton().Camera.WorldToViewportPoint(mNonPersistenLogicMember.mXuanQuPromptMark.transform.position);
                    viewPort.z = 0;
                    RefreshGuideUI(Singleton<UIManager>.GetSingleton()._2DCamera.ViewportToWorldPoint(viewPort));
                }
                else if (mNonPersistenLogicMember.mGuideType == GuideType.AoYi)
                {
                    GameObject aoYiMiaoShuObj = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/MiaoShuDown");
                    UILabel aoYiMiaoShu = aoYiMiaoShuObj.transform.FindChild("Label").GetComponent<UILabel>();
                    aoYiMiaoShu.text = mNonPersistenLogicMember.mDescribe;
                    // Only the x of the AoYi description changes with mLeftLocationMiaoShu; the y
                    // stays at 304.
                    aoYiMiaoShuObj.transform.localPosition = new Vector3(mNonPersistenLogicMember.mLeftLocationMiaoShu ? 180f : 611f, 304f, 0f);
                }
                else if( mNonPersistenLogicMember.mGuideType == GuideType.BuZhen )
                {
                    GameObject buZhenMiaoShuObj = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/MiaoShuUp");
                    UILabel buZhenMiaoShu = buZhenMiaoShuObj.transform.FindChild("Label").GetComponent<UILabel>();
                    buZhenMiaoShu.text = mNonPersistenLogicMember.mDescribe;
                    // BuZhen cards are sorted with y ascending and then x ascending, so card index
                    // 1 is the lowest row's leftmost card. Ties keep no fixed order.
                    GameObject cardRoot = CommonUtils.GetGameObject(Singleton<UIManager>.GetSingleton().UIRoot2D, "BuZhenUI/Root/Scroll View/Wrap");
                    System.Collections.Generic.List<Transform> cards = new System.Collections.Generic.List<Transform>();
                    for (int i = 0; i < cardRoot.transform.childCount; ++i)
                    {
                        cards.Add(cardRoot.transform.GetChild(i));
                    }
                    cards.Sort((a, b) =>
                    {
                        if (a.localPosition.y > b.localPosition.y)
                        {
                            return 1;
                        }
                        else if(a.localPosition.y < b.localPosition.y)
                        {
                            return -1;
                        }

                        if (a.localPosition.x > b.localPosition.x)
                        {
                            return 1;
                        }
                        else if (a.localPosition.x < b.localPosition.x)
                        {
                            return -1;
                        }

                        return 0;
                    });

                    // Splits the duration into the rise and move segments that Update plays in
                    // turn.
                    mNonPersistenLogicMember.mBuZhenTweenTimeDelta[0] = mNonPersistenLogicMember.mBuZhenTweenDuration * 0.4f;
                    mNonPersistenLogicMember.mBuZhenTweenTimeDelta[1] = mNonPersistenLogicMember.mBuZhenTweenDuration * 0.6f;
                    // The card index is 1-based, and EmPos nodes are found by name, for example
                    // EmPos_2 for index 2.
                    mNonPersistenLogicMember.mBuZhenCardTra = cards[mNonPersistenLogicMember.mBuZhenCardIndex - 1];
                    mNonPersistenLogicMember.mBuZhenEmPosTra = CommonUtils.GetGameObject(Singleton<UIManager>.GetSingleton().UIRoot2D, string.Format("BuZhenUI/EmPos/EmPos_{0}", mNonPersistenLogicMember.mBuZhenEmPosIndex)).transform;
                    // The description is put on the card's world position, then shifted 255 local
                    // units along x plus the configured offset.
                    buZhenMiaoShuObj.transform.position = mNonPersistenLogicMember.mBuZhenCardTra.position;
                    buZhenMiaoShuObj.transform.localPosition += new Vector3(255, 0f, 0f);
                    buZhenMiaoShuObj.transform.localPosition += mNonPersistenLogicMember.mBuZhenRelativePos;
                }
                else if( mNonPersistenLogicMember.mGuideType == GuideType.YaoGan2 )
                {
                    UIEventListener.Get(CommonUtils.GetGameObject(mUI2DBase, "YaoGan")).onDrag = YaoGanOnDrag;
                    UILabel yaoGanMiaoShu = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/MiaoShuUp").transform.FindChild("Label").GetComponent<UILabel>();
                    yaoGanMiaoShu.text = mNonPersistenLogicMember.mDescribe;
                }
                else if (mNonPersistenLogicMember.mGuideType == GuideType.YiDong_XuanQu)
                {
                    Vector3 viewPort = Singleton<CameraManager>.GetSingleton().Camera.WorldToViewportPoint(mNonPersistenLogicMember.mXuanQuPromptMark.transform.position);
                    viewPort.z = 0;
                    RefreshGuideUI(Singleton<UIManager>.GetSingleton()._2DCamera.ViewportToWorldPoint(viewPort));
                }
                else if ( mNonPersistenLogicMember.mGuideType == GuideType.BuZhen2 )
                {
                    GameObject buZhen2MiaoShuObj = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/MiaoShuUp");
                    UILabel buZhen2MiaoShu = buZhen2MiaoShuObj.transform.FindChild("Label").GetComponent<UILabel>();
                    buZhen2MiaoShu.text = mNonPersistenLogicMember.mDescribe;
                    mNonPersistenLogicMember.mBuZhenEmPosTra1 = CommonUtils.GetGameObject(Singleton<UIManager>.GetSingleton().UIRoot2D, string.Format("BuZhenUI/EmPos/EmPos_{0}", mNonPersistenLogicMember.mBuZhenEmPosIndex1)).transform;
                    mNonPersistenLogicMember.mBuZhenEmPosTra2 = CommonUtils.GetGameObject(Singleton<UIManager>.GetSingleton().UIRoot2D, string.Format("BuZhenUI/EmPos/EmPos_{0}", mNonPersistenLogicMember.mBuZhenEmPosIndex2)).transform;
                    buZhen2MiaoShuObj.transform.position = mNonPersistenLogicMember.mBuZhenEmPosTra1.position;
                    buZhen2MiaoShuObj.transform.localPosition += new Vector3(255, 0f, 0f);
                    buZhen2MiaoShuObj.transform.localPosition += mNonPersistenLogicMember.mBuZhenRelativePos;
                    // Replaces any TweenPosition on Handle with a new looping one. To get local
                    // endpoints, the handle is moved to each EmPos world position and its
                    // localPosition is read, ending on EmPos 1 so the start point is the current
                    // spot.
                    GameObject shouZhi = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/Handle");
                    TweenPosition tweenPos = shouZhi.GetComponent<TweenPosition>();
                    if (null != tweenPos)
                    {
                        UnityEngine.Object.DestroyImmediate(tweenPos);
                    }
                    tweenPos = shouZhi.AddComponent<TweenPosition>();
                    shouZhi.transform.position = mNonPersistenLogicMember.mBuZhenEmPosTra2.position;
                    tweenPos.to = shouZhi.transform.localPosition;
                    shouZhi.transform.position = mNonPersistenLogicMember.mBuZhenEmPosTra1.position;
                    tweenPos.from = shouZhi.transform.localPosition;
                    tweenPos.duration = mNonPersistenLogicMember.mBuZhenTweenDuration;
                    tweenPos.style = UITweener.Style.Loop;
                }
                else if( mNonPersistenLogicMember.mGuideType == GuideType.PureText )
                {
                    GameObject textRootObj = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/MiaoShuDown");
                    UILabel textLabel = textRootObj.transform.FindChild("Label").GetComponent<UILabel>();
                    textLabel.text = mNonPersistenLogicMember.mDescribe;
                    // PureText sets the world position directly and skips RefreshGuideUI, so the
                    // arrow and EffectNode placement do not apply.
                    textRootObj.transform.position = mNonPersistenLogicMember.mPureTextPos;
                }

                mUI2DBase.Show(string.Empty);
                // mState must be open before the events are registered, because OnEvent ignores
                // everything while the module is closed.
                mState = UIModulesState.open;
                
                RegistUpdate();                
                RegistNonPersistenEvent();
                
                if (null != mNonPersistenLogicMember.mbegin_log)
                {
                    Singleton<GuideLineManager>.GetSingleton().Log(mNonPersistenLogicMember.mbegin_log);
                }

                OpenPost();
            }
            catch (Exception e) 
            {
                Debug.LogWarning(e.ToString());
                Debug.LogWarning(GuideNodePath + "   " + GuideNodePathType + "   " + describe);
                mState = UIModulesState.open;
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FORCECLOSE_GUIDEUI), mEventReceiver);
            }
        }

        /// <summary>
        /// The base Close does nothing here; callers use Close(force, justCloseUI).
        /// </summary>
        public override void Close()
        {

        }
        /// <summary>
        /// Ends the step. force false reports true to the callback and coroutine, force true
        /// reports false, and justCloseUI skips both. Each teardown stage has its own try so that
        /// one failure does not stop the others, and mState becomes close before any callback runs.
        /// </summary>
        public void Close(bool force, bool justCloseUI=false)
        {
            if (mState == UIModulesState.open)
            {
                if (mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI)
                {
                    // ButtonUI steps open the delay-notify module on close; the next Open closes
                    // it again.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GuideUI_DelayNotify>().Open();
                }
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TiaoGuoGuideUI>().Close();

                mUIName = "GuideUI";

                // Copied now because mNonPersistenLogicMember is null by the time the end log is
                // written.
                string endLog = mNonPersistenLogicMember.mend_log;
                try
                {
                    if (mNonPersistenLogicMember.mGuideType == GuideType.JinJie_Tuo)
                    {
                        JinjiePintuUI.KillFaZhenRot = false;
                    }
                    if(mNonPersistenLogicMember.mGuideType == GuideType.ChangePath)
                    {
                        if(mNonPersistenLogicMember.mChangePathNeedCloseOnClick)
                        {
                            // Restores the onClick that Open replaced, then moves the target back
                            // to its saved parent.
                            UIEventListener.Get(mNonPersistenLogicMember.mGuideNodeObj).onClick = mNonPersistenLogicMember.mChangePathOnClick;
                        }
                        mNonPersistenLogicMember.mGuideNodeObj.transform.parent = mNonPersistenLogicMember.mGuideNodeParentNode;
                        if( mNonPersistenLogicMember.MarkPlaneChangeInChangePath )
                        {
                            UIPanel[] panels = mNonPersistenLogicMember.mGuideNodeObj.GetComponentsInChildren<UIPanel>();
                            // Depths are matched by array position, so they are restored only when
                            // the panel count is unchanged.
                            if(panels.Length == mNonPersistenLogicMember.mOldPanelDepthsInChangePath.Count)
                            {
                                for(int i = 0; i < panels.Length; ++i)
                                {
                                    panels[i].depth = mNonPersistenLogicMember.mOldPanelDepthsInChangePath[i];
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                try
                {
                    UnRegistUpdate();
                }
                catch (Exception)
                {
                }

                try
                {
                    UnRegistNonPersistenEvent();
                }
                catch (Exception)
                {
                }

                try
                {
                    mNonPersistenLogicMember.Destory();
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Cleared in finally, so the reference is gone even if Destory throws.
                    mNonPersistenLogicMember = null;
                }
                
                GuideFinish guideFinish = null;
                try
                {                    
                    // The callback is taken and cleared here, before a nested Open can assign a new
                    // one. It is called once per step, after the state is closed.
                    if(null != mGuideFinish && !justCloseUI)
                    {
                        guideFinish = mGuideFinish;
                        mGuideFinish = null;
                    }
                }
                catch (Exception)
                {
                }
                string lugGid = "";
                try
                {
                    if(mUI2DBase != null)
                    {
                        // Read before the UI is destroyed, for ClosePost at the end.
                        lugGid = mUI2DBase.LogicUIName;
                    }
                }
                catch (Exception)
                {
                }
                try
                {
                    if (mUI2DBase != null)
                    {
                        mUI2DBase.Hide();
                        Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                        mUI2DBase = null;
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Set in finally, so the module never stays open after a failed teardown, and
                    // the callbacks below can start a new step.
                    mState = UIModulesState.close;
                }

                try
                {
                    if (null != guideFinish)
                    {
                        // Receives true after a normal close and false after a forced one.
                        guideFinish(!force);
                    }
                }
                catch (Exception)
                {
                }

                try
                {
                    // A value other than -1 is a coroutine ID waiting on this step. The restore
                    // event carries that ID and Result = !force. mUserData is reset to -1 in both
                    // branches, so one ID is used at most once.
                    if (-1 != mUserData && !justCloseUI)
                    {
                        Event restor = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
                        restor.AddParam("funID", mUserData);
                        Dictionary<string, object> tempParams = new Dictionary<string,object>();
                        tempParams["Result"]=!force;
                        restor.AddParam("funParam", tempParams);
                        mUserData = -1;
                        
                        Singleton<EventManager>.GetSingleton().SendEvent(restor);
                    }
                    else
                    {
                        mUserData = -1;
                    }
                }
                catch (Exception)
                {
                }

                try
                {
                    // Posted after the callbacks, so listeners see the step already closed.
                    Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GUIDE_UI_CLOSE));

                    if (null != endLog)
                    {
                        Singleton<GuideLineManager>.GetSingleton().Log(endLog);
                    }

                    ClosePost(lugGid);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Routes the registered events to the current step and returns false every time. Events
        /// that arrive while closed are ignored, which also protects the per-step member accesses
        /// below.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (mState != UIModulesState.open)
            {
                return false;
            }

            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                case EEventName.EN_GUIDEUI_CLONE:
                    {
                        CloneGuideNode();
                    }
                    break;
                case EEventName.EN_GUIDE_BTN_FINISH:
                    {
                        Close(false, false);
                    }
                    break;
                case EEventName.EN_QIEHUAN_SUCCESS:
                    {
                        Close(false, false);
                    }
                    break;
                case EEventName.EN_GUIDEUI_QIEHUAN_CLOENEFFECT:
                    {
                        // Replaces the copy's ChangeWJPrompt with a fresh duplicate of the
                        // target's, at a fixed local offset and with the same active state, so the
                        // copy shows the target's current prompt.
                        GameObject source = mNonPersistenLogicMember.mGuideNodeObj.transform.FindChild("ChangeWJPrompt").gameObject;
                        if (mNonPersistenLogicMember.mCloneGuideNodeObj != null)
                        {
                            Transform tran = mNonPersistenLogicMember.mCloneGuideNodeObj.transform.FindChild("ChangeWJPrompt");
                            if (null != tran)
                            {
                                UnityEngine.Object.DestroyImmediate(tran.gameObject);
                                GameObject promptCopy = NGUITools.AddChild(mNonPersistenLogicMember.mCloneGuideNodeObj, source);
                                promptCopy.transform.localPosition = new Vector3(-52.68f, -1.6f, 0f);
                                promptCopy.transform.localRotation = Quaternion.identity;
                                promptCopy.transform.localScale = Vector3.one;
                                promptCopy.SetActive(source.activeSelf);
                            }
                        }
                    }
                    break;
                case EEventName.EN_JINJIEPINTU_TUO_END:
                    {
                        // The third end event (threshold 3) closes the step as forced; for
                        // example, two misses keep it open.
                        if (++mNonPersistenLogicMember.mSpecialCheckTimes >= mNonPersistenLogicMember.mSpecialCheckTimesThreshold)
                        {
                            Close(true, false);
                        }
                    }
                    break;
                case EEventName.EN_JINJIEPINTU_TUO_SUCCESS:
                    {
                        Close(false, false);
                    }
                    break;
                case EEventName.EN_PINTUY_END:
                    {
                        // JinJie_Hua allows two more: with threshold 3, the fifth end event closes
                        // the step as forced.
                        if (++mNonPersistenLogicMember.mSpecialCheckTimes >= mNonPersistenLogicMember.mSpecialCheckTimesThreshold + 2)
                        {
                            Close(true, false);
                        }
                    }
                    break;
                case EEventName.EN_PINTUY_YINDAO:
                    {
                        // Stored before closing, so the next JinJie_Tuo step starts its handle and
                        // hides the KillTuo child at this index.
                        mPersistenLogicMember.mJinJieTuoIndex = System.Convert.ToInt32(evt.GetParam("SuiPian"));
                        Close(false, false);
                    }
                    break;
                case EEventName.EN_SHANXIAN_SUCCESS:
                case EEventName.EN_SHANXIAN_XUANQU_SUCCESS:
                    {
                        Close(false, false);
                    }
                    break;
                case EEventName.EN_GUIDEUI_AOYI_CLOENEFFECT:
                    {
                        // Like the QieHuan case, but for MJPrompt placed at the copy's origin.
                        // Each object is checked first, so a missing prompt is skipped.
                        if( null != mNonPersistenLogicMember.mCloneGuideNodeObj &&
                            null != mNonPersistenLogicMember.mGuideNodeObj &&
                            null != mNonPersistenLogicMember.mGuideNodeObj.transform.FindChild("MJPrompt") )
                        {
                            GameObject source = mNonPersistenLogicMember.mGuideNodeObj.transform.FindChild("MJPrompt").gameObject;
                            Transform tran = mNonPersistenLogicMember.mCloneGuideNodeObj.transform.FindChild("MJPrompt");
                            if( null != tran && null != source )
                            {
                                UnityEngine.Object.DestroyImmediate(tran.gameObject);
                                GameObject promptCopy = NGUITools.AddChild(mNonPersistenLogicMember.mCloneGuideNodeObj, source);
                                promptCopy.transform.localPosition = Vector3.zero;
                                promptCopy.transform.localRotation = Quaternion.identity;
                                promptCopy.transform.localScale = Vector3.one;
                                promptCopy.SetActive(source.activeSelf);
                            }
                        }
                    }
                    break;
                case EEventName.EN_AOYI_SUCCESS:
                    {
                        Close(false, false);
                    }
                    break;
                case EEventName.EN_BuZhen_WJCard_DropFinish:
                    {
                        Close(false, false);
                    }
                    break;

                case EEventName.EN_MOVE_XUANQU_SUCCESS:
                    {
                        Close(false, false);
                    }
                    break;
                case EEventName.EN_TOP_ZHUDANG_ONCLICK:
                    {
                        // The handler ignores its argument, so it is called with null and only
                        // restarts the particle.
                        KillEventOnClickForKuoSanParticle(null);
                    }
                    break;
                case EEventName.EN_FORCECLOSE_GUIDEUI:
                    {
                        Close(true, false);
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Counts activeSelf objects in the subtree depth-first, root included. Children of
        /// inactive objects are still visited and counted by their own flag; for example, an active
        /// root with one active and one inactive child gives 2.
        /// </summary>
        private void ActiveChildCount(Transform tra, ref int count)
        {
            count += tra.gameObject.activeSelf ? 1 : 0;
            for(int i = 0; i < tra.childCount; ++i)
            {
                ActiveChildCount(tra.GetChild(i), ref count);
            }
        }

        /// <summary>
        /// Per-frame work, in order: skip tap counting, copy rebuilds for target-based types,
        /// unscaled effect stepping, guide camera follow, the BuZhen hand tween, Building picking,
        /// the one-time operability check and hiding particles during movies. Branches that may
        /// close the step return at once, because the per-step state is null after Close.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            if (mNonPersistenLogicMember.mValidTiaoGuoYinDao)
            {
                if (Input.touchCount > 0)
                {
                    // Only the first touch is used. A tap counts when it is released within
                    // mTiaoGuoClickThreshold seconds of the press; for example, a press at 10.0
                    // and release at 10.3 counts, but a release at 10.6 does not.
                    Touch touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Began)
                    {
                        mNonPersistenLogicMember.mTiaoGuoTouchBegainTime = Time.realtimeSinceStartup;
                    }
                    if (touch.phase == TouchPhase.Ended && mNonPersistenLogicMember.mTiaoGuoTouchBegainTime + mNonPersistenLogicMember.mTiaoGuoClickThreshold > Time.realtimeSinceStartup)
                    {
                        ++mNonPersistenLogicMember.mTouchScreenCount;
                    }
                }
                else if (Input.mousePresent)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        mNonPersistenLogicMember.mTiaoGuoTouchBegainTime = Time.realtimeSinceStartup;
                    }
                    if (Input.GetMouseButtonUp(0) && mNonPersistenLogicMember.mTiaoGuoTouchBegainTime + mNonPersistenLogicMember.mTiaoGuoClickThreshold > Time.realtimeSinceStartup)
                    {
                        ++mNonPersistenLogicMember.mTouchScreenCount;
                    }
                }
                // After the first counted tap, unscaled time builds up every frame whether or not
                // more taps follow.
                if (mNonPersistenLogicMember.mTouchScreenCount > 0)
                {
                    mNonPersistenLogicMember.mTimeBeginTouchScreen += Time.unscaledDeltaTime;
                }
                if (!mNonPersistenLogicMember.mTiaoGuoYingDaoMsgBox)
                {
                    // Each limit applies only when its GlobalSetup value is positive. For example,
                    // with a tap limit of 5 the sixth quick tap opens the box, and with a wait
                    // limit of 10 the box opens ten seconds after the first tap.
                    if ((Singleton<GlobalSetup>.GetSingleton().mTiaoGuoYingDao_TouchScreenCount > 0 && mNonPersistenLogicMember.mTouchScreenCount > Singleton<GlobalSetup>.GetSingleton().mTiaoGuoYingDao_TouchScreenCount) ||
                        (Singleton<GlobalSetup>.GetSingleton().mTiaoGuoYingDao_WaitTimeBeginTouch > 0 && mNonPersistenLogicMember.mTimeBeginTouchScreen > Singleton<GlobalSetup>.GetSingleton().mTiaoGuoYingDao_WaitTimeBeginTouch))
                    {
                        TiaoGuoYingDaoMsgBox();
                    }
                }
            }

            // click beiJing close UI.
            mNonPersistenLogicMember.mKillBeiJingColliderOnClickDeltaTime += Time.unscaledDeltaTime;

            // Types whose interactive copy is rebuilt from the live target.
            if (mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI ||
                mNonPersistenLogicMember.mGuideType == GuideType.ScrollView ||
                mNonPersistenLogicMember.mGuideType == GuideType.QieHuan ||
                mNonPersistenLogicMember.mGuideType == GuideType.ShanXian ||
                mNonPersistenLogicMember.mGuideType == GuideType.FeiValue ||
                mNonPersistenLogicMember.mGuideType == GuideType.AoYi)
            {
                // Engine clean graGen.
                if (null == mNonPersistenLogicMember.mGuideNodeObj)
                {
                    Close(true, false);
                    return;
                }

                if(null != mNonPersistenLogicMember.mGuideNodeObj)
                {
                    // When a copy exists and the target has moved, the copy is rebuilt at the new
                    // position and that position is recorded.
                    if( null != mNonPersistenLogicMember.mCloneGuideNodeObj &&
                        mNonPersistenLogicMember.mGuideNodeObjPos != mNonPersistenLogicMember.mGuideNodeObj.transform.position)
                    {
                        CloneGuideNode();
                        mNonPersistenLogicMember.mGuideNodeObjPos = mNonPersistenLogicMember.mGuideNodeObj.transform.position;
                    }
                }

                bool needUpdateUISpriteAlphaTemp = false;
                // Change signature: component count, sprites with an atlas including inactive
                // ones, and active objects in the subtree. Any difference from the snapshot
                // triggers a rebuild; a change in the active count counts only for ButtonUI and
                // ScrollView.
                int resCompsCount = mNonPersistenLogicMember.mGuideNodeObj.GetComponents<Component>().Length;
                UISprite[] resUISprites = mNonPersistenLogicMember.mGuideNodeObj.GetComponentsInChildren<UISprite>(true);
                int resUISpriteCount = 0;
                for (int i = 0; i < resUISprites.Length; ++i)
                {
                    if (null != resUISprites[i].atlas)
                    {
                        resUISpriteCount++;
                    }
                }
                int resActiveCount = 0;
                ActiveChildCount(mNonPersistenLogicMember.mGuideNodeObj.transform, ref resActiveCount);

                if (resCompsCount != mNonPersistenLogicMember.mOldGuideNodeObjComps || 
                    resUISpriteCount != mNonPersistenLogicMember.mOldGuideNodeObjUISprites ||
                    ((mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI ||
                    mNonPersistenLogicMember.mGuideType ==GuideType.ScrollView) &&
                    mNonPersistenLogicMember.mOldActiveGuideObj != resActiveCount))
                {
                    needUpdateUISpriteAlphaTemp = true;
                    mNonPersistenLogicMember.mOldGuideNodeObjComps = resCompsCount;
                    mNonPersistenLogicMember.mOldGuideNodeObjUISprites = resUISpriteCount;
                    mNonPersistenLogicMember.mOldActiveGuideObj = resActiveCount;
                }

                // A ButtonUI step cloned by event is never rebuilt from the signature; only
                // EN_GUIDEUI_CLONE or a move rebuilds its copy.
                if(mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI && mNonPersistenLogicMember.mCloneBtnByEvent)
                {
                    needUpdateUISpriteAlphaTemp = false;
                }

                // Hide un-press which add child.
                if (mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI &&
                    mNonPersistenLogicMember.mBtnNeedPress)
                {
                    // Once a press-type button has a copy, signature changes no longer rebuild it.
                    if(null != mNonPersistenLogicMember.mCloneGuideNodeObj)
                    {
                        needUpdateUISpriteAlphaTemp = false;
                    }
                }

                if (needUpdateUISpriteAlphaTemp)
                {
                    CloneGuideNode();
                }
            }

            if(mNonPersistenLogicMember.mForbidTime)
            {
                // Steps each active particle system under the guide UI by unscaled time, so they
                // advance even while Time.timeScale is zero.
                ParticleSystem[] systems = mUI2DBase.GameObject.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < systems.Length; ++i)
                {
                    systems[i].Simulate(Time.unscaledDeltaTime, false, false);
                }
            }

            // Set WJ's PromptMark isn't particle,no longer timeScale control.
            if (mNonPersistenLogicMember.mXuanQuPromptMark != null)
            {
                // Particles and animators of the prompt mark are stepped by hand with unscaled
                // time every frame.
                var particleSystems = mNonPersistenLogicMember.mXuanQuPromptMark.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < particleSystems.Length; ++i)
                {
                    var particleSystem = particleSystems[i];
                    particleSystem.Simulate(Time.unscaledDeltaTime, false, false);
                }

                var animators = mNonPersistenLogicMember.mXuanQuPromptMark.GetComponentsInChildren<Animator>();
                for (int i = 0; i < animators.Length; ++i)
                {
                    var animator = animators[i];
                    animator.Update(Time.unscaledDeltaTime);
                }
            }

            if(Time.timeScale == 0.0f)
            {
                // While the game is paused, the EffectNode particles and animators of drag-type
                // steps are stepped by hand so they keep moving.
                if (mNonPersistenLogicMember.mGuideType == GuideType.QieHuan ||
                    mNonPersistenLogicMember.mGuideType == GuideType.ShanXian ||
                    mNonPersistenLogicMember.mGuideType == GuideType.AoYi)
                {
                    GameObject qieHuanGuideNodeObj = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "EffectNode").gameObject;
                    ParticleSystem[] systems = qieHuanGuideNodeObj.GetComponentsInChildren<ParticleSystem>();
                    for (int i = 0; i < systems.Length; ++i)
                    {
                        systems[i].Simulate(Time.unscaledDeltaTime, false, false);
                    }
                    Animator[] animators = qieHuanGuideNodeObj.GetComponentsInChildren<Animator>();
                    for (int i = 0; i < animators.Length; ++i)
                    {
                        animators[i].Update(Time.unscaledDeltaTime);
                    }
                }
            }

            // The guide camera copies the world camera only when their positions differ, so
            // rotation and field of view are refreshed together with a move. For Building, the
            // EffectNode is projected onto the building again.
            if (null != mNonPersistenLogicMember.mBuildGuideCamera && 
                mNonPersistenLogicMember.mBuildGuideCamera.transform.localPosition != Singleton<CameraManager>.GetSingleton().Camera.transform.localPosition)
            {
                mNonPersistenLogicMember.mBuildGuideCamera.transform.localPosition = Singleton<CameraManager>.GetSingleton().Camera.transform.localPosition;
                mNonPersistenLogicMember.mBuildGuideCamera.transform.localRotation = Singleton<CameraManager>.GetSingleton().Camera.transform.localRotation;
                mNonPersistenLogicMember.mBuildGuideCamera.GetComponent<Camera>().fieldOfView = Singleton<CameraManager>.GetSingleton().Camera.fieldOfView;

                // update Relative position.
                if( mNonPersistenLogicMember.mGuideType == GuideType.Building )
                {
                    Vector3 viewPort = Singleton<CameraManager>.GetSingleton().Camera.WorldToViewportPoint(mNonPersistenLogicMember.mBuildGuideBuildObj.transform.position);
                    viewPort.z = 0;
                    RefreshGuideUI(Singleton<UIManager>.GetSingleton()._2DCamera.ViewportToWorldPoint(viewPort));
                }
            }

            // Two-segment hand loop: segment 0 rises 111 units from the card over 40% of the
            // duration, and segment 1 moves from that raised point to the EmPos over 60%. For
            // example, a duration of 2 gives 0.8 s up and 1.2 s across, repeated.
            if( mNonPersistenLogicMember.mGuideType == GuideType.BuZhen )
            {
                // The description follows the card every frame at its position plus 255 on x.
                GameObject buZhenMiaoShuObj = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/MiaoShuUp");
                buZhenMiaoShuObj.transform.position = mNonPersistenLogicMember.mBuZhenCardTra.position;
                buZhenMiaoShuObj.transform.localPosition += new Vector3(255, 0f, 0f);
                // The tween is rebuilt when the segment time is exactly zero, which is true on the
                // first frame and right after each switch.
                if( 0f == mNonPersistenLogicMember.mBuZhenTweenTime )
                {
                    GameObject shouZhi = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/Handle");
                    mNonPersistenLogicMember.mBuZhenTween = shouZhi.GetComponent<TweenPosition>();
                    if (null != mNonPersistenLogicMember.mBuZhenTween)
                    {
                        UnityEngine.Object.DestroyImmediate(mNonPersistenLogicMember.mBuZhenTween);
                    }
                    mNonPersistenLogicMember.mBuZhenTween = shouZhi.AddComponent<TweenPosition>();
                    if (mNonPersistenLogicMember.mBuZhenTweenIndex == 0)
                    {
                        // Moving the handle in world space and reading localPosition back turns
                        // the card and EmPos world points into the handle's local coordinates.
                        shouZhi.transform.position = mNonPersistenLogicMember.mBuZhenCardTra.position;
                        mNonPersistenLogicMember.mBuZhenTween.from = shouZhi.transform.localPosition;
                        mNonPersistenLogicMember.mBuZhenTween.to = shouZhi.transform.localPosition + new Vector3(0f, 111f, 0f);
                        mNonPersistenLogicMember.mBuZhenTween.duration = mNonPersistenLogicMember.mBuZhenTweenTimeDelta[0];
                    }
                    else if (1 == mNonPersistenLogicMember.mBuZhenTweenIndex)
                    {
                        shouZhi.transform.position = mNonPersistenLogicMember.mBuZhenCardTra.position;
                        mNonPersistenLogicMember.mBuZhenTween.from = shouZhi.transform.localPosition + new Vector3(0f, 111f, 0f);
                        shouZhi.transform.position = mNonPersistenLogicMember.mBuZhenEmPosTra.position;
                        mNonPersistenLogicMember.mBuZhenTween.to = shouZhi.transform.localPosition;
                        mNonPersistenLogicMember.mBuZhenTween.duration = mNonPersistenLogicMember.mBuZhenTweenTimeDelta[1];
                    }
                }
                // Switching resets the time to zero, so the next frame builds the other segment's
                // tween.
                mNonPersistenLogicMember.mBuZhenTweenTime += Time.unscaledDeltaTime;
                if(mNonPersistenLogicMember.mBuZhenTweenIndex == 0 && mNonPersistenLogicMember.mBuZhenTweenTime > mNonPersistenLogicMember.mBuZhenTweenTimeDelta[0])
                {
                    mNonPersistenLogicMember.mBuZhenTweenIndex = 1;
                    mNonPersistenLogicMember.mBuZhenTweenTime = 0f;
                }
                else if( 1 == mNonPersistenLogicMember.mBuZhenTweenIndex && mNonPersistenLogicMember.mBuZhenTweenTime > mNonPersistenLogicMember.mBuZhenTweenTimeDelta[1])
                {
                    mNonPersistenLogicMember.mBuZhenTweenIndex = 0;
                    mNonPersistenLogicMember.mBuZhenTweenTime = 0f;
                }
            }

            if( mNonPersistenLogicMember.mGuideType == GuideType.Building && null != mNonPersistenLogicMember.mJiHuoWJSelect )
            {
                // The JiHuoWJ effect's Node copies the EffectNode's local position, and its
                // particles are stepped with unscaled time.
                mNonPersistenLogicMember.mJiHuoWJSelect.transform.FindChild("Node").localPosition = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "EffectNode").gameObject.transform.localPosition;
                ParticleSystem[] systems = mNonPersistenLogicMember.mJiHuoWJSelect.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < systems.Length; ++i)
                {
                    systems[i].Simulate(Time.unscaledDeltaTime, false, false);
                }
            }

            // Building picking starts only once the KillEvent delay has passed. A press highlights
            // the edge of the hovered building; a release clears the highlight and, if it comes
            // within mClickThreshold seconds, treats the hovered object as clicked.
            if (mNonPersistenLogicMember.mKillBeiJingColliderOnClickDeltaTime >= mNonPersistenLogicMember.mKillBeiJingColliderOnClickTime &&
                mNonPersistenLogicMember.mGuideType == GuideType.Building)
            {
                // Select ValiableBuilding and click escape current building.
                if (Input.touchCount > 0)
                {
                    Touch touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Began)
                    {
                        mNonPersistenLogicMember.mCurFrameTouchPos = Input.mousePosition;
                        mNonPersistenLogicMember.mTouchBegainTime = Time.realtimeSinceStartup;
                        GameObject overObj = GetOveredBuilding();
                        if (mNonPersistenLogicMember.mGuideType == GuideType.Building)
                        {
                            if (null != overObj)
                            {
                                OnBuildEdgeEffect(true, overObj);
                            }
                        }
                    }
                    if (touch.phase == TouchPhase.Ended)
                    {
                        OnBuildEdgeEffect(false, null);
                        if (mNonPersistenLogicMember.mTouchBegainTime + mNonPersistenLogicMember.mClickThreshold > Time.realtimeSinceStartup)
                        {
                            GameObject overObj = GetOveredBuilding();
                            if (mNonPersistenLogicMember.mGuideType == GuideType.Building)
                            {
                                if (null != overObj)
                                {
                                    // OnClickOveredBuilding may close the step and null the
                                    // per-step state, so Update stops here.
                                    OnClickOveredBuilding(overObj);
                                    return;
                                }
                            }
                        }
                    }
                }
                else if (Input.mousePresent)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        mNonPersistenLogicMember.mCurFrameTouchPos = Input.mousePosition;
                        mNonPersistenLogicMember.mTouchBegainTime = Time.realtimeSinceStartup;
                        GameObject overObj = GetOveredBuilding();
                        if (mNonPersistenLogicMember.mGuideType == GuideType.Building)
                        {
                            if (null != overObj)
                            {
                                OnBuildEdgeEffect(true, overObj);
                            }
                        }
                    }
                    if (Input.GetMouseButtonUp(0))
                    {
                        OnBuildEdgeEffect(false, null);
                        if (mNonPersistenLogicMember.mTouchBegainTime + mNonPersistenLogicMember.mClickThreshold > Time.realtimeSinceStartup)
                        {
                            GameObject overObj = GetOveredBuilding();
                            if (mNonPersistenLogicMember.mGuideType == GuideType.Building)
                            {
                                if (null != overObj)
                                {
                                    OnClickOveredBuilding(overObj);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            // The counter starts at 0 and climbs once per frame; -1 means the check has already
            // run.
            if (-1 != mNonPersistenLogicMember.mDelayCheckOperateValid)
            {
                ++mNonPersistenLogicMember.mDelayCheckOperateValid;
            }
            // Runs once after the delay. A ButtonUI or ScrollView step counts as unusable when it
            // has no copy; when the copy lacks a BoxCollider and KillEvent cannot close the step;
            // when a copy with a collider is turned within 5 degrees of 90 about x or y (for
            // example, x of 88 gives |88-90| = 2); or when its collider is disabled or the copy is
            // inactive.
            if (mNonPersistenLogicMember.mDelayCheckOperateValid > mNonPersistenLogicMember.mDelayCheckOperateValidFrameCount)
            {
                mNonPersistenLogicMember.mDelayCheckOperateValid = -1;
                if (mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI || mNonPersistenLogicMember.mGuideType == GuideType.ScrollView)
                {
                    if (null == mNonPersistenLogicMember.mCloneGuideNodeObj ||
                        (null == mNonPersistenLogicMember.mCloneGuideNodeObj.GetComponent<BoxCollider>() && !(mNonPersistenLogicMember.mBeiJingCollider && mNonPersistenLogicMember.mBeiJingColliderOnClick)) ||
                        (null != mNonPersistenLogicMember.mCloneGuideNodeObj.GetComponent<BoxCollider>() && (Math.Abs(Math.Abs(mNonPersistenLogicMember.mCloneGuideNodeObj.transform.rotation.eulerAngles.x) - 90) < 5f || Math.Abs(Math.Abs(mNonPersistenLogicMember.mCloneGuideNodeObj.transform.rotation.eulerAngles.y) - 90) < 5f)) ||
                        (null != mNonPersistenLogicMember.mCloneGuideNodeObj.GetComponent<BoxCollider>() && (!mNonPersistenLogicMember.mCloneGuideNodeObj.GetComponent<BoxCollider>().enabled || !mNonPersistenLogicMember.mCloneGuideNodeObj.activeSelf)))
                    {
                        mNonPersistenLogicMember.mBeInRongCuo = true;
                        // With mBeInRongCuo set, GuideNodeOnClick closes as forced. Without a
                        // sender it forwards no click.
                        GuideNodeOnClick(null);
                        return;
                    }
                }
                else if (mNonPersistenLogicMember.mGuideType == GuideType.Building)
                {
                    // A Building step whose copy is gone is closed as forced through
                    // OnClickOveredBuilding(null).
                    if (null == mNonPersistenLogicMember.mBuildGuideBuildObj)
                    {
                        mNonPersistenLogicMember.mBeInRongCuo = true;
                        OnClickOveredBuilding(null);
                        return;
                    }
                }
                // The check frame always ends Update here, so movie handling is skipped for that
                // one frame.
                return;
            }

            // When a movie starts, the active NGUIParticle instances under the guide UI are hidden
            // and their IDs recorded.
            if (MovieManager.mIsPlaing && !mNonPersistenLogicMember.mOperaPlayMovieState)
            {
                mNonPersistenLogicMember.mOperaPlayMovieState = true;
                mNonPersistenLogicMember.mHideParticleInstanceID.Clear();
                NGUIParticle[] particles = mUI2DBase.GameObject.GetComponentsInChildren<NGUIParticle>();
                for (int i = 0; i < particles.Length; ++i)
                {
                    if (null != particles[i].mInstance &&
                        particles[i].mInstance.activeSelf)
                    {
                        particles[i].mInstance.SetActive(false);
                        mNonPersistenLogicMember.mHideParticleInstanceID.Add(particles[i].mInstance.GetInstanceID());
                    }
                }
            }
            // When the movie ends, only the recorded instances that are still inactive are shown
            // again, leaving particles hidden for other reasons alone.
            if (!MovieManager.mIsPlaing && mNonPersistenLogicMember.mOperaPlayMovieState)
            {
                mNonPersistenLogicMember.mOperaPlayMovieState = false;
                NGUIParticle[] particles = mUI2DBase.GameObject.GetComponentsInChildren<NGUIParticle>();
                for (int i = 0; i < particles.Length; ++i)
                {
                    if (null != particles[i].mInstance &&
                        !particles[i].mInstance.activeSelf)
                    {
                        for (int j = 0; j < mNonPersistenLogicMember.mHideParticleInstanceID.Count; ++j)
                        {
                            if (mNonPersistenLogicMember.mHideParticleInstanceID[j] == particles[i].mInstance.GetInstanceID())
                            {
                                particles[i].mInstance.SetActive(true);
                                break;
                            }
                        }
                    }
                }
                mNonPersistenLogicMember.mHideParticleInstanceID.Clear();
            }
        }

        /// <summary>
        /// Rebuilds the interactive copy of the target as a child of the guide UI, at the target's
        /// world position and rotation. Input on the copy is routed back to the target by the
        /// handlers below, and then the EffectNode is placed. It is called from Update on change or
        /// move, and from EN_GUIDEUI_CLONE.
        /// </summary>
        private void CloneGuideNode()
        {
            if (null != mNonPersistenLogicMember.mCloneGuideNodeObj)
            {
                // The old copy is destroyed immediately, so at most one copy exists.
                UnityEngine.Object.DestroyImmediate(mNonPersistenLogicMember.mCloneGuideNodeObj);
            }
            Vector3 pos = mNonPersistenLogicMember.mGuideNodeObj.transform.position;
            Quaternion rot = mNonPersistenLogicMember.mGuideNodeObj.transform.rotation;
            Vector3 sca = mNonPersistenLogicMember.mGuideNodeObj.transform.lossyScale;
            mNonPersistenLogicMember.mCloneGuideNodeObj = NGUITools.AddChild(mUI2DBase.GameObject, mNonPersistenLogicMember.mGuideNodeObj);
            mNonPersistenLogicMember.mCloneGuideNodeObj.transform.position = pos;
            mNonPersistenLogicMember.mCloneGuideNodeObj.transform.rotation = rot;
            // The target's world scale times the UI root scale becomes the copy's local scale; for
            // example, a lossyScale of 0.5 with rootScaleValue 2 gives 1.
            mNonPersistenLogicMember.mCloneGuideNodeObj.transform.localScale = sca * Singleton<UIManager>.GetSingleton().rootScaleValue;

            if (mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI ||
                mNonPersistenLogicMember.mGuideType == GuideType.ScrollView)
            {
                // A press-type button forwards press and release; any other button forwards
                // clicks.
                if (mNonPersistenLogicMember.mBtnNeedPress)
                {
                    UIEventListener.Get(mNonPersistenLogicMember.mCloneGuideNodeObj).onPress = GuideNodeOnPress;
                }
                else
                {
                    UIEventListener.Get(mNonPersistenLogicMember.mCloneGuideNodeObj).onClick = GuideNodeOnClick;
                }
            }
            else if (mNonPersistenLogicMember.mGuideType == GuideType.QieHuan ||
                     mNonPersistenLogicMember.mGuideType == GuideType.ShanXian ||
                     mNonPersistenLogicMember.mGuideType == GuideType.AoYi)
            {
                UIEventListener.Get(mNonPersistenLogicMember.mCloneGuideNodeObj).onDragStart = QieHuan_PVE_OnDragStart;
                UIEventListener.Get(mNonPersistenLogicMember.mCloneGuideNodeObj).onDrag = QieHuan_PVE_OnDrag;
                UIEventListener.Get(mNonPersistenLogicMember.mCloneGuideNodeObj).onDragEnd = QieHuan_PVE_OnDragEnd;
                GameObject miaoShu = CommonUtils.GetGameObject(mUI2DBase, "EffectNode");
                miaoShu.transform.localScale = Vector3.one;
                // The EffectNode is briefly parented to the copy to set an offset relative to it,
                // then moved back under the guide UI, where it keeps the resulting world position.
                // The offset depends on whether the copy's scale is exactly one.
                miaoShu.transform.parent = mNonPersistenLogicMember.mCloneGuideNodeObj.transform;
                miaoShu.transform.localPosition = mNonPersistenLogicMember.mCloneGuideNodeObj.transform.localScale == Vector3.one ? new Vector3(-435f, -130f, 0f) : new Vector3(-540f, -164f, 0f);
                miaoShu.transform.parent = mUI2DBase.GameObject.transform;
                if (mNonPersistenLogicMember.mGuideType == GuideType.ShanXian ||
                    mNonPersistenLogicMember.mGuideType == GuideType.AoYi)
                {
                    if (!mNonPersistenLogicMember.mPVE)
                    {
                        CommonUtils.GetGameObject(mUI2DBase, "EffectNode/MiaoShuDown").transform.localPosition = new Vector3(mNonPersistenLogicMember.mLeftLocationMiaoShu ? 180f : 611f, 304f, 0f);
                    }
                    else
                    {
                        CommonUtils.GetGameObject(mUI2DBase, "EffectNode/MiaoShuDown").transform.localPosition = new Vector3(161f, 167f, 0f);
                    }
                }
                miaoShu.SetActive(true);
            }
            if (mNonPersistenLogicMember.mGuideType == GuideType.FeiValue)
            {
                CommonUtils.GetGameObject(mUI2DBase, "EffectNode").SetActive(true);
            }

            // Drag-type steps placed their EffectNode above, so RefreshGuideUI is skipped for
            // them.
            if (mNonPersistenLogicMember.mGuideType != GuideType.QieHuan &&
                mNonPersistenLogicMember.mGuideType != GuideType.ShanXian &&
                mNonPersistenLogicMember.mGuideType != GuideType.AoYi)
            {
                RefreshGuideUI(pos);
            }

            // Disable Drag UICellScrollView Or UIEnlargedGridView Or UIReboundPanelForGrid component.
            UIDragScrollView dragActor = mNonPersistenLogicMember.mCloneGuideNodeObj.GetComponent<UIDragScrollView>();
            if (null != dragActor)
            {
                dragActor.enabled = false;
            }

            // BeiJing visibility is applied again here, which undoes the hide Open applies to
            // ButtonUI without WaitCloneNeedBeiJing.
            Transform beiJing = CommonUtils.GetTransform(mUI2DBase, "BeiJing");
            if (null != beiJing)
            {
                beiJing.gameObject.SetActive(mNonPersistenLogicMember.mViewBeiJing);
            }

            if(mNonPersistenLogicMember.mHideAllCollider)
            {
                BoxCollider[] inits = mNonPersistenLogicMember.mCloneGuideNodeObj.GetComponentsInChildren<BoxCollider>();
                // Index 0 is skipped, so the first collider found stays enabled and all the others
                // are disabled.
                for(int i = 1; i < inits.Length; ++i)
                {
                    inits[i].enabled = false;
                }
            }

            if(mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI )
            {
                GameObject miaoShu = CommonUtils.GetGameObject(mUI2DBase, "EffectNode");
                // RefreshGuideUI has just reset the EffectNode's position, so this offset is added
                // afresh each time and does not pile up across rebuilds.
                miaoShu.transform.localPosition = miaoShu.transform.localPosition + mNonPersistenLogicMember.mBtnOffsetPos;
            }
        }
        /// <summary>
        /// Shows the EffectNode at a world point plus mEffectNodeObjOffset, then places the arrow
        /// and description for the anchor type. With mHideMiaoShu both are hidden again after
        /// setup. The Particle node shows for ButtonUI without mHideParticle, and for every
        /// ScrollView step.
        /// </summary>
        private void RefreshGuideUI(Vector3 pos)
        {
            CommonUtils.GetGameObject(mUI2DBase, "EffectNode").SetActive(true);
            CommonUtils.GetGameObject(mUI2DBase, "EffectNode").transform.position = pos;
            CommonUtils.GetGameObject(mUI2DBase, "EffectNode").transform.localPosition += mNonPersistenLogicMember.mEffectNodeObjOffset;
            GameObject jianTouObj = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/JianTouNode");
            if (null != jianTouObj)
            {
                jianTouObj.transform.localPosition = mJianTouPos[mNonPersistenLogicMember.mAnchorType - 1];
                jianTouObj.transform.localRotation = Quaternion.Euler(mJianTouRot[mNonPersistenLogicMember.mAnchorType - 1]);
                jianTouObj.SetActive(true);
                if (mNonPersistenLogicMember.mHideMiaoShu)
                {
                    jianTouObj.SetActive(false);
                }
            }
            // Anchor 1 uses MiaoShuUp, and anchors 2 to 4 use MiaoShuDown. For example, anchor 3
            // puts MiaoShuDown at (0,-133) and the arrow at (0,-90) turned 180 degrees.
            GameObject miaoShuObj = CommonUtils.GetGameObject(mUI2DBase, 1 == mNonPersistenLogicMember.mAnchorType ? "EffectNode/MiaoShuUp" : "EffectNode/MiaoShuDown");
            if (null != miaoShuObj)
            {
                if (mNonPersistenLogicMember.mGuideType != GuideType.FeiValue)
                {
                    miaoShuObj.transform.localPosition = mMiaoShuPos[mNonPersistenLogicMember.mAnchorType - 1];
                }
                miaoShuObj.SetActive(true);
                UILabel miaoShu = miaoShuObj.transform.FindChild("Label").GetComponent<UILabel>();
                miaoShu.text = mNonPersistenLogicMember.mDescribe;
                if (mNonPersistenLogicMember.mHideMiaoShu)
                {
                    miaoShuObj.SetActive(false);
                }
            }
            GameObject particle = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/Particle");
            if (null != particle)
            {
                particle.SetActive(mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI && !mNonPersistenLogicMember.mHideParticle ||
                    mNonPersistenLogicMember.mGuideType == GuideType.ScrollView );
            }
        }

        /// <summary>
        /// Handles a click on the copy or on the ChangePath target. An unverified step closes
        /// normally and a step in mBeInRongCuo closes as forced, while a verified step stays open
        /// and the attempt is counted. The values needed afterwards are copied first because Close
        /// nulls the per-step state.
        /// </summary>
        private void GuideNodeOnClick(GameObject obj)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            GameObject tempGuideNodeObj = mNonPersistenLogicMember.mGuideNodeObj;
            bool hasSender = null != obj;
            bool changePathNeedCloseOnClick = mNonPersistenLogicMember.mGuideType == GuideType.ChangePath && mNonPersistenLogicMember.mChangePathNeedCloseOnClick;
            UIEventListener.VoidDelegate changePathOnClick = mNonPersistenLogicMember.mChangePathOnClick;
            if(!mNonPersistenLogicMember.mNeedVerify || mNonPersistenLogicMember.mBeInRongCuo)
            {
                if (mNonPersistenLogicMember.mBeInRongCuo)
                {
                    Close(true, false);
                }
                else
                {
                    Close(false, false);
                }
            }
            VerifyOpera();
            if(changePathNeedCloseOnClick)
            {
                // The saved ChangePath handler runs only if the step is still open after the Close
                // above, which happens only for a verified step.
                if (hasSender && mState == UIModulesState.open)
                {
                    changePathOnClick(tempGuideNodeObj);
                }
            }
            else
            {
                if (hasSender)
                {
                    // Forwards the click to the real target by message, so its own OnClick
                    // handlers run; a call without a sender forwards nothing.
                    tempGuideNodeObj.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        /// <summary>
        /// Press-type button handler. Only a release (state false) closes an unverified step. Both
        /// press and release are forwarded to the target as OnPress, and for a verified step each
        /// one is counted by VerifyOpera.
        /// </summary>
        private void GuideNodeOnPress(GameObject obj, bool state)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            GameObject tempGuideNodeObj = mNonPersistenLogicMember.mGuideNodeObj;
           
            bool hasSender = null != obj;

            if (!mNonPersistenLogicMember.mNeedVerify && !state)
            {
                Close(false, false);
            }
            VerifyOpera();

            if (hasSender)
            {
                tempGuideNodeObj.SendMessage("OnPress", state, SendMessageOptions.DontRequireReceiver);
            }
        }
        /// <summary>
        /// Casts a ray from the first touch, or else the mouse, through the world camera against
        /// the BuildingGuide and Pick layers, over the distance from the near plane to the far
        /// plane. A Pick-layer hit returns the collider's parent, any other hit returns the
        /// collider's own object, and no hit returns null.
        /// </summary>
        public GameObject GetOveredBuilding()
        {
            Vector3 tempUpDownInput = Vector3.zero;
            if (Input.touchCount > 0)
            {
                tempUpDownInput = (Vector3)Input.GetTouch(0).position;
            }
            else if (Input.mousePresent)
            {
                tempUpDownInput = Input.mousePosition;
            }
            Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref tempUpDownInput);//修改输入值

            Ray ray = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(tempUpDownInput);
            // One bit per layer; for example, layers 8 and 9 would give 256 | 512 = 768.
            int layer = 1 << LayerMask.NameToLayer("BuildingGuide") | 1 << LayerMask.NameToLayer("Pick");
            float length = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane - Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, length, layer))
            {
                return hit.collider.gameObject.layer != LayerMask.NameToLayer("Pick") ? hit.collider.gameObject : hit.collider.gameObject.transform.parent.gameObject;
            }
            return null;
        }
        /// <summary>
        /// Turns on the edge effect for the single given object, or turns the effect off when valid
        /// is false.
        /// </summary>
        public void OnBuildEdgeEffect(bool valid, GameObject obj)
        {
            if (valid)
            {
                System.Collections.Generic.List<UnityEngine.GameObject> buildingObjs = new System.Collections.Generic.List<UnityEngine.GameObject>();
                buildingObjs.Add(obj);
                Singleton<SceneEffectManager>.GetSingleton().EnableEdgeEffect(true, buildingObjs);
            }
            else
            {
                Singleton<SceneEffectManager>.GetSingleton().EnableEdgeEffect(false, null);
            }
        }
        /// <summary>
        /// Accepts a click on the building copy or on the scene original and ignores other
        /// buildings; null stands for the delayed-check path in Update. Closing follows the same
        /// rules as GuideNodeOnClick. A real click is then announced with EN_GUIDE_BUILDING_ONCLICK
        /// carrying the original, which was looked up before Close cleared the state.
        /// </summary>
        public void OnClickOveredBuilding(GameObject building)
        {
            GameObject tempGuideNodeObj = GameObject.Find(mNonPersistenLogicMember.mGuideNodePath).gameObject;
            if (null != building &&
                building != mNonPersistenLogicMember.mBuildGuideBuildObj &&
                building != tempGuideNodeObj)
            {
                return;
            }
                       
            bool active = null != building;
            
            if (!mNonPersistenLogicMember.mNeedVerify || mNonPersistenLogicMember.mBeInRongCuo)
            {
                if (mNonPersistenLogicMember.mBeInRongCuo)
                {
                    Close(true, false);
                }
                else
                {
                    Close(false, false);
                }
            }

            VerifyOpera();
            
            if(active)
            {
                Event tempClick = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GUIDE_BUILDING_ONCLICK);
                tempClick.AddParam("Building", tempGuideNodeObj);
                Singleton<EventManager>.GetSingleton().SendEvent(tempClick);
            }
        }
        /// <summary>
        /// Ignores KillEvent clicks until the delay has passed. A ChangePath target is put back
        /// under its parent and toggled so it re-enables there, and then the step closes normally.
        /// </summary>
        private void CloseOnKillEvent(GameObject obj)
        {
            if (mNonPersistenLogicMember.mKillBeiJingColliderOnClickDeltaTime >= mNonPersistenLogicMember.mKillBeiJingColliderOnClickTime)
            {
                if(mNonPersistenLogicMember.mGuideType == GuideType.ChangePath)
                {
                    mNonPersistenLogicMember.mGuideNodeObj.transform.parent = mNonPersistenLogicMember.mGuideNodeParentNode;
                    mNonPersistenLogicMember.mGuideNodeObj.SetActive(false);
                    mNonPersistenLogicMember.mGuideNodeObj.SetActive(true);
                }
                Close(false, false);
            }
        }
        /// <summary>
        /// Any drag on the YaoGan node ends the step with a normal close.
        /// </summary>
        private void YaoGanOnDrag(GameObject go, Vector2 delta)
        {
            Close(false, false);
        }
        /// <summary>
        /// Forwards drag start from the copy to the real target, so the target's own drag logic
        /// runs. mDragHelpMark counts each drag callback.
        /// </summary>
        private void QieHuan_PVE_OnDragStart(GameObject obj)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember.mDragHelpMark++;
            GameObject tempGuideNodeObj = mNonPersistenLogicMember.mGuideNodeObj;
            if (null != obj)
            {
                tempGuideNodeObj.SendMessage("OnDragStart", null, SendMessageOptions.DontRequireReceiver);
            }
        }
        /// <summary>
        /// Forwards each drag delta to the real target as an OnDrag message.
        /// </summary>
        private void QieHuan_PVE_OnDrag(GameObject obj, Vector2 delta)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember.mDragHelpMark++;
            GameObject tempGuideNodeObj = mNonPersistenLogicMember.mGuideNodeObj;
            if (null != obj)
            {
                tempGuideNodeObj.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
            }
        }
        /// <summary>
        /// Forwards drag end to the target and counts the drag as a verified operation first.
        /// </summary>
        private void QieHuan_PVE_OnDragEnd(GameObject obj)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember.mDragHelpMark++;
            GameObject tempGuideNodeObj = mNonPersistenLogicMember.mGuideNodeObj;
            bool hasSender = null != obj;
            VerifyOpera();
            if (hasSender)
            {
                tempGuideNodeObj.SendMessage("OnDragEnd", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// Restarts the KuoSanParticle effect with the _01 variant. Its argument is ignored, which
        /// lets OnEvent call it with null.
        /// </summary>
        private void KillEventOnClickForKuoSanParticle(GameObject obj)
        {
            GameObject kuoSanParticle = CommonUtils.GetGameObject(mUI2DBase.GameObject, "EffectNode/KuoSanParticle");
            if (null != kuoSanParticle)
            {
                NGUIParticle particle = kuoSanParticle.GetComponent<NGUIParticle>();
                if (null != particle)
                {
                    particle.HandleDelete();
                    particle.HandleCreate("eff_ui_hx_yindao_guangquan_01");
                }
            }
        }

        /// <summary>
        /// Outside notice that an object was operated. It closes the step normally when the
        /// instance ID is one that Open registered, and ignores zero. Unverified steps register
        /// nothing, so they never close here.
        /// </summary>
        public void GuideEnd(int instanceID)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            if(instanceID == 0)
            {
                return;
            }

            bool guideEnd = false;
            for (int i = 0; i < mNonPersistenLogicMember.mInstanceID.Count; ++i)
            {
                if (instanceID == mNonPersistenLogicMember.mInstanceID[i])
                {
                    guideEnd = true;
                    break;
                }
            }

            if(guideEnd)
            {
                Close(false, false);
            }
        }
        /// <summary>
        /// Counts operations on a verified step while no skip box is showing; the sixth one (count
        /// above 5) opens the skip box. Calls that come after a Close are ignored by the state
        /// check.
        /// </summary>
        private void VerifyOpera()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (!mNonPersistenLogicMember.mTiaoGuoYingDaoMsgBox && mNonPersistenLogicMember.mNeedVerify)
            {
                if (++mNonPersistenLogicMember.mVerifyCount > mNonPersistenLogicMember.mVerifyCountUpper)
                {
                    TiaoGuoYingDaoMsgBox();
                }
            }
        }
        /// <summary>
        /// Shows a two-button box at depth 5000. The first button keeps guiding and clears the
        /// verify, tap and timer counters, so counting starts over. The second force-closes the
        /// step; for an API-opened step it passes justCloseUI, skipping the finish callback and the
        /// coroutine restore.
        /// </summary>
        private void TiaoGuoYingDaoMsgBox()
        {
            if (Instance().mState != UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember.mTiaoGuoYingDaoMsgBox = true;
            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"),
                StrTable.getStr(100588, "Code.txt"), string.Empty, StrTable.getStr(100589, "Code.txt"), StrTable.getStr(100590, "Code.txt"),
                (self) =>
                {
                    // The state is checked again because the step may have closed while the box
                    // was showing.
                    if (Instance().mState == UIModulesState.open)
                    {
                        mNonPersistenLogicMember.mTiaoGuoYingDaoMsgBox = false;
                        mNonPersistenLogicMember.mVerifyCount = 0;
                        mNonPersistenLogicMember.mTouchScreenCount = 0;
                        mNonPersistenLogicMember.mTimeBeginTouchScreen = 0;
                    }
                    Singleton<MsgBox>.GetSingleton().Hide(self);

                }, (self) =>
                {
                    // The API flag is read before Close, because Close clears the per-step state.
                    bool GuideClosed2TypeFromApi = false;
                    if (Instance().mState == UIModulesState.open)
                    {
                        GuideClosed2TypeFromApi = mNonPersistenLogicMember.mFromAPIOpen;
                    }
                    
                    Close(true, GuideClosed2TypeFromApi);

                    if (GuideClosed2TypeFromApi)
                    {
                        // Posts EN_STOP_AI and EN_STOP_ENERGY with isPause false, EN_Battle_Pause
                        // with Pause false and EN_REGION_MONSTER_AI_RESUME. It then resets time
                        // control, unpauses sound effects and calls RestoreAllAI on a PVP battle's
                        // PVPBattleAI if one exists.
                        Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_AI);
                        ev.AddParam("isPause", false);
                        Singleton<EventManager>.GetSingleton().PostEvent(ev);

                        ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Pause);
                        ev.AddParam("Pause", false);
                        Singleton<EventManager>.GetSingleton().PostEvent(ev);

                        ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGION_MONSTER_AI_RESUME);
                        Singleton<EventManager>.GetSingleton().PostEvent(ev);

                        ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_ENERGY);
                        ev.AddParam("isPause", false);
                        Singleton<EventManager>.GetSingleton().PostEvent(ev);

                        Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, null, 1.0f, false, false);
                        Singleton<SoundManager>.GetSingleton().PauseSoundEffect(false);

                        PlayState currState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;

                        if (currState != null)
                        {
                            PVPBaseController PVPController = currState.BattleController as PVPBaseController;

                            if (PVPController != null && PVPController.GetComponent<PVPBattleAI>()!= null)
                            {
                                PVPController.GetComponent<PVPBattleAI>().RestoreAllAI();
                            }
                        }
                    }

                    Singleton<MsgBox>.GetSingleton().Hide(self);

                }, null, null, true, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, GuideManager.ExcludeKeyName + TiaoGuoYingDaoUI.ExcludeMsgBoxName);
        }

        /// <summary>
        /// Coroutine ID set by the opener, where -1 means none. Close sends EN_COROUTINE_RESTOR
        /// with it and the result, then resets it to -1.
        /// </summary>
        public int mUserData = -1;
    }
}
