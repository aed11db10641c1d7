/*
 * Turns each row of GameData/RegionList.txt that starts with a "#" token into a RegionPropertyCfg,
 * and the singleton manager indexes those rows by ID when it is first constructed. While loading,
 * it also builds three lookup tables from the IDs. The chapter is ID / 1000 and the stage is ID %
 * 1000, so each chapter gets its highest stage number and its elite stage IDs, and the arena
 * tutorial stages are recorded too. The per-chapter getters read only these tables and never
 * reread the file. GetRegionMonster is static and does not use the manager's state: it reads one
 * region's XML layout, collects the monsters that can be shown, sorts them, and returns a capped
 * mix of normal monsters and bosses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using PublicEnum;
using UnityEngine;

namespace PridaTec
{
    // 城池静态属性配置类存放对象，它只存储不会改变的属性
    public class RegionPropertyCfg
    {
        /// <summary>
        /// Parsed from column 1. The manager uses it as the dictionary key and derives the chapter
        /// (ID / 1000) and the stage (ID % 1000) from it.
        /// </summary>
        public uint mID = 0;                                                // 副本ID
        public string mName;
        public ERegionType mType = 0;
        public string mResourceName;
        public string mSceneMusic;
        public float mMusicVolume;
        public int mMusicSwitchType;
        public string mDescribe;
        /// <summary>
        /// Stays empty when the column is "0". Otherwise it gets every '|'-separated name in order,
        /// so "rain|fog" gives two entries.
        /// </summary>
        public List<string> mWeatherResouceNames = new List<string>();		// 天气特效资源名
        public string mStrategy;
        public int mInitEnergy = 0;
        public int mSceneProtectTime = 0;
        public bool mUseYaoGan = false;                                     // 该场景是否需要摇杆
        public bool mUseJJCCamera = false;                                  // 该场景是否使用竞技场摄像机参数
        public bool mBeJinYi = false;                                       // 该关卡是否为精英关卡
        public bool mJieDian = false;
        /// <summary>
        /// The constructor never writes index 0, so it stays 0. Indices 1 and 2 come from the
        /// '|'-separated tutorial column.
        /// </summary>
        public int[] mJJCJiaoXue = new int[3];                              // 0-无引导阶段  1-第一次打竞技场引导阶段  2-第二次打竞技场引导阶段
        public int mPuTongTongGuanBaoXiangID = 0;
        public int mJinYingTongGuanBaoXiangID = 0;
        /// <summary>
        /// The constructor fills only the slots at (int)EFBRL_NORMAL and (int)EFBRL_DIFFICET. Any
        /// other slot stays null.
        /// </summary>
        public List<int>[] mSpecialEmbattleWJID = new List<int>[3];         // 三种难度必须要上阵的武将的武将ID数组
        public List<int>[] mSpecialEmbattleWJStar = new List<int>[3];       // 三种难度必须要上阵的武将的武将星级数组
        /// <summary>
        /// Only indices 1 and 2 are assigned, from the columns after the normal and hard hero
        /// lists. Index 0 stays 0.
        /// </summary>
        public int[] mFreeEmbattleCountLimit = new int[3];                  // 免费上场武将数量限制

        public int mGuanKaTime = 0;                                         // 本关卡的预估时间
        /// <summary>
        /// Only indices 1 and 2 are assigned, from a "normal|hard" column. Index 0 stays 0.
        /// </summary>
        public int[] mTuiJianZhanLi = new int[3];                           // 本关卡的推荐战力

        /// <summary>
        /// items is a row split on whitespace, and item 0 is the "#" marker, so reading starts at
        /// 1. iPos moves on once per column, so the columns must appear in exactly this order. A
        /// short row throws IndexOutOfRangeException, and a bad number throws FormatException.
        /// </summary>
        public RegionPropertyCfg(string[] items)
        {
            int iPos = 1;
            mID = Convert.ToUInt32(items[iPos++]);
            mName = Convert.ToString(items[iPos ++]);
            mType = (ERegionType)Convert.ToUInt32(items[iPos++]);
            mResourceName = Convert.ToString(items[iPos++]);
            mSceneMusic = Convert.ToString(items[iPos++]);

            // Volume and switch type share one column as "volume_type", so "0.8_1" gives 0.8f and
            // 1. A column without '_' throws at tmp[1].
            string[] tmp = items[iPos++].Split('_');
            mMusicVolume = Convert.ToSingle(tmp[0]);
            mMusicSwitchType = Convert.ToInt32(tmp[1]);

            // 描述
            mDescribe = Convert.ToString(items[iPos++]);

            // 天气资源
            string tmpDesc = items[iPos++];
            // "0" is the marker for no weather effects.
            if (tmpDesc != "0")
            {
                string[] atempDesc = tmpDesc.Split('|');
                mWeatherResouceNames.AddRange(atempDesc);
            }

            mStrategy = Convert.ToString(items[iPos++]);
            mInitEnergy = Convert.ToInt32(items[iPos++]);
            mSceneProtectTime = Convert.ToInt32(items[iPos++]);
            // Flags are stored as integers, and only exactly 1 counts as true. Any other number, 2
            // included, gives false.
            mUseJJCCamera = 1 == Convert.ToInt32(items[iPos++]);
            mBeJinYi = 1 == Convert.ToInt32(items[iPos++]);
            mJieDian = 1 == Convert.ToInt32(items[iPos++]);

            // Split always returns at least one element, so the first check always passes. A
            // single value such as "3" gives [1]=3 and [2]=0.
            string[] jjcJiaoXue = items[iPos++].Split('|');
            mJJCJiaoXue[1] = jjcJiaoXue.Length > 0 ? Convert.ToInt32(jjcJiaoXue[0]) : 0;
            mJJCJiaoXue[2] = jjcJiaoXue.Length > 1 ? Convert.ToInt32(jjcJiaoXue[1]) : 0;

            mPuTongTongGuanBaoXiangID = Convert.ToInt32(items[iPos++]);
            mJinYingTongGuanBaoXiangID = Convert.ToInt32(items[iPos++]);

            // 必须携带的武将信息
            GetSpecialEmbalttleWJInfo(items[iPos++], NetProto.EFBRegionLevel.EFBRL_NORMAL);

            // The columns alternate: the required heroes for normal, the free limit for normal,
            // then the same pair for hard.
            mFreeEmbattleCountLimit[1] = Convert.ToInt32(items[iPos++]);

            GetSpecialEmbalttleWJInfo(items[iPos++], NetProto.EFBRegionLevel.EFBRL_DIFFICET);

            mFreeEmbattleCountLimit[2] = Convert.ToInt32(items[iPos++]);

            mGuanKaTime = Convert.ToInt32(items[iPos++]);

            // Expects "normal|hard". A column with one value throws at tuijian[1].
            string[] tuijian = items[iPos++].Split('|');
            mTuiJianZhanLi[1] = Convert.ToInt32(tuijian[0]);
            mTuiJianZhanLi[2] = Convert.ToInt32(tuijian[1]);
            #region 多语言
            // The localized overrides are applied only while the game is running, so editor tools
            // that parse the table outside play mode keep the inline text.
            if (Application.isPlaying == true)
            {
                // 内含多语言
                if (items.Length - 3 > 0 && items[items.Length - 3] == "|...|")
                {
                    uint[] uTmp = new uint[2];
                    uTmp[0] = Convert.ToUInt32(items[items.Length - 2]);
                    uTmp[1] = Convert.ToUInt32(items[items.Length - 1]);

                    if (uTmp[0] != 0)
                    {
                        mName = StrTable.getStr(uTmp[0], "RegionList.txt");
                    }

                    if (uTmp[1] != 0)
                    {
                        mDescribe = StrTable.getStr(uTmp[1], "RegionList.txt");
                    }
                }
            }
            #endregion
        }

        // 解析一个特定关卡特定难度要携带的武将
        private void GetSpecialEmbalttleWJInfo(string item, NetProto.EFBRegionLevel nandu)
        {
            // The format is "id,star|id,star". For example, "1001,5|1002,3" gives IDs [1001,1002]
            // and stars [5,3]. An entry without a comma throws at tempTempString[1].
            string[] tempString = item.Split('|');
            List<int> WJIDList = new List<int>();
            List<int> WJStarList = new List<int>();
            // Split never returns an empty array, so this always holds. Only the inner check for a
            // lone "0" matters.
            if (tempString.Length > 0)
            {
                if (!(tempString.Length == 1 && tempString[0].Equals("0")))
                {
                    for (int i = 0; i < tempString.Length; i++)
                    {
                        string[] tempTempString = tempString[i].Split(',');
                        WJIDList.Add(Convert.ToInt32(tempTempString[0]));
                        WJStarList.Add(Convert.ToInt32(tempTempString[1]));
                    }
                }
            }
            // Both lists are assigned even when they are empty, so after this call the slot for
            // this difficulty is never null.
            mSpecialEmbattleWJID[(int)nandu] = WJIDList;
            mSpecialEmbattleWJStar[(int)nandu] = WJStarList;
        }

    }

    // 城池静态属性配置类存放对象
    public class RegionPropertyCfgMgr : Singleton<RegionPropertyCfgMgr>
    {
        /// <summary>
        /// Keyed by mID. A later row with the same ID replaces the earlier one because the indexer
        /// assigns.
        /// </summary>
        public Dictionary<uint, RegionPropertyCfg> propertyCfgList = new Dictionary<uint, RegionPropertyCfg>();      // 关卡静态属性列表
        /// <summary>
        /// Despite the name, this keeps the highest stage number (ID % 1000) seen in each chapter,
        /// not a count of rows. IDs 2001, 2007 and 2010 give chapter 2 the value 10.
        /// </summary>
        Dictionary<int, int> mPuTongGuanKaCount = new Dictionary<int, int>();                               // 每章普通关卡个数
        /// <summary>
        /// Filled in file order, then sorted ascending once the whole file is read.
        /// </summary>
        Dictionary<int, List<int>> mJinYingGuanKaID = new Dictionary<int, List<int>>();                     // 每章精英关卡ID（一般是10的倍数)  章：关卡ID
        /// <summary>
        /// Maps a tutorial stage to ID * 10 + slot. A row with ID 1005 and tutorial column "1|2"
        /// maps stage 1 to 10051 and stage 2 to 10052.
        /// </summary>
        Dictionary<int, int> mJJCJiaoXue = new Dictionary<int, int>();                                  // 每个阶段的竞技场教学  阶段：关卡ID

        /// <summary>
        /// The whole table is read and indexed here. A line whose first token is not "#" is
        /// skipped. An exception from any row aborts construction before the streams are closed.
        /// </summary>
        public RegionPropertyCfgMgr()
        {
            Stream stream = ResourceControl.ResourceManager.Open("GameData/RegionList.txt");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            string line;

            while ((line = reader.ReadLine()) != null)
            {
                // Splits on both spaces and tabs and drops empty entries, so no text column in
                // this table can contain a space.
                string[] items = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length > 0 && "#" == items[0])
                {
                    RegionPropertyCfg add = new RegionPropertyCfg(items);
                    propertyCfgList[add.mID] = add;

                    // IDs below 1000 give chapter 0. They stay out of the chapter tables but are
                    // still stored and can still register tutorial stages.
                    int ChapterID = (int)add.mID / 1000;
                    if (ChapterID > 0)
                    {
                        // 获取每章普通关卡个数
                        int CurPuTongGuanKaCount = (int)add.mID % 1000;
                        int TablePuTongGuanKaCount;
                        if (mPuTongGuanKaCount.TryGetValue(ChapterID, out TablePuTongGuanKaCount))
                        {
                            if (TablePuTongGuanKaCount < CurPuTongGuanKaCount)
                            {
                                mPuTongGuanKaCount[ChapterID] = CurPuTongGuanKaCount;
                            }
                        }
                        else
                        {
                            mPuTongGuanKaCount[ChapterID] = CurPuTongGuanKaCount;
                        }

                        // 获取每章精英关卡ID
                        if (add.mBeJinYi)
                        {
                            List<int> curJinYingGuanKaID;
                            if (!mJinYingGuanKaID.TryGetValue(ChapterID, out curJinYingGuanKaID))
                            {
                                curJinYingGuanKaID = new List<int>();
                                mJinYingGuanKaID.Add(ChapterID, curJinYingGuanKaID);
                            }

                            curJinYingGuanKaID.Add((int)add.mID);
                        }
                    }

                    // If two rows name the same tutorial stage, the row read later wins.
                    if (add.mJJCJiaoXue[1] > 0)
                    {
                        mJJCJiaoXue[add.mJJCJiaoXue[1]] = (int)add.mID * 10 + 1;
                    }
                    if (add.mJJCJiaoXue[2] > 0)
                    {
                        mJJCJiaoXue[add.mJJCJiaoXue[2]] = (int)add.mID * 10 + 2;
                    }
                }
            }
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();

            // Sorting happens after the loop, so the order of rows in the file does not affect the
            // elite lists.
            foreach (KeyValuePair<int, List<int>> kv in mJinYingGuanKaID)
            {
                kv.Value.Sort();
            }
        }

        // 获取指定章节里面的普通关卡个数
        public int GetPuTongGuanKaCount(int ChapterID)
        {
            // An unknown chapter logs an error and returns 1 rather than 0.
            int res;
            if (mPuTongGuanKaCount.TryGetValue(ChapterID, out res))
            {
                return res;
            }
            Debug.LogError(string.Format("RegionList中没有章节为: {0} 的关卡。", ChapterID));
            return 1;
        }

        // 获取指定章节里面的精英关卡ID
        public List<int> GetJinYingGuanKaID(int ChapterID)
        {
            // Returns the manager's own list, so a caller that changes it changes the table. An
            // unknown chapter logs an error and gets a new empty list.
            List<int> res;
            if (mJinYingGuanKaID.TryGetValue(ChapterID, out res))
            {
                return res;
            }
            Debug.LogError(string.Format("RegionList中没有章节为: {0} 的精英关卡。", ChapterID));
            return new List<int>();
        }

        // 判断是否有判断是否有该章节的精英关卡
        public bool hasJinYingGuanKaIDChapter(int ChapterID)
        {
            // Unlike GetJinYingGuanKaID, this does not log, so callers can check here first to
            // avoid the error.
            List<int> res;
            if (mJinYingGuanKaID.TryGetValue(ChapterID, out res))
            {
                return true;
            }
            return false;
        }

        // 获取指定配置
        public RegionPropertyCfg GetPropertyCfg(uint index)
        {
            RegionPropertyCfg cfg;
            // Returns null when the ID was not in the file.
            if (propertyCfgList.TryGetValue(index, out cfg))
            {
                return cfg;
            }
            return null;
        }

        // 获取指定区域怪物信息的静态方法
        public static List<AnyItemInfo> GetRegionMonster(int regionId , NetProto.EFBRegionLevel nandu = NetProto.EFBRegionLevel.EFBRL_NORMAL)
        {
            // Opens GameData/RegionLogic/{regionId}_gk.xml on every call. The walk goes from the
            // root, into AreaList, then each area, then each Difficulty, then its children, down
            // to the monster elements. A missing file logs an error and returns an empty list.
            List<AnyItemInfo> monsterInfos = new List<AnyItemInfo>();

            List<MonsterPropertyCfg> AllNormalMonster = new List<MonsterPropertyCfg>();
            List<MonsterPropertyCfg> AllBossMonster = new List<MonsterPropertyCfg>();

            if (!ResourceControl.ResourceManager.Exist("GameData/RegionLogic/" + regionId + "_gk.xml"))
            {
                Debug.LogError(string.Format("找不到GK：{0}",regionId));
                return monsterInfos;
            }

            Stream stream = ResourceControl.ResourceManager.Open("GameData/RegionLogic/" + regionId + "_gk.xml");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);

            XmlDocument xd = new XmlDocument();
            XmlReaderSettings xrSettings = new XmlReaderSettings();
            xrSettings.IgnoreComments = true;
            XmlReader xr = XmlReader.Create(reader, xrSettings);

            xd.Load(xr);

            foreach (XmlElement floorNode in xd.DocumentElement)									// Level
            {
                if ("AreaList" == floorNode.Name)													// room
                {
                    foreach (XmlElement areaNode in floorNode)
                    {
                        // 如果有困难的配置，就默认选择困难的
                        bool HasNanDu = false;
                        // The first pass only finds out whether this area has a hard-level
                        // Difficulty, before the second pass decides which ones to read.
                        foreach (XmlElement diffNode in areaNode)
                        {
                            if ("Difficulty" == diffNode.Name)
                            {
                                int tlevel = Convert.ToInt32(diffNode.GetAttribute("level"));
                                if (tlevel == (int)NetProto.EFBRegionLevel.EFBRL_DIFFICET)
                                {
                                    HasNanDu = true;
                                    break;
                                }
                            }
                        }


                        foreach (XmlElement diffNode in areaNode)
                        {
                            if ("Difficulty" == diffNode.Name)
                            {
                                int tlevel = Convert.ToInt32(diffNode.GetAttribute("level"));
                                // When the area has a hard Difficulty, only Difficulty nodes whose
                                // level equals nandu are read. When it has none, every Difficulty
                                // node is read whatever its level.
                                if ((tlevel != (int)nandu) && HasNanDu)
                                {
                                    continue;
                                }

                                foreach (XmlElement Node in diffNode)								// floor
                                {
                                    foreach (XmlElement roomNode in Node)							// area
                                    {
                                        if (roomNode.Name == "monster")				// monster
                                        {
                                            // The name attribute is a format string. Its {0}
                                            // becomes "N" for normal and "E" for any other
                                            // difficulty, so "wolf_{0}" read at hard gives
                                            // "wolf_E".
                                            string MonsterName = string.Format(roomNode.GetAttribute("name"), nandu == NetProto.EFBRegionLevel.EFBRL_NORMAL ? "N" : "E");              // 名字

                                            bool MainPlayerTeam = false;
                                            Region.GetGetAttribute(roomNode, "MainPlayerTeam", ref MainPlayerTeam);

                                            bool CantiansBoss = false;						// 列表中是否包含了Boss模型

                                            // Duplicates are found by comparing the formatted name
                                            // with the OriName of each config already collected,
                                            // once for each list.
                                            for (int i = 0; i < AllBossMonster.Count; i++)
                                            {
                                                if (AllBossMonster[i].OriName.Equals(MonsterName))
                                                {
                                                    CantiansBoss = true;
                                                    break;
                                                }
                                            }

                                            bool CantiansMonster = false;					// 列表中是否包含了普通模型

                                            for (int i = 0; i < AllNormalMonster.Count; i++)
                                            {
                                                if (AllNormalMonster[i].OriName.Equals(MonsterName))
                                                {
                                                    CantiansMonster = true;
                                                    break;
                                                }
                                            }

                                            // The formatted name is looked up, and the result is
                                            // used without a null check.
                                            MonsterPropertyCfg CurCfg = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(MonsterName, true);
                                            if (!CurCfg.mShowHeadIcon)
                                            {
                                                // Only this monster is skipped; later monsters in
                                                // the same node are still considered.
                                                continue;
                                            }

                                            // IsBoss picks the list. Both branches drop
                                            // duplicates, AI types 6, 7 and 8, and monsters marked
                                            // MainPlayerTeam.
                                            if (CurCfg.IsBoss)
                                            {
                                                if (!CantiansBoss && CurCfg.mAIType != EAiType.EAI_6 && CurCfg.mAIType != EAiType.EAI_7 && CurCfg.mAIType != EAiType.EAI_8 && !MainPlayerTeam)							// 是boss类型的怪物
                                                {
                                                    AllBossMonster.Add(CurCfg);
                                                }
                                            }
                                            else
                                            {
                                                if (!CantiansMonster && CurCfg.mAIType != EAiType.EAI_6 && CurCfg.mAIType != EAiType.EAI_7 && CurCfg.mAIType != EAiType.EAI_8 && !MainPlayerTeam)					// 不能包含和过滤掉AI类型为 6 7 8 的小怪
                                                {
                                                    AllNormalMonster.Add(CurCfg);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            xr.Close();
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
            

            // Ascending by PinJiel, then Level, then ID, so the lowest-ranked monsters come first
            // and are the ones kept by the caps below.
            AllNormalMonster.Sort((MonsterPropertyCfg m1, MonsterPropertyCfg m2) =>
                {
                    if (m1.PinJiel != m2.PinJiel)
                    {
                        return m1.PinJiel - m2.PinJiel;
                    }
                    else if (m1.Level != m2.Level)
                    {
                        return (int)m1.Level - (int)m2.Level;
                    }
                    else
                    {
                        return (int)m1.ID - (int)m2.ID;
                    }
                });

            // The same three-key ordering as the normal list.
            AllBossMonster.Sort((MonsterPropertyCfg m1, MonsterPropertyCfg m2) =>
            {
                if (m1.PinJiel != m2.PinJiel)
                {
                    return m1.PinJiel - m2.PinJiel;
                }
                else if (m1.Level != m2.Level)
                {
                    return (int)m1.Level - (int)m2.Level;
                }
                else
                {
                    return (int)m1.ID - (int)m2.ID;
                }
            });

            // At most 4 bosses when there are no normal monsters, otherwise at most 3.
            int Bossnumber = Mathf.Min(AllBossMonster.Count, (AllNormalMonster.Count == 0 ? 4 : 3));					// 需要显示Boss的个数

            // Normal monsters fill up to 5 in total when fewer than 3 bosses are shown, and up to
            // 4 otherwise. So 2 bosses and 6 normals give 3 normals and 2 bosses, 3 bosses and 6
            // normals give 1 normal and 3 bosses, and no bosses gives 5 normals.
            int NormalNum = Mathf.Min(AllNormalMonster.Count, ((Bossnumber >= 3 ? 4 : 5) - Bossnumber));			// 需要显示小怪的个数

            // Normal monsters are added to the result before bosses, each in sorted order.
            for (int i = 0; i < NormalNum; i++)
            {
                AnyItemInfo temp = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                AllNormalMonster[i].ConvertBaseInfoToAnyItemInfo(temp);
                monsterInfos.Add(temp);
            }

            for (int i = 0; i < Bossnumber; i++)
            {
                AnyItemInfo temp = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                // The boss flag is set before ConvertBaseInfoToAnyItemInfo fills in the rest of
                // the item.
                temp.mIsBoss = true;
                AllBossMonster[i].ConvertBaseInfoToAnyItemInfo(temp);
                monsterInfos.Add(temp);
            }

            return monsterInfos;
        }

        // 获取竞技场教学阶段ID
        public int GetJJCJiaoXue(int regionID)
        {
            // Returns the ID * 10 + slot value built at load, or 0 for a stage with no tutorial
            // row.
            int JJCJiaoXueId;
            if (mJJCJiaoXue.TryGetValue(regionID, out JJCJiaoXueId))
            {
                return JJCJiaoXueId;
            }
            return 0;
        }
    }
}
