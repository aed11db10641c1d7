/*
 * Manages scene background music as one current track and one previous track and crossfades
 * between them. PlaySceneMusic records the new track and arms two timers: the old track fades out
 * over the configured fade-out time, while the new one waits out a delay and then ramps up over
 * the fade-in time. Update must be called each frame with the frame time to advance both timers
 * and reapply volumes through SoundManager.PlayMusic. Scene-load events pick the track from the
 * region config of the loading scene, and its switch type decides whether music changes when
 * loading begins, changes after loading, or stops.
 */
using UnityEngine;

namespace PridaTec
{
    public class RegionBackGroundMusic : Singleton<RegionBackGroundMusic>
    {
        /// <summary>
        /// Name of the current or pending track, where empty means none; it is compared with config
        /// names so the same music is not restarted.
        /// </summary>
        public string mSceneMusic = "";
        /// <summary>
        /// Track being faded out; null or empty when no fade-out is pending.
        /// </summary>
        public string mPreMusic;
        public float mCurMusicVolume;
        public float mPreMusicVolume;
        /// <summary>
        /// Scene id whose config chose the current music; 1 for the main city and 0 after
        /// StopSceneMusic.
        /// </summary>
        public uint mId;

        private bool isFadeOut = false;
        private float fadeOutTime = 0f;
        private bool isFadeIn = false;
        /// <summary>
        /// Counts down: the part above mBGMFadeinTime is waiting time, and the rest is the volume
        /// ramp.
        /// </summary>
        private float fadeInTime = 0f;

        private EventReceiver mEventReceiver;

        public RegionBackGroundMusic()
        {
            // Events are registered in the constructor, so the singleton listens from the moment
            // it is created.
            mEventReceiver = new EventReceiver(OnEvent);

            mEventReceiver.RegisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            mEventReceiver.RegisterEvent(EEventName.EN_UNITY_SCENE_LOAD_FINISH);
            mEventReceiver.RegisterEvent(EEventName.EN_LEVEL_ALL_LOAD_FINISH);
        }

        public void LoadSceneFinish()
        {
            RegionPropertyCfg sceneCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(GameManager.GetSingleton().mCurLoadSceneId);
            if (sceneCfg != null && sceneCfg.mSceneMusic != mSceneMusic)
            {
                // Switch types 2 and 3 change music after loading finishes; type 1 is handled when
                // loading begins in OnEvent.
                if (sceneCfg.mMusicSwitchType == 2 || sceneCfg.mMusicSwitchType == 3)
                {
                    mId = GameManager.GetSingleton().mCurLoadSceneId;
                    // Adds a 1 s delay on top of the configured BGM delay before the fade-in ramp.
                    PlaySceneMusic(sceneCfg.mSceneMusic, sceneCfg.mMusicVolume, 1f);
                }
            }
        }

