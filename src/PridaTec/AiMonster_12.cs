/*
 * A monster AI bound to its spawn point InitPosition. In Idle, Chase, Move and NavigationToPos,
 * and in Attack, a monster at mZhuiJidistance or more from that point drops its target, loses
 * mCanAttack and is sent home with the HuiXue way; Update then does nothing until OnEvent sees the
 * end of that trip. FindTarget runs only while mCanAttack is set, which happens on HP loss or in
 * the BeHit state. An idle monster with no target moves to random points within mXunLuodistance of
 * home using the JianShu way, spaced by a 0.9 s window. mCanAttack, mHP and the ChaseDist property
 * are shared state that Update's HP check, the BeHit and Dead states and the end-of-navigation
 * event switch between.
 */
using System;
using System.Linq;
using UnityEngine;

namespace PridaTec
{
    public class AiMonster_12 : MonsterAiBase
    {   
        // private 变量
        private AiMonsterFactroy mFactory;
        /// <summary>
        /// Unscaled time of the last EN_NAVIGATION_REST, read by IsNavInCD.
        /// </summary>
        private float mLastNavTime = 0.0f;
        /// <summary>
        /// Unscaled time at which the last navigation to a position ended. IsNavToPosInCD uses it
        /// to space out random moves.
        /// </summary>
        private float mLastNavToPosTime = 0.0f;
        /// <summary>
        /// Radius around InitPosition for the random points picked when the monster is idle with no
        /// target. Init may overwrite it from a matching server template.
        /// </summary>
        private float mXunLuodistance = 18f;
        /// <summary>
        /// At this distance or more from InitPosition the monster is sent home. Init may overwrite
        /// it, and it then becomes both mJiaChaseDistance and mZhenChaseDistance.
        /// </summary>
        private float mZhuiJidistance = 21f;
        // 通过时间控制切换目标的频率
        private static float mChangeTargetCD = 1.0f;
        // 寻找目标的暂定时间
        private float mFindTargetPauseTime = 0.0f;

        // 是否在自动寻路到原始导航点的过程中
        private bool mIsNavigationToPos = false;

        /// <summary>
        /// Gates FindTarget. It is set when HP drops or in BeHit, and cleared when the monster is
        /// sent home, on Dead, and after a HuiXue trip ends.
        /// </summary>
        public bool mCanAttack = false;

        /// <summary>
        /// Last observed HP. A current HP below it marks the monster as attacked.
        /// </summary>
        public float mHP = 0;
        /// <summary>
        /// ChaseDist written back on Dead and after a HuiXue trip ends.
        /// </summary>
        public float mZhenChaseDistance = 10f;
        /// <summary>
        /// ChaseDist applied once the monster has been attacked.
        /// </summary>
        public float mJiaChaseDistance = 2000f;

        /// <summary>
        /// Way of the navigation to a position that is in progress. HuiXue freezes Update until
        /// EN_END_NAVIGATION_TO_POS_CMD sets it back to Nomal.
        /// </summary>
        private NavagitionToPosWay mWay = NavagitionToPosWay.Nomal;

        /// <summary>
        /// Sets the wander radius. Init overwrites it when a server template matches.
        /// </summary>
        public void SetXunLuodistance(float distance)
        {
            mXunLuodistance = distance;
        }

        /// <summary>
        /// Sets the home distance. Init overwrites it when a server template matches, and copies it
        /// into both chase distances only at Init time.
        /// </summary>
        public void SetZhuiJidistance(float distance)
        {
            mZhuiJidistance = distance;
        }

        public override EAiType Type()
        {
            return EAiType.EAI_12;
        }

        /// <summary>
        /// 构造该AI对象
        /// </summary>
        public AiMonster_12(AiMonsterFactroy aiFactory)
        {
            mFactory = aiFactory;
        }

