/*
 * Gives the holder unit damage reduction against hits from the front or from the back, scaled by
 * the parent's stack count. The amount is registered as a FightAttr bundle keyed by this element.
 * Enter also raises the unit's mHasBeDamageDecByFrontBack counter and Exit lowers it, so the
 * counter tracks how many such elements are active.
 */
using NetProto;

namespace PridaTec
{
    internal class FrontBackDamageDecModifyBuffElement : BuffElement
    {
        public FrontBackDamageDecModifyBuffElement(Buff parent, Buff_Enum buffType, bool isFront, float val)
            : base(parent, buffType, 0)
        {
            mIsFront = isFront;
            mBaseValue = val;
        }

        public override BuffElement Clone()
        {
            return new FrontBackDamageDecModifyBuffElement(null, mBuffType, mIsFront,  mBaseValue);
        }

        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            return 0;
        }
        /// <summary>
        /// Chooses which direction gets the reduction. Clone copies it together with mBaseValue.
        /// </summary>
        bool mIsFront;

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            
            FightAttr fightAttr = new FightAttr();
            fightAttr.Zero();

            // Example: base 0.1 with 2 stacks writes 0.2 into the front field, and the back field
            // stays zero.
            if (mIsFront)
                fightAttr.mBeDamageDecByFront = mBaseValue *  mParent.mCurrentStack;
            else
                fightAttr.mBeDamageDecByBack = mBaseValue *  mParent.mCurrentStack;

            mParent.mUnit.Attribute.AddBuffElement_FightAttri(this, fightAttr);

            // This increment pairs with the decrement in Exit. The EXIT_MAX guard there makes sure
            // each element lowers the counter only once.
            mParent.mUnit.mHasBeDamageDecByFrontBack++;
            return true;
        }

        public override void Exit()
        {

            if (mCurState >= BuffElementState.EXIT_MAX)
                return;

            mCurState = BuffElementState.EXIT;

            mParent.mUnit.Attribute.RemoveBuffElement_FightAttri(this);
            mParent.mUnit.mHasBeDamageDecByFrontBack--;
        }
    }
}
