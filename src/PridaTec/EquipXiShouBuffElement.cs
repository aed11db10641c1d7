/*
 * Rolls a chance when a physical, magic or POJI skill collides, and records a success in
 * mIsSucess. OnPreEvent rolls against mXiShouRatio minus the attacker's XI_SHOU penetrate value.
 * BuffSkillCollisionTargetPostEvent later clears the flag and sets mOldValue to 1, so the pre
 * event must come before its matching post event.
 */
using NetProto;
using System;
using UnityEngine;
namespace PridaTec
{
    class EquipXiShouBuffElement : BuffElement
    {
        /// <summary>
        /// Chance in the 0..1 range, read from ten-thousandths in SetParams.
        /// </summary>
        private float mXiShouRatio;
        /// <summary>
        /// Takes the second parameter as a plain float, with no scaling.
        /// </summary>
        private float mXishouValue;
        private float mOldValue;

        public EquipXiShouBuffElement(Buff parent, Buff_Enum buffType, float xiShouRatio, float xishouValue) : base(parent, buffType, 0)
        {
            mXiShouRatio = xiShouRatio;
            mXishouValue = xishouValue;
        }
        public override BuffElement Clone()
        {
            return new EquipXiShouBuffElement(null, mBuffType, mXiShouRatio, mXishouValue);
        }

        public override void SetLevel(int level)
        {
            mLevel = 0;
        }

        public override void SetParams(params string[] paramValues)
        {
            mXiShouRatio = (float)Convert.ToUInt32(paramValues[0]) / 10000.0f;
            // Needs at least two parameters; a missing second parameter throws on the index.
            mXishouValue = Convert.ToSingle(paramValues[1]);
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
                                // The owner does not have to be either unit; any collision with
                                // both units present gets a roll.
                                if (srcUnit != null && targetUnit != null)
                                {
                                    float tempRandom = UnityEngine.Random.Range(0, 1.0f);
                                    float tempXiShouRatio = mXiShouRatio - srcUnit.GetEquipEffectPenetrate1(EquipBuffType.XI_SHOU);
                                    if(tempXiShouRatio <= 0)
                                    {
                                        tempXiShouRatio = 0;
                                    }
                                    if (tempRandom <= tempXiShouRatio)
                                    {
                                        // The flag is only set here, so a failed roll leaves an
                                        // earlier success in place until the post event.
                                        mIsSucess = true;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            // Always returns true, so the collision goes ahead either way.
            return true;
        }

        public override bool BuffSkillCollisionTargetPostEvent(Event evt)
        {
            // The flag is consumed once, so one success affects only one post event.
            if (mIsSucess)
            {
                mOldValue = 1;
                mIsSucess = false;
            }
            return true;
        }
    }
}
