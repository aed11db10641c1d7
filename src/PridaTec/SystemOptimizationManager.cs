/*
 * Chooses a render resolution and Unity quality settings from the stored quality level and keeps
 * them applied. Init reads device info, may lower the stored level on low-memory non-iOS devices,
 * captures the wanted screen size and calls SetGameQuality. That method derives the render size
 * from the wanted aspect ratio and either renders the main camera into a RenderTexture shown
 * full-screen by BindRT or calls Screen.SetResolution. Update and Reset reapply the level when the
 * size or render target changes, UpdateInPlayState times low-frame-rate stretches and offers to
 * step quality or shadows down, and ShadowEnable finishes each change.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using ResourceControl;

namespace PridaTec
{
/// <summary>
/// Device class set by Init: Low for non-iOS devices reporting 1024 MB of memory or less, otherwise
/// Normal.
/// </summary>
enum SystemOptimiztionType
{
    Low,
    Normal,
    High
};

//==================================================
class SystemOptimizationManager : Singleton<SystemOptimizationManager>
{
    private bool mInited = false;
    /// <summary>
    /// Target render heights per level; width follows from the wanted aspect ratio. mPerfectHeight
    /// is lowered to Screen.height at the end of Init, after the first SetGameQuality call has
    /// already used it.
    /// </summary>
    private int mPerfectHeight = 1080;
    private int mHighHeight = 720;
    private int mMiddleHeight = 660;
    private int mLowHeight = 480;

    public string mDeviceName;
    public float mSystemMemorySize;
    private bool mSupportRGB565Format;

    public SystemOptimiztionType mSystemOptType;

    /// <summary>
    /// When false, no RenderTexture is used: quality changes resize the screen directly, and
    /// Update, BindRT and ModifyScreenPosition do nothing.
    /// </summary>
    public static bool mUseRT = true;

    /// <summary>
    /// Wanted full-screen size; it must be set before Init, which copies it as the base for every
    /// aspect-ratio calculation, and later changes are picked up by Update.
    /// </summary>
    public int mWantWidth;
    public int mWantHeight;
    /// <summary>
    /// Last applied copy of the wanted size, compared in Update to spot a change.
    /// </summary>
    private int mOrignalWidth;
    private int mOrignalHeight;
    private RenderTexture mRT;
    public int mSelectWidth;
    public int mSelectHeight;

    private GameObject mFullTargetGO;

    private float mLowFpsLastTime;

    public GameQuality mCurGameQuality = GameQuality.HIGHT;

    /// <summary>
    /// Index 0 is empty and 1 to 4 hold names from the string table; the prompt uses entry HuaZhi -
    /// 1 for the level it offers.
    /// </summary>
    private List<string> mQuilaityStr = new List<string>();
    /// <summary>
    /// Set once the player dismisses a prompt, after which no further prompt is shown while this
    /// manager lives.
    /// </summary>
    private bool mHuaZhiTiShiRunOnce = false;

    public void  Init()
    {
        if (mInited)
        {
            return;
        }
        mInited = true;
        mQuilaityStr = new List<string> { "", StrTable.getStr(101393), StrTable.getStr(101394), StrTable.getStr(101395), StrTable.getStr(101396)};
        mDeviceName = SystemInfo.deviceName;
        mSystemMemorySize = SystemInfo.systemMemorySize;
        mSupportRGB565Format = SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.RGB565);
        mSystemOptType = SystemOptimiztionType.Normal;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            mSystemOptType = SystemOptimiztionType.Normal;
        }
        else
        {
            Debug.Log("sys mem: " + mSystemMemorySize);
            // Unity reports systemMemorySize in megabytes; the stored level is forced to 1 only
            // when there is no saved user configuration.
            if (mSystemMemorySize <= 1024)
            {
                mSystemOptType = SystemOptimiztionType.Low;
                if (Singleton<UserCfgManager>.GetSingleton().mNoCfg)
                {
                    Singleton<UserCfgManager>.GetSingleton().HuaZhi = 1;
                }
            }
        }
        // Freezes the wanted size as the base; if it is still zero here, the aspect-ratio division
        // in SetGameQuality divides by zero.
        mOrignalWidth = mWantWidth;
        mOrignalHeight = mWantHeight;
        // Passing false keeps the saved shadow choice, though the PERFECT case turns shadows on
        // regardless.
        SetGameQuality((GameQuality)Singleton<UserCfgManager>.GetSingleton().HuaZhi, false);

        Singleton<UnitManager>.GetSingleton().SetHiddenRemotePlayer(Singleton<UserCfgManager>.GetSingleton().HiddenRemote);
        if(mPerfectHeight > Screen.height)
        {
            mPerfectHeight = Screen.height;
        }
    }

    public void BindRT(GameQuality gameQuality)
    {
        if(!mUseRT)
        {
            return;
        }
        // Cameras that drew into the old texture are collected so they can be pointed at the new
        // one at the end.
        List<Camera> delCaremas = new List<Camera>();
        Transform FullTargetChild;
        if (mRT != null)
        {
            foreach(var camera in Camera.allCameras)
            {
                if(camera.targetTexture == mRT)
                {
                    camera.targetTexture = null;
                    delCaremas.Add(camera);
                    continue;
                }
            }
            // DestroyImmediate frees the old texture right away rather than at frame end, before
            // its replacement is made.
            UnityEngine.Object.DestroyImmediate(mRT);
        }

        // A zero size is only logged; the texture is still created below.
        if(mSelectWidth == 0 || mSelectHeight == 0)
        {
            Debug.LogError("mSelectWidth == 0 || mSelectHeight == 0 !!");
        }
        // RGB565 color with a 16-bit depth buffer when the device supports it, else the default
        // format; mipmaps are off.
        if (mSupportRGB565Format)
        {
            mRT = new RenderTexture(mSelectWidth, mSelectHeight, 16, RenderTextureFormat.RGB565);
        }
        else
        {
            mRT = new RenderTexture(mSelectWidth, mSelectHeight, 16);
        }
        mRT.generateMips = false;
        mRT.useMipMap = false;
        mRT.filterMode = FilterMode.Bilinear;
        // In the editor, PERFECT uses point filtering, matching the 1:1 size chosen for that case
        // in SetGameQuality.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            mRT.filterMode = (gameQuality == GameQuality.PERFECT ? FilterMode.Point : FilterMode.Bilinear);
        }
        // Reuses an existing FullTargetPanel under the 2D UI root or instantiates the prefab;
        // either way mFullTargetGO ends up as its FullTarget child.
        FullTargetChild = Singleton<UIManager>.GetSingleton().UIRoot2D.transform.FindChild("FullTargetPanel");
        if(FullTargetChild == null)
        {
            GameObject FullTargetPanelPrefab = ResourceManager.LoadPrefabCareLocal("FullTargetPanel");
            mFullTargetGO = GameObject.Instantiate(FullTargetPanelPrefab) as GameObject;
            mFullTargetGO.name = "FullTargetPanel";
            CommonUtils.AddChild(Singleton<UIManager>.GetSingleton().UIRoot2D, mFullTargetGO);
            mFullTargetGO = mFullTargetGO.transform.FindChild("FullTarget").gameObject;
        }
        else
        {
            mFullTargetGO = FullTargetChild.FindChild("FullTarget").gameObject;
        }
        UIRect fullTargetChildTra = mFullTargetGO.GetComponent<UIWidget>();
        // Zero offsets with relative 0 and 1 stretch the widget edge to edge over its parent, so
        // the smaller image is scaled up to fill the screen.
        fullTargetChildTra.leftAnchor.absolute = 0;
        fullTargetChildTra.leftAnchor.relative = 0.0f;
        fullTargetChildTra.rightAnchor.absolute = 0;
        fullTargetChildTra.rightAnchor.relative = 1.0f;
        fullTargetChildTra.bottomAnchor.absolute = 0;
        fullTargetChildTra.bottomAnchor.relative = 0.0f;
        fullTargetChildTra.topAnchor.absolute = 0;
        fullTargetChildTra.topAnchor.relative = 1.0f;
        
        mFullTargetGO.GetComponent<UITexture>().mainTexture = mRT;

        Singleton<CameraManager>.GetSingleton().Camera.targetTexture = mRT;
        foreach (var camera in delCaremas)
        {
            camera.targetTexture = mRT;
        }
    }

    public void SetGameQuality(GameQuality gameQuality, bool resetShadow = true)
    {
        mCurGameQuality = gameQuality;
        switch (gameQuality)
        {
            case GameQuality.LOW:
                int height = mLowHeight;
                if(mUseRT)
                {
                    // Width keeps the wanted aspect ratio at the level height: with a 1920 by 1080
                    // base, 1920 / 1080 * 480 = 853.33 truncates to 853, so LOW renders 853 by
                    // 480, Middle 1173 by 660 and HIGHT 1280 by 720.
                    mSelectWidth = (int)((float)mOrignalWidth / mOrignalHeight * height);
                    mSelectHeight = height;
                    BindRT(gameQuality);
                }
                else
                {
                    Screen.SetResolution((int)((float)mOrignalWidth / mOrignalHeight * height), height, true);
                }
                // Quality indexes refer to the project Quality Settings list: 0 for LOW, 1 for
                // Middle, 2 for both HIGHT and PERFECT.
                QualitySettings.SetQualityLevel(0, true);
                Singleton<SceneEffectManager>.GetSingleton().EnableBloomEffect(false);
                Debug.Log("cur : " + mSelectWidth +"x" + mSelectHeight);
                Singleton<UserCfgManager>.GetSingleton().ShowEnemyEdge = false;
                if (resetShadow)
                {
                    Singleton<UserCfgManager>.GetSingleton().ShadowOpen = false;
                }
                break;
            case GameQuality.Middle:
                int middleHeight = mMiddleHeight;
                if (mUseRT)
                {
                    mSelectWidth = (int)((float)mOrignalWidth / mOrignalHeight * middleHeight);
                    mSelectHeight = middleHeight;
                    BindRT(gameQuality);
                }
                else
                {
                    Screen.SetResolution((int)((float)mOrignalWidth / mOrignalHeight * middleHeight), middleHeight, true);
                }
                QualitySettings.SetQualityLevel(1, true);
                Singleton<SceneEffectManager>.GetSingleton().EnableBloomEffect(false);
                if (resetShadow)
                {
                    Singleton<UserCfgManager>.GetSingleton().ShadowOpen = true;
                }
                break;
            case GameQuality.HIGHT:
                QualitySettings.SetQualityLevel(2, true);
                if (mUseRT)
                {
                    mSelectWidth = (int)((float)mOrignalWidth / mOrignalHeight * mHighHeight);
                    mSelectHeight = mHighHeight;
                    BindRT(gameQuality);
                }
                else
                {
                    Screen.SetResolution((int)mOrignalWidth, mOrignalHeight, true);
                }
                Singleton<SceneEffectManager>.GetSingleton().EnableBloomEffect(true);
                if (resetShadow)
                {
                    Singleton<UserCfgManager>.GetSingleton().ShadowOpen = true;
                }
                Debug.Log("cur : " + mSelectWidth + "x" + mSelectHeight);
                break;
            case GameQuality.PERFECT:
                QualitySettings.SetQualityLevel(2, true);
                if (mUseRT)
                {
                    mSelectWidth = (int)((float)mOrignalWidth / mOrignalHeight * mPerfectHeight);
                    mSelectHeight = mPerfectHeight;
                    // In the editor PERFECT renders at the full base size instead of the height
                    // cap.
                    if (Application.platform == RuntimePlatform.WindowsEditor)
                    {
                        mSelectWidth = mOrignalWidth;
                        mSelectHeight = mOrignalHeight;
                    }
                    BindRT(gameQuality);
                }
                else
                {
                    Screen.SetResolution((int)mOrignalWidth, mOrignalHeight, true);
                }
                Singleton<SceneEffectManager>.GetSingleton().EnableBloomEffect(true);
                // Unlike the other levels, PERFECT turns shadows on even when resetShadow is
                // false.
                Singleton<UserCfgManager>.GetSingleton().ShadowOpen = true;
                Debug.Log("cur : " + mSelectWidth + "x" + mSelectHeight);
                break;
        }
        // ShadowEnable reads mCurGameQuality, which was set at the top, so shadow parameters match
        // the new level.
        ShadowEnable(Singleton<UserCfgManager>.GetSingleton().ShadowOpen);
    }

    public void Update()
    {
        if(!mUseRT)
        {
            return;
        }
        //当部分android机型上的onApplicationFocus方法无法触发
        if (mInited)
        {
            // Reapplies the stored level with the new size as base, passing false so the shadow
            // choice is kept.
            if (mOrignalWidth != mWantWidth || mOrignalHeight != mWantHeight)
            {
                mOrignalWidth = mWantWidth;
                mOrignalHeight = mWantHeight;
                SetGameQuality((GameQuality)Singleton<UserCfgManager>.GetSingleton().HuaZhi, false);
            }
        }
    }

    public void UpdateInPlayState()
    {
        // Outside play, during loading, in the main city or while a movie plays, the timer is
        // reset so only gameplay stretches count.
        if (GameStateType.GS_Play != Singleton<GameStateManager>.GetSingleton().CurrentState.GetStateType() || 
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().mState == UIModulesState.open ||
            Region.getCurRegionType() == PublicEnum.ERegionType.ERT_MainCity
            || MovieManager.mIsPlaing)
        {
            mLowFpsLastTime = 0;
            return;
        }
        // After more than 15 seconds below the threshold, and only if no prompt was dismissed, one
        // step down is offered and the timer restarts.
        if(mLowFpsLastTime > 15 && !mHuaZhiTiShiRunOnce)
        {
            // Above level 1, confirming saves HuaZhi - 1 and reapplies with resetShadow true, so
            // that level's default shadow setting replaces the user's; the other two callbacks
            // only close the box and set the flag.
            if(Singleton<UserCfgManager>.GetSingleton().HuaZhi > 1)
            {
                var ResStr = string.Format(StrTable.getStr(101397), mQuilaityStr[Singleton<UserCfgManager>.GetSingleton().HuaZhi - 1]);
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(101398), ResStr, "",
                    StrTable.getStr(100176), StrTable.getStr(100096),
                    delegate (UI2DBase self)
                    {
                        Singleton<UserCfgManager>.GetSingleton().HuaZhi = Singleton<UserCfgManager>.GetSingleton().HuaZhi - 1;
                        Singleton<SystemOptimizationManager>.GetSingleton().SetGameQuality((GameQuality)Singleton<UserCfgManager>.GetSingleton().HuaZhi, true);
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                        mHuaZhiTiShiRunOnce = true;
                    },
                    delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                        mHuaZhiTiShiRunOnce = true;
                    },
                     null);
                mLowFpsLastTime = 0;
            }
            else if(Singleton<UserCfgManager>.GetSingleton().HuaZhi == 1 && Singleton<UserCfgManager>.GetSingleton().ShadowOpen)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(101398), 
                    StrTable.getStr(101399), "",
                    StrTable.getStr(100176), StrTable.getStr(100096),
                    delegate (UI2DBase self)
                    {
                        Singleton<UserCfgManager>.GetSingleton().ShadowOpen = false;
                        Singleton<SystemOptimizationManager>.GetSingleton().ShadowEnable(false);
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                        mHuaZhiTiShiRunOnce = true;
                    },
                    delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                        mHuaZhiTiShiRunOnce = true;
                    },
                     null);
                mLowFpsLastTime = 0;
            }
        }
        // && binds tighter than ||, so the threshold is below 25 fps when IsJJCLike is true and
        // below 24 fps otherwise.
        if (GameManager.GetSingleton().IsJJCLike() && ShowFps.fps < 25.0f || 
            !GameManager.GetSingleton().IsJJCLike() && ShowFps.fps < 24.0f)
        {
            // The first half second is counted in fixed 0.03 steps per call, so passing 0.5 takes
            // 17 calls (17 * 0.03 = 0.51); after that unscaled frame time is added.
            if (mLowFpsLastTime < 0.5f)
            {
                mLowFpsLastTime += 0.03f;
            }
            else
            {
                mLowFpsLastTime += Time.unscaledDeltaTime;
            }
        }
        else
        {
            mLowFpsLastTime = 0;
        }
    }

    /// <summary>
    /// Maps a screen position into RenderTexture pixels: on a 1920 by 1080 screen with an 853 by
    /// 480 texture, (960, 540) becomes (426.5, 240).
    /// </summary>
    public void ModifyScreenPosition(ref Vector3 pos)
    {
        if(!mUseRT)
        {
            return;
        }
        pos.x = (float)pos.x / Screen.width * mSelectWidth;
        pos.y = (float)pos.y / Screen.height * mSelectHeight;
    }

    /// <summary>
    /// Does nothing before Init. In the editor it reapplies the level only when the texture or the
    /// main camera target has been lost.
    /// </summary>
    public void Reset()
    {
        if (!mInited)
        {
            return;
        }
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            SetGameQuality((GameQuality)Singleton<UserCfgManager>.GetSingleton().HuaZhi, false);
        }
        else
        {
            if(mRT == null || Singleton<CameraManager>.GetSingleton().Camera.targetTexture == null)
            {
                SetGameQuality((GameQuality)Singleton<UserCfgManager>.GetSingleton().HuaZhi, false);
            }
        }
       
        mLowFpsLastTime = 0;
    }

    public void ShadowEnable(bool enable)
    {
        // LOW has no case, so enabling at LOW keeps the previous shadow settings; disabling sets
        // the distance to 0, turning real-time shadows off.
        if(enable)
        {
            switch(mCurGameQuality)
            {
                case GameQuality.Middle:
                    QualitySettings.shadowDistance = 24;
                    QualitySettings.shadowResolution = ShadowResolution.Low;
                    QualitySettings.shadowProjection = ShadowProjection.CloseFit;
                    break;
                case GameQuality.HIGHT:
                    QualitySettings.shadowDistance = 27;
                    QualitySettings.shadowResolution = ShadowResolution.Medium;
                    QualitySettings.shadowProjection = ShadowProjection.StableFit;
                    break;
                case GameQuality.PERFECT:
                    QualitySettings.shadowDistance = 27;
                    QualitySettings.shadowResolution = ShadowResolution.Medium;
                    QualitySettings.shadowProjection = ShadowProjection.StableFit;
                    break;
            }
        }
        else
        {
            QualitySettings.shadowDistance = 0;
        }
        // The EN_FAKE_SHADOW event is posted on every call and carries the same flag.
        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FAKE_SHADOW);
        evt.AddParam("enable", enable);
        Singleton<EventManager>.GetSingleton().PostEvent(evt);
    }
}
}
