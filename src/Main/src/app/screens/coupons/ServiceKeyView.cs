/*
 * A popup lets a user type a code and press Send, and either runs a local cheat or asks a coupon
 * server for rewards. Awake fills a table that maps a cheat name to an action taking one text
 * argument. ActivateCoupon splits the input at spaces: if the first word names a cheat, that
 * action gets the second word; otherwise the whole text goes to the server. A coroutine waits for
 * the reply, which is decrypted, read as JSON into CouponVo and applied as gold, an ad-free
 * product record or a level, after which the popup closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.External_Assets.NotificationsAndroid;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.Main.src.app.components;
using Assets.Main.src.app.components.ads;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.screens.components;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Assets.External_Assets.Utils;

namespace Assets.Main.src.app.screens.coupons {
    public class ServiceKeyView : ScreenView
    {
        public GameObject Panel;

        public Button CloseButton;
        public Button SendButton;
        public InputField Inputfield;
        public Text MessageText;

        public Button _PrefabButton;

        /// <summary>
        /// Cheat name to action. The action receives the second space-separated word of the input,
        /// or an empty string. Names match exactly and are case-sensitive.
        /// </summary>
        private Dictionary<string, Action<string>> m_Cheats = new Dictionary<string, Action<string>>();
        /// <summary>
        /// Set once the "codes" cheat has built its buttons, so later uses of "codes" add no more.
        /// </summary>
        private bool m_inicializedCodes;
        
        protected override void Awake()
        {
            base.Awake();
            CloseButton.onClick.AddListener(OnCloseButtonClick);
            SendButton.onClick.AddListener(OnSendButtonClick);
            // Input "setlevel 10" gives PlayerLevel 10. AddSoftCurrency is called with 0, so it
            // adds no coins.
            m_Cheats["setlevel"] = param1 =>
                                   {
                                       // int.Parse throws FormatException when the argument is
                                       // missing or not a whole number, for example plain
                                       // "setlevel".
                                       int param3 = int.Parse(param1);
                                       UserModel.Instance.UserProfileVo.PlayerLevel = param3;
                                       ProfileHelper.AddSoftCurrency(0);
                                       AnalyticsWrapper.TrackTester();
                                       MessageText.text = string.Format("<color=#FF0000FF> Set Level {0}</color>", param3);
                                   };
            m_Cheats["setcoins"] = param1 =>
                                   {
                                       long param3 = long.Parse(param1);
                                       UserModel.Instance.UserProfileVo.SoftCurrency = param3;
                                       ProfileHelper.AddSoftCurrency(0);
                                       MessageText.text = string.Format("<color=#FF0000FF> Set Coins {0}</color>", param3);
                                       AnalyticsWrapper.TrackTester();
                                   };
            m_Cheats["notifme"] = param1 =>
                                  {
                                      // The id is raised and saved before sending, so each test
                                      // notification gets a new id.
                                      GameModel.Instance._GameStateVo.LastNotificationDailyBonusId++;
                                      GameModel.Instance.Save();
                                      // The last argument is true only when notifications are
                                      // enabled in the game state and the Android SDK level is 16
                                      // or above.
                                      AndroidLocalNotification.SendNotificationBasic(GameModel.Instance._GameStateVo.LastNotificationDailyBonusId, 5, "DEMOSTUDIO Slotsv4", "Test!", GameModel.Instance._GameStateVo.IsNotificationsEnabled && (!(AndroidHelper.GetSdkLevel() < 16)));
                                      MessageText.text = "<color=#FF0000FF> test notification sent</color>";
                                      AnalyticsWrapper.TrackTester();
                                  };
            m_Cheats["clearme"] = param1 =>
                                  {
                                      UserModel.Instance.ClearProfile();
                                      LuckyWheelButtonScript.Instance.CancelNotification();
                                      MessageText.text = "<color=#FF0000FF> Profile cleared!</color>";
                                      ScreenHolder.Instance.CloseAllPopups();
                                      // Hides the parent object of the screen holder, not just the
                                      // popups closed above.
                                      ScreenHolder.Instance.transform.parent.gameObject.SetActive(false);
                                      AnalyticsWrapper.TrackTester();
                                  };
            m_Cheats["settester"] = param1 =>
                                    {
                                        AnalyticsWrapper.TrackTester();
                                        MessageText.text = "<color=#FF0000FF> settester!</color>";
                                    };
            m_Cheats["debugads"] = param1 =>
                                   {
                                       AdsController.Helpers.SwitchDebug();
                                       MessageText.text = "<color=#FF0000FF> DebugAds!</color>";
                                   };
            m_Cheats["adid"] = param1 =>
                               {
                                   AndroidNativeFunctions.ShowToast("AdvertisingId: "+ AndroidNativeFunctions.AndroidAdvertisementId());
                                   MessageText.text = "<color=#FF0000FF>AdvertisingId:</color>" + UserModel.Instance.UserProfileVo.AdvertisingId;
                               };
            m_Cheats["settime"] = param1 =>
                                  {
                                      // The argument is parsed as a long and then widened to
                                      // float. "settime 3600" gives 3600f, and "1.5" throws
                                      // FormatException.
                                      float param3 = long.Parse(param1);
                                      TimeManager.Instance.SetAllRuningToTime(param3);
                                      UserModel.Instance.SaveUserProfile();
                                      MessageText.text = string.Format("<color=#FF0000FF> Set Time {0}</color>", param3);
                                      AnalyticsWrapper.TrackTester();
                                  };
            // Lists every other cheat as a clickable button. Clicking one only copies its name
            // into the input field; Send must still be pressed.
            m_Cheats["codes"] = param1 =>
                                {
                                    if (!m_inicializedCodes)
                                    {
                                        int i = 0;
                                        // Buttons take this enumeration order of the dictionary,
                                        // one row per cheat except "codes".
                                        foreach (var keyValuePair in m_Cheats)
                                        {
                                            if (keyValuePair.Key != "codes")
                                            {
                                                // A copy of the prefab button. It is created without
                                                // a parent and attached to this view below.
                                                Button temp = Instantiate(_PrefabButton);
                                                temp.onClick.AddListener(() =>
                                                                         {
                                                                             Inputfield.text = keyValuePair.Key;
                                                                         });
                                                // Each row sits 30 units below the last, starting at
                                                // y 240. The fourth button (i = 3) lands at y 150.
                                                temp.transform.localPosition = new Vector3(10, i*30*-1 + 240, 0);
                                                temp.gameObject.GetComponentInChildren<Text>().text = keyValuePair.Key;
                                                temp.gameObject.SetActive(true);
                                                // Passing false keeps the local position set above,
                                                // so it becomes relative to this view.
                                                temp.transform.SetParent(transform,false);
                                                i++;
                                            }
                                        }

                                        // Set after the loop, so a second "codes" creates no
                                        // duplicate buttons.
                                        m_inicializedCodes = true;
                                    }
                                };  
        }

        /// <summary>
        /// Plays the click sound, logs the click under "ServiceKeyView/OnSendButtonClick" and
        /// handles the field text as a code.
        /// </summary>
        private void OnSendButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            ActivateCoupon(Inputfield.text);
        }

        private void OnCloseButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            ScreenHolder.Instance.CloseLastPopup();
        }

        /// <summary>
        /// Clears the input and any earlier message each time the popup is initialised.
        /// </summary>
        public override void Init(params object[] initParams)
        {
            base.Init();
            Inputfield.text = string.Empty;
            MessageText.text = string.Empty;
        }

        /// <summary>
        /// Runs a matching cheat and returns, or else sends the full unsplit text to the server.
        /// "setcoins 500" runs the coin cheat with "500", while "ABC123" goes to the server as is.
        /// </summary>
        public void ActivateCoupon(string key)
        {
            // The loop finds the entry whose name equals the first word; at most one can match.
            foreach (KeyValuePair<string, Action<string>> pair in m_Cheats)
            {
                if (pair.Key == GetKey(key))
                {
                    m_Cheats[GetKey(key)].Invoke(GetSecondParameter(key));
                    return;
                }
            }

            // The raw text is put into the query string, including any spaces and extra words.
            WWW www = new WWW("http://coupons.example/coupons/coupons.php?k=" + key);
            StartCoroutine(WaitForRequest(www));
        }

        /// <summary>
        /// Returns the text before the first space, or the whole text if there is none. Empty input
        /// gives an empty string.
        /// </summary>
        private string GetKey(string key)
        {
            string[] split = key.Split(new string[]{" "}, StringSplitOptions.None);
            return split[0];
        }

        /// <summary>
        /// Splits on single spaces, so "setlevel  10" with two spaces gives ["setlevel", "", "10"],
        /// and the argument is an empty string.
        /// </summary>
        private string GetSecondParameter(string key)
        {
            string[] split = key.Split(new string[]{" "}, StringSplitOptions.None);
            if (split.Length > 1)
                return split[1];
            return string.Empty;
        }
        
        /// <summary>
        /// Unity resumes this coroutine once the request has finished.
        /// </summary>
        IEnumerator WaitForRequest(WWW www)
        {
            yield return www;

            // check for errors
            if (www.error == null)
            {
                DecodeResponse(www.text);
            }
            else
            {
                MessageText.text = "<color=#FF0000FF>WWW Error: " + www.error + "</color>  Check your internet connection.";
            }
        }

        /// <summary>
        /// The decrypted reply must be CouponVo JSON. Status "failed" and "success" are handled,
        /// and any other status changes nothing.
        /// </summary>
        private void DecodeResponse(string value)
        {
            string decodedValue = EasyCrypt.Decrypt(value, "");
            CouponVo cvo = JsonConvert.DeserializeObject<CouponVo>(decodedValue);
            if (cvo.status == "failed")
            {
                // Only these five reasons are shown; any other failure reason leaves the message
                // text as it was.
                if(cvo.reason == "DB ERROR" || cvo.reason == "INPUT EMPTY" ||
                   cvo.reason == "KEY INVALID" || cvo.reason == "KEY INACTIVE" || cvo.reason == "KEY EXPIRED")
                    MessageText.text = "<color=#FF0000FF>fail: " + cvo.reason + "</color>";
            }
            if (cvo.status == "success")
            {
                // Results apply in server order. Unknown types are skipped, and an empty list just
                // closes the popup.
                foreach (CouponResultTypeVo res in cvo.result)
                {
                    if (res.type == "addGold")
                    {
                        // The coin animation runs from the origin to the top-bar coin position,
                        // using the value parsed as int.
                        EffectHelper.Instance.AddSoftCurrencyAnimated(int.Parse(res.value), Vector3.zero,
                            ListaTopScript.Instace.GetCoinPosition());
                    }
                    if (res.type == "noAds")
                    {
                        // Ad-free is recorded as an owned product with zero price, stamped with
                        // the current UTC time and the profile's counters.
                        UserModel.Instance.UserProfileVo.ProductsOwnedList.Add(new BoughtGameProductVO("AdsFreeServiceKey", "ServiceKey", "ServiceKeyID", 0d, 0, DateTime.UtcNow, UserModel.Instance.UserProfileVo.SessionCounter, 0, UserModel.Instance.UserProfileVo.ImpressionBuySomethingCounter));
                        ProfileHelper.AddSoftCurrency(0);
                    }
                    if (res.type == "setLevel")
                    {
                        int level = int.Parse(res.value);
                        UserModel.Instance.UserProfileVo.PlayerLevel = level;
                        ProfileHelper.AddSoftCurrency(0);
                    }
                }
                // Closes the popup only on success; a failed reply keeps it open with its message.
                ScreenHolder.Instance.CloseLastPopup();
            }
        }
    }
    /// <summary>
    /// Shape of the decrypted server reply. Field names match the JSON keys.
    /// </summary>
    [System.Serializable]
    public class CouponVo
    {
        public string status;
        public string key;
        public string reason;
        /// <summary>
        /// Starts empty, so the loop over results still works when the JSON has no "result" key.
        /// </summary>
        public List<CouponResultTypeVo> result = new List<CouponResultTypeVo>();
    }
    [System.Serializable]
    public class CouponResultTypeVo
    {
        public string type;
        public string value;
    }
}
