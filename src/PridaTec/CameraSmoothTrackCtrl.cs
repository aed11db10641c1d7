/*
 * Smoothly follows a target transform with the camera. Each Update eases a look-at point toward
 * the target plus a look-at offset. It also eases the camera's offset toward a spherical offset
 * built from the manager's dummy node, then places the camera at point plus offset and aims it at
 * the point. An Init overload must run first: it stores the manager and target and registers
 * OnDelegateCameraNodeUpdate as the manager's node-update callback, which keeps the target offset,
 * look-at offset and easing rate in step with the node. Photo mode swaps the node's look-at offset
 * for mTargetOffset, and an extra yaw can be added to the node's yaw.
 */
using UnityEngine;
using System;

namespace PridaTec
{
	public class CameraSmoothTrackCtrl : CameraController
	{
	    /// <summary>
        ///  目标
        /// </summary>
        private Transform m_Target;
		/// <summary>
		/// 当前看到的点
		/// </summary>
	    private Vector3 m_CurLookatPos = Vector3.zero;
		/// <summary>
		/// 当前偏移量
		/// </summary>
	    private Vector3 m_CurLookatOffsetPos = Vector3.zero;

		/// <summary>
		/// vp参数
		/// </summary>
		private Vector3 m_CameraBaseOffset = Vector3.zero;

		/// <summary>
		/// These are the offset applied this frame and the offset it eases toward; Update moves the
		/// first toward the second.
		/// </summary>
		private Vector3 m_CameraCurOffset = Vector3.zero;
		private Vector3 m_CameraTargetOffset = Vector3.zero;

		/// <summary>
		/// These act as per-second rates, not durations: Update lerps by rate times deltaTime, so
		/// larger values follow faster. With 5 and a 0.02 s frame the factor is 0.1, closing a
		/// tenth of the remaining gap each frame.
		/// </summary>
		private float m_TargetSmoothTime = 5.0f;
		private float m_CameraSmoothTime = 5.0f;

		private Vector3 m_TargetVelocity = Vector3.zero;
		private Vector3 m_CameraVelocity = Vector3.zero;


		/// <summary>
		/// 镜头管理
		/// </summary>
		private CameraManager mCameraManager;

		/// <summary>
		/// While true, Update aims at target plus mTargetOffset. Each Init clears it, and the first
		/// and third overloads also tell the main player UI to leave photo mode if it was set.
		/// </summary>
		public bool mPhotoCamera;

		public override Transform Target
		{
			get
			{
				return m_Target;
			}
		}

		public override ECameraControlType GetCtrlType() { return ECameraControlType.ECCT_SMOOTHTRACK; }
		public override Vector3 CurLookatPos{get{return m_CurLookatPos;}}

		public override Vector3 CurOffset{get{return m_CameraCurOffset;}}

		public override bool IsFinished()
		{
			return false;
		}

		public override bool Enable
		{
			get
			{
				return mEnable;
			}
			set
			{
				mEnable = value;
			}
		}

		public override void Init(CameraManager mgr, Transform target)
		{
			m_Target = target;
			m_CurLookatPos = target.position;

			mCameraManager = mgr;
			//移动镜头恢复大头照
			if(mPhotoCamera)
			{
				Singleton<UIModulesManager>.GetSingleton().MainPlayerSystem.PhotoCamera(false);
			}
			mPhotoCamera = false;

			// Computes the offsets from the current dummy node right away, then registers the same
			// handler so later node changes update them.
			OnDelegateCameraNodeUpdate(mCameraManager.CameraDummy);
			mCameraManager.OnCameraNodeUpdate = OnDelegateCameraNodeUpdate;
			mCameraManager.ResetCameraSetup();
			// Starts without easing: the camera snaps to the freshly computed target offset
			// instead of gliding in.
			m_CameraCurOffset = m_CameraTargetOffset;

			mCameraManager.CameraTransform.position = m_CurLookatPos + m_CameraCurOffset;
			mCameraManager.CameraTransform.LookAt(m_CurLookatPos);
			mCareTimeScale = true;
		}

