/*
 * Moves the shared game camera to a fixed local pose, field of view and optional near clip
 * distance, then puts it back. ChangeCamera saves the active controller's type and its tracked
 * target, or else the raw local pose, along with field of view, near clip and the scale
 * controller's enabled flag, and then deactivates the controller. ResumeCamera reactivates that
 * controller type with the saved target, or restores the pose, and then restores the rest.
 * ResumeCamera only reads what ChangeCamera saved, so it must follow a ChangeCamera on the same
 * instance.
 */
using UnityEngine;

namespace PridaTec
{
	public class CameraChangeMoudle 
	{
		ECameraControlType mOldCameraControlType;
		Transform mOldCameraTransform;
		Vector3 mOldCameraPosition;
		Quaternion mOldCameraQuaternion;
		float mOldCameraFileOfView;
		float mOldNearClipDis;
		bool mOldCameraScaleControllerEnable;

		Vector3 pos;
		Quaternion rot;
		float fieldOfView;
		/// <summary>
		/// -1 means the near clip plane is left unchanged.
		/// </summary>
		float nearClipDis = -1f;

        public CameraChangeMoudle(Vector3 _pos, Quaternion _rot, float _fieldOfView, float _nearClipDis = -1f)
        {
            pos = _pos;
            rot = _rot;
            fieldOfView = _fieldOfView;
            nearClipDis = _nearClipDis;
		}

		/// <summary>
		/// Calling this twice before ResumeCamera overwrites the saved state with the camera as
		/// already changed.
		/// </summary>
		public void ChangeCamera()
		{
            mOldCameraScaleControllerEnable = Singleton<CameraManager>.GetSingleton().m_scaleCtrl.Enable;
            // Cleared first so that with no controller ResumeCamera takes the pose branch, even
            // though mOldCameraControlType keeps its earlier value.
            mOldCameraTransform = null;
            if (Singleton<CameraManager>.GetSingleton().CurController != null)
            {
			    mOldCameraControlType = Singleton<CameraManager>.GetSingleton().CurController.GetCtrlType();
                if (ECameraControlType.ECCT_HENGBAN == mOldCameraControlType)
                {
                    // Only these three controller types record a target. For any other type,
                    // mOldCameraTransform stays null and the raw camera pose is saved instead.
                    mOldCameraTransform = (Singleton<CameraManager>.GetSingleton().CurController as CameraHengBanTrackCtrl).Target;
                }
                else if (ECameraControlType.ECCT_SMOOTHTRACK == mOldCameraControlType)
                {
                    mOldCameraTransform = (Singleton<CameraManager>.GetSingleton().CurController as CameraSmoothTrackCtrl).Target;
                }
                else if (ECameraControlType.ECCT_MULTISMOOTHTRACK == mOldCameraControlType)
                {
                    mOldCameraTransform = (Singleton<CameraManager>.GetSingleton().CurController as CameraMultiSmoothTrackCtrl).FirstTarget;
                }

                Singleton<CameraManager>.GetSingleton().UnActiveCtrl();
                
                if (null == mOldCameraTransform)
                {
                    mOldCameraPosition = Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localPosition;
                    mOldCameraQuaternion = Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localRotation;
                }
            }
            else
            {
                mOldCameraPosition = Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localPosition;
                mOldCameraQuaternion = Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localRotation;
            }
			Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localPosition = pos;
            Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localRotation = rot;

			mOldCameraFileOfView = Singleton<CameraManager>.GetSingleton().Camera.fieldOfView;
			Singleton<CameraManager>.GetSingleton().Camera.fieldOfView = fieldOfView;

			// The old clip distance is saved only when a new one was given; -1 in mOldNearClipDis
			// tells ResumeCamera to skip restoring it.
			if (-1f != nearClipDis)
			{
				mOldNearClipDis = Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
				Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane = nearClipDis;
			}
			else
			{
				mOldNearClipDis = -1f;
			}
			
		}

		/// <summary>
		/// With a saved target, only the saved controller type is reactivated and given the target;
		/// otherwise the saved local pose is written back. Field of view, near clip and the scale
		/// controller flag are restored in both cases.
		/// </summary>
		public void ResumeCamera()
		{
            if (null != mOldCameraTransform)
            {
                CameraController ctrl = null;

                if (ECameraControlType.ECCT_HENGBAN == mOldCameraControlType)
                {
                    ctrl = Singleton<CameraManager>.GetSingleton().ActiveCtrl(mOldCameraControlType) as CameraHengBanTrackCtrl;
                }
                else if (ECameraControlType.ECCT_SMOOTHTRACK == mOldCameraControlType)
                {
                    ctrl = Singleton<CameraManager>.GetSingleton().ActiveCtrl(mOldCameraControlType) as CameraSmoothTrackCtrl;
                }
                else if (ECameraControlType.ECCT_MULTISMOOTHTRACK == mOldCameraControlType)
                {
                    ctrl = Singleton<CameraManager>.GetSingleton().ActiveCtrl(mOldCameraControlType) as CameraMultiSmoothTrackCtrl;
                }

                // ctrl is null when ActiveCtrl's result is not the expected class, and then no
                // controller is reinitialised.
                if (null != ctrl)
                {
                    ctrl.Init(Singleton<CameraManager>.GetSingleton(), mOldCameraTransform);
                }
            }
            else
            {
                Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localPosition = mOldCameraPosition;
                Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localRotation = mOldCameraQuaternion;
            }

			Singleton<CameraManager>.GetSingleton().Camera.fieldOfView = mOldCameraFileOfView;

			if (-1f != mOldNearClipDis)
			{
				Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane = mOldNearClipDis;
			}

			Singleton<CameraManager>.GetSingleton().m_scaleCtrl.Enable = mOldCameraScaleControllerEnable;
		}
	}
}
