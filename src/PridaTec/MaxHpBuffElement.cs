/*
 * Raises or lowers the buffed unit's maximum HP by a flat amount computed in SetLevel from
 * source-unit stats, and moves current HP along with it. Enter adds the amount times the stack
 * count to max HP, then heals by that amount or, when it is negative, hurts by it without dropping
 * current HP below 1. Exit reverses both changes. ReStart undoes the last change directly on the
 * attributes before calling Enter.
 */
using System;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    // buff元素：最大生命（当BUFF类型是规则BUFF时）
    class MaxHpBuffElement : BuffElement
    {
        public float mMaxHpBase;
        float mAttackPowerModifyXiShu;      //与主将的攻击力系数
        float mMagicPowerModifyXiShu;       //与主将的法术修改量系数
        float mHPModifyXiShou;              //与主将生命的系数
        float mCurMaxHp;
        int realModifyHp;
        /// <summary>
        /// Current HP actually removed by a negative change, after the clamp in Enter.
        /// </summary>
        int realModifyCurHp;

        public MaxHpBuffElement(Buff parent, NetProto.Buff_Enum buffType, float attackPowerModifyXiShu, float magicPowerModifyXiShu,
            float hpModifyXiShou, float maxHpBase) : base(parent, buffType, maxHpBase)
        {
            mMaxHpBase = maxHpBase;
            mAttackPowerModifyXiShu = attackPowerModifyXiShu;      
            mMagicPowerModifyXiShu = magicPowerModifyXiShu;
            mHPModifyXiShou = hpModifyXiShou;
        }

        public override void SetLevel(int level)
        {
            mLevel = level;
            // The int cast truncates the sum. For example, attack 250 at 0.5, max HP 2000 at 0.01
            // and base 30 give 125 + 20 + 30 = 175.
            mCurMaxHp = (int)(mParent.mSrcUnit.GetAttackPower() * mAttackPowerModifyXiShu + mParent.mSrcUnit.GetMagicPower() * mMagicPowerModifyXiShu + mParent.mSrcUnit.Attribute.mMaxHp * mHPModifyXiShou + mMaxHpBase);
        }

        public override BuffElement Clone()
        {
            return new MaxHpBuffElement(null, mBuffType, mAttackPowerModifyXiShu, mMagicPowerModifyXiShu, mHPModifyXiShou, mMaxHpBase);
        }

        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            return 0;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            realModifyHp = (int)mCurMaxHp * mParent.mCurrentStack;
            mParent.mUnit.Attribute.mMaxHp += realModifyHp;
            // Max HP never drops below 1, even for a large negative change.
            if (mParent.mUnit.Attribute.mMaxHp <= 0)
                mParent.mUnit.Attribute.mMaxHp = 1;
            if (realModifyHp >= 0)
                mParent.mUnit.AddHp(realModifyHp, mParent.mSrcUnit, mParent.mSkillIndex, "", false);
            else
            {
                int hp = Mathf.Abs(realModifyHp);
                // A loss at or above current HP is cut to current HP minus 1. For example, at 100
                // HP a change of -150 removes 99.
                if (hp >= mParent.mUnit.Attribute.mCurHp) hp = mParent.mUnit.Attribute.mCurHp - 1;
                realModifyCurHp = hp;
                mParent.mUnit.Hurt(hp, mParent.mSrcUnit, mParent.mSkillIndex, WAVEHPTYPE.NORMALHIT_MAIN, "", false);
            }
            return true;
        }

        public override bool ReStart(int level)
        {
            // Adjusts the raw attributes without calling Hurt or AddHp. The level argument is not
            // read, so Enter reuses the amount from the last SetLevel.
            mParent.mUnit.Attribute.mMaxHp -= realModifyHp;
            if (realModifyHp >= 0)
                mParent.mUnit.Attribute.mCurHp -= Mathf.Min(realModifyHp, mParent.mUnit.Attribute.mCurHp - 1);
            else
                mParent.mUnit.Attribute.mCurHp += realModifyCurHp;
            return Enter();
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT)
                return;
            mCurState = BuffElementState.EXIT;
            mParent.mUnit.Attribute.mMaxHp -= realModifyHp;
            if (mParent.mUnit.Attribute.mMaxHp <= 0)
                mParent.mUnit.Attribute.mMaxHp = 1;
            if (realModifyHp >= 0)
            {
                // The HP taken back is capped at current HP minus 1, and the capped value replaces
                // realModifyHp.
                if (realModifyHp >= mParent.mUnit.Attribute.mCurHp) realModifyHp = mParent.mUnit.Attribute.mCurHp - 1;
                mParent.mUnit.Hurt(realModifyHp, mParent.mSrcUnit, mParent.mSkillIndex, WAVEHPTYPE.NORMALHIT_MAIN, "", false);
            }

            else
            {
                int hp = Mathf.Abs(realModifyHp);
                mParent.mUnit.AddHp(hp, mParent.mSrcUnit, mParent.mSkillIndex, "", false);
            }
        }


    }
}
