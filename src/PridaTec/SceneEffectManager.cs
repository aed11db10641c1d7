/*
 * Runs the game's scene-wide visual and time effects from one singleton: gray and death screen
 * effects, background blur, outlines, bloom, after-image shadow models, tint fades, weather,
 * skyboxes, timed light and fog changes, and slow motion. Init must run first, because it creates
 * the lists, loads the materials and registers the event receiver. OnEvent then turns gray, death,
 * effect-created, model-destroyed and scene-exit events into calls on these methods, and UnInit
 * undoes the setup. Gray and slow-time requests come either scene-wide or per excepted object, and
 * each effect stays on while any request remains. Slow-time calls only queue a scale, which
 * LateUpdate writes to Unity's Time; Update advances fades and timers, and the adjusted methods
 * hand excepted objects real-time step lengths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// All state lives on one instance reached through
    /// Singleton&lt;SceneEffectManager&gt;.GetSingleton(), and several methods call back into that
    /// same instance, so it acts as one global.
    /// </summary>
    public class SceneEffectManager : Singleton<SceneEffectManager>
    {
        /// <summary>
        /// Created in Init with OnEvent as its handler; UnInit unregisters through it, so UnInit
        /// only works after Init.
        /// </summary>
        private EventReceiver eventReceiver;
        /// <summary>
        /// True while the gray camera effect is on; OnEvent and Update read it to decide whether
        /// new effects and head infos are moved out of the gray.
        /// </summary>
        private bool grayEffectEnable;
        /// <summary>
        /// One entry per object kept out of the gray; the list is created in Init and stays null
        /// until then.
        /// </summary>
        private List<GrayEffectExceptObj> grayEffectExceptObjs;
        /// <summary>
        /// Set by a gray request that names no object; the effect is switched off only when this is
        /// false and the except list is empty.
        /// </summary>
        private bool sceneGrayEffect;
        public Material grayMaterial;
        /// <summary>
        /// Head infos moved to the EffectRole layer while gray is on and returned to NGUI_3D when
        /// it ends; the list is cleared on scene exit.
        /// </summary>
        private List<PreHeadInfo> grayEffectExceptHeadInfo = new List<PreHeadInfo>();
        /// <summary>
        /// Marks that the head infos have already been moved for the current gray period, so Update
        /// moves them once rather than every frame.
        /// </summary>
        private bool setHeadInfoGrayEffectExcept;

        public Material bloomMaterial;
        /// <summary>
        /// Enabled state of the camera's BloomEffect saved by OpenCurSceneBloomEffect and put back
        /// by RestoreCurSceneBloomEffect.
        /// </summary>
        private bool oldCurSceneBloomEffect = true;
        /// <summary>
        /// True between a successful OpenCurSceneBloomEffect and the matching restore; the restore
        /// does nothing while it is false.
        /// </summary>
        private bool setCurSceneBloomEffect;
        /// <summary>
        /// EnableBloomEffect turns bloom on only when both this scene flag and mEnableBloomEffect
        /// are true.
        /// </summary>
        public bool mCurSceneHasBloomEffect;
        public bool mEnableBloomEffect = true;

        //death shader material
        public Material deathShaderMaterial;

        //背景虚化材质
        private Material MobileBlurMaterial;
        private Material MobileBlurMaterialGray;
        /// <summary>
        /// Returns the gray blur variant when either the local GrayBackGroundEffect flag or
        /// GreyBackScreenControl.GrayEffect is set. The setter replaces only the normal variant and
        /// leaves the gray one that Init loaded.
        /// </summary>
        public Material MobileBlurMat
        {
            get
            {
                if (GrayBackGroundEffect || GreyBackScreenControl.GrayEffect)
                {
                    return MobileBlurMaterialGray;
                }
                return MobileBlurMaterial;
            }
            set
            {
                MobileBlurMaterial = value;
            }
        }
        /// <summary>
        /// Cleared each time EnableBackGroundEffect captures a new blurred frame.
        /// </summary>
        public bool GrayBackGroundEffect = false;

        /// <summary>
        /// Static switch checked first by EnableGrayEffect; while it is false, scene-wide and
        /// per-object gray requests are both ignored.
        /// </summary>
        public static bool mEnableBlankAndTimeControl = true;

        //timeControl
        private float systemFixedDeltaTime;
        /// <summary>
        /// True while any slow-time source is active: an excepted object, scene control or pause.
        /// The adjusted step methods and Update change lengths only while it is set.
        /// </summary>
        private bool timeEffectEnable;
        public bool TimeEffectEnable
        {
            get { return timeEffectEnable; }
        }
        /// <summary>
        /// Objects timed on their own under slow time; the TimeScale of each entry takes part in
        /// the minimum computed by getLowestTime.
        /// </summary>
        private List<TimeEffectExceptObj> timeEffectExceptObjs;
        /// <summary>
        /// Update advances their particle systems every frame, and their animators by the
        /// real-minus-scaled delta while per-object slow time runs.
        /// </summary>
        private List<TimeIgnoreFxEffect> timeIgnoreFxEffects;//t_dt时不受影响的FXModel特效
        /// <summary>
        /// Scratch list reused by CheckAnyGameObjectDead to collect dead entries before removing
        /// them, and cleared after each pass.
        /// </summary>
        private List<GameObject> deadExceptObjs;
        /// <summary>
        /// Pending scale written by TimeScale and copied to Time.timeScale in LateUpdate; -1 means
        /// nothing has been requested yet.
        /// </summary>
        private float _timeScale = -1.0f;
        /// <summary>
        /// Set from a TimeScale call until LateUpdate applies it; while set, both
        /// adjustedFixedDeltaTime overloads return their input unchanged.
        /// </summary>
        private bool _realSetTimeScale = false;
        /// <summary>
        /// Cleared when a new scale is applied and set again by canGetFixedTime through a delayed
        /// GameManager Invoke, so fixed-step adjustment pauses briefly after each change.
        /// </summary>
        private bool _canGetFixeTime = true;
        /// <summary>
        /// Scene-wide slow time. While it is true the whole world runs on scaled time,
        /// fixedDeltaTime is scaled too, and every per-object adjustment is skipped.
        /// </summary>
        private bool sceneTimeControl;
        /// <summary>
        /// Scale from the last scene-wide request; it joins the minimum in getLowestTime only while
        /// sceneTimeControl is set.
        /// </summary>
        private float sceneTimeScale = 1.0f;
        /// <summary>
        /// Set by TimePause. While it is on, pauseTimeScale joins the minimum and keeps time slowed
        /// after other sources end.
        /// </summary>
        private bool enablePauseTime = false;
        private float pauseTimeScale = 1.0f;

        //death
        private Material deathMaterial;
        /// <summary>
        /// DeathEffect does nothing while this material is null.
        /// </summary>
        public Material DeathMaterial
        {
            get
            {
                return deathMaterial;
            }
            set
            {
                deathMaterial = value;
            }
        }
        /// <summary>
        /// Objects running a per-object death effect; Update advances each one, and each is
        /// restored when removed.
        /// </summary>
        private List<DeathEffctObj> deathObjs;
        /// <summary>
        /// Tint fades keyed by object, so one object has at most one fade; an entry leaves when the
        /// model-destroyed event names its object.
        /// </summary>
        private Dictionary<GameObject, TintColorObj> tintObjs;
        public Material mShadowMaterial = null;
        /// <summary>
        /// After-image models that are fading out. Update moves finished ones to mShadowDeads and
        /// frees them after the loop, so neither list changes while it is being walked.
        /// </summary>
        private List<ShadowObj> mShadows = new List<ShadowObj>();
        private List<ShadowObj> mShadowDeads = new List<ShadowObj>();

        //shader material
        public Material mBossRimMaterial = null;
        /// <summary>
        /// Rim settings for one boss key. The only constructor overwrites every field, so the field
        /// initializers never take effect.
        /// </summary>
        public class BossRimParam
        {
            public Color mColor = new Color(1, 1, 0.18f, 0.5f);
            public float mRimMin = 1.33f;
            public float mRimMax = 2.93f;
            public float mRimClip = 1.89f;
            public float mRimTime = 1.15f;
            public BossRimParam(Color color, float rimMin, float rimMax, float rimClip, float rimTime)
            {
                mColor = color;
                mRimMin = rimMin;
                mRimMax = rimMax;
                mRimClip = rimClip;
                mRimTime = rimTime;
            }
        }
        //all Boss
        public Dictionary<int, BossRimParam> mRimParams = new Dictionary<int, BossRimParam>();

        //edge dection
        public Material mBlurMaterial = null;
        public Material mCreaseApplyMaterial = null;
        public Material mConverWhiteMaterial = null;
        /// <summary>
        /// Wrappers for the objects currently outlined by EnableEdgeEffect; they are disposed and
        /// the list is cleared before each new set.
        /// </summary>
        private List<EdgeObj> mEdgeEffectObjects = new List<EdgeObj>();

        /// <summary>
        /// Unregisters the five events Init registered. It then clears every gray, time and death
        /// request through the Close methods, which also queues a time scale of 1. It must follow
        /// Init, because the receiver and lists are created there.
        /// </summary>
        public void UnInit()
        {
            eventReceiver.UnregisterEvent(EEventName.EN_UNITY_EXIT_CURSCENE);
            eventReceiver.UnregisterEvent(EEventName.EN_GRAYEFFECT_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_DEATH_GRAYEFFECT_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_EFFECT_CREATED);
            eventReceiver.UnregisterEvent(EEventName.EN_FXDM1_GMODEL_DESTROY);

            CloseAllGrayEffect();
            CloseAllTimeControl();
            CloseAllDeathEffect();
        }

        /// <summary>
        /// Registers events, creates the request lists, loads every effect material by name, resets
        /// Unity's time settings and fills the boss rim table. Any method that touches the lists or
        /// materials needs this call first.
        /// </summary>
        public void Init()
        {
            eventReceiver = new EventReceiver(OnEvent);
            eventReceiver.RegisterEvent(EEventName.EN_GRAYEFFECT_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_DEATH_GRAYEFFECT_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_EFFECT_CREATED);
            eventReceiver.RegisterEvent(EEventName.EN_FXDM1_GMODEL_DESTROY);
            eventReceiver.RegisterEvent(EEventName.EN_UNITY_EXIT_CURSCENE);

            grayEffectExceptObjs = new List<GrayEffectExceptObj>();
            // Each material is loaded synchronously from the Resources path; the as cast yields
            // null when the asset is missing or is not a Material.
            grayMaterial = ResourceManager.loadImmediate("MinJiangEffect", typeof(Material),
                                                         ResourceType.ASSET,
                                                         "Resources", AssetBundleFileExistLevel.Level1).Asset as Material;
            // Loaded only when nothing is assigned already, so a bloom material set beforehand is
            // kept.
            if (bloomMaterial == null)
            {
                bloomMaterial = ResourceManager.loadImmediate("MobileBloom", typeof(Material),
                                                              ResourceType.ASSET,
                                                              "Resources", AssetBundleFileExistLevel.Level1).Asset as Material;
            }
            deathShaderMaterial = ResourceManager.loadImmediate("GrayEffect", typeof(Material),
                                                                ResourceType.ASSET,
                                                                "Resources", AssetBundleFileExistLevel.Level1).Asset as Material;
            MobileBlurMaterial = ResourceManager.loadImmediate("MobileBlur", typeof(Material),
                                                               ResourceType.ASSET,
                                                               "Resources", AssetBundleFileExistLevel.Level1).Asset as Material;
            MobileBlurMaterialGray = ResourceManager.loadImmediate("MobileBlurBlack", typeof(Material),
                                                                   ResourceType.ASSET,
                                                                   "Resources", AssetBundleFileExistLevel.Level1).Asset as Material;

            timeEffectExceptObjs = new List<TimeEffectExceptObj>();
            timeIgnoreFxEffects = new List<TimeIgnoreFxEffect>();
            deadExceptObjs = new List<GameObject>();
            // 0.04 seconds is the base physics step. LateUpdate multiplies it by the scale under
            // scene-wide slow time and restores it otherwise; for example, a scale of 0.5 gives
            // 0.02.
            systemFixedDeltaTime = 0.04f;
            Time.fixedDeltaTime = systemFixedDeltaTime;
            Time.timeScale = 1.0f;

            deathMaterial = ResourceManager.loadImmediate("DeathMaterial", typeof(Material),
                                                          ResourceType.ASSET,
                                                          "Resources", AssetBundleFileExistLevel.Level1).Asset as Material;
            deathObjs = new List<DeathEffctObj>();
            tintObjs = new Dictionary<GameObject, TintColorObj>();
            mShadowMaterial = ResourceManager.loadImmediate("WJShadowMaterial", typeof(Material),
                                                          ResourceType.ASSET,
                                                          "Resources", AssetBundleFileExistLevel.Level1).Asset as Material;

            //shader mat
            mBossRimMaterial = ResourceManager.loadImmediate("MonsterBossRim", typeof(Material), ResourceType.ASSET
                , "Resources", AssetBundleFileExistLevel.Level1).Asset as Material;

            //edge
            mBlurMaterial = ResourceManager.loadImmediate("SeparableBlur", typeof(Material), ResourceType.ASSET
                , "Resources", AssetBundleFileExistLevel.Level1).Asset as Material;
            mCreaseApplyMaterial = ResourceManager.loadImmediate("CreaseApply", typeof(Material), ResourceType.ASSET
                , "Resources", AssetBundleFileExistLevel.Level1).Asset as Material;
            mConverWhiteMaterial = ResourceManager.loadImmediate("ConverWhite", typeof(Material), ResourceType.ASSET
                , "Resources", AssetBundleFileExistLevel.Level1).Asset as Material;

            // Adds the outline component once, disabled, so the edge methods find it later; this
            // is skipped when the camera manager has no camera yet.
            if (Singleton<CameraManager>.GetSingleton().Camera != null && Singleton<CameraManager>.GetSingleton().Camera.gameObject.GetComponent<EdgeEffect>() == null)
            {
                Singleton<CameraManager>.GetSingleton().Camera.gameObject.AddComponent<EdgeEffect>().enabled = false;
            }

            //define boss data
            if (mRimParams.Count == 0)
            {
                // The Count check above keeps a second Init from failing, because Dictionary.Add
                // throws on a repeated key. Keys 1 to 3 share one rim range with three colors, and
                // keys 4 to 6 repeat those colors with other ranges.
                mRimParams.Add(1, new BossRimParam(new Color(1f, 0.5176471f, 0f, 0.5f), 2f, 8f, 2.5f, 1.5f));
                mRimParams.Add(2, new BossRimParam(new Color(0f, 0.58431375f, 1f, 0.5f), 2f, 8f, 2.5f, 1.5f));
                mRimParams.Add(3, new BossRimParam(new Color(0.59607846f, 0.14117648f, 1f, 0.5f), 2f, 8f, 2.5f, 1.5f));

                mRimParams.Add(4, new BossRimParam(new Color(1f, 0.5176471f, 0f, 0.5f), 1f, 10f, 1.63f, 3f));
                mRimParams.Add(5, new BossRimParam(new Color(0f, 0.58431375f, 1f, 0.5f), 1f, 20f, 5f, 2f));
                mRimParams.Add(6, new BossRimParam(new Color(0.59607846f, 0.14117648f, 1f, 0.5f), 1f, 20f, 5f, 2f));
            }
        }
        //预加载特效
        public void PreLoadEffects()
        {
            // Builds a throwaway camera that sees only the PreLoad layer and keeps it inactive, so
            // Unity never renders it on its own. It then renders one frame by hand with GrayEffect
            // on and the death material on a preload object, so both are drawn once before
            // gameplay needs them. Both objects are destroyed at the end.
            GameObject goPreloadCamera = new GameObject("PreloadCamera", typeof(Camera));
            goPreloadCamera.GetComponent<Camera>().cullingMask = LayerMask.GetMask("PreLoad");
            goPreloadCamera.transform.position = new Vector3(0, 0, -3);
            goPreloadCamera.SetActive(false);

            GameObject preloadObject = null;
            Camera preloadCamera = goPreloadCamera.GetComponent<Camera>();
            if (preloadCamera != null)
            {
                GrayEffect effect = preloadCamera.GetComponent<GrayEffect>();
                if (effect == null)
                {
                    effect = preloadCamera.gameObject.AddComponent<GrayEffect>();
                }
                effect.enabled = true;

                preloadObject = MonoBehaviour.Instantiate(ResourceControl.ResourceManager.LoadPrefab("PreloadObject"));
                Renderer preloadRenderer = preloadObject.GetComponent<Renderer>();
                preloadRenderer.material = deathMaterial;

                // Render is called explicitly because the camera's object is inactive; the gray
                // component is disabled again right after.
                preloadCamera.Render();
                effect.enabled = false;
            }
            MonoBehaviour.Destroy(goPreloadCamera);
            MonoBehaviour.Destroy(preloadObject);
        }
        //灰度控制相关
        public void EnableGrayEffect(bool enable, GameObject exceptObject = null)
        {
            // Keeps the gray camera effect on while a scene-wide request or any excepted object
            // remains. For example, if the scene is turned on, then object A, then the scene is
            // turned off, A still holds the effect until EnableGrayEffect(false, A).
            if (!mEnableBlankAndTimeControl)
            {
                return;
            }
            // Nothing happens without a camera object. The GrayEffect component is added on first
            // use and reused after that.
            if (Singleton<CameraManager>.GetSingleton().CameraGameObject)
            {
                Camera cam = Singleton<CameraManager>.GetSingleton().Camera;
                GrayEffect effect = cam.gameObject.GetComponent<GrayEffect>();
                if (effect == null)
                {
                    effect = cam.gameObject.AddComponent<GrayEffect>(); //add gray effect
                }

                if (enable)
                {
                    grayEffectEnable = true;
                    effect.enabled = true;

                    if (exceptObject)
                    {
                        // A repeated request for the same object is ignored, so a single disable
                        // removes it.
                        if (!grayEffectExceptObjs.Exists(x => x.ExceptGameObj == exceptObject))
                        {
                            grayEffectExceptObjs.Add(new GrayEffectExceptObj(exceptObject));
                        }
                    }
                    else
                    {
                        sceneGrayEffect = true;
                    }
                }
                else
                {
                    if (exceptObject == null)
                    {
                        sceneGrayEffect = false;
                    }
                    if (grayEffectExceptObjs.Exists(x => x.ExceptGameObj == exceptObject))
                    {
                        GrayEffectExceptObj exceptObj = grayEffectExceptObjs.Find(x => x.ExceptGameObj == exceptObject);

                        exceptObj.clearAddons();
                        grayEffectExceptObjs.Remove(exceptObj);
                    }

                    if (grayEffectExceptObjs.Count == 0 && !sceneGrayEffect)
                    {
                        if (setHeadInfoGrayEffectExcept)
                        {
                            foreach (PreHeadInfo headInfo in grayEffectExceptHeadInfo)
                            {
                                // Head infos go back to the NGUI_3D layer, and those not flagged
                                // mHeadIconIsMy have their head icon hidden again, reversing what
                                // Update did when gray began.
                                headInfo.SetLayer(LayerMask.NameToLayer("NGUI_3D"));
                                if (!headInfo.mHeadIconIsMy)
                                {
                                    headInfo.SetHeadIconEnable(false);
                                }
                            }
                            setHeadInfoGrayEffectExcept = true;
                        }
                        grayEffectEnable = false;
                        effect.enabled = false;
                        // Cleared so that the next gray period moves the head infos again in
                        // Update.
                        setHeadInfoGrayEffectExcept = false;
                    }
                }
            }
        }
        //死亡相关
        public void EnableDeathEffect(bool enable)
        {
            // Switches the DeathEffect screen component on the current camera, adding it the first
            // time. This is separate from the per-object DeathEffect method and its deathObjs
            // list. Nothing happens without a camera object.
            if (Singleton<CameraManager>.GetSingleton().CameraGameObject)
            {
                Camera cam = Singleton<CameraManager>.GetSingleton().Camera;
                DeathEffect effect = cam.gameObject.GetComponent<DeathEffect>();
                if (effect == null)
                {
                    effect = cam.gameObject.AddComponent<DeathEffect>();
                }
                if (enable)
                {

                    effect.enabled = true;
                }
                else
                {
                    effect.enabled = false;
                }
            }
        }

        /// <summary>
        /// Adds the BackGroudEffect prefab under the 2D UI root once. EnableBackGroundEffect later
        /// finds its child by the path BackGroudEffect/BackGroudEffect, so the instance is renamed
        /// to match.
        /// </summary>
        public void InitBackGroudEffect()
        {
            if (!initBackGroundEffect)
            {
                GameObject goBackGroundEffect = ResourceManager.LoadPrefabCareLocal("BackGroudEffect");
                GameObject backGroudEffect = NGUITools.AddChild(Singleton<UIManager>.GetSingleton().UIRoot2D, goBackGroundEffect);
                backGroudEffect.name = "BackGroudEffect";
                initBackGroundEffect = true;
            }
        }

        /// <summary>
        /// Last requested background state. Calls with the same value return at once, which matters
        /// because LateUpdate calls EnableBackGroundEffect every frame.
        /// </summary>
        private bool mBackGoundEffectOpen = false;
        public void EnableBackGroundEffect(bool enable)
        {
            if (mBackGoundEffectOpen == enable)
            {
                return;
            }
            // The new state is stored before the support checks. When image effects or the blur
            // shader are unsupported, the request is still recorded, and the next call with the
            // same value returns at the first test.
            mBackGoundEffectOpen = enable;
            if (Singleton<CameraManager>.GetSingleton().CameraGameObject)
            {
                if (!SystemInfo.supportsImageEffects)
                {
                    return;
                }
                if (!MobileBlurMaterial.shader.isSupported || !Singleton<SceneEffectManager>.GetSingleton().MobileBlurMat)
                {
                    return;
                }
                Camera cam = Singleton<CameraManager>.GetSingleton().Camera;
                // Captures the 3D camera once and blurs the frame into a shared texture shown by a
                // UI texture. It then disables the camera so the frozen blurred frame replaces
                // live 3D rendering until the effect is closed.
                if (enable)
                {
                    //截屏->模糊->显示出来
                    int screenWidth = (int)(Singleton<SystemOptimizationManager>.GetSingleton().mSelectWidth * ScreenAdapterSystem.AdapterRect.width) / 2;
                    // The size is half the selected resolution scaled by the adapter rect; for
                    // example, 1280 × 1.0 gives 1280, and the integer division by 2 gives 640.
                    int screenHeight = (int)(Singleton<SystemOptimizationManager>.GetSingleton().mSelectHeight * ScreenAdapterSystem.AdapterRect.height) / 2;
                    // mBackGroundRT lives across calls and is reallocated only when the computed
                    // size changes.
                    if (BackGroundEffect.mBackGroundRT == null)
                    {
                        BackGroundEffect.mBackGroundRT = RenderTexture.GetTemporary(screenWidth, screenHeight, 32);
                    }
                    else
                    {
                        if (BackGroundEffect.mBackGroundRT.width != screenWidth || BackGroundEffect.mBackGroundRT.height != screenHeight)
                        {
                            RenderTexture.ReleaseTemporary(BackGroundEffect.mBackGroundRT);
                            BackGroundEffect.mBackGroundRT = RenderTexture.GetTemporary(screenWidth, screenHeight, 32);
                        }
                    }

                    // A temporary capture target that is released right after blurring.
                    RenderTexture rt = RenderTexture.GetTemporary(screenWidth, screenHeight, 32);
                    // The camera's rect and target texture are saved and restored around the
                    // manual render, so its normal output setup is unchanged.
                    Rect camRect = cam.rect;
                    RenderTexture camRT = cam.targetTexture;
                    cam.rect = new Rect(0, 0, 1, 1);//这一步是为了防止rect.width小于1导致黑边
                    cam.targetTexture = rt;
                    cam.Render();
                    cam.rect = camRect;
                    cam.targetTexture = camRT;

                    BackGroundEffect.BlurTexture(rt, BackGroundEffect.mBackGroundRT);
                    RenderTexture.ReleaseTemporary(rt);

                    // Live rendering stops here; the SmoothController is switched off too and is
                    // re-enabled when the effect closes.
                    Singleton<CameraManager>.GetSingleton().Camera.enabled = false;
                    if (Singleton<CameraManager>.GetSingleton().SmoothController != null)
                    {
                        Singleton<CameraManager>.GetSingleton().SmoothController.Enable = false;
                    }
                    Transform back = Singleton<UIManager>.GetSingleton().UIRoot2D.transform.Find("BackGroudEffect/BackGroudEffect");
                    if (back != null)
                    {
                        back.GetComponent<UITexture>().mainTexture = BackGroundEffect.mBackGroundRT;
                        // The parent is deactivated and then activated so its components run their
                        // disable and enable callbacks with the new texture.
                        back.parent.gameObject.SetActive(false);
                        back.parent.gameObject.SetActive(true);
                    }
                    // With this flag cleared, MobileBlurMat returns the normal blur variant unless
                    // GreyBackScreenControl.GrayEffect is set.
                    GrayBackGroundEffect = false;

                    //缓存渲染
                    Singleton<CameraManager>.GetSingleton().Camera.enabled = false;
                }
                else
                {
                    // Closing releases the shared texture, clears the UI texture and turns the
                    // camera and SmoothController back on.
                    if (BackGroundEffect.mBackGroundRT != null)
                    {
                        RenderTexture.ReleaseTemporary(BackGroundEffect.mBackGroundRT);
                        BackGroundEffect.mBackGroundRT = null;
                    }
                    Transform back = Singleton<UIManager>.GetSingleton().UIRoot2D.transform.Find("BackGroudEffect/BackGroudEffect");
                    if (back != null)
                    {
                        back.GetComponent<UITexture>().mainTexture = null;
                        back.parent.gameObject.SetActive(false);
                        back.parent.gameObject.SetActive(true);
                    }
                    //关闭缓存渲染
                    Singleton<CameraManager>.GetSingleton().Camera.enabled = true;
                    if (Singleton<CameraManager>.GetSingleton().SmoothController != null)
                    {
                        Singleton<CameraManager>.GetSingleton().SmoothController.Enable = true;
                    }
                }
            }
        }

        /// <summary>
        /// Set by InitBackGroudEffect so the prefab is added under the UI root only once.
        /// </summary>
        private bool initBackGroundEffect = false;
        //描边相关
        public void OpenEdgeSystem(Color color)
        {
            // Adds the EdgeEffect component if needed, runs its Init on every open and sets the
            // outline color before enabling it. Unlike EnableEdgeEffect, this method does not
            // check that a camera exists first.
            Camera cam = Singleton<CameraManager>.GetSingleton().Camera;
            EdgeEffect effect = cam.gameObject.GetComponent<EdgeEffect>();
            if (effect == null)
            {
                effect = cam.gameObject.AddComponent<EdgeEffect>();
            }
            effect.Init();
            effect.SetColor(color);
            effect.enabled = true;
        }

        /// <summary>
        /// Only disables the outline component. The color is reset only when the component had to
        /// be created here.
        /// </summary>
        public void CloseEdgeSystem()
        {
            Camera cam = Singleton<CameraManager>.GetSingleton().Camera;
            EdgeEffect effect = cam.gameObject.GetComponent<EdgeEffect>();
            if (effect == null)
            {
                effect = cam.gameObject.AddComponent<EdgeEffect>();
                effect.ResetColor();//避免Close多次之后洗白
            }
            effect.enabled = false;
        }

        //颜色反向描边相关
        public void EnableEdgeEffect(bool enable, List<GameObject> gameObjects)
        {
            // Enabling replaces the outlined set with the given objects and sets mIsOpen;
            // disabling disposes every wrapper, clears the list and clears mIsOpen. Nothing
            // happens without a camera object.
            if (Singleton<CameraManager>.GetSingleton().CameraGameObject)
            {
                Camera cam = Singleton<CameraManager>.GetSingleton().Camera;
                EdgeEffect effect = cam.gameObject.GetComponent<EdgeEffect>();
                if (effect == null)
                {
                    effect = cam.gameObject.AddComponent<EdgeEffect>();
                }
                if (enable)
                {
                    // Calling itself with false disposes the previous set first, so the list only
                    // ever holds the latest objects; the null list is never read on that path.
                    EnableEdgeEffect(false, null);
                    foreach (var item in gameObjects)
                    {
                        mEdgeEffectObjects.Add(new EdgeObj(item));
                    }
                    effect.mIsOpen = true;
                }
                else
                {
                    for (int i = 0, iMax = mEdgeEffectObjects.Count; i < iMax; ++i)
                    {
                        mEdgeEffectObjects[i].Dispose();
                    }
                    mEdgeEffectObjects.Clear();
                    effect.mIsOpen = false;
                }
            }
        }

        /// <summary>
        /// Waits one frame, then removes the EffectRole and EgdeRole layers from Camera.main's
        /// culling mask. As an iterator method, its body runs only when it is driven as a
        /// coroutine; calling it alone does nothing.
        /// </summary>
        public IEnumerator invokeSetCameraCull()
        {
            yield return null;
            Camera.main.cullingMask &= ~LayerMask.GetMask("EffectRole");
            Camera.main.cullingMask &= ~LayerMask.GetMask("EgdeRole");
            yield return null;
        }

        /// <summary>
        /// Turns off the camera's gray component when one exists, then calls clearAddons on every
        /// except entry and empties the list.
        /// </summary>
        public void CloseAllGrayEffect()
        {
            if (Singleton<CameraManager>.GetSingleton().Camera != null)
            {
                GrayEffect effect = Singleton<CameraManager>.GetSingleton().Camera.GetComponent<GrayEffect>();
                if (effect != null)
                {
                    effect.enabled = false;
                }
            }
            grayEffectEnable = false;

            foreach (GrayEffectExceptObj exceptObj in grayEffectExceptObjs)
            {
                exceptObj.clearAddons();
            }
            grayEffectExceptObjs.Clear();
        }

        /// <summary>
        /// Turns off only the screen death effect; per-object entries in deathObjs keep running.
        /// </summary>
        public void CloseDeathSceneEffect()
        {
            EnableDeathEffect(false);
        }

        //时间控制相关
        public void TimeControl(bool enable, GameObject exceptObject = null, float time = 1.0f, bool controlall = false, bool ForceZero = false)
        {
            // Enabling adds a per-object entry when exceptObject is given, or sets scene-wide
            // control with the given scale, then queues the lowest active scale. Disabling removes
            // the object's entry, or the scene flag when no object is passed, and then recomputes
            // the scale.
            if (enable)
            {
                TimeEffectExceptObj exceptObj = null;
                if (exceptObject)
                {
                    // Tiny per-object scales are raised to 0.01 unless ForceZero is set; for
                    // example, 0.0005 becomes 0.01, while ForceZero keeps 0.
                    if (time <= 0.001f && !ForceZero)
                    {
                        time = 0.01f;
                    }
                    // An object that is already listed keeps its stored scale, but the new value
                    // still takes part in this call's minimum through getLowestTime(time).
                    if (!timeEffectExceptObjs.Exists(x => x.ExceptGameObj == exceptObject))
                    {
                        exceptObj = new TimeEffectExceptObj(exceptObject, time, controlall);
                        timeEffectExceptObjs.Add(exceptObj);
                    }
                }
                else
                {
                    sceneTimeControl = true;
                    sceneTimeScale = time;
                }
                timeEffectEnable = true;
                // For example, if B requests 0.5 while A holds 0.2, the applied scale is 0.2.
                time = getLowestTime(time);
                TimeScale(time);
            }
            else
            {
                if (exceptObject == null)
                {
                    // A null object clears scene-wide control; a non-null object only removes its
                    // own entry.
                    sceneTimeControl = false;
                }
                if (timeEffectExceptObjs.Exists(x => x.ExceptGameObj == exceptObject))
                {

                    TimeEffectExceptObj exceptObj = timeEffectExceptObjs.Find(x => x.ExceptGameObj == exceptObject);

                    exceptObj.clearAddons();

                    timeEffectExceptObjs.Remove(exceptObj);
                }

                // Normal speed returns only when no exception object, no scene control and no
                // pause are left; otherwise the remaining requests set the scale again.
                if (timeEffectExceptObjs.Count == 0 && !sceneTimeControl && !enablePauseTime)
                {
                    timeEffectEnable = false;
                    TimeScale(1.0f);
                }
                else
                {
                    // Starting the minimum at 1.0 lets the slowest remaining source win; for
                    // example, with A at 0.2 and pause at 0.07 left, 0.07 is applied.
                    time = getLowestTime(1.0f);
                    TimeScale(time);
                }
            }
        }
        //时间日制时需要不收影响的特效
        public void AddTimeIgnoreFxEffects(FxEffect fxEffect)
        {
            // Each call adds a new wrapper, even for an effect that is already listed.
            timeIgnoreFxEffects.Add(new TimeIgnoreFxEffect(fxEffect));
        }
        /// <summary>
        /// Removes one wrapper per call, the first whose effect is this instance.
        /// </summary>
        public void RemoveTimeIgnoreFxEFfects(FxEffect fxEffect)
        {
            // Compares as object references, so Unity's overloaded equality is bypassed and only
            // the exact instance matches.
            TimeIgnoreFxEffect frameDefineIgnoreEffect = timeIgnoreFxEffects.Find(x => { return (object)x._fxEffect == (object)fxEffect; });
            if (frameDefineIgnoreEffect != null)
                timeIgnoreFxEffects.Remove(frameDefineIgnoreEffect);
        }

        /// <summary>
        /// Pause is one more source for the minimum, not an override; with an object at 0.02,
        /// TimePause(true) at the default 0.07 still applies 0.02. Turning it off resets
        /// pauseTimeScale to 1 and returns to normal speed only when no other source remains.
        /// </summary>
        public void TimePause(bool enable, float time = 0.07f)
        {
            enablePauseTime = enable;
            if (enablePauseTime)
            {
                pauseTimeScale = time;
                timeEffectEnable = true;
                time = getLowestTime(time);
                TimeScale(time);
            }
            else
            {
                pauseTimeScale = 1.0f;
                if (timeEffectExceptObjs.Count == 0 && !sceneTimeControl)
                {
                    timeEffectEnable = false;
                    TimeScale(1.0f);
                }
                else
                {
                    time = getLowestTime(1.0f);
                    TimeScale(time);
                }
            }
        }

        /// <summary>
        /// Calls clearAddons on every time except entry, empties the list, drops scene control and
        /// queues a scale of 1.
        /// </summary>
        public void CloseAllTimeControl()
        {
            foreach (TimeEffectExceptObj exceptObj in timeEffectExceptObjs)
            {
                exceptObj.clearAddons();
            }
            timeEffectExceptObjs.Clear();
            timeEffectEnable = false;
            sceneTimeControl = false;
            TimeScale(1.0f);
        }

        /// <summary>
        /// Returns the smallest of the given value, every except entry's TimeScale, the scene scale
        /// when scene control is on, and the pause scale when paused. For example, input 1.0 with
        /// entries 0.3 and 0.6, scene control off and pause at 0.07 gives 0.07.
        /// </summary>
        private float getLowestTime(float time)
        {
            float lowTime = time;
            foreach (TimeEffectExceptObj exceptObj in timeEffectExceptObjs)
            {
                if (exceptObj.TimeScale < lowTime)
                {
                    lowTime = exceptObj.TimeScale;
                }
            }
            if (sceneTimeControl)
            {
                if (sceneTimeScale < lowTime)
                {
                    lowTime = sceneTimeScale;
                }
            }
            if (enablePauseTime)
            {
                if (pauseTimeScale < lowTime)
                {
                    lowTime = pauseTimeScale;
                }
            }
            return lowTime;
        }

        /// <summary>
        /// For an excepted object, records its navigation values and rewrites them so it moves at
        /// real-time speed under a slowed scale; speed 4 at timeScale 0.25 becomes 16. Other
        /// objects, and calls while no slow time is active, keep their values.
        /// </summary>
        public void getNavSpeedByTimeControl(ref float speed, ref float acc, ref float angularSpeed, GameObject go)
        {
            if (timeEffectEnable)
            {
                if (timeEffectExceptObjs.Exists(x => x.ExceptGameObj == go))
                {
                    TimeEffectExceptObj exceptObj = timeEffectExceptObjs.Find(x => x.ExceptGameObj == go);

                    exceptObj.SelfNavSpeed = speed;
                    // Inputs at or above 799999 are taken as the 800000 marker set below and are
                    // not stored, so a repeated call keeps the saved originals; speed has no such
                    // marker and is stored as given.
                    exceptObj.SelfNavAcc = acc < 799999f ? acc : exceptObj.SelfNavAcc;
                    exceptObj.SelfNavAngSpeed = angularSpeed < 799999f ? angularSpeed : exceptObj.SelfNavAngSpeed;

                    // The division is skipped at scale 0, so speed passes through unchanged when
                    // time is stopped.
                    if (Time.timeScale != 0.0f)
                    {
                        speed = speed / Time.timeScale;
                    }
                    acc = 800000.0f; //异常加速度 导致移动停止下来头部与手臂会有滑动
                    angularSpeed = 800000.0f;
                }
            }
        }

        public void CheckAnyGameObjectDead()
        {
            // An entry counts as dead when the model pool has no record for its object or that
            // record is no longer Used. Dead objects are collected first and removed afterwards,
            // because TimeControl(false, ...) and EnableGrayEffect(false, ...) remove entries from
            // the lists being scanned; removing time entries also recomputes the scale.
            int count = timeEffectExceptObjs.Count;
            for (int index = 0; index < count; ++index)
            {
                bool isDead = false;
                var preDynamicGameModel = Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(timeEffectExceptObjs[index].ExceptGameObj);
                if (preDynamicGameModel != null)
                {
                    isDead = !preDynamicGameModel.Used;
                }
                else
                {
                    isDead = true;
                }
                if (isDead)
                {
                    deadExceptObjs.Add(timeEffectExceptObjs[index].ExceptGameObj);
                }
            }
            count = deadExceptObjs.Count;
            for (int index = 0; index < count; ++index)
            {
                TimeControl(false, deadExceptObjs[index]);
            }
            deadExceptObjs.Clear();

            count = grayEffectExceptObjs.Count;
            for (int index = 0; index < count; ++index)
            {
                bool isDead = false;
                var preDynamicGameModel = Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(grayEffectExceptObjs[index].ExceptGameObj);
                if (preDynamicGameModel != null)
                {
                    isDead = !preDynamicGameModel.Used;
                }
                else
                {
                    isDead = true;
                }
                if (isDead)
                {
                    deadExceptObjs.Add(grayEffectExceptObjs[index].ExceptGameObj);
                }
            }
            count = deadExceptObjs.Count;
            for (int index = 0; index < count; ++index)
            {
                EnableGrayEffect(false, deadExceptObjs[index]);
            }
            deadExceptObjs.Clear();
        }

        //事件处理
        private bool OnEvent(Event evt)
        {
            // Handles five events and returns false for every event, handled or not.
            EEventName name = evt.GetName();

            switch (name)
            {
                case EEventName.EN_GRAYEFFECT_CMD:
                {
                    // enable is unboxed directly, so the event must carry a bool under that key; a
                    // missing or non-GameObject exceptObject becomes null and means scene-wide.
                    bool enable = (bool)evt.GetParam("enable");
                    GameObject exceptObject = evt.GetParam("exceptObject") as GameObject;
                    EnableGrayEffect(enable, exceptObject);
                }
                break;
                case EEventName.EN_DEATH_GRAYEFFECT_CMD:
                {
                    bool enable = (bool)evt.GetParam("enable");
                    EnableDeathEffect(enable);
                }
                break;
                case EEventName.EN_EFFECT_CREATED:
                {
                    // A newly created effect whose owner model is an except entry is moved to the
                    // EffectRole layer under gray, and joined to that entry's timed objects under
                    // slow time.
                    if (grayEffectEnable)
                    {
                        GameObject modelObject = evt.GetParam("modelObject") as GameObject;
                        foreach (GrayEffectExceptObj exceptObj in grayEffectExceptObjs)
                        {
                            if (exceptObj.ExceptGameObj == modelObject)
                            {
                                GameObject effecObject = evt.GetParam("effectObject") as GameObject;
                                if (effecObject)
                                {
                                    exceptObj.setLayer(effecObject, LayerMask.NameToLayer("EffectRole"));
                                }
                            }
                        }
                    }
                    if (timeEffectEnable)
                    {
                        GameObject modelObject = evt.GetParam("modelObject") as GameObject;
                        foreach (TimeEffectExceptObj exceptObj in timeEffectExceptObjs)
                        {
                            if (exceptObj.ExceptGameObj == modelObject)
                            {
                                GameObject effecObject = evt.GetParam("effectObject") as GameObject;
                                if (effecObject)
                                {
                                    exceptObj.addTimeEffectObj(effecObject);
                                }
                            }
                        }
                    }
                }
                break;
                case EEventName.EN_FXDM1_GMODEL_DESTROY:
                {
                    // Drops the tint fade of a destroyed model so Update stops driving it.
                    GameObject go = evt.GetParam("GO") as GameObject;
                    if (go)
                    {
                        TintColorObj tintObj = null;
                        if (tintObjs.TryGetValue(go, out tintObj))
                        {
                            tintObjs.Remove(go);
                        }
                    }
                }
                break;
                case EEventName.EN_UNITY_EXIT_CURSCENE:
                {
                    // On scene exit, the head-info list is cleared and light and fog transitions
                    // stop where they are.
                    grayEffectExceptHeadInfo.Clear();
                    StopDirLightAndFogChange();
                }
                break;
            }
            return false;
        }

        /// <summary>
        /// Only queues the scale for LateUpdate, so several calls in one frame end with the last
        /// value.
        /// </summary>
        private void TimeScale(float scale)
        {
            _timeScale = scale;
            _realSetTimeScale = true;
        }

        //死亡相关
        public void DeathEffect(bool enable, GameObject obj, float time)
        {
            // Nothing happens in either direction while deathMaterial is null. A repeated enable
            // for the same object is ignored, and a disable restores the object before removing
            // its entry.
            if (deathMaterial != null)
            {
                if (enable)
                {
                    if (!deathObjs.Exists(x => x.DeathObj == obj))
                    {
                        DeathEffctObj exceptObj = new DeathEffctObj(obj, time);
                        deathObjs.Add(exceptObj);
                    }
                }
                else
                {
                    if (deathObjs.Exists(x => x.DeathObj == obj))
                    {
                        DeathEffctObj exceptObj = deathObjs.Find(x => x.DeathObj == obj);

                        exceptObj.Restore();

                        deathObjs.Remove(exceptObj);
                    }
                }
            }
        }

        /// <summary>
        /// Reports true when the list does not exist, the object is not tracked, or its entry's
        /// EnableDeathEffect is false. Find runs only after Exists has found a match, so it returns
        /// an entry here.
        /// </summary>
        public bool QueryDeathOver(GameObject obj)
        {
            return (deathObjs == null) || (!deathObjs.Exists(x => x.DeathObj == obj)) ||
                   (!deathObjs.Find(x => x.DeathObj == obj).EnableDeathEffect);
        }

        /// <summary>
        /// A null object is ignored. An object that already has a fade is restarted with the new
        /// color, time, source and smoothing; materialChanged is used only when a new fade is
        /// created.
        /// </summary>
        public void ChangeTintColor(GameObject obj, Color color, float time, object src, bool smooth = true, bool materialChanged = false)
        {
            if (obj != null)
            {
                TintColorObj target = null;
                if (tintObjs.TryGetValue(obj, out target))
                {
                    target.ReStart(color, time, src, smooth);
                }
                else
                {
                    target = new TintColorObj(obj, color, time, src, smooth, materialChanged);
                    tintObjs.Add(obj, target);
                }
            }
        }

        /// <summary>
        /// Restores every object in deathObjs and then empties the list.
        /// </summary>
        public void CloseAllDeathEffect()
        {
            foreach (DeathEffctObj deathObj in deathObjs)
            {
                deathObj.Restore();
            }

            deathObjs.Clear();
        }

        /// <summary>
        /// Advances every timed effect once per frame: ignored particle systems, per-object slow
        /// time, death and tint fades, after-images, the rain position, light and fog transitions
        /// and the gray head infos.
        /// </summary>
        public void Update(float deltaTime)
        {
            for (int i = 0; i < timeIgnoreFxEffects.Count; i++)
            {
                timeIgnoreFxEffects[i].UpdateParticleSystem();
            }
            if (timeEffectEnable && !sceneTimeControl)
            {
                // Under per-object slow time, deltaTime becomes the real time that the scaled
                // clock lost this frame; for example, unscaled 0.02 with scaled 0.005 gives 0.015.
                // Whenever this branch runs, deltaTime keeps that value for the rest of Update.
                deltaTime = Time.unscaledDeltaTime - deltaTime;

                foreach (TimeEffectExceptObj timeObj in timeEffectExceptObjs)
                {

                    timeObj.update(deltaTime);
                }
                for (int i = 0; i < timeIgnoreFxEffects.Count; i++)
                {
                    timeIgnoreFxEffects[i].UpdateAnimator(deltaTime);
                }
            }

            // The count is taken once; deathObjs must not be null-filled or shortened by the
            // Update calls inside this loop.
            int deathCount = deathObjs != null ? deathObjs.Count : 0;
            for (int index = 0; index < deathCount; ++index)
            {
                deathObjs[index].Update(deltaTime);
            }

            if (tintObjs != null)
            {
                // Fades that report ChangeOver stay in the dictionary but are skipped.
                foreach (KeyValuePair<GameObject, TintColorObj> pairs in tintObjs)
                {
                    TintColorObj target = pairs.Value;
                    if (!target.ChangeOver)
                    {
                        target.Update(deltaTime);
                    }
                }
            }
            int count = mShadows.Count;
            for (int i = 0; i < count; ++i)
            {
                // _BlendQ is the remaining fraction of the fade; for example, 0.5 left of 1.0
                // gives 0.5. Outside play mode, Animator.Update(0) keeps the frozen pose applied.
                if (mShadows[i].mCurTime > 0.0f)
                {
                    mShadows[i].mCurTime -= deltaTime;
                    mShadows[i].mPDGM.SkinmeshRender.sharedMaterial.SetFloat("_BlendQ", mShadows[i].mCurTime / mShadows[i].mLastTime);
                    if (!Application.isPlaying)
                    {
                        mShadows[i].mPDGM.Animator.Update(0);
                    }
                }
                else
                {
                    // Finished shadows are collected here and removed after the loop.
                    mShadowDeads.Add(mShadows[i]);
                }
            }
            count = mShadowDeads.Count;
            for (int i = 0; i < count; ++i)
            {
                mShadows.Remove(mShadowDeads[i]);
                // The material was created for this shadow alone in CreateShadowModel, so it is
                // destroyed here. The model goes back to the pool in play mode and is destroyed in
                // the editor.
                Object.DestroyImmediate(mShadowDeads[i].mPDGM.SkinmeshRender.sharedMaterial);
                if (Application.isPlaying)
                {
                    Singleton<DynamicGameModelPoolManager>.GetSingleton().RetrieveInstant(mShadowDeads[i].mPDGM.GameObj);
                }
                else
                {
                    Object.DestroyImmediate(mShadowDeads[i].mPDGM.GameObj);
                }
            }
            mShadowDeads.Clear();

            //降雨效果跟随相机
            if (mFBRain != null && mFBRain.activeSelf)
            {
                // An active rain object is moved to the current camera controller's target every
                // frame.
                CameraController cc = Singleton<CameraManager>.GetSingleton().CurController;
                if (cc != null && cc.Target != null)
                {
                    mFBRain.transform.position = cc.Target.position;
                }
            }

            // A finished transition is set to null; SetDirLight and SetFog create a new one when
            // needed.
            if (_destDirectionLight != null)
            {
                _destDirectionLight.Update(deltaTime);
                if (_destDirectionLight.isOver)
                {
                    _destDirectionLight = null;
                }
            }

            if (_destFogData != null)
            {
                _destFogData.Update(deltaTime);
                if (_destFogData.isOver)
                {
                    _destFogData = null;
                }
            }

            // Once per gray period, head infos move to the EffectRole layer, and those not flagged
            // mHeadIconIsMy show their head icon.
            if (!setHeadInfoGrayEffectExcept && grayEffectEnable)
            {
                foreach (PreHeadInfo headInfo in grayEffectExceptHeadInfo)
                {
                    headInfo.SetLayer(LayerMask.NameToLayer("EffectRole"));
                    if (!headInfo.mHeadIconIsMy)
                    {
                        headInfo.SetHeadIconEnable(true);
                    }
                }
                setHeadInfoGrayEffectExcept = true;
            }
        }

        /// <summary>
        /// Applies the queued time scale and then decides each frame whether the blurred background
        /// should show.
        /// </summary>
        public void LateUpdate(float deltaTime)
        {
            if (_realSetTimeScale)
            {
                Time.timeScale = _timeScale;
                if (sceneTimeControl)
                {
                    // Only scene-wide control scales the physics step; for example, 0.5 gives
                    // 0.02. Per-object slow time keeps 0.04, and the adjusted methods compensate
                    // for it.
                    Time.fixedDeltaTime = _timeScale * systemFixedDeltaTime;
                }
                else
                {
                    Time.fixedDeltaTime = systemFixedDeltaTime;
                }
                _realSetTimeScale = false;

                // Fixed-step adjustment is suspended until GameManager's invokeCanGetFixedTime
                // runs after 0.2 × timeScale of scaled time, which is about 0.2 real seconds at
                // any nonzero scale. Any pending invoke is cancelled first, so only the latest
                // change counts.
                _canGetFixeTime = false;
                if (GameManager.GetSingleton() != null)
                {
                    GameManager.GetSingleton().CancelInvoke("invokeCanGetFixedTime");
                    GameManager.GetSingleton().Invoke("invokeCanGetFixedTime", 0.2f * Time.timeScale);
                }
            }

            // The blur shows while a movie needs it, or while any GreyBackScreenControl needs it
            // and no movie is playing and the 2D UI is visible.
            if (MovieManager.mNeedFuzzyBack || (GreyBackScreenControl.AllNeedActiveUsedBackBlurCount() > 0 && !MovieManager.mIsPlaing && !Singleton<UIManager>.GetSingleton().mHideUI2DRoot))
            {
                Singleton<SceneEffectManager>.GetSingleton().EnableBackGroundEffect(true);
            }
            else
            {
                Singleton<SceneEffectManager>.GetSingleton().EnableBackGroundEffect(false);
            }
        }

        /// <summary>
        /// The target of the delayed invoke set up in LateUpdate; it lets adjustedFixedDeltaTime
        /// scale steps again.
        /// </summary>
        public void canGetFixedTime()
        {
            _canGetFixeTime = true;
        }

        /// <summary>
        /// Under per-object slow time, an excepted object without ControlAll gets the real frame
        /// time, so it ignores the slow-down. ControlAll objects, all other objects and scene-wide
        /// control get the given deltaTime back.
        /// </summary>
        public float adjustedDeltaTime(float deltaTime, GameObject gameObject)
        {
            if (timeEffectEnable && !sceneTimeControl)
            {
                foreach (TimeEffectExceptObj timeObj in timeEffectExceptObjs)
                {
                    if (timeObj.ExceptGameObj == gameObject)
                    {
                        if (!timeObj.ControlAll)
                        {
                            return Time.unscaledDeltaTime;
                        }
                        else
                        {
                            return deltaTime;
                        }
                    }
                }
            }
            return deltaTime;
        }

        /// <summary>
        /// Scales the editor delta by Time.timeScale only under per-object slow time.
        /// </summary>
        public float adjustedDeltaTimeForEditor(float deltaTime)
        {
            if (timeEffectEnable && !sceneTimeControl)
            {
                return deltaTime * Time.timeScale;
            }
            return deltaTime;
        }

        /// <summary>
        /// Undoes the slow-down for the physics step; for example, 0.04 at timeScale 0.25 gives
        /// 0.16. Below 0.001 the frame's unscaled time is used instead of dividing by almost zero.
        /// The input is returned while a scale change is pending, during the pause after a change,
        /// or under scene-wide control.
        /// </summary>
        public float adjustedFixedDeltaTime(float fixedDeltaTime)
        {
            float adjustedDeltaTime = 0.0f;
            if (timeEffectEnable && !_realSetTimeScale && _canGetFixeTime && !sceneTimeControl)
            {
                adjustedDeltaTime = (Time.timeScale < 0.001 ? Time.unscaledDeltaTime : Time.fixedDeltaTime / Time.timeScale);
            }
            else
            {
                adjustedDeltaTime = fixedDeltaTime;
            }
            return adjustedDeltaTime;
        }

        /// <summary>
        /// The same rule as the overload above, applied only to an excepted object without
        /// ControlAll; every other object gets its input back.
        /// </summary>
        public float adjustedFixedDeltaTime(float fixedDeltaTime, GameObject gameObject)
        {
            if (timeEffectEnable && !_realSetTimeScale && _canGetFixeTime && !sceneTimeControl)
            {
                foreach (TimeEffectExceptObj timeObj in timeEffectExceptObjs)
                {
                    if (timeObj.ExceptGameObj == gameObject)
                    {
                        if (!timeObj.ControlAll)
                        {
                            return (Time.timeScale < 0.001 ? Time.unscaledDeltaTime : Time.fixedDeltaTime / Time.timeScale);
                        }
                        else
                        {
                            return fixedDeltaTime;
                        }
                    }
                }
            }
            return fixedDeltaTime;
        }

        /// <summary>
        /// True when the object has a per-object slow-time entry, whether or not slow time is
        /// active.
        /// </summary>
        public bool isInTimeEffect(GameObject go)
        {
            return timeEffectExceptObjs.Exists(x => x.ExceptGameObj == go);
        }

        /// <summary>
        /// Clones the model in its current pose as a frozen, tinted after-image that Update fades
        /// out over lastTime and then frees. Play mode takes the clone from the model pool, while
        /// the editor instantiates the prefab directly.
        /// </summary>
        public void CreateShadowModel(FxDynamicModel dynamicModel, float lastTime, Color color, float offset = 0.0f)
        {
            if (Application.isPlaying)
            {
                // The LOD resource name is used when it is non-empty, and the full resource name
                // otherwise.
                PreDynamicGameModel preGM = Singleton<DynamicGameModelPoolManager>.GetSingleton().getDynamicModelInstant(dynamicModel.mLodResName != "" ? dynamicModel.mLodResName : dynamicModel.mResName,
                                                                    1, true);
                preGM.GameObj.transform.rotation = dynamicModel.GetTransform().rotation;
                // The rotation is copied first, so the offset follows the source's facing; an
                // offset of 1.5 places the clone 1.5 units ahead.
                preGM.GameObj.transform.position = dynamicModel.GetTransform().position + preGM.GameObj.transform.forward * offset;

                PreDynamicGameModel sourceGM = Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(dynamicModel.GetGameObject());
                AnimatorClipInfo[] animatorClipInfo = sourceGM.Animator.GetCurrentAnimatorClipInfo(0);
                // Polls for clip info, adding this frame's unscaled delta on each pass. Since that
                // delta is constant within a frame, this is a bounded retry count, about 5 passes
                // at 0.02.
                for (float duration = 0.0f; animatorClipInfo.Length == 0 && (duration < 0.1f); duration += Time.unscaledDeltaTime)
                {
                    animatorClipInfo = sourceGM.Animator.GetCurrentAnimatorClipInfo(0);
                }
                if (animatorClipInfo.Length != 0)
                {
                    AnimatorStateInfo animatorStateInfo = sourceGM.Animator.GetCurrentAnimatorStateInfo(0);
                    preGM.Animator.Play(animatorClipInfo[0].clip.name, 0, animatorStateInfo.normalizedTime);
                }
                // Speed 0 freezes the copied pose. The character controller and shadow casting are
                // turned off so the clone stays inert.
                preGM.Animator.speed = 0;
                preGM.CharacterController.enabled = false;

                preGM.SkinmeshRender.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

                Material originMat = preGM.SkinmeshRender.sharedMaterial;

                // Each shadow gets a fresh material instance carrying the source's main texture
                // and the given tint.
                preGM.SkinmeshRender.sharedMaterial = new Material(mShadowMaterial);
                preGM.SkinmeshRender.sharedMaterial.SetTexture("_MainTex", originMat.GetTexture("_MainTex"));
                preGM.SkinmeshRender.sharedMaterial.SetColor("_TintColor", color);


                mShadows.Add(new ShadowObj(preGM, lastTime));
            }
            else
            {
                //editor
                GameObject prefab = ResourceManager.LoadPrefab(dynamicModel.mResName);
                // The editor path applies the copied clip at once with Animator.Update(0), because
                // no play loop runs to do it.
                if (!prefab)
                {
                    Debug.LogError("Can't not get prefab " + dynamicModel.mResName + " type is " + " in FxDynamicModel::Create");
                }
                GameObject instance = MonoBehaviour.Instantiate(prefab);
                instance.AddComponent<GameObjectHolder>();
                PreDynamicGameModel preGM = new PreDynamicGameModel(instance);
                preGM.GameObj.transform.position = dynamicModel.GetGameObject().transform.position;
                preGM.GameObj.transform.rotation = dynamicModel.GetGameObject().transform.rotation;
                Animator animator = dynamicModel.GetGameObject().GetComponent<Animator>();
                AnimatorClipInfo[] animatorClipInfo = animator.GetCurrentAnimatorClipInfo(0);
                AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
                preGM.Animator.Play(animatorClipInfo[0].clip.name, 0, animatorStateInfo.normalizedTime);
                preGM.Animator.Update(0.0f);
                preGM.CharacterController.enabled = false;

                preGM.SkinmeshRender.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

                Material originMat = preGM.SkinmeshRender.sharedMaterial;

                preGM.SkinmeshRender.sharedMaterial = new Material(mShadowMaterial);
                preGM.SkinmeshRender.sharedMaterial.SetTexture("_MainTex", originMat.GetTexture("_MainTex"));
                preGM.SkinmeshRender.sharedMaterial.SetColor("_TintColor", color);

                mShadows.Add(new ShadowObj(preGM, lastTime));
            }
        }

        //降雨效果
        GameObject mFBRain = null;
        /// <summary>
        /// Enabling destroys any previous weather object and instantiates the named prefab, but
        /// only when a camera exists. Update then keeps the object on the camera target.
        /// </summary>
        public void WeatherEnable(bool enable, string weatherResName = null)
        {
            if (enable)
            {
                if (Singleton<CameraManager>.GetSingleton().Camera != null)
                {
                    if (mFBRain != null)
                    {
                        Object.DestroyImmediate(mFBRain);
                        mFBRain = null;
                    }
                    GameObject goResource = ResourceManager.LoadPrefab(weatherResName);
                    mFBRain = MonoBehaviour.Instantiate(goResource) as GameObject;
                    mFBRain.transform.localPosition = Vector3.zero;
                    mFBRain.transform.localRotation = Quaternion.identity;
                    mFBRain.transform.localScale = Vector3.one;
                }
            }
            else
            {
                if (mFBRain != null)
                {
                    Object.DestroyImmediate(mFBRain);
                }
            }
        }
        /// <summary>
        /// Shows the blurred background while any GreyBackScreenControl is counted by
        /// AllNeedActiveCount; the disable handler below applies the same rule.
        /// </summary>
        void GreyBackScreenControlOnEnable()
        {
            if (GreyBackScreenControl.AllNeedActiveCount() > 0)
            {
                Singleton<SceneEffectManager>.GetSingleton().EnableBackGroundEffect(true);
            }
            else
            {
                Singleton<SceneEffectManager>.GetSingleton().EnableBackGroundEffect(false);
            }
        }
        void GreyBackScreenControlOnDisable()
        {
            if (GreyBackScreenControl.AllNeedActiveCount() > 0)
            {
                Singleton<SceneEffectManager>.GetSingleton().EnableBackGroundEffect(true);
            }
            else
            {
                Singleton<SceneEffectManager>.GetSingleton().EnableBackGroundEffect(false);
            }
        }

        /// <summary>
        /// Holds the effect object created by SetDaTingEffect; it is destroyed before any
        /// replacement.
        /// </summary>
        private GameObject mSceneEffectNode;
        /// <summary>
        /// Destroys the current node, then instantiates the named prefab unless the name is "0",
        /// which leaves no node.
        /// </summary>
        public void SetDaTingEffect(string effectName)
        {
            if (mSceneEffectNode != null)
            {
                Object.DestroyImmediate(mSceneEffectNode);
                mSceneEffectNode = null;
            }
            if (effectName != "0")
            {
                GameObject goResource = ResourceManager.LoadPrefab(effectName);
                mSceneEffectNode = MonoBehaviour.Instantiate(goResource) as GameObject;
            }
        }
        public void AddGrayEffectExceptHeadInfo(PreHeadInfo headInfo)
        {
        }

        /// <summary>
        /// Forces the camera's bloom on and records its previous state, but only when the component
        /// exists.
        /// </summary>
        public void OpenCurSceneBloomEffect()
        {
            BloomEffect effect = Singleton<CameraManager>.GetSingleton().Camera.gameObject.GetComponent<BloomEffect>();
            if (effect != null)
            {
                setCurSceneBloomEffect = true;
                oldCurSceneBloomEffect = effect.enabled;
                effect.enabled = true;
            }
        }
        /// <summary>
        /// Puts back the state saved by OpenCurSceneBloomEffect, at most once per open.
        /// </summary>
        public void RestoreCurSceneBloomEffect()
        {
            if (setCurSceneBloomEffect)
            {
                setCurSceneBloomEffect = false;
                BloomEffect effect = Singleton<CameraManager>.GetSingleton().Camera.gameObject.GetComponent<BloomEffect>();
                if (effect != null)
                {
                    effect.enabled = oldCurSceneBloomEffect;
                }
            }
        }

        /// <summary>
        /// Stores the global switch; the component is enabled only when this switch and
        /// mCurSceneHasBloomEffect are both true.
        /// </summary>
        public void EnableBloomEffect(bool enable)
        {
            mEnableBloomEffect = enable;
            BloomEffect effect = Singleton<CameraManager>.GetSingleton().CameraGameObject.GetComponent<BloomEffect>();
            if (effect != null)
            {
                effect.enabled = mEnableBloomEffect && mCurSceneHasBloomEffect;
            }
        }

        /// <summary>
        /// Turns bloom off without changing mEnableBloomEffect, so a later EnableBloomEffect call
        /// decides the state again.
        /// </summary>
        public void EnableBloomEffectSpecialFalse()
        {
            BloomEffect effect = Singleton<CameraManager>.GetSingleton().CameraGameObject.GetComponent<BloomEffect>();
            if (effect != null)
            {
                effect.enabled = false;
            }
        }

        #region change scene data
        /// <summary>
        /// Starts as an idle instance; the first Update finds no light, marks it over and sets it
        /// to null.
        /// </summary>
        internal DirLightData _destDirectionLight = new DirLightData();
        /// <summary>
        /// Moves the light tagged DirectionalLight toward a target color, rotation and intensity
        /// over mLastTime seconds, driven by SceneEffectManager.Update.
        /// </summary>
        internal class DirLightData
        {
            internal Quaternion mQuaternion;
            internal Color mColor;
            internal float mIntensity;
            internal float mLastTime;
            internal float mCurTime;
            private Light mDirLight;

            /// <summary>
            /// Takes the rotation as Euler angles. A missing tagged light marks the transition over
            /// at once.
            /// </summary>
            internal void ReStart(Color color, Vector3 angle, float intensity, float time)
            {
                mQuaternion = Quaternion.Euler(angle.x, angle.y, angle.z);
                mColor = color;
                mIntensity = intensity;
                mLastTime = time;
                mCurTime = 0.0f;
                GameObject lightObject = GameObject.FindGameObjectWithTag("DirectionalLight");
                mDirLight = lightObject != null ? lightObject.GetComponent<Light>() : null;
                if (mDirLight == null)
                {
                    isOver = true;
                    Debug.Log("can't find DirectionalLight tag!");
                }
                else
                {
                    isOver = false;
                }

                // With time 0, Update(0) finds mCurTime not below mLastTime, so the target values
                // are applied immediately.
                if (time == 0)
                {
                    Update(0.0f);
                }
            }

            internal bool isOver;
            /// <summary>
            /// Each step lerps from the light's present values, not its starting ones, by mCurTime
            /// / mLastTime; at 0.5 of 1 second, the light covers half of what remains. The step
            /// past the end snaps to the target.
            /// </summary>
            internal void Update(float deltaTime)
            {
                if (isOver)
                {
                    return;
                }

                mCurTime = mCurTime + deltaTime;
                if (mDirLight != null)
                {
                    if (mCurTime < mLastTime)
                    {
                        Color lc = Color.Lerp(mDirLight.color, mColor, mCurTime / mLastTime);
                        mDirLight.color = lc;

                        mDirLight.gameObject.transform.rotation = Quaternion.Lerp(mDirLight.gameObject.transform.rotation, mQuaternion, mCurTime / mLastTime);

                        mDirLight.intensity = Mathf.Lerp(mDirLight.intensity, mIntensity, mCurTime / mLastTime);
                    }
                    else
                    {
                        mDirLight.color = mColor;
                        mDirLight.gameObject.transform.rotation = mQuaternion;
                        mDirLight.intensity = mIntensity;
                        //overdata
                        isOver = true;
                    }
                }
                else
                {
                    isOver = true;
                }
            }
        }

        /// <summary>
        /// Starts as an idle instance whose isOver is already true, so nothing changes until
        /// SetFog.
        /// </summary>
        internal FogData _destFogData = new FogData();
        /// <summary>
        /// Moves RenderSettings fog color and distances toward a target over mLastTime seconds,
        /// copying the fog color to the camera background each step.
        /// </summary>
        internal class FogData
        {
            internal Color mColor;
            internal float mStart;
            internal float mEnd;
            internal float mLastTime;
            internal float mCurTime;

            /// <summary>
            /// With time 0, the immediate Update(0) applies the target values at once.
            /// </summary>
            internal void ReStart(Color color, float start, float end, float time)
            {
                mColor = color;
                mStart = start;
                mEnd = end;
                mLastTime = time;
                mCurTime = 0.0f;
                isOver = false;
                if (time == 0)
                {
                    Update(0.0f);
                }
            }

            internal bool isOver = true;
            /// <summary>
            /// Uses the same progressive lerp from current values as DirLightData, then snaps to
            /// the target and ends.
            /// </summary>
            internal void Update(float deltaTime)
            {
                if (isOver)
                {
                    return;
                }
                mCurTime = mCurTime + deltaTime;
                if (mCurTime < mLastTime)
                {
                    RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, mColor, mCurTime / mLastTime);
                    Singleton<CameraManager>.GetSingleton().Camera.backgroundColor = RenderSettings.fogColor;
                    RenderSettings.fogStartDistance = Mathf.Lerp(RenderSettings.fogStartDistance, mStart, mCurTime / mLastTime);
                    RenderSettings.fogEndDistance = Mathf.Lerp(RenderSettings.fogEndDistance, mEnd, mCurTime / mLastTime);
                }
                else
                {
                    RenderSettings.fogColor = mColor;
                    Singleton<CameraManager>.GetSingleton().Camera.backgroundColor = RenderSettings.fogColor;
                    RenderSettings.fogStartDistance = mStart;
                    RenderSettings.fogEndDistance = mEnd;
                    isOver = true;
                }
            }
        }
        #endregion

        private bool _inDirLightChange = false;
        private bool _inFogChange = false;

        /// <summary>
        /// Recreates the transition object when Update or StopDirLightAndFogChange has set it to
        /// null.
        /// </summary>
        public void SetDirLight(Color color, Vector3 angle, float intensity, float time)
        {
            if (_destDirectionLight == null)
            {
                _destDirectionLight = new DirLightData();
            }
            _destDirectionLight.ReStart(color, angle, intensity, time);
        }

        /// <summary>
        /// Recreates the fog transition object when needed and restarts it toward the new target.
        /// </summary>
        public void SetFog(Color color, float start, float end, float time)
        {
            if (_destFogData == null)
            {
                _destFogData = new FogData();
            }

            _destFogData.ReStart(color, start, end, time);
        }

        /// <summary>
        /// Drops both transitions, leaving the light and fog wherever they had reached.
        /// </summary>
        public void StopDirLightAndFogChange()
        {
            _destDirectionLight = null;
            _destFogData = null;
        }

        private Material mCurSkyMat;
        /// <summary>
        /// Name used to unload the current skybox material before another one is loaded.
        /// </summary>
        private string mCurSkyMatResourceName = "";
        /// <summary>
        /// Unloads the previous skybox by its stored name, loads the new material, assigns it to
        /// RenderSettings and switches the camera to clear with the skybox.
        /// </summary>
        public void OpenSkyBox(string skyboxName)
        {
            if (skyboxName == null)
            {
                Debug.LogError("天空盒开始参数错误！！！，请策划检查！");
            }
            if (RenderSettings.skybox != null)
            {
                RenderSettings.skybox = null; ;
            }
            if (mCurSkyMat != null)
            {
                ResourceManager.unLoadImmediate(mCurSkyMatResourceName, typeof(Material), "Resources");
            }
            mCurSkyMat = ResourceManager.loadImmediate(skyboxName, typeof(Material),
                                                       ResourceType.ASSET, "Resources", AssetBundleFileExistLevel.Level1).Asset as Material;
            mCurSkyMatResourceName = skyboxName;
            RenderSettings.skybox = mCurSkyMat;
            Singleton<CameraManager>.GetSingleton().Camera.clearFlags = CameraClearFlags.Skybox;
        }

        /// <summary>
        /// Removes the skybox, unloads its material when one is loaded, and returns the camera to a
        /// solid-color clear.
        /// </summary>
        public void CloseSkyBox()
        {
            RenderSettings.skybox = null;
            if (mCurSkyMat != null)
            {
                ResourceManager.unLoadImmediate(mCurSkyMatResourceName, typeof(Material), "Resources");
            }
            Singleton<CameraManager>.GetSingleton().Camera.clearFlags = CameraClearFlags.SolidColor;
        }
    }

}
