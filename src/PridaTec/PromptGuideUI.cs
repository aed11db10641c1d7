/*
 * Shows a guide overlay that spotlights one UI node. It looks the node up by path under the 2D UI
 * root, copies it onto a high-depth panel at the same world position, and places an arrow and a
 * description on one of four sides. Open parses an underscore-separated flag string into a fresh
 * NonPersistenLogicMember that holds all per-open state, and Close(bool) unregisters and destroys
 * it. While open, Update re-clones the node when it moves or its components or sprites change, and
 * after a frame delay finishes the guide on its own if the clone cannot be clicked. Clicks or
 * presses on the clone are forwarded to the real node with SendMessage before the guide closes.
 * Init must run before Open, because it creates the event receiver.
 */
using UnityEngine;
using System;

namespace PridaTec
{
    public class PromptGuideUI : BaseUI
    {
        #region 变量声明
        /// <summary>
        /// Passed to Create2DUI as the panel name, and prefixed with GuideManager.ExcludeKeyName to
        /// form LogicUIName; Close(bool) resets it.
        /// </summary>
        private string mUIName = "GuideUI";  //这个面板是OTHER面板

        /// <summary>
        /// Exists only between a successful Open and Close(bool); Update, OnEvent and the click
        /// handlers read it only after checking mState is open.
        /// </summary>
        public NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Only ButtonUI uses the clone, re-clone and auto-finish logic; the type stays None when
        /// the first flag group is not "1".
        /// </summary>
        public enum GuideType
        {
            None = 0,
            ButtonUI = 1,
        }

        /// <summary>
        /// Per-open state, rebuilt by every Open so that no flag or object carries over from a
        /// previous guide.
        /// </summary>
        public class NonPersistenLogicMember
        {
            //BEGIN 非持久性数据
            public Vector3 mGuideNodeObjPos = Vector3.zero;
            public string mGuideNodePath = "";            //节点的路径
            public string mGuideNodePathType = "0";      //1_是否需要clone按键
            public string mDescribe = "";
            public int mAnchorType = 1;       //1——头顶，2——右侧，3——底部，4——左侧
            public bool mViewBeiJing = true;   //显示背景
            public bool mBeiJingCollider = true;      //产生遮挡事件
            public bool mWaitCloneNeedBeiJing = true;
            public Vector3 mEffectNodeObjOffset = Vector3.zero;
            /// <summary>
            /// Open raises this to 90 when the clone is event-driven, leaving more frames before
            /// the auto-finish check runs.
            /// </summary>
            public int mDelayCheckOperateValidFrameCount = 10;//延时检查UI节点状态的帧数
            public int mSpecialCheckTimesThreshold = 3;

            public GameObject mGuideNodeObj;
            /// <summary>
            /// Start at 0, and GetComponents always returns at least the Transform, so the first
            /// ButtonUI Update always sees a change and makes the first clone unless event-driven
            /// cloning blocks it.
            /// </summary>
            public int mOldGuideNodeObjComps = 0;            //镜像这个节点的一个度量因子，看是否需要刷新一下
            public int mOldGuideNodeObjUISprites = 0;          //镜像这个节点的一个度量因子，看是否需要刷新一下
            public GameObject mCloneGuideNodeObj;

            public GameObject mBuildGuideCamera;
            public GameObject mBuildGuideBuildObj;

            /// <summary>
            /// True: a click on KillEvent closes the guide once the timer reaches
            /// mKillBeiJingColliderOnClickTime. False (with mBeiJingCollider): clicks only replay
            /// the ripple particle.
            /// </summary>
            public bool mBeiJingColliderOnClick;
            public float mKillBeiJingColliderOnClickTime;
            public float mKillBeiJingColliderOnClickDeltaTime;
            /// <summary>
            /// Text before the first '/' of the node path, e.g. "MainUI/Grid/Btn" gives "MainUI".
            /// </summary>
            public string mCurUI = "";

            public GuideType mGuideType = GuideType.None;
            public bool mCloneBtnByEvent = false;
            public bool mBtnNeedPress = false;
            public bool mHideParticle = false;
            public bool mBtnFinishByEvent = false;
            public bool mForbidTime = false;
            public bool mPVE = false;
            public Transform mGuideNodeParentNode = null;
            public GameObject mShanXianXuanQuPromptMark = null;

