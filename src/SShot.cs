/*
 * Every 250 frames, switches between a blurred, low-resolution camera snapshot on a sprite, with
 * the canvas hidden, and the live canvas, with the snapshot destroyed. CreateScreen renders the
 * camera into a temporary render texture sized from WidthSize and the screen aspect. It then
 * copies the result into a Texture2D, blurs it with LinearBlur and wraps it in a sprite.
 * DisposeScreen destroys that texture and sprite before a new snapshot is made.
 */
using UnityEngine;
using Assets.External_Assets.Utils.screenshot;

public class SShot : MonoBehaviour
{
	public Camera _camera;
	public SpriteRenderer sriteRenderer;
	RenderTexture renderTexture;
	Texture2D virtualPhoto;
    LinearBlur blurFunction; 
    public GameObject canvas;
    int iterator = 0;
    [Range(16, 512)]
	public int WidthSize = 64;
    [Range(0, 10)]
	public int BlurRadius = 1;
    [Range(0, 10)]
	public int BlurIterations = 1;

	// Use this for initialization
	void Start()
	{
		blurFunction = new LinearBlur();
    }

	// Update is called once per frame
	void Update()
	{
        // The frame counter runs up to 500: at 250 the snapshot replaces the canvas, and at 500
        // the canvas returns and the count restarts.
        iterator++;
        if (iterator == 250)
        {
            DisposeScreen();
			CreateScreen();
            canvas.SetActive(false);
		}
        
        if (iterator == 500)
        {
			DisposeScreen();
            canvas.SetActive(true);
            iterator = 0;
        }
	}

	public void DisposeScreen()
	{
		if (virtualPhoto != null)
		{
            Destroy(virtualPhoto); virtualPhoto = null;
            Destroy(sriteRenderer.sprite);  sriteRenderer.sprite= null;
		}
	}


	public void CreateScreen()
	{
		// A 1920×1080 screen gives an aspect of 0.5625, so WidthSize 64 yields a 64×36 texture.
		float aspect = Screen.height / (float)Screen.width;

		int widthSize = WidthSize;
		int heightSize = (int)(widthSize * aspect);
        
        renderTexture = new RenderTexture(widthSize, heightSize, 24, RenderTextureFormat.Default);
		_camera.targetTexture = renderTexture;
		_camera.Render();

		// ReadPixels copies from the active render texture, so it is made active before the read
		// and cleared afterwards.
		RenderTexture.active = renderTexture;
		virtualPhoto = new Texture2D(widthSize, heightSize, TextureFormat.RGB24, false);
		virtualPhoto.ReadPixels(new Rect(0, 0, widthSize, heightSize), 0, 0);
		virtualPhoto.Apply();

        // The blurred texture replaces virtualPhoto, and DisposeScreen later destroys whatever
        // Blur returned.
        virtualPhoto = blurFunction.Blur(virtualPhoto, BlurRadius, BlurIterations);

        RenderTexture.active = null;
		_camera.targetTexture = null;
        
		Destroy(renderTexture);
		sriteRenderer.sprite = Sprite.Create(virtualPhoto, new Rect(0, 0, widthSize, heightSize), new Vector2(0.5f, 0.5f), 1f);
		float rightAspect = 5 / 3f;
		float objectAspect = (float)Screen.width / (float)Screen.height;

		// With 1 pixel per unit, the sprite is widthSize units wide; screens no wider than 5:3
		// scale it to 800 units, and wider ones to Screen.width units.
		if (rightAspect >= objectAspect)
		{
			sriteRenderer.transform.localScale = new Vector3(800f / widthSize, 800f / widthSize, 1);
		}
		else
		{
            sriteRenderer.transform.localScale = new Vector3(Screen.width / (float)widthSize, Screen.width / (float)widthSize, 1);
        }
    }


    
}
