using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// On a part of a model: Change puts mChangeMaterial on the part's renderer, Restore puts the
    /// part's own material back.
    /// </summary>
    public class MaterialChange : MonoBehaviour
    {
        public Material mChangeMaterial;

        private Material mOldMaterial;
        private bool mChanged = false;

        public void Change()
        {
            Renderer render = GetComponent<Renderer>();
            if (mChanged || null == render || null == mChangeMaterial)
            {
                return;
            }
            mOldMaterial = render.sharedMaterial;
            render.sharedMaterial = mChangeMaterial;
            mChanged = true;
        }

        public void Restore()
        {
            Renderer render = GetComponent<Renderer>();
            if (!mChanged || null == render)
            {
                return;
            }
            render.sharedMaterial = mOldMaterial;
            mChanged = false;
        }
    }
}
