/*
 * Implements a Player's state machine states for using an action, moving, attacking, being hit and
 * abnormal control effects. Each state class returns its type id, starts animation or movement in
 * Enter, does per-frame work in Execute, cleans up in Exit, and in OnEvent maps incoming events to
 * player.ChangeState calls for the next state. Enter ends by setting mCurEPState to EnterOver, and
 * the Exit overrides set it back to EnterBegin. While it is EnterBegin, OnEvent consumes every
 * event without acting. In server real PVP, WuJiang units owned by the main player or flagged as
 * robots send CCMsgSyncEvent messages, and the local argument separates locally driven entries
 * from replays of remote events.
 */
using System;
using System.Collections.Generic;
using System.Timers; 
using UnityEngine;
using Object = UnityEngine.Object;

namespace PridaTec
{
    /// <summary>
    /// State for a one-shot "Use" action. It plays the Use animation and leaves on most command
    /// events.
    /// </summary>
    public class PlayerUseState : State<Player>
    {
        public override int StateType()
        {
            return (int)(EStateType.EST_Use);
        }
        /// <summary>
        /// local is false when the entry replays an event from another client. In that case the
        /// skill is marked as remote and no sync message is sent.
        /// </summary>
        public override void Enter(Player player, Event evt, bool local = true)
        {
            // PlayAction may return null. The result is only used in the PVP branch, where it is
            // null-checked.
            FxSkill mxSkill = player.PlayAction(SKILL_ACTION_TYPE.Use, 1f, true);
            // The voice delay is read here but never counted down in this state, because Execute
            // does nothing.
            mFightVoiceDelayTime = FightCfg.GetSingleton().mFightVoiceDelayTime;
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                //用也为技能
                if (!local && mxSkill != null)
                {
                    mxSkill.fromRemote = !local;
                }
                WuJiang wj = player as WuJiang;
                // Only the local entry for a WuJiang owned by the main player, or for a robot
                // WuJiang, is broadcast. This keeps a replayed remote event from being echoed back
                // to the server.
                if (GameManager.GetSingleton().IsServerRealPVP
                    && wj != null && wj.WuJiangInfo != null
                    && (wj.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid || wj.mIsRobotWuJiang)
                    && local)
                {
                    NetProto.CCMsgSyncEvent msg = new NetProto.CCMsgSyncEvent();
                    msg.sync_wj = Skill.FillMessageData(wj);
                    // The message is sent as a perform-spell command rather than as the Use
                    // event's own name.
                    msg.event_type = (int)EEventName.EN_PERFORMSPELL_CMD;
                    NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, msg);
                }
                // Announces the start of the use action to listeners, with the player as the
                // "info" parameter. The matching end event is posted in Exit.
                Event newEvt = EventManager.GetSingleton().CreateEvent(EEventName.EN_START_CAIJI);
                newEvt.AddParam("info", player);
                EventManager.GetSingleton().PostEvent(newEvt);
            }
            mCurEPState = EPState.EnterOver;
        }
        private float mFightVoiceDelayTime = 0;

        public override void Execute(Player player, float fDeltaTime)
        {
            if (GameManager.GetSingleton().IsServerRealPVP)
            {

            }
        }

        public override void Exit(Player player)
        {
            mCurEPState = EPState.EnterBegin;

            // Posted on every exit, regardless of the PVP mode, so listeners always see the end of
            // the action.
            Event newEvt = EventManager.GetSingleton().CreateEvent(EEventName.EN_END_CAIJI);
            newEvt.AddParam("info", player);
            EventManager.GetSingleton().PostEvent(newEvt);
        }
        /// <summary>
        /// Returns true when the event was handled, either by consuming it or by switching state.
        /// Returns false when this state ignores the event.
        /// </summary>
        public override bool OnEvent(Player player, Event evt)
        {
            // Events that arrive before Enter has finished, or after Exit, are swallowed here
            // rather than passed on.
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
            if (evt.GetName() == EEventName.EN_MOVE_CMD)
            {
                player.ChangeState((int)EStateType.EST_Move, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ATTACK_CMD)
            {
                player.ChangeState((int)EStateType.EST_Attack, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BEHIT)
            {
                player.ChangeState((int)EStateType.EST_BeHit, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ABNORMAL_CMD)
            {
                player.ChangeState((int)EStateType.EST_Abnormal, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_NAVIGATION_CMD && player.GetMoveSpeed() > MathDefine.FLT_EPSINON)
            {
                player.ChangeState((int)EStateType.EST_Navigation, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                player.ChangeState((int)EStateType.EST_Dead, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ENTER_MINGJIANG)
            {
                player.ChangeState((int)EStateType.EST_MingJiang, evt);
            }
            else if (evt.GetName() == EEventName.EN_VICTORY_CMD)
            {
                player.ChangeState((int)EStateType.EST_Victory, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BORN_CMD)
            {
                player.ChangeState((int)EStateType.EST_Born, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_SPEEDTO_ATTACK)
            {
                player.ChangeState((int)EStateType.EST_SpeedToAttack, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                player.ChangeState((int)EStateType.EST_Frozen, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_FEAE_CMD)
            {
                player.ChangeState((int)EStateType.EST_Feae, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_IDLE_CMD)
            {
                player.ChangeState((int)EStateType.EST_Idle, evt);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// State for joystick-style movement. The direction is built from the "rightMove" and
    /// "forwardMove" event parameters on the horizontal X/Z plane.
    /// </summary>
    public class PlayerMoveState : State<Player>
    {
        public override int StateType()
        {
            return (int)(EStateType.EST_Move);
        }
        /// <summary>
        /// In server real PVP, only locally controlled WuJiang read the input and move. Remote
        /// copies just play the run animation.
        /// </summary>
        public override void Enter(Player player, Event evt, bool local = true)
        {
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                WuJiang wj = player as WuJiang;
                if (local && wj != null
                    && (wj.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid || wj.mIsRobotWuJiang))
                {
                    // The event parameters are unboxed straight to float, so they must be present
                    // and must be floats.
                    dir.x = (float)evt.GetParam("rightMove");
                    dir.z = (float)evt.GetParam("forwardMove");
                    // Unity's Normalize turns a very small vector into zero. For example, input
                    // (0,0) stays zero and goes to Idle instead of running in place.
                    dir.Normalize();
                    if (dir == (Vector3.zero))
                    {
                        // The early return skips setting EnterOver; the Idle state entered here
                        // takes over event handling.
                        player.ChangeState((int)EStateType.EST_Idle, evt);
                        return;
                    }
                    player.PlayAction(SKILL_ACTION_TYPE.Run, 1f, true);
                    player.Move(dir);
                    // The move is synced only after it has actually started, so a zero-input entry
                    // that went to Idle sends nothing.
                    if (evt != null)
                    {
                        NetProto.CCMsgSyncEvent msg = new NetProto.CCMsgSyncEvent();
                        msg.sync_wj = Skill.FillMessageData(player);
                        msg.event_type = (int)evt.GetName();
                        NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, msg);
                    }
                }
                else
                {
                    // Remote or non-owned units only play the run animation here; Enter does not
                    // call Move for them.
                    player.PlayAction(SKILL_ACTION_TYPE.Run, 1f, true);
                }
            }
            else
            {
                // Outside server real PVP every unit reads its own input the same way as the local
                // branch above, but without syncing.
                dir.x = (float)evt.GetParam("rightMove");
                dir.z = (float)evt.GetParam("forwardMove");
                dir.Normalize();
                if (dir == (Vector3.zero))
                {
                    player.ChangeState((int)EStateType.EST_Idle, evt);
                    return;
                }
                player.PlayAction(SKILL_ACTION_TYPE.Run, 1f, true);
                player.Move(dir); 
            }
            // The battle voice becomes eligible after this configured delay, which Execute counts
            // down.
            mFightVoiceDelayTime = FightCfg.GetSingleton().mFightVoiceDelayTime;
            mCurEPState = EPState.EnterOver;
        }
        /// <summary>
        /// Seconds left before the movement battle voice may play. It is reset on every Enter.
        /// </summary>
        private float mFightVoiceDelayTime = 0;
        /// <summary>
        /// Counts the voice delay down by frame time. Once it reaches zero or below, WantPlayVoice
        /// is called on every later frame while the unit stays in this state.
        /// </summary>
        public override void Execute(Player player, float fDeltaTime)
        {
            if(player.GetType() == UnitType.UT_WuJiang)
            {
                if (mFightVoiceDelayTime <= 0)
                {
                    RoleVoiceManager.GetSingleton().WantPlayVoice(player as WuJiang, RoleVoiceType.FightNormal);
                }
                else
                {
                    mFightVoiceDelayTime -= fDeltaTime;
                }
            }
        }

        /// <summary>
        /// Stops the unit by moving it with a zero vector, so no leftover direction carries into
        /// the next state.
        /// </summary>
        public override void Exit(Player player)
        {
            player.Move(Vector3.zero);
            mCurEPState = EPState.EnterBegin;
        }
        //存储移动向量
        private Vector3 dir = Vector3.zero;
        /// <summary>
        /// While moving, a new move command only changes direction and stays in this state. A stop
        /// command or an idle command goes to Idle.
        /// </summary>
        public override bool OnEvent(Player player, Event evt)
        {
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }

            // The direction is updated in place. A zero input still calls Move with zero instead
            // of leaving the state.
            if (evt.GetName() == EEventName.EN_MOVE_CMD)
            {
                dir.x = (float)evt.GetParam("rightMove");
                dir.z = (float)evt.GetParam("forwardMove");
                dir.Normalize();

                player.Move(dir);

                return true;
            }
            else if (evt.GetName() == EEventName.EN_STOP_MOVE_CMD)
            {
                player.ChangeState((int)EStateType.EST_Idle, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ATTACK_CMD)
            {
                player.ChangeState((int)EStateType.EST_Attack, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BEHIT)
            {
                player.ChangeState((int)EStateType.EST_BeHit, evt);
                return true;
            }
           
            else if (evt.GetName() == EEventName.EN_ABNORMAL_CMD)
            {
                player.ChangeState((int)EStateType.EST_Abnormal, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                player.ChangeState((int)EStateType.EST_Dead, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ENTER_MINGJIANG)
            {
                player.ChangeState((int)EStateType.EST_MingJiang, evt);
            }
            else if (evt.GetName() == EEventName.EN_VICTORY_CMD)
            {
                player.ChangeState((int)EStateType.EST_Victory, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_SPEEDTO_ATTACK)
            {
                player.ChangeState((int)EStateType.EST_SpeedToAttack, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                player.ChangeState((int)EStateType.EST_Frozen, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_FEAE_CMD)
            {
                player.ChangeState((int)EStateType.EST_Feae, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_IDLE_CMD)
            {
                player.ChangeState((int)EStateType.EST_Idle, evt);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// State for performing a skill. It handles combo chaining, network sync, a break-window
    /// progress value, buffering of navigation commands, and optional auto-pathing toward the
    /// target during the skill.
    /// </summary>
    public class PlayerAttackState : State<Player>
    {
        public override int StateType()
        {
            return (int)(EStateType.EST_Attack);
        }

        /// <summary>
        /// The event must carry "SkillPropertyCfg", "UserAction" (bool) and "SkillCD". The bool is
        /// unboxed directly, so it is needed on every path.
        /// </summary>
        public override void Enter(Player player, Event evt, bool local = true)
        {
            // Clears any buffered navigation and break-progress state left over from a previous
            // skill, since state objects are reused between entries.
            ReceivedNavigationEvt = null;
            NeedRetreive = false;
            bShowBreakAbleProgress = false;

            mProcessSkillCfg = evt.GetParam("SkillPropertyCfg") as SkillPropertyCfg;

            bool bUserAction = (bool)evt.GetParam("UserAction");
            Player.SkillCD skillCD = (Player.SkillCD)evt.GetParam("SkillCD");

            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                if (local)
                {
                    // Combo chaining: if the configured group is not empty and a break was enabled
                    // less than 1 second ago, the skill that follows the break-enabled one is cast
                    // instead of the requested skill.
                    if (mProcessSkillCfg.listComboSkillGroup.Count > 0 && (player.lastSkillEnableBreakTime + 1.0f) > Time.realtimeSinceStartup)
                    {
                        // Example: group [101, 102, 103] with lastEnableBreakSkillid 102 casts
                        // 103. With 103 it wraps to 101. If the id is not in the group, the
                        // requested skill is kept.
                        for (int i = 0; i < mProcessSkillCfg.listComboSkillGroup.Count; i++)
                        {
                            if (mProcessSkillCfg.listComboSkillGroup[i] == player.lastEnableBreakSkillid)
                            {
                                uint nextSkillId = 0;
                                if (i + 1 < mProcessSkillCfg.listComboSkillGroup.Count)
                                {
                                    nextSkillId = mProcessSkillCfg.listComboSkillGroup[i + 1];
                                }
                                else
                                {
                                    //出错了
                                    nextSkillId = mProcessSkillCfg.listComboSkillGroup[0];
                                }
                                // From here on mProcessSkillCfg refers to the chained skill. Sync,
                                // PlaySkill, the break progress and the skill-end matching all use
                                // it.
                                mProcessSkillCfg = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(nextSkillId);
                                break;
                            }
                        }
                    }
                }

                // The static counter is incremented for every attack entry in server real PVP,
                // local or remote. The local entry sends the new value with the skill so both
                // sides can tell skill instances apart.
                skillGuid++;
                WuJiang wj = player as WuJiang;
                if (local && wj != null
                    && (wj.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid || wj.mIsRobotWuJiang))
                {
                    if (evt != null)
                    {
                        NetProto.CCMsgSyncEvent msg = new NetProto.CCMsgSyncEvent();
                        msg.sync_wj = Skill.FillMessageData(wj);
                        msg.event_type = (int)evt.GetName();
                        msg.skill_info = new NetProto.CCMsgSkillInfo();
                        msg.skill_info.skill_id = (int)(mProcessSkillCfg.uId);
                        msg.skill_info.skill_guid = skillGuid;
                        // Both operands are in local time, so the difference gives roughly the
                        // milliseconds since the Unix epoch. This value is sent as server_time.
                        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                        msg.skill_info.server_time = (long)((System.DateTime.Now - startTime).TotalSeconds * 1000);

                        NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, msg);
                    }
                }

                // The trailing arguments mark the skill as remote when local is false and tag it
                // with the current skillGuid.
                mfxSkill = player.PlaySkill(mProcessSkillCfg.strSkillResName, 1, SkillPhaseType.perform, mProcessSkillCfg.uId, skillCD, bUserAction, !local, skillGuid);

                // For a local WuJiang with a PVP sync component, the state is pushed at once
                // rather than waiting for the next regular sync.
                if (local && wj != null && player.RealPVPsyncComponent != null)
                {
                    player.RealPVPsyncComponent.SyncImmdiately();
                }
            }
            else
            {
                // The same combo chaining as the PVP branch, applied to every entry because there
                // is no local/remote distinction here.
                if (mProcessSkillCfg.listComboSkillGroup.Count > 0 && (player.lastSkillEnableBreakTime + 1.0f) > Time.realtimeSinceStartup)
                {
                    for (int i = 0; i < mProcessSkillCfg.listComboSkillGroup.Count; i++)
                    {
                        if (mProcessSkillCfg.listComboSkillGroup[i] == player.lastEnableBreakSkillid)
                        {
                            uint nextSkillId = 0;
                            if (i + 1 < mProcessSkillCfg.listComboSkillGroup.Count)
                            {
                                nextSkillId = mProcessSkillCfg.listComboSkillGroup[i + 1];
                            }
                            else
                            {
                                //出错了
                                nextSkillId = mProcessSkillCfg.listComboSkillGroup[0];
                            }
                            mProcessSkillCfg = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(nextSkillId);
                            break;
                        }
                    }
                }
                mfxSkill = player.PlaySkill(mProcessSkillCfg.strSkillResName, 1, SkillPhaseType.perform, mProcessSkillCfg.uId, skillCD, bUserAction);
            }

            // Taken from the possibly chained config, so it reflects the skill actually played.
            bShowBreakAbleProgress = mProcessSkillCfg.bShowBreakAbleProgress;

            mCurEPState = EPState.EnterOver;
        }
        /// <summary>
        /// Set when a roll for a battle shout fails. While it is set, no new roll is made until a
        /// third of the unit's talk interval has passed.
        /// </summary>
        private bool mHanHuaFailed = false;
        private float mHanHuaFailedTime = 0.0f;

        /// <summary>
        /// Each frame: falls back to Idle when no skill is playing, may show a shout bubble,
        /// updates the break progress, and may steer toward the target.
        /// </summary>
        public override void Execute(Player player, float fDeltaTime)
        {
            // ChangeState is called when the current skill is gone, but the rest of this method
            // still runs for the current frame.
            FxSkill curSkill = player.GetDynamicModel().mCurSkill;
            if (curSkill == null)
            {
                player.ChangeState((int)EStateType.EST_Idle, null);
            }


            WuJiang tempWuJiang = player as WuJiang;

            if (tempWuJiang != null && tempWuJiang.mIsTalkOverIntervalTime)
            {
                List<string> strs = tempWuJiang.Attribute.mWuJiangPropertyCfg.mAttackHanHuaStrs;
                int strsSize = strs.Count;
                if (strsSize > 0)
                {
                    // Random.Range(0, 99) with ints yields 0..98. Values 41..98 (58 of 99) show a
                    // random shout string, and values 0..40 start the failure cooldown.
                    int generateFailedRate = 40;//0to99
                    if (mHanHuaFailed == false)
                    {
                        if (UnityEngine.Random.Range(0, 99) > generateFailedRate)
                        {
                            // The integer upper bound is exclusive, so the index stays within
                            // 0..strsSize-1.
                            int index = UnityEngine.Random.Range(0, strsSize);
                            tempWuJiang.CreateTalkUI(strs[index], 1.0f);
                        }
                        else
                        {
                            mHanHuaFailed = true;
                            mHanHuaFailedTime = Time.realtimeSinceStartup;
                        }
                    }

                    // Example: with mTalkIntervalTime 9, rolling resumes 3 seconds after a failed
                    // roll.
                    if (mHanHuaFailed == true && (Time.realtimeSinceStartup - mHanHuaFailedTime) > (tempWuJiang.mTalkIntervalTime / 3))
                    {
                        mHanHuaFailed = false;
                    }
                }
            }

            //判断是否能在槽上显示进度条。
            if (bShowBreakAbleProgress && mfxSkill != null)
            {
                // The config is looked up by the playing skill's id, which can differ from
                // mProcessSkillCfg if another skill is now playing.
                SkillPropertyCfg propertyCfg = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(mfxSkill.skillId);
                float playerTime = mfxSkill.mCurTime;
                // Progress is computed only when the config has at least two break times, and only
                // inside an FB region or for units not on the main player's team. Otherwise it is
                // set to -1.
                if (propertyCfg.BreakProgerssTime.Count > 1 && (Region.getCurRegionType() == PublicEnum.ERegionType.ERT_FB || player.mTeam != UNIT_TEAM.MAINPLAYER_TEAM))
                {
                    if (playerTime < propertyCfg.BreakProgerssTime[0])
                    {
                        player.mfProgressForBreak = -1;
                    }
                    else if (playerTime > propertyCfg.BreakProgerssTime[1])
                    {
                        player.mfProgressForBreak = -1;
                    }
                    else
                    {
                        // Normalises the elapsed time inside the window to 0..1. Example: a window
                        // of [0.5, 1.5] with mCurTime 1.0 gives 0.5. Outside the window the value
                        // is -1.
                        player.mfProgressForBreak = (playerTime - propertyCfg.BreakProgerssTime[0]) /
                            (propertyCfg.BreakProgerssTime[1] - propertyCfg.BreakProgerssTime[0]);

                        // These range checks also map a zero-length window's NaN or infinite
                        // results away from valid values; NaN fails both tests and stays as
                        // computed.
                        if (player.mfProgressForBreak < 0.0f)
                        {
                            player.mfProgressForBreak = -1;
                        }
                        if (player.mfProgressForBreak > 1.0f)
                        {
                            player.mfProgressForBreak = -1;
                        }
                    }
                }
                else
                    player.mfProgressForBreak = -1;
            }

            // Auto-pathing runs only for skills that allow movement while the AI is enabled. Any
            // joystick deflection suppresses it, because manual input arrives through EN_MOVE_CMD
            // instead.
            if (player.mCanMoveInSkill && player.GetAI().Enable)
            {
                if (Singleton<InputManager>.GetSingleton().mJoyStick.JoystickAxis.x != 0 || Singleton<InputManager>.GetSingleton().mJoyStick.JoystickAxis.y != 0)
                {

                }
                else
                {
                    //自动寻路。 mCanMoveInSkill = true时。技能类型。具体可配。
                    selfNav(player, fDeltaTime);
                }
            }
        }
        /// <summary>
        /// Path reused between recalculations. mCurCorner indexes its corners, and mNavigationOver
        /// stops steering once the target is in range or the corners are used up.
        /// </summary>
        protected NavMeshPath mPath = new NavMeshPath();
        /// <summary>
        /// Minimum number of seconds between NavMesh path recalculations in selfNav.
        /// </summary>
        protected float calPathTime = 1f; //计算一次的时间
        protected int mCurCorner;
        protected bool mNavigationOver;
        protected float mNoMoveTime;
        /// <summary>
        /// Realtime of the last path calculation. It starts at 0, so the first selfNav call always
        /// calculates.
        /// </summary>
        protected float lastCalTime;
        /// <summary>
        /// Returns a buffered navigation event to the EventManager if it was never used. It stops
        /// skill-time movement, hides the break progress, and applies end-of-skill buffs for the
        /// config that was played.
        /// </summary>
        public override void Exit(Player player)
        {
            if (ReceivedNavigationEvt != null && NeedRetreive)
            {
                EventManager.GetSingleton().RetreiveEvent(ReceivedNavigationEvt);
                ReceivedNavigationEvt = null;
                NeedRetreive = false;
            }

            // Only skills that allowed movement can have left the unit moving, so only those are
            // stopped with a zero vector.
            if (player.mCanMoveInSkill)
            {
                Vector3 dir = new Vector3(0, 0, 0);
                player.Move(dir);
            }

            // -1 is the same value Execute writes outside the break window.
            player.mfProgressForBreak = -1;
            player.AddSkillEndBUFF(mProcessSkillCfg);

            mCurEPState = EPState.EnterBegin;
        }

        /// <summary>
        /// Steers the unit toward player.Target along a NavMesh path. It recalculates at most once
        /// per calPathTime and stops when MeetDistanceToHitUnit reports the unit is in skill range.
        /// </summary>
        internal void selfNav(Player player, float fDeltaTime)
        {
            if (player.Target != null)
            {
                // A recalculation restarts corner following from index 0 and clears the finished
                // flag.
                if (this.lastCalTime + calPathTime < Time.realtimeSinceStartup)
                {
                    //计算新的路径。经常调用很费性能。 先计算成功后，以后最好不要调用。
                    NavMesh.CalculatePath(player.GetPosition(), player.Target.GetPosition(), -1, mPath);
                    mNavigationOver = false;
                    mCurCorner = 0;
                    this.lastCalTime = Time.realtimeSinceStartup;
                }

                // Partial or invalid paths are not followed, so the unit stays put until a later
                // recalculation succeeds.
                if (mPath.status == NavMeshPathStatus.PathComplete)
                {
                    if ( player.MeetDistanceToHitUnit( player.Target, mProcessSkillCfg))
                    {
                        mNavigationOver = true;
                    }
                    if (!mNavigationOver)
                    {
                        if (mCurCorner < mPath.corners.Length)
                        {
                            Vector3 dir = mPath.corners[mCurCorner] - player.GetPosition();
                            // Corners closer than about 0.71 units (a squared distance of 0.5)
                            // count as reached and are skipped. Reaching past the last corner ends
                            // navigation.
                            while (dir.sqrMagnitude <= 0.5f)
                            {
                                mCurCorner++;
                                if (mCurCorner == mPath.corners.Length)
                                {
                                    mNavigationOver = true;
                                    break;
                                }
                                dir = mPath.corners[mCurCorner] - player.GetPosition();
                            }

                            if (!mNavigationOver)
                            {
                                dir.Normalize();
                                // After Normalize the magnitude is 1, so the vertical component
                                // becomes -max(stepOffset, 1). This pushes the controller downward
                                // as it moves horizontally.
                                dir.y = - Mathf.Max(player.Controller.Controller.stepOffset, dir.magnitude);
                                if (dir != Vector3.zero)
                                {
                                    //这里的移动，改用角色控制器去移动。默认应该不会钻进山里去
                                    player.Controller.MoveByDisplace(dir * fDeltaTime * player.GetMoveSpeed());
                                }
                            }
                        }
                        else
                        {
                            mNavigationOver = true;
                        }
                    }
                }
            }
        }

        private FxSkill mfxSkill = null;
        /// <summary>
        /// Attack events mostly either buffer work for later or switch state only when the running
        /// skill allows a break.
        /// </summary>
        public override bool OnEvent(Player player, Event evt)
        {
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
            if (evt.GetName() == EEventName.EN_ATTACK_CMD)
            {
                player.ChangeState((int)EStateType.EST_Attack, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_Skill_ENABLEBREAK)
            {
                // Records which skill opened its break window and when. The next Enter uses these
                // values for combo chaining within 1 second.
                player.lastEnableBreakSkillid = (uint)evt.GetParam("SkillId");
                player.lastSkillEnableBreakTime = Time.realtimeSinceStartup;
                // A buffered navigation command is carried out as soon as the skill becomes
                // breakable, as long as the player can move.
                if (ReceivedNavigationEvt != null && player.GetMoveSpeed() > MathDefine.FLT_EPSINON)
                {
                    // NeedRetreive is cleared before ChangeState so that this state's Exit does
                    // not also retrieve the event. It is then retrieved once here, after the
                    // Navigation state has received it.
                    NeedRetreive = false;
                    player.ChangeState((int)EStateType.EST_Navigation, ReceivedNavigationEvt);
                    EventManager.GetSingleton().RetreiveEvent(ReceivedNavigationEvt);
                    ReceivedNavigationEvt = null;
                }
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    WuJiang wj = player as WuJiang;
                    if (wj != null
                        && (wj.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid || wj.mIsRobotWuJiang))
                    {
                        NetProto.CCMsgSyncEvent msg = new NetProto.CCMsgSyncEvent();
                        msg.sync_wj = Skill.FillMessageData(player);
                        msg.event_type = (int)evt.GetName();

                        NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, msg);
                    }
                }
                return true;
            }
            else if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                // Only the end of the skill this state started leads to Idle. End events from
                // other skills are consumed without effect.
                if ((string)evt.GetParam("SkillName") == mProcessSkillCfg.strSkillResName)
                {
                    player.ChangeState((int)EStateType.EST_Idle, evt);
                }
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ABNORMAL_CMD)
            {
                player.ChangeState((int)EStateType.EST_Abnormal, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_NAVIGATION_CMD)
            {
                // Only the latest navigation command is kept. A previously buffered one is
                // returned to the EventManager first.
                if (ReceivedNavigationEvt != null)
                {
                    EventManager.GetSingleton().RetreiveEvent(ReceivedNavigationEvt);
                }
                // The parameters are copied into a new event so the buffered copy does not depend
                // on the caller's event.
                ReceivedNavigationEvt = EventManager.GetSingleton().CreateEvent(evt.GetName());
                ReceivedNavigationEvt.AddParam("Destination", evt.GetParam("Destination"));
                ReceivedNavigationEvt.AddParam("StopDist", evt.GetParam("StopDist"));
                NeedRetreive = true;
                return true;
            }
            else if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                player.ChangeState((int)EStateType.EST_Dead, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_MOVE_CMD)
            {
                // Skills that allow movement move the unit immediately. Rotation follows
                // mCanRotateInSkill.
                if (player.mCanMoveInSkill)
                {
                    Vector3 inputDir = Vector3.zero;
                    inputDir.x = (float)evt.GetParam("rightMove");
                    inputDir.z = (float)evt.GetParam("forwardMove");
                    inputDir.Normalize();

                    bool rotateAble = player.mCanRotateInSkill;
                    player.Move(inputDir, rotateAble);
                }
                // Leaving for Move is allowed when no skill is playing, when the skill is
                // breakable, or when IsInAlert is true. Otherwise the command only steers within
                // the skill.
                if(player.GetDynamicModel().mCurSkill == null || player.GetDynamicModel().mCurSkill.enableBreak || player.IsInAlert())
                    player.ChangeState((int)EStateType.EST_Move, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_IDLE_CMD)
            {
                // Idle is entered only when no skill is playing or the skill is breakable.
                if (player.GetDynamicModel().mCurSkill == null || player.GetDynamicModel().mCurSkill.enableBreak)
                    player.ChangeState((int)EStateType.EST_Idle, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_STOP_MOVE_CMD)
            {
                // Stopping halts skill-time movement but does not leave the attack state.
                if (player.mCanMoveInSkill)
                {
                    Vector3 inputDir = Vector3.zero;

                    bool rotateAble = player.mCanRotateInSkill;
                    player.Move(inputDir, rotateAble);
                }
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ENTER_MINGJIANG)
            {
                player.ChangeState((int)EStateType.EST_MingJiang, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_VICTORY_CMD)
            {
                player.ChangeState((int)EStateType.EST_Victory, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_SPEEDTO_ATTACK)
            {
                player.ChangeState((int)EStateType.EST_SpeedToAttack, evt);
                return true;
            }            
            else if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                player.ChangeState((int)EStateType.EST_Frozen, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_FEAE_CMD)
            {
                player.ChangeState((int)EStateType.EST_Feae, evt);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Static, so every PlayerAttackState instance draws from one increasing skill instance
        /// counter.
        /// </summary>
        public static int skillGuid = 0;
        /// <summary>
        /// Navigation command received during the skill, waiting for the break window. NeedRetreive
        /// is true while this state still owns it and must return it to the EventManager.
        /// </summary>
        Event ReceivedNavigationEvt = null;
        bool NeedRetreive = false;
        /// <summary>
        /// Copied from the skill config on Enter. Controls whether Execute computes
        /// mfProgressForBreak.
        /// </summary>
        bool bShowBreakAbleProgress = false;
    }

    /// <summary>
    /// State for a light hit reaction. It returns to Idle when the BeHit animation ends, and a new
    /// hit restarts the state.
    /// </summary>
    public class PlayerBeHitState : State<Player>
    {
        public override int StateType()
        {
            return (int)(EStateType.EST_BeHit);
        }
        public override void Enter(Player player, Event evt, bool local = true)
        {
            // In server real PVP the hit animation is marked as remote when the entry replays
            // another client's event.
            FxSkill fx = player.PlayAction(SKILL_ACTION_TYPE.BeHit, 1f, true);
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                if (fx != null)
                {
                    fx.fromRemote = !local;
                }
            }
            mCurEPState = EPState.EnterOver;
        }

        public override void Execute(Player player, float fDeltaTime)
        {
        }
        public override bool OnEvent(Player player, Event evt)
        {
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
            if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                string skillName = (string)evt.GetParam("SkillName");
                // Only the end of an animation whose name starts with "BeHit" returns to Idle.
                // Other skill-end events fall through and return false.
                if (skillName.StartsWith(SKILL_ACTION_TYPE.BeHit.ToString()))
                {
                    player.ChangeState((int)EStateType.EST_Idle, evt);
                    return true;
                }
            }
            else if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                player.ChangeState((int)EStateType.EST_Dead, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BEHIT)
            {
                // A repeated hit goes through ChangeState to this same state type, so the hit
                // animation is started again.
                player.ChangeState((int)EStateType.EST_BeHit, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ABNORMAL_CMD)
            {
                player.ChangeState((int)EStateType.EST_Abnormal, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ENTER_MINGJIANG)
            {
                player.ChangeState((int)EStateType.EST_MingJiang, evt);
            }
            else if (evt.GetName() == EEventName.EN_VICTORY_CMD)
            {
                player.ChangeState((int)EStateType.EST_Victory, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                player.ChangeState((int)EStateType.EST_Frozen, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_FEAE_CMD)
            {
                player.ChangeState((int)EStateType.EST_Feae, evt);
                return true;
            }
            return false;
        }

    }

    /// <summary>
    /// State for control effects: knock-down, knock-up ("Fly"), stagger ("YingZhi", played as
    /// BeHit) and vertigo. Flags record which of these are active so that new effects can overlap
    /// or be ignored.
    /// </summary>
    public class PlayerAbnormalState : State<Player>
    {
        private bool mIsInVertigo = false;
        private bool mIsInFly = false;
        private bool mIsInYingZhi = false;
        private bool mIsInDown = false;
        /// <summary>
        /// Stored on Enter but not read by any method here.
        /// </summary>
        private bool mLocal = false;
        /// <summary>
        /// Seconds since the last state request in server real PVP. It is not reset on Enter or
        /// Exit, so the count carries over between visits.
        /// </summary>
        private float mCurTime = 0.0f;

        public override int StateType()
        {
            return (int)(EStateType.EST_Abnormal);
        }

        /// <summary>
        /// Chooses the animation from the "SkillName" prefix and sets the matching flag. Flags are
        /// only ever set here, so repeated Enter calls from OnEvent build up flags until Exit
        /// clears them.
        /// </summary>
        public override void Enter(Player player, Event evt, bool local = true)
        {
            mLocal = local;
            SKILL_ACTION_TYPE type = SKILL_ACTION_TYPE.Idle;
            // SkillName must be present, because StartsWith is called on the cast result.
            string name = (string)evt.GetParam("SkillName");
            if (name.StartsWith("Down"))
            {
                type = SKILL_ACTION_TYPE.Down;
                mIsInDown = true;
            }
            else if (name.StartsWith("Fly"))
            {
                type = SKILL_ACTION_TYPE.Fly;
                mIsInFly = true;
            }
            else if (name.StartsWith("BeHit"))
            {
                type = SKILL_ACTION_TYPE.BeHit;
                mIsInYingZhi = true;
            }
            else if (name == "Vertigo")
            {
                type = SKILL_ACTION_TYPE.Vertigo;
                mIsInVertigo = true;
            }
            // A name that matches none of the prefixes plays the Idle action without setting any
            // flag.
            player.PlayAction(type, 1f, true);
            mCurEPState = EPState.EnterOver;
        }

        public override void Exit(Player unit)
        {
            mIsInFly = false;
            mIsInDown = false;
            mIsInYingZhi = false;
            mIsInVertigo = false;

            mCurEPState = EPState.EnterBegin;
        }

        /// <summary>
        /// In server real PVP, once more than 3 seconds have built up, a CCMsgRequestState for
        /// EST_Abnormal is sent and the timer restarts. Example: at 0.5 s per frame, the request
        /// goes out on the eighth call.
        /// </summary>
        public override void Execute(Player unit, float fDeltaTime)
        {
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                if (mCurTime > 3.0f)
                {
                    mCurTime = 0.0f;
                    NetProto.CCMsgRequestState msg = new NetProto.CCMsgRequestState();
                    msg.wj = Skill.FillMessageData(unit);
                    msg.state = (int)(EStateType.EST_Abnormal);
                    NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestState, msg);
                }
                else
                {
                    mCurTime += fDeltaTime;
                }
            }
        }
        /// <summary>
        /// Handles ending effects and resolves how a new effect combines with the ones already
        /// running, using the flags.
        /// </summary>
        public override bool OnEvent(Player player, Event evt)
        {
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
            // Down, Fly and BeHit ends clear their flags and are synced. Any other ending skill
            // name is consumed without effect.
            if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                NetProto.E_SKILL_ACTION_TYPE e = NetProto.E_SKILL_ACTION_TYPE.E_SAT_End;
                string skillName = (string)evt.GetParam("SkillName");
                if (skillName.StartsWith("Down"))
                {
                    e = NetProto.E_SKILL_ACTION_TYPE.E_SAT_Down;
                    mIsInDown = false;
                }
                else if (skillName.StartsWith("Fly"))
                {
                    e = NetProto.E_SKILL_ACTION_TYPE.E_SAT_Fly;
                    mIsInFly = false;
                }
                else if (skillName.StartsWith("BeHit"))
                {
                    e = NetProto.E_SKILL_ACTION_TYPE.E_SAT_End;
                    mIsInYingZhi = false;
                }
                else
                {
                    return true;
                }
                if(GameManager.GetSingleton().IsServerRealPVP)
                {
                    // The end is synced only when there is no PVP sync component, or when the
                    // component has a sender, and only for owned or robot WuJiang.
                    if (player.RealPVPsyncComponent == null || (player.RealPVPsyncComponent != null && player.RealPVPsyncComponent.mSender != null))
                    {
                        WuJiang wj = player as WuJiang;
                        if (wj != null
                            && (wj.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid || wj.mIsRobotWuJiang))
                        {
                            NetProto.CCMsgSyncEvent msg = new NetProto.CCMsgSyncEvent();
                            msg.sync_wj = Skill.FillMessageData(wj);
                            msg.event_type = (int)EEventName.EN_ABNORMAL_END_CMD;
                            msg.skill_action_type = e;
                            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, msg);
                        }
                    }
                }
                // In server real PVP this state is never left on a local animation end. Leaving
                // depends on other events such as EN_ABNORMAL_END_CMD or dead, victory and freeze
                // commands.
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    return true;
                }
                // A vertigo that arrived during a knock-down or knock-up is played once that
                // animation ends, instead of going to Idle.
                if (mIsInVertigo)
                {
                    player.PlayAction(SKILL_ACTION_TYPE.Vertigo, 1f, true);
                }
                else
                {
                    player.ChangeState((int)EStateType.EST_Idle, evt);
                }
                return true;
            }
            else if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                player.ChangeState((int)EStateType.EST_Dead, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ABNORMAL_END_CMD)
            {
                /*无论什么stateType，只用标记！*/
                string skillName = (string)evt.GetParam("SkillName");
                // Ending vertigo during a knock-down or knock-up only clears the flag, so the
                // running animation finishes first. Otherwise the unit goes straight to Idle.
                if (skillName.StartsWith("Vertigo") )
                {
                    if (mIsInDown || mIsInFly)
                    {
                        mIsInVertigo = false;
                    }
                    else
                    {
                        player.ChangeState((int)EStateType.EST_Idle, evt);
                    }
                }
            }
            else if (evt.GetName() == EEventName.EN_ABNORMAL_CMD)
            {
                // A new knock-down restarts Enter unless a knock-up is running, in which case it
                // is ignored.
                if ((string)evt.GetParam("SkillName") == "Down")
                {
                    /*异常可以覆盖击飞和击倒*/
                    if (mIsInDown)
                    {
                        Enter(player, evt);
                        return true;
                    }
                    else if (mIsInFly)
                    {
                        return true;
                    }
                    else if (mIsInYingZhi)
                    {
                        Enter(player, evt);
                        return true;
                    }
                    else if (mIsInVertigo)
                    {
                        Enter(player, evt);
                        return true;
                    }
                    Enter(player, evt);
                    return true;
                }
                else if (((string)evt.GetParam("SkillName")).StartsWith("Fly"))
                {
                    // A new knock-up always restarts Enter. The event is then still consumed by
                    // the return at the end of this branch.
                    Enter(player, evt);
                }
                else if (evt.HasParam("SkillName") && ((string)evt.GetParam("SkillName")).StartsWith("BeHit"))
                {
                    /*异常可以覆盖击飞和击倒*/
                    if (mIsInDown)
                    {
                        // A new stagger is ignored during a knock-down or knock-up and replaces
                        // the effect in any other case.
                        return true;
                    }
                    else if (mIsInFly)
                    {
                        return true;
                    }
                    else if (mIsInYingZhi)
                    {
                        Enter(player, evt);
                        return true;
                    }
                    else if (mIsInVertigo)
                    {
                        Enter(player, evt);
                        return true;
                    }
                    Enter(player, evt);
                    return true;
                }
                else if ((string)evt.GetParam("SkillName") == "Vertigo")
                {
                    // Vertigo arriving during another effect only sets its flag. The vertigo
                    // animation then plays when that effect ends, through the skill-end branch
                    // above.
                    if (mIsInDown)
                    {
                        mIsInVertigo = true;
                        return true;
                    }
                    else if (mIsInFly)
                    {
                        mIsInVertigo = true;
                        return true;
                    }
                    else if (mIsInYingZhi)
                    {
                        mIsInVertigo = true;
                        return true;
                    }
                    else if (mIsInVertigo)
                    {
                        mIsInVertigo = true;
                        return true;
                    }

                    Enter(player, evt);
                    return true;
                }
                // Any other abnormal name is consumed here without changing the state.
                return true;
            }
            else if (evt.GetName() == EEventName.EN_VICTORY_CMD)
            {
                player.ChangeState((int)EStateType.EST_Victory, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                player.ChangeState((int)EStateType.EST_Frozen, evt);
                return true;
            }
            return false;
        }
    }
}
