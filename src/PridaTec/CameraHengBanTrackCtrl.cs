/*
 * Drives a camera that holds a fixed offset and a fixed Euler rotation relative to one target.
 * Init reads the offset, rotation, near and far Z limits and yaw from the GlobalSetup singleton.
 * It places the camera once and caches the sine and cosine of the negated yaw. Each enabled Update
 * rotates the offset's x and z by that yaw and adds the result to the target position. Scale, Yaw
 * and Pitch change the offset depth, the yaw and the pitch at run time. Yaw changes should go
 * through Yaw so the cached sine and cosine stay in step.
 */
namespace PridaTec
{
    using UnityEngine;

    public class CameraHengBanTrackCtrl : CameraController
    {
        private Transform m_Target;
        /// <summary>
        /// Camera offset from the target in the unrotated frame; Update rotates its x and z by the
        /// yaw, while y is added unchanged.
        /// </summary>
        public Vector3 mDaTingCameraPosition;
        public Vector3 mDaTingCameraRotation;
        private float mNearPosZ;
        private float mFarPosZ = 100f;
        private float mLastOffsetZ_near;
        private float mLastOffsetZ_far;
        private float m_TargetMaxSpeed = 5000000f;
        private Vector3 m_TargetVelocity = Vector3.zero;
        private Vector3 m_CameraVelocity = Vector3.zero;
        private float m_TargetSmoothTime;
        private float m_Yaw;
        /// <summary>
        /// Cached cosine and sine of the negated yaw in radians; only Init and Yaw refresh them, so
        /// changing m_Yaw any other way leaves the offset rotated by the old angle.
        /// </summary>
        public float mCosYaw = 1f;
        public float mSinYaw;
        private CameraManager mCameraManager;

        public override Transform Target
        {
            get
            {
                return this.m_Target;
            }
        }

        public override Vector3 CurLookatPos
        {
            get
            {
                return this.m_Target.position;
            }
        }

        public override Vector3 CurOffset
        {
            get
            {
                return (this.mCameraManager.CameraTransform.position - this.m_Target.position);
            }
        }

        public override bool Enable
        {
            get
            {
                return this.mEnable;
            }
            set
            {
                this.mEnable = value;
            }
        }

        public override ECameraControlType GetCtrlType()
        {
            return ECameraControlType.ECCT_HENGBAN;
        }

        public override void Init(CameraManager mgr, Transform target)
        {
            this.m_Target = target;
            this.mCameraManager = mgr;
            this.mCameraManager.OnCameraNodeUpdate = new CameraManager.DelegateCameraNodeUpdate(this.OnDelegateCameraNodeUpdate);
            this.mDaTingCameraPosition = Singleton<GlobalSetup>.GetSingleton().mDaTingPosition;
            this.mDaTingCameraRotation = Singleton<GlobalSetup>.GetSingleton().mDaTingRotation;
            this.mNearPosZ = Singleton<GlobalSetup>.GetSingleton().mDaTingNearPosZ;
            this.mFarPosZ = Singleton<GlobalSetup>.GetSingleton().mDaTingFarPosZ;
            this.m_Yaw = Singleton<GlobalSetup>.GetSingleton().mDaTingYaw;
            this.m_TargetVelocity = Vector3.zero;
            Vector3 zero = Vector3.zero;
            zero.x = this.m_Target.position.x;
            zero.y = this.mDaTingCameraPosition.y;
            zero.z = this.mDaTingCameraPosition.z;
            // Z offsets used when the target starts outside the near/far band. Example: camera z
            // -10, near 0 and a target at z -5 give a start z of -5 + (-10 - 0) = -15; a target
            // between near and far keeps the configured z.
            this.mLastOffsetZ_near = this.mDaTingCameraPosition.z - this.mNearPosZ;
            this.mLastOffsetZ_far = this.mDaTingCameraPosition.z - this.mFarPosZ;
            if (this.m_Target.position.z < this.mNearPosZ)
            {
                zero.z = this.m_Target.position.z + this.mLastOffsetZ_near;
            }
            else if (this.m_Target.position.z > this.mFarPosZ)
            {
                zero.z = this.m_Target.position.z + this.mLastOffsetZ_far;
            }
            this.mCameraManager.CameraTransform.position = zero;
            this.mCameraManager.CameraTransform.rotation = Quaternion.Euler(this.mDaTingCameraRotation);
            // 0.01745 approximates π/180, so the yaw in degrees becomes radians, and the offset is
            // rotated by the negated angle.
            this.mSinYaw = Mathf.Sin(((-this.m_Yaw) * 0.01745f));
            this.mCosYaw = Mathf.Cos(((-this.m_Yaw) * 0.01745f));
        }

        public override void Init(CameraManager mgr, Transform target, Vector3 curPos, Vector3 curOffset)
        {
        }

        public override bool IsFinished()
        {
            return false;
        }

        public override void Refresh()
        {
        }

        public override void OnDelegateCameraNodeUpdate(CameraDummyNode node)
        {
        }


        public override void Update(float deltaTime)
        {
            if (this.mEnable)
            {
                this.mCameraManager.CameraTransform.rotation = Quaternion.Euler(this.mDaTingCameraRotation);
                // 2D rotation of the offset in the x-z plane. Example: yaw 90 gives sin -1 and cos
                // 0, so an offset of (0, y, -10) becomes x = -10, z = 0, moving the camera from
                // behind the target to its side.
                float offsetX = (this.mDaTingCameraPosition.x * this.mCosYaw) - (this.mDaTingCameraPosition.z * this.mSinYaw);
                float offsetZ = (this.mDaTingCameraPosition.x * this.mSinYaw) + (this.mDaTingCameraPosition.z * this.mCosYaw);
                Vector3 position = this.mCameraManager.CameraTransform.position;
                // The position is rebuilt from the target every frame, with no smoothing and
                // without the near/far limits that Init applies.
                position.x = this.m_Target.position.x + offsetX;
                position.y = this.m_Target.position.y + this.mDaTingCameraPosition.y;
                position.z = this.m_Target.position.z + offsetZ;
                this.mCameraManager.CameraTransform.position = position;
            }
        }

        public void Scale(float value)
        {
            // Replaces only the depth of the offset; the change shows on the next enabled Update.
            this.mDaTingCameraPosition.z = value;
        }

        public void Yaw(float value)
        {
            this.m_Yaw = value;
            // Turns the camera's Euler y by the same value that the offset is rotated by.
            this.mDaTingCameraRotation.y = value;
            this.mSinYaw = Mathf.Sin(((-this.m_Yaw) * 0.01745f));
            this.mCosYaw = Mathf.Cos(((-this.m_Yaw) * 0.01745f));
        }

        public void Pitch(float value)
        {
            // Sets only the Euler x that Update applies; the offset height is not changed.
            this.mDaTingCameraRotation.x = value;
        }
    }
}
