/*
 * Alters other buffs on the holder unit that share a given resource ID: their duration, their
 * stack limit, or their current stack count. It either adds a value or scales by a relative
 * factor, and both grow with the parent's stack count. A zero interval applies the change once in
 * Enter. A positive interval applies it in Update whenever the running total passes the interval,
 * and Exit applies one last pending change. When mBuffSrc equals 1, nothing happens unless the
 * parent buff's source unit is also its holder.
 */
using NetProto;
using UnityEngine;

namespace PridaTec
{
    internal class BuffAttModifyBuffElement : BuffElement
    {
        private int mBuffID;
        private int mParamType;
        private int mValueType;
        private float mValue;

        /// <summary>
        /// Compared exactly against 1.0f. Any other value turns off the same-source filter.
        /// </summary>
        float mBuffSrc;

        private float mIntervalTime;
        private float mCurrentTime;

        public BuffAttModifyBuffElement(Buff parent, Buff_Enum buffType, int buffID, int paramType, int valueType, float value,
            float buffSrc, float intervalTime)
            : base(parent, buffType, value)
        {
            mBuffID = buffID;
            mParamType = paramType;
            mValueType = valueType;
            mValue = value;
            mBuffSrc = buffSrc;
            mIntervalTime = intervalTime;
        }

        public override object getDescribeValue(int level, int index = 0,WuJiangInfo wuJiangInfo = null)
        {
            return 0;
        }

        public override BuffElement Clone()
        {
            return new BuffAttModifyBuffElement(null, mBuffType, mBuffID, mParamType, mValueType, mValue, mBuffSrc, mIntervalTime);
        }
        
        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;

            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                return true;

            if (mIntervalTime == 0)
            {
                // This is the same-source filter. A buff cast on the holder by another unit leaves
                // every matching buff untouched.
                if (1.0f == mBuffSrc && mParent.mSrcUnit != mParent.mUnit)
                    return true;

                var ul_buffs = mParent.mUnit.GetBuffByResID(mBuffID);

                foreach (var var_ul_buff in ul_buffs)
                {
                    BuffAttModify(var_ul_buff);
                }
                
            }
            
            return true;
        }

