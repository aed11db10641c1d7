/*
 * Keeps a camera aimed at a point derived from a list of targets and backs it off until every
 * target fits in view. The aim point is either the targets' average position or the middle of
 * their bounding box. The base offset comes from the manager's dummy node zoom, pitch and yaw plus
 * an extra yaw. It is rebuilt whenever the manager fires the node-update callback that Init
 * registers. Each enabled Update eases the look-at point, places the camera, widens the target
 * offset through AdjustCameraZoom, then eases the offset and places the camera again. Refresh
 * skips the easing and snaps both values.
 */
namespace PridaTec
{
    using System;
    using UnityEngine;
    using System.Collections.Generic;

    public class CameraMultiSmoothTrackCtrl : CameraController
    {
        /// <summary>
        /// Targets are kept in insertion order and the first one is reported as Target; duplicates
        /// are allowed, and each copy counts in the centroid.
        /// </summary>
        private List<Transform> mTarget = new List<Transform>();
        /// <summary>
        /// The mCur values are what the camera uses now and the mTarget values are what they ease
        /// toward; offsets run from the look-at point to the camera.
        /// </summary>
        private Vector3 mCurLookatPos = Vector3.zero;
        private Vector3 mTargetLookatPos = Vector3.zero;
        private Vector3 mCurOffset = Vector3.zero;
        private Vector3 mTargetOffset = Vector3.zero;
        private Vector3 mBaseOffset = Vector3.zero;
        /// <summary>
        /// Margin in world units added to each target's x and y before the fit test in
        /// AdjustCameraZoom.
        /// </summary>
        private float mOffsetEdge;
        /// <summary>
        /// These are rates per second, not durations: t = rate × deltaTime, so 5 at a 0.02 s frame
        /// closes 10% of the remaining gap. A frame of 0.2 s or longer snaps straight to the target
        /// because Lerp clamps t to 1.
        /// </summary>
        public float mTargetSmoothTime = 5f;
        public float mOffsetSmoothTime = 5f;
        private Vector3 mTargetVelocity = Vector3.zero;
        private Vector3 mOffsetVelocity = Vector3.zero;
        private FocusType focusType = FocusType.centroid;
        private CameraManager mCameraManager;
        /// <summary>
        /// Extra yaw in degrees added to the dummy node's yaw; set through setOffSetYaw.
        /// </summary>
        private float m_OffSetYaw;

        public float OffSetYaw
        {
            get
            {
                return this.m_OffSetYaw;
            }
        }

        public override Vector3 CurLookatPos
        {
            get
            {
                return this.mCurLookatPos;
            }
        }

        public override Vector3 CurOffset
        {
            get
            {
                return this.mCurOffset;
            }
        }

        public Transform FirstTarget
        {
            get
            {
                if (this.mTarget.Count <= 0)
                {
                    return null;
                }
                return this.mTarget[0];
            }
        }

        public override Transform Target
        {
            get
            {
                if (this.mTarget.Count <= 0)
                {
                    return null;
                }
                return this.mTarget[0];
            }
        }

        public float edgeOffset
        {
            get
            {
                return this.mOffsetEdge;
            }
            set
            {
                this.mOffsetEdge = value;
            }
        }

        public override ECameraControlType GetCtrlType()
        {
            return ECameraControlType.ECCT_MULTISMOOTHTRACK;
        }

        public override bool IsFinished()
        {
            return false;
        }

