/*
 * Tracks the audio a movie starts so it can all be stopped afterwards, and puts the region's
 * background music back. PrePlay remembers the current scene track and silences it, unless
 * mKeepBackGroundAudio is set. PlaySceneAudio and StopSceneAudio swap the scene music, capturing
 * the previous track only once. Play3DAudio records one emitter GameObject per effect in
 * mAll3DAudio, and PlayMusic records music names in mAllFocusMusic. PostPlay and Reset stop and
 * destroy everything recorded, and only PostPlay restarts the remembered scene track.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class MovieAudioManager : Singleton<MovieAudioManager>
    {
        /// <summary>
        /// Keys are the emitter objects created by Play3DAudio and values are the sound names;
        /// Reset and PostPlay stop each sound, then destroy its key before clearing.
        /// </summary>
        private Dictionary<GameObject, string> mAll3DAudio = new Dictionary<GameObject, string>();
        private List<string> mAllFocusMusic = new List<string>();
		
        /// <summary>
        /// An empty string means no track is remembered. Because capture happens only while this is
        /// empty, the first captured track is kept until PostPlay clears it.
        /// </summary>
        private string mLastRegionBackGroundAudio = "";
        /// <summary>
        /// When true, PrePlay leaves the scene music playing and remembers nothing. PostPlay sets
        /// it back to false, so it covers a single play.
        /// </summary>
        public bool mKeepBackGroundAudio = false;
		
        /// <summary>
        /// Unlike PostPlay, this stops the scene music without restoring it, and it leaves
        /// mLastRegionBackGroundAudio and mKeepBackGroundAudio unchanged.
        /// </summary>
        public void Reset()
        {
			Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();

			foreach (KeyValuePair<GameObject, string> iter in mAll3DAudio)
			{
                Singleton<SoundManager>.GetSingleton().StopSound(iter.Value, iter.Key);
				
				// The sound is stopped while its object still exists, because StopSound is keyed
				// on that object.
				UnityEngine.Object.DestroyImmediate((UnityEngine.Object)(iter.Key));
			}
			mAll3DAudio.Clear();

            for (int i = 0; i < mAllFocusMusic.Count; ++i)
            {
                Singleton<SoundManager>.GetSingleton().StopSound(mAllFocusMusic[i], null);
            }
            mAllFocusMusic.Clear();
        }

        public void PrePlay()
        {
            if (false == mKeepBackGroundAudio)
            {
                mLastRegionBackGroundAudio = Singleton<RegionBackGroundMusic>.GetSingleton().mSceneMusic;
                Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();
            }
            mAll3DAudio.Clear();
        }
        public void PostPlay()
        {
            // Restores only when a track was remembered and is not already current. For example,
            // remembered "A" while the movie ends on "B" stops B and plays A at the current music
            // volume.
            if (false == mLastRegionBackGroundAudio.Equals(""))
            {
                if (false == mLastRegionBackGroundAudio.Equals(Singleton<RegionBackGroundMusic>.GetSingleton().mSceneMusic))
                {
                    Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();
                    Singleton<RegionBackGroundMusic>.GetSingleton().PlaySceneMusic(mLastRegionBackGroundAudio, Singleton<RegionBackGroundMusic>.GetSingleton().mCurMusicVolume, -1);
                }
            }
            mLastRegionBackGroundAudio = "";
            mKeepBackGroundAudio = false;

            foreach (KeyValuePair<GameObject, string> iter in mAll3DAudio)
            {
                Singleton<SoundManager>.GetSingleton().StopSound(iter.Value, iter.Key);
                
                UnityEngine.Object.DestroyImmediate((UnityEngine.Object)(iter.Key));
            }
            mAll3DAudio.Clear();

            for (int i = 0; i < mAllFocusMusic.Count; ++i)
            {
                Singleton<SoundManager>.GetSingleton().StopSound(mAllFocusMusic[i], null);
            }
            mAllFocusMusic.Clear();
        }
		public void PlaySceneAudio(string name, float volume)
        {
			// Captures the pre-movie track only on the first scene change, so a second call does
			// not overwrite it with the movie's own track.
			if (true == mLastRegionBackGroundAudio.Equals(""))
            {
                mLastRegionBackGroundAudio = Singleton<RegionBackGroundMusic>.GetSingleton().mSceneMusic;
            }

            Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();

            Singleton<RegionBackGroundMusic>.GetSingleton().PlaySceneMusic(name, volume, -1);
        }

        public void StopSceneAudio()
        {
            if (true == mLastRegionBackGroundAudio.Equals(""))
            {
                mLastRegionBackGroundAudio = Singleton<RegionBackGroundMusic>.GetSingleton().mSceneMusic;
            }

            Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();
        }
	
		public void Play3DAudio(string name, Vector3 pos, float volume, bool loop, bool attachCamera)
		{
            GameObject objece = new GameObject();

            // With a parent, pos is local to the camera. In editor mode the object is parented
            // only if "MovieCamera" exists; otherwise pos stays a world position.
            if (true == attachCamera)
            {
                if (true == MovieManager.mIsEditor)
                {
                    if (null != GameObject.Find("MovieCamera"))
                    {
                        objece.transform.parent = GameObject.Find("MovieCamera").transform;
                    }
                }
                else
                {
                    objece.transform.parent = Singleton<CameraManager>.GetSingleton().CameraGameObject.transform;
                }
            }
            objece.transform.localPosition = pos;

            Singleton<SoundManager>.GetSingleton().PlaySoundEffect(name, objece, volume, loop, null, 0);
			
			// A new GameObject is created on every call, so this key is never a duplicate.
			mAll3DAudio.Add(objece, name);
		}
	
        public void PlayMusic(string name, float volume, bool isLoop, float focusScale)
        {
            // The name is recorded so that PostPlay or Reset can stop it later.
            mAllFocusMusic.Add(name);
            Singleton<SoundManager>.GetSingleton().PlayMusic(name, volume, isLoop, 1.0f, true, null);
        }
    }

}
