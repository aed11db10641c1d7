/*
 * Plays UI sounds of two kinds: click sounds chosen per button or sprite, and named sounds
 * requested through PlayUISound. Init loads one clip per configured sound type and subscribes to
 * UICamera's press event. Clicks register a type into mLastAudio, which keeps the highest-priority
 * type until Update plays it once. Named clips are loaded on demand into a cache and queued with
 * an optional delay. UpdateUISound plays each queued clip once, drops it after its length, and
 * feeds repeated _continue requests one at a time through the _try path. ClearUISoundAsset unloads
 * the named clips and empties every list; Uninit unloads the type clips and unsubscribes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    public class UISoundManager : Singleton<UISoundManager>
    {
        /// <summary>
        /// _force restarts a sound of the same name, _try queues only if that name is not already
        /// queued, and _continue plays the name a counted number of times, one after another.
        /// </summary>
        public enum UISoundType
        {
            _force,
            _try,
            _continue,
        };

        /// <summary>
        /// mCurTime first counts the delay while mDelay is true, then restarts at 0 and counts
        /// playback up to mLength.
        /// </summary>
        private class UISoundClipInfo
        {
            public UISoundClipInfo(AudioClip clip, string audioName,float length,float curTime,bool delay,float delayLength)
            {
                mClip = clip;
                mAudioName = audioName;
                mLength = length;
                mCurTime = curTime;
                mDelay = delay;
                mDelayLength = delayLength;
            }
            public bool mPlayed = false;
            public AudioClip mClip = null;
            public float mLength = 0;
            public float mCurTime = 0;
            public string mAudioName = "";
            public bool mDelay = false;
            public float mDelayLength = 0;
        }

        /// <summary>
        /// mCount is how many plays of this name are still waiting.
        /// </summary>
        private class UIContinueSoundInfo
        {
            public UIContinueSoundInfo(string audioName, int count, float delayTime)
            {
                mAudioName = audioName;
                mCount = count;
                mDelayTime = delayTime;
            }
            public string mAudioName = "";
            public int mCount = 0;
            public float mDelayTime = 0;
        }

        public class LastAudio
        {
            /// <summary>
            /// int.MaxValue in mType means nothing is pending, and the comparison then starts from
            /// -1. A new type replaces the pending one only if its priority is strictly higher; an
            /// equal priority keeps the earlier click. The type must be a key of propertyCfgList.
            /// </summary>
            public void Register(int type)
            {
                int typeOld = -1;
                if (int.MaxValue != mType)
                {
                    typeOld = UISoundTypePropertyMgr.GetSingleton().propertyCfgList[mType].mPriority;
                }
                if (UISoundTypePropertyMgr.GetSingleton().propertyCfgList[type].mPriority > typeOld)
                {
                    mType = type;
                }
            }

            public void Play()
            {
                // Plays the pending click clip once at volume 1 and pitch 1, then clears it, so at
                // most one click sound plays per frame.
                if (int.MaxValue != mType)
                {
                    NGUITools.PlaySound(UISoundManager.GetSingleton().mAllTypeAudioClip[mType],1,1);
                    mType = int.MaxValue;
                }
            }
            private int mType = int.MaxValue;
        }
        //------------------------
        private Dictionary<int, AudioClip> mAllTypeAudioClip = new Dictionary<int, AudioClip>();
        public LastAudio mLastAudio = new LastAudio();
        private Dictionary<string, AudioClip> mAllUISound = new Dictionary<string,AudioClip>();
        private List<UISoundClipInfo> mAllPlaingUISound = new List<UISoundClipInfo>();
        private List<UISoundClipInfo> mAllPlaingUISoundHelper = new List<UISoundClipInfo>();
        private List<UIContinueSoundInfo> mAllContinueSound = new List<UIContinueSoundInfo>();
        private List<UIContinueSoundInfo> mAllContinueSoundHelper = new List<UIContinueSoundInfo>();

        public void Init()
        {
            global::UICamera.mGuideEmptyAreaPressed += UIEvent;
            //资源以及资源路径
            foreach (KeyValuePair<int, UISoundTypeProperty> kv in UISoundTypePropertyMgr.GetSingleton().propertyCfgList)
            {
                AudioClip clip = ResourceControl.ResourceManager.loadImmediateCareLocal(kv.Value.mAudioResourceName, typeof(AudioClip), ResourceControl.ResourceType.ASSET, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1).Asset as AudioClip;
                // If two config entries share an mType, only the clip loaded first is kept.
                if (!mAllTypeAudioClip.ContainsKey(kv.Value.mType))
                {
                    mAllTypeAudioClip.Add(kv.Value.mType, clip);
                }
            }

            global::GreyBackScreenControl.mOnEnableHandle += PlaneOnEnable;
            global::GreyBackScreenControl.mOnDisableHandle += PlaneOnDisable;
            
        }

        public void Uninit()
        {
            global::UICamera.mGuideEmptyAreaPressed -= UIEvent;

            foreach (KeyValuePair<int, AudioClip> pair in mAllTypeAudioClip)
            {
                if (pair.Value != null)
                {
                    ResourceControl.ResourceManager.unLoadImmediateCareLocal(pair.Value.name, typeof(AudioClip), "Resources");
                }
            }
            mAllTypeAudioClip.Clear();

            global::GreyBackScreenControl.mOnEnableHandle -= PlaneOnEnable;
            global::GreyBackScreenControl.mOnDisableHandle -= PlaneOnDisable;
        }

        public void Update()
        {
            mLastAudio.Play();
            UpdateUISound();
        }

        //局部变量-不要修改，该函数用来处理UI点击音乐播放
        private void UIEvent(GameObject obj, string funcName)
        {
            // An object with a UIButtonSound decides alone: its forced type is registered unless
            // it is int.MaxValue, and the sprite lookup is skipped either way. Otherwise the sound
            // type is looked up by "atlasName/spriteName". EN_ONCLICK_MSG is posted only when a
            // type was registered.
            if ("OnClick" == funcName)
            {
                bool can = true;
                int type = int.MaxValue;

                UIButtonSound obj_sound = obj.GetComponent<UIButtonSound>();
                if (null != obj_sound)
                {
                    if (int.MaxValue != obj_sound.mForceOnClickSoundType)
                    {
                        mLastAudio.Register(obj_sound.mForceOnClickSoundType);
                        Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ONCLICK_MSG));
                    }
                    return;
                }
                else
                {
                    UISprite obj_sprite = obj.GetComponent<UISprite>();
                    if (null == obj_sprite)
                    {
                        can = false;
                    }
                    else
                    {
                        if (null != obj_sprite.atlas)
                        {
                            type = UISoundPropertyMgr.GetSingleton().GetSoundType(obj_sprite.atlas.name + "/" + obj_sprite.spriteName);
                            if (int.MaxValue == type)
                            {
                                can = false;
                            }
                        }
                        else
                        {
                            can = false;
                        }
                    }
                }

                if (can)
                {
                    mLastAudio.Register(type);
                    Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ONCLICK_MSG));
                }
            }
        }

        public void PlaneOnEnable(bool openAudio, bool closeAudio)
        {
        }

        public void PlaneOnDisable(bool openAudio, bool closeAudio)
        {
        }

        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            return true;
        }

        public bool PlayUISound(string audioName,UISoundType type = UISoundType._force,float delayTime = 0)
        {
            switch(type)
            {
                case UISoundType._force:
                    {
                        // A queued entry of the same name is removed before the _try path runs, so
                        // the sound starts again from its delay. This path itself returns false.
                        UISoundClipInfo info = mAllPlaingUISound.Find(x => x.mAudioName == audioName);
                        if (info != null)
                        {
                            mAllPlaingUISound.Remove(info);
                        }
                        PlayUISound(audioName, UISoundType._try, delayTime);
                    }
                    break;
                case UISoundType._try:
                    {
                        UISoundClipInfo info = mAllPlaingUISound.Find(x => x.mAudioName == audioName);
                        // True is returned only when no entry of this name was queued, even if the
                        // clip failed to load. The failed result is cached as null, so later calls
                        // do not load it again.
                        if(info == null)
                        {
                            AudioClip clip = null;
                            if (!mAllUISound.ContainsKey(audioName))
                            {
                                clip = ResourceControl.ResourceManager.loadImmediateCareLocal(audioName, typeof(AudioClip), ResourceControl.ResourceType.ASSET, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1).Asset as AudioClip;
                                mAllUISound.Add(audioName, clip);
                            }
                            else
                            {
                                clip = mAllUISound[audioName];
                            }
                            if (null != clip)
                            {
                                // Any non-zero delayTime starts the entry in its delay phase.
                                mAllPlaingUISound.Add(new UISoundClipInfo(clip, audioName, clip.length, 0, (0 == delayTime) ? false : true, delayTime));
                            }
                            return true;
                        }
                    }
                    break;
                case UISoundType._continue:
                    {
                        UIContinueSoundInfo info = mAllContinueSound.Find(x => x.mAudioName == audioName);
                        if (info != null)
                        {
                            // A repeated request adds one play but keeps the delay given by the
                            // first request.
                            info.mCount++;
                        }
                        else
                        {
                            mAllContinueSound.Add(new UIContinueSoundInfo(audioName, 1, delayTime));
                        }
                    }
                    break;
            }
            return false;
        }

        public void StopUISound(string audioName, UISoundType type)
        {
            // Only pending _continue plays are dropped; a clip already queued in mAllPlaingUISound
            // still plays.
            if (type == UISoundType._continue)
            {
                UIContinueSoundInfo info = mAllContinueSound.Find(x => x.mAudioName == audioName);
                if (info != null)
                {
                    mAllContinueSound.Remove(info);
                }
            }
        }

        public void ClearUISoundAsset()
        {
            foreach (KeyValuePair<string, AudioClip> pair in mAllUISound)
            {
                // Clips are unloaded by the name used to load them.
                ResourceControl.ResourceManager.unLoadImmediateCareLocal(pair.Key, typeof(AudioClip), "Resources");
            }
            mAllUISound.Clear();
            mAllPlaingUISound.Clear();
            mAllPlaingUISoundHelper.Clear();
            mAllContinueSound.Clear();
            mAllContinueSoundHelper.Clear();
        }

        private void UpdateUISound()
        {
            mAllPlaingUISoundHelper.Clear();
            for (int i = 0; i < mAllPlaingUISound.Count; ++i)
            {
                mAllPlaingUISound[i].mCurTime += Time.unscaledDeltaTime;
                // In the frame the delay runs out, the timer restarts at 0 and the clip plays on
                // the next update. With a 0.3 s delay and 0.1 s frames, the fourth frame ends the
                // delay and the fifth plays it.
                if (mAllPlaingUISound[i].mDelay)
                {
                    if (mAllPlaingUISound[i].mCurTime > mAllPlaingUISound[i].mDelayLength)
                    {
                        mAllPlaingUISound[i].mDelay = false;
                        mAllPlaingUISound[i].mCurTime = 0;
                    }
                }
                else
                {
                    if (!mAllPlaingUISound[i].mPlayed)
                    {
                        NGUITools.PlaySound(mAllPlaingUISound[i].mClip, 1, 1);
                        mAllPlaingUISound[i].mPlayed = true;
                    }
                    // An entry is dropped once its timer exceeds the clip length, which frees the
                    // name for another _try.
                    if (mAllPlaingUISound[i].mCurTime > mAllPlaingUISound[i].mLength)
                    {
                        mAllPlaingUISoundHelper.Add(mAllPlaingUISound[i]);
                    }
                }
            }
            // Removal happens after the loop so the list is not changed while it is being indexed.
            for (int i = 0; i < mAllPlaingUISoundHelper.Count;++i )
            {
                mAllPlaingUISound.Remove(mAllPlaingUISoundHelper[i]);
            }
            mAllPlaingUISoundHelper.Clear();


            mAllContinueSoundHelper.Clear();
            for (int i = 0; i < mAllContinueSound.Count;++i)
            {
                if (mAllContinueSound[i].mCount > 0)
                {
                    // A play is used up only when _try queues it, which happens after the last
                    // play of that name has been dropped. A count of 3 therefore plays the clip
                    // three times in a row.
                    if (PlayUISound(mAllContinueSound[i].mAudioName, UISoundType._try, mAllContinueSound[i].mDelayTime))
                    {
                        mAllContinueSound[i].mCount--;
                        if (0 == mAllContinueSound[i].mCount)
                        {
                            mAllContinueSoundHelper.Add(mAllContinueSound[i]);
                        }
                    }
                }
            }
            for (int i = 0; i < mAllContinueSoundHelper.Count; ++i)
            {
                mAllContinueSound.Remove(mAllContinueSoundHelper[i]);
            }
            mAllContinueSoundHelper.Clear();
        }
    }
}
