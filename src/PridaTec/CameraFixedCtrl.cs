/*
 * Holds the camera at a fixed position and rotation. Either Init overload stores a target, a
 * position and Euler angles, writes them straight to the CameraManager's transform and installs
 * this controller's empty node-update callback on the manager; the first overload reads the
 * position and angles from the FightCfg singleton's mQieCuo values. Update and the node callback
 * do nothing, so the camera stays put until Refresh re-applies the stored position and turns
 * toward the stored look-at point. Init must run before Refresh, because Refresh uses the manager
 * reference that Init stores.
 */
using UnityEngine;

namespace PridaTec
{
    public class CameraFixedCtrl : CameraController
    {
        Vector3 m_CurRot = Vector3.zero;
        Vector3 m_CurPos = Vector3.zero;
        Vector3 m_CurLookatPos = Vector3.zero;
        Vector3 m_CameraCurOffset = Vector3.zero;
        Transform m_Target = null;
        CameraManager mCameraManager = null;
        public Vector3 mTargetOffset = Vector3.zero;
        public bool mPhotoCamera = false;

        public override Transform Target
        {
            get { return m_Target; }
        }

        public override ECameraControlType GetCtrlType()
        {
            return ECameraControlType.ECCT_FIEXED;
        }


        public override Vector3 CurLookatPos
        {
            get { return m_CurLookatPos; }
        }

        public override Vector3 CurOffset
        {
            get { return m_CameraCurOffset; }
        }

        /// <summary>
        /// Never reports itself finished, whatever has been called before.
        /// </summary>
        public override bool IsFinished()
        {
            return false;
        }

        public override bool Enable
        {
            set { mEnable =  value; }
            get { return mEnable; }
        }

        public override void Init(CameraManager mgr, Transform target)
        {
            m_Target = target;
            m_CurRot = Singleton<FightCfg>.GetSingleton().mQieCuoRotation;
            m_CurPos = Singleton<FightCfg>.GetSingleton().mQieCuoPosition;

            mCameraManager = mgr;

            // Assigning with = replaces the manager's current callback instead of adding to it, so
            // this controller's empty handler becomes the one in use.
            mCameraManager.OnCameraNodeUpdate = OnDelegateCameraNodeUpdate;

            mCameraManager.CameraTransform.position = m_CurPos;
            // The stored angles are Euler degrees, as Quaternion.Euler expects.
            mCameraManager.CameraTransform.rotation = Quaternion.Euler(m_CurRot);
        }

        public override void Init(CameraManager mgr, Transform target, Vector3 curPos, Vector3 rot)
        {
            m_Target = target;
            m_CurRot = rot;
            m_CurPos = curPos;

            mCameraManager = mgr;

            mCameraManager.OnCameraNodeUpdate = OnDelegateCameraNodeUpdate;

            mCameraManager.CameraTransform.position = m_CurPos;
            mCameraManager.CameraTransform.rotation = Quaternion.Euler(m_CurRot);
        }

        public override void OnDelegateCameraNodeUpdate(CameraDummyNode node)
        {
        }

        public override void Update(float deltaTime)
        {
        }

        /// <summary>
        /// LookAt recomputes the rotation from the stored position toward m_CurLookatPos, so after
        /// Refresh the Euler rotation applied in Init no longer holds.
        /// </summary>
        public override void Refresh()
        {
            mCameraManager.CameraTransform.position = m_CurPos;
            mCameraManager.CameraTransform.LookAt(m_CurLookatPos);
        }
    }
}
