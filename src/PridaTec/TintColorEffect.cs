/*
 * Tints a model by writing _TintColor through a MaterialPropertyBlock instead of editing the
 * material's colour. Each requester is a TintSrcObj keyed by its mSrc reference. TintColorObj
 * keeps a list of these requests and lets only the most recently added one drive the colour while
 * the others age, drops expired ones, and raises ChangeOver once none remain. ShadowObj pairs a
 * pooled model with a timer. EdgeObj moves an object onto the EgdeRole layer and restores its old
 * layer on Dispose.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    public class TintSrcObj
    {
        public System.Object mSrc;
        /// <summary>
        /// lastTime is the tint's duration and curTime how long it has run; TintColorObj.Update
        /// advances curTime.
        /// </summary>
        public float lastTime = 0.0f;
        public float curTime = 0.0f;
        public Color tintColor = Color.red;
        public bool mSmooth = true;

        public TintSrcObj(Color color, float time, System.Object src, bool smooth = true)
        {
            tintColor = color;
            curTime = 0.0f;
            lastTime = time;
            mSmooth = smooth;
            mSrc = src;
        }

        public void ReStart(Color color, float time, bool smooth)
        {
            // Restarts the timer for the same source without moving the entry's place in its
            // owner's list.
            lastTime = time;
            curTime = 0.0f;
            tintColor = color;
            mSmooth = smooth;
        }
    }

    /// <summary>
    /// 染色特效，不支持波光
    /// 
    /// 药水没有
    /// </summary>
    public class TintColorObj
    {
        PreDynamicGameModel pdgm;
        GameObject tintObj;
        public GameObject TintObj { get { return tintObj; } set { tintObj = value; } }
        SkinnedMeshRenderer smr;
        Material _objMaterial;		//材质对象
        public Material objMaterial
        {
            get
            {
                if (_objMaterial == null)
                {
                    // Lazily falls back to the pooled model's shared material, which needs pdgm to
                    // be set.
                    _objMaterial = pdgm.SkinmeshRender.sharedMaterial;
                }
                return _objMaterial;
            }
            set { _objMaterial = value; }
        }
        Color oldColor = Color.red;
        private MaterialPropertyBlock mMpb = new MaterialPropertyBlock();
        bool changeOver = false;
        public bool ChangeOver { get { return changeOver; } set { changeOver = value; } }

        List<TintSrcObj> mSrcs = new List<TintSrcObj>();
        List<TintSrcObj> mOverSrcs = new List<TintSrcObj>();

        public TintColorObj(GameObject obj, Color color, float time, System.Object src, bool smooth = true, bool materialChanged = false)
        {
            tintObj = obj;
            // In play mode with an unchanged material, the pooled model's shared material is used
            // as is; otherwise the first child SkinnedMeshRenderer is given its own copy of its
            // material.
            if (Application.isPlaying == true && materialChanged == false)
            {
                pdgm = Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(obj);
                objMaterial = pdgm.SkinmeshRender.sharedMaterial;
            }
            else
            {
                int childCount = obj.transform.childCount;
                for (int i = 0; i < childCount; i++)
                {
                    smr = obj.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>();
                    if (smr != null)
                    {
                        break;
                    }
                }
                objMaterial = new Material(smr.sharedMaterial);
                smr.sharedMaterial = objMaterial;
            }
            if (pdgm != null)
            {
                oldColor = pdgm.Material.GetColor("_TintColor");
            }
            else
            {
                oldColor = objMaterial.GetColor("_TintColor");
            }
            // Alpha is forced to 1, so every fade back to oldColor ends fully opaque.
            oldColor.a = 1.0f;
            if (pdgm != null)
            {
                // Starting from the renderer's current block keeps the other properties already
                // set on it whenever this block is applied.
                pdgm.SkinmeshRender.GetPropertyBlock(mMpb);
            }
            else
            {
                smr.GetPropertyBlock(mMpb);
            }

            mSrcs.Add(new TintSrcObj(color, time, src, smooth));


            changeOver = false;
        }

        public void Restore()
        {
            // 当只有模型存在时，才能换回颜色
            if (objMaterial != null)
            {
                if (mSrcs.Count == 0)
                {
                    // The colour is reset only when no source is left.
                    mMpb.SetColor("_TintColor", oldColor);
                    (pdgm != null ? pdgm.SkinmeshRender : smr).SetPropertyBlock(mMpb);

                    changeOver = true;
                }
            }
        }

        public void ReStart(Color color, float time, System.Object src, bool smooth = true)
        {
            // Sources match by reference, so a caller must pass the same object to restart its own
            // tint.
            TintSrcObj obj = mSrcs.Find(x => x.mSrc == src);
            if (obj != null)
            {
                obj.ReStart(color, time, smooth);
            }
            else
            {
                mSrcs.Add(new TintSrcObj(color, time, src, smooth));
            }

            Restore();

            // Clearing ChangeOver tells the owner that this tint is active again.
            changeOver = false;
        }

        public void Update(float deltaTime)
        {
            int count = mSrcs.Count;
            if (count > 0)
            {
                // Only the last entry in mSrcs drives the colour.
                if (mSrcs[mSrcs.Count - 1].curTime < mSrcs[mSrcs.Count - 1].lastTime)
                {
                    if (mSrcs[mSrcs.Count - 1].mSmooth == true)
                    {
                        // Smooth tints blend from oldColor to the tint over the first half and
                        // back over the second half. With lastTime 1, curTime 0.25 gives a Lerp
                        // factor of 0.5 toward the tint, and curTime 0.75 gives 0.5 back toward
                        // oldColor.
                        if (mSrcs[mSrcs.Count - 1].curTime < mSrcs[mSrcs.Count - 1].lastTime / 2.0f)
                        {
                            mMpb.SetColor("_TintColor", Color.Lerp(oldColor, mSrcs[mSrcs.Count - 1].tintColor, mSrcs[mSrcs.Count - 1].curTime * 2 / mSrcs[mSrcs.Count - 1].lastTime));
                            (pdgm != null ? pdgm.SkinmeshRender : smr).SetPropertyBlock(mMpb);
                        }
                        else if (mSrcs[mSrcs.Count - 1].curTime < mSrcs[mSrcs.Count - 1].lastTime)
                        {
                            mMpb.SetColor("_TintColor", Color.Lerp(mSrcs[mSrcs.Count - 1].tintColor, oldColor, mSrcs[mSrcs.Count - 1].curTime * 2 / mSrcs[mSrcs.Count - 1].lastTime - 1.0f));
                            (pdgm != null ? pdgm.SkinmeshRender : smr).SetPropertyBlock(mMpb);
                        }
                    }
                    else
                    {
                        // A non-smooth tint holds its full colour until it expires.
                        mMpb.SetColor("_TintColor", mSrcs[mSrcs.Count - 1].tintColor);
                        (pdgm != null ? pdgm.SkinmeshRender : smr).SetPropertyBlock(mMpb);
                    }

                    mSrcs[mSrcs.Count - 1].curTime += deltaTime;
                }
                else
                {
                    // On expiry the original colour is written back and the timer reset before the
                    // entry is queued for removal.
                    mMpb.SetColor("_TintColor", oldColor);
                    (pdgm != null ? pdgm.SkinmeshRender : smr).SetPropertyBlock(mMpb);
                    mSrcs[mSrcs.Count - 1].curTime = 0.0f;

                    mOverSrcs.Add(mSrcs[mSrcs.Count - 1]);
                }
            }

            if (count > 1)
            {
                // Older sources age in the background; once the top one is removed, the
                // next-latest takes over with whatever time it has left.
                for (int i = 0; i < count - 1; ++i)
                {
                    mSrcs[i].curTime += deltaTime;
                    if (mSrcs[i].curTime > mSrcs[i].lastTime)
                    {
                        mOverSrcs.Add(mSrcs[i]);
                    }
                }
            }

            // Removal waits until both loops are done, so the list is not changed while it is
            // being indexed.
            count = mOverSrcs.Count;
            for (int i = 0; i < count; ++i)
            {
                mSrcs.Remove(mOverSrcs[i]);
            }
            mOverSrcs.Clear();

            if (mSrcs.Count == 0)
            {
                // ChangeOver tells the owner that every tint has finished.
                changeOver = true;
            }
        }

        public void DestoryMaterial()
        {
            // Destroys whatever objMaterial holds; in the non-pooled path that is the copy made by
            // the constructor.
            if (objMaterial != null)
            {
                //只能放在这里释放，放在materialchanged也可以，因为此时放在这边释放
                GameObject.DestroyImmediate(objMaterial);
            }
        }
    }

    public class ShadowObj
    {
        public PreDynamicGameModel mPDGM;
        public float mCurTime = 0;
        public float mLastTime = 0;

        public ShadowObj(PreDynamicGameModel pdgm, float lastTime)
        {
            mPDGM = pdgm;
            mLastTime = mCurTime = lastTime;
        }
    }

    public class EdgeObj
    {
        public GameObject mGameObject;
        public int mOldLayer;

        public EdgeObj(GameObject gameObject)
        {
            mGameObject = gameObject;
            // The root's current layer is stored first, then NGUITools.SetLayer moves the object
            // onto EgdeRole.
            mOldLayer = mGameObject.layer;
            NGUITools.SetLayer(mGameObject, LayerMask.NameToLayer("EgdeRole"), false);
        }

        public void Dispose()
        {
            // Only the root's layer is compared, so objects already destroyed or already back on
            // their old layer are left alone.
            if (mGameObject != null && mGameObject.layer != mOldLayer)
            {
                NGUITools.SetLayer(mGameObject, mOldLayer, false);
            }
        }
    }
}
