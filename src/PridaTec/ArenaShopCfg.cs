/*
 * Loads arena shop settings from a text file and computes the next shop refresh hour. The
 * manager's constructor reads GameData/ArenaShop.txt, keeps the second field of each line, and
 * assigns values by position to buy limits and lock levels; GetArenaShopCfg returns that one held
 * instance.
 */
using UnityEngine;
using System.IO;
using ResourceControl;

namespace PridaTec
{
    public class ArenaShopCfg
    {
        //刷新次数
        public int goodsRefreshCount;
        //刷新时间
        public string refreshTime;
        // 购买上限
       public int greenBuyLimit;
       public int blueBuyLimit;
       public int PurpleBuyLimit;
       public int PurpleBuyLimitInWeek;
       public int PurpleLockLevel;
       public int BlueLockLevel;
        public string refreshCost;
        public int freeTime;


        //获取下次刷新时间
        public int GetNextGoodsRefreshTime()
        {
            int time = 0;
            // Only a '|'-separated list is handled; a single hour yields -1.
            if (!refreshTime.Contains("|"))
            {
                return -1;
            }

            string[] refreshTimesTable = refreshTime.Split('|');
            for (int i = 0; i < refreshTimesTable.Length; i++)
            {
                time = int.Parse(refreshTimesTable[i]);
                // Returns the first listed hour later than the current hour, else wraps to the
                // first entry: with "9|21", hour 10 gives 21 and hour 22 gives 9.
                if (CommonUtils.TimeNow.Hour < time)
                {
                    return time;
                }
            }
            return int.Parse(refreshTimesTable[0]);
        }
    }

    public class ArenaShopCfgMrg : Singleton<ArenaShopCfgMrg>
    {
        public ArenaShopCfg arenaShopCfg = new ArenaShopCfg();

        public ArenaShopCfgMrg()
        {
            Stream stream = ResourceManager.Open("GameData/ArenaShop.txt");
            StreamReader streamReader = new StreamReader(stream, System.Text.Encoding.UTF8);
            string line;
            System.Collections.Generic.List<string> strList = new System.Collections.Generic.List<string>();
            while ((line = streamReader.ReadLine()) != null)
            {
                // Whitespace runs collapse to one space, so index 1 is the second field.
                line = System.Text.RegularExpressions.Regex.Replace(line, @"(\s|\t){1,}", " ");
                string[] lineStr = line.Split(' ');
                strList.Add(lineStr[1]);
            }
            streamReader.Close();
            streamReader.Dispose();
            stream.Close();
            stream.Dispose();
           
            // Values are taken by line order, so the first six lines must match these fields;
            // goodsRefreshCount, refreshTime, refreshCost and freeTime are not set here.
            int index = 0;
			arenaShopCfg.greenBuyLimit = System.Convert.ToInt32(strList[index++]);
            arenaShopCfg.blueBuyLimit = System.Convert.ToInt32(strList[index++]);
            arenaShopCfg.PurpleBuyLimit = System.Convert.ToInt32(strList[index++]);
            arenaShopCfg.PurpleBuyLimitInWeek = System.Convert.ToInt32(strList[index++]);
            arenaShopCfg.PurpleLockLevel = System.Convert.ToInt32(strList[index++]);
            arenaShopCfg.BlueLockLevel = System.Convert.ToInt32(strList[index++]);
        }

        public ArenaShopCfg GetArenaShopCfg()
        {
            return arenaShopCfg;
        }
    }
}