        public void PlaySceneMusic(string name, float volume, float delayTime = -1f)
        {
            // Both an empty name and the literal "0" mean no music is configured.
            if (string.IsNullOrEmpty(name) || name.Equals("0"))
            {
                return;
            }

            // Asking for the track that is already current does nothing, even during a fade.
            if (name == mSceneMusic)
            {
                return;
            }

            if (isFadeIn)
            {
                // If the track of a pending fade-in is absent from SoundManager's background list,
                // the pending state is dropped so the new request is treated as starting from
                // silence.
                BaseAudioSource audio = Singleton<SoundManager>.GetSingleton().backgroundMusicMap.Find((BaseAudioSource proto) =>
                {
                    return proto.Name == mSceneMusic;
                });
                if (audio == null)
                {
                    isFadeIn = false;
                    mSceneMusic = "";
                }
            }

            // With nothing current, no fade-out running and no delay requested, the new track
            // starts at once at full volume.
            if (string.IsNullOrEmpty(mSceneMusic) && !isFadeOut && delayTime <= 0)
            {
                Singleton<SoundManager>.GetSingleton().PlayMusic(name, volume, true);
                isFadeIn = false;
            }
            else if (delayTime > 0)
            {
                // Example: delayTime 1, BGM delay 0.5 and fade-in 2 give fadeInTime 3.5, so Update
                // waits 1.5 s and then ramps the volume over 2 s.
                fadeInTime = delayTime + Singleton<SoundCfg>.GetSingleton().mBGMDelayTime + Singleton<SoundCfg>.GetSingleton().mBGMFadeinTime;
                isFadeIn = true;
            }
            else
            {
                fadeInTime = Singleton<SoundCfg>.GetSingleton().mBGMDelayTime + Singleton<SoundCfg>.GetSingleton().mBGMFadeinTime;
                isFadeIn = true;
            }

            // An older previous track is stopped outright, because the current track is about to
            // become the one that fades.
            if (!string.IsNullOrEmpty(mPreMusic) && !string.IsNullOrEmpty(mSceneMusic))
            {
                Singleton<SoundManager>.GetSingleton().StopSound(mPreMusic);
            }

            if (!string.IsNullOrEmpty(mSceneMusic))
            {
                mPreMusic = mSceneMusic;
                mPreMusicVolume = mCurMusicVolume;
            }

            mSceneMusic = name;
            mCurMusicVolume = volume;

            // A fade-out starts whenever a previous track exists, including one left over from an
            // earlier fade.
            if (!string.IsNullOrEmpty(mPreMusic))
            {
                isFadeOut = true;
                fadeOutTime = Singleton<SoundCfg>.GetSingleton().mBGMFadeoutTime;
            }
        }

        /// <summary>
        /// Switches at once with no crossfade: both tracked names are stopped and the new track
        /// plays at the given volume.
        /// </summary>
        public void PlayMusicByName(string name, float volume = 1f)
        {
            if (mPreMusic != null)
            {
                Singleton<SoundManager>.GetSingleton().StopSound(mPreMusic);
            }
            if (!string.IsNullOrEmpty(mSceneMusic))
            {
                Singleton<SoundManager>.GetSingleton().StopSound(mSceneMusic);
            }
            isFadeIn = false;
            isFadeOut = true;
            mPreMusic = null;
            mSceneMusic = name;
            mCurMusicVolume = volume;
            Singleton<SoundManager>.GetSingleton().PlayMusic(mSceneMusic, volume, true);
        }

        public void StopSceneMusic()
        {
            // A previous track that is still fading is cut off while a newer track is pending or
            // current.
            if (!string.IsNullOrEmpty(mPreMusic) && isFadeOut && (isFadeIn || !string.IsNullOrEmpty(mSceneMusic)))
            {
                Singleton<SoundManager>.GetSingleton().StopSound(mPreMusic);
            }

            if(!string.IsNullOrEmpty(mSceneMusic))
            {
                // If the fade-in is still in its waiting part, the pending track was never
                // audible, so it is stopped and cleared. Otherwise the current track becomes the
                // fading track.
                if (isFadeIn && fadeInTime >= Singleton<SoundCfg>.GetSingleton().mBGMFadeinTime)
                {
                    Singleton<SoundManager>.GetSingleton().StopSound(mSceneMusic);
                    isFadeOut = false;
                    mPreMusic = null;
                    mSceneMusic = "";
                }
                else
                {
                    isFadeOut = true;
                    fadeOutTime = Singleton<SoundCfg>.GetSingleton().mBGMFadeoutTime;
                    mPreMusic = mSceneMusic;
                    mSceneMusic = "";
                }
            }

            isFadeIn = false;
            mId = 0;
        }

        public void Pause(bool isPause)
        {
            // Only the current track is paused; a previous track that is fading keeps going.
            Singleton<SoundManager>.GetSingleton().PauseSound(mSceneMusic,isPause);
        }    

        public void PlayMainCityMusic()
        {
            RegionPropertyCfg sceneCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(1u);
            // Region config 1 must exist because it is not null-checked. Its music is started
            // directly, and PlaySceneMusic then records it as current and fades out any older
            // track.
            Singleton<SoundManager>.GetSingleton().PlayMusic(sceneCfg.mSceneMusic, sceneCfg.mMusicVolume, true);
            mId = 1u;

            PlaySceneMusic(sceneCfg.mSceneMusic, sceneCfg.mMusicVolume);
        }

