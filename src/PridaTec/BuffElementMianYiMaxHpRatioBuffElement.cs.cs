using System.Collections.Generic;
using NetProto;

namespace PridaTec {
  // 高生命免疫
  internal class MianYiMaxHpRatioBuffElement : BuffElement {
    /// <summary>
    /// Buffs holding this immunity, per unit, shared by all instances of the element. The flag is
    /// cleared only when the last one leaves.
    /// </summary>
    private static Dictionary<Unit, List<Buff>> mCounts = new Dictionary<Unit, List<Buff>>();
    /// <summary>
    /// Value passed to setIsMianYiMaxHpRatio on Enter.
    /// </summary>
    public int mMianYiMaxHpRatio;

    public MianYiMaxHpRatioBuffElement(Buff parent, Buff_Enum buffType, int mianYiMaxHpRatio)
        : base(parent, buffType, 0f) {
      this.mMianYiMaxHpRatio = mianYiMaxHpRatio;
    }

    public override BuffElement Clone() {
      return new MianYiMaxHpRatioBuffElement(null, this.mBuffType, this.mMianYiMaxHpRatio);
    }

    public override bool Enter() {
      this.mCurState = BuffElementState.RUNING;
      List<Buff> buffs;
      // Contains prevents the same parent buff from being counted twice in the unit's list.
      if (mCounts.TryGetValue(this.mParent.mUnit, out buffs)) {
        if (!buffs.Contains(this.mParent)) {
          buffs.Add(this.mParent);
        }
      } else {
        mCounts.Add(this.mParent.mUnit, new List<Buff>());
        mCounts[this.mParent.mUnit].Add(this.mParent);
      }

      // Each Enter writes its own value, so the most recent buff's value stands until the unit's
      // list empties.
      this.mParent.mUnit.setIsMianYiMaxHpRatio(this.mMianYiMaxHpRatio, true);
      return true;
    }

    public override void Exit() {
      if (this.mCurState >= BuffElementState.EXIT) {
        return;
      }

      this.mCurState = BuffElementState.EXIT;
      mCounts[this.mParent.mUnit].Remove(this.mParent);

      // The flag goes back to 0 and the unit's entry is dropped only when no buff is left.
      if (mCounts[this.mParent.mUnit].Count == 0) {
        this.mParent.mUnit.setIsMianYiMaxHpRatio(0, true);
        mCounts.Remove(this.mParent.mUnit);
      }
    }
  }
}
