/*
 * Loads the battle-skill table from a whitespace-separated text file into one config object per
 * skill, and loads sound volume settings from a tab-separated file. SkillBaseCfg supplies neutral
 * defaults that SkillPropertyCfg overrides with parsed values, so callers can read skill name,
 * icon, description and damage through the base type. SkillPropertyCfgMgr reads each line marked
 * with a "#" token, hands its tokens to the SkillPropertyCfg constructor, which consumes them in a
 * fixed column order, and stores the result by id. SoundCfg takes the second token of each line
 * and assigns the values to its fields strictly in line order.
 */
using  System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ResourceControl;
using System.Text;

namespace PridaTec
{
    /// <summary>
    /// Base for skill configs with neutral defaults (NONE, 0, null); SkillPropertyCfg overrides the
    /// subset it has data for, and the rest keep these defaults.
    /// </summary>
    public class SkillBaseCfg
    {
        public virtual EUNIT_SKILL_INDEX GetSkillType(WuJiangInfo wuJiangInfo)
        {
            return EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE;
        }

        public virtual int GetSkillLevel(WuJiangInfo wuJiangInfo)
        {
            return 0;
        }

        public virtual string GetIconAtlasName()
        {
            return null;
        }

        public virtual string GetIconSpriteName()
        {
            return null;
        }

        public virtual string GetSkillName()
        {
            return null;
        }

        public virtual uint GetId()
        {
            return 0;
        }

        public virtual string GetSkillDesc()
        {
            return null;
        }

        public virtual float GetSkillDamageBase()
        {
            return 0.0f;
        }

        public virtual float GetSkillDamageGrowUp()
        {
            return 0.0f;
        }

        public virtual float GetSkillDamageCount()
        {
            return 0.0f;
        }

        public virtual List<uint> GetExceptionSelfs()
        {
            return null;
        }

        public virtual List<uint> GetExceptionTargets()
        {
            return null;
        }

        /// <summary>
        /// Returns a boxed 0 by default; callers get an object and must unbox to the concrete
        /// numeric type.
        /// </summary>
        public virtual object GetDescribeValue(int level, WuJiangInfo wujiangInfo = null)
        {
            return 0;
        }
    }

    /// <summary>
    /// 战斗技能属性定义
    /// </summary>
    public class SkillPropertyCfg : SkillBaseCfg
    {
        public uint uId;                                    // 表Id
        public string strSkillResName;                      // 技能资源名称
        public string strModelSkillName;
        public string strSkillName;                         // 显示文字
        public string uIconAtlasName;
        public string uIconSpriteName;
        public string strSkillDesc;                         // 描述
        /// <summary>
        /// Filled at the end of parsing from the description split on '|'.
        /// </summary>
        public List<string> strSkillDesc1 = new List<string>();                         // 描述分割
        public string strHanhua;
		public int hanHuaRatio;
		public float uCaseRange;                            // 范围
        /// <summary>
        /// Holds the square of the column value, set during parsing.
        /// </summary>
        public float fMaxCanCastRangeSqr;                   // 释放技能最长距离
        public float fCoolDown;                             // 冷却时间
        public float fEnterJJCStarCD;                       // 如果经济条不满，只能释放星级CD时间内的星级技能
        /// <summary>
        /// Filled from the star-up text split on '|', after any string-table replacement.
        /// </summary>
        public List<string> upStarupDes = new List<string>();   // 升星描述

        public NO_CollisionBuff_TargetType uNoCollisionBuffTargetType;      // 无目标命中的Buff的选择方式类型
        public uint uNoCollisionBuffTargetFilter;                           // 无目标命中的Buff的选择方式过滤
        public float fNoCollisionBuffTargetRange;                           // 无目标命中的Buff的选择方式（范围距离）
        public List<uint> uNoCollisionBuff = new List<uint>();              // 给无目标碰撞的Buff，空没有 
        public int iNoCollisionBuffRatio;                                   // 无目标碰撞时触发Buff的概率值

        public NO_CollisionBuff_TargetType uSkillEndBuffTargetType;     // 技能结束时的Buff的选择方式类型
        public uint uSkillEndBuffTargetFilter;                          // 技能结束时选择方式过滤
        public float fSkillEndBuffTargetRange;                          // 技能结束时选择方式（范围距离）
        public List<uint> uSkillEndBuff = new List<uint>();             // 给技能结束时的Buff，空没有 
		public int iSkillEndBuffRatio;                                  // 技能结束的Buff触发概率

