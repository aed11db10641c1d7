/*
 * Gives the buffed unit a pool that absorbs physical damage. SetLevel sizes the pool from the
 * source unit's attack, magic power and max HP plus a base, multiplied by the parent's
 * CalculateHPAddRatio. Enter registers the pool on the unit's attributes, and Update reads the
 * remaining amount back each frame. When the pool reaches zero, Update calls the parent buff's
 * Exit, and Exit unregisters the pool. ReStart carries what remains into the new pool.
 */
using System;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    // buff元素：物理伤害吸收（角色被产生的吸收）
    class PhysicsAttackAbsorbBuffElement : BuffElement
    {
        public float mPhysicsAttackAbsorbBase;       //物理伤害吸收
        float mAttackPowerModifyXiShu;               //与主将的攻击力系数
        float mMagicPowerModifyXiShu;                //与主将的法术修改量系数
        float mHPModifyXiShou;                       //与主将生命的系数
        float mCurPhysicsAttackAbsorb;
        float mLastPhysicsAttackAbsorb;

        public PhysicsAttackAbsorbBuffElement(Buff parent, NetProto.Buff_Enum buffType, float attackPowerModifyXiShu, float magicPowerModifyXiShu,
            float hpModifyXiShou, float physicsAttackAbsorbBase)
            : base(parent, buffType, physicsAttackAbsorbBase)
        {
            mPhysicsAttackAbsorbBase = physicsAttackAbsorbBase;
            mAttackPowerModifyXiShu = attackPowerModifyXiShu;
            mMagicPowerModifyXiShu = magicPowerModifyXiShu;
            mHPModifyXiShou = hpModifyXiShou;
        }

        public override BuffElement Clone()
        {
            return new PhysicsAttackAbsorbBuffElement(null, mBuffType, mAttackPowerModifyXiShu, mMagicPowerModifyXiShu, mHPModifyXiShou, mPhysicsAttackAbsorbBase);
        }

        public override void SetLevel(int level)
        {
            mLevel = level;
            mCurPhysicsAttackAbsorb = (mParent.mSrcUnit.GetAttackPower() * mAttackPowerModifyXiShu + mParent.mSrcUnit.GetMagicPower() * mMagicPowerModifyXiShu
            + mParent.mSrcUnit.Attribute.mMaxHp * mHPModifyXiShou + mPhysicsAttackAbsorbBase) * mParent.CalculateHPAddRatio();
        }

        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            return 0;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            // The new pool is the remainder plus one pool per added stack, capped at mStackLimit
            // pools. For example, remainder 50, pool 200, 2 added stacks and limit 2 give min(450,
            // 400) = 400.
            float data = Mathf.Min(mLastPhysicsAttackAbsorb + mCurPhysicsAttackAbsorb * mParent.mCurAddStack, mParent.mStackLimit * mCurPhysicsAttackAbsorb);
            mParent.mUnit.Attribute.AddPhysicsAttackAbsorbElm(this, data);
            return true;
        }

        public override void Update(float deltaTime)
        {
            switch (mCurState)
            {
                case BuffElementState.RUNING:
                    // From here on the field holds the remainder, not the per-stack size, which is
                    // the value ReStart saves.
                    mCurPhysicsAttackAbsorb = mParent.mUnit.Attribute.GetPhysicsAttackAbsorbElm(this);
                    if (mCurPhysicsAttackAbsorb <= 0)
                        mParent.Exit();
                    break;
            }
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT)
                return;
            mCurState = BuffElementState.EXIT;
            mCurPhysicsAttackAbsorb = 0;
            mParent.mUnit.Attribute.RemovePhysicsAttackAbsorbElm(this);
        }

        public override bool ReStart(int level)
        {
            // Copied before Exit zeroes it.
            mLastPhysicsAttackAbsorb = mCurPhysicsAttackAbsorb;
            Exit();
            SetLevel(level);
            return Enter();
        }
    }
}