		public override void Init(CameraManager mgr, Transform target, Vector3 curPos, Vector3 curOffset)
		{
			m_Target = target;
			m_CurLookatPos = curPos;

			mCameraManager = mgr;
			//移动镜头恢复大头照
			mPhotoCamera = false;

			OnDelegateCameraNodeUpdate(mCameraManager.CameraDummy);
			mCameraManager.OnCameraNodeUpdate = OnDelegateCameraNodeUpdate;
			mCameraManager.ResetCameraSetup();
			// Uses the caller's look-at point and offset, so the camera starts exactly there and
			// then eases toward this controller's target offset.
			m_CameraCurOffset = curOffset;

			mCameraManager.CameraTransform.position = m_CurLookatPos + m_CameraCurOffset;
			mCameraManager.CameraTransform.LookAt(m_CurLookatPos);
			mCareTimeScale = true;
		}

		public void Init(CameraManager mgr, Transform target, float trackSpeed)
		{
			m_Target = target;
			mCameraManager = mgr;
			//镜头
			if(mPhotoCamera)
			{
				Singleton<UIModulesManager>.GetSingleton().MainPlayerSystem.PhotoCamera(false);
			}
			mPhotoCamera = false;

			OnDelegateCameraNodeUpdate(mCameraManager.CameraDummy);
			mCameraManager.OnCameraNodeUpdate = OnDelegateCameraNodeUpdate;
			mCameraManager.ResetCameraSetup();
			// This overload neither sets the look-at point nor places the camera. With
			// mCareTimeScale false, Update ignores the passed deltaTime and uses
			// Time.unscaledDeltaTime, so tracking is unaffected by Time.timeScale.
			m_TargetSmoothTime = trackSpeed;
			mCareTimeScale = false;
		}

		public override void OnDelegateCameraNodeUpdate(CameraDummyNode node)
		{
			// Converts the node's zoom (distance), pitch and yaw plus m_OffSetYaw into a Cartesian
			// offset; the added 180 degrees puts the camera behind the yaw direction. Example:
			// pitch 0, yaw 0, zoom 8 gives (0, 0, -8); pitch 90 gives about (0, 8, 0).
			float fSinPitch = Mathf.Sin(Mathf.Deg2Rad * node.m_Pitch);
			float fCosPitch = Mathf.Cos(Mathf.Deg2Rad * node.m_Pitch);
			m_CameraBaseOffset.x = node.m_Zoom * fCosPitch * Mathf.Sin(Mathf.Deg2Rad * (180 + node.m_Yaw + m_OffSetYaw));
			m_CameraBaseOffset.y = node.m_Zoom * fSinPitch;
			m_CameraBaseOffset.z = node.m_Zoom * fCosPitch * Mathf.Cos(Mathf.Deg2Rad * (180 + node.m_Yaw + m_OffSetYaw));

			m_CameraTargetOffset = m_CameraBaseOffset;

			m_CurLookatOffsetPos = node.m_LookAtOffset;
			m_CameraSmoothTime	= node.m_CameraSmoothTime;
		}

