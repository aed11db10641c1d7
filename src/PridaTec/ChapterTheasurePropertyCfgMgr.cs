/*
 * Loads chapter treasure rows from GameData/ChapterBaoXiang.txt into a singleton, keyed by chapter
 * ID times 1000 plus the treasure level column. A lookup either passes that key directly or builds
 * it from chapter, difficulty and treasure number, turning the last two into a single bit of the
 * level value.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// 每一条章节宝藏信息数据
    /// </summary>
    public class ChapterTheasurePropertyCfg
    {
        /// <summary>
        /// int 章节ID
        /// </summary>
        public uint mChapterID;
        /// <summary>
        /// 0-2 y宝藏等级
        /// </summary>
        public uint mTheasureLevel;
        /// <summary>
        /// 宝藏消耗的人民币
        /// </summary>
        public uint mRMB;
        /// <summary>
        /// 宝藏消耗的游戏币
        /// </summary>
        public uint mGold;
        /// <summary>
        /// 5个 点击显示商品tips
        /// </summary>
        public string[] mGoodsOriName;
        /// <summary>
        /// 5个 商品数量
        /// </summary>
        public uint[] mGoodsCount;

        /// <summary>
        /// Expects "#", then chapter ID, level, RMB and gold, then five name/count pairs: 15 tokens
        /// in all. Numbers parse as unsigned, so a negative value throws OverflowException.
        /// </summary>
        public ChapterTheasurePropertyCfg(string[] items)
        {
            int i = 1;
            mChapterID = System.Convert.ToUInt32(items[i++]);
            mTheasureLevel = System.Convert.ToUInt32(items[i++]);
            mRMB = System.Convert.ToUInt32(items[i++]);
            mGold = System.Convert.ToUInt32(items[i++]);
            mGoodsOriName = new string[5];
            mGoodsCount = new UInt32[5];
            // Names and counts alternate in the row, name first.
            for (int j = 0; j < 5; j++)
            {
                mGoodsOriName[j] = System.Convert.ToString(items[i++]);
                mGoodsCount[j] = System.Convert.ToUInt32(items[i++]);
            }
        }
    }

    /// <summary>
    /// 章节宝藏配置文件信息管理器
    /// </summary>
    public class ChapterTheasurePropertyCfgMgr : Singleton<ChapterTheasurePropertyCfgMgr>
    {
        private Dictionary<uint, ChapterTheasurePropertyCfg> propertyCfgList = new Dictionary<uint, ChapterTheasurePropertyCfg>();

        public ChapterTheasurePropertyCfgMgr()
        {
            Stream stream = ResourceManager.Open("GameData/ChapterBaoXiang.txt");
            StreamReader streamReader = new StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = streamReader.ReadLine()) != null)
            {
                char[] separator = new char[]
				{
					' ',
					'\t'
				};
                string[] items = line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length != 0 && "#" == items[0])
                {
                    ChapterTheasurePropertyCfg cfg = new ChapterTheasurePropertyCfg(items);
                    // Writing through the indexer lets a later row with the same key replace an
                    // earlier one; e.g. chapter 3 with level 8 is stored under 3008.
                    this.propertyCfgList[cfg.mChapterID * 1000u + cfg.mTheasureLevel] = cfg;
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// 索引条件val：章节ID*1000 + 宝藏开启条件编号（普通模式：1,       困难模式：8,          E模式：64，          H模式：512）
        /// 章节ID*1000 + 宝藏开启条件编号（普通模式：1, 2, 4,     困难模式：8, 16, 32, E模式：64，     H模式：512）
        /// </summary>
        public ChapterTheasurePropertyCfg GetPropertyCfg(uint index)
        {
            ChapterTheasurePropertyCfg cfg;
            if (propertyCfgList.TryGetValue(index, out cfg))
            {
                return cfg;
            }
            return null;
        }

        public ChapterTheasurePropertyCfg GetPropertyCfg(int chapterID, int nanDu, int theasureID)
        {
            ChapterTheasurePropertyCfg cfg;
            // nanDu 1 starts at bit 0 and any other value at bit 3, and theasureID - 1 is then
            // added. E.g. chapter 5, nanDu 1, treasure 2 gives 5000 + 2 = 5002, while nanDu 2,
            // treasure 1 gives 5000 + 8 = 5008.
            uint iIndex = (uint)(chapterID * 1000 + (1 << ((nanDu == 1 ? 0 : 3) + (theasureID - 1))));
            if (propertyCfgList.TryGetValue(iIndex, out cfg))
            {
                return cfg;
            }
            return null;
        }
    }
}
