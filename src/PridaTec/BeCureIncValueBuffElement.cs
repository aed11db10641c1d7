/*
 * Adds a flat received-healing bonus to the buffed unit while the element runs: Enter registers a
 * zeroed FightAttr whose only value is BeCureIncValue, and Exit removes that registration.
 */
using System;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    // buff元素：被治疗加成
    class BeCureIncValueBuffElement : BuffElement
    {
        public float mBeCureIncValueBase;

        public BeCureIncValueBuffElement(Buff parent, NetProto.Buff_Enum buffType, float beCureIncValueBase)
            : base(parent, buffType, beCureIncValueBase)
        {
            mBeCureIncValueBase = beCureIncValueBase;
        }

        public override BuffElement Clone()
        {
            // The clone has no parent, and mParent must be assigned before Enter or Exit because
            // both dereference it.
            return new BeCureIncValueBuffElement(null, mBuffType, mBeCureIncValueBase);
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
            // Scaled by the stack count at Enter time. For example, a base of 0.1 with 3 stacks
            // registers about 0.3.
            fightAttr.BeCureIncValue = mBeCureIncValueBase * mParent.mCurrentStack;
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
