/*
 * Walks a monster to a fixed destination taken from the entering event. Enter faces the
 * destination and plays Run. It plays Idle instead when RunSpeed is near zero, or the action given
 * by a remote event, and in real-time PVP a local main AI sends a sync message. Each Execute
 * recomputes a NavMesh path from the current position, skips corners already in reach, and moves
 * the character controller toward the next one. It switches to idle once the path runs out or the
 * monster has stalled for a second in total. Exit posts EN_END_NAVIGATION_TO_POS_CMD to the
 * monster's own receiver and runs the "chase_exit" script.
 */
using System;
using UnityEngine;
using PublicEnum;
using NetProto;
using System.Collections.Generic;
namespace PridaTec
{
    /// <summary>
    /// 怪物追逐状态
    /// </summary>
    public class MonsterNavigationToPosState: State<Monster>
    {

        public override int StateType()
        {
            return (int)EPlayerState.EPS_NAVIGATIONTOPOS;
        }
        
        public override void Enter(Monster monster, Event evt, bool local = true)
        {
            // Both casts unbox event parameters, so evt must carry "Destination" as a Vector3 and
            // "Way" as a NavagitionToPosWay.
            mDestination = (Vector3)(evt.GetParam("Destination"));
            mWay = (NavagitionToPosWay)(evt.GetParam("Way"));
            SKILL_ACTION_TYPE skillActionType = SKILL_ACTION_TYPE.Run;
            // Zeroing y makes the monster turn only around the vertical axis.
            Vector3 forward = mDestination - monster.GetDynamicModel().GetTransform().position;
            forward.y = 0;
            monster.GetDynamicModel().GetTransform().rotation = Quaternion.LookRotation(forward);
            if (local)
            {
                // This is the same 0.00001 speed threshold that Execute uses to decide whether to
                // path at all.
                if (monster.Attribute.mMonsterProperty.RunSpeed <= 0.00001f)
                {
                    skillActionType = SKILL_ACTION_TYPE.Idle;
                }
            }
            else
            {
                // A remote entry plays the action type carried in the event's "skillName"
                // parameter.
                skillActionType = (SKILL_ACTION_TYPE)(evt.GetParam("skillName"));
            }
            monster.PlayAction(skillActionType,1.0f);

            if (GameManager.GetSingleton().IsServerRealPVP && local && Singleton<AiManager>.GetSingleton().isMainAI())
            {
                CCMsgSyncEvent ccMsg = new CCMsgSyncEvent();
                ccMsg.sync_wj = Skill.FillMessageData(monster);
                ccMsg.event_type = evt != null ? (int)evt.GetName() : (int)EEventName.EN_NAVIGATION_TO_POS_CMD;
                ccMsg.skill_action_type = (E_SKILL_ACTION_TYPE)skillActionType;
                // RestoreHp in the message is true only when the way is HuiXue.
                ccMsg.RestoreHp = mWay == NavagitionToPosWay.HuiXue;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgSyncEvent, ccMsg, ENetSession.ENS_C2S);

                if (monster.RealPVPsyncComponent != null)
                {
                    monster.RealPVPsyncComponent.SyncImmdiately();
                }
            }

            // Reset on each entry. mNoMoveTime in particular is cleared only here, so stall time
            // adds up over the whole walk.
            mNavigationOver = false;
            mCurCorner = 0;
            mNoMoveTime = 0;

            mCurEPState = EPState.EnterOver;
        }
        
        public override void FixedExecute(Monster monster, float fixedDeltaTime)
        {
            return;
        }
        
