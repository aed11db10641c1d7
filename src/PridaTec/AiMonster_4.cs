/*
 * Runs a monster's per-frame AI through its finite-state machine. When the target is within the
 * chosen skill's hit distance it casts that skill; otherwise it sends navigation commands. Update
 * reads the FSM's current state and runs one branch for it, but a Lua hook ("idle_update" or
 * "chase_update") can take over the frame first. The target is re-picked once a second has passed
 * or as soon as the current one becomes invalid. An EN_NAVIGATION_REST event received in OnEvent
 * starts a 0.9-second cooldown that blocks new navigation commands. Init binds the monster and
 * sets its first FSM state. Destory queues the instance for disposal, and Dispose clears its
 * references.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// 优先自动施放技能，没有到攻击范围会自动寻路
    /// </summary>
    public class AiMonster_4 : MonsterAiBase
    {
        /// <summary>
        /// Factory that Clone asks for a fresh instance of the same AI type.
        /// </summary>
        AiMonsterFactroy mFactory = null;

        /// <summary>
        /// Static, so it is shared by every instance: the seconds after which Idle and Chase force
        /// a new FindTarget even when the target is still valid.
        /// </summary>
        private static float mChangeTargetCD = 1f;
        
        /// <summary>
        /// Unscaled time at which the navigation cooldown started. At 0 the cooldown counts as over
        /// once Time.unscaledTime reaches 0.9.
        /// </summary>
        private float mLastNavTime = 0f;

        /// <summary>
        /// Seconds since the last FindTarget. Update adds fDeltaTime on every enabled frame in
        /// every state, and only Idle and Chase reset it.
        /// </summary>
        private float mFindTargetPauseTime = 0f;
        public override EAiType Type()
        {
            return EAiType.EAI_4;
        }

        public AiMonster_4(AiMonsterFactroy aiFactory)
        {
            mFactory = aiFactory;
        }

        /// <summary>
        /// The unit is cast with "as". If it is not a Monster, mMonster is null and the member
        /// accesses below throw NullReferenceException. The Lua AI is built for the monster's
        /// OriName. The FSM starts in MoveIn only when the monster is flagged to play its entrance
        /// and its model has a "Come" skill; otherwise it starts in Idle.
        /// </summary>
        public override void Init(Unit unit)
        {
            mMonster = unit as Monster;
            Singleton<AiManager>.GetSingleton().Build(mMonster.Attribute.mMonsterProperty.OriName,Singleton<LuaManager>.GetSingleton().getLuaState());
            if (mMonster.mPlayCome && FxSkillManager.Instance().HasSkill("Come", mMonster.GetDynamicModel()))
            {
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.MoveIn, true);
            }
            else
            {
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.Idle, true);
            }
        }

        /// <summary>
        /// Runs only while Enable is true. The monster's FSM state picks the branch, and states
        /// without a case (for example MoveIn) do nothing here.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            if (!Enable)
            {
                return;
            }
            EMonsterState state = (EMonsterState)mMonster.GetFSM().CurrentState().StateType();
            // Accumulated before the switch, so time spent in Attack or Move also counts toward
            // the next forced retarget.
            mFindTargetPauseTime += fDeltaTime;
            switch (state)
            {
                case EMonsterState.Idle:
                    {
                        // A true result means the script handled this frame, and all native Idle
                        // logic is skipped.
                        if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "idle_update"))
                        {
                            return;
                        }
                        // Retargets on the one-second timer, or when the target is missing,
                        // inactive, dead or now on the monster's own team.
                        if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null || !mMonster.Target.GetActive() || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                        {
                            
                            mMonster.FindTarget();
                            
                            mFindTargetPauseTime = 0f;
                        }
                        // Chooses mCurSkill before the range check below, so the hit distance
                        // tested belongs to the skill just picked.
                        mMonster.AiRandomSkill();
                        if (mMonster.Target!=null)
                        {
                            mMonster.AiRotate();
                        }
                        // The cast is gated by real time scaled by skill speed, and the result
                        // must be strictly greater than IntervalAttack. Example: IntervalAttack 2,
                        // skill speed 1.5, last attack at 10.0. At 11.3 the product is 1.3 × 1.5 =
                        // 1.95, so no cast; at 11.5 it is 2.25, so the skill fires.
                        if (mMonster.mCurSkill != null && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                        {
                            float timeNow = Time.realtimeSinceStartup;

                            if ((timeNow - mMonster.AttackInterval)*mMonster.GetSkillSpeed() > mMonster.Attribute.mMonsterProperty.IntervalAttack)
                            {
                                bool UsedSkill = mMonster.UseSkill();
                                if (UsedSkill)
                                {
                                    // The timestamp moves only when UseSkill succeeds, so a failed
                                    // cast is retried on the next Idle frame.
                                    mMonster.AttackInterval = Time.realtimeSinceStartup;
                                }
                            }
                        }
                        else if (!IsNavInCD() && mMonster.Target != null && !mMonster.Target.IsDie && mMonster.Target.GetActive())
                        {
                            // Out of hit range (or no skill chosen), the navigation cooldown is
                            // over and the target is alive and active, so a navigation command
                            // goes to the monster's own receiver.
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                        }
                        else if (!IsNavInCD() && mMonster.MeetDistanceToChaseUnit(mMonster.Target))
                        {
                            // Reached only when the branch above failed. For example, the target
                            // is inactive or dead but MeetDistanceToChaseUnit still accepts it, so
                            // navigation is requested anyway.
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                        }
                        break;
                    }
                // Chase runs the same retarget and skill choice as Idle, but it never sends
                // navigation. It only casts, or drops back to Idle.
                case EMonsterState.Chase:
                {
                        if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "chase_update"))
                        {
                            return;
                        }
                        if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null || !mMonster.Target.GetActive()  || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                        {
                            
                            mMonster.FindTarget();
                            
                            mFindTargetPauseTime = 0f;
                        }
                        
                        mMonster.AiRandomSkill();
                        if (mMonster.mCurSkill != null && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                        {
                            float timeNow = Time.realtimeSinceStartup;

                            // This check uses >=, while Idle uses >. An elapsed value exactly
                            // equal to IntervalAttack casts here but would wait in Idle.
                            if ((timeNow - mMonster.AttackInterval) * mMonster.GetSkillSpeed() >= mMonster.Attribute.mMonsterProperty.IntervalAttack)
                            {
                                bool UsedSkill = mMonster.UseSkill();
                                if (UsedSkill)
                                {
                                    mMonster.AttackInterval = Time.realtimeSinceStartup;
                                }
                            }
                            else
                            {
                                // In range but the interval has not elapsed, so the monster
                                // returns to Idle. When out of range nothing is sent here and the
                                // FSM stays in Chase.
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                                Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                            }
                        }

                        break;
                    }
                case EMonsterState.Attack:
                {
                        // Acts only when the skill now playing on the model is marked breakable
                        // and a live target exists. Otherwise the attack plays out untouched.
                        if (mMonster.Target != null && !mMonster.Target.IsDie && mMonster.GetDynamicModel().mCurSkill != null && mMonster.GetDynamicModel().mCurSkill.enableBreak)
                        {
                            // The config is looked up by lastEnableBreakSkillid, not by the id of
                            // the skill now playing.
                            SkillPropertyCfg cfg =
                                Singleton<SkillPropertyCfgMgr>.GetSingleton()
                                    .GetPropertyCfg(mMonster.lastEnableBreakSkillid);
                            // Only combo groups with more than one entry are handled, and only
                            // when the skill counts as the monster's normal skill type.
                            if (cfg != null && cfg.listComboSkillGroup.Count > 1)
                            {
                                if (mMonster.GetSkillType(cfg) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                                {
                                    // The last id in the combo group means the combo is finished.
                                    // The attack timestamp is reset so Idle waits a full interval,
                                    // and Idle is requested.
                                    if (cfg.uId == cfg.listComboSkillGroup[cfg.listComboSkillGroup.Count - 1])
                                    {
                                        mMonster.AttackInterval = Time.realtimeSinceStartup;
                                        Event evt =
                                            Singleton<EventManager>.GetSingleton().CreateEvent(
                                                EEventName.EN_IDLE_CMD);
                                        Singleton<EventManager>.GetSingleton().PostEvent(evt, mMonster.eventReceiver);
                                        return;
                                    }
                                    else
                                    {
                                        // Mid-combo, the next skill is chosen and cast if it
                                        // reaches the target; otherwise the monster returns to
                                        // Idle. The UseSkill result is ignored, and AttackInterval
                                        // is left untouched until the combo ends.
                                        mMonster.AiRandomSkill();
                                        if (mMonster.mCurSkill != null &&
                                            mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                                        {
                                            mMonster.UseSkill();
                                        }
                                        else
                                        {
                                            Event evt =
                                                Singleton<EventManager>.GetSingleton().CreateEvent(
                                                    EEventName.EN_IDLE_CMD);
                                            Singleton<EventManager>.GetSingleton()
                                                .SendEvent(evt, mMonster.eventReceiver);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                // This AI never stays in plain Move: every frame in that state sends an Idle
                // command.
                case EMonsterState.Move:
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                        break;
                    }
            }
        }

        /// <summary>
        /// Always reports the event as handled. Only EN_NAVIGATION_REST has an effect, which is to
        /// start the navigation cooldown.
        /// </summary>
        public override bool OnEvent(Event evt)
        {
            EEventName en = evt.GetName();
            if (en == EEventName.EN_NAVIGATION_REST)
            {
                StartNavCD();
            }
            return true;
        }

        /// <summary>
        /// The unit argument is not used. The factory builds a new instance of this type, and the
        /// "as" cast yields null if the factory returns another type.
        /// </summary>
        public override AiBase Clone(Unit unit)
        {
            return mFactory.CreateAi(Type()) as AiMonster_4;
        }

        private void StartNavCD()
        {
            mLastNavTime = Time.unscaledTime;
        }

        /// <summary>
        /// True for 0.9 unscaled seconds after StartNavCD. During that time Idle sends no
        /// navigation commands.
        /// </summary>
        private bool IsNavInCD()
        {
            return Time.unscaledTime - mLastNavTime < 0.9f;
        }

        /// <summary>
        /// Hands the instance to DisposeManager after the base cleanup, instead of disposing it
        /// here.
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
