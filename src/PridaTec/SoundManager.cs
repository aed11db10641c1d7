/*
 * Plays and tracks background music and sound effects through BaseAudioSource wrappers, with one
 * list per category and a reference-counted cache of loaded clips. The play methods load the clip
 * through LoadSoundClip, which adds a reference. They then configure and start a source and add it
 * to its list. Stopping, or finishing inside the per-frame Update, runs the finish callback,
 * destroys the source, drops the clip reference and removes the entry. Update starts sources once
 * their clip data is loaded and unloads clips whose count has fallen to zero. Effective volume
 * multiplies per-source volume, category volume, the user master volume and a mute factor, plus a
 * focus scale that a background track can impose on sound effects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// 声音管理器
    /// 负责排序背景音乐和特效音乐播放队列，并且在Update中检测背景音乐和特效音乐是否播放完毕
    /// 调用PlaySoundEffect或PlayMusic等接口播放音乐
    /// 调用StopSound接口停止自动播放完毕/正在播放的音乐停止播放
    /// </summary>
    public class SoundManager : Singleton<SoundManager>
    {
        /// <summary>
        /// Pairs a loaded clip with its number of live users. LoadSoundClip raises mRef; stops,
        /// finishes and UnLoadSoundClip lower it; Update unloads and drops the entry once mRef is
        /// zero or below.
        /// </summary>
        public class AudioClipRef
        {
            public string clipName = null;
            public AudioClip audioClip = null;
            public int mRef = 0;
            public void AddRef()
            {
                mRef++;
            }
            public void RemoveRef()
            {
                mRef--;
            }
        }
        //背景音乐队列
        public List<BaseAudioSource> backgroundMusicMap = new List<BaseAudioSource>();
        //特效音乐队列
        public List<BaseAudioSource> soundEffectMap = new List<BaseAudioSource>();
        public const int mFrequency = 4000;
        /// <summary>
        /// clipMap
        /// </summary>
        public List<AudioClipRef> audioClipMap = new List<AudioClipRef>();
        //背景音乐音量
        public float musicVolume = 1f;
        private bool g_muteBackgroundMusic = false;
        public float lastMusicVolume = 1f;
        //特效音乐音量
        public float soundEffectVolume = 0.5f;
        private bool g_muteSoundEffect = false;
        public float lastSoundEffectVolume = 1f;

        //static value
        private const float lowVol = 0f;

        /// <summary>
        /// Master volume from the user settings, applied to both categories. g_LastVolume holds the
        /// value it had before the latest change, so RecoverUserSettingVolume can restore it.
        /// </summary>
        private float g_volume = 1f;
        private float g_LastVolume = 1f;

        /// <summary>
        /// Multiplier applied only to sound effects while the background track named in g_focusName
        /// is registered; 1 means no ducking. PlayMusic sets it when given a focusScale below 1. It
        /// returns to 1 when that track stops or finishes, or on StopAllSound.
        /// </summary>
        private float g_focusScale = 1f;
        private string g_focusName = "";

        /// <summary>
        /// Copies the mute flags and master volume from the user config through the setters, so any
        /// live sources are recomputed. Setting g_LastVolume afterwards makes a later
        /// RecoverUserSettingVolume return to the configured volume rather than the default 1.
        /// </summary>
        public void Init()
        {
            Singleton<SoundManager>.GetSingleton().MuteBackgroundMusic = Singleton<UserCfgManager>.GetSingleton().MusicMuted;
            Singleton<SoundManager>.GetSingleton().MuteSoundEffect = Singleton<UserCfgManager>.GetSingleton().SoundEffectMuted;
            Singleton<SoundManager>.GetSingleton().SetUserSettingVolume(Singleton<UserCfgManager>.GetSingleton().Volume);
            g_LastVolume = g_volume;
        }

        /// <summary>
        /// Does nothing when the value is unchanged, so the remembered previous volume survives
        /// repeated calls. Example: at volume 1, SetUserSettingVolume(0) leaves g_LastVolume 1 and
        /// g_volume 0, and RecoverUserSettingVolume brings it back to 1.
        /// </summary>
        public void SetUserSettingVolume(float volume)
        {
            if (g_volume != volume)
            {
                g_LastVolume = g_volume;
                g_volume = volume;
                ReCalcBackgroundMusicVolume();
                ReCalcSoundEffectVolume();
            }
        }

        /// <summary>
        /// Restores the volume held before the last change without updating g_LastVolume, so
        /// calling it twice has the same effect as calling it once.
        /// </summary>
        public void RecoverUserSettingVolume()
        {
            g_volume = g_LastVolume;
            ReCalcBackgroundMusicVolume();
            ReCalcSoundEffectVolume();
        }

        public float GetUserSettingVolume()
        {
            return g_volume;
        }

        /// <summary>
        /// The setter recomputes background volumes only on an actual change. Muting silences only
        /// the tracks whose CanMute is set.
        /// </summary>
        public bool MuteBackgroundMusic
        {
            get
            {
                return g_muteBackgroundMusic;
            }
            set
            {
                if (g_muteBackgroundMusic != value)
                {
                    g_muteBackgroundMusic = value;
                    ReCalcBackgroundMusicVolume();
                }
            }
        }

        /// <summary>
        /// Muting applies to every sound effect and, through ReCalcSoundEffectVolume, also to
        /// NGUI's global sound volume.
        /// </summary>
        public bool MuteSoundEffect
        {
            get
            {
                return g_muteSoundEffect;
            }
            set
            {
                if (g_muteSoundEffect != value)
                {
                    g_muteSoundEffect = value;
                    ReCalcSoundEffectVolume();
                }
            }
        }

        public void SetBackgroundMusicVolume(float volume)
        {
            if (musicVolume != volume)
            {
                musicVolume = volume;
                ReCalcBackgroundMusicVolume();
            }
        }

        /// <summary>
        /// Changes one track's own volume, found by exact name, and applies it at once with the
        /// same formula as ReCalcBackgroundMusicVolume. Unknown names are ignored.
        /// </summary>
        public void SetBackgroundMusicVolume(string name, float volume)
        {
            BaseAudioSource bgMusic = backgroundMusicMap.Find(delegate(BaseAudioSource audio)
            {
                return audio.Name == name;
            });
            if (bgMusic == null) return;

            bgMusic.Volume = volume;
            bgMusic.audioSource.volume = bgMusic.Volume * musicVolume * g_volume * ((g_muteBackgroundMusic && bgMusic.CanMute) ? 0f : 1f);
        }

        public void SetSoundEffectVolume(float volume)
        {
            if (soundEffectVolume != volume)
            {
                soundEffectVolume = volume;
                ReCalcSoundEffectVolume();
            }
        }

        /// <summary>
        /// Effective volume is source volume × soundEffectVolume × g_volume × g_focusScale × mute.
        /// Example: 1 × 0.5 × 1 × 0.5 = 0.25 while a focused track plays. NGUI's UI sound volume
        /// gets the same product without the focus scale.
        /// </summary>
        private void ReCalcSoundEffectVolume()
        {
            for (int i = 0; i < soundEffectMap.Count; i++)
            {
                soundEffectMap[i].audioSource.volume = soundEffectMap[i].Volume * soundEffectVolume * g_volume * g_focusScale * (g_muteSoundEffect ? 0 : 1);
            }
            NGUITools.soundVolume = soundEffectVolume * g_volume * (g_muteSoundEffect ? 0f : 1f);
        }

        /// <summary>
        /// Background music is not multiplied by g_focusScale here. Mute zeroes only the tracks
        /// that have CanMute set.
        /// </summary>
        private void ReCalcBackgroundMusicVolume()
        {
            for (int i = 0; i < backgroundMusicMap.Count; i++)
            {
                backgroundMusicMap[i].audioSource.volume = backgroundMusicMap[i].Volume * musicVolume * g_volume * ((g_muteBackgroundMusic && backgroundMusicMap[i].CanMute) ? 0f : 1f);
            }
        }

        /// <summary>
        /// 播放背景音乐
        /// </summary>
        /// <param name="name">音乐名称</param>
        /// <param name="isLoop">是否循环播放</param>
        public void PlayMusic(string name,
            float volume = 1f,
            bool isLoop = false,
            float focusScale = 1f,
            bool canMute = true,
            BaseAudioSource.PlayFinishCallBack finishCB = null)
        {
            // An empty name returns before anything is loaded or registered.
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            // A focusScale below 1 ducks all current effects immediately and records this track as
            // the focus owner. Only one owner is kept, so a later call with another name takes the
            // focus over.
            if (focusScale < 1f)
            {
                g_focusScale = focusScale;
                g_focusName = name;
                ReCalcSoundEffectVolume();
            }

            // Tracks are keyed by name alone. Replaying a registered track only updates its volume
            // and loop flag; it is not restarted, its callback is kept and the clip is not loaded
            // again.
            BaseAudioSource baseSource = backgroundMusicMap.Find(delegate(BaseAudioSource audio)
            {
                return audio.Name == name;
            });
            if (baseSource == null)
            {
                baseSource = new BackgroundSource();
                baseSource.Name = name;
                baseSource.clipName = name;
                // LoadSoundClip adds a reference even when the asset comes back without a clip.
                // The failure path below therefore finds the cache entry and removes that
                // reference before destroying the source.
                AudioClipRef loadedRef = LoadSoundClip(name);
                baseSource.GetAudioSource(null).clip = loadedRef != null ? loadedRef.audioClip : null;
                if (baseSource.audioSource.clip == null)
                {
                    Debug.LogError(string.Format("AudioClip not found :{0}", name));
                    AudioClipRef removeClip = audioClipMap.Find(delegate(AudioClipRef audioClipRef)
                    {
                        return audioClipRef.clipName == baseSource.clipName;
                    });
                    if (removeClip != null)
                        removeClip.RemoveRef();
                    baseSource.Destroy();
                    return;
                }
                baseSource.Volume = volume;
                baseSource.CanMute = canMute;
                // Play is called before the track is added to backgroundMusicMap. Update later
                // calls ExePlay once the clip's data reports Loaded.
                baseSource.audioSource.volume = baseSource.Volume * musicVolume * g_volume * ((g_muteBackgroundMusic && canMute) ? 0f : 1f);
                baseSource.Loop = isLoop;
                baseSource.mPlayFinishCallBack = finishCB;
                baseSource.Play();
                backgroundMusicMap.Add(baseSource);
            }
            else
            {
                baseSource.Volume = volume;
                // This uses the canMute argument of this call, not the track's stored CanMute.
                baseSource.audioSource.volume = baseSource.Volume * musicVolume * g_volume * ((g_muteBackgroundMusic && canMute) ? 0f : 1f);
                baseSource.Loop = isLoop;
            }
        }

        /// <summary>
        /// 播放音效
        /// </summary>
        /// <param name="name">音乐名称</param>
        /// <param name="obj">将其AudioSource绑定到此GameObject上</param>
        /// <param name="isLoop">是否循环</param>
        /// <param name="finishCB">完成播放后的回调函数</param>
        public void PlaySoundEffect(string name, GameObject obj, float volume = 1f, bool isLoop = false, BaseAudioSource.PlayFinishCallBack finishCB = null, int priority = 0)
        {
            // Effects are keyed by the GameObject's name followed by the sound name, so one sound
            // can run once per object. For example, object "Enemy" and sound "hit" give the key
            // "Enemyhit". StopSound, PauseSound and IsPlaying rebuild the same key.
            string fullName = obj.name + name;
            BaseAudioSource baseSource = null;
            foreach (var v in soundEffectMap)
                if (v.Name == fullName)
                {
                    baseSource = v;
                    break;
                }

            if (baseSource == null)
            {
                baseSource = new SoundEffectSource();
                baseSource.Name = fullName;
                baseSource.OriName = name;
                baseSource.clipName = name;
                AudioClipRef loadedRef = LoadSoundClip(name);
                // GetAudioSource receives obj here, whereas background tracks pass null.
                baseSource.GetAudioSource(obj).clip = loadedRef != null ? loadedRef.audioClip : null;
                if (baseSource.audioSource.clip == null)
                {
                    Debug.LogError(string.Format("AudioClip not found :{0}", name));
                    AudioClipRef removeClip = audioClipMap.Find(delegate(AudioClipRef audioClipRef)
                    {
                        return audioClipRef.clipName == baseSource.clipName;
                    });
                    if (removeClip != null)
                        removeClip.RemoveRef();
                    baseSource.Destroy();
                    return;
                }
                baseSource.Volume = volume;
                baseSource.audioSource.volume = baseSource.Volume * soundEffectVolume * g_volume * g_focusScale * (g_muteSoundEffect ? 0 : 1);
                baseSource.Loop = isLoop;
                baseSource.mPlayFinishCallBack = finishCB;
                // Priority is stored on the source and handed back as the third argument of the
                // finish callback.
                baseSource.mPriority = priority;
                baseSource.Play();
                soundEffectMap.Add(baseSource);
            }
            else
            {
                // A key already in the list is replayed through PlayNewOne. Volume, loop, callback
                // and priority from this call are not applied.
                baseSource.PlayNewOne();
            }
        }

        /// <summary>
        /// 暂停播放所有特效音乐
        /// </summary>
        public void PauseSoundEffect(bool isPause)
        {
            // Affects every registered effect; background music is untouched.
            for (int i = 0; i < soundEffectMap.Count; i++)
            {
                if (isPause)
                    soundEffectMap[i].Pause();
                else
                    soundEffectMap[i].UnPause();
            }
        }
        /// <summary>
        /// 根据pause 控制暂停或继续播放
        /// </summary>
        public void PauseSound(String name, bool isPause, GameObject obj = null)
        {
            // With obj, the name is combined into an effect key; without obj, it is matched
            // against background tracks by exact name. Empty names and unknown keys do nothing.
            if (name == "")
                return;

            if (obj != null)
            {
                String audioName = obj.name + name;
                BaseAudioSource soundPause = soundEffectMap.Find(
                    delegate(BaseAudioSource audio)
                    {
                        return audio.Name == audioName;
                    }
                    );
                if (soundPause != null && isPause)
                    soundPause.Pause();
                else if (soundPause != null)
                    soundPause.UnPause();
            }
            else
            {
                BaseAudioSource musicPause = backgroundMusicMap.Find(delegate(BaseAudioSource audioSource)
                    {
                        return audioSource.Name == name;
                    }
                );
                if (musicPause != null && isPause)
                    musicPause.Pause();
                else if (musicPause != null)
                    musicPause.UnPause();
            }
        }

        /// <summary>
        /// Searches effects first by full object-plus-sound key, then background tracks by name.
        /// For an effect, the AudioSource is updated only when it exists and is active; otherwise
        /// only the stored Volume changes. The background branch also multiplies by g_focusScale.
        /// </summary>
        public void SetVolumeByFullName(String fullName, float volume)
        {
            BaseAudioSource soundEffect = soundEffectMap.Find(delegate(BaseAudioSource audio)
                    {
                        return audio.Name == fullName;
                    });
            if (soundEffect != null)
            {
                soundEffect.Volume = volume;
                if (soundEffect.audioSource != null && soundEffect.audioSource.isActiveAndEnabled)
                    soundEffect.audioSource.volume = soundEffect.Volume * soundEffectVolume * g_volume * g_focusScale * (g_muteSoundEffect ? 0 : 1);
            }
            else
            {
                BaseAudioSource bgMusic = backgroundMusicMap.Find(delegate(BaseAudioSource audio)
                    {
                        return audio.Name == fullName;
                    });
                if (bgMusic != null)
                {
                    bgMusic.Volume = volume;
                    bgMusic.audioSource.volume = bgMusic.Volume * musicVolume * g_volume * g_focusScale * ((g_muteBackgroundMusic && bgMusic.CanMute) ? 0 : 1);
                }
            }
        }
        /// <summary>
        /// 停止播放某音效和音乐
        /// </summary>
        public void StopSound(String name, GameObject obj = null)
        {
            // Stopping runs the finish callback first, so a stopped sound reports the same way as
            // one that ended on its own. Then the source is destroyed, its clip reference released
            // and its entry removed. Update unloads the clip itself once its count reaches zero.
            if (name == "")
                return;

            if (obj != null)
            {
                String audioName = obj.name + name;
                BaseAudioSource baseSource = soundEffectMap.Find(delegate(BaseAudioSource audio)
                {
                    return audio.Name == audioName;
                });
                if (baseSource != null)
                {
                    if (baseSource.mPlayFinishCallBack != null)
                    {
                        baseSource.mPlayFinishCallBack(baseSource.Name, baseSource.OriName, baseSource.mPriority);
                    }
                    baseSource.Stop();
                    baseSource.Destroy();
                    AudioClipRef removeClip = audioClipMap.Find(delegate(AudioClipRef audioClipRef)
                    {
                        return audioClipRef.clipName == baseSource.clipName;
                    });
                    if (removeClip != null)
                        removeClip.RemoveRef();
                    soundEffectMap.Remove(baseSource);
                }
            }
            else
            {
                BaseAudioSource baseSource = backgroundMusicMap.Find(delegate(BaseAudioSource audioSource)
                    {
                        return audioSource.Name == name;
                    }
                );
                if (baseSource != null)
                {
                    if (baseSource.mPlayFinishCallBack != null)
                    {
                        baseSource.mPlayFinishCallBack(baseSource.Name, baseSource.OriName, baseSource.mPriority);
                    }
                    baseSource.Stop();
                    baseSource.Destroy();
                    AudioClipRef removeClip = audioClipMap.Find(delegate(AudioClipRef audioClipRef)
                    {
                        return audioClipRef.clipName == baseSource.clipName;
                    });
                    if (removeClip != null)
                        removeClip.RemoveRef();
                    backgroundMusicMap.Remove(baseSource);
                }

                // Runs even when no track was found, so stopping the focus owner's name always
                // returns effects to full scale.
                if (g_focusName == name)
                {
                    g_focusScale = 1f;
                    g_focusName = "";
                    ReCalcBackgroundMusicVolume();
                    ReCalcSoundEffectVolume();
                }
            }
        }

        /// <summary>
        /// Collects the effects whose key contains the object's name into a separate list, so
        /// StopSound can remove from soundEffectMap while this loop runs. StopSound rebuilds the
        /// key as obj.name + clipName, so only entries whose key is exactly that are stopped.
        /// </summary>
        public void StopSound(GameObject obj)
        {
            if (obj != null)
            {
                List<BaseAudioSource> stopSource = soundEffectMap.FindAll(
                    delegate(BaseAudioSource audio)
                    {
                        return audio.Name.Contains(obj.name);
                    }
                    );
                for (int i = 0; i < stopSource.Count; i++)
                {
                    StopSound(stopSource[i].clipName, obj);
                }
            }
        }

        /// <summary>
        /// 停止播放所有音效和音乐
        /// </summary>
        public void StopAllSound()
        {
            // Each entry gets its callback, Stop, Destroy and reference release inside the loop.
            // Both lists are emptied with Clear only afterwards. Focus is then reset and effect
            // volumes recomputed.
            for (int i = 0; i < backgroundMusicMap.Count; i++)
            {
                if (backgroundMusicMap[i].mPlayFinishCallBack != null)
                {
                    backgroundMusicMap[i].mPlayFinishCallBack(backgroundMusicMap[i].Name, backgroundMusicMap[i].OriName, backgroundMusicMap[i].mPriority);
                }
                backgroundMusicMap[i].Stop();
                backgroundMusicMap[i].Destroy();
                audioClipMap.Find(delegate(AudioClipRef xxx)
                {
                    return xxx.clipName == backgroundMusicMap[i].clipName;
                }).RemoveRef();
            }
            backgroundMusicMap.Clear();

            for (int i = 0; i < soundEffectMap.Count; i++)
            {
                if (soundEffectMap[i].mPlayFinishCallBack != null)
                {
                    soundEffectMap[i].mPlayFinishCallBack(soundEffectMap[i].Name, soundEffectMap[i].OriName, soundEffectMap[i].mPriority);
                }
                soundEffectMap[i].Stop();
                soundEffectMap[i].Destroy();
                audioClipMap.Find(delegate(AudioClipRef xxx)
                {
                    return xxx.clipName == soundEffectMap[i].clipName;
                }).RemoveRef();
            }
            soundEffectMap.Clear();
            g_focusScale = 1f;
            g_focusName = "";
            ReCalcSoundEffectVolume();
        }

        /// <summary>
        /// 查询音效是否在播放
        /// </summary>
        public bool IsPlaying(String name, GameObject obj = null)
        {
            // Reports whether a source is registered, not whether it is audible. An entry stays
            // listed while paused or waiting for its clip to load, until Update sees it finish or
            // it is stopped.
            if (name == "")
                return false;

            if (obj != null)
            {
                String audioName = obj.name + name;
                if (soundEffectMap.Find(delegate(BaseAudioSource audio)
                {
                    return audio.Name == audioName;
                }) != null)
                {
                    return true;
                }
                return false;
            }
            else
            {
                if (backgroundMusicMap.Find(delegate(BaseAudioSource audioSource)
                {
                    return audioSource.Name == name;
                }) != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 加载音效Clip
        /// </summary>
        public AudioClipRef LoadSoundClip(string clipName)
        {
            // A clip already cached only gains a reference and is returned, so each call needs a
            // matching release before Update can unload it. A new entry is loaded synchronously
            // and added with a count of 1. If loading throws, the exception is logged and null is
            // returned, which the play methods treat as a missing clip.
            foreach (AudioClipRef audioClipRef in audioClipMap)
            {
                if (audioClipRef.clipName == clipName)
                {
                    audioClipRef.AddRef();
                    return audioClipRef;
                }
            }
            AudioClipRef audioClip = null;

            try
            {
                audioClip = new AudioClipRef();
                audioClip.audioClip = ResourceManager.loadImmediateCareLocal(clipName, typeof(AudioClip), ResourceType.ASSET, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1).Asset as AudioClip;
                audioClip.AddRef();
                audioClip.clipName = clipName;
                audioClipMap.Add(audioClip);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.ToString());
                return null;
            }
            return audioClip;
        }

        /// <summary>
        /// 卸载此Clip
        /// </summary>
        public void UnLoadSoundClip(string clipName)
        {
            // Only lowers the count; Update unloads the asset once the count reaches zero. Unknown
            // names are ignored.
            AudioClipRef audioClipRef = audioClipMap.Find(delegate(AudioClipRef audioClip)
            {
                return audioClip.clipName == clipName;
            });
            if (audioClipRef != null)
            {
                audioClipRef.RemoveRef();
            }
        }

        /// <summary>
        /// Must run once per frame. Each source advances its own Update and is started with ExePlay
        /// once its clip data reports Loaded. When IsFinish is true, it gets the same teardown as
        /// StopSound.
        /// </summary>
        public void Update(float deltaTime)
        {
            for (int i = 0; i < backgroundMusicMap.Count; i++)
            {
                BaseAudioSource bgSource = backgroundMusicMap[i];
                bgSource.Update(deltaTime);
                if (!bgSource.exePlay)
                {
                    if (bgSource.audioSource != null)
                    {
                        if (bgSource.audioSource.clip.loadState == AudioDataLoadState.Loaded)
                        {
                            bgSource.ExePlay();
                        }
                    }
                }
                if (bgSource.IsFinish())
                {
                    if (bgSource.mPlayFinishCallBack != null)
                    {
                        bgSource.mPlayFinishCallBack(bgSource.Name, bgSource.OriName, bgSource.mPriority);
                    }
                    bgSource.Destroy();
                    AudioClipRef removeClip = audioClipMap.Find(delegate(AudioClipRef audioClipRef)
                    {
                        return audioClipRef.clipName == bgSource.clipName;
                    });
                    if (removeClip != null)
                        removeClip.RemoveRef();
                    backgroundMusicMap.Remove(bgSource);
                    // If the finished track owned the focus, effects return to full volume.
                    if (g_focusName == bgSource.Name)
                    {
                        g_focusScale = 1f;
                        g_focusName = "";
                        ReCalcBackgroundMusicVolume();
                        ReCalcSoundEffectVolume();
                    }
                }
            }
            for (int i = 0; i < soundEffectMap.Count; i++)
            {
                BaseAudioSource sounSource = soundEffectMap[i];
                sounSource.Update(deltaTime);
                if (!sounSource.exePlay)
                {
                    if (sounSource.audioSource != null)
                    {
                        if (sounSource.audioSource.clip.loadState == AudioDataLoadState.Loaded)
                        {
                            sounSource.ExePlay();
                        }
                    }
                }
                if (sounSource.IsFinish())
                {
                    if (sounSource.mPlayFinishCallBack != null)
                    {
                        sounSource.mPlayFinishCallBack(sounSource.Name, sounSource.OriName, sounSource.mPriority);
                    }
                    sounSource.Destroy();
                    AudioClipRef removeClip = audioClipMap.Find(delegate(AudioClipRef audioClipRef)
                    {
                        return audioClipRef.clipName == sounSource.clipName;
                    });
                    if (removeClip != null)
                        removeClip.RemoveRef();
                    soundEffectMap.Remove(sounSource);
                }
            }
            // Iterates backwards so RemoveAt does not shift entries not yet visited. Clips whose
            // count reached zero or below are unloaded here, after every source this frame has
            // released its references.
            for (int i = audioClipMap.Count - 1; i >= 0; --i)
            {
                if (audioClipMap[i].mRef <= 0)
                {
                    ResourceManager.unLoadImmediateCareLocal(audioClipMap[i].clipName, typeof(AudioClip), "Resources");
                    audioClipMap.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// A static cache kept apart from audioClipMap, without reference counts. LoadAudioClip
        /// loads each name once and returns the same clip afterwards; only UnLoadAllAudioClips
        /// releases them, all at once.
        /// </summary>
        private static Dictionary<string, AudioClip> mAllAudioClips = new Dictionary<string, AudioClip>();
        public static AudioClip LoadAudioClip(string name)
        {
            AudioClip retVal = null;
            if (mAllAudioClips.TryGetValue(name, out retVal))
            {
                return retVal;
            }
            ResourceUnit unit = ResourceManager.loadImmediateCareLocal(name, typeof(AudioClip), ResourceType.ASSET, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1);
            mAllAudioClips.Add(name, unit.Asset as AudioClip);
            return unit.Asset as AudioClip;
        }

        public static void UnLoadAllAudioClips()
        {
            foreach (var pair in mAllAudioClips)
            {
                ResourceManager.unLoadImmediateCareLocal(pair.Key, typeof(AudioClip), "Resources");
            }
            mAllAudioClips.Clear();
        }

        /// <summary>
        /// Packs each interleaved sample into one byte: sample × 128, rounded, plus 127, clamped to
        /// 0..255. Example: 0.5 gives 64 + 127 = 191; 1.0 gives 255; −1.0 gives −1, which clamps to
        /// 0. The array length is samples × channels.
        /// </summary>
        public static byte[] AudioClipToBytes(AudioClip clip)
        {
            if (null == clip)
            {
                return null;
            }
            float[] f = new float[clip.samples * clip.channels];
            clip.GetData(f, 0);
            byte[] e = new byte[clip.samples * clip.channels];
            for (int i = 0; i < f.Length; i++)
            {
                int d = Mathf.RoundToInt(f[i] * 128.0f);
                d += 127;
                if (d < 0) { d = 0; }
                if (d > 255) { d = 255; }
                e[i] = (byte)d;
            }
            return e;
        }

        /// <summary>
        /// Reverses AudioClipToBytes: each byte minus 127, divided by 128, times gain. Example: 191
        /// gives 64 / 128 = 0.5. The clip holds data.Length / channels samples per channel, so 8000
        /// bytes in 2 channels give 4000 each.
        /// </summary>
        public static AudioClip BytesToAudioClip(byte[] data, int channels, int frequency, bool threedimensional, float gain = 1.0f)
        {
            if (data == null)
            {
                return null;
            }
            float[] f = new float[data.Length];
            for (int i = 0; i < f.Length; i++)
            {
                int d = (int)data[i];
                d -= 127;
                f[i] = (d / 128.0f) * gain;
            }
            AudioClip clip = AudioClip.Create("clip", data.Length / channels, channels, frequency, false, false);
            clip.SetData(f, 0);
            return clip;
        }
    }
}
