/*
 * Turns touch gestures into camera zoom, yaw and pitch for the CameraHengBanTrackCtrl that
 * CameraManager holds as its current controller. Each frame, Update reads touches only once the
 * input manager reports idle and the touch and joystick objects exist. A two-finger pinch steps
 * org_Zoom. A single-finger drag, or the second finger while bBlockPickPos is set, steps mCurYaw
 * or mCurPitch. LateUpdate, which Unity runs after every Update, then sends the controller any
 * value that differs from its own. Init must run once to seed zoom and pitch from GlobalSetup.
 */
using UnityEngine;
using NetProto;
namespace PridaTec
{
    public class CameraScaleController : MonoBehaviour
    {
        /// <summary>
        /// Touch positions from the previous two-finger frame; the pinch direction comes from
        /// comparing their distance with the current one.
        /// </summary>
        Vector2 oldPosition1 = new Vector2(0,0);
        Vector2 oldPosition2 = new Vector2(0,0);
        /// <summary>
        /// Zoom bounds for org_Zoom: a spreading pinch lowers it toward MinZoomV and a closing
        /// pinch raises it toward MaxZoomV. The bound is checked before the step, so the value can
        /// pass it by up to one step.
        /// </summary>
        private float MaxZoomV = -6f;
        private float MinZoomV = -14f;
        private float MaxpitchV = 28;
        private float MinpitchV = 24;
        private float MinOffsetYV = 1.5f;
        /// <summary>
        /// Zoom step per frame, recomputed in Update from the frame time.
        /// </summary>
        private float perChange = 1.0f;
        private float MaxOffsetYV;
        private float org_Zoom;
        /// <summary>
        /// Yaw is accumulated in mCurYaw and clamped to this range.
        /// </summary>
        private float MaxYaw = 90.0f;
        private float MinYaw = -90.0f;
        /// <summary>
        /// Drag-to-angle factor for yaw, reset to the unscaled frame time in each Update.
        /// </summary>
        private float perYawChange = 3f;
        private float mCurYaw = 0.0f;
        /// <summary>
        /// Clamp range for mCurPitch.
        /// </summary>
        private float MaxPitch = 26.0f;
        private float MinPitch = -9.55f;
        private float perPitchChange = 1.5f;
        private float mCurPitch = 0.0f;
        private Vector2 oldRotPosition = Vector2.zero;
        /// <summary>
        /// True while no two-finger gesture is in progress; the first moved frame of a pinch only
        /// records its baseline.
        /// </summary>
        private bool isEnd = true;
        private bool mEnable = false;
        public bool Enable
        {
            set { mEnable = value; }
            get { return mEnable; }
        }

        public bool m_isInit = false;

        private bool mSaveState;

