/*
 * Reads GameData/NierScore.txt into two tables at construction. Rows tagged "@" become DailyScore
 * cost entries keyed by their description text, and rows tagged "#" become DailyScoreXiShu
 * coefficient entries keyed by difficulty. GetHuaFei returns the first cost entry. GetXiShu looks
 * up a coefficient by difficulty, and logs an error and returns null when it is absent.
 */
using System;
using System.IO;
using NetProto;
using System.Collections.Generic;
using System.Linq;

namespace PridaTec
{
    public class DailyScore
    {
        public string MiaoSu;
        public int HuaFei;
        /// <summary>
        /// Token 0 is the "@" tag, so reading starts at index 1. A row such as "@ ticket 20" gives
        /// MiaoSu "ticket" and HuaFei 20, and a non-integer cost makes int.Parse throw.
        /// </summary>
        public DailyScore(string[] items)
        {
            int i = 1;
            MiaoSu = items[i++];
            HuaFei = int.Parse(items[i++]);
        }
    }
    public class DailyScoreXiShu
    {
        public int NanDu;
        public int XiShu;

        /// <summary>
        /// Expects "# difficulty coefficient", so "# 2 150" gives NanDu 2 and XiShu 150. Both
        /// values must parse as integers.
        /// </summary>
        public DailyScoreXiShu(string[] items)
        {
            int i = 1;
            NanDu = int.Parse(items[i++]);
            XiShu = int.Parse(items[i++]);
        }
    }
    public class DailyScoreMgr : Singleton<DailyScoreMgr>
    {
        public Dictionary<string, DailyScore> DailyRankPrizeDic = new Dictionary<string, DailyScore>();
        public Dictionary<int, DailyScoreXiShu> DailyScoreXiShuDic = new Dictionary<int, DailyScoreXiShu>();
        public DailyScoreMgr()
        {

            Stream stream = ResourceControl.ResourceManager.Open("GameData/NierScore.txt");

            StreamReader streamReader = new StreamReader(stream, System.Text.Encoding.UTF8);

            string lineText;

            // 读取每行文本
            while ((lineText = streamReader.ReadLine()) != null)
            {
                char[] delimiterChars = { ' ', '\t' };
                string[] pList;
                pList = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                // 判断分割之后的字符串数组的长度，0表示空行，直接跳过，进行下一行的处理
                if (pList.Length == 0)
                    continue;
                else
                {
                    if ("@" == (pList[0]))
                    {
                        DailyScore info = new DailyScore(pList);
                        DailyRankPrizeDic[info.MiaoSu] = info;
                        // Continuing here skips the "#" test, so an "@" row is never also read as
                        // a coefficient row.
                        continue;
                    }
                    if ("#" == (pList[0]))
                    {
                        // The "End" marker is tested before construction, so its text is never
                        // parsed as a number. A row holding only "#" throws here because it has no
                        // second token.
                        if (pList[1] == "End")
                        {
                            continue;
                        }
                        DailyScoreXiShu info = new DailyScoreXiShu(pList);
                        DailyScoreXiShuDic[info.NanDu] = info;
                        continue;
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
        public DailyScore GetHuaFei()
        {
            if (DailyRankPrizeDic == null)
            {
                UnityEngine.Debug.LogError("not find the key in NierScroe.txt");
                return null;
            }
            // Only the first value in enumeration order is returned, so a single "@" row is
            // expected. With no "@" rows, First throws InvalidOperationException.
            return DailyRankPrizeDic.Values.First();
        }

        public DailyScoreXiShu GetXiShu(int nandu)
        {
            if (DailyScoreXiShuDic == null)
            {
                UnityEngine.Debug.LogError("not find the key in NierScroe.txt");
                return null;
            }
            if(!DailyScoreXiShuDic.ContainsKey(nandu))
            {
                UnityEngine.Debug.LogError("not find the key in NierScroe.txt");
                return null;
            }
            return DailyScoreXiShuDic[nandu];
        }
    }
}
