/*
 * Loads timed stamina-claim windows from GameData/GetTiLi.txt into a dictionary keyed by ID and
 * works out which window start applies to a given moment. Only tab-separated rows whose first
 * field is "#" are kept, and a later row with the same ID replaces an earlier one.
 */
namespace PridaTec
{
	using ResourceControl;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using UnityEngine;

	public class GetTiLiProperty
	{
		public GetTiLiProperty(string[] item)
		{
			// Column 0 holds the "#" row marker, so data starts at column 1.
			int column = 1;
			this.ID = Convert.ToInt32(item[column++]);
			this.mBeginTime = Convert.ToInt32(item[column++]);
			this.mEndTime = Convert.ToInt32(item[column++]);
			this.mTiLiCount = Convert.ToInt32(item[column++]);
			this.mNeedRmb = Convert.ToInt32(item[column++]);
		}

		/// <summary>
		/// Times are minutes after midnight: GetNextTime turns them into hour value/60 and minute
		/// value%60, so 750 becomes 12:30.
		/// </summary>
		public int mBeginTime;
		public int mEndTime;
		public int ID;
		public int mNeedRmb;
		public int mTiLiCount;
	}

	public class GetTiLiPropertyMgr : Singleton<GetTiLiPropertyMgr>
	{
		public Dictionary<int, GetTiLiProperty> mGetTiLiDict = new Dictionary<int, GetTiLiProperty>();

		public GetTiLiPropertyMgr()
		{
			StreamReader reader = new StreamReader(ResourceManager.Open(@"GameData/GetTiLi.txt"), Encoding.UTF8);
			for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
			{
				char[] separators = new char[] { '\t' };
				string[] fields = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
				if ((fields.Length != 0) && ("#" == fields[0]))
				{
					GetTiLiProperty property = new GetTiLiProperty(fields);
					this.mGetTiLiDict[property.ID] = property;
				}
			}
		}

		/// <summary>
		/// Walks entries in dictionary order and returns today's start of the first one later than
		/// CommonUtils.TimeNow, or the last entry's start if none is later; before 05:00 it returns
		/// yesterday's start of the entry keyed Count-1. With windows at 720 and 1080, 14:00 gives
		/// 18:00 and 03:00 gives yesterday 18:00.
		/// </summary>
		public DateTime GetNextTime(DateTime time)
		{
			DateTime nextTime = new DateTime();
			DateTime yesterdayLastStart = new DateTime();
			// Needs an entry keyed Count-1, so IDs are expected to run from 0 without gaps; an
			// empty table returns default(DateTime).
			if (this.mGetTiLiDict.Count != 0)
			{
				DateTime yesterday = time.AddDays(-1.0);
				yesterdayLastStart = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, this.mGetTiLiDict[this.mGetTiLiDict.Count - 1].mBeginTime / 60, this.mGetTiLiDict[this.mGetTiLiDict.Count - 1].mBeginTime % 60, 0);
			}

			foreach (var pair in this.mGetTiLiDict)
			{
				nextTime = new DateTime(time.Year, time.Month, time.Day, pair.Value.mBeginTime / 60, pair.Value.mBeginTime % 60, 0);
				if (CommonUtils.TimeNow < nextTime)
				{
					break;
				}
			}

			if (time.Hour < 5)
			{
				nextTime = yesterdayLastStart;
			}

			return nextTime;
		}
	}
}
