/*
 * Groups battle units into teams, keeps same-team collisions and HP-bar sprites in step with
 * membership, and runs each team's timed JiHuo state. TeamManager builds five fixed Team objects
 * and routes most calls to the team found from a unit's mTeam or a given UNIT_TEAM; lookups that
 * miss return a default value. AddToTeam removes a unit from its old team first, so a unit sits in
 * one team at a time. JiHuo runs as SetJiHuoTarget, then StartJiHuo, then Team.Update on each
 * call, which counts the run and the cooldown down and ends the run with EN_INPUT_JIHUO_END.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class Team
    {
        /// <summary>
        /// Each member pairs a unit with the collide flag that resetIgnoreCollision reads; lookups
        /// find members by unit reference.
        /// </summary>
        List<TeamMember> mMembers = new List<TeamMember>();
        List<Buff> mTempBuffs = new List<Buff>();

        private UNIT_TEAM mTeamEM;

        // 集火相关数据
        private bool mIsJiHuo = false;
        private float mJiHuoRunCurTime = 0;
        private float mJiHuoCDCurTime = 0;
        /// <summary>
        /// Seconds spent not running since the last SetJiHuoTarget or StartJiHuo; past 2 seconds
        /// the pooled particle is returned.
        /// </summary>
        private float mJiHuoNoStartTime;
        private Unit mJiHuoTarget = null;
        private GameObject mJiHuoParticleGO = null;
        /// <summary>
        /// Defaults only; ResetJiHuo, run by the constructor, replaces both this and mJiHuoCD with
        /// FightCfg values.
        /// </summary>
        private float mJiHuoLastTime = 10;
        private float mJiHuoCD = 5;
        /// <summary>
        /// When true, a run ends only when its time is up; when false, it also ends as soon as the
        /// target is gone, dead or no longer targetable.
        /// </summary>
        public bool mAutoChangeTarget = true;

        internal Team(UNIT_TEAM teamEM)
        {
            mTeamEM = teamEM;
            ResetJiHuo();
        }

        internal void addUnit(Unit unit, bool collide = true)
        {
            // The member is added before resetIgnoreCollision and buildRelationShip so both see
            // it; buildRelationShip is also called on the new member itself.
            mMembers.Add(new TeamMember(unit, collide));
            unit.mTeam = mTeamEM;
            resetIgnoreCollision(unit);

            // 设置血条
            UISprite sprite = unit._headHp.HeadHpSilder.foregroundWidget as UISprite;
            // Main-player-team units get one HP-bar sprite and every other team gets another.
            if (mTeamEM == UNIT_TEAM.MAINPLAYER_TEAM)
            {
                sprite.spriteName = "ZDJM_xuetiao_lv";
            }
            else
            {
                sprite.spriteName = "ZDJM_xuetiao_hong";
            }

            buildRelationShip(unit);
        }

        internal void buildRelationShip(Unit unit)
        {
            int count = mMembers.Count;
            for (int i = 0; i < count; i++)
            {
                mMembers[i].buildRelationShip(unit);
            }
        }

        internal void removeUnit(Unit unit)
        {
            // A unit that is not found still has its mTeam set to NONE.
            TeamMember tm = mMembers.Find(delegate (TeamMember x)
            {
                return x.mUnit == unit;
            });

            if (tm != null)
            {
                mMembers.Remove(tm);
            }

            unit.mTeam = UNIT_TEAM.NONE;
        }

        //设置同队间碰撞
        internal void resetIgnoreCollision(Unit unit)
        {
            TeamMember tm = mMembers.Find(delegate (TeamMember x)
            {
                return x.mUnit == unit;
            });

            if (tm != null)
            {
                int count = mMembers.Count;
                for (int i = 0; i < count; ++i)
                {
                    if (mMembers[i].mUnit != unit)
                    {
                        // Pairs where either unit is dead or inactive are skipped and keep their
                        // previous collision setting.
                        if (!mMembers[i].mUnit.IsDie && !unit.IsDie && unit.GetActive() && mMembers[i].mUnit.GetActive())
                        {
                            // Collision is ignored unless both have collide set; e.g. a new unit
                            // with collide false against a member with true gives ignore, and two
                            // true flags turn collision back on.
                            if (!(tm.mCollide && mMembers[i].mCollide))
                            {
                                Physics.IgnoreCollision(mMembers[i].mUnit.GetDynamicModel().GetGameObject().GetComponent<Collider>(), unit.GetDynamicModel().GetGameObject().GetComponent<Collider>());
                            }
                            else
                            {
                                Physics.IgnoreCollision(mMembers[i].mUnit.GetDynamicModel().GetGameObject().GetComponent<Collider>(), unit.GetDynamicModel().GetGameObject().GetComponent<Collider>(), false);
                            }
                        }
                    }
                }
            }
        }

        internal void setCollisionWithTeam(Unit unit, bool collide)
        {
            TeamMember tm = mMembers.Find(delegate (TeamMember x)
            {
                return x.mUnit == unit;
            });

            if (tm != null)
            {
                tm.mCollide = collide;
            }

            // Runs even when the unit is not a member, in which case resetIgnoreCollision finds
            // nothing and returns.
            resetIgnoreCollision(unit);
        }

        internal bool IsAllMemberFullHp()
        {
            bool temResult = true;
            int count = mMembers.Count;
            for (int i = 0; i < count; i++)
            {
                // Dead and inactive members are ignored, and an empty team counts as full HP.
                if (!mMembers[i].mUnit.IsDie && mMembers[i].mUnit.GetActive() && mMembers[i].mUnit.Attribute.mCurHp < mMembers[i].mUnit.Attribute.mMaxHp)
                {
                    temResult = false;
                    break;
                }
            }

            return temResult;
        }

        internal bool HasMember(Unit unit)
        {
            bool temResult = false;
            int count = mMembers.Count;
            for (int i = 0; i < count; i++)
            {
                if (mMembers[i].mUnit == unit)
                {
                    temResult = true;
                    break;
                }
            }

            return temResult;
        }


        public Unit JiHuoTarget
        {
            get
            {
                // A dead target is dropped when read, so the getter returns null from then on.
                if (mJiHuoTarget != null && mJiHuoTarget.IsDie)
                {
                    mJiHuoTarget = null;
                }

                return mJiHuoTarget;
            }
        }

        public void SetJiHuoTarget( Unit jihuoTarget)
        {
            // Restarts the 2-second clean-up timer, so a target marked before StartJiHuo keeps its
            // particle for that long.
            mJiHuoNoStartTime = 0;
            // One particle per team: the old one goes back to the pool before a new one is taken.
            if (mJiHuoParticleGO != null)
            {
                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mJiHuoParticleGO);
                mJiHuoParticleGO = null;
            }

            // The main player team and every other team use different effect names.
            if (mTeamEM == UNIT_TEAM.MAINPLAYER_TEAM)
            {
                mJiHuoParticleGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_lw_jujihuo_difang").ParticleGO;
            }
            else
            {
                mJiHuoParticleGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_lw_jujihuo_wofang").ParticleGO;
            }

            mJiHuoTarget = jihuoTarget;

            if (mJiHuoParticleGO != null)
            {
                // Parenting to the target's transform, 0.6 units above its origin, makes the
                // effect follow the target.
                mJiHuoParticleGO.transform.parent = mJiHuoTarget.GetDynamicModel().GetTransform() ;
                mJiHuoParticleGO.transform.localPosition = new Vector3(0, 0.6f, 0);
            }
        }

        public float JiHuoRunCurTime
        {
            get
            {
                return mJiHuoRunCurTime;
            }
        }

        public float JiHuoCDCurTime
        {
            get
            {
                return mJiHuoCDCurTime;
            }
        }

        public bool IsJiHuo
        {
            get
            {
                return mIsJiHuo;
            }
        }

        public void Update(float fDeltaTime)
        {
            if (mIsJiHuo)
            {
                if (mAutoChangeTarget)
                {
                    // Unscaled time makes runs and cooldowns advance in real time regardless of
                    // Time.timeScale. The >= 0 test lets the count go below zero before the run
                    // ends, one Update later; e.g. 0.01 left minus 0.02 gives -0.01, and the next
                    // call ends the run.
                    if (mJiHuoRunCurTime >= 0)
                    {
                        mJiHuoRunCurTime -= Time.unscaledDeltaTime;
                    }
                    else
                    {
                        // Ending a run clears the flag, sends EN_INPUT_JIHUO_END, drops the target
                        // and returns the particle; the branch below does the same.
                        mIsJiHuo = false;
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INPUT_JIHUO_END);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt);

                        mJiHuoTarget = null;

                        if (mJiHuoParticleGO != null)
                        {
                            Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mJiHuoParticleGO);
                            mJiHuoParticleGO = null;
                        }
                    }
                }
                else
                {
                    if (mJiHuoRunCurTime >= 0 && mJiHuoTarget != null && !mJiHuoTarget.IsDie && mJiHuoTarget.mCanBeTarget)
                    {
                        mJiHuoRunCurTime -= Time.unscaledDeltaTime;
                    }
                    else
                    {
                        mIsJiHuo = false;
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INPUT_JIHUO_END);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt);

                        mJiHuoTarget = null;

                        if (mJiHuoParticleGO != null)
                        {
                            Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mJiHuoParticleGO);
                            mJiHuoParticleGO = null;
                        }
                    }
                }
            }
            else
            {
                // Returns a particle left by a SetJiHuoTarget that no run followed within 2
                // seconds.
                mJiHuoNoStartTime += Time.unscaledDeltaTime;
                if (mJiHuoNoStartTime > 2)
                {
                    if (mJiHuoParticleGO != null)
                    {
                        Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mJiHuoParticleGO);
                        mJiHuoParticleGO = null;
                    }
                }
            }

            // The cooldown counts down whether or not a run is active.
            if (mJiHuoCDCurTime > 0)
                mJiHuoCDCurTime -= Time.unscaledDeltaTime;
        }

        public bool IsJiHuoReady()
        {
            // Example: with a 10-second run and a 5-second cooldown, the cooldown reaches 0
            // mid-run, yet this stays false until the run ends.
            if (!mIsJiHuo && mJiHuoCDCurTime <= 0)
                return true;
            return false;
        }

        public void StartJiHuo(Unit hanhuaWJ, bool autoChangeTarget = true, int jihuotime = 0)
        {
            // The cooldown starts with the run, not after it.
            mJiHuoCDCurTime = mJiHuoCD;

            mIsJiHuo = true;
            // A jihuotime of 0 selects the configured duration.
            mJiHuoRunCurTime = jihuotime == 0 ? mJiHuoLastTime : jihuotime;

            mJiHuoNoStartTime = 0;

            // A particle already placed by SetJiHuoTarget is kept; otherwise a new one is taken
            // from the pool without being parented to any target.
            if (mJiHuoParticleGO == null)
            {
                if (mTeamEM == UNIT_TEAM.MAINPLAYER_TEAM)
                {
                    mJiHuoParticleGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_lw_jujihuo_difang").ParticleGO;
                }
                else
                {
                    mJiHuoParticleGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_lw_jujihuo_wofang").ParticleGO;
                }
            }

            int size = mMembers.Count;
            for (int index = 0; index < size; ++index)
            {
                // Members take whatever mJiHuoTarget holds now, null included, so SetJiHuoTarget
                // has to come first for them to get a target.
                mMembers[index].mUnit.Target = mJiHuoTarget;
            }

            mAutoChangeTarget = autoChangeTarget;
        }

        public void ResetJiHuo()
        {
            mIsJiHuo = false;
            mJiHuoLastTime = Singleton<FightCfg>.GetSingleton().mJiHuoLastTime ;//设置集火持续时间
            mJiHuoRunCurTime = 0;
            mJiHuoCD = Singleton<FightCfg>.GetSingleton().mJiHuoCD;//cd 时间
            // Only a log: the values are kept even when the cooldown is shorter than the run.
            if( mJiHuoCD < mJiHuoLastTime)
            {
                Debug.Log ("mJiHuoCD must > mJiHuoLastTime!");
            }
            mJiHuoCDCurTime = 0;
            mJiHuoTarget = null;
        }
    };

    public class TeamManager : Singleton<TeamManager>
    {
        Dictionary<UNIT_TEAM, Team> mTeams = new Dictionary<UNIT_TEAM, Team>();

        List<Buff> mTempBuffs = new List<Buff>();

        public TeamManager()
        {
            // Only these five teams exist, so calls for a unit whose mTeam is any other value find
            // no team and return their default.
            mTeams.Add(UNIT_TEAM.MAINPLAYER_TEAM, new Team(UNIT_TEAM.MAINPLAYER_TEAM));
            mTeams.Add(UNIT_TEAM.WUJIANG_TEAM_1, new Team(UNIT_TEAM.WUJIANG_TEAM_1));
            mTeams.Add(UNIT_TEAM.WUJIANG_TEAM_2, new Team(UNIT_TEAM.WUJIANG_TEAM_2));
            mTeams.Add(UNIT_TEAM.MONSTER_TEAM_1, new Team(UNIT_TEAM.MONSTER_TEAM_1));
            mTeams.Add(UNIT_TEAM.MONSTER_TEAM_2, new Team(UNIT_TEAM.MONSTER_TEAM_2));
        }

        public void AddToTeam(UNIT_TEAM teamEM, Unit unit, bool collide = true)
        {
            Team team = null;

            if (mTeams.TryGetValue(teamEM, out team))
            {
                if (unit != null)
                {
                    // Leaving the old team first, with Target cleared, keeps a unit in one team; a
                    // unit with no team passes through RemoveFromTeam unchanged.
                    this.RemoveFromTeam(unit);
                    unit.Target = null;
                    team.addUnit(unit, collide);
                    return;
                }
                else
                {
                    Debug.LogError("unit == null !!!");
                }
            }
            else
            {
                Debug.LogError(teamEM.ToString() + " should create Team first!!");
            }
        }

        public void RemoveFromTeam(Unit unit)
        {
            Team team = null;
            if (mTeams.TryGetValue(unit.mTeam, out team))
            {
                unit.Target = null;
                team.removeUnit(unit);
            }
        }

        public void ResetIgnoreCollision(Unit unit)
        {
            Team team = null;
            if (mTeams.TryGetValue(unit.mTeam, out team))
            {
                team.resetIgnoreCollision(unit);
            }
        }

        public void SetCollisionWithTeam(Unit unit, bool collide)
        {
            Team team = null;
            if (mTeams.TryGetValue(unit.mTeam, out team))
            {
                team.setCollisionWithTeam(unit, collide);
            }
        }

        public bool IsTeamFullHp(Unit unit)
        {
            // Returns true when the unit's team is not found.
            bool temResult = true;

            Team team = null;
            if (mTeams.TryGetValue(unit.mTeam, out team))
            {
                temResult = team.IsAllMemberFullHp();
            }
            return temResult;
        }

        public bool IsSameTeam(Unit unit1, Unit unit2)
        {
            bool temResult = false;

            Team team = null;
            // Membership is checked only in unit1's team, by reference.
            if (mTeams.TryGetValue(unit1.mTeam, out team))
            {
                if (team.HasMember(unit2))
                {
                    temResult = true;
                }
            }

            return temResult;
        }

        public void Update(float fDeltaTime)
        {
            foreach (var pair in mTeams)
            {
                pair.Value.Update(fDeltaTime);
            }
        }

        public bool IsJiHuoReady(UNIT_TEAM teamEM)
        {
            Team team = null;
            if (mTeams.TryGetValue(teamEM, out team))
            {
                return team.IsJiHuoReady();
            }
            return false;
        }

        /// <summary>
        /// Returns the team's remaining cooldown seconds, or 0 when the team is missing.
        /// </summary>
        public float JiHuoLeftTime(UNIT_TEAM teamEM)
        {
            Team team = null;
            if (mTeams.TryGetValue(teamEM, out team))
            {
                return team.JiHuoCDCurTime;
            }
            return 0;
        }

        public void SetJiHuoTarget(UNIT_TEAM teamEM, Unit target)
        {
            Team team = null;
            if (mTeams.TryGetValue(teamEM, out team))
            {
                team.SetJiHuoTarget(target);
            }
        }

        public void StartJiHuo(UNIT_TEAM teamEM, Unit hanhuaWJ, bool autoChangeTarget = true, int jihuotime = 0)
        {
            Team team = null;
            if (mTeams.TryGetValue(teamEM, out team))
            {
                team.StartJiHuo( hanhuaWJ, autoChangeTarget,jihuotime);
            }
        }

        public bool IsJiHuo(Unit unit)
        {
            Team team = null;
            if (mTeams.TryGetValue(unit.mTeam, out team))
            {
                return team.IsJiHuo;
            }
            return false;
        }

        public bool AutoChangeTarget(Unit unit)
        {
            Team team = null;
            if(mTeams.TryGetValue(unit.mTeam,out team))
            {
                return team.mAutoChangeTarget;
            }
            // A missing team gives true, the same as the field's initial value.
            return true;
        }

        public Unit JiHuoTarget(Unit unit)
        {
            Team team = null;
            if(mTeams.TryGetValue(unit.mTeam,out team))
            {
                return team.JiHuoTarget;
            }
            return null;
        }
        public Team GetTeam(UNIT_TEAM eTeam)
        {
            Team team = null;
            if(mTeams.TryGetValue(eTeam,out team))
            {
                return team;
            }
            return null;
        }
    };
}
