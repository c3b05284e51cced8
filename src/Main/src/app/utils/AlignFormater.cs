using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Main.src.app.utils
{
    /// <summary>
    /// Lines the listed children up left to right, centred inside this RectTransform; the
    /// horizontal twin of AlignFormaterVertical. Positions assume each child is anchored at the
    /// parent's top-left corner, which AutoSelect sets, so x runs right from the left edge and y
    /// runs negative downward.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class AlignFormater : MonoBehaviour
    {
        /// <summary>
        /// List order is left-to-right order. Inactive items are skipped and take no space.
        /// </summary>
        public List<RectTransform> _Transforms;

        private RectTransform m_ParentTransform;

        private void Awake()
        {
            m_ParentTransform = GetComponent<RectTransform>();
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
        }

        /// <summary>
        /// Returns the total row width. With a parent width of 100 and content of 60, the row
        /// starts at 20.
        /// </summary>
        public float RefreshPosition()
        {
            if (m_ParentTransform == null || _Transforms == null)
                return 0;

            float width = GetWidth();
            Align((m_ParentTransform.sizeDelta.x - width) * 0.5f);
            return width;
        }

        private void Align(float pointerStartX)
        {
            for (int i = 0; i < _Transforms.Count; i++)
            {
                var item = _Transforms[i];

                if (!item.gameObject.activeSelf)
                    continue;

                // Centred vertically in the parent.
                item.anchoredPosition = new Vector3(pointerStartX + item.sizeDelta.x * 0.5f,
                    -m_ParentTransform.sizeDelta.y * 0.5f, item.localPosition.z);

                pointerStartX += item.sizeDelta.x;
            }
        }

        private float GetWidth()
        {
            float width = 0f;

            for (int i = 0; i < _Transforms.Count; i++)
            {
                if (_Transforms[i].gameObject.activeSelf)
                    width += _Transforms[i].sizeDelta.x;
            }

            return width;
        }
    }
}
