/*
 * Loads the daily-task table from GameData/DailyTaskConfig.txt when the manager is constructed,
 * then answers lookups from memory. Each line is split on spaces and tabs. A row whose first token
 * is "#" goes to a row class constructor, which reads its columns by position after that marker.
 * The file holds two sections separated by "# End" rows: task rows come first, then activity-point
 * (HuoYue) rows. During play a row can swap its inline name and description for string-table text,
 * and the manager's queries answer by task ID, by activity value or by player level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    //所有属性
    public class DailyTaskPropertyCfg
    {
        public uint mTaskID;
        public string mTaskName;
        public string mTaskIconAtlasName;
        public string mTaskIconSpriteName;
        public string mTaskDescr;
        public uint mLevelLimit;
        public uint mVipLevelLimit;
        public uint mGuanKaLimit;
        public uint mTaskType;
        public uint mTaskArgument1;
        public string mTaskArgument2;
        public uint mHuoYueValue;
        public uint mRewardMainPlayerExp;
        public uint mRewardMainPlayerGlod;
        public uint mRewardMainPlayerRMB;
        public int mOriginGoods1Type;
        public string mOriginGoods1Name;
        public uint mOriginGoods1Count;
        public int mOriginGoods2Type;
        public string mOriginGoods2Name;
        public uint mOriginGoods2Count;
        public int mOriginGoods3Type;
        public string mOriginGoods3Name;
        public uint mOriginGoods3Count;
        public int mOriginGoods4Type;
        public string mOriginGoods4Name;
        public uint mOriginGoods4Count;
        public int isNeedGoto;

        /// <summary>
        /// Reads columns strictly by position: items[0] is the "#" marker, so reading starts at 1
        /// and each field takes the next token, 26 in all. Numeric columns go through Convert, so a
        /// non-numeric token, or a negative one in a uint column, throws, and a row with too few
        /// tokens throws IndexOutOfRangeException.
        /// </summary>
        public DailyTaskPropertyCfg(string[] items)
        {
            int nIndex = 1;
            mTaskID = Convert.ToUInt32(items[nIndex++]);
            mTaskName = items[nIndex++];
            mTaskIconAtlasName = items[nIndex++];
            mTaskIconSpriteName = items[nIndex++];
            mTaskDescr = items[nIndex++];
            mLevelLimit = Convert.ToUInt32(items[nIndex++]);
            mVipLevelLimit = Convert.ToUInt32(items[nIndex++]);
            mGuanKaLimit = Convert.ToUInt32(items[nIndex++]);
            mTaskType = Convert.ToUInt32(items[nIndex++]);
            mTaskArgument1 = Convert.ToUInt32(items[nIndex++]);
            mTaskArgument2 = items[nIndex++];
            mHuoYueValue = Convert.ToUInt32(items[nIndex++]);
            mRewardMainPlayerExp = Convert.ToUInt32(items[nIndex++]);
            mOriginGoods1Type = Convert.ToInt32(items[nIndex++]);
            mOriginGoods1Name = items[nIndex++];
            mOriginGoods1Count = Convert.ToUInt32(items[nIndex++]);
            mOriginGoods2Type = Convert.ToInt32(items[nIndex++]);
            mOriginGoods2Name = items[nIndex++];
            mOriginGoods2Count = Convert.ToUInt32(items[nIndex++]);
            mOriginGoods3Type = Convert.ToInt32(items[nIndex++]);
            mOriginGoods3Name = items[nIndex++];
            mOriginGoods3Count = Convert.ToUInt32(items[nIndex++]);
            mOriginGoods4Type = Convert.ToInt32(items[nIndex++]);
            mOriginGoods4Name = items[nIndex++];
            mOriginGoods4Count = Convert.ToUInt32(items[nIndex++]);
            isNeedGoto = Convert.ToInt32(items[nIndex++]);
            // While the game is running, a row whose third-from-last token is "|...|" carries two
            // string-table indices in its last two tokens, looked up in the DailyTaskConfig.txt
            // table. An index of 0 keeps the inline text: a row ending in "|...| 12 0" takes its
            // name from entry 12 and keeps its own description.
            if (Application.isPlaying && items.Length - 3 > 0 && items[items.Length - 3] == "|...|")
            {
                uint[] texIndex = new uint[2];
                texIndex[0] = Convert.ToUInt32(items[items.Length - 2]);
                texIndex[1] = Convert.ToUInt32(items[items.Length - 1]);
                if (texIndex[0] != 0)
                {
                    mTaskName = StrTable.getStr(texIndex[0], "DailyTaskConfig.txt");
                }
                if (texIndex[1] != 0)
                {
                    mTaskDescr = StrTable.getStr(texIndex[1], "DailyTaskConfig.txt");
                }
            }
        }
    }
    /// <summary>
    /// Activity-point row: the activity value followed by two text columns, read from position 1
    /// after the "#" marker.
    /// </summary>
    public class HuoYuePropertyCfg
    {
        public int iHuoyue;
        public string mOriginName;
        public string mDetail;
        public HuoYuePropertyCfg(string[] items)
        {
            int nIndex = 1;
            iHuoyue = Convert.ToInt32(items[nIndex++]);
            mOriginName = items[nIndex++];
            mDetail = items[nIndex++];
        }
    }
    /// <summary>
    /// Holds task rows keyed by task ID, and activity rows both keyed by activity value and in file
    /// order.
    /// </summary>
    public class DailyTaskPropertyCfgMgr : Singleton<DailyTaskPropertyCfgMgr>
    {
        private Dictionary<uint, DailyTaskPropertyCfg> propertyCfgList = new Dictionary<uint, DailyTaskPropertyCfg>();
        private Dictionary<int, HuoYuePropertyCfg> huoyueCfgList = new Dictionary<int, HuoYuePropertyCfg>();
        /// <summary>
        /// Keeps every activity row in file order, including rows whose activity value repeats,
        /// while huoyueCfgList keeps only the last row for each value.
        /// </summary>
        public List<HuoYuePropertyCfg> listHuoYueProperty = new List<HuoYuePropertyCfg>();
        /// <summary>
        /// Section numbering starts at 1 and each "# End" row moves to the next section. Rows of
        /// section 1 become tasks, rows of section 2 become activity entries, and "#" rows after a
        /// second "# End" are read but not stored. Lines whose first token is not "#", such as
        /// headers, are skipped.
        /// </summary>
        public DailyTaskPropertyCfgMgr()
        {
            using (Stream streamReader = ResourceManager.Open("GameData/DailyTaskConfig.txt"))
            {
                using (StreamReader sr = new StreamReader(streamReader, Encoding.UTF8))
                {
                    string szString = sr.ReadLine();
                    int index = 1;
                    while (szString != null)
                    {
                        StringSplitOptions options = StringSplitOptions.RemoveEmptyEntries;
                        string[] items = szString.Split(new Char[] { ' ', '\t' }, options);
                        // The end marker has to be tested before the data branches, because it
                        // also starts with "#" and would otherwise be parsed as a task or activity
                        // row.
                        if (items.Length > 0 && "#" == items[0] && items[1].Equals("End"))
                        {
                            index++;
                            szString = sr.ReadLine();
                            continue;
                        }
                        if (items.Length != 0 && "#" == items[0] && index == 1)
                        {
                            DailyTaskPropertyCfg info = new DailyTaskPropertyCfg(items);
                            // A repeated task ID replaces the earlier row.
                            propertyCfgList[info.mTaskID] = info;
                            szString = sr.ReadLine();
                            continue;
                        }
                        if (items.Length != 0 && "#" == items[0] && index == 2)
                        {
                            HuoYuePropertyCfg info = new HuoYuePropertyCfg(items);
                            huoyueCfgList[info.iHuoyue] = info;
                            listHuoYueProperty.Add(info);
                        }
                        szString = sr.ReadLine();
                    }
                    sr.Close();
                    sr.Dispose();
                }
                streamReader.Close();
                streamReader.Dispose();
            }
        }
        /// <summary>
        /// 获取属性信息
        /// </summary>
        public DailyTaskPropertyCfg GetPropertyCfg(uint index)
        {
            // An unknown task ID gives null instead of an exception.
            DailyTaskPropertyCfg propertyCfg = null;
            if (propertyCfgList.TryGetValue(index, out propertyCfg))
            {
                return propertyCfg;	
            }
            return null;
        }
        /// <summary>
        /// 获取活跃属性
        /// </summary>
        public HuoYuePropertyCfg GetHuoYueCfg(int index)
        {
            // An unknown activity value gives null.
            HuoYuePropertyCfg propertyCfg = null;
            if (huoyueCfgList.TryGetValue(index, out propertyCfg))
            {
                return propertyCfg;
            }
            return null;
        }
        /// <summary>
        /// 获取任务奖励数目
        /// </summary>
        public int GetAwardCount(uint index)
        {
            // Counts reward kinds with a non-zero amount, e.g. experience plus goods1 gives 2.
            // Gold and RMB are always 0 here.
            int nCount = 0;
            if (propertyCfgList.ContainsKey(index))
            {
                DailyTaskPropertyCfg info = propertyCfgList[index];
                if (info.mRewardMainPlayerExp != 0)
                {
                    nCount++;
                }
                if (info.mRewardMainPlayerGlod != 0)
                {
                    nCount++;
                }
                if (info.mRewardMainPlayerRMB != 0)
                {
                    nCount++;
                }
                if (info.mOriginGoods1Count != 0)
                {
                    nCount++;
                }
                if (info.mOriginGoods2Count != 0)
                {
                    nCount++;
                }
                if (info.mOriginGoods3Count != 0)
                {
                    nCount++;
                }
                if (info.mOriginGoods4Count != 0)
                {
                    nCount++;
                }
            }
            return nCount;
        }
        /// <summary>
        /// 获取活跃奖励数目
        /// </summary>
        public int GetHuoYueAwardCount(int index)
        {
            int nCount = 0;
            if (huoyueCfgList.ContainsKey(index))
            {
                HuoYuePropertyCfg info = huoyueCfgList[index];
            }
            return nCount;
        }
        /// <summary>
        /// Collects the names of tasks whose level limit equals playerlevel exactly, so tasks
        /// unlocked at lower levels are left out. For example, with limits 10, 20 and 20 and a
        /// playerlevel of 20 it returns two names, in dictionary enumeration order. The names are
        /// the localized ones when the string table replaced them, and the list is empty when
        /// nothing matches.
        /// </summary>
        public List<string> GetLockNewTask(int playerlevel)
        {
            List<string> tasks = new List<string>();
            foreach (KeyValuePair<uint, DailyTaskPropertyCfg> item in propertyCfgList)
            {
                if (item.Value.mLevelLimit == playerlevel)
                {
                    tasks.Add(item.Value.mTaskName);
                }
            }
            return tasks;
        }
    }
}
