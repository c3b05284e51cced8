using Assets.External_Assets.Utils;
using UnityEngine;

/// <summary>
/// Stretches this UI object over the whole screen, in the canvas units CanvasScalerCustom gives
/// (e.g. the screenshot behind a popup). With EnabledCanvasShift it also undoes the canvas's
/// vertical shift, so it is centred on the screen rather than on the shifted canvas; with
/// AutoUpdate it follows screen changes every frame.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class ScaleImageFullscreen : MonoBehaviour
{
    public bool EnabledCanvasShift = true;
    public bool AutoUpdate;

    private void Update()
    {
        if (AutoUpdate)
        {
            Refresh();
        }
    }

    public void Refresh()
    {
        var rectTransform = GetComponent<RectTransform>();

        rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
        rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
        rectTransform.sizeDelta = new Vector2(ScreenHelper.GetCanvasWidth(), ScreenHelper.GetCanvasHeight());

        float shiftY = 0f;
        if (EnabledCanvasShift)
        {
            // The canvas sits _ShiftY screen pixels up; in canvas units that is _ShiftY / scale.
            shiftY = -CanvasScalerCustom.Instance._ShiftY / CanvasScalerCustom.Instance._CanvasScaleY;
        }

        rectTransform.anchoredPosition = new Vector2(0f, shiftY);
    }
}