        public CollisionBuff_TargetType uCollisionBuff1TargetType;          // 有目标命中1的Buff的选择方式类型
        public uint uCollisionBuff1TargetFilter;                            // 有目标命中1的Buff的选择方式过滤
        public float uCollisionBuff1TargetRange;                            // 有目标命中1的Buff的选择方式（范围距离） 
        public List<uint> uCollisionBuff1 = new List<uint>();               // 给碰撞目标1Buff id组，空没有
		public int iCollisionBuff1Ratio;                                    // 有目标命中1的增益buff的概率

        public CollisionBuff_TargetType uCollisionBuff2TargetType;          // 有目标命中2的Buff的选择方式类型
        public uint uCollisionBuff2TargetFilter;                            // 有目标命中2的Buff的选择方式过滤
        public float uCollisionBuff2TargetRange;                            // 有目标命中2的Buff的选择方式（范围距离）
        public List<uint> uCollisionBuff2 = new List<uint>();               // 给碰撞目标2Buff id组，空没有
		public int iCollisionBuff2Ratio;                                    // 有目标命中2的增益buff的概率

        public List<uint> listComboSkillGroup = new List<uint>();   // 连击技能表

        public bool bAutoRotation;                                      // 是否需要根据人物当前方向，对预制速度，预制位移进行调整
        public bool bRotateFollowTarget;                                // 是否需要根据人物当前方向，对预制速度等效果进行调整

        public float uEnergyValue;                                      // 基础能量值，自已的
        public float uEnergyValueOrg;                                      // 基础能量值，自已的

        public float fWuDiOverTime;                                     // 技能添加的无敌
        public float fMianYiShouKongStartTime;                          // 技能添加的免疫受控

        public Skill.SkillCollisionTargetType uCollisionTargetType;     // 碰撞目标类型
        /// <summary>
        /// Per the field's own note, combined by bits, so several target kinds can be filtered with
        /// one number.
        /// </summary>
        public uint uCollisionTargetFilter;                             // 过滤掉碰撞目标类型（按位来判断组合类型）

        public SKILL_TYPE fSkillType_1;                                 // 技能类型
        public float mAttackPowerInc_1;
        public float mMagicPowerInc_1;
        public SKILL_TYPE fSkillType_2;                                 // 技能类型
        public float mAttackPowerInc_2;
        public float mMagicPowerInc_2;
        // 释放时能量差异比
        public float mEnergyDiffRatio1 = 0f;
        public float mEnergyDiffRatio2 = 0f;


        // 技能播放时间差异
        public float mSkillPlayTimeDiff;
        public bool mUseColCreateTime;

        // 攻击目标的血量比例筛选
        public float mHPRatio;

        public float iDamageCount;                          // 伤害倍数
        public bool bPauseTime;                             //是否停顿行动条

        /// <summary>
        /// Maps a required buff id to the number of layers needed.
        /// </summary>
        public Dictionary<int, int> mNeedBuffId = new Dictionary<int, int>();  //id+层数

        // 召唤怪物ID
        public string sSummonMonsterID;

        // action召唤武将ID
        public int iSummonWujiangID;
        // 武将召唤数量
        public uint uSummonWujiangCount;
        // 是否特殊召唤
        public bool mIsSpecialSummon = false;
        // 召唤怪物的偏移的外圆动态                               
        public float fSummonPosRadiuOut;
        // 内圆
        public float fSummonPosRadiuIn;
        // 透视系数
        public float fSummonPosRadiuRadio;
        // 召唤的武将AI
        public int iSummonWujiangAI;
        //召唤武将开始时间
        public float fSummonTime;
        //召唤武将的事件
        public bool bSummonByEvent;

        // 范围预警时机
        public float fWarningStartTime;
        // 范围预警时机
        public float fWarningEndTime;
        // 技能是否可打断
        public bool bShowBreakAbleProgress;
        // 技能是否会暴击
        public bool bCanCrit;

        // 技能释放筛选目标优先级
        public List<List<uint>> aiTargetPriority = new List<List<uint>>();
        public float mPauseTimeInAoYi;  // 奥义技停顿时间

        // 技能被动ID
        public List<uint> uSkillBeiDongSkillIDs = new List<uint>();

