/*
 * Drives the computer-controlled side of a PVP battle. Begin enables the unit AIs and registers
 * events; OnEvent turns enemy skill casts and deaths into entries in mListSkillTrigger and
 * mListMJWuJiang. Update then runs each frame while started and not paused: it regenerates the
 * robot player's energy, manages switching between active and backup units through server
 * requests, picks a target for the main command unit outside arena battles, and decides when to
 * set a unit's "EnableMingJiang" AI parameter. In matchWuJiang, slots 0–2 are the active units and
 * slots 3–4 the backups; myWuJiang holds the units the robot fights against. Update does nothing
 * before Begin sets mIsStart or after End clears it, and End also nulls mController.
 */
using System;
using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Built once per battle with the controller and its blink points. All decisions go through the
    /// controller's unit arrays and the robot MatchPlayer looked up in the constructor.
    /// </summary>
    public class PVPBattleAI : IComponent
    {
        private const float SelectTimeLong = 5f;
        /// <summary>
        /// Each flag switches off one automatic behaviour. StopAIMingJiang makes UpdateMJControl
        /// return at once, and StopAIJiHuo does the same for UpdateSelectTarget. StopAIChange halts
        /// automatic switching in UpdateChangeWJ but still lets a pending request be resent.
        /// RestoreAllAI clears all three.
        /// </summary>
        public bool StopAIMingJiang;
        public bool StopAIJiHuo;
        public bool StopAIChange;
        /// <summary>
        /// Holds at most one BlinkInfo per enemy unit, keyed by GuidFromServer. An entry is
        /// replaced when that unit enters its MINJIANG skill again, recalculated on a matching
        /// follow-up skill, and dropped when the unit dies.
        /// </summary>
        private List<BlinkInfo> mListMJWuJiang = new List<BlinkInfo>();
        /// <summary>
        /// Timed reaction windows built from enemy casts and from EN_JIHUO_SELF_SUCCESS.
        /// UpdateMJControl advances mTime each frame, acts once mTime reaches mBeginTime, and
        /// removes a window after mEndTime or once it has flagged a unit.
        /// </summary>
        private List<TriggerInfo> mListSkillTrigger = new List<TriggerInfo>();
        /// <summary>
        /// Candidate points passed to BlinkInfo.Calculate, with their heights already snapped to
        /// the ground by the constructor.
        /// </summary>
        private List<Vector3> mListAllBlinkPoint;
        private List<Vector3> mListCanBlinkPoint = new List<Vector3>();
        private List<WuJiang> mListNeedBlinkWJ = new List<WuJiang>();
        /// <summary>
        /// Update runs only while mIsStart is true and mIsPause is false. PauseBattle sets
        /// mIsPause, Begin sets mIsStart and End clears it.
        /// </summary>
        private bool mIsPause;
        private bool mIsStart;
        public PVPBaseController mController;
        /// <summary>
        /// Slot in matchWuJiang of the unit whose Target is steered by target picking. It starts at
        /// 0, and RandomSwitchMain reassigns it when that unit dies.
        /// </summary>
        private int MainCommandIndex;
        /// <summary>
        /// A frame counter and an on-switch for UpdateAvoidAttack, which checks the main unit only
        /// every 20th frame while IsUpdateAvoid is set.
        /// </summary>
        private int UpdateAvoidFrameDelta;
        private bool IsUpdateAvoid;
        /// <summary>
        /// Grows by unscaled time in UpdateSelectTarget, which acts once it reaches 5. Begin seeds
        /// it, and DoJiHuo and ForceAIJiHUo lower it to delay the next pick.
        /// </summary>
        public float mJiHuoCDTime;
        /// <summary>
        /// Set from FightCfg in Begin and decremented by DoJiHuo. The last-time event raises it to
        /// int.MaxValue.
        /// </summary>
        private int mJiHuoNum;
        private WuJiang mCurJiHuoWJ;
        public bool IsOpenJiHuo = true;
        /// <summary>
        /// The MatchPlayer that owns slot 0's unit. Its energy pays for every MINJIANG, blink and
        /// switch decision made here.
        /// </summary>
        public MatchPlayer mRobotPlayer;
        private float mEnergyRecoverTime;
        /// <summary>
        /// Together these three fields describe one outstanding switch request. While
        /// mIsSendServerSwitch is true, no new automatic request starts and the request for
        /// RequestSwitchWJ is resent every 3 s. DoChangeWJ clears all three when the switch
        /// arrives.
        /// </summary>
        private bool mIsSendServerSwitch;
        private float mSendServerTime;
        private WuJiang RequestSwitchWJ;
        /// <summary>
        /// Set by the last-time event. It makes DoJiHuo reset the pick timer to 0 instead of to a
        /// random negative delay.
        /// </summary>
        private bool mIsLastTimeJiHuo;
        private float mBlinkCDTime;
        /// <summary>
        /// Throttles decision making in UpdateMJControl. Decisions run on the first frame the
        /// accumulated time passes 1.25 s, and the timer then restarts from 0.
        /// </summary>
        private float mLastMJTimeLong;
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Decided once in the constructor. When it is false, no blink info is recorded and
        /// AttackMingJiang never takes its blink branch.
        /// </summary>
        private bool mIsOpenBlink;
        public int MatchMainWuJiang;

        /// <summary>
        /// Snaps each blink point onto the ground, then ties the AI to the robot player. The passed
        /// list is changed in place and kept by reference. matchWuJiang[0] must be set here,
        /// because the robot player is found through its parent GUID.
        /// </summary>
        public PVPBattleAI(PVPBaseController controller, List<Vector3> allCanBlinkPoint)
        {
            for (int index = 0; index < allCanBlinkPoint.Count; ++index)
            {
                Vector3 point = allCanBlinkPoint[index];
                RaycastHit hitInfo;
                // Casts a ray down up to 100 units against the GroundColl layer only. For example,
                // a point at y 5 over ground hit at y 1.3 becomes y 1.5. A point with no ground
                // beneath it keeps its height and is logged as an error.
                if (Physics.Raycast(point, Vector3.down, out hitInfo, 100f, LayerMask.GetMask(new string[1] { "GroundColl" })))
                {
                    point.y = hitInfo.point.y + 0.2f;
                    allCanBlinkPoint[index] = point;
                }
                else
                    Debug.LogError((object)("AI Blink Touch floor fail!!!  Pos: " + point.ToString()));
            }
            this.mListAllBlinkPoint = allCanBlinkPoint;
            this.mController = controller;
            this.mRobotPlayer = Singleton<MatchPlayerManager>.GetSingleton().GetMatchPlayerByGuid(this.mController.matchWuJiang[0].ParentPlayerGUID);
            this.mEnergyRecoverTime = 0.0f;
            // Current energy is reset to the region's initial energy for PlayState.regionResId.
            // Any energy the robot player had before the battle is discarded.
            this.mRobotPlayer.Attribute.mCurEnergy = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mInitEnergy;
            this.mIsOpenBlink = CommonUtils.ReachCondition(100, true);
            Singleton<BattleRobotAIPropery>.GetSingleton();
        }

        /// <summary>
        /// Starts the AI. It seeds the pick timer, enables and places each unit unless the battle
        /// is paused, clears any switch state, may play an opening expression, and registers for
        /// the events OnEvent handles.
        /// </summary>
        public void Begin()
        {
            this.mIsStart = true;
            this.mJiHuoNum = Singleton<FightCfg>.GetSingleton().mJiHuoNum;
            // The timer starts at mJiHuoCD minus mJiHuoInitCD minus a random amount between
            // mJiHuoRobotX and mJiHuoRobotY. For example, with 10 − 4 − 1.5 = 4.5,
            // UpdateSelectTarget makes its first pick after about 0.5 s more.
            this.mJiHuoCDTime = Singleton<FightCfg>.GetSingleton().mJiHuoCD - Singleton<FightCfg>.GetSingleton().mJiHuoInitCD - UnityEngine.Random.Range(Singleton<BattleRobotAIPropery>.GetSingleton().mJiHuoRobotX, Singleton<BattleRobotAIPropery>.GetSingleton().mJiHuoRobotY);
            // When Begin runs while paused, the units keep their AI disabled. A later
            // PauseBattle(false) only sets Enable; it does not apply the formation or AI type set
            // here.
            if (!this.mIsPause)
            {
                for (int index = 0; index < 5; ++index)
                {
                    if (this.mController.matchWuJiang[index] != null)
                    {
                        this.mController.matchWuJiang[index].GetAI().Enable = true;
                        this.mController.matchWuJiang[index].setFormationJobOnBattle(index);
                        this.mController.matchWuJiang[index].ResetToIdle();
                        // Every occupied slot except slot 0 switches to EAI_3, built with the unit
                        // at MainCommandIndex as its reference.
                        if (index != 0)
                            (this.mController.matchWuJiang[index].ChangeAI(EAiType.EAI_3) as AiWuJiang_3).Build(this.mController.matchWuJiang[this.MainCommandIndex]);
                    }
                }
            }
            // Drops any pending switch request and stale blink info from earlier use of this
            // instance.
            this.mIsSendServerSwitch = false;
            this.mSendServerTime = 0.0f;
            this.RequestSwitchWJ = (WuJiang)null;
            this.mListMJWuJiang.Clear();
            // mRobotTalkRate works as a percentage. For example, a rate of 30 plays an expression
            // when the roll is 0–29. The expression index is 0–5 because the integer overload of
            // Random.Range excludes its maximum, and the delay is random up to mRobotTalkTime
            // seconds.
            if (UnityEngine.Random.Range(0, 100) < Singleton<BattleRobotAIPropery>.GetSingleton().mRobotTalkRate)
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBiaoqingUI>().PlayDelay(this.mRobotPlayer.TargetGuid, UnityEngine.Random.Range(0, 6), UnityEngine.Random.Range(0.0f, (float)Singleton<BattleRobotAIPropery>.GetSingleton().mRobotTalkTime));
            // Registers seven events. EN_MOVIE_BLINK has no case in OnEvent and reaches the final
            // return true.
            this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
            this.mEventReceiver.RegisterEvent(EEventName.EN_Battle_LastTime);
            this.mEventReceiver.RegisterEvent(EEventName.EN_ENTER_MINGJIANG_SUCCESS);
            this.mEventReceiver.RegisterEvent(EEventName.EN_ENTER_FollowUpSkill);
            this.mEventReceiver.RegisterEvent(EEventName.EN_SEND_BIAOQING_SELF);
            this.mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            this.mEventReceiver.RegisterEvent(EEventName.EN_JIHUO_SELF_SUCCESS);
            this.mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_BLINK);
        }

        /// <summary>
        /// Sets mIsPause, which also stops Update, and turns the AI of every occupied slot off or
        /// on to match.
        /// </summary>
        public void PauseBattle(bool isPause)
        {
            this.mIsPause = isPause;
            if (isPause)
            {
                for (int index = 0; index < 5; ++index)
                {
                    if (this.mController.matchWuJiang[index] != null)
                        this.mController.matchWuJiang[index].GetAI().Enable = false;
                }
            }
            else
            {
                for (int index = 0; index < 5; ++index)
                {
                    if (this.mController.matchWuJiang[index] != null)
                        this.mController.matchWuJiang[index].GetAI().Enable = true;
                }
            }
        }

        /// <summary>
        /// Handles each registered event by updating the trigger list, the blink list, the pick
        /// state or the main command slot. It returns true on every path.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                // From here on, DoJiHuo resets the pick timer to 0. mJiHuoNum becomes
                // int.MaxValue, so decrements in DoJiHuo cannot run it down.
                case EEventName.EN_Battle_LastTime:
                    this.mIsLastTimeJiHuo = true;
                    this.mJiHuoNum = int.MaxValue;
                    break;
                // For an enemy unit, this may add a break or defense window and records fresh
                // blink info. For one of the robot's own units, it only clears that unit's
                // "EnableMingJiang" flag after its cast has started.
                case EEventName.EN_ENTER_MINGJIANG_SUCCESS:
                    WuJiang wujiang = evt.GetParam("wujiang") as WuJiang;
                    bool addTrigger = false;
                    if (wujiang != null && wujiang.ParentPlayerGUID != this.mRobotPlayer.TargetGuid)
                    {
                        Player.SkillCD skillCd = wujiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                        if (skillCd != null)
                        {
                            // A zero AIBreakRate disables the break roll. Otherwise the roll
                            // passes when Random.Range(0, 100) is at most the rate, so a rate of
                            // 30 passes on 31 of the 100 outcomes.
                            if (skillCd.Skill.AIBreakRate != 0 && skillCd.Skill.AIBreakRate >= UnityEngine.Random.Range(0, 100))
                            {
                                // A window is added only if none exists for the same skill uId.
                                // The check matches by skill rather than caster, so two casters of
                                // one skill share a single window.
                                if (this.mListSkillTrigger.Find((Predicate<TriggerInfo>)(xxx =>
                                {
                                    if (xxx.mSkillCfg != null)
                                        return xxx.mSkillCfg.uId == skillCd.Skill.uId;
                                    return false;
                                })) == null)
                                    this.mListSkillTrigger.Add(new TriggerInfo(wujiang, wujiang.Target as WuJiang, skillCd.Skill, (float)skillCd.Skill.BreakBegin, (float)skillCd.Skill.BreakEnd));
                                addTrigger = true;
                            }
                            // Same roll style as the break roll, using AIDefenseDamageRate.
                            // AIDefenseType 0 skips defense entirely.
                            if (skillCd.Skill.AIDefenseType != 0 && (int)skillCd.Skill.AIDefenseDamageRate >= UnityEngine.Random.Range(0, 100))
                            {
                                WuJiang target = wujiang.Target as WuJiang;
                                addTrigger = false;
                                // Type 1 always qualifies. Otherwise, AITargetType 1 needs the
                                // caster to have a target, and AITargetType 2 needs the target's
                                // HP fraction to be no higher than that of every living myWuJiang
                                // unit in slots 0–2. Any other combination adds nothing.
                                if (skillCd.Skill.AIDefenseType == 1)
                                {
                                    addTrigger = true;
                                }
                                else
                                {
                                    if (skillCd.Skill.AITargetType == 1 && target != null)
                                        addTrigger = true;
                                    else if (skillCd.Skill.AITargetType == 2 && target != null)
                                    {
                                        int index;
                                        // The loop stops at the first living unit whose HP
                                        // fraction is below the target's, so reaching index 3
                                        // means none was lower. For example, a target at 40% with
                                        // units at 50% and 70% qualifies, but one unit at 30%
                                        // stops the loop and cancels the window.
                                        for (index = 0; index < 3; ++index)
                                        {
                                            if (this.mController.myWuJiang[index] != null && !this.mController.myWuJiang[index].IsInDead && (float)target.Attribute.mCurHp / (float)target.Attribute.mMaxHp > (float)this.mController.myWuJiang[index].Attribute.mCurHp / (float)this.mController.myWuJiang[index].Attribute.mMaxHp)
                                                break;
                                        }
                                        if (index != 3)
                                            addTrigger = false;
                                    }
                                }
                                // Uses the same uId check. If a break window for this skill was
                                // just added, the defense window is not added.
                                if (addTrigger && this.mListSkillTrigger.Find((Predicate<TriggerInfo>)(xxx =>
                                {
                                    if (xxx.mSkillCfg != null)
                                        return xxx.mSkillCfg.uId == skillCd.Skill.uId;
                                    return false;
                                })) == null)
                                    this.mListSkillTrigger.Add(new TriggerInfo(wujiang, wujiang.Target as WuJiang, skillCd.Skill, (float)skillCd.Skill.AIDefenseBegin, (float)skillCd.Skill.AIDefenseEnd));
                            }
                        }
                    }
                    // Own units never get blink info. Their flag is cleared and handling ends
                    // here.
                    if (wujiang != null && wujiang.ParentPlayerGUID == this.mRobotPlayer.TargetGuid)
                    {
                        wujiang.GetAI().SetParam("EnableMingJiang", (object)false);
                        break;
                    }
                    if (wujiang == null || wujiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) == null || !this.mIsOpenBlink)
                        break;
                    // Removes the unit's old entry before adding a new one, keeping one BlinkInfo
                    // per server GUID.
                    BlinkInfo oldBlinkInfo = this.mListMJWuJiang.Find((Predicate<BlinkInfo>)(xxx => xxx.mWuJiang.GuidFromServer == wujiang.GuidFromServer));
                    if (oldBlinkInfo != null)
                        this.mListMJWuJiang.Remove(oldBlinkInfo);
                    BlinkInfo blinkInfo = new BlinkInfo(wujiang);
                    // The first calculation passes a null target. A later matching follow-up skill
                    // recalculates it against that skill's target.
                    blinkInfo.Calculate(this.mListAllBlinkPoint, this.mController.matchWuJiang, (WuJiang)null);
                    this.mListMJWuJiang.Add(blinkInfo);
                    break;
                // When the event's target belongs to the robot, this adds a window from 1.5 s to
                // 4.5 s. It is skipped while any window with a non-null target exists, including
                // skill windows that carry one, so at most one such window is added at a time.
                case EEventName.EN_JIHUO_SELF_SUCCESS:
                    WuJiang focusTarget = evt.GetParam("target") as WuJiang;
                    if (focusTarget != null && focusTarget.ParentPlayerGUID == this.mRobotPlayer.TargetGuid && this.mListSkillTrigger.Find((Predicate<TriggerInfo>)(xxx => xxx.target != null)) == null)
                    {
                        this.mListSkillTrigger.Add(new TriggerInfo(focusTarget, 1.5f, 4.5f));
                        break;
                    }
                    break;
                // Recalculates blink info for the casting unit, but only for entries whose
                // MINJIANG skill uId equals preSkillId and whose AIBlinkType is 2. The unboxing
                // cast needs "preSkillId" to hold a boxed uint.
                case EEventName.EN_ENTER_FollowUpSkill:
                    WuJiang srcUnit = evt.GetParam("scrUnit") as WuJiang;
                    WuJiang targetUnit = evt.GetParam("targetUnit") as WuJiang;
                    uint preSkillId = (uint)evt.GetParam("preSkillId");
                    if (srcUnit != null && targetUnit != null)
                    {
                        for (int index = 0; index < this.mListMJWuJiang.Count; ++index)
                        {
                            if (this.mListMJWuJiang[index].mWuJiang.GuidFromServer == srcUnit.GuidFromServer && (int)this.mListMJWuJiang[index].mSkillCd.Skill.uId == (int)preSkillId && this.mListMJWuJiang[index].mSkillCd.Skill.AIBlinkType == 2)
                                this.mListMJWuJiang[index].Calculate(this.mListAllBlinkPoint, this.mController.matchWuJiang, targetUnit);
                        }
                        break;
                    }
                    break;
                // Only answers when the sender id equals the main player's GUID. The roll uses
                // mRobotAnswerRate as a percentage, and the expression and delay are chosen as in
                // Begin.
                case EEventName.EN_SEND_BIAOQING_SELF:
                    int senderId = (int)evt.GetParam("id");
                    if ((long)PlayState.mainPlayer.Attribute.mGuid == (long)senderId && UnityEngine.Random.Range(0, 100) < Singleton<BattleRobotAIPropery>.GetSingleton().mRobotAnswerRate)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBiaoqingUI>().PlayDelay(this.mRobotPlayer.TargetGuid, UnityEngine.Random.Range(0, 6), UnityEngine.Random.Range(0.0f, (float)Singleton<BattleRobotAIPropery>.GetSingleton().mRobotTalkTime));
                        break;
                    }
                    break;
                // Removes every blink entry and trigger window sourced from the dead unit. The
                // loops run backwards so that RemoveAt does not skip the element that shifts into
                // the freed index.
                case EEventName.EN_WUJIANG_DIED:
                    WuJiang deathUnit = evt.GetParam("DeathUnit") as WuJiang;
                    if (deathUnit != null)
                    {
                        for (int index = this.mListMJWuJiang.Count - 1; index >= 0; --index)
                        {
                            if (this.mListMJWuJiang[index].mWuJiang == deathUnit)
                                this.mListMJWuJiang.RemoveAt(index);
                        }
                        for (int index = this.mListSkillTrigger.Count - 1; index >= 0; --index)
                        {
                            if (this.mListSkillTrigger[index].src == deathUnit)
                                this.mListSkillTrigger.RemoveAt(index);
                        }
                        // If the main command unit died, another living active unit takes over
                        // through RandomSwitchMain.
                        if (deathUnit == this.mController.matchWuJiang[this.MainCommandIndex])
                        {
                            this.RandomSwitchMain();
                            break;
                        }
                        break;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Lets outside code make a unit cast its MINJIANG skill now. The event goes straight to
        /// the unit's receiver instead of through the AI flag. Dead or empty slots are ignored, and
        /// so is a cast the free energy cannot cover.
        /// </summary>
        public void ForceAIMingJiang(int index)
        {
            if (this.mController.matchWuJiang[index] == null || this.mController.matchWuJiang[index].IsInDead)
                return;
            // Reserved energy is the cost of every MINJIANG already flagged in slots 0–2. For
            // example, with 12 energy and one flagged skill costing 5, free energy is 7, so a cost
            // of 6 passes and a cost of 8 is refused.
            float reservedEnergy = 0.0f;
            for (int index1 = 0; index1 < 3; ++index1)
            {
                if (this.mController.matchWuJiang[index1] != null && !this.mController.matchWuJiang[index1].IsDie)
                {
                    Player.SkillCD skill = this.mController.matchWuJiang[index1].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                    if (skill != null && this.mController.matchWuJiang[index1].GetAI().ParamIsTrue("EnableMingJiang"))
                        reservedEnergy += skill.SkillEnergyValue;
                }
            }
            float freeEnergy = this.mRobotPlayer.Attribute.mCurEnergy - reservedEnergy;
            Player.SkillCD skillCd = this.mController.matchWuJiang[index].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
            if ((double)freeEnergy < (double)skillCd.SkillEnergyValue || !skillCd.IsReady)
                return;
            Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ENTER_MINGJIANG), this.mController.matchWuJiang[index].eventReceiver);
        }

        /// <summary>
        /// Decides which active unit, if any, should have "EnableMingJiang" set; at most one unit
        /// is flagged per call. The checks run in order: live trigger windows first, then each
        /// skill's AI properties by priority 1 to 5, then a fallback for the last unit alive or 10+
        /// free energy, then skills with no AI properties.
        /// </summary>
        public void UpdateMJControl()
        {
            if (this.StopAIMingJiang)
                return;
            // Windows age and expire every frame, even on frames where the 1.25 s throttle below
            // stops any decision.
            for (int index = 0; index < this.mListSkillTrigger.Count; ++index)
                this.mListSkillTrigger[index].mTime += Time.unscaledDeltaTime;
            for (int index = this.mListSkillTrigger.Count - 1; index >= 0; --index)
            {
                if ((double)this.mListSkillTrigger[index].mTime > (double)this.mListSkillTrigger[index].mEndTime)
                    this.mListSkillTrigger.RemoveAt(index);
            }
            this.mLastMJTimeLong += Time.unscaledDeltaTime;
            if ((double)this.mLastMJTimeLong <= 1.25)
                return;
            this.mLastMJTimeLong = 0.0f;
            // Unit checks below subtract this reserve, so flags that have not fired yet do not
            // spend the same energy twice.
            float reservedEnergy = 0.0f;
            for (int index = 0; index < 3; ++index)
            {
                if (this.mController.matchWuJiang[index] != null && !this.mController.matchWuJiang[index].IsDie)
                {
                    Player.SkillCD skill = this.mController.matchWuJiang[index].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                    if (skill != null && this.mController.matchWuJiang[index].GetAI().ParamIsTrue("EnableMingJiang"))
                        reservedEnergy += skill.SkillEnergyValue;
                }
            }
            float freeEnergy = this.mRobotPlayer.Attribute.mCurEnergy - reservedEnergy;
            // Set to 1 when a window matched a property or is still waiting for its begin time.
            // After priority 1 is checked, a set value stops the priority loop, so lower
            // priorities wait until the windows are gone.
            int triggerPending = 0;
            // Walks windows newest first. The first unit flagged removes its window and ends the
            // call.
            for (int triggerIndex = this.mListSkillTrigger.Count - 1; triggerIndex >= 0; --triggerIndex)
            {
                TriggerInfo trigger = this.mListSkillTrigger[triggerIndex];
                // A window with a target but no skill config can only be answered by a unit whose
                // MINJIANG skill has a JiHuo property.
                if (trigger.target != null && trigger.mSkillCfg == null)
                {
                    for (int index2 = 0; index2 < 3; ++index2)
                    {
                        if (this.mController.matchWuJiang[index2] != null && !this.mController.matchWuJiang[index2].IsDie)
                        {
                            Player.SkillCD skill = this.mController.matchWuJiang[index2].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                            if (skill != null)
                            {
                                for (int index3 = 0; index3 < skill.Skill.mListSkillAIPoperty.Count; ++index3)
                                {
                                    SkillAIProperty aiProperty = skill.Skill.mListSkillAIPoperty[index3];
                                    // Before mBeginTime, the else branch only marks the window as
                                    // pending. Once it is reached, mRate is rolled as a percentage
                                    // for each matching property.
                                    if (aiProperty.GetSkillAIType() == SkillAIType.JiHuo && (double)trigger.mTime >= (double)trigger.mBeginTime)
                                    {
                                        SkillAIJiHuo skillAiJiHuo = aiProperty as SkillAIJiHuo;
                                        if (UnityEngine.Random.Range(0, 100) < skillAiJiHuo.mRate)
                                        {
                                            // Target type 1 answers only with the unit that is
                                            // itself the window's target. Type 2 lets any active
                                            // unit answer.
                                            if (skillAiJiHuo.mJiHuoTargetType == 1 && trigger.target == this.mController.matchWuJiang[index2])
                                            {
                                                triggerPending = 1;
                                                // This readiness test repeats throughout the file.
                                                // The unit must not be waiting on a switch or
                                                // already flagged, its FSM state type must not be 5,
                                                // it must not be IsChenMo or IsInYingKong, the skill
                                                // must be ready, and free energy must cover the
                                                // cost.
                                                if (!this.mController.matchWuJiang[index2].mIsChangeWJWait && !this.mController.matchWuJiang[index2].GetAI().ParamIsTrue("EnableMingJiang") && (this.mController.matchWuJiang[index2].GetFSM().CurrentState().StateType() != 5 && !this.mController.matchWuJiang[index2].IsChenMo) && (!this.mController.matchWuJiang[index2].IsInYingKong() && skill.IsReady) && (double)freeEnergy >= (double)skill.SkillEnergyValue)
                                                {
                                                    this.mController.matchWuJiang[index2].GetAI().SetParam("EnableMingJiang", (object)true);
                                                    this.mListSkillTrigger.RemoveAt(triggerIndex);
                                                    return;
                                                }
                                            }
                                            else if (skillAiJiHuo.mJiHuoTargetType == 2)
                                            {
                                                triggerPending = 1;
                                                if (!this.mController.matchWuJiang[index2].mIsChangeWJWait && !this.mController.matchWuJiang[index2].GetAI().ParamIsTrue("EnableMingJiang") && (this.mController.matchWuJiang[index2].GetFSM().CurrentState().StateType() != 5 && !this.mController.matchWuJiang[index2].IsChenMo) && (!this.mController.matchWuJiang[index2].IsInYingKong() && skill.IsReady) && (double)freeEnergy >= (double)skill.SkillEnergyValue)
                                                {
                                                    this.mController.matchWuJiang[index2].GetAI().SetParam("EnableMingJiang", (object)true);
                                                    this.mListSkillTrigger.RemoveAt(triggerIndex);
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                    else if (aiProperty.GetSkillAIType() == SkillAIType.JiHuo)
                                        triggerPending = 1;
                                }
                            }
                        }
                    }
                }
                else if (trigger.mSkillCfg != null)
                {
                    if ((double)trigger.mTime >= (double)trigger.mBeginTime)
                    {
                        // Only checked when the enemy skill has a nonzero AIBreakRate. The
                        // answering unit needs a Break property: type 1 requires the window's
                        // caster to be that unit's current target, and type 2 accepts any caster.
                        if (trigger.mSkillCfg.AIBreakRate != 0)
                        {
                            for (int index = 0; index < 3; ++index)
                            {
                                if (this.mController.matchWuJiang[index] != null && !this.mController.matchWuJiang[index].IsDie)
                                {
                                    Player.SkillCD skill = this.mController.matchWuJiang[index].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                                    if (skill != null)
                                    {
                                        for (int index1 = 0; index1 < skill.Skill.mListSkillAIPoperty.Count; ++index1)
                                        {
                                            SkillAIProperty aiProperty = skill.Skill.mListSkillAIPoperty[index1];
                                            if (aiProperty.GetSkillAIType() == SkillAIType.Break)
                                            {
                                                SkillAIBreak skillAiBreak = aiProperty as SkillAIBreak;
                                                if (skillAiBreak.mBreakTargetType == 1 && trigger.src == this.mController.matchWuJiang[index].Target || skillAiBreak.mBreakTargetType == 2)
                                                {
                                                    triggerPending = 1;
                                                    if (!this.mController.matchWuJiang[index].mIsChangeWJWait && !this.mController.matchWuJiang[index].GetAI().ParamIsTrue("EnableMingJiang") && (this.mController.matchWuJiang[index].GetFSM().CurrentState().StateType() != 5 && !this.mController.matchWuJiang[index].IsChenMo) && (!this.mController.matchWuJiang[index].IsInYingKong() && skill.IsReady) && (double)freeEnergy >= (double)skill.SkillEnergyValue)
                                                    {
                                                        this.mController.matchWuJiang[index].GetAI().SetParam("EnableMingJiang", (object)true);
                                                        this.mListSkillTrigger.RemoveAt(triggerIndex);
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // For a Shield property, the roll is allowed only if at least mMyWJCount
                        // active slots lie within range of this unit. The unit counts itself at
                        // distance 0, and dead but non-null slots also count.
                        if (trigger.mSkillCfg.AIDefenseType == 1)
                        {
                            for (int index1 = 0; index1 < 3; ++index1)
                            {
                                if (this.mController.matchWuJiang[index1] != null && !this.mController.matchWuJiang[index1].IsDie)
                                {
                                    Player.SkillCD skill = this.mController.matchWuJiang[index1].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                                    if (skill != null)
                                    {
                                        for (int index2 = 0; index2 < skill.Skill.mListSkillAIPoperty.Count; ++index2)
                                        {
                                            SkillAIProperty aiProperty = skill.Skill.mListSkillAIPoperty[index2];
                                            if (aiProperty.GetSkillAIType() == SkillAIType.Shield)
                                            {
                                                SkillAIShield skillAiShield = aiProperty as SkillAIShield;
                                                int nearCount = 0;
                                                for (int index3 = 0; index3 < 3; ++index3)
                                                {
                                                    // Squared distance is compared with mShieldRange as
                                                    // it stands, so a value of 9 covers a radius of 3.
                                                    if (this.mController.matchWuJiang[index3] != null && (double)(this.mController.matchWuJiang[index1].GetPosition() - this.mController.matchWuJiang[index3].GetPosition()).sqrMagnitude <= (double)skillAiShield.mShieldRange)
                                                        ++nearCount;
                                                }
                                                if ((int)skillAiShield.mMyWJCount <= nearCount && UnityEngine.Random.Range(0, 100) < (int)skillAiShield.mRate)
                                                {
                                                    triggerPending = 1;
                                                    if (!this.mController.matchWuJiang[index1].mIsChangeWJWait && !this.mController.matchWuJiang[index1].GetAI().ParamIsTrue("EnableMingJiang") && (this.mController.matchWuJiang[index1].GetFSM().CurrentState().StateType() != 5 && !this.mController.matchWuJiang[index1].IsChenMo) && (!this.mController.matchWuJiang[index1].IsInYingKong() && skill.IsReady) && (double)freeEnergy >= (double)skill.SkillEnergyValue)
                                                    {
                                                        this.mController.matchWuJiang[index1].GetAI().SetParam("EnableMingJiang", (object)true);
                                                        this.mListSkillTrigger.RemoveAt(triggerIndex);
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (trigger.mSkillCfg.AIDefenseType == 2 && trigger.target != null)
                        {
                            for (int index1 = 0; index1 < 3; ++index1)
                            {
                                if (this.mController.matchWuJiang[index1] != null && !this.mController.matchWuJiang[index1].IsDie)
                                {
                                    Player.SkillCD skill = this.mController.matchWuJiang[index1].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                                    if (skill != null)
                                    {
                                        for (int index2 = 0; index2 < skill.Skill.mListSkillAIPoperty.Count; ++index2)
                                        {
                                            SkillAIProperty aiProperty = skill.Skill.mListSkillAIPoperty[index2];
                                            if (aiProperty.GetSkillAIType() == SkillAIType.SingleDefense)
                                            {
                                                SingleDefense singleDefense = aiProperty as SingleDefense;
                                                bool inDefenseRange = false;
                                                int defenseTarget = (int)singleDefense.mDefenseTarget;
                                                if (!(defenseTarget == 1 || defenseTarget == 2))
                                                {
                                                    if (defenseTarget == 3 && trigger.mSkillCfg.AITargetType == 2)
                                                    {
                                                        if ((double)(this.mController.matchWuJiang[index1].GetPosition() - trigger.target.GetPosition()).sqrMagnitude <= (double)singleDefense.mDefenseRange)
                                                            inDefenseRange = true;
                                                    }
                                                }
                                                else
                                                {
                                                    if ((double)(this.mController.matchWuJiang[index1].GetPosition() - trigger.target.GetPosition()).sqrMagnitude <= (double)singleDefense.mDefenseRange)
                                                        inDefenseRange = true;
                                                }
                                                if (inDefenseRange && UnityEngine.Random.Range(0, 100) < (int)singleDefense.mRate)
                                                {
                                                    triggerPending = 1;
                                                    if (!this.mController.matchWuJiang[index1].mIsChangeWJWait && !this.mController.matchWuJiang[index1].GetAI().ParamIsTrue("EnableMingJiang") && (this.mController.matchWuJiang[index1].GetFSM().CurrentState().StateType() != 5 && !this.mController.matchWuJiang[index1].IsChenMo) && (!this.mController.matchWuJiang[index1].IsInYingKong() && skill.IsReady) && (double)freeEnergy >= (double)skill.SkillEnergyValue)
                                                    {
                                                        this.mController.matchWuJiang[index1].GetAI().SetParam("EnableMingJiang", (object)true);
                                                        this.mListSkillTrigger.RemoveAt(triggerIndex);
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                        triggerPending = 1;
                }
            }
            // Priority levels run from 1 to 5. Within each level, units are tried in slot order
            // 0–2 and each unit's properties in list order, and the first unit flagged ends the
            // call.
            for (int index1 = 1; index1 <= 5; ++index1)
            {
                for (int index2 = 0; index2 < 3; ++index2)
                {
                    if (this.mController.matchWuJiang[index2] != null && !this.mController.matchWuJiang[index2].IsDie)
                    {
                        Player.SkillCD skill = this.mController.matchWuJiang[index2].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                        if (skill != null)
                        {
                            for (int index3 = 0; index3 < skill.Skill.mListSkillAIPoperty.Count; ++index3)
                            {
                                SkillAIProperty aiProperty = skill.Skill.mListSkillAIPoperty[index3];
                                if (aiProperty.GetPriority() != index1)
                                    continue;
                                switch (aiProperty.GetSkillAIType())
                                {
                                    // Counts living units of the pool (matchWuJiang for type 1,
                                    // myWuJiang for type 2) in slots 0–2 that lie within
                                    // mTargetRange of this unit. This range is properly squared.
                                    // The extra pass at index 3 lets the count be tested after all
                                    // three slots are seen.
                                    case SkillAIType.Cure:
                                        SkillAICure skillAiCure = aiProperty as SkillAICure;
                                        WuJiang[] wuJiangArray = (WuJiang[])null;
                                        if (skillAiCure.mTargetType == 1)
                                        {
                                            wuJiangArray = this.mController.matchWuJiang;
                                        }
                                        else
                                        {
                                            if (skillAiCure.mTargetType == 2)
                                                wuJiangArray = this.mController.myWuJiang;
                                        }
                                        int targetCount = 0;
                                        for (int index4 = 0; index4 <= 3; ++index4)
                                        {
                                            if (targetCount >= (int)skillAiCure.mTargetCount)
                                            {
                                                // Mode 1 checks the unit's own HP. For example, with
                                                // mHpRate 40 a unit at 300/1000 = 0.3 qualifies. The
                                                // mRate roll is skipped when free energy is 10 or
                                                // more.
                                                if (skillAiCure.mTypeCure == 1)
                                                {
                                                    if ((double)this.mController.matchWuJiang[index2].Attribute.mCurHp / (double)this.mController.matchWuJiang[index2].Attribute.mMaxHp >= (double)skillAiCure.mHpRate / 100.0 || UnityEngine.Random.Range(0, 100) >= skillAiCure.mRate && (double)freeEnergy < 10.0 || (this.mController.matchWuJiang[index2].mIsChangeWJWait || this.mController.matchWuJiang[index2].GetAI().ParamIsTrue("EnableMingJiang") || (this.mController.matchWuJiang[index2].GetFSM().CurrentState().StateType() == 5 || this.mController.matchWuJiang[index2].IsChenMo) || (this.mController.matchWuJiang[index2].IsInYingKong() || !skill.IsReady)) || (double)freeEnergy < (double)skill.SkillEnergyValue)
                                                        break;
                                                    this.mController.matchWuJiang[index2].GetAI().SetParam("EnableMingJiang", (object)true);
                                                    return;
                                                }
                                                else if (skillAiCure.mTypeCure == 2)
                                                {
                                                    // Mode 2 flags this unit if any living ally in slots
                                                    // 0–2 is below the threshold, with the same
                                                    // roll-or-10-energy gate and readiness test.
                                                    for (int index5 = 0; index5 < 3; ++index5)
                                                    {
                                                        if (this.mController.matchWuJiang[index5] != null && !this.mController.matchWuJiang[index5].IsInDead && (double)this.mController.matchWuJiang[index5].Attribute.mCurHp / (double)this.mController.matchWuJiang[index5].Attribute.mMaxHp < (double)skillAiCure.mHpRate / 100.0 && (UnityEngine.Random.Range(0, 100) < skillAiCure.mRate || (double)freeEnergy >= 10.0) && (!this.mController.matchWuJiang[index2].mIsChangeWJWait && !this.mController.matchWuJiang[index2].GetAI().ParamIsTrue("EnableMingJiang") && (this.mController.matchWuJiang[index2].GetFSM().CurrentState().StateType() != 5 && !this.mController.matchWuJiang[index2].IsChenMo) && (!this.mController.matchWuJiang[index2].IsInYingKong() && skill.IsReady)) && (double)freeEnergy >= (double)skill.SkillEnergyValue)
                                                        {
                                                            this.mController.matchWuJiang[index2].GetAI().SetParam("EnableMingJiang", (object)true);
                                                            return;
                                                        }
                                                    }
                                                    break;
                                                }
                                                else if (skillAiCure.mTypeCure == 3)
                                                {
                                                    // Mode 3 compares the combined HP of the living
                                                    // active units. For example, 500/1000 and 200/800
                                                    // give 700/1800 ≈ 0.39, which is below an mHpRate of
                                                    // 40.
                                                    float totalMaxHp = 0.0f;
                                                    float totalCurHp = 0.0f;
                                                    for (int index5 = 0; index5 < 3; ++index5)
                                                    {
                                                        if (this.mController.matchWuJiang[index5] != null && !this.mController.matchWuJiang[index5].IsInDead)
                                                        {
                                                            totalMaxHp += this.mController.matchWuJiang[index5].Attribute.mMaxHp;
                                                            totalCurHp += this.mController.matchWuJiang[index5].Attribute.mCurHp;
                                                        }
                                                    }
                                                    if (this.mController.matchWuJiang[index2].mIsChangeWJWait || (double)totalCurHp / (double)totalMaxHp >= (double)skillAiCure.mHpRate / 100.0 || (this.mController.matchWuJiang[index2].GetAI().ParamIsTrue("EnableMingJiang") || UnityEngine.Random.Range(0, 100) >= skillAiCure.mRate && (double)freeEnergy < 10.0 || (this.mController.matchWuJiang[index2].GetFSM().CurrentState().StateType() == 5 || this.mController.matchWuJiang[index2].IsChenMo || (this.mController.matchWuJiang[index2].IsInYingKong() || !skill.IsReady))) || (double)freeEnergy < (double)skill.SkillEnergyValue)
                                                        break;
                                                    this.mController.matchWuJiang[index2].GetAI().SetParam("EnableMingJiang", (object)true);
                                                    return;
                                                }
                                                else
                                                    break;
                                            }
                                            else if (index4 < 3 && wuJiangArray[index4] != null && !wuJiangArray[index4].IsInDead && (double)(this.mController.matchWuJiang[index2].GetPosition() - wuJiangArray[index4].GetPosition()).sqrMagnitude <= (double)skillAiCure.mTargetRange * (double)skillAiCure.mTargetRange)
                                                ++targetCount;
                                        }
                                        break;
                                    // Flags only when the skill costs no more than mMinFei, and
                                    // then either the roll passes or free energy is at least 10.
                                    case SkillAIType.DiFei:
                                        SkillAIDiFei skillAiDiFei = aiProperty as SkillAIDiFei;
                                        if (skillAiDiFei.mMinFei >= skill.SkillEnergyValue && (UnityEngine.Random.Range(0, 100) < skillAiDiFei.mRate || (double)freeEnergy >= 10.0) && (!this.mController.matchWuJiang[index2].mIsChangeWJWait && !this.mController.matchWuJiang[index2].GetAI().ParamIsTrue("EnableMingJiang") && (this.mController.matchWuJiang[index2].GetFSM().CurrentState().StateType() != 5 && !this.mController.matchWuJiang[index2].IsChenMo) && (!this.mController.matchWuJiang[index2].IsInYingKong() && skill.IsReady)) && (double)freeEnergy >= (double)skill.SkillEnergyValue)
                                        {
                                            this.mController.matchWuJiang[index2].GetAI().SetParam("EnableMingJiang", (object)true);
                                            return;
                                        }
                                        break;
                                    // Tests a buff on this unit (type 1) or its current target
                                    // (type 2). Rule 1 needs more stacks than mTestCeng and rule 2
                                    // fewer. For example, with rule 2 and mTestCeng 3, a buff at 2
                                    // stacks passes.
                                    case SkillAIType.BuffTest:
                                        SkillAIBuffTest skillAiBuffTest = aiProperty as SkillAIBuffTest;
                                        WuJiang wuJiang = (WuJiang)null;
                                        if (skillAiBuffTest.mTestType == 1)
                                            wuJiang = this.mController.matchWuJiang[index2];
                                        else if (skillAiBuffTest.mTestType == 2)
                                            wuJiang = this.mController.matchWuJiang[index2].Target as WuJiang;
                                        if (wuJiang != null)
                                        {
                                            bool buffTestPassed = false;
                                            // In local battles the buff must be present on the
                                            // chosen unit, so an absent buff fails both rules.
                                            // With IsServerRealPVP, the stack comes from the
                                            // controller by buff id and does not depend on which
                                            // unit was chosen.
                                            if (!GameManager.GetSingleton().IsServerRealPVP)
                                            {
                                                Buff buff = wuJiang.Buffs.Find((Predicate<Buff>)(xxx => (long)(ulong)xxx.mResId == (long)skillAiBuffTest.mBuffId));
                                                if (buff != null && ((int)skillAiBuffTest.mTestGuiZe == 1 && (int)buff.mCurrentStack > (int)skillAiBuffTest.mTestCeng || (int)skillAiBuffTest.mTestGuiZe == 2 && (int)buff.mCurrentStack < (int)skillAiBuffTest.mTestCeng))
                                                    buffTestPassed = true;
                                            }
                                            else
                                            {
                                                int aiBuffStack = this.mController.GetAIBuffStack(skillAiBuffTest.mBuffId);
                                                if ((int)skillAiBuffTest.mTestGuiZe == 1 && aiBuffStack > (int)skillAiBuffTest.mTestCeng || (int)skillAiBuffTest.mTestGuiZe == 2 && aiBuffStack < (int)skillAiBuffTest.mTestCeng)
                                                    buffTestPassed = true;
                                            }
                                            if (buffTestPassed && (UnityEngine.Random.Range(0, 100) < (int)skillAiBuffTest.mRate || (double)freeEnergy >= 10.0) && (!this.mController.matchWuJiang[index2].mIsChangeWJWait && !this.mController.matchWuJiang[index2].GetAI().ParamIsTrue("EnableMingJiang") && (this.mController.matchWuJiang[index2].GetFSM().CurrentState().StateType() != 5 && !this.mController.matchWuJiang[index2].IsChenMo) && (!this.mController.matchWuJiang[index2].IsInYingKong() && skill.IsReady)) && (double)freeEnergy >= (double)skill.SkillEnergyValue)
                                            {
                                                this.mController.matchWuJiang[index2].GetAI().SetParam("EnableMingJiang", (object)true);
                                                return;
                                            }
                                        }
                                        break;
                                    // Compares the main player's energy (target 1) or the robot's
                                    // energy (target 2) with mTestFei1, and then with mTestFei2 if
                                    // the first check fails.
                                    case SkillAIType.FeiTest:
                                        SkillAIFeiTest skillAiFeiTest = aiProperty as SkillAIFeiTest;
                                        float testEnergy = 0.0f;
                                        bool energyPassed = false;
                                        if (skillAiFeiTest.mTestTarget == 1)
                                            testEnergy = PlayState.mainPlayer.Attribute.mCurEnergy;
                                        else if (skillAiFeiTest.mTestTarget == 2)
                                            testEnergy = this.mRobotPlayer.Attribute.mCurEnergy;
                                        // && binds tighter than ||, so rule 1 passes on the energy
                                        // comparison alone and only rule 2 needs its roll or 10
                                        // free energy. For example, with rule 1 and mTestFei1 8,
                                        // an energy of 9 passes with no roll.
                                        if ((int)skillAiFeiTest.mTestGuiZe == 1 && (double)testEnergy > (double)skillAiFeiTest.mTestFei1 || (int)skillAiFeiTest.mTestGuiZe == 2 && (double)testEnergy < (double)skillAiFeiTest.mTestFei1 && (UnityEngine.Random.Range(0, 100) < (int)skillAiFeiTest.mRate1 || (double)freeEnergy >= 10.0))
                                            energyPassed = true;
                                        else if ((int)skillAiFeiTest.mTestGuiZe == 1 && (double)testEnergy > (double)skillAiFeiTest.mTestFei2 || (int)skillAiFeiTest.mTestGuiZe == 2 && (double)testEnergy < (double)skillAiFeiTest.mTestFei2 && (UnityEngine.Random.Range(0, 100) < (int)skillAiFeiTest.mRate2 || (double)freeEnergy >= 10.0))
                                            energyPassed = true;
                                        // The non-short-circuit & gives the same result here as
                                        // &&.
                                        if (!this.mController.matchWuJiang[index2].mIsChangeWJWait & energyPassed && !this.mController.matchWuJiang[index2].GetAI().ParamIsTrue("EnableMingJiang") && (this.mController.matchWuJiang[index2].GetFSM().CurrentState().StateType() != 5 && !this.mController.matchWuJiang[index2].IsChenMo) && (!this.mController.matchWuJiang[index2].IsInYingKong() && skill.IsReady) && (double)freeEnergy >= (double)skill.SkillEnergyValue)
                                        {
                                            this.mController.matchWuJiang[index2].GetAI().SetParam("EnableMingJiang", (object)true);
                                            return;
                                        }
                                        break;
                                    // Delegates to AttackMingJiang, with free energy truncated to
                                    // an int.
                                    case SkillAIType.RangeDamage:
                                        if (this.AttackMingJiang(this.mController.matchWuJiang[index2], aiProperty as SkillAIRangeDamage, (int)freeEnergy))
                                            return;
                                        break;
                                    // HPType 1 needs the target's HP fraction below mHP%, type 2
                                    // above it, and type 3 needs the weakest living myWuJiang unit
                                    // below it. For example, with type 3 and mHP 25, a lowest
                                    // fraction of 0.2 passes.
                                    case SkillAIType.SingleDamage:
                                        SkillAISingleDamage skillAiSingleDamage = aiProperty as SkillAISingleDamage;
                                        WuJiang target = this.mController.matchWuJiang[index2].Target as WuJiang;
                                        bool damagePassed = false;
                                        if (target != null && (int)skillAiSingleDamage.mHPType == 1 && ((UnityEngine.Random.Range(0, 100) < (int)skillAiSingleDamage.mRate || (double)freeEnergy >= 10.0) && (double)target.Attribute.mCurHp / (double)target.Attribute.mMaxHp < (double)skillAiSingleDamage.mHP / 100.0))
                                            damagePassed = true;
                                        else if (target != null && (int)skillAiSingleDamage.mHPType == 2 && ((UnityEngine.Random.Range(0, 100) < (int)skillAiSingleDamage.mRate || (double)freeEnergy >= 10.0) && (double)target.Attribute.mCurHp / (double)target.Attribute.mMaxHp > (double)skillAiSingleDamage.mHP / 100.0))
                                            damagePassed = true;
                                        else if ((int)skillAiSingleDamage.mHPType == 3 && (UnityEngine.Random.Range(0, 100) < (int)skillAiSingleDamage.mRate || (double)freeEnergy >= 10.0))
                                        {
                                            // Starts at 1, so if no opposing unit is alive, type 3
                                            // passes only when mHP exceeds 100.
                                            float minHpRate = 1f;
                                            for (int index4 = 0; index4 < 3; ++index4)
                                            {
                                                if (this.mController.myWuJiang[index4] != null && !this.mController.myWuJiang[index4].IsInDead)
                                                {
                                                    float hpRate = (float)this.mController.myWuJiang[index4].Attribute.mCurHp / (float)this.mController.myWuJiang[index4].Attribute.mMaxHp;
                                                    if ((double)hpRate < (double)minHpRate)
                                                        minHpRate = hpRate;
                                                }
                                            }
                                            if ((double)minHpRate < (double)skillAiSingleDamage.mHP / 100.0)
                                                damagePassed = true;
                                        }
                                        if (!this.mController.matchWuJiang[index2].mIsChangeWJWait & damagePassed && !this.mController.matchWuJiang[index2].GetAI().ParamIsTrue("EnableMingJiang") && (this.mController.matchWuJiang[index2].GetFSM().CurrentState().StateType() != 5 && !this.mController.matchWuJiang[index2].IsChenMo) && (!this.mController.matchWuJiang[index2].IsInYingKong() && skill.IsReady) && (double)freeEnergy >= (double)skill.SkillEnergyValue)
                                        {
                                            this.mController.matchWuJiang[index2].GetAI().SetParam("EnableMingJiang", (object)true);
                                            return;
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
                // Stops after the current level when a trigger window is pending. In practice this
                // limits the pass to priority 1.
                if (triggerPending != 0)
                    break;
            }
            // When only one unit is left across active and backup, or at least 10 energy is free,
            // the first ready active unit is flagged whatever its AI properties say.
            if (this.mController.matchLiveCount + this.mController.matchLiveBackupCount == 1 || (double)freeEnergy >= 10.0)
            {
                for (int index = 0; index < 3; ++index)
                {
                    if (this.mController.matchWuJiang[index] != null && !this.mController.matchWuJiang[index].IsInDead)
                    {
                        Player.SkillCD skill = this.mController.matchWuJiang[index].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                        if (skill != null && !this.mController.matchWuJiang[index].mIsChangeWJWait && !this.mController.matchWuJiang[index].GetAI().ParamIsTrue("EnableMingJiang") && (this.mController.matchWuJiang[index].GetFSM().CurrentState().StateType() != 5 && !this.mController.matchWuJiang[index].IsChenMo) && (!this.mController.matchWuJiang[index].IsInYingKong() && skill.IsReady) && (double)freeEnergy >= (double)skill.SkillEnergyValue)
                        {
                            this.mController.matchWuJiang[index].GetAI().SetParam("EnableMingJiang", (object)true);
                            return;
                        }
                    }
                }
            }
            // Skills without any AI properties never match a priority level, so this is where they
            // get flagged once ready.
            for (int index = 0; index < 3; ++index)
            {
                if (this.mController.matchWuJiang[index] != null && !this.mController.matchWuJiang[index].IsInDead)
                {
                    Player.SkillCD skill = this.mController.matchWuJiang[index].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                    if (skill != null && skill.Skill.mListSkillAIPoperty.Count == 0 && (!this.mController.matchWuJiang[index].mIsChangeWJWait && !this.mController.matchWuJiang[index].GetAI().ParamIsTrue("EnableMingJiang") && (this.mController.matchWuJiang[index].GetFSM().CurrentState().StateType() != 5 && !this.mController.matchWuJiang[index].IsChenMo) && (!this.mController.matchWuJiang[index].IsInYingKong() && skill.IsReady)) && (double)freeEnergy >= (double)skill.SkillEnergyValue)
                    {
                        this.mController.matchWuJiang[index].GetAI().SetParam("EnableMingJiang", (object)true);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Points the main command unit at myWuJiang[index] on request. The timer is reset to 0, so
        /// automatic picking waits a full 5 s before overriding this choice.
        /// </summary>
        public void ForceAIJiHUo(int index)
        {
            this.mCurJiHuoWJ = this.mController.myWuJiang[index];
            if (this.mCurJiHuoWJ == null || this.mCurJiHuoWJ.IsInDead)
            {
                this.mCurJiHuoWJ = (WuJiang)null;
                Debug.Log((object)"集火的武将为空，或者已经死亡，切换失败");
            }
            else
            {
                this.mJiHuoCDTime = 0.0f;
                this.mController.matchWuJiang[this.MainCommandIndex].Target = (Unit)this.mCurJiHuoWJ;
            }
        }

        /// <summary>
        /// Once the timer reaches 5 s, targets the living myWuJiang unit with the lowest absolute
        /// current HP. The earlier slot wins a tie, so HPs 800, 450 and 450 pick slot 1. The timer
        /// is not reset here, so the pick repeats every frame until DoJiHuo or ForceAIJiHUo lowers
        /// it.
        /// </summary>
        public void UpdateSelectTarget()
        {
            if (this.StopAIJiHuo)
                return;
            this.mJiHuoCDTime += Time.unscaledDeltaTime;
            if ((double)this.mJiHuoCDTime < 5.0)
                return;
            this.mCurJiHuoWJ = (WuJiang)null;
            for (int index = 0; index < 3; ++index)
            {
                if (this.mCurJiHuoWJ == null)
                {
                    if (this.mController.myWuJiang[index] != null && !this.mController.myWuJiang[index].IsDie)
                        this.mCurJiHuoWJ = this.mController.myWuJiang[index];
                }
                else if (this.mController.myWuJiang[index] != null && !this.mController.myWuJiang[index].IsDie && this.mController.myWuJiang[index].Attribute.mCurHp < this.mCurJiHuoWJ.Attribute.mCurHp)
                    this.mCurJiHuoWJ = this.mController.myWuJiang[index];
            }
            if (this.mCurJiHuoWJ == null)
                return;
            this.mController.matchWuJiang[this.MainCommandIndex].Target = (Unit)this.mCurJiHuoWJ;
        }

        /// <summary>
        /// Requests a server switch for matchWuJiang[index]. Only a null slot is rejected. Marking
        /// the request pending makes UpdateChangeWJ resend it every 3 s until DoChangeWJ confirms
        /// it.
        /// </summary>
        public void ForceAIChangeWJ(int index)
        {
            this.RequestSwitchWJ = this.mController.matchWuJiang[index];
            if (this.RequestSwitchWJ == null)
            {
                Debug.Log((object)"切换的武将位空，或者已经死亡，切换失败");
                return;
            }
            this.mIsSendServerSwitch = true;
            this.mController.GetComponent<ChangeWuJiangComponent>().RequestChangeWJ(this.mController.matchWuJiang[0].ParentPlayerGUID, this.RequestSwitchWJ.GuidFromServer);
            this.mSendServerTime = 0.0f;
        }

        /// <summary>
        /// Resends a pending request, keeps the healthier backup in slot 3, and starts a new switch
        /// when the rules for the battle type call for one. At most one request is in flight,
        /// because each branch checks mIsSendServerSwitch.
        /// </summary>
        private void UpdateChangeWJ()
        {
            if (this.mIsSendServerSwitch && this.RequestSwitchWJ != null)
            {
                this.mSendServerTime += Time.unscaledDeltaTime;
                // Resends the pending request every 3 s. The frame that resends returns early and
                // makes no other switching decision.
                if ((double)this.mSendServerTime >= 3.0)
                {
                    this.mController.GetComponent<ChangeWuJiangComponent>().RequestChangeWJ(this.mController.matchWuJiang[0].ParentPlayerGUID, this.RequestSwitchWJ.GuidFromServer);
                    this.mSendServerTime = 0.0f;
                    return;
                }
            }
            if (this.StopAIChange)
                return;
            // Swaps the backups when slot 3 is dead, or has a lower HP fraction than a living slot
            // 4. For example, 200/1000 in slot 3 against 600/1200 in slot 4 swaps them.
            if (this.mController.matchWuJiang[3] != null && this.mController.matchWuJiang[4] != null && !this.mController.matchWuJiang[4].IsInDead && (this.mController.matchWuJiang[3].IsInDead || (double)this.mController.matchWuJiang[3].Attribute.mCurHp / (double)this.mController.matchWuJiang[3].Attribute.mMaxHp < (double)this.mController.matchWuJiang[4].Attribute.mCurHp / (double)this.mController.matchWuJiang[4].Attribute.mMaxHp))
            {
                WuJiang swap = this.mController.matchWuJiang[3];
                this.mController.matchWuJiang[3] = this.mController.matchWuJiang[4];
                this.mController.matchWuJiang[4] = swap;
            }
            // In the two arena types, only dead active units are replaced, and only while a backup
            // remains and slot 3 has HP left.
            if (this.mController.GetType() == BattleType.BTTYPE_ARENA_L || this.mController.GetType() == BattleType.BTTYPE_ARENA_O)
            {
                if (this.mController.matchLiveBackupCount != 0 && !this.mIsSendServerSwitch && this.mController.matchWuJiang[3].Attribute.mCurHp > 0)
                {
                    for (int index = 0; index < 3; ++index)
                    {
                        if (this.mController.matchWuJiang[index] != null && this.mController.matchWuJiang[index].IsDie)
                        {
                            this.mIsSendServerSwitch = true;
                            this.mSendServerTime = 0.0f;
                            this.RequestSwitchWJ = this.mController.matchWuJiang[index];
                            this.mController.GetComponent<ChangeWuJiangComponent>().RequestChangeWJ(this.mController.matchWuJiang[0].ParentPlayerGUID, this.mController.matchWuJiang[index].GuidFromServer);
                            break;
                        }
                    }
                }
            }
            else if (this.mController.matchLiveBackupCount != 0 && !this.mIsSendServerSwitch && this.mController.matchWuJiang[3].Attribute.mCurHp >= Singleton<BattleRobotAIPropery>.GetSingleton().mRobotChangeCome * this.mController.matchWuJiang[3].Attribute.mMaxHp)
            {
                for (int index = 0; index < 3; ++index)
                {
                    if (this.mController.matchWuJiang[index] != null && this.mController.matchWuJiang[index].Attribute.mCurHp <= Singleton<BattleRobotAIPropery>.GetSingleton().mRobotChangeOut * this.mController.matchWuJiang[index].Attribute.mMaxHp)
                    {
                        this.mIsSendServerSwitch = true;
                        this.mSendServerTime = 0.0f;
                        this.RequestSwitchWJ = this.mController.matchWuJiang[index];
                        this.mController.GetComponent<ChangeWuJiangComponent>().RequestChangeWJ(this.mController.matchWuJiang[0].ParentPlayerGUID, this.mController.matchWuJiang[index].GuidFromServer);
                        break;
                    }
                }
            }
            else if (this.mController.matchLiveBackupCount != 0 && !this.mIsSendServerSwitch && this.mController.matchWuJiang[3].Attribute.mCurHp >= Singleton<BattleRobotAIPropery>.GetSingleton().mRobotChangeComeMust * this.mController.matchWuJiang[3].Attribute.mMaxHp)
            {
                for (int index = 0; index < 3; ++index)
                {
                    if (this.mController.matchWuJiang[index] != null && this.mController.matchWuJiang[index].IsDie)
                    {
                        this.mIsSendServerSwitch = true;
                        this.mSendServerTime = 0.0f;
                        this.RequestSwitchWJ = this.mController.matchWuJiang[index];
                        this.mController.GetComponent<ChangeWuJiangComponent>().RequestChangeWJ(this.mController.matchWuJiang[0].ParentPlayerGUID, this.mController.matchWuJiang[index].GuidFromServer);
                        break;
                    }
                }
            }
            // Last resort: when no active unit is alive but backups remain, a switch is requested
            // for slot 0.
            if (this.mController.matchLiveCount != 0 || this.mController.matchLiveBackupCount == 0 || this.mIsSendServerSwitch)
                return;
            this.mIsSendServerSwitch = true;
            this.mSendServerTime = 0.0f;
            this.RequestSwitchWJ = this.mController.matchWuJiang[0];
            this.mController.GetComponent<ChangeWuJiangComponent>().RequestChangeWJ(this.mController.matchWuJiang[0].ParentPlayerGUID, this.mController.matchWuJiang[0].GuidFromServer);
        }

        /// <summary>
        /// While IsUpdateAvoid is set, this checks every 20th frame whether the main unit's FSM
        /// state type is 1. When it is, the check stops and the unit's AI is switched back on.
        /// </summary>
        private void UpdateAvoidAttack()
        {
            if (!this.IsUpdateAvoid)
                return;
            ++this.UpdateAvoidFrameDelta;
            if (this.UpdateAvoidFrameDelta < 20)
                return;
            this.UpdateAvoidFrameDelta = 0;
            if (this.mController.matchWuJiang[this.MainCommandIndex].GetFSM().CurrentState().StateType() != 1)
                return;
            this.IsUpdateAvoid = false;
            this.mController.matchWuJiang[this.MainCommandIndex].GetAI().Enable = true;
        }

        /// <summary>
        /// Order per frame: energy regeneration, the blink timer, switching, target picking outside
        /// the two arena types, MINJIANG decisions, then the avoid check. All timers use unscaled
        /// time.
        /// </summary>
        public void Update()
        {
            if (!this.mIsStart || this.mIsPause)
                return;
            // Energy regenerates only while BaseController.mPauseEnergyDeltaTime is zero or below.
            // The timer restarts from 0 rather than keeping the overshoot. For example, an
            // interval of 1 s with a value of 1 adds about 1 energy per second while below max.
            if ((double)BaseController.mPauseEnergyDeltaTime <= 0.0)
            {
                this.mEnergyRecoverTime += Time.unscaledDeltaTime;
                if ((double)this.mEnergyRecoverTime >= (double)Singleton<FightCfg>.GetSingleton().mEnergyRecoverTime)
                {
                    this.mEnergyRecoverTime = 0.0f;
                    if ((double)this.mRobotPlayer.Attribute.mCurEnergy < (double)this.mRobotPlayer.Attribute.mMaxEnergy)
                        this.mRobotPlayer.ModifyEnergy((float)Singleton<FightCfg>.GetSingleton().mEnergyRecoverVal, false);
                }
            }
            this.mBlinkCDTime += Time.unscaledDeltaTime;
            this.UpdateChangeWJ();
            if (this.mController.GetType() != BattleType.BTTYPE_ARENA_L && this.mController.GetType() != BattleType.BTTYPE_ARENA_O)
                this.UpdateSelectTarget();
            this.UpdateMJControl();
            this.UpdateAvoidAttack();
        }

        /// <summary>
        /// Decides whether src should use its MINJIANG skill against a group of enemies. It returns
        /// true when it has flagged the unit or cast the skill directly. curEnergy is the caller's
        /// free energy, and a value of 10 or more skips the rate rolls.
        /// </summary>
        public bool AttackMingJiang(WuJiang src, SkillAIRangeDamage skillAIRangeDamage, int curEnergy)
        {
            WuJiang target = src.Target as WuJiang;
            Player.SkillCD skill = src.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
            if (skill == null)
                return false;
            // Anchor 1 measures the area in src's local space, whose forward axis is z, counting
            // living myWuJiang units inside it. Range type 0 is a circle of radius mRangeParam[0]
            // centred mAnchorOffset ahead. Range type 1 is a box mRangeParam[0] long and
            // mRangeParam[1] wide.
            if (skillAIRangeDamage.mAnchor == 1)
            {
                int enemyCount = 0;
                for (int index = 0; index < 3; ++index)
                {
                    if (this.mController.myWuJiang[index] != null && !this.mController.myWuJiang[index].IsInDead)
                    {
                        Vector3 localPos = src.GetDynamicModel().GetTransform().InverseTransformPoint(this.mController.myWuJiang[index].GetPosition());
                        if (skillAIRangeDamage.mRangeType == 0)
                        {
                            // Circle example: with offset 3 and radius 2, an enemy at local (1, 0,
                            // 4) is at squared distance 2 ≤ 4 and is counted. The local y is not
                            // zeroed, so a height difference also adds to the distance.
                            if ((double)(localPos - new Vector3(0.0f, 0.0f, skillAIRangeDamage.mAnchorOffset)).sqrMagnitude <= (double)skillAIRangeDamage.mRangeParam[0] * (double)skillAIRangeDamage.mRangeParam[0])
                                ++enemyCount;
                        }
                        else if (skillAIRangeDamage.mRangeType == 1)
                        {
                            // Box example: with length 6, width 4 and offset 3, the box spans x
                            // from −2 to 2 and z from 0 to 6. Local y is ignored.
                            Vector3 min = new Vector3(-skillAIRangeDamage.mRangeParam[1] / 2f, 0.0f, skillAIRangeDamage.mAnchorOffset - skillAIRangeDamage.mRangeParam[0] / 2f);
                            Vector3 max = new Vector3(skillAIRangeDamage.mRangeParam[1] / 2f, 0.0f, skillAIRangeDamage.mAnchorOffset + skillAIRangeDamage.mRangeParam[0] / 2f);
                            if ((double)localPos.x <= (double)max.x && (double)localPos.x >= (double)min.x && ((double)localPos.z <= (double)max.z && (double)localPos.z >= (double)min.z))
                                ++enemyCount;
                        }
                    }
                }
                // Exactly mEnemyCount enemies use mEqualRate and more than that use mThanRate.
                // Either roll is skipped at 10 or more energy.
                if (enemyCount == (int)skillAIRangeDamage.mEnemyCount && (UnityEngine.Random.Range(0, 100) < (int)skillAIRangeDamage.mEqualRate || (double)curEnergy >= 10.0) || enemyCount > (int)skillAIRangeDamage.mEnemyCount && (UnityEngine.Random.Range(0, 100) < (int)skillAIRangeDamage.mThanRate || (double)curEnergy >= 10.0))
                {
                    if (!src.mIsChangeWJWait && !src.GetAI().ParamIsTrue("EnableMingJiang") && (src.GetFSM().CurrentState().StateType() != 5 && !src.IsChenMo) && (!src.IsInYingKong() && skill.IsReady) && (double)curEnergy >= (double)skill.SkillEnergyValue)
                    {
                        src.GetAI().SetParam("EnableMingJiang", (object)true);
                        return true;
                    }
                }
                else if (enemyCount < (int)skillAIRangeDamage.mEnemyCount)
                {
                    for (int index1 = 0; index1 < 3; ++index1)
                    {
                        if (this.mController.myWuJiang[index1] != null && !this.mController.myWuJiang[index1].IsInDead)
                        {
                            enemyCount = 1;
                            Vector3 posInSelfOrigin = src.GetDynamicModel().GetTransform().InverseTransformPoint(this.mController.myWuJiang[index1].GetPosition());
                            for (int index2 = 0; index2 < 3; ++index2)
                            {
                                if (index1 != index2 && this.mController.myWuJiang[index2] != null && !this.mController.myWuJiang[index2].IsInDead)
                                {
                                    Vector3 localPos = src.GetDynamicModel().GetTransform().InverseTransformPoint(this.mController.myWuJiang[index2].GetPosition());
                                    if (skillAIRangeDamage.mRangeType == 0)
                                    {
                                        if ((double)(localPos - new Vector3(posInSelfOrigin.x, 0.0f, posInSelfOrigin.z + skillAIRangeDamage.mAnchorOffset)).sqrMagnitude <= (double)skillAIRangeDamage.mRangeParam[0] * (double)skillAIRangeDamage.mRangeParam[0])
                                            ++enemyCount;
                                    }
                                    else if (skillAIRangeDamage.mRangeType == 1)
                                    {
                                        Vector3 min = new Vector3(posInSelfOrigin.x - skillAIRangeDamage.mRangeParam[1] / 2f, 0.0f, posInSelfOrigin.z + skillAIRangeDamage.mAnchorOffset - skillAIRangeDamage.mRangeParam[0] / 2f);
                                        Vector3 max = new Vector3(posInSelfOrigin.x + skillAIRangeDamage.mRangeParam[1] / 2f, 0.0f, posInSelfOrigin.z + skillAIRangeDamage.mAnchorOffset + skillAIRangeDamage.mRangeParam[0] / 2f);
                                        if ((double)localPos.x <= (double)max.x && (double)localPos.x >= (double)min.x && ((double)localPos.z <= (double)max.z && (double)localPos.z >= (double)min.z))
                                            ++enemyCount;
                                    }
                                }
                            }
                            // On success the skill is cast at once through UseSkill instead of
                            // setting the flag. This needs blink to be enabled, the mBlinkRate
                            // roll or 10 energy, and enough energy for both the skill and the
                            // robot's BlinkEnergyConsume.
                            if (this.mIsOpenBlink && enemyCount >= (int)skillAIRangeDamage.mEnemyCount && ((UnityEngine.Random.Range(0, 100) < (int)skillAIRangeDamage.mBlinkRate || (double)curEnergy >= 10.0) && (!src.mIsChangeWJWait && !src.GetAI().ParamIsTrue("EnableMingJiang") && (src.GetFSM().CurrentState().StateType() != 5 && !src.IsChenMo) && (!src.IsInYingKong() && skill.IsReady)) && (double)curEnergy >= (double)skill.SkillEnergyValue + (double)this.mRobotPlayer.BlinkEnergyConsume))
                            {
                                src.UseSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG, false);
                                return true;
                            }
                        }
                    }
                }
            }
            else if (skillAIRangeDamage.mAnchor == 2 && target != null)
            {
                if (skillAIRangeDamage.mRangeType != 0)
                    return false;
                int enemyCount = 0;
                for (int index = 0; index < 3; ++index)
                {
                    if (this.mController.myWuJiang[index] != null && !this.mController.myWuJiang[index].IsInDead && (double)(this.mController.myWuJiang[index].GetPosition() - target.GetPosition()).sqrMagnitude <= (double)skillAIRangeDamage.mRangeParam[0] * (double)skillAIRangeDamage.mRangeParam[0])
                        ++enemyCount;
                }
                if ((enemyCount == (int)skillAIRangeDamage.mEnemyCount && (UnityEngine.Random.Range(0, 100) < (int)skillAIRangeDamage.mEqualRate || (double)curEnergy >= 10.0) || enemyCount > (int)skillAIRangeDamage.mEnemyCount && (UnityEngine.Random.Range(0, 100) < (int)skillAIRangeDamage.mThanRate || (double)curEnergy >= 10.0)) && (!src.mIsChangeWJWait && !src.GetAI().ParamIsTrue("EnableMingJiang") && (src.GetFSM().CurrentState().StateType() != 5 && !src.IsChenMo) && (!src.IsInYingKong() && skill.IsReady) && (double)curEnergy >= (double)skill.SkillEnergyValue))
                {
                    src.GetAI().SetParam("EnableMingJiang", (object)true);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// No random choice is made. The loop does not stop at the first match, so every living
        /// active unit is switched to EAI_1 and MainCommandIndex ends on the highest living slot.
        /// If none is alive, nothing changes.
        /// </summary>
        private void RandomSwitchMain()
        {
            for (int index = 0; index < 3; ++index)
            {
                if (this.mController.matchWuJiang[index] != null && !this.mController.matchWuJiang[index].IsInDead)
                {
                    this.MainCommandIndex = index;
                    this.mController.matchWuJiang[index].ChangeAI(EAiType.EAI_1);
                }
            }
        }

        /// <summary>
        /// Called when a switch arrives, and ignored unless a request is pending. It clears the
        /// request state, charges the switch cost to the robot's energy in local battles only, and
        /// then has the controller recalculate the battle result.
        /// </summary>
        public void DoChangeWJ(MsgChangeWJNew wjData, WuJiang up, WuJiang down)
        {
            if (!this.mIsSendServerSwitch)
                return;
            this.mIsSendServerSwitch = false;
            this.mSendServerTime = 0.0f;
            this.RequestSwitchWJ = (WuJiang)null;
            if (!GameManager.GetSingleton().IsServerRealPVP)
                this.mRobotPlayer.ModifyEnergy((float)-Singleton<MatchPlayerManager>.GetSingleton().GetChangeWJConsume((int)wjData.guid, up, down), false);
            this.mController.CalculateBattleResult();
        }

        /// <summary>
        /// In local battles, blinking costs the robot its BlinkEnergyConsume. With IsServerRealPVP,
        /// nothing is deducted here.
        /// </summary>
        public void DoBlink()
        {
            if (GameManager.GetSingleton().IsServerRealPVP)
                return;
            this.mRobotPlayer.ModifyEnergy((float)-this.mRobotPlayer.BlinkEnergyConsume, false);
        }

        /// <summary>
        /// After a pick is carried out, the timer drops to minus a random amount, so the next pick
        /// waits 5 s plus that amount. For example, a draw of 3 gives −3 and about 8 s. After the
        /// last-time event it drops only to 0.
        /// </summary>
        public void DoJiHuo()
        {
            if (this.mIsLastTimeJiHuo)
                this.mJiHuoCDTime = 0.0f;
            else
                this.mJiHuoCDTime = (float)-UnityEngine.Random.Range(Singleton<BattleRobotAIPropery>.GetSingleton().mJiHuoRobotX, Singleton<BattleRobotAIPropery>.GetSingleton().mJiHuoRobotY);
            this.mCurJiHuoWJ = (WuJiang)null;
            --this.mJiHuoNum;
        }

        /// <summary>
        /// Runs once per Begin, guarded by mIsStart. It disables and idles every occupied slot,
        /// unregisters the events, and nulls the receiver and controller, so Update does nothing
        /// afterwards. A final expression may play after a fixed 2 s delay.
        /// </summary>
        public void End()
        {
            if (!this.mIsStart)
                return;
            for (int index = 0; index < 5; ++index)
            {
                if (this.mController.matchWuJiang[index] != null)
                {
                    this.mController.matchWuJiang[index].GetAI().Enable = false;
                    this.mController.matchWuJiang[index].ResetToIdle();
                }
            }
            this.mEventReceiver.UnregisterEvent(EEventName.EN_Battle_LastTime);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_ENTER_MINGJIANG_SUCCESS);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_ENTER_FollowUpSkill);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_SEND_BIAOQING_SELF);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_JIHUO_SELF_SUCCESS);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_BLINK);
            this.mEventReceiver = (EventReceiver)null;
            this.mIsStart = false;
            this.mController = (PVPBaseController)null;
            if (UnityEngine.Random.Range(0, 100) >= Singleton<BattleRobotAIPropery>.GetSingleton().mRobotTalkRate)
                return;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBiaoqingUI>().PlayDelay(this.mRobotPlayer.TargetGuid, UnityEngine.Random.Range(0, 6), 2f);
        }

        /// <summary>
        /// Clears all three stop flags and sets IsOpenJiHuo. It then posts EN_SHOW_BACKUP_CHANGE
        /// and EN_ENABLE_CHANGE, with no parameters attached.
        /// </summary>
        public void RestoreAllAI()
        {
            this.IsOpenJiHuo = true;
            this.StopAIJiHuo = false;
            this.StopAIChange = false;
            this.StopAIMingJiang = false;
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHOW_BACKUP_CHANGE));
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ENABLE_CHANGE));
        }
    }
}
