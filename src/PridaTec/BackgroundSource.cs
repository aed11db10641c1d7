/*
 * Plays background audio from the scene's audio listener, so distance never lowers it. AddListener
 * finds one AudioListener and caches it in a static field that every instance shares. If none
 * exists, it adds one to the main camera or to any camera it finds. GetAudioSource calls
 * AddListener first, then creates a child object under the listener named after the clip, with an
 * AudioSource on it, and ignores its obj argument.
 */
using UnityEngine;

namespace PridaTec
{
	public class BackgroundSource : BaseAudioSource
    {	
		#region admin
		
		/// <summary>
		/// Once set, the cached listener is reused and the scene is not searched again.
		/// </summary>
		static AudioListener mListener = null;		
		public void AddListener()
		{
			Camera cam = Camera.main;			
			if (mListener == null)
			{	
				mListener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;
				
				if (mListener == null)
				{
					if (cam == null)
					{
						cam = (Camera)Object.FindObjectOfType(typeof(Camera));		
					}
				
					if(cam != null)	
					{
						mListener = cam.gameObject.AddComponent<AudioListener>();
					}
					
				}
				else
				{
					if(cam == null)
					{
						cam = mListener.gameObject.GetComponent<Camera>();	
					}
					
				}
			}
			
		}
		#endregion
		
        #region overrides

		public override AudioSource GetAudioSource(GameObject obj = null)
        {
			AddListener();
			
			if (soundAttach == null)
			{			
				soundAttach = new GameObject();								
				soundAttach.transform.parent = mListener.gameObject.transform;
				soundAttach.transform.localPosition = Vector3.zero;
				soundAttach.name = clipName;				
			}
			
			if(audioSource == null)
			{
				audioSource = soundAttach.AddComponent<AudioSource>();
				audioSource.rolloffMode = AudioRolloffMode.Linear;  //设置一下AudioSource声音衰减模式为线性模式
				// The source sits at the listener's position, so linear rolloff with an unbounded
				// max distance keeps the volume unreduced.
				audioSource.maxDistance = float.MaxValue;	
				
				return audioSource;
			}		
			
            return audioSource;        
        }
        #endregion
    }
}
