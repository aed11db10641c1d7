/*
 * Puts the parent buff's unit into the JiaoXie state with no immunity check. Overlapping buffs are
 * counted per unit in a static dictionary, so the state is cleared only when the last one exits.
 * Enter always succeeds and registers the parent buff; Exit unregisters it.
 */
using NetProto;

namespace PridaTec {
	internal class JiaoXieBuffElement : BuffElement
	{
		public int mJiaoXie;
		public JiaoXieBuffElement(Buff parent, Buff_Enum buffType, int jiaoXie)
			: base(parent, buffType, jiaoXie)
		{
			mJiaoXie = jiaoXie;
		}

		public override BuffElement Clone()
		{
			return new JiaoXieBuffElement(null, mBuffType, mJiaoXie);
		}

		public override void SetLevel(int level)
		{
			mLevel = level;
		}

		public override bool Enter()
		{
			mCurState = BuffElementState.RUNING;

			mParent.mUnit.setIsJiaoXie(true);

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
			// Setting mIsSucess lets Exit find and remove the buff. Exit itself does not reset
			// this flag.
			mIsSucess = true;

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
				mCounts[mParent.mUnit].Remove(mParent);
				if (mCounts[mParent.mUnit].Count == 0)
				{
					mParent.mUnit.setIsJiaoXie(false);

					mCounts.Remove(mParent.mUnit);
				}
			}
		}
		/// <summary>
		/// Returns true whatever Enter reports. The Contains check keeps a re-entered buff listed
		/// only once.
		/// </summary>
		public override bool ReStart(int level)
		{
        	SetLevel(level);
			Enter();
			return true;
		}
		static System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>> mCounts = new System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<Buff>>();
	}
}
