/*
 * Loads per-star fragment costs, gold costs and dismantle fragment returns from
 * GameData/WuJiangUpStar.txt, and maps star counts to icon rows for display. The star cap comes
 * from WuJianStarCommonInfo, which this constructor fetches and which reads
 * GameData/WuJiangStarCommonInfo.txt. Each cost array is indexed by star, with slot 0 unused and
 * slot mStarUpper + 1 set to 0.
 */
using System;
using System.Text;
using System.IO;
using UnityEngine;

namespace PridaTec
{
	public class WuJiangUpStarProperty : Singleton<WuJiangUpStarProperty>
	{
		// 升星所需碎片表.
		public uint[] mUpStarNeedSuiPianCount;
		// 武将升星所需金币数
		public uint[] mUpStarNeedJinBiCount;
		// 武将拆解返回碎片表.
		public uint[] mChaiJieSuiPianCount;
		

		public static int GetStarRealUpper()
		{
			return WuJianStarCommonInfo.GetSingleton().mStarUpper;
		}

		public static int GetStarViewUpper()
		{
			return 5;
		}

		public static int GetStarViewCount(int star)
		{

			// Stars are shown in groups of five, so star 7 gives ((7 − 1) % 5) + 1 = 2.
			return ((star - 1) % 5) + 1; 
		}
		public static int GetStarGradient(int star)
		{
			// Returns the first star of the five-star tier minus one, which selects an icon row.
			// Values outside 1–15 return 1000000.
			if (1 <= star && star <= 5)
			{
				return 0;
			}
			else if (6 <= star && star <=  10)
			{
				return 5;
			}
			else if (11 <= star && star <= 15)
			{
				return 10;
			}
			else
			{
				return 1000000;
			}
		}

		public static string[] GetStarIcon(int star)
		{
			// Row (star − 1) / 5 of mStarIcon supplies columns 0 and 1, so star 6 uses row 1.
			return new string[] {
				WuJianStarCommonInfo.GetSingleton ().mStarIcon [(star - 1) / GetStarViewUpper (), 0], 
				WuJianStarCommonInfo.GetSingleton ().mStarIcon [(star - 1) / GetStarViewUpper (), 1]
			};
		}

		public static string[] GetStarIconBack(int star)
		{
			return new string[] {
				WuJianStarCommonInfo.GetSingleton ().mStarIcon [(star - 1) / GetStarViewUpper (), 2], 
				WuJianStarCommonInfo.GetSingleton ().mStarIcon [(star - 1) / GetStarViewUpper (), 3]
			};
		}

		public static void UpdateWuJiangStarIcon(int star, int viewIndex, UISprite sprite, bool isGrey=false)
		{
			// Star 7 with viewIndex 1 gives GetStarIcon(5 + 1), which reads row 1. Only stars 1–15
			// map to a row, because other gradients index far past the table.
			var ret = GetStarIcon (GetStarGradient (star) + viewIndex);
			CommonUtils.SetIcon (sprite, ret [0] + (isGrey ? "Grey" : ""), ret [1]);
		}

		public static void UpdateWuJiangStarIconBack(int star,int viewCount, UISprite sprite)
		{
			var ret = GetStarIconBack (GetStarGradient (star) + viewCount);
			CommonUtils.SetIcon (sprite, ret [0], ret [1]);
		}

		public WuJiangUpStarProperty()
		{ 
			Stream file = ResourceControl.ResourceManager.Open("GameData/WuJiangUpStar.txt");
			StreamReader sr = new StreamReader(file, Encoding.UTF8);
			int mStarUpper = WuJianStarCommonInfo.GetSingleton().mStarUpper;
			mUpStarNeedSuiPianCount = new uint[mStarUpper + 2];
			mUpStarNeedJinBiCount = new uint[mStarUpper + 2];
			mChaiJieSuiPianCount = new uint[mStarUpper + 2];
			
			int mIndex = 0;
			string strLine = null;

			char[] charSeperator = new char[] { ' ', '\t' };
			while ((strLine = sr.ReadLine()) != null)
			{
				if (strLine.Equals(""))
				{
					continue;
				}
				string[] strSplits = strLine.Split(charSeperator, System.StringSplitOptions.RemoveEmptyEntries);
				if(mIndex < mStarUpper)
				{
					mUpStarNeedSuiPianCount[mIndex + 1] = System.Convert.ToUInt32(strSplits[1]);
				}
				else if(mIndex >= mStarUpper && mIndex < (mStarUpper*2))
				{
					mUpStarNeedJinBiCount[mIndex - mStarUpper + 1] = System.Convert.ToUInt32(strSplits[1]);
				}
				else if(mIndex >= (mStarUpper*2) && mIndex < (mStarUpper * 3))
				{
					mChaiJieSuiPianCount[mIndex - (mStarUpper * 2) + 1] = Convert.ToUInt32(strSplits[1]);
				}
				mIndex++;
			}
			
			sr.Close();
			sr.Dispose();
			file.Close();
			file.Dispose();

			mUpStarNeedSuiPianCount[mStarUpper + 1] = 0;
			mUpStarNeedJinBiCount[mStarUpper + 1] = 0;
			mChaiJieSuiPianCount[mStarUpper + 1] = 0;
		}

