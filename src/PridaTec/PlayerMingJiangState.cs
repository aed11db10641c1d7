/*
 * Runs the MingJiang skill for a player unit. Enter refuses a second start while a stage is still
 * set. Otherwise it records whether the unit was active, plays the MINJIANG skill, sends a sync
 * message in real-time PVP, plays voice and UI effects and posts an enter-success event. OnEvent
 * moves through the stages as the skill reports its end and hands off to other states on death,
 * freeze, abnormal, victory, attack or move commands. While the skill allows movement, Execute can
 * steer the unit along a NavMesh path and works out the break progress. Exit restores the active
 * flag and clears the stage, break progress and collision state.
 */
using NetProto;
using ProtoBuf;
using System;

namespace PridaTec
{
    public class PlayerMingJiangState : State<Player>
    {
        /// <summary>
        /// Path shared by selfNav (chasing the target) and selfNavToPos (walking to a picked
        /// position). The corners belong to whichever of them recalculated it last.
        /// </summary>
        protected UnityEngine.NavMeshPath mPath = new UnityEngine.NavMeshPath();
        /// <summary>
        /// True when no navigation is running. Both navigation helpers stop moving the unit once it
        /// is set.
        /// </summary>
        protected bool mNavigationOver = true;

        /// <summary>
        /// Current step of the skill. Enter sets STAGE_2. Exit, and the end or break of STAGE_2,
        /// set it back to NONE. If Enter finds a value other than NONE, it sends the unit to idle.
        /// </summary>
        public MINGJIANG_STAGE mMinjiangStage;
        /// <summary>
        /// Target used for the last path in selfNav. A different target forces the path to be
        /// calculated again at once.
        /// </summary>
        protected Unit mLastTarget = null;
        protected int mCurCorner = 0;
        protected float mNoMoveTime = 0.0f;
        /// <summary>
        /// realtimeSinceStartup of the last target path calculation. selfNav calculates again once
        /// calPathTime (1 second) has passed.
        /// </summary>
        protected float lastCalTime = 0;
        protected float calPathTime = 1.0f;
        /// <summary>
        /// Whether the unit was active before the skill. If it was not, Exit and the STAGE_2 end
        /// hide it again.
        /// </summary>
        public bool mBeforeMinjiangActive = true;
        /// <summary>
        /// Skill instance returned by PlaySkill in Enter. Its skillId and mCurTime drive the break
        /// progress in Execute.
        /// </summary>
        private FxSkill mfxSkill;
        /// <summary>
        /// Copied from the skill config in Enter. When set, Execute works out the break progress.
        /// </summary>
        private bool bShowBreakAbleProgress = false;
        /// <summary>
        /// Radius around the picked destination at which selfNavToPos stops. Each pick-position
        /// command sets it to 1.
        /// </summary>
        private float stopDist;
        /// <summary>
        /// Corner index for selfNavToPos, kept apart from mCurCorner, which selfNav uses.
        /// </summary>
        private int curCorner = 0;
        /// <summary>
        /// Seconds in which DoMove barely moved the unit. At 0.5 the walk to a picked position
        /// ends. Only a new pick-position command resets it.
        /// </summary>
        private float noMoveTime = 0.0f;
        /// <summary>
        /// Goal of selfNavToPos. Vector3.zero means no position has been picked, and selfNavToPos
        /// does nothing.
        /// </summary>
        private UnityEngine.Vector3 destination = UnityEngine.Vector3.zero;
        /// <summary>
        /// The victory command sets this to false so that Exit skips the interrupted-skill floating
        /// text. Exit then sets it back to true.
        /// </summary>
        private bool mIsActiveBreak = true;

        public override int StateType()
        {
            return (int)EState.EST_MINGJIANG;
        }