        // AIBlink
        public int AIBlinkType;                                     // 瞬移类型
        /// <summary>
        /// Defaults of 100 and 5 below are overwritten whenever the blink columns parse.
        /// </summary>
        public int AIBlinkProbability = 100;                        // 触发概率
        public float AIBlinkAnchorOffset;                           // 瞬移开始点与锚点偏移值
        public int AIBlinkRectType;                                 // 瞬移矩形类型
        public float AIBlinkRectParam1;                             // 瞬移矩形参数1
        public float AIBlinkRectParam2;                             // 瞬移矩形参数2
        public int AIBlinkUnit;                                     // 瞬移单位
        public float AIBlinkTimeStart;                              // 瞬移开始时间
        public float AIBlinkRandomTimeEnd;                          // 瞬移随机结束时间
        public float AIBlinkTimeEnd = 5f;                           // 瞬移结束时间

        // AIBreak
        public int AIBreakRate;                                     // 打断概率
        public float BreakBegin;                                    // 打断开始
        public float BreakEnd;                                      // 打断结束
        /// <summary>
        /// Filled only when the break column holds several '_' values.
        /// </summary>
        public List<float> BreakProgerssTime = new List<float>();      // 进度条显示时机
        //--------------------------------

        public int AIDefenseType;                                   // 格挡类型
        public int AIDefenseDamageRate;                             // 格挡伤害百分比
        public float AIDefenseBegin;                                // 格挡开始
        public float AIDefenseEnd;                                  // 格挡结束 
        public int AITargetType;                                    // 目标类型

        // AI 属性
        public List<SkillAIProperty> mListSkillAIPoperty = new List<SkillAIProperty>();

        public List<uint> uFollowParentId = new List<uint>();                       // 该技能受哪些技能影响

        public float mSkillAngle;//技能角度


