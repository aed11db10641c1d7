/*
 * Keeps one persistent game camera and drives it through a table of CameraController instances,
 * one per ECameraControlType, which Init creates and ActiveCtrl switches between. The view
 * parameters (yaw, zoom, pitch, look-at offset and smooth time) live on a CameraDummyNode attached
 * to the camera object. Methods that change them then pass the node to whoever subscribed to
 * OnCameraNodeUpdate. Each frame, Update runs a pending zoom-in controller in place of the current
 * controller, then adds any active shake on top of the resulting position. ResetCameraSetup takes
 * its parameters either from a preset stored by PreResetCameraSetup or from GlobalSetup with
 * per-region overrides. DestroyUnusedCamera copies each newly loaded scene camera's settings onto
 * the persistent camera and removes the scene copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PridaTec
{
    /// <summary>
    /// Contract for the controllers held by CameraManager: one of the Init overloads is called
    /// first, then Update once per frame while the controller is current, and for the zoom-in and
    /// shake slots IsFinished is polled to decide when to drop the controller.
    /// </summary>
    abstract public class CameraController
    {
        abstract public ECameraControlType GetCtrlType();
        abstract public void Update(float fTick);
        abstract public bool IsFinished();
        abstract public void Refresh();
        abstract public void OnDelegateCameraNodeUpdate(CameraDummyNode node);

        abstract public void Init(CameraManager mgr, Transform target);
        abstract public void Init(CameraManager mgr, Transform traget, Vector3 curPos, Vector3 curOffset);
        abstract public Vector3 CurLookatPos { get; }
        abstract public Vector3 CurOffset { get; }
        abstract public Transform Target { get; }

        abstract public bool Enable { get; set; }
        /// <summary>
        /// Backing field for Enable; it starts true, so a subclass whose Update checks it runs
        /// until Enable is set false.
        /// </summary>
        protected bool mEnable = true;
    }

    /// <summary>
    /// Component on the camera object that carries the view parameters controllers read; its values
    /// are plain fields, so a change takes effect only when the node is passed on to a controller.
    /// </summary>
    public class CameraDummyNode : MonoBehaviour
    {
        /// <summary>
        /// Inspector menu action that pushes this node's current values to the active controller; a
        /// controller must be active, because CurController is dereferenced without a check.
        /// </summary>
        [ContextMenu("Reset Setting")]
        public void ResetSetting()
        {
            Singleton<CameraManager>.GetSingleton().CurController.OnDelegateCameraNodeUpdate(this);
        }

        public float m_Yaw;
        public float m_Zoom = 16.0f;
        public float m_MultiSmooth_Zoom = 13.5f;

        public float m_Pitch = 38.0f;
        public float m_MultiSmooth_Pitch = 55.0f;
        public Vector3 m_LookAtOffset = Vector3.zero;
        /// <summary>
        /// Hidden in the inspector; BindCamera and ResetCameraSetup set it to 5, and
        /// SpecialResetCameraSetup replaces it with the stored preset time.
        /// </summary>
        [HideInInspector]
        public float m_CameraSmoothTime = 5.0f;
    }

    public class CameraManager : Singleton<CameraManager>
    {
        public static float FLT_MAX = float.MaxValue;
        /// <summary>
        /// Threshold below which CameraShakeCtrl treats the remaining shake distance as zero.
        /// </summary>
        public static float FLT_EPSILON = 0.0001f;

        delegate CameraController CreateController();
        /// <summary>
        /// Init runs these factories once and stores each controller under the type it reports, so
        /// if two reported the same type, the later entry in this array would replace the earlier
        /// one.
        /// </summary>
        private static CreateController[] m_CreateCtrls = new CreateController[] {
            ()=>{ return new CameraSmoothTrackCtrl(); },
            ()=>{ return new CameraShakeCtrl(); },
            ()=>{ return new CameraZoomInCtrl(); },
            ()=>{ return new CameraHengBanTrackCtrl(); },
            ()=>{ return new CameraMultiSmoothTrackCtrl(); },
            ()=>{ return new CameraFixedCtrl(); }
        };

        public delegate void DelegateCameraNodeUpdate(CameraDummyNode node);
        /// <summary>
        /// Listeners receive the dummy node after each parameter change made here; ResetCameraSetup
        /// does nothing while this is null, while SpecialResetCameraSetup and SetPhotoCamera invoke
        /// it without checking.
        /// </summary>
        public DelegateCameraNodeUpdate OnCameraNodeUpdate;
        /// <summary>
        /// Created in Init, so ReceiveTouchEvent ignores calls made before Init.
        /// </summary>
        private TouchBehaviour m_Touch;

        private GameObject m_CameraObj;
        private Camera m_Camera;
        private Transform m_CameraTransform;
        /// <summary>
        /// Controller that Update runs each frame unless a zoom-in is pending; null means no
        /// controller runs.
        /// </summary>
        private CameraController m_Controller;
        /// <summary>
        /// Overlay slots: while the zoom-in slot is non-null, Update runs it instead of
        /// m_Controller until it finishes; a non-null shake runs after whichever of the two ran.
        /// </summary>
        private CameraShakeCtrl m_ShakeEffectCtrl;
        private CameraZoomInCtrl m_ZoomInCtrl;
        public CameraScaleController m_scaleCtrl;
        public CameraDummyNode CameraDummy
        {
            get{return m_CameraDummy;}
            set{m_CameraDummy = value;}
        }
        private CameraDummyNode m_CameraDummy;
        private CameraShakeNode m_ShakeDummy;
        private CameraZoomNode m_ZoomDummy;

        public GameObject CameraGameObject
        {
            get { return m_CameraObj;}
        }

        public Camera Camera
        {
            get { return m_Camera; }
        }

        /// <summary>
        /// Shake controllers move this transform, so reassigning it changes which object a shake
        /// displaces.
        /// </summary>
        public Transform CameraTransform
        {
            get { return m_CameraTransform; }
            set { m_CameraTransform = value; }
        }

        public CameraShakeNode ShakeDummy
        {
            get { return m_ShakeDummy; }
        }

        // 便于状态机方式直接获取
        public CameraController CurController
        {
            get { return m_Controller; }
        }

        /// <summary>
        /// Returns the shared smooth-track instance whether or not it is the current controller;
        /// Init must have built the table first.
        /// </summary>
        public CameraController SmoothController
        {
            get { return m_CtrlMap[ECameraControlType.ECCT_SMOOTHTRACK]; }
        }

        private Dictionary<ECameraControlType, CameraController> m_CtrlMap;

        /// <summary>
        /// When set, Update replaces the passed delta with Time.unscaledDeltaTime, so the camera
        /// keeps moving while the game time scale is changed or zero.
        /// </summary>
        public bool mIngoreTimeScale = false;
        public float Reset_CameraSmoothTime;
        /// <summary>
        /// -1 means no preset is armed; PreResetCameraSetup stores a real zoom here and
        /// EndResetCameraSetup puts -1 back. A preset zoom of exactly -1 therefore counts as
        /// unarmed.
        /// </summary>
        private float Reset_zoom = -1f;
        private float Reset_smooth_Zoom = -1f;
        private float Reset_pitch = -1f;
        private float Reset_smooth_Pitch = -1f;
        private float Reset_yaw = -1f;
        private Vector3 Reset_lookAtOffset = Vector3.zero;
        public bool UseMainCameraPos { get; set; }
        /// <summary>
        /// Sine and cosine of the preset yaw, negated and converted to radians; the defaults 0 and
        /// 1 correspond to a yaw of zero.
        /// </summary>
        public float mSinYaw;
        public float mCosYaw = 1f;

        /// <summary>
        /// Must run before Update, ActiveCtrl or the effect methods, all of which use the
        /// controller table or the camera set up here. Always returns true.
        /// </summary>
        public bool Init()
        {
            UseMainCameraPos = false;
            m_Touch = new TouchBehaviour();

            m_CtrlMap = new Dictionary<ECameraControlType, CameraController>();
            for (int i = 0; i < m_CreateCtrls.Length; ++i)
            {
                CameraController ctrl = m_CreateCtrls[i]();
                m_CtrlMap[ctrl.GetCtrlType()] = ctrl;
            }

            BindCamera();
            // Runs after BindCamera because CameraGameObject is null until the camera has been
            // found.
            Singleton<CameraManager>.GetSingleton().CameraGameObject.AddComponent<ShowFps>();
            return true;
        }

        public void UnInit()
        {
        }

        /// <summary>
        /// Copies a scene camera's clear settings, clip planes and bloom onto the persistent
        /// camera, then destroys the scene copy. Does nothing if no object named "Main Camera"
        /// exists.
        /// </summary>
        public void DestroyUnusedCamera()
        {
            // BindCamera renamed the persistent camera, so this lookup finds only a camera that
            // arrived with a later scene.
            GameObject sceneCamera = GameObject.Find("Main Camera");
            if (sceneCamera != null)
            {
                if (UseMainCameraPos)
                {
                    m_CameraObj.transform.position = sceneCamera.transform.position;
                    m_CameraObj.transform.rotation = sceneCamera.transform.rotation;
                }

                m_Camera.backgroundColor = sceneCamera.GetComponent<Camera>().backgroundColor;
                m_Camera.farClipPlane = sceneCamera.GetComponent<Camera>().farClipPlane;
                m_Camera.nearClipPlane = sceneCamera.GetComponent<Camera>().nearClipPlane;
                // The near clip plane never goes below 0.3; a scene value of 0.1 becomes 0.3.
                if (m_Camera.nearClipPlane < 0.3f)
                    m_Camera.nearClipPlane = 0.3f;
                m_Camera.clearFlags = sceneCamera.GetComponent<Camera>().clearFlags;

                BloomEffect srcBloom = sceneCamera.GetComponent<BloomEffect>();
                BloomEffect dstBloom = m_Camera.gameObject.GetComponent<BloomEffect>();
                // The old bloom is removed immediately rather than at frame end, so only the
                // freshly added copy remains on the camera.
                if (dstBloom != null)
                {
                    Object.DestroyImmediate(dstBloom);
                }

                if (srcBloom != null)
                {
                    dstBloom = m_Camera.gameObject.AddComponent<BloomEffect>();
                    dstBloom.threshold = srcBloom.threshold;
                    dstBloom.intensity = srcBloom.intensity;
                    dstBloom.blurSize = srcBloom.blurSize;
                    // Bloom is enabled only if the scene enabled it and the global setting allows
                    // it, while the scene-level flag records the scene's own choice.
                    dstBloom.enabled = srcBloom.enabled && Singleton<SceneEffectManager>.GetSingleton().mEnableBloomEffect;
                    Singleton<SceneEffectManager>.GetSingleton().mCurSceneHasBloomEffect = srcBloom.enabled;
                }

                // Unity defers GameObject.Destroy until the end of the current frame.
                GameObject.Destroy(sceneCamera);
            }
        }

        /// <summary>
        /// Adopts the scene object named "Main Camera"; once a camera is bound, later calls return
        /// immediately. Throws if no such object exists.
        /// </summary>
        public void BindCamera()
        {
            if (m_CameraObj != null)
                return;

            m_CameraObj = GameObject.Find("Main Camera");
            // After the rename, DestroyUnusedCamera's lookup by "Main Camera" no longer matches
            // this camera.
            m_CameraObj.name = "Global Camera";
            m_Camera = m_CameraObj.GetComponent<Camera>();
            m_CameraTransform = m_CameraObj.transform;

            if (Application.isPlaying)
            {
                // Survives scene loads; DestroyUnusedCamera then copies each new scene camera's
                // settings onto it.
                Object.DontDestroyOnLoad(m_CameraObj);
            }

            // The node starts from the GlobalSetup camera values, the same defaults
            // ResetCameraSetup applies before its region overrides.
            m_CameraDummy = m_CameraObj.AddComponent<CameraDummyNode>();
            m_CameraDummy.m_Zoom = Singleton<GlobalSetup>.GetSingleton().camera_Zoom;
            m_CameraDummy.m_MultiSmooth_Zoom = Singleton<GlobalSetup>.GetSingleton().camera_smooth_Zoom;
            m_CameraDummy.m_Pitch = Singleton<GlobalSetup>.GetSingleton().camera_Pitch;
            m_CameraDummy.m_MultiSmooth_Pitch = Singleton<GlobalSetup>.GetSingleton().mul_smooth_Pitch;
            m_CameraDummy.m_Yaw = Singleton<GlobalSetup>.GetSingleton().camera_Yaw;
            m_CameraDummy.m_LookAtOffset = new Vector3(0f, 0f, Singleton<GlobalSetup>.GetSingleton().camera_LookAtOffset);
            m_CameraDummy.m_CameraSmoothTime = 5.0f;

            m_ShakeDummy = m_CameraObj.AddComponent<CameraShakeNode>();
            m_ZoomDummy = m_CameraObj.AddComponent<CameraZoomNode>();

            m_scaleCtrl = m_CameraObj.AddComponent<CameraScaleController>();

            // Registered with ScreenAdapterSystem only when SystemOptimizationManager.mUseRT is
            // false.
            if(!SystemOptimizationManager.mUseRT)
            {
                ScreenAdapterSystem.RegisterCamera(m_CameraObj.GetComponent<Camera>());
            }
        }

        /// <summary>
        /// Sets the zoom on the node, creating the node if it is missing, but notifies no listener;
        /// callers such as SetPhotoCamera invoke OnCameraNodeUpdate themselves.
        /// </summary>
        public void ModifyCameraZoom(float zoom)
        {
            m_CameraDummy = m_CameraObj.GetComponent<CameraDummyNode>();
            if (m_CameraDummy == null)
            {
                m_CameraDummy = m_CameraObj.AddComponent<CameraDummyNode>();
            }
            m_CameraDummy.m_Zoom = zoom;
        }

        public void ModifyCameraPitch(float pitch)
        {
            m_CameraDummy = m_CameraObj.GetComponent<CameraDummyNode>();
            if (m_CameraDummy == null)
            {
                m_CameraDummy = m_CameraObj.AddComponent<CameraDummyNode>();
            }
            m_CameraDummy.m_Pitch = pitch;
        }

        /// <summary>
        /// Rebuilds the view parameters and sends them to listeners. An armed preset takes
        /// precedence over the region rules; the scale controller is switched off first and
        /// switched back on only for ERT_MainCity.
        /// </summary>
        public void ResetCameraSetup()
        {
            if (OnCameraNodeUpdate == null)
            {
                return;
            }

            m_scaleCtrl.Enable = false;
            if (Reset_zoom != -1f)
            {
                SpecialResetCameraSetup();
                return;
            }
            
            m_CameraDummy = m_CameraObj.GetComponent<CameraDummyNode>();
            if (m_CameraDummy == null)
            {
                m_CameraDummy = m_CameraObj.AddComponent<CameraDummyNode>();
            }

            // The region comes from PlayState.regionResId at call time, so this must run after
            // that id has been set for the new region.
            PublicEnum.ERegionType rgt = Region.getRegionType(PlayState.regionResId);
            m_CameraDummy.m_Zoom = Singleton<GlobalSetup>.GetSingleton().camera_Zoom;
            m_CameraDummy.m_MultiSmooth_Zoom = Singleton<GlobalSetup>.GetSingleton().camera_smooth_Zoom;
            m_CameraDummy.m_Pitch = Singleton<GlobalSetup>.GetSingleton().camera_Pitch;
            m_CameraDummy.m_MultiSmooth_Pitch = Singleton<GlobalSetup>.GetSingleton().mul_smooth_Pitch;
            m_CameraDummy.m_Yaw = Singleton<GlobalSetup>.GetSingleton().camera_Yaw;
            m_CameraDummy.m_LookAtOffset = new Vector3(0f, 0f, Singleton<GlobalSetup>.GetSingleton().camera_LookAtOffset);
            m_CameraDummy.m_CameraSmoothTime = 5.0f;
            // Each region case overwrites only some fields on top of the GlobalSetup values above.
            // For ERT_PAOKU the node ends with zoom 6, pitch 14, yaw 0 and offset (0, 2, 0), while
            // both MultiSmooth values and the smooth time of 5 stay as just set.
            switch (rgt)
            {
                case PublicEnum.ERegionType.ERT_MainCity://主城
                {
                    // This case keeps the GlobalSetup values and hands zoom control to the scale
                    // controller.
                    m_scaleCtrl.Init();
                    m_scaleCtrl.Enable = true;
                    break;
                }
                case PublicEnum.ERegionType.ERT_PAOKU://跑酷
                {
                    m_CameraDummy.m_Zoom = 6f;
                    m_CameraDummy.m_Pitch = 14f;
                    m_CameraDummy.m_Yaw = 0;
                    m_CameraDummy.m_LookAtOffset = new Vector3(0f, 2f, 0f);
                    break;
                }
                case PublicEnum.ERegionType.ERT_DAZHUANG://大庄
                {
                    m_CameraDummy.m_Zoom = 5f;
                    m_CameraDummy.m_Pitch = 15f;
                    m_CameraDummy.m_Yaw = 0f;
                    m_CameraDummy.m_LookAtOffset = new Vector3(0f, 3f, -4f);
                    break;
                }
                // Here the look-at offset keeps its GlobalSetup value.
                case PublicEnum.ERegionType.ETR_DuoQi://夺旗
                {
                    m_CameraDummy.m_Zoom = 19f;
                    m_CameraDummy.m_Pitch = 50f;
                    m_CameraDummy.m_Yaw = 0f;
                    break;
                }
                // Only zoom and pitch change; yaw and look-at offset keep their GlobalSetup
                // values.
                case PublicEnum.ERegionType.ERT_ZHAOCHA://找茶
                {
                    m_CameraDummy.m_Zoom = 12f;
                    m_CameraDummy.m_Pitch = 50;
                    break;
                }
                // Reassigns the same GlobalSetup values already set above, so other regions
                // receive them unchanged.
                default:
                    m_CameraDummy.m_Zoom = Singleton<GlobalSetup>.GetSingleton().camera_Zoom;
                    m_CameraDummy.m_MultiSmooth_Zoom = Singleton<GlobalSetup>.GetSingleton().camera_smooth_Zoom;
                    m_CameraDummy.m_Pitch = Singleton<GlobalSetup>.GetSingleton().camera_Pitch;
                    m_CameraDummy.m_MultiSmooth_Pitch = Singleton<GlobalSetup>.GetSingleton().mul_smooth_Pitch;
                    m_CameraDummy.m_Yaw = Singleton<GlobalSetup>.GetSingleton().camera_Yaw;
                    m_CameraDummy.m_LookAtOffset = new Vector3(0f, 0f, Singleton<GlobalSetup>.GetSingleton().camera_LookAtOffset);

                    break;
            }
            OnCameraNodeUpdate(m_CameraDummy);
        }

        /// <summary>
        /// Arms a preset that every following ResetCameraSetup applies in place of the region
        /// rules, until EndResetCameraSetup is called, and precomputes the yaw rotation terms.
        /// </summary>
        public void PreResetCameraSetup(float zoom, float smooth_Zoom, float pitch, float smooth_Pitch, float yaw, Vector3 lookAtOffset, float time)
        {
            Reset_zoom = zoom;
            Reset_smooth_Zoom = smooth_Zoom;
            Reset_pitch = pitch;
            Reset_smooth_Pitch = smooth_Pitch;
            Reset_yaw = yaw;
            Reset_lookAtOffset = lookAtOffset;
            Reset_CameraSmoothTime = time;

            // 0.01745 converts degrees to radians; for a yaw of 90 the angle is about -1.5705,
            // giving mSinYaw ≈ -1 and mCosYaw ≈ 0.
            mSinYaw = Mathf.Sin(-yaw * 0.01745f);
            mCosYaw = Mathf.Cos(-yaw * 0.01745f);
        }
        /// <summary>
        /// Disarms the preset by restoring the -1 sentinel; the other stored values remain but are
        /// ignored until the next PreResetCameraSetup.
        /// </summary>
        public void EndResetCameraSetup()
        {
            Reset_zoom = -1f;
            mSinYaw = 0f;
            mCosYaw = 1f;
        }

        /// <summary>
        /// Writes the stored preset values onto the node. ResetCameraSetup reaches this only after
        /// its listener check; a direct call needs a listener on OnCameraNodeUpdate.
        /// </summary>
        public void SpecialResetCameraSetup()
        {
            m_CameraDummy = m_CameraObj.GetComponent<CameraDummyNode>();
            if (m_CameraDummy == null)
            {
                m_CameraDummy = m_CameraObj.AddComponent<CameraDummyNode>();
            }

            m_CameraDummy.m_Zoom = Reset_zoom;
            m_CameraDummy.m_MultiSmooth_Zoom = Reset_smooth_Zoom;
            m_CameraDummy.m_Pitch = Reset_pitch;
            m_CameraDummy.m_MultiSmooth_Pitch = Reset_smooth_Pitch;
            m_CameraDummy.m_Yaw = Reset_yaw;
            m_CameraDummy.m_LookAtOffset = Reset_lookAtOffset;
            m_CameraDummy.m_CameraSmoothTime = Reset_CameraSmoothTime;
            OnCameraNodeUpdate(m_CameraDummy);
        }

        /// <summary>
        /// Acts only while the current controller is a CameraSmoothTrackCtrl: it switches that
        /// controller to photo mode with a target offset one unit up, zoom 8 and pitch 18, then
        /// notifies listeners.
        /// </summary>
        public void SetPhotoCamera()
        {
            var ctrl = m_Controller as CameraSmoothTrackCtrl;

            if(ctrl != null)
            {
                ctrl.mPhotoCamera = true;
                ctrl.mTargetOffset = new Vector3(0f, 1f, 0f);                

                ModifyCameraZoom(8f);
                ModifyCameraPitch(18f);

                OnCameraNodeUpdate(m_CameraDummy);
            }
        }

        /// <summary>
        /// Binds the given object without the already-bound check of the parameterless overload.
        /// Only zoom, pitch, multi-smooth pitch and yaw come from GlobalSetup, so the other node
        /// fields keep their CameraDummyNode defaults, and no scale controller is added.
        /// </summary>
        public void BindCamera(GameObject cameraObject)
        {
            m_CameraObj = cameraObject;
            m_Camera = m_CameraObj.GetComponent<Camera>();
            m_CameraTransform = m_CameraObj.transform;

            if (Application.isPlaying)
            {
                Object.DontDestroyOnLoad(m_CameraObj);
            }

            m_CameraDummy = m_CameraObj.AddComponent<CameraDummyNode>();
            m_CameraDummy.m_Zoom = Singleton<GlobalSetup>.GetSingleton().camera_Zoom;
            m_CameraDummy.m_Pitch = Singleton<GlobalSetup>.GetSingleton().camera_Pitch;
            m_CameraDummy.m_MultiSmooth_Pitch = Singleton<GlobalSetup>.GetSingleton().mul_smooth_Pitch;
            m_CameraDummy.m_Yaw = Singleton<GlobalSetup>.GetSingleton().camera_Yaw;

            m_ShakeDummy = m_CameraObj.AddComponent<CameraShakeNode>();
            m_ZoomDummy = m_CameraObj.AddComponent<CameraZoomNode>();
            // Registered here unconditionally, unlike in BindCamera().
            ScreenAdapterSystem.RegisterCamera(m_CameraObj.GetComponent<Camera>());
        }

        /// <summary>
        /// Drops the current controller and both overlays, so Update runs nothing until ActiveCtrl
        /// is called again; m_scaleCtrl must exist. Has the same effect as UnActiveCtrl.
        /// </summary>
        public void ClearAllEffect()
        {
            m_Controller = null;
            m_ZoomInCtrl = null;
            m_ShakeEffectCtrl = null;

            m_scaleCtrl.Enable = false;
        }

        /// <summary>
        /// Switches to the shared instance for the type without calling Init, so the caller must
        /// initialise it, and state from an earlier activation carries over. Throws
        /// KeyNotFoundException for a type that has no factory.
        /// </summary>
        public CameraController ActiveCtrl(ECameraControlType type)
        {
            m_Controller = m_CtrlMap[type];
            return m_Controller;
        }

        public void UnActiveCtrl()
        {
            m_Controller = null;
            m_ZoomInCtrl = null;
            m_ShakeEffectCtrl = null;

            m_scaleCtrl.Enable = false;
        }

        /// <summary>
        /// Starts a zoom-in toward the current tracking target; it is ignored unless a smooth or
        /// multi-smooth track controller is current and the node exists.
        /// </summary>
        public void ZoomInEffect()
        {           
            // && binds tighter than ||, so this returns when neither tracking type is current, or
            // when the node is missing.
            if (m_Controller as CameraSmoothTrackCtrl == null
                && m_Controller as CameraMultiSmoothTrackCtrl == null 
                || null == m_CameraDummy)
                return;

            // While this is set, Update runs it in place of m_Controller until it reports
            // finished.
            m_ZoomInCtrl = m_CtrlMap[ECameraControlType.ECCT_ZOOMIN] as CameraZoomInCtrl;
            var smoothCtrl = m_Controller as CameraSmoothTrackCtrl;
            if (smoothCtrl != null)
            {
                m_ZoomInCtrl.Init(this, smoothCtrl.Target, m_CameraDummy, m_ZoomDummy);                
                return;
            }

            var multiSmoothCtrl = m_Controller as CameraMultiSmoothTrackCtrl;
            if (multiSmoothCtrl != null)
            {
                // The multi-smooth controller supplies a look-at position rather than a transform;
                // the smooth case is checked first.
                m_ZoomInCtrl.Init(this, multiSmoothCtrl.CurLookatPos, m_CameraDummy, m_ZoomDummy);
            }
        }

        /// <summary>
        /// Starts a shake on one axis. The node fields are written before Init because Init reads
        /// the starting distance and shake count from them, and Type must be set before Init picks
        /// the axis. Calling this again restarts the same shared instance.
        /// </summary>
        public void ShakeEffect(EShakeType type, float shakeDistance, float decreasePercentage, float shakeSpeed, int numShake)
        {
            m_ShakeDummy.m_StartingShakeDistance = shakeDistance;
            m_ShakeDummy.m_DecreasePercentage = decreasePercentage;
            m_ShakeDummy.m_ShakeSpeed = shakeSpeed;
            m_ShakeDummy.m_NumberOfShakes = numShake;

            m_ShakeEffectCtrl = m_CtrlMap[ECameraControlType.ECCT_SHAKE] as CameraShakeCtrl;
            m_ShakeEffectCtrl.Type = type;
            m_ShakeEffectCtrl.Init(this, null);
        }

        /// <summary>
        /// Both stop methods only clear the slot; the camera is not moved back.
        /// </summary>
        public void StopShark()
        {
            m_ShakeEffectCtrl = null;
        }

        public void StopShake()
        {
            m_ShakeEffectCtrl = null;
        }
        
        /// <summary>
        /// Per-frame driver, and a no-op until a camera is bound. Touch input runs first, then
        /// either the zoom-in or the current controller, then the shake, so the shake offset lands
        /// on the position set earlier in the same frame.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (null == m_CameraObj)
                return;

            if (mIngoreTimeScale)
            {
                deltaTime = Time.unscaledDeltaTime;
            }

            m_Touch.Update(deltaTime);
            if (m_ZoomInCtrl != null)
            {
                m_ZoomInCtrl.Update(deltaTime);
                // A finished zoom-in is dropped after its last update, and m_Controller resumes on
                // the following frame.
                if (m_ZoomInCtrl.IsFinished())
                {
                    m_ZoomInCtrl = null;
                }
            }
            else
            {
                if (m_Controller != null)
                    m_Controller.Update(deltaTime);
            }

            if (m_ShakeEffectCtrl != null)
            {
                // Finished is checked before updating, so a shake that ended last frame makes no
                // further move.
                if (m_ShakeEffectCtrl.IsFinished())
                {
                    m_ShakeEffectCtrl = null;
                }
                else
                {
                    m_ShakeEffectCtrl.Update(deltaTime);
                }
            }
        }

        public void ReceiveTouchEvent(bool receive)
        {
            if (m_Touch != null)
            {
                m_Touch.CanTouch = receive;
            }
        }

        /// <summary>
        /// Half a degree of yaw per unit of horizontal movement, with no bound: dx 10 adds 5.
        /// </summary>
        void OnDelegateHorizontalMove(float dx)
        {
            m_CameraDummy.m_Yaw += dx * 0.5f;
            if (OnCameraNodeUpdate != null)
                OnCameraNodeUpdate(m_CameraDummy);
        }

        void OnDelegateVerticalMove(float dy)
        {
            // A pitch of 85 with dy 20 gives 95, which is clamped to 89, so the camera never
            // points straight up or down.
            float pitch = m_CameraDummy.m_Pitch + dy * 0.5f;
            m_CameraDummy.m_Pitch = Mathf.Clamp(pitch, -89, 89);
            if (OnCameraNodeUpdate != null)
                OnCameraNodeUpdate(m_CameraDummy);
        }

        void OnDelegateZoomMove(float offset)
        {
            // An offset of 10 adds 1 to the zoom, which is kept between 0 and 100.
            float zoom = m_CameraDummy.m_Zoom + offset * 0.1f;
            m_CameraDummy.m_Zoom = Mathf.Clamp(zoom, 0f, 100.0f);
            if (OnCameraNodeUpdate != null)
                OnCameraNodeUpdate(m_CameraDummy);
        }
    }

    /// <summary>
    /// Moves the camera transform's local position along one axis in a sine wave, shrinking the
    /// amplitude after each full cycle until the shake count runs out or the amplitude falls below
    /// FLT_EPSILON.
    /// </summary>
    public class CameraShakeCtrl : CameraController
    {
        /// <summary>
        /// Time.time at the start of the current cycle.
        /// </summary>
        private float m_HitTime;
        private float m_OriginalPosition;
        private float m_ShakeDistance;
        private int m_Shake;
        private CameraManager mCameraManager;
        private EShakeType m_Type;
        public EShakeType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public override ECameraControlType GetCtrlType()
        {
            return ECameraControlType.ECCT_SHAKE;
        }

        public override Vector3 CurLookatPos{get { return Vector3.one; } }
        public override Vector3 CurOffset { get { return Vector3.one; } }
        public override Transform Target { get { return null; } }

        public override bool Enable
        {
            get
            {
                return mEnable;
            }
            set
            {
                mEnable = value;
            }
        }

        /// <summary>
        /// With the node defaults (distance 0.8, factor 0.5, 10 shakes) the count reaches zero
        /// first: after ten cycles the distance is about 0.00078, still above 0.0001.
        /// </summary>
        public override bool IsFinished()
        {
            return m_Shake <= 0 || m_ShakeDistance < CameraManager.FLT_EPSILON;
        }

        /// <summary>
        /// The target is ignored; this resets the cycle clock, amplitude and count from the
        /// manager's shake node.
        /// </summary>
        public override void Init(CameraManager mgr, Transform target)
        {
            mCameraManager = mgr;
            m_HitTime = Time.time;
            m_ShakeDistance = mCameraManager.ShakeDummy.m_StartingShakeDistance;
            m_Shake = mCameraManager.ShakeDummy.m_NumberOfShakes;

            // For a type other than these three, no axis is recorded and Update moves nothing.
            switch(m_Type)
            {
                case EShakeType.EST_HORIZONTAL:
                    m_OriginalPosition = mCameraManager.CameraTransform.localPosition.x;
                    break;
                case EShakeType.EST_VERTICAL:
                    m_OriginalPosition = mCameraManager.CameraTransform.localPosition.y;
                    break;
                case EShakeType.EST_ROOM:
                    m_OriginalPosition = mCameraManager.CameraTransform.localPosition.z;
                    break;
            }
        }

        public override void Init(CameraManager mgr, Transform target, Vector3 curPos, Vector3 curOffset)
        {

        }

        public override void Refresh() { }
        public override void OnDelegateCameraNodeUpdate(CameraDummyNode node) { }

        /// <summary>
        /// Enable gates only this method; IsFinished still reports normally while the controller is
        /// disabled.
        /// </summary>
        public override void Update(float fTick)
        {
            if (!mEnable)
                return;

            // Uses Time.time rather than fTick, so the phase follows scaled game time even when
            // the manager ignores the time scale. At speed 50 one cycle lasts 2π/50, about 0.126
            // seconds.
            float angle = (Time.time - m_HitTime) * mCameraManager.ShakeDummy.m_ShakeSpeed;
            switch (m_Type)
            {
                case EShakeType.EST_HORIZONTAL:
                    // The sine term is added to the current local position each frame, not to a
                    // stored base position.
                    mCameraManager.CameraTransform.localPosition = new Vector3(mCameraManager.CameraTransform.localPosition.x + Mathf.Sin(angle) * m_ShakeDistance,
                        mCameraManager.CameraTransform.localPosition.y, mCameraManager.CameraTransform.localPosition.z);
                    break;
                case EShakeType.EST_VERTICAL:
                    mCameraManager.CameraTransform.localPosition = new Vector3(mCameraManager.CameraTransform.localPosition.x, mCameraManager.CameraTransform.localPosition.y + Mathf.Sin(angle) * m_ShakeDistance,
                        mCameraManager.CameraTransform.localPosition.z);
                    break;
                case EShakeType.EST_ROOM:
                    mCameraManager.CameraTransform.localPosition = new Vector3(mCameraManager.CameraTransform.localPosition.x, mCameraManager.CameraTransform.localPosition.y, 
                        mCameraManager.CameraTransform.localPosition.z + Mathf.Sin(angle) * m_ShakeDistance);
                    break;
            }
            // A cycle completes once the phase passes 2π: the clock restarts, the amplitude is
            // scaled by the decrease factor and one shake is counted off.
            if (angle > 2 * Mathf.PI)
            {
                m_HitTime = Time.time;
                m_ShakeDistance *= mCameraManager.ShakeDummy.m_DecreasePercentage;
                m_Shake--;
            }
        }
    }

    /// <summary>
    /// Shake parameters read by CameraShakeCtrl; ShakeEffect overwrites all four fields before
    /// starting a shake.
    /// </summary>
    public class CameraShakeNode:MonoBehaviour
    {
        public float m_StartingShakeDistance = 0.8f;
        public float m_DecreasePercentage = 0.5f;
        public float m_ShakeSpeed = 50.0f;
        public int m_NumberOfShakes = 10;
    }

}
