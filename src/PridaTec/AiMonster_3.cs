/*
 * Runs a monster that swaps between two buffs on a fixed timer while fighting with the same idle,
 * chase, attack and move logic as the other monster AIs. Build reads the two buff ids and the
 * switch interval and applies the first buff. Each Update adds frame time to a counter and calls
 * SwitchBuff when it reaches the interval, before the state machine runs. Skills are chosen in the
 * order E, A, B and finally C, and OnEvent only feeds the navigation cooldown. Build must follow
 * Init, because it buffs the bound monster.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// 巡逻怪
    /// </summary>
    public class AiMonster_3 : MonsterAiBase
    {
        private AiMonsterFactroy mFactory = null;//AI工厂，决定AI类型，可过策划XML配置
        private float mLastNavTime = 0.0f;

        /// <summary>
        /// The float.MaxValue default means no switching until Build supplies an interval.
        /// </summary>
        public float mBuffSwitchTime = float.MaxValue;
        public uint mBuffId_1;
        public uint mBuffId_2;
        /// <summary>
        /// The buff currently applied. Its resource id tells SwitchBuff which of the two is active.
        /// </summary>
        public Buff mBuff;
        /// <summary>
        /// Seconds since the last switch, reset to zero on each switch.
        /// </summary>
        public float mBuffSwitchJiShi;

        private float mFindTargetPauseTime = 0.0f;//ai状态更换目标CD
        private static float mChangeTargetCD = 1.0f;

        //实现父类虚函数 Type() 返回AI的类型
        public override EAiType Type() { return EAiType.EAI_3; }

        public AiMonster_3(AiMonsterFactroy aiFactory) { mFactory = aiFactory; }

        public override void Init(Unit unit)
        {
            //赋值，C#基类是无法直接访问派生类方法，必须将基类指针转换为派生类指针，才有使能力
            mMonster = unit as Monster;

            //ai脚本相关
            Singleton<AiManager>.GetSingleton().Build(mMonster.Attribute.mMonsterProperty.OriName, Singleton<LuaManager>.GetSingleton().getLuaState());

            // The come state is entered only when the monster is flagged to play it and its model
            // has a "Come" skill; otherwise it starts idle.
            if (mMonster.mPlayCome && FxSkillManager.Instance().HasSkill("Come", mMonster.GetDynamicModel()))
            {
                mMonster.GetFSM().SetCurrentState((int)UNIT_STATE_TYPE.ST_COME, true);
            }
            else
            {
                mMonster.GetFSM().SetCurrentState((int)UNIT_STATE_TYPE.ST_IDLE, true);
            }
        }

        public void Build(List<string> aiParams)
        {
            // aiParams holds the first buff id, the second buff id and the switch interval in
            // seconds, in that order.
            mBuffId_1 = System.Convert.ToUInt32(aiParams[0]);
            mBuffId_2 = System.Convert.ToUInt32(aiParams[1]);
            mBuffSwitchTime = System.Convert.ToSingle(aiParams[2]);

            mBuff = mMonster.AddBuff(mBuffId_1, 0, (int)mMonster.Attribute.mLevel, mMonster);
        }

        public void SwitchBuff()
        {
            // Toggles between the two ids: if buff 1 is active, buff 2 is applied, otherwise buff
            // 1. Ids 11 and 12 go 11 → 12 → 11.
            uint currentBuffId = mBuff != null ? mBuff.mResId : 0;
            if (mBuff != null)
            {
                // The old buff is removed before the new one is added, so the two are not held
                // together.
                Singleton<BuffManager>.GetSingleton().RemoveBuff(mBuff);
                mBuff = null;
            }
            if (mBuffId_1 == currentBuffId)
            {
                mBuff = mMonster.AddBuff(mBuffId_2, 0, (int)mMonster.Attribute.mLevel, mMonster);
            }
            else
            {
                mBuff = mMonster.AddBuff(mBuffId_1, 0, (int)mMonster.Attribute.mLevel, mMonster);
            }
        }

        /// <summary>
        /// ai逻辑函数
        /// </summary>
        /// <param name="fDeltaTime"></param>
        public override void Update(float fDeltaTime)
        {
            if (Enable == false)
                return;

            mBuffSwitchJiShi += fDeltaTime;
            // Runs before the state dispatch, so the switch still happens on frames where a script
            // returns early. With an interval of 10, the switch happens on the first frame the
            // counter reaches 10, and any overshoot is dropped.
            if(mBuffSwitchJiShi >= mBuffSwitchTime)
            {
                mBuffSwitchJiShi = 0.0f;
                SwitchBuff();
            }

            EMonsterState state = (EMonsterState)mMonster.GetFSM().CurrentState().StateType();

            mFindTargetPauseTime += fDeltaTime;

            switch (state)
            {
                case EMonsterState.Idle:
                    // An idle_update that returns true replaces the built-in idle logic for this
                    // frame.
                    if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "idle_update"))
                    {
                        return;
                    }

                    //重新搜索目标
                    if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null || mMonster.Target.GetActive() == false || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                    {
                        // Searches again when a second has passed, or the target is missing,
                        // inactive, dead or on the same team; no exclusion list is used.
                        mMonster.FindTarget(null);
                        mFindTargetPauseTime = 0.0f;
                    }
                    //-----------------------------------------------------------------------------------------------
                    //注意：在AI中做出任何与action相关的动作时需要队action整体做替换，即加减技能组或者状态，而不是单独修改其中的某个技能，否则可能出现死锁
                    //-----------------------------------------------------------------------------------------------

                    //随机选怪的技能
                    AiRandomSkill();


                    //旋转朝向目标
                    if (mMonster.Target != null)
                    {
                        //转向弊端，如果怪物里玩家比较近的时候会有抖动现象
                        mMonster.AiRotate();
                    }

                    //选中的是近战技能，并且处于技能释放范围内，并且在攻击间隔之外，使用技能
                    if (mMonster.mCurSkill != null && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                    {
                        // Strict comparison: elapsed time since the last cast, times skill speed,
                        // must exceed IntervalAttack before UseSkill is tried. AttackInterval
                        // moves only when the cast succeeds.
                        if ((Time.realtimeSinceStartup - mMonster.AttackInterval) * mMonster.GetSkillSpeed() > mMonster.Attribute.mMonsterProperty.IntervalAttack && mMonster.UseSkill())
                        {
                            mMonster.AttackInterval = Time.realtimeSinceStartup;
                        }
                    }
                    //没有技能，开始导航
                    else if (IsNavInCD() == false && mMonster.Target != null && !mMonster.Target.IsDie && mMonster.Target.GetActive())
                    {
                        // Any live, active target triggers navigation outside the 0.9 second
                        // cooldown, without a chase-distance check.
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                    }
                    else if (IsNavInCD() == false && mMonster.MeetDistanceToChaseUnit(mMonster.Target))
                    {
                        // Reached only when the target is missing, dead or inactive; navigation
                        // then depends on MeetDistanceToChaseUnit.
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                    }

                    break;

                case EMonsterState.Chase:
                    if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "chase_update"))
                    {
                        return;
                    }

                    //重新搜索目标
                    if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null || mMonster.Target.GetActive() == false || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                    {
                        mMonster.FindTarget(null);
                        mFindTargetPauseTime = 0.0f;
                    }

                    //随机选怪的技能
                    AiRandomSkill();

                    //选中的是近战技能，并且处于技能释放范围内，并且在攻击间隔之外，使用技能
                    if (mMonster.mCurSkill != null && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                    {
                        // Chase uses >=. An in-range skill that is still on interval sends the
                        // monster back to idle.
                        if ((Time.realtimeSinceStartup - mMonster.AttackInterval) * mMonster.GetSkillSpeed() >= mMonster.Attribute.mMonsterProperty.IntervalAttack)
                        {
                            if (mMonster.UseSkill())
                                mMonster.AttackInterval = Time.realtimeSinceStartup;
                        }
                        else
                        {
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                        }
                    }

                    break;
                case EMonsterState.Attack:
                    if (mMonster.Target == null || mMonster.Target.IsDie || mMonster.GetDynamicModel().mCurSkill == null || mMonster.GetDynamicModel().mCurSkill.enableBreak == false)
                        break;
                    SkillPropertyCfg lastBreak = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mMonster.lastEnableBreakSkillid);
                    if (lastBreak == null || lastBreak.listComboSkillGroup.Count <= 1 || mMonster.GetSkillType(lastBreak) != EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                        break;
                    // Casting the last skill in a normal combo group of two or more ends the
                    // chain: the interval restarts and idle is posted.
                    if (lastBreak.uId == lastBreak.listComboSkillGroup[lastBreak.listComboSkillGroup.Count - 1])
                    {
                        mMonster.AttackInterval = Time.realtimeSinceStartup;
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt, mMonster.eventReceiver);
                    }
                    else
                    {
                        //选择技能
                        AiRandomSkill();

                        //选中的是近战技能，并且处于技能释放范围内，并且在攻击间隔之外，使用技能
                        if (mMonster.mCurSkill != null && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                        {
                            // Mid-combo casts skip the attack-interval check; if no chosen skill
                            // is in range, the monster goes idle.
                            mMonster.UseSkill();
                        }
                        else
                        {
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                        }
                    }

                    break;
                case EMonsterState.Move:
                    // This AI does not stay in Move: every frame in it issues an idle command.
                    Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                    Singleton<EventManager>.GetSingleton().SendEvent(evt1, mMonster.eventReceiver);
                    break;
            }
        }

        /// <summary>
        /// 处理外界消息
        /// </summary>
        /// <param name="evt"></param>
        /// <returns></returns>
        public override bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_NAVIGATION_REST)
            {
                // Starts the 0.9 second navigation cooldown that IsNavInCD checks.
                StartNavCD();
            }
            return true;
        }

        /// <summary>
        /// 克隆Ai
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        public override AiBase Clone(Unit unit)
        {
            // Builds a new instance through the factory instead of copying this one; the cast
            // gives null if the factory returns another AI type.
            return mFactory.CreateAi(Type()) as AiMonster_3;
        }

        private void StartNavCD()
        {
            mLastNavTime = Time.unscaledTime;
        }

        private bool IsNavInCD()
        {
            // A rest at unscaled time 5.0 blocks navigation until 5.9, whatever Time.timeScale is.
            return (Time.unscaledTime - mLastNavTime) < 0.9f;
        }

        //存在优先级，边角料技能移除优先，
        private void AiRandomSkill()
        {
            // Picks a skill only when none is pending. Priority is E if present and ready, then A
            // if ready, then B if ready, and otherwise C whether or not it is ready.
            Monster monster = mMonster as Monster;
            if (monster.mCurSkill == null)
            {
                Monster.SkillCD cd = monster.mSkillCDs[(int)ETriggerPara.ETP_SkillE];  //远程直线攻击
                if (cd != null && cd.IsReady)
                {
                    monster.mCurSkill = cd;
                }
                else
                {
                    cd = monster.mSkillCDs[(int)ETriggerPara.ETP_SkillA];//满足距离要求 //AI近战技能
                    if (cd.IsReady)
                    {
                        monster.mCurSkill = cd;
                    }
                    else
                    {
                        cd = monster.mSkillCDs[(int)ETriggerPara.ETP_SkillB]; //AI满足距离的技能，坑爹专用
                        if (cd.IsReady)
                        {
                            monster.mCurSkill = cd;
                        }
                    }
                }
                if (monster.mCurSkill == null)
                {
                    cd = monster.mSkillCDs[(int)ETriggerPara.ETP_SkillC]; //AI普通攻击
                    monster.mCurSkill = cd;
                }
            }
        }

        public override void Destory()
        {
            base.Destory();
            // Destory does not clear references itself; Dispose does that, through the
            // DisposeManager registration.
            Singleton<DisposeManager>.GetSingleton().addDispose(this);//延迟释放
        }

        public override void Dispose()
        {
            // Drops the factory, monster and buff references held by this AI.
            mFactory = null;
            mMonster = null;
            mBuff = null;
            base.Dispose();
        }
    }

}
