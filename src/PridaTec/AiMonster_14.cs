/*
 * Drives a monster that attacks targets in reach, chases them, and fires one configured skill when
 * it stops making progress while chasing. Init reads the skill ID from XiaGuXianFengCfg, notes
 * whether the monster owns that skill and records the model's starting layer. In Chase, a 2 s
 * position sample detects a monster that has barely moved and fires the skill. When the skill
 * ends, OnEvent moves the model onto the "UnCollideRoleAndRole" layer, and Chase restores the old
 * layer after about 3 s. Otherwise Idle, Chase and Attack use the same retarget, cooldown and
 * combo rules, and navigation orders wait 0.9 s after a navigation-rest event.
 */
using UnityEngine;

namespace PridaTec
{
    public class AiMonster_14 : MonsterAiBase
    {
        public override EAiType Type()
        {
            return EAiType.EAI_14;
        }

        AiMonsterFactroy mFactory;
        static float mChangeTargetCD = 1f;
        float mLastNavTime = 0.0f;
        float mFindTargetPauseTime = 0f;
        /// <summary>
        /// Position at the last 2 s sample. It starts at Vector3.zero, so the first comparison is
        /// against the world origin.
        /// </summary>
        private Vector3 mLastPosition = Vector3.zero;
        /// <summary>
        /// Default skill ID, replaced in Init by the value from XiaGuXianFengCfg.
        /// </summary>
        private int mSkillId = 33330;
        /// <summary>
        /// Set in Init when one of the monster's skill slots holds the configured skill; all stuck
        /// and layer handling depends on it.
        /// </summary>
        bool mHasAttackSkill = false;
        /// <summary>
        /// Layer the model had at Init, restored after the no-collision period.
        /// </summary>
        int mOldLayer;
        /// <summary>
        /// Seconds spent in Chase while the model is on a layer other than mOldLayer.
        /// </summary>
        float mUnCollTime = 0f;
        /// <summary>
        /// Time since the last position sample, counted up to 2 s.
        /// </summary>
        float mLastRecordTime = 0f;
        public AiMonster_14(AiMonsterFactroy aiFactory)
        {
            mFactory = aiFactory;
        }
        public override void Init(Unit unit)
        {
            mMonster = unit as Monster;
            Singleton<AiManager>.GetSingleton().Build(mMonster.Attribute.mMonsterProperty.OriName, Singleton<LuaManager>.GetSingleton().getLuaState());
            if (mMonster.mPlayCome && FxSkillManager.Instance().HasSkill("Come", mMonster.GetDynamicModel()))
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.Come, true);
            else
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.Idle, true);
            //获取技能ID
            mSkillId = Singleton<XiaGuXianFengCfg>.GetSingleton().SkillID;
            // Null slots are skipped; any slot holding the configured ID sets the flag.
            for (int i = 0; i < mMonster.mSkillCDs.Length; i++)
            {
                if (mMonster.mSkillCDs[i] == null)
                {
                    continue;
                }
                if(mSkillId == (long)(ulong)mMonster.mSkillCDs[i].Skill.GetId())
                {
                    mHasAttackSkill = true;
                }
            }
            mOldLayer = mMonster.GetDynamicModel().mGameObject.layer;
        }
        public override void Update(float fDeltaTime)
        {
            if (Enable == false)
            {
                return;
            }
            EMonsterState curAiState = (EMonsterState)(mMonster.GetFSM().CurrentState().StateType());
            mFindTargetPauseTime += fDeltaTime;
            switch (curAiState)
            {
                case EMonsterState.Idle:
                    {
                        //脚本AI更新优先原则
                        if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "idle_update"))
                            return;

                        //AI逻辑（能攻击就攻击，否则寻路）
                        //目标为空，重找一个吧
                        if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null || mMonster.Target.GetActive() == false || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                        {
                            // Retargets after 1 s, or when the target is missing, inactive, dead
                            // or on the monster's own team.
                            mMonster.FindTarget(null);
                            mFindTargetPauseTime = 0f;
                        }

                        mMonster.AiRandomSkill();

                        if (mMonster.Target != null )
                        {
                            // Rotation needs a target, but the skill reach test below runs either
                            // way.
                            mMonster.AiRotate();
                        }
                        if (null != mMonster.mCurSkill && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                        {
                            // The cooldown is scaled by skill speed. With IntervalAttack 2 and
                            // speed 1.5, about 1.33 s must pass. UseSkill is tried only after
                            // that.
                            if ((Time.realtimeSinceStartup - mMonster.AttackInterval) * mMonster.GetSkillSpeed() > mMonster.Attribute.mMonsterProperty.IntervalAttack && mMonster.UseSkill() == true)
                            {
                                mMonster.AttackInterval = Time.realtimeSinceStartup;
                                break;
                            }
                        }
                        else
                        {
                            bool res = IsNavInCD();
                            // Chase navigation also requires the target to be within chase
                            // distance, so a farther target leaves the monster idle.
                            if (res == false && mMonster.Target != null && mMonster.Target.IsDie == false && mMonster.Target.GetActive() && mMonster.MeetDistanceToChaseUnit(mMonster.Target))
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                                break;
                            }
                        }
                    }
                    break;
                case EMonsterState.Chase:
                    {
                        //脚本AI更新优先原则
                        if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "chase_update"))
                            return;
                        // Stuck handling applies only to monsters that own the configured skill.
                        if(mHasAttackSkill)
                        {
                            // The 3 s test runs before the timer grows, so the old layer comes
                            // back on the first Chase frame after the limit. The timer advances
                            // only in Chase.
                            if(mUnCollTime >= 3)
                            {
                                mMonster.GetDynamicModel().SetLayer(mOldLayer);
                                mUnCollTime = 0f;
                            }
                            if (mMonster.GetDynamicModel().GetGameObject().layer != mOldLayer)
                            {
                                mUnCollTime +=fDeltaTime;
                            }
                            // Samples every 2 s. Moving less than 1 unit since the last sample
                            // (squared length below 1) counts as stuck.
                            if (mLastRecordTime < 2f)
                            {
                                mLastRecordTime += fDeltaTime;
                            }
                            else if ((mMonster.GetPosition() - mLastPosition).sqrMagnitude < 1)
                            {
                                // Slot of the configured skill. The last matching slot wins, and
                                // slot 1 is used when none matches.
                                int index = 1;
                                for(int i = 0; i < mMonster.mSkillCDs.Length; i++)
                                {
                                    if (mMonster.mSkillCDs[i] == null)
                                    {
                                        continue;
                                    }
                                    if ( mSkillId == (long)(ulong)mMonster.mSkillCDs[i].Skill.GetId())
                                    {
                                        index = i;
                                    }
                                }
                                // Forces that slot as the current skill only when its cooldown is
                                // ready. Either way the sample restarts and the frame ends.
                                if (mMonster.mSkillCDs[index].IsReady)
                                {
                                    mMonster.mCurSkill = mMonster.mSkillCDs[index];
                                    mMonster.UseSkill();
                                }
                                mLastRecordTime = 0f;
                                mLastPosition = mMonster.GetPosition();
                                return;
                            }
                            else
                            {
                                // Enough movement, so a new 2 s sample starts from here.
                                mLastRecordTime = 0f;
                                mLastPosition = mMonster.GetPosition();
                            }
                        }
                        //AI逻辑（能攻击就攻击，否则寻路）
                        //目标为空，重找一个吧
                        if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null || mMonster.Target.GetActive() == false || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                        {
                            mMonster.FindTarget(null);
                            mFindTargetPauseTime = 0f;
                        }

                        mMonster.AiRandomSkill();

                        if (null != mMonster.mCurSkill && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                        {
                            // In reach and off cooldown, it attacks. In reach but cooling down, it
                            // goes Idle to wait. Out of reach, it stays in Chase.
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
                                Event evtIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                                Singleton<EventManager>.GetSingleton().SendEvent(evtIdle, mMonster.eventReceiver);
                                break;
                            }
                        }

                    }
                    break;
                case EMonsterState.Attack:
                    {
                        if (mMonster.Target == null || mMonster.Target.IsDie)
                        {
                            break;
                        }

                        if (mMonster.GetDynamicModel().mCurSkill != null && mMonster.GetDynamicModel().mCurSkill.enableBreak)
                        {
                            SkillPropertyCfg lastSkill = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mMonster.lastEnableBreakSkillid);
                            if (lastSkill != null && lastSkill.listComboSkillGroup.Count > 1 && mMonster.GetSkillType(lastSkill) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                            {
                                // The final entry of the combo group ends the chain, restarts the
                                // attack cooldown and posts Idle.
                                if (lastSkill.uId == lastSkill.listComboSkillGroup[lastSkill.listComboSkillGroup.Count-1])
                                {
                                    mMonster.AttackInterval = Time.realtimeSinceStartup;
                                    Event evtIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                                    Singleton<EventManager>.GetSingleton().PostEvent(evtIdle, mMonster.eventReceiver);
                                    break;
                                }

                                // Mid-combo, a fresh skill is used at once without the cooldown
                                // test, or the monster returns to Idle if it cannot reach.
                                mMonster.AiRandomSkill();
                                if (mMonster.mCurSkill != null && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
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
                        // Move is never kept; control always goes back to Idle.
                        Event evtIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                        Singleton<EventManager>.GetSingleton().SendEvent(evtIdle, mMonster.eventReceiver);
                    }
                    break;
            }
        }

        public override bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                string skillName = evt.GetParam("SkillName") as string;
                // When any skill ends while the model's current skill is the configured one, the
                // model switches to the no-collision layer. The Chase branch later restores
                // mOldLayer.
                if (mHasAttackSkill && mMonster.GetDynamicModel().mCurSkill != null && (long)mMonster.GetDynamicModel().mCurSkill.skillId == mSkillId)
                {
                    mMonster.GetDynamicModel().SetLayer(LayerMask.NameToLayer("UnCollideRoleAndRole"));
                }
                // A skill whose name starts with "Dead" destroys the unit when it ends, for every
                // monster using this AI.
                if (skillName.StartsWith("Dead"))
                {
                    Singleton<UnitManager>.GetSingleton().DestoryUnit(mMonster.Id);
                    return true;
                }
            }
            else if (evt.GetName() == EEventName.EN_NAVIGATION_REST)
            {
                // Starts the 0.9 s hold on chase navigation.
                StartNavCD();
            }
            return true;
        }

        public override AiBase Clone(Unit unit)
        {
            // Builds a fresh instance of this type from the factory.
            return mFactory.CreateAi(Type()) as AiMonster_14;
        }

        void StartNavCD()
        {
            mLastNavTime = Time.unscaledTime;
        }

        bool IsNavInCD()
        {
            // Uses unscaled time, so the time scale does not affect the 0.9 s hold.
            return (Time.unscaledTime - mLastNavTime) < 0.9f;
        }
        public override void Destory()
        {
            // Base teardown runs first, then the instance is queued with DisposeManager; Dispose
            // drops the stored references.
            base.Destory();
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }
        public override void Dispose()
        {
            mFactory = null;
            mMonster = null;
            base.Dispose();
        }
    }
}
