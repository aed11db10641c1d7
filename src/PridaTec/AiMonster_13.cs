/*
 * Drives a leashed monster each frame from its current state-machine state. It picks targets,
 * fires skills when they reach and are off cooldown, wanders near its spawn point when it has no
 * target, and sends itself home once it strays too far. Init reads the wander and leash radii from
 * a matching server monster template. Update branches on the FSM state and sends navigation, idle
 * or skill commands through the EventManager to the monster's event receiver. OnEvent closes the
 * loop: navigation-rest and end-of-navigation events start short cooldowns that Update checks, and
 * the end of a trip home restores chase distance and the HP baseline. While the shared field mWay
 * is HuiXue, Update does nothing until the end-of-navigation event resets it.
 */
using UnityEngine;

namespace PridaTec
{
    public class AiMonster_13 : MonsterAiBase
    {
        /// <summary>
        /// HP seen on an earlier frame. Update compares current HP with it to detect damage. It is
        /// rebased when a trip home finishes and set to max HP on death.
        /// </summary>
        public float mHP;
        public void SetXunLuodistance(float a)
        {
            mXunLuodistance = a;
        }
        /// <summary>
        /// Sets the leash radius; beyond it every active-state branch of Update sends the monster
        /// back to InitPosition. Init copies the leash value into both chase distances, so a later
        /// call here does not change them.
        /// </summary>
        public void SetZhuiJidistance(float a)
        {
            mZhuiJidistance = a;
        }
        public override EAiType Type()
        {
            return EAiType.EAI_13;
        }

