/*
 * Applies listed buffs to the unit and, after an interval, moves the whole parent buff to a random
 * nearby ally while a transfer count lasts. Enter adds the listed buffs and, when units may not
 * repeat, records the unit as visited. Update picks a target, adds the parent's buff resource to
 * it with this unit as the previous holder, hands the reduced count and the visited list to the
 * new copy's element, and ends the buff here. A zero interval or a spent count ends the buff at
 * its next Update.
 */
using System;
using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec {
  // 传递BUFF
  internal class TransferBuffBuffElement : BuffElement {
    public List<uint> mBuffIds;
    private float mIntervalTime;
    private float mCurrentTime;
    private float mTransferRange;
    /// <summary>
    /// Hops still allowed. Each hop hands the next holder one less.
    /// </summary>
    public int mTransCount;
    /// <summary>
    /// When false, units in mTransferedUnits are excluded as targets.
    /// </summary>
    private bool mCanRepeatUnit = true;
    /// <summary>
    /// Units already visited along the chain, carried forward to each new holder.
    /// </summary>
    private List<Unit> mTransferedUnits = new List<Unit>();

    public TransferBuffBuffElement(Buff parent, Buff_Enum buffType, List<uint> buffIds, float transferRange,
        int transferCount, bool canRepeatUnit, float intervalTime)
        : base(parent, buffType, 0f) {
      this.mBuffIds = buffIds;
      this.mTransferRange = transferRange;
      this.mTransCount = transferCount;
      this.mCanRepeatUnit = canRepeatUnit;
      this.mIntervalTime = intervalTime;
    }

    public override BuffElement Clone() {
      return new TransferBuffBuffElement(null, this.mBuffType, this.mBuffIds, this.mTransferRange,
          this.mTransCount, this.mCanRepeatUnit, this.mIntervalTime);
    }

    public override bool Enter() {
      this.mCurState = BuffElementState.RUNING;
      if (this.mParent.mForceEffectInBaukup == 0 && this.mParent.mUnit.mIsBackUp == true) {
        return true;
      }

      var buffCount = this.mBuffIds.Count;
      for (var i = 0; i < buffCount; i++) {
        // The last argument names the previous holder, falling back to the source unit on the
        // first holder.
        this.mParent.mUnit.AddBuff(this.mBuffIds[i], this.mParent.mSkillID, this.mLevel,
            this.mParent.mSrcUnit, this.mParent, 1,
            this.mParent.mLastSrcUnit != null ? this.mParent.mLastSrcUnit : this.mParent.mSrcUnit);
      }

      if (!this.mCanRepeatUnit) {
        this.mTransferedUnits.Add(this.mParent.mUnit);
      }

      return true;
    }

    public override void Exit() {
      if (this.mCurState >= BuffElementState.EXIT) {
        return;
      }

      this.mCurState = BuffElementState.EXIT;
      this.mCurrentTime = 0f;
    }

    public override void Update(float deltaTime) {
      if (this.mParent.mForceEffectInBaukup == 0 && this.mParent.mUnit.mIsBackUp == true) {
        return;
      }

      switch (this.mCurState) {
        case BuffElementState.RUNING:
          // Interval 0 or a spent count takes the else branch and ends the buff.
          if (this.mIntervalTime > 0f && this.mTransCount > 0) {
            if (this.mCurrentTime > this.mIntervalTime) {
              var aroundUnitList = UnitManager.GetSingleton().GetAroundSameTeamUnits(
                  this.mParent.mUnit, this.mTransferRange, true, true);

              if (!this.mCanRepeatUnit) {
                foreach (var unit in this.mTransferedUnits) {
                  // Visited units are dropped from the candidates so the chain does not return to
                  // them.
                  aroundUnitList.Remove(unit);
                }
              }

              var attackUnitList = new List<Unit>();
              Unit transferUnit = null;
              foreach (var unit in aroundUnitList) {
                var unitDynamicModel = unit.GetDynamicModel();
                // Prefers units that are not casting a skill, or whose current skill is neither
                // invincible nor control-immune.
                if (unitDynamicModel.mCurSkill == null ||
                    (unitDynamicModel.mCurSkill != null && unitDynamicModel.mCurSkill.isSkillWuDi == false
                                                        && unitDynamicModel.mCurSkill.mInMianYiShouKong == false)) {
                  attackUnitList.Add(unit);
                }
              }

              if (attackUnitList.Count > 0) {
                var indexOfAttackUnit = UnityEngine.Random.Range(0, attackUnitList.Count);
                transferUnit = attackUnitList[indexOfAttackUnit];
              } else if (aroundUnitList.Count > 0) {
                var indexOfUnit = UnityEngine.Random.Range(0, aroundUnitList.Count);
                transferUnit = aroundUnitList[indexOfUnit];
              }

              if (transferUnit != null) {
                // The copy has no parent buff and takes this unit as its previous holder, which
                // its Enter then passes on.
                var transferBuff = transferUnit.AddBuff(this.mParent.mResId, this.mParent.mSkillID, this.mLevel,
                    this.mParent.mSrcUnit, null, 1, this.mParent.mUnit);
                if (transferBuff != null &&
                    transferBuff.mBuffElements.Count > 0) {
                  foreach (var elm in transferBuff.mBuffElements) {
                    var tempElm = elm as TransferBuffBuffElement;
                    if (tempElm != null) {
                      // For example, a count of 3 here gives 2 to the next holder. At 0 that
                      // holder's Update ends the buff.
                      tempElm.mTransCount = this.mTransCount - 1;
                      // With repeats allowed, the visited list is not copied.
                      if (this.mCanRepeatUnit) {
                        break;
                      }

                      tempElm.mTransferedUnits.AddRange(this.mTransferedUnits);

                      break;
                    }
                  }
                }

                // This holder ends its buff once a target is found, whether or not AddBuff
                // returned a buff.
                this.mParent.Exit();
              } else {
                // No target this period. With repeats allowed it retries after another interval;
                // otherwise the buff ends here.
                this.mCurrentTime -= this.mIntervalTime;
                if (!this.mCanRepeatUnit) {
                  if (this.mTransferedUnits.Count < 3) {
                    Debug.Log("<3");
                  }

                  this.mParent.Exit();
                }
              }
            }

            this.mCurrentTime += deltaTime;
          } else {
            this.mParent.Exit();
          }

          break;

        default:
          break;
      }
    }
  }
}
