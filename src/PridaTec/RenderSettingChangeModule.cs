/*
 * Swaps the scene's global lighting, fog, directional light, camera and bloom setup for one fixed
 * preset, chosen by the UseType given to the constructor, and later puts the earlier setup back.
 * ChangeRenderSetting first calls MarkRenderSetting. That call copies the current RenderSettings
 * values, the directional light's transform and light values, any bloom and WJAmbient values, and
 * the camera's near plane and clear flags into fields, and it pauses the EnviromentNode animator.
 * ChangeRenderSetting then writes the preset. ResumeRenderSetting writes those fields back,
 * removes bloom or WJAmbient components that were absent at snapshot time, and restores the
 * animator. Calls should alternate Change then Resume on one instance, because every
 * ChangeRenderSetting overwrites the snapshot.
 */
using System;
using UnityEngine.Rendering;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// One instance holds one snapshot and one preset. The preset is fixed at construction, because
    /// mUseType is only assigned in the constructor.
    /// </summary>
    public class RenderSettingChangeModule
    {
        /// <summary>
        /// Each member selects one case of the switch in ChangeRenderSetting.
        /// </summary>
        public enum UseType : Int32
        {
            GuanKa,
            BuZhen,
            WJXiangXi,
            TianFu,
            CallCard,
            GongHui,
            KuangDong,
        }

        /// <summary>
        /// Read only by the switch in ChangeRenderSetting to pick which preset values are written.
        /// </summary>
        private UseType mUseType;
        /// <summary>
        /// Snapshot of the RenderSettings ambient and fog values, filled by MarkRenderSetting and
        /// written back unchanged by ResumeRenderSetting.
        /// </summary>
        private AmbientMode mAmbientMode;
        private Color mAmbientSkyColor;
        private Color mAmbientEquatorColor;
        private Color mAmbientGroundColor;
        private Single mAmbientIntensity;
        private Boolean mFogEnable;
        private Color mFogColor;
        private Single mFogStar;
        private Single mFogEnd;

        /// <summary>
        /// Snapshot of the directional light's local transform, color, intensities and shadow
        /// values. It is only filled when a light was found, so it can keep older values when there
        /// is none.
        /// </summary>
        private Vector3 mDirLightPos;
        private Quaternion mDirLightRot;
        private Color mDirLightColor;
        private Single mDirLightIntensity;
        private Single mDirLightBounceIntensity;
        private Single mShadowStrength;
        private Single mShadowBias;
        private Single mShadowNormalBias;
        private Single mShadowNearPlane;

        /// <summary>
        /// mEnableBloom means a BloomEffect was on the camera at snapshot time. When it is true,
        /// ResumeRenderSetting restores the four saved values; otherwise it destroys whatever
        /// effect a preset added.
        /// </summary>
        private Boolean mEnableBloom;
        private Single mBloomThreshold;
        private Single mBloomIntensity;
        private Single mBloomBlurSize;
        private Boolean mBloomOpen;

        /// <summary>
        /// false means the light object had no WJAmbient at snapshot time, so ResumeRenderSetting
        /// destroys any WJAmbient added by a preset instead of restoring the color and intensity.
        /// </summary>
        private Boolean mEnableWJAmbient;
        private Color mWJAmbientColor;
        private Single mWJAmbientIndensity;

        /// <summary>
        /// Cached light found by the name search in MarkRenderSetting. Once set, later snapshots
        /// reuse it and skip the search.
        /// </summary>
        private Light mDirLightCompoent;
        /// <summary>
        /// Live components, which may be the pre-existing ones or ones a preset added.
        /// ResumeRenderSetting sets each of them back to null when it destroys them.
        /// </summary>
        private BloomEffect mBloomEffect;
        private WJAmbient mWJAmbient;
        /// <summary>
        /// Camera and RenderSettings values that presets overwrite and that ResumeRenderSetting
        /// puts back.
        /// </summary>
        private Single mOldNearPlane;
        private CameraClearFlags mOldClearFlags;
        private Material mOldSkyBox;
        private DefaultReflectionMode mOldDefaultReflectionMode;
        /// <summary>
        /// Starts as true, and ResumeRenderSetting uses it only when it finds the animator. If the
        /// animator was already disabled at snapshot time, it stays disabled after resume.
        /// </summary>
        private Boolean mEnviromentNodeAnimatorState = true;
        public RenderSettingChangeModule(UseType type)
        {
            mUseType = type;
        }

        /// <summary>
        /// Fills the snapshot fields from the live scene. It runs at the start of each
        /// ChangeRenderSetting, so the saved values are the state just before the preset is
        /// written.
        /// </summary>
        private void MarkRenderSetting()
        {
            mAmbientMode = RenderSettings.ambientMode;
            mAmbientSkyColor = RenderSettings.ambientSkyColor;
            mAmbientEquatorColor = RenderSettings.ambientEquatorColor;
            mAmbientGroundColor = RenderSettings.ambientGroundColor;
            mAmbientIntensity = RenderSettings.ambientIntensity;
            mFogEnable = RenderSettings.fog;
            mFogColor = RenderSettings.fogColor;
            mFogStar = RenderSettings.fogStartDistance;
            mFogEnd = RenderSettings.fogEndDistance;
            mOldSkyBox = RenderSettings.skybox;
            mOldDefaultReflectionMode = RenderSettings.defaultReflectionMode;

            // The search runs only while no light is cached. Four names are tried in order: the
            // bare name in two capitalisations, then the same two as paths under EnviromentNode.
            // The first match wins. GameObject.Find returns only active objects. If nothing
            // matches, every light read and write in this class is skipped.
            if (null == mDirLightCompoent)
            {
                GameObject dirLightGo = GameObject.Find("Directional Light");
                if (null == dirLightGo)
                {
                    dirLightGo = GameObject.Find("Directional light");
                }

                if (null == dirLightGo)
                {
                    dirLightGo = GameObject.Find("EnviromentNode/Directional Light");
                }

                if (null == dirLightGo)
                {
                    dirLightGo = GameObject.Find("EnviromentNode/Directional light");
                }

                if (null != dirLightGo)
                {
                    // The found object may have no Light, in which case the field stays null and
                    // the null checks below skip the light.
                    mDirLightCompoent = dirLightGo.GetComponent<Light>();
                }
            }
            if (null != mDirLightCompoent)
            {
                mDirLightPos = mDirLightCompoent.transform.localPosition;
                mDirLightRot = mDirLightCompoent.transform.localRotation;
                mDirLightColor = mDirLightCompoent.color;
                mDirLightIntensity = mDirLightCompoent.intensity;
                mDirLightBounceIntensity = mDirLightCompoent.bounceIntensity;
                mShadowStrength = mDirLightCompoent.shadowStrength;
                mShadowBias = mDirLightCompoent.shadowBias;
                mShadowNormalBias = mDirLightCompoent.shadowNormalBias;
                mShadowNearPlane = mDirLightCompoent.shadowNearPlane;
            }

            // Only an effect already on the CameraManager camera is recorded here. If there is
            // none, mBloomEffect is null and a preset may add one later.
            mBloomEffect = Singleton<CameraManager>.GetSingleton().Camera.gameObject.GetComponent<BloomEffect>();
            if (null != mBloomEffect)
            {
                mEnableBloom = true;
                mBloomThreshold = mBloomEffect.threshold;
                mBloomIntensity = mBloomEffect.intensity;
                mBloomBlurSize = mBloomEffect.blurSize;
                mBloomOpen = mBloomEffect.enabled;
            }

            // WJAmbient is looked for on the light's own object, so without a light there is none.
            // The flag is reset on every snapshot, so it always describes the current scene rather
            // than an earlier call.
            mWJAmbient = null != mDirLightCompoent ? mDirLightCompoent.gameObject.GetComponent<WJAmbient>() : null;
            mEnableWJAmbient = false;
            if (null != mWJAmbient)
            {
                mEnableWJAmbient = true;
                mWJAmbientColor = mWJAmbient.Ambient;
                mWJAmbientIndensity = mWJAmbient.Indensity;
            }

            // Several presets set a near plane of 3 and change the clear flags, so both are saved
            // for ResumeRenderSetting.
            mOldNearPlane = Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
            mOldClearFlags = Singleton<CameraManager>.GetSingleton().Camera.clearFlags;
            // The EnviromentNode animator is disabled while the preset is active, and its previous
            // enabled state is kept so ResumeRenderSetting can set it back. If the node or the
            // Animator is missing, nothing is disabled.
            GameObject enviroment = GameObject.Find("EnviromentNode");
            if (null != enviroment)
            {
                Animator enviromentAnimator = enviroment.GetComponent<Animator>();
                if (null != enviromentAnimator)
                {
                    mEnviromentNodeAnimatorState = enviromentAnimator.enabled;
                    enviromentAnimator.enabled = false;
                }
            }
        }

        /// <summary>
        /// Takes a fresh snapshot, then writes the preset for mUseType. Any value a case does not
        /// write keeps its current scene value. For example, TianFu leaves ambientGroundColor, fog
        /// color and fog distances as they were.
        /// </summary>
        public void ChangeRenderSetting()
        {
            MarkRenderSetting();
            switch (mUseType)
            {
                case UseType.GuanKa:
                    // The config comes from two lookups. The selected difficulty, cast to Int32,
                    // indexes ChapterGuanKaControl.mCurSelectChapterID. The value found there
                    // indexes mGuanKaModelCfg. Every value below is copied from that config.
                    GuanKaModelCfg guanKaModelCfg = Singleton<GuanKaModelCfgMgr>.GetSingleton().mGuanKaModelCfg[ChapterGuanKaControl.mCurSelectChapterID[(Int32)ChapterGuanKaControl.mCurSelectNanDu]];
                    RenderSettings.ambientMode = guanKaModelCfg.mAmbientMode;
                    RenderSettings.ambientSkyColor = guanKaModelCfg.mAmbientSkyColor;
                    RenderSettings.ambientEquatorColor = guanKaModelCfg.mAmbientEquatorColor;
                    RenderSettings.ambientGroundColor = guanKaModelCfg.mAmbientGroundColor;
                    RenderSettings.ambientIntensity = guanKaModelCfg.mAmbientIntensity;
                    RenderSettings.fog = guanKaModelCfg.mFogEnable;
                    RenderSettings.fogColor = guanKaModelCfg.mFogColor;
                    // The camera background takes the fog color, so areas the camera clears to its
                    // background color match the fog.
                    Singleton<CameraManager>.GetSingleton().Camera.backgroundColor = RenderSettings.fogColor;
                    RenderSettings.fogStartDistance = guanKaModelCfg.mFogStar;
                    RenderSettings.fogEndDistance = guanKaModelCfg.mFogEnd;
                    if (null != mDirLightCompoent)
                    {
                        mDirLightCompoent.transform.localPosition = guanKaModelCfg.mDirLightPos;
                        mDirLightCompoent.transform.localRotation = guanKaModelCfg.mDirLightRot;
                        mDirLightCompoent.color = guanKaModelCfg.mDirLightColor;
                        mDirLightCompoent.intensity = guanKaModelCfg.mDirLightIntensity;
                        mDirLightCompoent.bounceIntensity = guanKaModelCfg.mDirLightBounceIntensity;
                        mDirLightCompoent.shadowStrength = guanKaModelCfg.mShadowStrength;
                        mDirLightCompoent.shadowBias = guanKaModelCfg.mShadowBias;
                        mDirLightCompoent.shadowNormalBias = guanKaModelCfg.mShadowNormalBias;
                        mDirLightCompoent.shadowNearPlane = guanKaModelCfg.mShadowNearPlane;
                    }

                    // Bloom is touched only when the config enables it. Otherwise a pre-existing
                    // effect keeps its values and enabled state.
                    if (guanKaModelCfg.mEnableBloom)
                    {
                        if (null == mBloomEffect)
                        {
                            // If no bloom was recorded at snapshot time, ResumeRenderSetting
                            // destroys an effect added here.
                            mBloomEffect = Singleton<CameraManager>.GetSingleton().Camera.gameObject.AddComponent<BloomEffect>();
                        }

                        if (null != mBloomEffect)
                        {
                            mBloomEffect.threshold = guanKaModelCfg.mBloomThreshold;
                            mBloomEffect.intensity = guanKaModelCfg.mBloomIntensity;
                            mBloomEffect.blurSize = guanKaModelCfg.mBloomBlurSize;
                        }
                    }
                    // Raises the near clip plane to 3 units. The GuanKa, TianFu, GongHui and
                    // KuangDong presets do the same, and the saved value comes back on resume.
                    Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane = 3f;
                    break;
                case UseType.BuZhen:
                    // Fixed values instead of a config. The equator and ground colors are not
                    // written, so they keep their current values.
                    RenderSettings.ambientMode = AmbientMode.Skybox;
                    RenderSettings.ambientSkyColor = new Color(0.2118f, 0.2274f, 0.2588f, 1f);
                    RenderSettings.ambientIntensity = 1f;
                    RenderSettings.fog = false;
                    if (null != mDirLightCompoent)
                    {
                        mDirLightCompoent.transform.localPosition = new Vector3(0f, 3.77f, 1.3f);
                        mDirLightCompoent.transform.localRotation = Quaternion.Euler(new Vector3(35.86f, -36.567f, -5.469f));
                        mDirLightCompoent.color = new Color(1f, 0.9843f, 0.8588f);
                        mDirLightCompoent.intensity = 0.5f;
                        mDirLightCompoent.bounceIntensity = 1f;
                        mDirLightCompoent.shadowStrength = 1f;
                        mDirLightCompoent.shadowBias = 0.15f;
                        mDirLightCompoent.shadowNormalBias = 0.1f;
                        mDirLightCompoent.shadowNearPlane = 0.2f;
                    }

                    // A WJAmbient is added to the light object only when it is missing and a light
                    // exists. Because mEnableWJAmbient was false at snapshot time,
                    // ResumeRenderSetting destroys the added one.
                    if (null == mWJAmbient && null != mDirLightCompoent)
                    {
                        mWJAmbient = mDirLightCompoent.gameObject.AddComponent<WJAmbient>();
                    }
                    if (null != mWJAmbient)
                    {
                        mWJAmbient.Ambient = new Color(0.5529f, 0.61568f, 0.6627f);
                        mWJAmbient.Indensity = 1.2f;
                    }
                    // A BloomEffect is added if absent only so it can be disabled, which leaves
                    // bloom off for this preset. On resume, an added effect is destroyed and a
                    // pre-existing one gets its saved enabled flag back.
                    if (null == mBloomEffect)
                    {
                        mBloomEffect = Singleton<CameraManager>.GetSingleton().Camera.gameObject.AddComponent<BloomEffect>();
                    }
                    if (null != mBloomEffect)
                    {
                        mBloomEffect.enabled = false;
                    }
                    break;
                // Trilight ambient with fog from 11 to 20 units. Those distances apply to linear
                // fog, and the fog mode itself is not changed here.
                case UseType.WJXiangXi:
                    RenderSettings.ambientMode = AmbientMode.Trilight;
                    RenderSettings.ambientSkyColor = new Color(0.3921f, 0.5647f, 0.6823f, 1f);
                    RenderSettings.ambientEquatorColor = new Color(0.05098f, 0.27058f, 0.4549f, 1f);
                    RenderSettings.ambientGroundColor = new Color(0.0274f, 0.05098f, 0.10196f);
                    RenderSettings.ambientIntensity = 1f;
                    RenderSettings.fog = true;
                    RenderSettings.fogColor = new Color(0.1098f, 0.4588f, 0.67058f, 1f);
                    Singleton<CameraManager>.GetSingleton().Camera.backgroundColor = RenderSettings.fogColor;
                    RenderSettings.fogStartDistance = 11f;
                    RenderSettings.fogEndDistance = 20f;
                    if (null != mDirLightCompoent)
                    {
                        mDirLightCompoent.transform.localPosition = new Vector3(-0.18f, 3.18f, -0.21f);
                        mDirLightCompoent.transform.localRotation = Quaternion.Euler(new Vector3(31f, -73f, 135f));
                        mDirLightCompoent.color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 1f);
                        mDirLightCompoent.intensity = 0.8f;
                        mDirLightCompoent.bounceIntensity = 1f;
                        mDirLightCompoent.shadowStrength = 1f;
                        mDirLightCompoent.shadowBias = 0.2f;
                        mDirLightCompoent.shadowNormalBias = 0f;
                        mDirLightCompoent.shadowNearPlane = 0.2f;
                    }

                    if (null == mWJAmbient && null != mDirLightCompoent)
                    {
                        mWJAmbient = mDirLightCompoent.gameObject.AddComponent<WJAmbient>();
                    }
                    if (null != mWJAmbient)
                    {
                        mWJAmbient.Ambient = new Color(0.5529f, 0.61568f, 0.66274f, 1f);
                        mWJAmbient.Indensity = 1.2f;
                    }
                    // Bloom is switched on through SceneEffectManager rather than through
                    // mBloomEffect, so this case sets no threshold, intensity or blur value
                    // itself.
                    Singleton<SceneEffectManager>.GetSingleton().EnableBloomEffect(true);
                    break;
                // Uses the same ambient colors and light position as WJXiangXi. It differs in
                // having fog off, a different light rotation and color, a WJAmbient intensity of
                // 0.3 instead of 1.2, and no bloom call.
                case UseType.CallCard:
                    RenderSettings.ambientMode = AmbientMode.Trilight;
                    RenderSettings.ambientSkyColor = new Color(0.3921f, 0.5647f, 0.6823f, 1f);
                    RenderSettings.ambientEquatorColor = new Color(0.05098f, 0.27058f, 0.4549f, 1f);
                    RenderSettings.ambientGroundColor = new Color(0.0274f, 0.05098f, 0.10196f);
                    RenderSettings.ambientIntensity = 1f;
                    RenderSettings.fog = false;
                    if (null != mDirLightCompoent)
                    {
                        mDirLightCompoent.transform.localPosition = new Vector3(-0.18f, 3.18f, -0.21f);
                        mDirLightCompoent.transform.localRotation = Quaternion.Euler(new Vector3(32.05148f, -61.78723f, 141.2603f));
                        mDirLightCompoent.color = new Color(1f, 0.957f, 0.84f, 1f);
                        mDirLightCompoent.intensity = 0.8f;
                        mDirLightCompoent.bounceIntensity = 1f;
                        mDirLightCompoent.shadowStrength = 1f;
                        mDirLightCompoent.shadowBias = 0.2f;
                        mDirLightCompoent.shadowNormalBias = 0f;
                        mDirLightCompoent.shadowNearPlane = 0.2f;
                    }

                    if (null == mWJAmbient && null != mDirLightCompoent)
                    {
                        mWJAmbient = mDirLightCompoent.gameObject.AddComponent<WJAmbient>();
                    }
                    if (null != mWJAmbient)
                    {
                        mWJAmbient.Ambient = new Color(0.553f, 0.6157f, 0.6627f, 1f);
                        mWJAmbient.Indensity = 0.3f;
                    }
                    break;
                // Only the sky and equator colors are written, both to the same grey. This preset
                // makes no WJAmbient or bloom change.
                case UseType.TianFu:
                    RenderSettings.ambientMode = AmbientMode.Trilight;
                    RenderSettings.ambientSkyColor = new Color(0.4901f, 0.4901f, 0.4901f, 1f);
                    RenderSettings.ambientEquatorColor = new Color(0.4901f, 0.4901f, 0.4901f, 1f);
                    RenderSettings.ambientIntensity = 1f;
                    RenderSettings.fog = false;
                    if (null != mDirLightCompoent)
                    {
                        mDirLightCompoent.transform.localPosition = new Vector3(0f, 3f, 0f);
                        mDirLightCompoent.transform.localRotation = Quaternion.Euler(new Vector3(50f, -30f, -0.000001328236f));
                        mDirLightCompoent.color = new Color(1f, 0.9568f, 0.8392f, 1f);
                        mDirLightCompoent.intensity = 1f;
                        mDirLightCompoent.bounceIntensity = 1f;
                        mDirLightCompoent.shadowStrength = 1f;
                        mDirLightCompoent.shadowBias = 0.05f;
                        mDirLightCompoent.shadowNormalBias = 0.4f;
                        mDirLightCompoent.shadowNearPlane = 0.2f;
                    }
                    Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane = 3f;
                    break;
                case UseType.GongHui:
                    // Colors are parsed from hex strings by ColorUtility.TryParseHtmlString. Six
                    // digits give RRGGBB with alpha 1, and eight digits give RRGGBBAA.
                    GuanKaModelCfg guanKaModelCfg1 = Singleton<GuanKaModelCfgMgr>.GetSingleton().mGuanKaModelCfg[2];
                    RenderSettings.ambientMode = AmbientMode.Trilight;
                    Color colorHtml;
                    ColorUtility.TryParseHtmlString("#E7DEF1", out colorHtml);
                    RenderSettings.ambientSkyColor = colorHtml;
                    ColorUtility.TryParseHtmlString("#005DAB", out colorHtml);
                    RenderSettings.ambientEquatorColor = colorHtml;
                    ColorUtility.TryParseHtmlString("#5D80FF", out colorHtml);
                    RenderSettings.ambientGroundColor = colorHtml;
                    RenderSettings.ambientIntensity = 1f;
                    RenderSettings.fog = true;
                    ColorUtility.TryParseHtmlString("#4E91FFFF", out colorHtml);
                    RenderSettings.fogColor = colorHtml;
                    Singleton<CameraManager>.GetSingleton().Camera.backgroundColor = RenderSettings.fogColor;
                    RenderSettings.fogStartDistance = 50f;
                    RenderSettings.fogEndDistance = 200f;
                    // The skybox material is loaded synchronously and cast with as, so an asset
                    // that is not a Material leaves the skybox null. The clear flags are set to
                    // Skybox below, so this material is what the camera draws behind the scene.
                    // The previous skybox is held in mOldSkyBox.
                    RenderSettings.skybox = ResourceControl.ResourceManager.loadImmediate("GongHui/Scene_GH_sky01", typeof(Material), ResourceControl.ResourceType.ASSET, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1).Asset as Material;
                    if (null != mDirLightCompoent)
                    {
                        mDirLightCompoent.transform.localPosition = new Vector3(0f, 23.47f, 0f);
                        // These angles are converted from strings with the current culture, which
                        // GameManager sets to the invariant culture at start, so '.' is the decimal
                        // separator.
                        Quaternion guanKaQuaternion = Quaternion.Euler(new Vector3(Convert.ToSingle("42.24706"), Convert.ToSingle("123.275"), Convert.ToSingle("-3.66629")));
                        mDirLightCompoent.transform.localRotation = guanKaQuaternion;
                        ColorUtility.TryParseHtmlString("#FFE388", out colorHtml);
                        mDirLightCompoent.color = colorHtml;
                        mDirLightCompoent.intensity = 1.6f;
                        mDirLightCompoent.bounceIntensity = 1f;
                        mDirLightCompoent.shadowStrength = 1f;
                        mDirLightCompoent.shadowBias = 0.1f;
                        mDirLightCompoent.shadowNormalBias = 0.3f;
                        mDirLightCompoent.shadowNearPlane = 0.2f;
                    }

                    // The effect is added if absent and given fixed values. Its enabled state is
                    // not written here, so a pre-existing disabled effect stays disabled.
                    if (null == mBloomEffect)
                    {
                        mBloomEffect = Singleton<CameraManager>.GetSingleton().Camera.gameObject.AddComponent<BloomEffect>();
                    }
                    if (null != mBloomEffect)
                    {
                        mBloomEffect.threshold = 0.3f;
                        mBloomEffect.intensity = 0.2f;
                        mBloomEffect.blurSize = 1.2f;
                    }
                    Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane = 3f;
                    // Needed for the loaded skybox to be drawn. mOldClearFlags restores the
                    // previous flags.
                    Singleton<CameraManager>.GetSingleton().Camera.clearFlags = CameraClearFlags.Skybox;
                    break;
                case UseType.KuangDong:
                    // Same overall shape as GongHui, but with no skybox material, a Custom
                    // reflection mode and different colors and light values.
                    RenderSettings.ambientMode = AmbientMode.Trilight;
                    Color kuangDongColorHtml;
                    ColorUtility.TryParseHtmlString("#2D47AA", out kuangDongColorHtml);
                    RenderSettings.ambientSkyColor = kuangDongColorHtml;
                    ColorUtility.TryParseHtmlString("#101F63", out kuangDongColorHtml);
                    RenderSettings.ambientEquatorColor = kuangDongColorHtml;
                    ColorUtility.TryParseHtmlString("#39209D", out kuangDongColorHtml);
                    RenderSettings.ambientGroundColor = kuangDongColorHtml;
                    RenderSettings.ambientIntensity = 0.85f;
                    RenderSettings.fog = true;
                    // colorHtml is the variable declared in the GongHui section. All sections of
                    // one switch share a single scope, and the out argument assigns it before use,
                    // so renaming or moving that declaration breaks this case.
                    ColorUtility.TryParseHtmlString("#2F4DBC05", out colorHtml);
                    RenderSettings.fogColor = colorHtml;
                    Singleton<CameraManager>.GetSingleton().Camera.backgroundColor = RenderSettings.fogColor;
                    RenderSettings.fogStartDistance = 50f;
                    RenderSettings.fogEndDistance = 200f;
                    // Reflection mode and skybox were both saved by MarkRenderSetting and are
                    // written back on resume. With no skybox material, the Skybox clear flag set
                    // below makes the camera clear to its background color, which was just set to
                    // the fog color.
                    RenderSettings.defaultReflectionMode = DefaultReflectionMode.Custom;
                    RenderSettings.skybox = null;
                    if (null != mDirLightCompoent)
                    {
                        mDirLightCompoent.transform.localPosition = new Vector3(-4.2f, 60.75f, 2.8f);
                        Quaternion kuangDongquaternion = Quaternion.Euler(new Vector3(Convert.ToSingle("65.66772"), Convert.ToSingle("23.47253"), Convert.ToSingle("-57.28677")));
                        mDirLightCompoent.transform.localRotation = kuangDongquaternion;
                        ColorUtility.TryParseHtmlString("#FFBC76", out colorHtml);
                        mDirLightCompoent.color = colorHtml;
                        mDirLightCompoent.intensity = 0.55f;
                        mDirLightCompoent.bounceIntensity = 1f;
                        mDirLightCompoent.shadowStrength = 1f;
                        mDirLightCompoent.shadowBias = 0.15f;
                        mDirLightCompoent.shadowNormalBias = 0f;
                        mDirLightCompoent.shadowNearPlane = 0.2f;
                    }

                    // Added if absent and given fixed values, as in GongHui. The enabled flag is
                    // left as it is.
                    if (null == mBloomEffect)
                    {
                        mBloomEffect = Singleton<CameraManager>.GetSingleton().Camera.gameObject.AddComponent<BloomEffect>();
                    }
                    if (null != mBloomEffect)
                    {
                        mBloomEffect.threshold = 0.2f;
                        mBloomEffect.intensity = 0.8f;
                        mBloomEffect.blurSize = 1f;
                    }
                    Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane = 3f;
                    Singleton<CameraManager>.GetSingleton().Camera.clearFlags = CameraClearFlags.Skybox;
                    break;
            }
        }

        /// <summary>
        /// Writes every snapshot field back to the scene. It expects ChangeRenderSetting to have
        /// run first on this instance; otherwise the fields hold their default values, and those
        /// are what gets written.
        /// </summary>
        public void ResumeRenderSetting()
        {
            RenderSettings.ambientMode = mAmbientMode;
            RenderSettings.ambientSkyColor = mAmbientSkyColor;
            RenderSettings.ambientEquatorColor = mAmbientEquatorColor;
            RenderSettings.ambientGroundColor = mAmbientGroundColor;
            RenderSettings.ambientIntensity = mAmbientIntensity;
            RenderSettings.fog = mFogEnable;
            RenderSettings.fogColor = mFogColor;
            // The background is set from the restored fog color, and no separate background value
            // is kept.
            Singleton<CameraManager>.GetSingleton().Camera.backgroundColor = RenderSettings.fogColor;
            RenderSettings.fogStartDistance = mFogStar;
            RenderSettings.fogEndDistance = mFogEnd;
            RenderSettings.skybox = mOldSkyBox;
            RenderSettings.defaultReflectionMode = mOldDefaultReflectionMode;

            if (null != mDirLightCompoent)
            {
                mDirLightCompoent.transform.localPosition = mDirLightPos;
                mDirLightCompoent.transform.localRotation = mDirLightRot;
                mDirLightCompoent.color = mDirLightColor;
                mDirLightCompoent.intensity = mDirLightIntensity;
                mDirLightCompoent.bounceIntensity = mDirLightBounceIntensity;
                mDirLightCompoent.shadowStrength = mShadowStrength;
                mDirLightCompoent.shadowBias = mShadowBias;
                mDirLightCompoent.shadowNormalBias = mShadowNormalBias;
                mDirLightCompoent.shadowNearPlane = mShadowNearPlane;
            }

            // An effect that existed at snapshot time gets its values and enabled flag back.
            // Otherwise any effect present was added by a preset and is removed. DestroyImmediate
            // removes it at once, so the next MarkRenderSetting does not find it on the camera.
            if (mEnableBloom && null != mBloomEffect)
            {
                mBloomEffect.threshold = mBloomThreshold;
                mBloomEffect.intensity = mBloomIntensity;
                mBloomEffect.blurSize = mBloomBlurSize;
                mBloomEffect.enabled = mBloomOpen;
            }
            else
            {
                if (null != mBloomEffect)
                {
                    UnityEngine.Object.DestroyImmediate(mBloomEffect);
                }
                mBloomEffect = null;
            }

            // Same restore-or-destroy rule as bloom, decided by whether a WJAmbient existed at
            // snapshot time.
            if (mEnableWJAmbient)
            {
                mWJAmbient.Ambient = mWJAmbientColor;
                mWJAmbient.Indensity = mWJAmbientIndensity;
            }
            else
            {
                if (null != mWJAmbient)
                {
                    UnityEngine.Object.DestroyImmediate(mWJAmbient);
                }

                mWJAmbient = null;
            }

            // Restores the camera values and re-enables the EnviromentNode animator only if it was
            // enabled at snapshot time.
            Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane = mOldNearPlane;
            Singleton<CameraManager>.GetSingleton().Camera.clearFlags = mOldClearFlags;
            GameObject enviroment = GameObject.Find("EnviromentNode");
            if (null != enviroment)
            {
                Animator enviromentAnimator = enviroment.GetComponent<Animator>();
                if (null != enviromentAnimator)
                {
                    enviromentAnimator.enabled = mEnviromentNodeAnimatorState;
                }
            }
        }
    }
}
