/*
 * Drives a single unit's combat and movement AI. Each frame it reads the unit's state machine and
 * sends commands back to the unit as navigation, idle or skill-use calls. Update first runs any
 * mode set by a player command through OnEvent: attack a picked unit, attack-move to a point, or
 * move to a point. Those modes run even when the AI is disabled. Otherwise, if enabled, it finds a
 * target and picks a ready skill in priority order. It casts when in range, chases the target
 * otherwise, and with no target heads for the region portal, the last area or a follow target.
 * mCurSkill is shared state: it is filled by AiRandomSkill or a flow and cleared by useSkill. Init
 * must run before anything else, and Destory queues Dispose, which also empties the unit's own
 * skill lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Holds no unit until Init runs; every method reads mWuJiang without a null check, so an
    /// instance must not be updated or given events before Init.
    /// </summary>
    public class AiWuJiang_1 : WuJiangAiBase
    {
        /// <summary>
        /// Used only by Clone to build a fresh AI of the same type; Dispose sets it to null, so
        /// Clone cannot run after disposal.
        /// </summary>
        private AiWuJiangFactroy mFactory;

        /// <summary>
        /// Realtime stamp (Time.realtimeSinceStartup) that opens the arena retarget window in
        /// FindTarget. Init sets it to mChangeTargetCD, so with the default of 3 the first window
        /// opens once realtime reaches 3 + 3 = 6 seconds.
        /// </summary>
        private float mLastChangeTargetTime = 1.0f;

        /// <summary>
        /// Seconds between arena retargets: with a stamp of 10.0, FindTarget may swap targets again
        /// once realtime is 13.0 or later.
        /// </summary>
        private float mChangeTargetCD = 3.0f;

        /// <summary>
        /// The AI's own receiver, which routes events to OnEvent. It is separate from
        /// mWuJiang.eventReceiver, the receiver that all navigation and idle commands in this class
        /// are sent to.
        /// </summary>
        private EventReceiver eventReceiver;

        //当前技能
        private ISkillCD mCurSkill;

        /// <summary>
        /// Commanded mode set by OnEvent. Only AttackPickedTarget, AttackToPickedPos and
        /// NaviToPickedPos change Update's path; any other value, including NONE, lets the
        /// autonomous logic run.
        /// </summary>
        public WJ_AI_STATE mState;

        /// <summary>
        /// Unit to attack in the commanded flows, set by the pick-target command or found by the
        /// cone scan in DoAttackToPickPosFlow; cleared when it dies or a new position command
        /// arrives.
        /// </summary>
        private Unit mPickedTarget;

        /// <summary>
        /// Destination of the two position commands. The flows treat Vector3.zero as having no
        /// destination and drop mState back to NONE.
        /// </summary>
        private Vector3 mPickedDestination = Vector3.zero;

        /// <summary>
        /// Reused output of the ground raycast that puts the last-area destination onto the ground.
        /// </summary>
        private RaycastHit mHit;

        /// <summary>
        /// Scratch list shared by AiRandomSkill and tryUseHealSkill. Each pass clears it before
        /// filling, so it only ever holds the ready candidates of the current pick.
        /// </summary>
        private List<ISkillCD> mCDOKTempSkills = new List<ISkillCD>();

        /// <summary>
        /// Net count of skill-warning start events minus end events, floored at zero by OnEvent.
        /// While it is above zero, the attack-move flow does not scan for new enemies.
        /// </summary>
        int alertCount;

        /// <summary>
        /// Set once the navigation command toward mPickedDestination has been sent, so each
        /// position command sends it only once. It is reset when a new position command or a
        /// navigation stop arrives.
        /// </summary>
        private bool mNaviToIsInExcute;

        /// <summary>
        /// Unit to escort, set by the protect-me event. While set, the no-target fallback navigates
        /// to this unit instead of the region portal or the last area.
        /// </summary>
        public Unit mFollowTarget = null;

        //在视野范围之外时，导航移动的停止距离值
        private float mNavStopDist = 1;

        private float mFollowDistance = 3;

        /// <summary>
        /// Seconds accumulated by Update since the last forced retarget. Each Attack-state frame
        /// sets it back to zero, so the forced retarget only happens after 5 seconds spent outside
        /// Attack.
        /// </summary>
        public float mLastAtackMuBiaoTime;

        /// <summary>
        /// Only stores the factory; the unit, receiver and skill lists are bound later by Init.
        /// </summary>
        public AiWuJiang_1(AiWuJiangFactroy aiFactory)
        {
            mFactory = aiFactory;
        }

        /// <summary>
        /// Clone passes this value back to the factory, so it must match the kind the factory
        /// builds for this class.
        /// </summary>
        public override EAiType Type()
        {
            return EAiType.EAI_1;
        }

        /// <summary>
        /// Binds this AI to a unit. The unit must be a WuJiang, because the result of the as cast
        /// is used right away without a check.
        /// </summary>
        public override void Init(Unit unit)
        {
            mWuJiang = unit as WuJiang;
            // The stamp starts at the cooldown value and not at the current time, so the first
            // arena retarget waits until realtime reaches twice the cooldown.
            mLastChangeTargetTime = mChangeTargetCD;

            // Called before any skill list is read; Update, AiRandomSkill and tryUseHealSkill then
            // read mNormalSkill, mDamageSkills and mHealSkills from the unit.
            mWuJiang.SkillCollection();

            // OnEvent is the callback; only the protect-me event name is registered here, and
            // Dispose unregisters that same name.
            eventReceiver = new EventReceiver(OnEvent);

            eventReceiver.RegisterEvent(EEventName.EN_MAI5_AskSomeBodyProtectMe);
        }

        /// <summary>
        /// Runs once per frame. The three commanded flows are checked first and return early, so
        /// they take over the unit whether or not Enable is set.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            if (mState == WJ_AI_STATE.AttackPickedTarget)
            {
                DoAttackPickedTargetFlow();
                return;
            }

            if (mState == WJ_AI_STATE.AttackToPickedPos)
            {
                DoAttackToPickPosFlow();
                return;
            }

            if (mState == WJ_AI_STATE.NaviToPickedPos)
            {
                DoNaviToPickPosFlow();
                return;
            }

            if (!Enable && !Singleton<InputManager>.GetSingleton().JoyStickMode)
            {
                return;
            }

            // The autonomous logic below only runs while Enable is true.
            if (!Enable)
            {
                return;
            }

            // The state machine's current state decides which branch runs; AI decisions are only
            // ever sent as commands, never by changing the state directly.
            EPlayerState FsmState = (EPlayerState)mWuJiang.GetFSM().CurrentState().StateType();

            // Example: after 5 seconds outside Attack, the target is replaced with the result of
            // NearestCanAttackObjectIgnoreJob(mWuJiang, 10000). The result may be null, and the
            // timer restarts either way.
            mLastAtackMuBiaoTime += fDeltaTime;
            if (mLastAtackMuBiaoTime >= 5f)
            {
                mWuJiang.Target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectIgnoreJob(mWuJiang, 10000);
                mLastAtackMuBiaoTime = 0;
            }

            // Idle and Navigation pick targets and skills, Attack handles chained and broken
            // skills, MingJiang only refreshes the target, and Move, BeHit and Abnormal take no
            // action.
            switch (FsmState)
            {
                case EPlayerState.Idle:
                    {
                        // A successful heal cast takes the whole frame; target search and
                        // attacking wait until the next frame.
                        if (tryUseHealSkill()) break;

                        // FindTarget may clear an invalid target or fill an empty one, so the
                        // target is checked again right after.
                        FindTarget();

                        if (mWuJiang.Target != null && !mWuJiang.Target.IsDie)
                        {
                            // Keeps the current mCurSkill while it is still ready; otherwise it
                            // picks a new one or leaves it null.
                            AiRandomSkill();

                            if (mCurSkill != null)
                            {
                                // The target's position is stored as the chase destination whether
                                // the unit casts or moves this frame.
                                mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();

                                // Both range checks must pass: the first takes the cooldown
                                // wrapper and the second takes the skill itself. If either fails,
                                // the unit is sent toward the target with the stop distance
                                // instead.
                                if (mWuJiang.MeetNoSkillDistanceToHitUnit(mWuJiang.Target, mCurSkill) && mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                {
                                    useSkill();
                                    break;
                                }
                                else
                                {
                                    {
                                        // Posted to the unit's own receiver, not handled here; the
                                        // state machine is expected to enter Navigation, which
                                        // this Update sees on a later frame.
                                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                        evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                        evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                        Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                    }
                                }
                            }
                            // With a live target but no ready skill, Idle does nothing this frame,
                            // unlike Navigation, which falls back to the portal, area or
                            // follow-target movement.
                            break;
                        }

                        // No live target: movement falls back in order to the region portal, then
                        // the last area once the current area is finished, then the follow target.
                        // mNaviStart stops a second command being sent in the same frame.
                        bool mNaviStart = false;
                        if (mFollowTarget == null && Singleton<GameStateManager>.GetSingleton().isInState(GameStateType.GS_Play))
                        {
                            // Only reached while in GS_Play, where the current state is cast to
                            // PlayState; a zero portal position means there is nowhere to go and
                            // no command is sent.
                            mWuJiang.LastTrackPosition = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.GetLastRegionPortal();
                            if (mWuJiang.LastTrackPosition != Vector3.zero)
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);

                                mNaviStart = true;
                            }
                        }
                        // The last area is only used with no follow target, in play, and when
                        // Area.CurIsFinish reports the current area done. The else branch then
                        // handles the follow target.
                        if (mNaviStart == false && mFollowTarget == null && Singleton<GameStateManager>.GetSingleton().isInState(GameStateType.GS_Play) && Area.CurIsFinish())
                        {
                            mWuJiang.LastTrackPosition = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.getLastArea();
                            // Casts straight down onto the GroundColl layer from 100 units above
                            // the area point. Example: an area point at y = 5 starts the ray at y
                            // = 105, and a ground hit at y = 0 gives a destination of y = 1.
                            if (Physics.Raycast(mWuJiang.LastTrackPosition + new Vector3(0, 100, 0), Vector3.down, out mHit, 1000, LayerMask.GetMask("GroundColl")))
                            {
                                // Lifts the destination one unit above the hit point; if the ray
                                // hits nothing, no command is sent.
                                mWuJiang.LastTrackPosition = mHit.point + new Vector3(0, 1, 0);
                                if (mWuJiang.LastTrackPosition != Vector3.zero)
                                {
                                    {
                                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                        evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                        evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                        Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                    }
                                }
                            }
                        }
                        else if (mNaviStart == false && mFollowTarget != null)
                        {
                            // The follow target's current position is read again each Idle frame,
                            // so the escort keeps re-aiming as that unit moves.
                            mWuJiang.LastTrackPosition = mFollowTarget.GetPosition();
                            if (mWuJiang.LastTrackPosition != Vector3.zero)
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                            }
                        }
                        break;
                    }
                // Runs the same target and skill logic as Idle, but a missing skill falls back to
                // the portal, area or follow-target movement instead of standing still.
                case EPlayerState.Navigation:
                    {
                        if (tryUseHealSkill()) break;

                        FindTarget();

                        if (mWuJiang.Target != null && !mWuJiang.Target.IsDie)
                        {
                            AiRandomSkill();

                            if (mCurSkill != null)
                            {
                                mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();

                                // Unlike Idle there is no break after casting, so the dead-target
                                // check below still runs in the same frame.
                                if (mWuJiang.MeetNoSkillDistanceToHitUnit(mWuJiang.Target, mCurSkill) && mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                {
                                    useSkill();
                                }
                                else
                                {
                                    {
                                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                        evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                        evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                        Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                    }
                                }
                            }
                            else
                            {
                                // Same fallback chain as in Idle, reached here when a live target
                                // exists but no skill is ready.
                                bool mNaviStart = false;
                                if (mFollowTarget == null && Singleton<GameStateManager>.GetSingleton().isInState(GameStateType.GS_Play))
                                {
                                    mWuJiang.LastTrackPosition = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.GetLastRegionPortal();
                                    if (mWuJiang.LastTrackPosition != Vector3.zero)
                                    {
                                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                        evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                        evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                        Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);

                                        mNaviStart = true;
                                    }
                                }
                                if (mNaviStart == false && mFollowTarget == null && Singleton<GameStateManager>.GetSingleton().isInState(GameStateType.GS_Play) && Area.CurIsFinish())
                                {
                                    mWuJiang.LastTrackPosition = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.getLastArea();
                                    if (Physics.Raycast(mWuJiang.LastTrackPosition + new Vector3(0, 100, 0), Vector3.down, out mHit, 1000, LayerMask.GetMask("GroundColl")))
                                    {
                                        mWuJiang.LastTrackPosition = mHit.point + new Vector3(0, 1, 0);
                                        if (mWuJiang.LastTrackPosition != Vector3.zero)
                                        {
                                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                            evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                            evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                            Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                        }
                                    }
                                }
                                else if (mNaviStart == false && mFollowTarget != null)
                                {
                                    mWuJiang.LastTrackPosition = mFollowTarget.GetPosition();
                                    if (mWuJiang.LastTrackPosition != Vector3.zero)
                                    {
                                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                        evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                        evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                        Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                    }
                                }
                            }
                        }

                        // A dead target left on the unit stops the chase: an idle command is
                        // posted so the next Idle frame can search again.
                        if (mWuJiang.Target != null && mWuJiang.Target.IsDie)
                        {
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                            Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                        }
                    }
                    break;

                case EPlayerState.Attack:
                    {
                        // Any frame spent attacking restarts the 5-second forced-retarget timer.
                        mLastAtackMuBiaoTime = 0;

                        // Heals take priority even mid-attack; a successful cast ends the frame.
                        if (tryUseHealSkill()) break;

                        if (mWuJiang.Target != null)
                        {
                            // A dead or inactive target is replaced and nothing else is done this
                            // frame; the new target is used on later frames.
                            if (mWuJiang.Target.IsDie || !mWuJiang.Target.GetActive())
                            {
                                FindTarget();
                                break;
                            }
                        }

                        // The AI only steps in during an attack when the running skill allows
                        // breaking; otherwise it lets the skill play out and only the else branch
                        // below runs.
                        if (mWuJiang.Target != null
                            && !mWuJiang.Target.IsDie
                            && mWuJiang.Target.GetActive()
                            && mWuJiang.GetDynamicModel().mCurSkill != null
                            && mWuJiang.GetDynamicModel().mCurSkill.enableBreak)
                        {
                            FindTarget();
                            // FindTarget can clear the target here, for example if it switched
                            // teams, so the frame ends before any position is read.
                            if (mWuJiang.Target == null) break;

                            // The config comes from the unit's last breakable skill id. A combo
                            // group of more than one entry on a normal-type skill means the attack
                            // is a combo chain.
                            SkillPropertyCfg property = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mWuJiang.lastEnableBreakSkillid);

                            // Combo case: a new skill is picked and cast or chased without
                            // breaking the running skill. Any other case goes to the else branch,
                            // which breaks the skill before moving.
                            if (property != null && property.listComboSkillGroup.Count > 1 && mWuJiang.WuJiangInfo.GetSkillType(property) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                            {
                                mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
                                AiRandomSkill();

                                if (mCurSkill != null)
                                {
                                    if (mWuJiang.MeetNoSkillDistanceToHitUnit(mWuJiang.Target, mCurSkill) && mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                    {
                                        useSkill();
                                    }
                                    else
                                    {
                                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                        evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                        evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                        Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                    }
                                }
                            }
                            else
                            {
                                AiRandomSkill();
                                // Each early break leaves the running skill untouched when there
                                // is nothing to cast or no live target.
                                if (mCurSkill == null) break;
                                if (mWuJiang.Target == null || mWuJiang.Target.IsDie) break;

                                mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();

                                if (mWuJiang.MeetNoSkillDistanceToHitUnit(mWuJiang.Target, mCurSkill) && mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                {
                                    useSkill();
                                }
                                else
                                {
                                    // The running breakable skill is broken before the move
                                    // command is posted; the combo branch above posts its move
                                    // without breaking.
                                    mWuJiang.GetDynamicModel().BreakCurSkill(false);
                                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                    evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                    evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                }
                            }
                        }
                        else
                        {
                            // A breakable skill with no target left ends the attack through an
                            // idle command; a skill that cannot be broken is left to finish.
                            if (mWuJiang.GetDynamicModel().mCurSkill != null && mWuJiang.GetDynamicModel().mCurSkill.enableBreak && mWuJiang.Target == null)
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                                Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                            }

                            // Units that can move while casting keep their target refreshed during
                            // the skill.
                            if (mWuJiang.mCanMoveInSkill == true)
                            {
                                FindTarget();
                            }
                        }
                    }
                    break;

                case EPlayerState.MingJiang:
                    {
                        // In the MingJiang state the AI never casts or moves; it only keeps the
                        // target up to date when movement in skill is allowed.
                        if (mWuJiang.mCanMoveInSkill == true)
                        {
                            FindTarget();
                        }
                        break;
                    }

                // Move, BeHit and Abnormal are left entirely to the state machine.
                case EPlayerState.Move:
                    {
                        break;
                    }

                case EPlayerState.BeHit:
                    {
                        break;
                    }

                case EPlayerState.Abnormal:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Chooses the next skill into mCurSkill in priority order: the MingJiang skill when
        /// enabled, then a random ready heal if the team is hurt, then a random ready damage skill
        /// that passes IsCanCastByMaxRange, then the normal attack. A still-ready mCurSkill is kept
        /// unchanged, and the result can be null.
        /// </summary>
        void AiRandomSkill()
        {
            if (mCurSkill == null || !mCurSkill.IsReady)
            {
                mCurSkill = null;

                // 明将
                if (GetParam(EAiParamKey.EnableMingJiang) != null && (bool)GetParam(EAiParamKey.EnableMingJiang) && mWuJiang.mMinJiangSkill != null
                    && mWuJiang.mMinJiangSkill.IsReady)
                {
                    mCurSkill = mWuJiang.mMinJiangSkill;
                }

                // 治疗术
                if (mCurSkill == null && mWuJiang.mHealSkills.Count > 0 && !Singleton<TeamManager>.GetSingleton().IsTeamFullHp(mWuJiang))
                {
                    mCDOKTempSkills.Clear();

                    int cnt = mWuJiang.mHealSkills.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        if (mWuJiang.mHealSkills[i].IsReady)
                        {
                            mCDOKTempSkills.Add(mWuJiang.mHealSkills[i]);
                        }
                    }

                    cnt = mCDOKTempSkills.Count;
                    if (cnt > 0)
                    {
                        // The integer Random.Range excludes its upper bound. With 3 heal skills of
                        // which 2 are ready, cnt is 2 and the index is 0 or 1.
                        int index = UnityEngine.Random.Range(0, cnt);
                        mCurSkill = mCDOKTempSkills[index];
                    }
                }

                // 技能
                if (mCurSkill == null && mWuJiang.mDamageSkills.Count > 0)
                {
                    mCDOKTempSkills.Clear();

                    int cnt = mWuJiang.mDamageSkills.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        // Damage skills must be both off cooldown and castable by max range; heals
                        // above only need to be ready.
                        if (mWuJiang.mDamageSkills[i].IsReady && mWuJiang.mDamageSkills[i].IsCanCastByMaxRange)
                        {
                            mCDOKTempSkills.Add(mWuJiang.mDamageSkills[i]);
                        }


                    }
                    cnt = mCDOKTempSkills.Count;
                    if (cnt > 0)
                    {
                        int index = UnityEngine.Random.Range(0, cnt);
                        mCurSkill = mCDOKTempSkills[index];
                    }
                }

                // 普攻
                if (mCurSkill == null && mWuJiang.mNormalSkill.IsReady)
                {
                    mCurSkill = mWuJiang.mNormalSkill;
                }

                //从UI选择是否释放技能
                if (GetParam(EAiParamKey.AutoCastSpell) != null && !(bool)GetParam(EAiParamKey.AutoCastSpell))
                {
                    mCurSkill = mWuJiang.mNormalSkill;
                }
            }
        }


        /// <summary>
        /// Turns the unit toward its target on the horizontal plane, casts mCurSkill and then
        /// clears it. A non-null mCurSkill requires mWuJiang.Target to be set, since the position
        /// is read without a check.
        /// </summary>
        void useSkill()
        {
            if (mCurSkill == null)
            {
                return;
            }
            else
            {
                Vector3 SelfPos = mWuJiang.GetPosition();
                Vector3 TargetPos = mWuJiang.Target.GetPosition();
                // Example: self at (0,0,0) and target at (3,5,4) give (3,0,4) after flattening,
                // which normalizes to (0.6,0,0.8).
                Vector3 Direction = TargetPos - SelfPos;
                Direction.y = 0;
                Direction.Normalize();

                // When both units share the same x and z, the flattened vector is zero; the
                // rotation is skipped and the unit keeps its facing.
                if (Direction != Vector3.zero)
                    mWuJiang.SetRotation(Direction);
            }

            {
                // The return value of UseSkill is not checked; mCurSkill is cleared afterwards
                // whether or not the cast was accepted.
                mWuJiang.UseSkill(mCurSkill.SkillIndex);
            }

            mCurSkill = null;
        }

        /// <summary>
        /// 尝试使用治疗技能
        /// </summary>
        /// <returns></returns>
        private bool tryUseHealSkill()
        {
            //从UI选择是否释放技能
            if (GetParam(EAiParamKey.AutoCastSpell) != null && !(bool)GetParam(EAiParamKey.AutoCastSpell))
            {
                return false;
            }

            ISkillCD skillCD = null;
            // 治疗术
            if (mWuJiang.mHealSkills.Count > 0 && !Singleton<TeamManager>.GetSingleton().IsTeamFullHp(mWuJiang))
            {
                // Shares mCDOKTempSkills with AiRandomSkill; clearing it first keeps candidates
                // from another pick out of this one.
                mCDOKTempSkills.Clear();

                int cnt = mWuJiang.mHealSkills.Count;
                for (int i = 0; i < cnt; i++)
                {
                    if (mWuJiang.mHealSkills[i].IsReady)
                    {
                        mCDOKTempSkills.Add(mWuJiang.mHealSkills[i]);
                    }
                }

                cnt = mCDOKTempSkills.Count;
                if (cnt > 0)
                {
                    int index = UnityEngine.Random.Range(0, cnt);
                    skillCD = mCDOKTempSkills[index];
                }
            }

            // UseSkill is only called when a heal was chosen; with no ready heal this returns
            // false and the caller goes on with its normal logic.
            return skillCD != null && mWuJiang.UseSkill(skillCD.SkillIndex);
        }

        /// <summary>
        /// Keeps mWuJiang.Target valid. A dead, inactive or same-team target is dropped, and so is
        /// any target while this unit itself cannot be targeted. Arena battles then use distance
        /// limits and a timed retarget window; other battles only fill an empty target with the
        /// nearest unit found while ignoring jobs.
        /// </summary>
        private void FindTarget()
        {
            if (mWuJiang.Target != null && (mWuJiang.Target.IsDie == true || mWuJiang.Target.GetActive() == false || mWuJiang.Target.mTeam == mWuJiang.mTeam || mWuJiang.mCanBeTarget == false))
            {
                mWuJiang.Target = null;
            }

            // Requires the current game state to be a PlayState: the as cast result is
            // dereferenced without a check, and FindTarget is also reached from Idle outside the
            // GS_Play check.
            BaseController baseCtrl = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController;
            if (baseCtrl != null)
            {
                // Only the two arena battle types use the distance drop and the timed retarget;
                // they return early, skipping the fill at the end.
                if (baseCtrl.GetType() == BattleType.BTTYPE_ARENA_L || baseCtrl.GetType() == BattleType.BTTYPE_ARENA_O)
                {
                    if (mWuJiang.Target != null)
                    {
                        // Squared distances are compared to avoid a square root. Example: units 12
                        // apart give 144, which is more than a limit of 100, so the target is
                        // dropped unless IsJiHuo holds.
                        if ((mWuJiang.GetDynamicModel().GetTransform().position - mWuJiang.Target.GetDynamicModel().GetTransform().position).sqrMagnitude > Singleton<UnitManager>.GetSingleton().mJobFindSqrDistance
                                && Singleton<TeamManager>.GetSingleton().IsJiHuo(mWuJiang) == false)
                        {
                            mWuJiang.Target = null;
                        }
                    }

                    // Retargets when there is no target, or when the window has opened and the
                    // unit is not under ChaoFeng, not blink-attacking and not JiHuo. Example: with
                    // the stamp at 10 and the cooldown at 3, a target is swapped at realtime 13.
                    if ((mLastChangeTargetTime + mChangeTargetCD <= Time.realtimeSinceStartup && mWuJiang.Target != null && !mWuJiang.IsChaoFeng && !mWuJiang.IsBlinkAttack && Singleton<TeamManager>.GetSingleton().IsJiHuo(mWuJiang) == false) || mWuJiang.Target == null)
                    {
                        mWuJiang.Target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObject(mWuJiang, 10000);
                    }

                    // The stamp moves forward whenever the window opens, even if the swap was
                    // blocked above, so a blocked unit waits a full cooldown before the next
                    // chance.
                    if (mLastChangeTargetTime + mChangeTargetCD <= Time.realtimeSinceStartup)
                    {
                        mLastChangeTargetTime = Time.realtimeSinceStartup;
                    }
                    return;
                }
            }

            if (mWuJiang.Target == null)
            {
                mWuJiang.Target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectIgnoreJob(mWuJiang, 10000);
            }
        }

        /// <summary>
        /// Applies commands and notifications to the AI state and returns true in every case. The
        /// reset check stands on its own, and the if chain that follows handles each remaining
        /// event name.
        /// </summary>
        public override bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_RESET_WJ_AI_STATE)
            {
                mState = WJ_AI_STATE.NONE;
            }

            if (evt.GetName() == EEventName.EN_ATTACK_PICKTARGET_CMD)
            {
                Unit PickedTarget = (Unit)evt.GetParam(EEventParamName.Target);
                // A picked unit that cannot be targeted is ignored and the current mode is kept.
                if (PickedTarget != null && PickedTarget.mCanBeTarget)
                {
                    mPickedTarget = PickedTarget;
                    mState = WJ_AI_STATE.AttackPickedTarget;
                }
            }
            else if (evt.GetName() == EEventName.EN_ATTACK_TO_PICKPOS_CMD)
            {
                // Clearing the picked target lets the attack-move flow scan for enemies along the
                // way, and resetting the sent flag makes it issue a fresh navigation command.
                mPickedTarget = null;

                mPickedDestination = (Vector3)evt.GetParam(EEventParamName.Destination);
                mNaviToIsInExcute = false;

                mState = WJ_AI_STATE.AttackToPickedPos;
            }
            else if (evt.GetName() == EEventName.EN_NAVI_TO_PICKPOS_CMD)
            {
                // Clearing the unit's target keeps the autonomous logic from chasing it once the
                // move ends and the mode returns to NONE.
                mWuJiang.Target = null;

                mPickedDestination = (Vector3)evt.GetParam(EEventParamName.Destination);
                mNaviToIsInExcute = false;

                mState = WJ_AI_STATE.NaviToPickedPos;
            }
            else if (evt.GetName() == EEventName.EN_NAVI_TO_STOP)
            {
                // A stop only has an effect while the unit is in Navigation; in any other state
                // the event is ignored and the mode stays as it was.
                if (mWuJiang.GetFSM().CurrentState().StateType() == (int)EPlayerState.Navigation)
                {
                    mWuJiang.GetDynamicModel().BreakCurSkill(false);
                    mWuJiang.ResetToIdle();
                    mWuJiang.Target = null;
                    mNaviToIsInExcute = false;
                    mState = WJ_AI_STATE.NONE;
                }

            }
            else if (evt.GetName() == EEventName.EN_NAVIGATION_END)
            {
                // Passing zero to AttachPickedEffectToPos removes the picked-position effect; the
                // three checks below return any commanded mode to NONE once navigation ends.
                FxEffectManager.Instance().AttachPickedEffectToPos(Vector3.zero);

                if (mState == WJ_AI_STATE.NaviToPickedPos)
                {
                    mState = WJ_AI_STATE.NONE;
                }

                if (mState == WJ_AI_STATE.AttackToPickedPos)
                {
                    mState = WJ_AI_STATE.NONE;
                }

                if (mState == WJ_AI_STATE.AttackPickedTarget)
                {
                    mState = WJ_AI_STATE.NONE;
                }
            }
            else if (evt.GetName() == EEventName.EN_WARN_SKILLSTART)
            {
                alertCount++;
            }
            else if (evt.GetName() == EEventName.EN_WARN_SKILLEND)
            {
                // The floor at zero keeps an extra end event from pushing the count negative,
                // which would otherwise stop attack-move scans until enough start events arrived.
                if (alertCount > 0)
                {
                    alertCount--;
                }
            }
            else if (evt.GetName() == EEventName.EN_MAI5_AskSomeBodyProtectMe)
            {
                // The unit id parameter goes through Convert.ToInt32 before the lookup. Re-sending
                // the current follow target changes nothing.
                int UnitID = Convert.ToInt32(evt.GetParam(EEventParamName.UnitID));
                Unit unit = Singleton<UnitManager>.GetSingleton().GetUnit(UnitID);
                if (unit != null && unit != mFollowTarget)
                {
                    mFollowTarget = unit;
                    // A unit already navigating is reset to idle so that its next Idle frame
                    // re-plans toward the new follow target.
                    if (mWuJiang.GetFSM().CurrentState().StateType() == (int)EPlayerState.Navigation)
                    {
                        mWuJiang.ResetToIdle();
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// The unit argument is not used. The factory builds an unbound instance of the same type,
        /// which still needs Init, and the as cast yields null if the factory returns another type.
        /// </summary>
        public override AiBase Clone(Unit unit)
        {
            return mFactory.CreateAi(Type()) as AiWuJiang_1;
        }

        /// <summary>
        /// Attacks the picked unit with the normal attack only. It chases until in range, then sets
        /// mState to NONE before casting, so exactly one cast ends the command. A dead or missing
        /// pick ends the mode at once.
        /// </summary>
        private void DoAttackPickedTargetFlow()
        {
            if (mPickedTarget == null || mPickedTarget.IsDie)
            {
                mPickedTarget = null;
                mState = WJ_AI_STATE.NONE;
                return;
            }

            mWuJiang.Target = mPickedTarget;

            if (mWuJiang.Target == null)
            {
                mPickedTarget = null;
                mState = WJ_AI_STATE.NONE;
                return;
            }

            EPlayerState FsmState = (EPlayerState)mWuJiang.GetFSM().CurrentState().StateType();

            switch (FsmState)
            {
                case EPlayerState.Idle:
                    {
                        // mCurSkill changes only when the normal attack is ready; otherwise the
                        // value left from earlier frames is kept, and null means no action this
                        // frame.
                        if (mWuJiang.mNormalSkill.IsReady)
                        {
                            mCurSkill = mWuJiang.mNormalSkill;
                        }

                        if (mCurSkill != null)
                        {
                            mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();

                            // Only the skill-range check is applied here; the autonomous logic
                            // also requires MeetNoSkillDistanceToHitUnit.
                            if (mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                            {
                                // The mode is cleared before the cast so that the next Update runs
                                // the autonomous logic.
                                mState = WJ_AI_STATE.NONE;
                                useSkill();
                            }
                            else
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                            }
                            break;
                        }
                    }
                    break;

                case EPlayerState.Navigation:
                    {
                        if (mWuJiang.mNormalSkill.IsReady)
                        {
                            mCurSkill = mWuJiang.mNormalSkill;
                        }

                        if (mCurSkill != null)
                        {
                            mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();

                            if (mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                            {
                                mState = WJ_AI_STATE.NONE;
                                useSkill();
                            }
                            else
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                            }
                            break;
                        }
                    }
                    break;

                // In Attack only a breakable running skill is acted on. A combo chain continues
                // without breaking; any other skill is broken before chasing. Other states, and
                // unbreakable skills, leave the mode waiting for a later frame.
                case EPlayerState.Attack:
                    {
                        if (mWuJiang.Target != null
                             && !mWuJiang.Target.IsDie
                             && mWuJiang.Target.GetActive()
                             && mWuJiang.GetDynamicModel().mCurSkill != null
                             && mWuJiang.GetDynamicModel().mCurSkill.enableBreak)
                        {
                            SkillPropertyCfg property = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mWuJiang.lastEnableBreakSkillid);

                            if (property != null && property.listComboSkillGroup.Count > 1 && mWuJiang.WuJiangInfo.GetSkillType(property) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                            {
                                mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
                                if (mWuJiang.mNormalSkill.IsReady)
                                {
                                    mCurSkill = mWuJiang.mNormalSkill;
                                }

                                if (mCurSkill != null)
                                {
                                    if (mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                    {
                                        mState = WJ_AI_STATE.NONE;
                                        useSkill();
                                    }
                                    else
                                    {
                                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                        evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                        evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                        Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                    }
                                }
                            }
                            else
                            {
                                mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
                                if (mWuJiang.mNormalSkill.IsReady)
                                {
                                    mCurSkill = mWuJiang.mNormalSkill;
                                }

                                if (mCurSkill != null)
                                {
                                    if (mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                    {
                                        mState = WJ_AI_STATE.NONE;
                                        useSkill();
                                    }
                                    else
                                    {
                                        mWuJiang.GetDynamicModel().BreakCurSkill(false);
                                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                        evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                        evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                        Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                    }
                                    break;
                                }
                            }
                        }
                    break;
                    }
            }
        }

        /// <summary>
        /// Moves the unit to mPickedDestination once per command. A zero destination sets the mode
        /// to NONE but does not return, so the rest of the method still runs this frame.
        /// </summary>
        private void DoNaviToPickPosFlow()
        {
            if (mPickedDestination.Equals(Vector3.zero))
            {
                mState = WJ_AI_STATE.NONE;
            }

            // After the command is sent, the flow idles until navigation end, a stop or a new
            // command changes the mode or the flag.
            if (mNaviToIsInExcute)
            {
                return;
            }

            EPlayerState FsmState = (EPlayerState)mWuJiang.GetFSM().CurrentState().StateType();
            switch (FsmState)
            {
                // Idle and Navigation both get the move command right away. This path uses
                // SendEvent, while the autonomous logic uses PostEvent.
                case EPlayerState.Idle:
                case EPlayerState.Navigation:
                {
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                    evt.AddParam(EEventParamName.Destination, mPickedDestination);
                    evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                    Singleton<EventManager>.GetSingleton().SendEvent(evt, mWuJiang.eventReceiver);

                    mNaviToIsInExcute = true;
                    break;
                }

                case EPlayerState.Attack:
                {
                    // An attack is interrupted for the move unless the running skill has the
                    // MinJiang skill's uId or the state machine reports MingJiang; in that case
                    // the flag stays false and the move is retried next frame.
                    if (mWuJiang.GetDynamicModel().mCurSkill != null &&
                        mWuJiang.GetDynamicModel().mCurSkill.skillId != mWuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG).Skill.uId &&
                        mWuJiang.GetFSM().CurrentState().StateType() != (int)(EPlayerState.MingJiang))
                    {
                        mWuJiang.GetDynamicModel().BreakCurSkill(false);
                        mWuJiang.ResetToIdle();

                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                        evt.AddParam(EEventParamName.Destination, mPickedDestination);
                        evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mWuJiang.eventReceiver);

                        mNaviToIsInExcute = true;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Attack-move toward mPickedDestination. With no live picked unit and no active warnings,
        /// it scans ahead for an enemy and engages it with the normal attack; with nothing found,
        /// it sends one navigation command to the destination. Casting here does not clear mState,
        /// so the mode continues until navigation ends or a new command arrives.
        /// </summary>
        private void DoAttackToPickPosFlow()
        {
            if (mPickedDestination.Equals(Vector3.zero))
            {
                mState = WJ_AI_STATE.NONE;
            }

            if (mPickedTarget == null || mPickedTarget.IsDie)
            {
                if (alertCount == 0)
                {
                    // Example: self at (0,0,0) and destination at (6,0,8) give dist = 10 + 1 = 11,
                    // which is passed to the scan together with the angle value 90.
                    float dist = (mPickedDestination - mWuJiang.GetPosition()).magnitude + 1;

                    // 附近发现敌人
                    Vector3 SelfPos = mWuJiang.GetPosition();
                    Vector3 Direction = mPickedDestination - mWuJiang.GetPosition();
                    // The heading is flattened so the scan ignores height differences between the
                    // unit and the destination.
                    Direction.y = 0;
                    Unit finded = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectInAngle(mWuJiang.mTeam, mWuJiang, SelfPos, Direction, 90, dist);
                    if (finded != null)
                    {
                        mPickedTarget = finded;
                        // A unit found here is only stored; engaging starts on the next frame.
                        return;
                    }
                }
            }

            EPlayerState FsmState = (EPlayerState)mWuJiang.GetFSM().CurrentState().StateType();

            if (mPickedTarget != null && !mPickedTarget.IsDie)
            {
                mWuJiang.Target = mPickedTarget;

                switch (FsmState)
                {
                    case EPlayerState.Idle:
                        {
                            if (mWuJiang.mNormalSkill.IsReady)
                            {
                                mCurSkill = mWuJiang.mNormalSkill;
                            }

                            if (mCurSkill != null)
                            {
                                mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();

                                if (mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                {
                                    // Clears the picked-position effect once the unit stops moving
                                    // to the point and attacks a unit instead.
                                    FxEffectManager.Instance().AttachPickedEffectToPos(Vector3.zero);
                                    useSkill();
                                }
                                else
                                {
                                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                    evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                    evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                }
                                return;
                            }
                        }
                        break;
                    case EPlayerState.Navigation:
                        {
                            if (mWuJiang.mNormalSkill.IsReady)
                            {
                                mCurSkill = mWuJiang.mNormalSkill;
                            }

                            if (mCurSkill != null)
                            {
                                mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();

                                if (mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                {
                                    FxEffectManager.Instance().AttachPickedEffectToPos(Vector3.zero);
                                    useSkill();
                                }
                                else
                                {
                                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                    evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                    evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                }
                                return;
                            }
                        }
                        break;

                    case EPlayerState.Attack:
                        {
                            // In Attack only a breakable skill in a normal combo chain is
                            // continued; other attacks are left to finish, and the flow waits.
                            if (mWuJiang.GetDynamicModel().mCurSkill != null && mWuJiang.GetDynamicModel().mCurSkill.enableBreak)
                            {
                                SkillPropertyCfg property = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mWuJiang.lastEnableBreakSkillid);
                                if (property != null && property.listComboSkillGroup.Count > 1 && mWuJiang.WuJiangInfo.GetSkillType(property) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                                {
                                    mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
                                    if (mWuJiang.mNormalSkill.IsReady)
                                    {
                                        mCurSkill = mWuJiang.mNormalSkill;
                                    }

                                    if (mCurSkill != null)
                                    {
                                        if (mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                        {
                                            FxEffectManager.Instance().AttachPickedEffectToPos(Vector3.zero);
                                            useSkill();
                                        }
                                        else
                                        {
                                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                            evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                            evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                            Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            else
            {
                // No live target: the destination command is sent at most once. Idle and
                // Navigation are the only states that send it, so during other states the command
                // waits.
                if (mNaviToIsInExcute)
                {
                    return;
                }

                if (FsmState == EPlayerState.Idle || FsmState == EPlayerState.Navigation)
                {
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                    evt.AddParam(EEventParamName.Destination, mPickedDestination);
                    evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                    Singleton<EventManager>.GetSingleton().SendEvent(evt, mWuJiang.eventReceiver);

                    mNaviToIsInExcute = true;
                }                
            }
        }

        /// <summary>
        /// A standalone round of attacks with the normal skill only. Idle and Navigation replace
        /// the target on every call with NearestCanAttackObject(mWuJiang, 25), then cast or chase;
        /// Attack only continues a normal combo chain, and dead targets during Navigation trigger
        /// an idle command.
        /// </summary>
        public void DoAttackRound()
        {
            EPlayerState FsmState = (EPlayerState)mWuJiang.GetFSM().CurrentState().StateType();

            switch (FsmState)
            {
                case EPlayerState.Idle:
                    {
                        // The target is overwritten on each call, including with null, and that
                        // null then skips the rest of this branch.
                        mWuJiang.Target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObject(mWuJiang, 25);

                        if (mWuJiang.Target != null && !mWuJiang.Target.IsDie)
                        {
                            if (mWuJiang.mNormalSkill.IsReady)
                            {
                                mCurSkill = mWuJiang.mNormalSkill;
                            }

                            if (mCurSkill != null)
                            {
                                mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();

                                if (mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                {
                                    useSkill();
                                }
                                else
                                {
                                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                    evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                    evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                }
                            }
                        }
                    }
                    break;

                case EPlayerState.Navigation:
                    {
                        mWuJiang.Target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObject(mWuJiang, 25);

                        if (mWuJiang.Target != null && !mWuJiang.Target.IsDie)
                        {
                            if (mWuJiang.mNormalSkill.IsReady)
                            {
                                mCurSkill = mWuJiang.mNormalSkill;
                            }

                            if (mCurSkill != null)
                            {
                                mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();

                                if (mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                {
                                    useSkill();
                                }
                                else
                                {
                                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                    evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                    evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                }
                            }
                        }

                        if (mWuJiang.Target != null && mWuJiang.Target.IsDie)
                        {
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                            Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                        }
                    }
                    break;

                case EPlayerState.Attack:
                    {
                        // Unlike the combo handling in Update, this check does not test GetActive
                        // and does not break non-combo skills; those skills are left to finish.
                        if (mWuJiang.Target != null
                            && !mWuJiang.Target.IsDie
                            && mWuJiang.GetDynamicModel().mCurSkill != null
                            && mWuJiang.GetDynamicModel().mCurSkill.enableBreak)
                        {
                            SkillPropertyCfg property = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mWuJiang.lastEnableBreakSkillid);

                            if (property != null && property.listComboSkillGroup.Count > 1 && mWuJiang.WuJiangInfo.GetSkillType(property) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                            {
                                mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
                                if (mWuJiang.mNormalSkill.IsReady)
                                {
                                    mCurSkill = mWuJiang.mNormalSkill;
                                }

                                if (mCurSkill != null)
                                {
                                    if (mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                    {
                                        useSkill();
                                    }
                                    else
                                    {
                                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                        evt.AddParam(EEventParamName.Destination, mWuJiang.LastTrackPosition);
                                        evt.AddParam(EEventParamName.StopDist, mNavStopDist);
                                        Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Queues this AI with DisposeManager after the base teardown, so Dispose runs later
        /// through that manager and not here.
        /// </summary>
        public override void Destory()
        {
            base.Destory();
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }

        /// <summary>
        /// Unregisters the protect-me event and drops all references. It also clears the bound
        /// unit's skill fields and lists, which the unit shares with this AI. eventReceiver is
        /// dereferenced without a check, so Dispose needs Init to have run.
        /// </summary>
        public override void Dispose()
        {
            eventReceiver.UnregisterEvent(EEventName.EN_MAI5_AskSomeBodyProtectMe);
            eventReceiver = null;

            if (mWuJiang != null)
            {
                // These are fields on the unit itself, so after this the unit holds no normal,
                // MinJiang, damage or heal skills for any other code that reads them.
                mWuJiang.mMinJiangSkill = null;
                mWuJiang.mNormalSkill = null;
                mWuJiang.mDamageSkills.Clear();
                mWuJiang.mHealSkills.Clear();
            }

            mFactory = null;
            mWuJiang = null;
            mCurSkill = null;

            // The scratch list is only emptied and can be refilled if this instance is used again.
            mCDOKTempSkills.Clear();

            mFollowTarget = null;

            // The base cleanup runs last, after every reference held here has been released.
            base.Dispose();
        }
    }
}