        /// <summary>
        /// Factory used by Clone to build a fresh instance of this AI type.
        /// </summary>
        AiMonsterFactroy mFactory;
        /// <summary>
        /// Seconds between forced retargets. Being static, it is shared by every AiMonster_13
        /// instance.
        /// </summary>
        static float mChangeTargetCD = 1f;
        /// <summary>
        /// Unscaled time of the last navigation-rest event; IsNavInCD holds back chase navigation
        /// for 0.9 s after it.
        /// </summary>
        float mLastNavTime = 0.0f;
        /// <summary>
        /// Unscaled time at which the last position navigation ended; IsNavToPosInCD holds back a
        /// new wander order for 0.9 s after it.
        /// </summary>
        float mLastNavToPosTime = 0.0f;
        /// <summary>
        /// Accumulates frame time. Once it reaches mChangeTargetCD, the monster re-runs FindTarget
        /// even if its current target is still valid.
        /// </summary>
        float mFindTargetPauseTime = 0f;
        /// <summary>
        /// Default wander radius (18) and leash radius (21). They are kept when no server template
        /// matches in Init.
        /// </summary>
        float mXunLuodistance = 18f;
        float mZhuiJidistance = 21f;
        /// <summary>
        /// ChaseDist value restored after a trip home and on death. Init replaces this default with
        /// mZhuiJidistance.
        /// </summary>
        public float mZhenChaseDistance = 10f;
        /// <summary>
        /// ChaseDist value applied when the monster loses HP or is in BeHit. Init also sets it to
        /// mZhuiJidistance, so the two chase values only differ if these public fields are
        /// reassigned afterwards.
        /// </summary>
        public float mJiaChaseDistance = 2000f;
        bool mIsNavigationToPos = false;
        /// <summary>
        /// Kind of position navigation in progress. HuiXue marks a trip back to InitPosition and
        /// makes Update return at once until OnEvent receives the end-of-navigation event.
        /// </summary>
        NavagitionToPosWay mWay = NavagitionToPosWay.Nomal;
        public AiMonster_13(AiMonsterFactroy aiFactory)
        {
            mFactory = aiFactory;
        }
        /// <summary>
        /// Binds the monster, takes its current HP as the damage baseline and loads leash settings,
        /// then chooses the entry FSM state.
        /// </summary>
        public override void Init(Unit unit)
        {
            mMonster = unit as Monster;
            mHP = mMonster.Attribute.mCurHp;
            mZhenChaseDistance = mMonster.Attribute.mMonsterProperty.ChaseDist;
            // Every template with the same OriName is applied in turn, so the last match in the
            // dictionary's enumeration order wins. With no match, the defaults 18 and 21 remain.
            foreach (RegionMonster v in Singleton<RegionServerManager>.GetSingleton().mCreateFromServerTemplateMonster.Values)
            {
                if (mMonster.Attribute.mMonsterProperty.OriName == v.mOriName)
                {
                    mXunLuodistance = (v.mAiParam as MonsterAI12Param).mXunluoDistance;
                    mZhuiJidistance = (v.mAiParam as MonsterAI12Param).mZhuiJiDistance;
                }
            }
            // Both chase distances take the leash radius.
            mJiaChaseDistance = mZhuiJidistance;
            mZhenChaseDistance = mZhuiJidistance;
            // Builds the script AI for this monster kind; the idle_update and chase_update hooks
            // in Update call into it.
            Singleton<AiManager>.GetSingleton().Build(mMonster.Attribute.mMonsterProperty.OriName, Singleton<LuaManager>.GetSingleton().getLuaState());
            // Plays the Come entry state only when the monster is flagged for it and its model has
            // a "Come" skill; otherwise it starts in Idle.
            if (mMonster.mPlayCome && FxSkillManager.Instance().HasSkill("Come", mMonster.GetDynamicModel()))
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.Come, true);
            else
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.Idle, true);
        }
        /// <summary>
        /// Runs once per frame. It returns early when the AI is disabled or a trip home is under
        /// way, then acts by FSM state.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            if (Enable == false)
            {
                return;
            }
            // While returning home, no retargeting, skills or leash checks run. Only the
            // EN_END_NAVIGATION_TO_POS_CMD branch of OnEvent clears this.
            if (mWay == NavagitionToPosWay.HuiXue)
            {
                return;
            }
            // Any HP drop below the baseline switches ChaseDist to the hurt value. Since mHP only
            // moves down here, a heal leaves the lower baseline in place, and later damage counts
            // only once HP falls below it.
            if (mMonster.Attribute.mCurHp < mHP)
            {
                // 减血咬人
                mHP = mMonster.Attribute.mCurHp;
                mMonster.Attribute.mMonsterProperty.ChaseDist = mJiaChaseDistance;
            }
            EMonsterState curAiState = (EMonsterState)(mMonster.GetFSM().CurrentState().StateType());
            // The retarget timer advances in every state, including states that never retarget.
            mFindTargetPauseTime += fDeltaTime;
            switch (curAiState)
            {
                case EMonsterState.Idle:
                    {
                        mWay = NavagitionToPosWay.Nomal;
                        // The leash check compares squared lengths and so needs no square root.
                        // With the default radius 21, a monster 22 units from InitPosition gives
                        // 484 ≥ 441 and is sent home.
                        float rr = mZhuiJidistance;
                        Vector3 distance = mMonster.GetPosition() - mMonster.InitPosition;
                        if (distance.sqrMagnitude >= rr * rr)
                        {
                            // Clearing Target before the return command stops the code below from
                            // immediately re-engaging. The case then ends, so the script hook and
                            // FindTarget below do not run in the same frame.
                            mIsNavigationToPos = true;
                            mMonster.Target = null;
                            Event evtRun = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_TO_POS_CMD);
                            evtRun.AddParam("Destination", mMonster.InitPosition);
                            evtRun.AddParam("Way", NavagitionToPosWay.HuiXue);
                            Singleton<EventManager>.GetSingleton().SendEvent(evtRun, mMonster.eventReceiver);
                            mWay = NavagitionToPosWay.HuiXue;
                            break;
                        }
                        //脚本AI更新优先原则
                        if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "idle_update"))
                            return;
                        
                        //AI逻辑（能攻击就攻击，否则寻路）
                        //目标为空，重找一个吧
                        if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null || mMonster.Target.GetActive() == false || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                        {
                            // Retargets when the 1 s timer has run out or the current target is
                            // missing, inactive, dead or on the monster's own team. The timer then
                            // restarts.
                            mMonster.FindTarget(null);
                            mFindTargetPauseTime = 0f;
                        }
                        
                        // Picks this frame's skill into mCurSkill; the reach and cooldown checks
                        // below depend on it.
                        mMonster.AiRandomSkill();

                        if (mMonster.Target != null )
                        {
                            mMonster.AiRotate();
                            // Attacks only if a skill is chosen and the target is within that
                            // skill's reach; otherwise it moves on to chasing.
                            if (null != mMonster.mCurSkill && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                            {
                                // The attack cooldown is scaled by skill speed. With
                                // IntervalAttack 2 and speed 1.5, 1.4 s since the last attack
                                // gives 2.1 > 2, so the skill fires. UseSkill is tried only after
                                // the time test passes, and AttackInterval is stamped only if it
                                // succeeds.
                                if ((Time.realtimeSinceStartup - mMonster.AttackInterval) * mMonster.GetSkillSpeed() > mMonster.Attribute.mMonsterProperty.IntervalAttack && mMonster.UseSkill() == true)
                                {
                                    mMonster.AttackInterval = Time.realtimeSinceStartup;
                                    break;
                                }
                            }
                            else
                            {
                                // Chase orders wait 0.9 s after a navigation-rest event and need a
                                // live, active target.
                                bool res = IsNavInCD();
                                if (res == false && mMonster.Target != null && mMonster.Target.IsDie == false && mMonster.Target.GetActive())
                                {
                                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                    Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Without a target the monster wanders to a random point near
                            // InitPosition, but not within 0.9 s of the last position navigation
                            // ending.
                            if (IsNavToPosInCD())
                            {
                                break;
                            }
                            Vector3 pos = Vector3.zero;
                            // Picks a point between 0 and the wander radius around InitPosition,
                            // taking the body radius into account; the result comes back through
                            // pos.
                            CommonUtils.GetAroundRandomPos(mMonster.InitPosition, mMonster.InitPosition, ref pos, 0, mXunLuodistance, mMonster.GetBodyRadius());
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_TO_POS_CMD);
                            evt.AddParam("Destination", pos);
                            // JianShu marks a wander, so its end-of-navigation event neither
                            // rebases HP nor resets ChaseDist, unlike a trip home.
                            evt.AddParam("Way", NavagitionToPosWay.JianShu);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                            mWay = NavagitionToPosWay.JianShu;
                            break;
                        }
                    }
                    break;
                case EMonsterState.Chase:
                    {
                        // Same leash check as Idle; a target acquired while chasing is dropped
                        // once the monster passes the radius.
                        mWay = NavagitionToPosWay.Nomal;
                        float rr = mZhuiJidistance;
                        Vector3 distance = mMonster.GetPosition() - mMonster.InitPosition;
                        if (distance.sqrMagnitude >= rr * rr)
                        {
                            mIsNavigationToPos = true;
                            mMonster.Target = null;
                            Event evtRun = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_TO_POS_CMD);
                            evtRun.AddParam("Destination", mMonster.InitPosition);
                            evtRun.AddParam("Way", NavagitionToPosWay.HuiXue);
                            Singleton<EventManager>.GetSingleton().SendEvent(evtRun, mMonster.eventReceiver);
                            mWay = NavagitionToPosWay.HuiXue;
                            break;
                        }
                        //脚本AI更新优先原则
                        if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "chase_update"))
                            return;

                        //AI逻辑（能攻击就攻击，否则寻路）
                        //目标为空，重找一个吧
                        if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null || mMonster.Target.GetActive() == false || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                        {
                            mMonster.FindTarget(null);
                            mFindTargetPauseTime = 0f;
                        }
                        
                        mMonster.AiRandomSkill();

                        // In reach and off cooldown, it attacks. In reach but still cooling down,
                        // it drops to Idle. Out of reach or with no skill, it stays in Chase. The
                        // test here is >=, while Idle and NavigationToPos use >.
                        if (null != mMonster.mCurSkill && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                        {
                            if ((Time.realtimeSinceStartup - mMonster.AttackInterval) * mMonster.GetSkillSpeed() >= mMonster.Attribute.mMonsterProperty.IntervalAttack)
                            {
                                if (mMonster.UseSkill() == true)
                                {
                                    mMonster.AttackInterval = Time.realtimeSinceStartup;
                                    break;
                                }
                            }
                            else
                            {
                                // Going Idle while the cooldown runs lets the Idle branch turn
                                // toward the target and fire once the interval has passed.
                                Event evtIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                                Singleton<EventManager>.GetSingleton().SendEvent(evtIdle, mMonster.eventReceiver);
                                break;
                            }
                        }
  
                    }
                    break;
                case EMonsterState.Attack:
                    {
                        mWay = NavagitionToPosWay.Nomal;
                        float rr = mZhuiJidistance;
                        Vector3 distance = mMonster.GetPosition() - mMonster.InitPosition;
                        if (distance.sqrMagnitude >= rr * rr)
                        {
                            // Here the leash order does not end the case. Target has just been
                            // cleared, though, so the null check below stops the combo logic in
                            // the same frame.
                            mIsNavigationToPos = true;
                            mMonster.Target = null;
                            Event evtRun = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_TO_POS_CMD);
                            evtRun.AddParam("Destination", mMonster.InitPosition);
                            evtRun.AddParam("Way", NavagitionToPosWay.HuiXue);
                            Singleton<EventManager>.GetSingleton().SendEvent(evtRun, mMonster.eventReceiver);
                            mWay = NavagitionToPosWay.HuiXue;
                        }
                        //攻击关键帧不切换方向

                        if (mMonster.Target == null || mMonster.Target.IsDie)
                        {
                            break;
                        }

                        // Combo handling runs only when the playing skill allows a break. The
                        // config is looked up for the last breakable skill ID, and only
                        // normal-attack combos with more than one step qualify.
                        if (mMonster.GetDynamicModel().mCurSkill != null && mMonster.GetDynamicModel().mCurSkill.enableBreak)
                        {
                            SkillPropertyCfg lastSkill = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mMonster.lastEnableBreakSkillid);
                            if (lastSkill != null && lastSkill.listComboSkillGroup.Count > 1 && mMonster.GetSkillType(lastSkill) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                            {
                                // The final entry of the combo group ends the chain. For a group
                                // of three IDs, reaching the third restarts the attack cooldown
                                // from now and posts Idle instead of sending it.
                                if (lastSkill.uId == lastSkill.listComboSkillGroup[lastSkill.listComboSkillGroup.Count-1])
                                {
                                    mMonster.AttackInterval = Time.realtimeSinceStartup;
                                    Event evtIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                                    Singleton<EventManager>.GetSingleton().PostEvent(evtIdle, mMonster.eventReceiver);
                                    break;
                                }

                                // Mid-combo, a fresh skill is picked and used at once without the
                                // cooldown test. If it cannot reach the target, the monster
                                // returns to Idle.
                                mMonster.AiRandomSkill();
                                if (mMonster.mCurSkill != null &&
                                    mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                                {
                                    mMonster.UseSkill();
                                    break;
                                }
                                else
                                {
                                    Event evtIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                                    Singleton<EventManager>.GetSingleton().SendEvent(evtIdle, mMonster.eventReceiver);
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case EMonsterState.Move:
                    {
                        mWay = NavagitionToPosWay.Nomal;
                        float rr = mZhuiJidistance;
                        Vector3 distance = mMonster.GetPosition() - mMonster.InitPosition;
                        if (distance.sqrMagnitude >= rr * rr)
                        {
                            mIsNavigationToPos = true;
                            mMonster.Target = null;
                            Event evtRun = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_TO_POS_CMD);
                            evtRun.AddParam("Destination", mMonster.InitPosition);
                            evtRun.AddParam("Way", NavagitionToPosWay.HuiXue);
                            Singleton<EventManager>.GetSingleton().SendEvent(evtRun, mMonster.eventReceiver);
                            mWay = NavagitionToPosWay.HuiXue;
                            break;
                        }
                        // This AI never keeps a plain Move state. Unless the leash check above sent
                        // it home, it always hands control back to Idle.
                        Event evtIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                        Singleton<EventManager>.GetSingleton().SendEvent(evtIdle, mMonster.eventReceiver);
                    }
                    break;
                // Each frame in BeHit keeps the hurt ChaseDist applied, even without an HP drop.
                case EMonsterState.BeHit:
                    {
                        // 减血咬人
                        mMonster.Attribute.mMonsterProperty.ChaseDist = mJiaChaseDistance;
                    }
                    break;
                case EMonsterState.Dead:
                    {
                        // On death, ChaseDist returns to the normal value and the HP baseline goes
                        // to max, so any later HP below max counts as damage.
                        mMonster.Attribute.mMonsterProperty.ChaseDist = mZhenChaseDistance;
                        mHP = mMonster.Attribute.mMaxHp;
                    }
                    break;
                // Reached only for non-HuiXue navigation, because Update returns earlier during a
                // trip home. It mirrors Idle without the script hook, so a wandering monster still
                // notices targets and attacks or chases them.
                case EMonsterState.NavigationToPos:
                    {
                        float rr = mZhuiJidistance;
                        Vector3 distance = mMonster.GetPosition() - mMonster.InitPosition;
                        if (distance.sqrMagnitude >= rr * rr)
                        {
                            mIsNavigationToPos = true;
                            mMonster.Target = null;
                            Event evtRun = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_TO_POS_CMD);
                            evtRun.AddParam("Destination", mMonster.InitPosition);
                            evtRun.AddParam("Way", NavagitionToPosWay.HuiXue);
                            Singleton<EventManager>.GetSingleton().SendEvent(evtRun, mMonster.eventReceiver);
                            mWay = NavagitionToPosWay.HuiXue;
                            break;
                        }
                        if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null || mMonster.Target.GetActive() == false || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                        {
                            mMonster.FindTarget(null);
                            mFindTargetPauseTime = 0f;
                        }

                        mMonster.AiRandomSkill();

                        if (mMonster.Target != null)
                        {
                            mMonster.AiRotate();
                            if (null != mMonster.mCurSkill && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                            {
                                if ((Time.realtimeSinceStartup - mMonster.AttackInterval) * mMonster.GetSkillSpeed() > mMonster.Attribute.mMonsterProperty.IntervalAttack && mMonster.UseSkill() == true)
                                {
                                    mMonster.AttackInterval = Time.realtimeSinceStartup;
                                    break;
                                }
                            }
                            else
                            {
                                bool res = IsNavInCD();
                                if (res == false && mMonster.Target != null && mMonster.Target.IsDie == false && mMonster.Target.GetActive())
                                {
                                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                    Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                                    break;
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Every event is reported as handled.
        /// </summary>
        public override bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_NAVIGATION_REST)
            {
                // Starts the 0.9 s hold on chase navigation that IsNavInCD checks.
                StartNavCD();
            }
            else if (mMonster.mIsSummon && evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                // Summoned monsters remove themselves once a skill whose name starts with "Dead"
                // finishes.
                string skillName = evt.GetParam("SkillName") as string;
                if (skillName.StartsWith("Dead"))
                {
                    Singleton<UnitManager>.GetSingleton().DestoryUnit(mMonster.Id);
                    return true;
                }
            }
            else if (evt.GetName() == EEventName.EN_END_NAVIGATION_TO_POS_CMD)
            {
                // Only a finished trip home rebases HP and restores the normal ChaseDist; a
                // finished wander just resets the way and the target.
                if (mWay == NavagitionToPosWay.HuiXue)
                {
                    mHP = mMonster.Attribute.mCurHp;
                    mMonster.Attribute.mMonsterProperty.ChaseDist = mZhenChaseDistance;
                }
                mWay = NavagitionToPosWay.Nomal;
                // This timestamp makes the Idle branch wait 0.9 s before ordering the next wander.
                StartNavToPosCD();
                mMonster.Target = null;
                mIsNavigationToPos = false;
            }
            return true;
        }

        /// <summary>
        /// Builds a fresh AI of the same type from the factory instead of copying this instance's
        /// state.
        /// </summary>
        public override AiBase Clone(Unit unit)
        {
            return mFactory.CreateAi(Type()) as AiMonster_13;
        }

        void StartNavCD()
        {
            mLastNavTime = Time.unscaledTime;
        }

        /// <summary>
        /// Measured in unscaled time, so changes to the time scale do not stretch or shrink the 0.9
        /// s hold.
        /// </summary>
        bool IsNavInCD()
        {
            return (Time.unscaledTime - mLastNavTime) < 0.9f;
        }

        void StartNavToPosCD()
        {
            mLastNavToPosTime = Time.unscaledTime;
        }

        bool IsNavToPosInCD()
        {
            return (Time.unscaledTime - mLastNavToPosTime) < 0.9f;
        }
        /// <summary>
        /// Base teardown runs first, then the instance is queued with DisposeManager.
        /// </summary>
        public override void Destory()
        {
            base.Destory();
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }
        /// <summary>
        /// Drops the factory and monster references before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            mFactory = null;
            mMonster = null;
            base.Dispose();
        }
    }
}
