/*
 * Removes listed buff IDs from the parent buff's unit. With a zero interval this happens once on
 * Enter. Otherwise it happens each time the accumulated time passes the interval, with one more
 * pass on Exit if a period is pending. Entries whose source flag is 1 are removed only when the
 * unit is also the buff's source.
 */
using System.Collections.Generic;
using NetProto;

namespace PridaTec {
  //清除BUFF
  internal class ClearBuffElement : BuffElement {
    private float mIntervalTime;
    private float mCurrentTime;

    /// <summary>
    /// One removal entry. mBuffID goes to RemoveBuff, and mBuffSrc equal to 1 restricts removal to
    /// the case where target and source are the same unit.
    /// </summary>
    public struct sBuffIDInfo {
      public int mBuffID;
      public int mBuffSrc;
    }

    public List<sBuffIDInfo> mClearBuffIDs = new List<sBuffIDInfo>();

    public ClearBuffElement(Buff parent, Buff_Enum buffType, List<sBuffIDInfo> clearBuffIDs, float intervalTime)
        : base(parent, buffType, 0f) {
      this.mClearBuffIDs = clearBuffIDs;
      this.mIntervalTime = intervalTime;
    }

    public override BuffElement Clone() {
      return new ClearBuffElement(null, this.mBuffType, this.mClearBuffIDs, this.mIntervalTime);
    }

    public override bool Enter() {
      this.mCurState = BuffElementState.RUNING;
      // Enter has no backup check, so this one-time removal also runs on backup units.
      if (this.mIntervalTime == 0) {
        foreach (var clearBuffId in this.mClearBuffIDs) {
          if (clearBuffId.mBuffSrc != 1 || this.mParent.mUnit == this.mParent.mSrcUnit) {
            this.mParent.mUnit.RemoveBuff(clearBuffId.mBuffID);
          }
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
            // Strict test with time added afterwards. With interval 2 and 0.5 s frames, the first
            // pass happens on the sixth frame, at 2.5.
            if (this.mCurrentTime > this.mIntervalTime) {
              // Subtracting keeps the overshoot, so later passes stay on the same period.
              this.mCurrentTime -= this.mIntervalTime;

              foreach (var clearBuffId in this.mClearBuffIDs) {
                if (clearBuffId.mBuffSrc != 1 ||
                    this.mParent.mUnit == this.mParent.mSrcUnit) {
                  this.mParent.mUnit.RemoveBuff(clearBuffId.mBuffID);
                }
              }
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

      // A pending period is flushed here, and the timer is reset so it counts only once.
      if (this.mIntervalTime > 0.0f && this.mCurrentTime > this.mIntervalTime) {
        this.mCurrentTime = 0.0f;

        foreach (var clearBuffId in this.mClearBuffIDs) {
          if (clearBuffId.mBuffSrc != 1 ||
              this.mParent.mUnit == this.mParent.mSrcUnit) {
            this.mParent.mUnit.RemoveBuff(clearBuffId.mBuffID);
          }
        }
      }
    }
  }
}
