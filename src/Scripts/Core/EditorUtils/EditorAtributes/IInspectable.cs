namespace Assets.Scripts.Core.EditorUtils.EditorAtributes
{
    /// <summary>
    /// Marks a component whose inspector shows its [ShowAsButton] methods as buttons.
    /// </summary>
    public interface IInspectable
    {
    }
}