        public override void Enter(Player player, Event evt, bool local = true)
        {
            // Null when the player is not a WuJiang.
            WuJiang wuJiang = player as WuJiang;

            PlayState playState = null;
            bShowBreakAbleProgress = false;
            playState = GameStateManager.GetSingleton().getState(
                GameStateType.GS_Play) as PlayState;

            // A stage other than NONE means a cast is still in progress, so the unit goes to idle
            // instead of starting the skill again.
            if (null != wuJiang && MINGJIANG_STAGE.NONE != mMinjiangStage)
            {
                player.ChangeState((int)EState.EST_IDLE, evt);
                return;
            }

            Player.SkillCD skillCD = null;

            mBeforeMinjiangActive = wuJiang.GetActive();

            skillCD = wuJiang.GetSkill(
                EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;

            // mProcessSkillCfg is read later by Exit, OnEvent, Execute and selfNav, so it is
            // stored here before the skill plays.
            mProcessSkillCfg = skillCD.Skill;

            // Each cast takes a new id from the counter shared with the attack state. The same id
            // goes into the sync message and to PlaySkill.
            int skill_guid = ++PlayerAttackState.skillGuid;
            //server sync
            if (GameManager.GetSingleton().IsServerRealPVP
                && local
                && evt != null
                && null != wuJiang
                )
            {
                if(wuJiang.ParentPlayerGUID==PlayState.mainPlayer.Attribute.mGuid || wuJiang.mIsRobotWuJiang == true)//主角和姬友有权限发送位置同步
                {
                    NetProto.CCMsgSyncEvent tempMsg = new NetProto.CCMsgSyncEvent();
                    tempMsg.sync_wj = Skill.FillMessageData(wuJiang);
                    tempMsg.event_type = (int)evt.mName;
                    if (skillCD != null)
                    {
                        tempMsg.skill_info = new NetProto.CCMsgSkillInfo();
                        tempMsg.skill_info.skill_id = (int)skillCD.Skill.uId;
                        tempMsg.skill_info.skill_guid = skill_guid;
                        // server_time is milliseconds since the epoch, with the epoch turned into
                        // local time and subtracted from DateTime.Now. For example, 2.5 seconds
                        // after that point gives 2500.
                        System.DateTime timeStampStartTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                        tempMsg.skill_info.server_time = (long)(((System.DateTime.Now - timeStampStartTime).TotalSeconds) * 1000);
                    }
                    NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, tempMsg);
                }
            }

            // Any joystick axis other than zero counts as player input, and the result is passed
            // to PlaySkill.
            bool bInputh = InputManager.GetSingleton().mJoyStick.JoystickAxis.x != 0
                || InputManager.GetSingleton().mJoyStick.JoystickAxis.y != 0;

            // !local is passed for casts that came from outside this client. The FxSkill result is
            // kept for Execute and is null if PlaySkill returns another type.
            mfxSkill =
                player.PlaySkill(skillCD.Skill.strSkillResName ,1, SkillPhaseType.perform,
                skillCD.Skill.uId, skillCD, bInputh , !local, skill_guid) as FxSkill;

            //立即同步伤害计算结果-骂建所需
            if (GameManager.GetSingleton().IsServerRealPVP
                && local
                && null != player.RealPVPsyncComponent)
            {
                // Pushes the sync component's data straight away, only for local casts in
                // real-time PVP.
                player.RealPVPsyncComponent.SyncImmdiately();
            }

            // Set only after the skill has started, so Execute does not work out break progress
            // before mfxSkill exists.
            bShowBreakAbleProgress = mProcessSkillCfg.bShowBreakAbleProgress;

            // Enter goes straight to STAGE_2, so the first end of the skill leads to idle.
            mMinjiangStage = MINGJIANG_STAGE.STAGE_2;

            if (player.GetType() == UnitType.UT_WuJiang)
            {
                RoleVoiceManager.GetSingleton().PlayWuJiangVoice(
                    ((WuJiang)player).Attribute.mWuJiangPropertyCfg,
                    RoleVoiceType.MingJiang,
                    player);
            }

            // 名将效果提示状态条
            if (playState != null && playState.BattleController != null)
            {
                // The effect UI plays only in PVE battles, for units on the main player's team. It
                // is skipped for any unit found in the battle's teamWuJiang list.
                if (playState.BattleController.GetType() == BattleType.BTTYPE_PVE && wuJiang.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                {
                    if (skillCD != null)
                    {
                        var battle = playState.BattleController as BattleController;
                        bool bPlayUI = true;
                        // 主角不显示
                        for (int i = 0; i < battle.teamWuJiang.Count; i++)
                        {
                            if (battle.teamWuJiang[i] == wuJiang)
                            {
                                bPlayUI = false;
                                break;
                            }
                        }

                        if (bPlayUI)
                            Singleton<UIModulesManager>.GetSingleton().MingJiangXiaoGuoUI.PlayMingJiangUIEffect(wuJiang, skillCD.Skill);
                    }
                }
            }

            if (null != wuJiang)
            {
                // Other listeners learn of the successful entry through a posted event that
                // carries the unit under the key "wujiang".
                Event openMingjiangUI = 
                    EventManager.GetSingleton().CreateEvent(
                    EEventName.EN_ENTER_MINGJIANG_SUCCESS);
                openMingjiangUI.AddParam("wujiang", wuJiang);
                EventManager.GetSingleton().PostEvent(openMingjiangUI);
            }

            // Marks entry as complete. Until this point OnEvent swallows every event.
            mCurEPState = EPState.EnterOver;
        }

        public override void Exit(Player unit)
        {
            mMinjiangStage = MINGJIANG_STAGE.NONE;

            // Puts back the inactive state the unit had before the skill.
            if (!mBeforeMinjiangActive)
            {
                unit.SetActive(false);
            }
            TeamManager.GetSingleton().ResetIgnoreCollision(unit);
            // Stops any movement started by move commands or the navigation helpers.
            if (unit.mCanMoveInSkill == true)
            {
                UnityEngine.Vector3 zero = UnityEngine.Vector3.zero;
                unit.Move(zero, true);
            }
            // Shows a floating text when the state ends with break progress strictly between 0 and
            // 0.95 and the unit still alive. It is skipped when the exit came from the victory
            // command.
            if (unit.mfProgressForBreak > 0 && unit.mfProgressForBreak < 0.95f && unit.Attribute.mCurHp > 0 && mIsActiveBreak)
                unit.CreateWaveHp(StrTable.getStr(100031), WAVEHPTYPE.HuangSe, "", true, true, false, true, false, true, 0.5f);
            mIsActiveBreak = true;
            // -1 means no break progress is shown.
            unit.mfProgressForBreak = -1;
            // Applies the skill's end buff, using the config stored in Enter.
            unit.AddSkillEndBUFF(mProcessSkillCfg);
            mCurEPState = EPState.EnterBegin;
        }

        public override bool OnEvent(Player player, Event evt)
        {
            // Events that arrive before entry completes, or after Exit, are swallowed.
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }

            // Only the end of this unit's own MingJiang skill changes the stage. Ends of other
            // skills or units are still reported as handled.
            if (evt.mName == EEventName.EN_SkillEND_CMD)
            {
                string skillName = (string)evt.GetParam("SkillName");
                if (skillName == mProcessSkillCfg.strSkillResName)
                {
                    WuJiang tmpwuJiang = evt.GetParam("unit") as WuJiang;
                    if (tmpwuJiang == player)
                    {
                        switch (mMinjiangStage)
                        {
                            // STAGE_1 plays the skill again if its cooldown entry reports ready,
                            // then moves to STAGE_2. If the entry is missing or not ready, the
                            // unit goes to idle.
                            case MINGJIANG_STAGE.STAGE_1:
                                {
                                    Player.SkillCD skillCD = null;
                                    skillCD = tmpwuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                                    if (skillCD == null || !skillCD.IsReady)
                                    {
                                        player.ChangeState((int)EState.EST_IDLE, evt);
                                        break;
                                    }
                                    player.PlaySkill(skillCD.Skill.strSkillResName, 1, SkillPhaseType.perform,
                                        skillCD.Skill.uId, skillCD);
                                    mMinjiangStage = MINGJIANG_STAGE.STAGE_2;
                                }
                                break;
                            // The end of STAGE_2 finishes the skill: the unit is hidden again if
                            // it was inactive before, then goes idle.
                            case MINGJIANG_STAGE.STAGE_2:
                                {
                                    mMinjiangStage = MINGJIANG_STAGE.NONE;
                                    if (!mBeforeMinjiangActive)
                                    {
                                        tmpwuJiang.SetActive(false);
                                    }
                                    player.ChangeState((int)EState.EST_IDLE, evt);
                                }
                                break;
                        }
                    }
                }
                return true;
            }
            else if (evt.mName == EEventName.EN_Skill_BEBREAK)
            {
                // A break only takes effect in STAGE_2. In any other stage the event falls through
                // and OnEvent returns false.
                WuJiang tmpbreakwuJiang = evt.GetParam("unit") as WuJiang;
                switch (mMinjiangStage)
                {
                    case MINGJIANG_STAGE.STAGE_2:
                        {
                            mMinjiangStage = MINGJIANG_STAGE.NONE;
                            if (!mBeforeMinjiangActive)
                            {
                                tmpbreakwuJiang.SetActive(false);
                            }
                            player.ChangeState((int)EState.EST_IDLE, evt);
                        }
                        break;
                }

            }
            else if (evt.mName == EEventName.EN_Skill_ENABLEBREAK)
            {
                // In real-time PVP, permission to break is forwarded to the server. The event then
                // falls through the later checks and OnEvent returns false.
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    WuJiang tempWuJiang = player as WuJiang;
                    if (tempWuJiang != null)
                    {
                        if(tempWuJiang.ParentPlayerGUID==PlayState.mainPlayer.Attribute.mGuid || tempWuJiang.mIsRobotWuJiang == true)//主角和姬友有权限发允许破招消息
                        {
                            NetProto.CCMsgSyncEvent tempMsg = new NetProto.CCMsgSyncEvent();
                            tempMsg.sync_wj = Skill.FillMessageData(player);
                            tempMsg.event_type = (int)evt.mName;
                            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, tempMsg);
                        }
                    }
                }
            }
            else if (evt.mName == EEventName.EN_DEAD_CMD)
            {
                player.ChangeState((int)EState.EST_DEAD, evt);
                return true;
            }
            else if (evt.mName == EEventName.EN_ABNORMAL_CMD)
            {
                player.ChangeState((int)EState.EST_HITRETREAT, evt);
                return true;
            }
            else if (evt.mName == EEventName.EN_VICTORY_CMD)
            {
                // Keeps Exit from showing the interrupted-skill floating text on victory.
                mIsActiveBreak = false;
                player.ChangeState((int)EState.EST_VICTORY, evt);
                return true;
            }
            else if (evt.mName == EEventName.EN_BINGDONG_CMD)
            {
                player.ChangeState((int)EState.EST_BINGDONG, evt);
                return true;
            }
            else if (evt.mName == EEventName.EN_FEAE_CMD)
            {
                player.ChangeState((int)EState.EST_FEAE, evt);
                return true;
            }

