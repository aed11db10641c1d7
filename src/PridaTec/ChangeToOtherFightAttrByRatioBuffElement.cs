/*
 * Turns part of one fight attribute of the holder unit into a bonus on another attribute. Enter
 * reads the source attribute once, multiplies it by the ratio, puts the result in the target slot
 * of an otherwise zeroed FightAttr, and registers that bundle with the unit's attributes, keyed by
 * this element. Exit removes the bundle by the same key.
 */
using NetProto;

namespace PridaTec
{
    internal class ChangeToOtherFightAttrByRatioBuffElement : BuffElement
    {
        E_FIGHT_ATTR mSrcAttr;
        E_FIGHT_ATTR mTargetAttr;
        float mChangeRatio;

        public ChangeToOtherFightAttrByRatioBuffElement(Buff parent, Buff_Enum buffType, E_FIGHT_ATTR srcAttr, E_FIGHT_ATTR targetAttr, float changeRatio)
            : base(parent, buffType, 0)
        {
            mSrcAttr = srcAttr;
            mTargetAttr = targetAttr;
            mChangeRatio = changeRatio;
        }

        public override BuffElement Clone()
        {
            return new ChangeToOtherFightAttrByRatioBuffElement(null, mBuffType, mSrcAttr, mTargetAttr, mChangeRatio);
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;

            FightAttr fightAttr = new FightAttr();
            fightAttr.Zero();
            // The value is read once at Enter, so later changes to the source attribute do not
            // update the bonus. A source of 200 with ratio 0.1 gives 20 to the target. The stack
            // count is not used.
            float change = mParent.mUnit.GetFightAttrByType(mSrcAttr) * mChangeRatio;
            FightAttBuffElement.SetValueByType(ref fightAttr, mTargetAttr, change);
            mParent.mUnit.Attribute.AddBuffElement_FightAttri(this, fightAttr);
            return true;
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT_MAX)
                return;

            mCurState = BuffElementState.EXIT;
            // Removing by this element drops exactly the bundle that Enter registered.
            mParent.mUnit.Attribute.RemoveBuffElement_FightAttri(this);
        }
    }
}
