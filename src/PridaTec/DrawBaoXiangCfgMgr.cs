/*
 * Builds two singleton configurations for box draws, each parsed once in its constructor from a
 * text file. DrawBaoXiangCfgMgr reads DrawBaoXiang.txt and sorts its "#" rows by token count. Rows
 * with exactly three tokens become display strings in BaoXiangXinXi, and other rows become
 * DrawBaoXiangcfg entries keyed by hHeroGrade. DrawBaoXiangProperty reads DrawBaoXiangConfig.txt
 * and keeps the last token of each three-token "#" row. It assigns those values to its price,
 * fragment and free-draw fields strictly by row order, and it formats the 10-draw discount
 * multiplier as display text.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// 抽奖宝箱的配置
    /// </summary>
    public class DrawBaoXiangCfgMgr : Singleton<DrawBaoXiangCfgMgr>
    {
        public Dictionary<int, DrawBaoXiangcfg> baoxiangcfglist
        {
            get { return drawbaoxiangcfglist; }
        }
        /// <summary>
        /// Keyed by each parsed row's hHeroGrade, so a later row with the same grade replaces the
        /// earlier one. baoxiangcfglist hands out this same dictionary object.
        /// </summary>
        private Dictionary<int, DrawBaoXiangcfg> drawbaoxiangcfglist = new Dictionary<int, DrawBaoXiangcfg>();
        //存储宝箱信息，一进来界面就显示的详细信息
        public List<string> BaoXiangXinXi = new List<string>();

        public DrawBaoXiangCfgMgr()
        {
            Stream fileStream = ResourceControl.ResourceManager.Open("GameData/DrawBaoXiang.txt");
            StreamReader reader = new StreamReader(fileStream, System.Text.Encoding.UTF8);
            string strLine;
            while ((strLine = reader.ReadLine()) != null)
            {
                char[] splitter = { ' ', '\t' };
                string[] items = strLine.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                // Length is tested first, so items[0] is read only on non-empty rows. The text
                // must be a single token: a description containing a space or tab splits into more
                // tokens and is parsed as a DrawBaoXiangcfg row below.
                if (items.Length == 3 && "#" == items[0])
                {
                    BaoXiangXinXi.Add(items[2]);
                }

                // "#" rows are split by count alone: three tokens are display text, and any other
                // non-zero count is a config row. The zero check runs before items[0], so blank
                // lines are skipped without indexing.
                if (items.Length != 3 && items.Length != 0 && items[0] == "#")
                {
                    DrawBaoXiangcfg item = new DrawBaoXiangcfg(items);
                    drawbaoxiangcfglist[item.hHeroGrade] = item;
                }

            }

            reader.Close();
            reader.Dispose();
            fileStream.Close();
            fileStream.Dispose();
        }

        /// <summary>
        /// Returns null only for grades above the number of loaded rows. Any other grade goes to
        /// the indexer, which throws KeyNotFoundException when the grade is absent. With grades 1
        /// to 5 loaded, 6 gives null while 0 throws.
        /// </summary>
        public DrawBaoXiangcfg GetDrawBaoXiangcfg(int HeroGrade)
        {
            if (HeroGrade > drawbaoxiangcfglist.Count)
                return null;
            return drawbaoxiangcfglist[HeroGrade];
        }

    }

    /// <summary>
    /// 抽奖宝箱配置信息
    /// </summary>
    public class DrawBaoXiangProperty : Singleton<DrawBaoXiangProperty>
    {
        public int mLevelRequire = 0;               //等级限制
        public int mJBPrice_Once = 0;               //一次的金币价格
        public int mJBPrice_10 = 0;                 //10次的金币价格
        public int mZSPrice_Once = 0;               //一次的钻石价格
        public int mZSPrice_10 = 0;                 //10次的钻石价格
        public int mZSPrice_10_ZheKou = 0;          //10次的钻石折扣价格
        public float mZSPrice_10_ZheKouMulti = 0;   //10次的钻石折扣乘数
        public string mZSAddSuiPianGoods = "";      //钻石抽送下随机碎片，格式为拆分的配置格式
        public int mZSAddSPCntMini_Once = 0;        //一次钻石抽送碎片最小数量
        public int mZSAddSPCntMax_Once = 0;         //一次钻石抽送碎片最大数量
        public int mZSAddSPCntMini_10 = 0;          //10次钻石抽送碎片最小数量
        public int mZSAddSPCntMax_10 = 0;           //10次钻石抽送碎片最大数量
        public int mJBOnceFreeTimes = 0;            //金币抽一次的每天最大免费次数
        public int mJBFreeCD = 0;                   //金币抽一次的免费冷却时间
        public int mZSFreeCD = 0;                   //钻石抽一次的免费冷却时间
        public DrawBaoXiangProperty()
        {
            Stream fileStream = ResourceControl.ResourceManager.Open("GameData/DrawBaoXiangConfig.txt");
            StreamReader reader = new StreamReader(fileStream, System.Text.Encoding.UTF8);
            List<string> gameConfiList = new List<string>();
            string strLine;
            while ((strLine = reader.ReadLine()) != null)
            {
                char[] splitter = { ' ', '\t' };
                string[] items = strLine.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                if (items.Length == 3 && items[0] == "#")
                {
                    gameConfiList.Add(items[items.Length - 1]);
                }
            }

            reader.Close();
            reader.Dispose();

            fileStream.Close();
            fileStream.Dispose();

            // Thirteen values are read by position, so the order of three-token "#" rows in the
            // file decides each field. Fewer than thirteen such rows makes the list index throw,
            // and extra rows are ignored.
            int i = 0;
            mLevelRequire = Convert.ToInt32(gameConfiList[i++]);
            mJBPrice_Once = Convert.ToInt32(gameConfiList[i++]);
            mJBPrice_10 = Convert.ToInt32(gameConfiList[i++]);
            mZSPrice_Once = Convert.ToInt32(gameConfiList[i++]);
            mZSPrice_10 = Convert.ToInt32(gameConfiList[i++]);
            // The discounted 10-draw price and its multiplier are not read from the file. They
            // start as the full price and 1.
            mZSPrice_10_ZheKou = mZSPrice_10;
            mZSPrice_10_ZheKouMulti = 1;
            mZSAddSuiPianGoods = Convert.ToString(gameConfiList[i++]);
            mZSAddSPCntMini_Once = Convert.ToInt32(gameConfiList[i++]);
            mZSAddSPCntMax_Once = Convert.ToInt32(gameConfiList[i++]);
            mZSAddSPCntMini_10 = Convert.ToInt32(gameConfiList[i++]);
            mZSAddSPCntMax_10 = Convert.ToInt32(gameConfiList[i++]);
            mJBOnceFreeTimes = Convert.ToInt32(gameConfiList[i++]);
            mJBFreeCD = Convert.ToInt32(gameConfiList[i++]);
            mZSFreeCD = Convert.ToInt32(gameConfiList[i++]);
        }
        //获取折扣价格的折扣字符串显示
        public string GetZS10ZheKouString()
        {
            // Tests whether the multiplier has at most one decimal digit by comparing truncated
            // tenths times ten with truncated hundredths. For 0.8, 8*10 = 80 equals 80, so F0
            // prints "8". For 0.85, 80 differs from 85, so F1 prints "8.5". String 100045 from
            // Code.txt is appended.
            if ((int)(mZSPrice_10_ZheKouMulti * 10) * 10 == (int)(mZSPrice_10_ZheKouMulti * 100))
            {
                return string.Format("{0}{1}", (Singleton<DrawBaoXiangProperty>.GetSingleton().mZSPrice_10_ZheKouMulti * 10).ToString("F0"), StrTable.getStr(100045, "Code.txt"));
            }
            return string.Format("{0}{1}", (Singleton<DrawBaoXiangProperty>.GetSingleton().mZSPrice_10_ZheKouMulti * 10).ToString("F1"), StrTable.getStr(100045, "Code.txt"));
        }
    }
}
