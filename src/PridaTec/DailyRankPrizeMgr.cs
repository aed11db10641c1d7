/*
 * Loads the prize table from GameData/NierRank.txt once, when the manager is constructed, and then
 * answers lookups by difficulty. Each line is split on spaces and tabs, and only rows whose first
 * token is exactly "#" become DailyRankPrize entries, keyed by their NanDu value.
 */
using System;
using System.IO;
using NetProto;
using System.Collections.Generic;

namespace PridaTec
{
    public class DailyRankPrizeMgr : Singleton<DailyRankPrizeMgr>
    {
        public Dictionary<int, DailyRankPrize> DailyRankPrizeDic = new Dictionary<int, DailyRankPrize>();
        public DailyRankPrizeMgr()
        {

            Stream stream = ResourceControl.ResourceManager.Open("GameData/NierRank.txt");

            StreamReader streamReader = new StreamReader(stream, System.Text.Encoding.UTF8);

            string lineText;

            // 读取每行文本
            while ((lineText = streamReader.ReadLine()) != null)
            {
                char[] delimiterChars = { ' ', '\t' };
                string[] pList;
                pList = lineText.Split(delimiterChars,StringSplitOptions.RemoveEmptyEntries);
                // 判断分割之后的字符串数组的长度，0表示空行，直接跳过，进行下一行的处理
                if (pList.Length == 0)
                    continue;
                else
                {
                    if ("#" == (pList[0]))
                    {
                        DailyRankPrize info = new DailyRankPrize(pList);
                        // The indexer overwrites, so when two rows share a NanDu the later row
                        // wins.
                        DailyRankPrizeDic[info.NanDu] = info;
                    }
                }
            }

            // 释放
            streamReader.Close();
            streamReader.Dispose();

            // 书放
            stream.Close();
            stream.Dispose();
        }
        public DailyRankPrize GetRankPrizeByNanDu(DailyActivityLevel nandu)
        {
            // The enum is looked up by its integer value, so its numbering must match the NanDu
            // column. A missing value logs an error and returns null rather than throwing.
            if (!DailyRankPrizeDic.ContainsKey((int)nandu))
            {
                UnityEngine.Debug.LogError("not find the key in NierRank.txt");
                return null;
            }
            return DailyRankPrizeDic[(int)nandu];
        }
    }
}
