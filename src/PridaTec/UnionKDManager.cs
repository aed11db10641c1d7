/*
 * Builds and runs a 3D scene placed at a fixed offset far from the rest of the world, and turns
 * taps on its models into clicks. Enter registers a guide-click listener, moves the camera to a
 * preset pose and turns on edge highlighting; Exit undoes these and destroys every object the
 * manager created. Refresh rebuilds the static scene pieces through the UI's init queue, which
 * CreateSceneModel fills slot by slot. JianZhuModel lays a row of models under one root that
 * YiDong can slide sideways. Update reads touch or mouse input each frame and raycasts for a
 * model, and a one-second cooldown limits how often a click is acted on.
 */
using UnityEngine;
using System.Collections.Generic;
namespace PridaTec
{
    public class UnionKDManager
    {
        /// <summary>
        /// Values are bit flags, tested with a bitwise AND in Refresh, and only SceneWuPing
        /// triggers any work there.
        /// </summary>
        public enum RefreshType
        {
            SceneWuPing = 1,
            JianZhu = 2,
        };
        /// <summary>
        /// Every root object and the camera position set in Enter are shifted by this vector, so
        /// all the scene content sits together in one region.
        /// </summary>
        private static Vector3 OffsetWorldPos = new Vector3(-10000, 6000, 6000);
        /// <summary>
        /// Cooldown counter in seconds used by Update; while isCanDianJi is false it counts down
        /// and is reset to 1 when it reaches zero.
        /// </summary>
        public float mJianGeShiJian=1f;
        public bool isCanDianJi=true;
        /// <summary>
        /// Fixed 21 slots filled by list position in RefreshJianZhu, so the pingzhi list passed in
        /// must have at most 21 entries or indexing throws.
        /// </summary>
        private GameObject[] mKuangShiModelObj = new  GameObject[21];
        private List<string> mJianZhuName = new List<string>();

        /// <summary>
        /// Each entry is the prefab path for the mSceneModelObj slot with the same index.
        /// </summary>
        private string[] mSceneModelName = { "KuangDong/Scene_KD_KGan01", "KuangDong/Scene_KD_01", "KuangDong/light", "KuangDong/eff" };
        /// <summary>
        /// Empty until the first RefreshJianZhu call, so that first call skips the destroy loop;
        /// afterwards it is always "KuangShi".
        /// </summary>
        private string mLastModelResourceName = "";
        private EventReceiver mEventReceiver;

        private UnionKDChangJingUI mUnionChangJingUI;

        

        private GameObject mSceneRootObj;
        private GameObject[] mSceneModelObj;
        private GameObject mJianZhuModelRootObj;
        private List<GameObject> mGuanKaBaoXiang = new List<GameObject>();
        /// <summary>
        /// These coroutines run on the GameManager singleton, which is why StopPathCoroutine stops
        /// them through it.
        /// </summary>
        public List<Coroutine> mAllPathCoroutine = new List<Coroutine>();

        private float mTouchBegainTime;
        private float mMovedDistAfterTouch;

        private Vector2 mGestureSwipeScale = new Vector2(0.06f, 0.02f);

        /// <summary>
        /// Position from the previous frame, subtracted from mCurFrameTouchPos to get the drag
        /// delta.
        /// </summary>
        private Vector3 mLastFrameTouchPos = Vector3.zero;
        private Vector3 mCurFrameTouchPos = Vector3.zero;

        /// <summary>
        /// Seconds between press and release that still count as a click.
        /// </summary>
        private float mClickThreshold = 0.5f;
        /// <summary>
        /// Screen distance in pixels that, once exceeded during a press, cancels the timed part of
        /// the click test.
        /// </summary>
        private float mMovedDistThresholdClickCancel = 10.0f;

        public bool mKillInput = true;

        private CameraChangeMoudle mCameraChangeMoudle;

        public UnionKDManager()
        {

        }

