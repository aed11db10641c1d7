using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Hero AI that chases: it keeps a target, walks into skill range, and casts heals ahead of
    /// attacks whenever a teammate is hurt.
    /// </summary>
    public class AiWuJiang_7 : WuJiangAiBase
    {
        private AiWuJiangFactroy mFactory = null;

        private ISkillCD mCurSkill = null;
        private int alertCount = 0;
        /// <summary>
        /// Starts equal to the cooldown, so the first target switch is allowed as soon as realtime
        /// passes twice the cooldown.
        /// </summary>
        private float mLastChangeTargetTime = 1f;
        private float mChangeTargetCD = 1f;
        private List<ISkillCD> mCDOKTempSkills = new List<ISkillCD>();
        private float mNavStopDist = 1f;

        public AiWuJiang_7(AiWuJiangFactroy aiFactory)
        {
            mFactory = aiFactory;
        }

        public override EAiType Type()
        {
            return EAiType.EAI_7;
        }

        public override void Init(Unit unit)
        {
            mWuJiang = unit as WuJiang;
            mLastChangeTargetTime = mChangeTargetCD;
            mWuJiang.SkillCollection();

        }

        public override void Update(float fDeltaTime)
        {
            if (!Enable)
                return;
            if (false == GameManager.GetSingleton().IsServerRealPVP && mLastTime > 0f)
            {
                mLastTime -= fDeltaTime;
                if (mLastTime <= 0f)
                {
                    mLastTime = 0f;
                    mWuJiang.Hurt(mWuJiang.Attribute.mCurHp, mWuJiang);
                }
            }
            EPlayerState state = (EPlayerState)mWuJiang.GetFSM().CurrentState().StateType();
            switch (state)
            {
                case EPlayerState.Idle:
                    {
                        // Heals take priority in every state. A successful cast ends this frame's
                        // handling.
                        if (tryUseHealSkill())
                            break;
                        FindTarget();
                        if (mWuJiang.Target == null || mWuJiang.Target.IsDie)
                            break;
                        AiRandomSkill();
                        if (mCurSkill == null)
                            break;
                        mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
                        if (mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                        {
                            useSkill();
                        }
                        else
                        {
                            Event evenNav = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                            evenNav.AddParam("Destination", mWuJiang.LastTrackPosition);
                            // Idle navigation stops at mNavStopDist, which is 1. Chasing in
                            // Navigation and Attack uses 2.
                            evenNav.AddParam("StopDist", mNavStopDist);
                            Singleton<EventManager>.GetSingleton().PostEvent(evenNav, mWuJiang.eventReceiver);
                        }

                    }
                    break;

                case EPlayerState.Navigation:
                    {
                        if (tryUseHealSkill())
                            break;
                        FindTarget();
                        if (mWuJiang.Target != null && !mWuJiang.Target.IsDie)
                        {
                            AiRandomSkill();
                            if (mCurSkill != null)
                            {
                                mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
                                if (mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                {
                                    useSkill();
                                }
                                else
                                {
                                    Event evenNav = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                    evenNav.AddParam("Destination", mWuJiang.LastTrackPosition);
                                    evenNav.AddParam("StopDist", 2f);
                                    Singleton<EventManager>.GetSingleton().PostEvent(evenNav, mWuJiang.eventReceiver);
                                }
                            }
                        }
                        // Once the chased target dies, navigation is cancelled and the unit goes
                        // idle.
                        if (mWuJiang.Target != null && mWuJiang.Target.IsDie)
                        {
                            Event evenIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                            Singleton<EventManager>.GetSingleton().PostEvent(evenIdle, mWuJiang.eventReceiver);
                        }
                    }
                    break;
                case EPlayerState.Attack:
                    {
                        if (!tryUseHealSkill())
                        {
                            if (mWuJiang.Target != null && !mWuJiang.Target.IsDie && mWuJiang.Target.GetActive()
                                && mWuJiang.GetDynamicModel().mCurSkill != null && mWuJiang.GetDynamicModel().mCurSkill.enableBreak == true)
                            {
                                SkillPropertyCfg tSkillCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mWuJiang.lastEnableBreakSkillid);
                                // Chaining is only allowed from a normal skill that belongs to a
                                // combo group of more than one.
                                if (null != tSkillCfg && tSkillCfg.listComboSkillGroup.Count > 1
                                    && mWuJiang.WuJiangInfo.GetSkillType(tSkillCfg) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                                {
                                    mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
                                    AiRandomSkill();
                                    if (mCurSkill != null)
                                    {
                                        if (mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                        {
                                            useSkill();
                                        }
                                        else
                                        {
                                            Event evenNav = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                            evenNav.AddParam("Destination", mWuJiang.LastTrackPosition);
                                            evenNav.AddParam("StopDist", 2f);
                                            Singleton<EventManager>.GetSingleton().PostEvent(evenNav, mWuJiang.eventReceiver);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;

            }
        }

        private void AiRandomSkill()
        {
            //判断当前技能，如果没有就找一个，如果有，就不要换目标了
            if (mCurSkill == null || !mCurSkill.IsReady)
            {
                mCurSkill = null;
                //1，AI开关控制模式，是否自振
                if (null != GetParam("EnableMingJiang") && (bool)GetParam("EnableMingJiang"))
                {
                    if (mWuJiang.mMinJiangSkill != null && mWuJiang.mMinJiangSkill.IsReady)
                    {
                        mCurSkill = mWuJiang.mMinJiangSkill;
                    }
                }
                //2,技能如果有CD，看有没有加血技能
                if (mCurSkill == null && mWuJiang.mHealSkills.Count > 0 && !Singleton<TeamManager>.GetSingleton().IsTeamFullHp(mWuJiang))
                {
                    mCDOKTempSkills.Clear();
                    int count = mWuJiang.mHealSkills.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (mWuJiang.mHealSkills[i].IsReady)
                        {
                            mCDOKTempSkills.Add(mWuJiang.mHealSkills[i]);
                        }
                    }
                    count = mCDOKTempSkills.Count;
                    if (count > 0)
                    {
                        int index = UnityEngine.Random.Range(0, count);
                        mCurSkill = mCDOKTempSkills[index];
                    }
                }

                if (mCurSkill == null && mWuJiang.mDamageSkills.Count > 0)
                {
                    mCDOKTempSkills.Clear();
                    int count = mWuJiang.mDamageSkills.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (mWuJiang.mDamageSkills[i].IsReady && mWuJiang.mDamageSkills[i].IsCanCastByMaxRange)
                        {
                            mCDOKTempSkills.Add(mWuJiang.mDamageSkills[i]);
                        }
                    }
                    count = mCDOKTempSkills.Count;
                    if (count > 0)
                    {
                        int index = UnityEngine.Random.Range(0, count);
                        mCurSkill = mCDOKTempSkills[index];
                    }
                }
                //4.如果没有CD，就使用小技能
                if (mCurSkill == null && mWuJiang.mNormalSkill.IsReady)
                {
                    mCurSkill = mWuJiang.mNormalSkill;
                }

                // With "AutoCastSpell" set to false, every pick above is replaced by the normal
                // skill, ready or not.
                if (null != GetParam("AutoCastSpell") && (bool)GetParam("AutoCastSpell") == false)
                {
                    mCurSkill = mWuJiang.mNormalSkill;
                }

            }
        }
        private void useSkill()
        {
            if (mCurSkill == null)
                return;
            //先让武将转向目标点，让玩家知道AI发动攻击了
            Vector3 dir = mWuJiang.Target.GetPosition() - mWuJiang.GetPosition();
            dir.y = 0;
            dir.Normalize();
            if (dir != Vector3.zero)
            {
                mWuJiang.SetRotation(dir);
            }

            mWuJiang.UseSkill(mCurSkill.SkillIndex, false);
            mCurSkill = null;
        }


        /// <summary>
        /// True only if a ready heal was chosen and UseSkill reports that it started. Otherwise the
        /// caller goes on with targeting.
        /// </summary>
        private bool tryUseHealSkill()
        {
            ISkillCD skill = null;
            if (mWuJiang.mHealSkills.Count > 0 && !Singleton<TeamManager>.GetSingleton().IsTeamFullHp(mWuJiang))
            {
                mCDOKTempSkills.Clear();
                int count = mWuJiang.mHealSkills.Count;
                for (int i = 0; i < count; i++)
                {
                    if (mWuJiang.mHealSkills[i].IsReady)
                    {
                        mCDOKTempSkills.Add(mWuJiang.mHealSkills[i]);
                    }
                }
                count = mCDOKTempSkills.Count;
                if (count > 0)
                {
                    int index = UnityEngine.Random.Range(0, count);
                    skill = mCDOKTempSkills[index];
                }
            }
            return (null != skill && mWuJiang.UseSkill(skill.SkillIndex, false));
        }

        /// <summary>
        /// Drops a target that is dead, inactive, on the same team, or beyond the job search
        /// distance. Then it takes the nearest attackable unit within a squared distance of 10000,
        /// a radius of 100.
        /// </summary>
        private void FindTarget()
        {
            if (mWuJiang.Target != null)
            {
                if (mWuJiang.Target.IsDie || !mWuJiang.Target.GetActive() || mWuJiang.Target.mTeam == mWuJiang.mTeam)
                {
                    mWuJiang.Target = null;
                }
            }
            if (mWuJiang.Target != null)
            {
                float dis = (mWuJiang.GetDynamicModel().GetTransform().position - mWuJiang.Target.GetDynamicModel().GetTransform().position).sqrMagnitude;
                if (dis > Singleton<UnitManager>.GetSingleton().mJobFindSqrDistance)
                {
                    mWuJiang.Target = null;
                }
            }
            Unit unit = Singleton<UnitManager>.GetSingleton().NearestCanAttackObject(mWuJiang, 10000f);
            if (unit != null)
            {
                if (mWuJiang.Target != null)
                {
                    // Switching from a still-valid target to a nearer one is limited to once per
                    // mChangeTargetCD seconds, so the unit does not flicker between targets.
                    if (mLastChangeTargetTime + mChangeTargetCD <= Time.realtimeSinceStartup)
                    {
                        mWuJiang.Target = unit;
                        mLastChangeTargetTime = Time.realtimeSinceStartup;
                    }
                }
                else
                {
                    mWuJiang.Target = unit;
                }
            }
        }

        public override bool OnEvent(Event evt)
        {
            // alertCount tracks overlapping warnings and never goes below zero.
            if (evt.GetName() == EEventName.EN_WARN_SKILLSTART)
            {
                alertCount += 1;
            }
            else if (evt.GetName() == EEventName.EN_WARN_SKILLEND)
            {
                if (alertCount > 0)
                    alertCount -= 1;
            }
            else if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                string name = evt.GetParam("SkillName") as string;
                if (name.StartsWith("Born") || name.StartsWith("Come"))
                {
                    //出生后完成，转idle
                    Event evenIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                    Singleton<EventManager>.GetSingleton().PostEvent(evenIdle, mWuJiang.eventReceiver);
                    return false;
                }
                else if (name.StartsWith("Dead"))
                {
                    Singleton<UnitManager>.GetSingleton().DestoryUnit(mWuJiang.Id);
                    return false;
                }
            }
            return true;
        }

        public override AiBase Clone(Unit unit)
        {
            return mFactory.CreateAi(Type()) as AiWuJiang_7;
        }

        public override void Destory()
        {
            base.Destory();
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }

        public override void Dispose()
        {
            mFactory = null;
            if (mWuJiang != null)
            {
                mWuJiang.mMinJiangSkill = null;
                mWuJiang.mNormalSkill = null;
                mWuJiang.mDamageSkills.Clear();
                mWuJiang.mHealSkills.Clear();
            }
            mWuJiang = null;

            mCurSkill = null;
            mCDOKTempSkills.Clear();
            base.Dispose();
        }
    }
}