            /// <summary>
            /// Frame counter that starts at 0 and counts up each Update; -1 marks the auto-finish
            /// check as done.
            /// </summary>
            public int mDelayCheckOperateValid;
            public int mSpecialCheckTimes = 0;

            /// <summary>
            /// Releases objects this state owns; mGuideNodeObj is only dropped, not destroyed,
            /// because it is the real node found in the scene.
            /// </summary>
            public void Destory()
            {
                mGuideNodeObj = null;

                if (null != mBuildGuideCamera)
                {
                    GameObject.DestroyImmediate(mBuildGuideCamera);
                    mBuildGuideCamera = null;
                }

                if (null != mBuildGuideBuildObj)
                {
                    GameObject.DestroyImmediate(mBuildGuideBuildObj);
                    mBuildGuideBuildObj = null;
                }

                if (null != mShanXianXuanQuPromptMark)
                {
                    GameObject.DestroyImmediate(mShanXianXuanQuPromptMark);
                    mShanXianXuanQuPromptMark = null;
                }
            }
            //END 非持久性数据


        }

        /// <summary>
        /// Created once in Init and kept across Open/Close, unlike the per-open state.
        /// </summary>
        public class PersistenLogicMember
        {
            //BEGIN 需要持久化的数据
            public int mJinJieTuoIndex = 1;
            //END 需要持久化的数据
        }

        /// <summary>
        /// Arrow local offsets, indexed by mAnchorType - 1: above, right, below and left of the
        /// effect node.
        /// </summary>
        private Vector3[] mJianTouPos = new Vector3[]
        {
            new Vector3(0,90,0),
            new Vector3(90,0,0),
            new Vector3(0,-90,0),
            new Vector3(-90,0,0)
        };

        /// <summary>
        /// Arrow Z rotations matching each anchor side, so the arrow points back toward the node.
        /// </summary>
        private Vector3[] mJianTouRot = new Vector3[]
        {
            new Vector3(0,0,0),
            new Vector3(0,0,-90),
            new Vector3(0,0,180),
            new Vector3(0,0,90)
        };

        /// <summary>
        /// Description offsets per anchor; anchor 1 places MiaoShuUp, and anchors 2 to 4 place
        /// MiaoShuDown.
        /// </summary>
        private Vector3[] mMiaoShuPos = new Vector3[]
        {
            new Vector3(0,132,0),
            new Vector3(304,37,0),
            new Vector3(0,-133,0),
            new Vector3(-304,37,0)
        };

        private Vector3[] mJinJieTuoBeginPos = new Vector3[]
        {
            new Vector3(194,11,0),
            new Vector3(316,-205,0),
            new Vector3(191,-424,0),
            new Vector3(-56,-422,0),
            new Vector3(-184,-210,0),
            new Vector3(-62,10,0)
        };

        private Vector3[] mMiaoShuPos_QieHuan = new Vector3[]
        {
            new Vector3(150,126,0),
            new Vector3(386,189,0),
            new Vector3(630,109,0),
            new Vector3(396,9,0)
        };


        public PromptGuideUI()
        {
        }

        /// <summary>
        /// Created in Init with OnEvent as its callback and dropped in UnInit, so events can only
        /// be registered between the two.
        /// </summary>
        private EventReceiver mEventReceiver;
        #endregion 变量声明

        #region 事件处理

        /// <summary>
        /// The conditions must match UnRegistNonPersistenEvent exactly, since both read the same
        /// per-open flags to decide which events to touch.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            if (mNonPersistenLogicMember.mCloneBtnByEvent)
            {
                mEventReceiver.RegisterEvent(EEventName.EN_GUIDEUI_CLONE);
            }

            // Only in ripple mode does the top blocker's click event also replay the ripple,
            // matching the += handler added to KillEvent in Open.
            if (mNonPersistenLogicMember.mBeiJingCollider && !mNonPersistenLogicMember.mBeiJingColliderOnClick)
            {
                mEventReceiver.RegisterEvent(EEventName.EN_TOP_ZHUDANG_ONCLICK);
            }
        }

