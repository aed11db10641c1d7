/*
 * Heals or damages the buffed unit by a fraction of its own maximum HP, times the parent buff's
 * stack count. A zero interval applies the change once in Enter. A positive interval makes Update
 * tick as time accumulates, and Exit fires one last tick if more than an interval is pending.
 * Nothing happens while mForceEffectInBaukup is 0 and the unit's mIsBackUp is set.
 */
using System;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    // buff元素：生命修改百分比(当BUFF类型是规则BUFF时);注：按最大生命比例给BUFF
    class HPModifyByMaxHpRatioBuffElement : BuffElement
    {
        public float mHPModifyByMaxHpRatioBase;
        float mIntervalTime;
        float mCurrentTime;

        public HPModifyByMaxHpRatioBuffElement(Buff parent, NetProto.Buff_Enum buffType, float hPModifyByMaxHpRatioBase, float intervalTime)
            : base(parent, buffType, hPModifyByMaxHpRatioBase)
        {
            mHPModifyByMaxHpRatioBase = hPModifyByMaxHpRatioBase;
            mIntervalTime = intervalTime;
        }

        public override void SetLevel(int level)
        {
            mLevel = level;
        }

        public override BuffElement Clone()
        {
            return new HPModifyByMaxHpRatioBuffElement(null, mBuffType, mHPModifyByMaxHpRatioBase, mIntervalTime);
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                return true;
            // A negative interval never applies, because Update and Exit only tick when the
            // interval is positive.
            if (mIntervalTime == 0)
                HPModify();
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
                        mCurrentTime += deltaTime;
                        if (mCurrentTime > mIntervalTime)
                        {
                            // Subtracting the interval keeps the overshoot. With an interval of
                            // 1.0 and 0.6-second frames, ticks land at 1.2 and 2.4 seconds, and at
                            // most one tick happens per frame.
                            mCurrentTime -= mIntervalTime;
                            HPModify();
                        }
                    }
                    break;
            }
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT)
                return;
            mCurState = BuffElementState.EXIT;
            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                return;
            if (mIntervalTime > 0 && mCurrentTime > mIntervalTime)
            {
                mCurrentTime = 0;
                HPModify();
            }
        }

        void HPModify()
        {
            float data = mParent.mUnit.Attribute.mMaxHp * mHPModifyByMaxHpRatioBase * mParent.mCurrentStack;
            // Heals are raised by the unit's received-healing ratio. For example, max HP 1000,
            // base 0.05 and 2 stacks give 100, and a 0.2 ratio turns that into a heal of 120. A
            // negative base deals the negated amount as damage, and a zero base does nothing.
            if (mHPModifyByMaxHpRatioBase > 0)
                mParent.mUnit.AddHp((int)(data * (1.0f + mParent.mUnit.GetBeCureIncRatio())), mParent.mSrcUnit, mParent.mSkillIndex, null, true);
            else if (mHPModifyByMaxHpRatioBase < 0)
                mParent.mUnit.Hurt((int)(-data), mParent.mSrcUnit, mParent.mSkillIndex, WAVEHPTYPE.NORMALHIT_MAIN, "", true);
        }

        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            return 0;
        }
    }
}
