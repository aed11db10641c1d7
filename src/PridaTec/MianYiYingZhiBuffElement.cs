/*
 * Holds the parent buff's unit at mMianYiYingZhi through setIsMianYiYingZhi while at least one
 * such buff is tracked for it. A static dictionary keyed by unit lists the buffs. Enter adds the
 * parent buff once and always succeeds. Exit removes it and writes 0 only when the list empties.
 * The base constructor gets 0.
 */
using NetProto;

namespace PridaTec {
	/// <summary>
	/// 免疫硬直免疫硬直，免疫硬直特性，处理单位身上的免疫硬直buff子元素
	/// </summary>
	internal class MianYiYingZhiBuffElement : BuffElement
	{
		public int mMianYiYingZhi;
		public MianYiYingZhiBuffElement(Buff parent, Buff_Enum buffType, int mianYiYingZhi) : base(parent, buffType, 0)
		{
			mMianYiYingZhi = mianYiYingZhi;
		}

		public override BuffElement Clone()
		{
			return new MianYiYingZhiBuffElement(null, mBuffType, mMianYiYingZhi);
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
			// The most recent Enter sets the value. An exit that does not empty the list leaves
			// that value in place.
			mParent.mUnit.setIsMianYiYingZhi(mMianYiYingZhi);
			return true;
		}
		public override void Exit()
		{
			// A repeated Exit returns here, so the unit's list is changed only once per element.
			if (mCurState >= BuffElementState.EXIT)
			{
				return;
			}

			mCurState = BuffElementState.EXIT;
			mCounts[mParent.mUnit].Remove(mParent);
			if (mCounts[mParent.mUnit].Count == 0)
			{
				mParent.mUnit.setIsMianYiYingZhi(0);
				mCounts.Remove(mParent.mUnit);
			}
		}

		static System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>> mCounts = new System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>>();
	}
}
