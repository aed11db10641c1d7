/*
 * Damages or heals the units around the buff owner that UnitManager returns for the source unit's
 * team within mDistance, skipping the owner itself. This happens once on Enter when mIntervalTime
 * is 0, and otherwise on a repeating timer. SetLevel caches the source unit's attack, magic,
 * penetration, max HP and the heal and damage multipliers. ModifyHPBySkillType then combines only
 * those cached numbers with each target's current defenses. Update and Exit share mCurrentTime, so
 * the same timer that drives ticks decides whether Exit fires one last tick. No entry point acts
 * while the owner is a backup unit unless the parent buff forces the effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetProto;

namespace PridaTec
{
    class DiFangQuanTiShouDaoShangHaiBuffElement : BuffElement
    {
        public SKILL_TYPE mDamageType;
        private float mDistance;
        private float mAttackPowerModifyXiShu;
        private float mMagicPowerModifyXiShu;
        private float mHPModifyXiShou;
        private float mCurDamage;
        private float mHPModifyBase;
        private float mCurHPModify;
        float mIntervalTime;
        float mCurrentTime;
        float HPAddRatio = 1;
        float mHPAddRetio = 1;
        float mAddHPRatio;
        float mHurtRatio1;
        float mHurtRatio2;
        double mSrcAttackPower;
        double mSrcMagicPower;
        double mSrcMagicPenetrate;
        double mSrcPhyPenetrate;
        double mSrcMaxHP;


        public DiFangQuanTiShouDaoShangHaiBuffElement(Buff parent, Buff_Enum buffType, float attackPowerModifyXiShu, float magicPowerModifyXiShu, float hpModifyXiShou, SKILL_TYPE damageType, float distance, float intervalTime)
            : base(parent, buffType, 0)
        {
            mDamageType = damageType;
            mDistance = distance;
            mIntervalTime = intervalTime;
            mAttackPowerModifyXiShu = attackPowerModifyXiShu;
            mMagicPowerModifyXiShu = magicPowerModifyXiShu;
            mHPModifyXiShou = hpModifyXiShou;
        }

        public override BuffElement Clone()
        {
            DiFangQuanTiShouDaoShangHaiBuffElement temp = new DiFangQuanTiShouDaoShangHaiBuffElement(null, mBuffType, mAttackPowerModifyXiShu, mMagicPowerModifyXiShu, mHPModifyXiShou, mDamageType, mDistance, mIntervalTime);
            return temp;
        }

        /// <summary>
        /// This must run before any tick, because ModifyHPBySkillType reads only the values cached
        /// here. Later changes to the source unit's stats have no effect until SetLevel runs again.
        /// </summary>
        public override void SetLevel(int level)
        {
            mLevel = level;
            // Stored as the part above 1. For example, a ratio of 1.2 is kept as 0.2 and added
            // into both mAddHPRatio and mHurtRatio1.
            mHPAddRetio = mParent.CalculateHPAddRatio() - 1;
            mSrcAttackPower = mParent.mSrcUnit.GetAttackPower();//(1+技能增幅)*（武功*全局加成-目标防御力-防御穿透）
            mSrcMagicPower = mParent.mSrcUnit.GetMagicPower();
            mSrcMagicPenetrate = mParent.mSrcUnit.GetMagicPenetrate();
            mSrcPhyPenetrate = mParent.mSrcUnit.GetDefensePenetrate();
            mSrcMaxHP = mParent.mSrcUnit.Attribute.mMaxHp;


            float tSkillDamageRatio = 0, tSkillDamageRatioSource = 0;
            if (mParent.mSkillIndex != EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE)
            {
                tSkillDamageRatio = mParent.mSrcUnit.GetSkillDamageRatio(mParent.mSkillIndex);
                tSkillDamageRatioSource = mParent.mUnit.GetSkillDamageRatioSource(mParent.mSkillIndex, mParent.mSrcUnit);
            }

            // Example: bonus 0.2, cure increase 0.1, no skill ratios and a target be-cure ratio of
            // 0.5 give (1 + 0.2 + 0.1) * 1.5 = 1.95.
            mAddHPRatio = (1 + mHPAddRetio + mParent.mSrcUnit.GetCureIncRatio() + tSkillDamageRatio + tSkillDamageRatioSource) * (1 + mParent.mUnit.GetBeCureIncRatio());//增加血量的比率

            float tIncHurtRatio = 0;
            // Only the physical and magic types add a type-specific bonus. Any other type leaves
            // it at 0.
            switch (mDamageType)
            {
                case SKILL_TYPE.PHY_SKILL:
                    tIncHurtRatio = mParent.mSrcUnit.GetPhyDamageIncRatio();
                    break;
                case SKILL_TYPE.MAG_SKILL:
                    tIncHurtRatio = mParent.mSrcUnit.GetMagicDamageIncRatio();
                    break;
            }
            mHurtRatio1 = (1 + mHPAddRetio + mParent.mSrcUnit.GetDamageInc() + tSkillDamageRatio + tSkillDamageRatioSource + tIncHurtRatio);
            // This is the reduction against the source unit. ModifyHPBySkillType later subtracts
            // each target's per-type reduction ratio from it.
            mHurtRatio2 = (1 - mParent.mUnit.GetBeDamageDec(true, mParent.mSrcUnit));
        }

        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            return 0;
        }

        /// <summary>
        /// Builds one hit in three steps: a raw amount from attack and magic power after this
        /// target's defense, then the cached multipliers, then the parent's stack count.
        /// </summary>
        private void ModifyHPBySkillType(Unit target)
        {
            if (target == null)
            {
                return;
            }
            double tAttacker = mSrcAttackPower;//(1+技能增幅)*（武功*全局加成-目标防御力-防御穿透）
            double tMagicAttacker = mSrcMagicPower;
            double tDecRatio = 0;
            switch (mDamageType)
            {
                case SKILL_TYPE.PHY_SKILL:
                    // Physical hits subtract defense minus penetration, floored at 0, as a flat
                    // amount. For example, attack 100, defense 30 and penetration 10 give 80.
                    tAttacker = mSrcAttackPower - System.Math.Max(0, target.GetDefense() - mSrcPhyPenetrate);
                    tMagicAttacker = mSrcMagicPower - System.Math.Max(0, target.GetDefense() - mSrcPhyPenetrate);
                    tDecRatio = target.GetPhyDamageDecRatio();
                    break;
                case SKILL_TYPE.MAG_SKILL:
                    // Magic hits use p*p / (p + max(2*(mdef - pen), -0.33*p)). With p 100, mdef 60
                    // and pen 10 this is 10000/200 = 50. When penetration is far above defense,
                    // the floor gives 10000/67, about 149, because the denominator never drops
                    // below 0.67p.
                    tAttacker = mSrcAttackPower == 0 ? 0 : (mSrcAttackPower * mSrcAttackPower / (mSrcAttackPower + System.Math.Max(2 * (target.GetMagicDefense() - mSrcMagicPenetrate), -0.33 * mSrcAttackPower)));
                    tMagicAttacker = mSrcMagicPower == 0 ? 0 : (mSrcMagicPower * mSrcMagicPower / (mSrcMagicPower + System.Math.Max(2 * (target.GetMagicDefense() - mSrcMagicPenetrate), -0.33 * mSrcMagicPower)));
                    tDecRatio = target.GetMagicDamageDecRatio();
                    break;
            }

            // The value is cast to int before the multipliers are applied, so any fraction of the
            // raw amount is dropped here.
            mCurHPModify = (int)(tAttacker * mAttackPowerModifyXiShu + tMagicAttacker * mMagicPowerModifyXiShu + mSrcMaxHP * mHPModifyXiShou + mHPModifyBase);//计算伤害多少:伤害值 = 武功 * 伤害因子 + 武力 * 武力因子 + 防御属性 * 防御因子 + 基础值

            // The per-target reduction ratio is subtracted from the owner's reduction term.
            double tDamageValue = mHurtRatio1 * (mHurtRatio2 - tDecRatio);
            // PHY_SKILL has no body and falls into the MAG/POJI case, so all three deal damage.
            // HEAL_SKILL heals. Any other type computes the amount but applies nothing.
            switch (mDamageType)
            {
                case SKILL_TYPE.PHY_SKILL:

                case SKILL_TYPE.MAG_SKILL:
                case SKILL_TYPE.POJI_SKILL:
                    // Example: mHurtRatio1 1.2, mHurtRatio2 0.9, target ratio 0.1, raw 80 and
                    // stack 2 give 80 * 1.2 * 0.8 * 2 = 153.6, which is sent as 153.
                    target.Hurt((int)(mCurHPModify * tDamageValue * mParent.mCurrentStack), mParent.mSrcUnit, mParent.mSkillIndex, WAVEHPTYPE.NORMALHIT_MAIN, "", true);
                    break;
                case SKILL_TYPE.HEAL_SKILL:
                    target.AddHp((int)(mCurHPModify * mAddHPRatio * mParent.mCurrentStack), mParent.mSrcUnit, mParent.mSkillIndex);
                    break;
            }
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            // The state is set to running before this check, so Exit's guard and state change
            // still happen for a backup owner.
            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
            {
                return true;
            }
            // A zero interval means a single application here. Update and Exit act only for a
            // positive interval.
            if (mIntervalTime == 0)
            {
                List<Unit> target = Singleton<UnitManager>.GetSingleton().GetAroundByOtherTeamType(mParent.mUnit, mParent.mSrcUnit.mTeam, mDistance, true);//获取范围内的单位
                for (int i = 0; i < target.Count; i++)
                {
                    if (mParent.mUnit != target[i])
                    {
                        ModifyHPBySkillType(target[i]);
                    }
                }
            }
            return true;
        }

        public override void Update(float deltaTime)
        {
            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
            {
                return;
            }
            switch (mCurState)
            {
                case BuffElementState.RUNING:
                    if (mIntervalTime > 0)
                    {
                        // The check runs before deltaTime is added, so at most one tick fires per
                        // call. Example with interval 1 and delta 0.4: the totals go 0.4, 0.8,
                        // 1.2, and the fourth call sees 1.2, ticks, drops to 0.2, then adds 0.4.
                        if (mCurrentTime > mIntervalTime)
                        {
                            mCurrentTime -= mIntervalTime;
                            List<Unit> target = Singleton<UnitManager>.GetSingleton().GetAroundByOtherTeamType(mParent.mUnit, mParent.mSrcUnit.mTeam, mDistance, true);//获取范围内的单位
                            for (int i = 0; i < target.Count; i++)
                            {
                                if (mParent.mUnit != target[i])
                                {
                                    ModifyHPBySkillType(target[i]);
                                }
                            }
                        }

                        mCurrentTime += deltaTime;
                    }
                    break;
            }
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT)
            {
                return;
            }
            mCurState = BuffElementState.EXIT;

            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
            {
                return;
            }

            // Fires one last tick when the time since the previous tick already exceeds the
            // interval but Update had not consumed it yet.
            if (mIntervalTime > 0)
            {
                if (mCurrentTime > mIntervalTime)
                {
                    List<Unit> target = Singleton<UnitManager>.GetSingleton().GetAroundByOtherTeamType(mParent.mUnit, mParent.mSrcUnit.mTeam, mDistance, true);//获取范围内的单位
                    for (int i = 0; i < target.Count; i++)
                    {
                        if (mParent.mUnit != target[i])
                        {
                            ModifyHPBySkillType(target[i]);
                        }
                    }
                }
            }
        }
    }
}