        /// <summary>
        /// Each handle is stopped on the same runner that started it and then set to null before
        /// the list is cleared, so calling this twice does nothing the second time.
        /// </summary>
        public void StopPathCoroutine()
        {
            for (int i = 0; i < mAllPathCoroutine.Count; i++)
            {
                if (mAllPathCoroutine[i] != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mAllPathCoroutine[i]);
                    mAllPathCoroutine[i] = null;
                }

            }
            mAllPathCoroutine.Clear();
        }
        /// <summary>
        /// The camera goes to (-2,64,-33) plus the offset, i.e. (-10002,6064,5967), pitched down 11
        /// degrees. Exit relies on the receiver and camera module created here.
        /// </summary>
        public void Enter(UnionKDChangJingUI unionchangjingUI)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_GUIDE_BUILDING_ONCLICK); 
            mUnionChangJingUI = unionchangjingUI;
            mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(-2, 64, -33) + OffsetWorldPos, Quaternion.Euler(new Vector3(11, 0, 0)), 30, -1);
            mCameraChangeMoudle.ChangeCamera();
            Singleton<SceneEffectManager>.GetSingleton().OpenEdgeSystem(EdgeEffect.defaultCol);
        }

        /// <summary>
        /// Tear-down runs in order: listener and highlight first, then coroutines, chests, ore
        /// models, the building root and the scene root, and finally the camera is restored and
        /// edge highlighting closed.
        /// </summary>
        public void Exit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_GUIDE_BUILDING_ONCLICK); 
            mEventReceiver = null;
            OnBuildEdgeEffect(false, null);
            StopPathCoroutine();
            for (int i = 0; i < mGuanKaBaoXiang.Count; i++)
            {
               
                if (null != mGuanKaBaoXiang[i] ) 
                {
                    GameObject.DestroyImmediate(mGuanKaBaoXiang[i]);
                }
            }
            mGuanKaBaoXiang.Clear();
            for (int kuangshi = 0; kuangshi < mKuangShiModelObj.Length; kuangshi++)
            {
                if (null != mKuangShiModelObj[kuangshi])
                {
                    GameObject.DestroyImmediate(mKuangShiModelObj[kuangshi]); 
                }
            }
            mKuangShiModelObj = null;
            
            GameObject.DestroyImmediate(mJianZhuModelRootObj);
            mJianZhuModelRootObj = null;
            DestoryScene();

            mCameraChangeMoudle.ResumeCamera();
            mCameraChangeMoudle = null;
            Singleton<SceneEffectManager>.GetSingleton().CloseEdgeSystem();
        }

        /// <summary>
        /// Slides the building root 8 units along x over the given seconds, matching the 8-unit
        /// slot spacing in RefreshJianZhu. The two keys with zero tangents give an ease-in/ease-out
        /// curve. It needs the root and TweenPosition created by RefreshJianZhu.
        /// </summary>
        public void YiDong(float time)
        {
            TweenPosition tp = mJianZhuModelRootObj.GetComponent<TweenPosition>();
            Vector3 startPos = mJianZhuModelRootObj.transform.position;
            tp.from = startPos;
            tp.to = startPos + new Vector3(8, 0, 0);
            tp.duration = time;
            Keyframe[] keys = new Keyframe[2];
            keys[0] = new Keyframe(0f, 0f, 0f, 0f);
            keys[1] = new Keyframe(1f, 1f, 0f, 0f);
            tp.animationCurve = new AnimationCurve(keys);
            tp.ResetToBeginning();
            tp.PlayForward();
        }

        /// <summary>
        /// 贤者矿洞的开关
        /// </summary>
        /// <param name="index"></param>
        public void ShanChuKuangShi(int index)
        {
            // The child path is fixed, so a slot whose model lacks Scene_KD_KC01/KS_Scene_KD_KC01,
            // or an empty slot, gives a null Transform and this line throws.
            mKuangShiModelObj[index].transform.FindChild("Scene_KD_KC01/KS_Scene_KD_KC01").gameObject.SetActive(false);
        }



        /// <summary>
        /// 刷新场景模型，通常用于切换场景。
        /// </summary>
        public void Refresh(int type) 
        {
            // For example, type 3 gives 3 & 1 = 1 and the scene is rebuilt; type 2 gives 0 and
            // nothing happens.
            if ((type & (int)RefreshType.SceneWuPing) > 0)
            {
                RefreshSceneModel();
            }
        }
        /// <summary>
        /// 优先刷新建筑里程碑!!!!!!!!!!!!!!!
        /// </summary>
        /// <param name="pingzhi"></param>
        public void JianZhuModel(List<int> pingzhi)
        {
            
            RefreshJianZhu(pingzhi);
        }

        /// <summary>
        /// 创建场景模型obj。
        /// </summary>
        public void CreateSceneModel(object userData) 
        {
            int index = System.Convert.ToInt32(userData);
            // Indexes at or beyond the slot count are ignored, so extra queue calls are harmless.
            if (index < mSceneModelObj.Length)
            {
                mSceneModelObj[index] = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefab(mSceneModelName[index])) as GameObject;
                mSceneModelObj[index].transform.parent = mSceneRootObj.transform;
                mSceneModelObj[index].transform.localPosition = Vector3.zero;
                // Only this piece is moved off the root's origin; every other piece stays at local
                // zero.
                if (mSceneModelName[index] == "KuangDong/Scene_KD_KGan01")
                {
                    mSceneModelObj[index].transform.localPosition = new Vector3(-1.55f, 50.03f, 0);
                }
            }
        }

        /// <summary>
        /// 刷新场景模型。
        /// </summary>
        private void RefreshSceneModel() 
        {
            //先移除。
            mUnionChangJingUI.StopInitQueue(BaseUI.InitQueueType.KuangDongUI_Scene);
            // This also destroys the building root, and Unity destroys its child models with it,
            // so a scene refresh removes the laid-out row too.
            DestoryScene();

            // DestoryScene has just cleared the field, so a new root is created on every refresh.
            if (null == mSceneRootObj)
            {
                mSceneRootObj = new GameObject("SceneKuangDong");
                mSceneRootObj.transform.localPosition = OffsetWorldPos;
            }

            // A fresh array is allocated each time; CreateSceneModel fills it by index.
            mSceneModelObj = new GameObject[mSceneModelName.Length];
            mUnionChangJingUI.StartInitQueue(BaseUI.InitQueueType.KuangDongUI_Scene);
            mUnionChangJingUI.ForceExecuteInitQueue(BaseUI.InitQueueType.KuangDongUI_Scene);
        }
        /// <summary>
        /// 刷新建筑模型
        /// </summary>
        private void RefreshJianZhu(List<int> pingzhi )
        {
            // After the first call this always runs, so each refresh destroys and re-instantiates
            // every model instead of reusing it.
            if (mLastModelResourceName.Equals("KuangShi"))
            {
                for (int i = 0; i < mKuangShiModelObj.Length; i++)
                {
                  
                    if (null != mKuangShiModelObj[i])
                    {
                        GameObject.DestroyImmediate(mKuangShiModelObj[i]);
                        mKuangShiModelObj[i] = null;
                    }

                }
            }
            // Detaching surviving models keeps them from being destroyed along with the old root
            // below.
            for (int i = 0; i < mKuangShiModelObj.Length; i++)
            {
                if (null != mKuangShiModelObj[i]) 
                {
                    mKuangShiModelObj[i].transform.parent=null;
                }
            }

            if (null != mJianZhuModelRootObj)
            {
                GameObject.DestroyImmediate(mJianZhuModelRootObj);
            }

            // The new root carries a disabled TweenPosition that YiDong configures and plays
            // later.
            mJianZhuModelRootObj = new GameObject("KuangShi");
            mJianZhuModelRootObj.transform.localPosition = OffsetWorldPos;
            mJianZhuModelRootObj.AddComponent<TweenPosition>();
            mJianZhuModelRootObj.GetComponent<TweenPosition>().enabled = false;    

            mJianZhuName.Clear();
            for (int i = 0; i < pingzhi.Count; i++)
            {
                // For example, pingzhi [3,5] gives "KuangDong/Scene_KD_KC3" and
                // "KuangDong/Scene_KD_KC5".
                string modelResourceName = "KuangDong/Scene_KD_KC" + pingzhi[i];   
                mJianZhuName.Add(modelResourceName);
            }
            for (int i = 0; i < mJianZhuName.Count;i++)
            {
                if (null == mKuangShiModelObj[i])
                {
                    mKuangShiModelObj[i] = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefab(mJianZhuName[i])) as GameObject;     
                }
                mKuangShiModelObj[i].transform.parent = mJianZhuModelRootObj.transform;   
                mKuangShiModelObj[i].transform.localRotation = Quaternion.Euler(new Vector3(0, -90, 0));
                float x=0;
                // Slots step 8 units toward negative x: i=0 gives 8.6, i=1 gives 0.6, i=2 gives
                // -7.4.
                x = 8.6f - i*8;
                mKuangShiModelObj[i].transform.localPosition = new Vector3(x, 54.1f, -0.7f);
                mKuangShiModelObj[i].SetActive(true);
            }


            mLastModelResourceName = "KuangShi";
        }

        public void DestoryScene() 
        {
            if (null != mSceneRootObj)
            {
                GameObject.DestroyImmediate(mSceneRootObj);
                mSceneRootObj = null;
            }
            if (null != mJianZhuModelRootObj)
            {
                GameObject.DestroyImmediate(mJianZhuModelRootObj);
                mJianZhuModelRootObj = null;
            }

            

        }

        public void Update()
        {
            if (!isCanDianJi)
            {
                // Unscaled time keeps the cooldown running when the time scale is changed or zero.
                mJianGeShiJian -= Time.unscaledDeltaTime;
                if (mJianGeShiJian <= 0)
                {
                    mJianGeShiJian = 1f;
                    isCanDianJi = true;
                }
            }

            Vector3 dragDist = Vector3.zero;
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    mCurFrameTouchPos = Input.mousePosition;

                    mTouchBegainTime = Time.realtimeSinceStartup;
                    mMovedDistAfterTouch = 0.0f;

                    GetOveredBuilding();
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    mCurFrameTouchPos = new Vector3(touch.position.x, touch.position.y, 0);

                    dragDist = mCurFrameTouchPos - mLastFrameTouchPos;
                    mMovedDistAfterTouch += dragDist.magnitude;

                    // Passing the distance threshold zeroes the start time, so the timed half of
                    // the release test can no longer pass.
                    if (mMovedDistAfterTouch > mMovedDistThresholdClickCancel)
                    {
                        mTouchBegainTime = 0.0f;
                    }
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    OnBuildEdgeEffect(false, null);

                   
                    {
                        // A release counts as a click if it comes within 0.5 s of the press or the
                        // total movement stays under 10 px. For example, holding 2 s but moving
                        // only 4 px still clicks, while moving 15 px fails both tests.
                        if (mTouchBegainTime + mClickThreshold > Time.realtimeSinceStartup || mMovedDistAfterTouch < mMovedDistThresholdClickCancel)      //Click
                        {
                            GameObject buildingObj = GetOveredBuilding();
                            if (buildingObj)
                            {
                                OnClickOveredBuilding(buildingObj);
                            }
                        }
                    }
                }
            }

            // When mouse button is used instead of touch
            else if (Input.mousePresent)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    mCurFrameTouchPos = Input.mousePosition;

                    mTouchBegainTime = Time.realtimeSinceStartup;
                    mMovedDistAfterTouch = 0.0f;

                    GameObject building = GetOveredBuilding();
                    if (building)
                    {
                        OnBuildEdgeEffect(true, building);
                    }
                }
                else if (Input.GetMouseButton(0))
                {
                    mCurFrameTouchPos = Input.mousePosition;

                    dragDist = mCurFrameTouchPos - mLastFrameTouchPos;
                    // Only non-zero movement is added, so a still mouse leaves the accumulated
                    // distance unchanged.
                    if (dragDist.magnitude != 0)
                    {
                        mMovedDistAfterTouch += dragDist.magnitude;
                        if (mMovedDistAfterTouch > mMovedDistThresholdClickCancel)
                        {
                            mTouchBegainTime = 0.0f;
                        }
                    }


                }
                else if (Input.GetMouseButtonUp(0))
                {
                    OnBuildEdgeEffect(false, null);


                    if (mTouchBegainTime + mClickThreshold > Time.realtimeSinceStartup || mMovedDistAfterTouch < mMovedDistThresholdClickCancel)      //Click
                    {
                        GameObject buildingObj = GetOveredBuilding();
                        if (buildingObj)
                        {
                            OnClickOveredBuilding(buildingObj);
                        }
                    }
                }
            }

            // Any drag this frame clears the highlight, whether the input came from touch or
            // mouse.
            if (dragDist.Equals(Vector3.zero) == false)
            {
                OnBuildEdgeEffect(false, null);
            }

            if (mCurFrameTouchPos != mLastFrameTouchPos)
            {
                mLastFrameTouchPos = mCurFrameTouchPos;
            }
        }

        public GameObject GetOveredBuilding()
        {
            // Stays at zero when neither touch nor mouse is present, so the ray then starts from
            // the screen corner.
            Vector3 screenPos = Vector3.zero;
            if (Input.touchCount > 0)
            {
                screenPos = Input.GetTouch(0).position;
            }
            else if (Input.mousePresent)
            {
                screenPos = Input.mousePosition;
            }

            // Passed by ref so the singleton can adjust the position before the ray is built.
            Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref screenPos);

            Ray ray = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(screenPos);
            // The mask limits hits to objects on the "Role" layer.
            int layer = 1 << LayerMask.NameToLayer("Role");
            float farDist = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane - Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
            RaycastHit[] hits = Physics.RaycastAll(ray, farDist, layer);
            // RaycastAll does not order its hits, so they are sorted by distance and the nearest
            // one is returned.
            System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));

            if (hits.Length != 0)
            {
                return hits[0].collider.gameObject;
            }
         
            return null;
        }
        /// <summary>
        /// With valid false any highlight is cleared and building is ignored; with valid true the
        /// building must have a parent, and only one whose parent name contains "JianZhuGongHui" is
        /// highlighted.
        /// </summary>
        public void OnBuildEdgeEffect(bool valid, GameObject building)
        {
            if (valid == false)
            {
                Singleton<SceneEffectManager>.GetSingleton().EnableEdgeEffect(false, null);
                return;
            }
            bool isValidBuilding = false;
            if (building.transform.parent.name.Contains("JianZhuGongHui"))
            {
                isValidBuilding = true;
            }

            if (isValidBuilding)
            {
                List<GameObject> targets = new List<GameObject>();
                targets.Add(building);
                Singleton<SceneEffectManager>.GetSingleton().EnableEdgeEffect(true, targets);
            }
        }
        public void OnClickOveredBuilding(GameObject building)
        {
            // The guide is told of every click, including clicks made during the cooldown; the
            // cooldown only gates BiaoXian.
            GuideUI.Instance().GuideEnd(building.GetInstanceID());

            if (isCanDianJi)
            {
                // The UI is looked up through the module manager here rather than through
                // mUnionChangJingUI.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKDChangJingUI>().BiaoXian(building);
                isCanDianJi = false;
            }
        }

        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            if (eventName == EEventName.EN_GUIDE_BUILDING_ONCLICK)
            {
                // If the "Building" parameter is not a GameObject, the cast yields null and
                // OnClickOveredBuilding then dereferences it.
                GameObject go = evt.GetParam("Building") as GameObject;
                OnClickOveredBuilding(go);
            }
            // Returns true for every event, including names it does not handle.
            return true;
        }
        /// <summary>
        /// Scans the main player's relic list in a linear pass and uses no instance state, so it
        /// can be called without a manager.
        /// </summary>
        public static bool RelicUnLocked(int id)
        {
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mRelicInfos.Count; i++)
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
