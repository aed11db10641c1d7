/*
 * Lets the buff owner block incoming hits from physical, magic or POJI skills. OnPreEvent rolls
 * once against mGeDangRatio. For a WuJiang attacker with attack type 1, or a Monster with attack
 * power above 0, it shows floating text on the owner and returns false; every other case returns
 * true.
 */
using NetProto;
using System;
using UnityEngine;

namespace PridaTec
{
    class EquipGeDangBuffElement : BuffElement
    {
        private float mGeDangRatio;
        /// <summary>
        /// The ratio is also passed to the base as its value. A ratio above 1 only logs an error
        /// and is kept, which makes every roll succeed.
        /// </summary>
        public EquipGeDangBuffElement(Buff parent, Buff_Enum buffType, float GeDangRatio) : base(parent, buffType, GeDangRatio)
        {
            mGeDangRatio =GeDangRatio;
            if(mGeDangRatio > 1)
            {
                Debug.LogError("Why EquipGeDangBuffElement Ratio higher than 1!");
            }
        }
        public override BuffElement Clone()
        {
            return new EquipGeDangBuffElement(null, mBuffType, mGeDangRatio);
        }

        public override void SetLevel(int level)
        {
            // The level is stored as given.
            mLevel = level;
        }

        public override void SetParams(params string[] paramValues)
        {
            // Read as a plain float with no ten-thousandths scaling, so 0.2 means a 20 percent
            // chance.
            mGeDangRatio = Convert.ToSingle(paramValues[0]);
        }

        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            // Reports 0 for every level and index.
            return 0;
        }

        public override bool OnPreEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_SkillCollisionTarget)
            {
                Skill skill = (Skill)evt.GetParam("Skill");
                Skill.SkillCollisionTargetType useType = skill.skillCollisionTargetType;
                Unit srcUnit = skill.User;
                Unit targetUnit = (Unit)evt.GetParam("unit");
                uint skillId = skill.effect.mSkillId;
                SkillPropertyCfg propertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillId);
                if (propertyCfg != null)
                {
                    switch (propertyCfg.fSkillType_1)
                    {
                        case SKILL_TYPE.PHY_SKILL:
                        case SKILL_TYPE.MAG_SKILL:
                        case SKILL_TYPE.POJI_SKILL:
                            {
                                // The roll happens only when both units exist, and only once per
                                // event; Random.Range(0, 1f) can return both 0 and 1.
                                if (targetUnit != null && srcUnit != null && (UnityEngine.Random.Range(0,1.0f) <= mGeDangRatio))
                                {
                                    // Other unit types are never blocked, even when the roll
                                    // succeeds.
                                    switch(srcUnit.GetType())
                                    {
                                        case UnitType.UT_WuJiang:
                                            {
                                                WuJiang tempWuJiang = srcUnit as WuJiang;
                                                // A WuJiang attack is blocked only when GetAtkType
                                                // returns 1; other attack types get through.
                                                if (tempWuJiang != null && tempWuJiang.GetAtkType() == 1)
                                                {
                                                    mParent.mUnit.CreateWaveHp(StrTable.getStr(100019), WAVEHPTYPE.LvSe, "", false, false, false,true, false, false, 0.5f);
                                                    // Apart from the floating text, the false result is
                                                    // the only sign of the block.
                                                    return false;
                                                }
                                            }
                                            break;
                                        case UnitType.UT_Monster:
                                            {
                                                Monster tempMonster = srcUnit as Monster;
                                                // A Monster attack is blocked only when its attack
                                                // power is above 0.
                                                if (tempMonster != null && tempMonster.GetAttackPower() > 0)
                                                {
                                                    mParent.mUnit.CreateWaveHp(StrTable.getStr(100019), WAVEHPTYPE.LvSe, "", false, false, false,true, false, false, 0.5f);
                                                    return false;
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            return true;
        }
    }
}
