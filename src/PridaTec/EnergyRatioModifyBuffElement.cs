/*
 * Changes player energy by a fraction of the local player's maximum energy. This happens once on
 * Enter when mIntervalTime is 0, and otherwise once per interval in Update. The amount is always
 * computed from PlayState.mainPlayer's mMaxEnergy. A WuJiang unit routes it to the local player or
 * the match player with the same GUID, and any other unit type credits the local player. Enter and
 * Update repeat the same computation, routing and optional floating prompt inline.
 */
using System;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    //玩家能量恢复buff
    class EnergyRatioModifyBuffElement : BuffElement
    {
        float mEnergyModifyBase;
        bool mBeyongdMaxEnergy;
        bool mIsShowEnergyPrompt;
        float mIntervalTime;
        float mCurrentTime;

        public EnergyRatioModifyBuffElement(Buff parent, Buff_Enum buffType, float energyModifyBase, float intervalTime, bool beyongdMaxEnergy, bool isShowEnergyPrompt)
            : base(parent, buffType, energyModifyBase)
        {
            mEnergyModifyBase = energyModifyBase;
            mIntervalTime = intervalTime;
            mBeyongdMaxEnergy = beyongdMaxEnergy;
            mIsShowEnergyPrompt = isShowEnergyPrompt;
        }

        public override BuffElement Clone()
        {
            EnergyRatioModifyBuffElement temp = new EnergyRatioModifyBuffElement(null, mBuffType, mEnergyModifyBase, mIntervalTime, mBeyongdMaxEnergy, mIsShowEnergyPrompt);
            return temp;
        }

        /// <summary>
        /// Only records the level. The energy amount does not depend on it.
        /// </summary>
        public override void SetLevel(int level)
        {
            mLevel = level;
        }

        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            return 0;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            if (mIntervalTime == 0)//瞬间执行一次
            {
                // The product is cast to int before stacking. Example: max 100, base 0.15 and
                // stack 2 give 15 * 2 = 30. Max 10 gives (int)1.5 = 1, so 2 in total.
                int incEnergy = (int)(PlayState.mainPlayer.Attribute.mMaxEnergy * mEnergyModifyBase) * mParent.mCurrentStack;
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
                }
                else
                {
                    PlayState.mainPlayer.ModifyEnergy(incEnergy, mBeyongdMaxEnergy);
                }
                if (mIsShowEnergyPrompt)
                {
                    // incEnergy is an int, so F1 formats 30 as 30.0. The sign test uses the
                    // computed amount, so 0 shows without a plus and a negative value shows its
                    // own minus.
                    string tStr = incEnergy.ToString("F1");
                    if (incEnergy > 0)
                    {
                        mParent.mUnit.CreateWaveHp(StrTable.getStr(100023) + "+" + tStr, WAVEHPTYPE.ZiSe, "", false, false, false, true);
                    }
                    else
                    {
                        mParent.mUnit.CreateWaveHp(StrTable.getStr(100023) + tStr, WAVEHPTYPE.ZiSe, "", false, false, false, true);
                    }
                }
            }
            return true;
        }

        public override void Update(float deltaTime)
        {
            switch (mCurState)
            {
                case BuffElementState.RUNING:
                    if (mIntervalTime > 0)
                    {
                        // The check runs before deltaTime is added, so at most one application
                        // happens per Update call and the leftover time is kept for the next
                        // period.
                        if (mCurrentTime > mIntervalTime)
                        {
                            mCurrentTime -= mIntervalTime;
                            // Max energy is read again on each tick, so a change to the local
                            // player's maximum changes the amount of later ticks.
                            int incEnergy = (int)(PlayState.mainPlayer.Attribute.mMaxEnergy * mEnergyModifyBase) * mParent.mCurrentStack;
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
                            }
                            else
                            {
                                PlayState.mainPlayer.ModifyEnergy(incEnergy, mBeyongdMaxEnergy);
                            }
                            if (mIsShowEnergyPrompt)
                            {
                                string tStr = incEnergy.ToString("F1");
                                if (incEnergy > 0)
                                {
                                    mParent.mUnit.CreateWaveHp(StrTable.getStr(100023) + "+" + tStr, WAVEHPTYPE.ZiSe, "", false, false, false, true);
                                }
                                else
                                {
                                    mParent.mUnit.CreateWaveHp(StrTable.getStr(100023) + tStr, WAVEHPTYPE.ZiSe, "", false, false, false, true);
                                }
                            }
                        }
                        mCurrentTime += deltaTime;
                    }
                    break;
            }
        }
    }
}