        /// <summary>
        /// Consumes items strictly left to right through pos, so the column order in the file must
        /// match the statement order below; inserting or moving a column requires the same change
        /// here and shifts every later read. items[0] is the "#" marker, which is why pos starts at
        /// 1. Any parse or index error is caught at the end, leaving fields read so far set and the
        /// rest at their defaults.
        /// </summary>
        public SkillPropertyCfg(string[] items)
        {
            try
            {
                int pos = 1;

                uId = System.Convert.ToUInt32(items[pos++]);

                // The resource name is the part after the first '/' in this column, while the
                // whole column becomes the model skill name; pos advances only on the second read.
                // A value with no '/' makes index 1 fail and ends parsing.
                strSkillResName = System.Convert.ToString(items[pos]).Split('/')[1];
                strModelSkillName = System.Convert.ToString(items[pos++]);

                strSkillName = System.Convert.ToString(items[pos++]);
                uIconAtlasName = System.Convert.ToString(items[pos++]);
                uIconSpriteName = System.Convert.ToString(items[pos++]);
                strSkillDesc = System.Convert.ToString(items[pos++]);
				// This column holds the star-up text; it is kept separately because configValue is
				// reused by later columns.
				string configValue = System.Convert.ToString(items[pos++]);
				string starupDesc = configValue;
				strHanhua = System.Convert.ToString(items[pos++]);
				// "0" in the shout column means no shout text.
				if(strHanhua == "0")
					strHanhua = null;
				hanHuaRatio = System.Convert.ToInt32(items[pos++]);

                uCaseRange = System.Convert.ToSingle(items[pos++]);
                fMaxCanCastRangeSqr = System.Convert.ToSingle(items[pos++]);
                // Stored squared so it can be compared with squared distances without a square
                // root; a column value of 5 becomes 25.
                fMaxCanCastRangeSqr *= fMaxCanCastRangeSqr;
                fCoolDown = System.Convert.ToSingle(items[pos++]);
                fEnterJJCStarCD = System.Convert.ToSingle(items[pos++]);

                string noCollisionBuff = items[pos++];

                // "0" marks an empty buff list; otherwise ids are joined by '_', so "12_34" gives
                // [12, 34]. The skill-end, both collision and combo columns below use the same
                // convention.
                if(noCollisionBuff != "0")
                { 
                    string[] noCollisionBuffs = noCollisionBuff.Split('_');
                    foreach (string strValue in noCollisionBuffs)
                    {
                        uNoCollisionBuff.Add(System.Convert.ToUInt32(strValue));
                    }
                }

                // The integer is cast to the enum as is; a number with no named member is kept
                // without error.
                uNoCollisionBuffTargetType = (NO_CollisionBuff_TargetType)System.Convert.ToUInt32(items[pos++]);
                uNoCollisionBuffTargetFilter = System.Convert.ToUInt32(items[pos++]);
                fNoCollisionBuffTargetRange = System.Convert.ToSingle(items[pos++]);
                iNoCollisionBuffRatio = System.Convert.ToInt32(items[pos++]);

                string skillEndBuff = items[pos++];

                if(skillEndBuff != "0")
                {
                    string[] skillEnds = skillEndBuff.Split('_');
                    foreach (string strValue in skillEnds)
                    {
                        uSkillEndBuff.Add(System.Convert.ToUInt32(strValue));
                    }
                }

                uSkillEndBuffTargetType = (NO_CollisionBuff_TargetType)System.Convert.ToUInt32(items[pos++]);
                uSkillEndBuffTargetFilter = System.Convert.ToUInt32(items[pos++]);
                fSkillEndBuffTargetRange = System.Convert.ToSingle(items[pos++]);
				iSkillEndBuffRatio = System.Convert.ToInt32(items[pos++]);

                string collisionBuff1 = items[pos++];

                if(collisionBuff1 != "0")
                {
                    string[] collisions = collisionBuff1.Split('_');
                    foreach (string strValue in collisions)
                    {
                        uCollisionBuff1.Add(System.Convert.ToUInt32(strValue));
                    }
                }

                uCollisionBuff1TargetType = (CollisionBuff_TargetType)System.Convert.ToUInt32(items[pos++]);
                uCollisionBuff1TargetFilter = System.Convert.ToUInt32(items[pos++]);
                uCollisionBuff1TargetRange = System.Convert.ToSingle(items[pos++]);
				iCollisionBuff1Ratio = System.Convert.ToInt32(items[pos++]);

                string collisionBuff2 = items[pos++];

                if(collisionBuff2 != "0")
                {
                    string[] collisions = collisionBuff2.Split('_');
                    foreach (string strValue in collisions)
                    {
                        uCollisionBuff2.Add(System.Convert.ToUInt32(strValue));
                    }
                }

                uCollisionBuff2TargetType = (CollisionBuff_TargetType)System.Convert.ToUInt32(items[pos++]);
                uCollisionBuff2TargetFilter = System.Convert.ToUInt32(items[pos++]);
                uCollisionBuff2TargetRange = System.Convert.ToSingle(items[pos++]);
				iCollisionBuff2Ratio = System.Convert.ToInt32(items[pos++]);

                // Combo skill ids, "0" for none, '_' between ids.
                string groups = System.Convert.ToString(items[pos++]);

                if(groups != "0")
                { 
                    string[] comboGroups = groups.Split('_');
                    foreach (string strValue in comboGroups)
                    {
                        listComboSkillGroup.Add(System.Convert.ToUInt32(strValue));
                    }
                }

                // Boolean columns are written as integers; any nonzero number reads as true.
                bAutoRotation = System.Convert.ToBoolean(System.Convert.ToInt32(items[pos++]));
                bRotateFollowTarget = System.Convert.ToBoolean(System.Convert.ToInt32(items[pos++]));
                uEnergyValue = (float)System.Convert.ToDouble(items[pos++]);
                uEnergyValueOrg = uEnergyValue;

                // 所需buff
                groups = System.Convert.ToString(items[pos++]);   // 128751719_1028717065|1_1
                // Format is two '_' lists, ids then layer counts, joined by '|' and paired by
                // position: "101_102|1_3" needs 1 layer of buff 101 and 3 of buff 102. A value
                // without exactly one '|' is ignored silently, unequal list lengths log an error
                // and add nothing, and a repeated id makes Dictionary.Add throw, which ends
                // parsing.
                if (groups != "0")
                {
                    string[] values = groups.Split('|');
                    if (values.Length == 2)
                    {
                        string[] buffId = values[0].Split('_');
                        string[] buffLayer = values[1].Split('_');
                        if (buffId.Length != buffLayer.Length)
                        {
                            Debug.LogError("测试配置 技能释放技能所需BUFF(buff_buff|层数_层数),格式错误！ " + uId);
                        }
                        else
                        {
                            int Count = buffId.Length;
                            for (int i = 0; i < Count; ++i)
                            {
                                mNeedBuffId.Add(System.Convert.ToInt32(buffId[i]), System.Convert.ToInt32(buffLayer[i]));
                            }
                        }
                    }
                }
                //--------

                fWuDiOverTime = System.Convert.ToSingle(items[pos++]);
                fMianYiShouKongStartTime = System.Convert.ToSingle(items[pos++]);
                // Collision target type and its filter are read as unsigned integers; the filter
                // is a bit combination.
                uCollisionTargetType = (Skill.SkillCollisionTargetType)System.Convert.ToUInt32(items[pos++]);
                uCollisionTargetFilter = System.Convert.ToUInt32(items[pos++]);

                //////////////////////////////////////////////////////////////
                fSkillType_1 = (SKILL_TYPE)System.Convert.ToInt32(items[pos++]);
                mAttackPowerInc_1 = System.Convert.ToSingle(items[pos++]);
                mMagicPowerInc_1 = System.Convert.ToSingle(items[pos++]);

                fSkillType_2 = (SKILL_TYPE)System.Convert.ToInt32(items[pos++]);
                mAttackPowerInc_2 = System.Convert.ToSingle(items[pos++]);
                mMagicPowerInc_2 = System.Convert.ToSingle(items[pos++]);                

                // 释放时能量差异比
                groups = System.Convert.ToString(items[pos++]);   // 技能释放时能量差异比_生存时间兼容
                // Both ratios are set only when the column has exactly two '_' parts; anything
                // else leaves them at 0.
                if (groups != "0")
                {
                    string[] ratios = groups.Split('_');
                    if (2 == ratios.Length)
                    {
                        mEnergyDiffRatio1 = System.Convert.ToSingle(ratios[0]);
                        mEnergyDiffRatio2 = System.Convert.ToSingle(ratios[1]);
                    }
                }

                groups = items[pos++];
                // Expects "flag_time"; "1_0.5" sets mUseColCreateTime to true and a play-time
                // difference of 0.5, while any other shape leaves both unset.
                if ("0" != groups)
                {
                    string[] values = groups.Split('_');
                    if (2 == values.Length)
                    {
                        mUseColCreateTime = System.Convert.ToBoolean(System.Convert.ToInt32(values[0]));
                        mSkillPlayTimeDiff = System.Convert.ToSingle(values[1]);
                    }
                }
                //////////////////////////////////////////////////////////////////////
                
                string[] values1;
                // 攻击目标的血量比例筛选
                mHPRatio = System.Convert.ToSingle(items[pos++]);

                iDamageCount = System.Convert.ToSingle(items[pos++]);
                bPauseTime = System.Convert.ToBoolean(System.Convert.ToInt32(items[pos++]));

                // Kept as raw text; no "0" check is made, so "0" is stored as the string "0".
                sSummonMonsterID = System.Convert.ToString(items[pos++]);
                iSummonWujiangID = System.Convert.ToInt32(items[pos++]);
                {   //特殊召唤类型_召唤数量 1_4|2_8|3_12
                    // The first part is the summon count and an optional second part the
                    // special-summon flag; "4_1" means four summoned with special summon on.
                    string[] values = items[pos++].Split('_');
                    if (values.Length >= 1)
                    {
                        uSummonWujiangCount = System.Convert.ToUInt32(values[0]);
                    }
                    if (values.Length >= 2)
                    {
                        mIsSpecialSummon = System.Convert.ToBoolean(System.Convert.ToInt32(values[1]));
                    }
                }
                //召唤武将技能范围
                values1 = items[pos++].Split('_');//召唤半径改成环形
                // A single value is the outer radius, with inner 0 and factor 180; otherwise three
                // parts are read as inner, outer and factor, as in "1_3_90".
                if (values1.Length == 1)
                {
                    fSummonPosRadiuIn = 0;
                    fSummonPosRadiuOut = System.Convert.ToSingle(values1[0]);
                    fSummonPosRadiuRadio = 180;
                }
                else
                {
                    fSummonPosRadiuIn = System.Convert.ToSingle(values1[0]);
                    fSummonPosRadiuOut = System.Convert.ToSingle(values1[1]);
                    fSummonPosRadiuRadio = System.Convert.ToSingle(values1[2]);
                }
                //召唤武将AI
                iSummonWujiangAI = System.Convert.ToInt32(items[pos++]);
                //召唤武将开始时间
                fSummonTime = System.Convert.ToSingle(items[pos++]);
                bSummonByEvent = System.Convert.ToBoolean(System.Convert.ToInt32(items[pos++]));
                
                configValue = System.Convert.ToString(items[pos++]);
                // A "start_end" warning window; one part sets only the start, and "0" leaves both
                // at 0.
                if(configValue != "0")
                {
                    string[] arTemp = configValue.Split('_');
                    if(arTemp.Length >= 1)
                        fWarningStartTime = System.Convert.ToSingle(arTemp[0]);
                    if(arTemp.Length >= 2)
                        fWarningEndTime = System.Convert.ToSingle(arTemp[1]);
                }
                
                values1 = items[pos++].Split('_');
                // Several '_' values turn on the break progress bar and list its display times; a
                // single value is read as a 0/1 flag instead, so a lone "0.5" fails integer
                // conversion.
                if (values1.Length > 1)
                {
                    this.bShowBreakAbleProgress = true;
                    for (int i = 0; i < values1.Length; i++)
                    {
                        this.BreakProgerssTime.Add(float.Parse(values1[i]));
                    }
                }
                else
                {
                    this.bShowBreakAbleProgress = System.Convert.ToBoolean(System.Convert.ToInt32(values1[0]));
                }

                // 技能释放筛选目标优先级
                configValue = items[pos++];
                // Groups are separated by '_' and ids within a group by ':'; "1:2_3" yields two
                // priority groups, [1, 2] and [3], kept in column order.
                if(configValue != "0")
                {
                    string[] prioritys = configValue.Split('_');
                    int Count = prioritys.Length;
                    for (int i = 0; i < Count; ++i)
                    {
                        string[] singleGrpPriority = prioritys[i].Split(':');
                        int Count1 = singleGrpPriority.Length;
                        List<uint> singleList = new List<uint>();
                        for (int j = 0; j < Count1; ++j)
                        {
                            singleList.Add(System.Convert.ToUInt32(singleGrpPriority[j]));
                        }

                        if (singleList.Count > 0)
                            aiTargetPriority.Add(singleList);
                    }
                }

                bCanCrit = System.Convert.ToBoolean(System.Convert.ToInt32(items[pos++]));

                // This column has no "0" check, so a value of "0" adds id 0 to the list.
                values1 = items[pos++].Split('_');
                foreach (string value in values1)
                {
                    uSkillBeiDongSkillIDs.Add(System.Convert.ToUInt32(value));
                }

                AIBlinkType = System.Convert.ToInt32(items[pos++]);

                // Exactly four '_' parts are read: anchor offset, rectangle type and two rectangle
                // parameters; fewer parts throw and end parsing.
                values1 = items[pos++].Split('_');
                AIBlinkAnchorOffset = System.Convert.ToSingle(values1[0]);
                AIBlinkRectType = System.Convert.ToInt32(values1[1]);
                AIBlinkRectParam1 = System.Convert.ToSingle(values1[2]);
                AIBlinkRectParam2 = System.Convert.ToSingle(values1[3]);
                AIBlinkUnit = System.Convert.ToInt32(items[pos++]);

                // Four parts in order: probability, start time, random end time and end time.
                values1 = items[pos++].Split('_');
                AIBlinkProbability = System.Convert.ToInt32(values1[0]);
                AIBlinkTimeStart = System.Convert.ToSingle(values1[1]);
                AIBlinkRandomTimeEnd = System.Convert.ToSingle(values1[2]);
                AIBlinkTimeEnd = System.Convert.ToSingle(values1[3]);

                mPauseTimeInAoYi = System.Convert.ToSingle(items[pos++]);
//-----------------
                values1 = items[pos++].Split('_');
                // A first part of "0" disables AI break and leaves rate and window at 0; otherwise
                // rate, begin and end are read.
                if (!values1[0].Equals("0"))
                {
                    AIBreakRate = System.Convert.ToInt32(values1[0]);
                    BreakBegin = System.Convert.ToSingle(values1[1]);
                    BreakEnd = System.Convert.ToSingle(values1[2]);
                }
//-----------------
                values1 = items[pos++].Split('_');
                // Four parts are required when enabled; an optional fifth part sets the target
                // type.
                if (!values1[0].Equals("0"))
                {
                    AIDefenseType = System.Convert.ToInt32(values1[0]);
                    AIDefenseDamageRate = System.Convert.ToInt32(values1[1]);
                    AIDefenseBegin = System.Convert.ToSingle(values1[2]);
                    AIDefenseEnd = System.Convert.ToSingle(values1[3]);
                    if (values1.Length == 5)
                    {
                        AITargetType = System.Convert.ToInt32(values1[4]);
                    }
                }

                // Entries are separated by '|', each a '_' list whose first number picks the AI
                // property type; the whole list, type included, goes to the factory.
                values1 = items[pos++].Split('|');
                if (!values1[0].Equals("0"))
                {
                    for (int i = 0; i < values1.Length; ++i)
                    {
                        string[] ss = values1[i].Split('_');
                        mListSkillAIPoperty.Add(SkillAIPropertyFactory.Create((SkillAIType)System.Convert.ToInt32(ss[0]), ss));
                    }
                }

                // Last regular column; every read above must have consumed exactly one column for
                // pos to line up with the checks below.
                mSkillAngle = System.Convert.ToSingle(items[pos++]);

                // When playing and the fourth-last token is the "|...|" marker, the last three
                // tokens are string-table ids for name, description and star-up text, and 0 keeps
                // the column text. The regular columns must then end exactly at that marker.
                if (Application.isPlaying && items.Length - 4 > 0 && items[items.Length - 4] == "|...|")
                {
                    uint[] value = new uint[3];
                    value[0] = System.Convert.ToUInt32(items[items.Length - 3]);
                    value[1] = System.Convert.ToUInt32(items[items.Length - 2]);
                    value[2] = System.Convert.ToUInt32(items[items.Length - 1]);

                    if (value[0] != 0)
                    {
                        strSkillName = StrTable.getStr(value[0], "NewSkillProperty.txt");
                    }

                    if (value[1] != 0)
                    {
                        strSkillDesc = StrTable.getStr(value[1], "NewSkillProperty.txt");
                    }

                    if (value[2] != 0)
                    {
                        starupDesc = StrTable.getStr(value[2], "NewSkillProperty.txt");
                    }

                    if (items.Length - 4 != pos)
                    {
                        Debug.LogError("请检测配置SkillPropetyCfg,列数和代码不匹配！");
                    }
                }
                else
                {
                    // Without string-table ids, the row must end at pos or carry only the marker
                    // as one extra token.
                    if (items.Length != pos)
                    {
                        if (items.Length != pos + 1 || !items[pos].Equals("|...|"))
                        {
                            Debug.LogError("请检测配置SkillPropetyCfg,列数和代码不匹配！");
                        }
                    }
                }

                // Splitting happens after the string-table step so the '|' pieces come from the
                // final text; "0" means no description and leaves the list empty.
                if (strSkillDesc != "0")
                {
                    string[] values = strSkillDesc.Split('|');
                    for (int i = 0; i < values.Length; ++i )
                    {
                        strSkillDesc1.Add(values[i]);
                    }
                }

                if (starupDesc != "0")
                {
                    string[] values = starupDesc.Split('|');
                    for (int i = 0; i < values.Length; ++i)
                    {
                        upStarupDes.Add(values[i]);
                    }
                }
            }
            catch(System.Exception e)
            {
                // Only logs; the partly filled config still reaches the caller, and the
                // exception's own message is not printed.
                Debug.LogError("SkillProperty: " + strSkillName + "skill Id : " + uId);
            }
        }

