/*
 * Changes the skill energy of the unit's EUNIT_SKILL_MINJIANG skill by the configured amount times
 * the parent's current stack on Enter. Exit reverses that stored amount. If the unit has no skill
 * in that slot, neither call changes anything.
 */
using NetProto;

namespace PridaTec {
  //明匠怒气修改
  internal class MingJiangEnergyModifyBuffElement : BuffElement {
    public float mEnergyModify;
    /// <summary>
    /// Stored at Enter so that Exit subtracts exactly what was added, even if the stack count has
    /// changed. For example, 5 per stack with 2 stacks adds 10 and later removes 10.
    /// </summary>
    private float mRealModify = 0f;

    public MingJiangEnergyModifyBuffElement(Buff parent, Buff_Enum buffType, float energyModify)
        : base(parent, buffType, energyModify) {
      this.mEnergyModify = energyModify;
    }

    public override BuffElement Clone() {
      return new MingJiangEnergyModifyBuffElement(null, this.mBuffType, this.mEnergyModify);
    }

    public override bool Enter() {
      this.mCurState = BuffElementState.RUNING;
      this.mRealModify = this.mEnergyModify * this.mParent.mCurrentStack;
      ISkillCD mingJiangSkill = this.mParent.mUnit.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);
      if (mingJiangSkill != null) {
        mingJiangSkill.ModifySkillEnergy(this.mRealModify);
      }

      return true;
    }

    public override void Exit() {
      if (this.mCurState >= BuffElementState.EXIT) {
        return;
      }

      this.mCurState = BuffElementState.EXIT;
      ISkillCD mingJiangSkill = this.mParent.mUnit.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);
      if (mingJiangSkill != null) {
        mingJiangSkill.ModifySkillEnergy(-this.mRealModify);
      }
    }
  }
}
