using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec {
  // 攻击技能类型
  internal class DamageRatioBySkillTypeBuffElement : BuffElement {
    /// <summary>
    /// Configured ratio per skill type, for one stack.
    /// </summary>
    private Dictionary<EUNIT_SKILL_INDEX, float> mSkillTypes = new Dictionary<EUNIT_SKILL_INDEX, float>();

    /// <summary>
    /// Ratios scaled by the current stack. SetLevel rebuilds this map and Enter registers it.
    /// </summary>
    private Dictionary<EUNIT_SKILL_INDEX, float> mCurSkillTypes = new Dictionary<EUNIT_SKILL_INDEX, float>();

    public DamageRatioBySkillTypeBuffElement(Buff parent, Buff_Enum buffType, Dictionary<EUNIT_SKILL_INDEX, float> skillTypes)
        : base(parent, buffType, 0f) {
      this.mSkillTypes = skillTypes;
    }

    public override BuffElement Clone() {
      return new DamageRatioBySkillTypeBuffElement(null, this.mBuffType, this.mSkillTypes);
    }

    /// <summary>
    /// Ignores the level and scales each configured ratio by the stack count. For example, 0.2 with
    /// 3 stacks gives 0.6.
    /// </summary>
    public override void SetLevel(int level) {
      this.mLevel = 0;
      // Cleared first because Dictionary.Add throws on a key that is already present, which a
      // second SetLevel would otherwise hit.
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
        // The FightAttr references this element's map itself, not a copy.
        fightAttr.mSkillDamageRatio = this.mCurSkillTypes;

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
