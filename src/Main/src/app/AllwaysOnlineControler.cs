using Assets.External_Assets.Utils;

namespace Assets.Main.src.app
{
    /// <summary>
    /// Keeps the running game online-only: once the profile is set up, losing the connection opens
    /// the blocking AllwaysOnlinePopup and getting it back closes the popup; its retry button comes
    /// here and leaves it open while still offline. Before that, being offline is handled by
    /// MainContextBootstrap, which shows the login screen.
    /// </summary>
    public class AllwaysOnlineControler
    {
        private const string POPUP_ID = "AllwaysOnlinePopup";

        private static AllwaysOnlineControler m_Instance;

        public static AllwaysOnlineControler Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new AllwaysOnlineControler();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Needs InternetChecker.Instance, so it runs after the checker is added.
        /// </summary>
        public void Init()
        {
            InternetChecker.Instance.SignalStatusChanged.AddListener(this.HandlerSignalStatusChanged);
        }

        /// <summary>
        /// The popup's retry button: checks the connection again and closes the popup when it is
        /// back.
        /// </summary>
        public void TryAgain()
        {
            this.HandlerSignalStatusChanged(InternetChecker.Instance.IsInternetAvailable);
        }

        private void HandlerSignalStatusChanged(bool isInternetAvailable)
        {
            if (MainContextBootstrap.Instance._isProfileInitialized == false)
            {
                return;
            }

            if (isInternetAvailable)
            {
                ScreenHolder.Instance.ClosePopup(POPUP_ID);
            }
            else
            {
                ScreenHolder.Instance.ShowScreen(POPUP_ID);
            }
        }
    }
}
