/*
 * Fits a canvas designed at a reference size onto the current screen and keeps its aspect ratio
 * inside a minimum–maximum band. It shifts the canvas vertically to leave room for reserved top
 * and bottom strips, and can cover the leftover margins with black sprites. Awake publishes the
 * instance and snapshots the settings, and Start runs Refresh once. Update2 reruns Refresh
 * whenever a watched setting or the screen size differs from that snapshot. Refresh writes scale,
 * offsets and shift into the public output fields, which RenderBorder reads to size the border
 * sprites and other components read through Instance.
 */
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.extensions;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;
using UnityEngine;

public class CanvasScalerCustom : UpdateInEditor, IInspectable
{
    [HeaderAttribute("Settings")]
    public float _RefrenceWidth = 960;
    public float _RefrenceHeight = 540;
    /// <summary>
    /// Ratios are width over the height left after both shifts; outside this band Refresh shrinks
    /// one axis so the canvas leaves margins instead of stretching.
    /// </summary>
    public float _MaximumAspectRatio = 2.3f;
    public float _MinimumAspectRatio = 1.5f;
    [HeaderAttribute("Required")]
    public Canvas _Canvas;
    public Camera _Camera;
    /// <summary>
    /// Screen pixels reserved at the top and bottom; they reduce the height used for the vertical
    /// scale and drive the vertical shift.
    /// </summary>
    public float _ShiftYTop;
    public float _ShiftYBottom;
    public bool _BlackBorder;
    private SpriteRenderer m_Top;
    private SpriteRenderer m_Bottom;
    private SpriteRenderer m_Left;
    private SpriteRenderer m_Right;
    [HeaderAttribute("Output - readonly")]
    public float _DefaultOffsetX;
    public float _DefaultOffsetY;
    public float _ShiftY;
    public float _CanvasScaleX;
    public float _CanvasScaleY;
    public float _ScreenWidth;
    public float _ScreenHeight;

    public static float DEFAULT_WIDTH = 960.0f;
    public static float DEFAULT_HEIGHT = 540.0f;

    private float m_LastRefrenceWidth;
    private float m_LastRefrenceHeight;
    private float m_LastShiftYTop;
    private float m_LastShiftYBottom;
    private float m_LastMaximumAspectRatio;
    private float m_LastMinimumAspectRatio;
    private Sprite m_Sprite;
    public static CanvasScalerCustom Instance;
    void Start()
    {
        Refresh();
    }

    void Awake()
    {
        // The snapshot is what Update2 compares against, so the first update only refreshes if the
        // screen differs.
        SetLastChange();
        Instance = this;
    }

    private void SetLastChange()
    {
        this.m_LastRefrenceWidth = this._RefrenceWidth;
        this.m_LastRefrenceHeight = this._RefrenceHeight;
        this.m_LastShiftYTop = this._ShiftYTop;
        this.m_LastShiftYBottom = this._ShiftYBottom;
        this.m_LastMaximumAspectRatio = this._MaximumAspectRatio;
        this.m_LastMinimumAspectRatio = this._MinimumAspectRatio;
    }

    protected override void Update2()
    {
        // Only these six settings and the screen size are watched; changing _BlackBorder, the
        // canvas or the camera alone does not trigger a refresh.
        if (m_LastRefrenceWidth != _RefrenceWidth ||
            m_LastRefrenceHeight != _RefrenceHeight ||
            m_LastShiftYTop != _ShiftYTop ||
            m_LastShiftYBottom != _ShiftYBottom ||
            m_LastMaximumAspectRatio != _MaximumAspectRatio ||
            m_LastMinimumAspectRatio != _MinimumAspectRatio ||
            _ScreenWidth != Screen.width || _ScreenHeight != Screen.height)
        {
            SetLastChange();
            Refresh();
        }
    }

