/*
 * Raises the energy-gain ratio for whoever owns the buffed unit. For a WuJiang that is the local
 * player or a match player; for a Monster it is its MINJIANG skill. Each owner keeps a dictionary
 * of ratios keyed by buff element. Enter writes this element's ratio times the parent's current
 * stack, and Exit removes it. Both then rebuild the effective ratio from the stored original as
 * original * (1 + sum of all entries), so entries from several buffs add together.
 */
using System;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    //buff增加获得能量的比例
    class EnergyAddRatioModifyBuffElement : BuffElement
    {
        float mRatio;
        public EnergyAddRatioModifyBuffElement(Buff parent, Buff_Enum buffType, float ratio)
            : base(parent, buffType, 0)
        {
            mRatio = ratio;
        }

        public override BuffElement Clone()
        {
            EnergyAddRatioModifyBuffElement temp = new EnergyAddRatioModifyBuffElement(mParent, mBuffType, mRatio);
            return temp;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            //只有武将才有能量获得时的修正
            if (mParent.mUnit as WuJiang != null)
            {
                // The local player is matched by GUID. Otherwise the match players are searched,
                // and only the first one with a matching GUID is updated.
                if (((WuJiang)mParent.mUnit).ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid)
                {
                    // The indexer overwrites this element's entry, so a repeated Enter replaces
                    // the value instead of adding to it. The stack is read only at that moment.
                    // Example: original 1.0, this entry 0.1 * stack 2 = 0.2, plus another entry of
                    // 0.1, gives 1.0 * 1.3 = 1.3.
                    PlayState.mainPlayer.mBuffAddEnergyRatio[this] = mRatio * mParent.mCurrentStack;
                    float tTotalValue = 0f;
                    foreach (KeyValuePair<BuffElement, float> item in PlayState.mainPlayer.mBuffAddEnergyRatio)
                    {
                        tTotalValue += item.Value;
                    }
                    PlayState.mainPlayer.mEnergyIncRatio = PlayState.mainPlayer.mOrigEnergyIncRatio * (1 + tTotalValue);
                }
                else//多人模式，增加其他玩家能量获得比例
                {
                    foreach (var item in Singleton<MatchPlayerManager>.GetSingleton().mPlayers)
                    {
                        if (((WuJiang)mParent.mUnit).ParentPlayerGUID == item.TargetGuid)
                        {
                            item.Attribute.mBuffAddEnergyRatio[this] = mRatio * mParent.mCurrentStack;
                            float tTotalValue = 0f;
                            foreach (KeyValuePair<BuffElement, float> tItem in item.Attribute.mBuffAddEnergyRatio)
                            {
                                tTotalValue += tItem.Value;
                            }
                            item.Attribute.mEnergyIncRatio = item.Attribute.mOriEnergyIncRatio * (1 + tTotalValue);
                            break;
                        }
                    }
                }
            }

            //怪物的能量获得时的修正
            Monster tMonster = mParent.mUnit as Monster;
            // This is checked separately from the WuJiang branch, so a unit of neither type
            // changes no ratio.
            if (tMonster != null)
            {
                tMonster.mBuffAddEnergyRatio[this] = mRatio * mParent.mCurrentStack;
                float tTotalValue = 0f;
                foreach (KeyValuePair<BuffElement, float> item in tMonster.mBuffAddEnergyRatio)
                {
                    tTotalValue += item.Value;
                }
                // A monster keeps its effective ratio on its MINJIANG skill. If it has no such
                // skill, only the dictionary entry changes.
                Monster.SkillCD tMonstrSkillCD = tMonster.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Monster.SkillCD;
                if (tMonstrSkillCD != null)
                {
                    tMonstrSkillCD.mEnergyIncRatio = tMonstrSkillCD.mOriEnergyIncRatio * (1 + tTotalValue);
                }
            }
            return true;
        }

        /// <summary>
        /// Mirrors Enter. Removing the key and summing again gives back the original ratio once no
        /// entries remain, for example 1.0 * (1 + 0) = 1.0.
        /// </summary>
        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT)
            {
                return;
            }
            mCurState = BuffElementState.EXIT;
            if (mParent.mUnit as WuJiang != null)
            {
                if (((WuJiang)mParent.mUnit).ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid)
                {
                    PlayState.mainPlayer.mBuffAddEnergyRatio.Remove(this);
                    float tTotalValue = 0f;
                    foreach (KeyValuePair<BuffElement, float> item in PlayState.mainPlayer.mBuffAddEnergyRatio)
                    {
                        tTotalValue += item.Value;
                    }
                    PlayState.mainPlayer.mEnergyIncRatio = PlayState.mainPlayer.mOrigEnergyIncRatio * (1 + tTotalValue);
                }
                else//多人模式，增加其他玩家能量获得比例
                {
                    foreach (var item in Singleton<MatchPlayerManager>.GetSingleton().mPlayers)
                    {
                        if (((WuJiang)mParent.mUnit).ParentPlayerGUID == item.TargetGuid)
                        {
                            item.Attribute.mBuffAddEnergyRatio.Remove(this);
                            float tTotalValue = 0f;
                            foreach (KeyValuePair<BuffElement, float> tItem in item.Attribute.mBuffAddEnergyRatio)
                            {
                                tTotalValue += tItem.Value;
                            }
                            item.Attribute.mEnergyIncRatio = item.Attribute.mOriEnergyIncRatio * (1 + tTotalValue);
                            break;
                        }
                    }
                }
            }

            Monster tMonster = mParent.mUnit as Monster;
            if (tMonster != null)
            {
                tMonster.mBuffAddEnergyRatio.Remove(this);
                float tTotalValue = 0f;
                foreach (KeyValuePair<BuffElement, float> item in tMonster.mBuffAddEnergyRatio)
                {
                    tTotalValue += item.Value;
                }
                Monster.SkillCD tMonstrSkillCD = tMonster.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Monster.SkillCD;
                if (tMonstrSkillCD != null)
                {
                    tMonstrSkillCD.mEnergyIncRatio = tMonstrSkillCD.mOriEnergyIncRatio * (1 + tTotalValue);
                }
            }
        }
    }
}