		public int GetStarBySuiPianCount(uint count)
		{
			// Adds the per-star fragment costs from star 1 until the running total equals count
			// exactly. With costs of 10, 20 and 30, count 30 gives star 2, while count 25 logs an
			// exception and returns −1.
			int i = 1;
			uint total = 0;
			for (; i <= GetStarRealUpper(); i++)
			{
				total+= mUpStarNeedSuiPianCount[i];
				if(total == count)
				{
					return i;
				}
			}
			Debug.LogException(new Exception("你输入了一个错误的碎片数量!!!"));
			return -1;
		}

		public int GetChaiJieStarBySuiPianCount(uint count)
		{
			// Compares count with each star's return directly, not with a running total. The loop
			// also reaches the trailing 0 slot, so count 0 with no earlier zero returns mStarUpper
			// + 1.
			for (int i = 1; i < mChaiJieSuiPianCount.Length; i++)
			{
				if(count == mChaiJieSuiPianCount[i])
				{
					return i;
				}
			}
			Debug.LogException(new Exception("你输入了一个错误的碎片数量!!!"));
			return -1;
		}

		public uint GetSuiPianCountByStar(int star)
		{
			uint count = 0;

			// Gives the cumulative cost for stars 1 through star, so star 0 gives 0.
			for(int i = 1; i <= star; ++i)
			{
				count += mUpStarNeedSuiPianCount[i];
			}
			return count;
		}

		public uint GetJinBiCountByStar(int star)
		{
			uint count = 0;
			for(int i = 1; i <= star; ++i)
			{
				count += mUpStarNeedJinBiCount[i];
			}
			return count;
		}
	}

	public class WuJianStarCommonInfo : Singleton<WuJianStarCommonInfo>
	{
		public int mStarUpper;

		public string[] mUpStarEffect;
		public string[,] mBrokenStarEffect;
		public string[,] mStarIcon;

		public WuJianStarCommonInfo()
		{
			// The file holds a tab-separated star cap and row count, then three blocks of count
			// lines, each preceded by one line that is read and discarded. The blocks are upgrade
			// effects as whole lines, then broken-star effects, then star icons, the last two with
			// four tab-separated cells per line.
			StreamReader sr = new StreamReader(ResourceControl.ResourceManager.Open("GameData/WuJiangStarCommonInfo.txt"), Encoding.UTF8);
			string strLine = sr.ReadLine();
			mStarUpper = Convert.ToInt32(strLine.Split('\t')[0]);
			var count = Convert.ToInt32(strLine.Split('\t')[1]);
			sr.ReadLine();
			mUpStarEffect = new string[count];
			mBrokenStarEffect = new string[count, 4];
			mStarIcon = new string[count, 4];
			for (int i = 0; i < count; ++i)
			{
				mUpStarEffect[i] = sr.ReadLine();
			}
			sr.ReadLine();
			for (int i = 0; i < count; ++i)
			{
				strLine = sr.ReadLine();
				var ret = strLine.Split('\t');
				mBrokenStarEffect[i, 0] = ret[0];
				mBrokenStarEffect[i, 1] = ret[1];
				mBrokenStarEffect[i, 2] = ret[2];
				mBrokenStarEffect[i, 3] = ret[3];
			}
			sr.ReadLine();
			for (int i = 0; i < count; ++i)
			{
				strLine = sr.ReadLine();
				var ret = strLine.Split('\t');
				mStarIcon[i, 0] = ret[0];
				mStarIcon[i, 1] = ret[1];
				mStarIcon[i, 2] = ret[2];
				mStarIcon[i, 3] = ret[3];
			}
		}
	}
}
