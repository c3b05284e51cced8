/*
 * An empty ScreenView subclass that adds no behaviour of its own.
 */
namespace Assets.Main.src.app.loadGame
{
    using Assets.Main.src.app.screens;

    public class LoadGameLoading : ScreenView {

    }
}
