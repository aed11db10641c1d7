/*
 * Supplies a movie-controlled clock while a movie plays. PrePlay routes Time and RealTime lookups
 * through GetTime and GetNGUITime, and PostPlay removes those hooks. Between those calls, Update
 * advances a capped unscaled step each frame, derives the scaled step from Time.timeScale, and
 * adds the step to an unscaled clock that starts at the moment of PrePlay.
 */
using System;
using System.IO;
using UnityEngine;

namespace PridaTec
{
    public class MovieTimeManager:Singleton<MovieTimeManager>
    {
        private float mDeltaTime;
        private float mUnScaleDeltaTime;

        private float mUnscaledTime;

        private float mMovieTimeLineTime;
        public float MovieTimeLineTime
        {
            get { return mMovieTimeLineTime; }
            set { mMovieTimeLineTime = value; }
        }

        public float mFastPlayConstDeltaTime = -1.0f;
        public bool mUseFixDeltaTime = true;

        private float mBeginTime;

        private float mRuntimeDeltaTime;
        private DateTime mLastWriteTime;

        /// <summary>
        /// Reads the second tab-separated field of each of the first two lines of Runtime.txt under
        /// the data folder. It keeps the first line's value when Application.isPlaying and the
        /// second otherwise, and records the file's last write time.
        /// </summary>
        void LoadRuntimeCfg()
        {
            FileInfo tmpFileInfo= new FileInfo(string.Format("{0}/Tools/Editor/MovieEditor/Runtime.txt", Application.dataPath));
            mLastWriteTime = tmpFileInfo.LastWriteTime;

            StreamReader sr = File.OpenText(string.Format("{0}/Tools/Editor/MovieEditor/Runtime.txt",Application.dataPath));
            string editorValue = sr.ReadLine().Split('\t')[1];  
            string runtimeValue = sr.ReadLine().Split('\t')[1];
            mRuntimeDeltaTime = Application.isPlaying? Convert.ToSingle(editorValue):Convert.ToSingle(runtimeValue);
            sr.Close();
            sr.Dispose();


        }
        private double lastTime;
        private double curTime;

        public void Update()
        {
            if(MovieManager.mIsPlaing)
            {
                float realtimeSinceStartup = 0;
                if(Application.isPlaying)
                {
                    realtimeSinceStartup = UnityEngine.Time.unscaledDeltaTime;
                }
                // The step is the constant divided by ShowFps.fps, held between 0.03333 and 0.1,
                // then capped by the real frame delta. For example, fps 20 gives about 0.05, and a
                // real delta of 0.016 then yields 0.016. Outside play mode the real delta is 0, so
                // the clock does not advance.
                mUnScaleDeltaTime = Mathf.Min(Mathf.Clamp(0.99990004f / ShowFps.fps, 0.03333f, 0.1f), realtimeSinceStartup);
                SycDeltaTime();
                mUnscaledTime += mUnScaleDeltaTime;
            }

        }


        public void SetSystemSpeed(float speed)
        {
            Time.timeScale = speed;
        }

        /// <summary>
        /// Rescales the latest unscaled step by Time.timeScale, so a speed set through
        /// SetSystemSpeed reaches mDeltaTime on the next Update.
        /// </summary>
        public void SycDeltaTime()
        {
            mDeltaTime = mUnScaleDeltaTime * 
                Time.timeScale;
        }

        public void PrePlay()
        {
            mBeginTime = Time.unscaledTime;
            mUnscaledTime = mBeginTime;

            Time.ControlTimeType = (uint)(Time.Type.UNSCALEDDELTATIME | Time.Type.DELTATIME);
            Time.GetTimeHandle = GetTime;
            RealTime.GetTimeHandle = GetNGUITime;
        }

        public void PostPlay()
        {
            Time.ControlTimeType = 0;
            Time.GetTimeHandle = null;
            RealTime.GetTimeHandle = null;
        }

        public float GetTime(Time.Type type)
        {
            switch (type)
            {
                case Time.Type.DELTATIME:
                    return mDeltaTime;
                case Time.Type.UNSCALEDDELTATIME:
                    return mUnScaleDeltaTime;
                default:
                    Debug.LogError("Logic Error");
                    return 0;
            }
        }

        public float GetNGUITime(RealTime.Type type)
        {
            switch (type)
            {
                case RealTime.Type.TIME:
                    return mUnscaledTime;             
                case RealTime.Type.DELTATIME:          
                    return mUnScaleDeltaTime;
                default:
                    Debug.LogError("Logic Error");
                    return 0;
            }
        }
    }
}
