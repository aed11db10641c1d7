/*
 * Drives a monster each frame from the state its FSM reports, choosing a target, firing skills and
 * steering the monster by sending Idle or navigation commands to the monster's own receiver. Init
 * picks the start state and subscribes to region monster destroy events. Update then re-runs the
 * target search with the stored GK id once mChangeTargetCD has passed or the target is invalid,
 * and gates attacks on AttackInterval scaled by skill speed. Navigation requests pause for 0.9
 * seconds after a navigation rest event. Destory unsubscribes and hands the object to the dispose
 * manager; Dispose drops the factory and monster references.
 */
using UnityEngine;

namespace PridaTec
{
    public class AiMonster_16 : MonsterAiBase
    {
        AiMonsterFactroy mFactory;
        /// <summary>
        /// Unscaled time of the last navigation rest event, read by IsNavInCD; the starting zero
        /// blocks navigation only during the first 0.9 seconds of unscaled time.
        /// </summary>
        float mLastNavTime = 0f;
        /// <summary>
        /// Static, so one value serves every instance: once mFindTargetPauseTime reaches it, the
        /// target is searched again even if the current one is still valid.
        /// </summary>
        static float mChangeTargetCD = 1.0f;
        /// <summary>
        /// Gathers scaled frame time in Update and goes back to zero after each target search.
        /// </summary>
        float mFindTargetPauseTime = 0.0f;
        PublicEnum.ERegionType mRegiontype;
        EUNIT_SKILL_INDEX mSpecialSkillIndex;
        /// <summary>
        /// Last skill that was within hitting range in Idle; Idle and Chase use it to tell whether
        /// the monster is already close enough to stop moving in.
        /// </summary>
        SkillPropertyCfg mSpecialSkillPropertyCfg = null;
        /// <summary>
        /// GK id passed to the target search, -1 until SetSpecialFightMonsterGKID is called;
        /// OnEvent compares destroyed region monsters against it.
        /// </summary>
        int mSpecialFightMonsterGKID = -1;
        /// <summary>
        /// Separate from the monster's own eventReceiver: it only listens for region monster
        /// destroy events, and Destory unregisters it.
        /// </summary>
        EventReceiver mEventReceiver = null;
        public override EAiType Type()
        {
            return EAiType.EAI_1;
        }

        public AiMonster_16(AiMonsterFactroy aiFactory)
        {
            mFactory = aiFactory;
        }

