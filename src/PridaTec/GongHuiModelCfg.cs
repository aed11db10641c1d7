/*
 * Loads per-level union scene and building model names from GameData/GongHuiModel.txt, keyed by
 * level. Rows are split on spaces and tabs and kept only when the first field is "#". The third
 * and fourth fields are '|'-separated name lists.
 */
namespace PridaTec
{
	using ResourceControl;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using UnityEngine;

	public class GongHuiModelCfg
	{
		public GongHuiModelCfg(string[] items)
		{
			int index = 1;
			this.mLevel = Convert.ToInt32(items[index++]);
			this.mSceneModelName = items[index++].Split(new char[] { '|' });
			// The building list needs at least seven names, indexed 0–6 in the order of the named
			// fields below; fewer makes the constructor throw IndexOutOfRangeException.
			this.mJianZhuModelName = items[index++].Split(new char[] { '|' });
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
			for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
			{
				string[] fields = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if ((fields.Length != 0) && ("#" == fields[0]))
				{
					GongHuiModelCfg cfg = new GongHuiModelCfg(fields);
					this.mGongHuiCfg[cfg.mLevel] = cfg;
				}
			}

			reader.Close();
			reader.Dispose();
			file.Close();
			file.Dispose();
		}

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
		/// Position i in the list picks a level, and that level's i-th building name is returned,
		/// so [2, 3] gives row 2's first name and row 3's second. Any unknown level is logged and
		/// returns null, discarding names already collected. Positions past the row's name count
		/// throw.
		/// </summary>
		public List<string> GetModelByList(List<int> level)
		{
			List<string> modelNames = new List<string>();
			
			for (int i = 0; i < level.Count; i++)
			{
				if (!this.mGongHuiCfg.ContainsKey(level[i]))
				{
					UnityEngine.Debug.LogError("not find the key in GongHuiModel.txt");
					return null;
				}
				modelNames.Add(this.mGongHuiCfg[level[i]].mJianZhuModelName[i]);
			}
			return modelNames;
		}
	}
}
