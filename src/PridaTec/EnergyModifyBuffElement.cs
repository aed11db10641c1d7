/*
 * Changes energy by mEnergyModifyBase times the parent's stack count. The target is the player who
 * owns a WuJiang unit, or for other units the MINJIANG skill. The change happens once on Enter
 * when mIntervalTime is 0, and otherwise each time the accumulated Update time passes the
 * interval. Exit applies one last pending period. ModifyEnergy is where the amount is computed and
 * routed.
 */
using System;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    //玩家能量恢复buff
    class EnergyModifyBuffElement : BuffElement
    {
        float mEnergyModifyBase;
        float mIntervalTime;
        bool mBeyongdMaxEnergy;
        float mCurrentTime;
        bool mIsShowEnergyPrompt;

        public EnergyModifyBuffElement(Buff parent, Buff_Enum buffType, float energyModifyBase, float intervalTime, bool beyondMaxEnergy, bool isShowEnergyPrompt)
           : base(parent, buffType, energyModifyBase)
        {
            mEnergyModifyBase = energyModifyBase;
            mIntervalTime = intervalTime;
            mBeyongdMaxEnergy = beyondMaxEnergy;
            mIsShowEnergyPrompt = isShowEnergyPrompt;
        }

        public override BuffElement Clone()
        {
            EnergyModifyBuffElement temp = new EnergyModifyBuffElement(null, mBuffType, mEnergyModifyBase, mIntervalTime, mBeyongdMaxEnergy, mIsShowEnergyPrompt);
            return temp;
        }

        public override void SetLevel(int level)
        {
            mLevel = level;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            if (mIntervalTime == 0)//瞬间执行一次
            {
                ModifyEnergy();
            }
            return true;
        }

        #region 恢复玩家或者怪物指挥官能量
        void ModifyEnergy()
        {
            // Example: base 5 and stack 3 give 15. If prompts are enabled, the floating text shows
            // the string-table label followed by +15.0.
            float incEnergy = mEnergyModifyBase * mParent.mCurrentStack;
            // This GetType is the unit's own method returning the game's UnitType enum. Every
            // other unit type goes to the MINJIANG skill branch.
            if (mParent.mUnit.GetType() == UnitType.UT_WuJiang)
            {
                WuJiang wj = mParent.mUnit as WuJiang;
                if (wj.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid)
                {
                    PlayState.mainPlayer.ModifyEnergy(incEnergy, mBeyongdMaxEnergy);
                }
                else//多人模式对其他玩家的加能量处理
                {
                    Singleton<MatchPlayerManager>.GetSingleton().GetMatchPlayerByGuid(wj.ParentPlayerGUID).ModifyEnergy(incEnergy, mBeyongdMaxEnergy);
                }
                if (mIsShowEnergyPrompt)
                {
                    string tStr = incEnergy.ToString("F1");
                    // The sign test uses the base value, and ToString keeps the minus sign. A base
                    // of -2 therefore shows the label followed by -2.0, with no plus.
                    if (mEnergyModifyBase > 0)
                    {
                        mParent.mUnit.CreateWaveHp(StrTable.getStr(100023) + "+" + tStr, WAVEHPTYPE.ZiSe, "", false, false, false, true);
                    }
                    else
                    {
                        mParent.mUnit.CreateWaveHp(StrTable.getStr(100023) + tStr, WAVEHPTYPE.ZiSe, "", false, false, false, true);
                    }
                }
            }
            else
            {
                Monster.SkillCD tMonstrSkillCD = mParent.mUnit.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Monster.SkillCD;
                if (tMonstrSkillCD != null)
                {
                    tMonstrSkillCD.AddEnergy(incEnergy, -1);
                }
            }
        }
        #endregion

        public override void Update(float deltaTime)
        {
            switch (mCurState)
            {
                case BuffElementState.RUNING:
                    if (mIntervalTime > 0)
                    {
                        // The check runs before deltaTime is added, so at most one application
                        // happens per Update call and leftover time carries over.
                        if (mCurrentTime > mIntervalTime)
                        {
                            mCurrentTime -= mIntervalTime;
                            ModifyEnergy();
                        }
                        mCurrentTime += deltaTime;
                    }
                    break;

            }
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT)
            {
                return;
            }
            mCurState = BuffElementState.EXIT;

            // Applies a period that already exceeded the interval but was not yet consumed by
            // Update.
            if (mIntervalTime > 0)
            {
                if (mCurrentTime > mIntervalTime)
                {
                    mCurrentTime -= mIntervalTime;
                    ModifyEnergy();
                }
            }
        }

        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            int tEnergyModifayBase = 0;
            return tEnergyModifayBase;
        }
    }
}
