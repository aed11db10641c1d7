/*
 * Drives a monster that players cannot target and that does not rotate through AI. Init moves it
 * to the main player's team, so FindTarget runs from that side. Each Idle frame it re-picks a
 * target and casts the randomly chosen skill when the target is in range and the attack interval
 * has passed. A negative AttackInterval lets the first cast through. Move is turned straight back
 * into Idle.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    public class AiMonster_8 : MonsterAiBase
    {
        AiMonsterFactroy mFactory = null;

        private static float mChangeTargetCD = 1f;

        private float mFindTargetPauseTime = 0f;

        public override EAiType Type()
        {
            return EAiType.EAI_8;
        }

        public AiMonster_8(AiMonsterFactroy aiFactory)
        {
            mFactory = aiFactory;
        }

        /// <summary>
        /// The monster leaves its current team before joining MAINPLAYER_TEAM. This happens before
        /// the Lua AI is built and the first FSM state (MoveIn or Idle) is chosen.
        /// </summary>
        public override void Init(Unit unit)
        {
            mMonster = unit as Monster;
            mMonster.mIsRegionMonster = false;
            mMonster.mCanBeTarget = false;//can not be players target
            mMonster.mNoRotateAI = true;
            mMonster.setInWuDi(true, true);
            mMonster.mUseRadius = false;
            Singleton<TeamManager>.GetSingleton().RemoveFromTeam(mMonster);
            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, mMonster);
            Singleton<AiManager>.GetSingleton().Build(mMonster.Attribute.mMonsterProperty.OriName, Singleton<LuaManager>.GetSingleton().getLuaState());
            if (mMonster.mPlayCome && FxSkillManager.Instance().HasSkill("Come", mMonster.GetDynamicModel()))
            {
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.MoveIn, true);
            }
            else
            {
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.Idle, true);
            }
        }

        public override void Update(float fDeltaTime)
        {
            if (!Enable)
            {
                return;
            }
            EMonsterState state = (EMonsterState)mMonster.GetFSM().CurrentState().StateType();
            mFindTargetPauseTime += fDeltaTime;
            switch (state)
            {
                case EMonsterState.Idle:
                    {
                        if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "idle_update"))
                        {
                            return;
                        }
                        // Clearing Target makes the null test below always pass, so FindTarget
                        // runs on every Idle frame that reaches here and the timer is reset each
                        // time.
                        mMonster.Target = null;
                        if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null || !mMonster.Target.GetActive() || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                        {

                            mMonster.FindTarget();

                            mFindTargetPauseTime = 0f;
                        }
                        mMonster.AiRandomSkill();
                        if (mMonster.mCurSkill != null && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                        {
                            float timeNow = Time.realtimeSinceStartup;
                            // A negative AttackInterval casts without waiting. Otherwise elapsed
                            // real time times skill speed must strictly exceed IntervalAttack.
                            // AttackInterval is updated only after a successful UseSkill.
                            if (mMonster.AttackInterval < 0f ||(timeNow - mMonster.AttackInterval) * mMonster.GetSkillSpeed() > mMonster.Attribute.mMonsterProperty.IntervalAttack)
                            {
                                bool UsedSkill = mMonster.UseSkill();
                                if (UsedSkill)
                                {
                                    mMonster.AttackInterval = Time.realtimeSinceStartup;
                                }
                            }
                        }
                        break;
                    }
                // Plain Move is never kept: an Idle command is sent every frame in that state.
                case EMonsterState.Move:
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                        break;
                    }
            }
        }

        /// <summary>
        /// All events are accepted and ignored.
        /// </summary>
        public override bool OnEvent(Event evt)
        {
            return true;
        }
        /// <summary>
        /// The unit argument is not used. The factory supplies a new instance, or null if it
        /// returns another type.
        /// </summary>
        public override AiBase Clone(Unit unit)
        {
            return mFactory.CreateAi(Type()) as AiMonster_8;
        }

        /// <summary>
        /// Queues the instance for deferred disposal after the base cleanup.
        /// </summary>
        public override void Destory()
        {
            base.Destory();
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }
        /// <summary>
        /// Drops the factory and monster references before the base dispose.
        /// </summary>
        public override void Dispose()
        {
            mFactory = null;
            mMonster = null;
            base.Dispose();
        }
    }
}
