/*
 * Flies the object from a random point near the start to a goal. It first bursts outward in a
 * random direction with a push that fades each frame, while its speed toward the goal grows each
 * frame. Once the push is spent and the distance to the goal starts growing again, it dispatches
 * SIGNAL_COMPLETED, removes all listeners and calls _destroy on its PoolableItemGO.
 */
using System;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.pool.gameObject;
using strange.extensions.signal.impl;
using UnityEngine;
namespace Assets.Main.src.app.utils.graphics
{
	/// <summary>
	/// Helper class for moving the object from the center
	/// </summary>
	public class MoveFromCircle : MonoBehaviour
	{
		private Vector3 m_StartPosition;
		private Vector3 m_GoalPosition;
		private Vector3 m_VectorPower;
		private Vector3 m_Direction;
		private float m_SecondPower;
		private float m_CurrentSpeed;
		private float m_LastDistace;
		public Signal SIGNAL_COMPLETED = new Signal();
		
		public void Init(Vector3 startPosition, Vector3 goalPosition, float initScale = 1f)
		{
			transform.localScale = Vector3.one * initScale;
			m_VectorPower = MathHelper.VectorFromAngle(UnityEngine.Random.Range(0f, 360f));
			// The start is moved up to 50 × canvas scale along the same random direction later
			// used for the push.
			m_StartPosition = transform.position = startPosition + (m_VectorPower * UnityEngine.Random.value * 50) * CanvasScalerCustom.Instance._CanvasScaleX;
			m_GoalPosition = goalPosition;
			m_SecondPower = UnityEngine.Random.Range(3, 4.5f) * CanvasScalerCustom.Instance._CanvasScaleX;
			m_CurrentSpeed = UnityEngine.Random.Range(0, 0.3f) * CanvasScalerCustom.Instance._CanvasScaleX;
			m_LastDistace = Vector2.Distance (m_GoalPosition, m_StartPosition);
        }
		
		private
		void Update()
		{
			m_CurrentSpeed += 0.19f * CanvasScalerCustom.Instance._CanvasScaleX;
			// Both changes are per frame, not per second; at canvas scale 1 a push of 3 runs out
			// after 20 frames.
			m_SecondPower -= 0.15f * CanvasScalerCustom.Instance._CanvasScaleX;

			if(m_SecondPower <= 0) {
				m_SecondPower = 0;
			}
			m_Direction = MathHelper.VectorDirectionFromPosition(transform.position, m_GoalPosition);
			transform.position += m_VectorPower * m_SecondPower + m_Direction * m_CurrentSpeed;
			
			float distance = Vector2.Distance(m_GoalPosition,transform.position);

			if(distance < 100) {
				// Example: 80 units from the goal gives scale 0.8, and 50 units gives 0.7 after
				// clamping. This replaces the scale set from initScale.
				float scale = distance / 100;
				if(scale <= 0.7f) {
					scale = 0.7f;
                }

				transform.localScale = new Vector3(scale, scale, scale);
			}
			if(m_LastDistace < distance && m_SecondPower <= 0) {
				SIGNAL_COMPLETED.Dispatch();
				SIGNAL_COMPLETED.RemoveListenerAll();
				gameObject.GetComponent<PoolableItemGO>()._destroy() ;
            }
			m_LastDistace = distance;
		}
	}
}
