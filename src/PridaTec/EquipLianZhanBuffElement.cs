/*
 * Gives the buff owner's normal attacks a chance of a follow-up hit. The collision must come from
 * a physical, magic or POJI skill that the owner used as a normal attack against the unit the
 * event is dispatched to. OnAllEvent then rolls against mLianZhanRatio minus the target's
 * LIAN_ZHAN resist, followed by a dodge check. If the hit is not dodged, the target takes an extra
 * Hurt and plays the hit effect. The method returns true in every case, so it never stops the
 * collision.
 */
using NetProto;
using System;
using UnityEngine;

namespace PridaTec
{
    class EquipLianZhanBuffElement : BuffElement
    {
        /// <summary>
        /// Chance in the 0..1 range; SetParams reads it in ten-thousandths, so 1500 becomes 0.15.
        /// </summary>
        private float mLianZhanRatio;
        private float mCurLianZhanRatio;
        /// <summary>
        /// The ratio is also passed to the base as its value; values above 1 only log an error and
        /// are kept.
        /// </summary>
        public EquipLianZhanBuffElement(Buff parent, Buff_Enum buffType,float lianZhanRatio) : base(parent, buffType, lianZhanRatio)
        {
            mLianZhanRatio = lianZhanRatio;
            if(mLianZhanRatio > 1.0f)
            {
                Debug.LogError("Why EquipLianZhanBuffElement Ratio higher than 1!");
            }
        }
        public override BuffElement Clone()
        {
            return new EquipLianZhanBuffElement(null, mBuffType, mLianZhanRatio);
        }

        public override void SetLevel(int level)
        {
            // The level is stored as given.
            mLevel = level;
        }

        public override void SetParams(params string[] paramValues)
        {
            mLianZhanRatio = (float)Convert.ToUInt32(paramValues[0])/10000.0f;
        }
        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            // Reports 0 for every level and index.
            return 0;
        }

        public override bool OnAllEvent(Event evt,Unit CurrentUnit)
        {
            if (evt.GetName() == EEventName.EN_SkillCollisionTarget)
            {
                Skill skill = (Skill)evt.GetParam("Skill");
                uint skillId = skill.effect.mSkillId;
                string skillResName = skill.effect.mSkillName;
                Skill.SkillCollisionTargetType useType = skill.skillCollisionTargetType;
                Unit srcUnit = skill.User;
                Unit targetUnit = (Unit)evt.GetParam("unit");
                int instanceId = skill.mId;
                SkillPropertyCfg propertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillId);
                if (propertyCfg != null)
                {
                    switch (propertyCfg.fSkillType_1)
                    {
                        case SKILL_TYPE.PHY_SKILL:
                        case SKILL_TYPE.MAG_SKILL:
                        case SKILL_TYPE.POJI_SKILL:
                            {

                                // All of these must hold: both units are present, the owner is the
                                // attacker, the struck unit is the one being handled, and the
                                // skill counts as a normal attack.
                                if (targetUnit != null && srcUnit != null && targetUnit == CurrentUnit && srcUnit == this.mParent.mUnit && srcUnit.GetSkillType(propertyCfg) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                                {
                                    float tempRandom = UnityEngine.Random.Range(0, 1.0f);
                                    // Resist lowers the chance, and the result is floored at 0: a
                                    // ratio of 0.15 against a resist of 0.05 gives 0.1.
                                    float tempLianZhanRatio = mLianZhanRatio - targetUnit.GetEquipEffectResist(EquipBuffType.LIAN_ZHAN);
                                    if(tempLianZhanRatio <= 0)
                                    {
                                        tempLianZhanRatio = 0;
                                    }
                                    if (tempRandom <= tempLianZhanRatio)
                                    {
                                        bool tempDogEffect = false;
                                        EUNIT_SKILL_INDEX skillIndex = srcUnit.GetSkillType(propertyCfg);
                                        // The dodge check runs only after the follow-up roll
                                        // succeeds. The roll is an int in 1..9999, and (dodge -
                                        // hit) * 10000 at or above it counts as a dodge.
                                        float tempRandomFre10000 = UnityEngine.Random.Range(1, 10000);
                                        if (skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL && (targetUnit.GetDodgeRatio() - srcUnit.GetHitRatio()) * 10000 >= tempRandomFre10000)
                                        {
                                            tempDogEffect = true;
                                            targetUnit.CreateWaveHp(StrTable.getStr(100020), WAVEHPTYPE.LanSe, "", true, false, false,true);
                                        }
                                        if (!tempDogEffect)
                                        {
                                            // The follow-up hit reuses the colliding skill's id
                                            // and instance, with a damage proportion of 1.
                                            targetUnit.Hurt(srcUnit, skillId, 1, instanceId, EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL, true, StrTable.getStr(100021), WAVEHPTYPE.LvSe,DAMAGE_TYPE.NONE,false,0);
                                            targetUnit.PlayBeHitEffect(skillResName, srcUnit, UnityEngine.Quaternion.identity, EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE);
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            return true;
        }
    }
}