        public FocusType TrackFocusType
        {
            get
            {
                return this.focusType;
            }
            set
            {
                this.focusType = value;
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



        public override void Init(CameraManager mgr, Transform target)
        {
            // A null target is skipped, so the list can start empty; in that case the camera is
            // not moved below.
            if (target != null)
            {
                this.mTarget.Add(target);
            }
            this.mCameraManager = mgr;
            // The offset is computed from the current dummy node before the callback is
            // registered, so the first placement already uses a valid offset.
            this.OnDelegateCameraNodeUpdate(this.mCameraManager.CameraDummy);
            this.mCameraManager.OnCameraNodeUpdate = new CameraManager.DelegateCameraNodeUpdate(this.OnDelegateCameraNodeUpdate);
            // Unity's bool conversion also treats a destroyed Transform as false.
            if (target)
            {
                this.mCurLookatPos = target.position;
                this.mCameraManager.CameraTransform.position = this.mCurLookatPos + this.mCurOffset;
                this.mCameraManager.CameraTransform.LookAt(this.mCurLookatPos);
            }
        }

        public override void Init(CameraManager mgr, Transform target, Vector3 curPos, Vector3 curOffset)
        {
            if (target != null)
            {
                this.mTarget.Add(target);
            }
            this.mCameraManager = mgr;
            this.OnDelegateCameraNodeUpdate(this.mCameraManager.CameraDummy);
            this.mCameraManager.OnCameraNodeUpdate = new CameraManager.DelegateCameraNodeUpdate(this.OnDelegateCameraNodeUpdate);
            // The caller's look-at point and offset replace the base values, but mTargetOffset
            // keeps the base offset, so Update eases from the handed-over view toward this
            // controller's own.
            this.mCurLookatPos = curPos;
            this.mCurOffset = curOffset;
            this.mCameraManager.CameraTransform.position = this.mCurLookatPos + this.mCurOffset;
            this.mCameraManager.CameraTransform.LookAt(this.mCurLookatPos);
        }

        public override void OnDelegateCameraNodeUpdate(CameraDummyNode node)
        {
            // Spherical placement: zoom is the distance, pitch lifts the camera, and the 180° term
            // puts it on the far side of the look-at point. Example: yaw 0, extra yaw 0, pitch 30
            // and zoom 10 give (0, 5, -8.66).
            float sinPitch = Mathf.Sin((0.017453292f) * node.m_MultiSmooth_Pitch);
            float cosPitch = Mathf.Cos((0.017453292f) * node.m_MultiSmooth_Pitch);
            this.mBaseOffset.x = (node.m_MultiSmooth_Zoom * cosPitch) * Mathf.Sin((0.017453292f) * ((180f + node.m_Yaw) + this.m_OffSetYaw));
            this.mBaseOffset.y = node.m_MultiSmooth_Zoom * sinPitch;
            this.mBaseOffset.z = (node.m_MultiSmooth_Zoom * cosPitch) * Mathf.Cos((0.017453292f) * ((180f + node.m_Yaw) + this.m_OffSetYaw));
            // Both offsets are reset here, which drops any zoom widening until AdjustCameraZoom
            // next runs.
            this.mCurOffset = this.mBaseOffset;
            this.mTargetOffset = this.mBaseOffset;
        }

        public void AddTrackTarget(Transform target)
        {
            if (target != null)
            {
                this.mTarget.Add(target);
            }
        }

        public void DeleteTrackTarget(Transform target)
        {
            // When a target was added more than once, Remove drops only the first matching entry.
            if (target != null)
            {
                this.mTarget.Remove(target);
            }
        }

        public void ClearTarget()
        {
            this.mTarget.Clear();
        }

        /// <summary>
        /// Finds the camera distance at which every target, plus mOffsetEdge, fits in the view,
        /// never less than the dummy node's zoom, and stores it as the length of mTargetOffset. It
        /// reads the camera's current world-to-local matrix, so the camera must already be placed
        /// for the current look-at point.
        /// </summary>
        public void AdjustCameraZoom()
        {
            if (this.mCameraManager.Camera != null)
            {
                Vector3 lookatInCamera = this.mCameraManager.CameraTransform.worldToLocalMatrix.MultiplyPoint3x4(this.mCurLookatPos);
                float requiredZoom = this.mCameraManager.CameraDummy.m_MultiSmooth_Zoom;
                for (int i = 0; i < this.mTarget.Count; i++)
                {
                    Vector3 targetInCamera = this.mCameraManager.CameraTransform.worldToLocalMatrix.MultiplyPoint3x4(this.mTarget[i].position);
                    float depthGap = 0f;
                    // depthGap adds the distance the target sits in front of the look-at point
                    // along the camera's local z, or subtracts the distance it sits behind it.
                    if (targetInCamera.z < lookatInCamera.z)
                    {
                        depthGap = Mathf.Max(depthGap, lookatInCamera.z - targetInCamera.z);
                    }
                    else if (targetInCamera.z > lookatInCamera.z)
                    {
                        depthGap = Mathf.Min(depthGap, lookatInCamera.z - targetInCamera.z);
                    }
                    float horizontalExtent = Mathf.Abs(targetInCamera.x) + this.mOffsetEdge;
                    float num5 = Mathf.Abs(targetInCamera.y) + this.mOffsetEdge;
                    // fieldOfView is the vertical angle in degrees, and × π / 360 gives half of it
                    // in radians. Example: fov 60, aspect 1.5 and a target at x 3 with an edge of
                    // 1 and no depth gap need (3 + 1) / (1.5 × 0.577) ≈ 4.62 units.
                    float tanHalfFov = Mathf.Tan(((this.mCameraManager.Camera.fieldOfView * 3.1415927f) / 360f));
                    float horizontalDistance = (horizontalExtent / (this.mCameraManager.Camera.aspect * tanHalfFov)) + depthGap;
                    num5 = (num5 / tanHalfFov) + depthGap;
                    requiredZoom = Mathf.Max(Mathf.Max(horizontalDistance, num5), requiredZoom);
                }
                // With no targets the length stays at the base zoom; a zero offset stays zero
                // because its normalized form is zero.
                this.mTargetOffset = this.mTargetOffset.normalized * requiredZoom;
            }
        }

        public override void Update(float deltaTime)
        {
            if (this.mEnable)
            {
                if (this.focusType == FocusType.centroid)
                {
                    // With an empty list the centroid stays at the origin.
                    this.mTargetLookatPos = Vector3.zero;
                    for (int i = 0; i < this.mTarget.Count; i++)
                    {
                        this.mTargetLookatPos += this.mTarget[i].position;
                    }
                    if (this.mTarget.Count > 0)
                    {
                        this.mTargetLookatPos /= (float)this.mTarget.Count;
                    }
                }
                else if (this.focusType == FocusType.center)
                {
                    // The box starts at ±100000, so it only follows coordinates inside that range;
                    // with no targets, min and max average to the origin.
                    Vector3 boundsMin = new Vector3(100000f, 100000f, 100000f);
                    Vector3 boundsMax = new Vector3(-100000f, -100000f, -100000f);
                    for (int j = 0; j < this.mTarget.Count; j++)
                    {
                        if (this.mTarget[j].position.x < boundsMin.x)
                        {
                            boundsMin.x = this.mTarget[j].position.x;
                        }
                        if (this.mTarget[j].position.y < boundsMin.y)
                        {
                            boundsMin.y = this.mTarget[j].position.y;
                        }
                        if (this.mTarget[j].position.z < boundsMin.z)
                        {
                            boundsMin.z = this.mTarget[j].position.z;
                        }
                        if (this.mTarget[j].position.x > boundsMax.x)
                        {
                            boundsMax.x = this.mTarget[j].position.x;
                        }
                        if (this.mTarget[j].position.y > boundsMax.y)
                        {
                            boundsMax.y = this.mTarget[j].position.y;
                        }
                        if (this.mTarget[j].position.z > boundsMax.z)
                        {
                            boundsMax.z = this.mTarget[j].position.z;
                        }
                    }
                    this.mTargetLookatPos = (boundsMin + boundsMax) / 2f;
                }
                // Gaps within FLT_EPSILON are left as they are.
                if ((this.mCurLookatPos - this.mTargetLookatPos).magnitude > (CameraManager.FLT_EPSILON))
                {
                    this.mCurLookatPos = Vector3.Lerp(this.mCurLookatPos, this.mTargetLookatPos, (this.mTargetSmoothTime * deltaTime));
                }
                // The camera is placed and aimed before the zoom check because AdjustCameraZoom
                // reads the camera's transform; it is placed again below once the offset has
                // moved.
                this.mCameraManager.CameraTransform.position = this.mCurLookatPos + this.mCurOffset;
                this.mCameraManager.CameraTransform.LookAt(this.mCurLookatPos);
                this.AdjustCameraZoom();
                if ((this.mCurOffset - this.mTargetOffset).magnitude > (CameraManager.FLT_EPSILON))
                {
                    this.mCurOffset = Vector3.Lerp(this.mCurOffset, this.mTargetOffset, (this.mOffsetSmoothTime * deltaTime));
                }
                this.mCameraManager.CameraTransform.position = this.mCurLookatPos + this.mCurOffset;
                this.mCameraManager.CameraTransform.LookAt(this.mCurLookatPos);
            }
        }

        /// <summary>
        /// True once the current offset has reached the zoom target within FLT_EPSILON.
        /// </summary>
        public bool IsAdjacenceFinish()
        {
            return (this.mCurOffset - this.mTargetOffset).magnitude <= (CameraManager.FLT_EPSILON);
        }

        /// <summary>
        /// Uses the same aim-point rules as Update, but the look-at point and offset jump straight
        /// to their goals, and the offset returns to the unwidened base.
        /// </summary>
        public override void Refresh()
        {
            if (this.focusType == FocusType.centroid)
            {
                this.mTargetLookatPos = Vector3.zero;
                for (int i = 0; i < this.mTarget.Count; i++)
                {
                    this.mTargetLookatPos += this.mTarget[i].position;
                }
                if (this.mTarget.Count > 0)
                {
                    this.mTargetLookatPos /= (float)this.mTarget.Count;
                }
            }
            else if (this.focusType == FocusType.center)
            {
                Vector3 boundsMin = new Vector3(100000f, 100000f, 100000f);
                Vector3 boundsMax = new Vector3(-100000f, -100000f, -100000f);
                for (int j = 0; j < this.mTarget.Count; j++)
                {
                    if (this.mTarget[j].position.x < boundsMin.x)
                    {
                        boundsMin.x = this.mTarget[j].position.x;
                    }
                    if (this.mTarget[j].position.y < boundsMin.y)
                    {
                        boundsMin.y = this.mTarget[j].position.y;
                    }
                    if (this.mTarget[j].position.z < boundsMin.z)
                    {
                        boundsMin.z = this.mTarget[j].position.z;
                    }
                    if (this.mTarget[j].position.x > boundsMax.x)
                    {
                        boundsMax.x = this.mTarget[j].position.x;
                    }
                    if (this.mTarget[j].position.y > boundsMax.y)
                    {
                        boundsMax.y = this.mTarget[j].position.y;
                    }
                    if (this.mTarget[j].position.z > boundsMax.z)
                    {
                        boundsMax.z = this.mTarget[j].position.z;
                    }
                }
                this.mTargetLookatPos = (boundsMin + boundsMax) / 2f;
            }
            this.mCurLookatPos = this.mTargetLookatPos;
            this.mCurOffset = this.mBaseOffset;
            this.mCameraManager.CameraTransform.position = this.mCurLookatPos + this.mCurOffset;
            this.mCameraManager.CameraTransform.LookAt(this.mCurLookatPos);
        }

        public void setOffSetYaw(float offYaw, bool bUpdataCameraPos = true)
        {
            // With bUpdataCameraPos false the yaw is only stored and takes effect on the next
            // node-update callback; otherwise the offset is rebuilt and the camera moves at once,
            // without easing.
            this.m_OffSetYaw = offYaw;
            if (bUpdataCameraPos)
            {
                this.OnDelegateCameraNodeUpdate(this.mCameraManager.CameraDummy);
                this.mCameraManager.CameraTransform.position = this.mCurLookatPos + this.mCurOffset;
                this.mCameraManager.CameraTransform.LookAt(this.mCurLookatPos);
            }
        }

        /// <summary>
        /// The default is centroid. center is the midpoint of the bounding box; centroid is the
        /// mean position, which leans toward clusters of targets.
        /// </summary>
        public enum FocusType
        {
            center,
            centroid
        }
    }
}
