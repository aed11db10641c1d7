/*
 * Gives energy to the buff owner's side when the owner is hit by a physical, magic or POJI skill,
 * at most once per shared 3 second cooldown. Enter registers a FightAttr for this element on the
 * owner and Exit removes it, so the two calls must pair up. OnPreEvent needs the owner to have an
 * EUNIT_SKILL_MINJIANG skill. It scales that skill's SkillEnergyValue by mEnergyAddRatio minus the
 * attacker's penetrate value, then adds the result to the main player, the matching player, or the
 * Monster's skill CD at index 7.
 */
using System;
using NetProto;
using UnityEngine;
namespace PridaTec
{
    /// <summary>
    /// 装备以可以产生伤害的能量技能对任意单位产生能量,增加一定怒气
    /// </summary>
    class EquipNengLiangZhuanHuanBuffElement : BuffElement
    {
        /// <summary>
        /// Read from the first parameter, in ten-thousandths.
        /// </summary>
        private float mMagicDamageReduce;
        /// <summary>
        /// Fraction of the MINJIANG skill's SkillEnergyValue given per trigger; SetParams reads it
        /// in ten-thousandths.
        /// </summary>
        private float mEnergyAddRatio;
        /// <summary>
        /// The cooldown and its timestamp are static, so they are shared by every instance on every
        /// unit.
        /// </summary>
        private static float mEnergyAddCD = 3;
        private static float mCurEnergyAddTime;
        public EquipNengLiangZhuanHuanBuffElement(Buff parent, Buff_Enum buffType, float magicDamageReduce, float energyAddRatio) : base(parent, buffType, 0)
        {
            mMagicDamageReduce = magicDamageReduce;
            mEnergyAddRatio = energyAddRatio;
        }
        public override BuffElement Clone()
        {
            return new EquipNengLiangZhuanHuanBuffElement(null, mBuffType, mMagicDamageReduce,mEnergyAddRatio);
        }

        public override void SetLevel(int level)
        {
            mLevel = 0;
        }

        public override void SetParams(params string[] paramValues)
        {
            mMagicDamageReduce = (float)Convert.ToUInt32(paramValues[0]) / 10000.0f;
            // Needs at least two parameters; a missing second parameter throws on the index.
            mEnergyAddRatio = (float)Convert.ToUInt32(paramValues[1]) / 10000.0f;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            FightAttr fightAttrAdd = new FightAttr();
            fightAttrAdd.Zero();
            // Registers a FightAttr built with Zero() under this element, and Exit removes it
            // using the same element as key.
            this.mParent.mUnit.Attribute.AddBuffElement_FightAttri(this, fightAttrAdd);
            return true;
        }

        public override void Exit()
        {
            // This guard makes Exit run at most once, so the attribute entry is removed only once.
            if (mCurState == BuffElementState.CANREMOVE || mCurState == BuffElementState.EXIT)
            {
                return;
            }
            mCurState = BuffElementState.EXIT;
            this.mParent.mUnit.Attribute.RemoveBuffElement_FightAttri(this);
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
                                // Fires only when the owner is the unit being hit.
                                if (targetUnit != null && srcUnit != null &&  targetUnit == this.mParent.mUnit)
                                {
                                    ISkillCD minjiang = mParent.mUnit.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);
                                    if (minjiang != null)
                                    {
                                        // Uses real time since startup: a trigger at 20.0 blocks
                                        // further triggers until 23.0.
                                        if(Time.realtimeSinceStartup - mCurEnergyAddTime >= mEnergyAddCD)
                                        {
                                            float tempEnergyAddRatio = mEnergyAddRatio - srcUnit.GetEquipEffectPenetrate2(EquipBuffType.NENG_LIANG_ZHUAN_HUAN);
                                            if(tempEnergyAddRatio <= 0)
                                            {
                                                tempEnergyAddRatio = 0;
                                            }
                                            // Example: a ratio of 0.5 minus a penetrate value of
                                            // 0.1 gives 0.4, and with a SkillEnergyValue of 100
                                            // that grants 40 energy.
                                            float energy = minjiang.SkillEnergyValue * tempEnergyAddRatio;
                                            if (targetUnit.GetType() == UnitType.UT_WuJiang)
                                            {
                                                WuJiang tempWuJiang = targetUnit as WuJiang;
                                                // A WuJiang owned by the main player gives the
                                                // energy to the main player; any other WuJiang gives
                                                // it to the match player found by its parent GUID.
                                                if (tempWuJiang != null && tempWuJiang.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid)
                                                {
                                                    PlayState.mainPlayer.ModifyEnergy(energy);
                                                }
                                                else if(tempWuJiang != null)
                                                {
                                                    Singleton<MatchPlayerManager>.GetSingleton().GetMatchPlayerByGuid(tempWuJiang.ParentPlayerGUID).ModifyEnergy(energy);
                                                }
                                            }
                                            else if (targetUnit.GetType() == UnitType.UT_Monster)
                                            {
                                                Monster tempMonster = targetUnit as Monster;
                                                // Monsters receive the energy on the skill CD at
                                                // index 7, along with the colliding skill's instance
                                                // id.
                                                if (tempMonster.mSkillCDs[7] != null)
                                                {
                                                    tempMonster.mSkillCDs[7].AddEnergy(energy, instanceId);
                                                }
                                            }
                                            // The timestamp is updated whenever the MINJIANG check
                                            // passes, even when the energy is 0 or the target is
                                            // neither a WuJiang nor a Monster.
                                            mCurEnergyAddTime = Time.realtimeSinceStartup;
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
