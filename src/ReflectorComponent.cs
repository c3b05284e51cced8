/*
 * Swings a target's z rotation between _ShiftAngle + _Angle.x and _ShiftAngle + _Angle.y, driven
 * by the sine of a phase that advances with delta time scaled by _Speed.
 */
using UnityEngine;


public class ReflectorComponent : UpdateInEditor
{

	#region Inspector properties
	////////////////////////////////////////////////////////////////////////////
	//////////////////////////// Inspector properties //////////////////////////
	////////////////////////////////////////////////////////////////////////////

	[Header("Rotation")]
	public bool animateRotation;

	[Range(0f, 5f)] public float _Speed = 1f;
	public float _TimeStart;

	public float _ShiftAngle;
	public Vector2 _Angle = new Vector2(0, 50);
	public Transform target;

	#endregion

	#region Internal fields
	////////////////////////////////////////////////////////////////////////////
	//////////////////////////// Internal fields ///////////////////////////////
	////////////////////////////////////////////////////////////////////////////

	private float m_Time;

	#endregion

	#region MonoBehaviuor functions
	////////////////////////////////////////////////////////////////////////////
	/////////////////////////// MonoBehaviuor functions ////////////////////////
	////////////////////////////////////////////////////////////////////////////

	private void OnValidate ()
	{
		// Inspector edits reset the phase and snap target to the start angle; this reads target
		// directly, unlike Start, which falls back to this transform.
		m_Time = _TimeStart;
		target.eulerAngles = new Vector3(0, 0, _ShiftAngle + _Angle.x);
	}
	
	private void Start ()
	{
		if (target == null)
			target = GetComponent<Transform>();
	}
	
	protected override void Update2 ()
	{

		if (animateRotation == true)
		{
			m_Time += GetDeltaTime() *_Speed;
			// Sine of the phase rises from 0 to 1 at π/2 and falls back near 3.14, so the angle
			// goes from x to y and back, then the phase restarts at 0.
			float current = Mathf.Sin(m_Time);
			target.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(_ShiftAngle + _Angle.x, _ShiftAngle + _Angle.y, current));
			if (3.14f <= m_Time)
			{
				m_Time = 0f;
			}
		} 

	}

	#endregion

}
