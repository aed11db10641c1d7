/*
 * Applies per-skill-type damage ratios to the parent buff's unit, scaled by the current stack
 * count and recorded together with the buff's source unit. SetLevel rebuilds the scaled map, Enter
 * registers it inside a FightAttr keyed by this element, and Exit removes that entry. The level
 * argument is ignored.
 */
using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec {
  // 攻击来源技能类型
  internal class DamageRatioBySourceSkillTypeBuffElement : BuffElement {
    private Dictionary<EUNIT_SKILL_INDEX, float> mSkillTypes = new Dictionary<EUNIT_SKILL_INDEX, float>();
    private Dictionary<EUNIT_SKILL_INDEX, float> mCurSkillTypes = new Dictionary<EUNIT_SKILL_INDEX, float>();

    public DamageRatioBySourceSkillTypeBuffElement(Buff parent, Buff_Enum buffType, Dictionary<EUNIT_SKILL_INDEX, float> skillTypes)
        : base(parent, buffType, 0f) {
      this.mSkillTypes = skillTypes;
    }

    public override BuffElement Clone() {
      return new DamageRatioBySourceSkillTypeBuffElement(null, this.mBuffType, this.mSkillTypes);
    }

    public override void SetLevel(int level) {
      this.mLevel = 0;
      // Clearing avoids the duplicate-key exception from Dictionary.Add when SetLevel runs again.
      // For example, 0.3 with 2 stacks gives 0.6.
      this.mCurSkillTypes.Clear();
      foreach (var elem in this.mSkillTypes) {
        this.mCurSkillTypes.Add(elem.Key, elem.Value * this.mParent.mCurrentStack);
      }
    }

    public override bool Enter() {
      this.mCurState = BuffElementState.RUNING;
      if (this.mParent != null && this.mParent.mUnit != null) {
        var fightAttr = new FightAttr();
        fightAttr.Zero();
        // The FightAttr references this element's map, not a copy.
        fightAttr.mSkillDamageRatioBySource = this.mCurSkillTypes;
        // The source unit is stored alongside the ratios it belongs to.
        fightAttr.mSkillDamageRatioSource = this.mParent.mSrcUnit;

        this.mParent.mUnit.Attribute.AddBuffElement_FightAttri(this, fightAttr);
      }

      return true;
    }

    public override void Exit() {
      if (this.mCurState >= BuffElementState.EXIT) {
        return;
      }

      this.mCurState = BuffElementState.EXIT;

      if (this.mParent != null && this.mParent.mUnit != null) {
        this.mParent.mUnit.Attribute.RemoveBuffElement_FightAttri(this);
      }
    }
  }
}
