/*
 * Drives a 3D scene shown alongside UnionChangJingUI: Enter moves the camera and opens the
 * edge-outline system, Refresh builds the scene models and the JianZhu models under roots placed
 * at OffsetWorldPos, and Update turns per-frame touch or mouse input into clicks, outlines and
 * clamped camera yaw. After each rebuild or rotation, every model's "BiaoJi" child is projected to
 * screen space and sent to the UI through setpos. Clicks come either from raycasts in Update or
 * from a guide event routed through OnEvent, and both end in OnClickOveredBuilding. Exit tears all
 * of this down in reverse and restores the camera.
 */
using UnityEngine;
using System.Collections.Generic;
using ResourceControl;   
using Object = UnityEngine.Object;
namespace PridaTec
{
    public class UnionManager
    {
        /// <summary>
        /// Bit flags combined into the int passed to Refresh; only SceneWuPing and JianZhu are
        /// tested there, so Refresh(3) rebuilds both and Refresh(4) rebuilds nothing.
        /// </summary>
        public enum RefreshType
        {
            SceneWuPing = 1 << 0,
            JianZhu = 1 << 1,
            DiMian = 1 << 2,
            QiangMian = 1 << 3,
            ClearanceTreasure1 = 1 << 4,
        }

        private EventReceiver mEventReceiver = null;
        private UnionChangJingUI mUnionChangJingUI = null;

        /// <summary>
        /// Scene roots and the camera start point share this offset, so the models and the camera
        /// stay in the same frame of reference.
        /// </summary>
        static Vector3 OffsetWorldPos = new Vector3(-10000f, 3000f, 6000f);
        private CameraChangeMoudle mCameraChangeMoudle = null;

        private GameObject mSceneRootObj = null;
        /// <summary>
        /// Sized in RefreshSceneModel from the config's scene model names and filled slot by slot
        /// through CreateSceneModel.
        /// </summary>
        private GameObject[] mSceneModelObj = null;
        private GameObject mJianZhuModelRootObj = null;
        /// <summary>
        /// Eleven fixed slots for JianZhu model instances; the names returned in RefreshJianZhu are
        /// stored by index, so their count must fit these slots.
        /// </summary>
        private GameObject[] mGuanKaModelObj = new GameObject[11] ;
        private List<string> mJianZhuName = new List<string>();

        /// <summary>
        /// Set at the end of RefreshJianZhu; a later call sees it and destroys the previous
        /// instances before building again.
        /// </summary>
        private string mLastGuanKaModelResourceName = "";

        private List<GameObject> mGuanKaBaoXiang = new List<GameObject>() ;
        /// <summary>
        /// Only coroutines started on the GameManager singleton can be stopped by
        /// StopPathCoroutine, because Unity stops a coroutine only through the behaviour that
        /// started it.
        /// </summary>
        public List<Coroutine> mAllPathCoroutine = new List<Coroutine>() ;

        /// <summary>
        /// Only the x component is read: it scales horizontal world-space drag into degrees of yaw.
        /// </summary>
        private Vector2 mGestureSwipeScale = new Vector2(0.06f, 0.02f);

        Vector3 mLastFrameTouchPos = Vector3.zero;
        Vector3 mCurFrameTouchPos = Vector3.zero;
        float mTouchBegainTime = 0f;
        float mClickThreshold = 0.5f;		// 判定为点击的时间阈值
        float mMovedDistAfterTouch = 0f;
        float mMovedDistThresholdClickCancel = 10f;	// 触摸后移动距离超过这个值，不会判定为点击
        public bool mKillInput = true;		// 屏蔽输入
        private GongHuiModelCfg mGuanKaModelCfg = null;
        private bool mCameraAnimationing = true;			// 正在相机动画
        private int mCameraAnimationIndex = 0;
        /// <summary>
        /// Start points, end points and durations are parallel lists indexed by
        /// mCameraAnimationIndex; an entry at one index describes one segment of the camera path.
        /// </summary>
        private List<Vector3> mStarCameraAnimationPos = new List<Vector3>();
        private List<Vector3> mEndCameraAnimationPos = new List<Vector3>();
        private List<float> mCameraAnimationTime = new List<float>();
        private float mCameraAnimationTimeDetal = 0f;
        /// <summary>
        /// Nulls each slot before clearing, so no stale handle is kept even though the list is
        /// emptied afterwards.
        /// </summary>
        public void StopPathCoroutine()
        {
            for (int i = 0; i < mAllPathCoroutine.Count; ++i)
            {
                if (null != mAllPathCoroutine[i])
                {
                    GameManager.GetSingleton().StopCoroutine(mAllPathCoroutine[i]);  
                    mAllPathCoroutine[i] = null;
                }
            }
            mAllPathCoroutine.Clear();
        }
        /// <summary>
        /// Must run before Refresh, Update or Exit, since it sets the event receiver, config entry
        /// and camera module they use. Config entry 1 is read here and again on each Refresh.
        /// </summary>
        public void Enter(UnionChangJingUI unionchangjingUI)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_GUIDE_BUILDING_ONCLICK);
            mUnionChangJingUI = unionchangjingUI ;
            mGuanKaModelCfg = GongHuiModelCfgMgr.GetSingleton().mGongHuiCfg[1];

