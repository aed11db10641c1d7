/*
 * Gives the buff's unit a pool that absorbs all attack damage, sized from the source unit's attack
 * power, magic power, max HP, energy and cure bonus. SetLevel works out the amount for one stack.
 * Enter registers a stacked total with the unit's attributes, keyed by this element. Update reads
 * the remaining amount back each frame and ends the parent buff once it reaches zero. ReStart
 * carries what is left into the next Enter, so a refresh adds to the pool.
 */
using System;
using NetProto;
using UnityEngine;

namespace PridaTec {
  internal class AllAttackAbsorbBuffElement : BuffElement {
    public float mAllAttackAbsorbBase;
    private float mAttackPowerModifyXiShu;
    private float mMagicPowerModifyXiShu;
    private float mHPModifyXiShou;
    private float mCurAllAttackAbsorb;
    /// <summary>
    /// Remaining pool saved by ReStart. A refresh then builds on what is left instead of starting
    /// again from zero.
    /// </summary>
    private float mLastAllAttackAbsorb;
    private float mEnergyIncRatio;

    public AllAttackAbsorbBuffElement(Buff parent, Buff_Enum buffType, float attackPowerModifyXiShu,
        float magicPowerModifyXiShu, float hpModifyXiShou, float allAttackAbsorbBase, float energyIncRatio)
        : base(parent, buffType, allAttackAbsorbBase) {
      this.mAllAttackAbsorbBase = allAttackAbsorbBase;
      this.mAttackPowerModifyXiShu = attackPowerModifyXiShu;
      this.mMagicPowerModifyXiShu = magicPowerModifyXiShu;
      this.mHPModifyXiShou = hpModifyXiShou;
      this.mEnergyIncRatio = energyIncRatio;
    }

    public override BuffElement Clone() {
      return new AllAttackAbsorbBuffElement(null, this.mBuffType, this.mAttackPowerModifyXiShu,
          this.mMagicPowerModifyXiShu, this.mHPModifyXiShou, this.mAllAttackAbsorbBase, this.mEnergyIncRatio);
    }

    public override void SetLevel(int level) {
      this.mLevel = level;
      float specialRatio = 0;
      var skillCfg = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(this.mParent.mSkillID);
      if (skillCfg != null) {
        var skillIdx = this.mParent.mSrcUnit.GetSkillType(skillCfg);
        specialRatio = this.mParent.mSrcUnit.GetSkillDamageRatio(skillIdx);
      }
      // Per-stack amount is (attack*a + magic*m + maxHp*h + base) * (energy*ratio*stack + cureInc
      // + skillRatio + 1) * HP add ratio. For example, attack 100 with a 0.5, base 20 and every
      // other term zero gives 70.
      this.mCurAllAttackAbsorb =
          (this.mParent.mSrcUnit.GetAttackPower() * this.mAttackPowerModifyXiShu +
           this.mParent.mSrcUnit.GetMagicPower() * this.mMagicPowerModifyXiShu +
           this.mParent.mSrcUnit.Attribute.mMaxHp * this.mHPModifyXiShou + this.mAllAttackAbsorbBase) *
          (this.mParent.mSrcUnit.GetEnergy() * this.mEnergyIncRatio * this.mParent.mCurrentStack +
           this.mParent.mSrcUnit.GetCureIncRatio() + specialRatio + 1) * this.mParent.CalculateHPAddRatio();
    }

    public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null) {
      return 0;
    }

    public override bool Enter() {
      this.mCurState = BuffElementState.RUNING;
      // Capped at the stack limit times one stack's amount. With 40 left, 100 per stack, 1 added
      // stack and a limit of 1, min(140, 100) gives 100.
      var allAttackAbsorb = Mathf.Min(this.mLastAllAttackAbsorb + this.mCurAllAttackAbsorb * this.mParent.mCurAddStack,
          this.mParent.mStackLimit * this.mCurAllAttackAbsorb);
      this.mParent.mUnit.Attribute.AddAllAttackAbsorbElm(this, allAttackAbsorb);
      return true;
    }

    public override void Update(float deltaTime) {
      switch (this.mCurState) {
        case BuffElementState.RUNING: {
            // From here on the field holds what the attributes report as left, not the per-stack
            // amount.
            this.mCurAllAttackAbsorb = this.mParent.mUnit.Attribute.GetAllAttackAbsorbElm(this);
            if (this.mCurAllAttackAbsorb <= 0f) {
              this.mParent.Exit();
            }

            break;
          }

        default:
          break;
      }
    }

    public override void Exit() {
      if (this.mCurState >= BuffElementState.EXIT) {
        return;
      }

      this.mCurState = BuffElementState.EXIT;
      this.mCurAllAttackAbsorb = 0f;
      this.mParent.mUnit.Attribute.RemoveAllAttackAbsorbElm(this);
    }

    public override bool ReStart(int level) {
      // Must be read before Exit, which zeroes mCurAllAttackAbsorb.
      this.mLastAllAttackAbsorb = this.mCurAllAttackAbsorb;
      this.Exit();
      this.SetLevel(level);
      return this.Enter();
    }
  }
}
