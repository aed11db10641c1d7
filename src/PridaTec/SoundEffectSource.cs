/*
 * Attaches a sound effect to a given object: the first call with a non-null obj creates a child
 * object at the object's position, named after the clip, with a linear-rolloff AudioSource. Later
 * calls return that same source, and a call with a null obj made before creation returns null.
 */
using UnityEngine;

namespace PridaTec
{
    public class SoundEffectSource : BaseAudioSource
    {     
        #region overrides

        public override AudioSource GetAudioSource(GameObject obj = null)
        {
            if (obj != null && audioSource == null)
            {             
                soundAttach = new GameObject();
                soundAttach.transform.parent = obj.transform;
                soundAttach.transform.localPosition = Vector3.zero;
                audioSource = soundAttach.AddComponent<AudioSource>();
                soundAttach.name = clipName;
                audioSource.rolloffMode = AudioRolloffMode.Linear;  //设置一下AudioSource声音衰减模式为线性模式
                audioSource.maxDistance = float.MaxValue;
            }

            return audioSource;
        }

        #endregion
    }
}
