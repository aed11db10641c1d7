/*
 * Reads GameData/InBornCfg.txt as UTF-8 in the constructor and keeps the second tab-separated
 * field of each line that has one. The kept values then fill the seven public fields strictly by
 * position. NowAddTianFuCost later reads one entry out of the underscore-separated cost string
 * loaded here.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;


namespace PridaTec
{
    public class TianFuExchangeCfg: Singleton<TianFuExchangeCfg>
    {
        public int mDefaultTianFuCount;
        public string mOpenTianFuCost = "";
        public int mTianFuNameLimit;
        public int mResetTianFuCost;
        public string mTianFuPageLvLimit = "";
		public int mLianChouTime;
		public string mTianfuDianName = "";

        public TianFuExchangeCfg()
        {
            Stream stream = ResourceManager.Open("GameData/InBornCfg.txt");
            StreamReader streamReader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8);
            List<string> configList = new List<string>();

            string strLine;
            string[] data;
            char[] charSpace = new char[] { '\t' };

            while ((strLine = streamReader.ReadLine()) != null)
            {
                // RemoveEmptyEntries collapses runs of tabs, so data[1] is the second non-empty
                // field rather than a fixed column. Lines with fewer than two fields, including
                // blank lines, add nothing.
                data = strLine.Split(charSpace, StringSplitOptions.RemoveEmptyEntries);
                if (data.Length >= 2)
                {
                    configList.Add(data[1]);
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            stream.Close();
            stream.Dispose();

            // Fields are filled by order alone: the Nth kept line fills the Nth field. Fewer than
            // seven kept lines throws ArgumentOutOfRangeException, and non-numeric text in an int
            // slot throws FormatException.
            int i = 0;
            this.mDefaultTianFuCount = Convert.ToInt32(configList[i++]);
            this.mOpenTianFuCost = configList[i++];
            this.mTianFuNameLimit = Convert.ToInt32(configList[i++]);
            this.mResetTianFuCost = Convert.ToInt32(configList[i++]);
            this.mTianFuPageLvLimit = configList[i++];
			this.mLianChouTime = Convert.ToInt32(configList[i++]);
			this.mTianfuDianName = configList[i++];
        }

        public int NowAddTianFuCost(int index)
        {
            // A string with no underscore returns 0 for every index, even when it holds a single
            // number. With "10_20_30", index 1 gives 20, and index 3 throws
            // IndexOutOfRangeException.
            if (!this.mOpenTianFuCost.Contains("_"))
            {
                return 0;
            }
            return Convert.ToInt32(mOpenTianFuCost.Split('_')[index]);
        }
        
    }
}