        /// <summary>
        /// 初始化AI
        /// </summary>
        public override void Init(Unit unit)
        {
            mMonster = unit as Monster;
            // The starting HP is the baseline for the drop check in Update.
            mHP = mMonster.Attribute.mCurHp;
            mZhenChaseDistance = mMonster.Attribute.mMonsterProperty.ChaseDist;

            // Scans every server-created template and casts its mAiParam to MonsterAI12Param. Each
            // template whose mOriName matches overwrites both distances, so the last match wins.
            foreach (var temp in Singleton<RegionServerManager>.GetSingleton().mCreateFromServerTemplateMonster.Values)
            {
                if (mMonster.Attribute.mMonsterProperty.OriName == temp.mOriName)
                {
                    mXunLuodistance = (temp.mAiParam as MonsterAI12Param).mXunluoDistance;
                    mZhuiJidistance = (temp.mAiParam as MonsterAI12Param).mZhuiJiDistance;
                }
            }

            // Both chase distances end up equal to mZhuiJidistance, replacing the ChaseDist value
            // read above.
            mJiaChaseDistance = mZhuiJidistance;
            mZhenChaseDistance = mZhuiJidistance;

            // Builds the AiManager script for this OriName with the shared Lua state, before
            // Update calls idle_update and chase_update for this monster.
            Singleton<AiManager>.GetSingleton().Build(mMonster.Attribute.mMonsterProperty.OriName,
                Singleton<LuaManager>.GetSingleton().getLuaState());

            // The monster starts in Idle only when mPlayCome is set and the model has a Come
            // skill. Otherwise it starts in Chase.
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
            if (!Enable)
                return;

            // While heading home with the HuiXue way the whole AI pauses, including the HP check
            // and the retarget timer.
            if(mWay == NavagitionToPosWay.HuiXue)
            {
                return;
            }

            // Any HP loss since the last check makes the monster aggressive and widens ChaseDist.
            // For example, HP falling from 500 to 480 sets mCanAttack and stores 480 as the new
            // baseline.
            if (mMonster.Attribute.mCurHp < mHP)
            {
                mCanAttack = true;
                mHP = mMonster.Attribute.mCurHp;
                mMonster.Attribute.mMonsterProperty.ChaseDist = mJiaChaseDistance;
            }

            EMonsterState state = (EMonsterState)mMonster.GetFSM().CurrentState().StateType();

            // 寻找目标间隔时间
            mFindTargetPauseTime += fDeltaTime;

            switch (state)
            {
                case EMonsterState.Idle:
                    {
                        // The way is reset to Nomal each Idle frame, unless the home check below
                        // or a random move sets it again.
                        mWay = NavagitionToPosWay.Nomal;

                        float NaviChaseDistance = mZhuiJidistance;
                        Vector3 distance = mMonster.GetPosition() - mMonster.InitPosition;

                        // Squared lengths avoid a square root. With mZhuiJidistance 21, the
                        // monster is sent home once it is 21 units or more from InitPosition
                        // (squared distance 441 or more).
                        if (distance.sqrMagnitude >= NaviChaseDistance * NaviChaseDistance)
                        {
                            // Clearing the target and mCanAttack means that after arriving, the
                            // monster stays passive until it is hurt again. mIsNavigationToPos is
                            // cleared by the end event.
                            mIsNavigationToPos = true;
                            mMonster.Target = null;
                            mCanAttack = false;
                            Event createEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_TO_POS_CMD);
                            // Destination and Way travel as event params. mWay records the same
                            // way so that Update and OnEvent can recognise the home trip.
                            createEvt.AddParam("Destination", mMonster.InitPosition);
                            createEvt.AddParam("Way", NavagitionToPosWay.HuiXue);
                            Singleton<EventManager>.GetSingleton().SendEvent(createEvt, mMonster.eventReceiver);

                            mWay = NavagitionToPosWay.HuiXue;
                            break;
                        }

                        // Returning skips the rest of this frame.
                        if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "idle_update"))
                        {
                            return;
                        }

                        if (mFindTargetPauseTime >= mChangeTargetCD ||
                            mMonster.Target == null ||
                            !mMonster.Target.GetActive() ||
                            mMonster.Target.IsDie ||
                            mMonster.Target.mTeam == mMonster.mTeam)
                        {
                            // Without mCanAttack the timer still resets, but no target search
                            // runs.
                            if (mCanAttack)
                            {
                                mMonster.FindTarget();
                            }
                            mFindTargetPauseTime = 0.0f;
                        }