    [ShowAsButton("Refreshne ScaleComponent", "Refresh")]
    public void Refresh()
    {
        _ScreenWidth = Screen.width;
        _ScreenHeight = Screen.height;

        // Orthographic size is half the view height in world units, so one world unit matches one
        // screen pixel.
        _Camera.orthographicSize = _ScreenHeight * 0.5f;

        _CanvasScaleX = _ScreenWidth / _RefrenceWidth;
        _CanvasScaleY = (_ScreenHeight - _ShiftYBottom - _ShiftYTop) / _RefrenceHeight;

        var scaleActualRatio = _ScreenWidth / (_ScreenHeight - _ShiftYBottom - _ShiftYTop);
        var refRatio = _RefrenceWidth / _RefrenceHeight;

        // Example: on a 2560x1080 screen with a 960x540 reference and no shifts, the scales are
        // 2.667 and 2. The ratio 2.37 exceeds 2.3, so X becomes 2.3/2.37*2.667 ≈ 2.588, leaving
        // about 38 pixels on each side.
        if (scaleActualRatio > _MaximumAspectRatio)
        {
            _CanvasScaleX = (_MaximumAspectRatio / scaleActualRatio) * _CanvasScaleX;
        }
        else if (scaleActualRatio < _MinimumAspectRatio)
        {
            // When the screen is too narrow, Y is rederived from X to hold the minimum ratio. For
            // 1440x1080, X = 1.5 and Y = 1.5*1.778/1.5 ≈ 1.778, leaving (1080 - 960)/2 = 60 pixels
            // above and below.
            _CanvasScaleY = (1 / _MinimumAspectRatio) * _CanvasScaleX * refRatio;
        }

        _Canvas.transform.localScale = new Vector3(_CanvasScaleX, _CanvasScaleY, _CanvasScaleY);

        _DefaultOffsetY = (_ScreenHeight - (_CanvasScaleY * _RefrenceHeight)) * 0.5f;
        _DefaultOffsetX = (_ScreenWidth - (_CanvasScaleX * _RefrenceWidth)) * 0.5f;

        // If the vertical margin exceeds both reserved strips, the strips fit inside it and the
        // canvas stays centred.
        if (_DefaultOffsetY > 0 && _DefaultOffsetY > _ShiftYBottom && _DefaultOffsetY > _ShiftYTop)
        {
            _ShiftY = 0;
            _Canvas.transform.localPosition = new Vector3(0, _ShiftY, 90f);

        }
        else
        {
            // Otherwise the canvas moves up by how far the bottom strip exceeds the margin and
            // down by how far the top strip does. For example, bottom 80, top 0 and margin 60 give
            // +20.
            var shiftYValue = 0.0f;
            if (_ShiftYBottom > _DefaultOffsetY)
            {
                shiftYValue = _ShiftYBottom - _DefaultOffsetY;
            }

            if (_ShiftYTop > _DefaultOffsetY)
            {
                shiftYValue -= _ShiftYTop - _DefaultOffsetY;
            }

            _ShiftY = shiftYValue;
            _Canvas.transform.localPosition = new Vector3(0, _ShiftY, 90f);
        }

        if (_BlackBorder)
        {
            RenderBorder();
        }
        else
        {
            // Here this only removes border sprites left from an earlier refresh.
            OnDestroy();
        }
    }