        /// <summary>
        /// Non-virtual overload that returns the first of the two damage skill types, unlike the
        /// override below, which asks the WuJiangInfo for the skill slot.
        /// </summary>
        public SKILL_TYPE GetSkillType()
        {
            return fSkillType_1;
        }

        public override EUNIT_SKILL_INDEX GetSkillType(WuJiangInfo wuJiangInfo)
        {
            return wuJiangInfo.GetSkillType(this);
        }

        /// <summary>
        /// The level comes from the WuJiangInfo by this skill's id, not from the table.
        /// </summary>
        public override int GetSkillLevel(WuJiangInfo wuJiangInfo)
        {
            return wuJiangInfo.GetSkillLevel(uId);
        }

        public override string GetIconAtlasName()
        {
            return uIconAtlasName;
        }

        public override string GetIconSpriteName()
        {
            return uIconSpriteName;
        }

        public override string GetSkillName()
        {
            return strSkillName;
        }

        public override uint GetId()
        {
            return uId;
        }

        public override string GetSkillDesc()
        {
            return strSkillDesc;
        }

        public override float GetSkillDamageCount()
        {
            return iDamageCount;
        }

        public override object GetDescribeValue(int level, WuJiangInfo wujiangInfo = null)
        {
            // Returns 10000 for skills that summon no WuJiang and 0 for summoning ones, whatever
            // the level.
            if (iSummonWujiangID == 0)
            {
                return 10000;
            }

            return 0;
        }
    }

