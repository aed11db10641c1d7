/*
 * Blurs a render texture into a destination using the scene effect manager's shared blur material.
 * It makes one downsampling pass into a half-size texture, then two rounds of paired blur passes,
 * swapping temporary textures at each step. The static background texture field is not read or
 * written here.
 */
using UnityEngine;

namespace PridaTec
{
    [ExecuteInEditMode]
    [AddComponentMenu("OurEffectsBackGroundEffect")]
    public class BackGroundEffect 
    {
        public static RenderTexture mBackGroundRT = null;
        public static void BlurTexture(RenderTexture source, RenderTexture destination)
        {
            int       blurTimes           = 1;
            float     iterationOffsetMove = 3.0f;
            int       blurIteations       = 2;
            Material  material            = Singleton<SceneEffectManager>.GetSingleton().MobileBlurMat;
            // With blurTimes at 1 this is 1/2, so the first _Parameter is (1.5, -1.5).
            float     invIterationOffsetMove   = 1.0f / (1.0f * (1 << blurTimes));
            material.SetVector("_Parameter", new Vector4(iterationOffsetMove * invIterationOffsetMove, -iterationOffsetMove * invIterationOffsetMove, 0.0f, 0.0f));
            source.filterMode = FilterMode.Bilinear;
            // Shifting by blurTimes halves each side: a 1280x720 source gives 640x360 temporaries.
            int rtW = source.width >> blurTimes;
            int rtH = source.height >> blurTimes;
            RenderTexture rt = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);
            rt.filterMode = FilterMode.Bilinear;
            Graphics.Blit(source, rt, material, 0);
            for (int i = 0; i < blurIteations; i++)
            {
                // Offsets widen by one per round: round 0 sets (1.5, -1.5) and round 1 sets (2.5,
                // -2.5).
                float iterationOffset = (i * 1.0f);
                material.SetVector("_Parameter", new Vector4(iterationOffsetMove * invIterationOffsetMove + iterationOffset, -iterationOffsetMove * invIterationOffsetMove - iterationOffset, 0.0f, 0.0f));
                RenderTexture rt2 = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);
                rt2.filterMode = FilterMode.Bilinear;
                Graphics.Blit(rt, rt2, material, 1);
                // Each temporary is released as soon as its successor holds the result, so only
                // one is held between passes, and the last one is released after the final copy.
                RenderTexture.ReleaseTemporary(rt);
                rt = rt2;

                rt2 = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);
                rt2.filterMode = FilterMode.Bilinear;
                Graphics.Blit(rt, rt2, material, 2);
                RenderTexture.ReleaseTemporary(rt);
                rt = rt2;
            }
            // render the blurred result to the destination
            Graphics.Blit(rt, destination);
            RenderTexture.ReleaseTemporary(rt);
        }

    }
}
