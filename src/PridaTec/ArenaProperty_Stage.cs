/*
 * Loads arena rank tiers from GameData/ArenaTeamCfg.txt into a singleton keyed by tier id. Only
 * lines whose first non-empty tab field is # become rows. ArenaStageProperty parses each row by
 * column position, and its name may be replaced by a localised string. The manager also tracks the
 * smallest and largest tier id seen. Lookups by an unknown id log an error and return null.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;
using ResourceControl;

namespace PridaTec
{
     // 段位属性
    public class ArenaStageProperty
    {
        // 战队ID
        public int mTeamID;
        // 所属大段位
        public int mBigTeamID;
        // 段位级数,从低到高
        public int mSmallTeamID;
        // 贴图
        public string mTeamTex;
        // 段位名称
        public string mName;
        // 升级要求分数
        public int mLevelUpScore;
        // 保级分数
        public int mLevelDownScore;
        // 基础分数
        public int mBaseScore;
        // 降到此段重置的分数
        public int mResetSocre;
        // 降到此段重置的段位
        public int mResetTeamID;
        // 升级奖励group
        public int mLevelUpPrizesId;
        // 赛季结算奖励group
        public int mSeasonPrizesId;
        // 机器人战力系数
        public float mRobotScoreRatio;

        // 自动匹配机器人
        // 配置时间限制(分) --- 匹配对手容忍的最大时间,
        public int mMaxMatchingTime;

        public float mEnergyRecoverTime;
        public float mEnergyRecoverVal;

        public float mEnergyIncRatio;

        /// <summary>
        /// Daily prizes keyed by item id text, mapped to a count.
        /// </summary>
        public Dictionary<string, int> mDayPrizes = new Dictionary<string,int>();


        public ArenaStageProperty(string[] items)
        {
            // items[0] is the # marker, so reading starts at column 1. Columns are consumed
            // strictly in order, and a short row throws IndexOutOfRangeException.
            int index = 1;
            
            mTeamID = Convert.ToInt32(items[index++]);
            mBigTeamID = Convert.ToInt32(items[index++]);
            mSmallTeamID = Convert.ToInt32(items[index++]);
            mTeamTex = items[index++];
            mName = items[index++];
            mLevelUpScore = Convert.ToInt32(items[index++]);
            mLevelDownScore = Convert.ToInt32(items[index++]);
            mBaseScore = Convert.ToInt32(items[index++]);
            mResetSocre = Convert.ToInt32(items[index++]);
            mResetTeamID = Convert.ToInt32(items[index++]);

            mLevelUpPrizesId = Convert.ToInt32(items[index++]);

            // 每日奖励
            string[] items2 = items[index++].Split('|');
            foreach (var it in items2)
            {
                string[] splits = it.Split('_');

                int num;
                // Repeated ids and entries without a count are both skipped with the same log
                // message; the first count for an id is kept.
                if( mDayPrizes.TryGetValue(splits[0], out num) || splits.Length < 2 )
                {
                    Debug.Log("ArenaTeamCfg.txt错误:奖励重复");
                    continue;
                }
                mDayPrizes.Add(splits[0], Convert.ToInt32(splits[1]));
            }

            // 赛季结算奖励
            mSeasonPrizesId = Convert.ToInt32(items[index++]);

            // 机器人战力系数
            mRobotScoreRatio = Convert.ToSingle(items[index++]);

            // 每日匹配机器人
            index += 5;

            // 匹配机器人实力
            mMaxMatchingTime = Convert.ToInt32(items[index++]);

            // Skips two more unused columns. These skips, like the five before the matching time,
            // keep the energy columns aligned.
            index += 2;

            mEnergyRecoverTime = Convert.ToSingle(items[index++]);
            mEnergyRecoverVal = Convert.ToSingle(items[index++]);

            // Energy gained per unit of time, e.g. a value of 30 over a time of 60 gives 0.5.
            // Float division means a zero time yields infinity or NaN instead of throwing.
            mEnergyIncRatio = mEnergyRecoverVal / mEnergyRecoverTime;

            // 国际化
            if (Application.isPlaying && items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
            {
                // Only applies while the game runs. When the second-to-last column is the marker
                // field, the last column is a string-table id, and a nonzero id replaces mName
                // with the localised text.
                uint id = 0;

                id = Convert.ToUInt32(items[items.Length - 1]);

                if (id != 0)
                {
                    mName = StrTable.getStr(id, "ArenaTeamCfg.txt");
                }
            }
        }
    }

    // 段位属性
    public class ArenaStagePropertyMgr : Singleton<ArenaStagePropertyMgr>
    {
        /// <summary>
        /// Starts at 0, while mMinStageId starts at 10000, so an id above 10000 never becomes the
        /// minimum. For example, ids 3, 5 and 12 give a min of 3 and a max of 12.
        /// </summary>
        public int mMaxStageId;
        public int mMinStageId = 10000;
        public Dictionary<int, ArenaStageProperty> mArenaTeamCfg = new Dictionary<int, ArenaStageProperty>();

        public ArenaStagePropertyMgr()
        {
            using (Stream s = ResourceManager.Open("GameData/ArenaTeamCfg.txt"))
            {

                using (StreamReader reader = new StreamReader(s, Encoding.UTF8))
                {
                    string line;

                    while ((line = reader.ReadLine()) != null)
                    {
                        // RemoveEmptyEntries collapses empty columns, so one empty cell shifts
                        // every later column the row parser reads.
                        string[] splits = line.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (splits.Length > 0 && splits[0].Equals("#"))
                        {
                            ArenaStageProperty cfg = new ArenaStageProperty(splits);
                            ArenaStageProperty p;

                            // The first row for a tier id wins. Later duplicates are logged,
                            // ignored, and do not affect min or max.
                            if (mArenaTeamCfg.TryGetValue(cfg.mTeamID, out p))
                            {
                                Debug.Log("ArenaTeamCfg.txt错误:段位重复");
                                continue;
                            }

                            mArenaTeamCfg.Add(cfg.mTeamID, cfg);

                            // 找最小的段位
                            if (cfg.mTeamID < mMinStageId)
                            {
                                mMinStageId = cfg.mTeamID;
                            }

                            // 找最大的段位
                            if (cfg.mTeamID > mMaxStageId)
                            {
                                mMaxStageId = cfg.mTeamID;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 获取当前段位信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ArenaStageProperty GetArenaStageById(int id)
        {
            ArenaStageProperty rInfo = null;

            if (mArenaTeamCfg.TryGetValue(id, out rInfo))
            {
                return rInfo;
            }

            // A missing id is logged as an error and the caller receives null.
            UnityEngine.Debug.LogError(string.Format("the id : {0} not find in ArenaTeamCfg.txt", id));

            return null;
        }

        /// <summary>
        /// 获取段位现实名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetArenaStageName(int id)
        {
            ArenaStageProperty info = Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageById(id);
            if (info != null)
            {
                return info.mName;
            }
            // Unknown ids give an empty name; the lookup has already logged the error.
            return "";
        }
    }
}
