/*
 * Damages or heals the buffed unit using source-unit stats snapshotted in SetLevel: attack and
 * magic power, both penetrations and max HP. It also uses damage and heal multipliers built from
 * both units. ModifyHPBySkillType reduces the powers by the target's defences for physical and
 * magic types, sums the weighted terms, and then calls Hurt for damage types or AddHp for
 * HEAL_SKILL. It runs once in Enter when the interval is zero. Otherwise it runs once per elapsed
 * interval in Update, plus once more in Exit.
 */
using System;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    // buff元素：生命修改（当BUFF类型是规则BUFF.）
    class HPModifyBuffElement : BuffElement
    {
        float mHPAddRetio = 1.0f;
        float mAttackPowerModifyXiShu;      //攻击力系数
        float mMagicPowerModifyXiShu;       //法术修改量系数
        float mHPModifyXiShou;              //最大生命系数
        float mHPModifyBase;                //生命修改量基础值
        float mCurHPModify;
        SKILL_TYPE mDamageTypeFromCfg;
        float mIntervalTime;                //间隔时间
        float mCurrentTime;                 // 当前时间
        float mAddHPRatio;
        float mHurtRatio1;
        float mHurtRatio2;

        double mSrcAttackPower;
        double mSrcMagicPower;
        double mSrcMagicPenetrate;
        double mSrcPhyPenetrate;
        double mSrcMaxHP;


        public HPModifyBuffElement(Buff parent, NetProto.Buff_Enum buffType, float attackPowerModifyXiShu, float magicPowerModifyXiShu,
            float hpModifyXiShou, float hPModifyBase, SKILL_TYPE damageTypeFromCfg, float intervalTime):base(parent,buffType,hPModifyBase)
        {
            mAttackPowerModifyXiShu = attackPowerModifyXiShu;
            mMagicPowerModifyXiShu = magicPowerModifyXiShu;
            mHPModifyXiShou = hpModifyXiShou;
            mHPModifyBase = hPModifyBase;
            mDamageTypeFromCfg = damageTypeFromCfg;
            mIntervalTime = intervalTime;
        }

        /// <summary>
        /// True only during ReStart. While it is set, Exit keeps mCurrentTime, so the interval
        /// timer carries over the re-apply.
        /// </summary>
        bool mRestartTimeContinue;

        void ModifyHPBySkillType()
        {
            double AttackPower = mSrcAttackPower;
            double MagicPower = mSrcMagicPower;
            double DecRatio = 0.0f;

            switch (mDamageTypeFromCfg)
            {
                case SKILL_TYPE.PHY_SKILL:
                    // Both powers lose the target's defence minus the source's penetration,
                    // floored at zero. For example, attack 300, defence 120 and penetration 20
                    // leave 200.
                    AttackPower = AttackPower - Math.Max(0, mParent.mUnit.GetDefense() - mSrcPhyPenetrate);
                    MagicPower = MagicPower - Math.Max(0, mParent.mUnit.GetDefense() - mSrcPhyPenetrate);
                    DecRatio = mParent.mUnit.GetPhyDamageDecRatio();
                    break;
                case SKILL_TYPE.MAG_SKILL:
                    // Each power P becomes P*P/(P + max(2*(magic defence - penetration),
                    // -0.33*P)), so the divisor is at least 0.67*P. For example, P 300, defence
                    // 150 and penetration 0 give 90000/600 = 150. A zero power skips the division.
                    AttackPower = AttackPower == 0 ? 0 : AttackPower * AttackPower / (AttackPower + Math.Max(2.0 * (mParent.mUnit.GetMagicDefense() - mSrcMagicPenetrate), -0.33 * AttackPower));
                    MagicPower = MagicPower == 0 ? 0 : MagicPower * MagicPower / (MagicPower + Math.Max(2.0 * (mParent.mUnit.GetMagicDefense() - mSrcMagicPenetrate), -0.33 * MagicPower));
                    DecRatio = mParent.mUnit.GetMagicDamageDecRatio();
                    break;
            }

            // Weighted powers plus weighted source max HP plus the flat base, truncated to an int.
            // For skill types other than physical and magic, the powers enter unreduced.
            mCurHPModify = (int)(AttackPower * mAttackPowerModifyXiShu + MagicPower * mMagicPowerModifyXiShu + mSrcMaxHP * mHPModifyXiShou + mHPModifyBase);
            // Source bonuses times the target's remaining damage share minus DecRatio, for example
            // 1.2 * (0.9 - 0.1) = 0.96. DecRatio stays 0 unless the type is physical or magic.
            double deltaDamageRatio = mHurtRatio1 * (mHurtRatio2 - DecRatio);
            
            switch (mDamageTypeFromCfg)
            {
                case SKILL_TYPE.PHY_SKILL:
                case SKILL_TYPE.MAG_SKILL:
                case SKILL_TYPE.POJI_SKILL:
                    // Hurt receives the negated product of amount, multiplier and stack count.
                    // Skill types not listed in this switch change no HP.
                    mParent.mUnit.Hurt((int)(-mCurHPModify * deltaDamageRatio * mParent.mCurrentStack), mParent.mSrcUnit, mParent.mSkillIndex, WAVEHPTYPE.NORMALHIT_MAIN, "", true);
                    break;
                case SKILL_TYPE.HEAL_SKILL:
                    mParent.mUnit.AddHp((int)(mCurHPModify * mAddHPRatio * mParent.mCurrentStack), mParent.mSrcUnit, mParent.mSkillIndex, null, true);
                    break;
            }
        }

        public override void SetLevel(int level)
        {
            mLevel = level;
            // ModifyHPBySkillType reads only the values cached here, so SetLevel must run before
            // the first Enter, with mParent and its mSrcUnit set. mHPAddRetio is stored as
            // CalculateHPAddRatio minus 1 and is added onto 1.0 in both multipliers.
            mHPAddRetio = mParent.CalculateHPAddRatio() - 1;
            mSrcAttackPower = mParent.mSrcUnit.GetAttackPower();
            mSrcMagicPower = mParent.mSrcUnit.GetMagicPower();
            mSrcMagicPenetrate = mParent.mSrcUnit.GetMagicPenetrate();
            mSrcPhyPenetrate = mParent.mSrcUnit.GetDefensePenetrate();
            mSrcMaxHP = mParent.mSrcUnit.Attribute.mMaxHp;
            float SkillDamageRatio = 0; // 触发技能伤害加成
            float SkillSourceDamageRatio = 0; //技能伤害减免
            // Both skill bonuses stay zero when the buff's skill index is SKILL_INDEX_BASE.
            if (mParent.mSkillIndex != SKILL_INDEX.SKILL_INDEX_BASE)
            {
                SkillDamageRatio = mParent.mSrcUnit.GetSkillDamageRatio(mParent.mSkillIndex);
                SkillSourceDamageRatio = mParent.mUnit.GetSkillDamageRatioSource(mParent.mSkillIndex, mParent.mSrcUnit);
            }
            // Heal multiplier: source bonuses added onto 1.0, times the target's received-healing
            // factor. For example, (1 + 0.1 + 0.2) * (1 + 0.5) = 1.95 when the other terms are
            // zero.
            mAddHPRatio = (1.0f + mHPAddRetio + mParent.mSrcUnit.GetCureIncRatio() + SkillDamageRatio + SkillSourceDamageRatio) * (1.0f + mParent.mUnit.GetBeCureIncRatio());
            float addDamageRatio = 0;   //各自阵营加成
            switch (mDamageTypeFromCfg)
            {
                case SKILL_TYPE.PHY_SKILL:
                    addDamageRatio = mParent.mSrcUnit.GetPhyDamageIncRatio();
                    break;
                case SKILL_TYPE.MAG_SKILL:
                    addDamageRatio = mParent.mSrcUnit.GetMagicDamageIncRatio();
                    break;
            }
            mHurtRatio1 = 1.0f + mHPAddRetio + mParent.mSrcUnit.GetDamageInc() + SkillDamageRatio + SkillSourceDamageRatio + addDamageRatio;
            mHurtRatio2 = 1.0f - mParent.mUnit.GetBeDamageDec(true, mParent.mSrcUnit);
        }

        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            return 0;
        }

        public override BuffElement Clone()
        {
            return new HPModifyBuffElement(null, mBuffType, mAttackPowerModifyXiShu, mMagicPowerModifyXiShu, mHPModifyXiShou, mHPModifyBase, mDamageTypeFromCfg, mIntervalTime);
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                return true;
            if (mIntervalTime == 0)
                ModifyHPBySkillType();
            return true;
        }

        public override void Update(float deltaTime)
        {
            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                return;
            switch (mCurState)
            {
                case BuffElementState.RUNING:
                    if (mIntervalTime > 0)
                    {
                        if (mCurrentTime > mIntervalTime)
                        {
                            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                                return;
                            mCurrentTime -= mIntervalTime;
                            ModifyHPBySkillType();
                        }
                        // Time is added after the check, so a tick fires on the frame after more
                        // than one interval has accumulated.
                        mCurrentTime += deltaTime;
                    }
                    break;
            }
        }

        public override bool ReStart(int level)
        {
            mRestartTimeContinue = true;
            Exit();
            SetLevel(level);
            bool ret = Enter();
            mRestartTimeContinue = false;
            return ret;
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT)
                return;
            mCurState = BuffElementState.EXIT;
            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                return;
            // The closing tick needs a positive interval, an active unit and more than one
            // interval of unspent time.
            if (mIntervalTime > 0 && mParent.mUnit.GetActive() && mCurrentTime > mIntervalTime)
            {
                mCurrentTime -= mIntervalTime;
                ModifyHPBySkillType();
            }
            if (!mRestartTimeContinue)
                mCurrentTime = 0;
        }
    }
}
