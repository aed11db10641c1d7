using System;
using System.Collections.Generic;
using NetProto;
using ProtoBuf;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// Component that either sends the owner's position and facing, or receives and replays them;
    /// only one of Sender and Receiver is non-null after construction or SetSynchronousType.
    /// </summary>
    public class RealPVPSynchronousComponent
    {
        public enum ESynchronousType
        {
            EST_SEND,
            EST_RECEIVE
        }

        public class Sender
        {
            UnitType m_handlerType;
            private Unit m_Owner = null;
            /// <summary>
            /// Minimum seconds between movement messages; changed through SetSyncTimeDelta.
            /// </summary>
            private float m_SyncTime = 0.2f;

            Vector3 m_LastPosition;
            float m_LastRotation;

            float m_CurTime = 0;

            public Sender(Unit owner, UnitType handlerType)
            {
                m_Owner = owner;
                m_handlerType = handlerType;
                m_LastPosition = m_Owner.GetPosition();
                m_LastRotation = m_Owner.GetRotation().eulerAngles.y;

                if (m_handlerType == UnitType.UT_Monster)
                {
                    m_SyncTime = 0.2f;
                }
            }

            public void Dispose()
            {
                m_Owner = null;
            }

            /// <summary>
            /// Counts idle frames after a movement message; the stop message goes out on the second
            /// still frame after a move, then the mark returns to 0 so it is sent once per stop.
            /// </summary>
            int mStopMark = 0;   //0表示没有发送过停止，1表示初始状态，2表示上次同步的是移动状态，sendStop过了
            /// <summary>
            /// Sends only while the owner is in a movable state and its straight-line displacement
            /// has finished, so forced movement is not reported mid-way.
            /// </summary>
            public void Update(float fDeltaTime)
            {
                m_CurTime += fDeltaTime;
                bool needSyn = false;
                if (UnitType.UT_WuJiang == m_handlerType)
                {
                    // Assumes the owner really is a Player; any other type here would make
                    // tempTarget null and throw.
                    Player tempTarget = m_Owner as Player;
                    int lTempCurrentStateType = tempTarget.GetFSM().CurrentState().StateType();
                    if ((EStateType.EST_RUN == lTempCurrentStateType ||
                      EStateType.EST_IDLE == lTempCurrentStateType ||
                      EStateType.EST_HIT == lTempCurrentStateType ||
                      EStateType.EST_THROUGH == lTempCurrentStateType ||
                      tempTarget.mCanMoveInSkill || m_Owner.mResetTargetOnce))
                    {
                        if (m_Owner.isRectlinerDisplaceFinished())
                        {
                            // mResetTargetOnce is consumed here so a forced resend happens for a
                            // single sync only.
                            m_Owner.mResetTargetOnce = false;
                            needSyn = true;
                        }
                    }
                }
                else if (UnitType.UT_Monster == m_handlerType)
                {
                    Monster target = m_Owner as Monster;
                    int lTempCurrentStateType = target.GetFSM().CurrentState().StateType();
                    if (EStateType.EST_RUN == lTempCurrentStateType ||
                        EStateType.EST_IDLE == lTempCurrentStateType ||
                        EStateType.EST_DYING == lTempCurrentStateType ||
                        EStateType.EST_DEATH == lTempCurrentStateType || m_Owner.mResetTargetOnce)
                    {
                        if (m_Owner.isRectlinerDisplaceFinished())
                        {
                            m_Owner.mResetTargetOnce = false;
                            needSyn = true;
                        }
                    }
                }
                if (needSyn)
                {
                    if (m_CurTime >= m_SyncTime)
                    {
                        m_CurTime = 0;

                        Vector3 pos = m_Owner.GetPosition();
                        float yaw = m_Owner.GetRotation().eulerAngles.y;

                        // The 0.001 degree tolerance keeps float noise in the yaw from producing a
                        // message every interval.
                        if (m_LastPosition != pos || Math.Abs(m_LastRotation - yaw) > 0.001f)
                        {
                            mStopMark = 1;
                            SendSync(pos, yaw, false);
                            m_LastPosition = pos;
                            m_LastRotation = yaw;
                        }
                    }

                    // Uses the latest sent values, so right after a send in the same frame this
                    // test is true and the mark advances from 1 to 2 at once.
                    if (m_LastPosition == m_Owner.GetPosition() &&
                        Math.Abs(m_LastRotation - m_Owner.GetRotation().eulerAngles.y) <= 0.001f)
                    {
                        if (mStopMark > 1)
                        {
                            SendSync(m_Owner.GetPosition(), m_Owner.GetRotation().eulerAngles.y, true);
                            // Setting the timer to the full interval lets the next movement be
                            // sent at once, keeping the stop message ahead of any later move.
                            m_CurTime = m_SyncTime;   //重置间隔，否则可能后续有状态变化，立即发送消息可能出现顺序问题
                            mStopMark = 0;
                        }
                        if (mStopMark > 0)
                        {
                            mStopMark++;
                        }
                    }
                }
            }

            public void SetSyncTimeDelta(float timeDelta)
            {
                m_SyncTime = timeDelta;
            }

            void SendSync(Vector3 position, float yaw, bool stop)
            {
                // Nothing is sent before the fight starts; the caller is not told the send was
                // skipped.
                if (!GameManager.GetSingleton().IsRealPVPFightBegin)
                {
                    return;
                }

                // CurrentState is assumed to be a PlayState; in another state the cast gives null
                // and the next line throws.
                PlayState state = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
                if (state.BattleController == null)
                {
                    return;
                }

                CCMsgRealPVPEntityPhyInfo entityPhyInfo = new CCMsgRealPVPEntityPhyInfo();
                MsgVector3UseInt pos = new MsgVector3UseInt();
                // Coordinates travel as integers in hundredths, so 1.234 becomes 123 and precision
                // below 0.01 is dropped by truncation toward zero.
                pos.x = (int)(position.x * 100);
                pos.y = (int)(position.y * 100);
                pos.z = (int)(position.z * 100);
                entityPhyInfo.pos = pos;
                // Yaw uses the same hundredths scaling, so 90.5 degrees becomes 9050.
                entityPhyInfo.yaw = (int)(yaw * 100);
                entityPhyInfo.stop = stop;

                if (UnitType.UT_WuJiang == m_handlerType)
                {
                    Player target = m_Owner as Player;
                    entityPhyInfo.wj = Skill.FillMessageData(target);
                    // Summons report their own Id; ordinary players send 0.
                    entityPhyInfo.summonID = target.mIsSummon ? target.Id : 0;
                    entityPhyInfo.SyncImmdiately = false;
                }
                else if (UnitType.UT_Monster == m_handlerType)
                {
                    Monster target = m_Owner as Monster;
                    entityPhyInfo.wj = Skill.FillMessageData(target);
                    entityPhyInfo.summonID = 0;
                    entityPhyInfo.SyncImmdiately = false;
                }

                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRealTimePVPEntityPhyUpdate, entityPhyInfo, ENetSession.ENS_C2S);
            }

            /// <summary>
            /// Sends the current pose at once, ignoring the interval, and marks it so the receiver
            /// snaps instead of interpolating.
            /// </summary>
            public void SyncImmdiately()
            {
                if (!GameManager.GetSingleton().IsRealPVPFightBegin)
                {
                    return;
                }

                PlayState state = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
                if (state.BattleController == null)
                {
                    return;
                }

                // Updating the last sent pose first stops the regular Update from sending the same
                // pose again.
                m_LastPosition = m_Owner.GetPosition();
                m_LastRotation = m_Owner.GetRotation().eulerAngles.y;

                CCMsgRealPVPEntityPhyInfo entityPhyInfo = new CCMsgRealPVPEntityPhyInfo();
                MsgVector3UseInt pos = new MsgVector3UseInt();
                pos.x = (int)(m_LastPosition.x * 100);
                pos.y = (int)(m_LastPosition.y * 100);
                pos.z = (int)(m_LastPosition.z * 100);
                entityPhyInfo.pos = pos;
                entityPhyInfo.yaw = (int)(m_LastRotation * 100);

                if (UnitType.UT_WuJiang == m_handlerType)
                {
                    Player target = m_Owner as Player;
                    entityPhyInfo.wj = Skill.FillMessageData(target);
                    entityPhyInfo.summonID = target.mIsSummon ? target.Id : 0;
                    entityPhyInfo.SyncImmdiately = true;
                }
                else if (UnitType.UT_Monster == m_handlerType)
                {
                    Monster target = m_Owner as Monster;
                    entityPhyInfo.wj = Skill.FillMessageData(target);
                    entityPhyInfo.summonID = 0;
                    entityPhyInfo.SyncImmdiately = true;
                }

                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRealTimePVPEntityPhyUpdate, entityPhyInfo, ENetSession.ENS_C2S);
            }
        }

        /// <summary>
        /// Replays received poses by moving the owner along a NavMesh path, spending a time share
        /// on each corner segment.
        /// </summary>
        public class Receiver
        {
            UnitType m_handlerType;
            public Unit m_Owner = null;

            public struct sRceiveInfo
            {
                public Vector3 position;
                public float yaw;
                public float time;
                public bool syncImmdiately;
                public bool isControlPlayer;
                public bool stop;
            }

            NavMeshPath path = new NavMeshPath();
            /// <summary>
            /// One entry per path leg: index 0 is the leg from the current position to the first
            /// corner, then one per corner pair.
            /// </summary>
            List<float> mPathTime = new List<float>();//预计达到目标点所需的时间，用于插值
            /// <summary>
            /// Excludes the first leg, so it measures only the corner-to-corner travel.
            /// </summary>
            private float mAllPathTime = 0f;//预计达到目标点所需的总时间，用于判定是否需要插值

            private Quaternion destDir;
            private float navigationSpeed = 1f;
            private Vector3 amendmentVelocity = Vector3.zero;
            public List<sRceiveInfo> mReceveInfoList = new List<sRceiveInfo>();
            public Receiver(Unit owner, UnitType handlerType)
            {
                m_Owner = owner;
                m_handlerType = handlerType;
            }

            public void Dispose()
            {
                m_Owner = null;
            }
            /// <summary>
            /// 清除寻路插值
            /// </summary>
            public void ClearLastNavigetion()
            {
                mPathTime.Clear();
                mAllPathTime = 0;
                navigationSpeed = 1;
                amendmentVelocity = Vector3.zero;
            }

            public void Receive(Vector3 position, float yaw, float time, bool syncImmdiately, bool stop)
            {
                // The target facing is kept even if the position has not changed, because Update
                // uses it when the owner is close to a corner.
                destDir = Quaternion.Euler(new Vector3(0, yaw, 0));
                if (m_Owner.GetPosition() != position)
                {
                    ClearLastNavigetion();
                    float distate = (position - m_Owner.GetPosition()).magnitude;
                    // Snapping applies to immediate syncs or gaps over 3.5 units, but never to
                    // remote players, who always interpolate.
                    if ((syncImmdiately || distate > 3.5) && UnitType.UT_RemotePlayer != m_handlerType)
                    {
                        m_Owner.SetPosition(position);
                        m_Owner.Controller.RotateByDirection(destDir, 12f, false);
                    }
                    else
                    {
                        // Immediate syncs that are not snapped travel at twice move speed to catch
                        // up.
                        float speed = syncImmdiately ? (float)m_Owner.GetMoveSpeed() * 2 : (float)m_Owner.GetMoveSpeed();//根据最大移动速度重新确定插值的时间
                        // Zero speed gives zero time, which skips interpolation and avoids
                        // dividing by zero.
                        float lTime = speed == 0 ? 0 : distate / speed;

                        if (lTime > 0)
                        {
                            NavMesh.CalculatePath(m_Owner.GetPosition(), position, -1, path);
                            if (path.status == NavMeshPathStatus.PathComplete && path.corners.Length > 0)
                            {
                                bool addCorner = true;
                                // If the path starts at the owner's own spot, the first leg is
                                // empty and gets zero time.
                                if (path.corners[0].x == m_Owner.GetPosition().x && path.corners[0].z == m_Owner.GetPosition().z)
                                {
                                    addCorner = false;
                                }

                                float allDistance = addCorner ? (path.corners[0] - m_Owner.GetPosition()).magnitude : 0;
                                for (int i = 0; i < path.corners.Length - 1; i++)
                                {
                                    allDistance += (path.corners[i] - path.corners[i + 1]).magnitude;
                                }
                                // Time is split by distance share; for example lTime 2 over legs
                                // of 1 and 3 units gives 0.5 and 1.5 seconds.
                                mPathTime.Add(addCorner ? (lTime * (path.corners[0] - m_Owner.GetPosition()).magnitude / allDistance) : 0);
                                for (int i = 0; i < path.corners.Length - 1; i++)
                                {
                                    float distance = (path.corners[i] - path.corners[i + 1]).magnitude;
                                    float eachTime = lTime * distance / allDistance;

                                    mPathTime.Add(eachTime);
                                    mAllPathTime += eachTime;
                                }
                                // Path length over straight distance, capped at 2, raises the
                                // speed so a winding path is covered in the same time.
                                float ratio = allDistance / distate;
                                ratio = Mathf.Clamp(ratio, 0f, 2f);
                                navigationSpeed = speed * ratio;
                            }
                            if (mPathTime.Count > 1 && !stop)
                            {
                                // Padding the last leg makes the unit arrive a little later,
                                // covering network delay before the next message; monsters get 0.2
                                // seconds and others 0.1.
                                mPathTime[mPathTime.Count - 1] += m_handlerType == UnitType.UT_Monster ? 0.2f : 0.1f;//增大达到目标点所需要的时间，对插值进行校正(主要是因为通讯时间改变了下一条消息到达的时间)
                            }
                        }
                    }
                }

                // An immediate sync turns the unit right away unless it is being caught or, for
                // monsters, hit.
                if (syncImmdiately && m_Owner.GetRotation().eulerAngles.y != yaw && UnitType.UT_RemotePlayer != m_handlerType)
                {
                    if (UnitType.UT_WuJiang == m_handlerType)
                    {
                        if ((m_Owner as WuJiang).GetFSM().CurrentState().StateType() != EStateType.EST_CATCH)
                        {
                            m_Owner.Controller.RotateByDirection(destDir, 12f, !syncImmdiately);
                        }
                    }
                    else if (UnitType.UT_Monster == m_handlerType)
                    {
                        if ((m_Owner as Monster).GetFSM().CurrentState().StateType() != EStateType.EST_HIT)
                        {
                            m_Owner.Controller.RotateByDirection(destDir, 12f, !syncImmdiately);
                        }
                    }
                }
            }

            /// <summary>
            /// 判定是否需要插值
            /// </summary>
            /// <returns></returns>
            public bool isSyn()
            {
                if (UnitType.UT_RemotePlayer == m_handlerType)
                    return mAllPathTime != 0;
                else
                    return mAllPathTime > 0.05f;
            }

            public void ClearSync()
            {
                ClearLastNavigetion();
            }

            public void Update(float fDeltaTime)
            {
                int count = mReceveInfoList.Count;
                int i = 0;
                // Of the queued messages only immediate ones and the last one are applied, so
                // stale intermediate poses are dropped.
                foreach (sRceiveInfo info in mReceveInfoList)
                {
                    i++;
                    if (info.syncImmdiately || i == count)
                    {
                        Receive(info.position, info.yaw, info.time, info.syncImmdiately, info.stop);
                    }
                }

                mReceveInfoList.Clear();
                // Works only on the first unfinished leg each frame, so a frame never moves past a
                // corner.
                for (int i0 = 0; i0 < mPathTime.Count; i0++)
                {
                    if (mPathTime[i0] > 0)
                    {
                        // The direction is computed once per leg and reused until the leg's time
                        // runs out.
                        if (amendmentVelocity == Vector3.zero)
                        {
                            amendmentVelocity = path.corners[i0] - m_Owner.GetPosition();
                            float magn = amendmentVelocity.sqrMagnitude;
                            amendmentVelocity.Normalize();
                            // Within 1 unit (squared length under 1) the unit turns to the
                            // received facing rather than along the path.
                            if (magn < 1)
                            {
                                m_Owner.Controller.RotateByDirection(destDir, 12f, true);
                            }
                            else
                            {
                                m_Owner.Controller.RotateByDirection(new Vector3(amendmentVelocity.x, 0, amendmentVelocity.z), 12f, true);
                            }
                        }
                        // The step is capped at the leg's remaining time so the unit does not
                        // overshoot the corner.
                        fDeltaTime = Mathf.Clamp(fDeltaTime, 0f, mPathTime[i0]);
                        Vector3 tempMove = amendmentVelocity * fDeltaTime * navigationSpeed;
                        m_Owner.Controller.MoveByDisplace(tempMove);

                        mPathTime[i0] -= fDeltaTime;
                        mAllPathTime -= fDeltaTime;

                        // After the last leg everything is reset, so isSyn reports false.
                        if (mPathTime[i0] <= 0)
                        {
                            amendmentVelocity = Vector3.zero;
                            if (i0 == mPathTime.Count - 1)
                            {
                                mPathTime.Clear();
                                mAllPathTime = 0;
                            }
                        }
                        break;
                    }
                }

            }
        }

        private Sender m_Sender = null;
        private Receiver m_Receiver = null;

        public Sender mSender
        {
            get { return m_Sender; }
        }

        public Receiver mReceiver
        {
            get { return m_Receiver; }
        }


        public RealPVPSynchronousComponent(Unit owner, ESynchronousType type, UnitType handlerType)
        {
            if (type == ESynchronousType.EST_SEND)
            {
                m_Sender = new Sender(owner, handlerType);
            }
            else if (type == ESynchronousType.EST_RECEIVE)
            {
                m_Receiver = new Receiver(owner, handlerType);
            }
        }


        public void Dispose()
        {
            if (m_Sender != null)
            {
                m_Sender.Dispose();
            }
            if (m_Receiver != null)
            {
                m_Receiver.Dispose();
            }
            m_Sender = null;
            m_Receiver = null;
        }

        /// <summary>
        /// Switching role drops the other side without calling its Dispose.
        /// </summary>
        public void SetSynchronousType(Player owner, ESynchronousType type, UnitType handlerType)
        {
            if (type == ESynchronousType.EST_SEND)
            {
                if (m_Sender == null)
                {
                    if (m_Receiver != null){
                        m_Receiver = null;
                    }
                    m_Sender = new Sender(owner, handlerType);
                }
            }
            else if (type == ESynchronousType.EST_RECEIVE)
            {
                if (m_Receiver == null)
                {
                    if (m_Sender != null)
                    {
                        m_Sender = null;
                    }
                    m_Receiver = new Receiver(owner, handlerType);
                }
            }
        }

        public void SetSynchronousTimeDelta(float timeDelta)
        {

        }

        public void SyncImmdiately()
        {
            if (m_Sender != null)
            {
                m_Sender.SyncImmdiately();
            }
        }

        public void ClearSync()
        {
            if (m_Receiver != null)
            {
                m_Receiver.ClearSync();
            }
        }

        public void Update(float fDeltaTime)
        {
            if (m_Sender != null)
            {
                m_Sender.Update(fDeltaTime);
            }
            else if (m_Receiver != null)
            {
                m_Receiver.Update(fDeltaTime);
            }
        }

        public bool OnHandleSync(Vector3 position, float yaw, float time, bool syncImmdiately, bool stop)
        {
            if (m_Receiver != null)
            {
                Receiver.sRceiveInfo info = new Receiver.sRceiveInfo();
                info.position = position;
                info.yaw = yaw;
                info.time = time;
                info.syncImmdiately = syncImmdiately;
                info.stop = stop;
                m_Receiver.mReceveInfoList.Add(info);
                return true;
            }
            return false;
        }
    }

}
