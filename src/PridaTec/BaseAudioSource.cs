/*
 * Wraps one Unity AudioSource with a name, volume, mute flag and priority, and tracks elapsed
 * playback time itself so a caller can ask whether a non-looping clip has ended. Play only resets
 * the play flag and the timer without starting audio. ExePlay and PlayNewOne actually start the
 * source and set exePlay. A caller must call Update each frame with that frame's delta time,
 * because IsFinish compares this accumulated time against the clip length rather than asking the
 * source. Destroy detaches the attached GameObject and destroys it immediately.
 */
using UnityEngine;

namespace PridaTec
{
    public abstract class BaseAudioSource
    {

        private string mName;
        private string mOriName;
        private string mClipName;
        private float mVolume = 1.0f;
        private bool mCanMute = true;
        private AudioSource mAudioSource;
        private GameObject gameObj;

        //是否执行播放
        private bool mExecutePlay = false;
        /// <summary>
        /// Seconds accumulated by Update since the last Play, ExePlay or PlayNewOne; it stops
        /// growing once it reaches the clip length.
        /// </summary>
        private float mCurTime;
        public PlayFinishCallBack mPlayFinishCallBack;
        public int mPriority;

        public GameObject soundAttach
        {
            get { return gameObj; }
            set { gameObj = value; }
        }

        public float Volume
        {
            get { return mVolume; }
            set { mVolume = value; }
        }

        public bool CanMute
        {
            get { return mCanMute; }
            set { mCanMute = value; }
        }

        public AudioSource audioSource
        {
            get { return mAudioSource; }
            set { mAudioSource = value; }
        }

        public string Name
        {
            get { return mName;}
            set { mName = value; }
        }

        public string OriName
        {
            get { return mOriName; }
            set { mOriName = value; }
        }

        public string clipName
        {
            get { return mClipName; }
            set { mClipName = value; }
        }

        //是否执行播放
        public bool exePlay 
        {
            get { return mExecutePlay; }
            set { mExecutePlay = value; }
        }

        /// <summary>
        /// The base version returns null; a subclass overrides it to supply the source, optionally
        /// based on obj.
        /// </summary>
        public virtual AudioSource GetAudioSource(GameObject obj = null)
        {
            return null;
        }

        public virtual void Destroy()
        {
            if(gameObj != null)
            {
                // The object is unparented first, so its former parent no longer lists it as a
                // child when DestroyImmediate runs.
                gameObj.transform.parent = null;
                GameObject.DestroyImmediate(gameObj);
            }
        }

        //播放标志位，播放这个标志位
        public virtual void Play()
        {
            // Returns without touching state when the name or source is missing or the source is
            // already playing; otherwise it only clears exePlay and the timer and leaves starting
            // the audio to ExePlay.
            if (mName == null || mAudioSource == null || mAudioSource.isPlaying)
                return;
            mExecutePlay = false;
            mCurTime = 0f;

        }

        public virtual void ExePlay()
        {     
            // soundAttach must be set before calling, since its active state is checked before any
            // other guard.
            if (!gameObj.activeInHierarchy || mName == null || mAudioSource == null || mAudioSource.isPlaying)
                return;
            mAudioSource.Play();
            mCurTime = 0f;
            mExecutePlay = true;
        }

        public virtual void PlayNewOne()
        {   
            // Unlike ExePlay, this checks activeSelf rather than activeInHierarchy, requires the
            // clip to be fully loaded, and uses PlayOneShot, so the clip can overlap sound already
            // playing on the same source instead of being blocked by isPlaying.
            if (!gameObj.activeSelf || mName == null || mAudioSource == null 
                || AudioDataLoadState.Loaded != mAudioSource.clip.loadState)
                return;

            mAudioSource.PlayOneShot(mAudioSource.clip);
            mCurTime = 0f;
            mExecutePlay = true;
        }

        public virtual void Pause()
        {
            if (mAudioSource != null)
                mAudioSource.Pause();
        }

        public virtual void UnPause()
        {
            if (mAudioSource != null)
                mAudioSource.UnPause();
        }

        public virtual void Stop()
        {
            if (mAudioSource != null)
                mAudioSource.Stop();
        }

        public bool IsLoop()
        {
            return mAudioSource != null && mAudioSource.loop ;
        }

        /// <summary>
        /// Unlike IsLoop, this property requires audioSource to be set.
        /// </summary>
        public bool Loop
        {
            get { return mAudioSource.loop; }
            set { mAudioSource.loop = value; }
        }

        public bool IsPlaying()
        {
            return mAudioSource.isPlaying;
        }

        //current time是否大于等于结束时间
        public bool IsFinish()
        {
            // Looping sources never count as finished.
            if (IsLoop())
            {
                return false;
            }

            if (mAudioSource == null)
            {
                return true;
            }

            if (AudioDataLoadState.Loaded == mAudioSource.clip.loadState)
            {
                // Small tolerance: a 2.0 s clip counts as finished once mCurTime reaches 1.9999 s.
                if ((mCurTime - mAudioSource.clip.length) >= -0.0001f)
                {           
                    return true;
                }
                return false;
            }
            else
            {
                // A clip that is still loading or failed to load reports not finished.
                return false;
            }
            

        }

        public void Update(float deltaTime)
        {
            // Time stops accumulating at the clip length, so it overshoots by at most one frame's
            // delta.
            if(mAudioSource != null && mCurTime < mAudioSource.clip.length)
                mCurTime += deltaTime;
        }

        public delegate void PlayFinishCallBack(string name, string oriName, int priority);
    }
}
