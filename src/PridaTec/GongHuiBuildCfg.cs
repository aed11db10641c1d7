/*
 * Loads union building upgrade rows from GameData/UnionBuildingUpgrade.txt and looks them up by
 * building type and level. Rows are split on spaces and tabs and kept only when the first field is
 * "#". Each row is stored under the composite key type*10+level.
 */
namespace PridaTec
{
	using ResourceControl;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using UnityEngine;

	public class GongHuiBuildCfg
	{
		public GongHuiBuildCfg(string[] items)
		{
			int column = 1;
			this.mType = Convert.ToInt32(items[column++]);
			this.mLevel = Convert.ToInt32(items[column++]);
			this.mJingYan = Convert.ToInt32(items[column++]);
			this.mTime = Convert.ToInt32(items[column++]);
			this.mNeedDaTingLevel = Convert.ToInt32(items[column++]);
			this.mParm = Convert.ToInt32(items[column++]);
		}

		public int mType;
		public int mLevel;
		public int mJingYan;
		public int mTime;
		public int mNeedDaTingLevel;
		public int mParm;
	}

	public class GongHuiBuildCfgMgr : Singleton<GongHuiBuildCfgMgr>
	{
		public Dictionary<int, GongHuiBuildCfg> mGongHuiBuildCfg = new Dictionary<int, GongHuiBuildCfg>();

		public GongHuiBuildCfgMgr()
		{
			Stream file = ResourceManager.Open(@"GameData/UnionBuildingUpgrade.txt");
			StreamReader reader = new StreamReader(file, Encoding.UTF8);
			for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
			{
				char[] separators = new char[] { ' ', '\t' };
				string[] columns = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
				if ((columns.Length != 0) && ("#" == columns[0]))
				{
					GongHuiBuildCfg item = new GongHuiBuildCfg(columns);
					// Type 3 level 5 is stored under 35. Keys stay distinct only while levels are
					// 0–9: type 3 level 10 gives 40, the same as type 4 level 0, and the later row
					// wins.
					this.mGongHuiBuildCfg[item.mType * 10 + item.mLevel] = item;
				}
			}

			reader.Close();
			reader.Dispose();
			file.Close();
			file.Dispose();
		}

		/// <summary>
		/// The argument is the composite type*10+level key, whatever the parameter is called; a
		/// missing key is logged and yields null.
		/// </summary>
		public GongHuiBuildCfg GetCfgByLevel(int level)
		{
			if (!this.mGongHuiBuildCfg.ContainsKey(level))
			{
                UnityEngine.Debug.LogError("not find the key in UnionBuildingUpgrade.txt");
				return null;
			}
			return this.mGongHuiBuildCfg[level];
		}

		/// <summary>
		/// The argument is compared with mType. The result is the level of the last matching row in
		/// dictionary enumeration order, or 1 when no row has that type.
		/// </summary>
		public int GetMaxLevelByType(int level)
		{
			int maxLevel = 1;
			foreach (var pair in this.mGongHuiBuildCfg)
			{
				if (level == pair.Value.mType)
				{
					maxLevel = pair.Value.mLevel;
				}
			}
			return maxLevel;
		}
	}
}
