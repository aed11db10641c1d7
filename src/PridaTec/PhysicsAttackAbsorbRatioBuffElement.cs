/*
 * Changes the ratio applied to physical damage the unit takes. Enter registers a zeroed FightAttr
 * carrying only BehitPhyDamageModifyRatio, equal to the base times the parent's current stack
 * count, and Exit removes it.
 */
using System;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    // buff元素：物理伤害吸收（角色被产生的吸收）
    class PhysicsAttackAbsorbRatioBuffElement : BuffElement
    {
        public float mPhysicsAttackAbsorbRatioBase;   //物理伤害吸收

        public PhysicsAttackAbsorbRatioBuffElement(Buff parent, NetProto.Buff_Enum buffType, float physicsAttackAbsorbRatioBase)
            : base(parent, buffType, physicsAttackAbsorbRatioBase)
        {
            mPhysicsAttackAbsorbRatioBase = physicsAttackAbsorbRatioBase;
        }

        public override BuffElement Clone()
        {
            // The clone has no parent, so mParent must be assigned before Enter or Exit.
            return new PhysicsAttackAbsorbRatioBuffElement(null, mBuffType, mPhysicsAttackAbsorbRatioBase);
        }

        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            return 0;
        }

        public override void SetLevel(int level)
        {
            mLevel = level;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            FightAttr fightAttr = new FightAttr();
            fightAttr.Zero();
            // For example, base -0.1 with 2 stacks registers -0.2. The stack count is read only
            // here, so the value stays fixed until the element exits and enters again.
            fightAttr.BehitPhyDamageModifyRatio = mPhysicsAttackAbsorbRatioBase * mParent.mCurrentStack;
            mParent.mUnit.Attribute.AddBuffElement_FightAttri(this, fightAttr);
            return true;
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT)
                return;
            mCurState = BuffElementState.EXIT;
            mParent.mUnit.Attribute.RemoveBuffElement_FightAttri(this);
        }
    }
}