    private void RenderBorder()
    {
        // Sizes are divided by the canvas scale to get reference units, and the 1x1 sprite at one
        // pixel per unit makes localScale equal each bar's size. The vertical shift takes height
        // from the top bar and adds it to the bottom bar.
        var top = new Vector3(_ScreenWidth * (1 / _CanvasScaleX), (_DefaultOffsetY - _ShiftY) / _CanvasScaleY, 1);
        var bottom = new Vector3(_ScreenWidth * (1 / _CanvasScaleX), (_DefaultOffsetY + _ShiftY) / _CanvasScaleY, 1);
        var left = new Vector3(_DefaultOffsetX / _CanvasScaleX, _RefrenceHeight, 1);
        // The horizontal margin is symmetric, so both side bars share one size.
        var right = left;

        // A bar of zero thickness is destroyed instead of kept at zero scale; a missing bar is
        // recreated when next needed.
        if (MathHelper.IsEquel(top.y, 0) == false)
        {
            m_Top = m_Top.IsNullOrDestroyed() ? CreateSprite("~Top") : m_Top;
            m_Top.transform.localScale = top;
            m_Top.transform.localPosition = new Vector3(0, _RefrenceHeight / 2 + (top.y / 2), -90f);
        }
        else
        {
            if (m_Top != null)
            {
                m_Top.gameObject.DestroySave();
                m_Top = null;
            }
        }

        if (MathHelper.IsEquel(bottom.y, 0) == false)
        {
            m_Bottom = m_Bottom.IsNullOrDestroyed() ? CreateSprite("~Bottom") : m_Bottom;
            m_Bottom.transform.localScale = bottom;
            m_Bottom.transform.localPosition = new Vector3(0, (_RefrenceHeight / 2 + (bottom.y / 2)) * -1, -90f);
        }
        else
        {
            if (m_Bottom != null)
            {
                m_Bottom.gameObject.DestroySave();
                m_Bottom = null;
            }
        }

        if (MathHelper.IsEquel(left.x, 0) == false)
        {
            m_Left = m_Left.IsNullOrDestroyed() ? CreateSprite("~Left") : m_Left;
            m_Left.transform.localScale = left;
            m_Left.transform.localPosition = new Vector3((_RefrenceWidth / 2 + (left.x / 2)) * -1, 0, -90f);
        }
        else
        {
            if (m_Left != null)
            {
                m_Left.gameObject.DestroySave();
                m_Left = null;
            }
        }

        if (MathHelper.IsEquel(right.x, 0) == false)
        {
            m_Right = m_Right.IsNullOrDestroyed() ? CreateSprite("~Right") : m_Right;
            m_Right.transform.localScale = right;
            m_Right.transform.localPosition = new Vector3(_RefrenceWidth / 2 + (right.x / 2), 0, -90f);
        }
        else
        {
            if (m_Right != null)
            {
                m_Right.gameObject.DestroySave();
                m_Right = null;
            }
        }
    }
    /// <summary>
    /// Destroys all four border sprites and clears their references.
    /// </summary>
    void OnDestroy()
    {
        if (m_Top != null)
        {
            m_Top.gameObject.DestroySave();
            m_Top = null;
        }
        if (m_Bottom != null)
        {
            m_Bottom.gameObject.DestroySave();
            m_Bottom = null;
        }
        if (m_Left != null)
        {
            m_Left.gameObject.DestroySave();
            m_Left = null;
        }
        if (m_Right != null)
        {
            m_Right.gameObject.DestroySave();
            m_Right = null;
        }
    }

    private SpriteRenderer CreateSprite(string name)
    {
        var go = new GameObject(name);
        var renderer = go.AddComponent<SpriteRenderer>();
        // The black sprite is built once and shared by every border bar.
        if (m_Sprite == null)
        {
            var tex2D = new Texture2D(1, 1, TextureFormat.RGBA4444, false);
            tex2D.SetPixel(0, 0, new Color(0.0f, 0.0f, 0f, 1f));
            tex2D.Apply();
            m_Sprite = Sprite.Create(tex2D, new Rect(0.0f, 0.0f, tex2D.width, tex2D.height), new Vector2(0.5f, 0.5f), 1f);
        }
        renderer.sprite = m_Sprite;

        renderer.material = SharedMST.Instance.MATERIAL_NON_RENDER;
        renderer.sortingOrder = 100;
        go.transform.localPosition = new Vector3(0, 0, -90f);
        // Passing false keeps the local position and scale values relative to this object.
        go.transform.SetParent(this.transform, false);
        return renderer;
    }
}
