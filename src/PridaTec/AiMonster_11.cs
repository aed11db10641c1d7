/*
 * A per-frame monster AI that reads the monster's current FSM state and acts on it. It retargets,
 * picks a skill, and then fires the skill, asks for navigation toward the target, or sends an idle
 * command. Init builds the AiManager script for the monster's OriName before choosing the start
 * state. In Idle and Chase, a true result from CallScript replaces the built-in logic for that
 * frame. Navigation requests are held back for 0.9 s after OnEvent receives EN_NAVIGATION_REST.
 * Destory queues the object with DisposeManager, and Dispose then drops the factory and monster
 * references.
 */
using System;
using System.Linq;
using UnityEngine;

namespace PridaTec
{
    public class AiMonster_11 : MonsterAiBase
    {
        // private 变量
        private AiMonsterFactroy mFactory;
        /// <summary>
        /// Unscaled time of the last EN_NAVIGATION_REST. IsNavInCD measures from it.
        /// </summary>
        private float mLastNavTime = 0.0f;
        // 通过时间控制切换目标的频率
        private static float mChangeTargetCD = 1.0f;
        // 寻找目标的暂定时间
        private float mFindTargetPauseTime = 0.0f;

        public override EAiType Type()
        {
            return EAiType.EAI_11;
        }

        /// <summary>
        /// 构造该AI对象
        /// </summary>
        public AiMonster_11(AiMonsterFactroy aiFactory)
        {
            mFactory = aiFactory;
        }

