// Stand-in for UnityEngine.UI's InputField (Unity is not available here): its text and end-of-edit event (the host types into it).
// Serialized names accepted: m_Text, m_Interactable, m_OnEndEdit (created empty).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();

        public string text { get => m_Text; set => m_Text = value ?? string.Empty; }
        public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
    }
}
