/*
 * Puts the parent buff's unit into the DingShen state, and sets setNoRotate from this element's
 * flag, unless the unit's IsMianYiDingShen value is at least mDingShen. Each successful Enter adds
 * the parent buff to a static list keyed by unit. Exit removes it, and only an empty list clears
 * both DingShen and NoRotate. While several such buffs overlap, each Enter overwrites NoRotate
 * with its own flag.
 */
using NetProto;

namespace PridaTec {
	internal class DingShenBuffElement : BuffElement
	{
		int mDingShen;
		bool mNoRotate;
		public DingShenBuffElement(Buff parent, Buff_Enum buffType, int dingShen, bool noRotate)
			: base(parent, buffType, dingShen)
		{
			mDingShen = dingShen;
			mNoRotate = noRotate;
		}

		public override void SetLevel(int level)
		{
			mLevel = level;
		}

		public override BuffElement Clone()
		{
			return new DingShenBuffElement(null, mBuffType, mDingShen, mNoRotate);
		}

		public override bool Enter()
		{
			mCurState = BuffElementState.RUNING;

			//处理免疫定身buff			
			bool bSuccess = false;
			// Equal values count as immune: mDingShen 3 against IsMianYiDingShen 3 fails.
			if (mDingShen <= mParent.mUnit.IsMianYiDingShen)
			{
				bSuccess = false;
			}
			else
			{
				bSuccess = true;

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
				mParent.mUnit.setInDingShen(true);
				mParent.mUnit.setNoRotate(mNoRotate);
			}
			if (!mIsSucess)
			{
				mIsSucess = bSuccess;
			}
			if (!mIsSucess)
			{
				mCurState = BuffElementState.EXIT;
			}
		
			// Returns mIsSucess rather than this call's result, so a ReStart that immunity blocks
			// still returns true if an earlier Enter succeeded with no Exit in between.
			return mIsSucess;
		}

		public override void Exit()
		{
			if (mCurState >= BuffElementState.EXIT)
			{
				return;
			}

			mCurState = BuffElementState.EXIT;
			if (mIsSucess)
			{
				// Indexes the dictionary directly. A successful Enter created the unit's entry,
				// and it is removed only once its list is empty.
				mCounts[mParent.mUnit].Remove(mParent);
				if (mCounts[mParent.mUnit].Count == 0)
				{
					mParent.mUnit.setInDingShen(false);
					mParent.mUnit.setNoRotate(false);
					mCounts.Remove(mParent.mUnit);
				}
			}

			// Exit clears mIsSucess, so a later ReStart counts as a success only when
			// immunity allows it.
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