                        mMonster.AiRandomSkill();

                        // Skill use and chase requests need a target. With none, the monster
                        // wanders instead.
                        if (mMonster.Target != null)
                        {
                            mMonster.AiRotate();

                            // 适合发技能的距离
                            if (mMonster.mCurSkill != null &&
                                mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                            {
                                // 发技能
                                if ((Time.realtimeSinceStartup - mMonster.AttackInterval) * mMonster.GetSkillSpeed() >
                                    mMonster.Attribute.mMonsterProperty.IntervalAttack)
                                {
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
                                     mMonster.Target.GetActive())
                            {
                                // Chase is requested whenever the target is out of skill range,
                                // alive and active, and the 0.9 s window from the last
                                // EN_NAVIGATION_REST has passed. No MeetDistanceToChaseUnit check
                                // is made here.
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                            }
                        }
                        else// 没有目标
                        {
                            // Random moves are spaced by the 0.9 s window started each time a
                            // navigation to a position ends.
                            if(!IsNavToPosInCD())
                            {
                                Vector3 randomPos = Vector3.zero;
                                // randomPos is filled by GetAroundRandomPos from InitPosition, the
                                // range 0 to mXunLuodistance, and the body radius.
                                CommonUtils.GetAroundRandomPos(mMonster.InitPosition, 
                                    mMonster.InitPosition, 
                                    ref randomPos, 
                                    0, 
                                    mXunLuodistance,
                                    mMonster.GetBodyRadius());

                                Event createEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_TO_POS_CMD);
                                createEvt.AddParam("Destination", randomPos);
                                createEvt.AddParam("Way", NavagitionToPosWay.JianShu);
                                Singleton<EventManager>.GetSingleton().SendEvent(createEvt, mMonster.eventReceiver);

                                // With mWay set to JianShu, the end event for this move skips the
                                // HuiXue reset.
                                mWay = NavagitionToPosWay.JianShu;
                            }
                        }

                        break;
                    }
                case EMonsterState.Chase:
                    {
                        // Same home check as Idle. Past mZhuiJidistance the monster is sent back
                        // with the HuiXue way.
                        mWay = NavagitionToPosWay.Nomal;
                        float NaviChaseDistance = mZhuiJidistance;
                        Vector3 distance = mMonster.GetPosition() - mMonster.InitPosition;

                        if (distance.sqrMagnitude >= NaviChaseDistance * NaviChaseDistance)
                        {
                            mIsNavigationToPos = true;
                            mMonster.Target = null;
                            mCanAttack = false;
                            Event createEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_TO_POS_CMD);
                            createEvt.AddParam("Destination", mMonster.InitPosition);
                            createEvt.AddParam("Way", NavagitionToPosWay.HuiXue);
                            Singleton<EventManager>.GetSingleton().SendEvent(createEvt, mMonster.eventReceiver);

                            mWay = NavagitionToPosWay.HuiXue;
                            break;
                        }

