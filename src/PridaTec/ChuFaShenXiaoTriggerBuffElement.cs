/*
 * Calls OnTrigger on the holder's buffs with listed resource IDs, passing the parent buff as the
 * trigger. It fires once in Enter when the interval is zero, or each time the running total in
 * Update passes a positive interval. Exit fires once more if a full interval is already waiting.
 * Update skips backup holders unless the parent forces effects, but Enter and Exit do not check
 * this.
 */
using NetProto;
using System.Collections.Generic;

namespace PridaTec
{
    internal class ChuFaShenXiaoTriggerBuffElement : BuffElement
    {
        float mIntervalTime;
        float mCurrentTime;

        /// <summary>
        /// The key is a buff resource ID. A value of 0 triggers every matching buff, and any other
        /// value triggers only buffs cast by the same source unit as the parent.
        /// </summary>
        public Dictionary<int, int> mChuFaShenXiaoTriggerList;

        public ChuFaShenXiaoTriggerBuffElement(Buff parent, Buff_Enum buffType, Dictionary<int, int> list, float intervalTime)
            : base(parent, buffType, 0)
        {
            mChuFaShenXiaoTriggerList = list;
            mIntervalTime = intervalTime;
        }

        public override BuffElement Clone()
        {
            return new ChuFaShenXiaoTriggerBuffElement(null, mBuffType, mChuFaShenXiaoTriggerList, mIntervalTime);
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;

            if (mIntervalTime == 0)
            {
                DoTrigger();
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
                            // Here time is added before the check. With interval 1 and steps of
                            // 0.4, the total reads 0.4, 0.8, 1.2, and the third update fires,
                            // leaving 0.2.
                            mCurrentTime += deltaTime;

                            if (mCurrentTime > mIntervalTime)
                            {
                                mCurrentTime -= mIntervalTime;
                                DoTrigger();
                            }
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
            // One large frame step can leave more than an interval pending after Update. For
            // example, a total of 0.9 plus a step of 2 fires once and leaves 1.9, so Exit fires
            // again.
            if (mIntervalTime > 0)
            {
                if (mCurrentTime > mIntervalTime)
                {
                        DoTrigger();
                }
            }
        }

        private void DoTrigger()
        {
            foreach (var item in mChuFaShenXiaoTriggerList)
            {
                var bufflist = mParent.mUnit.GetBuffByResID(item.Key);
                foreach (var buffele in bufflist)
                {
                    // The source filter compares each found buff's source unit with the parent's
                    // source unit, and only applies when the list value is nonzero.
                    if (item.Value == 0 || buffele.mSrcUnit == mParent.mSrcUnit)
                        buffele.OnTrigger(mParent);
                }
            }
        }
    }
}
