using Assets.External_Assets.DORDELIX.core;
using UnityEngine;

/// <summary>
/// One material shared by every SpriteRenderer and Image under this object (itself included), so
/// a single color (e.g. a fading flash) applies to all of them.
/// </summary>
public class DynamicMaterialMulti : MonoBehaviour
{
    private Material m_Material;
    private Color m_Color = Color.white;

    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        if (m_Material != null) return;

        m_Material = new Material(Shader.Find("ts/fast/ColorizeBasic"));
        m_Material.color = m_Color;
        foreach (Transform child in GetComponentsInChildren<Transform>(true))
        {
            var renderer = new RendererWrapper();
            renderer.SetGameObject(child.gameObject);
            renderer.SetMaterial(m_Material);
        }
    }

    public Color color
    {
        get { return m_Color; }
        set
        {
            Init();
            m_Color = value;
            m_Material.color = value;
        }
    }

    public void SetColor(Color value)
    {
        color = value;
    }
}
