/*
 * Each update turns the object about the z axis so its x axis heads toward target, closing a speed
 * × Time.deltaTime share of the remaining angle per frame.
 */
using UnityEngine ;

public class RotateToTarget : UpdateInEditor
{
	public Transform target;
	public float speed = 5f;

	private
		void Start()
	{
		
	}
	
	protected override
		void Update2()
	{
		Vector3 vectorToTarget = target.position - transform.position;
		float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
		transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * speed);
	}
}
