namespace PridaTec
{
	using ResourceControl;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using UnityEngine;

	/// <summary>
	/// One stamina claim window read from a tab-separated row of GetTiLi.txt. Column 0 is the "#"
	/// marker, so fields start at index 1.
	/// </summary>
	public class GetTiLiProperty
	{
		public GetTiLiProperty(string[] item)
		{
			int num = 1;
			this.ID = Convert.ToInt32(item[num++]);
			// Begin and end times are minutes since midnight, for example 750 is 12:30.
			this.mBeginTime = Convert.ToInt32(item[num++]);
			this.mEndTime = Convert.ToInt32(item[num++]);
			this.mTiLiCount = Convert.ToInt32(item[num++]);
			this.mNeedRmb = Convert.ToInt32(item[num++]);
		}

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
			for (string text1 = reader.ReadLine(); text1 != null; text1 = reader.ReadLine())
			{
				char[] chArray1 = new char[] { '\t' };
				string[] textArray1 = text1.Split(chArray1, StringSplitOptions.RemoveEmptyEntries);
				// Only rows whose first field is "#" are data. A later row with a repeated ID
				// replaces the earlier one.
				if ((textArray1.Length != 0) && ("#" == textArray1[0]))
				{
					GetTiLiProperty property1 = new GetTiLiProperty(textArray1);
					this.mGetTiLiDict[property1.ID] = property1;
				}
			}
		}

		/// <summary>
		/// Returns today's start of the first window that begins after CommonUtils.TimeNow. If none
		/// does, it returns the start of the last window enumerated. When the given time is before
		/// 05:00, it returns instead yesterday's start of the entry keyed Count-1.
		/// </summary>
		public DateTime GetNextTime(DateTime time)
		{
			DateTime time2 = new DateTime();
			DateTime time3 = new DateTime();
			if (this.mGetTiLiDict.Count != 0)
			{
				DateTime time4 = time.AddDays(-1.0);
				time3 = new DateTime(time4.Year, time4.Month, time4.Day, this.mGetTiLiDict[this.mGetTiLiDict.Count - 1].mBeginTime / 60, this.mGetTiLiDict[this.mGetTiLiDict.Count - 1].mBeginTime % 60, 0);
			}

			foreach (var pair in this.mGetTiLiDict)
			{
				// The hour is mBeginTime / 60 and the minute is mBeginTime % 60, so 1260 gives
				// 21:00.
				time2 = new DateTime(time.Year, time.Month, time.Day, pair.Value.mBeginTime / 60, pair.Value.mBeginTime % 60, 0);
				if (CommonUtils.TimeNow < time2)
				{
					break;
				}
			}

			if (time.Hour < 5)
			{
				time2 = time3;
			}

			return time2;
		}
	}
}
