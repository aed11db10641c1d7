/*
 * Reacts to being triggered by another buff. It gives the holder each configured buff with a stack
 * count capped by the info's max stack, and can then use up that many of its own stacks. The
 * parent buff is removed once its stacks reach zero.
 */
using NetProto;
using System;
using UnityEngine;

namespace PridaTec
{
    internal class ChuFaShenXiaoBuffElement : BuffElement
    {
        public SChuFaShenXiaoInfo mChuFaShenXiao;

        public ChuFaShenXiaoBuffElement(Buff parent, Buff_Enum buffType, SChuFaShenXiaoInfo info)
            : base(parent, buffType, 0)
        {
            this.mChuFaShenXiao = info;
        } 

        public override BuffElement Clone()
        {
            return new ChuFaShenXiaoBuffElement(null, mBuffType, mChuFaShenXiao);
        }

        public override void OnTrigger(Buff triggerBuff)
        {
            // Example: 5 stacks with a max of 3 grants 3 stacks of each buff. If deletion is on, 2
            // stacks remain.
            int grantedStacks = Math.Min(mParent.mCurrentStack, mChuFaShenXiao.mMaxStack);
            foreach (int item in mChuFaShenXiao.mBuffIDs)
            {
                // Each granted buff takes the triggering buff's source unit as its source, with
                // skill 0, level 1 and no parent buff.
                mParent.mUnit.AddBuff((uint)item, 0, 1, triggerBuff.mSrcUnit, null, grantedStacks,null);
            }
            if (mChuFaShenXiao.mIsDelete)
            {
                // Math.Max keeps the stack count from going below zero.
                mParent.mCurrentStack = Math.Max(mParent.mCurrentStack - grantedStacks, 0);
                if (mParent.mCurrentStack <= 0)
                {
                    mParent.mUnit.RemoveBuff(mParent);
                }
                // CheckCurrentStack runs after the stack change, including on the path where the
                // parent was just removed.
                mParent.CheckCurrentStack();
            }
        }
    }
}
