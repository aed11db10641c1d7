/*
 * Loads the daily shop configuration from GameData/NierShop.txt in the constructor. A fixed run of
 * 18 header lines, read in a set order, fills the timing, cost, day-list and position fields, and
 * every later row tagged "#" becomes a DailyShop keyed by its level. The header is positional, so
 * the order of ReadLine calls must match the file exactly. If a line is missing, ReadLine returns
 * null and the following Split throws. GetShop then maps a player level onto one of the loaded
 * tiers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PridaTec
{
    public class DailyShop
    {
        public string[] wuping;
        public int dengji;
        /// <summary>
        /// Token 0 is the tag and token 1 the level, so the item array holds the remaining count -
        /// 2 tokens. Each item keeps only the text before its first '_', so "# 10 a_3 b_5" gives
        /// dengji 10 and wuping {"a", "b"}.
        /// </summary>
        public DailyShop(string[] items)
        {
            int i = 0;
            int count = items.Length;
            wuping = new string[count - 2];
            int j = 1;
            dengji =int.Parse(items[j++]);
            for (int idx = 2; idx < items.Length; idx++)
            {
                wuping[i] = items[idx].Split(new char [] { '_' })[0];
                i++;
            }
        }
    }
    public class DailyShopMgr : Singleton<DailyShopMgr>
    {
        public int zhaochastarttime;
        public int paokustarttime;
        public int dazhuangstarttime;
        public int WanFaCD;
        public int ChongChouHuaFei;
        public Dictionary<int, DailyShop> DailyRankPrizeDic = new Dictionary<int, DailyShop>();
        public List<string> day = new List<string>();
        public List<string> counttime = new List<string>();
        /// <summary>
        /// These initial values are replaced by the parsed header values whenever the constructor
        /// completes.
        /// </summary>
        public int zhaochajihuoCD = 4;
        public int zhaochajihuoTime = 400;
        public List<string> TequanDay = new List<string>();
        public List<Vector3> PaoKuPiont = new List<Vector3>();
        public int PaoKuAddTime = 10;
        public int menpiaocishu = 4;
        public int menpiaojiage = 40;

        public DailyShopMgr()
        {

            Stream stream = ResourceControl.ResourceManager.Open("GameData/NierShop.txt");

            StreamReader streamReader = new StreamReader(stream, System.Text.Encoding.UTF8);
            string lineText;

            char[] delimiterChars = { ' ', '\t' };


            //抽卡概率提升日
            lineText = streamReader.ReadLine();

            //抽卡概率提升日
            lineText = streamReader.ReadLine();
            // The line before this one is read and dropped. Here the second token is split on '_'
            // and each day is shifted down by one, so "1_3_7" is stored as the strings "0", "2"
            // and "6".
            string[] items = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries)[1].Split(new char[] { '_' });
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = (int.Parse(items[i]) - 1).ToString();
                day.Add(items[i]);
            }

            //抽卡概率提升
            lineText = streamReader.ReadLine();

            //抽卡概率提升
            lineText = streamReader.ReadLine();
            // Counts are kept as the raw strings between underscores, with no shift or parsing.
            string[] countimes = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries)[1].Split(new char[] { '_' });

            for (int i = 0; i < countimes.Length; i++)
            {
                counttime.Add(countimes[i]);
            }

            //召唤boss时间
            lineText = streamReader.ReadLine();
            // Each single-value header takes the second whitespace token, so a header line with
            // fewer than two tokens throws IndexOutOfRangeException.
            string item = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries)[1];
            zhaochastarttime = int.Parse(item);

            //boss大招时间
            lineText = streamReader.ReadLine();
            string paokutime = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries)[1];
            paokustarttime = int.Parse(paokutime);

            //boss大招时间
            lineText = streamReader.ReadLine();
            string dazhuangtime = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries)[1];
            dazhuangstarttime = int.Parse(dazhuangtime);

            //活动玩法
            lineText = streamReader.ReadLine();
            string WanFaStr = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries)[1];

            //召唤boss冷却时间
            lineText = streamReader.ReadLine();
            string zhaochajihuoCDstr = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries)[1];
            zhaochajihuoCD = int.Parse(zhaochajihuoCDstr);

            //召唤boss引导时间
            lineText = streamReader.ReadLine();
            string zhaochajihuotimestr = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries)[1];
            zhaochajihuoTime = int.Parse(zhaochajihuotimestr);

            //特权随时间增加
            lineText = streamReader.ReadLine();

            //玩法冷却时间
            lineText = streamReader.ReadLine();
            // The line just before this one is read and dropped, so this value comes from the
            // twelfth header line.
            string WanFaCDstr = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries)[1];
            WanFaCD = int.Parse(WanFaCDstr);

            //特权随时间增加
            lineText = streamReader.ReadLine();
            // Uses the same one-down shift as the day list above, so "2_4" becomes "1" and "3".
            string[] TequanDaystr = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries)[1].Split(new char[] { '_' });
            for (int i = 0; i < TequanDaystr.Length; i++)
            {
                TequanDaystr[i] = (int.Parse(TequanDaystr[i]) - 1).ToString();
                TequanDay.Add(TequanDaystr[i]);
            }

            //抽卡每天的道具消耗
            lineText = streamReader.ReadLine();
            string ChongChouHuaFeistr = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries)[1];
            ChongChouHuaFei = int.Parse(ChongChouHuaFeistr);

            //炮库位置
            lineText = streamReader.ReadLine();
            // Positions are separated by '|' and coordinates by ','. For example, "0,1,2|3,4.5,6"
            // yields two points, (0,1,2) and (3,4.5,6).
            string[] Pointstr = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries)[1].Split(new char[] { '|' });
            foreach (var point in Pointstr)
            {
                var poi = point.Split(new char[] { ',' });

                // float.Parse follows the current culture, which GameManager sets to the
                // invariant culture at start, so the decimal separator is always '.' whatever the
                // device locale.
                Vector3 PaoKuPiont1 = new Vector3(float.Parse(poi[0]), float.Parse(poi[1]), float.Parse(poi[2]));
                PaoKuPiont.Add(PaoKuPiont1);
            }

            //临时时间计数日(+10s)
            lineText = streamReader.ReadLine();
            string PaoKuAddTimestr = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries)[1];
            PaoKuAddTime = int.Parse(PaoKuAddTimestr);

            //限时门票增加次数
            lineText = streamReader.ReadLine();
            string menpiaocishutr = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries)[1];
            menpiaocishu = int.Parse(menpiaocishutr);

            //限时门票（消耗花费）
            lineText = streamReader.ReadLine();
            string menpiaojiagestr = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries)[1];
            menpiaojiage = int.Parse(menpiaojiagestr);

            // After the header, blank lines and rows not tagged "#" are skipped. A repeated level
            // replaces the earlier row.
            while ((lineText = streamReader.ReadLine()) != null)
            {
                char[] delimiterChars1 = { ' ', '\t' };
                string[] pList;
                pList = lineText.Split(delimiterChars1, StringSplitOptions.RemoveEmptyEntries);
                // 判断分割之后的字符串数组的长度，0表示空行，直接跳过，进行下一行的处理
                if (pList.Length == 0)
                    continue;
                else
                {
                    if ("#" == (pList[0]))
                    {
                        DailyShop info = new DailyShop(pList);
                        DailyRankPrizeDic[info.dengji] = info;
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
        public DailyShop GetShop(int dengji)
        {
            // Walks the levels in the dictionary's enumeration order and takes the first one not
            // above dengji. If none qualifies, the first key is kept. With keys enumerated as 30,
            // 20, 10, dengji 25 gives 20 and dengji 5 falls back to 30. With no tiers at all,
            // First throws InvalidOperationException.
            int level = 0;
            level = DailyRankPrizeDic.Keys.First();
            foreach (int i in DailyRankPrizeDic.Keys)
            {
                if (dengji >= i)
                {
                    level = i;
                    break;
                }
            }

            if (!DailyRankPrizeDic.ContainsKey(level))
            {
                UnityEngine.Debug.LogError("not find the key in NierShop.txt");
                return null;
            }
            return DailyRankPrizeDic[level];
        }
    }
}
