/*
 * Holds one passive skill for a unit and decides, on game events or per-frame updates, whether its
 * buffs fire. The constructor fixes a trigger chance from the config and level. OnTrigger,
 * OnKillTrigger and OnChangeWJTrigger handle event-driven create types, and OnUpdateTrigger
 * handles the time-driven one. Each checks the chance roll, a cooldown and its own filters, then
 * calls CreateBeiDongBuff, which picks up to two target groups and adds the configured buffs to
 * them. Every trigger method returns the same reused list, tempCreateBuffs, which holds only the
 * buffs created by that call; Dispose makes every later trigger return it empty.
 */
namespace PridaTec
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// One instance belongs to one owning unit and one passive config. Its cooldown, create-once
    /// flag and scratch lists are per instance, so separate instances never share trigger timing.
    /// </summary>
    public class SkillBeiDong
    {
        /// <summary>
        /// Drives every decision in this class: create type, chance, cooldown, filters, target
        /// groups and buff ids. Dispose sets it to null, and every trigger method checks
        /// mIsDisposed before reading it.
        /// </summary>
        public SkillBeiDongPropertyCfg mPropertCfg;
        /// <summary>
        /// The unit that owns the passive; buffs are applied with it as source, and most filters
        /// compare event units against it.
        /// </summary>
        private Unit mSrcUnit;
        /// <summary>
        /// Time of the last successful trigger. Event triggers store Time.realtimeSinceStartup
        /// here, while OnUpdateTrigger stores its own accumulated curTime, so the value is compared
        /// against whichever clock the calling method uses. Zero means the event path has never
        /// fired.
        /// </summary>
        private float lastTriggerTime;
        /// <summary>
        /// Trigger chance on a scale of 10000, fixed at construction; a roll from 1 to 9999 must
        /// not exceed it.
        /// </summary>
        private uint mCurrentRatio;
        /// <summary>
        /// Scaled game time summed by OnUpdateTrigger; it advances only on update calls that pass
        /// the team gate and the chance roll.
        /// </summary>
        private float curTime;
        private int mLevel = 1;
        /// <summary>
        /// Stamped onto every buff this passive creates, so each created buff carries the skill
        /// index assigned here from outside the class.
        /// </summary>
        public EUNIT_SKILL_INDEX mParentSkillIndex;
        /// <summary>
        /// Set by Dispose; every trigger method and CreateBeiDongBuff check it first and then do
        /// nothing.
        /// </summary>
        private bool mIsDisposed;
        /// <summary>
        /// Lets CREATE_ONCE create its buffs at most once per instance, independent of the
        /// cooldown.
        /// </summary>
        private bool createOnce = true;
        /// <summary>
        /// Shared result list. Each public trigger method clears it first and CreateBeiDongBuff
        /// appends to it, so a caller that keeps the result past the next trigger call must copy
        /// it.
        /// </summary>
        private List<Buff> tempCreateBuffs = new List<Buff>();
        /// <summary>
        /// Scratch list of candidate units for one target group; it is cleared and refilled for
        /// group 1 and then again for group 2.
        /// </summary>
        private List<Unit> mTempAddBuffUnits = new List<Unit>();
        /// <summary>
        /// Units chosen for group 1, which receive buff set index 0.
        /// </summary>
        private List<Unit> mTempAddBuffFilteredUnits1 = new List<Unit>();
        /// <summary>
        /// Units chosen for group 2, which receive buff set index 1.
        /// </summary>
        private List<Unit> mTempAddBuffFilteredUnits2 = new List<Unit>();

        /// <summary>
        /// Computes the chance once, so the level cannot change it later without building a new
        /// instance.
        /// </summary>
        public SkillBeiDong(SkillBeiDongPropertyCfg cfg, Unit srcUnit, int level)
        {
            this.mPropertCfg = cfg;
            this.mSrcUnit = srcUnit;
            this.mLevel = level;
            // Chance grows linearly with level. For example, mRatio 2000, mRatioGrowUp 500 and
            // level 3 give 2000 + 500 * 2 = 3000, about a 30% chance per roll. At level 1 the
            // growth term is zero.
            this.mCurrentRatio = this.mPropertCfg.mRatio + (this.mPropertCfg.mRatioGrowUp * (((uint)(level - 1))));
        }

        /// <summary>
        /// Handles the event-driven create types other than kill and unit change. srcUnit and
        /// targetUnit mean different things per case: attacker for hit and crit, hitter and hit
        /// unit for being hit, caster for skill start, and two units to compare for death. Returns
        /// the buffs created by this call, or an empty list.
        /// </summary>
        public List<Buff> OnTrigger(Unit srcUnit, Unit targetUnit, EUNIT_SKILL_INDEX skillIndex, Event evt = null)
        {
            // Clearing first makes the returned list hold only this call's buffs, even on early
            // returns.
            this.tempCreateBuffs.Clear();
            if (this.mIsDisposed)
            {
                return this.tempCreateBuffs;
            }
            // Chance roll: Random.Range(1, 0x2710) yields 1 to 9999, so a ratio of 3000 passes on
            // rolls 1 to 3000. The roll comes before the cooldown and the type checks, so a failed
            // filter still uses up the event.
            if ((UnityEngine.Random.Range(1, 0x2710) <= this.mCurrentRatio) && ((ulong)this.mCurrentRatio > 0))
            {
                float realtimeSinceStartup = Time.realtimeSinceStartup;
                // Cooldown gate on real time. A lastTriggerTime of zero lets the first trigger
                // through even when less than mCdTime has passed since startup. For example, last
                // 12.0 and mCdTime 5 require real time of at least 17.0.
                if ((this.lastTriggerTime == 0f) || (realtimeSinceStartup >= (this.lastTriggerTime + this.mPropertCfg.mCdTime)))
                {
                    BEIDONG_CREATE_TYPE mCreateType = this.mPropertCfg.mCreateType;
                    // Create types without a case here, such as CREATE_AT_KILL,
                    // CREATE_AT_Change_WJ and CREATE_FROM_TIME, create nothing in this method; the
                    // other trigger methods serve them.
                    switch (mCreateType)
                    {
                        // Fires on the first call that passes the roll and cooldown, then never
                        // again. It does not set lastTriggerTime, so it never starts a cooldown.
                        case BEIDONG_CREATE_TYPE.CREATE_ONCE:
                        {
                            if (this.createOnce)
                            {
                                this.createOnce = false;
                                // No trigger unit is passed, so a TRIGGER_TARGET group selects
                                // nobody for this type.
                                this.CreateBeiDongBuff(null);
                            }
                            break;
                        }
                        // Hit trigger: only hits made by the owner count, and the hit skill must
                        // be listed in mSkillIndexs.
                        case BEIDONG_CREATE_TYPE.CREATE_AT_HIT:
                        {
                            if ((srcUnit != null) && (srcUnit == this.mSrcUnit))
                            {
                                // WUSHUANG is matched as MINJIANG, so configs list MINJIANG to
                                // cover both.
                                if (skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_WUSHUANG)
                                {
                                    skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG;
                                }
                                bool isHitSkill = false;
                                // A NONE entry acts as a wildcard that accepts any skill. An empty
                                // list accepts none.
                                foreach (EUNIT_SKILL_INDEX hitSkillIndex in this.mPropertCfg.mSkillIndexs)
                                {
                                    if (hitSkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE)
                                    {
                                        isHitSkill = true;
                                        break;
                                    }
                                    if (hitSkillIndex == skillIndex)
                                    {
                                        isHitSkill = true;
                                        break;
                                    }
                                }
                                if (!isHitSkill)
                                {
                                    return this.tempCreateBuffs;
                                }
                                // The hit unit is passed as trigger target; the cooldown starts
                                // only after buffs are actually attempted.
                                this.CreateBeiDongBuff(targetUnit);
                                this.lastTriggerTime = realtimeSinceStartup;
                            }
                            break;
                        }
                        // Same skill matching as the hit case, but for critical damage events
                        // raised by the owner.
                        case BEIDONG_CREATE_TYPE.CREATE_AT_CritDamage:
                            if ((srcUnit != null) && (srcUnit == this.mSrcUnit))
                            {
                                if (skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_WUSHUANG)
                                {
                                    skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG;
                                }
                                bool isCritSkill = false;
                                foreach (EUNIT_SKILL_INDEX critSkillIndex in this.mPropertCfg.mSkillIndexs)
                                {
                                    if (critSkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE)
                                    {
                                        isCritSkill = true;
                                        break;
                                    }
                                    if (critSkillIndex == skillIndex)
                                    {
                                        isCritSkill = true;
                                        break;
                                    }
                                }
                                if (!isCritSkill)
                                {
                                    return this.tempCreateBuffs;
                                }
                                this.CreateBeiDongBuff(targetUnit);
                                this.lastTriggerTime = realtimeSinceStartup;
                            }
                            break;

                        // Being-hit trigger: the owner must be the unit hit (targetUnit). Buffs
                        // aim at the hitter, srcUnit.
                        case BEIDONG_CREATE_TYPE.CREATE_AT_BEHIT:
                        {
                            if (targetUnit == null || targetUnit != mSrcUnit)
                            {
                                break;
                            }

                            // Fires only at or below the HP share in mHitTriggerHpLimit. For
                            // example, 300 of 1000 HP is 0.3, which passes a limit of 0.5 but not
                            // a limit of 0.25.
                            if ((float)mSrcUnit.Attribute.mCurHp / (float)mSrcUnit.Attribute.mMaxHp > mPropertCfg.mHitTriggerHpLimit)
                            {
                                return tempCreateBuffs;
                            }
                            CreateBeiDongBuff(srcUnit);
                            lastTriggerTime = realtimeSinceStartup;
                            break;
                        }
                        // Skill-start trigger: reacts to srcUnit starting a skill, gated by the
                        // owner's backup state, the caster's relation to the owner, distance and
                        // the skill list.
                        case BEIDONG_CREATE_TYPE.CREATE_BEGIN_PLAYSKILL:
                        {
                            if (srcUnit == null || mSrcUnit == null)
                            {
                                return tempCreateBuffs;
                            }
                            // TYPE_ACTIVE fires only while the owner is not a backup, TYPE_PASSIVE
                            // only while it is, TYPE_ALL in both states; any other value never
                            // fires.
                            switch (mPropertCfg.mTargetTeamType)
                            {
                                    case (int)UnitEnum.BUFF_TARGET_TYPE.TYPE_ACTIVE:
                                    if (mSrcUnit.mIsBackUp)
                                    {
                                        return tempCreateBuffs;
                                    }
                                    break;

                                    case (int)UnitEnum.BUFF_TARGET_TYPE.TYPE_PASSIVE:
                                    if (!mSrcUnit.mIsBackUp)
                                    {
                                        return tempCreateBuffs;
                                    }
                                    break;

                                    case (int)UnitEnum.BUFF_TARGET_TYPE.TYPE_ALL:
                                    break;

                                default:
                                {
                                    return tempCreateBuffs;
                                }
                            }
                            // SELF accepts only the owner's own skills, MYTEAM only teammates
                            // other than the owner, and ENEMY only casters on another team;
                            // unknown filter values never fire.
                            switch (mPropertCfg.mBeginPlaySkillFilterType)
                            {
                                case (int)UnitEnum.BEGIN_PLAY_SKILL_BEIDONG_FILTER.SELF:
                                {
                                    if (srcUnit != mSrcUnit)
                                    {
                                        return tempCreateBuffs;
                                    }
                                    break;
                                }
                                case (int)UnitEnum.BEGIN_PLAY_SKILL_BEIDONG_FILTER.MYTEAM:
                                {
                                    if (srcUnit.mTeam != mSrcUnit.mTeam || srcUnit == mSrcUnit)
                                    {
                                        return tempCreateBuffs;
                                    }
                                    break;
                                }
                                case (int)UnitEnum.BEGIN_PLAY_SKILL_BEIDONG_FILTER.ENEMY:
                                {
                                    if (srcUnit.mTeam == mSrcUnit.mTeam)
                                    {
                                        return tempCreateBuffs;
                                    }
                                    break;
                                }
                                default:
                                {
                                    return tempCreateBuffs;
                                }
                            }

                            // The range check applies only to other casters. Squared lengths avoid
                            // a square root: with range 5, a caster 4 away gives 16 < 25 and
                            // passes, while exactly 5 away fails.
                            if (srcUnit != mSrcUnit)
                            {
                                Vector3 distance = srcUnit.GetPosition() - mSrcUnit.GetPosition();
                                if (distance.sqrMagnitude >= mPropertCfg.mBeginPlaySkillRange * mPropertCfg.mBeginPlaySkillRange)
                                {
                                    return tempCreateBuffs;
                                }
                            }
                            if (skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_WUSHUANG)
                            {
                                skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG;
                            }
                            bool isInList = false;
                            // Same wildcard rule as the hit case: a NONE entry accepts every
                            // skill.
                            for (int i = 0, count = mPropertCfg.mSkillIndexs.Count; i < count; i++)
                            {
                                if (mPropertCfg.mSkillIndexs[i] == EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE)
                                {
                                    isInList = true;
                                    break;
                                }
                                if (mPropertCfg.mSkillIndexs[i] == skillIndex)
                                {
                                    isInList = true;
                                    break;
                                }
                            }
                            if (!isInList)
                            {
                                return tempCreateBuffs;
                            }
                            // Skill-start buffs get no trigger unit, so TRIGGER_TARGET groups stay
                            // empty here.
                            CreateBeiDongBuff(null);
                            lastTriggerTime = realtimeSinceStartup;
                            break;
                        }
                        // Fires with no filter beyond the roll and cooldown, passing targetUnit to
                        // TRIGGER_TARGET groups.
                        case BEIDONG_CREATE_TYPE.CREATE_AT_CHANGETRAGET:
                        {
                            CreateBeiDongBuff(targetUnit);
                            lastTriggerTime = realtimeSinceStartup;
                            break;
                        }
                        // Death trigger: targetUnit is the dead unit tested by the filters, and
                        // the range is measured from srcUnit to targetUnit. Both must be non-null.
                        case BEIDONG_CREATE_TYPE.CREATE_AT_Death:
                        {
                            if (srcUnit == null || targetUnit == null)
                            {
                                break;
                            }
                            // Same backup-state gate as the skill-start case.
                            switch (mPropertCfg.mTargetTeamType)
                            {
                                case (int)UnitEnum.BUFF_TARGET_TYPE.TYPE_ACTIVE:
                                {
                                    if (mSrcUnit.mIsBackUp)
                                    {
                                        return tempCreateBuffs;
                                    }
                                    break;
                                }
                                case (int)UnitEnum.BUFF_TARGET_TYPE.TYPE_PASSIVE:
                                {
                                    if (!mSrcUnit.mIsBackUp)
                                    {
                                        return tempCreateBuffs;
                                    }
                                    break;
                                }
                                case (int)UnitEnum.BUFF_TARGET_TYPE.TYPE_ALL:
                                {
                                    break;
                                }
                                default:
                                {
                                    return tempCreateBuffs;
                                }
                            }
                            // Filter entries are tried in order. A continue inside the inner
                            // switch moves on to the next entry, and the first entry that matches
                            // decides the outcome, so at most one set of buffs is created per
                            // death.
                            foreach (var item in mPropertCfg.mDeadFilterInfoList)
                            {
                                switch (item.mDeathTeamType)
                                {
                                    case (int)UnitEnum.SKILL_DEATH_TARGET_TEAM_TYPE.SKILLDEATHTARGET_TEAMMATE_SOLDIER:
                                    {
                                        // Teammate soldier: a same-team WuJiang that is not a
                                        // summon and not the owner.
                                        if (mSrcUnit == targetUnit || targetUnit.mTeam != mSrcUnit.mTeam || !(targetUnit is WuJiang) || targetUnit.mIsSummon)
                                        {
                                            continue;
                                        }
                                        break;
                                    }
                                    case (int)UnitEnum.SKILL_DEATH_TARGET_TEAM_TYPE.SKILLDEATHTARGET_TEAMMATE_SUMMON:
                                    {
                                        // Teammate summon: any same-team summon, including the
                                        // owner if the owner is a summon.
                                        if (targetUnit.mTeam != mSrcUnit.mTeam || targetUnit.mIsSummon == false)
                                        {
                                            continue;
                                        }
                                        break;
                                    }
                                    case (int)UnitEnum.SKILL_DEATH_TARGET_TEAM_TYPE.SKILLDEATHTARGET_ENEMY_SOLDIER:
                                    {
                                        // Enemy soldier: a WuJiang on another team that is not a
                                        // summon.
                                        if (targetUnit.mTeam == mSrcUnit.mTeam || !(targetUnit is WuJiang) || targetUnit.mIsSummon)
                                        {
                                            continue;
                                        }
                                        break;
                                    }
                                    case (int)UnitEnum.SKILL_DEATH_TARGET_TEAM_TYPE.SKILLDEATHTARGET_ENEMY_SUMMON:
                                    {
                                        if (targetUnit.mTeam == mSrcUnit.mTeam || !targetUnit.mIsSummon)
                                        {
                                            continue;
                                        }
                                        break;
                                    }
                                    case (int)UnitEnum.SKILL_DEATH_TARGET_TEAM_TYPE.SKILLDEATHTARGET_ENEMY_MONSTER:
                                    {
                                        // Only the unit type is checked here, not the team.
                                        if (!(targetUnit is Monster))
                                        {
                                            continue;
                                        }
                                        break;
                                    }
                                    case (int)UnitEnum.SKILL_DEATH_TARGET_TEAM_TYPE.SKILLDEATHTARGET_SELF:
                                    {
                                        // Fires only when the owner itself is the dead unit.
                                        if (targetUnit != mSrcUnit)
                                        {
                                            continue;
                                        }
                                        break;
                                    }
                                    default:
                                        // An unknown team type stops the whole check, even if
                                        // later entries would match.
                                        return tempCreateBuffs;
                                }
                                    
                                // A backup owner skips the distance check. Otherwise the break
                                // leaves the loop, so a matched entry that is out of range ends
                                // the check without trying later entries.
                                if (!mSrcUnit.mIsBackUp)
                                {
                                    Vector3 distance = srcUnit.GetPosition() - targetUnit.GetPosition();
                                    // Strict squared comparison: with mDeathRange 3, a distance of
                                    // 2 gives 4 < 9 and passes, while exactly 3 fails.
                                    if (distance.sqrMagnitude >= item.mDeathRange * item.mDeathRange)
                                    {
                                        break;
                                    }
                                }


                                CreateBeiDongBuff(targetUnit);
                                lastTriggerTime = realtimeSinceStartup;
                                break;
                            }

                            break;
                        }
                        // Like the target-change case, this fires with no filter beyond the roll
                        // and cooldown.
                        case BEIDONG_CREATE_TYPE.CREATE_AT_BLINK:
                        {
                            CreateBeiDongBuff(targetUnit);
                            lastTriggerTime = realtimeSinceStartup;
                            break;
                        }
                    }
                    return tempCreateBuffs;
                }
            }
            return tempCreateBuffs;
        }

        /// <summary>
        /// Selects up to two groups of units and adds the passive's buffs to them. Group 1 is used
        /// only if mBuffIds1 is non-empty, and group 2 only if mBuffIds2 is non-empty. Buff set 0
        /// goes to group 1 and set 1 to group 2. The created buffs are appended to tempCreateBuffs,
        /// which the calling trigger method has already cleared.
        /// </summary>
        private void CreateBeiDongBuff(Unit triggerTarget)
        {
            if (mIsDisposed)
            {
                return;
            }
            // Both result lists are reset up front, so an early return leaves no units from an
            // earlier call to be buffed.
            mTempAddBuffFilteredUnits1.Clear();
            mTempAddBuffFilteredUnits2.Clear();
            if (mPropertCfg.mBuffIds1.Count > 0)
            {
                mTempAddBuffUnits.Clear();
                // Gathers group-1 candidates. Range-limited queries pass mPropertCfg.mRange, and
                // the _ALL variants pass 0. Target types with no case leave the candidate list
                // empty.
                switch (mPropertCfg.mTargetType1)
                {
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.ENEMY_ACTIVE:
                        {
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundEnemies(mSrcUnit, mPropertCfg.mRange, true));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.ENEMY_ALL:
                        {
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundEnemies(mSrcUnit, 0, false));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.MYTEAM_ACTIVE:
                        {
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundSameTeamUnits(mSrcUnit, mPropertCfg.mRange, true, false));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.MYTEAM_ALL:
                        {
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundSameTeamUnits(mSrcUnit, 0, false, false));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.ALL_ACTIVE:
                        {
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundAll(mSrcUnit, mPropertCfg.mRange, true, false));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.ALL:
                        {
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundAll(mSrcUnit, 0, false, false));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.SELF:
                        {
                            mTempAddBuffUnits.Add(mSrcUnit);
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.TARGET:
                        {

                            // In group 1 the owner's current target counts only when it is
                            // strictly within mRange; group 2 does not check range.
                            if (mSrcUnit.Target != null)
                            {
                                Vector3 distance = mSrcUnit.Target.GetPosition() - mSrcUnit.GetPosition();
                                if (distance.sqrMagnitude < mPropertCfg.mRange * mPropertCfg.mRange)
                                {
                                    mTempAddBuffUnits.Add(mSrcUnit.Target);
                                }
                            }
                            break;
                        }

                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.TRIGGER_TARGET:
                        {

                            // The unit handed in by the trigger method; it is null for the
                            // create-once, skill-start, kill, unit-change and timed paths.
                            if (triggerTarget != null)
                            {
                                mTempAddBuffUnits.Add(triggerTarget);
                            }
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.MY_TEAM_FIGHTER:
                        {
                            // Uses the same query and arguments as MYTEAM_ALL.
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundSameTeamUnits(mSrcUnit, 0, false, false));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.ENERMY_FIGHTER:
                        {
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundEnemies(mSrcUnit, mPropertCfg.mRange, false));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.OTHER_PLAYER_IN_SAME_TEAM:
                        {
                            // Keeps teammates whose fighter player guid differs from the owner's,
                            // so the owner and any unit sharing its guid are left out.
                            List<Unit> tempUnits = new List<Unit>();
                            tempUnits.AddRange(UnitManager.GetSingleton().GetAroundSameTeamUnits(mSrcUnit, 0, false, false));
                            foreach (Unit unit in tempUnits)
                            {
                                if (mSrcUnit.GetFighterPlayerGuid() != unit.GetFighterPlayerGuid())
                                {
                                    mTempAddBuffUnits.Add(unit);
                                }
                            }
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.E_BTT_SUMMON_FIGHTER_PARENT:
                        {
                            if (mSrcUnit.mSummonParent != null)
                            {
                                mTempAddBuffUnits.Add(mSrcUnit.mSummonParent);
                            }
                            break;
                        }

                }
                // With no group-1 candidates the method returns here, so group 2 gets no buffs on
                // this call either.
                if (mTempAddBuffUnits.Count == 0)
                {
                    return;
                }
                // Narrows the candidates. ALL keeps every one, RANDOM and EXCEPT_ME keep one
                // picked at random, and HPLOW keeps the one with the lowest HP share. An unlisted
                // filter keeps none.
                switch (mPropertCfg.mTargetFilter1)
                {
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_FILTER.ALL:
                        {
                            mTempAddBuffFilteredUnits1.AddRange(mTempAddBuffUnits);
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_FILTER.RANDOM:
                        {
                            int totalCount = mTempAddBuffUnits.Count;
                            // The int overload excludes the upper bound, so the index runs from 0
                            // to Count - 1.
                            int randomIndex = UnityEngine.Random.Range(0, totalCount);
                            Unit unit = mTempAddBuffUnits[randomIndex];
                            mTempAddBuffFilteredUnits1.Add(unit);
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_FILTER.HPLOW:
                        {

                            // Strict comparison keeps the earliest unit on ties. For example, HP
                            // shares 0.6, 0.3 and 0.3 pick the second unit.
                            Unit lowHpUnit = mTempAddBuffUnits[0];
                            foreach (Unit unit in mTempAddBuffUnits)
                            {
                                if ((float)lowHpUnit.Attribute.mCurHp / (float)lowHpUnit.Attribute.mMaxHp >
                                (float)unit.Attribute.mCurHp / (float)unit.Attribute.mMaxHp)
                                {
                                    lowHpUnit = unit;
                                }
                            }
                            mTempAddBuffFilteredUnits1.Add(lowHpUnit);
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_FILTER.EXCEPT_ME:
                        {
                            // If the owner was the only candidate, nothing is picked and group 1
                            // gets no buffs.
                            List<Unit> tempFilteredUnits = new List<Unit>();
                            foreach (Unit unit in mTempAddBuffUnits)
                            {
                                if (unit != mSrcUnit)
                                {
                                    tempFilteredUnits.Add(unit);
                                }
                            }
                            if (tempFilteredUnits.Count != 0)
                            {
                                int randomIndex = UnityEngine.Random.Range(0, tempFilteredUnits.Count);
                                Unit unit = tempFilteredUnits[randomIndex];
                                mTempAddBuffFilteredUnits1.Add(unit);
                            }
                            break;
                        }

                }
            }
            // Group 2 repeats the group-1 selection using mTargetType2 and mTargetFilter2. The
            // list of candidates is reused after being cleared.
            if (mPropertCfg.mBuffIds2.Count > 0)
            {
                mTempAddBuffUnits.Clear();
                switch (mPropertCfg.mTargetType2)
                {
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.ENEMY_ACTIVE:
                        {
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundEnemies(mSrcUnit, mPropertCfg.mRange, true));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.ENEMY_ALL:
                        {
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundEnemies(mSrcUnit, 0, false));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.MYTEAM_ACTIVE:
                        {
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundSameTeamUnits(mSrcUnit, mPropertCfg.mRange, true, false));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.MYTEAM_ALL:
                        {
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundSameTeamUnits(mSrcUnit, 0, false, false));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.ALL_ACTIVE:
                        {
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundAll(mSrcUnit, mPropertCfg.mRange, true, false));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.ALL:
                        {
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundAll(mSrcUnit, 0, false, false));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.SELF:
                        {
                            mTempAddBuffUnits.Add(mSrcUnit);
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.TARGET:
                        {

                            // Unlike group 1, the owner's target is taken at any distance.
                            if (mSrcUnit.Target != null)
                            {
                                mTempAddBuffUnits.Add(mSrcUnit.Target);
                            }
                            break;
                        }

                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.TRIGGER_TARGET:
                        {

                            if (triggerTarget != null)
                            {
                                mTempAddBuffUnits.Add(triggerTarget);
                            }
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.MY_TEAM_FIGHTER:
                        {
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundSameTeamUnits(mSrcUnit, 0, false, false));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.ENERMY_FIGHTER:
                        {
                            mTempAddBuffUnits.AddRange(UnitManager.GetSingleton().GetAroundEnemies(mSrcUnit, mPropertCfg.mRange, false));
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.OTHER_PLAYER_IN_SAME_TEAM:
                        {
                            List<Unit> tempUnits = new List<Unit>();
                            tempUnits.AddRange(UnitManager.GetSingleton().GetAroundSameTeamUnits(mSrcUnit, 0, false, false));
                            foreach (Unit unit in tempUnits)
                            {
                                if (mSrcUnit.GetFighterPlayerGuid() != unit.GetFighterPlayerGuid())
                                {
                                    mTempAddBuffUnits.Add(unit);
                                }
                            }
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.E_BTT_SUMMON_FIGHTER_PARENT:
                        {
                            if (mSrcUnit.mSummonParent != null)
                            {
                                mTempAddBuffUnits.Add(mSrcUnit.mSummonParent);
                            }
                            break;
                        }

                }
                // An empty group-2 candidate list returns here, but this happens after group 1 has
                // been chosen. Because buffs are only applied below, neither group gets buffs in
                // that case.
                if (mTempAddBuffUnits.Count == 0)
                {
                    return;
                }
                // Same filter rules as group 1: ALL, RANDOM, HPLOW with the earliest unit kept on
                // ties, and EXCEPT_ME.
                switch (mPropertCfg.mTargetFilter2)
                {
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_FILTER.ALL:
                        {
                            mTempAddBuffFilteredUnits2.AddRange(mTempAddBuffUnits);
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_FILTER.RANDOM:
                        {
                            int totalCount = mTempAddBuffUnits.Count;
                            int randomIndex = UnityEngine.Random.Range(0, totalCount);
                            Unit unit = mTempAddBuffUnits[randomIndex];
                            mTempAddBuffFilteredUnits2.Add(unit);
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_FILTER.HPLOW:
                        {

                            Unit lowHpUnit = mTempAddBuffUnits[0];
                            foreach (Unit unit in mTempAddBuffUnits)
                            {
                                if ((float)lowHpUnit.Attribute.mCurHp / (float)lowHpUnit.Attribute.mMaxHp >
                                (float)unit.Attribute.mCurHp / (float)unit.Attribute.mMaxHp)
                                {
                                    lowHpUnit = unit;
                                }
                            }
                            mTempAddBuffFilteredUnits2.Add(lowHpUnit);
                            break;
                        }
                    case SkillBeiDongPropertyCfg.BUFF_TARGET_FILTER.EXCEPT_ME:
                        {
                            List<Unit> tempFilteredUnits = new List<Unit>();
                            foreach (Unit unit in mTempAddBuffUnits)
                            {
                                if (unit != mSrcUnit)
                                {
                                    tempFilteredUnits.Add(unit);
                                }
                            }
                            if (tempFilteredUnits.Count != 0)
                            {
                                int randomIndex = UnityEngine.Random.Range(0, tempFilteredUnits.Count);
                                Unit unit = tempFilteredUnits[randomIndex];
                                mTempAddBuffFilteredUnits2.Add(unit);
                            }
                            break;
                        }
                }
            }


            // Buffs are applied with the owner as source. Each returned buff is both added to the
            // caller's result and tagged with mParentSkillIndex.
            foreach (var item in mTempAddBuffFilteredUnits1)
            {
                List<Buff> addedBuff = item.AddBuffs(mPropertCfg.mId, 0, mSrcUnit);
                tempCreateBuffs.AddRange(addedBuff);
                foreach (var buffObj in addedBuff)
                {
                    buffObj.mSkillIndex = this.mParentSkillIndex;
                }
            }
            // The second argument selects buff set 1, the one for group 2.
            foreach (var item in mTempAddBuffFilteredUnits2)
            {
                List<Buff> addedBuff = item.AddBuffs(mPropertCfg.mId, 1, mSrcUnit);
                tempCreateBuffs.AddRange(addedBuff);
                foreach (var buffObj in addedBuff)
                {
                    buffObj.mSkillIndex = this.mParentSkillIndex;
                }
            }
        }

        /// <summary>
        /// Kill trigger, active only for CREATE_AT_KILL. srcUnit must be the owner for buffs to be
        /// created, and targetUnit is the killed unit checked against mParamForAtKill.
        /// </summary>
        public List<Buff> OnKillTrigger(Unit srcUnit, Unit targetUnit)
        {
            tempCreateBuffs.Clear();
            if (mIsDisposed)
            {
                return tempCreateBuffs;
            }
            if (mPropertCfg.mCreateType != BEIDONG_CREATE_TYPE.CREATE_AT_KILL)
            {
                return tempCreateBuffs;
            }
            // Same 1 to 9999 roll as OnTrigger. The zero-ratio check comes only after the roll has
            // passed.
            if (UnityEngine.Random.Range(1, 0x2710) <= this.mCurrentRatio)
            {
                if (((ulong)this.mCurrentRatio) <= 0)
                {
                    return tempCreateBuffs;
                }
                float realtimeSinceStartup = Time.realtimeSinceStartup;
                // Unlike OnTrigger, there is no exception for an instance that has never fired, so
                // while realtimeSinceStartup is below mCdTime no kill can trigger.
                if (realtimeSinceStartup < (this.lastTriggerTime + mPropertCfg.mCdTime))
                {
                    return tempCreateBuffs;
                }
                // The kill filter runs only when both units exist. A null targetUnit skips it and
                // goes straight to the owner check.
                if ((mSrcUnit != null) && (targetUnit != null))
                {
                    bool isIn = false;
                    // Any single matching entry is enough: 1 needs another team, 2 an enemy
                    // summon, and 3 a Monster. Any other value matches unconditionally. An empty
                    // list matches nothing and returns.
                    foreach (int value in mPropertCfg.mParamForAtKill)
                    {
                        switch (value)
                        {
                            case 1:
                                {
                                    if (targetUnit.mTeam == mSrcUnit.mTeam)
                                    {
                                        // continue moves to the next entry of the foreach; the
                                        // break below only leaves the switch and reaches the
                                        // match.
                                        continue;
                                    }
                                    break;
                                }
                            case 2:
                                {
                                    if (targetUnit.mTeam == mSrcUnit.mTeam || targetUnit.mIsSummon == false)
                                    {
                                        continue;
                                    }
                                    break;
                                }
                            case 3:
                                {
                                    if (!(targetUnit is Monster))
                                    {
                                        continue;
                                    }
                                    break;
                                }
                        }
                        isIn = true;
                        break;
                    }
                    if (!isIn)
                    {
                        return tempCreateBuffs;
                    }
                }
                if ((srcUnit != null) && (srcUnit == this.mSrcUnit))
                {
                    // No trigger unit is passed, so TRIGGER_TARGET groups stay empty for kills.
                    CreateBeiDongBuff(null);
                    lastTriggerTime = realtimeSinceStartup;
                }
            }
            return tempCreateBuffs;
        }

        /// <summary>
        /// Unit-change trigger for CREATE_AT_Change_WJ; up tells which direction of change
        /// happened.
        /// </summary>
        public List<Buff> OnChangeWJTrigger(Unit srcUnit, bool up)
        {
            tempCreateBuffs.Clear();
            if (mIsDisposed)
            {
                return tempCreateBuffs;
            }
            if (mPropertCfg.mCreateType != BEIDONG_CREATE_TYPE.CREATE_AT_Change_WJ)
            {
                return tempCreateBuffs;
            }
            // Roll first, then the real-time cooldown, with the same rules as OnKillTrigger.
            if (UnityEngine.Random.Range(1, 0x2710) > this.mCurrentRatio)
            {
                return tempCreateBuffs;
            }
            float realtimeSinceStartup = Time.realtimeSinceStartup;
            if (realtimeSinceStartup < (this.lastTriggerTime + mPropertCfg.mCdTime))
            {
                return tempCreateBuffs;
            }
            // mIsChangeWJ 0 fires only when up is true, 1 only when up is false, and any other
            // value never fires.
            if ((mPropertCfg.mIsChangeWJ == 0 && up == true) || (mPropertCfg.mIsChangeWJ == 1 && up == false))
            {
                if (((srcUnit != null) && (srcUnit == this.mSrcUnit)))
                {
                    CreateBeiDongBuff(null);
                    lastTriggerTime = realtimeSinceStartup;
                }
            }
            return tempCreateBuffs;
        }

        /// <summary>
        /// Time-driven trigger called with a frame delta. It keeps its own clock in curTime and
        /// fires CREATE_FROM_TIME passives when the cooldown has elapsed and every condition in
        /// triggerFromTimeDataList holds.
        /// </summary>
        public List<Buff> OnUpdateTrigger(float deltaTime)
        {
            tempCreateBuffs.Clear();
            if (mIsDisposed)
            {
                return tempCreateBuffs;
            }
            if (mSrcUnit == null)
            {
                return tempCreateBuffs;
            }

            // Same backup-state gate as in OnTrigger; it runs before the roll, so a gated owner
            // does not advance curTime.
            switch (mPropertCfg.mTargetTeamType)
            {
                case (int)UnitEnum.BUFF_TARGET_TYPE.TYPE_ACTIVE:
                    {
                        if (mSrcUnit.mIsBackUp)
                        {
                            return tempCreateBuffs;
                        }
                        break;
                    }
                case (int)UnitEnum.BUFF_TARGET_TYPE.TYPE_PASSIVE:
                    {
                        if (!mSrcUnit.mIsBackUp)
                        {
                            return tempCreateBuffs;
                        }
                        break;
                    }
                case (int)UnitEnum.BUFF_TARGET_TYPE.TYPE_ALL:
                    {
                        break;
                    }
                default:
                    {
                        return tempCreateBuffs;
                    }
            }
            // The roll happens on every call, and curTime only grows when it passes. With a ratio
            // below 9999, elapsed time is counted only on passing frames.
            if (UnityEngine.Random.Range(1, 0x2710) > this.mCurrentRatio)
            {
                return tempCreateBuffs;
            }
            // The delta is first scaled for the owner's game object, then zeroed while
            // BaseController.mPauseEnergyDeltaTime is positive, so paused frames do not count
            // toward the cooldown.
            deltaTime = Singleton<SceneEffectManager>.GetSingleton().adjustedDeltaTime(deltaTime, mSrcUnit.GetDynamicModel().GetGameObject());
            if (BaseController.mPauseEnergyDeltaTime > 0)
            {
                deltaTime = 0;
            }
            // curTime accumulates for any create type that gets this far, but only
            // CREATE_FROM_TIME reads it below.
            this.curTime += deltaTime;
            // For example, with lastTriggerTime 10 and mCdTime 5, the passive waits until curTime
            // reaches 15.
            if (this.curTime < (this.lastTriggerTime + mPropertCfg.mCdTime))
            {
                return tempCreateBuffs;
            }
            if (mPropertCfg.mCreateType == BEIDONG_CREATE_TYPE.CREATE_FROM_TIME)
            {
                // Every entry must pass; a failing entry returns at once. Entries with an unknown
                // mIndex impose no condition.
                foreach (var localTriggerFromTimeData in mPropertCfg.triggerFromTimeDataList)
                {
                    switch (localTriggerFromTimeData.mIndex)
                    {
                        // Count condition: counts the units the chosen query returns within
                        // mTargetRange and compares that count with mTargetCnt. An mTargetTeam of
                        // -1 disables the condition.
                        case (int)UnitEnum.SKILL_BEIDONG_TRIGGER_FROM_TIME.SKILLBEIDONGTFT_COUNT:
                            {
                                if (-1 != localTriggerFromTimeData.mTargetTeam)
                                {
                                    List<Unit> localTempList = null;
                                    switch (localTriggerFromTimeData.mTargetTeam)
                                    {
                                        case (int)UnitEnum.SKILL_BEIDONG_TRIGGER_FROM_TIME_TARGET.SKILLBEIDONGTFTT_TEAMMATE:
                                            {
                                                localTempList = UnitManager.GetSingleton().GetAroundSameTeamUnits(mSrcUnit, localTriggerFromTimeData.mTargetRange, true, false);
                                                break;
                                            }
                                        case (int)UnitEnum.SKILL_BEIDONG_TRIGGER_FROM_TIME_TARGET.SKILLBEIDONGTFTT_ENEMY:
                                            {
                                                localTempList = UnitManager.GetSingleton().GetAroundEnemies(mSrcUnit, localTriggerFromTimeData.mTargetRange, true);
                                                break;
                                            }
                                        case (int)UnitEnum.SKILL_BEIDONG_TRIGGER_FROM_TIME_TARGET.SKILLBEIDONGTFTT_ALL:
                                            {
                                                localTempList = UnitManager.GetSingleton().GetAroundAll(mSrcUnit, localTriggerFromTimeData.mTargetRange, true, false);
                                                break;
                                            }
                                        default:
                                            {
                                                return tempCreateBuffs;
                                            }
                                    }
                                    int unitCunt = (localTempList == null) ? 0 : localTempList.Count;
                                    // With mIsLess, a count of 2 passes when mTargetCnt is 3;
                                    // otherwise the count must be 3 or more. Either passing case
                                    // breaks out to the next entry.
                                    if (localTriggerFromTimeData.mIsLess)
                                    {
                                        if (unitCunt <= localTriggerFromTimeData.mTargetCnt) { break; }
                                    }
                                    else
                                    {
                                        if (unitCunt >= localTriggerFromTimeData.mTargetCnt) { break; }
                                    }
                                    return tempCreateBuffs;
                                }
                                break;
                            }
                        // HP condition: passes if any WuJiang in the chosen list has an HP share
                        // meeting the threshold mTargetCnt / 10000. An mTargetTeam of -1 disables
                        // it.
                        case (int)UnitEnum.SKILL_BEIDONG_TRIGGER_FROM_TIME.SKILLBEIDONGTFT_HP:
                            {

                                if (-1 != localTriggerFromTimeData.mTargetTeam)
                                {
                                    List<Unit> unitList = new List<Unit>();
                                    // An mTargetRange of 0 checks only the owner, whatever
                                    // mTargetTeam says.
                                    if (0 == localTriggerFromTimeData.mTargetRange)
                                    {
                                        unitList.Add(mSrcUnit);
                                    }
                                    else
                                    {
                                        // TEAMMATE checks the owner, ENEMY the owner's current
                                        // target, ALL the units from GetAroundEnemies, and MONSTER
                                        // the units from GetAroundSameTeamUnits. Any other value
                                        // leaves the list empty, which fails the condition.
                                        switch (localTriggerFromTimeData.mTargetTeam)
                                        {
                                            case (int)UnitEnum.SKILL_BEIDONG_TRIGGER_FROM_TIME_TARGET.SKILLBEIDONGTFTT_TEAMMATE:
                                            {
                                                unitList.Add(mSrcUnit);
                                                break;
                                            }
                                            case (int)UnitEnum.SKILL_BEIDONG_TRIGGER_FROM_TIME_TARGET.SKILLBEIDONGTFTT_ENEMY:
                                            {
                                                Unit localTarget = mSrcUnit.Target;
                                                if (null == localTarget)
                                                {
                                                    break;
                                                }
                                                unitList.Add(localTarget);
                                                break;
                                            }
                                            case (int)UnitEnum.SKILL_BEIDONG_TRIGGER_FROM_TIME_TARGET.SKILLBEIDONGTFTT_ALL:
                                            {
                                                unitList = UnitManager.GetSingleton().GetAroundEnemies(mSrcUnit, localTriggerFromTimeData.mTargetRange, true);
                                                break;
                                            }
                                            case (int)UnitEnum.SKILL_BEIDONG_TRIGGER_FROM_TIME_TARGET.SKILLBEIDONGTFTT_MONSTER:
                                            {
                                                unitList = UnitManager.GetSingleton().GetAroundSameTeamUnits(mSrcUnit, localTriggerFromTimeData.mTargetRange, true, false);
                                                break;
                                            }
                                        }
                                    }
                                    bool judgeCondition = false;
                                    foreach (Unit localUnit in unitList)
                                    {
                                        // Units that are not WuJiang are ignored.
                                        WuJiang localWuJiang = localUnit as WuJiang;
                                        if (null == localWuJiang)
                                        {
                                            continue;
                                        }
                                        float localHp = (float)localWuJiang.Attribute.mCurHp;
                                        float localHpMax = (float)localWuJiang.Attribute.mMaxHp;
                                        // Units at zero HP or zero max HP are skipped, which also
                                        // avoids dividing by zero below.
                                        if ((0.0f == localHp) || (0.0f == localHpMax))
                                        {
                                            continue;
                                        }
                                        if (localTriggerFromTimeData.mIsLess)
                                        {
                                            // For example, mTargetCnt 3000 gives 0.3, so with
                                            // mIsLess a unit at 250 of 1000 HP (0.25) satisfies
                                            // the condition.
                                            if ((localHp / localHpMax) <= ((float)localTriggerFromTimeData.mTargetCnt / 10000.0f))
                                            {
                                                judgeCondition = true;
                                            }
                                        }
                                        else
                                        {
                                            if ((localHp / localHpMax) >= ((float)localTriggerFromTimeData.mTargetCnt / 10000.0f))
                                            {
                                                judgeCondition = true;
                                            }
                                        }
                                    }
                                    if (!judgeCondition)
                                    {
                                        return tempCreateBuffs;
                                    }
                                }
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
                // A null trigger unit means TRIGGER_TARGET groups stay empty. The cooldown
                // restarts from the accumulated clock, not from real time.
                CreateBeiDongBuff(null);
                lastTriggerTime = curTime;
            }
            return tempCreateBuffs;
        }

        /// <summary>
        /// Drops the config and the owner and sets the disposed flag, so every later trigger
        /// returns an empty list without reading either.
        /// </summary>
        public void Dispose()
        {
            this.mPropertCfg = null;
            this.mSrcUnit = null;
            this.tempCreateBuffs.Clear();
            this.mTempAddBuffUnits.Clear();
            this.mIsDisposed = true;
        }
    }
}
