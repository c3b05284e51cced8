/*
 * Reveals star sprites one by one, then pulses each in scale and alpha on its own repeating
 * schedule, all counted in Update calls rather than seconds. Show and Hide rebuild the schedule
 * through Reset. Update reveals stars, fades them in, then runs the pulse counters.
 */
using UnityEngine;

public class StarAnimation : MonoBehaviour
{
	public int speed = 5;
	public SpriteRenderer[] sprites;
	private SpriteRenderer[] spritesToAnimate;
	private DelayTime[] delayTimes;
	private int m_currentSpeed;
	private int m_currentIndex;
	private bool m_show;
	void Start()
	{
		Show();
	}

	void OnEnable()
	{
		Show();
	}

	public void Show()
	{
		m_show = true;
		m_currentSpeed = 0;
		m_currentIndex = 0;
		Reset();
	}


	public void Hide()
	{
		m_show = false;
		Reset();
	}

	private void Reset()
	{
		// Every star is hidden and given a start delay of 30 + 10*i updates, a 20-step pulse and a
		// 100-update pause between pulses.
		spritesToAnimate = new SpriteRenderer[sprites.Length];
		delayTimes = new DelayTime[sprites.Length];

		for (int i = 0; i < sprites.Length; i++)
		{
			SpriteRenderer renderer = sprites[i];
			renderer.enabled = false;
			spritesToAnimate[i] = null;
			delayTimes[i] = new DelayTime();
			DelayTime delayTime = delayTimes[i];
			delayTime.spriteRenderer = renderer;
			delayTime.time = 20;
			delayTime.currentTime = 0;
			delayTime.currentDelay = (30 + i * 10);
			delayTime.delay = 100;
		}
	}
	void Update()
	{
		if (!m_show)
		{
			return;
		}

		// The counter runs from 0 to speed, so a star appears every speed + 1 updates; with speed
		// 5, star i appears on update 6(i+1).
		if ((m_currentIndex < sprites.Length) && m_currentSpeed == speed)
		{
			sprites[m_currentIndex].enabled = true;
			foreach (var mat in sprites[m_currentIndex].materials)
			{
				mat.color = new Color(1.0f, 1.0f, 1.0f, 2.5f);
			}

			spritesToAnimate[m_currentIndex] = sprites[m_currentIndex];

			m_currentIndex++;
			m_currentSpeed = 0;
		}
		else
		{
			m_currentSpeed++;
		}

		for (int i = 0; i < spritesToAnimate.Length; i++)
		{
			SpriteRenderer spriteRenderer = spritesToAnimate[i];
			if (spriteRenderer != null)
			{
				foreach (var mat in spriteRenderer.materials)
				{
					float alpha = mat.color.a;
					// Alpha starts at 2.5 and halves its distance to 1 each update: 2.5, 1.75,
					// 1.375.
					alpha += ((1 - alpha) / 2.0f);
					mat.color = new Color(1, 1, 1, alpha);
				}
			}
		}

		for (int i = 0; i < delayTimes.Length; i++)
		{
			DelayTime wrapper = delayTimes[i];

			if (wrapper != null)
			{
				if (wrapper.currentDelay > 0)
				{
					wrapper.currentDelay--;
				}
				else
				{
					// The phase runs from 0 to 1 over the steps, and the sine peaks midway, giving
					// scale up to 1.25 and alpha up to 2. This loop runs after the fade loop, so
					// once a star pulses its alpha comes from here.
					float value = (((float)wrapper.currentTime) / ((float)wrapper.time));
					if (wrapper.currentTime == wrapper.time)
					{
						wrapper.currentTime = 0;
						wrapper.currentDelay = wrapper.delay;
					}
					float sin = Mathf.Sin((value * 3.14f));
					wrapper.spriteRenderer.transform.localScale = new Vector3((1.0f + (sin * 0.25f)), (1.0f + (sin * 0.25f)));
					foreach (var mat in wrapper.spriteRenderer.materials)
					{
						mat.color = new Color(1, 1, 1, 1 + sin);
					}
					wrapper.currentTime++;
				}
			}
		}
	}
}

class DelayTime
{
	public int delay;
	public int currentDelay;
	public int time;
	public int currentTime;
	public SpriteRenderer spriteRenderer;
}
