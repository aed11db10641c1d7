/*
 * While active, stores a ratio on the owner's mZhiShangValueTempForBuff, which Exit clears to 0,
 * and resolves the owner's normal attacks itself. On a skill-collision event where the owner hits
 * CurrentUnit with a physical, magic or POJI skill classed as a normal attack, OnAllEvent does the
 * following in order: rolls for a dodge, fires the on-hit and on-be-hit passives, applies the
 * damage, fires the crit passives, pauses the main commander's animation when configured, and
 * plays the hit effect. Handled hits mostly return false. Events it does not handle return true.
 */
using System;
using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    //治伤
    class EquipZhiShangBuffElement : BuffElement
    {
        float mZhiShangValue;
        float mOldValue;
        public EquipZhiShangBuffElement(Buff parent, Buff_Enum buffType, float zhiShangValue)
            : base(parent, buffType, 0)
        {
            mZhiShangValue = zhiShangValue;
        }

        public override BuffElement Clone()
        {
            EquipZhiShangBuffElement temp = new EquipZhiShangBuffElement(null, mBuffType, mZhiShangValue);
            return temp;
        }

        public override void SetLevel(int level)
        {
            // The level is forced to 0 whatever value is passed in.
            mLevel = 0;
        }

        public override void SetParams(params string[] paramValues)
        {
            // The parameter is read as an integer in units of 1/10000, so "2500" gives 0.25.
            // Convert.ToUInt32 throws on negative or non-numeric text.
            mZhiShangValue = (float)Convert.ToUInt32(paramValues[0]) / 10000;//设置的是加成比例
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            if (mParent != null && mParent.mUnit != null)
            {
                // Overwrites any value already on the unit. Exit later writes 0 rather than an
                // earlier value.
                mParent.mUnit.mZhiShangValueTempForBuff = mZhiShangValue;
            }
            return true;
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT)
            {
                return;
            }
            mCurState = BuffElementState.EXIT;
            if (mParent != null && mParent.mUnit != null)
            {
                mParent.mUnit.mZhiShangValueTempForBuff = 0f;
            }
        }

        /// <summary>
        /// 自己伤害命中且是普通攻击则把伤害的一部分转化为治疗
        /// </summary>
        public override bool OnAllEvent(Event evt, Unit CurrentUnit)
        {
            if (evt.GetName() == EEventName.EN_SkillCollisionTarget)
            {
                Skill tCastSkill = evt.GetParam("Skill") as Skill;
                uint tSkillID = tCastSkill.effect.mSkillId;
                string tEffectName = tCastSkill.effect.mSkillName;
                int tSelfIntanceID = tCastSkill.mSelfInstanceId;
                float damageRatio = tCastSkill.GetDamageProportion((bool)evt.GetParam("FollowUpDamage"));
                Skill.SkillCollisionTargetType tType = tCastSkill.skillCollisionTargetType;
                int tSkid = 0;
                Unit tAttacker = tCastSkill.User;
                Unit tTarget = evt.GetParam("unit") as Unit;
                tSkid = tCastSkill.mId;

                SkillPropertyCfg tBaseInfo = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(tSkillID);

                if (tBaseInfo == null)
                {
                    return true;
                }

                switch (tBaseInfo.fSkillType_1)
                {
                    case SKILL_TYPE.PHY_SKILL:
                    case SKILL_TYPE.MAG_SKILL:
                    case SKILL_TYPE.POJI_SKILL:
                        // Acts only when this buff's owner is the attacker and the event's target
                        // is the unit currently being processed.
                        if (tAttacker != null && tTarget != null && tTarget == CurrentUnit && tAttacker == mParent.mUnit)
                        {
                            // When the target's BuffPreEvent returns true, this element does
                            // nothing further and returns true.
                            if (CurrentUnit != null && CurrentUnit.BuffPreEvent(evt))
                            {
                                return true;
                            }
                            if (tAttacker.GetSkillType(tBaseInfo) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                            {
                                bool isAntiRandomed = false;
                                EUNIT_SKILL_INDEX tSkillIndex = tAttacker.GetSkillType(tBaseInfo);
                                // Unity's float Random.Range gives a value from 1 to 10000, and
                                // the attack misses when (dodge - hit) * 10000 reaches it.
                                // Example: dodge 0.3 and hit 0.1 give 2000, about a 20% miss
                                // chance. When hit exceeds dodge, the left side is negative and
                                // the attack never misses.
                                float tNum6 = UnityEngine.Random.Range(1f, 10000f);
                                if (tSkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL && (tTarget.GetDodgeRatio() - tAttacker.GetHitRatio()) * 10000f >= tNum6)//躲闪
                                {
                                    isAntiRandomed = true;
                                    tTarget.CreateWaveHp(StrTable.getStr(100020), WAVEHPTYPE.LanSe, "", true, false, false, true);
                                }
                                // A dodge shows the miss text and skips passives, damage and the
                                // hit effect, but the method still returns false below.
                                if (!isAntiRandomed)
                                {
                                    // mCreatedBuffs is reused across calls, so it is cleared
                                    // before collecting the passives for this hit.
                                    mCreatedBuffs.Clear();
                                    EUNIT_SKILL_INDEX tSkillType = (EUNIT_SKILL_INDEX)(tAttacker == null ? 0 : tAttacker.GetSkillType(tBaseInfo));
                                    mCreatedBuffs.AddRange(tAttacker.OnTrigger(tAttacker, tTarget, BEIDONG_CREATE_TYPE.CREATE_AT_HIT, tSkillType));
                                    mCreatedBuffs.AddRange(tTarget.OnTrigger(tAttacker, tTarget, BEIDONG_CREATE_TYPE.CREATE_AT_BEHIT, tSkillType));
                                    int tCount = mCreatedBuffs.Count;
                                    bool tCanAdd = true;
                                    for (int i = 0; i < tCount; ++i)
                                    {
                                        foreach (BuffElement tElement in mCreatedBuffs[i].mBuffElements)
                                        {
                                            // If any created buff contains an element of this same
                                            // buff type, none of the created buffs receives the
                                            // event, though damage is still applied below.
                                            if (tElement.mBuffType == this.mBuffType)
                                            {
                                                tCanAdd = false;
                                                break;
                                            }
                                        }
                                    }
                                    if (tCanAdd)
                                    {
                                        for (int i = 0; i < tCount; ++i)
                                        {
                                            // The first created buff that rejects the event ends
                                            // processing with false, before any damage is dealt.
                                            if (!(mCreatedBuffs[i].OnAllEvent(evt, tTarget)) || !(mCreatedBuffs[i].OnPreEvent(evt)))
                                            {
                                                return false;
                                            }
                                        }
                                    }

                                    if (tAttacker != null && tTarget != null)
                                    {
                                        tTarget.Hurt(tAttacker, tSkillID, damageRatio, tSkid);
                                    }
                                    // Damage.crited is read right after Hurt. A crit fires the
                                    // CritDamage passives, and if one of them rejects the event
                                    // the method returns true and skips the pause and hit effect.
                                    if (Damage.crited)
                                    {
                                        mCreatedBuffs.Clear();
                                        mCreatedBuffs.AddRange(tAttacker.OnTrigger(tAttacker, tTarget, BEIDONG_CREATE_TYPE.CREATE_AT_CritDamage, tSkillType));
                                        tCount = mCreatedBuffs.Count;
                                        for (int i = 0; i < tCount; ++i)
                                        {
                                            if (!(mCreatedBuffs[i].OnAllEvent(evt, tTarget)) || !(mCreatedBuffs[i].OnPreEvent(evt)))
                                            {
                                                return true;
                                            }
                                        }
                                    }


                                    // The animation pause applies only to the main commander, and
                                    // only when the skill config sets bPauseTime.
                                    if (tAttacker != null && tBaseInfo.bPauseTime && tAttacker == Singleton<UnitManager>.GetSingleton().GetMainCommander())
                                    {
                                        tAttacker.GetDynamicModel().PauseAnimation((float)Singleton<FightCfg>.GetSingleton().commanderPauseTime);
                                    }

                                    tTarget.PlayBeHitEffect(tEffectName, tAttacker, UnityEngine.Quaternion.identity);

                                }

                                return false;
                            }
                        }
                        break;
                }
            }
            return true;
        }
    }
}
