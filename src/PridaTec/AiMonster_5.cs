/*
 * Drives an escorted monster. It moves to the main player's team, carries a protect-sign effect,
 * and walks to a point given through SetDestionation. While a destination is set, Update re-posts
 * a "protect me" request every unscaled second. In Idle the monster either sends navigation
 * commands toward the destination or, with no destination, picks targets and casts skills like
 * other monsters. mStopNav pauses the walk. It is set when NavigationToPos finds no teammate
 * within 10 units and when OnSelfEvent sees a damaging skill collision with a target. Idle clears
 * it once no enemy is within 30 and a teammate is within 10. Init registers a private receiver for
 * collision events, and Dispose unregisters it.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    public class AiMonster_5 : MonsterAiBase
    {
        AiMonsterFactroy mFactory = null;

        /// <summary>
        /// Set by SetDestionation. Cleared once the monster is within a squared distance of 0.5 of
        /// the destination, about 0.71 units. While it is true, Idle never fights.
        /// </summary>
        private bool mHasDestionation = false;
        /// <summary>
        /// Pause flag. While set, Idle neither navigates nor attacks; it only checks whether the
        /// walk can resume.
        /// </summary>
        private bool mStopNav = false;
        /// <summary>
        /// A receiver separate from mMonster.eventReceiver. It routes collision events to
        /// OnSelfEvent.
        /// </summary>
        private EventReceiver eventReceiver;
        /// <summary>
        /// Seconds spent alone (no teammate within maxDistance) in Idle. It drives the repeated
        /// "alone" prompt.
        /// </summary>
        private float mYuanLiHuSongTime;
        
        /// <summary>
        /// Vector3.zero means "no destination" for the once-a-second broadcast in Update. Arrival
        /// clears only mHasDestionation, not this vector, so broadcasts go on after arrival.
        /// </summary>
        private Vector3 mNavDestination = Vector3.zero;
        private GameObject mProtectSignEffect;
        private float mFindTargetPauseTime = 0f;

        /// <summary>
        /// The alone-time in Idle must exceed this value (2 seconds) before the prompt is shown
        /// again.
        /// </summary>
        private float mYuanLiHuSongIntervalTiShiTime = 2f;

        private static float mChangeTargetCD = 1f;

        /// <summary>
        /// Radius used for every teammate check in this class.
        /// </summary>
        float maxDistance = 10f;
        /// <summary>
        /// Unscaled seconds since the last "protect me" broadcast. It is reset to 0 whenever it
        /// passes 1.
        /// </summary>
        public float mAskSomeBodyProtectMeDeltaTime = 0f;
        public override EAiType Type()
        {
            return EAiType.EAI_5;
        }

        public AiMonster_5(AiMonsterFactroy aiFactory)
        {
            mFactory = aiFactory;
        }
        /// <summary>
        /// The protect-sign effect is attached to the model's GameObject and destroyed in Destory.
        /// The monster is removed from its current team before it is added to the main player's
        /// team. Setting the static Skill flag affects all skills, so collision events are posted
        /// for every target hit. OnSelfEvent depends on those events.
        /// </summary>
        public override void Init(Unit unit)
        {
            mMonster = unit as Monster;
            mProtectSignEffect = FxEffectManager.Instance().CreateProtectSignEffectToGameObj(mMonster.GetDynamicModel().GetGameObject());
            Singleton<AiManager>.GetSingleton().Build(mMonster.Attribute.mMonsterProperty.OriName, Singleton<LuaManager>.GetSingleton().getLuaState());
            Singleton<TeamManager>.GetSingleton().RemoveFromTeam(mMonster);
            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM,mMonster);
            if (mMonster.mPlayCome && FxSkillManager.Instance().HasSkill("Come", mMonster.GetDynamicModel()))
            {
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.MoveIn, true);
            }
            else
            {
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.Idle, true);
            }
            // Not used later in this method.
            IGameState state = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play);

            eventReceiver = new EventReceiver(OnSelfEvent);
            eventReceiver.RegisterEvent(EEventName.EN_SkillCollisionTarget);
            Skill.mNeedPostEN_SkillCollisionTargetForAllTarget = true;
        }

        /// <summary>
        /// Destroys the attached effect object before the base cleanup, then queues the instance
        /// for deferred disposal.
        /// </summary>
        public override void Destory()
        {
            if (mProtectSignEffect!=null)
            {
                GameObject.Destroy(mProtectSignEffect);
            }
            base.Destory();
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }
        /// <summary>
        /// Unregisters before eventReceiver is nulled. Calling Dispose on an instance that never
        /// ran Init would throw here, because eventReceiver is still null.
        /// </summary>
        public override void Dispose()
        {
            eventReceiver.UnregisterEvent(EEventName.EN_SkillCollisionTarget);
            mFactory = null;
            mMonster = null;
            eventReceiver = null;
            base.Dispose();
        }

        /// <summary>
        /// Posts one "protect me" request straight away; Update repeats it every second afterwards.
        /// mStopNav is not reset, so a paused escort stays paused until Idle's resume check passes.
        /// </summary>
        public void SetDestionation(Vector3 pos)
        {
            mHasDestionation = true; 
            mNavDestination = pos;
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAI5_AskSomeBodyProtectMe);
            evt.AddParam("UnitID", mMonster.Id);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        public override void Update(float fDeltaTime)
        {
            if (!Enable)
            {
                return;
            }
            // Uses unscaledDeltaTime, so the rate ignores time scale. Leftover time is dropped on
            // reset: with 0.3-second frames the request goes out at 1.2 s, then again 1.2 s later.
            if (mNavDestination!=Vector3.zero)
            {
                mAskSomeBodyProtectMeDeltaTime += Time.unscaledDeltaTime;
                if (mAskSomeBodyProtectMeDeltaTime > 1)
                {
                    mAskSomeBodyProtectMeDeltaTime = 0f;
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAI5_AskSomeBodyProtectMe);
                    evt.AddParam("UnitID", mMonster.Id);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                }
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
                        // Alone and escorting: the prompt from string 100001 is posted each time
                        // the alone-time exceeds 2 seconds. Without a destination the timer keeps
                        // growing and nothing is shown.
                        if (!Singleton<UnitManager>.GetSingleton().HasAroundSameTeam(mMonster,maxDistance))
                        {
                            if (mHasDestionation && mYuanLiHuSongTime > mYuanLiHuSongIntervalTiShiTime)
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                evt.AddParam("MSG", StrTable.getStr(100001));
                                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                                mYuanLiHuSongTime = 0f;
                            }
                            else
                            {
                                mYuanLiHuSongTime += fDeltaTime;
                            }
                        }

                        // With a destination this branch always returns, so none of the targeting
                        // or skill code below runs during an escort.
                        if (mHasDestionation)
                        {
                            if (!mStopNav)
                            {
                                if ((mNavDestination - mMonster.GetPosition()).sqrMagnitude > 0.5f)
                                {
                                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_TO_POS_CMD);
                                    evt.AddParam("Destination", mNavDestination);
                                    evt.AddParam("Way", NavagitionToPosWay.Nomal);
                                    Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                                }
                                else
                                {
                                    mHasDestionation = false;
                                }
                            }
                            else
                            {
                                // The walk resumes only when no enemy is within 30 units and a
                                // teammate is back within maxDistance.
                                if (!Singleton<UnitManager>.GetSingleton().HasAroundEnemyTeam(mMonster, 30) && Singleton<UnitManager>.GetSingleton().HasAroundSameTeam(mMonster, maxDistance))
                                {
                                    mStopNav = false;
                                }
                            }
                            return;
                        }

                        // A monster with no skills does nothing more in Idle.
                        if (!mMonster.HasSkill())
                        {
                            return;
                        }

                        // Target is cleared first, so the null test below always passes.
                        // FindTarget runs on every Idle frame that gets this far, and the timer is
                        // reset each time.
                        mMonster.Target = null;
                        if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null || !mMonster.Target.GetActive() || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                        {
                            mMonster.FindTarget();
                            mFindTargetPauseTime = 0f;
                        }

                        mMonster.AiRandomSkill();
                        if (mMonster.Target != null)
                        {
                            mMonster.AiRotate();
                        }
                        if (mMonster.mCurSkill != null && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                        {
                            float timeNow = Time.realtimeSinceStartup;

                            // Same gate as the other monster AIs: elapsed real time times skill
                            // speed must strictly exceed IntervalAttack. AttackInterval moves only
                            // after a successful UseSkill.
                            if ((timeNow - mMonster.AttackInterval) * mMonster.GetSkillSpeed() > mMonster.Attribute.mMonsterProperty.IntervalAttack)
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

                // The script hook can take over the frame. Otherwise the only native check is
                // whether any teammate is still near.
                case EMonsterState.NavigationToPos:
                    {
                        if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "chase_update"))
                        {
                            return;
                        }
                        //如果概率内容没有队友的话 停止移动
                        if (!Singleton<UnitManager>.GetSingleton().HasAroundSameTeam(mMonster, maxDistance))
                        {
                            // Pauses the walk, forces Idle, and shows the alone prompt
                            // immediately. Resetting the timer makes Idle wait another 2 seconds
                            // before repeating the prompt.
                            mStopNav = true;
                            mMonster.ChangeState((int)EMonsterState.Idle, null);
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            evt.AddParam("MSG", StrTable.getStr(100001));
                            Singleton<EventManager>.GetSingleton().PostEvent(evt);
                            mYuanLiHuSongTime = 0f;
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
        /// All events on the monster's main channel are accepted and ignored; this AI reacts
        /// through OnSelfEvent instead.
        /// </summary>
        public override bool OnEvent(Event evt)
        {
            return true;
        }

        /// <summary>
        /// Handles EN_SkillCollisionTarget from the private receiver. It ignores the event when the
        /// monster is dead or has no destination, and always returns true.
        /// </summary>
        public bool OnSelfEvent(Event evt)
        {
            EEventName en = evt.GetName();
            if (en == EEventName.EN_SkillCollisionTarget)
            {
                if (mMonster.IsDie)
                {
                    return true;
                }
                if (!mHasDestionation)
                {
                    return true;
                }
                Unit target = (Unit)evt.GetParam("unit");
                Skill skill = (Skill)evt.GetParam("Skill");
                uint skillId = skill.effect.mSkillId;
                SkillPropertyCfg skillPropertyInfo = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillId);
                // Only physical, magic and POJI skill types react. Other types, or a skill id with
                // no config, change nothing.
                if (skillPropertyInfo != null)
                {
                    switch (skillPropertyInfo.fSkillType_1)
                    {
                        case SKILL_TYPE.PHY_SKILL:
                        case SKILL_TYPE.MAG_SKILL:
                        case SKILL_TYPE.POJI_SKILL:
                            // Any collision with a target stops the walk. If the monster was in
                            // Attack, it is forced back to Idle.
                            if (target != null)
                            {
                                if (mMonster.GetFSM().CurrentState().StateType() == (int)EMonsterState.Attack)
                                {
                                    mMonster.ChangeState((int)EMonsterState.Idle, null);
                                }
                                mStopNav = true;
                            }
                            // When the monster itself was hit, a fear command is posted to it with
                            // a 3-second total time, 1-second interval, radius 3 and speed-up 1.5.
                            if (target == mMonster)
                            {
                                Event evt_fear = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FEAE_CMD);
                                evt_fear.AddParam("FearAllTime", 3f);
                                evt_fear.AddParam("FearItervalTime", 1f);
                                evt_fear.AddParam("FearRadius", 3f);
                                evt_fear.AddParam("SpeedUp", 1.5f);
                                Singleton<EventManager>.GetSingleton().PostEvent(evt_fear, mMonster.eventReceiver);
                            }
                            break;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// The unit argument is not used. A new instance comes from the factory, or null if the
        /// factory returns another type.
        /// </summary>
        public override AiBase Clone(Unit unit)
        {
            return mFactory.CreateAi(Type()) as AiMonster_5;
        }
    }
}
