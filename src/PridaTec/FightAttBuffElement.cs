/*
 * Adds a flat bonus to one fight attribute of the holder unit while the buff lasts. It also
 * provides SetValueByType, the shared helper that the other elements use to put one value into the
 * matching FightAttr field. Enter computes base value × parent stacks × the parent's
 * CalculateHPAddRatio, writes it into a zeroed FightAttr, and registers that bundle keyed by this
 * element. Exit removes the bundle by the same key, so each element has at most one bundle in the
 * unit's attributes.
 */
using NetProto;

namespace PridaTec
{
    internal class FightAttBuffElement : BuffElement
    {
        /// <summary>
        /// mFirghtType picks the attribute slot. mFirghtVal holds the amount worked out at the last
        /// Enter.
        /// </summary>
        private E_FIGHT_ATTR mFirghtType;
        private float mFirghtVal;

        public FightAttBuffElement(Buff parent, Buff_Enum buffType, E_FIGHT_ATTR type, float val)
            : base(parent, buffType, 0)
        {
            mFirghtType = type;
            // The value is kept in the inherited mBaseValue, while the base constructor gets 0.
            // Clone passes mBaseValue back, so a copy keeps the same amount.
            mBaseValue = val;
        }

        public override BuffElement Clone()
        {
            // Clone leaves the parent null. Enter dereferences mParent, so the copy needs a parent
            // before it is entered.
            return new FightAttBuffElement(null, mBuffType, mFirghtType, mBaseValue);
        }

        public override object getDescribeValue(int level, int index = 0,WuJiangInfo wuJiangInfo = null)
        {
            // Returns a boxed 0 whatever the level, index or WuJiang info.
            return 0;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;

            FightAttr fightAttr = new FightAttr();
            fightAttr.Zero();
            // Example: base 10, 3 stacks and an HP add ratio of 1.5 give 45. The amount is fixed
            // at Enter and does not follow later stack changes.
            mFirghtVal = mBaseValue * mParent.mCurrentStack * mParent.CalculateHPAddRatio();

            SetValueByType(ref fightAttr, mFirghtType, mFirghtVal);
            // The bundle is keyed by this element. Exit must remove it with the same key, or the
            // bonus stays on the unit.
            mParent.mUnit.Attribute.AddBuffElement_FightAttri(this, fightAttr);
            return true;
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT_MAX)
                return;

            mCurState = BuffElementState.EXIT;
            mParent.mUnit.Attribute.RemoveBuffElement_FightAttri(this);
        }