        private void UnRegistNonPersistenEvent()
        {
            if (mNonPersistenLogicMember.mCloneBtnByEvent )
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_GUIDEUI_CLONE);
            }

            if (mNonPersistenLogicMember.mBeiJingCollider && !mNonPersistenLogicMember.mBeiJingColliderOnClick)
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_TOP_ZHUDANG_ONCLICK);
            }
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        #endregion

        /// <summary>
        /// Sets up the receiver and persistent state once per module lifetime; Open depends on
        /// mEventReceiver being non-null.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        //GuideNodePath:节点所在路径
        //GuideNodePathType:1_是否需要clone按键
        public void Open(string GuideNodePath, string GuideNodePathType, string describe, int archorType, bool viewBeiJing, bool beiJingCollider, bool beiJingColliderOnClick, float killBeiJingColliderOnClickTime)
        {
            // Opening again while a guide is open is ignored; the caller must Close(false) first.
            if (mState == UIModulesState.open)
            {
                return;
            }

            try
            {
                mNonPersistenLogicMember = new NonPersistenLogicMember();

                // Worked example: "1_1_0_0_1_0_1" gives ButtonUI, event-driven clone (delay 90),
                // background hidden until the clone exists, no time freeze, press mode, particle
                // shown, and finish by event. Missing trailing groups keep their defaults. A
                // non-numeric group makes Convert.ToInt32 throw into the catch below.
                string[] groups = GuideNodePathType.Split('_');

                // Only "1" looks the node up; any other first group leaves mGuideNodeObj null and
                // the type None.
                if (groups[0].Equals("1"))
                {
                    mNonPersistenLogicMember.mGuideNodeObj = CommonUtils.GetGameObject(UIManager.GetSingleton().UIRoot2D, GuideNodePath);
                    mNonPersistenLogicMember.mGuideType = GuideType.ButtonUI;

                    if (groups.Length >= 2)
                    {
                        mNonPersistenLogicMember.mCloneBtnByEvent = System.Convert.ToInt32(groups[1]) == 1;
                    }

                    if (mNonPersistenLogicMember.mCloneBtnByEvent)
                    {
                        mNonPersistenLogicMember.mDelayCheckOperateValidFrameCount = 90;
                    }

                    if (groups.Length >= 3)
                    {
                        mNonPersistenLogicMember.mWaitCloneNeedBeiJing = System.Convert.ToInt32(groups[2]) == 1;
                    }

                    if (groups.Length >= 4)
                    {
                        mNonPersistenLogicMember.mForbidTime = System.Convert.ToInt32(groups[3]) == 1;
                    }

                    if (groups.Length >= 5)
                    {
                        mNonPersistenLogicMember.mBtnNeedPress = System.Convert.ToInt32(groups[4]) == 1;
                    }

                    if (groups.Length >= 6)
                    {
                        mNonPersistenLogicMember.mHideParticle = System.Convert.ToInt32(groups[5]) == 1;
                    }

                    if (groups.Length >= 7)
                    {
                        mNonPersistenLogicMember.mBtnFinishByEvent = System.Convert.ToInt32(groups[6]) == 1;
                    }
                }

                if (mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI)
                {
                    // A missing node aborts before any panel is created and leaves mState
                    // unchanged, so there is nothing to close.
                    if (null == mNonPersistenLogicMember.mGuideNodeObj)
                    {
                        mNonPersistenLogicMember.Destory();
                        mNonPersistenLogicMember = null;
                        Debug.LogError(string.Format("can not find {0} node", GuideNodePath));
                        return;
                    }
                }

                mNonPersistenLogicMember.mGuideNodePath = GuideNodePath;
                mNonPersistenLogicMember.mGuideNodePathType = GuideNodePathType;
                mNonPersistenLogicMember.mDescribe = describe;
                // Clamping keeps the index mAnchorType - 1 inside the four-entry arrays, e.g. 7
                // becomes 4 (left) and 0 becomes 1 (above).
                mNonPersistenLogicMember.mAnchorType = Mathf.Clamp(archorType, 1, 4);
                mNonPersistenLogicMember.mViewBeiJing = viewBeiJing;
                mNonPersistenLogicMember.mBeiJingCollider = beiJingCollider;
                mNonPersistenLogicMember.mBeiJingColliderOnClick = beiJingColliderOnClick;
                mNonPersistenLogicMember.mKillBeiJingColliderOnClickTime = killBeiJingColliderOnClickTime;
                // A path without '/' makes IndexOf return -1, Substring throws, and the catch
                // below handles it.
                mNonPersistenLogicMember.mCurUI = GuideNodePath.Substring(0,GuideNodePath.IndexOf("/"));

                if (null != mNonPersistenLogicMember.mGuideNodeObj)
                {
                    mNonPersistenLogicMember.mGuideNodeObjPos = mNonPersistenLogicMember.mGuideNodeObj.transform.position;
                }

                // Created at depth level 2000 so the cloned node and the arrow draw above the
                // panel that owns the real node.
                mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);
                mUI2DBase.LogicUIName = GuideManager.ExcludeKeyName + mUIName;
                Transform BeiJing = CommonUtils.GetTransform(mUI2DBase, "BeiJing");
                if (null != BeiJing)
                {
                    BeiJing.gameObject.SetActive(mNonPersistenLogicMember.mViewBeiJing);
                }

                Transform KillEvent = CommonUtils.GetTransform(mUI2DBase, "KillEvent");
                if (null != KillEvent)
                {
                    KillEvent.gameObject.SetActive(mNonPersistenLogicMember.mBeiJingCollider);

                    if (mNonPersistenLogicMember.mBeiJingColliderOnClick)
                    {
                        // Plain assignment replaces any existing click listener; the ripple mode
                        // below appends with += instead.
                        UIEventListener.Get(KillEvent.gameObject).onClick = CloseOnKillEvent;
                    }

                    if (mNonPersistenLogicMember.mBeiJingCollider && !mNonPersistenLogicMember.mBeiJingColliderOnClick)
                    {
                        UIEventListener.Get(KillEvent.gameObject).onClick += KillEventOnClickForKuoSanParticle;
                    }
                }

                // With this flag off, the background stays hidden until CloneGuideNode shows it
                // again according to mViewBeiJing.
                if (mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI && !mNonPersistenLogicMember.mWaitCloneNeedBeiJing)
                {
                    if (null != BeiJing)
                    {
                        BeiJing.gameObject.SetActive(false);
                    }
                }

                mUI2DBase.Show("");
                mState = UIModulesState.open;

                // Update and events are registered only after mState is open, because both return
                // early otherwise.
                RegistUpdate();
                RegistNonPersistenEvent();
            }
            catch (System.Exception exp)
            {
                Debug.LogWarning(exp.ToString());
                Debug.LogWarning(GuideNodePath + "   " + GuideNodePathType + "   " + describe);
                // The state is forced to open so that Close(false) passes its guard and cleans up
                // whatever was built before the exception.
                mState = UIModulesState.open;
                Close(false);
            }
        }

        /// <summary>
        /// Does nothing; guides are closed through Close(bool).
        /// </summary>
        public override void Close()
        {
        }

        public void Close(bool force)
        {
            // Acts only when open, so repeated or late calls return without effect.
            if (mState == UIModulesState.open)
            {
                mUIName = "GuideUI";

                UnRegistUpdate();
                // Must run before the state is nulled, because the unregister conditions read its
                // flags.
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                if (mUI2DBase != null)
                {
                    mUI2DBase.Hide();
                    UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                    mUI2DBase = null;
                }

                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Dispatches the two per-open events and returns false on every path.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (mState != UIModulesState.open)
            {
                return false;
            }

            EEventName name = evt.GetName();

            switch (name)
            {
                case EEventName.EN_TOP_ZHUDANG_ONCLICK:
                {
                    KillEventOnClickForKuoSanParticle(null);
                    break;
                }

                case EEventName.EN_GUIDEUI_CLONE:
                {
                    CloneGuideNode();
                    break;
                }

            }



            return false;
        }



        public override void Update(float deltaTime)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // Unscaled time lets the close-on-click delay elapse even while Time.timeScale is 0.
            if (mNonPersistenLogicMember.mBeiJingCollider && mNonPersistenLogicMember.mBeiJingColliderOnClick)
            {
                mNonPersistenLogicMember.mKillBeiJingColliderOnClickDeltaTime += Time.unscaledDeltaTime;
            }

            if (mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI )
            {
                // Unity's null check is also true for a destroyed node, so the guide closes when
                // its target disappears.
                if (null == mNonPersistenLogicMember.mGuideNodeObj)
                {
                    Close(false);
                    return;
                }

                // Needs an existing clone; after the node moves, the copy is rebuilt at the new
                // position and that position becomes the new reference.
                if (null != mNonPersistenLogicMember.mGuideNodeObj && null != mNonPersistenLogicMember.mCloneGuideNodeObj && mNonPersistenLogicMember.mGuideNodeObjPos != mNonPersistenLogicMember.mGuideNodeObj.transform.position)
                {
                    CloneGuideNode();
                    mNonPersistenLogicMember.mGuideNodeObjPos = mNonPersistenLogicMember.mGuideNodeObj.transform.position;
                }

                //这种方式垃圾， 想到的解释一个等效的方式， 垃圾但是在一段时间内行之有效
                //不管有没有高亮 都会一直监测下去 
                //当不用检测的时候 一定要加强保障
                bool shouldClone = false;

                // A cheap fingerprint of the node: its component count plus the number of child
                // sprites with an atlas, including inactive ones. Any change triggers a re-clone
                // so the copy keeps matching the real node's look.
                int comps = mNonPersistenLogicMember.mGuideNodeObj.GetComponents<Component>().Length;
                UISprite[] uiSprites = mNonPersistenLogicMember.mGuideNodeObj.GetComponentsInChildren<UISprite>(true);
                int currUISprites = 0;

                for (int i = 0; i < uiSprites.Length; i++)
                {
                    if (null != uiSprites[i].atlas)
                    {
                        currUISprites++;
                    }
                }

                if (comps != mNonPersistenLogicMember.mOldGuideNodeObjComps || currUISprites != mNonPersistenLogicMember.mOldGuideNodeObjUISprites)
                {
                    shouldClone = true;
                    mNonPersistenLogicMember.mOldGuideNodeObjComps = comps;
                    mNonPersistenLogicMember.mOldGuideNodeObjUISprites = currUISprites;
                }

                if (mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI)
                {
                    // In event-driven mode, only EN_GUIDEUI_CLONE or movement creates or refreshes
                    // the clone.
                    if (mNonPersistenLogicMember.mCloneBtnByEvent)
                    {
                        shouldClone = false;
                    }
                }

                // Once a press-mode clone exists, it is not rebuilt on fingerprint changes, so a
                // press in progress is not cut off by destroying the object being pressed.
                if (mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI && mNonPersistenLogicMember.mBtnNeedPress && null != mNonPersistenLogicMember.mCloneGuideNodeObj)
                {
                    shouldClone = false;
                }

                if (shouldClone)
                {
                    CloneGuideNode();
                }
            }

            if (mNonPersistenLogicMember.mForbidTime)
            {
                // Particles are stepped by hand with unscaled time, so they keep animating while
                // game time is frozen.
                ParticleSystem[] particleSystems = mUI2DBase.GameObject.GetComponentsInChildren<ParticleSystem>();

                foreach (ParticleSystem particleSy in particleSystems)
                {
                    particleSy.Simulate(Time.unscaledDeltaTime, false, false);
                }
            }

            // The check runs once, e.g. with a frame count of 10 it runs on the 11th Update, when
            // the counter reaches 11; it then stays at -1.
            if (-1 != mNonPersistenLogicMember.mDelayCheckOperateValid)
            {
                mNonPersistenLogicMember.mDelayCheckOperateValid++;
            }
            if (mNonPersistenLogicMember.mDelayCheckOperateValid > mNonPersistenLogicMember.mDelayCheckOperateValidFrameCount)
            {
                mNonPersistenLogicMember.mDelayCheckOperateValid = -1;

                if (mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI)
                {
                    // Finishes the guide on its own if it would otherwise be stuck: no clone; a
                    // clone without a BoxCollider unless the background closes on click; a clone
                    // turned within 5 degrees of 90 on x or y (e.g. x = 88 gives |88 - 90| = 2);
                    // or a disabled collider.
                    if (null == mNonPersistenLogicMember.mCloneGuideNodeObj || (null == mNonPersistenLogicMember.mCloneGuideNodeObj.GetComponent<BoxCollider>() && (!mNonPersistenLogicMember.mBeiJingCollider || !mNonPersistenLogicMember.mBeiJingColliderOnClick)) || (null != mNonPersistenLogicMember.mCloneGuideNodeObj.GetComponent<BoxCollider>() && (Math.Abs(Math.Abs(mNonPersistenLogicMember.mCloneGuideNodeObj.transform.rotation.eulerAngles.x) - 90) < 5 || Math.Abs(Math.Abs(mNonPersistenLogicMember.mCloneGuideNodeObj.transform.rotation.eulerAngles.y) - 90) < 5)) || (null != mNonPersistenLogicMember.mCloneGuideNodeObj.GetComponent<BoxCollider>() && !mNonPersistenLogicMember.mCloneGuideNodeObj.GetComponent<BoxCollider>().enabled))
                    {
                        // A null argument closes the guide without sending a click to the real
                        // node.
                        GuideNodeOnClick(null);
                    }
                }
            }
        }

        /// <summary>
        /// Throws away any earlier copy and instantiates a new one as a child of the panel, with
        /// the real node's world position and rotation. The node's world scale, multiplied by
        /// rootScaleValue, becomes the copy's local scale.
        /// </summary>
        private void CloneGuideNode()
        {
            if (null != mNonPersistenLogicMember.mCloneGuideNodeObj)
            {
                GameObject.DestroyImmediate(mNonPersistenLogicMember.mCloneGuideNodeObj);
            }

            Vector3 pos = mNonPersistenLogicMember.mGuideNodeObj.transform.position;
            Quaternion rot = mNonPersistenLogicMember.mGuideNodeObj.transform.rotation;
            Vector3 scale = mNonPersistenLogicMember.mGuideNodeObj.transform.lossyScale;
            mNonPersistenLogicMember.mCloneGuideNodeObj = NGUITools.AddChild(mUI2DBase.GameObject, mNonPersistenLogicMember.mGuideNodeObj);
            mNonPersistenLogicMember.mCloneGuideNodeObj.transform.position = pos;
            mNonPersistenLogicMember.mCloneGuideNodeObj.transform.rotation = rot;
            mNonPersistenLogicMember.mCloneGuideNodeObj.transform.localScale = scale * UIManager.GetSingleton().rootScaleValue;

            if (mNonPersistenLogicMember.mGuideType == GuideType.ButtonUI)
            {
                if (mNonPersistenLogicMember.mBtnNeedPress)
                {
                    // Assigning rather than appending replaces whatever listener came along with
                    // the copied node, so input on the clone goes only through the guide's
                    // handlers.
                    UIEventListener.Get(mNonPersistenLogicMember.mCloneGuideNodeObj).onPress = GuideNodeOnPress;
                }
                else
                {
                    UIEventListener.Get(mNonPersistenLogicMember.mCloneGuideNodeObj).onClick = GuideNodeOnClick;
                }
            }

            // The arrow, description and particle are placed from the real node's world position,
            // not the clone's.
            RefreshGuideUI(pos);

            // 部分按钮拖动列表的时候会出错
            UIDragScrollView drag = mNonPersistenLogicMember.mCloneGuideNodeObj.GetComponent<UIDragScrollView>();
            if (null != drag)
            {
                drag.enabled = false;
            }

            // The background, held back until the clone exists when mWaitCloneNeedBeiJing is
            // false, is shown per mViewBeiJing once the clone is on top.
            Transform BeiJing = CommonUtils.GetTransform(mUI2DBase, "BeiJing");
            if (null != BeiJing)
            {
                BeiJing.gameObject.SetActive(mNonPersistenLogicMember.mViewBeiJing);
            }
        }


        /// <summary>
        /// Moves EffectNode to the node in world space, then adds mEffectNodeObjOffset in local
        /// space, and places the arrow and description by mAnchorType - 1.
        /// </summary>
        private void RefreshGuideUI(Vector3 pos)
        {
            CommonUtils.GetGameObject(mUI2DBase, "EffectNode").SetActive(true);
            CommonUtils.GetGameObject(mUI2DBase, "EffectNode").transform.position = pos;
            CommonUtils.GetGameObject(mUI2DBase, "EffectNode").transform.localPosition += mNonPersistenLogicMember.mEffectNodeObjOffset;

            GameObject jianTou = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/JianTouNode");
            if (null != jianTou)
            {
                jianTou.transform.localPosition = mJianTouPos[mNonPersistenLogicMember.mAnchorType - 1];
                jianTou.transform.localRotation = Quaternion.Euler(mJianTouRot[mNonPersistenLogicMember.mAnchorType - 1]);
                jianTou.SetActive(true);
            }

            // Anchor 1 uses the upper description box; anchors 2 to 4 share the lower one.
            GameObject miaoShuNode = CommonUtils.GetGameObject(mUI2DBase, 1 == mNonPersistenLogicMember.mAnchorType ? "EffectNode/MiaoShuUp" : "EffectNode/MiaoShuDown");
            if (null != miaoShuNode)
            {
                miaoShuNode.transform.localPosition = mMiaoShuPos[mNonPersistenLogicMember.mAnchorType - 1];
                miaoShuNode.SetActive(true);

                // The description text goes into the node's child named "Label".
                miaoShuNode.transform.FindChild("Label").GetComponent<UILabel>().text = mNonPersistenLogicMember.mDescribe;
            }

            GameObject particle = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/Particle");
            if (null != particle)
            {
                // The particle is shown only for ButtonUI guides whose flag string did not ask to
                // hide it.
                particle.SetActive(GuideType.ButtonUI == mNonPersistenLogicMember.mGuideType && !mNonPersistenLogicMember.mHideParticle);
            }
        }

        /// <summary>
        /// A non-null obj means the clone was really clicked, so OnClick is sent to the real node
        /// to run its own handlers; either way the guide then closes.
        /// </summary>
        private void GuideNodeOnClick(GameObject obj)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            GameObject realObj = mNonPersistenLogicMember.mGuideNodeObj;

            if (null != obj)
            {
                realObj.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            }

            Close(false);
        }

        /// <summary>
        /// Both press and release are forwarded to the real node, and the guide closes only on
        /// release (state false), so a held press reaches the real node intact.
        /// </summary>
        private void GuideNodeOnPress(GameObject obj, bool state)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            GameObject realObj = mNonPersistenLogicMember.mGuideNodeObj;

            if (null != obj)
            {
                realObj.SendMessage("OnPress", state, SendMessageOptions.DontRequireReceiver);
            }

            if (!state)
            {
                Close(false);
            }
        }

        private void CloseOnKillEvent(GameObject obj)
        {
            // Clicks before the delay are ignored, e.g. with a 1.5 s delay, a click at 0.8 s of
            // unscaled time keeps the guide open.
            if (mNonPersistenLogicMember.mKillBeiJingColliderOnClickDeltaTime >= mNonPersistenLogicMember.mKillBeiJingColliderOnClickTime)
            {
                Close(false);
            }
        }

        /// <summary>
        /// Replays the ripple effect by deleting and recreating it on its NGUIParticle; reached
        /// from a KillEvent click or from EN_TOP_ZHUDANG_ONCLICK.
        /// </summary>
        private void KillEventOnClickForKuoSanParticle(GameObject obj)
        {
            GameObject kuoSanParticle = CommonUtils.GetGameObject(mUI2DBase.GameObject, "EffectNode/KuoSanParticle");

            if (null != kuoSanParticle)
            {
                NGUIParticle temp = kuoSanParticle.GetComponent<NGUIParticle>();
                if (null != temp)
                {
                    temp.HandleDelete();
                    temp.HandleCreate("eff_ui_hx_yindao_guangquan_01");
                }
            }
        }
    }
}
