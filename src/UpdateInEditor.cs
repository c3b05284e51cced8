/*
 * Base for components that also update in edit mode: Update forwards to the overridable Update2,
 * and subclasses can override the time sources.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UpdateInEditor : MonoBehaviour
{
	protected virtual void OnEnable()
	{

	}

	protected virtual void OnDisable()
	{

	}
    
	private void Update()
	{
		Update2();
	}

	protected virtual void Update2()
	{

	}

	protected virtual float GetTime()
	{
		return Time.time;
	}

	protected virtual float GetDeltaTime()
	{
		return Time.deltaTime;
	}
}
