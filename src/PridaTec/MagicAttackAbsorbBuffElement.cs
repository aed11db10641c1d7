/*
 * Gives the buffed unit a pool that absorbs magic damage. SetLevel sizes the pool from the source
 * unit's attack, magic power and max HP plus a base, times the parent's CalculateHPAddRatio. Enter
 * registers the pool on the unit's attributes. Each Update reads the remaining amount back and
 * calls the parent buff's Exit once it is used up. ReStart carries whatever remains into the new
 * pool.
 */
using System;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    // buff元素：魔法伤害吸收（角色被产生的吸收）
    class MagicAttackAbsorbBuffElement : BuffElement
    {
        public float mMagicAttackAbsorbBase;     //魔法伤害吸收
        float mAttackPowerModifyXiShu;           //与主将的攻击力系数
        float mMagicPowerModifyXiShu;            //与主将的法术修改量系数
        float mHPModifyXiShou;                   //与主将生命的系数
        float mCurMagicAttackAbsorb;
        float mLastMagicAttackAbsorb;

        public MagicAttackAbsorbBuffElement(Buff parent, NetProto.Buff_Enum buffType, float attackPowerModifyXiShu, float magicPowerModifyXiShu,
            float hpModifyXiShou, float magicAttackAbsorbBase)
            : base(parent, buffType, magicAttackAbsorbBase)
        {
            mMagicAttackAbsorbBase = magicAttackAbsorbBase;
            mAttackPowerModifyXiShu = attackPowerModifyXiShu;
            mMagicPowerModifyXiShu = magicPowerModifyXiShu;
            mHPModifyXiShou = hpModifyXiShou;
        }

        public override BuffElement Clone()
        {
            return new MagicAttackAbsorbBuffElement(null, mBuffType, mAttackPowerModifyXiShu, mMagicPowerModifyXiShu, mHPModifyXiShou, mMagicAttackAbsorbBase);
        }

        public override void SetLevel(int level)
        {
            mLevel = level;
            mCurMagicAttackAbsorb = (mParent.mSrcUnit.GetAttackPower() * mAttackPowerModifyXiShu + mParent.mSrcUnit.GetMagicPower() * mMagicPowerModifyXiShu
            + mParent.mSrcUnit.Attribute.mMaxHp * mHPModifyXiShou + mMagicAttackAbsorbBase) * mParent.CalculateHPAddRatio();
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            // The new pool is the carried remainder plus one pool per added stack, capped at
            // mStackLimit pools. For example, remainder 80, pool 100, 1 added stack and limit 3
            // give min(180, 300) = 180. On a first Enter the remainder is 0.
            float data = Mathf.Min(mLastMagicAttackAbsorb + mCurMagicAttackAbsorb * mParent.mCurAddStack, mParent.mStackLimit * mCurMagicAttackAbsorb);
            mParent.mUnit.Attribute.AddMagicAttackAbsorbElm(this, data);
            return true;
        }
        public override void Update(float deltaTime)
        {
            switch (mCurState)
            {
                case BuffElementState.RUNING:
                    // After this line the field holds the remainder rather than the per-stack
                    // size. ReStart relies on this when it copies the field.
                    mCurMagicAttackAbsorb = mParent.mUnit.Attribute.GetMagicAttackAbsorbElm(this);
                    if (mCurMagicAttackAbsorb <= 0)
                        mParent.Exit();
                    break;
            }
        }
        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT)
                return;
            mCurState = BuffElementState.EXIT;
            mCurMagicAttackAbsorb = 0;
            mParent.mUnit.Attribute.RemoveMagicAttackAbsorbElm(this);
        }

        public override bool ReStart(int level)
        {
            // Saved before Exit runs, because Exit zeroes the field.
            mLastMagicAttackAbsorb = mCurMagicAttackAbsorb;
            Exit();
            SetLevel(level);
            return Enter();
        }

        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            return 0;
        }
    }
}