    /// <summary>
    ///     技能属性配置管理
    /// </summary>
    public class SkillPropertyCfgMgr : Singleton<SkillPropertyCfgMgr>
    {
        public Dictionary<uint, SkillPropertyCfg> propertyCfgList = new Dictionary<uint, SkillPropertyCfg>();

        /// <summary>
        /// Loads the whole skill table when constructed. Tokens split on spaces and tabs with empty
        /// entries dropped, so no text column can hold a space, and lines whose first token is not
        /// "#" are skipped. A later row with the same id replaces the earlier one.
        /// </summary>
        public SkillPropertyCfgMgr()
        {
            Stream fileStream = ResourceManager.Open("GameData/NewSkillProperty.txt");
            StreamReader reader = new StreamReader(fileStream, Encoding.UTF8);

            string line = null;
            while ((line = reader.ReadLine()) != null)
            {
                string[] items = line.Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 0 || "#" != items[0])
                {
                    continue;
                }
                SkillPropertyCfg cfg = new SkillPropertyCfg(items);
                propertyCfgList[cfg.uId] = cfg;
            }

            reader.Close();
            reader.Dispose();

            fileStream.Close();
            fileStream.Dispose();
        }
        
        /// <summary>
        /// Empty; all loading happens in the constructor.
        /// </summary>
        public void Init()
        {
        }

