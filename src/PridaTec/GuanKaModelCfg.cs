/*
 * Holds one chapter's scene setup, parsed from a single pre-split row: scene and relic name lists,
 * integer view points, camera bounds and tag values, the path effect name, and the ambient light,
 * fog, directional light, shadow and bloom settings. The constructor reads fields strictly in
 * sequence through one running index that starts at 1, skipping the row's leading marker field.
 * The column order in the data file must therefore match the assignment order exactly. Bracketed
 * vector columns go through GuanKaModelCfgMgr.ConvertToVector3, and any malformed number makes
 * Convert throw out of the constructor.
 */
using System;
using ResourceControl;
using UnityEngine;
using UnityEngine.Rendering;

namespace PridaTec
{
    /// <summary>
    /// 副本场景资源，摄像机起始位置，观战摄像机视点
    /// </summary>
    public class GuanKaModelCfg
    {
        private static string[] GuanKaViewPointSeparators = { "," };
        /// <summary>
        /// Apostrophe, comma and bar are interchangeable separators here, so "1'2,3|4" yields four
        /// numbers.
        /// </summary>
        private static string[] CameraRangeSeparators = { "'", "," };
        private static string[] GuanKaCameraTagSeparators = { "'", ",", "|" };
        private static string[] ColorSeparators = { "," };

        public int mChapterID;

        public string[] mSceneModelName;
        public string mGuanKaInfo;
        public int[] mGuanKaViewPoint;
        public string mGuanKaModel;
        public string[] mRelicPath;
        public string mRelicInfo;
        //摄像机边界
        public float[] mCameraRange = new float[4];

        /// <summary>
        /// Slots 0 and 1 are not filled from the row and keep 0; the constructor writes only slots
        /// 2 to 21.
        /// </summary>
        public float[] mGuanKaCameraTag = new float[22];

        /// <summary>
        /// 过关路线特效
        /// </summary>
        public string mGuanKaPathParticle;
        //============场景光================
        public AmbientMode mAmbientMode;

        public Color mAmbientSkyColor;
        public Color mAmbientEquatorColor;
        public Color mAmbientGroundColor;
        public float mAmbientIntensity;

        public bool mFogEnable;
        public Color mFogColor;
        public float mFogStar;
        public float mFogEnd;
        public Vector3 mDirLightPos;
        public Quaternion mDirLightRot;
        public Color mDirLightColor;
        public float mDirLightIntensity;
        public float mDirLightBounceIntensity;
        public float mShadowStrength;
        public float mShadowBias;
        public float mShadowNormalBias;
        public float mShadowNearPlane;

        public bool mEnableBloom;
        public float mBloomThreshold;
        public float mBloomIntensity;
        public float mBloomBlurSize;

        public GuanKaModelCfg(string[] items)
        {
            int index = 1;
            mChapterID = Convert.ToInt32(items[index++]);

            // Empty pieces are kept, so "a||b" gives three names with an empty middle one.
            mSceneModelName = items[index++].Split('|');
            mGuanKaInfo = items[index++];
            // Empty pieces are dropped, so "3,,5" gives the two view points 3 and 5, and a column
            // of only commas gives a zero-length array.
            string[] viewPoints = items[index++].Split(GuanKaViewPointSeparators, StringSplitOptions.RemoveEmptyEntries);
            mGuanKaViewPoint = new int[viewPoints.Length];
            for (int i = 0; i < mGuanKaViewPoint.Length; ++i)
            {
                mGuanKaViewPoint[i] = Convert.ToInt32(viewPoints[i]);
            }

            mGuanKaModel = items[index++];
            mRelicPath = items[index++].Split('|');
            mRelicInfo = items[index++];

            // At least four numbers are needed; extra ones are ignored, and fewer throw
            // IndexOutOfRangeException. Example: "0'0,50,30" fills the range with 0, 0, 50, 30.
            string[] cameraRangeItems = items[index++].Split(CameraRangeSeparators, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < mCameraRange.Length; ++i)
            {
                mCameraRange[i] = Convert.ToSingle(cameraRangeItems[i]);
            }
            // Piece i-2 goes to slot i, so the column must hold at least 20 numbers; any beyond
            // that are ignored.
            string[] guanKaCameraTag = items[index++].Split(GuanKaCameraTagSeparators, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 2; i < mGuanKaCameraTag.Length; ++i)
            {
                mGuanKaCameraTag[i] = Convert.ToSingle(guanKaCameraTag[i-2]);
            }

            mGuanKaPathParticle = items[index++];

            // 场景光
            mAmbientMode = (AmbientMode)Convert.ToInt32(items[index++]);
            // Colors are parsed in the HTML notation ColorUtility accepts, such as "#RRGGBB"; the
            // bool result of each parse is discarded.
            ColorUtility.TryParseHtmlString(items[index++], out mAmbientSkyColor);
            ColorUtility.TryParseHtmlString(items[index++], out mAmbientEquatorColor);
            ColorUtility.TryParseHtmlString(items[index++], out mAmbientGroundColor);
            
            mAmbientIntensity = Convert.ToSingle(items[index++]);
            // 场景fog
            mFogEnable = (1 == Convert.ToInt32(items[index++]));
            ColorUtility.TryParseHtmlString(items[index++], out mFogColor);
            mFogStar = Convert.ToSingle(items[index++]);
            mFogEnd = Convert.ToSingle(items[index++]);
            // 主光源
            mDirLightPos = GuanKaModelCfgMgr.ConvertToVector3(items[index++]);
            // The column holds Euler angles in degrees, for example "(30,45,0)", and is turned
            // into a rotation here.
            mDirLightRot = Quaternion.Euler(GuanKaModelCfgMgr.ConvertToVector3(items[index++]));
            ColorUtility.TryParseHtmlString(items[index++], out mDirLightColor);
            mDirLightIntensity = Convert.ToSingle(items[index++]);
            mDirLightBounceIntensity = Convert.ToSingle(items[index++]);
            // 阴影
            mShadowStrength = Convert.ToSingle(items[index++]);
            mShadowBias = Convert.ToSingle(items[index++]);
            mShadowNormalBias = Convert.ToSingle(items[index++]);
            mShadowNearPlane = Convert.ToSingle(items[index++]);

            // Only the exact value 1 turns bloom on; 0, 2 or -1 all leave it off, and the fog flag
            // above uses the same rule.
            mEnableBloom = (1 == Convert.ToInt32(items[index++]));
            mBloomThreshold = Convert.ToSingle(items[index++]);
            mBloomIntensity = Convert.ToSingle(items[index++]);
            mBloomBlurSize = Convert.ToSingle(items[index++]);
        }
    }
}
