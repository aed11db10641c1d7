/*
 * Inspector-set end pose for zoom transitions; a wait of -1 means the transition never finishes.
 */
using UnityEngine;

namespace PridaTec {
	public class CameraZoomNode : MonoBehaviour 
	{
		public float m_Yaw	= 0.0f;
		public float m_Zoom = 8.0f;
		public float m_Pitch= 38.0f;
		public float m_Time = 0.5f;
		public float m_Wait = -1;
	}
}
