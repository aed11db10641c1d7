/*
 * Gives the parent buff's unit the value mMianYiJiDao through setIsMianYiJiDao for as long as the
 * unit's static per-unit list holds at least one such buff. The last Exit resets it to 0. Enter
 * always returns true and lists the parent buff once. The base class is constructed with 0, not
 * with this element's value.
 */
using NetProto;

namespace PridaTec {
	/// <summary>
	/// 免疫击倒免疫击倒，免疫击倒特性，处理单位身上的免疫击倒buff子元素
	/// </summary>
	internal class MianYiJiDaoBuffElement : BuffElement
	{
		public int mMianYiJiDao;
		public MianYiJiDaoBuffElement(Buff parent, Buff_Enum buffType, int mianYiJiDao) : base(parent, buffType, 0)
		{
			mMianYiJiDao = mianYiJiDao;
		}

		public override BuffElement Clone()
		{
			return new MianYiJiDaoBuffElement(null, mBuffType, mMianYiJiDao);
		}

		public override bool Enter()
		{
			mCurState = BuffElementState.RUNING;

			System.Collections.Generic.List<Buff> counts;
			if (mCounts.TryGetValue(mParent.mUnit, out counts))
			{
				if (!counts.Contains(mParent))
				{
					counts.Add(mParent);
				}
			}
			else
			{
				mCounts.Add(mParent.mUnit, new System.Collections.Generic.List<Buff>());
				mCounts[mParent.mUnit].Add(mParent);
			}
			// Overlapping buffs each write on Enter, so the value from the most recent Enter stays
			// until the list empties.
			mParent.mUnit.setIsMianYiJiDao(mMianYiJiDao);
			return true;
		}
		public override void Exit()
		{
			// Guarding on the state keeps a repeated Exit from touching the list a second time.
			if (mCurState >= BuffElementState.EXIT)
			{
				return;
			}

			mCurState = BuffElementState.EXIT;
			mCounts[mParent.mUnit].Remove(mParent);
			if (mCounts[mParent.mUnit].Count == 0)
			{
				mParent.mUnit.setIsMianYiJiDao(0);
				mCounts.Remove(mParent.mUnit);
			}
		}

		static System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>> mCounts = new System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>>();
	}
}
