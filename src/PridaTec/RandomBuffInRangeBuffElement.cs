/*
 * When entered, rolls an integer from 0 to 9999 and grants the buff whose range holds it, with one
 * stack and the parent's skill, level and source. Nothing is granted if no range matches or the
 * matched buff ID is 0.
 */
using NetProto;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    internal class RandomBuffInRangeBuffElement : BuffElement
    {
        /// <summary>
        /// Each entry covers rolls from low (inclusive) up to high (exclusive), on the 0 to 9999
        /// scale.
        /// </summary>
        List<BuffRatio> mBuffList;
        public struct BuffRatio
        {
            public int low;
            public int high;
            public int buffID;
        }

        public RandomBuffInRangeBuffElement(Buff parent, Buff_Enum buffType, List<BuffRatio> buffList)
            : base(parent, buffType, 0)
        {
            mBuffList = buffList;
        }

        public override BuffElement Clone()
        {
            return new RandomBuffInRangeBuffElement(null, mBuffType, mBuffList);
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;

            uint buffid = 0;
            // Unity's integer Random.Range excludes the upper bound. Example: ranges [0,3000) for
            // A and [3000,10000) for B with roll 4521 give B.
            int roll = Random.Range(0, 10000);
            foreach (var ratio in mBuffList)
            {
                // The loop does not stop at the first match, so when ranges overlap the last
                // matching entry wins.
                if (roll >= ratio.low && roll < ratio.high)
                {
                    buffid = (uint)ratio.buffID;
                }
            }
            if (buffid != 0)
            {
                mParent.mUnit.AddBuff(buffid, mParent.mSkillID, mLevel, mParent.mSrcUnit, mParent, 1, null);
            }
            return true;
        }
    }
}
