/*
 * Moves sprites along the waypoints of randomly chosen PolyBeziers, fading and shrinking them as
 * they go. Each time a sprite arrives it flashes GoalFlare and dispatches AnimationInGoalSignal.
 * Start pairs every sprite with a path and hides it, Animate arms the first N pairs with staggered
 * delays and random speeds, and Update advances each armed pair until its t passes 1. Animate
 * needs pairs, so Start must run first.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;

public class ProgressingAnimation : MonoBehaviour
{
	public PolyBezier[] 		beziers;
	public SpriteRenderer[] 	sprites;
	public SpriteRenderer 		GoalFlare;

	public Signal AnimationInGoalSignal 	= new Signal();

	private Pair[] pairs;

	// Use this for initialization
	void Start ()
	{
		pairs = new Pair[sprites.Length];

		for (int i = 0; i < sprites.Length; i++)
		{
			SpriteRenderer sprite = sprites [i];
			sprite.enabled = false;

			pairs [i] = new Pair();
			pairs [i]._wayIndex = Random.Range (0, beziers.Length);
			pairs [i]._sprite = sprite;
		}

		// GoalFlare starts invisible. Because this is sharedMaterial, the alpha change reaches
		// every renderer that uses the material.
		GoalFlare.sharedMaterial.color = new Color(1,1,1,0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		for(int i=0;i < pairs.Length;i++)
		{
			Pair pair = pairs [i];

			if (pair._completed == true)
				continue;

			// The delay counts down before any move, so pair i starts moving i/N × 0.4 s after
			// Animate.
			pair._startDelay -= Time.smoothDeltaTime;

			if (pair._startDelay > 0)
				continue;
			
			if (pair._sprite.enabled == false)
			{
				pair._sprite.enabled = true;
			}

			pair._t += pair._speed * Time.smoothDeltaTime; 

			// Speed grows by 2% per frame until it reaches 1, so the speed-up depends on frame
			// rate. For example, from 0.3 it takes about 61 frames.
			if(pair._speed < 1.0f)
			{
				pair._speed *= 1.02f;
			}

			pair._sprite.transform.localPosition = MathHelper._pointOnLineMultiLine(beziers [pair._wayIndex]._waypoints, pair._t);

			// At t = 1 the sprite is 70% opaque at 30% scale; at t = 0.5 it is 85% opaque at 65%
			// scale.
			pair._sprite.material.color = new Color(1, 1, 1, 1 - pair._t * 0.3f);
			var scale = 1 - pair._t * 0.7f;
			pair._sprite.transform.localScale = new Vector3(scale, scale);

			// Each arriving sprite restarts the flare and dispatches the signal once, so N armed
			// sprites dispatch N times.
			if (pair._t > 1.0f)
			{
				pair._sprite.enabled = false;
				pair._completed = true;

				AnimationInGoal ();
			}
		}

		if (GoalFlare.sharedMaterial.color.a > 0.0f)
		{
			// Alpha drops by 4 per second, so a full flare fades in about 0.25 s while it grows by
			// 0.05 per frame.
			GoalFlare.sharedMaterial.color = new Color (1, 1, 1, GoalFlare.sharedMaterial.color.a - 4*Time.smoothDeltaTime);
			GoalFlare.transform.localScale = new Vector3 (GoalFlare.transform.localScale.x+ 0.05f, GoalFlare.transform.localScale.y + 0.05f, 1);
		}
	}

	void AnimationInGoal()
	{
		GoalFlare.sharedMaterial.color = new Color(1,1,1,1);
		GoalFlare.transform.localScale = new Vector3 (1,1,1);

		AnimationInGoalSignal.Dispatch ();
	}

	public void Animate(int sprites)
	{
		// The count is clamped to between 2 and pairs.Length−1. With 10 pairs, Animate(1) arms 2
		// and Animate(20) arms 9. With 4 sprites the delays are 0, 0.1, 0.2 and 0.3 s.
		if (sprites < 2)
			sprites = 2;

		if (sprites > pairs.Length-1)
			sprites = pairs.Length-1;

		for(int i = 0; i < sprites;i++)
		{
			Pair pair = pairs [i];

			pair._startDelay = (float)i / (float)sprites * 0.4f;
			pair._sprite.transform.localPosition = beziers [pair._wayIndex]._waypoints [0];
			pair._speed = Random.Range (0.3f ,0.45f); 
			pair._t = 0;
			pair._completed = false;
		}
	}
}

class Pair
{
	public float 	_t;
	public float 	_startDelay;
	public float 	_speed;
	public int		_wayIndex;
	/// <summary>
	/// Starts as true so Update skips the pair until Animate arms it.
	/// </summary>
	public bool 	_completed = true;
	public SpriteRenderer _sprite;
}
