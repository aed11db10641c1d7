/*
 * Overrides a WuJiang unit's attack range while any buff carrying this element is active, and
 * restores the configured range when the last such buff leaves. A static map shared by every
 * instance lists, for each unit, the parent buffs that currently hold an override. Enter registers
 * the parent and writes the range. Exit unregisters it and restores the configured range only once
 * the unit's list is empty.
 */
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    internal class AttackRangeChangeBuffElement : BuffElement
    {
        public PublicEnum.HeroAttackRange mAttackRange;

        public AttackRangeChangeBuffElement(Buff parent, Buff_Enum buffType, PublicEnum.HeroAttackRange attackRange)
            : base(parent, buffType, 0)
        {
            mAttackRange = attackRange;
        }

        public override BuffElement Clone()
        {
            return new AttackRangeChangeBuffElement(null, mBuffType, mAttackRange);
        }

        /// <summary>
        /// Keyed by unit and shared across all instances. An entry is removed as soon as its list
        /// becomes empty, so a present key always means at least one override is active.
        /// </summary>
        private static Dictionary<Unit, List<Buff>> mCounts = new Dictionary<Unit, List<Buff>>();

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            List<Buff> counts;
            if (mCounts.TryGetValue(mParent.mUnit, out counts))
            {
                // The Contains check keeps a parent listed only once, even if Enter runs again for
                // it.
                if (!counts.Contains(mParent))
                {
                    counts.Add(mParent);
                }
            }
            else
            {
                mCounts.Add(mParent.mUnit, new List<Buff>());
                mCounts[mParent.mUnit].Add(mParent);
            }

            var wuJiang = mParent.mUnit as WuJiang;
            if (wuJiang != null)
            {
                // The most recent Enter sets the range. Exiting one of several overlapping buffs
                // leaves the current range in place, because restoring waits for an empty list.
                wuJiang.AttackRange = mAttackRange;
            }

            return true;
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT_MAX)
                return;

            mCurState = BuffElementState.EXIT;

            // Exit relies on Enter having added this unit. The indexer throws KeyNotFoundException
            // if the entry is absent.
            mCounts[mParent.mUnit].Remove(mParent);
            if (mCounts[mParent.mUnit].Count == 0)
            {
                var wuJiang = mParent.mUnit as WuJiang;
                if (wuJiang != null)
                {
                    // The fallback is the range from the WuJiang's property config, not any value
                    // that was set before.
                    wuJiang.AttackRange = wuJiang.Attribute.mWuJiangPropertyCfg.mAttackRange;
                }

                mCounts.Remove(mParent.mUnit);
            }
        }
    }
}
