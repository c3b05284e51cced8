/*
 * Holds anchor and pivot presets for UI RectTransforms and an extension method that maps each
 * anchor preset to an anchorMin and anchorMax pair. Point presets set both corners to the same
 * normalized point, while stretch presets span one axis from 0 to 1. For example, MiddleCenter
 * gives min = max = (0.5, 0.5), and HorStretchTop gives (0, 1) to (1, 1), the full width along the
 * top edge.
 */
using UnityEngine;

public enum AnchorPresets
{
    TopLeft,
    TopCenter,
    TopRight,

    MiddleLeft,
    MiddleCenter,
    MiddleRight,

    BottomLeft,
    BottonCenter,
    BottomRight,
    BottomStretch,

    VertStretchLeft,
    VertStretchRight,
    VertStretchCenter,

    HorStretchTop,
    HorStretchMiddle,
    HorStretchBottom,

    StretchAll
}

public enum PivotPresets
{
    TopLeft,
    TopCenter,
    TopRight,

    MiddleLeft,
    MiddleCenter,
    MiddleRight,

    BottomLeft,
    BottomCenter,
    BottomRight,
}

public static class RectTransformExtensions
{
    /// <summary>
    /// Sets both anchors for the preset and puts the anchored position at (offX, offY).
    /// </summary>
    public static void SetAnchor(this RectTransform source, AnchorPresets allign, int offX = 0, int offY = 0)
    {
        source.anchoredPosition = new Vector2(offX, offY);

        Vector2 min, max;
        switch (allign)
        {
            case AnchorPresets.TopLeft: min = max = new Vector2(0, 1); break;
            case AnchorPresets.TopCenter: min = max = new Vector2(0.5f, 1); break;
            case AnchorPresets.TopRight: min = max = new Vector2(1, 1); break;
            case AnchorPresets.MiddleLeft: min = max = new Vector2(0, 0.5f); break;
            case AnchorPresets.MiddleCenter: min = max = new Vector2(0.5f, 0.5f); break;
            case AnchorPresets.MiddleRight: min = max = new Vector2(1, 0.5f); break;
            case AnchorPresets.BottomLeft: min = max = new Vector2(0, 0); break;
            case AnchorPresets.BottonCenter: min = max = new Vector2(0.5f, 0); break;
            case AnchorPresets.BottomRight: min = max = new Vector2(1, 0); break;
            case AnchorPresets.HorStretchTop: min = new Vector2(0, 1); max = new Vector2(1, 1); break;
            case AnchorPresets.HorStretchMiddle: min = new Vector2(0, 0.5f); max = new Vector2(1, 0.5f); break;
            case AnchorPresets.HorStretchBottom: min = new Vector2(0, 0); max = new Vector2(1, 0); break;
            // BottomStretch gives the same anchors as HorStretchBottom.
            case AnchorPresets.BottomStretch: min = new Vector2(0, 0); max = new Vector2(1, 0); break;
            case AnchorPresets.VertStretchLeft: min = new Vector2(0, 0); max = new Vector2(0, 1); break;
            case AnchorPresets.VertStretchCenter: min = new Vector2(0.5f, 0); max = new Vector2(0.5f, 1); break;
            case AnchorPresets.VertStretchRight: min = new Vector2(1, 0); max = new Vector2(1, 1); break;
            // StretchAll, and any value outside the enum, fills the parent from (0, 0) to (1, 1).
            default: min = new Vector2(0, 0); max = new Vector2(1, 1); break;
        }
        source.anchorMin = min;
        source.anchorMax = max;
    }
}
