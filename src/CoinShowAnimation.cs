/*
 * Reveals the sprites array one entry at a time and fades each revealed sprite's materials toward
 * an alpha of 1. Show hides every sprite and starts the sequence; Hide hides them and stops Update
 * from doing anything.
 */
using UnityEngine;

public class CoinShowAnimation : MonoBehaviour {

	public SpriteRenderer[] sprites;
	public int speed = 5;

	/// <summary>
	/// Holds each sprite once it is revealed, null before that; Update eases only these. Reset
	/// creates it, so Show must run before the first animated Update.
	/// </summary>
	private SpriteRenderer[] spritesToAnimate;
	int m_currentSpeed;
	int m_currentIndex;
	bool m_show;

	void Start () {
	
	}

	void OnEnable()
	{
	}

	public void Show () {
        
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

	void Reset()
	{
		spritesToAnimate = new SpriteRenderer[sprites.Length];

		for (int i = 0; i < sprites.Length; i++) {
			var sprt = sprites [i];
			sprt.enabled = false;
			spritesToAnimate[i] = null;
		}
	}

	void Update ()
	{
		if (m_show == false)
			return;

		// m_currentSpeed counts frames between reveals: with speed 5 it climbs from 0 to 5 over
		// five frames and the sixth reveals the next sprite, so one sprite appears every speed + 1
		// frames.
		if (m_currentIndex < sprites.Length && m_currentSpeed == speed) {
			
			sprites [m_currentIndex].enabled = true;

			foreach (var t in sprites[m_currentIndex].materials) {
				t.color = new Color(1, 1, 1, 2.5f);
			}

			spritesToAnimate [m_currentIndex] = sprites [m_currentIndex];

			m_currentIndex++;
			m_currentSpeed = 0;
		} else {
			m_currentSpeed++;
		}

		for (int j = 0; j < spritesToAnimate.Length; j++) {
			
			var sprt = spritesToAnimate [j];

			if (sprt != null) {
				foreach (var t in sprt.materials) {
					var f = t.color.a;
					// Halves the remaining distance to 1 each frame, so a fresh reveal at 2.5 goes
					// 1.75, then 1.375, approaching 1 from above.
					f += (1 - f)/2f;

					t.color = new Color(1, 1, 1, f);
				}
			}
		}
	
	}
}
