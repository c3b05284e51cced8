/*
 * Stacks the RectTransforms in _Transforms from top to bottom inside this RectTransform, aligning
 * each item horizontally and the whole stack vertically. GetHeight adds up the heights of the
 * active items, their MarginVertical top and bottom when _MarginFormat is on, and _Space between
 * them. RefreshPosition turns that height into a starting Y, and Align walks the list moving a
 * pointer down past each item. Init fills the margin lookup, so it must run after _Transforms or
 * _MarginFormat change. Layout refreshes in Awake, optionally in OnEnable, and on a timer while
 * _AutoRefresh is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;

namespace Assets.Main.src.app.utils
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(RectTransform))]
    public class AlignFormaterVertical : UpdateInEditor, IInspectable
    {
        public List<RectTransform> _Transforms;
        [Header("0 - left ,1 - center,  2 - right)")]
        [Range(0, 2)]
        public int _AlignHorizontal = 1;

        [Header("0 - top ,1 - center,  2 - bottom)")]
        [Range(0, 2)]
        public int _AlignVertical = 1;

        public bool _MarginFormat;
        public float _ShiftX;
        public float _ShiftY;
        public float _Space;

        public bool _AutoRefresh;
        [ConditionalHide("_AutoRefresh",true)]
        public float _RefreshTime = 1f;

        public bool _RefreshOnEnable;

        /// <summary>
        /// Maps each listed transform to its MarginVertical. It is filled only when _MarginFormat
        /// is on, and Align and GetHeight index it for every active item, so a missing key throws.
        /// </summary>
        public Dictionary<RectTransform, MarginVertical> m_MarginTransform = new Dictionary<RectTransform, MarginVertical>();
        private float m_LastTime;
        private RectTransform m_ParentTransform;

        private void Awake()
        {
            // The parent must be cached before RefreshPosition, which returns 0 without it.
            if (m_ParentTransform == null)
                m_ParentTransform = GetComponent<RectTransform>();

            Init();
            RefreshPosition();
        }

        protected override void Update2()
        {
            // m_LastTime starts at 0, so the first call refreshes; after that it refreshes once
            // every _RefreshTime units of GetTime.
            if (_AutoRefresh)
                if (m_LastTime <= GetTime())
                {
                    m_LastTime = GetTime() + _RefreshTime;
                    RefreshPosition();
                }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            
            if (_RefreshOnEnable)
                RefreshPosition();
        }

        [ShowAsButton("Vyhlada vsetky RecTransformy ... viac v doc", "Run")]
        public void AutoSelect()
        {
            // Takes inactive children too, then keeps only direct children of the parent, walking
            // backwards so removals do not shift entries not yet visited.
            _Transforms = GetComponentsInChildren<RectTransform>(true).ToList();

            for (int i = _Transforms.Count - 1; i >= 0; i--)
            {
                var item = _Transforms[i];
                if (item.parent != m_ParentTransform)
                {
                    _Transforms.Remove(item);
                }
            }

            // Highest anchoredPosition.y comes first, so the current top-to-bottom order on screen
            // becomes the stack order.
            _Transforms = _Transforms.OrderByDescending(x => x.anchoredPosition.y).ToList();

            _Transforms.ForEach(x =>
            {
                // Top-left anchors make anchoredPosition count from the parent's top-left corner,
                // which the positive X and negative Y values in Align rely on.
                x.anchorMin = new Vector2(0f, 1f);
                x.anchorMax = new Vector2(0f, 1f);
            });

            Init();
        }

        private void Init()
        {
            // Rebuilt from scratch, and a MarginVertical is added to any listed transform that
            // lacks one.
            m_MarginTransform = new Dictionary<RectTransform, MarginVertical>();

            if (_Transforms == null) 
                return;

            for (int i = 0; i < _Transforms.Count; i++)
            {
                if (_MarginFormat)
                {
                    var temp = _Transforms[i].GetComponent<MarginVertical>();
                    if (temp == null)
                        temp = _Transforms[i].gameObject.AddComponent<MarginVertical>();

                    m_MarginTransform[_Transforms[i]] = temp;
                }
            }
        }

        public float RefreshPosition()
        {
            // Returns the total stack height, or 0 when there is no parent or list. An
            // _AlignVertical outside 0 to 2 moves nothing but still returns the height.
            if (m_ParentTransform == null || _Transforms == null)
                return 0;

            float height = GetHeight();

            if (_AlignVertical == 0)
            {
                Align(0f);
            }
            else if (_AlignVertical == 1)
            {
                // Centered: a parent 300 high and a stack 200 high give a start Y of -50.
                float determ = (m_ParentTransform.sizeDelta.y - height) * 0.5f;
                Align(-determ);
            }
            else if (_AlignVertical == 2)
            {
                // Bottom: the same numbers give -100, so the stack ends at the parent's bottom
                // edge.
                Align(-(m_ParentTransform.sizeDelta.y - height));
            }

            return height;
        }

        void OnDestroy()
        {
            if (_Transforms == null)
                return;

            for (int i = 0; i < _Transforms.Count; i++)
            {
                var temp = _Transforms[i];
                // Removes DynamicTextFormater and MarginVertical from every listed transform,
                // whether or not Init added them.
                Destroy(temp.gameObject.GetComponent<DynamicTextFormater>());
                Destroy(temp.gameObject.GetComponent<MarginVertical>());
            }
        }

        void Align(float pointerStartY)
        {
            for (int i = 0; i < _Transforms.Count; i++)
            {
                var item = _Transforms[i];

                if (item.gameObject.activeSelf)
                {
                    // Offset from the pointer to the item's center: half its height plus its top
                    // margin.
                    float determ = item.sizeDelta.y * 0.5f;

                    if (_MarginFormat)
                        determ += m_MarginTransform[item]._Top;

                    float startX = 0;

                    // For a parent 400 wide and an item 100 wide, X is 50 for left, 200 for center
                    // and 350 for right, before _ShiftX is added.
                    if (_AlignHorizontal == 0)
                    {
                        startX = item.sizeDelta.x * 0.5f;
                    }
                    else if (_AlignHorizontal == 1)
                    {
                        startX = m_ParentTransform.sizeDelta.x*0.5f;
                    }
                    else if (_AlignHorizontal == 2)
                    {
                        startX = m_ParentTransform.sizeDelta.x - item.sizeDelta.x + item.sizeDelta.x * 0.5f;
                    }

                    item.anchoredPosition = new Vector3(startX+_ShiftX, pointerStartY - determ + _ShiftY, item.localPosition.z);

                    // The pointer moves past the item, its margins and the gap. Items inactive by
                    // activeSelf take no space.
                    pointerStartY -= item.sizeDelta.y;

                    if (_MarginFormat)
                    {
                        pointerStartY -= m_MarginTransform[item]._Top + m_MarginTransform[item]._Bottom;
                    }

                    pointerStartY -= _Space;
                }
            }
        }

        public float GetHeight()
        {
            float minY = 0f;

            for (int i = 0; i < _Transforms.Count; i++)
            {
                var item = _Transforms[i];

                if (item.gameObject.activeSelf)
                {
                    if (_MarginFormat)
                    {
                        float temp = m_MarginTransform[item]._Top + m_MarginTransform[item]._Bottom;
                        minY += temp;
                    }

                    minY += item.sizeDelta.y;
                }
            }

            // There is one gap fewer than there are active items, so heights 50 and 30 with _Space
            // 10 give 90.
            if (_Space != 0)
            {
               return minY + _Space * (_Transforms.Count(x=>x.gameObject.activeSelf) - 1);
            }
            else
                return minY;
        }
    }
}
