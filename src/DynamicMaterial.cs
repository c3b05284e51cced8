using Assets.External_Assets.DORDELIX.core;
using UnityEngine;

/// <summary>
/// Gives its object (SpriteRenderer or Image) a material of its own whose color, grey, hue and
/// brightness can be changed without touching other objects.
/// </summary>
public class DynamicMaterial : MonoBehaviour
{
    public Color _Color = Color.white;

    private Material m_Material;

    private void Awake()
    {
        Init();
    }

    /// <summary>
    /// Makes the material and puts it on the object's renderer; later calls keep the same one.
    /// </summary>
    public void Init()
    {
        if (m_Material == null)
        {
            m_Material = new Material(Shader.Find("ts/fast/ColorizeBasic"));
            m_Material.color = _Color;
        }

        var renderer = new RendererWrapper();
        renderer.SetGameObject(gameObject);
        renderer.SetMaterial(m_Material);
    }

    public Material GetMaterial()
    {
        if (m_Material == null)
        {
            Init();
        }
        return m_Material;
    }

    public void SetColor(Color color)
    {
        _Color = color;
        GetMaterial().color = color;
    }

    public void SetAlpha(float alpha)
    {
        _Color.a = alpha;
        GetMaterial().color = _Color;
    }

    /// <summary>
    /// 0 keeps the colors, 1 is fully greyscale.
    /// </summary>
    public void SetGrey(float grey)
    {
        GetMaterial().SetFloat("_Grey", grey);
    }

    public void SetHue(float hue)
    {
        GetMaterial().SetFloat("_Hue", hue);
    }

    /// <summary>
    /// Added to the colors (0 = unchanged).
    /// </summary>
    public void SetBrightness(float brightness)
    {
        GetMaterial().SetFloat("_Brightness", brightness);
    }

    /// <summary>
    /// Scales the added brightness by the colors themselves (0 = plain addition).
    /// </summary>
    public void SetBrightnessMultiply(float brightnessMultiply)
    {
        GetMaterial().SetFloat("_BrightnessMultiply", brightnessMultiply);
    }
}
