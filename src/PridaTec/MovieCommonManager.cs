/*
 * Handles movie-wide settings: timeline speed, timed timeline pauses, and relaying generic events
 * built from string parameters. PrePlay saves the music volume, and PostPlay restores the volume,
 * resets the time scale and closes the ModeZhanShiUI. A pause event stores a duration and pauses
 * the camera. Update counts unscaled time and, once the duration has passed, sends the timeline
 * resume event and resumes the camera. In editor mode the constructor creates a helper GameObject
 * and a private ModeZhanShiUI, which Update drives each frame.
 */
using UnityEngine;
using System;

namespace PridaTec
{
    public class MovieCommonHelper : MonoBehaviour
    {
    }
    public class MovieCommonManager : Singleton<MovieCommonManager>
    {
        private float mPrePlayBackGroundMusicVolume = 1.0f;
        /// <summary>
        /// A value of 0 or less means no timed pause is pending.
        /// </summary>
        private float mPauseTimeLineTime = -1;
        private float mPauseTimeLineDeltaTime = 0.0f;
		
        private ModeZhanShiUI mModeZhanShiUI = null;
		
        public MovieCommonHelper mMovieCommonHelper = null;

        public MovieCommonManager()
        {
            // Runs once, when the singleton is first created, so whether the editor UI exists is
            // decided then.
            if (true == MovieManager.mIsEditor)
            {
                mMovieCommonHelper = new GameObject("MovieCommonHelper").AddComponent<MovieCommonHelper>();
				
				mModeZhanShiUI = new ModeZhanShiUI();
				
				mModeZhanShiUI.Init();
            }
		
        }

        /// <summary>
        /// mModeZhanShiUI is set only in editor mode, so outside the editor there is nothing to
        /// close here.
        /// </summary>
        public void Reset()
        {
			if (mModeZhanShiUI != null)
			{
				mModeZhanShiUI.Close();
			}
        }

        public void PrePlay()
        {
            mPrePlayBackGroundMusicVolume = Singleton<SoundManager>.GetSingleton().musicVolume;
        }

		public void PostPlay()
        {
            // Puts the time scale back to 1 so play after the movie runs at normal speed.
            Time.timeScale = 1.0f;
            Singleton<SoundManager>.GetSingleton().SetBackgroundMusicVolume(mPrePlayBackGroundMusicVolume);

            // Outside the editor, the shared UI module is closed; in the editor, Reset closes the
            // private instance.
            if (false == MovieManager.mIsEditor)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ModeZhanShiUI>().Close();
            }
        }

        
        
        public void Update()
        {
            // Unscaled time keeps the pause length independent of speed changes. With Time 2, the
            // resume fires on the first frame where more than 2 s have accumulated. A Time of 0 or
            // less pauses the camera but never triggers this resume.
            if (mPauseTimeLineTime > 0)
            {
                mPauseTimeLineDeltaTime += Time.unscaledDeltaTime;
                if (mPauseTimeLineDeltaTime > mPauseTimeLineTime)
                {
                    Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVIE_COMMON_RESUME_TIMELINE));
                    // The camera is resumed by calling it directly rather than through SendEvent.
                    Singleton<MovieCameraManager>.GetSingleton().OnEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVIE_CAMERA_RESUME)); 
					
					mPauseTimeLineDeltaTime = 0;
                    mPauseTimeLineTime = -1;
                }
            }
            if (true == MovieManager.mIsEditor)
            {
                // mModeZhanShiUI exists only in editor mode, which this check matches.
                mModeZhanShiUI.Update(Time.unscaledDeltaTime);
            }
        }
		
        public bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_MOVIE_COMMON_SPEED:
				{
                        Singleton<MovieTimeManager>.GetSingleton().SetSystemSpeed(Convert.ToSingle(evt.GetParam("Speed")));
                        if (true == MovieManager.mIsEditor)
                        {
                            Singleton<MovieTimeManager>.GetSingleton().SycDeltaTime();
                        }

						break;
				}
                case EEventName.EN_MOVIE_COMMON_PAUSE_TIMELINE:
                    {
                        // A second pause while one is pending replaces the duration but keeps the
                        // time already accumulated.
                        mPauseTimeLineTime = Convert.ToSingle(evt.GetParam("Time"));
                        Singleton<MovieCameraManager>.GetSingleton().OnEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVIE_CAMERA_PAUSE)); 
						
                        break;
                    }

                case EEventName.EN_MOVIE_COMMON_EVENT:
                    {
                        string eventStrName = Convert.ToString(evt.GetParam("EventStrName"));
                        int ParamCount = Convert.ToInt32(evt.GetParam("ParamCount"));
                        string ParamName = Convert.ToString(evt.GetParam("ParamName"));
                        string ParamValue = Convert.ToString(evt.GetParam("ParamValue"));

                        // ParamCount pairs are read from two ';'-separated lists; "A;B" with "1;2"
                        // and count 2 adds A=1 and B=2 as strings. A count larger than either list
                        // throws IndexOutOfRangeException.
                        string[] ParamNames = ParamName.Split(new char[] { ';' });
                        string[] ParamValues = ParamValue.Split(new char[] { ';' });

                        EEventName eventName = Singleton<EventManager>.GetSingleton().GetEEventName(eventStrName);
                        Event newEvt = Singleton<EventManager>.GetSingleton().CreateEvent(eventName);
                        for (int i = 0; i < ParamCount; ++i)
                        {
                            newEvt.AddParam(ParamNames[i], ParamValues[i]);
                        }

                        Singleton<EventManager>.GetSingleton().SendEvent(newEvt);

						break;
                    }
			}
			
			return true;
        }
    }
	
}
