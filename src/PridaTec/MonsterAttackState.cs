/*
 * Runs a monster through one skill use as a state of its state machine. Enter picks the skill
 * config and plays it. If a break window opened less than a second ago, it moves one step along
 * the skill's combo group. In real-time PVP, a local entry on the main AI client announces the
 * skill to the server, and a remote entry takes the config from the incoming event. Execute
 * advances a state timer that posts warning start and end events, writes break progress onto the
 * monster, returns to idle when the target dies or the model has no current skill, and sometimes
 * shows a taunt line. OnEvent maps commands to state changes, and Exit closes any open warning
 * before the "attack_exit" script decides whether the end-of-skill buff is added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
namespace PridaTec
{
    /// <summary>
    /// Instance fields are reset at the start of Enter, except the taunt cooldown fields, which
    /// carry over from one attack to the next.
    /// </summary>
    public class MonsterAttackState : State<Monster>
    {

        /// <summary>
        /// The same EPS_ATTACK value is what OnEvent passes to ChangeState when a new attack
        /// command restarts this state.
        /// </summary>
        public override int StateType()
        {
            return (int)EPlayerState.EPS_ATTACK;
        }
        
        /// <summary>
        /// With local true the skill comes from monster.mCurSkill. With local false in real-time
        /// PVP it comes from the event's "SkillPropertyCfg" parameter, so evt must carry one. The
        /// non-PVP branch ignores local.
        /// </summary>
        public override void Enter(Monster monster, Event evt, bool local = true)
        {
            // These are cleared first so a warning or progress bar left by the previous skill does
            // not leak into this one.
            bInWarning = false;
            fStateTime = 0f;

            mfSkillLifeTime = 0f;
            mfxSkill = null;
            bShowBreakAbleProgress = false;

            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                if (local)
                {
                    mProcessSkillCfg = monster.mCurSkill.Skill;
                    // The combo step applies only when the skill has a combo group and the last
                    // EN_Skill_ENABLEBREAK arrived less than 1 second ago on the real-time clock.
                    // The code finds that break's skill id in the group and takes the next entry,
                    // wrapping to the first. Example: for group [A, B, C], a break on A gives B
                    // and a break on C gives A. If the id is not in the group, the base skill is
                    // kept.
                    if (mProcessSkillCfg.listComboSkillGroup.Count != 0 && monster.lastSkillEnableBreakTime + 1f > Time.realtimeSinceStartup)
                    {
                        for (int i = 0; i < mProcessSkillCfg.listComboSkillGroup.Count; ++i)
                        {
                            if (mProcessSkillCfg.listComboSkillGroup[i] == monster.lastEnableBreakSkillid)
                            {
                                if (i + 1 >= mProcessSkillCfg.listComboSkillGroup.Count)
                                {
                                    mProcessSkillCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mProcessSkillCfg.listComboSkillGroup[0]);
                                }
                                else
                                {
                                    mProcessSkillCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mProcessSkillCfg.listComboSkillGroup[i+1]);
                                }
                                break;
                            }
                        }
                    }
                }
                else
                {
                    mProcessSkillCfg = evt.GetParam("SkillPropertyCfg") as SkillPropertyCfg;
                }
                // This static counter is shared with PlayerAttackState, so monsters and players
                // draw skill guids from one sequence. It is incremented on remote entries too,
                // even though no message is sent for them.
                var nGuid = ++PlayerAttackState.skillGuid;
                // Only local entries on the main AI client send the message, so replaying a remote
                // event does not echo it back to the server.
                if (local && Singleton<AiManager>.GetSingleton().isMainAI())
                {
                    CCMsgSyncEvent ccMsg = new CCMsgSyncEvent();
                    ccMsg.sync_wj = Skill.FillMessageData(monster);
                    // When Enter is called without an event, the message reports EN_ATTACK_CMD.
                    ccMsg.event_type = evt != null ? (int)evt.GetName() : (int)EEventName.EN_ATTACK_CMD;
                    ccMsg.skill_info = new CCMsgSkillInfo();
                    ccMsg.skill_info.skill_id = (int)mProcessSkillCfg.uId;
                    ccMsg.skill_info.skill_guid = nGuid;
                    // The epoch is shifted into the local time zone before being subtracted from
                    // local now, giving a millisecond count since 1970 that is truncated to long.
                    System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                    ccMsg.skill_info.server_time = (long)((System.DateTime.Now - dtStart).TotalSeconds * 1000);
                    NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgSyncEvent, ccMsg, ENetSession.ENS_C2S);
                }
                // The guid matches the one in the sync message, and the last argument is true only
                // for remote entries.
                monster.PlaySkill(mProcessSkillCfg.strSkillResName, 1, SkillPhaseType.perform, mProcessSkillCfg.uId, nGuid, !local);
                
                if (local && monster.RealPVPsyncComponent != null)
                    monster.RealPVPsyncComponent.SyncImmdiately();
                
                // At entry fStateTime is 0, so the warning starts at once only if
                // fWarningStartTime <= 0 < fWarningEndTime. Example: with a window of 0 to 1.5 the
                // warning starts here, but with a window of 0.5 to 1.5 Execute starts it later.
                fWarningStartTime = mProcessSkillCfg.fWarningStartTime;
                fWarningEndTime = mProcessSkillCfg.fWarningEndTime;
                if (fWarningEndTime > fStateTime && (fStateTime >= fWarningStartTime))
                {
                    bInWarning = true;
                    Event e_start = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WARN_SKILLSTART);
                    Singleton<EventManager>.GetSingleton().PostEvent(e_start);
                }
                // The perform phase lifetime and the model's FxSkill are cached here. Execute
                // reads the FxSkill's mCurTime each frame to compute break progress.
                bShowBreakAbleProgress = mProcessSkillCfg.bShowBreakAbleProgress;
                if (bShowBreakAbleProgress)
                {

                    if (monster.GetDynamicModel().mCurSkill != null)
                    {
                        mfxSkill = monster.GetDynamicModel().mCurSkill;
                        FxSkillPhase phse = mfxSkill.GetSkillPhase(SkillPhaseType.perform);
                        SkillPropertyCfg bskillproCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mfxSkill.skillId);
                        mfSkillLifeTime = phse.lifeTime;
                    }

                }
                if (local)
                {
                    // When the script returns true, the rest of Enter is skipped but the state is
                    // still set to EnterOver.
                    if (Singleton<AiManager>.GetSingleton().CallScript(monster, "attack_enter"))
                    {
                        mCurEPState = EPState.EnterOver;
                        return;
                    }
                }
            }
            else
            {
                // Outside real-time PVP the monster turns through its AI, sends no network
                // message, plays with guid 0, and always runs the "attack_enter" script.
                monster.AiRotate();
                mProcessSkillCfg = monster.mCurSkill.Skill;

                // This is the same combo step as in the PVP branch. A break less than 1 second old
                // on group entry i selects entry i+1, wrapping to entry 0.
                if (mProcessSkillCfg.listComboSkillGroup.Count != 0 && monster.lastSkillEnableBreakTime + 1f > Time.realtimeSinceStartup)
                {
                    for (int i = 0; i < mProcessSkillCfg.listComboSkillGroup.Count; ++i)
                    {
                        if (mProcessSkillCfg.listComboSkillGroup[i] == monster.lastEnableBreakSkillid)
                        {
                            if (i + 1 >= mProcessSkillCfg.listComboSkillGroup.Count)
                            {
                                mProcessSkillCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mProcessSkillCfg.listComboSkillGroup[0]);
                            }
                            else
                            {
                                mProcessSkillCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mProcessSkillCfg.listComboSkillGroup[i + 1]);
                            }
                            break;
                        }
                    }
                }

                monster.PlaySkill(mProcessSkillCfg.strSkillResName, 1, SkillPhaseType.perform, mProcessSkillCfg.uId, 0, false);
                fWarningStartTime = mProcessSkillCfg.fWarningStartTime;
                fWarningEndTime = mProcessSkillCfg.fWarningEndTime;
                // The warning window is checked at time 0 here too. A window that starts later is
                // opened by Execute.
                if (fWarningEndTime > fStateTime && (fStateTime >= fWarningStartTime))
                {
                    bInWarning = true;
                    Event e_start = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WARN_SKILLSTART);
                    Singleton<EventManager>.GetSingleton().PostEvent(e_start);
                }
                bShowBreakAbleProgress = mProcessSkillCfg.bShowBreakAbleProgress;
                if (bShowBreakAbleProgress)
                {

                    if (monster.GetDynamicModel().mCurSkill != null)
                    {
                        mfxSkill = monster.GetDynamicModel().mCurSkill;
                        FxSkillPhase phse = mfxSkill.GetSkillPhase(SkillPhaseType.perform);
                        SkillPropertyCfg bskillproCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mfxSkill.skillId);
                        mfSkillLifeTime = phse.lifeTime;
                    }

                }

                // When the script returns true, mCurEPState is still set to EnterOver before
                // returning.
                if (Singleton<AiManager>.GetSingleton().CallScript(monster, "attack_enter"))
                {
                    mCurEPState = EPState.EnterOver;
                    return;
                }
            }
            // EnterOver ends the window in which OnEvent swallows every event.
            mCurEPState = EPState.EnterOver;
        }
        
        public override void FixedExecute(Monster monster, float fixedDeltaTime)
        {
            return;
        }
        
        /// <summary>
        /// fStateTime advances only here. Each window opens and closes at most once, because once
        /// fStateTime passes fWarningEndTime the start test can never pass again. Example: with a
        /// window of 0.5 to 1.2, a frame at 0.6 posts EN_WARN_SKILLSTART and a frame at 1.2 or
        /// later posts EN_WARN_SKILLEND.
        /// </summary>
        public override void Execute(Monster monster, float fDeltaTime)
        {

            fStateTime += fDeltaTime;
            if (bInWarning)
            {
                if (fWarningEndTime <= fStateTime)
                {
                    Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WARN_SKILLEND);
                    Singleton<EventManager>.GetSingleton().PostEvent(e);
                    bInWarning = false;
                }
            }
            else
            {
                if (fWarningEndTime > fStateTime && (fStateTime >= fWarningStartTime))
                {
                    bInWarning = true;
                    Event e_start = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WARN_SKILLSTART);
                    Singleton<EventManager>.GetSingleton().PostEvent(e_start);
                }
            }
            // ChangeState does not end this call, so break progress and taunt handling still run
            // on the frame that leaves for idle.
            if (monster.Target != null && monster.Target.IsDie)
            {
                monster.ChangeState((int)EPlayerState.EPS_IDLE, null, true);
            }
            else if (monster.GetDynamicModel().mCurSkill == null)
            {
                monster.ChangeState((int)EPlayerState.EPS_IDLE, null, true);
            }
            // BreakProgerssTime needs at least two entries, [begin, end]. The progress is (t -
            // begin) / (end - begin), and -1 is used outside that range. Example: with begin 0.4,
            // end 1.4 and mCurTime 0.9, progress is 0.5, while a time of 1.5 gives -1.
            if (bShowBreakAbleProgress)
            {
                if (mfxSkill != null)
                {
                    SkillPropertyCfg aSkillp = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mfxSkill.skillId);
                    float fdeltaTime = mfxSkill.mCurTime;
                    if (aSkillp.BreakProgerssTime.Count > 1)
                    {
                        if (fdeltaTime < aSkillp.BreakProgerssTime[0])
                        {
                            monster.mfProgressForBreak = -1f;
                        }
                        else if (fdeltaTime > aSkillp.BreakProgerssTime[1])
                        {
                            monster.mfProgressForBreak = -1f;
                        }
                        else
                        {
                            monster.mfProgressForBreak = (fdeltaTime - aSkillp.BreakProgerssTime[0]) / (aSkillp.BreakProgerssTime[1] - aSkillp.BreakProgerssTime[0]);
                            // Any result outside 0..1 becomes -1 rather than being clamped to the
                            // edge.
                            if (monster.mfProgressForBreak < 0f)
                            {
                                monster.mfProgressForBreak = -1f;
                            }
                            else if (monster.mfProgressForBreak > 1f)
                            {
                                monster.mfProgressForBreak = -1f;
                            }
                        }
                    }
                    else
                    {
                        monster.mfProgressForBreak = -1f;
                    }
                }

            }

            // Random.Range(0, 99) on integers yields 0..98, and only values above 40 succeed,
            // which is 58 of the 99. A failure blocks further rolls until a third of
            // mTalkIntervalTime has passed on the real-time clock.
            if (monster.mIsTalkOverIntervalTime)
            {
                List<string> strList = monster.Attribute.mMonsterProperty.mAttackHanHuaStrs;
                int iCount = strList.Count;
                if (iCount > 0)
                {
                    int iPerData = 100 - 60;
                    if (!mHanHuaFailed)
                    {
                        int iRan = UnityEngine.Random.Range(0, 99);
                        if (iRan > iPerData)
                        {
                            int iIndex = UnityEngine.Random.Range(0, iCount);
                            monster.CreateTalkUI(strList[iIndex], 1.0f);
                        }
                        else
                        {
                            mHanHuaFailed = true;
                            mHanHuaFailedTime = Time.realtimeSinceStartup;
                        }
                    }

                    if (mHanHuaFailed)
                    {
                        if (Time.realtimeSinceStartup - mHanHuaFailedTime > monster.mTalkIntervalTime / 3.0f)
                        {
                            mHanHuaFailed = false;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Closing an open warning here keeps every EN_WARN_SKILLSTART paired with an
        /// EN_WARN_SKILLEND even when the state is left early. If "attack_exit" returns true, no
        /// end-of-skill buff is added and mCurEPState is not reset to EnterBegin.
        /// </summary>
        public override void Exit(Monster monster)
        {
            if (bInWarning)
            {
                Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WARN_SKILLEND);
                Singleton<EventManager>.GetSingleton().PostEvent(e);
                bInWarning = false;
            }

            monster.mfProgressForBreak = -1f;
            if (Singleton<AiManager>.GetSingleton().CallScript(monster, "attack_exit"))
            {
                return;
            }
            else
            {
                monster.AddSkillEndBUFF(mProcessSkillCfg);
            }
            mCurEPState = EPState.EnterBegin;
        }
        
        /// <summary>
        /// A true return means the event was consumed. Until Enter finishes, every event is
        /// swallowed. Navigation commands switch state only when move speed is above 0, and
        /// otherwise fall through to false.
        /// </summary>
        public override bool OnEvent(Monster monster, Event evt)
        {
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
            if (evt.GetName() == EEventName.EN_ATTACK_CMD)
            {
                // A new attack command re-enters this state, so the running skill is replaced and
                // Enter runs again.
                monster.ChangeState((int)EPlayerState.EPS_ATTACK, evt, true);

                return true;
            }
            else if (evt.GetName() == EEventName.EN_ABNORMAL_CMD)
            {
                monster.ChangeState((int)EPlayerState.EPS_ABNORMAL, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_Skill_ENABLEBREAK)
            {
                // This id and time feed Enter's combo step, which uses them only within 1 second.
                monster.lastEnableBreakSkillid = (uint)evt.GetParam("SkillId");
                monster.lastSkillEnableBreakTime = Time.realtimeSinceStartup;
                if (GameManager.GetSingleton().IsServerRealPVP && Singleton<AiManager>.GetSingleton().isMainAI())
                {
                    CCMsgSyncEvent ccMsg = new CCMsgSyncEvent();
                    ccMsg.sync_wj = Skill.FillMessageData(monster);
                    ccMsg.event_type = (int)evt.GetName();
                    NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgSyncEvent, ccMsg, ENetSession.ENS_C2S);
                }
                return true;
            }
            else if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                // Only the end of the skill this state started counts. The end of any other skill
                // is consumed with no change. A monster whose AI is EAI_4 is marked as
                // self-exploding and goes to dead instead of idle.
                if ((string)(evt.GetParam("SkillName"))==mProcessSkillCfg.strSkillResName)
                {
                    if(monster.GetAI().Type()==EAiType.EAI_4)
                    {
                        monster.mSelfExplode=true;
                        monster.ChangeState((int)EPlayerState.EPS_DEAD, evt, true);
                    }
                    else
                    {
                        monster.ChangeState((int)EPlayerState.EPS_IDLE, evt, true);
                    }

                    // This timestamp uses scaled Time.time, unlike the real-time stamps used
                    // elsewhere in this state.
                    monster.mCanBehitBeginTime=Time.time;
                }
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BEHIT)
            {
                monster.ChangeState((int)EPlayerState.EPS_BEHIT, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                monster.ChangeState((int)EPlayerState.EPS_DEAD, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_NAVIGATION_CMD && monster.GetMoveSpeed() > 0)
            {
                monster.ChangeState((int)EPlayerState.EPS_NAVIGATION, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_NAVIGATION_TO_POS_CMD && monster.GetMoveSpeed() > 0)
            {
                monster.ChangeState((int)EPlayerState.EPS_NAVIGATIONTOPOS, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                monster.ChangeState((int)EPlayerState.EPS_BINGDONG, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_FEAE_CMD)
            {
                monster.ChangeState((int)EPlayerState.EPS_FEAE, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_IDLE_CMD)
            {
                // Idle is entered only when no skill is playing or the current skill allows
                // breaking. The event is consumed in both cases.
                if (monster.GetDynamicModel().mCurSkill == null || monster.GetDynamicModel().mCurSkill.enableBreak)
                {
                    monster.ChangeState((int)EPlayerState.EPS_IDLE, evt, true);
                }
                return true;
            }
            return false;
        }

        bool bInWarning=false;
        float fWarningStartTime;
        float fWarningEndTime;
        /// <summary>
        /// This is the time since Enter, built only from Execute's deltas and compared with the
        /// config's warning window.
        /// </summary>
        float fStateTime=0f;

	    private float mfSkillLifeTime = 0f;
	    private FxSkill mfxSkill = null;
	    private bool bShowBreakAbleProgress = false;

	    /// <summary>
	    /// Not reset in Enter, so a taunt cooldown started in one attack still holds in the next.
	    /// </summary>
	    private bool mHanHuaFailed;
	    private float mHanHuaFailedTime;
    }
}
