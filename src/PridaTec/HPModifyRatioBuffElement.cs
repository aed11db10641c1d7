/*
 * Heals or damages the buffed unit by a fraction of its current HP, times the parent buff's stack
 * count. The change happens once in Enter when the interval is zero, or periodically from Update
 * when the interval is positive, with a final pending tick on Exit. All work is skipped while
 * mForceEffectInBaukup is 0 and the unit's mIsBackUp is set.
 */
using System;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    // buff元素： 生命修改百分比(当BUFF类型是规则BUFF时).
    class HPModifyRatioBuffElement : BuffElement
    {
        public float mHPModifyRatioBase;

        float mCurHPModifyRatio;
        float mIntervalTime;                // 间隔时间
        float mCurrentTime;                 // 当前时间

        public HPModifyRatioBuffElement(Buff parent, NetProto.Buff_Enum buffType, float hPModifyRatioBase, float intervalTime)
            : base(parent, buffType, hPModifyRatioBase)
        {
            mHPModifyRatioBase = hPModifyRatioBase;
            mCurHPModifyRatio = mHPModifyRatioBase;
            mIntervalTime = intervalTime;
        }


        public override void SetLevel(int level)
        {
            mLevel = level;
            // Resets the working ratio to the configured base. Nothing else in this class changes
            // the working ratio.
            mCurHPModifyRatio = mHPModifyRatioBase;
        }

        public override BuffElement Clone()
        {
            return new HPModifyRatioBuffElement(null, mBuffType, mHPModifyRatioBase, mIntervalTime);
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                return true;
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
                        // The check runs before this frame's time is added. With an interval of
                        // 1.0 and 0.6-second frames, the timer reaches 1.2 on the second frame,
                        // and the tick fires on the third frame.
                        if (mCurrentTime > mIntervalTime)
                        {
                            mCurrentTime -= mIntervalTime;
                            HPModify();
                        }
                        mCurrentTime += deltaTime;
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
            // The product is truncated to an int before its sign is tested. For example, current
            // HP 500, ratio -0.1 and 1 stack give -50, which is dealt as 50 damage. Because the
            // amount is based on current HP, each damaging tick makes the next tick smaller.
            int data = (int)(mParent.mUnit.Attribute.mCurHp * mCurHPModifyRatio * mParent.mCurrentStack);
            if (0 < mCurHPModifyRatio)
                mParent.mUnit.AddHp(data, mParent.mSrcUnit, mParent.mSkillIndex, null, true);
            else if(mCurHPModifyRatio < 0)
                mParent.mUnit.Hurt(-data, mParent.mSrcUnit, mParent.mSkillIndex, WAVEHPTYPE.NORMALHIT_MAIN, "", true);
        }

        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            return 0;
        }
    }

}
