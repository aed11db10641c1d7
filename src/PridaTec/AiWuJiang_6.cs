using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Hero AI that re-picks a ready skill each idle frame and casts it when a target is in range
    /// or the pick is a heal. Casts are throttled by the configured attack interval.
    /// </summary>
    public class AiWuJiang_6 : WuJiangAiBase
    {
        private AiWuJiangFactroy mFactory = null;

        private ISkillCD mCurSkill = null;
        private float mCurSkillIntervalTime = 0f;
        private List<ISkillCD> mCDOKTempSkills = new List<ISkillCD>();

        private Transform mWuJiangTrans = null;


        public AiWuJiang_6(AiWuJiangFactroy aiFactory)
        {
            mFactory = aiFactory;
        }

        public override EAiType Type()
        {
            return EAiType.EAI_6;
        }

        public override void Init(Unit unit)
        {
            mWuJiang = unit as WuJiang;
            mWuJiang.mNoRotateAI = true;
            mWuJiangTrans = mWuJiang.GetDynamicModel().GetGameObject().transform;
            mWuJiang.SkillCollection();

            // A model that has a "Come" skill starts in the Birth state, so the entry animation
            // plays first. Its skill-end event later moves the unit to Idle.
            if (FxSkillManager.Instance().HasSkill("Come", mWuJiang.GetDynamicModel()))
            {
                mWuJiang.GetFSM().SetCurrentState((int)EPlayerState.Birth, true);
            }
            else
            {
                mWuJiang.GetFSM().SetCurrentState((int)EPlayerState.Idle, true);
            }

        }

        /// <summary>
        /// Per-frame driver: counts down the lifetime, then acts on the unit's current FSM state.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            if (!Enable)
                return;
            // Outside real server PVP, a positive mLastTime is a lifetime countdown. When it runs
            // out, the unit is hurt by its full current HP. Zero or below means no countdown.
            if (false == GameManager.GetSingleton().IsServerRealPVP && mLastTime > 0f)
            {
                mLastTime -= fDeltaTime;
                if (mLastTime <= 0f)
                {
                    mLastTime = 0f;
                    mWuJiang.Hurt(mWuJiang.Attribute.mCurHp, mWuJiang);
                }
            }

            switch ((EPlayerState)mWuJiang.GetFSM().CurrentState().StateType())
            {
                case EPlayerState.Idle:
                    {
                        // A script hook may take over the idle frame. When it returns true, the
                        // built-in AI does nothing this frame.
                        if (Singleton<AiManager>.GetSingleton().CallScript(mWuJiang, "idle_update"))
                        {
                            return;
                        }

                        mWuJiang.Target = null;
                        AiRandomSkill();
                        if (mCurSkill != null)
                        {
                            // The search radius is scaled by buff, and the square is passed, so
                            // the search takes a squared distance. Example: range 5 at scale 1.2
                            // gives 6, and 36 is passed.
                            float range = mCurSkill.Skill.uCaseRange * mWuJiang.mBuffModifyScale;
                            mWuJiang.Target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObject(mWuJiang, range * range);
                        }


                        // Heal skills can be cast with no target. Other skills need one. Both wait
                        // until the interval since the last cast has passed, in real time.
                        if ((mWuJiang.Target != null || mWuJiang.mHealSkills.Contains(mCurSkill))
                            && (mCurSkillIntervalTime + Singleton<FightCfg>.GetSingleton().xianFengAttackInterval < Time.realtimeSinceStartup))
                        {
                            mCurSkillIntervalTime = Time.realtimeSinceStartup;
                            useSkill();
                        }
                    }
                    break;
                case EPlayerState.Attack:
                    // Only while the current skill can be broken and the target is alive and
                    // active does the AI chain into a next skill or fall back to idle.
                    if ((mWuJiang.Target != null && !mWuJiang.Target.IsDie && mWuJiang.Target.GetActive())
                        && mWuJiang.GetDynamicModel().mCurSkill != null && mWuJiang.GetDynamicModel().mCurSkill.enableBreak == true)
                    {
                        SkillPropertyCfg tSkillCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mWuJiang.lastEnableBreakSkillid);
                        if (null != tSkillCfg && tSkillCfg.listComboSkillGroup.Count > 1 && mWuJiang.WuJiangInfo.GetSkillType(tSkillCfg) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                        {
                            // When the last-breakable skill is the final id of its combo group,
                            // the combo is over. The interval timer restarts and the unit goes
                            // idle.
                            if (tSkillCfg.uId == tSkillCfg.listComboSkillGroup[tSkillCfg.listComboSkillGroup.Count - 1])
                            {
                                mCurSkillIntervalTime = Time.realtimeSinceStartup;
                                Event evenIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                                Singleton<EventManager>.GetSingleton().PostEvent(evenIdle, mWuJiang.eventReceiver);
                            }
                            else
                            {


                                mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();

                                AiRandomSkill();
                                if (mCurSkill != null)
                                {
                                    // Out of reach for the newly picked skill, the unit drops to
                                    // idle. It does not chase.
                                    if (mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                    {
                                        useSkill();
                                    }
                                    else
                                    {
                                        Event evenIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                                        Singleton<EventManager>.GetSingleton().PostEvent(evenIdle, mWuJiang.eventReceiver);
                                    }
                                }

                            }
                        }
                    }
                    else if (mWuJiang.GetDynamicModel().mCurSkill != null && mWuJiang.GetDynamicModel().mCurSkill.enableBreak == true)
                    {
                        // With a breakable skill running and no living target, the AI ends the
                        // attack by going idle.
                        if ((mWuJiang.Target != null && mWuJiang.Target.IsDie) || mWuJiang.Target == null)
                        {
                            Event evenIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                            Singleton<EventManager>.GetSingleton().PostEvent(evenIdle, mWuJiang.eventReceiver);
                        }
                    }

                    break;
            }
        }
        /// <summary>
        /// Priority: the special skill, then a random ready heal, then a random ready damage skill
        /// within max range, then the normal skill. A current pick that is still ready is kept.
        /// </summary>
        private void AiRandomSkill()
        {
            //判断当前技能，如果没有就找一个，如果有，就不要换目标了
            if (mCurSkill == null || !mCurSkill.IsReady)
            {
                mCurSkill = null;
                if (mWuJiang.mMinJiangSkill != null && mWuJiang.mMinJiangSkill.IsReady)
                {
                    mCurSkill = mWuJiang.mMinJiangSkill;
                }
                //2,技能如果有CD，看有没有加血技能
                if (mCurSkill == null)
                {
                    if (mWuJiang.mHealSkills.Count > 0)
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
                }
                if (mCurSkill == null)
                {
                    if (mWuJiang.mDamageSkills.Count > 0)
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
                }
                //4.如果没有CD，就使用小技能
                if (mCurSkill == null && mWuJiang.mNormalSkill != null && mWuJiang.mNormalSkill.IsReady)
                {
                    mCurSkill = mWuJiang.mNormalSkill;
                }
            }
        }
        /// <summary>
        /// Clears the pick after casting, so the next call to AiRandomSkill chooses again.
        /// </summary>
        private void useSkill()
        {
            if (mCurSkill == null)
                return;
            mWuJiang.UseSkill(mCurSkill.SkillIndex, false);
            mCurSkill = null;
        }


        /// <summary>
        /// Returning false marks the event as handled here. A name starting "Born" or "Come" ends
        /// the entry and sends the unit to idle. A name starting "Dead" removes the unit.
        /// </summary>
        public override bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                string name = evt.GetParam("SkillName") as string;
                // name is used without a null check, so a SkillEND event must carry a string
                // "SkillName".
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
            return mFactory.CreateAi(Type()) as AiWuJiang_6;
        }

        /// <summary>
        /// Releasing is deferred to the DisposeManager, which later calls Dispose.
        /// </summary>
        public override void Destory()
        {
            base.Destory();
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }

        /// <summary>
        /// Clears the unit's skill lists as well as this AI's own references, so the unit must not
        /// reuse them after this.
        /// </summary>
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
            mWuJiangTrans = null;
            base.Dispose();
        }
    }
}
