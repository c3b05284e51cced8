namespace Assets.Main.src.app.screens
{
    /// <summary>
    /// What ScreenHolder calls on the root of every screen and popup prefab.
    /// </summary>
    public interface IScreenView
    {
        void Init(params object[] initParams);
        void FadeIn();
        void FadeOut();
        void RenderBackground(bool normal = false);
        void TextMeshProAndroidFix();
        bool CanClose();
        void NavigationBackClicked();
    }
}
