using NetProto;

namespace PridaTec {
	/// <summary>
	/// Taunt element. It points the unit at the caster of the parent buff, and it clears the taunt
	/// only when the unit's last taunt source exits.
	/// </summary>
	internal class ChaoFengBuffElement : BuffElement
	{
		public int mChaoFeng;
		public ChaoFengBuffElement(Buff parent, Buff_Enum buffType, int chaoFeng)
			: base(parent, buffType, chaoFeng)
		{
			mChaoFeng = chaoFeng;
		}

		public override BuffElement Clone()
		{
			return new ChaoFengBuffElement(null, mBuffType, mChaoFeng);
		}

		public override void SetLevel(int level)
		{
			mLevel = level;
		}

		public override bool Enter()
		{
			mCurState = BuffElementState.RUNING;			
			mParent.mUnit.SetChaoFengTarget(true, mParent.mSrcUnit);
			System.Collections.Generic.List<Buff> counts;
			if (!mCounts.TryGetValue(mParent.mUnit, out counts))
			{
				counts = new System.Collections.Generic.List<Buff>();
				mCounts.Add(mParent.mUnit, counts);
			}
			if (!counts.Contains(mParent))
			{
				counts.Add(mParent);
			}
			return true;
		}

		public override void Exit()
		{
			if (mCurState >= BuffElementState.EXIT)
			{
				return;
			}

			mCurState = BuffElementState.EXIT;
			System.Collections.Generic.List<Buff> counts;
			if (mCounts.TryGetValue(mParent.mUnit, out counts))
			{
				counts.Remove(mParent);
			}
			// While another taunt is still active the unit turns to that taunt's caster.
			if (counts != null && counts.Count > 0)
			{
				mParent.mUnit.SetChaoFengTarget(true, counts[counts.Count - 1].mSrcUnit);
			}
			else
			{
				mCounts.Remove(mParent.mUnit);
				mParent.mUnit.SetChaoFengTarget(false, null);
			}
			mIsSucess = true;
		}
		public override bool ReStart(int level)
		{
			SetLevel(level);			
			Enter();
			return true;
		}

		static System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>> mCounts = new System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>>();
	}
}
