/*
 * Keeps the parent buff's unit at mMianYiJiTui through setIsMianYiJiTui while any such buff is
 * listed for it in a static per-unit dictionary. It drops the value to 0 and the dictionary entry
 * when the last one exits. Enter always succeeds. The base constructor is passed 0, so this
 * element's value is kept only in mMianYiJiTui.
 */
using NetProto;

namespace PridaTec {
	/// <summary>
	/// 免疫击退免疫击退，免疫击退特性，处理单位身上的免疫击退buff子元素
	/// </summary>
	internal class MianYiJiTuiBuffElement : BuffElement
	{
		public int mMianYiJiTui;
		public MianYiJiTuiBuffElement(Buff parent, Buff_Enum buffType, int mianYiJiTui) : base(parent, buffType, 0)
		{
			mMianYiJiTui = mianYiJiTui;
		}

		public override BuffElement Clone()
		{
			return new MianYiJiTuiBuffElement(null, mBuffType, mMianYiJiTui);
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
			// Overwritten by each Enter. With two overlapping buffs of 2 and 5 entering in that
			// order, the unit holds 5 even after the 5 buff exits, until the 2 buff exits too.
			mParent.mUnit.setIsMianYiJiTui(mMianYiJiTui);
			return true;
		}
		public override void Exit()
		{
			// The state check stops a repeated Exit from removing the buff or resetting the value
			// again.
			if (mCurState >= BuffElementState.EXIT)
			{
				return;
			}

			mCurState = BuffElementState.EXIT;
			mCounts[mParent.mUnit].Remove(mParent);
			if (mCounts[mParent.mUnit].Count == 0)
			{
				mParent.mUnit.setIsMianYiJiTui(0);
				mCounts.Remove(mParent.mUnit);
			}
		}

		static System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>> mCounts = new System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>>();
	}
}
