/*
 * Moves a player along a NavMesh path to the destination given by an event, then returns it to
 * idle. Enter builds the path and the stop radius, sends a sync message and ignores a new
 * destination that lies almost on the current one. Each Execute walks through the path corners and
 * calls DoMove. DoMove runs the unit, turns it along the path and, when it is stuck against a side
 * in an arena battle, asks the arena controller for obstacles and builds the path again. Execute
 * also plays random travel shouts and a fight voice after a configured delay. Exit stops the run
 * animation and announces the end of navigation.
 */
using ProtoBuf;
using NetProto;

namespace PridaTec
{
    public class PlayerNavigationState : State<Player>
    {
        /// <summary>
        /// Stop radius: the event's StopDist, raised to at least 0 and scaled by mBuffModifyScale.
        /// </summary>
        private float stopDist;
        private UnityEngine.NavMeshPath path = new UnityEngine.NavMeshPath();
        private UnityEngine.Vector3 destination;
        /// <summary>
        /// Position at the end of the previous Execute. DoMove measures this frame's progress
        /// against it.
        /// </summary>
        private UnityEngine.Vector3 mLastPos = UnityEngine.Vector3.zero;
        private RectlinerDisplaceIntpl displaceIntpl;
        private bool navigationOver = false;
        /// <summary>
        /// Whether the run animation has been started. Exit clears it so the next navigation starts
        /// the animation again.
        /// </summary>
        private bool playActioned = false;
        private int curCorner = 0;
        private float noMoveTime = 0.0f;
        /// <summary>
        /// Time spent with under 0.1 of horizontal progress. At 0.1, DoMove switches to a move that
        /// checks for collisions.
        /// </summary>
        float mColliedNoMoveTime = 0;
        /// <summary>
        /// After a failed shout roll, no new roll is made until a third of the talk interval has
        /// passed.
        /// </summary>
        private bool mHanHuaFailed = false;
        private float mHanHuaFailedTime;
        /// <summary>
        /// Counts down in Execute. Once it reaches zero the fight voice is requested.
        /// </summary>
        private float mFightVoiceDelayTime = 0;

        private UnityEngine.NavMeshAgent mNavMeshAgent = null;
        public override int StateType()
        {
            return (int)EState.EST_NAVIGATION;
        }

        public override void Enter(Player player, Event evt, bool local = true)
        {
            UnityEngine.Vector3 newDestination = (UnityEngine.Vector3)evt.GetParam("Destination");
            // While already navigating, a new destination within about 0.7 (squared 0.5) of the
            // current one keeps the existing path and skips the rest of Enter.
            if (mCurEPState == EPState.EnterOver)
            {
                if ((newDestination - destination).sqrMagnitude < 0.5f)
                {
                    return;
                }
            }

            player.SetNavMeshObstacle(false);
            
            destination = newDestination;
            stopDist = (float)evt.GetParam("StopDist");
            if (stopDist < 0)
            {
                stopDist = 0.0f;
            }
            // For example, StopDist 2 with mBuffModifyScale 1.5 stops the unit within 3 units of
            // the destination.
            stopDist *= player.mBuffModifyScale;
            UnityEngine.NavMesh.CalculatePath(player.GetPosition(), destination, -1, path);
            curCorner = 0;
            noMoveTime = 0.0f;
            // An incomplete path ends navigation at once, so the next Execute sends the unit to
            // idle. In that case the target's obstacle is also turned off.
            if (path.status == UnityEngine.NavMeshPathStatus.PathComplete)
            {
                navigationOver = false;
            }
            else
            {
                if (player.Target != null)
                {
                    player.Target.SetNavMeshObstacle(false);

                }
                navigationOver = true;
            }

            Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_START), player.eventReceiver);
            // Loaded again on every Enter, so the fight voice delay restarts with each new
            // destination.
            mFightVoiceDelayTime = FightCfg.GetSingleton().mFightVoiceDelayTime;

