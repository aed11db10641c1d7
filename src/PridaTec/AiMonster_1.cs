/*
 * Drives a basic monster each frame from its state-machine state. Init binds the unit, builds its
 * Lua AI script and starts it in the come or idle state. Update then reads the current state and
 * either lets the script handle it or runs the built-in logic. Idle and Chase re-pick a target,
 * choose a skill and cast it once the attack interval has passed, and Idle also requests
 * navigation toward the target. Attack continues or ends a breakable normal combo, and Move falls
 * straight back to idle. OnEvent turns navigation rest events into a short navigation cooldown
 * that Update reads, and removes a summoned monster after its death skill.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// 小怪
    /// </summary>
    public class AiMonster_1 : MonsterAiBase
    {
        /// <summary>
        /// Factory that Clone asks for a fresh AI of the same type.
        /// </summary>
        private AiMonsterFactroy mFactory = null;
        /// <summary>
        /// Unscaled time of the last EN_NAVIGATION_REST event; IsNavInCD measures the cooldown from
        /// here.
        /// </summary>
        private float mLastNavTime = 0.0f;

        /// <summary>
        /// Seconds since the last target search. Update grows it every frame, and it is reset to
        /// zero whenever FindTarget runs.
        /// </summary>
        private float mFindTargetPauseTime = 0.0f;//ai状态更换目标CD
        /// <summary>
        /// Static, so every instance of this AI shares it: a target is searched again at least once
        /// per second, even while the current one is still valid.
        /// </summary>
        private static float mChangeTargetCD = 1.0f;

        private PublicEnum.ERegionType mRegiontype;

        /// <summary>
        /// Stays null until SetExcludeMonsterGID is called, and is handed to FindTarget in both
        /// Idle and Chase.
        /// </summary>
        private List<int> mExcludeMonsterGID = null;//技能半径内排除仇恨的为mExcludeGID的怪物

        //实现父类虚函数 Type() 返回AI的类型
        public override EAiType Type() { return EAiType.EAI_1; }

        public AiMonster_1(AiMonsterFactroy aiFactory) { mFactory = aiFactory; }

        public override void Init(Unit unit)
        {
            //赋值，C#基类是无法直接访问派生类方法，必须将基类指针转换为派生类指针，才有使能力
            mMonster = unit as Monster;

            mRegiontype = Region.getRegionType(PlayState.regionResId);
            //ai脚本相关
            Singleton<AiManager>.GetSingleton().Build(mMonster.Attribute.mMonsterProperty.OriName, Singleton<LuaManager>.GetSingleton().getLuaState());
            // The come state is entered only when the monster is flagged to play it and its model
            // has a skill named "Come"; otherwise the monster starts idle.
            if (mMonster.mPlayCome && FxSkillManager.Instance().HasSkill("Come", mMonster.GetDynamicModel()))
            {
                mMonster.GetFSM().SetCurrentState((int)UNIT_STATE_TYPE.ST_COME, true);
            }
            else
            {
                mMonster.GetFSM().SetCurrentState((int)UNIT_STATE_TYPE.ST_IDLE, true);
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

            // The FSM state type is cast to EMonsterState, so only Idle, Chase, Attack and Move
            // run logic here; any other state only advances the search timer below.
            EMonsterState state = (EMonsterState)mMonster.GetFSM().CurrentState().StateType();

            mFindTargetPauseTime += fDeltaTime;

            switch (state)
            {
                case EMonsterState.Idle:
                    // When the script's idle_update returns true, the built-in idle logic is
                    // skipped for this frame.
                    if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "idle_update"))
                    {
                        return;
                    }

                    //虚谷从boss段关卡进入正常地图会出现进boss之前在地图上留下的怪物准备出场就播放攻击动画
                    if (Region.getRegionType(PlayState.regionResId) == PublicEnum.ERegionType.ETR_XIAGU)
                    {
                        // In the ETR_XIAGU region, monsters with global ID 10 or 20 take no idle
                        // action at all.
                        if (mMonster.mGKGlobalID == 10 || mMonster.mGKGlobalID == 20)
                            return;
                    }
                    //-----------------------------------------------------------------------------------------------
                    //注意：在AI中做出任何与action相关的动作时需要队action整体做替换，即加减技能组或者状态，而不是单独修改其中的某个技能，否则可能出现死锁
                    //-----------------------------------------------------------------------------------------------

                    //随机选怪的技能
                    mMonster.AiRandomSkill();

                    //重新搜索目标
                    if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null  || mMonster.Target.GetActive() == false || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                    {
                        // The search runs when a second has passed, or when the target is missing,
                        // inactive, dead or on the monster's own team. With a valid target it
                        // first happens on the frame the timer reaches 1.0.
                        mMonster.FindTarget(mExcludeMonsterGID);
                        mFindTargetPauseTime = 0.0f;
                    }

                    //旋转朝向目标
                    if (mMonster.Target != null)
                    {
                        //转向弊端，如果怪物里玩家比较近的时候会有抖动现象
                        mMonster.AiRotate();
                    }

                    //选中的是近战技能，并且处于技能释放范围内，并且在攻击间隔之外，使用技能
                    if (mMonster.mCurSkill != null && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                    {
                        // The time since the last cast is scaled by skill speed. With
                        // AttackInterval 10.0, now 11.5 and speed 2, 1.5 * 2 = 3 exceeds an
                        // IntervalAttack of 2, so the skill fires. The && means UseSkill is only
                        // tried after the gap, and the timestamp moves only when it succeeds.
                        if ((Time.realtimeSinceStartup - mMonster.AttackInterval) * mMonster.GetSkillSpeed() > mMonster.Attribute.mMonsterProperty.IntervalAttack && mMonster.UseSkill())
                        {
                            mMonster.AttackInterval = Time.realtimeSinceStartup;
                        }
                    }
                    //没有技能，开始导航
                    else if (IsNavInCD() == false && mMonster.Target != null && !mMonster.Target.IsDie && mMonster.Target.GetActive() && mMonster.MeetDistanceToChaseUnit(mMonster.Target))
                    {
                        //虚谷boss段不要动的过关卡怪物
                        if (Region.getRegionType(PlayState.regionResId) == PublicEnum.ERegionType.ETR_XIAGU)
                        {
                            // In ETR_XIAGU, monsters with global ID 100 or 200 never request
                            // navigation.
                            if (mMonster.mGKGlobalID == 100 || mMonster.mGKGlobalID == 200)
                                return;
                        }
                        // Navigation is requested only outside the 0.9 second cooldown, and only
                        // for a live, active target within chase distance.
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                    }

                    break;

                case EMonsterState.Chase:
                    if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "chase_update"))
                    {
                        return;
                    }

                    //虚谷从boss段关卡进入地图停怪，第二次导航会导致拉扯现象
                    if (Region.getRegionType(PlayState.regionResId) == PublicEnum.ERegionType.ETR_XIAGU)
                    {
                        // In ETR_XIAGU the whole built-in chase logic is skipped, so the monster
                        // keeps its current behaviour.
                        return;
                    }

                    //重新搜索目标
                    if (mFindTargetPauseTime >= mChangeTargetCD || mMonster.Target == null || mMonster.Target.GetActive() == false || mMonster.Target.IsDie || mMonster.Target.mTeam == mMonster.mTeam)
                    {
                        mMonster.FindTarget(mExcludeMonsterGID);
                        mFindTargetPauseTime = 0.0f;
                    }

                    //随机选怪的技能
                    mMonster.AiRandomSkill();

                    //选中的是近战技能，并且处于技能释放范围内，并且在攻击间隔之外，使用技能
                    if (mMonster.mCurSkill != null && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                    {
                        // Chase uses >= here. If the skill is in range but the interval has not
                        // passed, the monster is sent back to idle to wait instead of chasing on.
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
                    //虚谷boss段不要动的过关卡怪物
                    if (Region.getRegionType(PlayState.regionResId) == PublicEnum.ERegionType.ETR_XIAGU)
                    {
                        // As in Idle, monsters with global ID 10 or 20 in ETR_XIAGU take no
                        // attack-state action.
                        if (mMonster.mGKGlobalID == 10 || mMonster.mGKGlobalID == 20)
                            return;
                    }

                    // Combo handling runs only while a living target exists and the model's
                    // current skill can be broken into; otherwise the attack plays out unchanged.
                    if (mMonster.Target == null || mMonster.Target.IsDie || mMonster.GetDynamicModel().mCurSkill == null || mMonster.GetDynamicModel().mCurSkill.enableBreak == false)
                        break;
                    SkillPropertyCfg lastBreak = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mMonster.lastEnableBreakSkillid);
                    // Only normal-type skills that belong to a combo group of at least two skills
                    // are chained.
                    if (lastBreak == null || lastBreak.listComboSkillGroup.Count <= 1 || mMonster.GetSkillType(lastBreak) != EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                        break;
                    // Reaching the last skill of the combo group ends the chain: the attack
                    // interval restarts from now and idle is posted. For a group [101,102,103],
                    // lastBreak 103 ends it, while 101 or 102 continues.
                    if (lastBreak.uId == lastBreak.listComboSkillGroup[lastBreak.listComboSkillGroup.Count - 1])
                    {
                        mMonster.AttackInterval = Time.realtimeSinceStartup;
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt, mMonster.eventReceiver);
                    }
                    else
                    {
                        //选择技能
                        mMonster.AiRandomSkill();

                        //选中的是近战技能，并且处于技能释放范围内，并且在攻击间隔之外，使用技能
                        if (mMonster.mCurSkill != null && mMonster.MeetDistanceToHitUnit(mMonster.Target, mMonster.mCurSkill.Skill))
                        {
                            // Mid-combo, the next skill is cast without the attack-interval check;
                            // if no chosen skill is in range, the monster returns to idle.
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
                    // This AI does not stay in Move: every frame spent in it issues an idle
                    // command.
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
                // Starts the 0.9 second window in which Idle will not request navigation again.
                StartNavCD();
            }
            else if (mMonster.mIsSummon && evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                string name = evt.GetParam("SkillName") as string;
                // A summoned monster is destroyed through UnitManager once a skill whose name
                // starts with "Dead" ends. The event is reported handled on every path.
                if (name.StartsWith("Dead"))
                {
                    Singleton<UnitManager>.GetSingleton().DestoryUnit(mMonster.Id);
                    return true;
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
            // Builds a new instance through the factory instead of copying this one's state. The
            // cast gives null if the factory returns another AI type.
            return mFactory.CreateAi(Type()) as AiMonster_1;
        }

        private void StartNavCD()
        {
            mLastNavTime = Time.unscaledTime;
        }

        private bool IsNavInCD()
        {
            // A rest at unscaled time 5.0 blocks navigation until 5.9. Unscaled time ignores
            // Time.timeScale.
            return (Time.unscaledTime - mLastNavTime) < 0.9f;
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
            mFactory = null;
            mMonster = null;
            base.Dispose();
        }

        public void SetExcludeMonsterGID(string strid)
        {
            // Each call replaces the list. Entries that do not parse as integers are skipped:
            // "3,abc,7" gives [3, 7].
            mExcludeMonsterGID = new List<int>();
            string[] groupIDs = strid.Split(',');
            for (int i = 0; i < groupIDs.Length; i++)
            {
                int result;
                if (int.TryParse(groupIDs[i], out result))
                {
                    mExcludeMonsterGID.Add(result);
                }
            }
        }
    }

}
