/*
 * Scrolls the _Splat0 texture offset along x on the sprite's shared material at speed per unit of
 * delta time, and declares keyword and property names for contrast, grey and clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShaderTest : UpdateInEditor
{

	public const string K_CONTRAST = "CONTRAST";
	public const string CONTRAST = "_Contrast";
	
	public const string K_GREY = "GREY";
	public const string GREY = "_Grey";

	public const string K_CLIP = "CLIP";
	public const string CLIP = "_Clip";


	Material m;
	public float posX;
	[Range(-1f, 1f)] public float speed = 10.1f;
	public int angle = 30;


	// Use this for initialization
	void Start()
	{
		// The shared material is edited, so every renderer using it scrolls as well.
		m = GetComponent<SpriteRenderer>().sharedMaterial;
	}

	protected override void Update2 ()
	{
		posX += GetDeltaTime() * speed;
		m.SetTextureOffset("_Splat0", new Vector2(posX,0));

	}
}
