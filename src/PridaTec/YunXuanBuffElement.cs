/*
 * Starts the YunXuan state on the parent buff's unit by posting EN_ABNORMAL_CMD with the Vertigo
 * action name, unless the unit's IsMianYiYunXun value is at least mYunXuan. Successful entries are
 * counted per unit in a static dictionary. The matching EN_ABNORMAL_END_CMD is posted only when
 * the last one exits, so overlapping buffs produce a single end event.
 */
using NetProto;

namespace PridaTec {
	internal class YunXuanBuffElement : BuffElement
	{
		private int mYunXuan;
		public YunXuanBuffElement(Buff parent, Buff_Enum buffType, int yunXuan)
			: base(parent, buffType, yunXuan)
		{
			mYunXuan = yunXuan;
		}

		public override void SetLevel(int level)
		{
			mLevel = level;
		}

		public override BuffElement Clone()
		{
			return new YunXuanBuffElement(null, mBuffType, mYunXuan);
		}

		public override bool Enter()
		{
			mCurState = BuffElementState.RUNING;
			//处理免疫眩晕buff
			bool bSuccess = false;
			// Equal values block: mYunXuan 1 against IsMianYiYunXun 1 fails, while against 0 it
			// succeeds.
			if (mYunXuan <= mParent.mUnit.IsMianYiYunXun)
			{
				bSuccess = false;
			}
			else
			{
				bSuccess = true;

				// Posted on every successful Enter, including each ReStart, even when another buff
				// already holds the state; only the end event depends on the count.
				Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ABNORMAL_CMD);
				evt.AddParam("SkillName", SKILL_ACTION_TYPE.Vertigo.ToString());
				Singleton<EventManager>.GetSingleton().PostEvent(evt, mParent.mUnit.eventReceiver);

			}
			// mIsSucess only goes from false to true, so after an earlier success a blocked
			// ReStart keeps the element running, though the method still returns this call's
			// result.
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
			if (mIsSucess)
			{
				// Only successful entries were listed, so an element blocked from the start never
				// posts the end event.
				mCounts[mParent.mUnit].Remove(mParent);
				if (mCounts[mParent.mUnit].Count == 0)
				{
					Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ABNORMAL_END_CMD);
					evt.AddParam("SkillName", SKILL_ACTION_TYPE.Vertigo.ToString());
					Singleton<EventManager>.GetSingleton().PostEvent(evt, mParent.mUnit.eventReceiver);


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
