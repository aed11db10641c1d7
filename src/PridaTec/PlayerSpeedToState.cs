/*
 * Performs a dashing skill. Enter reads the destination, stop distance, skill config and SkillCD
 * from the event, may swap the skill for the next combo step, reports it in real PVP, plays it and
 * plans a NavMesh path once. Execute drives the CharacterController along the path corners at a
 * fixed 35 units per second, drops up to three afterimages, and ends movement on arrival, on an
 * unusable path or when the unit barely moves. Ending movement does not leave the state: OnEvent
 * returns to Idle when the dash skill's own end event arrives, and switches state on attack, hit,
 * death and other commands.
 */
using System;
using System.Linq;
using UnityEngine;

namespace PridaTec
{
    // 播放动作状态
    public class PlayerSpeedToState : State<Player>
    {
        /// <summary>
        /// Computed once in Enter and followed corner by corner in Execute.
        /// </summary>
        NavMeshPath path = new NavMeshPath();
        /// <summary>
        /// Clamped to at least 0 in Enter; Execute only checks whether it is positive.
        /// </summary>
        private float stopDist;
        private Vector3 destination;
        private bool navigationOver; // 导航完成标记
        private int curCorner;
        /// <summary>
        /// Seconds summed over frames that moved too little; see the check near the end of Execute.
        /// </summary>
        private float noMoveTime;

        private int shadowMaxCount = 3;//最大3个残影

        /// <summary>
        /// One tint per afterimage, used in order for the first, second and third.
        /// </summary>
        private static Color mShadowColor1 = new Color(0.040784314f, 0.025098039f, 0.065882355f, 0);

        private static Color mShadowColor2 = new Color(0.12235294f, 0.07529412f, 0.1882353f, 0);

        private static Color mShadowColor3 = new Color(0.15058824f, 0.09725491f, 0.22901961f, 0);

        /// <summary>
        /// Number of the next afterimage, starting at 1; no more afterimages are made once it
        /// passes shadowMaxCount.
        /// </summary>
        private int curShadowCount = 1;

        private float shadowCreateCD;

        /// <summary>
        /// Where the last afterimage was dropped; it starts at the world origin, so the first
        /// afterimage needs the unit more than about 1.12 units from the origin.
        /// </summary>
        private Vector3 lastShadowPostion = Vector3.zero;
        /// <summary>
        /// realtimeSinceStartup of the last afterimage attempt, compared with shadowCreateCD.
        /// </summary>
        private float lastShadowTime = 0;

        public override int StateType()
        {
            return (int)UnitStateType.SpeedTo;
        }
        public override void Enter(Player player, Event evt, bool local = true)
        {
            // The afterimage state is reset for each dash because the state machine keeps and
            // reuses one instance of this state.
            curShadowCount = 1;
            lastShadowTime = 0;
            lastShadowPostion = Vector3.zero;
            // The event must carry Destination, StopDist, SkillPropertyCfg and SkillCD; the casts
            // assume each one is present with that type.
            destination = (Vector3)evt.GetParam("Destination");
            stopDist = (float)(evt.GetParam("StopDist"));
            mProcessSkillCfg = (SkillPropertyCfg)(evt.GetParam("SkillPropertyCfg"));
            Player.SkillCD skillCd = (Player.SkillCD)(evt.GetParam("SkillCD"));
            if (stopDist < 0)
                stopDist = 0;

            Quaternion targetQuat = Quaternion.LookRotation(destination - player.GetPosition());
            player.SetRotation(targetQuat);

            // Combo chaining: if the skill has a combo group and a break was enabled less than 1 s
            // ago, the last break-enabled skill id is looked up in the group and the next entry
            // replaces the config, wrapping at the end. With the group [A, B, C], last id C gives
            // A and last id A gives B; an id not in the group leaves the config unchanged.
            if (mProcessSkillCfg.listComboSkillGroup.Count != 0 && player.lastSkillEnableBreakTime + 1f > Time.realtimeSinceStartup)
            {
                for (int i = 0; i < mProcessSkillCfg.listComboSkillGroup.Count; i++)
                {
                    if (mProcessSkillCfg.listComboSkillGroup[i] == player.lastEnableBreakSkillid)
                    {
                        uint nextSkill;
                        if (i + 1 >= mProcessSkillCfg.listComboSkillGroup.Count)
                        {
                            nextSkill = mProcessSkillCfg.listComboSkillGroup[0];
                        }
                        else
                        {
                            nextSkill = mProcessSkillCfg.listComboSkillGroup[i + 1];
                        }
                        mProcessSkillCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(nextSkill);
                        break;
                    }
                }
            }

            // The shared guid counter advances for every dash, PVP or not, and the same value tags
            // both the sync message and PlaySkill.
            PlayerAttackState.skillGuid++;
            WuJiang wj = player as WuJiang;
            // Only a WuJiang whose local flag is set reports the dash in server real PVP; the
            // timestamp is milliseconds since the Unix epoch, computed the same way as in
            // PlayerDeadState.
            if (wj != null && GameManager.GetSingleton().IsServerRealPVP && local && evt != null)
            {
                NetProto.CCMsgSyncEvent syncEvent = new NetProto.CCMsgSyncEvent();
                syncEvent.sync_wj = Skill.FillMessageData(wj);

                syncEvent.event_type = 8;
                syncEvent.skill_info = new NetProto.CCMsgSkillInfo();
                syncEvent.skill_info.skill_id = (int)mProcessSkillCfg.uId;

                syncEvent.skill_info.skill_guid = PlayerAttackState.skillGuid;
                DateTime now_time = new DateTime(1970, 1, 1);
                DateTime local_now_time = TimeZone.CurrentTimeZone.ToLocalTime(now_time);
                syncEvent.skill_info.server_time = (Int64)(new TimeSpan(DateTime.Now.Ticks - local_now_time.Ticks).TotalMilliseconds);
                // 发送技能消息
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, syncEvent);
            }