            // The camera position is given relative to OffsetWorldPos so it lands beside the scene
            // roots built later at the same offset.
            mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(-40f, 8.5f, 4f)
                                               + OffsetWorldPos, Quaternion.Euler(-1.5f, 130, 0), 45f, -1f);
            mCameraChangeMoudle.ChangeCamera();
            SceneEffectManager.GetSingleton().OpenEdgeSystem(EdgeEffect.defaultCol);
        }
        /// <summary>
        /// Unregisters the guide event first so no click arrives mid-teardown, then clears the
        /// outline, stops coroutines and destroys objects before restoring the camera.
        /// mGuanKaModelObj is left null, so Update and RefreshJianZhu must not run on this instance
        /// afterwards.
        /// </summary>
        public void Exit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_GUIDE_BUILDING_ONCLICK);
            mEventReceiver = null;
            OnBuildEdgeEffect(false, null);

            StopPathCoroutine();
           
            for (int i = 0; i < mGuanKaBaoXiang.Count; ++i)
            {
                if (null != mGuanKaBaoXiang[i])
                {
                    Object.DestroyImmediate(mGuanKaBaoXiang[i]);
                }
            }
            mGuanKaBaoXiang.Clear();

            for (int i = 0; i < mGuanKaModelObj.Length; ++i)
            {
                if (null != mGuanKaModelObj[i])
                {
                    Object.DestroyImmediate(mGuanKaModelObj[i]);
                }
            }
            mGuanKaModelObj = null;

            Object.DestroyImmediate(mJianZhuModelRootObj);
            mJianZhuModelRootObj = null;

            DestoryScene();
            mCameraChangeMoudle.ResumeCamera();
            mCameraChangeMoudle = null;
            SceneEffectManager.GetSingleton().CloseEdgeSystem();
        }
        /// <summary>
        /// Re-reads the config before rebuilding so a changed config entry is picked up; flags are
        /// tested independently, so the scene is rebuilt before the JianZhu models when both are
        /// set.
        /// </summary>
        public void Refresh(int type)
        {
            mGuanKaModelCfg = GongHuiModelCfgMgr.GetSingleton().mGongHuiCfg[1];
            if ((type & (int)RefreshType.SceneWuPing) > 0)
            {
                RefreshSceneModel();
            }
            if ((type & (int)RefreshType.JianZhu) > 0)
            {
                RefreshJianZhu();
            }
        }
        /// <summary>
        /// Fills one slot of mSceneModelObj; RefreshSceneModel must have run first to allocate the
        /// array and the root. An index at or beyond the array length is ignored, e.g. index 5 with
        /// three names creates nothing.
        /// </summary>
        public void CreateSceneModel(object userData)
        {
            int index = System.Convert.ToInt32(userData);
            if (index < mSceneModelObj.Length)
            {
                mSceneModelObj[index] = GameObject.Instantiate(ResourceManager.LoadPrefab(mGuanKaModelCfg.mSceneModelName[index])) as GameObject;
                mSceneModelObj[index].transform.parent = mSceneRootObj.transform;
                mSceneModelObj[index].transform.localPosition = Vector3.zero;
        
            }
        }
        /// <summary>
        /// Stops the scene init queue before destroying the old scene so no queued step writes into
        /// an array that is about to be replaced, then restarts the queue and forces it to run at
        /// once.
        /// </summary>
        private void RefreshSceneModel()
        {
            mUnionChangJingUI.StopInitQueue(BaseUI.InitQueueType.GongHuiUI_Scene);

            // DestoryScene nulls mSceneRootObj, so the check below always creates a fresh root on
            // each refresh.
            DestoryScene();
            if (null == mSceneRootObj)
            {
                mSceneRootObj = new GameObject("SceneGongHui");
                mSceneRootObj.transform.localPosition = OffsetWorldPos;
            }
            mSceneModelObj = new GameObject[mGuanKaModelCfg.mSceneModelName.Length];

            mUnionChangJingUI.StartInitQueue(BaseUI.InitQueueType.GongHuiUI_Scene);
            mUnionChangJingUI.ForceExecuteInitQueue(BaseUI.InitQueueType.GongHuiUI_Scene);
        }
        /// <summary>
        /// Destroys or detaches previous model instances, builds a new root at OffsetWorldPos,
        /// instantiates any missing models from the configured names, then projects each marker to
        /// UI space.
        /// </summary>
        private void RefreshJianZhu()
        {
            // From the second call on every instance is destroyed, so the instantiate loop below
            // recreates all of them rather than reusing them.
            if (mLastGuanKaModelResourceName.Equals("JianZhuGongHui"))
            {
                for (int i = 0; i < mGuanKaModelObj.Length; ++i)
                {
                    if (null != mGuanKaModelObj[i])
                    {
                        Object.DestroyImmediate(mGuanKaModelObj[i]);
                        mGuanKaModelObj[i] = null ;
                    }
                }
            }

            // Detaches any survivors so destroying the old root below does not also destroy them
            // as children.
            for (int i = 0; i < mGuanKaModelObj.Length; ++i)
            {
                if (null != mGuanKaModelObj[i])
                {
                    mGuanKaModelObj[i].transform.parent = null;
                }
            }

            if (null != mJianZhuModelRootObj)
            {
                Object.DestroyImmediate(mJianZhuModelRootObj);
            }
            mJianZhuModelRootObj = new GameObject("JianZhuGongHui");
            mJianZhuModelRootObj.transform.localPosition = OffsetWorldPos;

            // Seven entries of 1 are passed to GetModelByList; the returned names drive how many
            // slots are filled below.
            List<int> modelList = new List<int>() ;
            modelList.Add(1) ;
            modelList.Add(1) ;
            modelList.Add(1) ;
            modelList.Add(1) ;
            modelList.Add(1) ;
            modelList.Add(1) ;
            modelList.Add(1) ;

            List<int> ModelList = modelList ;      
            List<string> name = GongHuiModelCfgMgr.GetSingleton().GetModelByList(ModelList) ;
            mJianZhuName = name ;
            // Existing instances are kept and only empty slots are instantiated; each is then
            // reset to the root's origin with identity rotation and activated.
            for (int i = 0; i < mJianZhuName.Count; ++i)
            {
                if (null == mGuanKaModelObj[i])
                {
                    mGuanKaModelObj[i] = GameObject.Instantiate(ResourceManager.LoadPrefab(mJianZhuName[i])) as GameObject;   
                }
                mGuanKaModelObj[i].transform.parent = mJianZhuModelRootObj.transform;
                mGuanKaModelObj[i].transform.localRotation = Quaternion.identity;
                mGuanKaModelObj[i].transform.localPosition = Vector3.zero;

               
                mGuanKaModelObj[i].SetActive(true);
            }

            // Each model must contain a "BiaoJi" child that has at least one child; that
            // grandchild's name is the key setpos uses.
            for (int i = 0; i < mGuanKaModelObj.Length; ++i )
            {
                if (mGuanKaModelObj[i]!=null)
                {
                    string name1 = mGuanKaModelObj[i].transform.FindChild("BiaoJi").GetChild(0).name;
                    Vector3 pos = mGuanKaModelObj[i].transform.FindChild("BiaoJi").position;
                    Vector3 p2 = CameraManager.GetSingleton().Camera.WorldToScreenPoint(pos);

                    // Converts camera pixels to UI units, then shifts the origin to the screen
                    // centre. Example: pixelWidth 1080, activeWidth 1280, screen x 540 gives ratio
                    // about 1.185, x 640, and after subtracting 640 the result is 0, the centre.
                    float wRadio = UIManager.GetSingleton().activeWidth / (float)CameraManager.GetSingleton().Camera.pixelWidth;
                    float hRadio = UIManager.GetSingleton().activeHeight / (float)CameraManager.GetSingleton().Camera.pixelHeight;

                    p2.x *= wRadio;
                    p2.y *= hRadio;

                    p2 -= new Vector3(UIManager.GetSingleton().activeWidth / 2f, UIManager.GetSingleton().activeHeight / 2f, 0);

                    NewUIModulesManager.GetSingleton().GetUIModules<UnionChangJingUI>().setpos(name1, p2);
                    
                }
                
            }

            mLastGuanKaModelResourceName = "JianZhuGongHui";
        }
        public void DestoryScene()
        {
            if (null != mSceneRootObj)
            {
                GameObject.DestroyImmediate(mSceneRootObj);
                mSceneRootObj = null;
            }
        }
        /// <summary>
        /// Resets every animation field only if an animation is active, so calling it repeatedly is
        /// harmless.
        /// </summary>
        void ClearCameraAnimation()
        {
            if (mCameraAnimationing == true)
            {
                mCameraAnimationing = false;
                mCameraAnimationTimeDetal = 0f;
                mCameraAnimationIndex = 0;
                mStarCameraAnimationPos.Clear() ;
                mEndCameraAnimationPos.Clear() ;
                mCameraAnimationTime.Clear() ;
            }
        }
        /// <summary>
        /// Advances by a fixed 0.03 per call, not by frame time. For a segment of 0.3, the position
        /// moves linearly from start to end over about ten calls; at 0.15 the weight is 0.5 and the
        /// camera sits at the midpoint. A segment whose time is zero or less is never advanced
        /// past.
        /// </summary>
        void UpdateCameraAnimation()
        {
            if (mCameraAnimationing)
            {
                // 队列有效
                if (mCameraAnimationTime.Count > 0)
                {
                    if (mCameraAnimationTime[mCameraAnimationIndex] > 0)
                    {
                        mCameraAnimationTimeDetal += 0.03f;
                        if (mCameraAnimationTimeDetal > mCameraAnimationTime[mCameraAnimationIndex])
                        {
                            // 切换到下一个点
                            if (mCameraAnimationIndex < mCameraAnimationTime.Count - 1)
                            {
                                mCameraAnimationIndex++;
                                mCameraAnimationTimeDetal = 0f;
                            }
                            else
                            {
                                // 队列结束
                                ClearCameraAnimation();
                            }
                        }
                        else
                        {
                            float weight = mCameraAnimationTimeDetal / mCameraAnimationTime[mCameraAnimationIndex];

                            Vector3 pos = mStarCameraAnimationPos[mCameraAnimationIndex] * (1.0f - weight) + weight * mEndCameraAnimationPos[mCameraAnimationIndex] ;
                            CameraManager.GetSingleton().CameraGameObject.transform.localPosition = pos;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Camera animation runs every frame; input is processed only while mKillInput is false.
        /// The Began or button-down branch records start time and position, the moved branches
        /// accumulate distance, and release decides whether the gesture counts as a click.
        /// </summary>
        public void Update()
        {
            UpdateCameraAnimation();
            if (!mKillInput)
            {
                Vector3 inputVec = Vector3.zero;

                if (Input.touchCount > 0)
                {
                    Touch touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Began)
                    {
                        // 记录帧数据
                        mCurFrameTouchPos = Input.mousePosition;
                        mTouchBegainTime = Time.realtimeSinceStartup;
                        mMovedDistAfterTouch = 0f;

                        GameObject building = GetOveredBuilding();
                        if (building)
                        {
                            OnBuildEdgeEffect(true, building);
                        }
                    }
                    else if (touch.phase == TouchPhase.Moved)
                    {
                        mCurFrameTouchPos = new Vector3(touch.position.x, touch.position.y, 0);

                        // The delta is measured from the previous frame's position, which the
                        // update at the bottom of this method keeps current.
                        inputVec = mCurFrameTouchPos - mLastFrameTouchPos;
                        mMovedDistAfterTouch += inputVec.magnitude;
                        // Once accumulated movement exceeds the threshold, the start time is
                        // zeroed so the elapsed-time test on release fails.
                        if (mMovedDistAfterTouch > mMovedDistThresholdClickCancel)
                        {
                            mTouchBegainTime = 0f;
                        }
                    }
                    else if (touch.phase == TouchPhase.Ended)
                    {
                        OnBuildEdgeEffect(false, null);
                        // Either test passing makes it a click. Example: a drag of 15 units zeroes
                        // the start time and leaves 15 above the threshold of 10, so no click;
                        // holding still for two seconds fails the time test but keeps movement
                        // below 10, so it still clicks.
                        if (mTouchBegainTime + mClickThreshold > Time.realtimeSinceStartup
                            || mMovedDistAfterTouch < mMovedDistThresholdClickCancel)
                        {
                            GameObject building = GetOveredBuilding();
                            if (building)
                            {
                                OnClickOveredBuilding(building);
                            }
                        }
                    }
                }
                else if (Input.mousePresent)
                {
                    #region 鼠标type
                    // GetMouseButton is also true on the press frame, so testing button-down first
                    // keeps that frame from counting as movement.
                    if (Input.GetMouseButtonDown(0))
                    {
                        mCurFrameTouchPos = Input.mousePosition;
                        mTouchBegainTime = Time.realtimeSinceStartup;			// 记录触摸开始时间
                        mMovedDistAfterTouch = 0f;								// 触摸开始中置为0

                        GameObject building = GetOveredBuilding();
                        if (building)
                        {
                            OnBuildEdgeEffect(true, building);
                        }
                    }
                    else if (Input.GetMouseButton(0))
                    {
                        mCurFrameTouchPos = Input.mousePosition;

                        inputVec = mCurFrameTouchPos - mLastFrameTouchPos;
                        // Zero-length mouse deltas are skipped so a held but still button
                        // accumulates nothing.
                        if (inputVec.magnitude != 0)
                        {
                            mMovedDistAfterTouch += inputVec.magnitude;
                            if (mMovedDistAfterTouch > mMovedDistThresholdClickCancel)	// 如果累计距离大于设定的闭值， 认为不是点击
                            {
                                mTouchBegainTime = 0f;
                            }
                        }
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        OnBuildEdgeEffect(false, null);
                        if (mTouchBegainTime + mClickThreshold > Time.realtimeSinceStartup
                            || mMovedDistAfterTouch < mMovedDistThresholdClickCancel)
                        {
                            GameObject building = GetOveredBuilding();
                            if (building)
                            {
                                OnClickOveredBuilding(building);
                            }
                        }
                    }

                    #endregion
                }

                // Any drag cancels the guide camera animation and the outline before rotating.
                if (inputVec.Equals(Vector3.zero) == false)
                {
                    // 若输入不为0，清理引导动画
                    ClearCameraAnimation();
              
                    OnBuildEdgeEffect(false, null);

                    // 触摸有变化，旋转摄像机
                    Vector3 lastWorldPos = CameraManager.GetSingleton().Camera.ScreenToWorldPoint(new Vector3(mLastFrameTouchPos.x, mLastFrameTouchPos.y, 1000));
                    Vector3 curWorldPos = CameraManager.GetSingleton().Camera.ScreenToWorldPoint(new Vector3(mCurFrameTouchPos.x, mCurFrameTouchPos.y, 1000));
                    Vector3 worldSpaceMoveVec = lastWorldPos - curWorldPos;

                    Vector3 curLocalPosition = CameraManager.GetSingleton().CameraGameObject.transform.localPosition;
                    Vector3 curLocalEulerAngle = CameraManager.GetSingleton().CameraGameObject.transform.localEulerAngles;
                    // Yaw drops by 0.06 degrees per world unit of horizontal drag, measured on a
                    // plane 1000 units in front of the camera; a 100-unit drag turns 6 degrees.
                    // The result is clamped to the range 110 to 139.
                    curLocalEulerAngle.y -= worldSpaceMoveVec.x * mGestureSwipeScale.x;
                    curLocalEulerAngle.y = Mathf.Clamp(curLocalEulerAngle.y, 110f, 139.0f);
                    CameraManager.GetSingleton().CameraGameObject.transform.localEulerAngles = curLocalEulerAngle;

                    // Rotation moves every marker on screen, so each is re-projected with the same
                    // conversion used in RefreshJianZhu.
                    for (int i = 0; i < mGuanKaModelObj.Length; ++i)
                    {
                        if (mGuanKaModelObj[i] != null)
                        {
                            string name = mGuanKaModelObj[i].transform.FindChild("BiaoJi").GetChild(0).name;
                            Vector3 pos = mGuanKaModelObj[i].transform.FindChild("BiaoJi").position;
                            Vector3 p2 = CameraManager.GetSingleton().Camera.WorldToScreenPoint(pos);

                            float wRadio = UIManager.GetSingleton().activeWidth / (float)CameraManager.GetSingleton().Camera.pixelWidth;
                            float hRadio = UIManager.GetSingleton().activeHeight / (float)CameraManager.GetSingleton().Camera.pixelHeight;

                            p2.x *= wRadio;
                            p2.y *= hRadio;

                            p2 -= new Vector3(UIManager.GetSingleton().activeWidth / 2f, UIManager.GetSingleton().activeHeight / 2f, 0);

                            

                            NewUIModulesManager.GetSingleton().GetUIModules<UnionChangJingUI>().setpos(name, p2);
                           
                        }

                    }
                }


                // 更新历史帧数据
                if (mCurFrameTouchPos != mLastFrameTouchPos)
                {
                    mLastFrameTouchPos = mCurFrameTouchPos;
                }
            }
        }
        /// <summary>
        /// Uses the first touch if any, otherwise the mouse; returns null when nothing on the
        /// "Role" layer is hit within the camera's far minus near clip distance.
        /// </summary>
        public GameObject GetOveredBuilding()
        {
            Vector3 screenPos = Vector3.zero;
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                screenPos = touch.position;
            }
            else if ( Input.mousePresent)
            {
                screenPos = Input.mousePosition;
            }
            SystemOptimizationManager.GetSingleton().ModifyScreenPosition(ref screenPos) ;
            Ray cmrRay = CameraManager.GetSingleton().Camera.ScreenPointToRay(screenPos);
            // Buildings are picked only on the "Role" layer. The nearest hit of RaycastAll is
            // returned.
            int dongtailayer = 1 << LayerMask.NameToLayer("Role");
            float maxDistance = CameraManager.GetSingleton().Camera.farClipPlane - CameraManager.GetSingleton().Camera.nearClipPlane;            
            RaycastHit[] hits = Physics.RaycastAll(cmrRay, maxDistance, dongtailayer);
            // RaycastAll returns hits in no guaranteed order, so sorting ascending by distance is
            // what makes index 0 the nearest.
            System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
            if (hits.Length != 0)
            {
                return hits[0].collider.gameObject;
            }
            return null;
        }

        /// <summary>
        /// Passing false always clears the outline. Passing true needs a non-null object with a
        /// parent, and outlines it only when that parent's name contains "JianZhuGongHui", which
        /// holds for models parented directly under the root built in RefreshJianZhu.
        /// </summary>
        public void OnBuildEdgeEffect(bool valid, GameObject obj)
        {
            if (valid == false)
            {
                SceneEffectManager.GetSingleton().EnableEdgeEffect(false, null);
            }
            else
            {
                bool isbuild = false;
                if (obj.transform.parent.name.Contains("JianZhuGongHui"))
                {
                    isbuild = true;
                }
                if (isbuild)
                {
                    List<GameObject> buildings = new List<GameObject>();
                    buildings.Add(obj);
                    SceneEffectManager.GetSingleton().EnableEdgeEffect(true, buildings);
                }
            }
        }
        /// <summary>
        /// The building needs a "BiaoJi" child with at least one child; that grandchild's name is
        /// passed to BiaoXian, and the object's instance id is passed to GuideEnd.
        /// </summary>
        public void OnClickOveredBuilding(GameObject building)
        {
            GuideUI.Instance().GuideEnd(building.GetInstanceID());
            NewUIModulesManager.GetSingleton().GetUIModules<UnionChangJingUI>().BiaoXian(building.transform.FindChild("BiaoJi").GetChild(0).name);
        }

        /// <summary>
        /// Returns false only when the UnionKDChangJingUI module is open, in which case the guide
        /// click is dropped; every other case, including other event names, returns true.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            if (name == EEventName.EN_GUIDE_BUILDING_ONCLICK)
            {
                if (NewUIModulesManager.GetSingleton().GetUIModules<UnionKDChangJingUI>().mState == UIModulesState.open)
                {
                    return false;
                }
                // The event's "Building" parameter must be a GameObject, since
                // OnClickOveredBuilding reads its transform directly.
                GameObject building = evt.GetParam("Building") as GameObject;
                OnClickOveredBuilding(building);
            }
            return true;
        }

        /// <summary>
        /// Scans the main player's relic list and returns true on the first entry whose RelicID
        /// matches; an empty list gives false.
        /// </summary>
        public static bool RelicUnLocked(int id)
        {
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mRelicInfos.Count; ++i)
            {
                if (PlayState.mainPlayer.mCompleteMember.mRelicInfos[i].RelicID == id)
                {
                    return true;
                }
            }
            return false;
        }

    }
}
