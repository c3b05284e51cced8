/*
 * Wraps the Facebook SDK for start-up, login and logout. Init starts SDK setup once, or only logs
 * an app activation if setup is already done. OnApplicationPause repeats Init on resume unless
 * setup is still running. Both login paths end in AuthCallback, which, like TryAutoLoginOnLoading,
 * hands the current access token string to the Firebase login when logged in and shows the login
 * screen otherwise. HandleResult turns an SDK result into Status and LastResponse text.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Main.src.app.model.user;
using Facebook.Unity;
using Assets.Main.src.app.components;
using System.Reflection;

namespace Assets.Main.src.app.model.facebook
{
    public class FacebookScript : MonoBehaviour
    {
        public static FacebookScript Instance;

        #region public variables
        public string LastResponse;

        public string Status;

        public Texture2D LastResponseTexture;
        #endregion

        #region private variables
        /// <summary>
        /// True from the FB.Init call until InitCallback runs, so a resume during setup does not
        /// start a second Init.
        /// </summary>
        private bool m_isInitializing = false;
        #endregion

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {

        }

        #region API methods
        public void Init()
        {
            if (!FB.IsInitialized)
            {
                m_isInitializing = true;

                FB.Init(InitCallback, OnHideUnity);
            }
            else
            {
                // Signal an app activation App Event
                FB.ActivateApp();
            }
            
        }

        private void InitCallback()
        {
            if (FB.IsInitialized)
            {

                FB.ActivateApp();
                UserModel.Instance.InitComplete("facebook");
            }
            else
            {
                // A failed setup is only reported to analytics; InitComplete is not called.
                AnalyticsWrapper.TrackException(this.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/" + " error: Failed to Initialize the Facebook SDK ");
            }

            // Cleared on success and failure alike, so the next resume can retry Init.
            m_isInitializing = false;
        }

        private void OnHideUnity(bool isGameShown)
        {
        }

        void OnApplicationPause(bool pauseStatus)
        {
            // Acts only when the app resumes; pausing does nothing.
            if (!pauseStatus )
            {
                if (!m_isInitializing)
                {
                    Init();
                }
            }
        }

        public void CallFBLogin()
        {
            // Requests read permissions; publish permissions go through CallFBLoginForPublish with
            // the same callback.
            List<string> readPA = new List<string>() {"public_profile", "email", "user_friends" };
            FB.LogInWithReadPermissions(readPA, AuthCallback);
        }
        public void CallFBLoginForPublish()
        {
            FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, AuthCallback);
        }

        private void AuthCallback(ILoginResult result)
        {
            // Checks FB.IsLoggedIn rather than the result, so a cancelled or failed login falls
            // back to the login screen.
            if (FB.IsLoggedIn)
            {
                AccessToken aToken = AccessToken.CurrentAccessToken;
                UserModel.Instance.FirebaseScript.LoginWithFacebookToken(aToken.TokenString);
            }
            else
            {
                MainContextBootstrap.Instance.ShowLoginScreenOnLoading();
            }
        }

        /// <summary>
        /// Same branching as AuthCallback without showing a login dialog, reusing whatever token
        /// the SDK already holds.
        /// </summary>
        public void TryAutoLoginOnLoading()
        {
            if (FB.IsLoggedIn)
            {
                UserModel.Instance.FirebaseScript.LoginWithFacebookToken(AccessToken.CurrentAccessToken.TokenString);
            }
            else
            {
               MainContextBootstrap.Instance.ShowLoginScreenOnLoading();
            }
        }

        public void CallFBLogout()
        {
            FB.LogOut();
        }
        #endregion

        protected void HandleResult(IResult result)
        {
            // A null result returns early and leaves Status and LastResponseTexture unchanged.
            if (result == null)
            {
                LastResponse = "Null Response\n";
                return;
            }

            LastResponseTexture = null;

            // Some platforms return the empty string instead of null.
            if (!string.IsNullOrEmpty(result.Error))
            {
                Status = "Error - Check log for details";
                LastResponse = "Error Response:\n" + result.Error;
            }
            else if (result.Cancelled)
            {
                Status = "Cancelled - Check log for details";
                LastResponse = "Cancelled Response:\n" + result.RawResult;
            }
            else if (!string.IsNullOrEmpty(result.RawResult))
            {
                Status = "Success - Check log for details";
                LastResponse = "Success Response:\n" + result.RawResult;

            }
            else
            {
                // Status keeps its previous value here; only LastResponse changes.
                LastResponse = "Empty Response\n";
            }
        }
         
        void Update()
        {
        }
    }
}
