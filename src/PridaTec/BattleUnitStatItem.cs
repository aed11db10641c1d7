/*
 * Holds one unit's battle statistics and folds its per-slot damage and healing into five buckets:
 * normal attack, skill A, skill B, MingJiang/WuShuang and passive. Each getter walks
 * mAllSkillDamageOrCure and adds the damage or cure totals of its own slots. It adds the
 * dead-skill slot only when mDeadSkillUnlockBySkill falls in its range, so that slot lands in at
 * most one bucket. GetAllSkillDamage reconciles UnitAttackDamage with the damage summed by type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    // 将单个武将的统计数据作为一个条目存放
    public class BattleUnitStatItem

    {
        public int UnitId;
        public string Name;
        public UnitType Type;
        public UNIT_TEAM UnitTeam;
        /// <summary>
        /// When this is null, the dead-skill slot is left out of every bucket.
        /// </summary>
        public WuJiangPropertyCfg mWuJiangCfg;
        public MonsterPropertyCfg mMonsterCfg;
        public int UnitStarLevel;
        public int UnitLevel;
        public string strUnitHeadAtlas;
        public string strUnitHeadSprite;
        public int jiazhi;
        public bool mSelectSelf;                                 // 该Stat item 对应的单位是否是本地玩家自己.
        public NetProto.PinZhi mPinZhi;
        public int UnitAttackDamage;
        public string mPlayerName = "";
        public int mHeroJob = -1;                                // 武将职业 -1 玩法中无职业加成 
        public float mAllPhyDamage;
        public float mAllMagDamage;
        public float mAllRealDamage;
        public float mAllCureValue;
        public float mAllBeAttackDamage;
        public float mCurHp;
        public float mMaxHp;

        /// <summary>
        /// The dictionary is keyed by skill slot. Each getter reads mAllSkillDamage or
        /// mAllSkillCure from its entries, depending on isDamage.
        /// </summary>
        public Dictionary<EUNIT_SKILL_INDEX, UnitAttribute.AllSkillDamageOrCure> mAllSkillDamageOrCure = 
            new Dictionary<EUNIT_SKILL_INDEX, UnitAttribute.AllSkillDamageOrCure>();                        // 各个技能位 技能伤害信息统计,

        /// <summary>
        /// The isDamage flag chooses between damage and cure totals. For example, a config value of
        /// 0 puts the dead-skill total here, while values from 1 to 9 send it to another getter.
        /// </summary>
        public float GetSkillNormalDamageOrCure(bool isDamage = true)// ? 普攻伤害 : 普疗伤害    
        {
            float fTempValue = 0;
            foreach (var item in mAllSkillDamageOrCure)
            {
                if (item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL
                    || item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL_FOLLOW
                    || item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_LIANXU)
                {
                    fTempValue += isDamage ? item.Value.mAllSkillDamage : item.Value.mAllSkillCure;
                }
                else if (item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_DEADSKILL) // 出现死技能
                {
                    if(null != mWuJiangCfg && mWuJiangCfg.mDeadSkillUnlockBySkill == 0) // 该武将的死技能为自动释放技能. 则统计到普攻中; 其余情况统计细分到SKILL A/B/C中.
                    {
                        fTempValue += isDamage ? item.Value.mAllSkillDamage : item.Value.mAllSkillCure;
                    }
                }
            }
            return fTempValue;
        }

        public float GetSkillADamageOrCure(bool isDamage = true)// ? 技A伤害 : 技A治疗量 
        {     
            float fTempValue = 0;
            foreach (var item in mAllSkillDamageOrCure)
            {
                if (item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA
                    || item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA_FOLLOW)
                {
                    fTempValue += isDamage ? item.Value.mAllSkillDamage : item.Value.mAllSkillCure;
                }
                if (item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_DEADSKILL) // 出现死技能
                {
                    // For example, a value of 2 adds the dead-skill total here and nowhere else.
                    // Values above 9 or below 0 leave it out of every bucket.
                    if (null != mWuJiangCfg && (mWuJiangCfg.mDeadSkillUnlockBySkill >= 1 && mWuJiangCfg.mDeadSkillUnlockBySkill <= 3)) // 该武将的死技能为ABC 之一. 则统计到A技能当中.
                    {
                        fTempValue += isDamage ? item.Value.mAllSkillDamage : item.Value.mAllSkillCure;
                    }
                }
            }
            return fTempValue;
        }

        public float GetSkillBDamageOrCure(bool isDamage = true)// ? 技B伤害 : 技B治疗量 
        {     
            float fTempValue = 0;
            foreach (var item in mAllSkillDamageOrCure)
            {
                if (item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB
                    || item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB_FOLLOW)
                {
                    fTempValue += isDamage ? item.Value.mAllSkillDamage : item.Value.mAllSkillCure;
                }
                else if (item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_DEADSKILL) // 出现死技能
                {
                    // The ranges 0, 1–3, 4–6, 7–8 and 9 do not overlap, so the same dead-skill
                    // total is never counted in two of these getters.
                    if (null != mWuJiangCfg && (mWuJiangCfg.mDeadSkillUnlockBySkill >= 4 && mWuJiangCfg.mDeadSkillUnlockBySkill <= 6)) // 该武将的死技能为ABC 之一. 则统计到B技能当中.
                    {
                        fTempValue += isDamage ? item.Value.mAllSkillDamage : item.Value.mAllSkillCure;
                    }
                }
            }
            return fTempValue;
        }

        public float GetSkillMingJiangDamageOrCure(bool isDamage = true)// ? 名将技/无双伤害 : 名将技/无双 治疗量
        {     
            float fTempValue = 0;
            foreach (var item in mAllSkillDamageOrCure)
            {
                if (item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG
                    || item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG_FOLLOW
                    || item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_WUSHUANG)
                {
                    fTempValue += isDamage ? item.Value.mAllSkillDamage : item.Value.mAllSkillCure;
                }
                else if (item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_DEADSKILL) // 出现死技能
                {
                    if (null != mWuJiangCfg && (mWuJiangCfg.mDeadSkillUnlockBySkill >= 7 && mWuJiangCfg.mDeadSkillUnlockBySkill <= 8 )) // 】武将的死技能为不是确定的无双技(开战无双&普通动画无双).则无双统计到该位置
                    {
                        fTempValue += isDamage ? item.Value.mAllSkillDamage : item.Value.mAllSkillCure;
                    }
                }
            }
            return fTempValue;
        }

        public float GetSkillBeiDongDamageOrCure(bool isDamage = true) // ? 被动技伤害 : 被疗伤害 
        {     
            float fTempValue = 0;
            foreach (var item in mAllSkillDamageOrCure)
            {
                if (item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG)
                {
                    fTempValue += isDamage ? item.Value.mAllSkillDamage : item.Value.mAllSkillCure; 
                }
                else if (item.Key == EUNIT_SKILL_INDEX.EUNIT_SKILL_DEADSKILL) // 出现死技能
                {
                    // Only the exact value 9 routes the dead-skill slot to the passive bucket.
                    if (null != mWuJiangCfg && mWuJiangCfg.mDeadSkillUnlockBySkill == 9) // 武将的死技能为开战无双(Dead开头), 则统计到被动技能的伤害数值中.
                    {
                        fTempValue += isDamage ? item.Value.mAllSkillDamage : item.Value.mAllSkillCure;
                    }
                }
            }
            return fTempValue;
        }

        public int GetAllSkillDamage()
        {
            // Monsters report UnitAttackDamage directly, with no comparison.
            if (Type == UnitType.UT_Monster)
            {
                return UnitAttackDamage;
            }
            // The summed type damage is used when it stays within 1000 of UnitAttackDamage. For
            // example, 5000 against 4500.7 differs by 499.3 and returns 4500 after truncation,
            // while 5000 against 3000 differs by 2000 and returns 5000.
            if (Mathf.Abs(UnitAttackDamage - (mAllPhyDamage + mAllMagDamage + mAllRealDamage)) <= 1000.0f)
            { 
                return (int)(mAllPhyDamage + mAllMagDamage + mAllRealDamage); 
            }
            return UnitAttackDamage;
        }
    }
}
