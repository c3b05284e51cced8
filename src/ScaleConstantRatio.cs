/*
 * Keeps this object's proportions under the uneven canvas scale by reducing its larger axis by the
 * ratio of the two scales every frame.
 */
using Assets.External_Assets.Utils;
using UnityEngine;

public class ScaleConstantRatio : MonoBehaviour
{
    public bool Enabled = true;

    private void Start()
    {
    }

    private void Update()
    {
        var currentScaleX = CanvasScalerCustom.Instance._CanvasScaleX;
        var currentScaleY = CanvasScalerCustom.Instance._CanvasScaleY;

        if (Enabled)
        {
            // Example: X 2.588 and Y 2 give local scale (0.773, 1). This needs
            // CanvasScalerCustom.Instance to be set.
            if (currentScaleX > currentScaleY)
            {
                var scaleXY = currentScaleY / currentScaleX;
                transform.localScale = new Vector3(scaleXY, 1.0f);
            }
            else
            {
                var scaleYX = currentScaleX / currentScaleY;
                transform.localScale = new Vector3(1.0f, scaleYX);
            }
        }
        else
        {
            transform.localScale = new Vector3(1.0f, 1.0f);
        }
    }
}
