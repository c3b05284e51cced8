// Stand-in for Firebase Auth (Firebase SDK is not available here): local anonymous and Facebook sign-in, the signed-in user kept in the data folder.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;

namespace Firebase.Auth
{
    public sealed class FirebaseUser
    {
        internal FirebaseUser(string userId, bool isAnonymous)
        {
            UserId = userId;
            IsAnonymous = isAnonymous;
        }

        public string UserId { get; private set; }

        public bool IsAnonymous { get; private set; }
    }

    public class Credential
    {
        internal Credential(string provider, string token)
        {
            Provider = provider;
            Token = token;
        }

        internal string Provider { get; private set; }

        internal string Token { get; private set; }
    }

    public static class FacebookAuthProvider
    {
        public static Credential GetCredential(string accessToken)
        {
            return new Credential("facebook.com", accessToken);
        }
    }

    // One FirebaseUser object per signed-in user: it stays the same object until a different user signs in
    // or the user signs out. The signed-in user is kept in "firebase_auth.json" in Engine.DataPath, so a later
    // start is still signed in as that user.
    public sealed class FirebaseAuth
    {
        private class SavedUser
        {
            public string UserId;
            public bool IsAnonymous;
        }

        private FirebaseUser m_currentUser;
        private string m_loadedFile;

        public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();

        public event EventHandler StateChanged;

        public event EventHandler IdTokenChanged;

        public FirebaseUser CurrentUser
        {
            get
            {
                Load();
                return m_currentUser;
            }
        }

        // As Firebase does, an anonymous user already signed in is returned again; otherwise a new anonymous
        // user with a new id signs in.
        public Task<FirebaseUser> SignInAnonymouslyAsync()
        {
            Load();
            if (m_currentUser == null || !m_currentUser.IsAnonymous)
            {
                SetUser(new FirebaseUser(NewUserId(), true));
            }
            return Task.FromResult(m_currentUser);
        }

        // The Facebook credential's token maps to one Firebase user id, so the same Facebook user always gets
        // the same Firebase user.
        public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential)
        {
            Load();
            string userId = UserIdFromToken(credential.Provider, credential.Token);
            if (m_currentUser == null || m_currentUser.UserId != userId)
            {
                SetUser(new FirebaseUser(userId, false));
            }
            return Task.FromResult(m_currentUser);
        }

        public void SignOut()
        {
            Load();
            if (m_currentUser != null)
            {
                SetUser(null);
            }
        }

        private void SetUser(FirebaseUser user)
        {
            m_currentUser = user;
            string file = FilePath();
            if (user == null)
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, JsonConvert.SerializeObject(new SavedUser { UserId = user.UserId, IsAnonymous = user.IsAnonymous }));
            }
            if (StateChanged != null) StateChanged(this, EventArgs.Empty);
            if (IdTokenChanged != null) IdTokenChanged(this, EventArgs.Empty);
        }

        // Reads the saved user once per data folder.
        private void Load()
        {
            string file = FilePath();
            if (file == m_loadedFile)
            {
                return;
            }
            m_loadedFile = file;
            m_currentUser = null;
            if (File.Exists(file))
            {
                SavedUser saved = JsonConvert.DeserializeObject<SavedUser>(File.ReadAllText(file));
                if (saved != null && !string.IsNullOrEmpty(saved.UserId))
                {
                    m_currentUser = new FirebaseUser(saved.UserId, saved.IsAnonymous);
                }
            }
        }

        private static string FilePath()
        {
            return Path.Combine(Engine.DataPath, "firebase_auth.json");
        }

        // Firebase user ids are 28 letters and digits.
        private static string NewUserId()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            StringBuilder id = new StringBuilder(28);
            for (int i = 0; i < 28; i++)
            {
                id.Append(chars[RandomNumberGenerator.GetInt32(chars.Length)]);
            }
            return id.ToString();
        }

        private static string UserIdFromToken(string provider, string token)
        {
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(provider + ":" + token));
            return Convert.ToHexString(hash).Substring(0, 28);
        }
    }
}
