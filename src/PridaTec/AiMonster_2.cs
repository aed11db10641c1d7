/*
 * Runs a monster whose hit points act as a breakable layer. Each Update turns the HP lost since
 * the previous frame into progress toward a damage threshold. Crossing it refills HP, drops the
 * frenzy buff and plays skill C. When OnEvent sees that skill end, it hides the monster and strips
 * its buffs; Update then waits out the hidden time, brings the monster back near its target and
 * casts skill B. Between these phases a timer adds a frenzy buff after a set delay, and the usual
 * idle, chase, attack and move logic runs with its own skill priority. Build must follow Init,
 * because it buffs the bound monster.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// 巡逻怪
    /// </summary>
    public class AiMonster_2 : MonsterAiBase
    {
        private AiMonsterFactroy mFactory = null;//AI工厂，决定AI类型，可过策划XML配置
        private float mLastNavTime = 0.0f;

        /// <summary>
        /// Setting HpTrigger changes only the threshold; the running counter mCurHpTrigger takes it
        /// up at its next reset.
        /// </summary>
        public float HpTrigger { get { return mHpTrigger; } set { mHpTrigger = value; } }
        public float mHpTrigger = 1000;//血量触发技能值
        /// <summary>
        /// Damage still to absorb before skill C. HP lost each frame lowers it, and HP regained
        /// raises it.
        /// </summary>
        public float mCurHpTrigger; //当前触发值
        /// <summary>
        /// Set when the counter reaches zero, and used up by the next Update unless skill C is
        /// already in progress.
        /// </summary>
        private bool mTriggerSkillB = false;
        /// <summary>
        /// True from the start of skill C until the monster reappears, which blocks a second
        /// trigger meanwhile.
        /// </summary>
        private bool mIsInSkillC = false;
        /// <summary>
        /// HP at the previous Update, used to measure the loss per frame.
        /// </summary>
        private float mLastHp = 0.0f;
        /// <summary>
        /// Set by OnEvent when skill C ends and the monster is hidden; cleared when it reappears.
        /// </summary>
        private bool mInVisible;
        /// <summary>
        /// Remaining hidden time, loaded from mVisibleTime when skill C starts.
        /// </summary>
        private float mInVisibleTime;
        private float mVisibleTime = 5.0f;//隐身时间
        /// <summary>
        /// Effect instance of skill C. OnEvent compares it with the model's current skill to
        /// recognise the end of skill C.
        /// </summary>
        private FxSkill mFxSkillC;
        private uint mBuffNormalId;
        private Buff mBuffNormal;
        private uint mBuffKuangBaoId;
        private Buff mBuffKuangBao;
        /// <summary>
        /// The float.MaxValue default means the frenzy buff never arrives until Build sets a delay.
        /// </summary>
        public float mBuffKuangBaoTime = float.MaxValue;//进入普通状态多少秒后开始狂暴
        /// <summary>
        /// Seconds counted toward frenzy, where a negative value pauses the count. It starts at 0,
        /// so counting begins with the first Update.
        /// </summary>
        public float mBuffKuangBaoJiShi;//狂暴开始计时起点

        private float mFindTargetPauseTime = 0.0f;//ai状态更换目标CD
        /// <summary>
        /// Static and shared by all instances: a target is searched again at least once per second.
        /// </summary>
        private static float mChangeTargetCD = 1.0f;

        //实现父类虚函数 Type() 返回AI的类型
        public override EAiType Type() { return EAiType.EAI_2; }

        public AiMonster_2(AiMonsterFactroy aiFactory) { mFactory = aiFactory; }

        public override void Init(Unit unit)
        {

            //赋值，C#基类是无法直接访问派生类方法，必须将基类指针转换为派生类指针，才有使能力
            mMonster = unit as Monster;

            // Starting from max HP means damage taken before the first Update still counts toward
            // the trigger.
            mLastHp = mMonster.Attribute.mMaxHp;
            mCurHpTrigger = mHpTrigger;

            //ai脚本相关
            Singleton<AiManager>.GetSingleton().Build(mMonster.Attribute.mMonsterProperty.OriName, Singleton<LuaManager>.GetSingleton().getLuaState());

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
            // aiParams[0] is the normal buff id, aiParams[1] is "frenzyBuffId_delaySeconds" and
            // aiParams[2] is the HP threshold. For example, "7_30" gives frenzy buff 7 after 30
            // seconds. The normal buff is applied at once and its reference is kept.
            mBuffNormalId = System.Convert.ToUInt32(aiParams[0]);
            string[] strConfig = aiParams[1].Split('_');
            mBuffKuangBaoId = System.Convert.ToUInt32(strConfig[0]);
            mBuffKuangBaoTime = System.Convert.ToSingle(strConfig[1]);
            mCurHpTrigger = mHpTrigger = System.Convert.ToSingle(aiParams[2]);
            mBuffNormal = mMonster.AddBuff(mBuffNormalId, 0, (int)mMonster.Attribute.mLevel, mMonster);
        }

        public void AddKuangBaoBuff()
        {
            // Applies the frenzy buff at once. The stored reference also stops the frenzy timer in
            // Update.
            mBuffKuangBao = mMonster.AddBuff(mBuffKuangBaoId, 0, (int)mMonster.Attribute.mLevel, mMonster);
        }

        /// <summary>
        /// ai逻辑函数
        /// </summary>
        /// <param name="fDeltaTime"></param>
        public override void Update(float fDeltaTime)
        {
            if (Enable == false)
                return;

            // With threshold 1000, HP going 5000 → 4400 → 3900 moves the counter 1000 → 400 →
            // -100. That flags skill C, resets the counter to 1000 and refills HP to max. Healing
            // makes subHp negative and raises the counter.
            float subHp = mLastHp - mMonster.Attribute.mCurHp;
            mCurHpTrigger -= subHp;
            if (mCurHpTrigger <= 0)
            {
                mTriggerSkillB = true;
                mCurHpTrigger = mHpTrigger;
                mLastHp = mMonster.Attribute.mCurHp = mMonster.Attribute.mMaxHp;
            }

            // Taken after any refill, so the next frame measures loss from the refilled value.
            mLastHp = mMonster.Attribute.mCurHp;

            //皮被打掉，放技能
            if (mTriggerSkillB && mIsInSkillC == false)
            {
                // Entering skill C cancels frenzy. The buff is removed, and the timer is paused at
                // -1 until reappearance restarts it at 0.
                if (mBuffKuangBao != null)
                {
                    Singleton<BuffManager>.GetSingleton().RemoveBuff(mBuffKuangBao);
                    mBuffKuangBao = null;
                }
                mBuffKuangBaoJiShi = -1.0f;

                UseSkillC();
                mIsInSkillC = true;
                mTriggerSkillB = false;
                // The hidden countdown is loaded now, but it only runs once OnEvent marks the
                // monster invisible.
                mInVisibleTime = mVisibleTime;
            }

            // Counts only while no frenzy buff is held and the timer is not paused. With a delay
            // of 30, the buff is added on the first frame the sum reaches 30; after that the
            // non-null buff stops the count.
            if (mBuffKuangBao == null && mBuffKuangBaoJiShi >= 0.0f)
            {
                mBuffKuangBaoJiShi += fDeltaTime;
                if (mBuffKuangBaoJiShi >= mBuffKuangBaoTime)
                {
                    mBuffKuangBao = mMonster.AddBuff(mBuffKuangBaoId, 0, (int)mMonster.Attribute.mLevel, mMonster);
                }
            }

            // While hidden, every frame returns here until the countdown ends, before the state
            // machine runs, so the monster takes no other action.
            if (mIsInSkillC && mInVisible)
            {
                //隐身出现
                if (mInVisibleTime > 0)
                {
                    mInVisibleTime -= fDeltaTime;
                    return;
                }
                mMonster.SetActive(true);
                // The returned buff is stored in mBuffNormal so a later vanish can remove it.
                mBuffNormal = mMonster.AddBuff(mBuffNormalId, 0, (int)mMonster.Attribute.mLevel, mMonster);
                //重新搜索目标
                if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null || mMonster.Target.GetActive() == false || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                {
                    // Unlike the basic monster, FindTarget gets no exclusion list here.
                    mMonster.FindTarget(null);
                    mFindTargetPauseTime = 0.0f;
                }

                // The monster's collider is passed to the region's InvalidDynamicWall only when
                // the current game state is a PlayState that has a region.
                PlayState tempPlayState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
                if (tempPlayState != null && tempPlayState.Region != null)
                {
                    tempPlayState.Region.InvalidDynamicWall(mMonster.GetDynamicModel().GetGameObject().GetComponent<Collider>());
                }

                // Skill B is forced as the next skill, replacing whatever was chosen before.
                mMonster.mCurSkill = mMonster.mSkillCDs[(int)ETriggerPara.ETP_SkillB];

                //选中目标的随机位置
                if (mMonster.Target != null)
                {
                    Vector3 pos = Vector3.zero;
                    // Looks for a random spot 4 to 6 units around the target, allowing for body
                    // radius. If none is found, the monster goes to its original position; with no
                    // target it stays where it vanished.
                    if (CommonUtils.GetAroundRandomPos(mMonster.Target.GetPosition(), mMonster.Target.GetPosition(), ref pos, 4.0f, 6.0f, mMonster.GetBodyRadius(), Vector3.zero, 180.0f) == false)
                    {
                        pos = mMonster.OrignalPosition;
                    }
                    mMonster.SetPosition(pos);
                }

                mMonster.UseSkill();

                // Resetting these ends the cycle: crossing the threshold again can restart skill
                // C, and the frenzy timer restarts from zero.
                mInVisibleTime = 0.0f;
                mIsInSkillC = false;
                mFxSkillC = null;
                mInVisible = false;
                mBuffKuangBaoJiShi = 0.0f;

                return;
            }

            // Same dispatch as the basic monster: only Idle, Chase, Attack and Move act here.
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
                    // Casting the last skill in the combo group ends the chain: the interval
                    // restarts and idle is posted.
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
                            // Mid-combo casts skip the attack-interval check.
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
            else if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                // When the skill C effect ends, the monster returns to idle, is hidden and loses
                // both buffs; Update then starts its hidden countdown.
                if (mMonster.GetDynamicModel().mCurSkill == mFxSkillC)
                {
                    mMonster.ResetToIdle();
                    mMonster.SetActive(false);
                    if (mBuffNormal != null)
                    {
                        Singleton<BuffManager>.GetSingleton().RemoveBuff(mBuffNormal);
                        mBuffNormal = null;
                    }
                    if (mBuffKuangBao != null)
                    {
                        Singleton<BuffManager>.GetSingleton().RemoveBuff(mBuffKuangBao);
                        mBuffKuangBao = null;
                    }
                    mInVisible = true;
                }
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
            return mFactory.CreateAi(Type()) as AiMonster_2;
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
            // Picks a skill only when none is pending. Priority is skill E if present and ready,
            // then skill A if ready and within max range, and otherwise skill C whether or not it
            // is ready.
            Monster monster = mMonster as Monster;
            if (monster.mCurSkill == null)
            {
                Monster.SkillCD cd = monster.mSkillCDs[(int)ETriggerPara.ETP_SkillE];
                if (cd != null && cd.IsReady)
                {
                    monster.mCurSkill = cd;
                }
                else
                {
                    cd = monster.mSkillCDs[(int)ETriggerPara.ETP_SkillA];//满足距离要求 //AI近战技能
                    if (cd.IsReady && cd.IsCanCastByMaxRange)
                    {
                        monster.mCurSkill = cd;
                    }
                }
                if (monster.mCurSkill == null)
                {
                    cd = monster.mSkillCDs[(int)ETriggerPara.ETP_SkillC]; //AI普通攻击
                    monster.mCurSkill = cd;
                }
            }
        }

        private void UseSkillC()
        {
            // The state changes to skill C before the effect plays, and only AiSkill[0] is played.
            // With an empty AiSkill list, mFxSkillC stays null.
            mMonster.ChangeState((int)UNIT_STATE_TYPE.ST_SKILLC, null);
            if (mMonster.Attribute.mMonsterProperty.AiSkill.Count > 0)
            {
                uint skillPropertyId = mMonster.Attribute.mMonsterProperty.AiSkill[0];
                SkillPropertyCfg skillPropertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillPropertyId);
                mFxSkillC = FxSkillManager.Instance().PlaySkill(skillPropertyCfg.strSkillResName, (int)ETriggerPara.ETP_SkillC, SkillPhaseType.perform, mMonster.GetDynamicModel(), null, skillPropertyCfg.uId);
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
            // Drops every reference this AI holds, including the skill C effect and both buff
            // handles.
            mFactory = null;
            mMonster = null;
            mFxSkillC = null;
            mBuffNormal = null;
            mBuffKuangBao = null;
            base.Dispose();
        }
    }

}
