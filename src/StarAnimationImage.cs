/*
 * Runs the same staged reveal and pulse as the sprite version for UI Images, with a 30-step pulse
 * up to 1.1 scale and alpha 2.5. Reset turns each Image's DynamicMaterialAnimator off, and pulsing
 * turns it back on and resets its brightness animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarAnimationImage : MonoBehaviour
{
	public int speed = 5;
	public Image[] sprites;
	private Image[] spritesToAnimate;
	private DelayTime2[] delayTimes;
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
		spritesToAnimate = new Image[sprites.Length];
		delayTimes = new DelayTime2[sprites.Length];

		for (int i = 0; i < sprites.Length; i++)
		{
			Image renderer = sprites[i];
			// Every listed Image must carry a DynamicMaterialAnimator, or this line throws.
			renderer.gameObject.GetComponent<DynamicMaterialAnimator>().enabled = false;
			spritesToAnimate[i] = null;
			delayTimes[i] = new DelayTime2();
			DelayTime2 delayTime = delayTimes[i];
			delayTime.spriteRenderer = renderer;
			delayTime.time = 30;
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

		if ((m_currentIndex < sprites.Length) && m_currentSpeed == speed)
		{
			spritesToAnimate[m_currentIndex] = sprites[m_currentIndex];

			m_currentIndex++;
			m_currentSpeed = 0;
		}
		else
		{
			m_currentSpeed++;
		}

		for (int i = 0; i < delayTimes.Length; i++)
		{
			DelayTime2 wrapper = delayTimes[i];

			if (wrapper != null)
			{
				if (wrapper.currentDelay > 0)
				{
					wrapper.currentDelay--;
				}
				else
				{
					float value = (((float)wrapper.currentTime) / ((float)wrapper.time));
					if (wrapper.currentTime == wrapper.time)
					{
						wrapper.currentTime = 0;
						wrapper.currentDelay = wrapper.delay;
					}
					float sin = Mathf.Sin((value * 3.14f));
					wrapper.spriteRenderer.transform.localScale = new Vector3((1.0f + (sin * 0.1f)), (1.0f + (sin * 0.1f)));
					wrapper.spriteRenderer.color = new Color(1, 1, 1, 1 + sin * 1.5f);
					// currentDelay is zero on every pulse step except the last, which has just
					// reloaded the 100-update pause. So the animator is re-enabled and reset on
					// each step except that one.
					if (wrapper.currentDelay == 0)
					{
						wrapper.spriteRenderer.gameObject.GetComponent<DynamicMaterialAnimator>().enabled = true;
						wrapper.spriteRenderer.gameObject.GetComponent<DynamicMaterialAnimator>().ResetBrightnessAnimation();
					}
					
					wrapper.currentTime++;
				}
			}
		}
	}
}

/// <summary>
/// Holds one Image's pulse counters, with the same fields as DelayTime.
/// </summary>
class DelayTime2
{
	public int delay;
	public int currentDelay;
	public int time;
	public int currentTime;
	public Image spriteRenderer;
}
