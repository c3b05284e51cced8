/*
 * Plays a sprite array as a flipbook through a renderer wrapper, advancing a frame position by
 * delta time times FPS. Start creates the wrapper and OnEnable picks the start frame. Update2
 * swaps the sprite only when the whole-number frame changes, and reapplies an active
 * DynamicMaterial's material. Non-looping playback holds or clears the last frame and can
 * deactivate the object.
 */
using UnityEngine;
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils.extensions;

[ExecuteInEditMode]
[AddComponentMenu("SpriteSheet")]
public class SpriteSheet : UpdateInEditor
{
	private RendererWrapper m_renderer;
	public Sprite[] m_Sprites;
	public int _Fps = 30;
	public bool _Loop = true;
	public bool _EndFrameDisable;
	public bool _EndFrameSetActiveFalse;
 	/// <summary>
 	/// A negative value starts at a random frame.
 	/// </summary>
 	public int _StartFrame;

	private int m_lastIndex = -1;
	private DynamicMaterial m_DynamicMaterial;
	/// <summary>
	/// Counted in frames, not seconds.
	/// </summary>
	private float m_CurrentTime;
	private bool m_Completed;
	//------------------------------------------------------------------------------
	// start
	//------------------------------------------------------------------------------
	private void Start()
	{
		TryInit();
	}
	//------------------------------------------------------------------------------
	// TryInit
	//------------------------------------------------------------------------------
	private void TryInit()
	{
		// This runs only from Start, so Update2 does nothing until Start has created the wrapper.
		if (m_renderer.IsNullOrDestroyed())
		{
			m_renderer = new RendererWrapper();
			m_renderer.SetGameObject(this.gameObject);
			m_DynamicMaterial = this.GetComponent<DynamicMaterial>();
		}
	}
	//------------------------------------------------------------------------------
	// OnEnable
	//------------------------------------------------------------------------------
	protected override void OnEnable()
	{
		base.OnEnable();
		SetFrame();
	}
	//------------------------------------------------------------------------------
	// SetFrame
	//------------------------------------------------------------------------------
	private void SetFrame()
	{
		if (_StartFrame < 0)
		{
			GotoAndPlayRandom();
		}
		else
		{
			GotoAndPlay(_StartFrame);
		}
	}
	//------------------------------------------------------------------------------
	// GotoAndPlay
	//------------------------------------------------------------------------------
	public void GotoAndPlay(int frame)
	{
		m_Completed = false;
		// Example: GotoAndPlay(3) at 30 FPS with 1/60 s steps advances 0.5 per update, so frame 4
		// shows after two updates.
		m_CurrentTime = frame;
	}
	//------------------------------------------------------------------------------
	// GotoAndPlayRandom
	//------------------------------------------------------------------------------
	public void GotoAndPlayRandom()
	{
		GotoAndPlay(Random.Range(0, m_Sprites.Length));
	}
	//------------------------------------------------------------------------------
	// Update
	//------------------------------------------------------------------------------
	protected override void Update2()
	{
		if (m_renderer == null) return;
		if (m_Completed || m_renderer.IsRendererSupport() == false || m_Sprites == null || m_Sprites.Length == 0)
		{
			return;
		}
		m_CurrentTime += GetDeltaTime() * this._Fps;
		int index = (int)m_CurrentTime;
		if (_Loop)
		{
			// Wrapping resets to exactly zero and drops any fraction past the last frame.
			if (index > m_Sprites.Length - 1)
			{
				m_CurrentTime = 0;
				index = 0;
			}
		}
		else
		{
			// Without looping, the last frame is held and playback is marked complete, so later
			// updates return early until GotoAndPlay is called.
			if (index >= m_Sprites.Length)
			{
				index = m_Sprites.Length - 1;
				m_Completed = true;
				if (_EndFrameSetActiveFalse)
				{
					this.gameObject.SetActive(false);
				}
				if (_EndFrameDisable)
				{
					m_renderer.SetSprite(null);
					return;
				}
			}
		}
		// An unchanged frame skips the sprite and material writes.
		if (m_lastIndex != index)
		{
			m_renderer.SetSprite(m_Sprites[index]);
			if (m_DynamicMaterial != null && m_DynamicMaterial.isActiveAndEnabled == true)
			{
				m_renderer.SetMaterial(m_DynamicMaterial.GetMaterial());
			}
			m_lastIndex = index;
		}
	}
}
