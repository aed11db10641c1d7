/*
 * Reads GameData/ShiLianCfg.txt as an ordered list of values, taking the second tab-separated
 * field of each line, and assigns them to the public settings by position. Twelve values are used.
 * Two of them become '_'-separated integer lists and one becomes a '|'-separated string list.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;


using ResourceControl;


namespace PridaTec
{
    public class ShiLianCfg : Singleton<ShiLianCfg>
    {
        public string mOpenTime;
        public string mResetTime;
        public List<int> mUnFreeFightCostZS = new List<int>();
        public string mResetDaily;
        public int mFreeFightCount;
        public int mCanSaoDangGKCount;
        public int mSaoDanResetGKCount;
        public List<int> mQiFuCostZS = new List<int>();
        public List<string> mEnterAwardGoodsName = new List<string>();
        public int mRankShowCnt;
        public int mRankMaxShowCnt;
        public int mRankRefreshSec;

        /// <summary>
        /// Lines without a second tab-separated field are skipped. The values are read strictly in file
        /// order, so adding or reordering lines in the file moves every field after that point.
        /// </summary>
        public ShiLianCfg()
        {
            Stream stream = ResourceManager.Open("GameData/ShiLianCfg.txt");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            Queue<string> propertyStrs = new Queue<string>();
            string line;
            char[] delimiterChars = { '\t' };
            while ((line = reader.ReadLine()) != null)
            {
                string[] items = line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length < 2)
                    continue;
                propertyStrs.Enqueue(items[1]);
            }
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();

            // The file order differs from the declaration order: mResetDaily is the third value,
            // ahead of mFreeFightCount and the mUnFreeFightCostZS list. Fewer than twelve values
            // make Dequeue throw InvalidOperationException, and extra values are ignored.
            mOpenTime = propertyStrs.Dequeue();
            mResetTime = propertyStrs.Dequeue();
            mResetDaily = propertyStrs.Dequeue();
            mFreeFightCount = Convert.ToInt32(propertyStrs.Dequeue());
            // "10_20_50" gives [10, 20, 50]. Every piece must be an integer, so a trailing '_'
            // leaves an empty piece that fails to convert.
            string[] str = propertyStrs.Dequeue().Split('_');
            for (int i = 0; i < str.Length; i++)
            {
                mUnFreeFightCostZS.Add(Convert.ToInt32(str[i]));
            }
            mCanSaoDangGKCount = Convert.ToInt32(propertyStrs.Dequeue());
            mSaoDanResetGKCount = Convert.ToInt32(propertyStrs.Dequeue());
            str = propertyStrs.Dequeue().Split('_');
            for (int i = 0; i < str.Length; i++)
            {
                mQiFuCostZS.Add(Convert.ToInt32(str[i]));
            }
           // The pieces are kept as strings without trimming. "a|b" gives two entries, and an
           // empty value gives one empty entry.
           str = propertyStrs.Dequeue().Split('|');
           for (int i = 0; i < str.Length; i++)
            {
                mEnterAwardGoodsName.Add(str[i]);
            }
            mRankShowCnt = Convert.ToInt32(propertyStrs.Dequeue());
            mRankMaxShowCnt = Convert.ToInt32(propertyStrs.Dequeue());
            mRankRefreshSec = Convert.ToInt32(propertyStrs.Dequeue());
        }
    }
}
