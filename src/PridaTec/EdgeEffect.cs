/*
 * Draws an outline around objects on the "EgdeRole" layer. A hidden helper camera copies the main
 * camera and renders only that layer into a temporary texture. One material turns that texture
 * into a mask, which is downsampled and blurred softness times. An apply material then combines
 * the sharp and blurred masks with the camera image. Init must run first to fetch the three
 * materials from the scene effect manager; if any is missing, the effect is marked unsupported and
 * frames pass through unchanged.
 */
using UnityEngine;

namespace PridaTec
{
    // To force the camera render, use the following code:
    //  camera.targetTexture = tempRT;
    //  camera.Render
    public class EdgeEffect : global::ImageEffectBase 
    {
        #region member

        public Texture textureRamp;
        public float rampOffset = 0;
        public float intensity = 1.5f;
        /// <summary>
        /// Number of blur rounds; at 0 the blurred mask is only the half-size copy of the sharp
        /// mask.
        /// </summary>
        public int softness = 0;
        /// <summary>
        /// Scales blur offsets measured in units of 1/512 of texture space; 0.1 gives about 0.0002.
        /// </summary>
        public float spread = 0.1f;
        public static Color defaultCol = new Color(0.02353f, 1f, 1f, 1f);
        private Color color = Color.red;

        public Shader blurShader = null;
        private Material blurMaterial = null;

        public Shader creaseApplyShader = null;
        private Material creaseApplyMaterial = null;

        public Shader converWhiteShader = null;
        private Material converWhiteMaterial = null;

        /// <summary>
        /// Created on the first frame that renders the effect, destroyed in OnDisable, hidden, and
        /// kept across scene loads.
        /// </summary>
        private GameObject tempCamera = null;

        public bool mIsOpen = true;

        #endregion

        #region function

    	// Fetches the materials used by the effect
    	public bool Init()
        {
            if (Singleton<SceneEffectManager>.GetSingleton().mBlurMaterial != null)
            {
                blurMaterial = Singleton<SceneEffectManager>.GetSingleton().mBlurMaterial;
            }
            else
            {
                isSupported = false;
            }

            if (Singleton<SceneEffectManager>.GetSingleton().mCreaseApplyMaterial != null)
            {
                creaseApplyMaterial = Singleton<SceneEffectManager>.GetSingleton().mCreaseApplyMaterial;
                // Within this class, intensity reaches the material only here, so changing the
                // field takes effect when Init runs again.
                creaseApplyMaterial.SetFloat("intensity", intensity);
                creaseApplyMaterial.SetColor("edgeColor", defaultCol);
            }
            else
            {
                isSupported = false;
            }

            if (Singleton<SceneEffectManager>.GetSingleton().mConverWhiteMaterial != null)
            {
                converWhiteMaterial = Singleton<SceneEffectManager>.GetSingleton().mConverWhiteMaterial;
            }
            else
            {
                isSupported = false;
            }

            // Disable if we don't support image effects
            if (!isSupported)
            {
                ReportAutoDisable();
            }

            return isSupported;
        }
    	
    	// Called by camera to apply image effect
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // When mIsOpen is false the frame is copied unchanged, and no helper camera is
            // created.
            if (!isSupported || !mIsOpen)
            {
                Graphics.Blit(source, destination);
                return;
            }

            
            if (tempCamera == null)
            {
                tempCamera = new GameObject("EdgeEffectCamera", typeof(Camera));
                // Kept inactive so it never renders on its own; it draws only through the explicit
                // Render call below.
                tempCamera.SetActive(false);
                tempCamera.hideFlags = HideFlags.HideAndDontSave;
                DontDestroyOnLoad(tempCamera);
            }
            

            // Settings are copied every frame so the helper follows the main camera. The overrides
            // below must come after the copy or CopyFrom would replace them.
            tempCamera.GetComponent<Camera>().CopyFrom(Singleton<CameraManager>.GetSingleton().Camera);
            tempCamera.GetComponent<Camera>().cullingMask = LayerMask.GetMask("EgdeRole");
            // A transparent black clear leaves every pixel with no outlined object empty in the
            // mask.
            tempCamera.GetComponent<Camera>().backgroundColor =new Color(0,0,0,0);
            tempCamera.GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
            tempCamera.GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);

            int width = source.width;
            int height = source.height;

            RenderTexture tempRT0 = RenderTexture.GetTemporary(width, height, 24);

            tempCamera.GetComponent<Camera>().targetTexture = tempRT0;
            tempCamera.GetComponent<Camera>().Render();
            
            // creaseRT0 holds the full-resolution mask until the final pass, where it feeds
            // _HrDepthTex.
            RenderTexture creaseRT0 = RenderTexture.GetTemporary(width, height, 24);
            Graphics.Blit(tempRT0, creaseRT0, converWhiteMaterial);
            RenderTexture.ReleaseTemporary(tempRT0);

            // Dividing the horizontal offset by grabAspect makes the blur span the same screen
            // distance both ways: at 1920x1080 the horizontal offset is 0.1/512/1.778.
            float grabAspect = 1.0f * width / (1.0f * height);

            float ov = 1.0f / 512;

            // Blur the applied texture
            RenderTexture rt = RenderTexture.GetTemporary(width >> 1, height >> 1, 24);
            Graphics.Blit(creaseRT0, rt);

            // Each round blurs vertically and then horizontally, releasing the previous texture
            // after each pass.
            for (int i = 0; i < softness; i++)
            {
                RenderTexture rt2 = RenderTexture.GetTemporary(width >> 1, height >> 1, 24);
                blurMaterial.SetVector("offsets", new Vector4(0.0f, spread * ov, 0.0f, 0.0f));
                Graphics.Blit(rt, rt2, blurMaterial);
                RenderTexture.ReleaseTemporary(rt);

                rt = rt2;
                rt2 = RenderTexture.GetTemporary(width >> 1, height >> 1, 24);

                blurMaterial.SetVector("offsets", new Vector4(spread * ov / grabAspect, 0.0f, 0.0f, 0.0f));
                Graphics.Blit(rt, rt2, blurMaterial);
                RenderTexture.ReleaseTemporary(rt);

                rt = rt2;

            }
            creaseApplyMaterial.SetTexture("_HrDepthTex", creaseRT0);
            creaseApplyMaterial.SetTexture("_LrDepthTex", rt);
            // The apply material reads the source frame plus both masks, so the masks are released
            // only after this pass.
            Graphics.Blit(source, destination, creaseApplyMaterial);
            
            RenderTexture.ReleaseTemporary(rt);
            RenderTexture.ReleaseTemporary(creaseRT0);
        }

        protected override void OnDisable()
    	{
            // The camera is destroyed and the field cleared, so the next OnRenderImage builds a
            // new camera.
            if (tempCamera)
            {
                DestroyImmediate(tempCamera);
            }
            tempCamera = null;
    	}

        public void SetColor(Color color)
        {
            this.color = color;
            // Needs Init to have found the apply material; otherwise creaseApplyMaterial is null
            // here.
            creaseApplyMaterial.SetColor("edgeColor", color);
        }

        public void ResetColor()
        {
            // Only the stored field changes; the material keeps the edgeColor last set by SetColor
            // or Init.
            color = defaultCol;
        }
        #endregion
    }
}
