using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// On an effect prefab: how long the effect lasts. Left to itself it removes the effect when the
    /// time is up; FxEffect reads lifeTime and turns the component off to time the effect itself.
    /// A lifeTime of 0 or less never ends.
    /// </summary>
    public class EffectScript : MonoBehaviour
    {
        public float lifeTime = 2f;

        private float mTime = 0f;

        void OnEnable()
        {
            mTime = 0f;
        }

        void Update()
        {
            if (lifeTime <= 0f)
            {
                return;
            }
            mTime += Time.deltaTime;
            if (mTime >= lifeTime)
            {
                Destroy(gameObject);
            }
        }
    }
}
