/*
 * Turns raw touch input into camera gestures on each Update. A single moving finger reports its
 * signed delta along whichever axis moved more. Two fingers report the change in distance between
 * them since the last pinch frame. Nothing is reported while CanTouch is false, and touch counts
 * other than one or two are ignored.
 */
using UnityEngine;

namespace PridaTec
{
	public class TouchBehaviour
	{
		public delegate void DelegateHorizontalMove(float dx);
		/// <summary>
		/// 水平位移
		/// </summary>
		public DelegateHorizontalMove OnHorizontalMove;

		public delegate void DelegateVerticalMove(float dy);
		/// <summary>
		/// 垂直位移
		/// </summary>
		public DelegateVerticalMove OnVerticalMove;

		public delegate void DelegateZoomMove(float offset);
		/// <summary>
		/// 双指缩放
		/// </summary>
		public DelegateZoomMove OnZoomMove;

		/// <summary>
		/// 是否可以响应滑动
		/// </summary>
		private bool m_CanTouch = true;
		public bool CanTouch
		{
			get
			{
				return m_CanTouch;
			}
			set
			{
				m_CanTouch = value;
			}
		}

		private float m_LastZoomOffset;

		public void Update(float fTick)
		{
			if(!m_CanTouch)
			{
				return;
			}

			if(Input.touchCount == 1)
			{
				Touch myTouch = Input.GetTouch(0);
	            if(myTouch.phase == TouchPhase.Moved)
	            {
					float dx = Mathf.Abs(myTouch.deltaPosition.x);
					float dy = Mathf.Abs(myTouch.deltaPosition.y);
					// Equal movement on both axes counts as horizontal.
					if(dx < dy)
					{
						if (OnVerticalMove != null)
						{
							OnVerticalMove(myTouch.deltaPosition.y);
						}
					}
					else
					{
						if (OnHorizontalMove != null)
						{
							OnHorizontalMove(myTouch.deltaPosition.x);
						}
					}
	            }
			}
			else if(Input.touchCount == 2)
			{
				Touch touchZero = Input.GetTouch(0);
				Touch touchOne = Input.GetTouch(1);

				 // The baseline is taken whenever either finger begins, so the first pinch delta
				 // is measured from the current two-finger distance.
				 if (touchZero.phase == TouchPhase.Began || touchOne.phase == TouchPhase.Began)
				 {
					m_LastZoomOffset = Vector2.Distance(touchZero.position, touchOne.position);
				 }
				else if (touchZero.phase == TouchPhase.Moved && touchOne.phase == TouchPhase.Moved && OnZoomMove != null)
				{
					// The delta is positive when the fingers spread and negative when they pinch:
					// going from 200 to 230 pixels reports +30. The baseline only advances while a
					// listener is set.
					float distance = Vector2.Distance(touchZero.position, touchOne.position);
					OnZoomMove(distance - m_LastZoomOffset);
					m_LastZoomOffset = distance;
				}
			}
		}
	}
}
