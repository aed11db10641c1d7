/*
 * Fits the game view into an aspect-ratio band from 3:2 to 1.778 by setting the viewport rect of
 * every registered camera. Screens narrower than the band get bars above and below, and wider
 * screens get bars at the sides. Init and Update run the same sequence: recompute the ratios,
 * create a back camera once if bars are needed, apply the rect to all registered cameras, and pass
 * the target resolution to the optimisation manager. Update reruns this only when the screen ratio
 * changes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// 屏幕适配系统 
    /// 注意：该系统几乎是全局应用，一定要了解清楚其使用方法及特例
    /// </summary>
    public class ScreenAdapterSystem
    {
        public static void Init()
        {
            CalculateAdapterInfo();
            NeedBackCamera();
            Adapter();
            // The width uses the clamped ratio, so a 2400x1080 screen asks for 1920x1080: 1080 *
            // 1.778 = 1920.24, truncated to 1920.
            Singleton<SystemOptimizationManager>.GetSingleton().mWantWidth = (int)((float)Screen.height * AdapterRadio);
            Singleton<SystemOptimizationManager>.GetSingleton().mWantHeight = Screen.height;
        }

        public static float MinScreenRadio = 3.0f / 2.0f;   //屏幕最小宽高比 3/2
        public static float MaxScreenRadio = 1.778f;        // 屏幕最大宽高比
        /// <summary>
        /// These initialisers read Screen once when the type loads; CalculateAdapterInfo overwrites
        /// them.
        /// </summary>
        public static float ScreenRadio = (float)Screen.width / (float)Screen.height;   // 当前屏幕的宽高比
        public static int   ManualHeight = 640;     // 控件设计(标准)高度
        public static int   ManualWidth = (int)(640f * ScreenRadio);             // 控件设计(标准)宽度
        public static Rect  AdapterRect = new Rect();       // 摄像机适配矩形
        public static int   AdapterHeight = ManualHeight;   // 可视高度 
        /// <summary>
        /// Starts at 960 (640 * 1.5), and AdapterRadio at zero, until CalculateAdapterInfo runs.
        /// </summary>
        public static int   AdapterWidth = (int)((float)ManualHeight * MinScreenRadio);    // 可视宽度
        public static float AdapterRadio = 0.0f;            // 可视宽高比
        public static GameObject mBackCamera = null;         // 背后摄像机

        public static void CalculateAdapterInfo()
        {
            ScreenRadio = (float)Screen.width / (float)Screen.height;
            ManualWidth = (int)(640f * ScreenRadio);
            // 设置摄像机的适配显示区域
            if (ScreenRadio < MinScreenRadio)       // 屏幕宽高<3/2
            {
                // Letterbox: on a 4:3 screen (1.333) the height fraction is 1.333 / 1.5 = 0.889,
                // centred at y = 0.056.
                AdapterRect = new Rect(0, (1 - ScreenRadio / MinScreenRadio) / 2, 1, ScreenRadio / MinScreenRadio);
            }
            else if (ScreenRadio > MaxScreenRadio)  // 屏幕宽高>最大宽高比
            {
                // Pillarbox: on a 2:1 screen the width fraction is 1.778 / 2 = 0.889, centred at x
                // = 0.056.
                AdapterRect = new Rect((1 - MaxScreenRadio / ScreenRadio) / 2, 0, MaxScreenRadio / ScreenRadio, 1);
            }
            else
            {
                AdapterRect = new Rect(0, 0, 1, 1);
            }

            // 设置可视高度 宽度
            AdapterHeight = ManualHeight;

            // 设置可视显示宽高比
            AdapterRadio = ScreenRadio;
            if (ScreenRadio < MinScreenRadio)
            {
                AdapterRadio = MinScreenRadio;
            }
            else if (ScreenRadio > MaxScreenRadio)
            {
                AdapterRadio = MaxScreenRadio;
            }

            // 设置可视宽度 = 可视高度 * 可视宽高比
            AdapterWidth = (int)((float)ManualHeight * AdapterRadio);
        }

        public static void NeedBackCamera()
        {
            if (null == mBackCamera)
            {
                // Created only when bars are needed; it clears to black and draws nothing (culling
                // mask 0). Once made, it is kept even if the ratio later moves inside the band.
                if (ScreenRadio < MinScreenRadio || ScreenRadio > MaxScreenRadio)
                {
                    mBackCamera = new GameObject();
                    mBackCamera.name = "Back Camera";

                    Camera backCamera          = mBackCamera.AddComponent<Camera>();
                    backCamera.clearFlags      = CameraClearFlags.SolidColor;
                    backCamera.backgroundColor = new Color(0, 0, 0, 0);
                    backCamera.cullingMask     = 0;
                    backCamera.depth           = 0.0f;
                    backCamera.renderingPath   = RenderingPath.UsePlayerSettings;

                    if (Application.isPlaying)
                    {
                        GameObject.DontDestroyOnLoad(mBackCamera);
                    }
                }
            }
        }

        private static List<Camera> mAllRegisterCamera = new List<Camera>();

        /// <summary>
        /// A duplicate is ignored with a warning. A new camera gets the current rect at once, and
        /// it gets the rect again whenever Init or Update reapplies it.
        /// </summary>
        public static void RegisterCamera(Camera camera)
        {
            if (mAllRegisterCamera.Contains(camera))
            {
                Debug.LogWarning("have exist!!!");
                return;
            }

            mAllRegisterCamera.Add(camera);

            // 设置摄像机的可适配区域
            Adapter(camera);
        }

        /// <summary>
        /// Removal only stops future rect updates; the camera keeps the rect it last received.
        /// </summary>
        public static void UnRegisterCamera(Camera camera)
        {
            if (!mAllRegisterCamera.Contains(camera))
            {
                Debug.LogWarning("not exist!!!");
                return;
            }

            mAllRegisterCamera.Remove(camera);
        }

        public static void Adapter()
        {
            for (int i = 0; i < mAllRegisterCamera.Count; ++i)
            {
                // 设置摄像机的可适配区域
                mAllRegisterCamera[i].rect = AdapterRect;
            }
        }

        public static void Adapter(Camera camera)
        {
            // 设置摄像机的可适配区域
            camera.rect = AdapterRect;
        }

        /// <summary>
        /// 屏幕窗口进行插值
        /// </summary>
        public static float InterpolationWithScreenRadio(float valueInMinScreenRadio, float valueInMaxScreenRadio)
        {
            // Reads the live screen size rather than ScreenRadio, so the result does not wait for
            // Update.
            float screenRadio = (float)Screen.width / (float)Screen.height;
            float adapterRadio = screenRadio;
            if (screenRadio < MinScreenRadio)
            {
                adapterRadio = MinScreenRadio;
            }
            else if (screenRadio > MaxScreenRadio)
            {
                adapterRadio = MaxScreenRadio;
            }

            // Linear blend across the band: 1.5 returns the first value, 1.778 the second, and
            // 1.639 (halfway) the midpoint. Ratios outside the band are clamped, so the result
            // never goes past either value.
            return valueInMinScreenRadio + (adapterRadio - MinScreenRadio) / (MaxScreenRadio - MinScreenRadio) * (valueInMaxScreenRadio - valueInMinScreenRadio);
        }

        public static void Update()
        {
            // Uses an exact float comparison; any size change that alters the ratio reruns the
            // whole sequence, including the back-camera check.
            if (ScreenRadio != ((float)Screen.width / (float)Screen.height))
            {
                CalculateAdapterInfo();
                NeedBackCamera();
                Adapter();
                Singleton<SystemOptimizationManager>.GetSingleton().mWantWidth = (int)((float)Screen.height * AdapterRadio);
                Singleton<SystemOptimizationManager>.GetSingleton().mWantHeight = Screen.height;

            }
        }
    }
}