        /// <summary>
        /// 初始化AI
        /// </summary>
        public override void Init(Unit unit)
        {
            mMonster = unit as Monster;
            // Sets the monster's mNoRotateAI flag. In the Idle branch this AI turns the monster
            // itself through AiRotate.
            mMonster.mNoRotateAI = true;
            // Builds the AiManager script keyed by OriName with the shared Lua state, before
            // Update calls CallScript with idle_update or chase_update for this monster.
            Singleton<AiManager>.GetSingleton().Build(mMonster.Attribute.mMonsterProperty.OriName,
                Singleton<LuaManager>.GetSingleton().getLuaState());

            // The monster starts in Idle only when mPlayCome is set and the dynamic model has a
            // skill named Come. Otherwise it starts in Chase.
            if (mMonster.mPlayCome && FxSkillManager.Instance().HasSkill("Come", mMonster.GetDynamicModel()))
            {
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.Idle, true);
            }
            else
            {
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.Chase, true);
            }
        }

        /// <summary>
        /// AI更新
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            // A disabled AI skips the whole frame, so mFindTargetPauseTime does not advance while
            // disabled.
            if (!Enable)
                return;

            EMonsterState state = (EMonsterState)mMonster.GetFSM().CurrentState().StateType();

            // 寻找目标间隔时间
            mFindTargetPauseTime += fDeltaTime;

            switch (state)
            {
                case EMonsterState.Idle:
                {
                    // A true idle_update result replaces the built-in Idle logic for this frame.
                    if(Singleton<AiManager>.GetSingleton().CallScript(mMonster, "idle_update"))
                    {
                        break;
                    }
                    
                    // Retargets once mFindTargetPauseTime reaches mChangeTargetCD (1.0 s), or at
                    // once when the target is missing, inactive, dead or on the monster's own
                    // team. The timer is reset either way.
                    if (mFindTargetPauseTime >= mChangeTargetCD || 
                        mMonster.Target == null || 
                        !mMonster.Target.GetActive() || 
                        mMonster.Target.IsDie || 
                        mMonster.Target.mTeam == mMonster.mTeam)
                    {
                        mMonster.FindTarget();
                        mFindTargetPauseTime = 0.0f;
                    }
                    
                    // The range test below reads mCurSkill, so the skill choice comes first.
                    mMonster.AiRandomSkill();

                    if (mMonster.Target != null)
                    {
                        // The monster turns toward any target every Idle frame, including frames
                        // where it is only waiting for the attack interval.
                        mMonster.AiRotate();
                    }

                    // 适合发技能的距离
                    if (mMonster.mCurSkill != null &&
                        mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                    {
                        // 发技能
                        if ((Time.realtimeSinceStartup - mMonster.AttackInterval) * mMonster.GetSkillSpeed() >
                            mMonster.Attribute.mMonsterProperty.IntervalAttack)
                        {
                            // The check above needs the real time since AttackInterval, multiplied
                            // by GetSkillSpeed, to exceed IntervalAttack. For example, 1.0 s
                            // elapsed at speed 1.5 gives 1.5, which passes an IntervalAttack of
                            // 1.2. Only a successful UseSkill restarts the interval.
                            if (mMonster.UseSkill())
                            {
                                mMonster.AttackInterval = Time.realtimeSinceStartup;
                                break;
                            }
                        }
                    }
                    // 主角
                    else if (!IsNavInCD() &&
                             mMonster.Target != null &&
                             !mMonster.Target.IsDie &&
                             mMonster.Target.GetActive() &&
                             mMonster.MeetDistanceToChaseUnit(mMonster.Target))
                    {
                        // Out of skill range, navigation is requested only once the 0.9 s window
                        // has passed, the target is alive and active, and MeetDistanceToChaseUnit
                        // holds.
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                    }
                    break;
                }
                case EMonsterState.Chase:
                {
                    // A true chase_update result replaces the built-in Chase logic for this frame.
                    if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "chase_update"))
                    {
                        break;
                    }

                    if (mFindTargetPauseTime >= mChangeTargetCD ||
                        mMonster.Target == null ||
                        !mMonster.Target.GetActive() ||
                        mMonster.Target.IsDie ||
                        mMonster.Target.mTeam == mMonster.mTeam)
                    {
                        mMonster.FindTarget();
                        mFindTargetPauseTime = 0.0f;
                    }
                    
                    mMonster.AiRandomSkill();

                    // 适合发技能的距离
                    if (mMonster.mCurSkill != null &&
                        mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                    {
                        // 发技能
                        if ((Time.realtimeSinceStartup - mMonster.AttackInterval) * mMonster.GetSkillSpeed() >=
                            mMonster.Attribute.mMonsterProperty.IntervalAttack)
                        {
                            if (mMonster.UseSkill())
                            {
                                mMonster.AttackInterval = Time.realtimeSinceStartup;
                                break;
                            }
                        }
                        else // 攻击间隔未到，回到Idle
                        {
                            // The target is in range but the interval has not elapsed, so the
                            // monster goes back to Idle, where it keeps facing the target while it
                            // waits.
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                        }
                    }
                    
                    // When out of skill range, this branch sends no command.
                    break;
                }
                case EMonsterState.Attack:
                {
                    // A combo follow-up is considered only while the target is alive and the
                    // dynamic model's current skill allows breaking.
                    if (mMonster.Target == null ||
                        mMonster.Target.IsDie ||
                        mMonster.GetDynamicModel().mCurSkill == null ||
                        !mMonster.GetDynamicModel().mCurSkill.enableBreak)
                    {
                        break;
                    }

                    // The combo config is looked up by lastEnableBreakSkillid, not by mCurSkill.
                    SkillPropertyCfg cfg =
                        Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mMonster.lastEnableBreakSkillid);

                    // Only normal-type skills in a combo group with two or more entries continue
                    // the combo here.
                    if (cfg == null || cfg.listComboSkillGroup.Count <= 1 ||
                        mMonster.GetSkillType(cfg) != EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                    {
                        break;
                    }

                    // 到最后技能会自动进入Idle状态
                    if (cfg.uId == cfg.listComboSkillGroup[cfg.listComboSkillGroup.Count - 1])
                    {
                        // The last entry of listComboSkillGroup ends the combo. For example, with
                        // group [101, 102, 103] and cfg.uId 103, the attack interval restarts and
                        // an idle command is posted.
                        mMonster.AttackInterval = Time.realtimeSinceStartup;

                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt, mMonster.eventReceiver);
                    }
                    else
                    {
                        // For an earlier entry, a new skill is picked and fired at once if it is
                        // in range, with no IntervalAttack check. Otherwise the monster returns to
                        // Idle.
                        mMonster.AiRandomSkill();

                        if (mMonster.mCurSkill != null &&
                            mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                        {
                            mMonster.UseSkill();
                        }
                        else
                        {
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                        }
                    }

                    break;
                }
                case EMonsterState.Move:
                {
                    // Any frame that finds the monster in Move sends an idle command.
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                    Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                    break;
                }
            }
        }

        /// <summary>
        /// 事件响应
        /// </summary>
        public override bool OnEvent(Event evt)
        {
            // EN_NAVIGATION_REST starts the 0.9 s window that IsNavInCD reads.
            if (evt.GetName() == EEventName.EN_NAVIGATION_REST)
            {
                StartNavCD();
            }
            else if (mMonster.mIsSummon &&
                evt.GetName() == EEventName.EN_SkillEND_CMD &&
                     (evt.GetParam("SkillName") as string).StartsWith("Dead"))
            {
                // Only summoned monsters destroy themselves when a skill whose name starts with
                // Dead ends.
                Singleton<UnitManager>.GetSingleton().DestoryUnit(mMonster.Id);
            }

            // Every event reports true, whether it was handled or not.
            return true;
        }

        public override AiBase Clone(Unit unit)
        {
            // Returns a new instance from the factory for EAI_11, cast to this class.
            return mFactory.CreateAi(Type()) as AiMonster_11;
        }

        // 开始寻路CD
        private void StartNavCD()
        {
            // Unscaled time keeps the window independent of Time.timeScale.
            mLastNavTime = Time.unscaledTime;
        }

        // 是否在寻路CD时间内
        private bool IsNavInCD()
        {
            // True for 0.9 s after StartNavCD. mLastNavTime starts at 0, so once 0.9 s of unscaled
            // time has passed, the window stays open until the first rest event.
            return (Time.unscaledTime - mLastNavTime) < 0.9f;
        }

        public override void Destory()
        {
            // Base cleanup runs before the object is queued with DisposeManager.
            base.Destory();
            // 销毁时调用的方法
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Dispose()
        {
            // Dispose clears these references before handing over to the base class.
            mFactory = null;
            mMonster = null;

            base.Dispose();
        }
    }
}
