/*
 * Turns Unity's OnMouseDown and OnMouseUp on this object's 2D collider into DOWN, UP, CLICK and
 * HOLD signals. DOWN and UP fire on every press and release. CLICK fires only if the press lasted
 * under DRAG_TIME and the pointer stayed within DISTANCE world units of its start. HOLD fires once
 * after HOLD_TIME if the pointer is still that close. Timing uses unscaled time, so a zero time
 * scale does not stop it.
 */
using UnityEngine;
using strange.extensions.signal.impl;
namespace Assets.Main.src.app.utils
{
	/// <summary>
	/// More safety version of OnMouseDown and OnMouseUp interaction
	/// </summary>
	[RequireComponent(typeof(Collider2D))]
	public class SaveMouseDown : MonoBehaviour
	{
		private const float DRAG_TIME = 0.7f;
		private bool m_MouseDown;
		private bool m_CanDispatchHold;
		private float m_StartTime;
		private float HOLD_TIME = 0.25f;
		private float DISTANCE = 20f;
		private Vector3 m_StartPosition;
		public Signal CLICK = new Signal();
		public Signal DOWN = new Signal();
		public Signal UP = new Signal();
		public Signal HOLD = new Signal();
		
		public
		void SetHoldTime(float holdTime) {
			HOLD_TIME = holdTime;
        }
		
		private
		void OnEnable()
		{
			m_MouseDown = false;
			m_CanDispatchHold = false;
        }
		
		private
		void Awake()
		{
			// Scales the allowed drift by the canvas scale once, so CanvasScalerCustom.Instance
			// must exist before Awake. Example: a scale of 2 turns 20 into 40.
			DISTANCE *= CanvasScalerCustom.Instance._CanvasScaleX;
        }
		
		private
		void OnMouseDown()
		{
			DOWN.Dispatch();
			m_MouseDown = true;
			m_CanDispatchHold = true;
			m_StartTime = Time.unscaledTime;
			m_StartPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			
        }
		
		private
		void OnMouseUp()
		{
			
			UP.Dispatch();
			if ( m_MouseDown == true && (Time.unscaledTime - m_StartTime) < DRAG_TIME && IsOnSamePosition())
			{
				m_MouseDown = false;
				m_CanDispatchHold = false;
				CLICK.Dispatch ();
			}
        }
		
		private
		void MouseUpDebug()
		{
			Vector3 endPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			Log.Debug ("OnMouseUp!",(Time.unscaledTime - m_StartTime), Vector2.Distance (m_StartPosition, endPoint));
        }
		
		private
		bool IsOnSamePosition()
		{
			Vector3 endPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			if (Vector2.Distance (m_StartPosition, endPoint) > DISTANCE) {
				return false;
            }
			return true;
        }
		void Update()
		{
			// Example: pressed at 10.0 s with HOLD_TIME 0.25, HOLD fires on the first frame at or
			// after 10.25 s. A 0.5 s press therefore gives both HOLD and CLICK.
			if(m_CanDispatchHold && m_StartTime + HOLD_TIME <= Time.unscaledTime )
			{
				m_CanDispatchHold = false;
				if(IsOnSamePosition() == true)
				{
					HOLD.Dispatch();
				}
            }
			// Any left-button release clears the press, so no HOLD fires after it.
			if( m_MouseDown == true && Input.GetMouseButtonUp(0)) {
				m_MouseDown = false;
				m_CanDispatchHold = false;
				
				
			}
		}
	}
}
