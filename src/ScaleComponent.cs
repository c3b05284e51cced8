/*
 * Animates a target's scale between scaleSize.x and scaleSize.y with a sine, optionally spins it
 * about z, and optionally replaces its rotation once a limit is passed. Update2 does all three
 * each step using GetDeltaTime. Start falls back to this object's transform when target is unset.
 */
using UnityEngine;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;
using View = UnityEngine.UI;

public class ScaleComponent : UpdateInEditor
{
    private float m_interator;
	
	#region Inspector properties
	////////////////////////////////////////////////////////////////////////////
	//////////////////////////// Inspector properties //////////////////////////
	////////////////////////////////////////////////////////////////////////////

	[Header("Rotation")]
	public bool animateRotation;

	[Range(-36f, 36f)] public float _rotationSpeed;


	[Header("Scaling")]
	public bool animateScale;

	[Header("0-sin, 1-half sin")]
	[Range(0f, 1f)] public int _MoveType = 1;
	[Space(2)]
	[Range(0.01f, 2f)] public float _scaleSpeed = 0.5f;
	public bool scaleX = true;
	public bool scaleY = true;
	public Vector2 scaleSize = new Vector2(1, 1.25f);
    public bool _EnableInAngle;
    [ConditionalHide("_EnableInAngle", true)]
    public Vector2 _DotationInAngle= new Vector2(0, 0);
    public Transform target;

	#endregion

	#region MonoBehaviuor functions
	////////////////////////////////////////////////////////////////////////////
	/////////////////////////// MonoBehaviuor functions ////////////////////////
	////////////////////////////////////////////////////////////////////////////

	private void OnValidate ()
	{
    }
	
	private void Start ()
	{
		if (target == null)
			target = GetComponent<Transform>();
	}
	
	protected override void Update2 ()
	{

		if (animateScale == true)
        {
            // The phase advances by delta time divided by _scaleSpeed, so smaller values animate
            // faster; at 0.5 it moves 2 per second.
            m_interator += GetDeltaTime()/_scaleSpeed;
            float current = 0;
            // Type 0 uses the full sine (-1 to 1), remapped to 0..1 by InverseLerp, so the scale
            // swings smoothly between both ends. Type 1 takes the sine of the phase modulo 3.14,
            // which stays within 0..1 and restarts, so the scale rises towards y and drops back to
            // x each cycle.
            if(_MoveType == 0)
                current=Mathf.Sin(m_interator);
            else
                current = Mathf.Sin(m_interator % 3.14f);
            float s = 0;
            if (_MoveType == 0)
                
                s = Mathf.Lerp(scaleSize.x, scaleSize.y,  Mathf.InverseLerp(-1f, 1f, current));
            else
                s = Mathf.Lerp(scaleSize.x, scaleSize.y, current);

            // Scaling only X or only Y keeps the other axis as it is; z is set to 1 in every case.
            if (scaleX && scaleY)
            {
                target.localScale = new Vector3(s, s, 1);
            }
            else if(scaleX)
            {
                target.localScale = new Vector3(s, target.localScale.y, 1);
                
            } 
            else if(scaleY)
            {
                target.localScale = new Vector3(target.localScale.x, s, 1);
                
            }
        }

        if (animateRotation == true && _rotationSpeed != 0)
        {
            // _rotationSpeed acts as seconds per full turn, so 4 gives 90 degrees per second;
            // negative values turn the other way.
            target.Rotate(0, 0, GetDeltaTime() * 360f / _rotationSpeed);
        }
        if (_EnableInAngle)
        {
            // The test reads the quaternion's z component rather than an Euler angle. Past
            // _DotationInAngle.y (below it for negative speed, above it otherwise), the rotation
            // becomes a quaternion with z = _DotationInAngle.x and all other parts 0.
            if (_rotationSpeed < 0)
            {
                if (target.localRotation.z < _DotationInAngle.y)
                    target.localRotation = new Quaternion(0, 0, _DotationInAngle.x, 0);

            }
            else
                if (target.localRotation.z > _DotationInAngle.y)
                target.localRotation = new Quaternion(0, 0, _DotationInAngle.x, 0);
        }
    }

	#endregion

}
