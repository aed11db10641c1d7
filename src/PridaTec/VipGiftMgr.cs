/*
 * Reads VIP gift rows from GameData/vipgift.txt into a dictionary keyed by VIP level and sums
 * their rewards across levels. Each row's six reward cells are kept as type_id_count string
 * triples. GetAllRewardOnCurLevel walks levels 0 through the given one and merges triples with the
 * same type and id into AnyItemInfo entries. GetVipLevelDifferentReward calls it twice and
 * subtracts the older level's totals from the newer one's.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace PridaTec
{
    public class VipGiftCfg
    {
        public int mVipLevel;
        /// <summary>
        /// Each element is one split reward cell: [0] the item type number, [1] the item id and [2]
        /// the count.
        /// </summary>
        public List<string[]> mGoodsInfo = new List<string[]>();
        public VipGiftCfg(string[] items)
        {
            int index = 1;

            mVipLevel = System.Convert.ToInt32(items[index++]);

            string strFirst = items[index++];
            string[] strarrFirst = strFirst.Split(new char[]{'_'});
            // A cell that splits into fewer than three parts, such as a bare "0", adds no reward.
            // Up to six triples are kept, in column order.
            if (strarrFirst.Length >= 3)
                mGoodsInfo.Add(strarrFirst);

            string strSecond = items[index++];
            string[] strarrSecond = strSecond.Split(new char[] { '_' });
            if (strarrSecond.Length >= 3)
                mGoodsInfo.Add(strarrSecond);

            string strThird = items[index++];
            string[] strarrThird = strThird.Split(new char[] { '_' });
            if (strarrThird.Length >= 3)
                mGoodsInfo.Add(strarrThird);

            string strFourth = items[index++];
            string[] strarrFourth = strFourth.Split(new char[] { '_' });
            if (strarrFourth.Length >= 3)
                mGoodsInfo.Add(strarrFourth);

            string strFifth = items[index++];
            string[] strarrFifth = strFifth.Split(new char[] { '_' });
            if (strarrFifth.Length >= 3)
                mGoodsInfo.Add(strarrFifth);

            string strSixth = items[index++];
            string[] strarrSixth = strSixth.Split(new char[] { '_' });
            if (strarrSixth.Length >= 3)
                mGoodsInfo.Add(strarrSixth);
        }
    }

    public class VipGiftMgr : Singleton<VipGiftMgr>
    {
        Dictionary<int, VipGiftCfg> mVipGiftCfg = new Dictionary<int, VipGiftCfg>();
        public VipGiftMgr()
        {
            Stream file = ResourceControl.ResourceManager.Open("GameData/vipgift.txt");
			StreamReader sr = new StreamReader(file, Encoding.UTF8);

			string strLine = null;
			while ((strLine = sr.ReadLine()) != null)
			{
                string[] strSplits = strLine.Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
				if (strSplits.Length != 0 && "#" == strSplits[0])
				{
                    VipGiftCfg _vipGiftConfig = new VipGiftCfg(strSplits);
                    // Add throws on a second row with the same VIP level.
                    mVipGiftCfg.Add(_vipGiftConfig.mVipLevel, _vipGiftConfig);
				}                
			}

			sr.Close();
			sr.Dispose();
			file.Close();
			file.Dispose();
        }

        public VipGiftCfg GetCurVipLevelCfg(int mlevel)
        {
            // The dictionary indexer throws KeyNotFoundException for a level that has no row.
            return mVipGiftCfg[mlevel];
        }

        public List<AnyItemInfo> GetAllRewardOnCurLevel(int level)
        {
            List<AnyItemInfo> mTempAllItemInfo = new List<AnyItemInfo>();

            // Every level from 0 up to level must have a row, or the indexer throws. Example:
            // level 0 gives 1_100_5, and level 1 gives 1_100_3 and 2_7_1. The result is type 1 id
            // 100 count 8, plus type 2 id 7 count 1.
            for (int i = 0; i <= level; i++)
            {
                VipGiftCfg giftCfg = mVipGiftCfg[i];

                for (int j = 0; j < giftCfg.mGoodsInfo.Count; j++)
                {
                    string[] goodsInfo = giftCfg.mGoodsInfo[j];
                    if (mTempAllItemInfo.Count > 0)
                    {
                        bool bNew = true;
                        for (int k = 0; k < mTempAllItemInfo.Count; k++)
                        {
                            bNew = true;
                            // A match needs both the type number and the id string to be equal.
                            // The matching entry's count grows and the inner scan stops.
                            if ((int)(mTempAllItemInfo[k].mType) == int.Parse(goodsInfo[0]) && (mTempAllItemInfo[k].mID == goodsInfo[1]))
                            {
                                mTempAllItemInfo[k].mNum += int.Parse(goodsInfo[2]);
                                bNew = false;
                                break;
                            }
                        }

                        if (bNew)
                        {
                            AnyItemInfo info = new AnyItemInfoManager().CreateAnyItemInfo();
                            info.FillData((RewardLibrary.AnyItemType)int.Parse(goodsInfo[0]), goodsInfo[1], int.Parse(goodsInfo[2]));
                            mTempAllItemInfo.Add(info);
                        }
                    }
                    else
                    {
                        AnyItemInfo info = new AnyItemInfoManager().CreateAnyItemInfo();
                        info.FillData((RewardLibrary.AnyItemType)int.Parse(goodsInfo[0]), goodsInfo[1], int.Parse(goodsInfo[2]));
                        mTempAllItemInfo.Add(info);
                    }
                }
            }

            return mTempAllItemInfo;
        }

        //mvipbefore为原来等级、mvipnow为现在等级，比较当前的vip等级比原来的vip等级，多出的奖励
        public List<AnyItemInfo> GetVipLevelDifferentReward(int mvipbefore, int mvipnow)
        {
            // Each call builds fresh AnyItemInfo objects, so subtracting counts below changes no
            // stored config.
            List<AnyItemInfo> mvipbeforelist = new List<AnyItemInfo>();
            mvipbeforelist = GetAllRewardOnCurLevel(mvipbefore);
            List<AnyItemInfo> mvipnowlist = new List<AnyItemInfo>();
            mvipnowlist = GetAllRewardOnCurLevel(mvipnow);
            for (int i = 0; i < mvipnowlist.Count; i++)
            {
                AnyItemInfo info = mvipnowlist[i];
                for (int j = 0; j < mvipbeforelist.Count; ++j)
                {
                    // Items found only at the newer level keep their full count, and items whose
                    // totals are equal stay in the list with count 0. With the example above, (0,
                    // 1) yields type 1 id 100 count 3 and type 2 id 7 count 1.
                    if (info.mType == mvipbeforelist[j].mType && info.mID == mvipbeforelist[j].mID)
                    {
                        mvipnowlist[i].mNum -= mvipbeforelist[j].mNum;
                    }
                }
            }
            return mvipnowlist;
        }
    }
}
