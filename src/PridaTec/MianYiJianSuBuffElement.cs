/*
 * Sets the parent buff's unit to mMianYiJianSu via setIsMianYiJianSu while a static list for that
 * unit holds any such buff. When the last one exits, it resets the value to 0 and removes the
 * unit's entry. Enter always returns true and adds the parent buff only once. The base class
 * receives 0 rather than this element's value.
 */
using NetProto;

namespace PridaTec {
	/// <summary>
	/// 免疫减速免疫减速，免疫减速特性，处理单位身上的免疫减速buff子元素
	/// </summary>
	internal class MianYiJianSuBuffElement : BuffElement
	{
		public int mMianYiJianSu;
		public MianYiJianSuBuffElement(Buff parent, Buff_Enum buffType, int mianYiJianSu) : base(parent, buffType, 0)
		{
			mMianYiJianSu = mianYiJianSu;
		}

		public override BuffElement Clone()
		{
			return new MianYiJianSuBuffElement(null, mBuffType, mMianYiJianSu);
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
			// Each Enter replaces the unit's value. When an exiting buff leaves others behind, its
			// removal does not rewrite the value.
			mParent.mUnit.setIsMianYiJianSu(mMianYiJianSu);
			return true;
		}
		public override void Exit()
		{
			// Makes Exit run once: after the state reaches EXIT, later calls leave the list alone.
			if (mCurState >= BuffElementState.EXIT)
			{
				return;
			}

			mCurState = BuffElementState.EXIT;
			mCounts[mParent.mUnit].Remove(mParent);
			if (mCounts[mParent.mUnit].Count == 0)
			{
				mParent.mUnit.setIsMianYiJianSu(0);
				mCounts.Remove(mParent.mUnit);
			}
		}

		static System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>> mCounts = new System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>>();
	}
}
