/*
 * Preloads sound clips into SoundManager's reference-counted cache, grouped by model, so that
 * later playback finds them already loaded. Callers register model-to-sound lists with
 * AddModelSound and queue models for the own model and for other models. PreLoadSound then runs
 * PreLoadPrefab as a coroutine on GameManager; it loads loose sounds, then each queued model's
 * sounds spread over frames, updating progress. The unload methods release one reference per sound
 * loaded for them and stop the coroutine; SoundManager.Update does the actual unloading.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    class SoundPreLoadManager : Singleton<SoundPreLoadManager>
    {
        /// <summary>
        /// Maps a model name to its distinct sound names. Duplicates are skipped, so each sound is
        /// loaded once per model in a run.
        /// </summary>
        public Dictionary<string ,List<string>> modeNameSoundNameMap = new Dictionary<string, List<string>>();
        /// <summary>
        /// 自己当前模型 不管是否已经被加载要加载的模型
        /// </summary>
        public List<string> myNeedLoadModelName = new List<string>();
        /// <summary>
        /// 非自己当前模型 没有加载过的要加载的模型
        /// </summary>
        public List<string> needLoadModelName = new List<string>();
        /// <summary>
        /// Sounds preloaded regardless of model. The coroutine loads all of them in its first
        /// frame, without throttling.
        /// </summary>
        public List<string> otherNeedLoadSound = new List<string>();
        /// <summary>
        /// Set when a coroutine run completes, so later runs skip the own-model list until
        /// AddMyPreLoadSound or UnloadMyPreSound clears it.
        /// </summary>
        private bool myNeedLoaded = false;
        /// <summary>
        /// Own-model sound names actually loaded, one entry per load.
        /// </summary>
        private List<string> myLoadedSound = new List<string>();
        /// <summary>
        /// Fraction of queued models processed, from 0 to 1, readable while the coroutine runs.
        /// </summary>
        public float progress = 0f;

        private Coroutine mCoroutine = null;

        public void AddModelSound(string modeName, string soundName)
        {
            if (modeNameSoundNameMap.ContainsKey(modeName))
            {
                if (!modeNameSoundNameMap[modeName].Contains(soundName))
                {
                    modeNameSoundNameMap[modeName].Add(soundName);
                }
            }
            else
            {
                List<string> tempList = new List<string>();
                tempList.Add(soundName);
                modeNameSoundNameMap.Add(modeName, tempList);
            }
        }
        public void AddOtherPreLoadSound(string soundName)
        {
            if (otherNeedLoadSound.Contains(soundName))
            {
                return;
            }
            otherNeedLoadSound.Add(soundName);
        }
        /// <summary>
        /// 非自己当前模型用的预加载
        /// </summary>
        /// <param name="nameList"></param>
        public void AddPreLoadSound(List<string> nameList)
        {
            // Resets progress for a new run. Models already in the own list are not queued again
            // as other models.
            progress = 0f;
            for (int i = 0; i < nameList.Count; ++i)
            {
                if (!myNeedLoadModelName.Contains(nameList[i]) && !needLoadModelName.Contains(nameList[i]))
                {
                    needLoadModelName.Add(nameList[i]);
                }
            }
        }
        /// <summary>
        /// 自己模型用的预加载
        /// </summary>
        /// <param name="nameList"></param>
        public void AddMyPreLoadSound(List<string> nameList)
        {
            // Replacing the own model set first releases every sound loaded for the previous set
            // and clears myNeedLoaded, so the next PreLoadSound loads the new set.
            UnloadMyPreSound();
            for (int i = 0; i < nameList.Count; ++i)
            {
                if (!myNeedLoadModelName.Contains(nameList[i]))
                {
                    myNeedLoadModelName.Add(nameList[i]);
                }
            }
        }

        /// <summary>
        /// Releases one reference per loose sound and per sound of each queued other model,
        /// matching what PreLoadPrefab loaded for them.
        /// </summary>
        public void UnloadPreSound()
        {
            for (int i = 0; i < otherNeedLoadSound.Count; ++i)
            {
                Singleton<SoundManager>.GetSingleton().UnLoadSoundClip(otherNeedLoadSound[i]);
            }
            otherNeedLoadSound.Clear();

            for (int i = 0; i < needLoadModelName.Count; ++i)
            {
                string modelName = needLoadModelName[i];
                if (modeNameSoundNameMap.ContainsKey(modelName))
                {
                    foreach (string soundName in modeNameSoundNameMap[modelName])
                    {
                          Singleton<SoundManager>.GetSingleton().UnLoadSoundClip(soundName);
                    }
                }
            }
            needLoadModelName.Clear();
            if (mCoroutine != null)
            {
                GameManager.GetSingleton().StopCoroutine(mCoroutine);
            }
        }
        /// <summary>
        /// Releases exactly the own-model sounds recorded in myLoadedSound, one reference per
        /// recorded load.
        /// </summary>
        public void UnloadMyPreSound()
        {
            for (int i = 0; i < myLoadedSound.Count; ++i)
            {
                Singleton<SoundManager>.GetSingleton().UnLoadSoundClip(myLoadedSound[i]);
            }
            myLoadedSound.Clear();
            myNeedLoadModelName.Clear();
            myNeedLoaded = false;
            if (mCoroutine != null)
            {
                GameManager.GetSingleton().StopCoroutine(mCoroutine);
            }
        }

        public void PreLoadSound()
        {
            mCoroutine = GameManager.GetSingleton().StartCoroutine(PreLoadPrefab());
        }

        public IEnumerator PreLoadPrefab()
        {
            for (int i = 0; i < otherNeedLoadSound.Count; ++i)
            {
                Singleton<SoundManager>.GetSingleton().LoadSoundClip(otherNeedLoadSound[i]);
            }
            int oneFrameCurCount = 0;
            int oneFrameMaxCount = 30;//debug模式下  因为加载一个资源会超过33毫秒因此一帧20个资源的话会造成卡 所以这里定30个

            int needCount = needLoadModelName.Count;
            int myNeedCount = myNeedLoadModelName.Count;
            // Own models count only if an earlier run has not loaded them. Index i walks other
            // models first, then own models. Example: 2 other and 3 own models give totalNum 5,
            // and after the fourth model progress is 4 / 5 = 0.8.
            int totalNum = needCount + (myNeedLoaded ? 0 : myNeedCount);
            if (totalNum == 0)
            {
                progress = 1;
            }
            for (int i = 0; i < totalNum; ++i)
            {
                if (i < needLoadModelName.Count)
                {
                    string modelName = needLoadModelName[i];
                    if (modeNameSoundNameMap.ContainsKey(modelName))
                    {
                        foreach (string soundName in modeNameSoundNameMap[modelName])
                        {
                            Singleton<SoundManager>.GetSingleton().LoadSoundClip(soundName);
                            ++oneFrameCurCount;
                            // Yields one frame after every 30 clip loads, with the count carried
                            // across models.
                            if (oneFrameCurCount >= oneFrameMaxCount)
                            {
                                oneFrameCurCount = 0;
                                yield return null;
                            }
                        }
                    }
                }
                else
                {
                    string modelName = myNeedLoadModelName[i - needLoadModelName.Count];
                    if (modeNameSoundNameMap.ContainsKey(modelName))
                    {
                        foreach (string soundName in modeNameSoundNameMap[modelName])
                        {
                          Singleton<SoundManager>.GetSingleton().LoadSoundClip(soundName);
                            // Recorded per load so that UnloadMyPreSound releases the same number
                            // of references.
                            myLoadedSound.Add(soundName);
                            ++oneFrameCurCount;
                            if (oneFrameCurCount >= oneFrameMaxCount)
                            {
                                oneFrameCurCount = 0;
                                yield return null;
                            }
                        }
                    }
                }
                progress = ((i + 1f) / (totalNum));                
            }
            myNeedLoaded = true;
            mCoroutine = null;
        }
        
    }
}