            if (GameManager.GetSingleton().IsServerRealPVP == true && local == true)
            {
                WuJiang tmpWuJiang = player as WuJiang;
                if (tmpWuJiang != null && tmpWuJiang.WuJiangInfo != null)
                {
                    if (tmpWuJiang.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid || tmpWuJiang.mIsRobotWuJiang == true)//主角和姬友有权限发送位置同步
                    {
                        NetProto.CCMsgSyncEvent tempMsg = new NetProto.CCMsgSyncEvent();
                        tempMsg.sync_wj = Skill.FillMessageData(tmpWuJiang);
                        tempMsg.event_type = evt==null?(int)EEventName.EN_NAVIGATION_START:(int)evt.mName;
                        NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, tempMsg);
                    }
                }
                // The immediate sync happens only on the first entry, not when a repeated
                // navigation command runs Enter again.
                if (mCurEPState == EPState.EnterBegin && null != player.RealPVPsyncComponent)
                {
                    player.RealPVPsyncComponent.SyncImmdiately();
                }
            }
            mCurEPState = EPState.EnterOver;
        }

        public override void Exit(Player player)
        {
            mColliedNoMoveTime = 0;
            destination = UnityEngine.Vector3.zero;
            if (displaceIntpl != null)
            {
                displaceIntpl.Reset();
            }
            playActioned = false;
            player.PlayAction(SKILL_ACTION_TYPE.Idle);
            // The end event goes to the unit's own receiver and also to general listeners.
            Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_END), player.eventReceiver);
            Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_END));
            mCurEPState = EPState.EnterBegin;
        }

        /// <summary>
        /// Moves one frame toward dir. Normally it moves by displacement. After a 0.1-second stall
        /// it moves the controller directly; on a side hit in an arena it also opens obstacles and
        /// builds the path again from the first corner. Frames with under 0.04 of travel against
        /// mLastPos add to noMoveTime, and navigation ends at 0.5 seconds.
        /// </summary>
        private void DoMove(Player player, UnityEngine.Vector3 dir,float fDeltaTime)
        {
            dir.Normalize();
            dir.y = -UnityEngine.Mathf.Max(player.Controller.Controller.stepOffset,
                dir.magnitude);
            if (dir != UnityEngine.Vector3.zero)
            {
                if (playActioned == false)
                {
                    player.PlayAction(SKILL_ACTION_TYPE.Run);
                    playActioned = true;
                }
                if (mColliedNoMoveTime >= 0.1f)
                {
                    if (((int)player.Controller.Controller.Move(dir * fDeltaTime * player.GetMoveSpeed()) & (int)UnityEngine.CollisionFlags.Sides) == (int)UnityEngine.CollisionFlags.Sides)
                    {
                        // Only arena battles handle the blocked case. In other battle types the
                        // cast gives null and the move is not repeated.
                        ArenaController Controller = (GameStateManager.GetSingleton().CurrentState as PlayState).BattleController as ArenaController;
                        if (null != Controller)
                        {
                            
                            Controller.OpenNavMeshObstacle(player);
                            if(player.Target!=null)
                                player.Target.SetNavMeshObstacle(false);
                            UnityEngine.NavMesh.CalculatePath(player.GetPosition(), destination, -1, path);
                            curCorner = 0;
                            noMoveTime = 0.0f;
                            mColliedNoMoveTime = 0;
                        }
                    }
                }
                else
                {
                    player.Controller.MoveByDisplace(dir * fDeltaTime * player.GetMoveSpeed());
                }
                dir.y = 0;
                if (dir != UnityEngine.Vector3.zero)
                {
                    player.SetRotation(UnityEngine.Quaternion.LookRotation(dir));
                }
                if (mColliedNoMoveTime < 0.1f)
                {
                    if ((new UnityEngine.Vector2(player.GetPosition().x, player.GetPosition().z) -
                             new UnityEngine.Vector2(mLastPos.x, mLastPos.z)).magnitude < 0.1f)
                    {
                        mColliedNoMoveTime += fDeltaTime;
                    }
                }
            }
            if ((new UnityEngine.Vector2(player.GetPosition().x, player.GetPosition().z) -
                new UnityEngine.Vector2(mLastPos.x, mLastPos.z)).magnitude < 0.04f)
            {
                noMoveTime += fDeltaTime;
                if (noMoveTime >= 0.5f)
                {
                    navigationOver = true;
                }
            }
        }

        public override void Execute(Player player, float fDeltaTime)
        {
            // navigationOver may be set by Enter, DoMove or the checks below, and the change to
            // idle happens on the next Execute.
            if (navigationOver)
            {
                player.ChangeState((int)EState.EST_IDLE, null);
            }
            else
            {
                // A disabled character controller pauses navigation without ending it.
                if (!player.Controller.Controller.enabled)
                {
                    return;
                }
                if (stopDist > 0)
                {
                    if ((destination - player.GetDynamicModel().GetGameObject().transform.position).sqrMagnitude <= stopDist * stopDist)
                    {
                        navigationOver = true;
                        return;
                    }
                }
                // Every corner has been passed, so the unit keeps heading for the last corner
                // until within about 0.22 (squared 0.05).
                if (curCorner == path.corners.Length && path.corners.Length != 0)
                {
                    UnityEngine.Vector3 temp = path.corners[curCorner - 1] - player.GetPosition();
                    if (temp.sqrMagnitude <= 0.05f)
                    {
                        navigationOver = true;
                        return;
                    }
                    DoMove(player, temp, fDeltaTime);
                }
                else if (curCorner < path.corners.Length)
                {
                    UnityEngine.Vector3 temp = path.corners[curCorner] - player.GetPosition();
                    // Skips corners already within about 0.7. If the loop runs out of corners,
                    // DoMove aims at the last one and the branch above takes over next frame.
                    while (temp.sqrMagnitude <= 0.5f)
                    {
                        ++curCorner;
                        if (curCorner == path.corners.Length)
                        {
                            break;
                        }
                        temp = path.corners[curCorner] - player.GetPosition();
                    }
                    DoMove(player, temp, fDeltaTime);
                }
                else
                {
                    navigationOver = true;
                }
                // Stored after moving, so the next DoMove compares against where this frame ended.
                mLastPos = player.GetPosition();
            }
            WuJiang wj = player as WuJiang;
            if (wj != null && wj.mIsTalkOverIntervalTime)
            {
                var handhualist = wj.Attribute.mWuJiangPropertyCfg.mNavigationHanHuaStrs;
                var count = handhualist.Count;
                if (count > 0)
                {
                    // Random.Range(0, 99) on ints gives 0 to 98, so a roll above 40 (58 of the 99
                    // values) shows a random shout. A roll of 40 or below blocks shouting until a
                    // third of mTalkIntervalTime has passed.
                    int chance = 40;

                    if (mHanHuaFailed == false)
                    {
                        if (UnityEngine.Random.Range(0, 99) > chance)
                        {
                            var random = UnityEngine.Random.Range(0, count);
                            wj.CreateTalkUI(handhualist[random], 1f);
                        }
                        else
                        {
                            mHanHuaFailed = true;
                            mHanHuaFailedTime = UnityEngine.Time.realtimeSinceStartup;
                        }
                    }

                    if (mHanHuaFailed == true && UnityEngine.Time.realtimeSinceStartup - mHanHuaFailedTime > wj.mTalkIntervalTime / 3)
                    {
                        mHanHuaFailed = false;
                    }
                }
            }

            if (player.GetType() == UnitType.UT_WuJiang)
            {
                // Once the countdown reaches zero, the voice is requested again on every later
                // frame.
                if (mFightVoiceDelayTime <= 0)
                {
                        RoleVoiceManager.GetSingleton().WantPlayVoice(player as WuJiang, RoleVoiceType.FightNormal);
                }
                else
                    mFightVoiceDelayTime -= fDeltaTime;
            }
        }

        public override bool OnEvent(Player player, Event evt)
        {
            // Events that arrive before entry completes, or after Exit, are swallowed.
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
            if (evt.mName == EEventName.EN_NAVIGATION_CMD)
            {
                // A repeated navigation command runs Enter again in place. Enter keeps the current
                // path when the destination barely moved.
                Enter(player, evt, true);
                return true;
            }
            else if (evt.mName == EEventName.EN_MOVE_CMD)
            {
                player.ChangeState((int)EState.EST_MOVE, evt);
                return true;
            }
            else if (evt.mName == EEventName.EN_IDLE_CMD)
            {
                player.ChangeState((int)EState.EST_IDLE, evt);
                return true;
            }
            else if (evt.mName == EEventName.EN_ATTACK_CMD)
            {
                player.ChangeState((int)EState.EST_ATTACK, evt);
                return true;
            }
            else if (evt.mName == EEventName.EN_ABNORMAL_CMD)
            {
                player.ChangeState((int)EState.EST_HITRETREAT, evt);
                return true;
            }
            else if (evt.mName == EEventName.EN_DEAD_CMD)
            {
                player.ChangeState((int)EState.EST_DEAD, evt);
                return true;
            }
            else if (evt.mName == EEventName.EN_VICTORY_CMD)
            {
                player.ChangeState((int)EState.EST_VICTORY, evt);
                return true;
            }
            else if (evt.mName == EEventName.EN_ENTER_MINGJIANG)
            {
                player.ChangeState((int)EState.EST_MINGJIANG, evt);
                return true;
            }
            else if (evt.mName == EEventName.EN_SPEEDTO_ATTACK)
            {
                player.ChangeState((int)EState.EST_SPEED, evt);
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
            return false;
        }
    }
}
