/*
 * Raises the cure value of chosen skill types on the parent buff's unit by an amount taken from
 * the source unit's stats. SetLevel computes the base amount. Enter registers a FightAttr holding
 * that amount times the current stack for each skill-type key, and Exit removes the entry held for
 * this element. Only the keys of the skill-type map are read; its float values are unused.
 */
using System;
using NetProto;
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec {
  //对技能治疗增加数值(技能类型数组)
  internal class CureIncValueBuffElement : BuffElement {
    private float mBaseValue;
    private float mAttackPowerModifyXiShu;
    private float mMagicPowerModifyXiShu;
    private float mHPModifyXiShou;
    private Dictionary<EUNIT_SKILL_INDEX, float> mSkillTypes = new Dictionary<EUNIT_SKILL_INDEX, float>();

    public CureIncValueBuffElement(Buff parent, Buff_Enum buffType, Dictionary<EUNIT_SKILL_INDEX, float> skillTypes,
        float attackPowerModifyXiShu, float magicPowerModifyXiShu, float hpModifyXiShou)
        : base(parent, buffType, 0f) {
      this.mBaseValue = 0f;
      this.mSkillTypes = skillTypes;
      this.mAttackPowerModifyXiShu = attackPowerModifyXiShu;
      this.mMagicPowerModifyXiShu = magicPowerModifyXiShu;
      this.mHPModifyXiShou = hpModifyXiShou;
    }

    public override BuffElement Clone() {
      return new CureIncValueBuffElement(null, this.mBuffType, this.mSkillTypes, this.mAttackPowerModifyXiShu,
          this.mMagicPowerModifyXiShu, this.mHPModifyXiShou);
    }

    public override void SetLevel(int level) {
      this.mLevel = level;
      // For example, attack 200 * 0.1 + magic 0 + maxHp 1000 * 0.01 gives 30.
      this.mBaseValue = this.mParent.mSrcUnit.GetAttackPower() * this.mAttackPowerModifyXiShu +
                        this.mParent.mSrcUnit.GetMagicPower() * this.mMagicPowerModifyXiShu +
                        this.mParent.mSrcUnit.Attribute.mMaxHp * this.mHPModifyXiShou;
      // The level does not enter the value and is reset to 0 once the base is computed.
      this.mLevel = 0;
    }

    public override bool Enter() {
      this.mCurState = BuffElementState.RUNING;
      if (this.mParent != null && this.mParent.mUnit != null) {
        var fightAttr = new FightAttr();
        // Starts from a zeroed FightAttr so that only the cure bonus is contributed.
        fightAttr.Zero();
        foreach (var elem in this.mSkillTypes) {
          // With base 30 and 3 stacks, each listed skill type gets 90.
          fightAttr.mCureIncValue.Add(elem.Key, this.mBaseValue * this.mParent.mCurrentStack);
        }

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