        /// <summary>
        /// The parameter type picks the field and the value type picks add or relative scaling. Any
        /// parameter or value type not listed leaves the target buff unchanged.
        /// </summary>
        private void BuffAttModify(Buff buff)
        {
            switch ((E_BUFFATTMODIFY_PARAMTYPE)mParamType)
            {
                case E_BUFFATTMODIFY_PARAMTYPE.E_BUFFATTMODIFY_DURATION:

                    switch ((E_BUFFATTMODIFY_VALUETYPE)mValueType)
                    {
                        case E_BUFFATTMODIFY_VALUETYPE.E_BUFFATTMODIFY_ADD:
                            {
                                // Example: value 2 with 3 parent stacks adds 6 to the duration.
                                buff.mDurationTime += mValue * mParent.mCurrentStack;
                                break;
                            }
                        case E_BUFFATTMODIFY_VALUETYPE.E_BUFFATTMODIFY_MULTIPLE_R:
                            {
                                // Relative growth, duration × (1 + value × stacks). A duration of
                                // 10 with value 0.1 and 2 stacks becomes 12.
                                buff.mDurationTime = buff.mDurationTime +
                                    buff.mDurationTime * mValue * mParent.mCurrentStack;
                                break;
                            }
                    }

                    break;
                case E_BUFFATTMODIFY_PARAMTYPE.E_BUFFATTMODIFY_STACKLIMIT:

                    switch ((E_BUFFATTMODIFY_VALUETYPE)mValueType)
                    {
                        case E_BUFFATTMODIFY_VALUETYPE.E_BUFFATTMODIFY_ADD:
                            {
                                // The cast truncates toward zero. Value 0.5 with 3 stacks gives
                                // 1.5, which adds 1.
                                buff.mStackLimit += (int)(mValue * mParent.mCurrentStack);
                                break;
                            }
                        case E_BUFFATTMODIFY_VALUETYPE.E_BUFFATTMODIFY_MULTIPLE_R:
                            {
                                // Adding 0.5 before the cast rounds positive results to the
                                // nearest whole number. A limit of 5 with value 0.3 and 1 stack
                                // gives 5 + 1.5 + 0.5 = 7.
                                buff.mStackLimit = (int)
                                    (buff.mStackLimit + buff.mStackLimit * mValue * mParent.mCurrentStack + 0.5);

                                break;
                            }
                    }

                    break;
                    

                case E_BUFFATTMODIFY_PARAMTYPE.E_BUFFATTMODIFY_VALUE:
                    switch ((E_BUFFATTMODIFY_VALUETYPE)mValueType)
                    {
                        case E_BUFFATTMODIFY_VALUETYPE.E_BUFFATTMODIFY_ADD:
                            {
                                // Adds the truncated product to the target's stack count. Negative
                                // values remove stacks.
                                buff.mCurrentStack += (int)(mValue * mParent.mCurrentStack);
                                break;
                            }
                        case E_BUFFATTMODIFY_VALUETYPE.E_BUFFATTMODIFY_MULTIPLE_R:
                            {
                                buff.mCurrentStack = (int)
                                    (buff.mCurrentStack + buff.mCurrentStack * mValue * mParent.mCurrentStack + 0.5);

                                break;
                            }
                    }

                    // A stack count below the enum minimum removes the target buff from the unit.
                    // The limit check below still runs on that buff object.
                    if (buff.mCurrentStack < (int)E_BUFFATTMODIFY_PARAM_MIN.E_BUFFATTMODIFY_INVALIDVALUE)
                    {
                        mParent.mUnit.RemoveBuff(buff);
                    }

                    // Example: 4 stacks with limit 5 plus 2 gives 6, which is clamped to 5.
                    // Clamping happens only for a positive value, but CheckCurrentStack runs
                    // whenever the limit is reached.
                    if (buff.mCurrentStack >= buff.mStackLimit)
                    {
                        if (0 < mValue)
                        {
                            buff.mCurrentStack = buff.mStackLimit;
                        }

                        buff.CheckCurrentStack();
                    }
                    break;
                    
            }
        }

        public override void Update(float deltaTime)
        {
            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                return;
            

            switch (mCurState)
            {
                case BuffElementState.RUNING:
                    {
                        if (mIntervalTime > 0)
                        {
                            // This filter returns before the timer moves, so while it fails the
                            // running total stays where it is.
                            if (1.0f == mBuffSrc && mParent.mSrcUnit != mParent.mUnit)
                                return;

                            // As in Enter, the check comes before this frame's time is added, and
                            // at most one application happens per update.
                            if (mCurrentTime > mIntervalTime)
                            {
                                if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                                    return;

                                mCurrentTime -= mIntervalTime;

                                var ul_Buffs = mParent.mUnit.GetBuffByResID(mBuffID);
                                
                                
                                foreach (var var_ul_buff in ul_Buffs)
                                {
                                        BuffAttModify(var_ul_buff);
                                }

                                

                            }
                            mCurrentTime += deltaTime;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        public override void Exit()
        {

            if (mCurState >= BuffElementState.EXIT_MAX)
                return;

            mCurState = BuffElementState.EXIT;

            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                return;

            // The final application on exit needs a positive interval, an active holder, and more
            // than one full interval already waiting.
            if (mIntervalTime > 0 && mParent.mUnit.GetActive())
            {
                if (mCurrentTime > mIntervalTime)
                {
                    if (1.0f == mBuffSrc && mParent.mSrcUnit != mParent.mUnit)
                        return;

                    mCurrentTime -= mIntervalTime;

                    var ul_Buffs = mParent.mUnit.GetBuffByResID(mBuffID);

                    foreach (var var_ul_buff in ul_Buffs)
                    {
                        BuffAttModify(var_ul_buff);
                    }
                }
            }
        }
    }
}
