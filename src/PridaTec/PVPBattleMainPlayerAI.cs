/*
 * Automates the controlling side's fighters in a PVP battle. Begin loads activation counters and
 * subscribes to four battle events. OnEvent then turns enemy special-skill casts into timed
 * trigger windows and blink estimates, and handles deaths. While the AI is started and not paused,
 * each Update runs backup switching, target reselection outside the two arena types, special-skill
 * activation and the avoid check, in that order. Activation mostly sets the fighter AI's
 * EnableMingJiang flag rather than casting, and only energy not already committed to flagged
 * fighters counts as spare. Server replies arrive through DoChangeWJ and DoJiHuo, and End
 * unregisters the events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class PVPBattleMainPlayerAI : IComponent
    {
        private List<Vector3> mListCanBlinkPoint = new List<Vector3>();
        /// <summary>
        /// Blink points after the constructor snaps them to the ground. This is the same list
        /// object the caller passed in, and it is handed to every BlinkInfo.Calculate call.
        /// </summary>
        private List<Vector3> mListAllBlinkPoint = null;

        private List<WuJiang> mListNeedBlinkWJ = new List<WuJiang>();

        /// <summary>
        /// Seconds mJiHuoCDTime must reach before UpdateSelectTarget picks a new target. Reaching
        /// it does not reset the timer, so the pick repeats every frame until DoJiHuo lowers the
        /// timer again.
        /// </summary>
        private const float SelectTimeLong = 5f; //间隔时间 
        /// <summary>
        /// Checked by Update together with mIsStart; while true, every per-frame step is skipped.
        /// </summary>
        bool mIsPause = false;

        bool mIsStart = false;

        /// <summary>
        /// Supplies both fighter arrays. myWuJiang holds this side's fighters in slots 0–2 and
        /// backups in slots 3 and 4; matchWuJiang holds the opponents in slots 0–2. End sets it to
        /// null.
        /// </summary>
        private PVPBaseController mController;


        /// <summary>
        /// Counts Update calls, not time, so the check in UpdateAvoidAttack runs once every 20
        /// frames whatever the frame rate.
        /// </summary>
        private int UpdateAvoidFrameDelta = 0;
        private bool IsUpdateAvoid = false;

        /// <summary>
        /// Unscaled seconds since the last activation reset. Begin and DoJiHuo can start it
        /// negative, which delays the next retarget by that many seconds.
        /// </summary>
        public float mJiHuoCDTime = 0f;
        /// <summary>
        /// Begin sets it from config. The last-time event raises it to int.MaxValue, and each
        /// DoJiHuo call lowers it by one.
        /// </summary>
        private int mJiHuoNum = 0;  //可激活次数
        /// <summary>
        /// Begin clears it when CommonUtils.ReachCondition(100) returns false; nothing in this
        /// class sets it back to true.
        /// </summary>
        public bool IsOpenJiHuo = true;
        /// <summary>
        /// Opponent chosen by the last retarget; cleared at the start of each retarget and in
        /// DoJiHuo.
        /// </summary>
        private WuJiang mCurJiHuoWJ = null;

        /// <summary>
        /// These three fields describe one pending backup-switch request. While the flag is set, no
        /// new request is made; the timer drives a resend every 3 seconds; DoChangeWJ clears all
        /// three.
        /// </summary>
        private bool mIsSendServerSwitch = false;
        private float mSendServerTime = 0f;
        private WuJiang RequestSwitchWJ = null;

        /// <summary>
        /// Set once by EN_Battle_LastTime and never cleared here. It makes DoJiHuo reset the timer
        /// to 0 instead of to a negative random delay.
        /// </summary>
        bool mIsLastTimeJiHuo = false; //是否是最后60s

        private float mBlinkCDTime = 0f; //闪现cd

        /// <summary>
        /// Holds at most one BlinkInfo per enemy server GUID: a repeat cast replaces the old entry,
        /// and the unit's death removes it.
        /// </summary>
        private List<BlinkInfo> mListMJWuJiang = new List<BlinkInfo>();
        //所有已经触发的list
        private List<TriggerInfo> mListSkillTrigger = new List<TriggerInfo>();
        /// <summary>
        /// Unscaled seconds since the last full activation evaluation. UpdateMJControl runs the
        /// heavy checks only after it passes 1.25, then resets it to 0 and drops the overshoot.
        /// </summary>
        float mLastMJTimeLong = 0;
        /// <summary>
        /// Created in Begin with OnEvent as its callback, and released in End.
        /// </summary>
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Decided once in the constructor. It gates the blink estimates made for enemy casts and
        /// the blink branch of AttackMingJiang.
        /// </summary>
        private bool mIsOpenBlink;  //开启闪现计算
        
        /// <summary>
        /// Snaps every candidate blink point to the ground before storing the list. A hit sets y to
        /// 0.2 above the hit point: a point at y 5 over ground at y 1.3 becomes y 1.5. A miss
        /// leaves the point unchanged and logs an error. The caller's list is edited in place and
        /// kept by reference.
        /// </summary>
        public PVPBattleMainPlayerAI(PVPBaseController controller, List<Vector3> allCanBlinkPoint)
        {
            for (int i = 0; i < allCanBlinkPoint.Count; i++)
            {
                // Vector3 is a struct, so the edited copy must be written back into the list for
                // the change to stick.
                Vector3 blinkPos = allCanBlinkPoint[i];
                RaycastHit hit;
                // The ray starts at the point itself and goes straight down for at most 100 units
                // against the GroundColl layer only, so ground above the point or further below is
                // not found.
                if (Physics.Raycast(blinkPos, Vector3.down, out hit, 100, LayerMask.GetMask("GroundColl")))
                {
                    blinkPos.y = hit.point.y + 0.2f;
                    allCanBlinkPoint[i] = blinkPos;
                }
                else
                {
                    Debug.LogError("AI Blink Touch floor fail!!!  Pos: " + blinkPos.ToString());
                }
            }

            mListAllBlinkPoint = allCanBlinkPoint;
            mController = controller;
            mIsOpenBlink = CommonUtils.ReachCondition(100);
        }

        /// <summary>
        /// Must run before Update does anything, because Update returns while mIsStart is false. It
        /// reloads counters from config, clears any pending switch request and all blink entries,
        /// and subscribes to the four events that End later unregisters.
        /// </summary>
        public void Begin()
        {
            mIsStart = true;
            mJiHuoNum = Singleton<FightCfg>.GetSingleton().mJiHuoNum;
            // The first timer value is the configured cooldown minus the initial cooldown minus a
            // random delay between the robot bounds. With cooldown 30, initial 20 and a draw of 3,
            // the timer starts at 7. That is already past the 5-second threshold, so the first
            // Update retargets at once. A negative start instead waits that many extra seconds.
            mJiHuoCDTime = Singleton<FightCfg>.GetSingleton().mJiHuoCD - Singleton<FightCfg>.GetSingleton().mJiHuoInitCD - UnityEngine.Random.Range(Singleton<BattleRobotAIPropery>.GetSingleton().mJiHuoRobotX, Singleton<BattleRobotAIPropery>.GetSingleton().mJiHuoRobotY);  //让机器人第一次激活时做好准备

            if (!CommonUtils.ReachCondition(100))
            {
                IsOpenJiHuo = false;
            }

            mIsSendServerSwitch = false;
            mSendServerTime = 0f;
            RequestSwitchWJ = null;

            // mListSkillTrigger is not cleared here, so trigger windows from an earlier start
            // remain until they age out.
            mListMJWuJiang.Clear();


            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_LastTime);
            mEventReceiver.RegisterEvent(EEventName.EN_ENTER_MINGJIANG_SUCCESS);
            mEventReceiver.RegisterEvent(EEventName.EN_ENTER_FollowUpSkill);
            mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
        }

        /// <summary>
        /// Handles the four subscribed events. It returns true for every event, including any other
        /// name, which simply falls through the switch.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName evtName = evt.GetName();
            switch (evtName)
            {
                case EEventName.EN_Battle_LastTime:
                    {
                        // Lifts the limit on activation count and makes DoJiHuo reset the timer
                        // straight to zero.
                        mIsLastTimeJiHuo = true;
                        mJiHuoNum = int.MaxValue;
                    }
                    break;
                case EEventName.EN_ENTER_MINGJIANG_SUCCESS:
                    {
                        WuJiang wujiang = evt.GetParam("wujiang") as WuJiang;
                        bool isTrigger = false;

                        // Only casts by fighters whose owning player is not the main player create
                        // trigger windows; the main player's own casts are handled further down.
                        if (wujiang != null && wujiang.ParentPlayerGUID != PlayState.mainPlayer.Attribute.mGuid)
                        {
                            Player.SkillCD skill = wujiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                            if (skill != null)
                            {
                                // Random.Range(0, 100) on integers returns 0 to 99, and the test
                                // is rate >= roll. A rate of 30 therefore fires on 31 of 100
                                // rolls, and a rate of 100 or more always fires. A rate of 0 is
                                // excluded before the roll.
                                if (skill.Skill.AIBreakRate != 0 && skill.Skill.AIBreakRate >= UnityEngine.Random.Range(0, 100))
                                {//是否需要触发打断
                                    // A window for the same skill uId is added only once while it
                                    // is live, so repeated casts of one skill do not stack
                                    // windows.
                                    TriggerInfo t = mListSkillTrigger.Find(xxx => xxx.mSkillCfg != null && xxx.mSkillCfg.uId == skill.Skill.uId);
                                    if (t == null)
                                    {
                                        // Records the caster, the caster's target, the skill
                                        // config and the break begin and end times.
                                        // UpdateMJControl ages the window and drops it after the
                                        // end time.
                                        mListSkillTrigger.Add(new TriggerInfo(wujiang, wujiang.Target as WuJiang, skill.Skill, skill.Skill.BreakBegin, skill.Skill.BreakEnd));    
                                    }
                                    
                                    isTrigger = true;
                                }

                                // Defense uses its own roll with the same rate >= roll rule.
                                // isTrigger is reset here so that the break result does not carry
                                // into the defense decision.
                                if (skill.Skill.AIDefenseType != 0 && skill.Skill.AIDefenseDamageRate >= UnityEngine.Random.Range(0, 100))
                                {//是否需要防御
                                    WuJiang target = wujiang.Target as WuJiang;
                                    isTrigger = false;

                                    // Defense type 1 always arms. Otherwise, AITargetType 1 needs
                                    // only a target, and AITargetType 2 also needs the target to
                                    // hold the lowest health fraction among the living
                                    // matchWuJiang.
                                    if (skill.Skill.AIDefenseType == 1)
                                    {
                                        isTrigger = true;
                                    }
                                    else if (skill.Skill.AITargetType == 1 && target != null)
                                    {
                                        isTrigger = true;
                                    }
                                    else if (skill.Skill.AITargetType == 2 && target != null)
                                    {
                                        int j;
                                        for (j = 0; j < 3; j++)
                                        {
                                            // Breaks at the first living matchWuJiang whose health
                                            // fraction is below the target's; empty or dead slots
                                            // are skipped. A target at 0.4 against slots at 0.5,
                                            // 0.6 and 0.7 never breaks. Against 0.3 in slot 1, it
                                            // breaks with j at 1.
                                            if (mController.matchWuJiang[j] != null && !mController.matchWuJiang[j].IsInDead)
                                            {
                                                if ((float)target .Attribute .mCurHp / target.Attribute.mMaxHp > (float)mController.matchWuJiang[j].Attribute.mCurHp / mController.matchWuJiang[j].Attribute.mMaxHp)
                                                {
                                                    break;
                                                }
                                            }
                                        }

                                        // Only a loop that runs to the end, leaving j at 3, keeps
                                        // the defense armed. A break on any slot clears
                                        // isTrigger.
                                        if (j != 3)
                                        {
                                            isTrigger = false;
                                        }
                                    }

                                    if (isTrigger)
                                    {
                                        // The lookup matches on skill uId alone, so if a break
                                        // window for this skill was just added above, no defense
                                        // window is added.
                                        TriggerInfo t = mListSkillTrigger.Find(xxx => xxx.mSkillCfg != null && xxx.mSkillCfg.uId == skill.Skill.uId);
                                        if (t == null)
                                        {
                                            mListSkillTrigger.Add(new TriggerInfo(wujiang, wujiang.Target as WuJiang, skill.Skill, skill.Skill.AIDefenseBegin, skill.Skill.AIDefenseEnd));
                                        }
                                    }
                                }
                            }

                        }
                        // For the main player's own fighters the cast has begun, so the
                        // EnableMingJiang flag set by the activation logic is cleared. This frees
                        // the fighter for later activations and removes its cost from the energy
                        // UpdateMJControl treats as reserved.
                        if (wujiang != null && wujiang.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid)
                        {
                            wujiang.GetAI().SetParam("EnableMingJiang", false);
                        }
                        else if (wujiang != null && wujiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) != null && mIsOpenBlink)
                        {//进入名将技开始计算闪现
                            // Any earlier estimate for the same enemy server GUID is dropped, so
                            // only the latest cast is kept. The new estimate is computed against
                            // this side's fighters.
                            BlinkInfo b = mListMJWuJiang.Find(xxx => xxx.mWuJiang.GuidFromServer == wujiang.GuidFromServer);
                            if (b != null)
                            {
                                mListMJWuJiang.Remove(b);
                            }

                            b = new BlinkInfo(wujiang);
                            b.Calculate(mListAllBlinkPoint, mController.myWuJiang);
                            mListMJWuJiang.Add(b);
                        }

                    }
                    break;
                case EEventName.EN_ENTER_FollowUpSkill:
                    {
                        // Recomputes blink estimates when a follow-up skill starts. preSkillId
                        // must be a boxed uint, because unboxing any other value throws.
                        WuJiang scrUnit = evt.GetParam("scrUnit") as WuJiang;
                        WuJiang targetUnit = evt.GetParam("targetUnit") as WuJiang;
                        uint preSkillId = (uint)evt.GetParam("preSkillId");

                        if (scrUnit != null && targetUnit != null)
                        {
                            // Recomputes only entries for the source unit whose recorded skill uId
                            // matches the preceding skill and whose AIBlinkType is 2. This time
                            // the estimate uses the opponents and the follow-up's target.
                            for (int i = 0; i < mListMJWuJiang.Count; i++)
                            {
                                if (mListMJWuJiang[i].mWuJiang.GuidFromServer == scrUnit.GuidFromServer)
                                {
                                    if (mListMJWuJiang[i].mSkillCd.Skill.uId == preSkillId && mListMJWuJiang[i].mSkillCd.Skill.AIBlinkType == 2)
                                    {
                                        mListMJWuJiang[i].Calculate(mListAllBlinkPoint, mController.matchWuJiang, targetUnit);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case EEventName.EN_WUJIANG_DIED:
                    {
                        WuJiang DeathUnit = evt.GetParam("DeathUnit") as WuJiang;

                        if (DeathUnit != null)
                        {
                            // Walks backwards so that RemoveAt does not skip the entry that slides
                            // into the removed index. Entries are matched here by object identity,
                            // not by server GUID.
                            for (int i = mListMJWuJiang.Count - 1; i >= 0; i--)
                            {
                                if (mListMJWuJiang[i].mWuJiang == DeathUnit)
                                {
                                    mListMJWuJiang.RemoveAt(i);
                                }
                            }

                            // If the dead fighter is the current main commander, command is passed
                            // to living fighters.
                            if (DeathUnit == mController.myWuJiang[mController.MainCommandIndex])
                            {
                                RandomSwitchMain();
                            }
                        }
                    }
                    break;
            }
            return true;
        }
 

        /// <summary>
        /// Decides which own fighter should cast its special skill by setting that fighter's
        /// EnableMingJiang AI flag. Every successful branch returns at once, so each call activates
        /// at most one fighter. The checks run in this order: live trigger windows (newest first),
        /// configured AI properties by priority 1 to 5, the last-fighter or full-energy fallback,
        /// and finally fighters whose skill has no AI properties.
        /// </summary>
        public void UpdateMJControl()
        {
            // Ageing runs on every call, before the 1.25-second gate, so windows expire on time
            // between evaluations. Removal walks backwards so that RemoveAt skips nothing.
            for (int i = 0; i < mListSkillTrigger.Count; i++)
            {
                mListSkillTrigger[i].mTime += Time.unscaledDeltaTime;
            }
            for (int i = mListSkillTrigger.Count - 1; i >= 0; i--)
            {
                if (mListSkillTrigger[i].mTime > mListSkillTrigger[i].mEndTime)
                {
                    mListSkillTrigger.RemoveAt(i);
                }
            }

            // Uses unscaled time, so the evaluation pace does not change with time scale.
            mLastMJTimeLong += Time.unscaledDeltaTime;
            if (mLastMJTimeLong > 1.25f)
            {
                mLastMJTimeLong = 0f;

                float myEnergyCost = 0;
                // This sums over myWuJiang, the same fighters the decisions below spend energy
                // for.
                for (int i = 0; i < 3; i++)
                {
                    if (mController.myWuJiang[i] != null && !mController.myWuJiang[i].IsDie)
                    {
                        // Counts a fighter only when its flag is already set: its cast has not
                        // started yet but will spend energy.
                        Player.SkillCD skill = mController.myWuJiang[i].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                        if (skill != null && mController.myWuJiang[i].GetAI().ParamIsTrue("EnableMingJiang"))
                        {
                            myEnergyCost += skill.SkillEnergyValue;
                        }
                    }
                }
                // Spare energy is current energy minus the cost of fighters already flagged. With
                // 12 energy and one flagged fighter costing 5, spare is 7, so a fighter costing 8
                // cannot be flagged. A spare of 10 or more also bypasses most of the random rolls
                // below.
                myEnergyCost = PlayState.mainPlayer.Attribute.mCurEnergy - myEnergyCost;

                // Set whenever a window still wants an activation, even if no fighter could act on
                // it. When set, it limits the priority scan below to priority 1.
                bool isNeedJiHuoMJ = false;
                //尝试激活名将类
                for (int i = mListSkillTrigger.Count - 1; i >= 0; i--)
                {
                    TriggerInfo t = mListSkillTrigger[i];
                    // A window with a target but no skill config is answered by JiHuo properties
                    // once its begin time has passed. Before that, a JiHuo property only marks the
                    // activation as needed.
                    if (t.target != null && t.mSkillCfg == null)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            if (mController.myWuJiang[j] != null && !mController.myWuJiang[j].IsDie)
                            {
                                Player.SkillCD skill = mController.myWuJiang[j].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                                if (skill != null)
                                {
                                    for (int k = 0; k < skill.Skill.mListSkillAIPoperty.Count; k++)
                                    {
                                        SkillAIProperty property = skill.Skill.mListSkillAIPoperty[k];

                                        // The window's age and its begin time are both unscaled
                                        // seconds counted from when the window was created.
                                        if (property.GetSkillAIType() == SkillAIType.JiHuo && t.mTime >= t.mBeginTime)
                                        {
                                            SkillAIJiHuo ai = property as SkillAIJiHuo;
                                            // Uses strict less-than on 0 to 99, so an mRate of 30
                                            // fires on 30 of 100 rolls, unlike the rate >= roll
                                            // test used for enemy casts.
                                            if (UnityEngine.Random.Range(0, 100) < ai.mRate)
                                            {
                                                // Target type 1 answers only when the window's
                                                // target is this fighter; type 2 answers for any
                                                // fighter.
                                                if (ai.mJiHuoTargetType == 1 && t.target == mController.myWuJiang[j])
                                                {
                                                    isNeedJiHuoMJ = true;
                                                    // Every activation path shares this gate. The
                                                    // fighter must not be waiting on a switch, not
                                                    // already flagged and not dead, with IsChenMo and
                                                    // IsInYingKong both false, its skill ready, and
                                                    // enough spare energy. The gate is repeated in each
                                                    // branch, so a change to it must be made in every
                                                    // copy.
                                                    if (!mController.myWuJiang[j].mIsChangeWJWait && !mController.myWuJiang[j].GetAI().ParamIsTrue("EnableMingJiang") && mController.myWuJiang[j].GetFSM().CurrentState().StateType() != FSMStateType.Dead
                                                        && !mController.myWuJiang[j].IsChenMo && !mController.myWuJiang[j].IsInYingKong() && skill.IsReady && myEnergyCost >= skill.SkillEnergyValue)
                                                    {
                                                        // Removing the window here means one window can
                                                        // cause at most one activation.
                                                        mController.myWuJiang[j].GetAI().SetParam("EnableMingJiang", true);
                                                        mListSkillTrigger.RemoveAt(i);
                                                        return;
                                                    }
                                                }
                                                else if (ai.mJiHuoTargetType == 2)
                                                {
                                                    isNeedJiHuoMJ = true;
                                                    if (!mController.myWuJiang[j].mIsChangeWJWait && !mController.myWuJiang[j].GetAI().ParamIsTrue("EnableMingJiang") && mController.myWuJiang[j].GetFSM().CurrentState().StateType() != FSMStateType.Dead
  && !mController.myWuJiang[j].IsChenMo && !mController.myWuJiang[j].IsInYingKong() && skill.IsReady && myEnergyCost >= skill.SkillEnergyValue)
                                                    {
                                                        mController.myWuJiang[j].GetAI().SetParam("EnableMingJiang", true);
                                                        mListSkillTrigger.RemoveAt(i);
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                        else if (property.GetSkillAIType() == SkillAIType.JiHuo)
                                        {
                                            isNeedJiHuoMJ = true;
                                        }
                                    }
                                }
                            }
                        }
       
                    }
                    else if (t.mSkillCfg != null)
                    {
                        // A configured window acts only after its begin time. Before that, the
                        // else branch just marks the activation as needed.
                        if (t.mTime >= t.mBeginTime)
                        {
                            // Break responses come from Break properties on this side's fighters.
                            if (t.mSkillCfg.AIBreakRate != 0)
                            {
                                for (int j = 0; j < 3; j++)
                                {
                                    if (mController.myWuJiang[j] != null && !mController.myWuJiang[j].IsDie)
                                    {
                                        Player.SkillCD skill = mController.myWuJiang[j].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                                        if (skill != null)
                                        {
                                            for (int k = 0; k < skill.Skill.mListSkillAIPoperty.Count; k++)
                                            {
                                                SkillAIProperty property = skill.Skill.mListSkillAIPoperty[k];
                                                if (property.GetSkillAIType() == SkillAIType.Break)
                                                {
                                                    SkillAIBreak aib = property as SkillAIBreak;
                                                    // && binds tighter than ||, so this reads: type 1
                                                    // when the window's caster is this fighter's current
                                                    // target, or type 2 for any fighter.
                                                    if (aib.mBreakTargetType == 1 && t.src == mController.myWuJiang[j].Target || aib.mBreakTargetType == 2)
                                                    {
                                                        isNeedJiHuoMJ = true;
                                                        if (!mController.myWuJiang[j].mIsChangeWJWait && !mController.myWuJiang[j].GetAI().ParamIsTrue("EnableMingJiang") && mController.myWuJiang[j].GetFSM().CurrentState().StateType() != FSMStateType.Dead
                                                          && !mController.myWuJiang[j].IsChenMo && !mController.myWuJiang[j].IsInYingKong() && skill.IsReady && myEnergyCost >= skill.SkillEnergyValue)
                                                        {
                                                            mController.myWuJiang[j].GetAI().SetParam("EnableMingJiang", true);
                                                            mListSkillTrigger.RemoveAt(i);
                                                            return;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Defense type 1 is answered by Shield properties, and needs enough of
                            // this side's fighters standing near the candidate.
                            if (t.mSkillCfg.AIDefenseType == 1)
                            {//对自己的法术全防
                                for (int j = 0; j < 3; j++)
                                {
                                    if (mController.myWuJiang[j] != null && !mController.myWuJiang[j].IsDie)
                                    {
                                        Player.SkillCD skill = mController.myWuJiang[j].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                                        if (skill != null)
                                        {
                                            for (int k = 0; k < skill.Skill.mListSkillAIPoperty.Count; k++)
                                            {
                                                SkillAIProperty property = skill.Skill.mListSkillAIPoperty[k];
                                                if (property.GetSkillAIType() == SkillAIType.Shield)
                                                {
                                                    SkillAIShield aib = property as SkillAIShield;
                                                    int wjNum = 0;
                                                    // Counts fighters in slots 0–2, including the
                                                    // candidate itself and with no death check, whose
                                                    // squared distance is within mShieldRange. The range
                                                    // is compared with the squared distance without
                                                    // being squared, so a fighter 3 units away counts
                                                    // only when mShieldRange is at least 9.
                                                    for (int l = 0; l < 3; l++)
                                                    {
                                                        if (mController.myWuJiang[l] != null && (mController.myWuJiang[j].GetPosition() - mController.myWuJiang[l].GetPosition()).sqrMagnitude <= aib.mShieldRange)
                                                        {
                                                            wjNum++;
                                                        }
                                                    }
                                                    // Needs at least mMyWJCount fighters in range, then
                                                    // passes a strict rate roll.
                                                    if (aib.mMyWJCount <= wjNum && UnityEngine.Random.Range(0, 100) < aib.mRate)
                                                    {
                                                        isNeedJiHuoMJ = true;
                                                        if (!mController.myWuJiang[j].mIsChangeWJWait && !mController.myWuJiang[j].GetAI().ParamIsTrue("EnableMingJiang") && mController.myWuJiang[j].GetFSM().CurrentState().StateType() != FSMStateType.Dead
 && !mController.myWuJiang[j].IsChenMo && !mController.myWuJiang[j].IsInYingKong() && skill.IsReady && myEnergyCost >= skill.SkillEnergyValue)
                                                        {
                                                            mController.myWuJiang[j].GetAI().SetParam("EnableMingJiang", true);
                                                            mListSkillTrigger.RemoveAt(i);
                                                            return;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if ( t.mSkillCfg.AIDefenseType == 2 && t.target != null)
                            {
                                // Defense type 2 is answered by SingleDefense properties, and
                                // needs the candidate near the window's target.
                                for (int j = 0; j < 3; j++)
                                {
                                    if (mController.myWuJiang[j] != null && !mController.myWuJiang[j].IsDie)
                                    {
                                        Player.SkillCD skill = mController.myWuJiang[j].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                                        if (skill != null)
                                        {
                                            for (int k = 0; k < skill.Skill.mListSkillAIPoperty.Count; k++)
                                            {
                                                SkillAIProperty property = skill.Skill.mListSkillAIPoperty[k];
                                                if (property.GetSkillAIType() == SkillAIType.SingleDefense)
                                                {
                                                    SingleDefense aib = property as SingleDefense;
                                                    bool isNeed = false;
                                                    // By precedence this reads: target 1, or target 2,
                                                    // or target 3 only when the skill's AITargetType is
                                                    // 2.
                                                    if (aib.mDefenseTarget == 1 || aib.mDefenseTarget == 2 || aib.mDefenseTarget == 3 && t.mSkillCfg.AITargetType == 2)
                                                    {
                                                        // Again the squared distance is compared with
                                                        // mDefenseRange as it stands, so a fighter 4 units
                                                        // away passes only when the range is at least 16.
                                                        if ((mController.myWuJiang[j].GetPosition() - t.target.GetPosition()).sqrMagnitude <= aib.mDefenseRange)
                                                        {
                                                            isNeed = true;
                                                        }
                                                    }
                                               
                                                    if (isNeed && UnityEngine.Random.Range(0, 100) < aib.mRate)
                                                    {
                                                        isNeedJiHuoMJ = true;
                                                        if (!mController.myWuJiang[j].mIsChangeWJWait && !mController.myWuJiang[j].GetAI().ParamIsTrue("EnableMingJiang") && mController.myWuJiang[j].GetFSM().CurrentState().StateType() != FSMStateType.Dead
    && !mController.myWuJiang[j].IsChenMo && !mController.myWuJiang[j].IsInYingKong() && skill.IsReady && myEnergyCost >= skill.SkillEnergyValue)
                                                        {
                                                            mController.myWuJiang[j].GetAI().SetParam("EnableMingJiang", true);
                                                            mListSkillTrigger.RemoveAt(i);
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
                        {
                            isNeedJiHuoMJ = true;
                        }
                    }
                }

                // Scans property priorities 1 to 5 in turn. Within a level, fighters are tried in
                // slot order and properties in list order, and the first success returns. A
                // pending window ends the scan after level 1.
                for (int i = 1; i <= 5; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (mController.myWuJiang[j] != null && !mController.myWuJiang[j].IsDie)
                        {
                            Player.SkillCD skill = mController.myWuJiang[j].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                            if (skill != null)
                            {
                                for (int k = 0; k < skill.Skill.mListSkillAIPoperty.Count; k++)
                                {
                                    SkillAIProperty property = skill.Skill.mListSkillAIPoperty[k];

                                    if (property.GetPriority() != i)
                                    {
                                        continue;
                                    }

                                    switch (property.GetSkillAIType())
                                    {
                                        case SkillAIType.Cure:
                                            {
                                                // Counts living targets in range, from this side for
                                                // target type 1 or from the opponents for type 2. It
                                                // then checks the health rule for the chosen cure
                                                // type.
                                                SkillAICure ai = property as SkillAICure;
                                                WuJiang[] mWuJiang = null;
                                                if (ai.mTargetType == 1)
                                                {
                                                    mWuJiang = mController.myWuJiang;
                                                }
                                                else if (ai.mTargetType == 2)
                                                {
                                                    mWuJiang = mController.matchWuJiang;
                                                }

                                                int cureNum = 0;
                                                // Runs to m = 3 although slots end at 2, so the
                                                // count check can happen after all three slots are
                                                // counted. With mTargetCount 2 and targets in range
                                                // at slots 0 and 2, the rule is evaluated at m = 3.
                                                // With mTargetCount 0, it is evaluated at m = 0
                                                // before any range check.
                                                for (int m = 0; m <= 3; m++)
                                                {
                                                    if (cureNum >= ai.mTargetCount)
                                                    {
                                                        if (ai.mTypeCure == 1)
                                                        {
                                                            // Type 1 tests the candidate's own health fraction:
                                                            // 300 of 1000 is 0.3, which is below an mHpRate of
                                                            // 35.
                                                            if ((float)mController.myWuJiang[j].Attribute.mCurHp / (float)mController.myWuJiang[j].Attribute.mMaxHp < (ai.mHpRate / 100.0f))
                                                            {
                                                                // Skips the roll when spare energy is 10 or more;
                                                                // the shared gate still applies.
                                                                if (UnityEngine.Random.Range(0, 100) < ai.mRate || myEnergyCost >= 10f)
                                                                {
                                                                    if (!mController.myWuJiang[j].mIsChangeWJWait && !mController.myWuJiang[j].GetAI().ParamIsTrue("EnableMingJiang") && mController.myWuJiang[j].GetFSM().CurrentState().StateType() != FSMStateType.Dead
                                                          && !mController.myWuJiang[j].IsChenMo && !mController.myWuJiang[j].IsInYingKong() && skill.IsReady && myEnergyCost >= skill.SkillEnergyValue)
                                                                    {
                                                                        mController.myWuJiang[j].GetAI().SetParam("EnableMingJiang", true);
                                                                        return;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else if (ai.mTypeCure == 2)
                                                        {
                                                            // Type 2 acts on the first living fighter of this
                                                            // side whose health fraction is below the threshold,
                                                            // but it is always the candidate j that gets
                                                            // flagged.
                                                            for (int x = 0; x < 3; x++)
                                                            {
                                                                if (mController.myWuJiang[x] != null && !mController.myWuJiang[x].IsInDead)
                                                                {
                                                                    if ((float)mController.myWuJiang[x].Attribute.mCurHp / (float)mController.myWuJiang[x].Attribute.mMaxHp < (ai.mHpRate / 100.0f))
                                                                    {
                                                                        if (UnityEngine.Random.Range(0, 100) < ai.mRate || myEnergyCost >= 10f)
                                                                        {
                                                                            if (!mController.myWuJiang[j].mIsChangeWJWait && !mController.myWuJiang[j].GetAI().ParamIsTrue("EnableMingJiang") && mController.myWuJiang[j].GetFSM().CurrentState().StateType() != FSMStateType.Dead
                                                          && !mController.myWuJiang[j].IsChenMo && !mController.myWuJiang[j].IsInYingKong() && skill.IsReady && myEnergyCost >= skill.SkillEnergyValue)
                                                                            {
                                                                                mController.myWuJiang[j].GetAI().SetParam("EnableMingJiang", true);
                                                                                return;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else if (ai.mTypeCure == 3)
                                                        {
                                                            // Type 3 compares the pooled health of this side's
                                                            // living fighters. Fighters at 500/1000 and 200/500
                                                            // give 700/1500, about 0.47, which is below an
                                                            // mHpRate of 50.
                                                            float maxhp = 0;
                                                            float hp = 0;
                                                            for (int x = 0; x < 3; x++)
                                                            {
                                                                if (mController.myWuJiang[x] != null && !mController.myWuJiang[x].IsInDead)
                                                                {
                                                                    maxhp += mController.myWuJiang[x].Attribute.mMaxHp;
                                                                    hp += mController.myWuJiang[x].Attribute.mCurHp;
                                                                }
                                                            }

                                                            if (!mController.myWuJiang[j].mIsChangeWJWait && hp / maxhp < ai.mHpRate / 100.0f)
                                                            {
                                                                if (UnityEngine.Random.Range(0, 100) < ai.mRate || myEnergyCost >= 10f)
                                                                {
                                                                    if (!mController.myWuJiang[j].mIsChangeWJWait && !mController.myWuJiang[j].GetAI().ParamIsTrue("EnableMingJiang") && mController.myWuJiang[j].GetFSM().CurrentState().StateType() != FSMStateType.Dead
                                                          && !mController.myWuJiang[j].IsChenMo && !mController.myWuJiang[j].IsInYingKong() && skill.IsReady && myEnergyCost >= skill.SkillEnergyValue)
                                                                    {
                                                                        mController.myWuJiang[j].GetAI().SetParam("EnableMingJiang", true);
                                                                        return;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    }
                                                    else if (m < 3 && mWuJiang[m] != null && !mWuJiang[m].IsInDead)
                                                    {
                                                        // Squares the range before comparing, unlike the
                                                        // shield and single-defense checks.
                                                        if ((mController.myWuJiang[j].GetPosition() - mWuJiang[m].GetPosition()).sqrMagnitude <= ai.mTargetRange * ai.mTargetRange)
                                                        {
                                                            cureNum++;
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                        case SkillAIType.DiFei:
                                            {
                                                SkillAIDiFei ai = property as SkillAIDiFei;
 
                                                // Fires when this skill's energy cost is at most
                                                // mMinFei.
                                                if (skill.SkillEnergyValue <= ai.mMinFei)
                                                {
                                                    if (UnityEngine.Random.Range(0, 100) < ai.mRate || myEnergyCost >= 10f)
                                                    {
                                                        if (!mController.myWuJiang[j].mIsChangeWJWait && !mController.myWuJiang[j].GetAI().ParamIsTrue("EnableMingJiang") && mController.myWuJiang[j].GetFSM().CurrentState().StateType() != FSMStateType.Dead
                                                          && !mController.myWuJiang[j].IsChenMo && !mController.myWuJiang[j].IsInYingKong() && skill.IsReady && myEnergyCost >= skill.SkillEnergyValue)
                                                        {
                                                            mController.myWuJiang[j].GetAI().SetParam("EnableMingJiang", true);
                                                            return;
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                        case SkillAIType.BuffTest:
                                            {
                                                SkillAIBuffTest ai = property as SkillAIBuffTest;

                                                // Test type 1 checks the candidate itself and type 2
                                                // its current target. Any other value, or a target
                                                // that is not a WuJiang, skips the property.
                                                WuJiang tWuJiang = null;
                                                if (ai.mTestType == 1)
                                                {
                                                    tWuJiang = mController.myWuJiang[j];
                                                }
                                                else if (ai.mTestType == 2)
                                                {
                                                    tWuJiang = mController.myWuJiang[j].Target as WuJiang;
                                                }
                                            
                                                if (tWuJiang != null)
                                                {
                                                    bool isSuccess = false;
                                                    // Outside server-real PVP, the stack count comes
                                                    // from the unit's own buff list, and a buff that is
                                                    // not present fails both rules. In server-real PVP,
                                                    // the controller supplies the count from the buff id
                                                    // alone, so tWuJiang only decides whether the test
                                                    // runs.
                                                    if (!GameManager.GetSingleton().IsServerRealPVP)
                                                    {
                                                        Buff tbuff = tWuJiang.Buffs.Find(xxx => (long)xxx.mResId == ai.mBuffId);
                                                        if (tbuff != null)
                                                        {
                                                            // Rule 1 needs more stacks than mTestCeng and rule 2
                                                            // fewer; with rule 2 and a threshold of 3, two
                                                            // stacks pass.
                                                            if (ai.mTestGuiZe == 1 && tbuff.mCurrentStack > ai.mTestCeng || ai.mTestGuiZe == 2 && tbuff.mCurrentStack < ai.mTestCeng)
                                                            {
                                                                isSuccess = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        int cur = mController.GetAIBuffStack(ai.mBuffId);
                                                        if (ai.mTestGuiZe == 1 && cur > ai.mTestCeng || ai.mTestGuiZe == 2 && cur < ai.mTestCeng)
                                                        {
                                                            isSuccess = true;
                                                        }
                                                    }
                                                    if (isSuccess)
                                                    {
                                                        if (UnityEngine.Random.Range(0, 100) < ai.mRate || myEnergyCost >= 10f)
                                                        {
                                                            if (!mController.myWuJiang[j].mIsChangeWJWait && !mController.myWuJiang[j].GetAI().ParamIsTrue("EnableMingJiang") && mController.myWuJiang[j].GetFSM().CurrentState().StateType() != FSMStateType.Dead
                                                          && !mController.myWuJiang[j].IsChenMo && !mController.myWuJiang[j].IsInYingKong() && skill.IsReady && myEnergyCost >= skill.SkillEnergyValue)
                                                            {
                                                                mController.myWuJiang[j].GetAI().SetParam("EnableMingJiang", true);
                                                                return;
                                                            }
                                                        }
                                                    }

                                                }
                                            }
                                            break;
                                        case SkillAIType.FeiTest:
                                            {
                                                SkillAIFeiTest ai = property as SkillAIFeiTest;
                                                float tFei = 0;
                                                bool isSuccess = false;

                                                // Any other mTestTarget leaves tFei at 0.
                                                if (ai.mTestTarget == 1)
                                                {
                                                    tFei = PlayState.mainPlayer.Attribute.mCurEnergy;
                                                }
                                                else if (ai.mTestTarget == 2)
                                                {
                                                    tFei = PlayState.mainPlayer.Attribute.mCurEnergy;
                                                }

                                                // By precedence, the roll applies only to rule 2;
                                                // rule 1 passes on the energy comparison alone. The
                                                // second threshold and rate pair is tried only if
                                                // the first test fails.
                                                if (ai.mTestGuiZe == 1 && tFei > ai.mTestFei1 || ai.mTestGuiZe == 2 && tFei < ai.mTestFei1 && (UnityEngine.Random.Range(0, 100) < ai.mRate1 || myEnergyCost >= 10f))
                                                {
                                                    isSuccess = true;
                                                }
                                                else if (ai.mTestGuiZe == 1 && tFei > ai.mTestFei2 || ai.mTestGuiZe == 2 && tFei < ai.mTestFei2 && (UnityEngine.Random.Range(0, 100) < ai.mRate2 || myEnergyCost >= 10f))
                                                {
                                                    isSuccess = true;
                                                }
                                                // Unlike the other cases, the success flag and the
                                                // shared gate are combined in one test.
                                                if (!mController.myWuJiang[j].mIsChangeWJWait && isSuccess && !mController.myWuJiang[j].GetAI().ParamIsTrue("EnableMingJiang") && mController.myWuJiang[j].GetFSM().CurrentState().StateType() != FSMStateType.Dead
                                                      && !mController.myWuJiang[j].IsChenMo && !mController.myWuJiang[j].IsInYingKong() && skill.IsReady && myEnergyCost >= skill.SkillEnergyValue)
                                                {
                                                    mController.myWuJiang[j].GetAI().SetParam("EnableMingJiang", true);
                                                    return;
                                                }
                                            }

                                            break;
                                        case SkillAIType.RangeDamage:
                                            {
                                                SkillAIRangeDamage ai = property as SkillAIRangeDamage;
                                                // Spare energy is truncated to int, so a spare of
                                                // 9.8 counts as 9 and does not meet the 10 bypass
                                                // inside AttackMingJiang.
                                                if (AttackMingJiang(mController.myWuJiang[j], ai, (int)myEnergyCost))
                                                {
                                                    return;
                                                }
                                              
                                            }
                                            break;
                                        case SkillAIType.SingleDamage:
                                            {
                                                SkillAISingleDamage ai = property as SkillAISingleDamage;
                                                // HP type 1 fires on a target below mHP percent and
                                                // type 2 on one above it. Type 3 looks at the
                                                // weakest living opponent instead of the current
                                                // target.
                                                WuJiang tTarget = mController.myWuJiang[j].Target as WuJiang;
                                                bool isSuccess = false;
                                                if (tTarget != null && ai.mHPType == 1)
                                                {
                                                    if (UnityEngine.Random.Range(0, 100) < ai.mRate || myEnergyCost >= 10f)
                                                    {
                                                        if ((float)tTarget.Attribute.mCurHp / tTarget.Attribute.mMaxHp < ai.mHP / 100.0f)
                                                        {
                                                            isSuccess = true;
                                                        }
                                                    }
                                                }
                                                if (tTarget != null && ai.mHPType == 2)
                                                {
                                                    if (UnityEngine.Random.Range(0, 100) < ai.mRate || myEnergyCost >= 10f)
                                                    {
                                                        if ((float)tTarget.Attribute.mCurHp / tTarget.Attribute.mMaxHp > ai.mHP / 100.0f)
                                                        {
                                                            isSuccess = true;
                                                        }
                                                    }
                                                }

                                                if (ai.mHPType == 3)
                                                {
                                                    if (UnityEngine.Random.Range(0, 100) < ai.mRate || myEnergyCost >= 10f)
                                                    {
                                                        // Starts at 1, which is full health, so with no
                                                        // living opponent the test passes only if mHP
                                                        // exceeds 100.
                                                        float hpPercent = 1;
                                                        for (int h = 0; h < 3; h++)
                                                        {
                                                            if (mController.matchWuJiang[h] != null && !mController.matchWuJiang[h].IsInDead)
                                                            {
                                                                float curHpPercent = (float)mController.matchWuJiang[h].Attribute.mCurHp / mController.matchWuJiang[h].Attribute.mMaxHp;
                                                                if (curHpPercent < hpPercent)
                                                                {
                                                                    hpPercent = curHpPercent;
                                                                }
                                                            }
                                                        }

                                                        if (hpPercent < ai.mHP / 100.0f)
                                                        {
                                                            isSuccess = true;
                                                        }
                                                    }
                                                }

                                                if (!mController.myWuJiang[j].mIsChangeWJWait && isSuccess && !mController.myWuJiang[j].GetAI().ParamIsTrue("EnableMingJiang") && mController.myWuJiang[j].GetFSM().CurrentState().StateType() != FSMStateType.Dead
                                                 && !mController.myWuJiang[j].IsChenMo && !mController.myWuJiang[j].IsInYingKong() && skill.IsReady && myEnergyCost >= skill.SkillEnergyValue)
                                                {
                                                    mController.myWuJiang[j].GetAI().SetParam("EnableMingJiang", true);
                                                    return;
                                                }

                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    // A pending trigger stops the scan after priority 1, leaving the higher levels
                    // for a later evaluation.
                    if (isNeedJiHuoMJ)
                    {
                        break;
                    }
                  
                }

                // The live counts include backups, so the first condition holds only when exactly
                // one fighter remains on this whole side. The first eligible fighter in slot order
                // casts.
                if (mController.myLiveCount + mController.myLiveBackupCount == 1 || myEnergyCost >= 10f)
                { //最后一个或者把能量用满了为了不浪费能量直接释放
                    for (int j = 0; j < 3; j++)
                    {
                        if (mController.myWuJiang[j] != null && !mController.myWuJiang[j].IsInDead)
                        {
                            Player.SkillCD skill = mController.myWuJiang[j].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                            if (skill != null)
                            {
                                if (!mController.myWuJiang[j].mIsChangeWJWait && !mController.myWuJiang[j].GetAI().ParamIsTrue("EnableMingJiang") && mController.myWuJiang[j].GetFSM().CurrentState().StateType() != FSMStateType.Dead
                                     && !mController.myWuJiang[j].IsChenMo && !mController.myWuJiang[j].IsInYingKong() && skill.IsReady && myEnergyCost >= skill.SkillEnergyValue)
                                {
                                    mController.myWuJiang[j].GetAI().SetParam("EnableMingJiang", true);
                                    return;
                                }
                            }
                        }
                    }
                }
                //尾补刀
                for (int i = 0; i < 3; i++)
                {
                    // The checks above never reach fighters whose skill has no AI properties, so
                    // those fighters cast whenever the shared gate passes.
                    if (mController.myWuJiang[i] != null && !mController.myWuJiang[i].IsInDead){
                        Player.SkillCD skill = mController.myWuJiang[i].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                        if (skill != null && skill.Skill.mListSkillAIPoperty.Count == 0)
                        {
                            if (!mController.myWuJiang[i].mIsChangeWJWait && !mController.myWuJiang[i].GetAI().ParamIsTrue("EnableMingJiang") && mController.myWuJiang[i].GetFSM().CurrentState().StateType() != FSMStateType.Dead
                                && !mController.myWuJiang[i].IsChenMo && !mController.myWuJiang[i].IsInYingKong() && skill.IsReady && myEnergyCost >= skill.SkillEnergyValue)
                            {
                                mController.myWuJiang[i].GetAI().SetParam("EnableMingJiang", true);
                                return;
                            }
                        }
                    }
                }
            }
        }
 
        /// <summary>
        /// Accumulates unscaled time. Once the timer reaches SelectTimeLong, it gives the main
        /// commander the living opponent with the least current HP. The comparison uses absolute
        /// HP, not fractions, and strict less-than keeps the lowest slot on ties: opponents at 800,
        /// 300 and 300 pick slot 1.
        /// </summary>
        public void UpdateSelectTarget()
        {
            mJiHuoCDTime += Time.unscaledDeltaTime;  //计算镜湖cd

            if (mJiHuoCDTime >= SelectTimeLong)  //重新选择目标
            {
                mCurJiHuoWJ = null;
                for (int i = 0; i < 3; i++)
                {
                    if (mCurJiHuoWJ == null)
                    {
                        if (mController.matchWuJiang[i] != null && !mController.matchWuJiang[i].IsDie)
                        {
                            mCurJiHuoWJ = mController.matchWuJiang[i];
                        }
                    }
                    else
                    {
                        if (mController.matchWuJiang[i] != null && !mController.matchWuJiang[i].IsDie && mController.matchWuJiang[i].Attribute.mCurHp < mCurJiHuoWJ.Attribute.mCurHp)
                        {
                            mCurJiHuoWJ = mController.matchWuJiang[i];
                        }
                    }
                }
                if (mCurJiHuoWJ != null)
                {
                    // Only the main commander's target changes. If every opponent is dead, the
                    // commander keeps its previous target.
                    mController.myWuJiang[mController.MainCommandIndex].Target = mCurJiHuoWJ;
                }
            }

        }

        /// <summary>
        /// Handles backup switching. It resends a pending request, keeps the healthier backup in
        /// slot 3 and issues at most one new request per call. Slot 3 is the backup whose health
        /// decides whether a new request is made, and only one request is outstanding until
        /// DoChangeWJ ends it.
        /// </summary>
        private void UpdateChangeWJ()
        {
            if (mIsSendServerSwitch && RequestSwitchWJ != null)
            {
                mSendServerTime += Time.unscaledDeltaTime;
                // Resends every 3 seconds of unscaled time until DoChangeWJ clears the request.
                // The early return skips the rest of the method for that frame.
                if (mSendServerTime >= 3f)
                {
                    // The request carries slot 0's owning player GUID and the server GUID of the
                    // fighter to switch out.
                    mController.GetComponent<ChangeWuJiangComponent>().RequestChangeWJ(mController.myWuJiang[0].ParentPlayerGUID, RequestSwitchWJ.GuidFromServer);
                    mSendServerTime = 0f;
                    return;
                }
            }
            // Swaps the backups when slot 3 is dead or has a lower health fraction than a living
            // slot 4, for example 0.4 against 0.9. It then refreshes the backup queue of whichever
            // arena battle UI is open.
            if (mController.myWuJiang[3] != null && mController.myWuJiang[4] != null && !mController.myWuJiang[4].IsInDead)
            {
                if (mController.myWuJiang[3].IsInDead || (float)mController.myWuJiang[3].Attribute.mCurHp / mController.myWuJiang[3].Attribute.mMaxHp < (float)mController.myWuJiang[4].Attribute.mCurHp / mController.myWuJiang[4].Attribute.mMaxHp)
                {
                    WuJiang tmp = mController.myWuJiang[3];
                    mController.myWuJiang[3] = mController.myWuJiang[4];
                    mController.myWuJiang[4] = tmp;

                    if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().IsOpen)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().mNonPersistenLogicMember.mWJBackupQueue.Refresh();
                    }
                    else if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().IsOpen)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().mNonPersistenLogicMember.mWJBackupQueue.Refresh();
                    }
                }
            }

            // In the two arena types, only dead front fighters are switched out, and only while
            // slot 3 has HP left.
            if (mController.GetType() == BattleType.BTTYPE_ARENA_L || mController.GetType() == BattleType.BTTYPE_ARENA_O)
            {
                if (mController.myLiveBackupCount != 0 && !mIsSendServerSwitch && mController.myWuJiang[3].Attribute.mCurHp > 0)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (mController.myWuJiang[i] != null && mController.myWuJiang[i].IsDie)
                        {
                            mIsSendServerSwitch = true;
                            mSendServerTime = 0f;
                            RequestSwitchWJ = mController.myWuJiang[i];
                            mController.GetComponent<ChangeWuJiangComponent>().RequestChangeWJ(mController.myWuJiang[0].ParentPlayerGUID, mController.myWuJiang[i].GuidFromServer);
                            break;
                        }
                    }
                }              
            }
            else
            {
                // In other battle types, a wounded fighter is switched out when the backup has at
                // least mRobotChangeCome of its max HP and the fighter has at most mRobotChangeOut
                // of its own. With 0.8 and 0.3, a backup at 850/1000 replaces a fighter at
                // 250/1000. A dead fighter at 0 HP also qualifies.
                if (mController.myLiveBackupCount != 0 && !mIsSendServerSwitch && mController.myWuJiang[3].Attribute.mCurHp >= Singleton<BattleRobotAIPropery>.GetSingleton().mRobotChangeCome * mController.myWuJiang[3].Attribute.mMaxHp) //后备武将满血切的时候已损血武将不能低于阈值
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (mController.myWuJiang[i] != null && mController.myWuJiang[i].Attribute.mCurHp <= Singleton<BattleRobotAIPropery>.GetSingleton().mRobotChangeOut * mController.myWuJiang[i].Attribute.mMaxHp)
                        {
                            //发送服务器
                            mIsSendServerSwitch = true;
                            mSendServerTime = 0f;
                            RequestSwitchWJ = mController.myWuJiang[i];
                            mController.GetComponent<ChangeWuJiangComponent>().RequestChangeWJ(mController.myWuJiang[0].ParentPlayerGUID, mController.myWuJiang[i].GuidFromServer);
                            break;
                        }
                    }

                }
                else if (mController.myLiveBackupCount != 0 && !mIsSendServerSwitch && mController.myWuJiang[3].Attribute.mCurHp >= Singleton<BattleRobotAIPropery>.GetSingleton().mRobotChangeComeMust * mController.myWuJiang[3].Attribute.mMaxHp)
                { //后备可以强制切的时候
                    // Failing that, a backup above the lower mRobotChangeComeMust fraction still
                    // replaces a dead front fighter.
                    for (int i = 0; i < 3; i++)
                    {
                        if (mController.myWuJiang[i] != null && mController.myWuJiang[i].IsDie)
                        {
                            mIsSendServerSwitch = true;
                            mSendServerTime = 0f;
                            RequestSwitchWJ = mController.myWuJiang[i];
                            mController.GetComponent<ChangeWuJiangComponent>().RequestChangeWJ(mController.myWuJiang[0].ParentPlayerGUID, mController.myWuJiang[i].GuidFromServer);
                            break;
                        }
                    }
                }
            }

            // When no front fighter is alive, slot 0 is requested without any backup-health check.
            // The pending flag keeps the request from repeating every frame.
            if (mController.myLiveCount == 0 && mController.myLiveBackupCount != 0 && !mIsSendServerSwitch)
            { //所有武将死亡时切换  发送服务器切换 并且 后备武将不为null
                mIsSendServerSwitch = true;
                mSendServerTime = 0f;
                RequestSwitchWJ = mController.myWuJiang[0];
                mController.GetComponent<ChangeWuJiangComponent>().RequestChangeWJ(mController.myWuJiang[0].ParentPlayerGUID, mController.myWuJiang[0].GuidFromServer);
       
            }
        }

        /// <summary>
        /// While IsUpdateAvoid is set, checks every 20 frames whether the main commander's state
        /// type is 1. When it is, the method re-enables the commander's AI and stops checking.
        /// </summary>
        private void UpdateAvoidAttack()
        {
            if (!IsUpdateAvoid)
            {
                return;
            }

            UpdateAvoidFrameDelta++;
            if (UpdateAvoidFrameDelta >= 20)
            {
                UpdateAvoidFrameDelta = 0;
                //检测是否已经解除锁定
                if (mController.myWuJiang[mController.MainCommandIndex].GetFSM().CurrentState().StateType() == 1)
                {
                    IsUpdateAvoid = false;
                    mController.myWuJiang[mController.MainCommandIndex].GetAI().Enable = true;
                }
            }
        }


 

        /// <summary>
        /// Does nothing before Begin, after End, or while paused. Every timer it advances uses
        /// unscaled delta, so changes to time scale do not affect the AI's pacing.
        /// </summary>
        public void Update()
        {
            if (!mIsStart || mIsPause)
            {
                return;
            }

            mBlinkCDTime += Time.unscaledDeltaTime;

            UpdateChangeWJ();
            // Skips retargeting in both arena types.
            if (mController.GetType() != BattleType.BTTYPE_ARENA_L && mController.GetType() != BattleType.BTTYPE_ARENA_O)
            {
                UpdateSelectTarget(); //  判断选择目标激活镜湖
            }
            UpdateMJControl(); //判断释放名将技
            UpdateAvoidAttack();
        }

        /// <summary>
        /// Calls SwitchTo for each living fighter in slots 0–2, in slot order, provided the switch
        /// component exists.
        /// </summary>
        private void RandomSwitchMain()
        {
            for (int i = 0; i < 3; i++)
            {
                if (mController.myWuJiang[i] != null && !mController.myWuJiang[i].IsInDead && mController.GetComponent<SwitchMainCommanderComponent>() != null)
                {//死亡的不切
                    mController.GetComponent<SwitchMainCommanderComponent>().SwitchTo(mController.myWuJiang[i]);
                }
            }
        }

        /// <summary>
        /// Decides whether src should use a range-damage special skill, and returns true once it
        /// flags or casts it. Anchor 1 measures the area from src in src's local space; anchor 2
        /// measures a circle around src's target. When too few enemies are covered from src's
        /// position, it looks for an enemy to centre the area on and, if blink is enabled, casts
        /// directly. curEnergy is the spare energy passed in from UpdateMJControl.
        /// </summary>
        public bool AttackMingJiang(WuJiang src, SkillAIRangeDamage skillAIRangeDamage, int curEnergy)
        {
            WuJiang target = src.Target as WuJiang;

            Player.SkillCD skill = src.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
            if (skill == null)
            {
                return false;
            }

            if (skillAIRangeDamage.mAnchor == 1)
            //自身为起始时的范围计算
            {
                int attackNum = 0;
                for (int i = 0; i < 3; i++)
                {
                    if (mController.matchWuJiang[i] != null && !mController.matchWuJiang[i].IsInDead)
                    {
                        // InverseTransformPoint expresses the enemy's position in src's local
                        // space, so local z is src's forward axis and local x its side axis.
                        Vector3 relativePos = src.GetDynamicModel().GetTransform().InverseTransformPoint(mController.matchWuJiang[i].GetPosition());

                        if (skillAIRangeDamage.mRangeType == 0)
                        {
                            // Circle: the centre is mAnchorOffset ahead of src and the radius is
                            // mRangeParam[0], squared before comparing. The centre's y is 0, so a
                            // height difference also adds to the distance.
                            if ((relativePos - new Vector3(0, 0, skillAIRangeDamage.mAnchorOffset)).sqrMagnitude <= skillAIRangeDamage.mRangeParam[0] * skillAIRangeDamage.mRangeParam[0])
                            {
                                attackNum++;
                            }
                        }
                        else if (skillAIRangeDamage.mRangeType == 1)
                        {
                            // Rectangle: mRangeParam[0] long along forward and mRangeParam[1]
                            // wide, centred mAnchorOffset ahead. An offset of 2, length 4 and
                            // width 2 give x from -1 to 1 and z from 0 to 4.
                            Vector3 lb = new Vector3(-skillAIRangeDamage.mRangeParam[1] / 2.0f, 0, skillAIRangeDamage.mAnchorOffset - skillAIRangeDamage.mRangeParam[0] / 2.0f);
                            Vector3 rt = new Vector3(skillAIRangeDamage.mRangeParam[1] / 2.0f, 0, skillAIRangeDamage.mAnchorOffset + skillAIRangeDamage.mRangeParam[0] / 2.0f);
                            if (relativePos.x <= rt.x && relativePos.x >= lb.x && relativePos.z <= rt.z && relativePos.z >= lb.z)
                            {
                                attackNum++;
                            }
                        }
                    }
                }

                // Exactly mEnemyCount covered uses mEqualRate and more uses mThanRate; a spare of
                // 10 or more skips either roll. A failed roll falls through to return false rather
                // than to the search below.
                if (attackNum == skillAIRangeDamage.mEnemyCount && (UnityEngine.Random.Range(0, 100) < skillAIRangeDamage.mEqualRate || curEnergy >= 10f) ||
                    attackNum > skillAIRangeDamage.mEnemyCount && (UnityEngine.Random.Range(0, 100) < skillAIRangeDamage.mThanRate || curEnergy >= 10f))
                {
                    if (!src.mIsChangeWJWait && !src.GetAI().ParamIsTrue("EnableMingJiang") && src.GetFSM().CurrentState().StateType() != FSMStateType.Dead
                      && !src.IsChenMo && !src.IsInYingKong() && skill.IsReady && curEnergy >= skill.SkillEnergyValue)
                    {
                        src.GetAI().SetParam("EnableMingJiang", true);
                        return true;
                    }
                }
                else if (attackNum < skillAIRangeDamage.mEnemyCount)
                {
                    // When too few enemies are covered, each living enemy j is tried as a new
                    // centre and counts itself as one. The other enemies are measured in src's
                    // local space against the area moved to j's local x and z, plus the forward
                    // offset.
                    for (int j = 0; j < 3; j++)
                    {
                        if (mController.matchWuJiang[j] != null && !mController.matchWuJiang[j].IsInDead)
                        {
                            attackNum = 1;  //当前主角色一个
                            Vector3 anchorPos = src.GetDynamicModel().GetTransform().InverseTransformPoint(mController.matchWuJiang[j].GetPosition());

                            for (int k = 0; k < 3; k++)
                            {
                                if (j != k && mController.matchWuJiang[k] != null && !mController.matchWuJiang[k].IsInDead)
                                {
                                    Vector3 relativePos = src.GetDynamicModel().GetTransform().InverseTransformPoint(mController.matchWuJiang[k].GetPosition());

                                    if (skillAIRangeDamage.mRangeType == 0)
                                    {
                                        // The centre again has y 0 while relativePos keeps its
                                        // height, so vertical separation counts toward the radius.
                                        if ((relativePos - new Vector3(anchorPos.x, 0, anchorPos.z + skillAIRangeDamage.mAnchorOffset)).sqrMagnitude <= skillAIRangeDamage.mRangeParam[0] * skillAIRangeDamage.mRangeParam[0])
                                        {
                                            attackNum++;
                                        }
                                    }
                                    else if (skillAIRangeDamage.mRangeType == 1)
                                    {
                                        Vector3 lb = new Vector3(anchorPos.x - skillAIRangeDamage.mRangeParam[1] / 2.0f, 0, anchorPos.z + skillAIRangeDamage.mAnchorOffset - skillAIRangeDamage.mRangeParam[0] / 2.0f);
                                        Vector3 rt = new Vector3(anchorPos.x + skillAIRangeDamage.mRangeParam[1] / 2.0f, 0, anchorPos.z + skillAIRangeDamage.mAnchorOffset + skillAIRangeDamage.mRangeParam[0] / 2.0f);
                                        if (relativePos.x <= rt.x && relativePos.x >= lb.x && relativePos.z <= rt.z && relativePos.z >= lb.z)
                                        {
                                            attackNum++;
                                        }
                                    }
                                }
                            }

                            // With enough enemies around j and blink enabled, it rolls mBlinkRate
                            // and requires energy for both the skill and the blink. It then casts
                            // with UseSkill instead of setting the flag, and the first j that
                            // passes returns.
                            if (mIsOpenBlink && attackNum >= skillAIRangeDamage.mEnemyCount)
                            {//开启闪现AI
                                if ((UnityEngine.Random.Range(0, 100) < skillAIRangeDamage.mBlinkRate || curEnergy >= 10f))
                                {
                                    if (!src.mIsChangeWJWait && !src.GetAI().ParamIsTrue("EnableMingJiang") && src.GetFSM().CurrentState().StateType() != FSMStateType.Dead
                                      && !src.IsChenMo && !src.IsInYingKong() && skill.IsReady && curEnergy >= skill.SkillEnergyValue + PlayState.mainPlayer.BlinkEnergyConsume)
                                    {
                                        src.UseSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);
                                        Debug.Log("进攻闪现: WuJiang:" + src.WuJiangInfo.WuJiangCfg.strName);
                                        return true;
                                    }
                                }

                            }
                        }
                    }
                }
            }
            else if (skillAIRangeDamage.mAnchor == 2 && target != null)
            { //单体为起始点  不需要判断半个人
                // Anchor 2 handles only the circle, centred on the target with no offset, and
                // counts the target itself if it is among the opponents. Rectangle settings or a
                // null target return false.
                if (skillAIRangeDamage.mRangeType == 0)
                {
                    int attackNum = 0;
                    for (int i = 0; i < 3; i++)
                    {
                        if (mController.matchWuJiang[i] != null && !mController.matchWuJiang[i].IsInDead)
                        {
                            if ((mController.matchWuJiang[i].GetPosition() - target.GetPosition()).sqrMagnitude <= skillAIRangeDamage.mRangeParam[0] * skillAIRangeDamage.mRangeParam[0])
                            {
                                attackNum++;
                            }
                        }
                    }

                    if ((attackNum == skillAIRangeDamage.mEnemyCount && (UnityEngine.Random.Range(0, 100) < skillAIRangeDamage.mEqualRate || curEnergy >= 10f)
                        || attackNum > skillAIRangeDamage.mEnemyCount && (UnityEngine.Random.Range(0, 100) < skillAIRangeDamage.mThanRate || curEnergy >= 10f))
                        && (!src.mIsChangeWJWait && !src.GetAI().ParamIsTrue("EnableMingJiang") && src.GetFSM().CurrentState().StateType() != FSMStateType.Dead
                      && !src.IsChenMo && !src.IsInYingKong() && skill.IsReady && curEnergy >= skill.SkillEnergyValue))
                    {
                        src.GetAI().SetParam("EnableMingJiang", true);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Ends a pending switch request and recalculates the battle result. The message contents
        /// are not read, and a reply that arrives with no request pending does nothing.
        /// </summary>
        public void DoChangeWJ(NetProto.MsgChangeWJNew wjData)
        {
            if (mIsSendServerSwitch)
            {
                mIsSendServerSwitch = false;
                mSendServerTime = 0f;
                RequestSwitchWJ = null;
                mController.CalculateBattleResult();
            }
        }

        /// <summary>
        /// Resets the retarget timer after an activation. In the last-time phase the timer returns
        /// to 0, so the next retarget is 5 seconds away. Otherwise it goes negative by a random
        /// delay: a draw of 3 means an 8-second wait.
        /// </summary>
        public void DoJiHuo()
        {
            if (mIsLastTimeJiHuo)
            {//最后60s倒计时
                mJiHuoCDTime = 0; //设为0 直接激活镜湖  
            }
            else
            {
                mJiHuoCDTime = - UnityEngine.Random.Range(Singleton<BattleRobotAIPropery>.GetSingleton().mJiHuoRobotX, Singleton<BattleRobotAIPropery>.GetSingleton().mJiHuoRobotY); //让机器人每次激活时做好准备
            }
            mCurJiHuoWJ = null;
            mJiHuoNum--;  //计算可激活次数
        }

        /// <summary>
        /// Returns at once if the AI is not started, so a second call does nothing. It unregisters
        /// the same four events Begin registered. Because mIsStart is cleared, Update returns early
        /// and never touches the controller after it is set to null.
        /// </summary>
        public void End()
        {
            if (!mIsStart) { return; }
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_LastTime);
            mEventReceiver.UnregisterEvent(EEventName.EN_ENTER_MINGJIANG_SUCCESS);
            mEventReceiver.UnregisterEvent(EEventName.EN_ENTER_FollowUpSkill);
            mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver = null;

            mIsStart = false;
            mController = null;
        }
    }
}
