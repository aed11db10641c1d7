namespace PridaTec
{
	using ResourceControl;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using UnityEngine;

	/// <summary>
	/// Guild model row. Index 0 is "#", then the level, then '|'-separated scene models, then
	/// '|'-separated building models.
	/// </summary>
	public class GongHuiModelCfg
	{
		public GongHuiModelCfg(string[] items)
		{
			int num = 1;
			this.mLevel = Convert.ToInt32(items[num++]);
			this.mSceneModelName = items[num++].Split(new char[] { '|' });
			this.mJianZhuModelName = items[num++].Split(new char[] { '|' });
			// The building list must have at least seven names, in the fixed order of hall, task,
			// mine, shop, notice, engine and port. Fewer names throw here.
			this.mDaTingName = this.mJianZhuModelName[0];
			this.mRenWuName = this.mJianZhuModelName[1];
			this.mKuangDongName = this.mJianZhuModelName[2];
			this.mShangDianName = this.mJianZhuModelName[3];
			this.mGongGaoName = this.mJianZhuModelName[4];
			this.mYinQingName = this.mJianZhuModelName[5];
			this.mGangKouName = this.mJianZhuModelName[6];
		}

		public int mLevel;
		public string mDaTingName;
		public string mRenWuName;
		public string mKuangDongName;
		public string mShangDianName;
		public string mGongGaoName;
		public string mYinQingName;
		public string mGangKouName;
		public string[] mSceneModelName;
		public string[] mJianZhuModelName;
	}

	public class GongHuiModelCfgMgr : Singleton<GongHuiModelCfgMgr>
	{
		public Dictionary<int, GongHuiModelCfg> mGongHuiCfg = new Dictionary<int, GongHuiModelCfg>();

		public GongHuiModelCfgMgr()
		{
			Stream file = ResourceManager.Open(@"GameData/GongHuiModel.txt");
			StreamReader reader = new StreamReader(file, Encoding.UTF8);
			for (string text1 = reader.ReadLine(); text1 != null; text1 = reader.ReadLine())
			{
				// Fields can be split by spaces or tabs, so model names cannot contain either.
				char[] chArray1 = new char[] { ' ', '\t' };
				string[] textArray1 = text1.Split(chArray1, StringSplitOptions.RemoveEmptyEntries);
				if ((textArray1.Length != 0) && ("#" == textArray1[0]))
				{
					GongHuiModelCfg item = new GongHuiModelCfg(textArray1);
					// One entry per level. A repeated level overwrites the earlier row.
					this.mGongHuiCfg[item.mLevel] = item;
				}
			}

			reader.Close();
			reader.Dispose();
			file.Close();
			file.Dispose();
		}

		/// <summary>
		/// Returns null after logging when the level has no row, so callers must check for null.
		/// </summary>
		public GongHuiModelCfg GetCfgByLevel(int level)
		{
			if (!this.mGongHuiCfg.ContainsKey(level))
			{
				UnityEngine.Debug.LogError("not find the key in GongHuiModel.txt");
				return null;
			}
			return this.mGongHuiCfg[level];
		}

		/// <summary>
		/// Each position i in the list takes the i-th building name of the level at that position.
		/// A missing level makes the whole result null, not a partial list.
		/// </summary>
		public List<string> GetModelByList(List<int> level)
		{
			List<string> temp1 = new List<string>();
			
			for (int i = 0; i < level.Count; i++)
			{
				if (!this.mGongHuiCfg.ContainsKey(level[i]))
				{
					UnityEngine.Debug.LogError("not find the key in GongHuiModel.txt");
					return null;
				}
				temp1.Add(this.mGongHuiCfg[level[i]].mJianZhuModelName[i]);
			}
			return temp1;
		}
	}
}