        /// <summary>
        /// Returns null for an id not in the table.
        /// </summary>
        public SkillPropertyCfg GetPropertyCfg(uint index)
        {
            SkillPropertyCfg cfg = null;
            propertyCfgList.TryGetValue(index, out cfg);
            return cfg;
        }
    }
}

// 音效音量
namespace PridaTec
{
    /// <summary>
    /// Holds the fade timings for background music and the volume levels for voice and skill
    /// sounds, read once from the sound settings file.
    /// </summary>
    public class SoundCfg : Singleton<SoundCfg>
    {
        public float mBGMFadeoutTime = 0f;      //主界面和主城BGM切换淡出花费时间
        public float mBGMFadeinTime = 0f;       
        public float mBGMDelayTime = 0f;

        public float mYuYinVolume = 0f;
        public float mMingJiangVolume = 0f;
        public float mMingJiangVoiceOtherLow = 1f;
        public float mMingJiangReduceVolume = 0f;
        public float mABSkillVolume = 0f;
        public float mABSkillMinVolume = 0f;
        public float mABSkillReduceVolume = 0f;
        public float mHeroNormalVolume = 0f;
        public float mHeroNormalMinVolume = 0f;
        public float mMonsterNormalVolume = 0f;
        public float mMonsterNormalMinVolume = 0f;
        public float mBornAndDieVolume = 0f;

