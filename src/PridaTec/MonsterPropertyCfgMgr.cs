/*
 * Loads monster definitions from GameData/MonsterProperty.txt when the manager is built, then
 * serves them by numeric ID or by original name. Each "#" row is split on spaces and tabs and
 * decoded by the monster class constructor. That constructor reads several dozen columns in fixed
 * order and splits list columns on '|' or '_'. During play it may also swap the name and
 * description for string-table text. A row that fails to parse is logged with its full text and
 * rethrown by the constructor; the loader then skips that row and carries on, and the monster
 * class can also fill a generic reward-display record.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// 怪物配置类
    /// </summary>
    public class MonsterPropertyCfg
    {
        public uint ID;
        //原始类型 程序使用
        public string OriName;
        //显示名字
        public string ShowName;
        //描述
        public string Desc;
        //模型名称
        public string ModelName;
        //Boss类型 0 - 普通怪物 1 - 精英怪物 2 - BOSS 3 - 矿工怪物 
        public uint mBossType;
        //职业
        public PublicEnum.HeroJob mJob;
        /// <summary>
        /// Only boss type 2 counts as a boss; type 1 answers IsTouMu instead, and the two never
        /// both hold.
        /// </summary>
        public bool IsBoss
        {
            get
            {
                return mBossType == 2;
            }
        }

        public bool IsTouMu
        {
            get
            {
                return mBossType == 1;
            }
        }
        public int mBossBloodLayer;
        //Level
        public uint Level;
        //品阶 1 白 2 绿 3 蓝 4 紫 5 金 6 红 7 粉 8 BOSS 9 理事长
        public int PinJiel;
        //头像
        public string HeadIconAtlasName;
        public string HeadIconSpriteNmae;
        public string SmallHeadIconAtlasName;
        public string SmallHeadIconSpriteNmae;
        //速度
        public float RunSpeed;
        //物理攻击力
        public float AttackPower;
        //法术攻击力
        public float MagicPower;
        //物理防御力
        public float Defense;
        //法术防御力
        public float MagicDefense;
        //生命
        public float HP;
        //暴击率
        public float CritRatio;
        //抗暴击
        public float DeCritRatio;
        //格挡几率
        public float ParryRatio;
        //格挡数值
        public float ParryValue;
        //闪避概率 用于闪开伤害
        public float DodgeRatio;
        //AI属性 多个参数 2|100   into half map 去追踪
        public List<string> mAIParams = new List<string>();
        public EAiType mAIType;
        //进入追踪距离
        public float ChaseDist;
        //普通攻击间隔
        public float IntervalAttack;
        //连续技
        public uint uLianxuSkill;
        //连续技使用的技能等级 mCsv.RecordSkilllvOnthersExcel[]字段顺序
        public int uLianxuSkillLevel;
        //技能1（起手技）
        public uint uSpellSkill1;
        //技能2（起手技）
        public uint uSpellSkill2;
        //技能 明将
        public uint uSkillMingJiang;
        //技能 暴怒 2018/3/2更改为血量改变时发动技能
        public uint uSkillBeiDong1;
        //技能 技能连击
        public uint uSkillBeiDong2;
        //出场技能
        public uint uComeSkill;
        //死亡技能 保证怪物死亡不会消失
        public uint mDeadSkill;
        //怪物技能
        public List<uint> AiSkill;
        //死亡消失时间
        public float DeadDisappearTime;
        //击退距离
        public float BeatBackDist;
        //模型缩放比
        public float ModelScale;
        //被击命中概率
        public uint BeHitRate;
        //受击硬直时间
        public float BeHitLastTime;
        //受击颜色变白
        public bool BeHitWhite;
        //边缘光【1，2，3，4，0表示不需要】
        public int RimEffect;
        //承载体力
        public float Energy;
        //初始体力数
        public uint StartEnergy;
        //体力恢复间隔时间
        public uint EnergyReduce;
        //体力恢复比例
        public float EnergyIncRatio;
        //产生震屏效果
        public bool CanShakeCamera;
        //出场是否播放动作
        public bool playCome;
        //空闲状态下的喊话
        public List<string> mIdleHanHuaStrs = new List<string>();
        public List<string> mAttackHanHuaStrs = new List<string>();
        public List<string> mNavigationHanHuaStrs = new List<string>();
        public string mAttriRadio;
        public int mAttriDir;
        //是否无效动态障碍物
        public bool mInvalidDynamicWall;
        //是否可以被武将普通攻击击飞
        public bool mIsBeAttackByWJ;
        //是否可以激活
        public bool mIsCanJiHuo = true;
        //显示血条
        public int mBeShowInMap;

        public bool mShowHeadIcon;
        public int mRewardID;
        /// <summary>
        /// 构造函数
        /// </summary>
        public MonsterPropertyCfg(string[] attr)
        {
            // Columns are read by position from 1, after the "#" marker. Any exception on the way,
            // such as a missing column or a bad number, is caught below, logged with the whole row
            // and rethrown, so no half-built monster reaches the caller.
            try
            {
                int nIndex = 1;
                ID = Convert.ToUInt32(attr[nIndex++]);
                OriName = attr[nIndex++];
                // Tokens are split on whitespace, so underscores in the name column stand for
                // spaces: "Iron_Guard" displays as "Iron Guard".
                ShowName = attr[nIndex++].Replace('_', ' ');
                Desc = attr[nIndex++];
                ModelName = attr[nIndex++];
                // Boss type and job are parsed as int and then converted to uint, so a negative
                // value throws OverflowException.
                mBossType = Convert.ToUInt32(Convert.ToInt32(attr[nIndex++]));
                mJob = (PublicEnum.HeroJob)(Convert.ToUInt32(Convert.ToInt32(attr[nIndex++])));
                mBossBloodLayer = Convert.ToInt32(attr[nIndex++]);
                Level = Convert.ToUInt32(attr[nIndex++]);
                PinJiel = Convert.ToInt32(attr[nIndex++]);
                HeadIconAtlasName = attr[nIndex++];
                HeadIconSpriteNmae = attr[nIndex++];
                SmallHeadIconAtlasName = attr[nIndex++];
                SmallHeadIconSpriteNmae = attr[nIndex++];
                RunSpeed = Convert.ToSingle(attr[nIndex++]);
                AttackPower = Convert.ToSingle(attr[nIndex++]);
                MagicPower = Convert.ToSingle(attr[nIndex++]);
                Defense = Convert.ToSingle(attr[nIndex++]);
                MagicDefense = Convert.ToSingle(attr[nIndex++]);
                HP = Convert.ToSingle(attr[nIndex++]);
                CritRatio = Convert.ToSingle(attr[nIndex++]);
                DeCritRatio = Convert.ToSingle(attr[nIndex++]);
                ParryRatio = Convert.ToSingle(attr[nIndex++]);
                ParryValue = Convert.ToSingle(attr[nIndex++]);
                DodgeRatio = Convert.ToSingle(attr[nIndex++]);
                ChaseDist = Convert.ToSingle(attr[nIndex++]);
                // The AI column has the form type|param|...: "2|100" gives mAIType 2 and mAIParams
                // ["100"], while a bare "2" leaves mAIParams empty.
                string[] aiParams = attr[nIndex++].Split('|');
                mAIType = (EAiType)Convert.ToInt32(aiParams[0]);
                if (aiParams.Length > 1)
                {
                    for (int i = 1; i < aiParams.Length; i++)
                    {
                        mAIParams.Add(aiParams[i]);
                    }
                }
                IntervalAttack = Convert.ToSingle(attr[nIndex++]);
                uLianxuSkill = Convert.ToUInt32(attr[nIndex++]);
                uLianxuSkillLevel = Convert.ToInt32(attr[nIndex++]);
                uSpellSkill1 = Convert.ToUInt32(attr[nIndex++]);
                uSpellSkill2 = Convert.ToUInt32(attr[nIndex++]);
                uSkillMingJiang = Convert.ToUInt32(attr[nIndex++]);
                // The passive-skill column joins two ids with '_': "301_302" sets uSkillBeiDong1
                // to 301 and uSkillBeiDong2 to 302. A single value sets only the first, and "0"
                // leaves both at 0.
                string param1 = attr[nIndex++];
                if (param1 != "0") //若该技能存在
                {
                    string[] param1Split = param1.Split('_');
                    if (param1Split.Length >= 1) { uSkillBeiDong1 = Convert.ToUInt32(param1Split[0]); }
                    if (param1Split.Length >= 2) { uSkillBeiDong2 = Convert.ToUInt32(param1Split[1]); }
                }
                uComeSkill = Convert.ToUInt32(attr[nIndex++]);
                mDeadSkill = Convert.ToUInt32(attr[nIndex++]);
                AiSkill = new List<uint>();
                // The AI skill column is a '|' list in which every piece must parse as a uint, so
                // "0" yields a one-element list holding 0.
                string[] aiSkillStr = attr[nIndex++].Split('|');
                foreach (string aiSkillStrTemp in aiSkillStr)
                {
                    AiSkill.Add(Convert.ToUInt32(aiSkillStrTemp));
                }
                DeadDisappearTime = Convert.ToSingle(attr[nIndex++]);
                BeatBackDist = Convert.ToSingle(attr[nIndex++]);
                ModelScale = Convert.ToSingle(attr[nIndex++]);
                BeHitRate = Convert.ToUInt32(attr[nIndex++]);
                BeHitLastTime = Convert.ToSingle(attr[nIndex++]);
                // Flag columns like this one are parsed as int and are true for any non-zero
                // value.
                BeHitWhite = Convert.ToBoolean(Convert.ToInt32(attr[nIndex++]));
                RimEffect = Convert.ToInt32(attr[nIndex++]);

                Energy = Convert.ToSingle(attr[nIndex++]);
                StartEnergy = Convert.ToUInt32(attr[nIndex++]);
                EnergyReduce = Convert.ToUInt32(attr[nIndex++]);
                EnergyIncRatio = Convert.ToSingle(attr[nIndex++]);
                CanShakeCamera = Convert.ToBoolean(Convert.ToInt32(attr[nIndex++]));
                playCome = Convert.ToBoolean(Convert.ToInt32(attr[nIndex++]));


                // Each speech column is "0" for none, or lines separated by '_': "Hi_Go" adds two
                // strings to the list.
                param1 = attr[nIndex++];
                if (param1 != "0")
                {
                    string[] param1Split = param1.Split('_');
                    mIdleHanHuaStrs.AddRange(param1Split);
                }
                param1 = attr[nIndex++];
                if (param1 != "0")
                {
                    string[] param1Split = param1.Split('_');
                    mAttackHanHuaStrs.AddRange(param1Split);
                }
                param1 = attr[nIndex++];
                if (param1 != "0")
                {
                    string[] param1Split = param1.Split('_');
                    mNavigationHanHuaStrs.AddRange(param1Split);
                }
                mAttriRadio = attr[nIndex++];
                mAttriDir = Convert.ToInt32(attr[nIndex++]);
                // Here, unlike the Convert.ToBoolean flags, only exactly 1 gives true (2 gives
                // false); mShowHeadIcon below follows the same rule.
                mInvalidDynamicWall = 1 == Convert.ToInt32(attr[nIndex++]) ? true : false;
                mIsBeAttackByWJ = Convert.ToBoolean(Convert.ToInt32(attr[nIndex++]));
                // Two columns are passed over without being stored, which keeps the columns after
                // them at their expected positions.
                nIndex++;
                nIndex++;
                mIsCanJiHuo = Convert.ToBoolean(Convert.ToInt32(attr[nIndex++]));
                mBeShowInMap = Convert.ToInt32(attr[nIndex++]);
                mShowHeadIcon = Convert.ToInt32(attr[nIndex++]) == 1 ? true : false;
                mRewardID = Convert.ToInt32(attr[nIndex++]);

                // During play, when "|...|" is third from last, the last two tokens index the
                // MonsterProperty.txt string table for ShowName and Desc. An index of 0 keeps the
                // text from the row, and for ShowName that text already has its underscores
                // replaced.
                if (Application.isPlaying && attr.Length - 3 > 0 && attr[attr.Length - 3] == "|...|")
                {
                    uint[] texIndex = new uint[2];
                    texIndex[0] = Convert.ToUInt32(attr[attr.Length - 2]);
                    texIndex[1] = Convert.ToUInt32(attr[attr.Length - 1]);

                    if (0 != texIndex[0])
                    {
                        ShowName = StrTable.getStr(texIndex[0], "MonsterProperty.txt");
                    }
                    if (0 != texIndex[1])
                    {
                        Desc = StrTable.getStr(texIndex[1], "MonsterProperty.txt");
                    }
                }
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("MonsterProperty row [" + string.Join(" ", attr) + "]: " + e);
                // Rethrowing lets Load skip the row, after this message has recorded which row
                // failed.
                throw;
            }
        }

        /// <summary>
        /// Fills a generic reward-display record as a monster entry; info.Icon must already have
        /// two slots, and PinJiel is cast straight to the quality enum.
        /// </summary>
        public void ConvertBaseInfoToAnyItemInfo(AnyItemInfo info)
        {
            info.mType = RewardLibrary.AnyItemType.Monster;
            info.mID = OriName;
            info.mPinZhi = (NetProto.PinZhi)PinJiel;
            info.Icon[0] = HeadIconAtlasName;
            info.Icon[1] = HeadIconSpriteNmae;
        }
    }

    /// <summary>
    /// 怪物配置管理器
    /// </summary>
    public class MonsterPropertyCfgMgr : Singleton<MonsterPropertyCfgMgr>
    {
        /// <summary>
        /// Both maps hold the same objects, one keyed by ID and the other by original name.
        /// </summary>
        private Dictionary<uint, MonsterPropertyCfg> m_MonsterIdMap = new Dictionary<uint, MonsterPropertyCfg>(); //id对英雄类型
        private Dictionary<string, MonsterPropertyCfg> m_MonsterOriNameMap = new Dictionary<string, MonsterPropertyCfg>(); //originame对英雄配置
        public Dictionary<string, MonsterPropertyCfg> MonsterOriNameMap
        {
            get { return m_MonsterOriNameMap; }
        }
        public static bool mRunTime = false;
        private DateTime mLastWriteTime;

        public string[] mOriNameStr;
        public int[] mOriNameValue;
        public MonsterPropertyCfgMgr()
        {
            Load();
        }
        public void UnInit()
        {
        }

        /// <summary>
        /// Starts from empty maps, then fills both from every "#" row that parses.
        /// </summary>
        private void Load()
        {
            m_MonsterIdMap.Clear();
            m_MonsterOriNameMap.Clear();
            using (Stream streamReader = ResourceManager.Open("GameData/MonsterProperty.txt"))
            {
                using (StreamReader sr = new StreamReader(streamReader, Encoding.UTF8))
                {
                    string szString = sr.ReadLine();

                    while (szString != null)
                    {
                        StringSplitOptions options = StringSplitOptions.RemoveEmptyEntries;
                        string[] attr = szString.Split(new Char[] { ' ', '\t' }, options);
                        if (attr.Length != 0 && "#" == attr[0])
                        {
                            MonsterPropertyCfg heroPropertyCfg;
                            try
                            {
                                // A row whose constructor throws has already been logged there; it
                                // is skipped, and reading continues with the next line.
                                heroPropertyCfg = new MonsterPropertyCfg(attr);
                            }
                            catch (System.Exception)
                            {
                                szString = sr.ReadLine();
                                continue;
                            }
                            // A repeated ID is reported but still replaces the earlier monster in
                            // the ID map; a repeated original name replaces the earlier entry
                            // without any message.
                            if (m_MonsterIdMap.ContainsKey(heroPropertyCfg.ID))
                            {
                                Debug.LogError("怪物ID: " + heroPropertyCfg.ID + " 已经存在了!!!");
                            }
                            m_MonsterIdMap[heroPropertyCfg.ID] = heroPropertyCfg;
                            m_MonsterOriNameMap[heroPropertyCfg.OriName] = heroPropertyCfg;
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

        public void Update()
        {
        }

        public MonsterPropertyCfg GetMonsterProperty(uint id)
        {
            MonsterPropertyCfg monsterPropertyCfg;
            // An unknown ID logs an exception without throwing and returns null.
            if (m_MonsterIdMap.TryGetValue(id, out monsterPropertyCfg))
            {
                return monsterPropertyCfg;
            }
            Debug.LogException(new System.Exception(id.ToString() + " 找不到!!!"));
            return null;
        }

        /// <summary>
        /// Passing isbaocuo as false suppresses the log, so a caller can test a name without a log
        /// entry; a miss returns null either way.
        /// </summary>
        public MonsterPropertyCfg GetMonsterProperty(string name,bool isbaocuo=true)
        {
            MonsterPropertyCfg monsterPropertyCfg;
            if (m_MonsterOriNameMap.TryGetValue(name, out monsterPropertyCfg))
            {
                return monsterPropertyCfg;
            }
            if (isbaocuo)
            {
                Debug.LogException(new System.Exception(name + " 找不到!!!"));
            }
            return null;
        }
    }
}
