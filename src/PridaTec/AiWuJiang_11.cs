/*
 * Drives one WuJiang unit in battle: each Update tick reads the unit's FSM state and then casts a
 * skill, sends a navigation or idle command through EventManager, or does nothing. FindTransfrom
 * picks where to head from BattlefieldController's static mAI_QiZhi fields, and the DoNavi*
 * methods turn that into a destination chosen by team and height; only DoNaviToFlagPlayerPos falls
 * back to FindTarget for a nearby enemy. AiRandomSkill sets mCurSkill by a fixed priority, after
 * AutoUseAoYoSkill may set the EnableMingJiang param from per-ResId config, and useSkill casts it
 * and clears it. Init must run before Update, since it binds mWuJiang and registers the events
 * OnEvent handles; Dispose undoes both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    //Ai类型1
    public class AiWuJiang_11 : WuJiangAiBase
    {
        /// <summary>
        /// Used only by Clone to obtain a new AI of the same EAiType.
        /// </summary>
        private AiWuJiangFactroy mFactory = null;
        private EventReceiver eventReceiver = null;
        /// <summary>
        /// Skill picked by AiRandomSkill. It persists across ticks and is kept as long as IsReady
        /// stays true; useSkill sets it back to null after casting so the next pick starts over.
        /// </summary>
        private ISkillCD mCurSkill = null;
        public Unit mFollowTarget = null;
        /// <summary>
        /// Set from the "wujiang" param of EN_GET_FLAG_WUJIANG in OnEvent and read by
        /// DoNaviToFlagPlayerPos and by case 3 of GetMuBiaoPos. It stays null until that event
        /// arrives.
        /// </summary>
        private WuJiang mTargetWujiang = null;
        private float mLastChangeTargetTime = 1;
        private float mChangeTargetCD = 3f;
        private Vector3 mPickedDestination = Vector3.zero;
        private float TimeControl = 0;
        
        /// <summary>
        /// Selects the anchor that GetMuBiaoPos returns: 1, 2 and 3 pick different points, and 0
        /// (the start value) or any other value gives Vector3.zero. It is written only by
        /// FindTransfrom and the DoNavi* methods.
        /// </summary>
        private int MuBiaoID = 0;
        private float JianCeZhanDouTime = 3 ;
        /// <summary>
        /// Real-time second of this unit's last recorded death, set in OnEvent; Update measures the
        /// revive delay from it.
        /// </summary>
        private float mWuJiangDieTime = 0 ;
        /// <summary>
        /// Search and leash radius in world units. It is always compared as a square, so 15 becomes
        /// 225 in the sqrMagnitude checks.
        /// </summary>
        private float AIBanJing = 15f;
        private RaycastHit mHit;
        /// <summary>
        /// Scratch list shared by AiRandomSkill and tryUseHealSkill. Each use clears it before
        /// filling it, so no contents survive between calls and no list is allocated per tick.
        /// </summary>
        List<ISkillCD> mCDOKTempSkills = new List<ISkillCD>();
        /// <summary>
        /// Passed as "StopDist" in every navigation command this class builds.
        /// </summary>
        private float mNavStopDist = 1.0f;
        /// <summary>
        /// This is a field initializer, so BattlefieldPublicCfg is read when the AI is constructed
        /// and must already be loaded then; later config changes are not picked up. It is the leash
        /// distance from the GetMuBiaoPos anchor and is squared wherever it is compared.
        /// </summary>
        private int mCurMaxDistance = Singleton<BattlefieldPublicCfg>.GetSingleton().aiFightArea;

        /// <summary>
        /// Keeps the factory for Clone; no unit is bound until Init runs.
        /// </summary>
        public AiWuJiang_11(AiWuJiangFactroy aiFactory)
        {
            mFactory = aiFactory;
        }

        /// <summary>
        /// Clone hands this value to mFactory.CreateAi, so changing it changes which AI type Clone
        /// asks for.
        /// </summary>
        public override EAiType Type()
        {
            return EAiType.EAI_1;
        }

        /// <summary>
        /// Binds the AI to its unit. The unit must be a WuJiang, because `as` otherwise yields null
        /// and the SkillCollection call throws. The five registrations here must stay in step with
        /// the five unregistrations in Dispose; OnEvent acts only on EN_GET_FLAG_WUJIANG and
        /// EN_WUJIANG_DIED.
        /// </summary>
        public override void Init(Unit unit)
        {
            // 设置技能
            mWuJiang = unit as WuJiang;
            mLastChangeTargetTime= mChangeTargetCD;
            mWuJiang.SkillCollection();
            eventReceiver = new EventReceiver(OnEvent);
            eventReceiver.RegisterEvent(EEventName.EN_MAI5_AskSomeBodyProtectMe);
            eventReceiver.RegisterEvent(EEventName.EN_DESTORY_FLAG);
            eventReceiver.RegisterEvent(EEventName.EN_DISPLAY_FLAG);
            eventReceiver.RegisterEvent(EEventName.EN_GET_FLAG_WUJIANG);
            eventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);



        }

        /// <summary>
        /// Per-tick driver. In Idle, Navigation and Attack a successful heal cast through
        /// tryUseHealSkill takes the whole tick. Otherwise FindTransfrom first updates the
        /// destination and Target, and only then is a skill chosen for that Target.
        /// </summary>
        public override void Update(float fDeltaTime)
        {

            //没有开启战斗AI，什么也不做
            if (!Enable && !Singleton<InputManager>.GetSingleton().JoyStickMode)
                return;
            
            //死亡后超过复活时间自动复活
            if (mWuJiang.IsDie)
            {
                // Revive waits fuhuoTime plus 2 seconds of real time after the death time that
                // OnEvent recorded. Example: with fuhuoTime 5 and a death at 100.0, the unit
                // revives on the first tick after 107.0.
                if (Time.realtimeSinceStartup
                    - mWuJiangDieTime > Singleton<DuoQiZhanCfg>.GetSingleton().fuhuoTime + 2 )
                {
                    mWuJiang.ReBorn();
                    // Pushing the stored death time 10000 seconds ahead stops this branch from
                    // calling ReBorn again on every following tick. The next EN_WUJIANG_DIED for
                    // this unit resets it.
                    mWuJiangDieTime = Time.realtimeSinceStartup + 10000;
                    ;
                }
            }
            else if(!Enable)
            {
                return; 
            }

            // Read once; the switch below uses this value for the whole tick.
            EPlayerState state = (EPlayerState)mWuJiang.GetFSM().CurrentState().StateType();

            TimeControl += fDeltaTime;

            switch (state)
            {
                case EPlayerState.Idle:

                    //在休息状态尝试使用治疗技能,释放成功直接跳出updatetick
                    if (tryUseHealSkill())
                        break;

                    //尝试并获取目标
                    FindTransfrom();
                    // FindTransfrom nulls Target in most of its branches. Target is non-null here
                    // only after its early return, or after FindTarget ran inside
                    // DoNaviToFlagPlayerPos.
                    if (mWuJiang.Target != null && !mWuJiang.Target.IsDie)
                    {
                        // 随机合适技能 如果找不到可用技能，跳出Update
                        AiRandomSkill();
                        // With no usable skill, not even the normal one, the tick ends without the
                        // unit moving toward the target.
                        if (mCurSkill == null)
                            break;

                        // Recorded every tick so the navigation command below chases the target's
                        // current position.
                        mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();

                        // Both checks must pass before the unit casts: the first takes the
                        // ISkillCD and the second its Skill. If either fails, the unit is sent
                        // toward the target instead.
                        if (mWuJiang.MeetNoSkillDistanceToHitUnit(mWuJiang.Target ,mCurSkill) &&
                            mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                            useSkill();
                        else
                        {
                            // Chase command: the destination is the target's position, and the
                            // unit stops mNavStopDist (1.0) short of it.
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                            evt.AddParam("Destination", mWuJiang.LastTrackPosition);
                            evt.AddParam("StopDist", mNavStopDist);
                            Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                        }
                    }
                    break;
                // Same cast-or-chase logic as Idle, except that a null mCurSkill does not end the
                // tick, so the dead-target check below still runs.
                case EPlayerState.Navigation:
                    //在导航状态尝试使用治疗技能,释放成功直接跳出updatetick
                    if (tryUseHealSkill())
                        break;

                    //尝试并获取目标
                    FindTransfrom();

                    if (mWuJiang.Target != null && !mWuJiang.Target.IsDie)
                    {
                        // 随机合适技能 如果找不到可用技能，跳出Update
                        AiRandomSkill();
                        if (mCurSkill != null)
                        {
                            mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
                            if (mWuJiang.MeetNoSkillDistanceToHitUnit(mWuJiang.Target ,mCurSkill) &&
                                mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                useSkill();
                            else
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                evt.AddParam("Destination", mWuJiang.LastTrackPosition);
                                evt.AddParam("StopDist", mNavStopDist);
                                Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                            }

                        }

                    }

                    // 目标死亡
                    if (mWuJiang.Target != null && mWuJiang.Target.IsDie)
                    {
                        // A dead Target while navigating switches the unit to idle; Target itself
                        // is not cleared here.
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                    }
                    break;
                case EPlayerState.Attack:

                    // 处于攻击动作中，如果技能配置允许中断，那么此时也可寻找目标施放技能，否则只设置ai的移动参数，然后不做处理（继续把技能放完）
                    //发技能时的tick
                    if (tryUseHealSkill())
                        break;

                    FindTransfrom();

                    // Re-targeting during an attack happens only when the running skill on the
                    // dynamic model has enableBreak set and Target is alive and active. Otherwise
                    // the skill plays out, and only the idle fallback and the in-skill movement
                    // below apply.
                    if (mWuJiang.Target != null && !mWuJiang.Target.IsDie && mWuJiang.Target.GetActive() && mWuJiang.GetDynamicModel().mCurSkill != null && mWuJiang.GetDynamicModel().mCurSkill.enableBreak)
                    {
                        if(mWuJiang.Target == null)
                            break;

                        // lastEnableBreakSkillid selects the config. The combo path needs a config
                        // with more than one combo group whose skill type is EUNIT_SKILL_NORMAL; a
                        // missing config makes flag_n false.
                        SkillPropertyCfg PropertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mWuJiang.lastEnableBreakSkillid);
                        bool flag_n = ( PropertyCfg != null && PropertyCfg.listComboSkillGroup.Count > 1 && mWuJiang.WuJiangInfo.GetSkillType(PropertyCfg) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL);
                        // Combo path: the running skill is not broken before casting or chasing,
                        // unlike in the else branch.
                        if ( flag_n )
                        {

                            //重置此优先状态,获取跳下状态
                            mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
                            AiRandomSkill();

                            if (mCurSkill == null)
                                break;

                            if (mWuJiang.MeetNoSkillDistanceToHitUnit(mWuJiang.Target,mCurSkill) && 
                                mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                            {
                                useSkill();
                            }
                            else
                            {

                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                evt.AddParam("Destination", mWuJiang.LastTrackPosition);
                                evt.AddParam("StopDist", mNavStopDist);
                                Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                            }

                        }
                        else
                        {
                            AiRandomSkill();

                            // 找不到合适技能，跳出update
                            if (mCurSkill == null )
                                break;

                            if (mWuJiang.Target != null && !mWuJiang.Target.IsDie)
                            {
                                mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
                                // Out of range on the non-combo path: the running skill is broken
                                // with BreakCurSkill(false) before the navigation command is
                                // posted.
                                if (mWuJiang.MeetNoSkillDistanceToHitUnit(mWuJiang.Target, mCurSkill) && 
                                    mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                {
                                    useSkill();

                                }
                                else
                                {

                                    //此时目标仍可以，距离不可以，重置此优先状态,获取跳下状态
                                    mWuJiang.GetDynamicModel().BreakCurSkill(false);
                                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                    evt.AddParam("Destination", mWuJiang.LastTrackPosition);
                                    evt.AddParam("StopDist", mNavStopDist);
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);
                                }
                            }

                        }

                        // Leaves the Attack case, so the idle fallback and the in-skill
                        // FindTransfrom below are skipped.
                        break;
                    }
                    else if (mWuJiang.GetDynamicModel().mCurSkill != null && mWuJiang.GetDynamicModel().mCurSkill.enableBreak && mWuJiang.Target == null)
                    {

                        // A breakable skill is running but there is no Target, so the unit is told
                        // to go idle.
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);


                    }


                    //可在技能中处理移动
                    if (mWuJiang.mCanMoveInSkill)
                    {
                        // This is a second FindTransfrom in the same tick, reached only when the
                        // re-target condition above was false. It lets the destination change
                        // while the skill runs.
                        FindTransfrom();
                    }

                    break;
                // No skill is chosen in this state; the destination updates only when
                // mCanMoveInSkill is set.
                case EPlayerState.MingJiang:
                    //可在技能中处理移动
                    if (mWuJiang.mCanMoveInSkill)
                    {
                        FindTransfrom();
                    }
                    break;
                // Move, BeHit, Abnormal and any other state get no AI action this tick.
                case EPlayerState.Move:
                    break;
                case EPlayerState.BeHit:
                    break;
                case EPlayerState.Abnormal:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Picks mCurSkill in priority order. A still-ready mCurSkill is kept. Otherwise it tries
        /// the MingJiang skill if EnableMingJiang is true, then a random ready heal skill while the
        /// team is below full HP, then a random ready damage skill that passes IsCanCastByMaxRange,
        /// then the normal skill if it is ready. mCurSkill can end up null.
        /// </summary>
        private void AiRandomSkill()
        {

            // Runs first so that an EnableMingJiang value it sets is seen by the check below in
            // the same call.
            AutoUseAoYoSkill();

            if (mCurSkill == null || !mCurSkill.IsReady)
            {

                mCurSkill = null;

                // GetParam is null-checked before the bool cast, because unboxing an unset param
                // would throw.
                if (GetParam("EnableMingJiang") != null && (bool)GetParam("EnableMingJiang") 
                    && mWuJiang.mMinJiangSkill != null && mWuJiang.mMinJiangSkill.IsReady)
                    mCurSkill = mWuJiang.mMinJiangSkill;

                // Heal skills are considered only when the unit has some and TeamManager reports
                // the team below full HP.
                if (mCurSkill == null && mWuJiang.mHealSkills.Count > 0 && !Singleton<TeamManager>.GetSingleton().IsTeamFullHp(mWuJiang))
                {
                    // 从可用技能池中再随机选择技能
                    mCDOKTempSkills.Clear();
                    int sCount = mWuJiang.mHealSkills.Count;
                    for (int i = 0; i < sCount; i++)
                    {
                        if (mWuJiang.mHealSkills[i].IsReady)
                            mCDOKTempSkills.Add(mWuJiang.mHealSkills[i]);

                    }
                    sCount = mCDOKTempSkills.Count;
                    if (sCount > 0)
                    {
                        // Random.Range with int bounds excludes the upper bound, so with three
                        // ready heal skills it returns 0, 1 or 2.
                        int i = UnityEngine.Random.Range(0, sCount);
                        ISkillCD skill = mCDOKTempSkills[i];
                        mCurSkill = skill;
                    }
                }

                if (mCurSkill == null && mWuJiang.mDamageSkills.Count > 0)
                {
                    mCDOKTempSkills.Clear();
                    int sCount = mWuJiang.mDamageSkills.Count;
                    for (int i = 0; i < sCount; i++)
                    {
                        // Damage skills need both IsReady and IsCanCastByMaxRange, while heal
                        // skills above need only IsReady.
                        if (mWuJiang.mDamageSkills[i].IsReady && mWuJiang.mDamageSkills[i].IsCanCastByMaxRange)
                            mCDOKTempSkills.Add(mWuJiang.mDamageSkills[i]);
                    }

                    sCount = mCDOKTempSkills.Count;
                    if (sCount > 0)
                    {
                        int i = UnityEngine.Random.Range(0, sCount);
                        ISkillCD skill = mCDOKTempSkills[i];
                        mCurSkill = skill;
                    }
                }


                //防止会用技能但是不用普通技能的情况，保留最后使用普通技能的逻辑，不忌讳写两次，
                //随机普通技能
                if (mCurSkill == null && mWuJiang.mNormalSkill.IsReady)
                    mCurSkill = mWuJiang.mNormalSkill;

                // An explicit false AutoCastSpell replaces every choice above with the normal
                // skill, even one that is not ready. tryUseHealSkill honours the same param by
                // refusing to cast.
                if ( GetParam("AutoCastSpell") != null && !(bool)GetParam("AutoCastSpell") )
                    mCurSkill = mWuJiang.mNormalSkill;

            }

        }

        /// <summary>
        /// Casts mCurSkill at Target. Update calls it only after checking that Target is non-null
        /// and alive.
        /// </summary>
        private void useSkill()
        {
            if (mCurSkill == null)
                return;

            //旋转面朝向玩家
            Vector3 dir = (mWuJiang.Target.GetPosition() - mWuJiang.GetPosition());
            // Zeroing y keeps the turn on the horizontal plane.
            dir.y = 0;
            dir.Normalize();
            // Unity's Normalize returns Vector3.zero when the target stands at the same x and z,
            // so the rotation is skipped rather than set to a zero direction.
            if (dir != Vector3.zero)
                mWuJiang.SetRotation(dir);

            mWuJiang.UseSkill(mCurSkill.SkillIndex);
            // Cleared whether or not UseSkill succeeded, so AiRandomSkill picks afresh on the next
            // tick.
            mCurSkill = null;

        }

        /// <summary>
        /// Picks a random ready heal skill while the team is below full HP and casts it at once,
        /// bypassing mCurSkill. It returns true only when a skill was picked and UseSkill reported
        /// success, and that result lets Update end the tick.
        /// </summary>
        private bool tryUseHealSkill()
        {
            // An explicit false AutoCastSpell turns off automatic healing; an unset param allows
            // it.
            if ( GetParam("AutoCastSpell") != null && !(bool)GetParam("AutoCastSpell") )
                return false;

            ISkillCD skill = null;
            // 技能池1，治疗技能
            if (mWuJiang.mHealSkills.Count > 0 && !Singleton<TeamManager>.GetSingleton().IsTeamFullHp(mWuJiang))
            {
                // 从可用技能池中再随机选择技能
                mCDOKTempSkills.Clear();
                int sCount = mWuJiang.mHealSkills.Count;
                for (int i = 0; i < sCount; i++)
                {
                    if (mWuJiang.mHealSkills[i].IsReady)
                        mCDOKTempSkills.Add(mWuJiang.mHealSkills[i]);
                }

                sCount = mCDOKTempSkills.Count;
                if (sCount > 0)
                {
                    int i = UnityEngine.Random.Range(0, sCount);
                    skill = mCDOKTempSkills[i];
                }
            }
            // Short-circuit: UseSkill is not called when no skill was picked.
            return skill != null && mWuJiang.UseSkill(skill.SkillIndex);
        }

        /// <summary>
        /// Keeps Target while it is alive, active, on another team and within AIBanJing. Otherwise
        /// it asks UnitManager for the nearest attackable unit, passing the squared radius, the
        /// GetMuBiaoPos anchor and mCurMaxDistance.
        /// </summary>
        private void FindTarget()
        {
            if (mWuJiang.Target != null )
            {
                if (mWuJiang.Target.IsDie || !mWuJiang.Target.GetActive()
                    || mWuJiang.Target.mTeam == mWuJiang.mTeam)
                {
                    mWuJiang.Target = null;
                }
            }

            if (mWuJiang.Target != null)
            {
                Vector3 dir = mWuJiang.GetDynamicModel().GetTransform().position - mWuJiang.Target.GetDynamicModel().GetTransform().position;
                // Example: at 16 units the squared distance is 256, above 225, so the target is
                // dropped; at 14 units (196) it is kept.
                if (dir.sqrMagnitude > AIBanJing * AIBanJing )
                {
                    mWuJiang.Target = null;
                }
            }

            if( mWuJiang.Target == null)
            {
                // The query can still return null, and Update checks Target for null before using
                // it.
                mWuJiang.Target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectWithPlayer(mWuJiang, AIBanJing * AIBanJing, GetMuBiaoPos(), mCurMaxDistance);
            }

        }
        /// <summary>
        /// Works like FindTarget but has one more reason to drop Target: being farther than
        /// mCurMaxDistance from the GetMuBiaoPos anchor, which keeps the chase tied to that anchor.
        /// </summary>
        private void ZhouQiTryChangeTarget()
        {
            if (mWuJiang.Target != null)
            {
                if (mWuJiang.Target.IsDie || !mWuJiang.Target.GetActive()
                    || mWuJiang.Target.mTeam == mWuJiang.mTeam)
                {
                    mWuJiang.Target = null;
                }
            }

            if (mWuJiang.Target != null)
            {
                // Example: with mCurMaxDistance 20, a target 25 units from the anchor gives 625 >
                // 400 and is dropped, even when it is within AIBanJing of the unit.
                if ((GetMuBiaoPos() - mWuJiang.Target.GetDynamicModel().GetTransform().position).sqrMagnitude > mCurMaxDistance * mCurMaxDistance ||
                    ((mWuJiang.GetDynamicModel().GetTransform().position - mWuJiang.Target.GetDynamicModel().GetTransform().position).sqrMagnitude > AIBanJing * AIBanJing))
                {
                    mWuJiang.Target = null;
                }
            }

            if (mWuJiang.Target == null)
            {
                mWuJiang.Target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectWithPlayer(mWuJiang, AIBanJing * AIBanJing, GetMuBiaoPos(), mCurMaxDistance);
            }
        }
        /// <summary>
        /// Chooses where the unit heads from BattlefieldController's static state. When mAI_QiZhi
        /// is set, it uses DoNaviToFlagPos. When mAI_QiZhi_OnPlayer is set, it splits on whether
        /// this unit's ParentPlayerGUID matches mQIZhi_Player_Guid. Otherwise it also uses
        /// DoNaviToFlagPos, unless the unit already stands at mAI_QiZhi_Pos.
        /// </summary>
        private void FindTransfrom()
        {
            if (BattlefieldController.mAI_QiZhi != null)
            {
                mWuJiang.Target = null;
                DoNaviToFlagPos();

            }
            else if (BattlefieldController.mAI_QiZhi_OnPlayer == true)
            {
                if (mWuJiang.ParentPlayerGUID == BattlefieldController.mQIZhi_Player_Guid)
                {
                    mWuJiang.Target = null;
                    DoNaviToThrowFlagPos();
                    // Set after DoNaviToThrowFlagPos returns, so it replaces the value 1 that
                    // method may have stored.
                    MuBiaoID = 2;
                }
                else
                {
                    mWuJiang.Target = null;
                    DoNaviToFlagPlayerPos();
                }
            }
            else
            {
                // Unity's Vector3 == is an approximate comparison, so this matches only when the
                // unit is within a tiny distance of mAI_QiZhi_Pos. In that case Target and the
                // current command are left as they are.
                if (BattlefieldController.mAI_QiZhi_Pos == mWuJiang.GetPosition())
                {
                    return;
                }
                

                mWuJiang.Target = null;
                DoNaviToFlagPos();

            }
        }

        /// <summary>
        /// Acts on two of the registered events and returns true for every event.
        /// </summary>
        public override bool OnEvent(Event evt)
        {
            if(evt.GetName() == EEventName.EN_GET_FLAG_WUJIANG)
            {
                // An event without a WuJiang in "wujiang" stores null, which sends
                // DoNaviToFlagPlayerPos down its FindTarget path.
                WuJiang WJ = evt.GetParam("wujiang") as WuJiang;
                mTargetWujiang = WJ;

            }
            else if (evt.GetName() == EEventName.EN_WUJIANG_DIED)
            {

                // Only this unit's own death, matched by GuidFromServer, sets the time that
                // Update's revive timer measures from.
                if ((evt.GetParam("DeathUnit") as Player).GuidFromServer == mWuJiang.GuidFromServer)
                {
                    mWuJiangDieTime = Time.realtimeSinceStartup;
                }

                if (Enable)
                {
                    mWuJiang.ReBorn();
                }

            }
            
            return true;
        }

        /// <summary>
        /// Asks mFactory for a new AI of Type(); nothing of this instance's state is copied.
        /// </summary>
        public override AiBase Clone(Unit unit)
        {
            AiWuJiang_11 res = mFactory.CreateAi(Type()) as AiWuJiang_11;
            return res;
        }


        /// <summary>
        /// Picks a destination by height and team and sends a navigation command, but only in Idle,
        /// Navigation and Attack. In Attack, a running skill other than the MINJIANG-slot skill is
        /// broken and the unit is reset to idle before the command is sent.
        /// </summary>
        private void DoNaviToFlagPos()
        {
            EPlayerState state = (EPlayerState)mWuJiang.GetFSM().CurrentState().StateType();
            Vector3 Navipos = new Vector3() ; 
            int TteamID = -1;
            // TteamID comes from the main player's EmBattles[3].mTeamID. MAINPLAYER_TEAM units use
            // it as it is, and any other team uses 1 when it is 0 and 0 otherwise. Example: an
            // mTeamID of 0 gives 0 for the main team and 1 for everyone else.
            if (mWuJiang.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
            {
                TteamID = PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID;
            }
            else
            {
                TteamID = PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID == 0? 1 : 0;
            }

                // Units at y 208 or higher head to mAI_Portal_Pos for their TteamID. Units below
                // head to mAI_QiZhi_Pos, and MuBiaoID becomes 1 so that GetMuBiaoPos returns the
                // same point.
                if (mWuJiang.GetPosition().y >= 208)
            {
                Navipos = BattlefieldController.mAI_Portal_Pos [TteamID]; ;
            }
            else
            {
                Navipos = BattlefieldController.mAI_QiZhi_Pos;
                MuBiaoID = 1;
            }

            // Other states, such as MingJiang or BeHit, get no command from this call.
            switch (state)
            {
                case EPlayerState.Idle:
                case EPlayerState.Navigation:
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                        evt.AddParam("Destination", Navipos);
                        evt.AddParam("StopDist", mNavStopDist);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mWuJiang.eventReceiver);
                    }
                    break;
                case EPlayerState.Attack:
                    {

                        // A running MINJIANG-slot skill, or the MingJiang FSM state, is not
                        // interrupted, and in that case the unit gets no command from this call.
                        if (mWuJiang.GetDynamicModel().mCurSkill != null && mWuJiang.GetDynamicModel().mCurSkill.skillId != mWuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG).Skill.uId
                                && mWuJiang.GetFSM().CurrentState().StateType() != (int)EPlayerState.MingJiang)
                        {
                            // The running skill is broken and the unit reset to idle before the
                            // command is sent, so the command is not issued while the skill is
                            // still running.
                            mWuJiang.GetDynamicModel().BreakCurSkill(false);
                            mWuJiang.ResetToIdle();

                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                            evt.AddParam("Destination", Navipos);
                            evt.AddParam("StopDist", mNavStopDist);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt, mWuJiang.eventReceiver);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Same flow as DoNaviToFlagPos, except that below y 208 the destination is the per-team
        /// mAI_QiZhi_Point[TteamID] rather than the single mAI_QiZhi_Pos.
        /// </summary>
        private void DoNaviToThrowFlagPos()
        {
            EPlayerState state = (EPlayerState)mWuJiang.GetFSM().CurrentState().StateType();
            Vector3 Navipos = new Vector3();
            int TteamID = -1;
            if (mWuJiang.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
            {
                TteamID = PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID;
            }
            else
            {
                TteamID = PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID == 0 ? 1 : 0;
            }

            if (mWuJiang.GetPosition().y >= 208)
            {
                Navipos = BattlefieldController.mAI_Portal_Pos[TteamID];
            }
            else
            {
                Navipos = BattlefieldController.mAI_QiZhi_Point[TteamID];
                // FindTransfrom overwrites this with 2 right after this method returns.
                MuBiaoID = 1;
            }

            switch (state)
            {
                case EPlayerState.Idle:
                case EPlayerState.Navigation:
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                        evt.AddParam("Destination", Navipos);
                        evt.AddParam("StopDist", mNavStopDist);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mWuJiang.eventReceiver);
                    }
                    break;
                case EPlayerState.Attack:
                    {

                        if (mWuJiang.GetDynamicModel().mCurSkill != null && mWuJiang.GetDynamicModel().mCurSkill.skillId != mWuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG).Skill.uId
                                && mWuJiang.GetFSM().CurrentState().StateType() != (int)EPlayerState.MingJiang)
                        {
                            mWuJiang.GetDynamicModel().BreakCurSkill(false);
                            mWuJiang.ResetToIdle();

                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                            evt.AddParam("Destination", Navipos);
                            evt.AddParam("StopDist", mNavStopDist);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt, mWuJiang.eventReceiver);
                        }
                    }
                    break;
            }
        }


        /// <summary>
        /// Below y 208 the unit heads for mTargetWujiang only while that unit is farther away than
        /// mCurMaxDistance. Within that distance, or when there is no mTargetWujiang, it calls
        /// FindTarget and sends no navigation command.
        /// </summary>
        private void DoNaviToFlagPlayerPos()
        {

            EPlayerState state = (EPlayerState)mWuJiang.GetFSM().CurrentState().StateType();
            Vector3 Navipos = new Vector3();
            int TteamID = -1;
            if (mWuJiang.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
            {
                TteamID = PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID;
            }
            else
            {
                TteamID = PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID == 0 ? 1 : 0;
            }

            if (mWuJiang.GetPosition().y >= 208)
            {
                Navipos = BattlefieldController.mAI_Portal_Pos[TteamID]; ;
            }
            else
            {
                // Set before the checks so that GetMuBiaoPos, used by FindTarget's query, anchors
                // on mTargetWujiang.
                MuBiaoID = 3;
                if (mTargetWujiang != null)
                {
                    Vector3 dir = mTargetWujiang.GetPosition() - mWuJiang.GetDynamicModel().GetTransform().position;
                    // Example: with mCurMaxDistance 20, a gap of 25 units (625 > 400) sends the
                    // unit toward mTargetWujiang, while a gap of 15 (225) switches to FindTarget.
                    if(  dir.sqrMagnitude >  mCurMaxDistance * mCurMaxDistance )
                    {
                        Navipos = mTargetWujiang.GetPosition();
                    }
                    else
                    {
                        FindTarget();
                        return;
                    }
                }
                else
                {
                    FindTarget();
                    return;

                }
            }


            switch (state)
            {
                case EPlayerState.Idle:
                case EPlayerState.Navigation:
                    {

                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                        evt.AddParam("Destination", Navipos);
                        evt.AddParam("StopDist", mNavStopDist);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mWuJiang.eventReceiver);
                    }
                    break;
                case EPlayerState.Attack:
                    {

                        if (mWuJiang.GetDynamicModel().mCurSkill != null && mWuJiang.GetDynamicModel().mCurSkill.skillId != mWuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG).Skill.uId
                                && mWuJiang.GetFSM().CurrentState().StateType() != (int)EPlayerState.MingJiang)
                        {
                            mWuJiang.GetDynamicModel().BreakCurSkill(false);
                            mWuJiang.ResetToIdle();

                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                            evt.AddParam("Destination", Navipos);
                            evt.AddParam("StopDist", mNavStopDist);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt, mWuJiang.eventReceiver);
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// Runs the base teardown and hands this AI to DisposeManager; event unregistration and
        /// reference clearing happen in Dispose.
        /// </summary>
        public override void Destory()
        {
            base.Destory();
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }

        /// <summary>
        /// Unregister the same five events Init registered. This also clears the hero's skill
        /// lists, so the unit can't be driven again without a new Init.
        /// </summary>
        public override void Dispose()
        {
            // Must mirror the registrations in Init one for one, so that none of those events
            // still reach OnEvent afterwards.
            eventReceiver.UnregisterEvent(EEventName.EN_MAI5_AskSomeBodyProtectMe);
            eventReceiver.UnregisterEvent(EEventName.EN_DESTORY_FLAG);
            eventReceiver.UnregisterEvent(EEventName.EN_DISPLAY_FLAG);
            eventReceiver.UnregisterEvent(EEventName.EN_GET_FLAG_WUJIANG);
            eventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            // After this line, Dispose must not run again before a new Init, because the next call
            // would dereference a null eventReceiver.
            eventReceiver = null;
            {
                if (mWuJiang != null)
                {
                    mWuJiang.mMinJiangSkill = null;
                    mWuJiang.mNormalSkill = null;
                    mWuJiang.mDamageSkills.Clear();
                    mWuJiang.mHealSkills.Clear();
                }
            }

            // References are released last, and base.Dispose runs only after all of this class's
            // own cleanup.
            mFactory = null;
            mWuJiang = null;
            mCurSkill = null;
            mCDOKTempSkills.Clear();
            mFollowTarget = null;
            base.Dispose();
        }
        /// <summary>
        /// Returns the anchor for target searches and the leash check. Case 1 gives mAI_QiZhi_Pos,
        /// case 2 the per-team mAI_QiZhi_Point computed as in the DoNavi methods, and case 3
        /// mTargetWujiang's transform position. Any other MuBiaoID, including the initial 0, and
        /// case 3 without an mTargetWujiang give Vector3.zero.
        /// </summary>
        public Vector3 GetMuBiaoPos()
        {
            Vector3 vec = Vector3.zero;
            switch (MuBiaoID)
            {
                case 1://旗帜
                    vec = BattlefieldController.mAI_QiZhi_Pos;
                    break;
                case 2://玩家
                    {
                        int TteamID = -1;
                        if (mWuJiang.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                        {
                            TteamID = PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID;
                        }
                        else
                        {
                            TteamID = PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID == 0 ? 1 : 0;
                        }
                        vec = BattlefieldController.mAI_QiZhi_Point[TteamID];
                    }
                    break;
                case 3: //武将
                    {
                        if (mTargetWujiang != null)
                        {
                            vec = mTargetWujiang.GetDynamicModel().GetGameObject().transform.position;
                        }
                    }
                    break;

            }

            return vec;
        }

        /// <summary>
        /// Looks up the AI config for this unit's ResId and, when that config's condition holds,
        /// sets the EnableMingJiang AI param to true; AiRandomSkill then chooses mMinJiangSkill if
        /// it is ready. A unit with ResId 0 or with no config entry is left unchanged.
        /// </summary>
        public void AutoUseAoYoSkill()
        {
            if (mWuJiang.ResId != 0)
            {
                BattlefieldPublicAIAttr mBaseAIAtttr = null;
                if (true == Singleton<BattlefieldPublicCfg>.GetSingleton().dictAIAoYiLogic.TryGetValue((int)mWuJiang.ResId, out mBaseAIAtttr))
                {
                    AoYiType type = mBaseAIAtttr.type;
                    switch (type)
                    {
                        // Normal: needs a Target and a ready mMinJiangSkill.
                        case AoYiType.Normal://使用基本奥义技能条件
                            if (mWuJiang.Target != null)
                            {
                                if (mWuJiang.mMinJiangSkill != null &&
                                    mWuJiang.mMinJiangSkill.IsReady)
                                {
                                    mWuJiang.GetAI().SetParam("EnableMingJiang", true);

                                }
                            }
                            break;
                        // Speed: needs only a ready mMinJiangSkill, with or without a Target.
                        case AoYiType.Speed://使用加速奥义技能条件
                            if (mWuJiang.mMinJiangSkill != null && mWuJiang.mMinJiangSkill.IsReady)
                            {
                                mWuJiang.GetAI().SetParam("EnableMingJiang", true);

                            }
                            break;
                        case AoYiType.Area://使用范围奥义技能条件
                            {

                                Dictionary<int, Unit> UnitList = Singleton<UnitManager>.GetSingleton().GetAllUnits();
                                List<Unit> list_target = new List<Unit>();
                                list_target.Clear();
                                foreach (KeyValuePair<int, Unit> unit in UnitList)
                                {
                                    // Counts living heroes within mAreaRange that are not on
                                    // this hero's team.
                                    if (unit.Value.GetType() == UnitType.UT_WuJiang)
                                    {
                                        if (!unit.Value.IsDie)
                                        {
                                            Vector3 dir = mWuJiang.GetDynamicModel().GetTransform().position - unit.Value.GetPosition();
                                            if (dir.sqrMagnitude < mBaseAIAtttr.mAreaRange * mBaseAIAtttr.mAreaRange)
                                            {
                                                if (unit.Value.mTeam != mWuJiang.mTeam )
                                                    list_target.Add(unit.Value);
                                            }
                                        }
                                    }


                                }


                                    // Enables the param when at least mAreaPlayer enemies are in
                                    // range, or when one or more are and this unit's mRemainHp is
                                    // at or below mUseAoYiMinHP. Example: with mAreaPlayer 3 and
                                    // two enemies nearby, only the HP condition can enable it.
                                    if (mWuJiang.mMinJiangSkill != null &&
                                                            mWuJiang.mMinJiangSkill.IsReady)
                                    {
                                    if (list_target.Count >= mBaseAIAtttr.mAreaPlayer   )
                                        {
                                            mWuJiang.GetAI().SetParam("EnableMingJiang", true);
                                            // This break leaves the switch and so ends the method.
                                            break;
                                        }
                                        else if( list_target.Count >= 1 && mWuJiang.mRemainHp <= mBaseAIAtttr.mUseAoYiMinHP)
                                       {
                                        mWuJiang.GetAI().SetParam("EnableMingJiang", true);

                                    }
                                }



                            }
                            break;
                        case AoYiType.Healing://使用自我回血能力
                            {
                                //使用自血或队友回血技能
                                Dictionary<int, Unit> UnitList = Singleton<UnitManager>.GetSingleton().GetAllUnits();
                                List<Unit> list_target = new List<Unit>();
                                list_target.Clear();
                                // Healing counts living WuJiang units within mAreaRange that are
                                // on MAINPLAYER_TEAM, a fixed team rather than this unit's own
                                // team as the Area case uses.
                                foreach (KeyValuePair<int, Unit> unit in UnitList)
                                {
                                    if (unit.Value.GetType() == UnitType.UT_WuJiang)
                                    {
                                        if (!unit.Value.IsDie)
                                        {
                                            Vector3 dir = mWuJiang.GetDynamicModel().GetTransform().position - unit.Value.GetPosition();
                                            if (dir.sqrMagnitude < mBaseAIAtttr.mAreaRange * mBaseAIAtttr.mAreaRange)
                                            {
                                                if (unit.Value.mTeam == UNIT_TEAM.MAINPLAYER_TEAM )
                                                    list_target.Add(unit.Value);
                                            }
                                        }
                                    }


                                }
                                //单体条件
                                bool EnableHealMing = false;

                                // This unit's own HP at or below mUseHealingMinTeamerHP enables
                                // the param without checking mMinJiangSkill here; AiRandomSkill
                                // still requires IsReady before choosing that skill.
                                if (mWuJiang.mRemainHp <= mBaseAIAtttr.mUseHealingMinTeamerHP && !mWuJiang.IsDie)
                                    EnableHealMing = true;
                                //范围条件
                                if (mWuJiang.mMinJiangSkill != null && mWuJiang.mMinJiangSkill.IsReady && !EnableHealMing && list_target.Count >= 1)
                                {
                                    // One listed unit at or below the same threshold is enough,
                                    // and the loop stops at the first one found.
                                    foreach (Unit unit in list_target)
                                    {
                                        if (unit.mRemainHp <= mBaseAIAtttr.mUseHealingMinTeamerHP)
                                        {
                                            EnableHealMing = true;
                                            break;
                                        }
                                    }
                                }

                                //使用自血或队友回血技能
                                if (EnableHealMing)
                                    mWuJiang.GetAI().SetParam("EnableMingJiang", true);
                                break;
                            }

                    }
                }
            }
        }
    }

}