            player.PlaySkill(mProcessSkillCfg.strSkillResName, 1, SkillPhaseType.perform, mProcessSkillCfg.uId, skillCd, true, false, PlayerAttackState.skillGuid);
            if(wj != null && local && player.RealPVPsyncComponent != null)
            {
                player.RealPVPsyncComponent.SyncImmdiately();
            }
            // If no complete path exists, navigationOver starts true and the unit stays in place,
            // still playing the skill, until an event moves it to another state.
            NavMesh.CalculatePath(player.GetPosition(), destination, -1, path);
            curCorner = 0;
            noMoveTime = 0;
            if (path.status == UnityEngine.NavMeshPathStatus.PathComplete)
            {
                navigationOver = false;
            }
            else
            {
                navigationOver = true;
            }
            mCurEPState = EPState.EnterOver;
        }

        public override void Execute(Player player, float fDeltaTime)
        {
            if (!navigationOver)
            {
                // With a positive stop distance, the dash stops once it is within sqrt(0.1), about
                // 0.32 units, of the destination, whatever the size of stopDist.
                if (stopDist > 0)
                {
                    if ((destination - player.GetDynamicModel().GetGameObject().transform.position).sqrMagnitude <= 0.1f)
                    {
                        navigationOver = true;
                        return;
                    }
                }
                if (curCorner < path.corners.Length)
                {
                    Vector3 dir = path.corners[curCorner] - player.GetPosition();
                    // Corners within about 0.71 units (squared distance 0.5) count as reached;
                    // passing the last corner ends navigation.
                    while (dir.sqrMagnitude <= 0.5f)
                    {
                        curCorner++;
                        if (curCorner == path.corners.Length)
                        {
                            navigationOver = true;
                            break;
                        }
                        dir = path.corners[curCorner] - player.GetPosition();
                    }
                    if (!navigationOver)
                    {
                        Vector3 vOldPos = player.GetPosition();
                        dir.Normalize();
                        // After normalising, dir has length 1, so y becomes -max(stepOffset, 1),
                        // at most -1, pressing the controller downward while it moves; the
                        // horizontal speed is fixed at 35, for example 0.7 units in a 0.02 s
                        // frame.
                        dir.y = -Mathf.Max(player.Controller.Controller.stepOffset, dir.magnitude);
                        if (dir != Vector3.zero)
                        {
                            player.Controller.Controller.Move(dir * fDeltaTime * 35);
                            // y is cleared again only for facing, so the unit turns by yaw alone.
                            dir.y = 0;
                            player.SetRotation(Quaternion.LookRotation(dir));

                            // An afterimage is tried while curShadowCount has not passed 3 and the
                            // cooldown since the last try has passed; each needs the unit more
                            // than sqrt(1.25), about 1.12 units, from the previous one, and
                            // lastShadowTime moves on even when no afterimage is made.
                            if(curShadowCount <= shadowMaxCount && lastShadowTime + shadowCreateCD < Time.realtimeSinceStartup)
                            {
                               lastShadowTime = Time.realtimeSinceStartup;
                                // The three cases differ only in tint, so afterimages go from
                                // mShadowColor1 to mShadowColor3 in order.
                                switch(curShadowCount)
                                {
                                    case 1:
                                        if ((lastShadowPostion - player.GetPosition()).sqrMagnitude > 1.25)
                                        {
                                            Singleton<SceneEffectManager>.GetSingleton().CreateShadowModel(player.GetDynamicModel(), 1f, mShadowColor1);
                                            lastShadowPostion = player.GetPosition();
                                            curShadowCount += 1;
                                        }
                                        break;
                                    case 2:
                                        if ((lastShadowPostion - player.GetPosition()).sqrMagnitude > 1.25)
                                        {
                                            Singleton<SceneEffectManager>.GetSingleton().CreateShadowModel(player.GetDynamicModel(), 1f, mShadowColor2);
                                            lastShadowPostion = player.GetPosition();
                                            curShadowCount += 1;
                                        }
                                        break;
                                    case 3:
                                        if ((lastShadowPostion - player.GetPosition()).sqrMagnitude > 1.25)
                                        {
                                            Singleton<SceneEffectManager>.GetSingleton().CreateShadowModel(player.GetDynamicModel(), 1f, mShadowColor3);
                                            lastShadowPostion = player.GetPosition();
                                            curShadowCount += 1;
                                        }
                                        break;
                                }
                            }
                        }
                        // A frame moving under half of its expected step adds to noMoveTime; 0.1 s in
                        // total counts as blocked. noMoveTime never resets while moving.
                        if ((player.GetPosition() - vOldPos).magnitude < 0.5f * fDeltaTime * 35)
                        {
                            noMoveTime += fDeltaTime;
                            if (noMoveTime >= 0.1f)
                            {
                                navigationOver = true;
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // When no corner is left to head for, navigation ends.
                    navigationOver = true;
                }
            }
        }
        public override void Exit(Player player)
        {
            mCurEPState = EPState.EnterBegin;
        }

        public override bool OnEvent(Player player, Event evt)
        {
            if (mCurEPState == EPState.EnterBegin)
                return true;

            // 监听到攻击武将事件
            if (evt.GetName() == EEventName.EN_ATTACK_CMD)
            {
                player.ChangeState((int)UnitStateType.Attack, evt);
                return true;
            }
            if (evt.GetName() == EEventName.EN_Skill_ENABLEBREAK)
            {
                // Records the break-enabled skill and its time for the combo check in the next
                // Enter, which accepts it for 1 s.
                player.lastEnableBreakSkillid = (uint)evt.GetParam("SkillId");
                player.lastSkillEnableBreakTime = Time.realtimeSinceStartup;
                return true;
            } 
            else if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                // Only the dash's own skill ending returns to Idle; other skill-end events are
                // consumed with no effect.
                if ((string)evt.GetParam("SkillName") == mProcessSkillCfg.strSkillResName)
                {
                    player.ChangeState((int)UnitStateType.Idle, evt);
                }
                return true;
            }
            if (evt.GetName() == EEventName.EN_BEHIT)
            {
                player.ChangeState((int)UnitStateType.BeHit, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ABNORMAL_CMD)
            {
                player.ChangeState((int)UnitStateType.Abnormal, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_NAVIGATION_CMD && player.GetMoveSpeed() > 0.001f)
            {
                player.ChangeState((int)UnitStateType.Navigation, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                player.ChangeState((int)UnitStateType.PlayerDead, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ENTER_MINGJIANG)
            {
                player.ChangeState((int)UnitStateType.Gather, evt);
            }
            else if (evt.GetName() == EEventName.EN_VICTORY_CMD)
            {
                player.ChangeState((int)UnitStateType.PlayerVictory, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BORN_CMD)
            {
                player.ChangeState((int)UnitStateType.Born, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                player.ChangeState((int)UnitStateType.Frozen, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_FEAE_CMD)
            {
                player.ChangeState((int)UnitStateType.Fear, evt);
                return true;
            }
            return false;
        }
    }
}
