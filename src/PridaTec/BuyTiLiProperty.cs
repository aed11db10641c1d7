/*
 * Singleton with price tables for repeat purchases of stamina, gold, dungeon resets and elite
 * dungeon resets. The constructor reads four files in turn. Each "#" row gives a purchase count
 * and a price, and stamina rows add an amount. The lookups search these rows by purchase count:
 * stamina and gold return null past the table, while reset costs fall back to the last row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace PridaTec
{
    /// <summary>
    /// One stamina row: purchase count, price and amount gained.
    /// </summary>
    public class BuyTiLi
    {
        public int todayBuyTimes;
        public int RMB;
        public int TiLi;
        public BuyTiLi()
        {

        }
    }

    public class BuyJinBi
    {
        public int todayBuyTimes;
        public int RMB;
        public BuyJinBi()
        {

        }
    }

    public class BuyFBPlayTime
    {
        public int todayBuyTimes;
        public int RMB;
        public BuyFBPlayTime()
        {
        }
    }

    public class BuyXXXInRMBProperty : Singleton<BuyXXXInRMBProperty>
    {
        //体力
        public List<BuyTiLi> mListBuyTiLi = new List<BuyTiLi>();
        /// <summary>
        /// Returns the first row whose purchase count equals the argument, or null when there is
        /// none (for example, past the last row).
        /// </summary>
        public BuyTiLi GetTiLiCfgByDay(int day)
        {
            foreach (var t in mListBuyTiLi)
            {
                if (t.todayBuyTimes == day)
                {
                    return t;
                }
            }

            return null;
        }

        //金币
        public List<BuyJinBi> mListBuyJinBi = new List<BuyJinBi>();
        /// <summary>
        /// Same search over the gold rows; returns null when no row matches.
        /// </summary>
        public BuyJinBi GetJinBiCfgByDay(int times)
        {
            foreach (var j in mListBuyJinBi)
            {
                if (j.todayBuyTimes == times)
                {
                    return j;
                }
            }

            return null;
        }

        //副本
        private List<BuyFBPlayTime> mListBuyFBPlayTime = new List<BuyFBPlayTime>();
        
        //精英副本
        private List<BuyFBPlayTime> mListBuyJYFBPlayTime = new List<BuyFBPlayTime>();

        //购买提升内容，key为已领取奖励次数，value为消耗的元宝
        public Dictionary<int, int> mDictBuyJinBi = new Dictionary<int, int>();

        /// <summary>
        /// Returns the row price for the given purchase count, or else the last row's price. With
        /// rows 1→10, 2→20, 3→50, times 2 gives 20 and times 9 gives 50.
        /// </summary>
        public int GetBuyFBResetCost(bool isJY,int times)
        {
            //是否为精英副本
            List<BuyFBPlayTime> mList = null;
            if (isJY)
                mList = mListBuyJYFBPlayTime;
            else
                mList = mListBuyFBPlayTime;

            // An empty table logs an error and returns 50000.
            if (mList.Count < 1)
            {
                UnityEngine.Debug.LogError("购买副本/精英副本重置次数配置文件没有正确配置，请检查BuyFBPlayTime和BuyJYFBPlayTime两个配置文件！！！");
                return 50000;
            }

            BuyFBPlayTime temp = mList.Find(m => m.todayBuyTimes == times);
            if (temp != null)
            {
                return temp.RMB;
            }
            else
            {
                // "Last" means last in file order, so the row order in the file decides the price
                // past the table's end.
                return mList[mList.Count - 1].RMB;
            }
        }


        public BuyXXXInRMBProperty()
        {
			mListBuyTiLi.Clear();
            mListBuyJinBi.Clear();
            mDictBuyJinBi.Clear();
            //TiLi
            Stream inputStream1 = ResourceControl.ResourceManager.Open("GameData/BuyTiLi.txt");
            StreamReader streamReader1 = new StreamReader(inputStream1, System.Text.Encoding.UTF8);
            string line;
            char[] separatorChars = new char[] { ' ', '\t' };
            while ((line = streamReader1.ReadLine()) != null)
            {
                String[] items = line.Split(separatorChars, StringSplitOptions.RemoveEmptyEntries);
                // Rows read "# count price amount" and need at least four tokens.
                if (items.Length >= 1 && "#" == items[0])
                {
                    BuyTiLi buyTiLi = new BuyTiLi();
                    buyTiLi.todayBuyTimes = Convert.ToInt32(items[1]);
                    buyTiLi.RMB = Convert.ToInt32(items[2]);
                    buyTiLi.TiLi = Convert.ToInt32(items[3]);
                    mListBuyTiLi.Add(buyTiLi);
                }
            }
            streamReader1.Close();
            streamReader1.Dispose();
            inputStream1.Close();
            inputStream1.Dispose();

            //JinBi
            Stream inputStream2 = ResourceControl.ResourceManager.Open("GameData/BuyJinBiBuyTimes.txt");
            StreamReader streamReader2 = new StreamReader(inputStream2, System.Text.Encoding.UTF8);
            while ((line = streamReader2.ReadLine()) != null)
            {
                String[] items = line.Split(separatorChars, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length >= 1 && items[0] == "#")
                {
                    BuyJinBi ji = new BuyJinBi();
                    ji.todayBuyTimes = Convert.ToInt32(items[1]);
                    ji.RMB = Convert.ToInt32(items[2]);
                    mListBuyJinBi.Add(ji);
                    // Dictionary.Add throws on a repeated purchase count and stops the
                    // constructor, although the list alone would accept duplicates.
                    mDictBuyJinBi.Add(ji.todayBuyTimes, ji.RMB);
                }
            }
            streamReader2.Close();
            streamReader2.Dispose();
            inputStream2.Close();
            inputStream2.Dispose();

            //精英副本的可购买次数
            Stream inputstream4 = ResourceControl.ResourceManager.Open("GameData/BuyJYFBPlayTime.txt");
            StreamReader streamreader4 = new StreamReader(inputstream4, System.Text.Encoding.UTF8);
            while((line = streamreader4.ReadLine()) != null)
            {
                String[] items = line.Split(separatorChars, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length >= 1 && items[0] == "#")
                {
                    BuyFBPlayTime ji = new BuyFBPlayTime();
                    ji.todayBuyTimes = Convert.ToInt32(items[1]);
                    ji.RMB = Convert.ToInt32(items[2]);
                    mListBuyJYFBPlayTime.Add(ji);
                }
            }
            streamreader4.Close();
            streamreader4.Dispose();
            inputstream4.Close();
            inputstream4.Dispose();
            //副本的可购买次数

            
            Stream inputstream3 = ResourceControl.ResourceManager.Open("GameData/BuyFBPlayTime.txt");
            StreamReader streamreader3 = new StreamReader(inputstream3, System.Text.Encoding.UTF8);
            while ((line = streamreader3.ReadLine()) != null)
            {
                String[] items = line.Split(separatorChars, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length >= 1 && items[0] == "#")
                {
                    BuyFBPlayTime ji = new BuyFBPlayTime();
                    ji.todayBuyTimes = Convert.ToInt32(items[1]);
                    ji.RMB = Convert.ToInt32(items[2]);
                    mListBuyFBPlayTime.Add(ji);
                }
            }
            streamreader3.Close();
            streamreader3.Dispose();
            inputstream3.Close();
            inputstream3.Dispose();
        }
    }
}
