/*
 * Holds one row of RegionDropList.txt, parsed by position from a token array, and converts its
 * preview goods into AnyItemInfo objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;
using NetProto;

namespace PridaTec
{
	public class RegionDropPropertyCfg
	{
        public int mRegionId;//副本id
        public int mDifficult; //副本类型
        public int mYuanFaShiEXP;//胜利获得元法师
        public int mDropLibraryID;//胜利掉落库
        public int mExtraDropLibraryID; //额外掉落库
		public int mRadio;//额外掉落库概率
		public int mFirstDropLibraryID;//首次掉落库
		public int mFirstSaoDangLibraryID;//首次完成后扫荡掉落库
        public string[] mDropView = new string[5];// 物品预览
        public int[] mDropRadio = new int[5];	//各个级别的掉落总概率
		public string mSpecialGoods;
		public int mNum;
		public int mMainOutPutType;
		public string mTeamExReward;
        /// <summary>
        /// Starting after the '#' at index 0, the row needs 22 more values: eight ints, five
        /// preview names, the special goods, mNum, five ints for mDropRadio, the main output type
        /// and the team reward. A shorter row throws IndexOutOfRangeException, and a non-numeric
        /// int field throws FormatException.
        /// </summary>
        public RegionDropPropertyCfg(string[] items)
		{
			int i = 1;
			mRegionId = Convert.ToInt32(items[i++]);
            mDifficult = Convert.ToInt32(items[i++]);
            mYuanFaShiEXP = Convert.ToInt32(items[i++]);
            mDropLibraryID = Convert.ToInt32(items[i++]);
            mExtraDropLibraryID = Convert.ToInt32(items[i++]);
			mRadio = Convert.ToInt32(items[i++]);
            mFirstDropLibraryID = Convert.ToInt32(items[i++]);
            mFirstSaoDangLibraryID = Convert.ToInt32(items[i++]);

			for (int j = 0; j < 5; j++)
			{
				mDropView[j] = Convert.ToString(items[i++]);
			}
			mSpecialGoods = Convert.ToString(items[i++]);
			mNum = Convert.ToInt32(items[i++]);
			for (int j = 0; j < 5; j++)
			{
				mDropRadio[j] = Convert.ToInt32(items[i++]);
			}
			mMainOutPutType = Convert.ToInt32(items[i++]);
			mTeamExReward = items[i++];
		}

		/// <summary>
		/// Skips preview slots holding "0" and names GoodsPropertyCfgMgr does not know, so the list
		/// can be shorter than five or empty. Each kept name gets a new AnyItemInfo filled from its
		/// goods config.
		/// </summary>
		public List<AnyItemInfo> GetDropViewInfo()
		{
            List<AnyItemInfo> ret = new List<AnyItemInfo>();
			for (int i = 0; i < mDropView.Length; i++)
			{
				if (!mDropView[i].Equals("0"))
				{
                    GoodsPropertyCfg prop = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mDropView[i]);
					if (prop != null)
					{
                        AnyItemInfo anyInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        prop.ConvertBaseInfoToAnyItemInfo(anyInfo);
						ret.Add(anyInfo);
					}
				}
			}
			return ret;
		}

	}
}