            // Attack and move commands are checked after the chain above. An enable-break or
            // unmatched break event also reaches these checks before the final return false.
            if (evt.mName == EEventName.EN_ATTACK_CMD)
            {
                player.ChangeState((int)EState.EST_ATTACK, evt);
                return true;
            }
            else if (evt.mName == EEventName.EN_MOVE_CMD)
            {
                // If the skill lets the unit move, the input direction on the x/z plane is applied
                // at once, with rotation allowed only if the skill permits it.
                if (player.mCanMoveInSkill == true)
                {
                    UnityEngine.Vector3 dir = UnityEngine.Vector3.zero;
                    dir.x = (float)evt.GetParam("rightMove");
                    dir.z = (float)evt.GetParam("forwardMove");
                    dir.Normalize();
                    player.Move(dir, player.mCanRotateInSkill);
                }
                // The unit leaves for the move state only when no skill is playing or the current
                // skill can be broken. Otherwise it keeps casting while moving.
                if(player.GetDynamicModel().mCurSkill==null || player.GetDynamicModel().mCurSkill.enableBreak==true)
                    player.ChangeState((int)EState.EST_MOVE, evt);
                return true;
            }
            else if (evt.mName == EEventName.EN_STOP_MOVE_CMD)
            {
                if (player.mCanMoveInSkill == true)
                {
                    UnityEngine.Vector3 dir = UnityEngine.Vector3.zero;
                    player.Move(dir, player.mCanRotateInSkill);
                }
                return true;
            }
            else if (evt.mName == EEventName.EN_NAVI_TO_PICKPOS_CMD)
            {
                // A picked position starts selfNavToPos along a new path that stops within 1 unit.
                // An incomplete path leaves navigation off.
                if (player.mCanMoveInSkill == true)
                {
                    destination = (UnityEngine.Vector3)evt.GetParam("Destination");
                    stopDist = 1.0f;
                    UnityEngine.NavMesh.CalculatePath(player.GetPosition(), destination, -1, mPath);
                    curCorner = 0;
                    noMoveTime = 0.0f;
                    if (mPath.status == UnityEngine.NavMeshPathStatus.PathComplete)
                    {
                        mNavigationOver = false;
                    }
                    else
                    {
                        mNavigationOver = true;
                    }
                }
                return true;
            }
            return false;
        }

        public override void Execute(Player player, float fDeltaTime)
        {
            // Chasing the target runs only when the skill allows movement, the AI is enabled, this
            // unit is the real-PVP sender and the joystick is centred.
            if (player.mCanMoveInSkill == true && player.GetAI().Enable == true && player.IsRealPVPSender() == true)
            {
                if (InputManager.GetSingleton().mJoyStick.JoystickAxis.x == 0
                    && InputManager.GetSingleton().mJoyStick.JoystickAxis.y == 0)
                {
                    selfNav(player, fDeltaTime);
                }
            }
            // Runs on every frame in which the skill allows movement. selfNavToPos itself does
            // nothing while the unit has a target.
            if (player.mCanMoveInSkill == true)
            {
                selfNavToPos(player, fDeltaTime);
            }
           
            // Maps the skill's current time into the window from BreakProgerssTime[0] to
            // BreakProgerssTime[1]. For example, a window of 1 to 3 at time 2.5 gives
            // (2.5-1)/(3-1)=0.75. Times outside the window give -1.
            if (bShowBreakAbleProgress && mfxSkill != null)
            {
                SkillPropertyCfg skillPropertyCfg = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(mfxSkill.skillId);
                float percent = mfxSkill.mCurTime;
                if (skillPropertyCfg.BreakProgerssTime.Count > 1)
                {
                    // Progress is shown only in the FB region type or for units not on the main
                    // player's team. A config with fewer than two window values, and every other
                    // case, ends at -1 below.
                    if (Region.getCurRegionType() == PublicEnum.ERegionType.ERT_FB || player.mTeam != UNIT_TEAM.MAINPLAYER_TEAM)
                    {
                        if ( percent < skillPropertyCfg.BreakProgerssTime[0])
                        {
                            player.mfProgressForBreak = -1;
                            return;
                        }
                        else if (percent > skillPropertyCfg.BreakProgerssTime[1])
                        {
                            player.mfProgressForBreak = -1;
                            return;
                        }
                        player.mfProgressForBreak =
                            (percent - skillPropertyCfg.BreakProgerssTime[0]) / (skillPropertyCfg.BreakProgerssTime[1]
                            - skillPropertyCfg.BreakProgerssTime[0]);
                        // Guards the result of the division, which can fall outside 0..1 when the
                        // window's end lies below its start.
                        if (player.mfProgressForBreak < 0)
                        {
                            player.mfProgressForBreak = -1;
                            return;
                        }

                        if (player.mfProgressForBreak > 1)
                        {
                            player.mfProgressForBreak = -1;
                            return;
                        }
                        return;
                    }
                }

                player.mfProgressForBreak = -1;
            }
        }
        /// <summary>
        /// Chases player.Target along mPath. The path is calculated again each calPathTime seconds
        /// or when the target changes. Corners within about 0.7 (squared distance 0.5) are skipped.
        /// The unit moves toward the next corner at its move speed until MeetDistanceToHitUnit
        /// reports it is in range.
        /// </summary>
        internal void selfNav(Player player, float fDeltaTime)
        {
            if (player.Target != null)
            {
                /////////////////开始导航
                if (lastCalTime + calPathTime < UnityEngine.Time.realtimeSinceStartup || mLastTarget != player.Target)
                {
                    UnityEngine.NavMesh.CalculatePath(player.GetPosition(), player.Target.GetPosition(), -1, mPath);
                    mNavigationOver = false;
                    mCurCorner = 0;
                    lastCalTime = UnityEngine.Time.realtimeSinceStartup;
                    mLastTarget = player.Target;
                }
                if (mPath.status == UnityEngine.NavMeshPathStatus.PathComplete)
                {
                    // Being in hit range ends the chase even if corners remain.
                    if (player.MeetDistanceToHitUnit(player.Target, mProcessSkillCfg))
                    {
                        mNavigationOver = true;
                    }
                    if (mNavigationOver == false)//might be only one point
                    {
                        if (mCurCorner < mPath.corners.Length)
                        {
                            UnityEngine.Vector3 temp = mPath.corners[mCurCorner] - player.GetPosition();
                            while (temp.sqrMagnitude <= 0.5f)
                            {
                                ++mCurCorner;
                                if (mCurCorner == mPath.corners.Length)
                                {
                                    mNavigationOver = true;
                                    break;
                                }
                                temp = mPath.corners[mCurCorner] - player.GetPosition();
                            }
                            if (mNavigationOver == false)
                            {
                                temp.Normalize();
                                // After normalization the length is 1, so y becomes minus the
                                // larger of the step offset and 1, which adds a downward part to
                                // the displacement.
                                temp.y = -UnityEngine.Mathf.Max(player.Controller.Controller.stepOffset, temp.magnitude);
                                if (temp != UnityEngine.Vector3.zero)
                                {
                                    player.Controller.MoveByDisplace(temp * fDeltaTime * player.GetMoveSpeed());
                                    return;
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

        /// <summary>
        /// Walks to the picked destination with the same corner stepping as navigation. It stops
        /// within stopDist of the destination and skips corners within about 0.7. After the corners
        /// are used up it aims at the last corner until within about 0.22 (squared 0.05). It ends
        /// when the path has no corners.
        /// </summary>
        internal void selfNavToPos(Player player, float fDeltaTime)
        {
            if (player.Target == null && destination != UnityEngine.Vector3.zero && mNavigationOver == false)
            {
                        if (stopDist > 0)
                        {
                            if ((destination - player.GetDynamicModel().GetGameObject().transform.position).sqrMagnitude <= stopDist * stopDist)
                            {
                                mNavigationOver = true;
                                return;
                            }
                        }
                        // Every corner has been passed, so the unit steers straight at the final
                        // corner.
                        if (curCorner == mPath.corners.Length && mPath.corners.Length != 0)
                        {
                            UnityEngine.Vector3 temp = mPath.corners[curCorner - 1] - player.GetPosition();
                            if (temp.sqrMagnitude <= 0.05f)
                            {
                                mNavigationOver = true;

                                return;
                            }
                            DoMove(player, temp, fDeltaTime);
                        }
                        else if (curCorner < mPath.corners.Length)
                        {
                            // The loop can run past the last corner. DoMove then aims at that last
                            // corner, and the branch above handles later frames.
                            UnityEngine.Vector3 temp = mPath.corners[curCorner] - player.GetPosition();
                            while (temp.sqrMagnitude <= 0.5f)
                            {
                                ++curCorner;
                                if (curCorner == mPath.corners.Length)
                                {
                                    break;
                                }
                                temp = mPath.corners[curCorner] - player.GetPosition();
                            }
                            DoMove(player, temp, fDeltaTime);
                        }
                        else
                        {
                            mNavigationOver = true;
                }
            }
        }
        /// <summary>
        /// Seconds in which DoMove saw less than 0.1 horizontal movement. Once it reaches 0.1, the
        /// next side collision is retried with turned directions.
        /// </summary>
        float mColliedNoMoveTime = 0;
        /// <summary>
        /// Moves the controller one frame along dir, with a downward part added. After a stall, a
        /// move that hits a side is undone and tried again up to two times, each turned 15 degrees
        /// further. The unit then faces the horizontal direction. Frames with under 0.05 of
        /// horizontal travel add to noMoveTime, and navigation ends at 0.5 seconds.
        /// </summary>
        private void DoMove(Player player, UnityEngine.Vector3 dir, float fDeltaTime)
        {
            UnityEngine.Vector3 lastPos = player.GetPosition();
            dir.Normalize();
            dir.y = -UnityEngine.Mathf.Max(player.Controller.Controller.stepOffset,
                dir.magnitude);
            if (dir != UnityEngine.Vector3.zero)
            {
                UnityEngine.CollisionFlags flags = player.Controller.Controller.Move(
                    dir * fDeltaTime * player.GetMoveSpeed());
                int repeateTimes = 0;
                if (mColliedNoMoveTime >= 0.1f)
                {
                    while (((int)flags & (int)UnityEngine.CollisionFlags.Sides) == (int)UnityEngine.CollisionFlags.Sides)
                    {
                        if (repeateTimes >= 2)
                            break;
                        // Each retry turns the direction by -15 degrees about the up axis, so at
                        // most -30 degrees in total.
                        dir = UnityEngine.Quaternion.AngleAxis(-15.0f, UnityEngine.Vector3.up) * dir;

                        // Puts the unit back at the start point so that each retry begins from the
                        // same place.
                        player.Controller.Controller.transform.position = lastPos;
                        flags = player.Controller.Controller.Move(
                            dir * fDeltaTime * player.GetMoveSpeed());
                        repeateTimes++;
                    }
                    // Resets after one round of retries, so the next round needs another 0.1
                    // seconds of stalling.
                    mColliedNoMoveTime = 0;
                }

                dir.y = 0;
                if (dir != UnityEngine.Vector3.zero)
                {
                    player.SetRotation(UnityEngine.Quaternion.LookRotation(dir));
                }
                if (mColliedNoMoveTime < 0.1f)
                {
                    // Less than 0.1 of horizontal travel in a frame counts as a stall.
                    if ((new UnityEngine.Vector2(player.GetPosition().x, player.GetPosition().z) -
                             new UnityEngine.Vector2(lastPos.x, lastPos.z)).magnitude < 0.1f)
                    {
                        mColliedNoMoveTime += fDeltaTime;
                    }
                }

            }
            if ((new UnityEngine.Vector2(player.GetPosition().x, player.GetPosition().z) -
                new UnityEngine.Vector2(lastPos.x, lastPos.z)).magnitude < 0.05f)
            {
				noMoveTime += fDeltaTime;
                if (noMoveTime >= 0.5f)
                {
                    mNavigationOver = true;
                }
            }
        }
  }
}
