/*
 * Draws a path as a chain of two-point line segments, one for each child LineRenderer, which Start
 * collects and prepares. DrawLines then lays segment i from _path[i] to _path[i+1] in one colour,
 * and SetVisible switches all segments on or off without moving them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Main.src.game
{
	public class HighlightLine : MonoBehaviour
	{
		public List<Vector3> _path;
		public LineRenderer[] LineRenderers;
		
		
		void Start()
		{
			LineRenderers = GetComponentsInChildren<LineRenderer>();
			
			foreach (var lineRenderer in LineRenderers)
			{
				lineRenderer.SetVertexCount(2);
				lineRenderer.sortingLayerID = 0;
				lineRenderer.sortingOrder = 5;
			}
		}


		/// <summary>
		/// _path needs at least one more point than there are renderers: with 4 renderers, points 0
		/// to 4 are read. The default order of 6 draws these lines above the 5 that Start sets.
		/// </summary>
		public void DrawLines(Color color, int sortingOrder = 6)
		{
			for (int i = 0; i < LineRenderers.Length; i++)
			{
				LineRenderer lineRenderer = LineRenderers[i];
				
				lineRenderer.enabled = true;
				lineRenderer.SetColors(color, color);
				lineRenderer.sortingOrder = sortingOrder;
				lineRenderer.SetPosition(0, _path[i]);
				lineRenderer.SetPosition(1, _path[i+1]);
			}
		}


		public void SetVisible(bool on)
		{
			foreach (var lineRenderer in LineRenderers)
			{
				lineRenderer.enabled = on;
			}
		}
	}
}
