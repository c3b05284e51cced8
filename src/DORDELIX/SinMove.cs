/*
 * Sets the target's local position to a point on a line through (_ShiftX, _ShiftY) in the
 * direction of _Angle. The point swings up to _Distance along that line by the sine of a running
 * time, which grows by _Speed times GetDeltaTime.
 */
using UnityEngine ;
using Assets.External_Assets.Utils;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;

namespace Assets.DORDELIX
{
	/// <summary>
	/// Extension MonoBeHaviour, for moving sin graph
	/// </summary>
	public class SinMove : UpdateInEditor, IInspectable
	{
		[Range(0,1)][Header("0-sin, 1-half sin")]public int _MoveType;
		public float _StartDistance;
		public float _Angle;
		[Header("-1 = RANDOM")]public float _StartTime ;
		/// <summary>
		/// -1 marks the time as unset, so Refresh seeds it only once and re-enabling keeps the
		/// phase; ResetTime sets 0, not -1.
		/// </summary>
		private float m_CurrentTime = -1;
		public Transform _Target ;
		public float _ShiftX;
		public float _ShiftY;
		public float _Distance = 5f;
		public float _Speed = 1f;
		
		
		private
			void
			Awake()
		{
			if (_Target == null)
			{
				_Target =this.GetComponent<Transform>() ;
			}
		}
		
		private
		void
			Refresh()
		{
			if(m_CurrentTime == -1)
			{
				if( _StartTime == -1)
				{
					m_CurrentTime = Random.Range(0f,_Speed);
				}
				else
				{
					m_CurrentTime = _StartTime;
				}
			}
		}
		protected override
			void OnEnable()
		{
			base.OnEnable() ;
			this.Refresh() ;
		}
		[ShowAsButton("Reset Time")]
		public
		void
			ResetTime()
		{
			m_CurrentTime = 0 ;
		}

		protected override
		void
			Update2()
		{
			if (this._Target == null)
			{
				return ;
			}
			m_CurrentTime += GetDeltaTime() * _Speed;

            Vector3 result = MathHelper.VectorFromAngle(_Angle) * _Distance;
			if(_MoveType == 1) {
				// Mode 1 wraps the time into [0, 3.14), where sine is never negative, so the
				// object swings to one side only.
				result *= Mathf.Sin(m_CurrentTime % 3.14f);
            } else {
				result *= Mathf.Sin(m_CurrentTime);
            }
			result.x += _ShiftX;
			result.y += _ShiftY;
			this._Target.transform.localPosition = result;
		}
	}
}
