/*
 * Puts the parent buff's unit into the ChenMo state unless the unit's IsMianYiChenMo value is at
 * least this element's mChenMo. A static dictionary keyed by unit lists the parent buffs that
 * currently hold the state. Enter adds the parent buff to that list only when it succeeds. Exit
 * removes it, and setIsChenMo(false) runs only when the list becomes empty, so overlapping buffs
 * keep the unit in the state until the last one exits.
 */
using NetProto;

namespace PridaTec {
	internal class ChenMoBuffElement : BuffElement
	{
		public int mChenMo;
		public ChenMoBuffElement(Buff parent, Buff_Enum buffType, int chenMo)
			: base(parent, buffType, chenMo)
		{
			mChenMo = chenMo;
		}

		public override BuffElement Clone()
		{
			return new ChenMoBuffElement(null, mBuffType, mChenMo);
		}

		public override void SetLevel(int level)
		{
			mLevel = level;
		}

		public override bool Enter()
		{
			mCurState = BuffElementState.RUNING;
			//处理免疫沉默buff
			bool bSuccess = false;
			// Equal values count as immune: mChenMo 2 against IsMianYiChenMo 2 fails, while
			// against 1 it succeeds.
			if (mChenMo <= mParent.mUnit.IsMianYiChenMo)
			{
				bSuccess = false;
			}
			else
			{
				bSuccess = true;
				mParent.mUnit.setIsChenMo(true);
			}
			// mIsSucess only changes from false to true here, so after an earlier success a
			// blocked ReStart leaves it true and the element running until Exit clears it.
			if (!mIsSucess)
			{
				mIsSucess = bSuccess;
			}
			if (!mIsSucess)
			{
				mCurState = BuffElementState.EXIT;
			}

			if (bSuccess)
			{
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
			}

			return bSuccess;
		}

		public override void Exit()
		{
			if (mCurState >= BuffElementState.EXIT)
			{
				return;
			}

			mCurState = BuffElementState.EXIT;
			System.Collections.Generic.List<Buff> counts;
			// Only a successful Enter added the buff to the list, so an element that never
			// succeeded leaves the unit's state alone.
			if (mIsSucess && mCounts.TryGetValue(mParent.mUnit, out counts))
			{
				counts.Remove(mParent);
				if (counts.Count == 0)
				{
					mParent.mUnit.setIsChenMo(false);
					mCounts.Remove(mParent.mUnit);
				}
			}
			mIsSucess = false;
		}
		public override bool ReStart(int level)
		{
			SetLevel(level);
			return Enter();
		}
		static System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>> mCounts = new System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>>();
	}
}
