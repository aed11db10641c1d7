/*
 * Applies mMianYiYunXuan to the parent buff's unit through setIsMianYiYunXun while the unit's
 * static list holds any such buff. The value is reset to 0 when the last one exits. Enter always
 * returns true and lists the parent buff only once. The value passed to the base constructor is 0,
 * not mMianYiYunXuan.
 */
using NetProto;

namespace PridaTec {
	/// <summary>
	/// 免疫眩晕免疫眩晕，免疫眩晕特性，处理单位身上的免疫眩晕buff子元素
	/// </summary>
	internal class MianYiYunXuanBuffElement : BuffElement
	{
		public int mMianYiYunXuan;
		public MianYiYunXuanBuffElement(Buff parent, Buff_Enum buffType, int mianYiYunXuan) : base(parent, buffType, 0)
		{
			mMianYiYunXuan = mianYiYunXuan;
		}

		public override BuffElement Clone()
		{
			return new MianYiYunXuanBuffElement(null, mBuffType, mMianYiYunXuan);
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
			// Each Enter overwrites the value. Later exits that leave other buffs listed do not
			// restore an earlier one.
			mParent.mUnit.setIsMianYiYunXun(mMianYiYunXuan);

			return true;
		}
		public override void Exit()
		{
			// Exit runs once; after the state is EXIT, further calls change nothing.
			if (mCurState >= BuffElementState.EXIT)
			{
				return;
			}

			mCurState = BuffElementState.EXIT;
			mCounts[mParent.mUnit].Remove(mParent);
			if (mCounts[mParent.mUnit].Count == 0)
			{
				mParent.mUnit.setIsMianYiYunXun(0);
				mCounts.Remove(mParent.mUnit);
			}
		}

		static System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>> mCounts = new System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>>();
	}
}
