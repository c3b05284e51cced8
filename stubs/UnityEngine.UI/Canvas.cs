// Stand-in for UnityEngine's Canvas (Unity is not available here): holds its sorting settings; nothing is drawn.
// Serialized names accepted: m_SortingOrder, m_OverrideSorting.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        [SerializeField] private int m_SortingOrder;
        [SerializeField] private bool m_OverrideSorting;

        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
        public bool overrideSorting { get => m_OverrideSorting; set => m_OverrideSorting = value; }
    }
}
