/*
 * When the parent buff reaches its stack limit, adds listed buffs to the unit at one stack each
 * and, if configured, ends the parent buff. The check runs on Enter and on every call to
 * CheckCurrentStack. The buffs are added only while the source unit exists and is alive, but the
 * parent is still ended when mDeletSelf is set.
 */
using System.Collections.Generic;
using NetProto;

namespace PridaTec {
  //达到最大层数生成BUFF
  internal class MaxStackCreateBuffElement : BuffElement {
    public List<int> mCreateBuffIDs = new List<int>();
    /// <summary>
    /// When true, reaching the limit ends the parent buff.
    /// </summary>
    bool mDeletSelf = true;

    public MaxStackCreateBuffElement(Buff parent, Buff_Enum buffType, List<int> createBuffIDs, bool deletSelf)
        : base(parent, buffType, 0f) {
      this.mCreateBuffIDs = createBuffIDs;
      this.mDeletSelf = deletSelf;
    }

    public override BuffElement Clone() {
      return new MaxStackCreateBuffElement(null, this.mBuffType, this.mCreateBuffIDs, this.mDeletSelf);
    }

    public override bool Enter() {
      this.mCurState = BuffElementState.RUNING;
      this.CheckCurrentStack();
      return true;
    }

    public override void CheckCurrentStack() {
      if (this.mParent.mCurrentStack >= this.mParent.mStackLimit) {
        // A missing or dead source skips creation, but the self-removal below still happens.
        if (this.mParent.mSrcUnit != null && !this.mParent.mSrcUnit.IsDie) {
          foreach (var buffId in this.mCreateBuffIDs) {
            this.mParent.mUnit.AddBuff((uint) buffId, this.mParent.mSkillID, this.mLevel, this.mParent.mSrcUnit,
                this.mParent, 1, null);
          }
        }

        if (this.mDeletSelf) {
          this.mParent.Exit();
        }
      }
    }
  }
}
