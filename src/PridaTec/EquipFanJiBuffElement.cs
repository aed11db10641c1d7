/*
 * Gives the buff owner a chance to strike back when a physical, magic or POJI skill collides.
 * OnPreEvent rolls against mFanJiRatio minus the attacker's FAN_JI penetrate value. If the roll
 * succeeds and the shared cooldown has passed, the skill user takes a FAN_JI hit from the target,
 * using the owner's normal skill, and that skill's hit effect plays on the attacker.
 */
using NetProto;
using System;
using UnityEngine;
namespace PridaTec
{
    class EquipFanJiBuffElement : BuffElement
    {
        private float mFanJiRatio;
        /// <summary>
        /// Both of these fields are static, so the 0.5 second cooldown is shared by every instance
        /// on every unit: one counter-strike anywhere blocks all others until it runs out.
        /// </summary>
        private static float mFanjiCD = 0.5f;
        private static float mCurFanJiTime = 0;
        public EquipFanJiBuffElement(Buff parent, Buff_Enum buffType, float fanJiRatio) : base(parent, buffType, 0)
        {
            mFanJiRatio = fanJiRatio;
        }
        public override BuffElement Clone()
        {
            return new EquipFanJiBuffElement(null, mBuffType, mFanJiRatio);
        }

        public override void SetLevel(int level)
        {
            mLevel = 0;
        }

        public override void SetParams(params string[] paramValues)
        {
            // Ten-thousandths: 3000 becomes 0.3.
            mFanJiRatio = (float)Convert.ToUInt32(paramValues[0]) / 10000.0f;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            return true;
        }

        public override bool OnPreEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_SkillCollisionTarget)
            {
                Skill skill = (Skill)evt.GetParam("Skill");
                Skill.SkillCollisionTargetType useType = skill.skillCollisionTargetType;
                Unit srcUnit = skill.User;
                Unit targetUnit = (Unit)evt.GetParam("unit");
                int instanceId = skill.mId;
                uint skillId = skill.effect.mSkillId;
                SkillPropertyCfg propertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillId);
                if (propertyCfg != null)
                {
                    switch (propertyCfg.fSkillType_1)
                    {
                        case SKILL_TYPE.PHY_SKILL:
                        case SKILL_TYPE.MAG_SKILL:
                        case SKILL_TYPE.POJI_SKILL:
                            {
                                // Nothing here ties targetUnit to the owner; a dead attacker is
                                // never struck back.
                                if (targetUnit != null && srcUnit != null && !srcUnit.IsDie)
                                {
                                    float tempRandom = UnityEngine.Random.Range(0, 1.0f);
                                    float tempFanJiRatio = mFanJiRatio - srcUnit.GetEquipEffectPenetrate1(EquipBuffType.FAN_JI);
                                    if(tempFanJiRatio <= 0)
                                    {
                                        tempFanJiRatio = 0;
                                    }
                                    // Uses real time since startup. With the last strike at 10.0,
                                    // a check at 10.4 is blocked and one at 10.5 is allowed if the
                                    // roll also passes.
                                    if (Time.realtimeSinceStartup - mCurFanJiTime >= mFanjiCD && tempRandom <= tempFanJiRatio)
                                    {
                                        // The damage id and effect name come from the owner's
                                        // normal skill; only the instance id is taken from the
                                        // colliding skill.
                                        ISkillCD skillCD = mParent.mUnit.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL); 
                                            srcUnit.Hurt(targetUnit, skillCD.Skill.uId, 1, instanceId, EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL, false, StrTable.getStr(100018), WAVEHPTYPE.LvSe,DAMAGE_TYPE.FAN_JI, false, 0);
                                        srcUnit.PlayBeHitEffect(skillCD.Skill.strSkillResName, targetUnit, Quaternion.identity
                                            ,EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE);
                                        mCurFanJiTime = Time.realtimeSinceStartup;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            // Always returns true, so the original collision goes ahead.
            return true;
        }
    }
}
