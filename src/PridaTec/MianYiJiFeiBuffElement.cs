/*
 * Writes mMianYiJiFei to the parent buff's unit with setIsMianYiJiFei on every Enter. It writes 0
 * when the last buff in the unit's static list exits. The list is keyed by unit and holds each
 * parent buff once, so overlapping buffs keep the value set until all of them have exited. The
 * base constructor receives 0.
 */
using NetProto;

namespace PridaTec {
	/// <summary>
	/// 免疫击飞免疫击飞，免疫击飞特性，处理单位身上的免疫击飞buff子元素
	/// </summary>
	internal class MianYiJiFeiBuffElement : BuffElement
	{
		public int mMianYiJiFei;
		public MianYiJiFeiBuffElement(Buff parent, Buff_Enum buffType, int mianYiJiFei) : base(parent, buffType, 0)
		{
			mMianYiJiFei = mianYiJiFei;
		}

		public override BuffElement Clone()
		{
			return new MianYiJiFeiBuffElement(null, mBuffType, mMianYiJiFei);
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
			// Whichever buff entered last decides the value. Earlier buffs' values are not
			// restored when it exits while others remain.
			mParent.mUnit.setIsMianYiJiFei(mMianYiJiFei);
			return true;
		}
		public override void Exit()
		{
			// Once in EXIT, further Exit calls return immediately, so the buff is never removed
			// twice.
			if (mCurState >= BuffElementState.EXIT)
			{
				return;
			}

			mCurState = BuffElementState.EXIT;
			mCounts[mParent.mUnit].Remove(mParent);
			if (mCounts[mParent.mUnit].Count == 0)
			{
				mParent.mUnit.setIsMianYiJiFei(0);
				mCounts.Remove(mParent.mUnit);
			}
		}

		static System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>> mCounts = new System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>>();
	}
}
