/*
 * Sets the unit's scale to a configured value on Enter and records it in the unit's
 * mBuffModifyScale. Exit only marks the element finished and does not touch the scale.
 */
using NetProto;
using UnityEngine;

namespace PridaTec {
  //改变缩放
  internal class ModifyScaleBuffElement : BuffElement {
    /// <summary>
    /// Absolute scale handed to SetScale, not a multiplier applied by this code.
    /// </summary>
    private float mModifyScale;

    public ModifyScaleBuffElement(Buff parent, Buff_Enum buffType, float modifyScale)
        : base(parent, buffType, modifyScale) {
      this.mModifyScale = modifyScale;
    }

    public override void SetLevel(int level) {
      this.mLevel = level;
    }

    public override BuffElement Clone() {
      return new ModifyScaleBuffElement(null, this.mBuffType, this.mModifyScale);
    }

    public override bool Enter() {
      this.mCurState = BuffElementState.RUNING;
      bool success = true;
      if (success) {
        this.mParent.mUnit.SetScale(this.mModifyScale);
        this.mParent.mUnit.mBuffModifyScale = this.mModifyScale;
      }

      // Once mIsSucess is true, it stays true across later Enter calls.
      if (!this.mIsSucess) {
        this.mIsSucess = success;
      }

      if (!this.mIsSucess) {
        this.mCurState = BuffElementState.EXIT;
      }

      return success;
    }

    public override void Exit() {
      if (this.mCurState >= BuffElementState.EXIT) {
        return;
      }

      this.mCurState = BuffElementState.EXIT;
    }

    /// <summary>
    /// Unlike other elements, ReStart does not call Exit first. It reapplies the scale and always
    /// reports success.
    /// </summary>
    public override bool ReStart(int level) {
      this.SetLevel(level);
      this.Enter();
      return true;
    }
  }
}
