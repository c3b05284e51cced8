namespace Assets.Main.src.app.screens.paytablePopup
{
    /// <summary>
    /// A slot's pay table prefab root; PayTablePopupView calls Init to fill in the amounts.
    /// </summary>
    public interface IPayTable
    {
        void Init();
    }
}
