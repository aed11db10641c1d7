/*
 * Computes skill damage and healing amounts between two units in battle. damage() checks immunity,
 * sums the skill's two configured parts into physical, magical and real amounts, then applies
 * crit, a random roll and additive ratios. It then drains the target's absorb shields, records
 * totals through CombatStatistics and returns the final amount. cure() uses a shorter heal
 * formula. Both publish side results through static fields that callers read after the call and
 * that later calls overwrite.
 */
using UnityEngine;
using System;

namespace PridaTec
{
    /*
     * 伤害类
     * 计算伤害，加血公式
     * crited 组内变量，表示是否暴击
     */
    public class Damage
    {
        /// <summary>
        /// Set by both damage() and cure() to whether the last roll was a crit; an immune early
        /// return in damage() leaves it unchanged.
        /// </summary>
        public static bool crited;
        /// <summary>
        /// Set only at the end of damage(): final damage × attacker HP absorb × (1 + attacker
        /// BeCureIncRatio); immune returns and cure() leave it unchanged.
        /// </summary>
        public static float xixueValue;
        /// <summary>
        /// Reset to 0 at the start of damage() and built only from physical parts; at the end it
        /// becomes 0 unless the target has rebound damage, in which case it is multiplied by it
        /// with a floor of 1.
        /// </summary>
        public static float reboundDamageValue;

        /// <summary>
        /// Passed through as the wave color for the floating immunity and absorb texts.
        /// </summary>
        const int JuHuangSe = 4;
        const int ShenZiSe = 3;

        /// <summary>
        /// Compared with the integer value of fSkillType_2, so a skill with no second part counts
        /// as purely its first part's type in the immunity checks.
        /// </summary>
        const int SKILL_NONE = 0;
        const int PHY_SKILL = 1;
        const int MAG_SKILL = 2;
        const int POJI_SKILL = 3;
        const int HEAL_SKILL = 4;

        private static float RandInRange(float low, float up)
        {
            return UnityEngine.Random.Range(low, up);
        }

        private static float max(float val1, float val2)
        {
            return System.Math.Max(val1, val2);
        }

        /// <summary>
        /// Shows floating text above the target, looked up by index in the Code.txt string table.
        /// </summary>
        private static void CreateWaveWorld(Unit target, uint index, uint color)
        {
            target.CreateWaveHp(StrTable.getStr(index, "Code.txt"), (WAVEHPTYPE)(int)color, "");
        }

        /// <summary>
        /// Same lookup, with the value appended to the text.
        /// </summary>
        private static void CreateWaveWorld(Unit target, uint index, uint color, int val)
        {
            target.CreateWaveHp(StrTable.getStr(index, "Code.txt") + val, (WAVEHPTYPE)(int)color, "", true, false, false);
        }

        /// <summary>
        /// Accumulates damage totals and broadcasts update events. A summon's damage is credited to
        /// its parent, under the summon's own skill index. Per-type and per-skill totals are kept
        /// only for non-monster attackers, while the all-attack total is kept for every attacker,
        /// truncated to int.
        /// </summary>
        private static void CombatStatistics(Unit Atk, Unit Target, EUNIT_SKILL_INDEX skillIndex, float PhyDamage, float MagDamage, float RealDamage,
                                                float skillDamage, float allRealDamage, float realAddHP)
        {
            bool AtkPlayer = (Atk.GetType() != UnitType.UT_Monster);
            bool TargetPlayer = (Target.GetType() != UnitType.UT_Monster);

            if (Atk.mIsSummon && Atk.mSummonParent != null)
            {
                if (AtkPlayer)
                {
                    Atk.mSummonParent.Attribute.mAllPhyDamage += PhyDamage;
                    Atk.mSummonParent.Attribute.mAllMagDamage += MagDamage;
                    Atk.mSummonParent.Attribute.mAllRealDamage += RealDamage;
                    Atk.mSummonParent.Attribute.AddSkillDamage(Atk.mSummonSkillIndex, skillDamage);
                    //此处不添加攻击伤害总和,而是把总额加到了主公身上
                }
                Atk.mSummonParent.Attribute.AddAllAttackDamage((int)skillDamage);
            }
            else
            {
                if (AtkPlayer)
                {
                    Atk.Attribute.mAllPhyDamage += PhyDamage;
                    Atk.Attribute.mAllMagDamage += MagDamage;
                    Atk.Attribute.mAllRealDamage += RealDamage;
                    Atk.Attribute.AddSkillDamage(skillIndex, skillDamage);
                }
                Atk.Attribute.AddAllAttackDamage((int)skillDamage);
            }

            // The attacker event is sent on every call; the target's received total and its event
            // are updated only for non-monster targets.
            Event tempEvent;
            tempEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
            tempEvent.AddParam("ATTACKER", Atk);
            EventManager.GetSingleton().SendEvent(tempEvent);
            if (TargetPlayer)
            {
                Target.Attribute.mAllBeAttackDamage += (int)skillDamage;
                tempEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE);
                tempEvent.AddParam("BE_ATTACKER", Target);
                EventManager.GetSingleton().SendEvent(tempEvent);
            }
        }

