/*
 * Wraps a Unity CharacterController so callers can queue motion and rotation and apply them once
 * per frame. MoveByVelocity sets a velocity that persists until it is replaced, MoveByDisplace
 * adds to a one-shot displacement, and MoveUpdate folds both into a single Move call before
 * clearing the displacement. RotateByDirection either snaps the transform at once or stores a
 * target that RotateUpdate slerps toward each frame. MoveForecast runs a trial Move and puts the
 * transform back, reporting only where that move would land.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    [RequireComponent(typeof(CharacterController))]
    public class HeroCharacterController
    {
        private CharacterController m_Controller = null;

        public CharacterController Controller { get { return m_Controller; } }
        /// <summary>
        /// Accumulated one-shot displacement; cleared only after MoveUpdate has passed it to Move.
        /// </summary>
        private Vector3 displace;
        private Vector3 velocity;
        private Quaternion rotateTo;
        private float rotateSpeed;
        private bool rotateSmooth;

        public HeroCharacterController(CharacterController controller)
        {
            if (!controller) throw new ArgumentNullException("HeroCharacterController Constructor: the CharacterController is NULL");
            this.m_Controller = controller;
        }

        public void MoveByVelocity(Vector3 velocity)
        {
            this.velocity = velocity;
        }

        public void MoveByDisplace(Vector3 displace)
        {
            this.displace += displace;
        }

        public void RotateByDirection(Vector3 dir, float rotateSpeed, bool bSmooth = false)
        {
            // A zero direction has no LookRotation, and a smooth turn at speed 0 would never
            // progress, so both calls return and leave the current state untouched.
            if (dir == Vector3.zero || ( bSmooth && rotateSpeed == 0 )) return;
            this.rotateSpeed = rotateSpeed;

            this.rotateSmooth = bSmooth;

            float deltaTime = Time.deltaTime;

            if (bSmooth)
            {
                rotateTo = Quaternion.LookRotation(dir);
            }
            else
            {
                // Snapping also syncs rotateTo, and with rotateSmooth now false, RotateUpdate
                // stops turning the character.
                m_Controller.transform.rotation = Quaternion.LookRotation(dir);
                rotateTo = m_Controller.transform.rotation;
            }
        }

        public void RotateByDirection(Quaternion qua, float rotateSpeed, bool bSmooth = false)
        {
            if (bSmooth && rotateSpeed == 0f) return;

            this.rotateSmooth = bSmooth;

            this.rotateSpeed = rotateSpeed;

            float deltaTime = Time.deltaTime;

            if (bSmooth)
            {
                rotateTo = qua;
            }
            else
            {
                m_Controller.transform.rotation = qua;
                rotateTo = m_Controller.transform.rotation;
            }
        }

        public void MoveUpdate(float deltaTime)
        {
            // disabled controller doesn't move
            if (!m_Controller.enabled) return;

            // Velocity is per second: (0,0,5) with deltaTime 0.02 adds 0.1 along z.
            if (velocity != Vector3.zero)
                displace += velocity * deltaTime;

            if (displace.sqrMagnitude > 0f)
            {
                // Every non-zero move gets a fixed 3-unit downward component; a frame with no
                // displacement makes no Move call at all.
                displace += -3f * Vector3.up;
                m_Controller.Move(displace);

                displace = Vector3.zero;
            }
        }

        public void RotateUpdate(float deltaTime)
        {
            if (!m_Controller.enabled || !rotateSmooth) return;

            // Slerp clamps t to 0..1, so rotateSpeed 10 at deltaTime 0.02 covers 20% of the
            // remaining angle each frame, and a t of 1 or more lands on the target.
            m_Controller.transform.rotation = Quaternion.Slerp(m_Controller.transform.rotation, rotateTo, rotateSpeed * deltaTime);
        }

        public void ResetRotateUp()
        {
            // Keeps only the yaw of the local rotation and zeroes pitch and roll.
            Vector3 rot = m_Controller.transform.localRotation.eulerAngles;
            rot.x = 0;
            rot.z = 0;
            m_Controller.transform.localRotation = Quaternion.Euler(rot);
        }

        public Vector3 MoveForecast(Vector3 displace)
        {
            if (!m_Controller.enabled) return m_Controller.transform.position;

            if (displace == Vector3.zero) return m_Controller.transform.position;

            Vector3 oldPosition = m_Controller.transform.position;
            // The vertical part is replaced with a drop of at least stepOffset, sized by the
            // original magnitude: (3,0,4) with stepOffset 0.3 becomes (3,-5,4).
            calcDownOffset(ref displace);
            m_Controller.Move(displace);

            Vector3 tempPos = m_Controller.transform.position;
            // Restoring the position means the trial Move leaves the character where it was; only
            // the landing point is returned.
            m_Controller.transform.position = oldPosition;//revert moving

            return tempPos;
        }

        private void calcDownOffset(ref Vector3 displace)
        {
            displace.y = -Mathf.Max(m_Controller.stepOffset, displace.magnitude);
        }

        public void Dispose()
        {
            // Every other member dereferences m_Controller, so nothing else may be called after
            // this.
            m_Controller = null;
        }
    }
}
