using System;

namespace Assets.Scripts.Core.EditorUtils.EditorAtributes
{
    /// <summary>
    /// In the inspector, shows the field only while the bool field ConditionalSourceField is true;
    /// with HideInInspector it is hidden then, otherwise only greyed out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ConditionalHideAttribute : Attribute
    {
        public string ConditionalSourceField { get; private set; }
        public bool HideInInspector { get; private set; }

        public ConditionalHideAttribute(string conditionalSourceField, bool hideInInspector)
        {
            ConditionalSourceField = conditionalSourceField;
            HideInInspector = hideInInspector;
        }
    }
}
