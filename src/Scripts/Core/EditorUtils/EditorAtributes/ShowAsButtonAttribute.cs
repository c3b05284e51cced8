using System;

namespace Assets.Scripts.Core.EditorUtils.EditorAtributes
{
    /// <summary>
    /// Shows the method as a button in the inspector of an IInspectable component: Label is the
    /// text beside it, Name the caption (the method name when empty).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ShowAsButtonAttribute : Attribute
    {
        public string Label { get; private set; }
        public string Name { get; private set; }

        public ShowAsButtonAttribute(string label = "", string name = "")
        {
            Label = label;
            Name = name;
        }
    }
}
