/*
 * Loads reward tables from GameData/KuaFuZhanPrize.txt when the singleton is built. Blank lines
 * split the file into sections, and only the sections where the counter is 2 and 5 are parsed: the
 * first into Prize rows and the second into MoBaiPrize rows. Each row constructor reads fixed
 * columns, then builds mAllItems, a flat list holding only the non-zero currencies and the filled
 * goods slots. GetConvertMoBiPrize finds a MoBaiPrize by rank and copies its list into
 * GetTaskRewardSystemInfo.PriceItem entries.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// 跨服战奖励配置
    /// </summary>
    public class KuaFuZhanPrizeCfg : Singleton<KuaFuZhanPrizeCfg>
    {
        /// <summary>
        /// One row of the section where the counter is 2: a rank, three currency amounts, then two
        /// pairs of goods name and count.
        /// </summary>
        public class Prize
        {
            public class Item
            {
                public string mOriName;
                public int mCount;

                public Item(string oriName,int count)
                {
                    mOriName = oriName;
                    mCount = count;
                }
            }


            public int mMingCi;
            public int mJinBi;
            public int mZuanShi;
            public int mJJCHuoBi;        
            public string[] mGoodsOriName = new string[2];
            public int[] mGoodsNum = new int[2];
           
            public List<Item> mAllItems = new List<Item>();

            /// <summary>
            /// itemIndex is pre-incremented, so reading starts at items[1], past the '#'. The row
            /// '# 1 500 20 0 A 3 0 0' gives rank 1, mJinBi 500, mZuanShi 20, no mJJCHuoBi, goods A
            /// x3 and an empty second slot. Its mAllItems then holds JinBi 500, ZuanShi 20 and A 3,
            /// in that order.
            /// </summary>
            public Prize(string[] items)
            {
                int itemIndex = 0;
                mMingCi = System.Convert.ToInt32(items[++itemIndex]);
                mJinBi = System.Convert.ToInt32(items[++itemIndex]);
                mZuanShi = System.Convert.ToInt32(items[++itemIndex]);
                mJJCHuoBi = System.Convert.ToInt32(items[++itemIndex]);

                for (int i = 0; i < mGoodsOriName.Length; i++)
                {
                    mGoodsOriName[i] = items[++itemIndex];
                    mGoodsNum[i] = System.Convert.ToInt32(items[++itemIndex]);                
                }

                // Currencies go in a fixed order (JinBi, ZuanShi, JJCHuoBi) ahead of any goods,
                // and each is skipped only when it is exactly zero.
                if (mJinBi != 0)
                {
                    mAllItems.Add(new Item(CommonUtils.JinBiName, mJinBi));
                }

                if (mZuanShi != 0)
                {
                    mAllItems.Add(new Item(CommonUtils.ZuanShiName, mZuanShi));
                }

                if (mJJCHuoBi != 0)
                {
                    mAllItems.Add(new Item(CommonUtils.JJCHuoBiName, mJJCHuoBi));
                }            

                for (int i = 0; i < mGoodsOriName.Length; i++)
                {
                    // A goods slot is listed only when its name is not the literal "0" and its
                    // count is positive.
                    if (!mGoodsOriName[i].Equals("0") && mGoodsNum[i] > 0)
                    {
                        mAllItems.Add(new Item(mGoodsOriName[i], mGoodsNum[i]));
                    }
                }
            }
        }

        /// <summary>
        /// One row of the section where the counter is 5: a rank, three currency amounts, then four
        /// goods triples of name, count and star, which makes 17 tokens including the '#'.
        /// </summary>
        public class MoBaiPrize
        {
            public class Item
            {
                public string mOriName;
                public int mCount;
                public int mStar;
                public Item(string oriName,int count,int star)
                {
                    mOriName = oriName;
                    mCount = count;
                    mStar = star;
                }
            }
            
            
            public int mMingCi;
            public int mJinBi;
            public int mTiLi;
            public int mJJCHuoBi;        
            public string[] mGoodsOriName = new string[4];
            public int[] mGoodsNum = new int[4];
            public int[] mStar = new int[4];
            
            public List<Item> mAllItems = new List<Item>();
            
            public MoBaiPrize(string[] items)
            {
                int itemIndex = 0;
                mMingCi = System.Convert.ToInt32(items[++itemIndex]);
                mJinBi = System.Convert.ToInt32(items[++itemIndex]);
                mTiLi = System.Convert.ToInt32(items[++itemIndex]);
                mJJCHuoBi = System.Convert.ToInt32(items[++itemIndex]);
                
                // The three indexes advance together, so columns must come in name, count, star
                // order for each of the four slots.
                for (int i = 0; i < mGoodsOriName.Length; i++)
                {
                    mGoodsOriName[i] = items[++itemIndex];
                    mGoodsNum[i] = System.Convert.ToInt32(items[++itemIndex]);   
                    mStar[i] = System.Convert.ToInt32(items[++itemIndex]);  
                }
                
                if (mJinBi != 0)
                {
                    // The currency display names come from Code.txt string-table ids rather than
                    // CommonUtils, and currency items always carry star 0.
                    mAllItems.Add(new Item(StrTable.getStr(100048, "Code.txt"), mJinBi,0));
                }
                
                if (mTiLi != 0)
                {
                    mAllItems.Add(new Item(StrTable.getStr(100049, "Code.txt"), mTiLi,0));
                }
                
                if (mJJCHuoBi != 0)
                {
                    mAllItems.Add(new Item(StrTable.getStr(100050, "Code.txt"), mJJCHuoBi,0));
                }            
                
                for (int i = 0; i < mGoodsOriName.Length; i++)
                {
                    if (!mGoodsOriName[i].Equals("0") && mGoodsNum[i] > 0)
                    {
                        mAllItems.Add(new Item(mGoodsOriName[i], mGoodsNum[i],mStar[i]));
                    }
                }
            }
        }
        /// <summary>
        /// Ranked prizes kept in file order; rows with the same rank stay as separate entries.
        /// </summary>
        public List<Prize> mDianFenDuiJuePaiMingPrize = new List<Prize>();
        public List<MoBaiPrize> mAllMoBaiPrize = new List<MoBaiPrize>();
        
        public KuaFuZhanPrizeCfg()
        {
            Stream stream = ResourceManager.Open("GameData/KuaFuZhanPrize.txt");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);       
            char[] delimiterChars = { ' ', '\t' };
            // Section counter that advances on each empty or whitespace-only line. Sections 0, 1,
            // 3 and 4, and every section after 5, are read past without being parsed.
            int no = 0;
           
            string str;

            while ((str = reader.ReadLine()) != null)
            {
                if (str.Trim().Equals(""))
                {
                    no++;
                    continue;
                }

                // Data rows must have '#' as their first character, and any line containing the
                // text "End" is dropped as well.
                if (str.IndexOf("#") != 0 || str.Contains("End"))
                {
                    continue;
                }

                switch (no)
                {
                    case 2:
                        mDianFenDuiJuePaiMingPrize.Add(new Prize(str.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries)));
                        break;
                    case 5:
                        mAllMoBaiPrize.Add(new MoBaiPrize(str.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries)));
                        break;
                }

            }

            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }
        
        /// <summary>
        /// Returns null, not an empty list, when no MoBaiPrize has this rank. If several rows share
        /// the rank, List.Find returns the first one in file order.
        /// </summary>
        public List<GetTaskRewardSystemInfo.PriceItem> GetConvertMoBiPrize(int rank)
        {
            MoBaiPrize moBaiPrize = mAllMoBaiPrize.Find(x=>x.mMingCi == rank);
            
            List<GetTaskRewardSystemInfo.PriceItem> items = null;
            
            if(moBaiPrize!=null)
            {
                items = new List<GetTaskRewardSystemInfo.PriceItem>();
                
                // Items keep the order of mAllItems: currencies first, then goods.
                for(int i=0;i<moBaiPrize.mAllItems.Count;i++)
                {
                    GetTaskRewardSystemInfo.PriceItem item = new GetTaskRewardSystemInfo.PriceItem();
                    item.mName = moBaiPrize.mAllItems[i].mOriName;
                    item.mCount = moBaiPrize.mAllItems[i].mCount;
                    item.mStar = moBaiPrize.mAllItems[i].mStar;
                    items.Add(item);
                }
            }
            return items;
        }
    }
}