        /// <summary>
        /// Each line must have at least two tab-separated tokens, since only the second is kept and
        /// a shorter line makes items[1] throw.
        /// </summary>
        public SoundCfg()
        {
            Stream fileStream = ResourceManager.Open("GameData/SoundCfg.txt");
            StreamReader reader = new StreamReader(fileStream, Encoding.UTF8);
            Queue<string> strQueue = new Queue<string>();
            string line = null;
            char[] splitChar = new char[] { '\t' };
            while ((line = reader.ReadLine()) != null)
            {
                string[] items = line.Split(splitChar, System.StringSplitOptions.RemoveEmptyEntries);
                strQueue.Enqueue(items[1]);
            }
            reader.Close();
            reader.Dispose();

            fileStream.Close();
            fileStream.Dispose();

            // Values are taken in file line order, so line one must hold mMingJiangVoiceOtherLow,
            // line two the BGM fade-out time and so on; fewer than fifteen lines makes Dequeue
            // throw, and extra lines are ignored.
            mMingJiangVoiceOtherLow = System.Convert.ToSingle(strQueue.Dequeue());
            mBGMFadeoutTime = System.Convert.ToSingle(strQueue.Dequeue());
            mBGMFadeinTime = System.Convert.ToSingle(strQueue.Dequeue());
            mBGMDelayTime = System.Convert.ToSingle(strQueue.Dequeue());
            mYuYinVolume = System.Convert.ToSingle(strQueue.Dequeue());
            mMingJiangVolume = System.Convert.ToSingle(strQueue.Dequeue());
            mMingJiangReduceVolume = System.Convert.ToSingle(strQueue.Dequeue());
            mABSkillVolume = System.Convert.ToSingle(strQueue.Dequeue());
            mABSkillMinVolume = System.Convert.ToSingle(strQueue.Dequeue());
            mABSkillReduceVolume = System.Convert.ToSingle(strQueue.Dequeue());
            mHeroNormalVolume = System.Convert.ToSingle(strQueue.Dequeue());
            mHeroNormalMinVolume = System.Convert.ToSingle(strQueue.Dequeue());
            mMonsterNormalVolume = System.Convert.ToSingle(strQueue.Dequeue());
            mMonsterNormalMinVolume = System.Convert.ToSingle(strQueue.Dequeue());
            mBornAndDieVolume = System.Convert.ToSingle(strQueue.Dequeue());
        }
    }
}
