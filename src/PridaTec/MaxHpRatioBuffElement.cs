/*
 * Changes the buffed unit's maximum HP by a ratio of its current maximum times the stack count,
 * and heals or hurts current HP by the same amount. When IsMianYiMaxHpRatio is nonzero, Enter
 * applies nothing and marks the element as unapplied, and Exit then returns at once. Exit reverses
 * an applied change. ReStart strips the previous change from the attributes and reapplies it using
 * the max HP that remains.
 */
using System;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    class MaxHpRatioBuffElement : BuffElement
    {
        public float mMaxHpRatioBase;
        float mCurMaxHpRatio;
        int mAddMaxHp;
        int realModifyHp;
        /// <summary>
        /// Signed change to current HP made by Enter: the full amount for a gain, or minus the
        /// clamped amount for a loss.
        /// </summary>
        int mAppliedCurHp;
        bool mSuccess = false;

        public MaxHpRatioBuffElement(Buff parent, NetProto.Buff_Enum buffType, float maxHpRatioBase):base(parent,buffType,maxHpRatioBase)
        {
            mMaxHpRatioBase = maxHpRatioBase;
            mCurMaxHpRatio = mMaxHpRatioBase;
        }

        public override void SetLevel(int level)
        {
            mLevel = level;
        }

        public override BuffElement Clone()
        {
            return new MaxHpRatioBuffElement(null, mBuffType, mMaxHpRatioBase);
        }

        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            return 0;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            if (mParent.mUnit.IsMianYiMaxHpRatio != 0)
            {
                mAppliedCurHp = 0;
                mSuccess = false;
                return true;
            }
            mSuccess = true;
            // Uses max HP as it is at this moment, which excludes any earlier change because
            // ReStart subtracts it first. For example, ratio 0.1 on 2000 max HP with 2 stacks adds
            // 400.
            mAddMaxHp = (int)(mCurMaxHpRatio * mParent.mUnit.Attribute.mMaxHp);
            realModifyHp = mAddMaxHp * mParent.mCurrentStack;
            mParent.mUnit.Attribute.mMaxHp += realModifyHp;
            if (mParent.mUnit.Attribute.mMaxHp <= 0)
                mParent.mUnit.Attribute.mMaxHp = 1;
            mAppliedCurHp = realModifyHp;
            if (realModifyHp >= 0)
                mParent.mUnit.AddHp(realModifyHp, mParent.mSrcUnit, mParent.mSkillIndex, "", false);
            else
            {
                int hp = Mathf.Abs(realModifyHp);
                // The loss is capped so current HP stays at least 1.
                if (hp >= mParent.mUnit.Attribute.mCurHp) hp = mParent.mUnit.Attribute.mCurHp - 1;
                mAppliedCurHp = -hp;
                mParent.mUnit.Hurt(hp, mParent.mSrcUnit, mParent.mSkillIndex, WAVEHPTYPE.NORMALHIT_MAIN, "", false);
            }
            return true;
        }
        public override void Exit()
        {
            // An unapplied element returns here without reaching the EXIT state, so nothing is
            // undone.
            if (mCurState >= BuffElementState.EXIT || !mSuccess)
                return;
            mCurState = BuffElementState.EXIT;
            mParent.mUnit.Attribute.mMaxHp -= realModifyHp;
            if (mParent.mUnit.Attribute.mMaxHp <= 0)
                mParent.mUnit.Attribute.mMaxHp = 1;
            if (realModifyHp >= 0)
            {
                if (realModifyHp >= mParent.mUnit.Attribute.mCurHp) realModifyHp = mParent.mUnit.Attribute.mCurHp - 1;
                mParent.mUnit.Hurt(realModifyHp, mParent.mSrcUnit, mParent.mSkillIndex, WAVEHPTYPE.NORMALHIT_MAIN, "", false);
            }

            else
            {
                int hp = Mathf.Abs(realModifyHp);
                mParent.mUnit.AddHp(hp, mParent.mSrcUnit, mParent.mSkillIndex, "", false);
            }
        }

        public override bool ReStart(int level)
        {
            mParent.mUnit.Attribute.mMaxHp -= realModifyHp;
            // Takes back the current-HP change, but never more than current HP minus 1. A negative
            // mAppliedCurHp gives HP back instead.
            mParent.mUnit.Attribute.mCurHp -= Mathf.Min(mAppliedCurHp, mParent.mUnit.Attribute.mCurHp - 1);
            return Enter();
        }
    }
}
