/*
 * Moves the camera through a timed transition from one dummy node's zoom, pitch and yaw to a zoom
 * node's values, around a fixed look-at point. Update accumulates elapsed time and linearly
 * interpolates the three values by elapsed over m_Time. It converts them to an offset the same way
 * the tracking controller does, without any extra yaw, and places the camera. After m_Time it
 * stops moving the camera, and IsFinished reports completion once the node's wait has also passed.
 */
using UnityEngine;

namespace PridaTec
{
	public class CameraZoomInCtrl: CameraController
	{
		/// <summary>
		/// These are the start and end poses. Only the node-taking Init overloads set them, and
		/// Update, IsFinished and interpolation all read them.
		/// </summary>
		private CameraDummyNode m_OldNode;
		private CameraZoomNode m_NewNode;
		/// <summary>
		/// vp参数
		/// </summary>
		private Vector3 m_CameraBaseOffset = Vector3.zero;

		private Vector3 m_CameraCurOffset = Vector3.zero;

		private Vector3 m_CurLookatPos = Vector3.zero;

		private CameraManager mCameraManager;

		public override Vector3 CurLookatPos{get{return m_CurLookatPos;}}

		public override Vector3 CurOffset{get{return m_CameraCurOffset;}}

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

		/// <summary>
		/// 时间
		/// </summary>
		private float m_DeltaTime;

		public CameraZoomInCtrl ()
		{
		}

		public override void Init(CameraManager mgr, Transform target)
		{
			mCameraManager = mgr;
			m_CurLookatPos = target.transform.position;
		}

		public override void Init(CameraManager mgr, Transform target, Vector3 curPos, Vector3 curOffset)
		{
		}

		public void Init(CameraManager mgr, Vector3 pos)
		{
			mCameraManager = mgr;
			m_CurLookatPos = pos;
		}

		public void Init(CameraManager mgr, Transform target, CameraDummyNode OldNode, CameraZoomNode NewNode)
		{
			mCameraManager = mgr;
			m_CurLookatPos = target.transform.position;
			m_OldNode = OldNode;
			m_NewNode = NewNode;
			m_CameraBaseOffset = Vector3.zero;
			m_CameraCurOffset = Vector3.zero;

			m_DeltaTime = 0;
		}

		public void Init(CameraManager mgr, Vector3 targetPos, CameraDummyNode OldNode, CameraZoomNode NewNode)
		{
			mCameraManager = mgr;
			m_CurLookatPos = targetPos;
			m_OldNode = OldNode;
			m_NewNode = NewNode;
			m_CameraBaseOffset = Vector3.zero;
			m_CameraCurOffset = Vector3.zero;

			m_DeltaTime = 0;
		}

		public override void OnDelegateCameraNodeUpdate(CameraDummyNode node)
		{

		}

		public override ECameraControlType GetCtrlType() { return ECameraControlType.ECCT_ZOOMIN; }

		public override bool IsFinished()
		{
			// A wait of -1 keeps the controller unfinished indefinitely. Otherwise, with m_Time
			// 0.5 and m_Wait 1, it finishes once more than 1.5 s have accumulated.
			if(-1 == m_NewNode.m_Wait)
			{
				return false;
			}
			return m_DeltaTime > m_NewNode.m_Time + m_NewNode.m_Wait;
		}

		public override void Refresh()
		{

		}

		public override void Update(float fTick)
		{
			if(!mEnable)
			{
				return;
			}

			m_DeltaTime += fTick;
			// Once elapsed time reaches m_Time, the camera stays where the last frame put it, so
			// the fraction stays below 1 and the exact end pose is only approached. With m_Time 0
			// this branch never runs, so there is no division by zero.
			if(m_DeltaTime < m_NewNode.m_Time)
			{
				float fZoom;
				float fPitch;
				float fYaw;
				interpolation(out fZoom, out fPitch, out fYaw, m_DeltaTime / m_NewNode.m_Time);

				float fSinPitch = Mathf.Sin(Mathf.Deg2Rad * fPitch);
				float fCosPitch = Mathf.Cos(Mathf.Deg2Rad * fPitch);
				m_CameraBaseOffset.x = fZoom * fCosPitch * Mathf.Sin(Mathf.Deg2Rad * (180 + fYaw));
				m_CameraBaseOffset.y = fZoom * fSinPitch;
				m_CameraBaseOffset.z = fZoom * fCosPitch * Mathf.Cos(Mathf.Deg2Rad * (180 + fYaw));

				m_CameraCurOffset = m_CameraBaseOffset;

				mCameraManager.CameraTransform.position = m_CurLookatPos + m_CameraCurOffset;
				mCameraManager.CameraTransform.LookAt(m_CurLookatPos);

			}
		}

		public void interpolation(out float Zoom, out float Pitch, out float Yaw, float time)
		{
			// Blends linearly with time in 0..1: old zoom 10 and new zoom 8 at 0.25 give 9.5. Yaw
			// is blended numerically without wrapping, so 350 to 10 sweeps back through 180.
			Zoom = (m_NewNode.m_Zoom - m_OldNode.m_Zoom) * time + m_OldNode.m_Zoom;
			Pitch = (m_NewNode.m_Pitch - m_OldNode.m_Pitch) * time + m_OldNode.m_Pitch;
			Yaw = (m_NewNode.m_Yaw - m_OldNode.m_Yaw) * time + m_OldNode.m_Yaw;
		}

		public override Transform Target
		{
			get
			{ 
				return null;
			}
		}
	}
}