        public static float damage(Unit Atk, Unit Target, SkillPropertyCfg skillCfg, float damageProportion, EUNIT_SKILL_INDEX skillIndex, DAMAGE_TYPE damageType = DAMAGE_TYPE.NONE, float curTime = 0)
        {
            reboundDamageValue = 0.0f;
            float DamageRatio = Atk.GetSkillDamageRatio(skillIndex);
            float DamageRatioSource = Target.GetSkillDamageRatioSource(skillIndex, Atk);
            float CureValue = Atk.GetSkillCureValue(skillIndex);
            float PlayTime = curTime;

            // A defense above 999990 makes the target immune. A skill whose first part is physical
            // and whose second part is physical or absent shows the immunity text and deals 0,
            // without touching crit or statistics.
            if (Target.GetDefense() > 999990.0f && SKILL_TYPE.PHY_SKILL == skillCfg.fSkillType_1)
            {
                if (SKILL_TYPE.PHY_SKILL == skillCfg.fSkillType_2 || (int)skillCfg.fSkillType_2 == SKILL_NONE)
                {
                    CreateWaveWorld(Target, 101048U, (uint)JuHuangSe);
                    return 0.0f;
                }
            }
            // Same immunity rule for magic defense and magic skills.
            if (Target.GetMagicDefense() > 999990.0f && SKILL_TYPE.MAG_SKILL == skillCfg.fSkillType_1)
            {
                if (SKILL_TYPE.MAG_SKILL == skillCfg.fSkillType_2 || (int)skillCfg.fSkillType_2 == SKILL_NONE)
                {
                    CreateWaveWorld(Target, 101049U, (uint)JuHuangSe);
                    return 0.0f;
                }
            }

            // Armor after penetration, floored at 0. Example: defense 80, penetration 30 gives 50;
            // 200 attack with an increase of 1.5 then deals (200 − 50) × 1.5 = 225 before scaling.
            float Defence = max(Target.GetDefense() - Atk.GetDefensePenetrate(), 0.0f);
            float K = -0.33f;
            // Scale = power / (power + 2 × (magic defense − magic penetration)), with the defense
            // term floored at −0.33 × power. Example: power 100, magic defense 50, no penetration
            // gives 100/200 = 0.5. With penetration far above defense, the floor gives 100/67 ≈
            // 1.49. Zero power gives 0 instead of dividing by zero.
            float MagicPowerScale = Atk.GetMagicPower() == 0.0f ? 0.0f : Atk.GetMagicPower() / (Atk.GetMagicPower() + max(2.0f * Target.GetMagicDefense() - 2.0f * Atk.GetMagicPenetrate(), K * Atk.GetMagicPower()));
            // Uses the same magic defense and penetration terms as the line above, scaled against
            // attack power.
            float AttackPowerScale = Atk.GetAttackPower() == 0.0f ? 0.0f : Atk.GetAttackPower() / (Atk.GetAttackPower() + max(2.0f * Target.GetMagicDefense() - 2.0f * Atk.GetMagicPenetrate(), K * Atk.GetAttackPower()));

            float skillPhyDamage = 0.0f;
            float skillMagDamage = 0.0f;
            // Starts as the skill's flat cure value; a real-damage first part replaces it, a
            // second part adds to it, and with neither it keeps that flat value unscaled by crit
            // or ratios.
            float realDamage = CureValue;

            bool isExistPhyDamage = false;
            bool isExistMagDamage = false;
            bool isExistCure = false;

            // Each skill part counts only when one of its increases is positive; parts of the same
            // type add together.
            if (SKILL_TYPE.PHY_SKILL == skillCfg.fSkillType_1)
            {
                if (skillCfg.mAttackPowerInc_1 > 0.0f || skillCfg.mMagicPowerInc_1 > 0.0f)
                {
                    skillPhyDamage = max(Atk.GetAttackPower() - Defence, 0.0f) * skillCfg.mAttackPowerInc_1 + max(Atk.GetMagicPower() - Defence, 0.0f) * skillCfg.mMagicPowerInc_1;
                    isExistPhyDamage = true;

                    // The rebound base uses raw powers without subtracting defense.
                    reboundDamageValue = Atk.GetAttackPower() * skillCfg.mAttackPowerInc_1 + Atk.GetMagicPower() * skillCfg.mMagicPowerInc_1;
                }
            }
            if (SKILL_TYPE.MAG_SKILL == skillCfg.fSkillType_1)
            {
                if (skillCfg.mAttackPowerInc_1 > 0.0f || skillCfg.mMagicPowerInc_1 > 0.0f)
                {
                    skillMagDamage = Atk.GetAttackPower() * AttackPowerScale * skillCfg.mAttackPowerInc_1 + Atk.GetMagicPower() * MagicPowerScale * skillCfg.mMagicPowerInc_1;
                    isExistMagDamage = true;
                }
            }
            if (SKILL_TYPE.POJI_SKILL == skillCfg.fSkillType_1)
            {
                if (skillCfg.mAttackPowerInc_1 > 0.0f || skillCfg.mMagicPowerInc_1 > 0.0f)
                {
                    realDamage = Atk.GetAttackPower() * skillCfg.mAttackPowerInc_1 + Atk.GetMagicPower() * skillCfg.mMagicPowerInc_1;
                    isExistCure = true;
                }
            }

            if (SKILL_TYPE.PHY_SKILL == skillCfg.fSkillType_2)
            {
                if (skillCfg.mAttackPowerInc_2 > 0.0f || skillCfg.mMagicPowerInc_2 > 0.0f)
                {
                    skillPhyDamage += max(Atk.GetAttackPower() - Defence, 0.0f) * skillCfg.mAttackPowerInc_2 + max(Atk.GetMagicPower() - Defence, 0.0f) * skillCfg.mMagicPowerInc_2;
                    isExistPhyDamage = true;
                    reboundDamageValue += Atk.GetAttackPower() * skillCfg.mAttackPowerInc_2 + Atk.GetMagicPower() * skillCfg.mMagicPowerInc_2;
                }
            }
            if (SKILL_TYPE.MAG_SKILL == skillCfg.fSkillType_2)
            {
                if (skillCfg.mAttackPowerInc_2 > 0.0f || skillCfg.mMagicPowerInc_2 > 0.0f)
                {
                    skillMagDamage += Atk.GetAttackPower() * AttackPowerScale * skillCfg.mAttackPowerInc_2 + Atk.GetMagicPower() * MagicPowerScale * skillCfg.mMagicPowerInc_2;
                    isExistMagDamage = true;
                }
            }
            if (SKILL_TYPE.POJI_SKILL == skillCfg.fSkillType_2)
            {
                if (skillCfg.mAttackPowerInc_2 > 0.0f || skillCfg.mMagicPowerInc_2 > 0.0f)
                {
                    realDamage += Atk.GetAttackPower() * skillCfg.mAttackPowerInc_2 + Atk.GetMagicPower() * skillCfg.mMagicPowerInc_2;
                    isExistCure = true;
                }
            }

            crited = false;
            float critMult = 1.0f;
            if (skillCfg.bCanCrit)
            {
                // Crit chance is (crit ratio − target de-crit) × 10000 against a roll between 1
                // and 10000. Example: 0.3 − 0.1 gives 2000, about a 20% chance.
                float critRand = RandInRange(1.0f, 10000.0f);

                if ((Atk.GetCritRatio() - Target.GetDeCritRatio()) * 10000.0f >= critRand)
                {
                    // Example: crit damage 0.5 and target reduction 0.2 give 1.3; the floor keeps
                    // a crit from ever lowering damage.
                    critMult = max(1.0f + Atk.GetCritDamage() - Target.GetCritDamageDecRatio(), 1.0f);
                    crited = true;
                }
            }

            float randNum = RandInRange(0.95f, 1.0f);
            // Additive multiplier. Example: damage increase 0.1, energy difference 20 × ratio 0.01
            // = 0.2, and a target at 40% HP with mHPRatio 0.5 adds 0.3, giving 1.6.
            float scale = (1.0f + Atk.GetDamageInc() + DamageRatio + DamageRatioSource + (Atk.GetEnergy() - Target.GetEnergy()) * skillCfg.mEnergyDiffRatio2
                + (1.0f - Target.GetHPRatio()) * skillCfg.mHPRatio
                + PlayTime * skillCfg.mSkillPlayTimeDiff);

            // Fraction the target still takes after its general reduction; type-specific
            // reductions are subtracted below and the result floored at 0.
            float DamageDec = (1.0f - Target.GetBeDamageDec(true, Atk));

            if (isExistPhyDamage)
            {

                // A present component never drops below 1 here, though the absorb shields below
                // can still bring it to 0.
                skillPhyDamage = max(skillPhyDamage * critMult * randNum * max(scale + Atk.GetPhyDamageIncRatio(), 0.0f) * max(DamageDec - Target.GetPhyDamageDecRatio(), 0.0f), 1.0f);
                reboundDamageValue = reboundDamageValue * critMult * randNum * max(scale + Atk.GetPhyDamageIncRatio(), 0.0f) * max(DamageDec - Target.GetPhyDamageDecRatio(), 0.0f);
            }
            if (isExistMagDamage)
            {
                skillMagDamage = max(skillMagDamage * critMult * randNum * max(scale + Atk.GetMagicDamageIncRatio(), 0.0f) * max(DamageDec - Target.GetMagicDamageDecRatio(), 0.0f), 1.0f);
            }
            if (isExistCure)
            {
                realDamage = max(realDamage * critMult * randNum * max(scale, 0.0f) * max(DamageDec, 0.0f), 1.0f);
            }

            // The shield consumes damage. Example: 120 against a shield of 50 leaves 70 and
            // empties the shield, while 120 against 200 leaves 0 damage and 80 shield. The text
            // shows in both cases.
            if (Target.GetPhysicsAttackAbsorb() > 0.0f && skillPhyDamage > 0.0f)
            {
                skillPhyDamage = skillPhyDamage - Target.GetPhysicsAttackAbsorb();
                if (skillPhyDamage >= 0.0f)
                {
                    CreateWaveWorld(Target, 101050U, (uint)JuHuangSe);
                    Target.SetPhysicsAttackAbsorb(0.0f);
                }
                else
                {
                    CreateWaveWorld(Target, 101050U, (uint)JuHuangSe);
                    Target.SetPhysicsAttackAbsorb(-skillPhyDamage);
                    skillPhyDamage = 0.0f;
                }
            }

            if (Target.GetMagicAttackAbsorb() > 0.0f && skillMagDamage > 0.0f)
            {
                skillMagDamage = skillMagDamage - Target.GetMagicAttackAbsorb();
                if (skillMagDamage >= 0.0f)
                {
                    CreateWaveWorld(Target, 101051U, (uint)ShenZiSe);
                    Target.SetMagicAttackAbsorb(0.0f);
                }
                else
                {
                    CreateWaveWorld(Target, 101051U, (uint)ShenZiSe);
                    Target.SetMagicAttackAbsorb(-skillMagDamage);
                    skillMagDamage = 0.0f;
                }
            }
            // The proportion is applied after the typed shields, so they absorb the unscaled
            // amounts.
            skillPhyDamage *= damageProportion;
            skillMagDamage *= damageProportion;
            realDamage *= damageProportion;
            float skillDamage = skillPhyDamage + skillMagDamage + realDamage;
            // Statistics record the total before the all-damage shield below, so absorbed damage
            // still counts.
            CombatStatistics(Atk, Target, skillIndex, skillPhyDamage, skillMagDamage, realDamage, skillDamage, 0.0f, 0.0f);

            // Works like the typed shields, but on the combined total.
            if (Target.GetAllAttackAbsorb() > 0.0f && skillDamage > 0.0f)
            {
                skillDamage = skillDamage - Target.GetAllAttackAbsorb();
                if (skillDamage >= 0.0f)
                {
                    CreateWaveWorld(Target, 100017U, (uint)ShenZiSe);
                    Target.SetAllAttackAbsorb(0.0f);
                }
                else
                {
                    CreateWaveWorld(Target, 100017U, (uint)ShenZiSe);
                    Target.SetAllAttackAbsorb(-skillDamage);
                    skillDamage = 0.0f;
                }
            }

            xixueValue = skillDamage * Atk.GetHPAbsorb() * (1.0f + Atk.GetBeCureIncRatio());//吸血
            // Without a physical part the rebound value stays at the 0 set on entry.
            if (isExistPhyDamage)
            {
                if (Target.GetReboundDamage() == 0.0f)
                {
                    reboundDamageValue = 0.0f;
                }
                else
                {
                    reboundDamageValue = max(reboundDamageValue * Target.GetReboundDamage(), 1.0f);
                }
            }
            return skillDamage;
        }