		public override void Update(float deltaTime)
		{
			if (!mEnable)
			{
				return;
			}

			if(!mCareTimeScale)
			{
				deltaTime = Time.unscaledDeltaTime;
			}

			// When the target is gone, logs an exception carrying the current region type and
			// skips the frame.
			if (m_Target == null)
			{
				Debug.LogException(new Exception(Region.getRegionType(PlayState.regionResId).ToString()));
				return;
			}
		   
			Vector3 newLookatPos;

			if(mPhotoCamera)
			{
				newLookatPos = m_Target.position + mTargetOffset;
			}
			else
			{
				newLookatPos = m_Target.position + m_CurLookatOffsetPos;
			}

			// Easing runs only while the gap exceeds FLT_EPSILON. Vector3.Lerp clamps its factor
			// to 0..1, so a long frame where rate times deltaTime reaches 1 jumps straight to the
			// goal.
			if ((m_CurLookatPos - newLookatPos).magnitude > CameraManager.FLT_EPSILON)
			{
				m_CurLookatPos = Vector3.Lerp(m_CurLookatPos, newLookatPos, m_TargetSmoothTime * deltaTime);
			}


			if ((m_CameraCurOffset - m_CameraTargetOffset).magnitude > CameraManager.FLT_EPSILON)
			{
				m_CameraCurOffset = Vector3.Lerp(m_CameraCurOffset, m_CameraTargetOffset, m_CameraSmoothTime * deltaTime);
			}

			mCameraManager.CameraTransform.position = m_CurLookatPos + m_CameraCurOffset;
			mCameraManager.CameraTransform.LookAt(m_CurLookatPos);

		}

		public override void Refresh()
		{
			// Snaps without easing. The offset goes to the base offset and the look-at point to
			// the target's raw position without the look-at offset, which Update then eases back
			// toward.
			m_CameraCurOffset = m_CameraBaseOffset;

			m_CurLookatPos = m_Target.position;

			mCameraManager.CameraTransform.position = m_CurLookatPos + m_CameraCurOffset;
			mCameraManager.CameraTransform.LookAt(m_CurLookatPos);
		}

		bool mCareTimeScale = true;
		public Vector3 mTargetOffset = Vector3.zero;
		//判断镜头是否有被阻挡，阻挡了则转向，以便观察主角
		private void ViewingPosCheck()
		{
			// Samples five candidate camera positions from the full offset p0 to p1, the point at
			// the same height directly above the target, and casts a ray from each toward the
			// target.
			Vector3 p0 = m_Target.position + m_CameraBaseOffset;
			Vector3 p1 = m_Target.position + new Vector3(0,m_CameraBaseOffset.y,0);

			Vector3[] viewingPosList = new Vector3[5];
			viewingPosList[0] = p0;
			viewingPosList[1] = Vector3.Lerp(p0, p1, 0.25f);
			viewingPosList[2] = Vector3.Lerp(p0, p1, 0.50f);
			viewingPosList[3] = Vector3.Lerp(p0, p1, 0.75f);
			viewingPosList[4] = p1;

			// Builds a mask of every layer except Role and Skill, so characters and skill objects
			// never count as blockers.
			int layer = ~(1 << LayerMask.NameToLayer("Role") | 1 << LayerMask.NameToLayer("Skill"));
			for (int i = 0; i < viewingPosList.Length; i++)
			{
				RaycastHit hitInfo;
				Vector3 dir = m_Target.position - viewingPosList[i];
				// The first candidate with a clear line becomes the new target offset; if all five
				// are blocked, the target offset stays unchanged.
				if (!Physics.Raycast(viewingPosList[i], dir, out hitInfo, dir.magnitude, layer))
				{
					m_CameraTargetOffset = viewingPosList[i] - m_Target.position;
					break;
				}
			}
		}
		private float m_OffSetYaw = 0;
		//修改镜头偏置，兽人跑酷添加
		public void setOffSetYaw(float offYaw,bool bUpdataCameraPos = true)
		{
			// This yaw is added to the node's yaw in OnDelegateCameraNodeUpdate. This method reads
			// mCameraManager, so an Init must have run first.
			m_OffSetYaw = offYaw;
			if(bUpdataCameraPos)
			{
				OnDelegateCameraNodeUpdate(mCameraManager.CameraDummy);
				// Only the target offset is recomputed; the camera is re-placed with its current
				// offset, and Update then eases it to the new yaw.
				mCameraManager.CameraTransform.position = m_CurLookatPos + m_CameraCurOffset;
				mCameraManager.CameraTransform.LookAt(m_CurLookatPos);
			}
		}
	}
}
