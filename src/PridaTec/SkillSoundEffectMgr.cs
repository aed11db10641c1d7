/*
 * Plays skill sound effects and groups them into priority buckets 2–5, so that higher-priority
 * sounds lower the volume of lower ones. PlaySoundEffect plays at most three hit-phase copies of
 * the same name at once. It picks a bucket from the unit's skill type and plays through
 * SoundManager at the requested volume times the bucket volume, with a finish callback. It then
 * records the sound under the game object name plus the sound name. When a bucket becomes empty or
 * stops being empty, RefreshVolume recomputes the bucket volumes from SoundCfg and pushes the
 * changed ones to the sounds tracked in buckets 3–5. The finish callback removes the entry and
 * lowers the hit count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    class SkillSoundEffectMgr:Singleton<SkillSoundEffectMgr>
    {
        /// <summary>
        /// Bucket 2 holds MinJiang skills, 3 holds A/B, come and dead skills, 4 holds WuJiang
        /// normal attacks, and 5 holds other normal attacks and unnamed undefined skills. Any other
        /// priority key throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, List<string>> mSoundPriority = new Dictionary<int, List<string>>()
        {
            {2, new List<string>()},
            {3, new List<string>()},
            {4, new List<string>()},
            {5, new List<string>()}
        };
        /// <summary>
        /// Only buckets 3–5 are ever recomputed, so bucket 2 always plays at factor 1.
        /// </summary>
        private Dictionary<int, float> mSoundPriorityVolume = new Dictionary<int, float>()
        {
            {2, 1},
            {3, 1},
            {4, 1},
            {5, 1}
        };
        /// <summary>
        /// Snapshot of the previous bucket volumes, so that RefreshVolume can tell which buckets
        /// changed.
        /// </summary>
        private Dictionary<int, float> mPrePriorityVolume = new Dictionary<int, float>();
        /// <summary>
        /// Number of hit-phase copies of each sound name currently counted; an entry is removed
        /// when it reaches zero.
        /// </summary>
        private Dictionary<string, int> mHitSoundCount = new Dictionary<string, int>();

        public void AddToPriority(string name, int priority)
        {
            // Duplicate keys are ignored. The volumes are refreshed only when a bucket goes from
            // empty to one entry, because only then can the lowering change.
            if (!mSoundPriority[priority].Contains(name))
            {
                mSoundPriority[priority].Add(name);

                if (mSoundPriority[priority].Count == 1)
                {
                    RefreshVolume();
                }
            }
        }
        
        /// <summary>
        /// name is the combined key and oriName is the plain sound name; the hit count is lowered
        /// even when the key is not in the bucket.
        /// </summary>
        public void RemoveFormPriority(string name, string oriName, int priority)
        {
            if (mSoundPriority[priority].Contains(name))
            {
                mSoundPriority[priority].Remove(name);

                if (mSoundPriority[priority].Count == 0)
                {
                    RefreshVolume();
                }
            }

            if (mHitSoundCount.ContainsKey(oriName))
            {
                mHitSoundCount[oriName]--;

                if (mHitSoundCount[oriName] == 0)
                {
                    mHitSoundCount.Remove(oriName);
                }
            }
        }

        /// <summary>
        /// Example: ABSkill 1, HeroNormal 0.8, ABSkillReduce 0.3, MingJiangReduce 0.2,
        /// HeroNormalMin 0.4, with buckets 2 and 3 both active: bucket 3 becomes 1 − 0.2 = 0.8, and
        /// bucket 4 becomes 0.8 − 0.3 − 0.2 = 0.3, which is raised to the minimum of 0.4.
        /// </summary>
        public void RefreshVolume()
        {
            mPrePriorityVolume.Clear();
            foreach (var temp in mSoundPriorityVolume)
            {
                mPrePriorityVolume.Add(temp.Key, temp.Value);
            }

            // Starting from the base values each time keeps the reductions from piling up over
            // repeated calls.
            mSoundPriorityVolume[3] = Singleton<SoundCfg>.GetSingleton().mABSkillVolume;
            mSoundPriorityVolume[4] = Singleton<SoundCfg>.GetSingleton().mHeroNormalVolume;
            mSoundPriorityVolume[5] = Singleton<SoundCfg>.GetSingleton().mMonsterNormalVolume;

            if (mSoundPriority[3].Count != 0)
            {
                mSoundPriorityVolume[4] = Singleton<SoundCfg>.GetSingleton().mHeroNormalVolume - Singleton<SoundCfg>.GetSingleton().mABSkillReduceVolume;
                mSoundPriorityVolume[5] = Singleton<SoundCfg>.GetSingleton().mMonsterNormalVolume - Singleton<SoundCfg>.GetSingleton().mABSkillReduceVolume;
            }
            if (mSoundPriority[2].Count != 0)
            {
                mSoundPriorityVolume[3] = Singleton<SoundCfg>.GetSingleton().mABSkillVolume - Singleton<SoundCfg>.GetSingleton().mMingJiangReduceVolume;
                mSoundPriorityVolume[4] -= Singleton<SoundCfg>.GetSingleton().mMingJiangReduceVolume;
                mSoundPriorityVolume[5] -= Singleton<SoundCfg>.GetSingleton().mMingJiangReduceVolume;
            }

            if (mSoundPriorityVolume[3] < Singleton<SoundCfg>.GetSingleton().mABSkillMinVolume)
            {
                mSoundPriorityVolume[3] = Singleton<SoundCfg>.GetSingleton().mABSkillMinVolume;
            }
            if (mSoundPriorityVolume[4] < Singleton<SoundCfg>.GetSingleton().mHeroNormalMinVolume)
            {
                mSoundPriorityVolume[4] = Singleton<SoundCfg>.GetSingleton().mHeroNormalMinVolume;
            }
            if (mSoundPriorityVolume[5] < Singleton<SoundCfg>.GetSingleton().mMonsterNormalMinVolume)
            {
                mSoundPriorityVolume[5] = Singleton<SoundCfg>.GetSingleton().mMonsterNormalMinVolume;
            }

            // Only changes larger than 0.01 are pushed; each tracked sound gets the bucket volume
            // itself, looked up by its combined key.
            if (Mathf.Abs(mSoundPriorityVolume[3] - mPrePriorityVolume[3]) > 0.01f)
            {
                for (int i = 0; i < mSoundPriority[3].Count; i++)
                {
                    Singleton<SoundManager>.GetSingleton().SetVolumeByFullName(mSoundPriority[3][i], mSoundPriorityVolume[3]);
                }
            }
            if (Mathf.Abs(mSoundPriorityVolume[4] - mPrePriorityVolume[4]) > 0.01f)
            {
                for (int i = 0; i < mSoundPriority[4].Count; i++)
                {
                    Singleton<SoundManager>.GetSingleton().SetVolumeByFullName(mSoundPriority[4][i], mSoundPriorityVolume[4]);
                }
            }
            if (Mathf.Abs(mSoundPriorityVolume[5] - mPrePriorityVolume[5]) > 0.01f)
            {
                for (int i = 0; i < mSoundPriority[5].Count; i++)
                {
                    Singleton<SoundManager>.GetSingleton().SetVolumeByFullName(mSoundPriority[5][i], mSoundPriorityVolume[5]);
                }
            }
        }

        /// <summary>
        /// Passed to SoundManager together with the bucket number, so that a finished sound leaves
        /// its bucket.
        /// </summary>
        void PlayFinishCallBack(string name, string oriName, int priority)
        {
            RemoveFormPriority(name, oriName, priority);
        }

        public void PlaySoundEffect(string name, FxSkillPhase parent, FxDynamicModel dynamicModel, float volume, bool isLoop)
        {
            if (parent.name == SkillPhaseType.hit)
            {
                if (mHitSoundCount.ContainsKey(name))
                {
                    // With three copies already counted, the new hit sound is dropped before it
                    // plays.
                    if (mHitSoundCount[name] >= 3)
                    {
                        return;
                    }
                    else
                    {
                        mHitSoundCount[name]++;
                    }
                }
                else
                {
                    mHitSoundCount[name] = 1;
                }
            }

            Unit transformUnit = dynamicModel.mUnit;
            // Without a unit the sound is played with no bucket or callback, so the hit count just
            // added is taken back here, since nothing would lower it later.
            if (transformUnit == null)
            {
                if (parent.name == SkillPhaseType.hit)
                {
                    mHitSoundCount[name]--;
                    if (mHitSoundCount[name] == 0)
                    {
                        mHitSoundCount.Remove(name);
                    }
                }
                Singleton<SoundManager>.GetSingleton().PlaySoundEffect(name, dynamicModel.GetGameObject(), volume, isLoop);
                return;
            }
            // The unit's mapping from skill id comes first; the phase's own skill index is used
            // only if that mapping is undefined.
            EUNIT_SKILL_INDEX type = transformUnit.GetSkillType(parent.parent.skillId);
            if (type == EUNIT_SKILL_INDEX.EUNIT_SKILL_UNDEFINE)
                type = parent.parent.skillIndex;

            // A skill type not matched by any branch below plays no sound and is not recorded.
            if (type == EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG || type == EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG_FOLLOW)
            {
                Singleton<SoundManager>.GetSingleton().PlaySoundEffect(name, dynamicModel.GetGameObject(), volume * mSoundPriorityVolume[2], isLoop, PlayFinishCallBack, 2);
                AddToPriority(dynamicModel.GetGameObject().name + name, 2);
            }
            else if (type == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA || type == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB
                || type == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA_FOLLOW || type == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB_FOLLOW
                || type == EUNIT_SKILL_INDEX.EUNIT_SKILL_COMESKILL || type == EUNIT_SKILL_INDEX.EUNIT_SKILL_DEADSKILL)
            {
                Singleton<SoundManager>.GetSingleton().PlaySoundEffect(name, dynamicModel.GetGameObject(), volume * mSoundPriorityVolume[3], isLoop, PlayFinishCallBack, 3);
                AddToPriority(dynamicModel.GetGameObject().name + name, 3);
            }
            else if (type == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL || type == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL_FOLLOW)
            {
                // Normal attacks from WuJiang units go to bucket 4, and all others go to bucket 5.
                if (dynamicModel.mUnitType == UnitType.UT_WuJiang)
                {
                    Singleton<SoundManager>.GetSingleton().PlaySoundEffect(name, dynamicModel.GetGameObject(), volume * mSoundPriorityVolume[4], isLoop, PlayFinishCallBack, 4);
                    AddToPriority(dynamicModel.GetGameObject().name + name, 4);
                }
                else
                {
                    Singleton<SoundManager>.GetSingleton().PlaySoundEffect(name, dynamicModel.GetGameObject(), volume * mSoundPriorityVolume[5], isLoop, PlayFinishCallBack, 5);
                    AddToPriority(dynamicModel.GetGameObject().name + name, 5);
                }
            }
            else if (type == EUNIT_SKILL_INDEX.EUNIT_SKILL_UNDEFINE)
            {
                // Come and Dead use a fixed born/die volume and are not tracked; any other
                // undefined skill goes to bucket 5.
                if (parent.parent.skillName.Equals("Come") || parent.parent.skillName.Equals("Dead"))
                {
                    Singleton<SoundManager>.GetSingleton().PlaySoundEffect(name, dynamicModel.GetGameObject(), volume * Singleton<SoundCfg>.GetSingleton().mBornAndDieVolume, isLoop);
                }
                else
                {
                    Singleton<SoundManager>.GetSingleton().PlaySoundEffect(name, dynamicModel.GetGameObject(), volume * mSoundPriorityVolume[5], isLoop, PlayFinishCallBack, 5);
                    AddToPriority(dynamicModel.GetGameObject().name + name, 5);
                }
            }
        }

        /// <summary>
        /// Stops the sound directly; the bucket entry is removed only if SoundManager runs the
        /// finish callback.
        /// </summary>
        public void StopSound(string name, FxDynamicModel dynamicModel)
        {
            Singleton<SoundManager>.GetSingleton().StopSound(name, dynamicModel.GetGameObject());
        }
    }
}
