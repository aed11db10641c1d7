/*
 * Changes a player's maximum energy by a fixed amount times the parent buff's current stack, and
 * shows the change as floating text on the unit. For a WuJiang unit, the player is the main player
 * when its parent GUID matches. Otherwise it is the match player with that GUID. For any other
 * unit type it is the main player. Exit applies the negation of the amount stored at Enter.
 */
using NetProto;
using UnityEngine;

namespace PridaTec {
  // 怒气上限
  internal class EnergyMaxModifyBuffElement : BuffElement {
    public int mEnergyMaxModify;
    /// <summary>
    /// Amount actually applied at Enter. Exit undoes it even if the stack count has changed since.
    /// </summary>
    private int realModifyValue;

    public EnergyMaxModifyBuffElement(Buff parent, Buff_Enum buffType, int energyMaxModify)
        : base(parent, buffType, energyMaxModify) {
      this.mEnergyMaxModify = energyMaxModify;
    }

    public override void SetLevel(int level) {
      this.mLevel = level;
    }

    public override BuffElement Clone() {
      return new EnergyMaxModifyBuffElement(null, this.mBuffType, this.mEnergyMaxModify);
    }

    public override bool Enter() {
      this.mCurState = BuffElementState.RUNING;
      // For example, 10 per stack with 3 stacks gives 30.
      this.realModifyValue = this.mEnergyMaxModify * this.mParent.mCurrentStack;;
      if (this.mParent.mUnit.GetType() == UnitType.UT_WuJiang) {
        var wuJiang = this.mParent.mUnit as WuJiang;
        if (wuJiang.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid) {
          PlayState.mainPlayer.ModifyEnergyMax(this.realModifyValue);
        } else {
          Singleton<MatchPlayerManager>.GetSingleton().GetMatchPlayerByGuid(wuJiang.ParentPlayerGUID)
              .ModifyEnergyMax(this.realModifyValue);
        }
      } else {
        PlayState.mainPlayer.ModifyEnergyMax(this.realModifyValue);
      }

      // Positive values get an explicit plus; negative ones already print their own minus. For
      // example, -5 shows as the label followed by -5.
      if (this.realModifyValue > 0) {
        this.mParent.mUnit.CreateWaveHp(StrTable.getStr(100025) + "+" + this.realModifyValue, WAVEHPTYPE.HuangSe, "");
      } else {
        this.mParent.mUnit.CreateWaveHp(StrTable.getStr(100025) + this.realModifyValue, WAVEHPTYPE.HuangSe, "");
      }
      return true;
    }

    public override bool ReStart(int level) {
      // Removes the old stacked amount before applying the new one. The level argument is not
      // used.
      this.Exit();
      return this.Enter();
    }

    public override void Exit() {
      if (this.mCurState >= BuffElementState.EXIT) {
        return;
      }

      this.mCurState = BuffElementState.EXIT;
      if (this.mParent.mUnit.GetType() == UnitType.UT_WuJiang) {
        var wuJiang = this.mParent.mUnit as WuJiang;
        if (wuJiang.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid) {
          PlayState.mainPlayer.ModifyEnergyMax(-this.realModifyValue);
        } else {
          Singleton<MatchPlayerManager>.GetSingleton().GetMatchPlayerByGuid(wuJiang.ParentPlayerGUID)
              .ModifyEnergyMax(-this.realModifyValue);
        }
      } else {
        PlayState.mainPlayer.ModifyEnergyMax(-this.realModifyValue);
      }

      // Text mirrors the removal: applying +30 now shows -30, and applying -5 shows +5.
      if (this.realModifyValue > 0) {
        this.mParent.mUnit.CreateWaveHp(StrTable.getStr(100025) + "-" + this.realModifyValue, WAVEHPTYPE.HuangSe, "");
      } else {
        this.mParent.mUnit.CreateWaveHp(StrTable.getStr(100025) + "+" + (-this.realModifyValue), WAVEHPTYPE.HuangSe,
            "");
      }
    }
  }
}
