using UnityEngine;

namespace Assets.Main.src.app
{
    /// <summary>
    /// Build settings: the app's version number and the server config bundled with the build.
    /// </summary>
    public static class SettingsConstats
    {
        public const int APP_VERSION = 1;

        /// <summary>
        /// The bundled server config (Resources/DefaultServerConfig). ServerModel starts from it and
        /// FirebaseScript gives it to remote config as the default "server_config".
        /// </summary>
        public static TextAsset DEFAULT_SERVER_CONFIG
        {
            get { return Resources.Load<TextAsset>("DefaultServerConfig"); }
        }
    }
}