        /// <summary>
        /// Writes one field and leaves the rest alone, so callers zero the FightAttr first and the
        /// other fields add nothing. It assigns rather than adds, so a second call for the same
        /// type replaces the first value. The struct is passed by ref so the caller's variable
        /// receives the write.
        /// </summary>
        public static void SetValueByType(ref FightAttr fightAttr, E_FIGHT_ATTR type, float value)
        {
            switch (type)
            {
                case E_FIGHT_ATTR.E_FA_ATK_POWER:
                    fightAttr.mAttackPower = value;
                    break;
                case E_FIGHT_ATTR.E_FA_MAGIC_POWER:
                    fightAttr.mMagicPower = value;
                    break;
                case E_FIGHT_ATTR.E_FA_DEFENSE:
                    fightAttr.mDefense = value;
                    break;
                case E_FIGHT_ATTR.E_FA_MAGIC_DEFENSE:
                    fightAttr.mMagicDefense = value;
                    break;
                case E_FIGHT_ATTR.E_FA_HP:
                    fightAttr.mHP = value;
                    break;
                case E_FIGHT_ATTR.E_FA_HP_RESTORE_RATIO:
                    fightAttr.mHPRestoreRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_CRIT_RATIO:
                    fightAttr.mCritRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_CRIT_DAMAGE:
                    fightAttr.mCritDamage = value;
                    break;
                case E_FIGHT_ATTR.E_FA_CRIT_CURE:
                    fightAttr.mCritCure = value;
                    break;
                case E_FIGHT_ATTR.E_FA_DODGE_RATIO:
                    fightAttr.mDodgeRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_DEFENSE_PENETRATE:
                    fightAttr.mDefensePenetrate = value;
                    break;
                case E_FIGHT_ATTR.E_FA_DEFENSE_PENETRATE_INC_RATIO:
                    fightAttr.mDefensePenetrateIncRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_MAGIC_PENETRATE:
                    fightAttr.mMagicPenetrate = value;
                    break;
                case E_FIGHT_ATTR.E_FA_MAGIC_PENETRATE_INC_RATIO:
                    fightAttr.mMagicPenetrateIncRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_HP_RESTORE_VALUE:
                    fightAttr.mHPRestoreValue = value;
                    break;
                case E_FIGHT_ATTR.E_FA_MOVE_SPEED:
                    fightAttr.mMoveSpeed = value;
                    break;
                case E_FIGHT_ATTR.E_FA_MOVE_SPEED_INC_RATIO:
                    fightAttr.mMoveSpeedIncRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_ATTACK_INC_RATIO:
                    fightAttr.mAttackIncRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_MAGIC_INC_RATIO:
                    fightAttr.mMagicIncRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_DEFENSE_INC_RATIO:
                    fightAttr.mDefenseIncRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_MAGIC_DEF_INC_RATIO:
                    fightAttr.mMagicDefIncRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_HP_INC_RATIO:
                    fightAttr.mHPIncRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_ATTACK_INC:
                    fightAttr.mAttackInc = value;
                    break;
                case E_FIGHT_ATTR.E_FA_CD_DEC:
                    fightAttr.mCDDec = value;
                    break;
                case E_FIGHT_ATTR.E_FA_DE_CRIT_RATIO:
                    fightAttr.mDeCritRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_CRIT_DAMAGE_DEC_RATIO:
                    fightAttr.mCritDamageDecRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_PHY_DAMAGE_INC_RATIO:
                    fightAttr.mPhyDamageIncRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_PHY_DAMAGE_DEC_RATIO:
                    fightAttr.mPhyDamageDecRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_MAGIC_DAMAGE_INC_RATIO:
                    fightAttr.mMagicDamageIncRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_MAGIC_DAMAGE_DEC_RATIO:
                    fightAttr.mMagicDamageDecRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_CURE_INC_RATIO:
                    fightAttr.mCureIncRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_BE_CURE_INC_RATIO:
                    fightAttr.mBeCureIncRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_PARRY_RATIO:
                    fightAttr.mParryRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_PARRY_VALUE:
                    fightAttr.mParryValue = value;
                    break;
                case E_FIGHT_ATTR.E_FA_HIT_RATIO:
                    fightAttr.mHitRatio = value;
                    break;
                case E_FIGHT_ATTR.E_FA_HP_ABSORB:
                    fightAttr.mHPAbsorb = value;
                    break;
                case E_FIGHT_ATTR.E_FA_DAMAGE_INC:
                    fightAttr.mDamageInc = value;
                    break;
                case E_FIGHT_ATTR.E_FA_BE_DAMAGE_DEC:
                    fightAttr.mBeDamageDec = value;
                    break;
                case E_FIGHT_ATTR.E_FA_REBOUND_DAMAGE:
                    fightAttr.mReboundDamage = value;
                    break;
                // These two energy slots are the ones ChangeWJUseEnergyModifyBuffElement fills,
                // chosen by its up or down flag.
                case E_FIGHT_ATTR.E_FA_MODIFY_CHANGE_WJ_UP_USE_ENERGY_VALUE:
                    fightAttr.mModifyChangeWJUpUseEnergyValue = value;
                    break;
                case E_FIGHT_ATTR.E_FA_MODIFY_CHANGE_WJ_DOWN_USE_ENERGY_VALUE:
                    fightAttr.mModifyChangeWJDownUseEnergyValue = value;
                    break;
                // The types listed here, and any type not listed at all, fall to default and write
                // nothing. An element set to one of them, such as E_FA_RUN_SPEED, registers an
                // all-zero bundle.
                case E_FIGHT_ATTR.E_FA_RUN_SPEED:
                case E_FIGHT_ATTR.E_FA_CURE_INC_VALUE:
                case E_FIGHT_ATTR.E_FA_BE_CURE_INC_VALUE:
                case E_FIGHT_ATTR.E_FA_BEHIT_PHY_DAMAGE_MODIFY_RATIO:
                case E_FIGHT_ATTR.E_FA_BEHIT_MAGIC_DAMAGE_MODIFY_RATIO:
                case E_FIGHT_ATTR.E_FA_DAMAGE_RATIO_BY_SKILL_NORMAL:
                case E_FIGHT_ATTR.E_FA_DAMAGE_RATIO_BY_SKILL_LIANXU:
                case E_FIGHT_ATTR.E_FA_DAMAGE_RATIO_BY_SKILL_SKILL_A:
                case E_FIGHT_ATTR.E_FA_DAMAGE_RATIO_BY_SKILL_SKILL_B:
                case E_FIGHT_ATTR.E_FA_DAMAGE_RATIO_BY_SKILL_MING_JIANG:
                case E_FIGHT_ATTR.E_FA_DAMAGE_RATIO_BY_SKILL_WU_SHUANG:
                case E_FIGHT_ATTR.E_FA_DAMAGE_RATIO_BY_SKILL_BEI_DONG:
                case E_FIGHT_ATTR.E_FA_CURE_RATIO_BY_SKILL_NORMAL:
                case E_FIGHT_ATTR.E_FA_CURE_RATIO_BY_SKILL_LIANXU:
                case E_FIGHT_ATTR.E_FA_CURE_RATIO_BY_SKILL_SKILL_A:
                case E_FIGHT_ATTR.E_FA_CURE_RATIO_BY_SKILL_SKILL_B:
                case E_FIGHT_ATTR.E_FA_CURE_RATIO_BY_SKILL_MING_JIANG:
                case E_FIGHT_ATTR.E_FA_CURE_RATIO_BY_SKILL_WU_SHUANG:
                case E_FIGHT_ATTR.E_FA_CURE_RATIO_BY_SKILL_BEI_DONG:
                default :
                    break;
            }
        }

       
    }
}