        /// <summary>
        /// Must run before Update, since it assigns mMonster. Come is chosen only when the monster
        /// is flagged to play it and its dynamic model has a Come skill; otherwise the monster
        /// starts in Idle.
        /// </summary>
        public override void Init(Unit unit)
        {
            mMonster = unit as Monster;
            mRegiontype = Region.getRegionType(PlayState.regionResId);
            Singleton<AiManager>.GetSingleton().Build(mMonster.Attribute.mMonsterProperty.OriName, Singleton<LuaManager>.GetSingleton().getLuaState());

            if (mMonster.mPlayCome && FxSkillManager.Instance().HasSkill("Come", mMonster.GetDynamicModel()))
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.Come, true);
            else
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.Idle, true);

            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONMONSTER_DESTORY);
        }

        public override void Update(float fDeltaTime)
        {
            // While disabled no state is handled and mFindTargetPauseTime stops growing.
            if (Enable == false)
                return;

            EMonsterState state = (EMonsterState)mMonster.GetFSM().CurrentState().StateType();
            mFindTargetPauseTime += fDeltaTime;

            switch (state)
            {
                case EMonsterState.Idle:
                    // Idle picks the skill first, then checks the target, then either attacks when
                    // in range or asks for navigation.
                    mMonster.AiSpecialSkill(mSpecialSkillIndex);
                    // 检查目标合法性
                    if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null || !mMonster.Target.GetActive() || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                    {
                        // The timer restarts after every search, so even a valid target is checked
                        // again every mChangeTargetCD seconds.
                        mMonster.FindSpeicalMonsterTarget(mSpecialFightMonsterGKID);
                        mFindTargetPauseTime = 0.0f;
                    }

                    if (mMonster.Target != null)
                    {
                        mMonster.AiRotate();
                    }
                    if (mMonster.mCurSkill != null && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                    {
                        mSpecialSkillPropertyCfg = mMonster.mCurSkill.Skill;
                        // Seconds since the last successful skill, times skill speed, must exceed
                        // IntervalAttack. With IntervalAttack 2 and speed 1.5, 1.4 s gives 2.1 and
                        // fires, while 1.2 s gives 1.8 and waits.
                        if ((Time.realtimeSinceStartup - mMonster.AttackInterval) * mMonster.GetSkillSpeed() > mMonster.Attribute.mMonsterProperty.IntervalAttack)
                        {
                            if (mMonster.UseSkill())
                            {
                                // Reset only when UseSkill reports success, so a failed try is
                                // attempted again on the next frame.
                                mMonster.AttackInterval = Time.realtimeSinceStartup;
                            }
                        }
                    }
                    else if (!IsNavInCD())
                    {
                        // Needs a live, active target within chase distance. With no current skill
                        // it also needs no remembered special skill range, or a target outside it,
                        // so a target already in reach of that skill is not chased.
                        if (mMonster.Target != null && !mMonster.Target.IsDie && mMonster.Target.GetActive() && mMonster.MeetDistanceToChaseUnit(mMonster.Target) && (mMonster.mCurSkill != null || (mSpecialSkillIndex == default(EUNIT_SKILL_INDEX) || mSpecialSkillPropertyCfg == null || mMonster.MeetDistanceToHitUnit(mMonster.Target, mSpecialSkillPropertyCfg) == false)))
                        {
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                        }
                    }
                    break;

                case EMonsterState.Chase:
                    // Chase checks the target before picking a skill, the reverse of the Idle
                    // order.
                    if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null || !mMonster.Target.GetActive() || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                    {
                        mMonster.FindSpeicalMonsterTarget(mSpecialFightMonsterGKID);
                        mFindTargetPauseTime = 0.0f;
                    }
                    mMonster.AiSpecialSkill(mSpecialSkillIndex);

                    if (mMonster.mCurSkill != null && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                    {
                        // Uses >= where Idle uses >. If the target is in range but the cooldown
                        // still runs, the monster is sent to Idle to wait there.
                        if ((Time.realtimeSinceStartup - mMonster.AttackInterval) * mMonster.GetSkillSpeed() >= mMonster.Attribute.mMonsterProperty.IntervalAttack)
                        {
                            if (mMonster.UseSkill())
                            {
                                mMonster.AttackInterval = Time.realtimeSinceStartup;
                            }
                        }
                        else
                        {
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                        }
                    }
                    else if (mMonster.mCurSkill == null && mSpecialSkillIndex != default(EUNIT_SKILL_INDEX) && mSpecialSkillPropertyCfg != null && mMonster.MeetDistanceToHitUnit(mMonster.Target, mSpecialSkillPropertyCfg))
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                    }
                    break;
                case EMonsterState.Attack:
                    // Only breakable skills on a living target are handled; others let the attack
                    // play out untouched.
                    if (mMonster.Target != null && mMonster.Target.IsDie == false && mMonster.GetDynamicModel().mCurSkill != null && mMonster.GetDynamicModel().mCurSkill.enableBreak == true)
                    {
                        SkillPropertyCfg currentSkill = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mMonster.lastEnableBreakSkillid);
                        // The combo logic applies only to normal skills whose combo group, looked
                        // up by lastEnableBreakSkillid, holds more than one entry.
                        if (currentSkill == null || currentSkill.listComboSkillGroup.Count <= 1 || mMonster.GetSkillType(currentSkill) != EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                        {
                            break;
                        }
                        //连招结束
                        if (currentSkill.uId == currentSkill.listComboSkillGroup[currentSkill.listComboSkillGroup.Count-1])
                        {
                            // Ending the combo starts the attack cooldown; this Idle command goes
                            // through PostEvent, unlike the SendEvent calls elsewhere.
                            mMonster.AttackInterval = Time.realtimeSinceStartup;

                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                            Singleton<EventManager>.GetSingleton().PostEvent(evt, mMonster.eventReceiver);
                        }
                        else
                        {
                            // Mid combo the next skill is used at once without the cooldown check;
                            // if it is out of range the monster returns to Idle.
                            mMonster.AiSpecialSkill(mSpecialSkillIndex);

                            if (mMonster.mCurSkill != null && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                            {
                                mMonster.UseSkill();
                            }
                            else
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                                Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                            }
                        }
                    }
                    break;
                case EMonsterState.Move:
                    {
                        // Move is never kept: any frame spent in Move sends an Idle command.
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns true in every branch, matched or not.
        /// </summary>
        public override bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_NAVIGATION_REST)
            {
                // Opens the 0.9 second window that IsNavInCD reports.
                StartNavCD();
            }
            else if (mMonster.mIsSummon && evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                // Only summoned monsters take this path; a finished skill whose name starts with
                // Dead removes the unit.
                string skillName = evt.GetParam("SkillName") as string;
                if (skillName.StartsWith("Dead"))
                {
                    Singleton<UnitManager>.GetSingleton().DestoryUnit(mMonster.Id);
                    return true;
                }
            }
            else if (evt.GetName() == EEventName.EN_REGIONMONSTER_DESTORY)
            {
                Monster monster = evt.GetParam("Monster") as Monster;
                // Acts only when the destroyed monster carries the GK id set on this AI.
                if (monster.mGKGlobalID == mSpecialFightMonsterGKID)
                {
                    mMonster.ChangeAI(EAiType.EAI_1);
                }
            }
            return true;
        }

        public override AiBase Clone(Unit unit)
        {
            // The unit argument is not used; a new instance comes from the factory by Type().
            return mFactory.CreateAi(Type()) as AiBase;
        }

        private void StartNavCD()
        {
            mLastNavTime = Time.unscaledTime;
        }

        private bool IsNavInCD()
        {
            // Unscaled time keeps the 0.9 second window the same length whatever the time scale.
            if ((Time.unscaledTime - mLastNavTime) < 0.9f)
                return true;

            return false;
        }

        public override void Destory()
        {
            // The subscription made in Init is dropped before the base teardown and before the
            // object is queued for disposal.
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONMONSTER_DESTORY);
            mEventReceiver = null;
            base.Destory();
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }

        public override void Dispose()
        {
            mFactory = null;
            mMonster = null;
            base.Dispose();
        }

        public void SetSpecialFightMonsterGKID(int gkid)
        {
            mSpecialFightMonsterGKID = gkid;
        }
        /// <summary>
        /// The raw int is cast with no range check; the enum default means no special skill in the
        /// Idle and Chase range checks.
        /// </summary>
        public void SetSpecialSkillIndex(int skillIndex)
        {
            mSpecialSkillIndex = (EUNIT_SKILL_INDEX)skillIndex;
        }
    }
}
