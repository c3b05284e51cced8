// Stand-in for UnityEngine.UI's Text (Unity is not available here): holds its string; nothing is drawn.
// Serialized names accepted: m_Text, and Graphic's m_Color, m_Material, m_RaycastTarget.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = string.Empty;

        public virtual string text { get => m_Text; set => m_Text = value; }
    }
}
