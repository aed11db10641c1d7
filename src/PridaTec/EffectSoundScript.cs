using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// On an effect prefab: plays the AudioSource beside it delay seconds after the effect starts.
    /// Reset starts the count again for a reused effect; EditorUpdate steps it by hand where the
    /// effect is stepped by hand (editor preview, movies).
    /// </summary>
    public class EffectSoundScript : MonoBehaviour
    {
        public float delay = 0f;

        private float mTime = 0f;
        private bool mPlayed = false;

        void OnEnable()
        {
            Reset();
        }

        public void Reset()
        {
            mTime = 0f;
            mPlayed = false;
        }

        void Update()
        {
            Step(Time.deltaTime);
        }

        public void EditorUpdate(float deltaTime)
        {
            Step(deltaTime);
        }

        private void Step(float deltaTime)
        {
            if (mPlayed)
            {
                return;
            }
            mTime += deltaTime;
            if (mTime >= delay)
            {
                mPlayed = true;
                AudioSource source = GetComponent<AudioSource>();
                if (null != source)
                {
                    source.Play();
                }
            }
        }
    }
}
