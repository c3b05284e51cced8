// Stand-in for UnityEngine.UI's ScrollRect/Scrollbar (Unity is not available here): content reference and scroll value; no dragging.
// Serialized names accepted: ScrollRect m_Content; Scrollbar m_Value, m_Interactable.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform m_Content;

        public RectTransform content { get => m_Content; set => m_Content = value; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Scrollbar : Selectable
    {
        [SerializeField] private float m_Value;

        public float value { get => m_Value; set => m_Value = Math.Clamp(value, 0f, 1f); }
    }
}
