/*
 * Wraps a pooled particle instance as a UI render. The instance is taken from ParticlePoolManager
 * on construction and moved to the UIModel layer, and Destory returns it to the pool instead of
 * destroying it.
 */
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    public class UIParticle : UIRender
    {
        public GameObject particleGameObject;
        private string prefabName;
        public RenderTexture renderTexture;

        public UIParticle(string prefabname)
        {
            prefabName = prefabname;
            particleGameObject = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant(prefabname, false, 0, false).ParticleGO;

            NGUITools.SetLayer(particleGameObject, LayerMask.NameToLayer("UIModel"), false);
        }

        public override Transform GetTransform()
        {
            return particleGameObject.transform;
        }

        public override void Destory()
        {
            // The null check makes a second Destory call do nothing.
            if (particleGameObject != null)
            {
                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(particleGameObject, false);
                particleGameObject = null;
            }
        }

        public void RotateAroundY(float delta)
        {
            particleGameObject.transform.Rotate(Vector3.up, delta);
        }
    }
}
