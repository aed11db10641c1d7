/*
 * Grants a configured buff to the unit that cast the parent buff, either once when the element is
 * entered or repeatedly on a timer. With a zero interval, Enter makes the grant at once. With a
 * positive interval, Update adds up frame time and grants once each time the total passes the
 * interval, and Exit makes one last grant if a full interval is already waiting. Each path does
 * nothing when the holder unit is a backup and the parent buff does not force effects in backup.
 */
using NetProto;

namespace PridaTec
{
    internal class AddBuffToSrcBuffElement : BuffElement
    {
        uint mBuffID;
        float mIntervalTime;
        float mCurrentTime;
        public AddBuffToSrcBuffElement(Buff parent, Buff_Enum buffType, uint buffID,float intervalTime)
            : base(parent, buffType, buffID)
        {
            mBuffID = buffID;
            mIntervalTime = intervalTime;
        }

        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            return 0;
        }

        public override BuffElement Clone()
        {
            return new AddBuffToSrcBuffElement(null, mBuffType, mBuffID, mIntervalTime);
        }
        
        public override bool Enter()
        {
            // The state is set to RUNING before the backup check, so Update and Exit see a running
            // element even when Enter skips the grant.
            mCurState = BuffElementState.RUNING;

            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                return true;

            if (mIntervalTime == 0)
            {
                // The caster is passed both as the receiver and as the source of the new buff, and
                // the parent's current stack count is handed on to it.
                mParent.mSrcUnit.AddBuff(mBuffID, mParent.mSkillID, mLevel, mParent.mSrcUnit, mParent, mParent.mCurrentStack, null);
            }

            return true;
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
     

                            // The check runs before this update's time is added. With interval 1.0
                            // and steps of 0.4, the total goes 0.4, 0.8, 1.2, and the fourth
                            // update grants, leaving 0.2 then 0.6. At most one grant happens per
                            // Update, however many intervals have passed.
                            if (mCurrentTime > mIntervalTime)
                            {
                                if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                                    return;

                                // Subtracting instead of zeroing carries the leftover time into
                                // the next interval.
                                mCurrentTime -= mIntervalTime;

                                mParent.mSrcUnit.AddBuff(mBuffID, mParent.mSkillID, mLevel, mParent.mSrcUnit, mParent, mParent.mCurrentStack, null);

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

            // States at or above EXIT_MAX return at once, so a repeated Exit does nothing.
            if (mCurState >= BuffElementState.EXIT_MAX)
                return;

            mCurState = BuffElementState.EXIT;

            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                return;

            // The final pending grant is made only while the holder unit is active.
            if (mIntervalTime > 0 && mParent.mUnit.GetActive())
            {
                if (mCurrentTime > mIntervalTime)
                {
                    
                    mCurrentTime -= mIntervalTime;

                    mParent.mSrcUnit.AddBuff(mBuffID, mParent.mSkillID, mLevel, mParent.mSrcUnit, mParent, mParent.mCurrentStack, null);
                   
                }
            }
        }
    }
}
