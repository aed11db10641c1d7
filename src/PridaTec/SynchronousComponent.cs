/*
 * Keeps a remote player's character in step with position and yaw updates received from the
 * network. A sender-type component creates no receiver, so Update does nothing and OnHandleSync
 * returns false. For a receiver, Receive turns each update into a velocity at the player's move
 * speed plus a time to reach the target. Update then feeds the per-frame displacement into the
 * hero controller until that time runs out.
 */
using UnityEngine;
using System;
using NetProto;

namespace PridaTec
{
    public class SynchronousComponent
    {
        public enum ESynchronousType
        {
            EST_SEND = 0,
            EST_RECEIVE = 1,
        }
        private Receiver m_Receiver;

        public SynchronousComponent(Player owner, ESynchronousType type)
        {
            if (type == ESynchronousType.EST_RECEIVE)
            {
                m_Receiver = new Receiver(owner);
            }
        }

        public void Update(float fDeltaTime)
        {          
            if (m_Receiver != null)
            {
                m_Receiver.Update(fDeltaTime);
            }
        }

        public bool OnHandleSync(Vector3 position, float yaw)
        {
            if (m_Receiver != null)
            {
                m_Receiver.Receive(position, yaw);
                return true;
            }
            // False tells the caller the update was not consumed.
            return false;
        }

        private class Receiver
        {
            public Player m_Owner;
            private Vector3 velocity;
            private float moveTime;

            public Receiver(Player owner)
            {
                m_Owner = owner;
            }

            public void Receive(Vector3 position, float yaw)
            {
                if (m_Owner.Controller.Controller.transform.position != position)
                {
                    // A target 6 units away at move speed 3 gives moveTime 2 s and a velocity of 3
                    // units per second toward it.
                    velocity = position - m_Owner.Controller.Controller.transform.position;
                    float moveSpeed = (float)m_Owner.GetMoveSpeed();
                    moveTime = velocity.magnitude / moveSpeed;
                    velocity.Normalize();
                    velocity *= moveSpeed;
                    m_Owner.PlayAction(SKILL_ACTION_TYPE.Run, 1f, true);
                }
                else
                {
                    moveTime = 0;
                    velocity = Vector3.zero;
                    m_Owner.PlayAction(SKILL_ACTION_TYPE.Idle, 1f, true);
                }
                // The yaw in degrees becomes a forward direction, and the character turns smoothly
                // toward it at the owner's rotation speed.
                m_Owner.Controller.RotateByDirection(Quaternion.Euler(0f, yaw, 0f) * Vector3.forward, (float)m_Owner.Attribute.mRotSpeed, true);
            }

            public void Update(float fDeltaTime)
            {
                if (moveTime == 0 || velocity == Vector3.zero)
                {
                    m_Owner.PlayAction(SKILL_ACTION_TYPE.Idle, 1f, true);
                    return;
                }

                // Clamping to the remaining time stops at the target: with 0.01 s left and a 0.016
                // s frame, only 0.01 s of motion is applied and moveTime ends at exactly 0.
                fDeltaTime = Mathf.Clamp(fDeltaTime, 0, moveTime);
                // Displacement is only accumulated here; the controller's MoveUpdate applies it,
                // along with its downward push.
                m_Owner.Controller.MoveByDisplace(velocity * fDeltaTime);
                moveTime -= fDeltaTime;
            }
        }
    }
}
