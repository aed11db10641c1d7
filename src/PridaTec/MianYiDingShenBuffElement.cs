/*
 * Sets the unit's MianYiDingShen value to mMianYiDingShen while at least one such buff is on it,
 * and back to 0 when the last leaves. Buffs are tracked per unit in a static dictionary of lists.
 * Enter adds the parent buff once, and Exit removes it. The base constructor receives 0, and the
 * real value is held in mMianYiDingShen.
 */
using NetProto;

namespace PridaTec {
	/// <summary>
	/// 免疫定身免疫定身，免疫定身特性，处理单位身上的免疫定身buff子元素
	/// </summary>
	internal class MianYiDingShenBuffElement : BuffElement
	{
		public int mMianYiDingShen;
		public MianYiDingShenBuffElement(Buff parent, Buff_Enum buffType, int mianYiDingShen) : base(parent, buffType, 0)
		{
			mMianYiDingShen = mianYiDingShen;
		}

		public override BuffElement Clone()
		{
			return new MianYiDingShenBuffElement(null, mBuffType, mMianYiDingShen);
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
			// The latest Enter overwrites the value. An Exit that leaves other buffs in the list
			// does not write any value back.
			mParent.mUnit.setIsMianYiDingShen(mMianYiDingShen);
			return true;
		}
		public override void Exit()
		{
			// A second Exit returns at once, so the buff is never removed from the list twice.
			if (mCurState >= BuffElementState.EXIT)
			{
				return;
			}

			mCurState = BuffElementState.EXIT;
			mCounts[mParent.mUnit].Remove(mParent);
			if (mCounts[mParent.mUnit].Count == 0)
			{
				mParent.mUnit.setIsMianYiDingShen(0);
				mCounts.Remove(mParent.mUnit);
			}
		}

		static System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>> mCounts = new System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>>();
	}
}
