/*
 * Runs combat for a unit that has a spawn animation but no death animation, and reads the unit's
 * FSM state each frame. In Idle it picks a ready skill by a fixed priority, searches for the
 * nearest attackable unit within that skill's range, and casts once a global interval has passed.
 * In Attack it either chains the next skill of a combo group or posts an idle command.
 * AiRandomSkill keeps its choice in mCurSkill until useSkill casts and clears it, and
 * mCDOKTempSkills is reused as scratch space for each random pick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace PridaTec
{
    /// <summary>
    /// 武将类型单位使用的AI(腾空动画类型,有腾空动画,no死亡动画)
    /// </summary>
    public class AiWuJiang_5 : WuJiangAiBase
    {
        AiWuJiangFactroy mFactory;

        /// <summary>
        /// Holds the skill chosen by AiRandomSkill across frames, until useSkill casts it or it
        /// stops being ready.
        /// </summary>
        ISkillCD mCurSkill;
        /// <summary>
        /// Holds the realtimeSinceStartup of the last Idle cast or combo end. The Idle branch waits
        /// xianFengAttackInterval past this value before it casts again.
        /// </summary>
        float mCurSkillIntervalTime;
        Transform mWuJiangTrans;             //该Ai所拥有的武将transform
        List<ISkillCD> mCDOKTempSkills = new List<ISkillCD>();

        public AiWuJiang_5(AiWuJiangFactroy aiFactory)
        {
            mFactory = aiFactory;
        }

        public override EAiType Type()
        {
            return EAiType.EAI_5;
        }

        public override void Init(Unit unit)
        {
            mWuJiang = unit as WuJiang;
            // The transform is cached so useSkill can turn the model toward its target without
            // looking it up on each cast.
            mWuJiangTrans = mWuJiang.GetDynamicModel().GetGameObject().transform;

            mWuJiang.SkillCollection();
            // A model with a Come skill starts in the Start state to play it, and OnEvent posts
            // idle when that skill ends; other models go straight to Idle.
            if ( FxSkillManager.Instance().HasSkill("Come", mWuJiang.GetDynamicModel()) )
            {
                mWuJiang.GetFSM().SetCurrentState((int)EPlayerState.Start, true);
            }
            else
            {
                mWuJiang.GetFSM().SetCurrentState((int)EPlayerState.Idle, true);
            }
        }

        public override void Update(float fDeltaTime)
        {
            if (!Enable)
                return;

            // 联网,在真实战斗中.只用服务器消息驱动.本地不做预测逻辑
            if (!GameManager.GetSingleton().IsServerRealPVP)
            {
                // 武将预览时用到的死亡倒数逻辑
                if (mLastTime > 0f)
                {
                    mLastTime -= fDeltaTime;

                    if (mLastTime <= 0f)
                    {
                        mLastTime = 0f;
                        mWuJiang.Hurt(mWuJiang.Attribute.mCurHp, mWuJiang, EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE);
                    }
                }
            }
           


            // The preview countdown above is skipped in real server PvP, but this state handling
            // still runs there.
            switch ( (EPlayerState)mWuJiang.GetFSM().CurrentState().StateType() )
            {
                case EPlayerState.Idle:
                    {
                        // A true result from the idle_update script means the script handled this
                        // frame, so the built-in skill choice is skipped.
                        if (Singleton<AiManager>.GetSingleton().CallScript(mWuJiang, "idle_update"))
                            return;

                        mWuJiang.Target = null ;
                        AiRandomSkill();
                        if (mCurSkill != null)
                        {
                            // The skill range is scaled by the buff modifier and passed squared.
                            // For example, a range of 4 with a scale of 1.5 gives 6, which is
                            // passed as 36.
                            float fRange = mCurSkill.Skill.uCaseRange * mWuJiang.mBuffModifyScale;
                            mWuJiang.Target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObject(mWuJiang, fRange*fRange);
                        }
                        // 如果当前存在可使用技能.且距离敌人的距离符合较技能使用. 技能CD已就绪,则使用该技能
                        if ((mWuJiang.Target != null || mWuJiang.mHealSkills.Contains(mCurSkill)) && 
                            mCurSkillIntervalTime + Singleton<FightCfg>.GetSingleton().xianFengAttackInterval < Time.realtimeSinceStartup )
                        {
                            mCurSkillIntervalTime = Time.realtimeSinceStartup;
                            this.useSkill();
                        }
                    }
                    break;
                case EPlayerState.Attack:
                    {
                        // The combo branch needs a live, active target and a current model skill
                        // that allows breaking. It also needs the last breakable skill's config to
                        // have a combo group of more than one skill, of normal type. Otherwise
                        // only the fallback below can return the unit to idle.
                        if ( mWuJiang.Target != null && 
                             !mWuJiang.Target.IsDie &&
                             mWuJiang.Target.GetActive() &&
                             mWuJiang.GetDynamicModel().mCurSkill != null && mWuJiang.GetDynamicModel().mCurSkill.enableBreak)
                        {
                            // 玩家可衔接分组技能中的最后一个技能Id
                            SkillPropertyCfg skillPropertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mWuJiang.lastEnableBreakSkillid);
                            // 如果能被打断且配置为可衔接,判断当前 CD ok,且使用距离在 配置的使用距离之内, 则不用返回Idle状态.
                            if (skillPropertyCfg != null && skillPropertyCfg.listComboSkillGroup.Count > 1 && mWuJiang.WuJiangInfo.GetSkillType(skillPropertyCfg) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                            {
                                // 如果该技能已经是分组技能中的最后一个技能,则不用继续找下一个
                                if (skillPropertyCfg.uId == skillPropertyCfg.listComboSkillGroup[skillPropertyCfg.listComboSkillGroup.Count - 1])
                                {
                                    // The last skill of a combo group ends the chain. The interval
                                    // timer restarts, so Idle waits a full interval before its
                                    // next cast.
                                    mCurSkillIntervalTime = Time.realtimeSinceStartup;
                                    Event evtIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                                    Singleton<EventManager>.GetSingleton().PostEvent(evtIdle, mWuJiang.eventReceiver);
                                }
                                else
                                {
                                    // The target's position is stored in LastTrackPosition before
                                    // the next skill is chosen. If AiRandomSkill finds nothing
                                    // ready, neither a cast nor an idle command is sent this
                                    // frame.
                                    mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
                                    AiRandomSkill();
                                    // 如果与敌人的距离在 衔接技能的最大距离以内可以衔接,释放技能
                                    if (mCurSkill != null)
                                    {
                                        // A chained skill is cast only when MeetDistanceToHitUnit
                                        // accepts the target; otherwise the chain stops and idle
                                        // is posted.
                                        if (mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
                                        {
                                            useSkill();
                                        }
                                        else
                                        {
                                            Event evtIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                                            Singleton<EventManager>.GetSingleton().PostEvent(evtIdle, mWuJiang.eventReceiver);
                                        }
                                    }
                                }
                            } 
                        }
                        else if ( mWuJiang.GetDynamicModel().mCurSkill != null && mWuJiang.GetDynamicModel().mCurSkill.enableBreak )
                        {
                            // This is the fallback for a breakable skill: idle is posted if the
                            // target is null or dead. A living but inactive target posts nothing
                            // here.
                            if ((mWuJiang.Target != null && mWuJiang.Target.IsDie) || mWuJiang.Target == null)
                            {
                                Event evtIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                                Singleton<EventManager>.GetSingleton().PostEvent(evtIdle, mWuJiang.eventReceiver);
                            }
                        }
                    }
                    break ;
                default:
                    break;
            }
        }

        private void AiRandomSkill()
        {
            // A chosen skill that is still ready is kept, so a new pick happens only after the
            // last one was cast or went on cooldown. The order of choice is: the MinJiang skill,
            // then a random ready heal skill, then a random ready damage skill that
            // IsCanCastByMaxRange allows, then the normal skill.
            if ( mCurSkill == null || !mCurSkill.IsReady)
            {
                mCurSkill = null;
                if (mWuJiang.mMinJiangSkill != null && mWuJiang.mMinJiangSkill.IsReady)
                {
                    mCurSkill = mWuJiang.mMinJiangSkill;
                }

                if (mCurSkill == null && mWuJiang.mHealSkills.Count > 0)
                {
                    mCDOKTempSkills.Clear();
                    int nHealSkillCount = mWuJiang.mHealSkills.Count;
                    for (int i = 0; i < nHealSkillCount; ++i )
                    {
                        if (mWuJiang.mHealSkills[i].IsReady)
                            mCDOKTempSkills.Add(mWuJiang.mHealSkills[i]);
                    }
                    nHealSkillCount = mCDOKTempSkills.Count;
                    if ( nHealSkillCount > 0 )
                    {
                        // The integer Random.Range excludes its upper bound, so with three ready
                        // heal skills nRand is 0, 1 or 2.
                        int nRand = UnityEngine.Random.Range(0, nHealSkillCount);
                        mCurSkill = mCDOKTempSkills[nRand];
                    }
                }

                if (mCurSkill == null && mWuJiang.mDamageSkills.Count > 0)
                {
                    mCDOKTempSkills.Clear();
                    int nDamageSkillCount = mWuJiang.mDamageSkills.Count;
                    for (int i = 0; i < nDamageSkillCount; ++i)
                    {
                        ISkillCD skillCD = mWuJiang.mDamageSkills[i];
                        if (skillCD.IsReady && skillCD.IsCanCastByMaxRange)
                            mCDOKTempSkills.Add(skillCD);
                    }
                    nDamageSkillCount = mCDOKTempSkills.Count;
                    if (nDamageSkillCount > 0)
                    {
                        int nRand = UnityEngine.Random.Range(0, nDamageSkillCount);
                        mCurSkill = mCDOKTempSkills[nRand];
                    } 
                }

                // If nothing is ready, mCurSkill stays null. Idle then searches for no target, and
                // useSkill returns at once.
                if (null == mCurSkill)
                {
                    if(mWuJiang.mNormalSkill != null && mWuJiang.mNormalSkill.IsReady)
                    {
                        mCurSkill = mWuJiang.mNormalSkill;
                    }
                }
            }
        }

        // 使用技能
        private void useSkill()
        {
            if (mCurSkill == null)
                return;

            // 攻击前先朝向
            if (mWuJiang.Target != null)
            {
                // The direction is flattened to the ground plane, so the model turns only about
                // its vertical axis. When the target is straight above, below or on the unit, the
                // vector normalizes to zero and the rotation is left unchanged.
                Vector3 direction = mWuJiang.Target.GetPosition() - mWuJiangTrans.position;
                direction.y = 0;
                direction.Normalize();
                if (direction != Vector3.zero)
                {
                    mWuJiangTrans.rotation = Quaternion.LookRotation(direction);
                }
            }

            mWuJiang.UseSkill(mCurSkill.SkillIndex);
            // Clearing the choice makes the next AiRandomSkill call pick again.
            mCurSkill = null ;
        }

        public override bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                string strSkillName = evt.GetParam("SkillName") as string;

                // Unlike AiWuJiang_4, this branch returns true for the end of the spawn skill;
                // every path through this OnEvent returns true.
                if (strSkillName.StartsWith("Born") || strSkillName.StartsWith("Come"))
                {
                    Event evtIdle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                    Singleton<EventManager>.GetSingleton().PostEvent(evtIdle, mWuJiang.eventReceiver);
                    return true;
                }
                else
                {
                    if (strSkillName.StartsWith("Dead"))
                    {
                        Singleton<UnitManager>.GetSingleton().DestoryUnit(mWuJiang.Id);
                        return true;
                    }
                }
            }

            return true;
        }

        public override AiBase Clone(Unit unit)
        {
            // The unit argument is ignored. The factory returns a new instance that has not been
            // through Init.
            AiWuJiang_5 ai = mFactory.CreateAi(Type()) as AiWuJiang_5;
            return ai;
        }

        public override void Destory()
        {
            base.Destory();
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }

        public override void Dispose()
        {
            mFactory = null;
            // The unit's skill references and lists are emptied before the unit is dropped, so
            // anything still reading this WuJiang finds no skills.
            if (mWuJiang != null)
            {
                mWuJiang.mMinJiangSkill = null;
                mWuJiang.mNormalSkill = null;
                mWuJiang.mDamageSkills.Clear();
                mWuJiang.mHealSkills.Clear();
            }
            mWuJiang = null;
            mCurSkill = null;
            mWuJiangTrans = null;

            base.Dispose();
        }
    }


}
