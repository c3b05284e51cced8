// Stand-in for the Facebook SDK for Unity (Facebook.Unity; the SDK is not available here): initialises at once; a login gives a local test user and token kept in the data folder.
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }

        bool Cancelled { get; }

        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    internal class LoginResult : ILoginResult
    {
        public string Error { get; set; }

        public bool Cancelled { get; set; }

        public string RawResult { get; set; }
    }

    public class AccessToken
    {
        internal AccessToken(string tokenString)
        {
            TokenString = tokenString;
        }

        public static AccessToken CurrentAccessToken
        {
            get { return FB.CurrentToken(); }
        }

        public string TokenString { get; private set; }
    }

    // The test user (id and token) is made once per data folder and kept in "facebook.json" in Engine.DataPath
    // with the logged-in flag, so a later start is still logged in and a new login is the same user.
    public sealed class FB
    {
        private class SavedState
        {
            public string UserId;
            public string TokenString;
            public bool LoggedIn;
        }

        private static SavedState s_state;
        private static string s_loadedFile;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return State().LoggedIn; }
        }

        /// <summary>
        /// onHideUnity is ignored here. Logging in and out also work in this stub without Init,
        /// unlike the SDK, which throws until FB.Init has been called.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
            // Only writes to the Unity console, while the SDK logs an app-activation event to
            // Facebook.
            Debug.Log("FB.ActivateApp");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            LogIn(permissions, callback);
        }

        public static void LogOut()
        {
            SavedState state = State();
            state.LoggedIn = false;
            Save(state);
        }

        internal static AccessToken CurrentToken()
        {
            SavedState state = State();
            return state.LoggedIn ? new AccessToken(state.TokenString) : null;
        }

        /// <summary>
        /// No dialog is shown and the permissions are not checked, only echoed back in
        /// granted_permissions. Every login succeeds with Error null and Cancelled false, where the
        /// SDK's login can be cancelled or fail.
        /// </summary>
        private static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            SavedState state = State();
            if (state.UserId == null)
            {
                state.UserId = "1000" + RandomNumberGenerator.GetInt32(100000000, 1000000000).ToString() + RandomNumberGenerator.GetInt32(100, 1000).ToString();
                state.TokenString = NewToken();
            }
            state.LoggedIn = true;
            Save(state);
            if (callback != null)
            {
                callback(new LoginResult
                {
                    RawResult = JsonConvert.SerializeObject(new Dictionary<string, object>
                    {
                        { "user_id", state.UserId },
                        { "access_token", state.TokenString },
                        { "granted_permissions", string.Join(",", permissions) },
                        { "callback_id", "1" }
                    })
                });
            }
        }

        private static string NewToken()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            StringBuilder token = new StringBuilder("EAA");
            for (int i = 0; i < 180; i++)
            {
                token.Append(chars[RandomNumberGenerator.GetInt32(chars.Length)]);
            }
            return token.ToString();
        }

        // Reads the saved state once per data folder.
        private static SavedState State()
        {
            string file = FilePath();
            if (file != s_loadedFile)
            {
                s_loadedFile = file;
                s_state = File.Exists(file) ? JsonConvert.DeserializeObject<SavedState>(File.ReadAllText(file)) : null;
                if (s_state == null)
                {
                    s_state = new SavedState();
                }
            }
            return s_state;
        }

        private static void Save(SavedState state)
        {
            string file = FilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonConvert.SerializeObject(state));
        }

        private static string FilePath()
        {
            return Path.Combine(Engine.DataPath, "facebook.json");
        }
    }
}