        public override void Execute(Monster monster, float fDeltaTime)
        {

            // An inactive monster skips everything, including the idle switch and the taunt.
            if (!monster.mActive)
            {
                return;
            }

            // Below the speed threshold nothing here sets mNavigationOver, so the monster stays in
            // this state until an event moves it on.
            if (monster.Attribute.mMonsterProperty.RunSpeed >= 0.00001f)
            {

                // An area mask of -1 allows every NavMesh area. The path is rebuilt every frame,
                // so corner tracking restarts at 0 each time. An incomplete path leaves the
                // monster waiting without ending the state.
                NavMesh.CalculatePath(monster.GetPosition(), mDestination, -1, mPath);
                mCurCorner = 0;
                if (mPath.status == NavMeshPathStatus.PathComplete)
                {
                    if (mCurCorner < mPath.corners.Length)
                    {
                        Vector3 direction = mPath.corners[mCurCorner] - monster.GetPosition();
                        // Corners within about 0.71 units (squared distance 0.5) count as reached.
                        // Example: with corners [start, c1, dest] and the monster at start, it
                        // heads for c1. Passing the last corner ends the walk.
                        while (direction.sqrMagnitude <= 0.5f)
                        {
                            mCurCorner++;
                            if (mCurCorner == mPath.corners.Length)
                            {
                                mNavigationOver = true;
                                break;
                            }
                            direction = mPath.corners[mCurCorner] - monster.GetPosition();
                        }
                        if (!mNavigationOver)
                        {
                            Vector3 oldPosition = monster.GetPosition();
                            // After Normalize the magnitude is 1, so y becomes -max(stepOffset,
                            // 1), a downward part of at least 1 in the move vector. The rotation
                            // uses the flattened direction.
                            direction.Normalize();
                            direction.y = -Mathf.Max(monster.Controller.Controller.stepOffset, direction.magnitude);
                            if (direction.x != 0 && direction.y != 0)
                            {
                                monster.Controller.Controller.Move(direction * fDeltaTime * monster.GetMoveSpeed());
                                direction.y = 0;
                                monster.SetRotation(Quaternion.LookRotation(direction));
                            }

                            // Each frame that moves less than 0.02 units adds its delta. Because
                            // the total is never reset on movement, a combined second of such
                            // frames ends the walk.
                            if ((monster.GetPosition() - oldPosition).magnitude < 0.02f)
                            {
                                mNoMoveTime += fDeltaTime;
                                if (mNoMoveTime >= 1)
                                {
                                    mNavigationOver = true;
                                }
                            }

                            if (monster.mSendNavigationToPosDis)
                            {
                                // RestDis adds squared lengths: the distance to the current corner
                                // plus each later segment. Example: a remaining 3 units to the
                                // corner and a 4-unit segment give 9 + 16 = 25.
                                float tDis = (mPath.corners[mCurCorner] - monster.GetPosition()).sqrMagnitude;
                                for (int i = mCurCorner; i < mPath.corners.Length - 1; ++i)
                                {
                                    tDis += (mPath.corners[i + 1] - mPath.corners[i]).sqrMagnitude;
                                }
                                Event e_restdis = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MONSTER_NAVI_RESTDIS);
                                e_restdis.AddParam("RestDis", tDis);
                                Singleton<EventManager>.GetSingleton().PostEvent(e_restdis);

                            }

                        }
                    }
                    else
                    {
                        // A complete path with no corners ends the walk at once.
                        mNavigationOver = true;
                    }
                }
            }
            
            // ChangeState does not end this call, so the taunt roll below still runs on the frame
            // that leaves for idle.
            if (mNavigationOver)
            {
                monster.ChangeState((int)EPlayerState.EPS_IDLE, null, true);
            }
            // This is the same taunt roll as in the attack state, drawing from the navigation
            // lines: 58 of the 99 values succeed, and a failure blocks rolls for a third of
            // mTalkIntervalTime.
            if (monster.mIsTalkOverIntervalTime)
            {
                List<string> strList = monster.Attribute.mMonsterProperty.mNavigationHanHuaStrs;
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
        /// The end event goes to the monster's own eventReceiver, and the script's return value is
        /// ignored.
        /// </summary>
        public override void Exit(Monster monster)
        {
            Event endEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_END_NAVIGATION_TO_POS_CMD);
            Singleton<EventManager>.GetSingleton().PostEvent(endEvent, monster.eventReceiver);
            mCurEPState = EPState.EnterBegin;

	        Singleton<AiManager>.GetSingleton().CallScript(monster, "chase_exit");
        }
        
        /// <summary>
        /// Events are swallowed until Enter finishes. Idle is entered unconditionally, and
        /// EN_NAVIGATION_CMD switches to the other navigation state. A new EN_NAVIGATION_TO_POS_CMD
        /// is not handled here and returns false.
        /// </summary>
        public override bool OnEvent(Monster monster, Event evt)
        {
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
            if (evt.GetName() == EEventName.EN_ABNORMAL_CMD)
            {
                monster.ChangeState((int)EPlayerState.EPS_ABNORMAL, evt, true);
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
            else if (evt.GetName() == EEventName.EN_ATTACK_CMD)
            {
                monster.ChangeState((int)EPlayerState.EPS_ATTACK, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_IDLE_CMD)
            {
                monster.ChangeState((int)EPlayerState.EPS_IDLE, evt, true);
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
            else if (evt.GetName() == EEventName.EN_NAVIGATION_CMD)
            {
                monster.ChangeState((int)EPlayerState.EPS_NAVIGATION, evt, true);
                return true;
            }
            return false;
        }
        /// <summary>
        /// One NavMeshPath is kept per state and refilled by CalculatePath on every frame.
        /// </summary>
        private NavMeshPath mPath=new NavMeshPath();
        private int mCurCorner;
        private float mNoMoveTime;
        private bool mNavigationOver;
        private Vector3 mDestination;
        private NavagitionToPosWay mWay;
        /// <summary>
        /// Like the attack state's copies, these are not reset in Enter, so a taunt cooldown
        /// carries over between walks.
        /// </summary>
        private bool mHanHuaFailed;
        private float mHanHuaFailedTime;
}
}