        /// <summary>
        /// Runs once, because m_isInit stays set and later calls return at once. Yaw starts at
        /// zero, while zoom and pitch take the GlobalSetup values.
        /// </summary>
        public void Init()
        {
            if (m_isInit)
            {
                return;
            }

            m_isInit = true;
            org_Zoom = GlobalSetup.GetSingleton().mDaTingPosition.z;
            mCurYaw = 0.0f;
            mCurPitch = GlobalSetup.GetSingleton().mDaTingRotation.x;     
        }
        void Update()
        {
            // Input is ignored unless enabled, the input manager is idle, and the touch and
            // joystick objects exist.
            if (!mEnable)
                return;
            if (!InputManager.GetSingleton().mIdleFlag)
                return;
            if (InputManager.GetSingleton().mEasyTouch == null
                || !InputManager.GetSingleton().mEasyTouch.activeSelf)
                return;
            if (null == InputManager.GetSingleton().mJoyStick) return;

            
            // Scales the zoom step by real frame time, so zoom speed per second is the same at any
            // frame rate or time scale. At 60 fps this is about 0.167, and any frame of 0.1 s or
            // longer is capped at 1.
            perChange = Time.unscaledDeltaTime * 10.0f;
            perChange = Mathf.Clamp(perChange, -1.0f, 1.0f);

            perYawChange = Time.unscaledDeltaTime;
            perPitchChange = Time.unscaledDeltaTime;  

            if (!InputManager.GetSingleton().bBlockPickPos)
            {
                if (Input.touchCount > 1)
                {
                    Vector2 tempV = Input.GetTouch(0).position;
                    Vector2 tempV1 = Input.GetTouch(1).position;

                    if (Input.GetTouch(0).phase == TouchPhase.Moved
                        || Input.GetTouch(1).phase == TouchPhase.Moved)
                    {
                        // On the first moved frame of a new pinch, store both points and skip the
                        // step, so the first step compares two real positions rather than stale
                        // ones.
                        if (isEnd)
                        {
                            isEnd = false;
                            oldPosition1 = tempV;
                            oldPosition2 = tempV1;
                            return;
                        }

                        // Start from the controller's current z, so each step builds on what the
                        // camera actually shows.
                        org_Zoom = (CameraManager.GetSingleton().CurController as CameraHengBanTrackCtrl).mDaTingCameraPosition.z;
                        if (isEnlarge(oldPosition1, oldPosition2, tempV, tempV1))
                        {
                            if (org_Zoom > MinZoomV)
                            {
                                org_Zoom -= perChange;
                            }
                        }
                        else
                        {
                            if (org_Zoom < MaxZoomV)
                            {
                                org_Zoom += perChange;
                            }
                        }
                        // Keep the new points as the baseline, so each frame compares only the
                        // motion since the last.
                        oldPosition1 = tempV;
                        oldPosition2 = tempV1;
                    }
                }
                else
                {
                    // The pinch baseline is dropped only once every finger has lifted; going down
                    // to one finger keeps it.
                    if(!isEnd && Input.touchCount==0)
                        isEnd = true;
                }
            }
            else
            {
                isEnd = true;
            }

            // Rotation normally uses the only touch. When bBlockPickPos is set and two fingers are
            // down, it uses touch 1 and leaves touch 0 alone.
            if ((1 == UnityEngine.Input.touchCount && !InputManager.GetSingleton().bBlockPickPos) || (2 == UnityEngine.Input.touchCount && InputManager.GetSingleton().bBlockPickPos))
            {
                int index = 0;
                if (InputManager.GetSingleton().bBlockPickPos && UnityEngine.Input.touchCount == 2)
                {
                    index = 1;
                }
                // A new touch only records its start point; turning begins on its first move.
                if (UnityEngine.Input.GetTouch(index).phase == TouchPhase.Began)
                {
                    oldRotPosition = Input.GetTouch(index).position;
                    return;
                }
                else if (UnityEngine.Input.GetTouch(index).phase == TouchPhase.Moved)
                {
                    Vector2 testPosition = Input.GetTouch(index).position - oldRotPosition;
                    float fAbsX = Mathf.Abs(testPosition.x);
                    float fAbsY = Mathf.Abs(testPosition.y);
                    // A drag counts as horizontal when its vertical part is under 0.577 of its
                    // horizontal part, and as vertical in the mirror case. A diagonal drag between
                    // the two changes nothing but still moves the baseline.
                    if (fAbsX > 0 && (fAbsY / fAbsX) < 0.577f)
                    {
                        // The change is pixels times frame time, capped at 2 per frame: a
                        // 120-pixel move at 60 fps gives 120 × 0.0167 ≈ 2.0.
                        float fChangeValue = (UnityEngine.Input.GetTouch(index).position.x - oldRotPosition.x) * perYawChange;
                        fChangeValue = Mathf.Clamp(fChangeValue, -2.0f, 2.0f);
                        mCurYaw += fChangeValue;
                        mCurYaw = Mathf.Clamp(mCurYaw, MinYaw, MaxYaw);
                    }
                    else if (fAbsY > 0 && (fAbsX / fAbsY) < 0.577f)
                    {
                        float fChangeValue = (UnityEngine.Input.GetTouch(index).position.y - oldRotPosition.y) * perPitchChange;
                        fChangeValue = Mathf.Clamp(fChangeValue, -2.0f, 2.0f);
                        // Subtracted, so dragging upward lowers mCurPitch.
                        mCurPitch -= fChangeValue;
                        mCurPitch = Mathf.Clamp(mCurPitch, MinPitch, MaxPitch);
                    }
                    oldRotPosition = Input.GetTouch(index).position;
                }
            }
        }

        private void LateUpdate()
        {
            // Each value is sent only when it differs from the controller's own, so frames without
            // input make no calls.
            if (Enable && org_Zoom != (CameraManager.GetSingleton().CurController as CameraHengBanTrackCtrl).mDaTingCameraPosition.z)
            {
                ApplyZoomToCamera();
                AdjustPitch();
            }

            if (Enable && mCurYaw != (CameraManager.GetSingleton().CurController as CameraHengBanTrackCtrl).mDaTingCameraRotation.y)
            {
                ApplyYawToCamera();
            }

            if (Enable && mCurPitch != (CameraManager.GetSingleton().CurController as CameraHengBanTrackCtrl).mDaTingCameraRotation.x)
            {
                AdjustPitch();
                ApplyPitchToCamera();
            }
        }

        private void ApplyZoomToCamera()
        {
            (CameraManager.GetSingleton().CurController as CameraHengBanTrackCtrl).Scale(org_Zoom);
        }

        private void ApplyYawToCamera()
        {
            (CameraManager.GetSingleton().CurController as CameraHengBanTrackCtrl).Yaw(mCurYaw);
        }

        private void AdjustPitch()
        {
        }

        private void ApplyPitchToCamera()
        {
            (CameraManager.GetSingleton().CurController as CameraHengBanTrackCtrl).Pitch(mCurPitch);
        }

        /// <summary>
        /// Maps curxV linearly from the range minxV..maxxV onto minyV..maxyV; for (0, 10, 2, 4, 5)
        /// it returns 3. minxV and maxxV must differ.
        /// </summary>
        private float GetLineInsertValue(float minxV, float maxxV, float minyV, float maxyV, float curxV)
        {
            return (maxyV - minyV) / (maxxV - minxV) * (curxV - minxV) + minyV;
        }

        /// <summary>
        /// True only when the two points are now farther apart than before. An equal distance
        /// counts as closing, so org_Zoom rises one step if it is below MaxZoomV.
        /// </summary>
        private bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
        {
            float oldV = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
            float nowV = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
            if (oldV < nowV)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Disabling saves the current flag, and enabling restores that saved value instead of
        /// forcing true. Calls therefore work in disable-then-enable pairs; an enable with no
        /// earlier disable leaves the flag false.
        /// </summary>
        public void SetCameraScaleEnable(bool isEnable)
        {
            if (!isEnable)
            {
                mSaveState = mEnable;
                mEnable = false;
            }
            else
            {
                mEnable = mSaveState;
            }
        }
    }


}
