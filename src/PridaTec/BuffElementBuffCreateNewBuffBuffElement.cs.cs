/*
 * Adds a configured list of buffs to the parent buff's unit, passing the parent's skill, level,
 * source unit and current stack count. With a zero interval the buffs are added once on Enter.
 * With a positive interval, Update adds them each time the accumulated time passes the interval,
 * and Exit adds them once more if a full period is pending. While the unit is a backup and the
 * parent is not forced to act there, nothing is added.
 */
using System.Collections.Generic;
using NetProto;

namespace PridaTec {
  // 根据BUFF创建BUFF
  internal class BuffCreateNewBuffBuffElement : BuffElement {
    public List<uint> mBuffIds;
    private float mIntervalTime;
    private float mCurrentTime;

    public BuffCreateNewBuffBuffElement(Buff parent, Buff_Enum buffType, List<uint> buffIds, float intervalTime)
        : base(parent, buffType, 0f) {
      this.mBuffIds = buffIds;
      this.mIntervalTime = intervalTime;
    }

    public override BuffElement Clone() {
      return new BuffCreateNewBuffBuffElement(null, this.mBuffType, this.mBuffIds, this.mIntervalTime);
    }

    public override bool Enter() {
      this.mCurState = BuffElementState.RUNING;
      // The element still counts as running, so Exit works normally later.
      if (this.mParent.mForceEffectInBaukup == 0 && this.mParent.mUnit.mIsBackUp == true) {
        return true;
      }

      if (this.mIntervalTime == 0) {
        var buffCount = this.mBuffIds.Count;
        for (var i = 0; i < buffCount; i++) {
          this.mParent.mUnit.AddBuff(this.mBuffIds[i], this.mParent.mSkillID, this.mLevel,
              this.mParent.mSrcUnit, this.mParent, this.mParent.mCurrentStack, null);
        }
      }

      return true;
    }

    public override void Update(float deltaTime) {
      if (this.mParent.mForceEffectInBaukup == 0 && this.mParent.mUnit.mIsBackUp == true) {
        return;
      }

      switch (this.mCurState) {
        case BuffElementState.RUNING:
          if (this.mIntervalTime > 0.0f) {
            // The test is strict and time is added after it. With interval 1 and 0.4 s frames, the
            // first batch fires on the fourth frame, when the time is 1.2.
            if (this.mCurrentTime > this.mIntervalTime) {
              var buffCount = this.mBuffIds.Count;
              for (var i = 0; i < buffCount; i++) {
                this.mParent.mUnit.AddBuff(this.mBuffIds[i], this.mParent.mSkillID, this.mLevel,
                    this.mParent.mSrcUnit, this.mParent, this.mParent.mCurrentStack, null);
              }

              // Subtracting keeps the 0.2 overshoot so the period does not drift. Each frame adds
              // at most one batch.
              this.mCurrentTime -= this.mIntervalTime;
            }

            this.mCurrentTime += deltaTime;
          }

          break;

        default:
          break;
      }
    }

    public override void Exit() {
      if (this.mCurState >= BuffElementState.EXIT) {
        return;
      }

      this.mCurState = BuffElementState.EXIT;

      if (this.mParent.mForceEffectInBaukup == 0 && this.mParent.mUnit.mIsBackUp == true) {
        return;
      }

      // Flushes a batch whose period had elapsed but that Update had not yet reached.
      if (this.mIntervalTime > 0.0f && this.mCurrentTime > this.mIntervalTime) {
        var buffCount = this.mBuffIds.Count;
        for (var i = 0; i < buffCount; i++) {
          this.mParent.mUnit.AddBuff(this.mBuffIds[i], this.mParent.mSkillID, this.mLevel,
              this.mParent.mSrcUnit, this.mParent, this.mParent.mCurrentStack, null);
        }
      }
    }
  }
}
