/*
 * Records, per model name, which particle prefabs, summoned models and skill configs belong to it,
 * then turns a scene's model counts into preload requests on the model pool, the particle pool and
 * the skill manager. Init must run before any add call, since the three maps are null until then.
 * PreloadPrefab then starts the loading, with the two pool loads running as coroutines on
 * GameManager. Update times out mClearTime and raises mClearAll, and ClearUnusedPreload lowers it
 * again after each manager drops its unused entries. The small MonsterAI classes at the end only
 * hold parameter values with defaults.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PridaTec
{
    public class PreLoadManager : Singleton<PreLoadManager>
    {
        /// <summary>
        /// Compared in Update against the summed deltaTime values, so it uses the same units as the
        /// caller's deltaTime; Init replaces this 900 with 10.
        /// </summary>
        float mClearTime = 900f;

        //粒子发射器预加载
        Dictionary<string, Dictionary<string, int>> allParticlePrefabNames;

        /// <summary>
        /// Model name mapped to summoned model name mapped to how many times that pair was
        /// registered.
        /// </summary>
        Dictionary<string, Dictionary<string, int>> allZhaoHuanPrefabs;

		/// <summary>
		/// Model name mapped to its distinct FxSkillLevels objects, fed to FxSkillManager when a
		/// scene or unit is preloaded.
		/// </summary>
		Dictionary<string, List<FxSkillLevels>> allSkillNames;

        float curPreloadParticlProgress;

        public float CurPreloadParticlProgress
        {
            get
            {
                return curPreloadParticlProgress;
            }

            set
            {
                curPreloadParticlProgress = value;
            }
        }

        float curPreloadParticlTextureProgress;

        public float CurPreloadParticlTextureProgress
        {
            get
            {
                return curPreloadParticlTextureProgress;
            }

            set
            {
                curPreloadParticlTextureProgress = value;
            }
        }

        float curPreloadModelPrefabProgress;

        public float CurPreloadModelPrefabProgress
        {
            get
            {
                return curPreloadModelPrefabProgress;
            }

            set
            {
                curPreloadModelPrefabProgress = value;
            }
        }

        /// <summary>
        /// Calling this again discards every earlier registration, because each map is replaced
        /// with a new empty one.
        /// </summary>
        public void Init()
        {
            allParticlePrefabNames = new Dictionary<string, Dictionary<string, int>>();

            allZhaoHuanPrefabs = new Dictionary<string, Dictionary<string, int>>();

			allSkillNames = new Dictionary<string, List<FxSkillLevels>>();

            mClearTime = 10;
        }

        /// <summary>
        /// Counts accumulate per model and prefab; e.g. adding "fx_a" to "Hero" with count 1 and
        /// then with count 2 stores 3.
        /// </summary>
        public void addParticlePrefab(string modelName, string particlePrefabName, int count = 1)
        {
            // On Low devices nothing is recorded, so later preload calls find no particle entries
            // for any model and request no particles.
            if (Singleton<SystemOptimizationManager>.GetSingleton().mSystemOptType == SystemOptimiztionType.Low)        //设备很差不预加载粒子
            {
                return;
            }

            if (allParticlePrefabNames.ContainsKey(modelName))
            {
                if (allParticlePrefabNames[modelName].ContainsKey(particlePrefabName))
                {
                    allParticlePrefabNames[modelName][particlePrefabName] += count;
                }
                else
                {
                    allParticlePrefabNames[modelName].Add(particlePrefabName, count);
                }
            }
            else
            {
                allParticlePrefabNames.Add(modelName, new Dictionary<string, int>());
                allParticlePrefabNames[modelName].Add(particlePrefabName, count);
            }
        }

        /// <summary>
        /// Same accumulation as addParticlePrefab, but each call adds exactly 1 and there is no
        /// device-level check.
        /// </summary>
        public void addZhaoHuanPrefabs(string modelName, string zhaoHuanName)
        {
            if (allZhaoHuanPrefabs.ContainsKey(modelName))
            {
                if (allZhaoHuanPrefabs[modelName].ContainsKey(zhaoHuanName))
                {
                    allZhaoHuanPrefabs[modelName][zhaoHuanName]++;
                }
                else
                {
                    allZhaoHuanPrefabs[modelName].Add(zhaoHuanName, 1);
                }
            }
            else
            {
                allZhaoHuanPrefabs.Add(modelName, new Dictionary<string, int>());
                allZhaoHuanPrefabs[modelName].Add(zhaoHuanName, 1);
            }
        }

        /// <summary>
        /// 加入召唤模型预加载模型列表。
        /// </summary>
        /// <param name="models"></param>
        public void AddZhaoHuanModelsNameTo(ref Dictionary<string, int> models)
        {
            // Builds a new map and assigns it to the caller's reference, leaving the dictionary
            // passed in unchanged. For each model, its summons are added with their registered
            // counts (not multiplied by the model's count), then the model itself. E.g. {Hero:2}
            // with Hero→{Wolf:3} gives {Wolf:3, Hero:2}. Only the original keys are looked up, so
            // summons of summons are not added.
            Dictionary<string, int> mapSummonToMonster = new Dictionary<string, int>();

            foreach (var entry in models)
            {
                Dictionary<string, int> summonIDs = null;
                if (allZhaoHuanPrefabs.TryGetValue(entry.Key, out summonIDs))
                {
                    foreach (var summon in summonIDs)
                    {
                        if (mapSummonToMonster.ContainsKey(summon.Key))
                            mapSummonToMonster[summon.Key] += summon.Value;
                        else
                            mapSummonToMonster.Add(summon.Key, summon.Value);
                    }
                }

                if (mapSummonToMonster.ContainsKey(entry.Key))
                    mapSummonToMonster[entry.Key] += entry.Value;
                else
                    mapSummonToMonster.Add(entry.Key, entry.Value);
            }

            models = mapSummonToMonster;
        }

        /// <summary>
        /// List.Contains relies on FxSkillLevels equality, so adding an object already in the list
        /// for that model does nothing.
        /// </summary>
        public void addSkill(string modelName, FxSkillLevels fxSkillLevels)
        {
			if (allSkillNames.ContainsKey(modelName))
            {
				if (!allSkillNames[modelName].Contains(fxSkillLevels))
                {
					allSkillNames[modelName].Add(fxSkillLevels);
                }
            }
            else
            {
				allSkillNames.Add(modelName, new List<FxSkillLevels>());
				allSkillNames[modelName].Add(fxSkillLevels);
            }
        }

        /// <summary>
        /// 增加技能所需粒子资源
        /// </summary>
        /// <param name="modelSkillNames"></param>
        public void AddPreloadParticlePrefabFromSkill(List<string> modelSkillNames)
        {
            // A config that LoadSkillLevels fails to read is skipped; particles from configs that
            // do load are queued with the fight flag false.
            foreach (string skillCfg in modelSkillNames)
            {
                string path = FxSkillManager.GetSkillDirectory() + "SkillCfg/" + skillCfg + ".xml";
                FxSkillLevels skillLevels = new FxSkillLevels();
                if (FxSkillManager.LoadSkillLevels(path, ref skillLevels, null))
                {
                    Dictionary<string, int> dic = skillLevels.GetAllParticlePrefab();
                    foreach (KeyValuePair<string, int> kv in dic)
                    {
                        ParticlePoolManager.GetSingleton().addPreloadParticlePrefab(kv.Key, false, kv.Value);
                    }
                }
            }
        }


        /// <summary>
        /// Expands _Models with summons first, so summoned models get model and particle requests
        /// in the second loop as well.
        /// </summary>
        public void AddPreloadPrefab(Dictionary<string, int> _Models, Dictionary<string, int> _noMovieModels, bool loadParticle = true)
        {
            AddZhaoHuanModelsNameTo(ref _Models);
            int monsterCount = 0;

            bool bFight = false;
            string modelName;
            foreach (KeyValuePair<string, int> out_kv in _noMovieModels)
            {
                modelName = out_kv.Key;
                // An "X_lod" entry is skipped when "X" is also present, so that model's skills are
                // queued only once; otherwise it uses X's skills.
                if (modelName.EndsWith("_lod"))
                {
                    modelName = modelName.Remove(modelName.LastIndexOf("_lod"));

                    if (_noMovieModels.ContainsKey(modelName))
                        continue;
                }

                List<FxSkillLevels> skillList;
                if (allSkillNames.TryGetValue(modelName, out skillList))
                {
                    int nPreLoadSkillSumSize = skillList.Count;
                    for (int j = 0; j < nPreLoadSkillSumSize; ++j)
                    {
                        // Monster models pass 4 and true. Others pass max(monsterCount, 5), but
                        // monsterCount only grows in the loop below, so here it is 0 and the value
                        // is 5.
                        if (modelName.Contains("Monster_"))
                        {
                            FxSkillManager.Instance().addPreloadSkillNmber(skillList[j], out_kv.Value, 4, true);
                        }
                        else
                        {
                            //教学关卡会上来就把主角招出，所以需要预加载
                            FxSkillManager.Instance().addPreloadSkillNmber(skillList[j], out_kv.Value, 
                                (monsterCount >= 5 ? monsterCount : 5), false);
                        }
                    }
                }
               
            }

            // Keys here come from the expanded _Models; lookups use the name without "_lod", while
            // the pool request keeps the original key.
            foreach (KeyValuePair<string, int> kv in _Models)
            {
                modelName = kv.Key;
                if (modelName.EndsWith("_lod"))
                {
                    modelName = modelName.Remove(modelName.LastIndexOf("_lod"));
                }

                if (modelName.Contains("Monster_"))
                {
                    monsterCount += kv.Value;
                }

                bFight = false;
                if (kv.Key.Contains("Monster_"))
                {
                    bFight = true;
                }

                // isMainChar is fixed to true, so every model, summon and particle request in this
                // loop asks for a count of 1, whatever kv.Value holds.
                bool isMainChar = true;
                DynamicGameModelPoolManager.GetSingleton().addPreloadModelNmberPrefab(
                                            kv.Key, (isMainChar ? 1 : kv.Value), bFight);
                // With loadParticle false only the model itself is queued; its registered summons
                // and particle prefabs are skipped.
                if (loadParticle)
                {
                    //召唤物模型信息加载
                    Dictionary<string, int> zhaohuanModelNames;

                    if (allZhaoHuanPrefabs.TryGetValue(modelName, out zhaohuanModelNames))
                    {
                        foreach (KeyValuePair<string, int> subkv in zhaohuanModelNames)
                        {
                            DynamicGameModelPoolManager.GetSingleton().addPreloadModelNmberPrefab(
                                    subkv.Key, (isMainChar ? 1 : subkv.Value), bFight);
                        }
                    }


                    //特效模型信息加载
                    Dictionary<string, int> particlePrefabNames;

                    if (allParticlePrefabNames.TryGetValue(modelName, out particlePrefabNames))
                    {
                        foreach (KeyValuePair<string, int> subkv in particlePrefabNames)
                        {
                            ParticlePoolManager.GetSingleton().addPreloadParticlePrefab(
                                        subkv.Key, bFight, (isMainChar ? 1 : (subkv.Value * kv.Value)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Skill preloading runs to completion first; the two pool loads are coroutines, so they go
        /// on over later frames after this method returns.
        /// </summary>
        public void PreloadPrefab()
        {
			FxSkillManager.Instance().PreLoadSkill();

            GameManager.GetSingleton().StartCoroutine(ParticlePoolManager.GetSingleton().PreLoadPrefab());
            GameManager.GetSingleton().StartCoroutine(DynamicGameModelPoolManager.GetSingleton().PreLoadPrefab());
        }

        /// <summary>
        /// Resetting mClearAll lets Update start timing the next interval from zero.
        /// </summary>
        public void ClearUnusedPreload()
        {
            DynamicGameModelPoolManager.GetSingleton().ClearUnusedPreload();
            ParticlePoolManager.GetSingleton().ClearUnusedPreload();
            FxSkillManager.Instance().ClearUnusedPreload();
            mClearAll = false;
        }

        /// <summary>
        /// Raised only by Update once the interval passes and lowered only by ClearUnusedPreload;
        /// code outside this class reads and may set it, since it is public.
        /// </summary>
        public bool mClearAll;
        float mLastTime;
        /// <summary>
        /// With mClearTime 10 after Init, the flag is raised on the first call where the summed
        /// time exceeds 10. Time is not summed while the flag stays up, so the next interval starts
        /// only after ClearUnusedPreload lowers it.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (!mClearAll)
            {
                mLastTime += deltaTime;
                if (mLastTime > mClearTime)
                {
                    mClearAll = true;
                    mLastTime = 0f;
                }
            }
        }

        /// <summary>
        /// 预加载单个模型
        /// </summary>
        /// <param name="modelStr"></param>
        public void AddOnePreloadOneUnit(string modelStr)
        {
            // Same steps as AddPreloadPrefab for one model with count 1, except that skills are
            // queued in the same loop, "_lod" entries are not skipped, and particles always load.
            Dictionary<string, int> models = new Dictionary<string, int>();
            models.Add(modelStr, 1);

            AddZhaoHuanModelsNameTo(ref models);

            int monsterCount = 0;
            bool bFight = false;
            string modelName;
            foreach (KeyValuePair<string, int> kv in models)
            {
                modelName = kv.Key;
                if (modelName.EndsWith("_lod"))
                {
                    modelName = modelName.Remove(modelName.LastIndexOf("_lod"));
                }

                List<FxSkillLevels> skillList;
                if (allSkillNames.TryGetValue(modelName, out skillList))
                {
                    int nPreLoadSkillSumSize = skillList.Count;
                    for (int j = 0; j < nPreLoadSkillSumSize; ++j)
                    {
                        // Here monsterCount can already be above 0 if a monster entry came earlier
                        // in the loop, because it grows after each entry's skills are queued.
                        if (modelName.Contains("Monster_"))
                        {
                            FxSkillManager.Instance().addPreloadSkillNmber(skillList[j], kv.Value, 4, true);
                        }
                        else
                        {
                            //教学关卡会上来就把主角招出，所以需要预加载
                            
                            FxSkillManager.Instance().addPreloadSkillNmber(skillList[j], kv.Value, 
                                (monsterCount >= 5 ? monsterCount : 5), false);
                        }
                    }
                }

                if (modelName.Contains("Monster_"))
                    monsterCount += kv.Value;

                bFight = false;
                if (kv.Key.Contains("Monster_"))
                {
                    bFight = true;
                }

                // Fixed to true as in AddPreloadPrefab, so every request below asks for count 1.
                bool isMainChar = true;

                DynamicGameModelPoolManager.GetSingleton().addPreloadModelNmberPrefab(
                                            kv.Key, (isMainChar ? 1 : kv.Value), bFight);
                //召唤物模型信息加载
                Dictionary<string, int> zhaohuanModelNames;

                if (allZhaoHuanPrefabs.TryGetValue(modelName, out zhaohuanModelNames))
                {
                    foreach (KeyValuePair<string, int> subkv in zhaohuanModelNames)
                    {
                        DynamicGameModelPoolManager.GetSingleton().addPreloadModelNmberPrefab(
                                subkv.Key, (isMainChar ? 1 : subkv.Value), bFight);
                    }
                }


                //特效模型信息加载
                Dictionary<string, int> particlePrefabNames;

                if (allParticlePrefabNames.TryGetValue(modelName, out particlePrefabNames))
                {
                    foreach (KeyValuePair<string, int> subkv in particlePrefabNames)
                    {
                        ParticlePoolManager.GetSingleton().addPreloadParticlePrefab(
                                    subkv.Key, bFight, (isMainChar ? 1 : (subkv.Value * kv.Value)));
                    }
                }
            }

            //加载技能
			FxSkillManager.Instance().PreLoadSkill();

            DynamicGameModelPoolManager.GetSingleton().PreLoadPrefabForOneUnit();
            ParticlePoolManager.GetSingleton().PreLoadPrefabForOneUnit();
        }

        /// <summary>
        /// Also logs WaveHpPoolManager and HeadInfoPoolManager, which this class otherwise never
        /// touches.
        /// </summary>
        public void DebugLog()
        {
            DynamicGameModelPoolManager.GetSingleton().DebugLog();
            ParticlePoolManager.GetSingleton().DebugLog();
            WaveHpPoolManager.GetSingleton().DebugLog();
            HeadInfoPoolManager.GetSingleton().DebugLog();
            FxSkillManager.Instance().DebugLog();
        }
    }

    public class MonsterAI1Param
    {
        /// <summary>
        /// Defaults to the empty string.
        /// </summary>
        public string mExcludeMonsterGID = "";
    }

    public class MonsterAI5Param
    {
        /// <summary>
        /// mDestPos starts at Vector3.zero; mUseDestPos decides whether it applies and starts
        /// false.
        /// </summary>
        public bool mUseDestPos = false;
        public Vector3 mDestPos = Vector3.zero;
    }
    public class MonsterAI9Param
    {
        public Vector3 mDestPos = Vector3.zero;
    }

	public class MonsterAI12Param
	{
		/// <summary>
		/// Both distances default to zero.
		/// </summary>
		public float mXunluoDistance = 0.0f;
		public float mZhuiJiDistance= 0.0f;
	}

	public class MonsterAI15Param
	{
		public bool mUseDestPos = false;
		public Vector3 mDestPos = Vector3.zero;
	}

	public class MonsterAI16Param
	{
		public int mSpecialSkillIndex=0;
		/// <summary>
		/// Defaults to -1, while mSpecialSkillIndex defaults to 0.
		/// </summary>
		public int mSpecialFightMonsterGKID = -1;
	}
}
