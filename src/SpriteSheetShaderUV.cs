/*
 * Animates a sprite by stepping its material's texture offset and scale through a grid of cells.
 * Start builds a lookup table of UV rectangles, and Update2 indexes it from elapsed time.
 */
using UnityEngine;
using Assets.External_Assets.DORDELIX.core;

[ExecuteInEditMode]
public class SpriteSheetShaderUV : UpdateInEditor
{
	public int rowNumber;
	public int colNumber;
	private SpriteRenderer m_Renderer;
	public int colCount = 4;
	public int rowCount = 4;
	public int totalCells = 16;
	public int fps = 30;
	public const string _MainTex = "_MainTex";

	private AtlasPosition[] lookUpTable;
	private int m_lastIndex = -1;
	//------------------------------------------------------------------------------
	// Start
	//------------------------------------------------------------------------------
	void Start()
	{
		m_Renderer = this.GetComponent<SpriteRenderer>();
		lookUpTable = new AtlasPosition[totalCells];
		for (int i = 0; i < lookUpTable.Length; i++)
		{
			AtlasPosition position = new AtlasPosition();
			float sizeW = 1.0f / colCount;
			float sizeH = 1.0f / rowCount;
			Vector2 size = new Vector2(sizeW, sizeH);
			int u = i % colCount;
			int v = i / colCount;
			float offX = (u + colNumber) * size.x;
			// UV origin is bottom-left, so rows count down from the top. In a 4x4 grid with zero
			// row and column start, cell 5 gets offset (0.25, 0.5).
			float offY = 1.0f - size.y - (v + rowNumber) * size.y;
			position._Offset = new Vector2(offX, offY);
			position._Size = size;
			lookUpTable[i] = position;
		}
	}

	//------------------------------------------------------------------------------
	// Update
	//------------------------------------------------------------------------------
	protected override void Update2()
	{
		// The index comes from total time modulo the cell count. Writes go to sharedMaterial, so
		// every renderer using that material shows the same cell.
		int index = (int)(GetTime() * fps) % totalCells;
		if (index != m_lastIndex)
		{
			m_Renderer.sharedMaterial.SetTextureOffset(_MainTex, lookUpTable[index]._Offset);
			m_Renderer.sharedMaterial.SetTextureScale(_MainTex, lookUpTable[index]._Size);
			m_lastIndex = index;
		}
	}
}

class AtlasPosition
{
	public Vector2 _Offset;
	public Vector2 _Size;
}
