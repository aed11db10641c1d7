/*
 * Loads GameData/ChapterConfig.txt into a singleton that serves chapter settings by ID. The loader
 * reads tab-separated '#' rows in sections, each closed by a row whose second token is "end". The
 * first section gives the highest opened chapter ID, the second a pair of daily play-time limits,
 * and the third one ChapterConfig per row; rows in any later section are ignored. Each
 * ChapterConfig is parsed by position and may replace its name with a localized string while the
 * game is running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// One chapter row. After the "#" marker the columns are read strictly in order, so a row needs
    /// at least 19 tokens.
    /// </summary>
    public class ChapterConfig
    {
        /// <summary>
        /// 章节ID
        /// </summary>
        public int mID;

        /// <summary>
        /// 章节名
        /// </summary>
        public string mName;

        /// <summary>
        /// 描述性文字
        /// </summary>
        public string mDescribe;

        /// <summary>
        /// 需要观看的mpg文件movieID 
        /// </summary>
        public string mMovieID;

      
        /// <summary>
        /// 开启等级
        /// </summary>
        public int mOpenLevel;

        public int mOpenDuanWei;
        /// <summary>
        /// 地图名
        /// </summary>
        public string mMapName;

        /// <summary>
        /// 背景音乐文件名
        /// </summary>
        public string mMusicName;
        public string mZJziyuan;
        public int mMusicVolume;
        public int[] mXinJiBaoXiang;
        public int[] mRelicID;//获取章节赠送宝物
        public int mZhangjieBaoXiang;

        public string mZhuTiTuPian;

        public ChapterConfig(string[] items)
        {
            int i = 1;// items[0]是#号
            mID = System.Convert.ToInt32(items[i++]);
            mName = System.Convert.ToString(items[i++]);
            mDescribe = System.Convert.ToString(items[i++]);
            mMovieID = System.Convert.ToString(items[i++]);
            mOpenLevel = System.Convert.ToInt32(items[i++]);
            mOpenDuanWei = System.Convert.ToInt32(items[i++]);//开启段位
            mMapName = System.Convert.ToString(items[i++]);
            mMusicName = System.Convert.ToString(items[i++]);
            mZJziyuan = System.Convert.ToString(items[i++]);
            mMusicVolume = System.Convert.ToInt32(items[i++]);
            mXinJiBaoXiang = new int[6];
            // The 11th column must hold at least six '|'-separated integers, e.g. "1|2|3|4|5|6".
            // Fewer throws IndexOutOfRangeException, and extra values are ignored.
            string[] value = items[i++].Split('|');
            for (int j = 0; j < mXinJiBaoXiang.Length; j++)
            {
                mXinJiBaoXiang[j] = Convert.ToInt32(value[j]);
            }
            mRelicID= new int[5];

            // Columns 12 to 16 are five separate relic IDs, not one split list.
            for (int r = 0; r < 5; r++)
            {
                mRelicID[r] = Convert.ToInt32(items[i++]);
            }
            mZhangjieBaoXiang = System.Convert.ToInt32(items[i++]);
            mZhuTiTuPian = items[i++];

            // A chapter after the first whose opening rank is 0 is reported through Debug.LogError
            // but still loaded.
            if (mOpenDuanWei == 0 && mID > 1)
            {
                Debug.LogError(string.Format("章节:{0},开启段位为0 in ChapterConfig.txt", mID));
            }
            // When the row ends with the marker "|...|" followed by a number, that number is a
            // string table ID. In play mode a nonzero ID replaces mName with the text from
            // StrTable.getStr; outside play mode the raw column stays.
            if (Application.isPlaying && items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
            {
                UInt32[] id = new UInt32[1];
                id[0] = System.Convert.ToUInt32(items[items.Length - 1]);
                if (id[0] != 0)
                {
                    mName = StrTable.getStr(id[0], "ChapterConfig.txt");
                }
            }

        }
    }

    /// <summary>
    /// 章节管理器
    /// </summary>
    public class ChapterConfigManager : Singleton<ChapterConfigManager>
    {
        /// <summary>
        /// 章节最大开启ID
        /// </summary>
        public int ChapterMaxOpenedID;

        /// <summary>
        /// 副本每天可打时间配置表
        /// </summary>
        public int[] FBPlayTimeLimitPerDay = new int[2];

        /// <summary>
        /// Keyed by mID; filled only from section 3 rows.
        /// </summary>
        private Dictionary<int, ChapterConfig> mAllChapterConfigs = new Dictionary<int, ChapterConfig>();
        public ChapterConfigManager()
        {
          Stream stream = ResourceManager.Open("GameData/ChapterConfig.txt");
            StreamReader streamReader = new StreamReader(stream, Encoding.UTF8);
            string text;
            char[] separator = new char[]
		{
			'\t'
		};
            // nState starts at section 1 and only moves forward, once per "end" row.
            int nState = 1;
            while ((text = streamReader.ReadLine()) != null)
            {
                string[] items = text.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                // A '#' row must also have a second token, because items[1] is read for the end
                // check.
                if (items.Length == 0 || !items[0].Equals("#"))
                {
                    continue;
                }
                else if (items[1].Equals("end"))
                {
                    nState++;
                }
                else
                {
                    switch (nState)
                    {
                        case 1:// 章节最大开启ID
                            // Section 1: the third token is the highest opened chapter ID.
                            ChapterMaxOpenedID = System.Convert.ToInt32(items[2]);
                            break;
                        case 2: //   副剧每日可打时间
                            // Section 2: the third token holds two comma-separated integers, e.g.
                            // "8,22" gives [8, 22].
                            string[] value = items[2].Split(',');
                            FBPlayTimeLimitPerDay[0] = Convert.ToInt32(value[0]);
                            FBPlayTimeLimitPerDay[1] = Convert.ToInt32(value[1]);
                            break;
                        case 3:
                            ChapterConfig cfg = new ChapterConfig(items);
                            // Dictionary.Add throws ArgumentException on a repeated chapter ID.
                            mAllChapterConfigs.Add(cfg.mID, cfg);
                            break;
                        default:
                            break;
                    }
                    
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        public ChapterConfig GetChapterConfig(int id)
        {
            ChapterConfig cfg;
            if (mAllChapterConfigs.TryGetValue(id, out cfg))
            {
                return cfg;
            }
            return null;
        }
        /// <summary>
        /// 这是用来获取当前等级要开启的
        /// </summary>
        public string GetLockNewChapterName(int PlayerLevel)
        {
            // Returns the name of a chapter that opens exactly at PlayerLevel, skipping chapter 1.
            // If several chapters match, the dictionary's enumeration order decides which one, and
            // "" means none matched.
            foreach (var cfg in mAllChapterConfigs)
            {
                if (cfg.Value.mOpenLevel == PlayerLevel && cfg.Value.mID != 1)
                {
                    return cfg.Value.mName;
                }
            }
            return "";
        }
    }
}
