/*
 * Computes a KengWei unit's combat attributes from its KengWeiInfo and several singleton table
 * managers, and stores them in a KengWeiAttri. IniAttribute builds Attribute from the info's
 * config and then calls UpdateAttribute, which fills 36 fields of Attribute.mFightAttr through the
 * static Calculate methods. Attack, magic, defense, magic defense and HP combine a config base
 * with per-level growth, JinJie table rows, unlock table rows, equipment values and suit bonuses.
 * The other stats combine only the config value and the suit bonus. Passing IsConst true to any
 * Calculate method returns just the rune bonus from FuWenAtt, which reads global PlayState data.
 */
using System;
using UnityEngine;
using NetProto;
namespace PridaTec
{
    /// <summary>
    /// Holds one unit's ID, its KengWeiInfo and the computed KengWeiAttri. The Calculate helpers
    /// are static and take a KengWeiInfo argument, so they can run without an instance;
    /// UpdateAttribute calls them with this unit's own info.
    /// </summary>
    public class KengWei
    {
        //武将ID
        private int mWuJiangID;
        //武将成长属性
        public KengWeiInfo mKengWeiInfo;
        //当前属性
        public KengWeiAttri Attribute;
        /// <summary>
        /// Optional owner. When set, UpdateAttribute takes the JinJie level from the owner's
        /// KengWeiData entry for this unit's mJob instead of from this unit's own info, so the
        /// owner must hold an entry for that job.
        /// </summary>
        public MatchPlayer mParent;
        /// <summary>
        /// Leaves mKengWeiInfo and Attribute null. mKengWeiInfo must be assigned before
        /// IniAttribute, which dereferences its mCfg.
        /// </summary>
        public KengWei()
        {
            mParent = null;
        }
        /// <summary>
        /// Sets only the owner. mKengWeiInfo still has to be assigned before IniAttribute or
        /// UpdateAttribute can do any work.
        /// </summary>
        public KengWei(MatchPlayer parent)
        {
            mParent = parent;
        }
        public KengWei(NetProto.eFormationJob job, int level)
        {
            // Builds the info from job and level with no owner, so UpdateAttribute uses this
            // info's own mJinJieLevel. Attribute stays null until IniAttribute runs.
            mKengWeiInfo = new KengWeiInfo(job, level);
            mParent = null;
        }
        /// <summary>武将ID</summary>
        public int WuJiangID
        {
            get
            {
                return mWuJiangID;
            }
            set
            {
                mWuJiangID = value;
            }
        }
        /// <summary>武将战斗属性</summary>
        public KengWeiInfo KengWeiInfo
        {
            get
            {
                // Returns the same object as the public mKengWeiInfo field, so changes made
                // through either path are shared.
                return mKengWeiInfo;
            }
        }
        public void IniAttribute()
        {
            // This must run before UpdateAttribute can have any effect, because UpdateAttribute
            // returns early while Attribute is null. Each call creates a new attribute object in
            // place of the previous one.
            Attribute = new KengWeiAttri(mKengWeiInfo.mCfg);
            UpdateAttribute();
        }
        /// <summary>符文加成</summary>
        public static float FuWenAtt(KengWeiInfo nKengWeiInfo, E_FIGHT_ATTR fight)
        {
            // Sums rune bonuses for one attribute id. The unit's mFuwen list for the current
            // ZhenRong holds one attribute id per rune position. Each position whose id equals
            // fight adds the table value for the level of the main player's rune stored under that
            // position's key. Example: for the list [E_FA_HP, E_FA_ATK_POWER, E_FA_ATK_POWER] and
            // fight E_FA_ATK_POWER, positions 1 and 2 match, so keys 2 and 3 are looked up and
            // each rune found adds its GetAttriValue result.
            float r = 0f;
            // Returns 0 without any lookups when the main player's FuWenPowStartTime equals the
            // empty string.
            if (PlayState.mainPlayer.Attribute.FuWenPowStartTime == "")
            {
                return r;
            }
            // A unit with no list for PlayState.CurZhenRong gets 0. The result depends on global
            // state, so the same info can give different values after the current ZhenRong
            // changes.
            if (nKengWeiInfo.mFuwen.ContainsKey(PlayState.CurZhenRong))
            {
                for (int i = 0; i < nKengWeiInfo.mFuwen[PlayState.CurZhenRong].Count; i++)
                {
                    if (nKengWeiInfo.mFuwen[PlayState.CurZhenRong][i] == (int)fight)
                    {
                        // List positions start at 0 and FuWenData keys start at 1. A position with
                        // no rune under its key adds nothing.
                        if (PlayState.mainPlayer.mCompleteMember.FuWenData.ContainsKey(i + 1))
                        {
                            FuWen fuwen = PlayState.mainPlayer.mCompleteMember.FuWenData[i + 1];
                            // The id passed here equals (int)fight because of the check above, and
                            // it is paired with the level of that position's rune.
                            r = r + FuwenLevelAttriMgr.GetSingleton().GetAttriValue(fuwen.level, nKengWeiInfo.mFuwen[PlayState.CurZhenRong][i]);
                        }
                    }
                }
            }
            return r;
        }
        /// <summary>更新属性</summary>
        public void UpdateAttribute()
        {
            // Before IniAttribute runs, Attribute is null and this method does nothing.
            // UpdateAttribute alone therefore never creates the attribute object.
            if (Attribute == null)
            {
                return;
            }
            // Level fed to the five level-dependent stats. The initial 1 is always overwritten by
            // one of the two branches below.
            int playerLevel = 1;
            if (mParent != null)
            {
                // Reads the owner's entry for this job, which may be a different KengWei object
                // from this one. Its JinJie level takes precedence over this info's mJinJieLevel.
                playerLevel = mParent.KengWeiData[mKengWeiInfo.mJob].mKengWeiInfo.mJinJieLevel;
            }
            else
            {
                playerLevel = mKengWeiInfo.mJinJieLevel;
            }
            // Only the first five stats depend on the JinJie level. Every call here uses the
            // default IsConst false, so rune bonuses from FuWenAtt are not part of the stored
            // values; the rune part comes only from calling the same method with IsConst true.
            Attribute.mFightAttr.AttackPower = CalculateAttackPower(mKengWeiInfo, playerLevel);
            Attribute.mFightAttr.MagicPower = CalculateMagicPower(mKengWeiInfo, playerLevel);
            Attribute.mFightAttr.Defense = CalculateDefense(mKengWeiInfo, playerLevel);
            Attribute.mFightAttr.MagicDefense = CalculateMagicDefense(mKengWeiInfo, playerLevel);
            Attribute.mFightAttr.HP = CalculateHP(mKengWeiInfo, playerLevel);
            // From here on, each stored value is the config value plus the suit bonus, with no
            // level, table or equipment part.
            Attribute.mFightAttr.MagicPenetrate = CalculateMagicPenetrate(mKengWeiInfo);
            Attribute.mFightAttr.DefensePenetrate = CalculateDefensePenetrate(mKengWeiInfo);
            Attribute.mFightAttr.CDDec = CalculateCDDec(mKengWeiInfo);
            Attribute.mFightAttr.AttackInc = CalculateAttackInc(mKengWeiInfo);
            Attribute.mFightAttr.CritRatio = CalculateCritRatio(mKengWeiInfo);
            Attribute.mFightAttr.DeCritRatio = CalculateDeCritRatio(mKengWeiInfo);
            Attribute.mFightAttr.CritDamage = CalculateCritDamage(mKengWeiInfo);
            Attribute.mFightAttr.CritCure = CalculateCritCure(mKengWeiInfo);
            Attribute.mFightAttr.DodgeRatio = CalculateDodgeRatio(mKengWeiInfo);
            Attribute.mFightAttr.HitRatio = CalculateHitRatio(mKengWeiInfo);
            Attribute.mFightAttr.ParryRatio = CalculateParryRatio(mKengWeiInfo);
            Attribute.mFightAttr.ParryValue = CalculateParryValue(mKengWeiInfo);
            Attribute.mFightAttr.HPRestoreRatio = CalculateHPRestoreRatio(mKengWeiInfo);
            Attribute.mFightAttr.DefensePenetrateIncRatio = CalculateDefensePenetrateIncRatio(mKengWeiInfo);
            Attribute.mFightAttr.MagicPenetrateIncRatio = CalculateMagicPenetrateIncRatio(mKengWeiInfo);
            Attribute.mFightAttr.HPRestoreValue = CalculateHPRestoreValue(mKengWeiInfo);
            Attribute.mFightAttr.MoveSpeed = CalculateMoveSpeed(mKengWeiInfo);
            Attribute.mFightAttr.MoveSpeedIncRatio = CalculateMoveSpeedIncRatio(mKengWeiInfo);
            Attribute.mFightAttr.AttackIncRatio = CalculateAttackIncRatio(mKengWeiInfo);
            Attribute.mFightAttr.MagicIncRatio = CalculateMagicIncRatio(mKengWeiInfo);
            Attribute.mFightAttr.DefenseIncRatio = CalculateDefenseIncRatio(mKengWeiInfo);
            Attribute.mFightAttr.MagicDefIncRatio = CalculateMagicDefIncRatio(mKengWeiInfo);
            Attribute.mFightAttr.HPIncRatio = CalculateHPIncRatio(mKengWeiInfo);
            Attribute.mFightAttr.CritDamageDecRatio = CalculateCritDamageDecRatio(mKengWeiInfo);
            Attribute.mFightAttr.PhyDamageIncRatio = CalculatePhyDamageIncRatio(mKengWeiInfo);
            Attribute.mFightAttr.PhyDamageDecRatio = CalculatePhyDamageDecRatio(mKengWeiInfo);
            Attribute.mFightAttr.MagicDamageIncRatio = CalculateMagicDamageIncRatio(mKengWeiInfo);
            Attribute.mFightAttr.MagicDamageDecRatio = CalculateMagicDamageDecRatio(mKengWeiInfo);
            Attribute.mFightAttr.CureIncRatio = CalculateCureIncRatio(mKengWeiInfo);
            Attribute.mFightAttr.BeCureIncRatio = CalculateBeCureIncRatio(mKengWeiInfo);
            Attribute.mFightAttr.HPAbsorb = CalculateHPAbsorb(mKengWeiInfo);
        }
        /// <summary>计算物理攻击力</summary>
        public static float CalculateAttackPower(KengWeiInfo kengwei,int playerLevel,bool IsConst=false)
        {
            // IsConst false returns the full non-rune total. IsConst true returns only the rune
            // bonus, with no base value. The two calls therefore give separate parts of the stat.
            if(IsConst==false)
            {
                float jinjieTotalValue = 0f;
                // Adds the JinJie table's attack for every level from 2 up to playerLevel. Level 1
                // contributes nothing, and a playerLevel of 1 or less skips this loop.
                for (int i = 2; i <= playerLevel; i++)
                {
                    jinjieTotalValue = jinjieTotalValue + KengWeiJinJieMrg.GetSingleton().GetKengWeiJinJieInfo(i).jieAttack;
                }
                // Collects unlock table values from two sources: every entry of the earlier
                // levels, and the flagged entries of the current level.
                float yjfyTotalValue = 0f;
                //上个key（j）的所有开放之阵总属性
                for (int j = 1; j < playerLevel; j++)
                {
                    // For each level below playerLevel, every unlock entry from position 1 up to
                    // that level's list count is counted, whatever mFYUnlockPos holds.
                    for (int i = 1; i <= KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockListInfo((uint)j).Count; i++)
                    {
                        yjfyTotalValue = yjfyTotalValue + KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo(j, i).attack;
                    }
                }
                // At the current level, only positions whose mFYUnlockPos flag is true count; flag
                // index i-1 matches unlock position i.
                for (int i = 1; i <= kengwei.mFYUnlockPos.Length; i++)
                {
                    if (kengwei.mFYUnlockPos[i - 1])
                    {
                        // Positions with a set flag but no table entry at this level are skipped
                        // by this null check.
                        if( KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo(playerLevel,i)!=null)
                        {
                            yjfyTotalValue = yjfyTotalValue + KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo(playerLevel, i).attack;
                        }
                    }
                }
                float zbTotalValue = 0f;
                // A null or empty Equipments array adds 0. Otherwise the Attack of every slot is
                // summed.
                if (kengwei.Equipments!=null&&kengwei.Equipments.Length > 0)
                {
                    for (int i = 0; i < kengwei.Equipments.Length; i++)
                    {
                        zbTotalValue = zbTotalValue + kengwei.Equipments[i].Attack;
                    }
                }
                 //套装属性
                 float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_ATK_POWER);
                 // Example: mAttackPower 100, growth 10 and mLevel 5 give a base of 100 + 4 * 10 =
                 // 140. With playerLevel 3, the total then adds JinJie rows 2 and 3, all unlock
                 // entries of levels 1 and 2, the flagged level-3 entries, the equipment sum and
                 // the suit bonus. At mLevel 1 the growth term is 0.
                 return kengwei.mCfg.mAttackPower + (float)(kengwei.mLevel - 1) * kengwei.mCfg.mAttackPowerGrowUp
              + jinjieTotalValue + yjfyTotalValue + zbTotalValue + SuitV;

            }
            else
            {
                // Rune-only path: the JinJie, unlock, equipment and suit sums above are not
                // computed.
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_ATK_POWER);
            }
        }
        /// <summary>计算魔法攻击力</summary>
        public static float CalculateMagicPower(KengWeiInfo kengwei, int playerLevel, bool IsConst = false)
        {
            // Same steps as CalculateAttackPower. This version reads jieSpell, the unlock entries'
            // spell, equipment Spell, and uses mMagicPower with its growth as the base.
            if (IsConst == false)
            {
                float jinjieTotalValue = 0f;
                for (int i = 2; i <= playerLevel; i++)
                {
                    jinjieTotalValue = jinjieTotalValue + KengWeiJinJieMrg.GetSingleton().GetKengWeiJinJieInfo(i).jieSpell;
                }
                float yjfyTotalValue = 0f;
                //上个key（j）的所有开放之阵总属性
                for (int j = 1; j < playerLevel; j++)
                {
                    for (int i = 1; i <= KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockListInfo((uint)j).Count; i++)
                    {
                        yjfyTotalValue = yjfyTotalValue + KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo(j, i).spell;
                    }
                }
                for (int i = 1; i <= kengwei.mFYUnlockPos.Length; i++)
                {
                    if (kengwei.mFYUnlockPos[i - 1])
                    {
                        if (KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo(playerLevel, i) != null)
                        {
                            yjfyTotalValue = yjfyTotalValue + KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo(playerLevel, i).spell;
                        }
                    }
                }
                float zbTotalValue = 0f;
                if (kengwei.Equipments!=null&&kengwei.Equipments.Length > 0)
                {
                    for (int i = 0; i < kengwei.Equipments.Length; i++)
                    {
                        zbTotalValue = zbTotalValue + kengwei.Equipments[i].Spell;
                    }
                }
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_POWER);

                // An mLevel of 0 makes the growth factor -1, which takes one growth step off the
                // base.
                return kengwei.mCfg.mMagicPower + (float)(kengwei.mLevel - 1) * kengwei.mCfg.mMagicPowerGrowUp
                  + jinjieTotalValue + yjfyTotalValue + zbTotalValue + SuitV;
            }
            else
            {
                // Returns the rune bonus for E_FA_MAGIC_POWER. UpdateAttribute never takes this
                // path.
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_POWER);
            }
        }
        /// <summary>计算物理防御力</summary>
        public static float CalculateDefense(KengWeiInfo kengwei, int playerLevel, bool IsConst = false)
        {
            // Mirrors CalculateAttackPower, using jieArmor, the unlock entries' armor, equipment
            // Armor, and mDefense with its growth.
            if (IsConst == false)
            {
                float jinjieTotalValue = 0f;
                for (int i = 2; i <= playerLevel; i++)
                {
                    jinjieTotalValue = jinjieTotalValue + KengWeiJinJieMrg.GetSingleton().GetKengWeiJinJieInfo(i).jieArmor;
                }
                float yjfyTotalValue = 0f;
                //上个key（j）的所有开放之阵总属性
                for (int j = 1; j < playerLevel; j++)
                {
                    for (int i = 1; i <= KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockListInfo((uint)j).Count; i++)
                    {
                        yjfyTotalValue = yjfyTotalValue + KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo(j, i).armor;
                    }
                }
                for (int i = 1; i <= kengwei.mFYUnlockPos.Length; i++)
                {
                    if (kengwei.mFYUnlockPos[i - 1])
                    {
                        if (KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo(playerLevel, i) != null)
                        {
                            yjfyTotalValue = yjfyTotalValue + KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo(playerLevel, i).armor;
                        }
                    }
                }
                float zbTotalValue = 0f;
                if (kengwei.Equipments!=null&&kengwei.Equipments.Length > 0)
                {
                    for (int i = 0; i < kengwei.Equipments.Length; i++)
                    {
                        zbTotalValue = zbTotalValue + kengwei.Equipments[i].Armor;
                    }
                }
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_DEFENSE);
                // Example with playerLevel 1: no JinJie rows and no earlier-level unlock rows are
                // added. Only level-1 unlock positions flagged in mFYUnlockPos count, on top of
                // base, equipment and suit.
                return kengwei.mCfg.mDefense + (float)(kengwei.mLevel - 1) * kengwei.mCfg.mDefenseGrowUp
              + jinjieTotalValue + yjfyTotalValue + zbTotalValue + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_DEFENSE);
            }
        }
        /// <summary>计算魔法防御力</summary>
        public static float CalculateMagicDefense(KengWeiInfo kengwei, int playerLevel, bool IsConst = false)
        {
            // Mirrors CalculateAttackPower, using jieSpellRes, the unlock entries' spellRes,
            // equipment SpellRes, and mMagicDefense with its growth.
            if (IsConst == false)
            {
                float jinjieTotalValue = 0f;
                for (int i = 2; i <= playerLevel; i++)
                {
                    jinjieTotalValue = jinjieTotalValue + KengWeiJinJieMrg.GetSingleton().GetKengWeiJinJieInfo(i).jieSpellRes;
                }
                float yjfyTotalValue = 0f;
                //上个key（j）的所有开放之阵总属性
                for (int j = 1; j < playerLevel; j++)
                {
                    for (int i = 1; i <= KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockListInfo((uint)j).Count; i++)
                    {
                        yjfyTotalValue = yjfyTotalValue + KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo(j, i).spellRes;
                    }
                }
                for (int i = 1; i <= kengwei.mFYUnlockPos.Length; i++)
                {
                    if (kengwei.mFYUnlockPos[i - 1])
                    {
                        if (KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo(playerLevel, i) != null)
                        {
                            yjfyTotalValue = yjfyTotalValue + KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo(playerLevel, i).spellRes;
                        }
                    }
                }
                float zbTotalValue = 0f;
                if (kengwei.Equipments!=null&&kengwei.Equipments.Length > 0)
                {
                    for (int i = 0; i < kengwei.Equipments.Length; i++)
                    {
                        zbTotalValue = zbTotalValue + kengwei.Equipments[i].SpellRes;
                    }
                }
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_DEFENSE);

                return kengwei.mCfg.mMagicDefense + (float)(kengwei.mLevel - 1) * kengwei.mCfg.mMagicDefenseGrowUp
              + jinjieTotalValue + yjfyTotalValue + zbTotalValue + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_DEFENSE);
            }
        }
        /// <summary>计算生命</summary>
        public static float CalculateHP(KengWeiInfo kengwei, int playerLevel, bool IsConst = false)
        {
            // Mirrors CalculateAttackPower, using jieHp, the unlock entries' hp and equipment Hp,
            // on a base of mHP plus mHPGrowUp for each level above 1.
            if (IsConst == false)
            {
                float jinjieTotalValue = 0f;
                for (int i = 2; i <= playerLevel; i++)
                {
                    jinjieTotalValue = jinjieTotalValue + KengWeiJinJieMrg.GetSingleton().GetKengWeiJinJieInfo(i).jieHp;
                }
                float yjfyTotalValue = 0f;
                //上个key（j）的所有开放之阵总属性
                for (int j = 1; j < playerLevel; j++)
                {
                    for (int i = 1; i <= KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockListInfo((uint)j).Count; i++)
                    {
                        yjfyTotalValue = yjfyTotalValue + KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo(j, i).hp;
                    }
                }
                for (int i = 1; i <= kengwei.mFYUnlockPos.Length; i++)
                {
                    if (kengwei.mFYUnlockPos[i - 1])
                    {
                        if (KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo(playerLevel, i) != null)
                        {
                            yjfyTotalValue = yjfyTotalValue + KengWeiUnlockMrg.GetSingleton().GetKengWeiUnlockDictInfo(playerLevel, i).hp;
                        }
                    }
                }
                float zbTotalValue = 0f;
                if (kengwei.Equipments!=null&&kengwei.Equipments.Length > 0)
                {
                    for (int i = 0; i < kengwei.Equipments.Length; i++)
                    {
                        zbTotalValue = zbTotalValue + kengwei.Equipments[i].Hp;
                    }
                }
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_HP);

                return kengwei.mCfg.mHP + (float)(kengwei.mLevel - 1) * kengwei.mCfg.mHPGrowUp
                    + jinjieTotalValue + yjfyTotalValue + zbTotalValue + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_HP);
            }
        }
        /// <summary>计算生命回复比例</summary>
        public static float CalculateHPRestoreRatio(KengWeiInfo kengwei,bool IsConst=false)
        {
            // Config-plus-suit stat: it takes no playerLevel, so the JinJie table, the unlock
            // table and equipment do not affect it. When no suit tier lists this id, the result is
            // just mHPRestoreRatio.
            if(IsConst==false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_HP_RESTORE_RATIO);
                return kengwei.mCfg.mHPRestoreRatio+SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_HP_RESTORE_RATIO);
            }
        }
        /// <summary>计算暴击概率</summary>
        public static float CalculateCritRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            // Example: mCritRatio 0.05 plus a two-piece suit tier that lists this id with value
            // 0.03 gives 0.08. With six pieces of that suit, its four-piece and six-piece tiers
            // add too if they list the id.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_CRIT_RATIO);
                return kengwei.mCfg.mCritRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_CRIT_RATIO);
            }
        }
        /// <summary>计算暴击伤害</summary>
        public static float CalculateCritDamage(KengWeiInfo kengwei, bool IsConst = false)
        {
            // The suit bonus is added directly to mCritDamage, with no scaling.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_CRIT_DAMAGE);
                return kengwei.mCfg.mCritDamage + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_CRIT_DAMAGE);
            }
        }
        /// <summary>计算暴击治愈</summary>
        public static float CalculateCritCure(KengWeiInfo kengwei, bool IsConst = false)
        {
            // Same config-plus-suit sum as the other ratio stats, keyed by E_FA_CRIT_CURE.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_CRIT_CURE);
                return kengwei.mCfg.mCritCure + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_CRIT_CURE);
            }
        }
        /// <summary>计算闪避概率</summary>
        public static float CalculateDodgeRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            // The sum is returned unclamped, so config and suit values together set the final
            // number.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_DODGE_RATIO);
                return kengwei.mCfg.mDodgeRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_DODGE_RATIO);
            }
        }
        /// <summary>计算物理穿透</summary>
        public static float CalculateDefensePenetrate(KengWeiInfo kengwei, bool IsConst = false)
        {
            // This flat value and the ratio from CalculateDefensePenetrateIncRatio are computed
            // separately, and this method never reads the ratio.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_DEFENSE_PENETRATE);
                return kengwei.mCfg.mDefensePenetrate + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_DEFENSE_PENETRATE);
            }
        }
        /// <summary>计算物理穿透增加比例</summary>
        public static float CalculateDefensePenetrateIncRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_DEFENSE_PENETRATE_INC_RATIO);
                return kengwei.mCfg.mDefensePenetrateIncRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_DEFENSE_PENETRATE_INC_RATIO);
            }
        }
        /// <summary>计算魔法穿透</summary>
        public static float CalculateMagicPenetrate(KengWeiInfo kengwei, bool IsConst = false)
        {
            // The magic counterpart of CalculateDefensePenetrate, keyed by E_FA_MAGIC_PENETRATE
            // for both the suit and rune paths.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_PENETRATE);
                return kengwei.mCfg.mMagicPenetrate + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_PENETRATE);
            }
        }
        /// <summary>计算魔法穿透增加比例</summary>
        public static float CalculateMagicPenetrateIncRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_PENETRATE_INC_RATIO);
                return kengwei.mCfg.mMagicPenetrateIncRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_PENETRATE_INC_RATIO);
            }
        }
        /// <summary>计算生命回复值</summary>
        public static float CalculateHPRestoreValue(KengWeiInfo kengwei, bool IsConst = false)
        {
            // This flat restore value is computed separately from CalculateHPRestoreRatio; each
            // reads its own config field and suit id.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_HP_RESTORE_VALUE);
                return kengwei.mCfg.mHPRestoreValue + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_HP_RESTORE_VALUE);
            }
        }
        /// <summary>计算移动速度</summary>
        public static float CalculateMoveSpeed(KengWeiInfo kengwei, bool IsConst = false)
        {
            // The suit bonus is added to mMoveSpeed as a flat amount. The separate ratio comes
            // from CalculateMoveSpeedIncRatio.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MOVE_SPEED);
                return kengwei.mCfg.mMoveSpeed + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MOVE_SPEED);
            }
        }
        /// <summary>
        /// Uses the E_FA_MOVE_SPEED_INC_RATIO id for both its set bonus and its rune bonus.
        /// </summary>
        public static float CalculateMoveSpeedIncRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MOVE_SPEED_INC_RATIO);
                return kengwei.mCfg.mMoveSpeedIncRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MOVE_SPEED_INC_RATIO);
            }
        }
        /// <summary>计算物攻增加百分比</summary>
        public static float CalculateAttackIncRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            // The config ratio plus the suit value for E_FA_ATTACK_INC_RATIO. It is stored on its
            // own and is not applied to AttackPower by this code.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_ATTACK_INC_RATIO);
                return kengwei.mCfg.mAttackIncRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_ATTACK_INC_RATIO);
            }
        }
        /// <summary>计算魔攻增加百分比</summary>
        public static float CalculateMagicIncRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_INC_RATIO);
                return kengwei.mCfg.mMagicIncRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_INC_RATIO);
            }
        }
        /// <summary>计算物抗增加百分比</summary>
        public static float CalculateDefenseIncRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_DEFENSE_INC_RATIO);
                return kengwei.mCfg.mDefenseIncRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_DEFENSE_INC_RATIO);
            }
        }
        /// <summary>计算魔抗增加百分比</summary>
        public static float CalculateMagicDefIncRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_DEF_INC_RATIO);
                return kengwei.mCfg.mMagicDefIncRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_DEF_INC_RATIO);
            }
        }
        /// <summary>计算血量增加百分比</summary>
        public static float CalculateHPIncRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_HP_INC_RATIO);
                return kengwei.mCfg.mHPIncRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_HP_INC_RATIO);
            }
        }
        /// <summary>计算物攻魔攻增加固定值</summary>
        public static float CalculateAttackInc(KengWeiInfo kengwei, bool IsConst = false)
        {
            // A fixed value kept apart from the level-based total in CalculateAttackPower.
            // UpdateAttribute stores it in AttackInc.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_ATTACK_INC);
                return kengwei.mCfg.mAttackInc + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_ATTACK_INC);
            }
        }
        /// <summary>技能CD减少</summary>
        public static float CalculateCDDec(KengWeiInfo kengwei, bool IsConst = false)
        {
            // Config plus suit value for E_FA_CD_DEC. Like every stat here, a rune bonus is only
            // obtained through the IsConst true path.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_CD_DEC);
                return kengwei.mCfg.mCDDec + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_CD_DEC);
            }
        }
        /// <summary>免疫暴击概率</summary>
        public static float CalculateDeCritRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            // Keyed by E_FA_DE_CRIT_RATIO for both the suit bonus and the rune bonus.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_DE_CRIT_RATIO);
                return kengwei.mCfg.mDeCritRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_DE_CRIT_RATIO);
            }
        }
        /// <summary>免疫暴击伤害</summary>
        public static float CalculateCritDamageDecRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            // UpdateAttribute stores this in CritDamageDecRatio, next to the plain CritDamage from
            // CalculateCritDamage.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_CRIT_DAMAGE_DEC_RATIO);
                return kengwei.mCfg.mCritDamageDecRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_CRIT_DAMAGE_DEC_RATIO);
            }
        }
        /// <summary>物理伤害增加比例</summary>
        public static float CalculatePhyDamageIncRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            // The physical increase and decrease ratios use separate config fields and separate
            // suit ids, so neither offsets the other here.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_PHY_DAMAGE_INC_RATIO);
                return kengwei.mCfg.mPhyDamageIncRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_PHY_DAMAGE_INC_RATIO);
            }
        }
        /// <summary>物理伤害免疫比例</summary>
        public static float CalculatePhyDamageDecRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_PHY_DAMAGE_DEC_RATIO);
                return kengwei.mCfg.mPhyDamageDecRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_PHY_DAMAGE_DEC_RATIO);
            }
        }
        /// <summary>魔法伤害增加比例</summary>
        public static float CalculateMagicDamageIncRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_DAMAGE_INC_RATIO);
                return kengwei.mCfg.mMagicDamageIncRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_DAMAGE_INC_RATIO);
            }
        }
        /// <summary>魔法伤害免疫比例</summary>
        public static float CalculateMagicDamageDecRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_DAMAGE_DEC_RATIO);
                return kengwei.mCfg.mMagicDamageDecRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_MAGIC_DAMAGE_DEC_RATIO);
            }
        }
        /// <summary>增加治疗效果</summary>
        public static float CalculateCureIncRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            // Config plus suit value for E_FA_CURE_INC_RATIO. It is separate from
            // CalculateBeCureIncRatio, which uses a different id.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_CURE_INC_RATIO);
                return kengwei.mCfg.mCureIncRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_CURE_INC_RATIO);
            }
        }
        /// <summary>增加受到治疗的效果</summary>
        public static float CalculateBeCureIncRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_BE_CURE_INC_RATIO);
                return kengwei.mCfg.mBeCureIncRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_BE_CURE_INC_RATIO);
            }
        }
        /// <summary>格档概率</summary>
        public static float CalculateParryRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            // Parry chance and parry amount (CalculateParryValue) are computed independently from
            // their own config fields.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_PARRY_RATIO);
                return kengwei.mCfg.mParryRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_PARRY_RATIO);
            }
        }
        /// <summary>格档抵消</summary>
        public static float CalculateParryValue(KengWeiInfo kengwei, bool IsConst = false)
        {
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_PARRY_VALUE);
                return kengwei.mCfg.mParryValue + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_PARRY_VALUE);
            }
        }
        /// <summary>命中概率</summary>
        public static float CalculateHitRatio(KengWeiInfo kengwei, bool IsConst = false)
        {
            // Keyed by E_FA_HIT_RATIO. With no suit bonus, the stored HitRatio equals the config
            // value.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_HIT_RATIO);
                return kengwei.mCfg.mHitRatio + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_HIT_RATIO);
            }
        }
        /// <summary>HP吸收</summary>
        public static float CalculateHPAbsorb(KengWeiInfo kengwei, bool IsConst = false)
        {
            // The last of the config-plus-suit stats that UpdateAttribute fills.
            if (IsConst == false)
            {
                //套装属性
                float SuitV = SuitValue(kengwei, NetProto.E_FIGHT_ATTR.E_FA_HP_ABSORB);
                return kengwei.mCfg.mHPAbsorb + SuitV;
            }
            else
            {
                return FuWenAtt(kengwei, NetProto.E_FIGHT_ATTR.E_FA_HP_ABSORB);
            }
        }
        /// <summary>套装属性</summary>
        private static float SuitValue(KengWeiInfo kengwei, NetProto.E_FIGHT_ATTR fight)
        {
            // Suit[i] is compared against thresholds 2, 4 and 6, and the tiers are cumulative: a
            // value of 4 earns the two- and four-tier values, and 6 or more earns all three.
            // Example: Suit[3] = 4, with suit 3 listing this id as "50" in twoAttri and "120" in
            // fourAttri, returns 170.
            float two = 0;
            float four = 0;
            float six = 0;
            // Index 0 is never read. The same index i is passed to GetEquipmentSuitInfo as the
            // suit key.
            for (int i = 1; i < kengwei.Suit.Length;i++ )
            {
                if (kengwei.Suit[i] >= 2)
                {
                    for (int n = 0; n < EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(i).twoAttri.Count; n++)
                    {
                        // Each tier entry is a pair of strings: attribute id, then value.
                        // int.Parse and float.Parse throw a FormatException on text that is not a
                        // number.
                        if(int.Parse(EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(i).twoAttri[n][0])==(int)fight)
                        {
                            // The value is assigned, not added. Within a tier the last matching
                            // entry is kept, and a later suit index with a match replaces the
                            // value from an earlier one, so each tier contributes at most one
                            // value.
                            two = float.Parse(EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(i).twoAttri[n][1]);
                        }
                    }
                }
                if (kengwei.Suit[i] >= 4)
                {
                    for (int n = 0; n < EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(i).fourAttri.Count; n++)
                    {
                        if (int.Parse(EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(i).fourAttri[n][0]) == (int)fight)
                        {
                            four = float.Parse(EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(i).fourAttri[n][1]);
                        }
                    }
                }
                if (kengwei.Suit[i] >= 6)
                {
                    for (int n = 0; n < EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(i).sixAttri.Count; n++)
                    {
                        if (int.Parse(EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(i).sixAttri[n][0]) == (int)fight)
                        {
                            six = float.Parse(EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(i).sixAttri[n][1]);
                        }
                    }
                }
            }
            // Returns 0 when no suit reaches two pieces or no reached tier lists this id.
            return two + four + six;
        }
    }
}
