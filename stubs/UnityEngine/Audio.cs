// Stand-in for the Unity engine: audio sources, clips and the listener. Nothing is heard: a source
// keeps its settings and plays in name only, for its clip's length (a looping one until stopped).
// A clip keeps the samples set on it; a blank placeholder clip has none, so it lasts no time.

namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2,
    }

    public enum AudioDataLoadState
    {
        Unloaded = 0,
        Loading = 1,
        Loaded = 2,
        Failed = 3,
    }

    public class AudioClip : Object
    {
        float[] mData = new float[0];

        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;

        public int samples
        {
            get { return mData.Length / channels; }
        }

        public float length
        {
            get { return (float)samples / frequency; }
        }

        public AudioDataLoadState loadState
        {
            get { return AudioDataLoadState.Loaded; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.channels = channels;
            clip.frequency = frequency;
            clip.mData = new float[lengthSamples * channels];
            return clip;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length && offsetSamples * channels + i < mData.Length; i++)
            {
                data[i] = mData[offsetSamples * channels + i];
            }
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length && offsetSamples * channels + i < mData.Length; i++)
            {
                mData[offsetSamples * channels + i] = data[i];
            }
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        bool mPlaying;
        bool mPaused;
        float mStart;
        float mPlayed;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public float maxDistance { get; set; } = 500f;

        // Playing from Play until the clip's length has passed in real time, not counting pauses.
        public bool isPlaying
        {
            get
            {
                if (!mPlaying || mPaused)
                {
                    return false;
                }
                if (!loop && mPlayed + Time.unscaledTime - mStart >= (clip != null ? clip.length : 0f))
                {
                    mPlaying = false;
                }
                return mPlaying;
            }
        }

        public void Play()
        {
            mPlaying = true;
            mPaused = false;
            mPlayed = 0f;
            mStart = Time.unscaledTime;
        }

        // A one-shot overlaps what is playing and changes nothing the code can read.
        public void PlayOneShot(AudioClip clip)
        {
        }

        public void Pause()
        {
            if (mPlaying && !mPaused)
            {
                mPaused = true;
                mPlayed += Time.unscaledTime - mStart;
            }
        }

        public void UnPause()
        {
            if (mPaused)
            {
                mPaused = false;
                mStart = Time.unscaledTime;
            }
        }

        public void Stop()
        {
            mPlaying = false;
            mPaused = false;
        }
    }

    public class AudioListener : Behaviour
    {
    }
}
