// Stand-in for UnityEngine.UI's CanvasScaler and RectMask2D (Unity is not available here): present as components only; nothing is scaled or clipped.
// Serialized names accepted: none.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
    }

    [RequireComponent(typeof(RectTransform))]
    public class RectMask2D : UIBehaviour
    {
    }
}
