/*
 * Drives a companion unit that follows a chief unit, picks targets and casts skills, one decision
 * per frame through Update. Player commands arrive through OnEvent and set mState to one of three
 * picked modes. Update runs the matching flow before anything else, and otherwise branches on the
 * unit's FSM state: Idle, Navigation or Attack. Movement and stopping are requested by posting or
 * sending navigation and idle events to the unit's event receiver; the one direct move is a snap
 * to the destination when stuck. Init and a chief from Build must be in place before Update, since
 * mProperties, mWuJiangTrans and the chief transform are read there. AiRandomSkill fills mCurSkill
 * and useSkill consumes it, while warning events count into alertCount, which decides the distance
 * settings in use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class AiWuJiang_3 : WuJiangAiBase
    {

	/// <summary>
	/// Keeps the factory so Clone can create a fresh instance of the same AI type.
	/// </summary>
	public AiWuJiang_3(AiWuJiangFactroy aiFactory)
	{	 
		mFactory = aiFactory;	
    }

    public override EAiType Type()
    {
	    return EAiType.EAI_3;
    }
		
    /// <summary>
    /// Casts with as, so a unit that is not a WuJiang leaves mWuJiang null and the next line
    /// throws. SetupProperty runs last so mProperties is non-null before Update reads any distance
    /// from it.
    /// </summary>
    public override void Init(Unit unit)
    {
	    mWuJiang = unit as WuJiang;

	    mStandType = mWuJiang.WuJiangInfo.WuJiangCfg.mStandType;
		
	    mWuJiangTrans = mWuJiang.GetDynamicModel().GetGameObject().transform;
	    
	    mWuJiang.SkillCollection();
	    
	    SetupProperty();
    }
	    
	/// <summary>
	/// Ranged heroes (HAR_YuanChen) use the far guard distance; every other attack range uses the
	/// normal one.
	/// </summary>
	private float GetGuardRange()
	{
		if (mWuJiang.AttackRange == PublicEnum.HeroAttackRange.HAR_YuanChen)
		{
			return mProperties.GuardRange_Far;
		}
		else
		{
			return mProperties.GuardRange;
		}
	}

    /// <summary>
    /// Binding a chief is the whole of building; passing null leaves the companion without one.
    /// </summary>
    public void Build(WuJiang chief)
    {
        changeChief(chief);
    }

    /// <summary>
    /// The three picked-command modes are checked before Enable, so player commands still run when
    /// automatic behaviour is disabled.
    /// </summary>
    public override void Update(float fDeltaTime)
    {
	    //首先处理视野外的情况
	    if (Region.getRegionType(PlayState.regionResId) == PublicEnum.ERegionType.ERT_ZHAOCHA)
	    {
		    if (mChiefTrans != null)
		    {
			    // Squared distances avoid a square root. With FarthestDist 10 the threshold is
			    // 10.5 squared, which is 110.25. This check does not return, so the state handling
			    // below still runs in the same frame.
			    if ((mChiefTrans.position - mWuJiangTrans.position).sqrMagnitude > (mProperties.FarthestDist + 0.5f) * (mProperties.FarthestDist + 0.5f))
			    {
				    navigationToChief();
			    }
		    }
	    }

        if (mState == WJ_AI_STATE.AttackPickedTarget)
        {
            DoAttackPickedTargetFlow();
            return;
        }

        if (mState == WJ_AI_STATE.AttackToPickedPos)
        {
            DoAttackToPickPosFlow();
            return;
        }

        if (mState == WJ_AI_STATE.NaviToPickedPos)
        {
            DoNaviToPickPosFlow();
            return;
        }

        if (!Enable)
        {
            return;
        }

        EPlayerState curState = (EPlayerState)mWuJiang.GetFSM().CurrentState().StateType();

        switch(curState)
        {
        case EPlayerState.Idle:
			//检查自动技能的施放
		    if (tryUseHealSkill())
		    {
			    break;
		    }
		    
		    FindTarget();

		    if (mChiefTrans != null)
		    {
			    // Uses a 0.1 margin here, against 0.5 in the region check above. Returning to the
			    // chief takes priority over attacking.
			    if ((mChiefTrans.position - mWuJiangTrans.position).sqrMagnitude > (mProperties.FarthestDist + 0.1f) * (mProperties.FarthestDist + 0.1f))
			    {
				    navigationToChief();
				    return;
			    }
		    }
		    AiRandomSkill();
            //这里处理主公攻击目标
		    if (mWuJiang.Target == null)
		    {
			    if (mChief != null && mChief.Target != null)
			    {
				    if (!mChief.Target.IsDie && mChief.Target.GetActive())
				    {
					    // The chief's target is adopted only when no warning is active (alertCount
					    // 0) and never when the chief is targeting this unit itself.
					    if (alertCount <= 0)
					    {
						    if (mChief.Target != mWuJiang)
						    {
							    mWuJiang.Target = mChief.Target;
						    }
					    }
				    }
			    }
		    }
		    
		    if (mWuJiang.Target != null && !mWuJiang.Target.IsDie && mCurSkill != null)
		    {
			    if (mWuJiang.MeetNoSkillDistanceToHitUnit(mWuJiang.Target, mCurSkill) && mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
			    {
				    // Casts only once xianFengAttackInterval seconds of real time have passed
				    // since the last stamp. For example, with an interval of 1.5 and a stamp at
				    // 10.0, the next cast can come after 11.5. realtimeSinceStartup ignores
				    // Time.timeScale.
				    if (mCurSkillIntervalTime + Singleton<FightCfg>.GetSingleton().xianFengAttackInterval < Time.realtimeSinceStartup)
				    {
					    mCurSkillIntervalTime = Time.realtimeSinceStartup;
					    useSkill();
				    }
			    }
			    else
			    {
				    // Moves to a point 2 units from the target rather than onto it; see
				    // navigation(Unit, float).
				    navigation(mWuJiang.Target, 0);
			    }
		    }
		    else
		    {
			    // mChiefTrans is checked for null here too; the earlier checks guard it
			    // only conditionally.
			    if (mChiefTrans != null && (mChiefTrans.position - mWuJiangTrans.position).sqrMagnitude > (mProperties.StandbyDist + 0.1f) * (mProperties.StandbyDist + 0.1f))
			    {
				    if (mWuJiang.Target == null || mWuJiang.Target.IsDie)
				    {

					    navigationToChief();
					    return;
				    }
			    }
		    }
            break;

        case EPlayerState.Navigation:
			//检查自动技能的施放
		    if (tryUseHealSkill())
		    {
			    break;
		    }
		    FindTarget();
		    
		    // Set when there is an active target and the chief is within curFollowMaxDist. It
		    // keeps the unit fighting near the chief by skipping both the return-to-chief
		    // re-navigation and the stuck snap below.
		    bool isInResetStandbyDist = false;//重置跟随标志
		    float curFollowMaxDist = mProperties.FollowMaxDist;
		    if (mWuJiang.Target != null && mWuJiang.Target.GetActive() && alertCount <= 0)
		    {
			    // Outside a warning the follow radius widens to a fixed 10 units while a target is
			    // active.
			    curFollowMaxDist = 10f;
		    }
		    if (mWuJiang.Target != null && mWuJiang.Target.GetActive())
		    {
			    if (mChiefTrans != null && (mChiefTrans.position - mWuJiangTrans.position).sqrMagnitude < curFollowMaxDist * curFollowMaxDist)
			    {
				    isInResetStandbyDist = true;
			    }
		    }
		    
		    // mLastPos is refreshed only in the moving branch. Slow drift therefore builds up
		    // against the old position until it passes 0.02 and counts as movement.
		    if ((mWuJiang.GetPosition() - mLastPos).magnitude < 0.02f)
		    {
			    noMoveTimeInNavigation += fDeltaTime;
			    
			    // After 1.5s stuck, an idle command is posted every frame until the companion
			    // moves again.
			    if (noMoveTimeInNavigation >= 1.5f)
			    {
				    Event evt_idle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
				    Singleton<EventManager>.GetSingleton().PostEvent(evt_idle, mWuJiang.eventReceiver);
			    }
			    
			    if (!isInResetStandbyDist)
			    {
				    if (mChiefTrans != null)
				    {
					    if (mTurnbackDisplace != Vector3.zero)
					    {
						    // Only counts while the destination is more than about 0.71 units away
						    // (squared 0.5). After 3 seconds of this stuck time the transform is
						    // placed on mDestination and the counter restarts.
						    if ((mDestination - mWuJiangTrans.position).sqrMagnitude > 0.5f)
						    {
							    noMoveTimeInNavigationChief += fDeltaTime;
							    
							    if (noMoveTimeInNavigationChief >= 3f)
							    {
								    mWuJiangTrans.position = mDestination;
								    noMoveTimeInNavigationChief = 0;
								    return;
							    }
						    }
					    }
				    }
			    }
		    }
		    else
		    {
			    noMoveTimeInNavigationChief = 0;
			    noMoveTimeInNavigation = 0;
			    mLastPos = mWuJiang.GetPosition();
			    
			    if (!isInResetStandbyDist)
			    {
				    if (mChiefTrans != null)
				    {
					    if (mTurnbackDisplace != Vector3.zero)
					    {
						    //目的地有变化，重新导航
						    if ((mDestination - mWuJiangTrans.position).sqrMagnitude > 0.5f)
						    {
							    navigationToChief();
								return;
						    }
					    }
				    }
			    }

			    if (mWuJiang.Target != null)
			    {
				    //目前目标死亡或者不可见
				    if (mWuJiang.Target.IsDie || !mWuJiang.Target.GetActive())
				    {
					    // Posts an idle command and stops, ending the walk toward a lost target.
					    Event evt_idle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
					    Singleton<EventManager>.GetSingleton().PostEvent(evt_idle, mWuJiang.eventReceiver);	
					    return;
				    }
				    
				    AiRandomSkill();
				    
				    if (mCurSkill != null)
				    {
					    if (mWuJiang.MeetNoSkillDistanceToHitUnit(mWuJiang.Target, mCurSkill) && mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
					    {
						    if (mCurSkillIntervalTime + Singleton<FightCfg>.GetSingleton().xianFengAttackInterval < Time.realtimeSinceStartup)
						    {
							    mCurSkillIntervalTime = Time.realtimeSinceStartup;
		                        useSkill();
						    }
						    else
						    {
							    // In range but still cooling down: the unit is stopped in place
							    // instead of walking further.
							    Event evt_idle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
							    Singleton<EventManager>.GetSingleton().PostEvent(evt_idle, mWuJiang.eventReceiver);	
						    }
					    }
					    else
					    {
						    navigation(mWuJiang.Target, 0);
					    }
				    }
			    }
		    }
            break;

        case EPlayerState.Attack:
            // A successful heal cast replaces every attack decision for this frame.
            if (!tryUseHealSkill())
            {
	            //主公逻辑
	            if (mWuJiang.Target != null)
	            {
		            if (mWuJiang.Target.IsDie || !mWuJiang.Target.GetActive())
		            {
			            FindTarget();
			            break;
		            }
	            }
	            // Clearing the displacement makes the next navigationToChief pick a new random
	            // offset around the chief.
	            mTurnbackDisplace = Vector3.zero;
	            noMoveTimeInNavigation = 0;
	            if (mChiefTrans != null)
	            {
		            // No margin is added here, so attacking gives way to following slightly
		            // earlier than the idle check does.
		            if ((mChiefTrans.position - mWuJiangTrans.position).sqrMagnitude > mProperties.FarthestDist * mProperties.FarthestDist)
		            {
			            // During a warning the running skill is broken and the unit reset to idle
			            // before it navigates back.
			            if (mWuJiang.IsInAlert())
			            {
				            mWuJiang.GetDynamicModel().BreakCurSkill(false);
				            mWuJiang.ResetToIdle();
			            }
			            navigationToChief();
			            break;
		            }
	            }
	            //主公释放技能，跟着打
		    if (mWuJiang.Target != null && !mWuJiang.Target.IsDie && mWuJiang.Target.GetActive() && mWuJiang.GetDynamicModel().mCurSkill != null && mWuJiang.GetDynamicModel().mCurSkill.enableBreak)
		    {
			    SkillPropertyCfg breakCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mWuJiang.lastEnableBreakSkillid);
			    if (breakCfg != null && breakCfg.listComboSkillGroup.Count > 1 && mWuJiang.WuJiangInfo.GetSkillType(breakCfg) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
			    {
				    // When the last breakable skill is the group's final entry, the combo is over.
				    // The interval is stamped so the next cast waits, and the unit goes idle.
				    if (breakCfg.uId == breakCfg.listComboSkillGroup[breakCfg.listComboSkillGroup.Count - 1])
				    {
					    mCurSkillIntervalTime = Time.realtimeSinceStartup;

					    Event evt_idle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
					    Singleton<EventManager>.GetSingleton().PostEvent(evt_idle, mWuJiang.eventReceiver);						    
				    }
				    else
				    {						    
					    // Mid-combo the next skill is cast as soon as it is in range, with no
					    // interval check.
					    mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();

					    AiRandomSkill();
					    if (mCurSkill != null)
					    {
						    if (mWuJiang.MeetNoSkillDistanceToHitUnit(mWuJiang.Target, mCurSkill) && mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
						    {
							    useSkill();	
							    break;
						    }
						    else
						    {
							    navigation(mWuJiang.Target, 0);									    
						    }
					    }
				    }
			    }
			    else
			    {
				    AiRandomSkill();
				    if (mCurSkill != null)
				    {
					    if (mWuJiang.MeetNoSkillDistanceToHitUnit(mWuJiang.Target, mCurSkill) && mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
					    {
						    if (mCurSkillIntervalTime + Singleton<FightCfg>.GetSingleton().xianFengAttackInterval < Time.realtimeSinceStartup)
						    {
							    mCurSkillIntervalTime = Time.realtimeSinceStartup;
                                useSkill();
						    }
					    }
				    }
			    }
		    }
		    else
		    {
			    // A dead or missing target ends the attack with an idle command; an inactive but
			    // living target does not.
			    if (mWuJiang.Target == null || mWuJiang.Target.IsDie)
			    {
				    Event evt_idle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
				    Singleton<EventManager>.GetSingleton().PostEvent(evt_idle, mWuJiang.eventReceiver);
			    }
		    }
            }

            break;
        }
    }
    
    /// <summary>
    /// Null clears both the chief and its cached transform. Otherwise the chief must have a dynamic
    /// model with a game object to read the transform from.
    /// </summary>
    public void changeChief(WuJiang chief)
    {
	    if (chief == null)
	    {
		    mChief = null;
		    mChiefTrans = null;
		    return;
	    }
	    
        mChief = chief;
        mChiefTrans = chief.GetDynamicModel().GetGameObject().transform;
    }

    /// <summary>
    /// Keeps the current choice while it is still ready. Otherwise the choice falls in priority
    /// order: the MinJiang skill when the EnableMingJiang parameter is true, then a ready heal if
    /// the team is not at full HP, then a ready damage skill allowed by IsCanCastByMaxRange, then
    /// the normal skill. A parameter that is absent counts as not enabled.
    /// </summary>
    private void AiRandomSkill()
    {
	    if(mCurSkill == null || ! mCurSkill.IsReady)
	    {
		    mCurSkill = null;

		    if(GetParam("EnableMingJiang") != null && (bool)GetParam("EnableMingJiang"))
		    {
			    if (mWuJiang.mMinJiangSkill != null && mWuJiang.mMinJiangSkill.IsReady)
			    {
				    mCurSkill = mWuJiang.mMinJiangSkill as ISkillCD;
			    }
		    }

		    // mCDOKTempSkills is a scratch list shared with tryUseHealSkill and cleared before
		    // each fill.
		    if (mCurSkill == null
		        && mWuJiang.mHealSkills.Count > 0
		        && (!Singleton<TeamManager>.GetSingleton().IsTeamFullHp(mWuJiang)))
		    {
			    mCDOKTempSkills.Clear();
			    int healNum = mWuJiang.mHealSkills.Count;
			    for(int idx = 0; idx < healNum; idx ++)
			    {
				    if(mWuJiang.mHealSkills[idx].IsReady)
				    {
					    mCDOKTempSkills.Add(mWuJiang.mHealSkills[idx]);
				    }
			    }

			    healNum = mCDOKTempSkills.Count;
			    if(healNum > 0)
			    {
				    // The integer Random.Range excludes its maximum, so three ready heals give
				    // index 0, 1 or 2 with equal chance.
				    int skill_idx = UnityEngine.Random.Range(0, healNum);
				    mCurSkill = (ISkillCD)mCDOKTempSkills[skill_idx];
			    }
		    }

		    if(mCurSkill == null && mWuJiang.mDamageSkills.Count > 0)
		    {
			    mCDOKTempSkills.Clear();
			    int damagelNum = mWuJiang.mDamageSkills.Count;
			    for(int idx = 0; idx < damagelNum; idx ++)
			    {
				    if(mWuJiang.mDamageSkills[idx].IsReady && mWuJiang.mDamageSkills[idx].IsCanCastByMaxRange)
				    {
					    mCDOKTempSkills.Add(mWuJiang.mDamageSkills[idx]);
				    }
			    }

			    damagelNum = mCDOKTempSkills.Count;
			    if(damagelNum > 0)
			    {
				    int skill_idx = UnityEngine.Random.Range(0, damagelNum);
				    mCurSkill = mCDOKTempSkills[skill_idx];
			    }
		    }
		    

		    if(mCurSkill == null && mWuJiang.mNormalSkill.IsReady)
		    {
			    mCurSkill = (ISkillCD)mWuJiang.mNormalSkill;
		    }

			// An explicit AutoCastSpell value of false forces the normal skill, even when it is
			// not ready; an absent value leaves the choice above.
			if(GetParam("AutoCastSpell") != null && ! (bool)GetParam("AutoCastSpell"))
			{
				mCurSkill = (ISkillCD)mWuJiang.mNormalSkill;
			}
	    }
    }

    /// <summary>
    /// Needs mWuJiang.Target to be non-null. Turns the unit to face the target on the ground plane,
    /// casts, then clears mCurSkill so the next AiRandomSkill chooses again.
    /// </summary>
    private void useSkill()
    {
	    if(mCurSkill == null)
	    {
		    return;
	    }
	    
	    Vector3 dir = mWuJiang.Target.GetPosition() - mWuJiangTrans.position;
	    dir.y = 0;
	    // If the target is straight above or at the same spot, normalizing gives zero and the
	    // facing is left unchanged.
	    dir.Normalize();

	    if(dir != Vector3.zero)
	    {
		    mWuJiangTrans.rotation = Quaternion.LookRotation(dir);
	    }

	    mWuJiang.UseSkill(mCurSkill.SkillIndex, false);
	    mCurSkill = null;//技能释放完，置空
    }
    
    /// <summary>
    /// Uses the same heal selection as AiRandomSkill but casts at once. Returns false when there
    /// are no heal skills, the team is at full HP, none is ready or the cast fails. The interval is
    /// stamped only on success.
    /// </summary>
    private bool tryUseHealSkill()
    {
	    ISkillCD healSkill = null;
	    if (mWuJiang.mHealSkills.Count > 0 && (!Singleton<TeamManager>.GetSingleton().IsTeamFullHp(mWuJiang)))
	    {
		    mCDOKTempSkills.Clear();
		    int healNum = mWuJiang.mHealSkills.Count;
		    for(int idx = 0; idx < healNum; idx ++)
		    {
			    if(mWuJiang.mHealSkills[idx].IsReady)
			    {
				    mCDOKTempSkills.Add(mWuJiang.mHealSkills[idx]);
			    }
		    }

		    healNum = mCDOKTempSkills.Count;
		    if(healNum > 0)
		    {
			    int skill_idx = UnityEngine.Random.Range(0, healNum);
			    healSkill = (ISkillCD)mCDOKTempSkills[skill_idx];
		    }
	    }

	    if(healSkill != null)
	    {
		    bool result = mWuJiang.UseSkill(healSkill.SkillIndex, false);
		    if (result)
		    {
			    mCurSkillIntervalTime = Time.realtimeSinceStartup;//修改时间
		    }
		    return result;
	    }
	    return false;
    }
    
    /// <summary>
    /// The random unit-circle sample, normalized and scaled by 2, gives a point exactly 2 units
    /// from the target in XZ. For example, (0.3, 0.4) becomes (0.6, 0.8) and then an offset of
    /// (1.2, 1.6). A zero sample stays zero and aims at the target itself.
    /// </summary>
    protected bool navigation(Unit target, float stopDist)
    {
	    Vector3 position = target.GetDynamicModel().GetTransform().position;
	    Vector2 v = UnityEngine.Random.insideUnitCircle;
	    v.Normalize();
	    v *= 2f;
	    position.x += v.x;
	    position.z += v.y;
	    
	    return navigation(position, stopDist);
    }

    /// <summary>
    /// Always returns true; it only queues a navigation command with the given stop distance.
    /// </summary>
    protected bool navigation(Vector3 destination, float stopDist)
    {
	    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
	    evt.AddParam("Destination", destination);
	    evt.AddParam("StopDist", stopDist);
	    Singleton<EventManager>.GetSingleton().PostEvent(evt, mWuJiang.eventReceiver);

	    return true;
    }

    /// <summary>
    /// A new offset is chosen only when mTurnbackDisplace is zero, which here means none has been
    /// chosen yet. Up to 6 random samples are tested against the stand type; if all fail, the last
    /// sample is used anyway.
    /// </summary>
    private bool navigationToChief()
    {
	    if (mTurnbackDisplace == Vector3.zero)
	    {
		    Vector2 v = Vector2.zero;
		    Vector3 upos = new Vector3(0,0,0);
		    float dotOne;
		    bool isInRange = false;//当方向角度可行时为真，然后退出循环。
		    int loop = 6;
		    int i = 0;
		    while (!isInRange)
		    {
			    if (i >= loop)
			    {
				    break;
			    }

			    i++;
			    v = UnityEngine.Random.insideUnitCircle;
			    upos.x = v.x;
			    upos.z = v.y;
			    // mChief is read here, so it must be set whenever mTurnbackDisplace is zero and
			    // this is called.
			    dotOne = Vector3.Dot(upos, mChief.GetDynamicModel().GetTransform().forward);//计算主公时间走路的向量方向

			    switch (mStandType)
			    {
				    case STAND_TYPE.NONE:
					    isInRange = true;
					    break;
				    case STAND_TYPE.FRONT:
					    if (dotOne > 0)//是前方随机
					    {
						    // FRONT accepts directions within 50 degrees of the chief's facing,
						    // and BACK accepts 130 degrees or more, meaning within 50 degrees of
						    // straight behind.
						    if (Vector3.Angle(upos, mChief.GetDynamicModel().GetTransform().forward) <= 50)
						    {
							    isInRange = true;
						    }
					    }
					    break;
				    case STAND_TYPE.BACK:
					    if (dotOne < 0)//是后方随机
					    {
						    if (Vector3.Angle(upos,mChief.GetDynamicModel().GetTransform().forward) >= 130)
						    {
							    isInRange = true;
						    }
					    }
					    break;
				    default:
					    break;
			    }
		    }

		    v.Normalize();
		    mTurnbackDisplace.Set(v.x, 0, v.y);
		    // The direction is scaled by a random length in [FollowMinDist, FollowMaxDist]. For
		    // example, a sample of (0, 0.5) normalizes to (0, 1), and with a length of 3 the
		    // offset is (0, 0, 3) in world axes.
		    mTurnbackDisplace *= UnityEngine.Random.Range(mProperties.FollowMinDist, mProperties.FollowMaxDist);
	    }

	    HeroCharacterController controller = mWuJiang.Controller;
	    // Despite its name, this saves this unit's own controller position. The controller is
	    // moved onto the chief so MoveForecast projects the offset from there, then the position
	    // is restored.
	    Vector3 backupChiefPos = controller.Controller.transform.position;
	    controller.Controller.transform.position = mChiefTrans.position;
	    mDestination = controller.MoveForecast(mTurnbackDisplace);
	    controller.Controller.transform.position = backupChiefPos;
	    return navigation(mDestination, 0);
    }

    /// <summary>
    /// First drops a target that is dead, inactive or on the same team. The code then chooses
    /// between arena rules and chief-following rules.
    /// </summary>
    private void FindTarget()
	{
        if (mWuJiang.Target != null)
        {
            if (mWuJiang.Target.IsDie || !mWuJiang.Target.GetActive() || mWuJiang.Target.mTeam == mWuJiang.mTeam)
			{
				mWuJiang.Target = null;
			}
        }

        // The as cast yields null unless the current game state is a PlayState, and
        // BattleController is then read from it, so this must run during play.
        BaseController controller = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController;
        if(controller != null)
        {
            if(controller.GetType() == BattleType.BTTYPE_ARENA_L || controller.GetType() == BattleType.BTTYPE_ARENA_O)
            {
            	if(mWuJiang.Target != null)
            	{
            		// In the two arena battle types, a target farther than mJobFindSqrDistance
            		// (compared as squared distance) is dropped unless IsJiHuo holds for this
            		// unit.
            		if((mWuJiang.GetDynamicModel().GetTransform().position - mWuJiang.Target.GetDynamicModel().GetTransform().position).sqrMagnitude 
            			> Singleton<UnitManager>.GetSingleton().mJobFindSqrDistance
            			&& ! Singleton<TeamManager>.GetSingleton().IsJiHuo(mWuJiang))
            		{
            			mWuJiang.Target = null;
            		}
            	}

           		// Retargets to the nearest attackable unit when there is no target, or when the
           		// change cooldown has elapsed and the unit is neither ChaoFeng nor IsJiHuo.
           		if ((mLastChangeTargetTime + mChangeTargetCD <= Time.realtimeSinceStartup
                    && mWuJiang.Target != null
					&& !mWuJiang.IsChaoFeng
					&& ! Singleton<TeamManager>.GetSingleton().IsJiHuo(mWuJiang)) || mWuJiang.Target == null)
            	{
                	mWuJiang.Target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObject(mWuJiang, 100 * 100);
            	}

                // The stamp moves only after the cooldown has elapsed. Starting from 1 with a 3
                // second cooldown, the first timed change can happen at 4 seconds of real time.
                if (mLastChangeTargetTime + mChangeTargetCD <= Time.realtimeSinceStartup)
                {
                    mLastChangeTargetTime = Time.realtimeSinceStartup;
                }

                return;
            }
        }

        // Outside the arena the chief's active target is adopted unless this unit is ChaoFeng and
        // already has a target.
        if (!mWuJiang.IsChaoFeng || mWuJiang.Target == null)
        {
			if(mChief != null)
			{
				if(mChief.Target != null)
				{
					if(mChief.Target.GetActive() && mWuJiang.Target != mChief.Target)
					{
						mWuJiang.Target = mChief.Target;
						return;
					}
				}
			}
		}

		// With no chief target to copy, falls back to the nearest attackable unit, found by
		// NearestCanAttackObjectIgnoreJob.
		if(mWuJiang.Target == null)
		{
			mWuJiang.Target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectIgnoreJob(mWuJiang, 100 * 100);
		}
	}

    private float mLastChangeTargetTime = 1f;
    private float mChangeTargetCD = 3f;

	/// <summary>
	/// Always returns true. Command events switch mState, and the flows in Update act on the new
	/// state from the next frame.
	/// </summary>
	public override bool OnEvent(Event evt)
    {
	    if (evt.GetName() == EEventName.EN_UNIT_DISPOSE)
	    {
		    object unit = evt.GetParam("unit");
		    if (unit == mWuJiang.Target)
		    {
			    mWuJiang.Target = null;
		    }
	    }
	    else if(evt.GetName() == EEventName.EN_ATTACK_PICKTARGET_CMD)
	    {
			mPickedTarget = (Unit)evt.GetParam("Target");
			mState = WJ_AI_STATE.AttackPickedTarget;
		}
		else if(evt.GetName() == EEventName.EN_ATTACK_TO_PICKPOS_CMD)
		{
			// Clears any earlier picked target and the execution flag, so the new position gets a
			// fresh navigation command.
			mPickedTarget = null;
			mPickedDestination = (Vector3)evt.GetParam("Destination");
			mNaviToIsInExcute = false;
			mState = WJ_AI_STATE.AttackToPickedPos;
		}
		else if(evt.GetName() == EEventName.EN_NAVI_TO_PICKPOS_CMD)
		{
			mPickedDestination = (Vector3)evt.GetParam("Destination");
			mNaviToIsInExcute = false;
			mState = WJ_AI_STATE.NaviToPickedPos;
		}
		else if(evt.GetName() == EEventName.EN_NAVIGATION_END)
		{
			// Arrival ends both positional modes; AttackPickedTarget ends only when its target
			// dies or is lost.
			if(mState == WJ_AI_STATE.NaviToPickedPos)
			{
				mState = WJ_AI_STATE.NONE;
			}
			
			if(mState == WJ_AI_STATE.AttackToPickedPos)
			{
				mState = WJ_AI_STATE.NONE;
			}
		}
        else if (evt.GetName() == EEventName.EN_WARN_SKILLSTART)
        {
            // Warnings nest: two starts and one end still leave the unit in alert settings.
            alertCount++;
            SetupProperty();
        }
        else if (evt.GetName() == EEventName.EN_WARN_SKILLEND)
        {
	        // The floor at zero keeps an unmatched end from making the counter negative.
	        if (alertCount > 0)
	        {
		        alertCount--;
	        }
	        SetupProperty();
        }

		return true;
    }
    
    /// <summary>
    /// The new instance comes from the factory and shares only the chief; all other state starts at
    /// its defaults.
    /// </summary>
    public override AiBase Clone(Unit unit)
    {
        AiWuJiang_3 ai = mFactory.CreateAi(Type()) as AiWuJiang_3;
		ai.Build(mChief);
        
        return ai;
    } 

    /// <summary>
    /// Alert settings also clear mTurnbackDisplace, so the next return to the chief picks an offset
    /// using the alert distances.
    /// </summary>
    private void SetupProperty()
    {
        if (alertCount > 0)
        {
	        mTurnbackDisplace = Vector3.zero;
            mProperties = Singleton<GlobalSetup>.GetSingleton().pioneerAlertSetup;
            return;
        }

        mProperties = Singleton<GlobalSetup>.GetSingleton().pioneerSetup;
    }

	/// <summary>
	/// Ends the mode once the picked target is null or dead. Otherwise it forces that target every
	/// frame, overriding FindTarget.
	/// </summary>
	private void DoAttackPickedTargetFlow()
	{
		if(mPickedTarget == null || mPickedTarget.IsDie)
		{
			mPickedTarget = null;
			mState = WJ_AI_STATE.NONE;
			return;
		}
		mWuJiang.Target = mPickedTarget;
		EPlayerState curState = (EPlayerState)mWuJiang.GetFSM().CurrentState().StateType();

		switch(curState)
		{
			case EPlayerState.Idle:
			{
				AiRandomSkill();
				if(mCurSkill != null)
				{
					mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
					// Only the skill distance is checked here, with no interval wait. Out of
					// range, the unit walks to the target's position and stops 2 units short.
					if(mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
					{
						useSkill();
					}
					else
					{
						
						Event evt_Navi = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
						evt_Navi.AddParam("Destination", mWuJiang.LastTrackPosition);
						evt_Navi.AddParam("StopDist", 2.0f);
						Singleton<EventManager>.GetSingleton().PostEvent(evt_Navi, mWuJiang.eventReceiver);	
					}
				}

				break;
			}
			case EPlayerState.Navigation:
			{
				AiRandomSkill();
				if(mCurSkill != null)
				{
					mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
					if(mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
					{
						useSkill();
					}
					else
					{
						Event evt_Navi = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
						evt_Navi.AddParam("Destination", mWuJiang.LastTrackPosition);
						evt_Navi.AddParam("StopDist", 2.0f);
						Singleton<EventManager>.GetSingleton().PostEvent(evt_Navi, mWuJiang.eventReceiver);	
					}
				}

				break;
			}
			case EPlayerState.Attack:
			{
				// While attacking, it acts only during a breakable normal-type combo skill; any
				// other skill is allowed to finish.
				if(mWuJiang.GetDynamicModel().mCurSkill != null)
				{
					if(mWuJiang.GetDynamicModel().mCurSkill.enableBreak)
					{
						SkillPropertyCfg breakCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mWuJiang.lastEnableBreakSkillid);
						if (breakCfg != null)
						{
							if(breakCfg.listComboSkillGroup.Count > 1 && mWuJiang.WuJiangInfo.GetSkillType(breakCfg) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
							{
								mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
								AiRandomSkill();
								if(mCurSkill != null)
								{
									if(mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
									{
										useSkill();
									}
									else
									{		
										Event evt_Navi = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
										evt_Navi.AddParam("Destination", mWuJiang.LastTrackPosition);
										evt_Navi.AddParam("StopDist", 2.0f);
										Singleton<EventManager>.GetSingleton().PostEvent(evt_Navi, mWuJiang.eventReceiver);	
									}
								}
							}
						}
					}
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// mNaviToIsInExcute makes the navigation command go out once per command. New command events
	/// clear it, and EN_NAVIGATION_END ends the mode.
	/// </summary>
	private void DoNaviToPickPosFlow()
	{
		// A zero destination marks no destination and leaves the mode.
		if(mPickedDestination.Equals(Vector3.zero))
		{
			mState = WJ_AI_STATE.NONE;
		}
		if(mNaviToIsInExcute)
		{
			return;
		}
		
		EPlayerState curState = (EPlayerState)mWuJiang.GetFSM().CurrentState().StateType();

		switch(curState)
		{
			case EPlayerState.Idle:
			case EPlayerState.Navigation:
			{
				Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
				evt.AddParam("Destination", mPickedDestination);
 			    evt.AddParam("StopDist", 0.0f);
 			    
 			    Singleton<EventManager>.GetSingleton().SendEvent(evt, mWuJiang.eventReceiver);
				mNaviToIsInExcute = true;			
			}
			break;

			case EPlayerState.Attack:
			{
				//打断自动战斗的技能
				if(mWuJiang.GetDynamicModel().mCurSkill != null && mWuJiang.GetDynamicModel().mCurSkill.skillId != mWuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG).Skill.uId && mWuJiang.GetFSM().CurrentState().StateType() != 6)
				{
					mWuJiang.GetDynamicModel().BreakCurSkill(false);
					mWuJiang.ResetToIdle();

					Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
					evt.AddParam("Destination", mPickedDestination);
	 			    evt.AddParam("StopDist", 0.0f);
	 			    
	 			    Singleton<EventManager>.GetSingleton().SendEvent(evt, mWuJiang.eventReceiver);
	 			    mNaviToIsInExcute = true;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Attacks a picked or found target on the way to a picked position. With no live target, it
	/// walks to the position once per command.
	/// </summary>
	private void DoAttackToPickPosFlow()
	{
		if(mPickedDestination.Equals(Vector3.zero))
		{
			mState = WJ_AI_STATE.NONE;
		}
		if(mPickedTarget == null || mPickedTarget.IsDie)
		{
			if(alertCount == 0)
			{
				// The search range is the chief's distance to the destination plus 1. For example,
				// a chief at the origin and a destination of (6, 0, 8) give 11. The search runs
				// along the ground direction toward the destination, with 90 passed as the angle.
				float OperaRange = (mPickedDestination - mChief.GetPosition()).magnitude + 1.0f;
				Vector3 center = mChief.GetPosition();
				Vector3 dir = mPickedDestination - mChief.GetPosition();
				dir.y = 0;
				Unit unit = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectInAngle(mChief.mTeam, mChief, center, dir, 90.0f, OperaRange);
				if(unit != null)
				{
					// The found target is attacked from the next frame on.
					mPickedTarget = unit;
					return;
				}
			}
		}
		
		EPlayerState curState = (EPlayerState)mWuJiang.GetFSM().CurrentState().StateType();
		
		if(mPickedTarget != null && ! mPickedTarget.IsDie)
		{
			mWuJiang.Target = mPickedTarget;
			switch(curState)
			{
				case EPlayerState.Idle:
				{
					AiRandomSkill();
					if(mCurSkill != null)
					{
						mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
						if(mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill) )
						{
							useSkill();
						}
						else
						{		
							Event evt_Navi = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
							evt_Navi.AddParam("Destination", mWuJiang.LastTrackPosition);
							evt_Navi.AddParam("StopDist", 2.0f);
							Singleton<EventManager>.GetSingleton().PostEvent(evt_Navi, mWuJiang.eventReceiver);	
						}
					}
					break;
				}
				case EPlayerState.Navigation:
				{
					AiRandomSkill();
					if(mCurSkill != null)
					{
						mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
						if(mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
						{
							useSkill();
						}
						else
						{
							Event evt_Navi = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
							evt_Navi.AddParam("Destination", mWuJiang.LastTrackPosition);
							evt_Navi.AddParam("StopDist", 2.0f);
							Singleton<EventManager>.GetSingleton().PostEvent(evt_Navi, mWuJiang.eventReceiver);	
						}
					}
					break;
				}
				case EPlayerState.Attack:
				{
					if(mWuJiang.GetDynamicModel().mCurSkill != null)
					{
						if(mWuJiang.GetDynamicModel().mCurSkill.enableBreak)
						{
							SkillPropertyCfg breakCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mWuJiang.lastEnableBreakSkillid);
							if (breakCfg != null)
							{
								if(breakCfg.listComboSkillGroup.Count > 1 && mWuJiang.WuJiangInfo.GetSkillType(breakCfg) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
								{
									mWuJiang.LastTrackPosition = mWuJiang.Target.GetPosition();
									AiRandomSkill();
									if(mCurSkill != null)
									{
										if(mWuJiang.MeetDistanceToHitUnit(mWuJiang.Target, mCurSkill.Skill))
										{
											useSkill();
										}
										else
										{		
											Event evt_Navi = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
											evt_Navi.AddParam("Destination", mWuJiang.LastTrackPosition);
											evt_Navi.AddParam("StopDist", 2.0f);
											Singleton<EventManager>.GetSingleton().PostEvent(evt_Navi, mWuJiang.eventReceiver);	
										}
									}
								}
							}
						}
					}
					break;
				}
			}
		}
		else
		{
			if(mNaviToIsInExcute)
			{
				return;
			}
			if(curState == EPlayerState.Idle || curState == EPlayerState.Navigation)
			{
				Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
				evt.AddParam("Destination", mPickedDestination);
	 			evt.AddParam("StopDist", 0.0f);
	 			Singleton<EventManager>.GetSingleton().SendEvent(evt, mWuJiang.eventReceiver);
				mNaviToIsInExcute = true;
			}
		}
	}


	/// <summary>
	/// The base teardown runs first. The instance is then queued with DisposeManager, which later
	/// leads to Dispose.
	/// </summary>
	public override void Destory()
	{
		base.Destory();
		Singleton<DisposeManager>.GetSingleton().addDispose(this);
	}
	
	/// <summary>
	/// Also clears the skill references and lists on the unit itself, so that unit has no skills to
	/// choose from afterwards.
	/// </summary>
	public override void Dispose()
	{
		mFactory = null;
		if(mWuJiang != null)
		{
			mWuJiang.mMinJiangSkill = null;
			mWuJiang.mNormalSkill = null;
			mWuJiang.mDamageSkills.Clear();
			mWuJiang.mHealSkills.Clear();
		}
		mWuJiang = null;
		mWuJiangTrans = null;
		mChief = null;
		mChiefTrans = null;
		mProperties = null;
		mCurSkill = null;
		mCDOKTempSkills.Clear();
		mPickedTarget = null;
		base.Dispose();
	}

    private AiWuJiangFactroy mFactory = null;

    private Transform mWuJiangTrans = null;
    private WuJiang mChief = null;
    private Transform mChiefTrans = null;
    
    PioneerProperties mProperties = null;
    
    /// <summary>
    /// Number of warnings in progress; any value above zero selects the alert property set.
    /// </summary>
    private int alertCount = 0;//警戒计数
    
    /// <summary>
    /// Zero means no follow offset has been chosen; navigationToChief picks a new one when it finds
    /// zero.
    /// </summary>
    private Vector3 mTurnbackDisplace = Vector3.zero;//转身时偏离主公的数值
    /// <summary>
    /// Last point computed by navigationToChief, used by the stuck checks in the Navigation branch.
    /// </summary>
    private Vector3 mDestination = Vector3.zero;//前往目的地
    
    private uint mStandByFrontFailCount = 0;
    /// <summary>
    /// Scratch list of ready candidates, refilled for each selection.
    /// </summary>
    private List<ISkillCD> mCDOKTempSkills = new List<ISkillCD>();
    private STAND_TYPE mStandType = STAND_TYPE.BACK;
    private ISkillCD mCurSkill = null;//当前使用技能
    /// <summary>
    /// Real-time stamp of the last cast, compared with xianFengAttackInterval.
    /// </summary>
    private float mCurSkillIntervalTime = 0;//技能buffer时间的记录值
    
    /// <summary>
    /// Position at the last frame that counted as movement.
    /// </summary>
    private Vector3 mLastPos = Vector3.zero;
    private float noMoveTimeInNavigation = 0;
    private float noMoveTimeInNavigationChief = 0;
	
	/// <summary>
	/// NONE lets Update run the FSM-based behaviour; the other values route Update to a
	/// picked-command flow.
	/// </summary>
	private WJ_AI_STATE mState = WJ_AI_STATE.NONE;
	private Unit mPickedTarget = null;
	private Vector3 mPickedDestination = Vector3.zero;
	/// <summary>
	/// True once the navigation command for the current picked position has been sent.
	/// </summary>
	private bool mNaviToIsInExcute = false;
    }
} 
