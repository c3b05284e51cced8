using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Main.src.app.utils
{
    /// <summary>
    /// Lines the listed children up left to right inside this RectTransform; the horizontal twin
    /// of AlignFormaterVertical. Positions assume each child is anchored at the parent's top-left
    /// corner, which AutoSelect sets, so x runs right from the left edge and y runs negative
    /// downward.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class AlignFormater : MonoBehaviour
    {
        /// <summary>
        /// List order is left-to-right order. Inactive items are skipped and take no space.
        /// </summary>
        public List<RectTransform> _Transforms;
        [Header("0 - left ,1 - center,  2 - right)")]
        [Range(0, 2)]
        public int _AlignHorizontal = 1;

        [Header("0 - top ,1 - center,  2 - bottom)")]
        [Range(0, 2)]
        public int _AlignVertical = 1;

        /// <summary>
        /// Each item's MarginFormater (added when missing) puts _Left and _Right around it.
        /// </summary>
        public bool _MarginFormat;
        public float _Space;

        private Dictionary<RectTransform, MarginFormater> m_MarginTransform = new Dictionary<RectTransform, MarginFormater>();
        private RectTransform m_ParentTransform;

        private void Awake()
        {
            m_ParentTransform = GetComponent<RectTransform>();

            // Init must come first because Align reads the margin map.
            Init();
            RefreshPosition();
        }

        /// <summary>
        /// Takes the direct children, inactive ones included, ordered by their current x.
        /// </summary>
        public void AutoSelect()
        {
            _Transforms = GetComponentsInChildren<RectTransform>(true)
                .Where(x => x.parent == transform)
                .OrderBy(x => x.anchoredPosition.x)
                .ToList();

            _Transforms.ForEach(x =>
            {
                // Top-left anchors match the coordinate system Align writes in.
                x.anchorMin = new Vector2(0f, 1f);
                x.anchorMax = new Vector2(0f, 1f);
            });

            Init();
        }

        private void Init()
        {
            m_MarginTransform = new Dictionary<RectTransform, MarginFormater>();

            if (_Transforms == null || !_MarginFormat)
                return;

            for (int i = 0; i < _Transforms.Count; i++)
            {
                var temp = _Transforms[i].GetComponent<MarginFormater>();
                if (temp == null)
                    temp = _Transforms[i].gameObject.AddComponent<MarginFormater>();

                m_MarginTransform[_Transforms[i]] = temp;
            }
        }

        /// <summary>
        /// Returns the total row width. With a parent width of 100, content of 60 and center
        /// alignment, the row starts at 20.
        /// </summary>
        public float RefreshPosition()
        {
            if (m_ParentTransform == null || _Transforms == null)
                return 0;

            float width = GetWidth();

            if (_AlignHorizontal == 0)
            {
                Align(0f);
            }
            else if (_AlignHorizontal == 1)
            {
                Align((m_ParentTransform.sizeDelta.x - width) * 0.5f);
            }
            else if (_AlignHorizontal == 2)
            {
                Align(m_ParentTransform.sizeDelta.x - width);
            }

            return width;
        }

        private void Align(float pointerStartX)
        {
            for (int i = 0; i < _Transforms.Count; i++)
            {
                var item = _Transforms[i];

                if (!item.gameObject.activeSelf)
                    continue;

                float determ = item.sizeDelta.x * 0.5f;

                if (_MarginFormat)
                    determ += m_MarginTransform[item]._Left;

                float startY = 0;

                if (_AlignVertical == 0)
                {
                    startY = -item.sizeDelta.y * 0.5f;
                }
                else if (_AlignVertical == 1)
                {
                    startY = -m_ParentTransform.sizeDelta.y * 0.5f;
                }
                else if (_AlignVertical == 2)
                {
                    // The item's bottom side touches the parent's bottom edge.
                    startY = -(m_ParentTransform.sizeDelta.y - item.sizeDelta.y * 0.5f);
                }

                item.anchoredPosition = new Vector3(pointerStartX + determ, startY, item.localPosition.z);

                // The pointer advances by width, margins and spacing, matching the sum in
                // GetWidth.
                pointerStartX += item.sizeDelta.x;

                if (_MarginFormat)
                    pointerStartX += m_MarginTransform[item]._Left + m_MarginTransform[item]._Right;

                pointerStartX += _Space;
            }
        }

        private float GetWidth()
        {
            float width = 0f;
            int activeCount = 0;

            for (int i = 0; i < _Transforms.Count; i++)
            {
                var item = _Transforms[i];

                if (!item.gameObject.activeSelf)
                    continue;

                if (_MarginFormat)
                    width += m_MarginTransform[item]._Left + m_MarginTransform[item]._Right;

                width += item.sizeDelta.x;
                activeCount++;
            }

            // Spacing is counted only between active items.
            if (activeCount > 1)
                width += _Space * (activeCount - 1);

            return width;
        }
    }
}