        /// <summary>
        /// The heal is attack and magic power times the first part's increases, plus the skill's
        /// flat cure value; the second part is not used. Crit here ignores the target's de-crit and
        /// always multiplies by 1.5.
        /// </summary>
        public static float cure(Unit Atk, Unit Target, SkillPropertyCfg skillCfg, float damageProportion, EUNIT_SKILL_INDEX skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE, float curTime = 0)
        {
            float DamageRatio = Atk.GetSkillDamageRatio(skillIndex);
            float DamageRatioSource = Target.GetSkillDamageRatioSource(skillIndex, Atk);
            float CureValue = Atk.GetSkillCureValue(skillIndex);
            float PlayTime = curTime;

            float cureValue = Atk.GetAttackPower() * skillCfg.mAttackPowerInc_1 + Atk.GetMagicPower() * skillCfg.mMagicPowerInc_1 + CureValue;

            crited = false;
            float critMult = 1.0f;
            if (skillCfg.bCanCrit)
            {
                float critRand = RandInRange(1.0f, 10000.0f);

                if (Atk.GetCritRatio() * 10000.0f >= critRand)
                {
                    critMult = 1.5f;
                    crited = true;
                }
            }

            float randNum = RandInRange(1.0f, 1.0f);

            // The additive scale and (1 + target BeCureIncRatio) are each floored at 0, so with a
            // positive base, large reductions give 0 rather than a negative amount.
            return cureValue * critMult * randNum * max(1.0f + Atk.GetCureIncRatio() + DamageRatio + DamageRatioSource + (Atk.GetEnergy() - Target.GetEnergy()) * skillCfg.mEnergyDiffRatio2 + (1.0f - Target.GetHPRatio()) * skillCfg.mHPRatio + PlayTime * skillCfg.mSkillPlayTimeDiff, 0.0f) * max(1.0f + Target.GetBeCureIncRatio(), 0.0f) * damageProportion;
        }

    }
}
