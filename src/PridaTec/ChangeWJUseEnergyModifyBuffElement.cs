/*
 * Adds a modifier to the energy cost of switching WuJiang. mIsUp chooses whether the up-switch or
 * down-switch cost slot is changed. Enter writes the value times the parent's stack count into a
 * zeroed FightAttr and registers it keyed by this element, and Exit removes it.
 */
using NetProto;

namespace PridaTec
{
    internal class ChangeWJUseEnergyModifyBuffElement : BuffElement
    {
        bool mIsUp;
        float mModifyEnergyValue;

        public ChangeWJUseEnergyModifyBuffElement(Buff parent, Buff_Enum buffType, bool isUp, float modifyEnergyValue)
            : base(parent, buffType, 0)
        {
            mIsUp = isUp;
            mModifyEnergyValue = modifyEnergyValue;
        }

        public override BuffElement Clone()
        {
            return new ChangeWJUseEnergyModifyBuffElement(null, mBuffType, mIsUp, mModifyEnergyValue);
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;

            FightAttr fightAttr = new FightAttr();
            fightAttr.Zero();
            // Only one of the two energy slots receives a value. The other stays at zero in the
            // bundle.
            var type = mIsUp ? E_FIGHT_ATTR.E_FA_MODIFY_CHANGE_WJ_UP_USE_ENERGY_VALUE :
                                E_FIGHT_ATTR.E_FA_MODIFY_CHANGE_WJ_DOWN_USE_ENERGY_VALUE;
            // Example: modifier 5 with 3 stacks writes 15. The amount is fixed at Enter and does
            // not follow later stack changes.
            FightAttBuffElement.SetValueByType(ref fightAttr, type, mModifyEnergyValue * mParent.mCurrentStack);
            mParent.mUnit.Attribute.AddBuffElement_FightAttri(this, fightAttr);
            return true;
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT_MAX)
                return;

            mCurState = BuffElementState.EXIT;
            mParent.mUnit.Attribute.RemoveBuffElement_FightAttri(this);
        }
    }
}
