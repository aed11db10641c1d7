/*
 * Loads skill configuration rows from a whitespace-separated text table and turns each one into a
 * typed record. The manager's constructor reads GameData/NewSkillBeiDong.txt line by line, keeps
 * only rows whose first token is "#", and hands the tokens to the record constructor. That
 * constructor reads fixed columns in order, then interprets the three free-form parameter columns
 * according to the create type. In play mode, an optional trailer at the end of a row can replace
 * the name and description with strings from StrTable. Records are stored by id and read through
 * the SkillBaseCfg overrides and GetPropertyCfg.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PridaTec
{
    public class SkillBeiDongPropertyCfg : SkillBaseCfg
    {
        public uint mId;
        public string mStrSkillName;
        public string mIconAtlasName;
        public string mIconSpriteName;
        public string mStrSkillDesc;
        /// <summary>
        /// Pieces of mStrSkillDesc split on '|'. Stays empty when the description column is "0".
        /// </summary>
        public List<string> mStrSkillDesc2 = new List<string>();
        public string mStrHanHua;
        public BEIDONG_CREATE_TYPE mCreateType;

        /// <summary>
        /// Raw text of the three parameter columns. The constructor parses them into the typed
        /// fields below according to mCreateType, so the same column means different things for
        /// different create types.
        /// </summary>
        public string mStrParam1;
        public string mStrParam2;
        public string mStrParam3;

        /// <summary>
        /// Both values are in units of 1/10000, as GetDescribeValue divides their sum by 10000.
        /// </summary>
        public uint mRatio;
        public uint mRatioGrowUp;  //随等级增长的概率
        public float mCdTime;

        public BUFF_TARGET_TYPE mTargetType1;
        public BUFF_TARGET_FILTER mTargetFilter1;
        /// <summary>
        /// Buff ids from a '_'-separated column: "101_102" gives [101, 102], while "0" leaves the
        /// list empty.
        /// </summary>
        public List<uint> mBuffIds1 = new List<uint>();

        public BUFF_TARGET_TYPE mTargetType2;
        public BUFF_TARGET_FILTER mTargetFilter2;
        public List<uint> mBuffIds2 = new List<uint>();

        /// <summary>
        /// Set only from parameter 1 when mCreateType is CREATE_FROM_TIME; otherwise it stays 0.
        /// </summary>
        public float mRange;
        public int mIsChangeWJ;             //对应CREATE_AT_Change_WJ的参数1
        public int mBeginPlaySkillFilterType;            //对应CREATE_BEGIN_PLAYSKILL的参数1
        public float mBeginPlaySkillRange;               //对应CREATE_BEGIN_PLAYSKILL的参数2
        /// <summary>
        /// Filled from parameter 1 for CREATE_AT_HIT, CREATE_BEGIN_PLAYSKILL and
        /// CREATE_AT_CritDamage.
        /// </summary>
        public List<EUNIT_SKILL_INDEX> mSkillIndexs = new List<EUNIT_SKILL_INDEX>();
        /// <summary>
        /// Read from parameter 3 for CREATE_BEGIN_PLAYSKILL, CREATE_FROM_TIME and CREATE_AT_Death,
        /// and only when that column is not "0".
        /// </summary>
        public int mTargetTeamType;
        /// <summary>
        /// Keeps the 1.0 default unless the create type is CREATE_AT_BEHIT.
        /// </summary>
        public float mHitTriggerHpLimit = 1.0f;   //CREATE_AT_BEHIT的参数1触发血量阈值
        public List<DeadFilterInfo> mDeadFilterInfoList = new List<DeadFilterInfo>();
        public List<int> mParamForAtKill = new List<int>();
        public List<TriggerFromTimeData> triggerFromTimeDataList = new List<TriggerFromTimeData>();//对应CREATE_FROM_TIME的参数3

        /// <summary>
        /// One team/range pair, parsed from a "team_range" entry in parameter 1 of a
        /// CREATE_AT_Death row.
        /// </summary>
        public class DeadFilterInfo
        {
            public int mDeathTeamType;
            public float mDeathRange;
            public DeadFilterInfo()
            {

            }
        }

        public enum BUFF_TARGET_FILTER
        {
            ALL = 0,
            RANDOM = 1,
            HPLOW = 2,
            EXCEPT_ME = 3,
        }

        public enum BUFF_TARGET_TYPE
        {
            ENEMY_ACTIVE = 0,                       // 敌方上场 
            ENEMY_ALL = 1,                          // 敌方所有
            MYTEAM_ACTIVE = 2,                      // 己方上场
            MYTEAM_ALL = 3,                         // 己方所有
            ALL_ACTIVE = 4,                         // 双方上场
            ALL = 5,                                // 双方所有
            SELF = 6,                               // 自己
            TARGET = 7,                             // 目标
            TRIGGER_TARGET = 8,                     // 触发目标
            MY_TEAM_FIGHTER = 9,                    // 我方助战
            ENERMY_FIGHTER = 10,                    // 敌方助战
            OTHER_PLAYER_IN_SAME_TEAM = 11,          // 友方玩家
            E_BTT_SUMMON_FIGHTER_PARENT = 12,			// 召唤师
        }

        /// <summary>
        /// Builds a record from one row's tokens. items[0] is the "#" row marker, so reading starts
        /// at index 1. Columns are consumed strictly in order, so inserting a column shifts every
        /// later field. A token that fails numeric conversion throws FormatException, and a short
        /// row throws an index exception; either one aborts the manager's load.
        /// </summary>
        public SkillBeiDongPropertyCfg(string[] items)
        {
            int index = 1;
            mId = Convert.ToUInt32(items[index++]);
            mStrSkillName = Convert.ToString(items[index++]);
            mIconAtlasName = Convert.ToString(items[index++]);
            mIconSpriteName = Convert.ToString(items[index++]);
            mStrSkillDesc = Convert.ToString(items[index++]);
            // "0" marks an empty description. Splitting is skipped, but mStrSkillDesc itself keeps
            // the text "0".
            if (mStrSkillDesc != "0")
            {
                string[] desc2s = mStrSkillDesc.Split('|');
                for (int i = 0; i < desc2s.Length; ++i)
                {
                    mStrSkillDesc2.Add(desc2s[i]);
                }
     
            }
            mStrHanHua = Convert.ToString(items[index++]);
            // The create type decides how the three parameter columns are parsed further down.
            mCreateType = (BEIDONG_CREATE_TYPE)Convert.ToUInt32(items[index++]);
            mStrParam1 = items[index++];
            mStrParam2 = items[index++];
            mStrParam3 = items[index++];
            mRatio = Convert.ToUInt32(items[index++]);
            mRatioGrowUp = Convert.ToUInt32(items[index++]);
            mCdTime = Convert.ToSingle(items[index++]);

            mTargetType1 = (BUFF_TARGET_TYPE)Convert.ToUInt32(items[index++]);
            mTargetFilter1 = (BUFF_TARGET_FILTER)Convert.ToUInt32(items[index++]);
            string buffs1 = items[index++];
            if (buffs1 != "0")
            {
                var strarr = buffs1.Split('_');
                foreach (var str in strarr)
                {
                    mBuffIds1.Add(Convert.ToUInt32(str));
                }
            }

            mTargetType2 = (BUFF_TARGET_TYPE)Convert.ToUInt32(items[index++]);
            mTargetFilter2 = (BUFF_TARGET_FILTER)Convert.ToUInt32(items[index++]);
            string buffs2 = items[index++];
            if (buffs2 != "0")
            {
                var strarr = buffs2.Split('_');
                foreach (var str in strarr)
                {
                    mBuffIds2.Add(Convert.ToUInt32(str));
                }
            }

            // Parameter 1 "2_41" gives SKILLA followed by NORMAL_FOLLOW. Numbers not listed in the
            // switch are dropped. "0" is not skipped here: it adds EUNIT_SKILL_NONE.
            if (mCreateType == BEIDONG_CREATE_TYPE.CREATE_AT_HIT ||
                mCreateType == BEIDONG_CREATE_TYPE.CREATE_BEGIN_PLAYSKILL ||
                mCreateType == BEIDONG_CREATE_TYPE.CREATE_AT_CritDamage)
            {
                var arr = mStrParam1.Split('_');
                foreach (var v in arr)
                {
                    switch (Convert.ToUInt32(v))
                    {
                        case 0:
                            mSkillIndexs.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE);
                            break;
                        case 1:
                            mSkillIndexs.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);
                            break;
                        case 2:
                            mSkillIndexs.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA);
                            break;
                        case 3:
                            mSkillIndexs.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB);
                            break;
                        case 4:
                            mSkillIndexs.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL);
                            break;
                        case 11:
                            mSkillIndexs.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG_FOLLOW);
                            break;
                        case 21:
                            mSkillIndexs.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA_FOLLOW);
                            break;
                        case 31:
                            mSkillIndexs.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB_FOLLOW);
                            break;
                        case 41:
                            mSkillIndexs.Add(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL_FOLLOW);
                            break;
                        default:
                            break;
                    }
                }
            }
            else if (mCreateType == BEIDONG_CREATE_TYPE.CREATE_AT_BEHIT)
            {
                mHitTriggerHpLimit = Convert.ToSingle(mStrParam1);
            }
            else if (mCreateType == BEIDONG_CREATE_TYPE.CREATE_FROM_TIME)
            {
                mRange = Convert.ToSingle(mStrParam1);
            }
            else if (mCreateType == BEIDONG_CREATE_TYPE.CREATE_AT_Death)
            {
                // "1_5|2_10" gives two entries: team 1 with range 5, then team 2 with range 10.
                // Entries without exactly two '_' parts are skipped.
                var deadFilters = mStrParam1.Split('|');
                foreach (var f in deadFilters)
                {
                    var number = f.Split('_');
                    if (2 == number.Length)
                    {
                        DeadFilterInfo info = new DeadFilterInfo();
                        info.mDeathTeamType = Convert.ToInt32(number[0]);
                        info.mDeathRange = Convert.ToSingle(number[1]);
                        mDeadFilterInfoList.Add(info);
                    }
                }
            }
            else if (mCreateType == BEIDONG_CREATE_TYPE.CREATE_AT_Change_WJ)
            {
                mIsChangeWJ = Convert.ToInt32(mStrParam1);
            }
            else if (mCreateType == BEIDONG_CREATE_TYPE.CREATE_AT_KILL)
            {
                // This branch has no "0" check, so a "0" column yields a single 0 entry.
                var paramForKill = mStrParam1.Split('_');
                foreach (var param in paramForKill)
                {
                    mParamForAtKill.Add(Convert.ToInt32(param));
                }
            }

            // "0" means parameter 2 is not used, whatever the create type.
            if (mStrParam2 != "0")
            {
                if (mCreateType == BEIDONG_CREATE_TYPE.CREATE_BEGIN_PLAYSKILL)
                {
                    var strarr = mStrParam2.Split('_');
                    if (2 == strarr.Length)
                    {
                        mBeginPlaySkillFilterType = Convert.ToInt32(strarr[0]);
                        mBeginPlaySkillRange = Convert.ToSingle(strarr[1]);
                    }
                }
                else if (mCreateType == BEIDONG_CREATE_TYPE.CREATE_FROM_TIME)
                {
                    // Each '|' entry must have exactly five '_' parts: index, less flag, team,
                    // range and count. "1_1_0_3.5_2" gives index 1, mIsLess true (any nonzero flag
                    // is true), team 0, range 3.5 and count 2. Entries with a different part count
                    // are skipped.
                    var timefilterArr = mStrParam2.Split('|');
                    foreach (var timefilter in timefilterArr)
                    {
                        var paramArr = timefilter.Split('_');
                        if (5 == paramArr.Length)
                        {
                            TriggerFromTimeData triggerData = new TriggerFromTimeData();
                            triggerData.mIndex = Convert.ToInt32(paramArr[0]);
                            triggerData.mIsLess = Convert.ToBoolean(Convert.ToInt32(paramArr[1]));
                            triggerData.mTargetTeam = Convert.ToInt32(paramArr[2]);
                            triggerData.mTargetRange = Convert.ToSingle(paramArr[3]);
                            triggerData.mTargetCnt = Convert.ToInt32(paramArr[4]);
                            triggerFromTimeDataList.Add(triggerData);
                        }

                    }
                }

            }

            if (mStrParam3 != "0")
            {
                if (mCreateType == BEIDONG_CREATE_TYPE.CREATE_BEGIN_PLAYSKILL ||
                    mCreateType == BEIDONG_CREATE_TYPE.CREATE_FROM_TIME ||
                    mCreateType == BEIDONG_CREATE_TYPE.CREATE_AT_Death)
                {
                    mTargetTeamType = Convert.ToInt32(mStrParam3);
                }
            }
            
            // The string lookup runs only while the engine is playing, so outside play mode the
            // column text is kept.
            if (UnityEngine.Application.isPlaying)
            {
                // If the third-from-last token is exactly "|...|", the last two tokens are string
                // ids for the name and the description. An id of 0 keeps the value read from the
                // column. The length check keeps rows with fewer than four tokens from indexing
                // out of range.
                if (items.Length - 3 > 0 && items[items.Length - 3] == "|...|")
                {
                    uint[] PropertyStrId = new uint[2];
                    PropertyStrId[0] = Convert.ToUInt32(items[items.Length - 2]);
                    PropertyStrId[1] = Convert.ToUInt32(items[items.Length - 1]);
                    if (PropertyStrId[0] != 0)
                        mStrSkillName = StrTable.getStr(PropertyStrId[0], "NewSkillBeiDong.txt");
                    if (PropertyStrId[1] != 0)
                    {
                        mStrSkillDesc = StrTable.getStr(PropertyStrId[1], "NewSkillBeiDong.txt");
                        // Clearing first keeps the pieces of the column description from mixing
                        // with those of the looked-up text.
                        mStrSkillDesc2.Clear();
                        string[] desc2s = mStrSkillDesc.Split('|');
                        for (int i = 0; i < desc2s.Length; ++i)
                        {
                            mStrSkillDesc2.Add(desc2s[i]);
                        }
                    }
                }
            }
        }

        public override EUNIT_SKILL_INDEX GetSkillType(WuJiangInfo wuJiangInfo)
        {
            return EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG;
        }

        public override int GetSkillLevel(WuJiangInfo wuJiangInfo)
        {
            // The level comes from the unit's own data, looked up by this record's mId.
            return wuJiangInfo.GetSkillLevel(mId);
        }

        public override string GetIconAtlasName()
        {
            return mIconAtlasName;
        }

        public override string GetIconSpriteName()
        {
            return mIconSpriteName;
        }

        public override string GetSkillName()
        {
            return mStrSkillName;
        }

        public override UInt32 GetId()
        {
            return mId;
        }

        public override string GetSkillDesc()
        {
            return mStrSkillDesc;
        }

        public override List<uint> GetExceptionSelfs()
        {
            // Returns null rather than an empty list, so callers must check for null.
            return null;
        }

        public override object GetDescribeValue(int level, WuJiangInfo wujiangInfo = null)
        {
            // Trigger chance is (mRatio + mRatioGrowUp × (level − 1)) / 10000, capped at 1. With
            // mRatio 2000, growth 500 and level 3, this is 3000 / 10000 = 0.3, formatted as
            // "30.0%". At level 1, only mRatio counts.
            float prop = (float)(mRatio + mRatioGrowUp * (level - 1)) / 10000f;
            if (prop > 1.0f)
                prop = 1.0f;
            return string.Format("{0:N1}%", prop * 100);
        }
    }

    public class SkillBeiDongPropertyCfgMgr : Singleton<SkillBeiDongPropertyCfgMgr>
    {
        /// <summary>
        /// Keyed by mId. When two rows share an id, the later row replaces the earlier one.
        /// </summary>
        public Dictionary<UInt32, SkillBeiDongPropertyCfg> propertyCfgList = new Dictionary<UInt32, SkillBeiDongPropertyCfg>();

        public SkillBeiDongPropertyCfgMgr()
        {
            // The whole table is loaded during construction, so every record exists before the
            // first lookup.
            Stream stream = ResourceControl.ResourceManager.Open("GameData/NewSkillBeiDong.txt");
            StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
            string paramString;
            while ((paramString = reader.ReadLine()) != null)
            {
                char[] sep = { ' ', '\t' };
                // Splitting on spaces and tabs, with empty entries removed, means no column can
                // contain a space or tab. Such a column would become extra tokens and shift every
                // later column, including the trailer that the record constructor checks.
                string[] items = paramString.Split(sep, System.StringSplitOptions.RemoveEmptyEntries);
                // Skips blank lines and any line whose first token is not "#", such as headers.
                if (items.Length == 0 || items[0] != "#")
                    continue;
                SkillBeiDongPropertyCfg baseCfg = new SkillBeiDongPropertyCfg(items);
                propertyCfgList[baseCfg.mId] = baseCfg;
            }
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        public SkillBeiDongPropertyCfg GetPropertyCfg(UInt32 index)
        {
            SkillBeiDongPropertyCfg cfg;
            // Unknown ids return null instead of throwing.
            if (propertyCfgList.TryGetValue(index, out cfg))
                return cfg;
            return null;
        }
    }
}
