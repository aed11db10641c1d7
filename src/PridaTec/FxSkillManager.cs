/*
 * Loads skill definitions from XML files under GameData/SkillCfg, keeps them in a map keyed by
 * "template/skill" names, and hands out pooled clones of single skill levels to play on dynamic
 * models. LoadAllSkillLevels is a coroutine. It walks every skill config and then each model's
 * action files, fills mSkillLevelMap, and registers particle, sound, summon and skill assets with
 * the preload managers. PlaySkill and PlaySkillForMovie resolve a key, load the levels on demand,
 * and take an idle clone through getFxSkillFromPool, which grows the pool with increasePool. They
 * then configure the clone and queue it in mRunningSkillsTemp or mCacheSkills. Update moves queued
 * skills into mRunningSkills, ticks them and collects finished ones in mDeadSkills. HandleDelete
 * must later drain that list so the clones go back to the pool. Outside play mode PlaySkill clones
 * a fresh skill and never touches the pool.
 */
namespace PridaTec
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Text;
    using UnityEngine;

    /// <summary>
    /// Process-wide manager reached through Instance(); the private constructor stops any other
    /// instance from being created.
    /// </summary>
    public class FxSkillManager
    {
        private const int mSkillPoolCount = 1;
        private static FxSkillManager m_instance = null;
        /// <summary>
        /// Loaded skill levels keyed by "templateName/skillName", for example "M1/S1"; every loader
        /// here builds its file path from the same key.
        /// </summary>
        public Dictionary<string, FxSkillLevels> mSkillLevelMap = new Dictionary<string, FxSkillLevels>();
        /// <summary>
        /// Pool of prepared clones, grouped per FxSkillLevels object; one list can hold clones of
        /// several levels, told apart by fxskill.level.
        /// </summary>
        public Dictionary<FxSkillLevels, List<PreFxSkill>> mFxSkillPool = new Dictionary<FxSkillLevels, List<PreFxSkill>>();
        /// <summary>
        /// Reverse index from each pooled clone to its wrapper, so a skill can be returned or
        /// inspected without scanning mFxSkillPool.
        /// </summary>
        private Dictionary<FxSkill, PreFxSkill> mQuickFindFxSkillPool = new Dictionary<FxSkill, PreFxSkill>();
        public List<FxSkill> mRunningSkills = new List<FxSkill>();
        /// <summary>
        /// Skills started since the last Update; they join mRunningSkills at the start of the next
        /// Update rather than mid-iteration.
        /// </summary>
        private List<FxSkill> mRunningSkillsTemp = new List<FxSkill>();
        /// <summary>
        /// Scratch list for Update: cache keys are gathered here and removed after the loop,
        /// because a dictionary cannot be changed while it is being enumerated.
        /// </summary>
        private List<int> addedSkillIDs = new List<int>();
        /// <summary>
        /// Movie skills whose source animator was in a transition on layer 0, keyed by skill mID,
        /// waiting until that transition ends.
        /// </summary>
        public Dictionary<int, FxSkill> mCacheSkills = new Dictionary<int, FxSkill>();
        /// <summary>
        /// Skills that Update found dead; they stay in mRunningSkills until HandleDelete removes
        /// them and returns them to the pool.
        /// </summary>
        public List<FxSkill> mDeadSkills = new List<FxSkill>();
        /// <summary>
        /// Preload requests collected by addPreloadSkillNmber and consumed, then cleared, by
        /// PreLoadSkill.
        /// </summary>
        public Dictionary<FxSkillLevels, PreloadSkillCount> mPreLoadSkill = new Dictionary<FxSkillLevels, PreloadSkillCount>();
        /// <summary>
        /// Reused builders, so PlaySkill can assemble keys and paths without building new strings
        /// piece by piece on every call.
        /// </summary>
        private StringBuilder skillFileNameSB = new StringBuilder();
        private StringBuilder modelSkillNameSB = new StringBuilder();

        private FxSkillManager()
        {
            // Pre-sizes both builders to 40 characters so typical keys and paths fit without
            // growing.
            this.skillFileNameSB.EnsureCapacity(40);
            this.modelSkillNameSB.EnsureCapacity(40);
        }

        /// <summary>
        /// Appends count clones of the given level to the pool for skillLevelsTM, or one clone when
        /// count is 0; for example count 3 adds three idle entries. Each clone is registered both
        /// in its level list and in mQuickFindFxSkillPool.
        /// </summary>
        private void increasePool(FxSkillLevels skillLevelsTM, int level, int count = 0, bool isMonster = true)
        {
            // Creates the list on first use so later lookups by indexer cannot miss.
            if (!this.mFxSkillPool.ContainsKey(skillLevelsTM))
            {
                this.mFxSkillPool.Add(skillLevelsTM, new List<PreFxSkill>());
            }
            List<PreFxSkill> pool = this.mFxSkillPool[skillLevelsTM];
            int addCount = (count == 0) ? 1 : count;
            for (int i = 0; i < addCount; i++)
            {
                FxSkill skill = skillLevelsTM.GetSkill(level);
                if (skill == null)
                {
                    UnityEngine.Debug.LogError("Can not find the skill:" + skillLevelsTM.skillName);
                }
                // Copies the group name onto the level template before cloning, so the clone
                // carries the skill name that DebugLog prints.
                skill.skillName = skillLevelsTM.skillName;
                FxSkill clone = new FxSkill();
                // The pool holds copies, never the template inside skillLevelsTM, so a running
                // instance cannot alter the loaded definition.
                skill.CloneTo(ref clone);
                clone.BuildRelation();
                PreFxSkill item = new PreFxSkill(clone);
                // Marks monster-owned entries; ClearUnusedPreload drops idle monster entries even
                // when a full clear is not requested.
                item.mIsMonster = isMonster;
                this.mFxSkillPool[skillLevelsTM].Add(item);
                this.mQuickFindFxSkillPool.Add(clone, item);
            }
        }

        public void Init()
        {
            this.LoadAllSkillLevels();
        }

        /// <summary>
        /// Writes the levels back as XML through CommonUtils and reports true regardless of
        /// outcome.
        /// </summary>
        public static bool SaveSkillLevels(string xmlFile, ref FxSkillLevels skillLevel)
        {
            CommonUtils.SerializeXML<FxSkillLevels>(xmlFile, ref skillLevel);
            return true;
        }

        /// <summary>
        /// Reads one skill XML into skillLevel through FxSkillSerializer; the optional cfg is
        /// handed to the serializer with the file, and the serializer's result decides whether
        /// callers store the levels.
        /// </summary>
        public static bool LoadSkillLevels(string xmlFile, ref FxSkillLevels skillLevel, SkillPropertyCfg cfg = null)
        {
            FxSkillSerializer serializer = new FxSkillSerializer();
            return serializer.DeserializeXML(xmlFile, ref skillLevel, cfg);
        }

        /// <summary>
        /// Coroutine that first loads every configured skill and then each model's per-action
        /// files. Every asset it finds is registered with the preload managers, and it yields now
        /// and then so the work spreads over several frames.
        /// </summary>
        public IEnumerator LoadAllSkillLevels()
        {
            Dictionary<uint, SkillPropertyCfg> skillCfgs = Singleton<SkillPropertyCfgMgr>.GetSingleton().propertyCfgList;
            string skillPath = GetSkillDirectory();
            // Yield pacing: curCount rises once per item and the coroutine yields once it exceeds
            // 80. Traced, items 1 to 81 bring curCount to 81 and item 82 yields and resets it, so
            // there is one yield per 82 items.
            int returnCount = 80;
            int curCount = 0;
            int maxInitProgressCount = 0x31;
            // Advanced once per yield and clamped at maxInitProgressCount.
            int curInitProgressCount = 0x27;
            // Distinct model names seen in the configs; the second pass probes action files for
            // each of them.
            List<string> modelList = new List<string>();
            foreach (KeyValuePair<uint, SkillPropertyCfg> pair in skillCfgs)
            {
                SkillPropertyCfg cfg = pair.Value;
                string skillName = cfg.strModelSkillName;
                string path = skillPath + "SkillCfg/" + skillName + ".xml";
                // The model name is the key's text before the first '/', so "M1/S1" gives "M1"; a
                // key with no slash uses the whole key.
                string modelName = skillName.Split(new char[] { '/' })[0];
                // Gathers the prefab names of all buffs this skill can apply (no-collision, both
                // collision lists and the end-of-skill list), each registered below with a preload
                // count of 5.
                List<string> buffLst = new List<string>();
                int count = cfg.uNoCollisionBuff.Count;
                for (int i = 0; i < count; i++)
                {
                    Singleton<BuffManager>.GetSingleton().GetBuffPrefabNameFromTempLates(cfg.uNoCollisionBuff[i], ref buffLst);
                }
                count = cfg.uCollisionBuff1.Count;
                for (int j = 0; j < count; j++)
                {
                    Singleton<BuffManager>.GetSingleton().GetBuffPrefabNameFromTempLates(cfg.uCollisionBuff1[j], ref buffLst);
                }
                count = cfg.uCollisionBuff2.Count;
                for (int k = 0; k < count; k++)
                {
                    Singleton<BuffManager>.GetSingleton().GetBuffPrefabNameFromTempLates(cfg.uCollisionBuff2[k], ref buffLst);
                }
                count = cfg.uSkillEndBuff.Count;
                for (int m = 0; m < count; m++)
                {
                    Singleton<BuffManager>.GetSingleton().GetBuffPrefabNameFromTempLates(cfg.uSkillEndBuff[m], ref buffLst);
                }
                foreach (string prefabName in buffLst)
                {
                    Singleton<PreLoadManager>.GetSingleton().addParticlePrefab(modelName, prefabName, 5);
                }
                // A non-zero summon ID means the skill spawns a unit, so that unit's model prefabs
                // are queued under the casting model.
                if (cfg.iSummonWujiangID != 0)
                {
                    WuJiangPropertyCfg propertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint) cfg.iSummonWujiangID);
                    Singleton<PreLoadManager>.GetSingleton().addZhaoHuanPrefabs(modelName, propertyCfg.strModel);
                }
                FxSkillLevels skillLevelsNew = new FxSkillLevels();
                // The config is passed through so the serializer can use it while reading this
                // skill's file.
                if (LoadSkillLevels(path, ref skillLevelsNew, cfg))
                {
                    // A key that is already loaded keeps its first definition; the continue also
                    // skips the model-list and yield bookkeeping for that entry.
                    if (this.mSkillLevelMap.ContainsKey(skillName))
                    {
                        continue;
                    }
                    this.mSkillLevelMap.Add(skillName, skillLevelsNew);
                    Singleton<PreLoadManager>.GetSingleton().addSkill(modelName, skillLevelsNew);
                    foreach (KeyValuePair<string, int> particlePrefab in skillLevelsNew.GetAllParticlePrefab())
                    {
                        Singleton<PreLoadManager>.GetSingleton().addParticlePrefab(modelName, particlePrefab.Key, particlePrefab.Value);
                    }
                    List<string> skillSounds = skillLevelsNew.GetAllSoundName();
                    for (int n = 0; n < skillSounds.Count; n++)
                    {
                        Singleton<SoundPreLoadManager>.GetSingleton().AddModelSound(modelName, skillSounds[n]);
                    }
                }
                // Keeps modelList free of duplicates so each model's action files are probed once.
                if (!modelList.Contains(modelName))
                {
                    modelList.Add(modelName);
                }
                if (curCount > returnCount)
                {
                    curCount = 0;
                    curInitProgressCount++;
                    if (curInitProgressCount > maxInitProgressCount)
                    {
                        curInitProgressCount = maxInitProgressCount;
                    }
                    // Reports progress before each yield, so the init screen advances in steps of
                    // one batch.
                    GameManager.GetSingleton().UpdateInitProgress(false);
                    yield return null;
                }
                else
                {
                    curCount++;
                }
            }
            // Adds this fixed model name so its action files are probed as well, even though no
            // skill config names it.
            modelList.Add("ZH_XX");
            foreach (string modelName in modelList)
            {
                // Tries the first 11 values of SKILL_ACTION_TYPE, using each value's enum name as
                // the file name, as in "M1/<ActionName>".
                int end = 11;
                for (int i = 0; i < end; i++)
                {
                    string skillName = modelName + "/" + ((SKILL_ACTION_TYPE) i).ToString();
                    string path = skillPath + "SkillCfg/" + skillName + ".xml";
                    // Any exception here, including from Add when the key is already in the map,
                    // is logged and the loop moves on to the next action.
                    try
                    {
                        FxSkillLevels actionSkillLevels = new FxSkillLevels();
                        if (LoadSkillLevels(path, ref actionSkillLevels, null))
                        {
                            this.mSkillLevelMap.Add(skillName, actionSkillLevels);
                            Singleton<PreLoadManager>.GetSingleton().addSkill(modelName, actionSkillLevels);
                            foreach (KeyValuePair<string, int> particlePrefab in actionSkillLevels.GetAllParticlePrefab())
                            {
                                Singleton<PreLoadManager>.GetSingleton().addParticlePrefab(modelName, particlePrefab.Key, particlePrefab.Value);
                            }
                            List<string> skillSounds = actionSkillLevels.GetAllSoundName();
                            for (int j = 0; j < skillSounds.Count; j++)
                            {
                                Singleton<SoundPreLoadManager>.GetSingleton().AddModelSound(modelName, skillSounds[j]);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Debug.LogError("LoadAllSkillLevels::Can not find the skill:" + path);
                        Debug.LogError(exception.ToString());
                    }
                    // Shares curCount with the first pass, so the yield rhythm carries on across
                    // both loops.
                    if (curCount > returnCount)
                    {
                        curCount = 0;
                        curInitProgressCount++;
                        if (curInitProgressCount > maxInitProgressCount)
                        {
                            curInitProgressCount = maxInitProgressCount;
                        }
                        GameManager.GetSingleton().UpdateInitProgress(false);
                        yield return null;
                    }
                    else
                    {
                        curCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Records how many clones to prepare for a skill group; the first request for a group
        /// wins, and later ones are only logged.
        /// </summary>
        public void addPreloadSkillNmber(FxSkillLevels skill, int count, int hitCount, bool isMonster)
        {
            if (!this.mPreLoadSkill.ContainsKey(skill))
            {
                this.mPreLoadSkill.Add(skill, new PreloadSkillCount(count, hitCount, isMonster));
                return;
            }
            Debug.Log("preLoadSkill duplic!");
        }

        /// <summary>
        /// Fills the pool ahead of time from mPreLoadSkill, then clears the requests so a later
        /// call only handles new ones.
        /// </summary>
        public void PreLoadSkill()
        {
            foreach (KeyValuePair<FxSkillLevels, PreloadSkillCount> pair in this.mPreLoadSkill)
            {
                for (int i = 0; i < pair.Key.skillList.Count; i++)
                {
                    // If the pool holds no idle clone of this level, the fetch grows it by mCount;
                    // the clone is returned to the pool at once so it stays available.
                    FxSkill skill = this.getFxSkillFromPool(pair.Key, pair.Key.skillList[i].level, pair.Value.mCount, pair.Value.mIsMonster);
                    this.RetrieveFxSkillToPool(skill);
                    // Skills with a hit phase get extra copies so the clones added here total
                    // mHitCount. With count 2 and hitCount 5, the fetch adds 2 and this adds 3
                    // more; the extras are always flagged as monster entries.
                    if (skill.GetSkillPhase(SkillPhaseType.hit) != null)
                    {
                        int extraCount = pair.Value.mHitCount - pair.Value.mCount;
                        if (extraCount > 0)
                        {
                            this.increasePool(pair.Key, pair.Key.skillList[i].level, extraCount, true);
                        }
                    }
                }
            }
            this.mPreLoadSkill.Clear();
        }

        /// <summary>
        /// Reports whether "sourceTemplate/skillName" can be resolved, loading and caching it on
        /// first query; any load exception just counts as no skill.
        /// </summary>
        public bool HasSkill(string skillName, FxDynamicModel source)
        {
            if (source == null)
            {
                return false;
            }
            string modelSkillName = source.mTemplateName + "/" + skillName;
            FxSkillLevels skillLevels = this.GetSkillLevels(modelSkillName);
            if (skillLevels == null)
            {
                try
                {
                    skillLevels = new FxSkillLevels();
                    // The file path is built from the key the same way as the other loaders.
                    // Any exception counts as "no skill".
                    if (LoadSkillLevels(GetSkillDirectory() + "SkillCfg/" + modelSkillName + ".xml", ref skillLevels, null))
                    {
                        this.mSkillLevelMap.Add(modelSkillName, skillLevels);
                    }
                }
                catch (Exception)
                {
                }
                // Looks the key up again, so the answer depends only on whether the map now holds
                // it.
                skillLevels = this.GetSkillLevels(modelSkillName);
                if (skillLevels == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns a pooled clone through its wrapper's Retrieve; a skill that was never pooled,
        /// such as an editor-mode clone, is only logged.
        /// </summary>
        public void RetrieveFxSkillToPool(FxSkill skill)
        {
            PreFxSkill preSkill = null;
            if (this.mQuickFindFxSkillPool.TryGetValue(skill, out preSkill))
            {
                preSkill.Retrieve();
                return;
            }
            Debug.LogError("A skill not from pool RetrieveFxSkillToPool!");
        }

        /// <summary>
        /// Returns the wrapper for a pooled clone, or null when the skill did not come from the
        /// pool.
        /// </summary>
        public PreFxSkill getPreFxSkillFromPool(FxSkill skill)
        {
            PreFxSkill preSkill = null;
            if (this.mQuickFindFxSkillPool.TryGetValue(skill, out preSkill))
            {
                return preSkill;
            }
            return null;
        }

        /// <summary>
        /// Logs every pool entry in use, with the owning GameObject's name when its model is still
        /// registered, followed by the in-use and total counts.
        /// </summary>
        public void DebugLog()
        {
            Debug.LogError("---------------------------------------");
            int usedCount = 0;
            int allCount = 0;
            foreach (KeyValuePair<FxSkillLevels, List<PreFxSkill>> pair in this.mFxSkillPool)
            {
                foreach (PreFxSkill preSkill in pair.Value)
                {
                    if (preSkill.used)
                    {
                        string info = "SkillPool :";
                        FxDynamicModel model = FxDyanmcModelManager.Instance().GetDynamicModel(preSkill.fxskill.sourceActorId);
                        if (model != null)
                        {
                            info = info + " " + model.GetGameObject().name;
                        }
                        info = info + " " + preSkill.fxskill.skillName;
                        Debug.LogError(info);
                        usedCount++;
                    }
                    allCount++;
                }
            }
            Debug.LogError("SkillPool used count " + usedCount + " all Count " + allCount);
        }

        /// <summary>
        /// Returns an idle clone of the requested level and marks it used. When none is free, it
        /// grows the pool by count (or by one) and calls itself again, so it returns one of the
        /// fresh clones.
        /// </summary>
        public FxSkill getFxSkillFromPool(FxSkillLevels skillLevelsTM, int level, int count = 0, bool isMonster = true)
        {
            List<PreFxSkill> pool = null;
            if (this.mFxSkillPool.TryGetValue(skillLevelsTM, out pool))
            {
                PreFxSkill skill = null;
                foreach (PreFxSkill candidate in pool)
                {
                    // The first idle entry with a matching level wins; entries of other levels in
                    // the same list are skipped.
                    if (!candidate.used && (candidate.fxskill.level == level))
                    {
                        skill = candidate;
                        break;
                    }
                }
                if (skill != null)
                {
                    skill.used = true;
                    return skill.fxskill;
                }
            }
            this.increasePool(skillLevelsTM, level, count, isMonster);
            return this.getFxSkillFromPool(skillLevelsTM, level, count, isMonster);
        }

        /// <summary>
        /// Second half of removal: Update only collects dead skills, because mRunningSkills cannot
        /// be changed while Update iterates it. Call this after Update so each finished skill
        /// leaves every list and is pooled again in play mode.
        /// </summary>
        public void HandleDelete()
        {
            foreach (FxSkill skill in this.mDeadSkills)
            {
                this.mRunningSkills.Remove(skill);
                this.mCacheSkills.Remove(skill.mID);
                if (Application.isPlaying)
                {
                    this.RetrieveFxSkillToPool(skill);
                }
            }
            this.mDeadSkills.Clear();
        }

        /// <summary>
        /// Creates the manager on first call; every later call returns that same object.
        /// </summary>
        public static FxSkillManager Instance()
        {
            if (m_instance == null)
            {
                m_instance = new FxSkillManager();
            }
            return m_instance;
        }

        /// <summary>
        /// Starts one phase of a skill on source (and dest for hits) and returns the configured
        /// instance, or null when the model, file, level or phase cannot be resolved. The instance
        /// joins mRunningSkills on the next Update.
        /// </summary>
        public FxSkill PlaySkill(string skillName, int level, SkillPhaseType phaseType, FxDynamicModel source, FxDynamicModel dest, uint skillId = 0, float speed = 1, bool useDefaultRootMotion = true, bool followUpSkill = false, bool doEffectEvent = true)
        {
            if (source == null)
            {
                return null;
            }
            SkillPropertyCfg propertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillId);
            string skillConfigDirectory = GetSkillDirectory();
            string templateName;
            string skillModelName;
            // Hit phases look the skill up under the target's template. Otherwise a known skillId
            // uses the key from its config, ignoring skillName, and anything else uses the source
            // template, as in source "M1" with skillName "S1" giving "M1/S1".
            if ((phaseType == SkillPhaseType.hit) || (phaseType == SkillPhaseType.FollowUpHit))
            {
                if (dest == null)
                {
                    return null;
                }
                templateName = dest.mTemplateName;
                this.modelSkillNameSB.Remove(0, this.modelSkillNameSB.Length);
                this.modelSkillNameSB.Append(templateName);
                this.modelSkillNameSB.Append("/");
                this.modelSkillNameSB.Append(skillName);
                skillModelName = this.modelSkillNameSB.ToString();
            }
            else if (propertyCfg != null)
            {
                skillModelName = propertyCfg.strModelSkillName;
            }
            else
            {
                templateName = source.mTemplateName;
                this.modelSkillNameSB.Remove(0, this.modelSkillNameSB.Length);
                this.modelSkillNameSB.Append(templateName);
                this.modelSkillNameSB.Append("/");
                this.modelSkillNameSB.Append(skillName);
                skillModelName = this.modelSkillNameSB.ToString();
            }
            // The file path is always directory + "SkillCfg/" + key + ".xml", for example
            // "GameData/SkillCfg/M1/S1.xml".
            this.skillFileNameSB.Remove(0, this.skillFileNameSB.Length);
            this.skillFileNameSB.Append(skillConfigDirectory);
            this.skillFileNameSB.Append("SkillCfg/");
            this.skillFileNameSB.Append(skillModelName);
            this.skillFileNameSB.Append(".xml");
            string skillFilePath = this.skillFileNameSB.ToString();
            FxSkillLevels skillLevels = null;
            // In play mode levels are cached in mSkillLevelMap after the first load. Outside play
            // mode the file is read again on every call and nothing is cached, so edits on disk
            // show up at once.
            if (Application.isPlaying)
            {
                try
                {
                    skillLevels = this.GetSkillLevels(skillModelName);
                    if (skillLevels == null)
                    {
                        skillLevels = new FxSkillLevels();
                        if (LoadSkillLevels(skillFilePath, ref skillLevels, null))
                        {
                            this.mSkillLevelMap.Add(skillModelName, skillLevels);
                        }
                    }
                }
                catch (Exception exception)
                {
                    Debug.LogError(exception.Message);
                    return null;
                }
            }
            else
            {
                try
                {
                    skillLevels = new FxSkillLevels();
                    LoadSkillLevels(skillFilePath, ref skillLevels, null);
                }
                catch (Exception exception)
                {
                    Debug.LogError(exception.Message);
                    return null;
                }
            }
            FxSkill skill = null;
            if (Application.isPlaying)
            {
                // An empty level list means the file did not yield any skill; taking from the pool
                // would then try to clone a level that does not exist.
                if (skillLevels.skillList.Count == 0)
                {
                    Debug.LogError("Can not find the skill:" + skillFilePath);
                    return null;
                }
                skill = this.getFxSkillFromPool(skillLevels, level, 0, true);
            }
            else
            {
                // Outside play mode a fresh clone is built, mirroring increasePool, so the pool is
                // never touched.
                FxSkill levelTemplate = skillLevels.GetSkill(level);
                if (levelTemplate == null)
                {
                    Debug.LogError("Can not find the skill:" + skillFilePath);
                    return null;
                }
                levelTemplate.skillName = skillLevels.skillName;
                skill = new FxSkill();
                levelTemplate.CloneTo(ref skill);
                skill.BuildRelation();
            }
            skill.doEffectEvent = doEffectEvent;
            FxSkillPhase skillPhase = skill.GetSkillPhase(phaseType);
            // A skill without the requested phase is handed back to the pool at once so its clone
            // does not stay marked used.
            if (skillPhase == null)
            {
                if (Application.isPlaying)
                {
                    this.RetrieveFxSkillToPool(skill);
                }
                return null;
            }
            // Captures the source unit's target at cast time, which can differ from the target
            // later while the skill runs.
            skill.mSkillBeginTarget = (source.mUnit != null) ? source.mUnit.Target : null;
            skill.activePhaseType = phaseType;
            skill.activePhase = skillPhase;
            skill.setActive = true;
            skill.sourceActorId = source.mID;
            skill.skillType = SkillType.skill;
            skill.mSpeed = speed;
            skill.mUseDefaultRootMotion = useDefaultRootMotion;
            skill.sourceFxDynamicModel = source;
            skill.desFxDynamicModel = dest;
            skill.followUpSkill = followUpSkill;
            // Follow-up skills snapshot both transforms now: positions, plus the rotation that
            // turns world forward into each object's facing. This needs dest to be non-null
            // whenever followUpSkill is true.
            skill.followUpSkillDestPos = followUpSkill ? dest.GetTransform().position : Vector3.zero;
            skill.followUpSkillDestRotate = followUpSkill ? Quaternion.FromToRotation(UnityEngine.Vector3.forward, dest.GetTransform().forward) : Quaternion.identity;
            skill.followUpSkillSrcPos = followUpSkill ? source.GetTransform().position : Vector3.zero;
            skill.followUpSkillSrcRotate = followUpSkill ? Quaternion.FromToRotation(UnityEngine.Vector3.forward, source.GetTransform().forward) : Quaternion.identity;
            // A phase with action elements makes the skill interruptible and lets it replace the
            // source's current skill below.
            if (skillPhase.actionElemList.Count != 0)
            {
                skill.canBreak = true;
            }
            skill.skillId = skillId;
            if (!followUpSkill)
            {
                // A new interruptible skill, or a perform-phase skill whose name starts with
                // "Dead", cancels the source's current skill and takes its place; follow-up skills
                // never replace it.
                if (skill.canBreak || ((phaseType == SkillPhaseType.perform) && skillName.StartsWith("Dead")))
                {
                    source.BreakCurSkill(skillId != 0);
                    source.mCurSkill = skill;
                }
                if (skillId != 0)
                {
                    // A wu-di time of zero turns the flag off; any other value turns it on for
                    // that long.
                    if (propertyCfg.fWuDiOverTime == 0f)
                    {
                        skill.mInSkillWuDi = false;
                    }
                    else
                    {
                        skill.mInSkillWuDi = true;
                        skill.mSkillWuDiTime = propertyCfg.fWuDiOverTime;
                    }
                    skill.mInMianYiShouKong = false;
                    if (propertyCfg.fMianYiShouKongStartTime != 0f)
                    {
                        // Start times below 0.011 apply from the very start; for example 0.005
                        // sets the flag now, while 0.5 leaves it false and stores the time. A
                        // start time of zero leaves the flag false and the stored time unchanged.
                        if (propertyCfg.fMianYiShouKongStartTime < 0.011f)
                        {
                            skill.mInMianYiShouKong = true;
                        }
                        skill.mSkillMianYiShouKongStartTime = propertyCfg.fMianYiShouKongStartTime;
                    }
                }
                FxDynamicModel dynamicModel = FxDyanmcModelManager.Instance().GetDynamicModel(skill.sourceActorId);
                if (dynamicModel != null)
                {
                    if (dynamicModel.mUnit != null)
                    {
                        // The config can switch on rotate-to-target. Without that, any non-hit
                        // phase switches it off again; hit phases leave it as it is.
                        if ((propertyCfg != null) && propertyCfg.bRotateFollowTarget)
                        {
                            dynamicModel.mUnit.RotateFollowTarget = true;
                        }
                        else if (dynamicModel.mUnit.RotateFollowTarget && ((phaseType != SkillPhaseType.hit) && (phaseType != SkillPhaseType.FollowUpHit)))
                        {
                            dynamicModel.mUnit.RotateFollowTarget = false;
                        }
                    }
                    // Non-follow-up skills are queued only when the source is registered with the
                    // model manager.
                    this.mRunningSkillsTemp.Add(skill);
                }
            }
            else if (source != null)
            {
                // Follow-up skills are always queued, because source was already checked at entry.
                this.mRunningSkillsTemp.Add(skill);
            }
            return skill;
        }

        /// <summary>
        /// Variant of PlaySkill for scripted sequences. Only the hit phase uses dest's template,
        /// and the clone always comes from the pool. The result cannot be interrupted and always
        /// ends its effects on destroy.
        /// </summary>
        public FxSkill PlaySkillForMovie(string skillName, int level, SkillPhaseType phaseType, FxDynamicModel source, FxDynamicModel dest = null, uint skillId = 0, bool isPlaySoundEffect = true)
        {
            if (source == null)
            {
                return null;
            }
            string skillConfigDirectory = GetSkillDirectory();
            string templateName;
            if (phaseType == SkillPhaseType.hit)
            {
                if (dest == null)
                {
                    return null;
                }
                templateName = dest.mTemplateName;
            }
            else
            {
                templateName = source.mTemplateName;
            }
            // Unlike PlaySkill, the key here is always template + "/" + skillName; the skill
            // config's model skill name is not consulted.
            string skillFilePath = skillConfigDirectory + "SkillCfg/" + templateName + "/" + skillName + ".xml";
            string skillModelName = templateName + "/" + skillName;
            FxSkillLevels skillLevels = null;
            try
            {
                skillLevels = this.GetSkillLevels(skillModelName);
                if (skillLevels == null)
                {
                    skillLevels = new FxSkillLevels();
                    if (LoadSkillLevels(skillFilePath, ref skillLevels, null))
                    {
                        this.mSkillLevelMap.Add(skillModelName, skillLevels);
                    }
                }
            }
            catch (Exception exception)
            {
                UnityEngine.Debug.LogError(exception.Message);
                return null;
            }
            FxSkill skill = null;
            if (skillLevels.skillList.Count == 0)
            {
                UnityEngine.Debug.LogError("Can not find the skill:" + skillFilePath);
                return null;
            }
            skill = this.getFxSkillFromPool(skillLevels, level, 0, true);
            FxSkillPhase skillPhase = skill.GetSkillPhase(phaseType);
            if (skillPhase == null)
            {
                if (Application.isPlaying)
                {
                    this.RetrieveFxSkillToPool(skill);
                }
                return null;
            }
            skill.activePhaseType = phaseType;
            skill.activePhase = skillPhase;
            skill.setActive = true;
            skill.hasSpecialEvent = false;
            skill.isMovieSkill = true;
            skill.isMovieEnableSoundEffect = isPlaySoundEffect;
            skill.sourceActorId = source.mID;
            skill.skillType = SkillType.skill;
            skill.canBreak = false;
            skill.isDestoryEffect = true;
            // Sets itself as the source's current skill without breaking whatever was running.
            source.mCurSkill = skill;
            FxDynamicModel model = FxDyanmcModelManager.Instance().GetDynamicModel(skill.sourceActorId);
            if (model != null)
            {
                // While the animator is blending on layer 0, the skill waits in mCacheSkills, and
                // Update promotes it once the transition ends. Add throws if a skill with the same
                // mID is already waiting.
                if (model.mAnimator.IsInTransition(0))
                {
                    this.mCacheSkills.Add(skill.mID, skill);
                }
                else
                {
                    this.mRunningSkillsTemp.Add(skill);
                }
                if (model.mPreGameObj != null)
                {
                    model.mPreGameObj.AlwaysAnimation();
                }
            }
            return skill;
        }

        /// <summary>
        /// Removes a skill at once from all three queues and pools it again in play mode, without
        /// waiting for it to die and pass through HandleDelete.
        /// </summary>
        public void RemoveSkill(FxSkill skill)
        {
            this.mRunningSkills.Remove(skill);
            this.mCacheSkills.Remove(skill.mID);
            this.mRunningSkillsTemp.Remove(skill);
            if (Application.isPlaying)
            {
                this.RetrieveFxSkillToPool(skill);
            }
        }
        /// <summary>
        /// Relative root shared by every skill path built in this class.
        /// </summary>
        public static string GetSkillDirectory()
        {
            return "GameData/";
        }

        public FxSkillLevels GetSkillLevels(string modelSkillName)
        {
            FxSkillLevels skillLevels;
            if (this.mSkillLevelMap.TryGetValue(modelSkillName, out skillLevels))
            {
                return skillLevels;
            }
            return null;
        }

        /// <summary>
        /// Runs once per frame: it promotes cached skills whose transition has ended, merges newly
        /// started skills, ticks everything running and queues the dead. HandleDelete then drains
        /// the dead list.
        /// </summary>
        public void Update(float deltaTime)
        {
            // Resets the shared per-frame event counter on FxSkillElement before any skill runs.
            FxSkillElement.curProcessEventCount = 0;

            foreach (KeyValuePair<int, FxSkill> pair in this.mCacheSkills)
            {
                FxSkill skill = pair.Value;
                FxDynamicModel model = FxDyanmcModelManager.Instance().GetDynamicModel(skill.sourceActorId);
                // A cached skill whose model is not registered stays cached and is checked again
                // next frame.
                if ((model != null) && !model.mAnimator.IsInTransition(0))
                {
                    this.mRunningSkills.Add(pair.Value);
                    this.addedSkillIDs.Add(pair.Key);
                }
            }
            foreach (int skillId in this.addedSkillIDs)
            {
                this.mCacheSkills.Remove(skillId);
            }
            this.addedSkillIDs.Clear();

            // Merging here rather than inside PlaySkill keeps mRunningSkills unchanged while the
            // loop below enumerates it.
            foreach (FxSkill newSkill in this.mRunningSkillsTemp)
            {
                this.mRunningSkills.Add(newSkill);
            }
            this.mRunningSkillsTemp.Clear();
            foreach (FxSkill runningSkill in this.mRunningSkills)
            {
                runningSkill.Update(deltaTime);
                // Dead skills are only queued here, since mRunningSkills cannot be changed during
                // this loop.
                if (runningSkill.isDead)
                {
                    this.mDeadSkills.Add(runningSkill);
                }
            }
        }

        /// <summary>
        /// Preload request for one skill group: mCount base clones, mHitCount total clones for
        /// levels with a hit phase, and the monster flag for the base clones.
        /// </summary>
        public class PreloadSkillCount
        {
            public int mCount;
            public int mHitCount;
            public bool mIsMonster;

            public PreloadSkillCount(int count, int hitCount, bool isMonster)
            {
                this.mCount = count;
                this.mHitCount = hitCount;
                this.mIsMonster = isMonster;
            }
        }
		
		/// <summary>
		/// Returns cached levels if present. Otherwise it reads the file into a new object every
		/// time and does not cache it; the result can be empty when loading finds nothing, and load
		/// exceptions reach the caller.
		/// </summary>
		public FxSkillLevels RetriveSkillLevels(string skillName)
		{
			FxSkillLevels levels;
			if (this.mSkillLevelMap.TryGetValue(skillName, out levels))
			{
				return levels;
			}
			
			string prefabFileName = GetSkillDirectory() + "SkillCfg/" + skillName + ".xml";
			FxSkillLevels newLevels = new FxSkillLevels();
			LoadSkillLevels(prefabFileName, ref newLevels, null);
			return newLevels;
		}

        /// <summary>
        /// Frees idle pool entries: when PreLoadManager.mClearAll is set, every unused entry goes;
        /// otherwise only unused monster entries go. Entries are collected first and removed
        /// afterwards, because the pool cannot change while it is being enumerated.
        /// </summary>
        public void ClearUnusedPreload()
        {
            Dictionary<PreFxSkill, FxSkillLevels> removeList = new Dictionary<PreFxSkill, FxSkillLevels>();
            foreach (KeyValuePair<FxSkillLevels, List<PreFxSkill>> pair in this.mFxSkillPool)
            {
                List<PreFxSkill> pool = pair.Value;
                int count = pool.Count;
                for (int i = 0; i < count; i++)
                {
                    if (Singleton<PreLoadManager>.GetSingleton().mClearAll)
                    {
                        if (!pool[i].used)
                        {
                            removeList.Add(pool[i], pair.Key);
                        }
                    }
                    else if (!pool[i].used && pool[i].mIsMonster)
                    {
                        removeList.Add(pool[i], pair.Key);
                    }
                }
            }
            foreach (KeyValuePair<PreFxSkill, FxSkillLevels> removeEntry in removeList)
            {
                List<PreFxSkill> poolList;
                if (this.mFxSkillPool.TryGetValue(removeEntry.Value, out poolList))
                {
                    // Each removed entry is disposed, dropped from its list and its group key, and
                    // removed from mQuickFindFxSkillPool, so no index points at it any more.
                    removeEntry.Key.Dispose();
                    poolList.Remove(removeEntry.Key);
                    // An emptied group is removed entirely; the next request for it rebuilds the
                    // list in increasePool.
                    if (poolList.Count == 0)
                    {
                        this.mFxSkillPool.Remove(removeEntry.Value);
                    }
                    this.mQuickFindFxSkillPool.Remove(removeEntry.Key.fxskill);
                }
            }
        }
    }
}
