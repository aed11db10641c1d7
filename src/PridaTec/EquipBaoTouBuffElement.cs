/*
 * Adds a chance-based extra hit to the buff owner's normal attacks. Enter copies mBaoTouRatio onto
 * the parent's source unit and Exit writes 0 back, so the two calls must pair up. On each
 * EN_SkillCollisionTarget event for a physical, magic or POJI skill, OnAllEvent checks that the
 * owner is the attacker and that the struck unit is the one being handled. It then rolls a dodge
 * check and a BaoTou roll. If the BaoTou roll succeeds and the hit is not dodged, it runs the hit
 * and be-hit triggers, deals an extra Hurt, runs the crit triggers when Damage.crited is set, and
 * may pause the commander's animation.
 */
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{
    class EquipBaoTouBuffElement : BuffElement
    {
        /// <summary>
        /// Chance in the 0..1 range, compared against a uniform roll; SetParams reads it in
        /// ten-thousandths, so 2500 becomes 0.25.
        /// </summary>
        private float mBaoTouRatio;
        private float mOldValue;

        /// <summary>
        /// The base value is fixed at 0; the ratio is held only in mBaoTouRatio.
        /// </summary>
        public EquipBaoTouBuffElement(Buff parent, Buff_Enum buffType, float baoTouRatio) : base(parent, buffType, 0)
        {
            mBaoTouRatio = baoTouRatio;
        }
        public override BuffElement Clone()
        {
            // The clone keeps the ratio but has no parent, and Enter skips writing the unit field
            // while the parent or its source unit is null.
            return new EquipBaoTouBuffElement(null, mBuffType, mBaoTouRatio);
        }

        public override void SetLevel(int level)
        {
            // Any requested level is stored as 0.
            mLevel = 0;
        }

        public override void SetParams(params string[] paramValues)
        {
            // Ten-thousandths: 2500 gives 0.25. Convert.ToUInt32 throws on negative or non-numeric
            // text, and an empty parameter array throws on the index.
            mBaoTouRatio = (float)Convert.ToUInt32(paramValues[0]) / 10000.0f;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            if (mParent != null && mParent.mSrcUnit != null)
            {
                // Exit writes 0 to this same field, so the value only stays while the element
                // runs.
                mParent.mSrcUnit.mBaoTouRatioTempForBuff = mBaoTouRatio;
            }
            return true;
        }

        public override void Exit()
        {
            // This guard makes Exit run at most once: a second call, or a call after the element
            // is marked CANREMOVE, leaves the unit field untouched.
            if (mCurState == BuffElementState.CANREMOVE || mCurState == BuffElementState.EXIT)
            {
                return;
            }
            mCurState = BuffElementState.EXIT;
            if (mParent != null && mParent.mSrcUnit != null)
            {
                mParent.mSrcUnit.mBaoTouRatioTempForBuff = 0;
            }
        }

        public override bool OnAllEvent(Event evt, Unit CurrentUnit)
        {
            // Only collision events are handled; every other event passes through and returns
            // true.
            if (evt.GetName() == EEventName.EN_SkillCollisionTarget)
            {
                Skill skill = (Skill)evt.GetParam("Skill");
                uint skillId = skill.effect.mSkillId;
                string skillResName = skill.effect.mSkillName;
                int instanceId = skill.mSelfInstanceId;
                bool followUpDamage = (bool)evt.GetParam("FollowUpDamage");
                float curDamageProportion = skill.GetDamageProportion(followUpDamage);
                Skill.SkillCollisionTargetType useType = skill.skillCollisionTargetType;
                Unit srcUnit = skill.User;
                Unit targetUnit = (Unit)evt.GetParam("unit");
                int curInstanceId = skill.mId;
                // Skills without a property config are ignored.
                SkillPropertyCfg propertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillId);
                if (propertyCfg != null)
                {
                    switch (propertyCfg.fSkillType_1)
                    {
                        case SKILL_TYPE.PHY_SKILL:
                        case SKILL_TYPE.MAG_SKILL:
                        case SKILL_TYPE.POJI_SKILL:
                            {
                                // The element acts only when the parent unit is the attacker and
                                // the event is being dispatched for the unit that was struck,
                                // which ties the extra hit to the owner's own attacks.
                                if (srcUnit != null && targetUnit != null && targetUnit == CurrentUnit && srcUnit == this.mParent.mUnit)
                                {
                                bool tempDogEffect = false;
                                // Only attacks that count as normal attacks qualify; the
                                // skillIndex test inside repeats this check.
                                if (srcUnit.GetSkillType(propertyCfg) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                                        {


                                            EUNIT_SKILL_INDEX skillIndex = srcUnit.GetSkillType(propertyCfg);
                                            // The int overload of Random.Range excludes its upper
                                            // bound, so the roll is 1..9999. The hit is dodged
                                            // when (dodge - hit) * 10000 reaches the roll: dodge
                                            // 0.3 and hit 0.1 give 2000, so rolls 1..2000 dodge,
                                            // about 20 percent of the time.
                                            float tempRandomFre10000 = UnityEngine.Random.Range(1, 10000);
                                            if (skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL && (targetUnit.GetDodgeRatio() - srcUnit.GetHitRatio()) * 10000 >= tempRandomFre10000)
                                            {
                                                tempDogEffect = true;
                                                targetUnit.CreateWaveHp(StrTable.getStr(100020), WAVEHPTYPE.LanSe, "", true, false, false, true);
                                            }

                                        float tempRandom = UnityEngine.Random.Range(0, 1.0f);
                                            // The effective chance is the ratio minus the target's
                                            // BAO_TOU resist, floored at 0: a ratio of 0.25
                                            // against a resist of 0.1 gives 0.15, and a 0..1 roll
                                            // at or below that value succeeds.
                                            float tempBaoTouRatio = mBaoTouRatio - targetUnit.GetEquipEffectResist(EquipBuffType.BAO_TOU);
                                            if (tempBaoTouRatio <= 0)
                                            {
                                                tempBaoTouRatio = 0;
                                            }
                                            if (tempRandom <= tempBaoTouRatio)
                                            {
                                            if (!tempDogEffect)
                                            {
                                                // mCreatedBuffs is reused by both trigger passes, so
                                                // it is cleared first to keep earlier results out.
                                                mCreatedBuffs.Clear();
                                                EUNIT_SKILL_INDEX tempSkillType = EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL;
                                                // Collects the attacker's on-hit passive buffs and
                                                // the target's on-be-hit passive buffs for this
                                                // extra hit, which is treated as a normal attack.
                                                mCreatedBuffs.AddRange(srcUnit.OnTrigger(srcUnit, targetUnit, BEIDONG_CREATE_TYPE.CREATE_AT_HIT, tempSkillType));
                                                mCreatedBuffs.AddRange(targetUnit.OnTrigger(srcUnit, targetUnit, BEIDONG_CREATE_TYPE.CREATE_AT_BEHIT, tempSkillType));
                                                int nBuff = mCreatedBuffs.Count;
                                                // If any triggered buff holds an element of this
                                                // same buff type, none of the triggered buffs are
                                                // run. This means a buff of this type never receives
                                                // this event from here.
                                                bool ignoreThisBuffElement = true;
                                                for (int i = 0; i < nBuff; ++i)
                                                {
                                                    foreach (BuffElement element in mCreatedBuffs[i].mBuffElements)
                                                    {
                                                        if (element.mBuffType == this.mBuffType)
                                                        {
                                                            ignoreThisBuffElement = false;
                                                        }
                                                    }
                                                }
                                                if (ignoreThisBuffElement)
                                                {
                                                    for (int i = 0; i < nBuff; ++i)
                                                    {
                                                        // If a triggered buff returns false from either
                                                        // handler, the method stops here with false, and the
                                                        // extra Hurt is skipped.
                                                        if (false == mCreatedBuffs[i].OnAllEvent(evt, targetUnit))
                                                        {
                                                            return false;
                                                        }
                                                        if (false == mCreatedBuffs[i].OnPreEvent(evt))
                                                        {
                                                            return false;
                                                        }
                                                    }
                                                }
                                                if (srcUnit != null && targetUnit != null)
                                                {
                                                    // The extra hit uses the skill's current damage
                                                    // proportion, taken with the event's FollowUpDamage
                                                    // flag, together with the colliding skill's id and
                                                    // mId.
                                                    targetUnit.Hurt(srcUnit, skillId, curDamageProportion, curInstanceId, tempSkillType, false, StrTable.getStr(100022), WAVEHPTYPE.LvSe);
                                                }
                                                // This flag is checked after the Hurt call. On a
                                                // crit, the attacker's CritDamage passive buffs run,
                                                // and a false from any of them ends the method with
                                                // true rather than false.
                                                if (Damage.crited)
                                                {
                                                    mCreatedBuffs.Clear();
                                                    mCreatedBuffs.AddRange(srcUnit.OnTrigger(srcUnit, targetUnit, BEIDONG_CREATE_TYPE.CREATE_AT_CritDamage, tempSkillType));
                                                    nBuff = mCreatedBuffs.Count;
                                                    for (int i = 0; i < nBuff; ++i)
                                                    {
                                                        if (false == mCreatedBuffs[i].OnAllEvent(evt, targetUnit))
                                                        {
                                                            return true;
                                                        }
                                                        if (false == mCreatedBuffs[i].OnPreEvent(evt))
                                                        {
                                                            return true;
                                                        }
                                                    }
                                                }
                                                // The animation is paused only when the skill config
                                                // asks for it and the attacker is the main
                                                // commander; the pause length comes from FightCfg.
                                                if (srcUnit != null && propertyCfg.bPauseTime
                                                && srcUnit == Singleton<UnitManager>.GetSingleton().GetMainCommander())
                                                {
                                                    srcUnit.GetDynamicModel().PauseAnimation(Singleton<FightCfg>.GetSingleton().commanderPauseTime);
                                                }
                                                targetUnit.PlayBeHitEffect(skillResName, srcUnit, Quaternion.identity
                                                    , EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE);
                                            }
                                                // This line is reached whenever the BaoTou roll
                                                // succeeds, whether or not the hit was dodged, so
                                                // the caller gets false for this collision; a failed
                                                // roll falls through to true.
                                                return false;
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