                        // A true chase_update result returns from Update before retargeting.
                        if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "chase_update"))
                        {
                            return;
                        }

                        if (mFindTargetPauseTime >= mChangeTargetCD ||
                            mMonster.Target == null ||
                            !mMonster.Target.GetActive() ||
                            mMonster.Target.IsDie ||
                            mMonster.Target.mTeam == mMonster.mTeam)
                        {
                            if (mCanAttack)
                            {
                                mMonster.FindTarget();
                            }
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
                                // monster goes back to Idle to wait while facing the target.
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                                Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                            }
                        }

                        break;
                    }
                case EMonsterState.Attack:
                    {
                        // This home-check branch has no break, but it nulls Target, so the check
                        // below then breaks out in the same frame.
                        mWay = NavagitionToPosWay.Nomal;
                        float NaviChaseDistance = mZhuiJidistance;
                        Vector3 distance = mMonster.GetPosition() - mMonster.InitPosition;

                        if (distance.sqrMagnitude >= NaviChaseDistance * NaviChaseDistance)
                        {
                            mIsNavigationToPos = true;
                            mMonster.Target = null;
                            mCanAttack = false;
                            Event createEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_TO_POS_CMD);
                            createEvt.AddParam("Destination", mMonster.InitPosition);
                            createEvt.AddParam("Way", NavagitionToPosWay.HuiXue);
                            Singleton<EventManager>.GetSingleton().SendEvent(createEvt, mMonster.eventReceiver);

                            mWay = NavagitionToPosWay.HuiXue;
                        }

                        if (mMonster.Target == null ||
                            mMonster.Target.IsDie ||
                            mMonster.GetDynamicModel().mCurSkill == null ||
                            !mMonster.GetDynamicModel().mCurSkill.enableBreak)
                        {
                            break;
                        }

                        // The combo config is looked up by lastEnableBreakSkillid.
                        SkillPropertyCfg cfg =
                            Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mMonster.lastEnableBreakSkillid);

                        // Only normal-type skills in a combo group with two or more entries
                        // continue.
                        if (cfg == null || cfg.listComboSkillGroup.Count <= 1 ||
                            mMonster.GetSkillType(cfg) != EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                        {
                            break;
                        }

                        // 到最后技能会自动进入Idle状态
                        if (cfg.uId == cfg.listComboSkillGroup[cfg.listComboSkillGroup.Count - 1])
                        {
                            // The last group entry ends the combo. For example, with group [201,
                            // 202, 203] and uId 203, the attack interval restarts and an idle
                            // command is posted.
                            mMonster.AttackInterval = Time.realtimeSinceStartup;

                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                            Singleton<EventManager>.GetSingleton().PostEvent(evt, mMonster.eventReceiver);
                        }
                        else
                        {
                            // Earlier entries fire a new random skill at once when in range, with
                            // no IntervalAttack check. Out of range, the monster goes back to
                            // Idle.
                            mMonster.AiRandomSkill();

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

                        break;
                    }
                case EMonsterState.Move:
                    {
                        mWay = NavagitionToPosWay.Nomal;
                        float NaviChaseDistance = mZhuiJidistance;
                        Vector3 distance = mMonster.GetPosition() - mMonster.InitPosition;

                        if (distance.sqrMagnitude >= NaviChaseDistance * NaviChaseDistance)
                        {
                            mIsNavigationToPos = true;
                            mMonster.Target = null;
                            mCanAttack = false;
                            Event createEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_TO_POS_CMD);
                            createEvt.AddParam("Destination", mMonster.InitPosition);
                            createEvt.AddParam("Way", NavagitionToPosWay.HuiXue);
                            Singleton<EventManager>.GetSingleton().SendEvent(createEvt, mMonster.eventReceiver);

                            mWay = NavagitionToPosWay.HuiXue;
                            break;
                        }

                        // Within the home distance, any frame found in Move is turned into Idle.
                        Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt1, mMonster.eventReceiver);
                        break;
                    }
                case EMonsterState.BeHit:
                    {
                        // Being hit arms the monster like the HP-drop check does: it becomes
                        // aggressive, gets a new HP baseline and uses the widened ChaseDist.
                        mCanAttack = true;
                        mHP = mMonster.Attribute.mCurHp;
                        mMonster.Attribute.mMonsterProperty.ChaseDist = mJiaChaseDistance;
                        break;
                    }
                case EMonsterState.Dead:
                    {
                        // Dead resets the monster to passive and restores mZhenChaseDistance. mHP
                        // becomes max HP, so a later drop is measured from full health.
                        mCanAttack = false;
                        mHP = mMonster.Attribute.mMaxHp;
                        mMonster.Attribute.mMonsterProperty.ChaseDist = mZhenChaseDistance;
                        break;
                    }
                case EMonsterState.NavigationToPos:
                    {
                        // During a navigation to a position, the home check, retargeting and
                        // attack logic still run, so a monster with a target can attack or chase
                        // partway through a move.
                        float NaviChaseDistance = mZhuiJidistance;
                        Vector3 distance = mMonster.GetPosition() - mMonster.InitPosition;

                        if (distance.sqrMagnitude >= NaviChaseDistance * NaviChaseDistance)
                        {
                            mIsNavigationToPos = true;
                            mMonster.Target = null;
                            mCanAttack = false;
                            Event createEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_TO_POS_CMD);
                            createEvt.AddParam("Destination", mMonster.InitPosition);
                            createEvt.AddParam("Way", NavagitionToPosWay.HuiXue);
                            Singleton<EventManager>.GetSingleton().SendEvent(createEvt, mMonster.eventReceiver);

                            mWay = NavagitionToPosWay.HuiXue;
                            break;
                        }

                        // Retargets once the 1.0 s timer is up or the target is invalid, but only
                        // while mCanAttack is set.
                        if (mFindTargetPauseTime >= mChangeTargetCD ||
                            mMonster.Target == null ||
                            !mMonster.Target.GetActive() ||
                            mMonster.Target.IsDie ||
                            mMonster.Target.mTeam == mMonster.mTeam)
                        {
                            if (mCanAttack)
                            {
                                mMonster.FindTarget();
                            }
                            mFindTargetPauseTime = 0.0f;
                        }

                        mMonster.AiRandomSkill();

                        if (mMonster.Target != null)
                        {
                            mMonster.AiRotate();

                            // 适合发技能的距离
                            if (mMonster.mCurSkill != null &&
                                mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                            {
                                // 发技能
                                if ((Time.realtimeSinceStartup - mMonster.AttackInterval) * mMonster.GetSkillSpeed() >
                                    mMonster.Attribute.mMonsterProperty.IntervalAttack)
                                {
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
                                     mMonster.Target.GetActive())
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                            }
                        }

                        break;
                    }
                // No AI action is taken in these states, and the home check is skipped too.
                case EMonsterState.KnockDown:
                case EMonsterState.Abnormal:
                case EMonsterState.WuDi:
                case EMonsterState.BingDong:
                case EMonsterState.Fear:
                    {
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
                return true;
            }
            else if(evt.GetName() == EEventName.EN_END_NAVIGATION_TO_POS_CMD)
            {
                // Only the end of a HuiXue trip resets the HP baseline, mCanAttack and ChaseDist.
                // The end of a JianShu move keeps them.
                if(mWay == NavagitionToPosWay.HuiXue)
                {
                    mHP = mMonster.Attribute.mCurHp;
                    mCanAttack = false;
                    mMonster.Attribute.mMonsterProperty.ChaseDist = mZhenChaseDistance;
                }

                mWay = NavagitionToPosWay.Nomal;

                // Every end of a navigation to a position starts the 0.9 s random-move window and
                // clears the target.
                StartNavToPosCD();
                mMonster.Target = null;
                mIsNavigationToPos = false;
            }

            // Every other event reports true without any action.
            return true;
        }

        public override AiBase Clone(Unit unit)
        {
            // Returns a new instance from the factory for EAI_12, cast to this class.
            return mFactory.CreateAi(Type()) as AiMonster_12;
        }

        // 开始寻路CD
        private void StartNavCD()
        {
            mLastNavTime = Time.unscaledTime;
        }

        // 是否在寻路CD时间内
        private bool IsNavInCD()
        {
            // True for 0.9 s after StartNavCD.
            return (Time.unscaledTime - mLastNavTime) < 0.9f;
        }

        // 开始寻路CD
        private void StartNavToPosCD()
        {
            mLastNavToPosTime = Time.unscaledTime;
        }

        // 是否在寻路CD时间内
        private bool IsNavToPosInCD()
        {
            // True for 0.9 s after StartNavToPosCD. Before the first call mLastNavToPosTime is 0,
            // so the first random move waits only until 0.9 s of unscaled time has passed.
            return (Time.unscaledTime - mLastNavToPosTime) < 0.9f;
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
            // 释放自动创建的属性

            mFactory = null;
            // Only the factory and monster references are cleared here before the base class
            // releases its own.
            mMonster = null;

            // 释放父类资源
            base.Dispose();
        }
    }
}
