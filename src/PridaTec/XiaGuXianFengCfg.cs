/*
 * Loads the XiaGu.txt settings once, when the singleton is built, and offers helpers that
 * interpret some of them. Each tab-split line with at least two fields adds its second field to a
 * positional list. Lines whose first field is "#" also add their third field to setupCfgList. The
 * list is then assigned to the public fields strictly in order, so adding or reordering a row
 * shifts every later field. OpenDateOfWeek turns the underscore-separated open-day string into
 * integers. GetMaxNengLiang looks up a cap by count in the "|" and "_" encoded nengliangmax
 * string.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// 配置
    /// 尽量避免多个地方配置出现
    /// </summary>
    public class XiaGuXianFengCfg : Singleton<XiaGuXianFengCfg>
    {
        /// <summary>
        /// Global ids of the region's fixed monsters: the strongholds that stand still (10, 20)
        /// and the flags each side must destroy, which never move (100, 200).
        /// </summary>
        public enum GK
        {
            EN_JUDIAN_BLUE = 10,
            EN_JUDIAN_RED = 20,
            EN_DATAQI_1 = 100,
            EN_DATAQI_2 = 200,
        }

        /// <summary>
        /// mBeShowInMap of the monster table: 1 a small monster, 2 a boss.
        /// </summary>
        public enum GuaiWuType
        {
            XIAO = 1,
            BOSS = 2,
        }

        public int fightTime;
        public int fuhuoTime;
        public int maxQueneTime;

        public int lotteryOfWin;
        public int lotteryOfLose;
        public int lotteryOfJiangZhang;
        public int getLotteryOfFuhuo;
        public int fighterCount;
        public int waitTime;

        public float swapArea;
        public int fuhuoWuDiBuffID;
        public string kaifangDate = "";
        public string kaifangTime = "";

        public int killadd;
        public int zhanlingadd;
        public string nengliangmax = "";
        public int BeiLv;
        public string bossStrName = "";
        /// <summary>
        /// 夏谷出发点
        /// </summary>
        public List<string> setupCfgList = new List<string>();

        public string jinlingbuffid = "";
        public string manzubuffid = "";

        /// <summary>
        /// These initial values never survive a successful construction, because the constructor
        /// assigns every one of them or throws.
        /// </summary>
        public int dashaqiBornID = 1;
        public int dashaqiDieID = 1;
        public int JuDianZhanLingID = 1;
        public int SkillID = 10110;

        //第二波安全倒计时开始时间
        public string DuoBeiDate = "";

        public string DuoBeiTime = "";

        //第二波安全倒计时广播时间
        public string GuangBoTime = "";
        //第二波安全倒计时广播间隔

        public string GuangBoJianGe = "";

        public XiaGuXianFengCfg()
        {
            Stream sr = ResourceManager.Open("GameData/XiaGu.txt");
            StreamReader read = new StreamReader(sr, System.Text.Encoding.UTF8);
            List<string> contentList = new List<string>();
            String line;
            while ((line = read.ReadLine()) != null)
            {
                // Only tabs split fields here, so values may contain spaces. RemoveEmptyEntries
                // collapses adjacent tabs, so an empty cell shifts the later fields left.
                string[] items = line.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);

                // This runs before the "#" test, so the second field of a "#" row also lands in
                // contentList and takes a slot in the positional sequence.
                if (items.Length >= 2)
                {
                    contentList.Add(items[1]);
                }

                if (items.Length == 0)
                    continue;
                if ("#" != items[0])
                    continue;


                // A "#" row must have at least three fields, or this index throws.
                setupCfgList.Add(items[2]);

            }

            read.Close();
            read.Dispose();
            sr.Close();
            sr.Dispose();


            {
                // Each read advances i, so the order of these assignments must match the row order
                // in the file. Too few rows throw ArgumentOutOfRangeException, and non-numeric
                // text throws FormatException.
                int i = 0;
                fightTime = Convert.ToInt32(contentList[i++]);
                fuhuoTime = Convert.ToInt32(contentList[i++]);
                maxQueneTime = Convert.ToInt32(contentList[i++]);
                lotteryOfWin = Convert.ToInt32(contentList[i++]);
                lotteryOfLose = Convert.ToInt32(contentList[i++]);
                lotteryOfJiangZhang = Convert.ToInt32(contentList[i++]);
                getLotteryOfFuhuo = Convert.ToInt32(contentList[i++]);

                fighterCount = Convert.ToInt32(contentList[i++]);

                waitTime = Convert.ToInt32(contentList[i++]);
                // Convert.ToSingle follows the current culture's decimal separator.
                swapArea = Convert.ToSingle(contentList[i++]);
                fuhuoWuDiBuffID = Convert.ToInt32(contentList[i++]);
                kaifangDate = contentList[i++];
                kaifangTime = contentList[i++];

                killadd = Convert.ToInt32(contentList[i++]);
                zhanlingadd = Convert.ToInt32(contentList[i++]);
                nengliangmax = contentList[i++];
                bossStrName = contentList[i++];
                jinlingbuffid = contentList[i++];
                manzubuffid = contentList[i++];
                dashaqiBornID = Convert.ToInt32(contentList[i++]);
                dashaqiDieID = Convert.ToInt32(contentList[i++]);
                JuDianZhanLingID = Convert.ToInt32(contentList[i++]);
                SkillID = Convert.ToInt32(contentList[i++]);
                BeiLv = Convert.ToInt32(contentList[i++]);
                DuoBeiDate = contentList[i++];
                DuoBeiTime = contentList[i++];
                GuangBoTime = contentList[i++];
                GuangBoJianGe = contentList[i++];
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when kaifangDate is empty. For example, "1_3_5" gives
        /// [1, 3, 5] and "6" gives [6]. Non-numeric parts, including the empty piece left by a
        /// doubled underscore, throw FormatException.
        /// </summary>
        public List<int> OpenDateOfWeek()
        {
            List<int> days = new List<int>();
            if (kaifangDate != "")
            {
                if (kaifangDate.Contains("_"))
                {
                    string[] des = kaifangDate.Split('_');
                    for (int i=0;i<des.Length;i++)
                    {
                        days.Add(System.Convert.ToInt32(des[i]));
                    }
                }
                else
                {
                    days.Add(Convert.ToInt32(kaifangDate));
                }
                return days;
            }
            return null;
        }

        /// <summary>
        /// Entries are "key_value" pairs joined by "|", and the result is the value whose key
        /// equals count. For example, with "0_100|1_150|2_200", a count of 1 returns 150. A count
        /// of 5 is clamped to 2 and returns 200.
        /// </summary>
        public int GetMaxNengLiang(int count)
        {
            string[] items = nengliangmax.Split('|');
            // Clamping uses the number of entries, so it reaches the last entry only when the keys
            // run from 0 to n-1 in that sense. With other keys, a clamped count may match nothing.
            if (count >= items.Length)
                count = items.Length - 1;
            for (int i = 0; i < items.Length; i++)
            {
                string[] item = items[i].Split('_');
                if (count == int.Parse(item[0]))
                {
                    return int.Parse(item[1]);
                }
            }

            // This default applies when no key matches, for example for a negative count.
            return 100;
        }

        /// <summary>
        /// Returns the raw bossStrName row exactly as read.
        /// </summary>
        public string GetCurMonsterName()
        {
            return bossStrName;
        }

    }
}
