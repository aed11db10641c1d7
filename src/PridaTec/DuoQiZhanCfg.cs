/*
 * Reads the DuoQiZhan settings from DuoQiZhan.txt into a singleton. The constructor collects the
 * second tab-separated column of every row. It then assigns those strings to the fight, flag,
 * revive, lottery, buff and schedule fields purely by position. The third column of each "#" row
 * is also kept in setupCfgList. OpenDateOfWeek later turns the kaifangDate string into a list of
 * integers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;


namespace PridaTec
{
    public class DuoQiZhanCfg : Singleton<DuoQiZhanCfg>
    {
        /// <summary>
        /// Raw text from the file, which OpenDateOfWeek parses as integers joined by '_'.
        /// </summary>
        public string kaifangDate = "";
        /// <summary>
        /// 开放时间
        ///  
        /// </summary>
        public string kaifangTime = "";
        /// <summary>
        /// 每日奖励活动开启日期
        /// </summary>
        public string rewardDate = "";
        /// <summary>
        /// 每日奖励时间段
        ///  
        /// </summary>
        public string rewardTime = "";

        /// <summary>
        /// 战斗时间
        /// </summary>
        public int fightTime = 0;
        /// <summary>
        /// 夺取旗子个数
        /// </summary>
        public int maxGetFlagCount = 0;

        /// <summary>
        /// 旗子出现时间
        /// </summary>
        public int flagRefreshTime = 0;

        /// <summary>
        /// 死亡后复活所需要的时间
        /// </summary>
        public int fuhuoTime = 0;
        /// <summary>
        /// 一个区域中排队的时间
        /// </summary>
        public int maxQueneTime = 0;
        /// <summary>
        /// 胜利获得的抽奖券
        /// </summary>
        public int lotteryOfWin = 0;
        /// <summary>
        /// 失败获得的抽奖券
        /// </summary>
        public int lotteryOfLose = 0;
        /// <summary>
        /// 拥有区域大于3个时给予的抽奖券奖励
        /// </summary>
        public int lotteryOfJiangZhang = 0;
        /// <summary>
        /// 死亡后，几秒复活再给予抽奖券
        /// </summary>
        public int getLotteryOfFuhuo = 0;
        /// <summary>
        /// 夺取旗子获得的buffID
        /// </summary>
        public int flagBuffID = 0;
        /// <summary>
        /// 玩家进入活动人数（策划要求针对每一个阵营而言）
        /// </summary>
        public int fighterCount = 0;

        /// <summary>
        /// 进入场景等待的时间
        /// </summary>
        public int waitTime = 0;

        /// <summary>
        /// 交换区域的距离范围
        /// </summary>
        public float swapArea = 0;
        /// <summary>
        /// 玩家死亡后无敌BuffID
        /// </summary>
        public int fuhuoWuDiBuffID = 0;
        /// <summary>
        /// 最大复活次数
        /// </summary>
        public int fuhuoCount = 0;
        /// <summary>
        /// 复活次数生效阈值
        /// </summary>
        public int rewardRrdio = 0;
        /// <summary>
        /// 钻石复活
        /// </summary>
        public int diamondCost = 0;
        /// <summary>
        /// 活动预开启配置
        /// </summary>
        public List<string> setupCfgList = new List<string>();

        public DuoQiZhanCfg()
        {
            Stream fileStream = ResourceControl.ResourceManager.Open("GameData/DuoQiZhan.txt");
            StreamReader reader = new StreamReader(fileStream, System.Text.Encoding.UTF8);
            List<string> gameConfiList = new List<string>();
            string strLine;
            while ((strLine = reader.ReadLine()) != null)
            {
                // Splitting on tabs only lets a value contain spaces.
                char[] splitter = { '\t' };


                string[] items = strLine.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                // Every row with two or more columns contributes, "#" rows and any header rows
                // included. The row order of the whole file therefore decides which field each
                // value lands in.
                if (items.Length >= 2)
                    gameConfiList.Add(items[1]);

                // A "#" row needs a third column, otherwise items[2] throws
                // IndexOutOfRangeException.
                if (items.Length != 0 && "#" == items[0])
                {
                    setupCfgList.Add(items[2]);
                }
            }

            reader.Close();
            reader.Dispose();

            fileStream.Close();
            fileStream.Dispose();

            // Nineteen values are consumed in this order. A file with fewer qualifying rows throws
            // when the list index runs past the end.
            int i = 0;
            fightTime = Convert.ToInt32(gameConfiList[i++]);
            maxGetFlagCount = Convert.ToInt32(gameConfiList[i++]);
            flagRefreshTime = Convert.ToInt32(gameConfiList[i++]);
            fuhuoTime = Convert.ToInt32(gameConfiList[i++]);
            maxQueneTime = Convert.ToInt32(gameConfiList[i++]);
            lotteryOfWin = Convert.ToInt32(gameConfiList[i++]);
            lotteryOfLose = Convert.ToInt32(gameConfiList[i++]);
            lotteryOfJiangZhang = Convert.ToInt32(gameConfiList[i++]);
            getLotteryOfFuhuo = Convert.ToInt32(gameConfiList[i++]);
            flagBuffID = Convert.ToInt32(gameConfiList[i++]);
            fighterCount = Convert.ToInt32(gameConfiList[i++]);
            waitTime = Convert.ToInt32(gameConfiList[i++]);
            // Convert.ToSingle parses with the current culture, so the decimal separator in the
            // file must match it.
            swapArea = Convert.ToSingle(gameConfiList[i++]);
            fuhuoWuDiBuffID = Convert.ToInt32(gameConfiList[i++]);

            // Dates and times stay as strings here; kaifangDate is the only one this class parses.
            kaifangDate = gameConfiList[i++];
            kaifangTime = gameConfiList[i++];
            rewardRrdio = Convert.ToInt32(gameConfiList[i++]);
            rewardDate = gameConfiList[i++];
            rewardTime = gameConfiList[i++];
            i++;
            i++;
        }

        /// <summary>
        /// Returns null when kaifangDate is empty. Otherwise "1_3_5" gives [1, 3, 5] and "6" gives
        /// [6]. A non-numeric part throws FormatException.
        /// </summary>
        public List<int> OpenDateOfWeek()
        {
            List<int> opendate = new List<int>();
            if (kaifangDate != "")
            {
                if (kaifangDate.Contains("_"))
                {
                    string[] infoList = kaifangDate.Split('_');
                    for (int i = 0; i < infoList.Length; i++)
                    {
                        opendate.Add(Convert.ToInt32(infoList[i]));
                    }
                }
                else
                {
                    opendate.Add(Convert.ToInt32(kaifangDate));
                }
                return opendate;
            }
            return null;
        }
    }
}
