using NetProto;

namespace PridaTec {
	/// <summary>
	/// Taunt element. It points the unit at the caster of the parent buff and has no per-unit
	/// source count.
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
			return true;
		}

		public override void Exit()
		{
			if (mCurState >= BuffElementState.EXIT)
			{
				return;
			}

			mCurState = BuffElementState.EXIT;
			// This clears the taunt target outright, even if another taunt is still active on the
			// unit.
			mParent.mUnit.SetChaoFengTarget(false, null);
			mIsSucess = true;
		}
		public override bool ReStart(int level)
		{
			SetLevel(level);			
			Enter();
			return true;
		}
	}
}
