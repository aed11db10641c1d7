using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// An effect shown on a UI node: setting Resource to an effect prefab replaces the effect shown
    /// there with a new instance of it at the node's origin.
    /// </summary>
    public class UIEffect : MonoBehaviour
    {
        private GameObject mResource;
        private GameObject mInstance;

        public GameObject Resource
        {
            get { return mResource; }
            set
            {
                mResource = value;
                if (null != mInstance)
                {
                    Destroy(mInstance);
                    mInstance = null;
                }
                if (null != mResource)
                {
                    mInstance = NGUITools.AddChild(gameObject, mResource);
                }
            }
        }
    }
}