        public void PlayLoginMusic()
        {
            PlaySceneMusic(Singleton<GlobalSetup>.GetSingleton().mLoginStateBackMusic, 1f);
        }

        public void Update(float fDetaTime)
        {
            if(isFadeIn)
            {
                // Volume is left unchanged during the waiting part. Once fadeInTime falls within
                // mBGMFadeinTime, volume rises linearly: with fade-in 2 and 0.5 remaining, it is
                // 75% of mCurMusicVolume.
                fadeInTime -= fDetaTime;
                if (fadeInTime <= 0)
                {               
                    Singleton<SoundManager>.GetSingleton().PlayMusic(mSceneMusic, mCurMusicVolume, true);
                    isFadeIn = false;
                }
                else if (fadeInTime <= Singleton<SoundCfg>.GetSingleton().mBGMFadeinTime)
                {
                    
                    Singleton<SoundManager>.GetSingleton().PlayMusic(
                        mSceneMusic, 
                        mCurMusicVolume * (1 - (fadeInTime/Singleton<SoundCfg>.GetSingleton().mBGMFadeinTime)), 
                        true);
                }
            }
            if(isFadeOut)
            {
                fadeOutTime -= fDetaTime;
                if (fadeOutTime > 0)
                {
                    // Linear fade: with fade-out 2 and 0.5 remaining, the volume is 25% of
                    // mPreMusicVolume.
                    Singleton<SoundManager>.GetSingleton().PlayMusic(mPreMusic, mPreMusicVolume * fadeOutTime / Singleton<SoundCfg>.GetSingleton().mBGMFadeoutTime, true);
                }            
                else
                {
                    Singleton<SoundManager>.GetSingleton().StopSound(mPreMusic);
                    mPreMusic = null;
                    isFadeOut = false;
                }
            }
        }

        bool OnEvent(Event evt)
        {
            // Switch type 1 changes music as soon as loading begins. Type 3 stops the music here,
            // and LoadSceneFinish starts the new track after loading.
            if (evt.GetName() == EEventName.EN_UNITY_SCENE_LOAD_BEGIN)
            {
                RegionPropertyCfg sceneCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(GameManager.GetSingleton().mCurLoadSceneId);

                if (sceneCfg != null && sceneCfg.mSceneMusic != mSceneMusic && sceneCfg.mMusicSwitchType == 1)
                {
                    mId = GameManager.GetSingleton().mCurLoadSceneId;
                    PlaySceneMusic(sceneCfg.mSceneMusic, sceneCfg.mMusicVolume);
                }
                else if (sceneCfg != null && sceneCfg.mMusicSwitchType == 3)
                {
                    StopSceneMusic();
                }
            }
            else if (evt.GetName() == EEventName.EN_UNITY_SCENE_LOAD_FINISH)
            {
                // In the play state, ERT_FB regions keep their music unless IsRT_TEAMFB accepts
                // the region; outside the play state, every finished scene load goes on to
                // LoadSceneFinish.
                if (Singleton<GameStateManager>.GetSingleton().CurrentState.GetStateType() == GameStateType.GS_Play)
                {
                    PublicEnum.ERegionType regionType = Region.getRegionType(PlayState.regionResId);
                    if (regionType != PublicEnum.ERegionType.ERT_FB ||
                        (regionType == PublicEnum.ERegionType.ERT_FB && Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)(PlayState.regionResId))))
                    {
                        LoadSceneFinish();
                    }
                }
                else
                {
                    LoadSceneFinish();
                }
            }
            else if (evt.GetName() == EEventName.EN_LEVEL_ALL_LOAD_FINISH)
            {
                // Completion of level loading is handled only in the play state, with the same
                // region filter.
                if (Singleton<GameStateManager>.GetSingleton().CurrentState.GetStateType() == GameStateType.GS_Play)
                {
                    PublicEnum.ERegionType regionType = Region.getRegionType(PlayState.regionResId);
                    if (regionType != PublicEnum.ERegionType.ERT_FB ||
                        (regionType == PublicEnum.ERegionType.ERT_FB && Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)(PlayState.regionResId))))
                    {
                        LoadSceneFinish();
                    }
                }
            }
            // Always reports the event as handled.
            return true;
        }
    }
}
