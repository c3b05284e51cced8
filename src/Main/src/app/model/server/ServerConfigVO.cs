/*
 * Defines the shape of the server configuration (version, required app version, ad settings, ad
 * unit lists and cross-promotion items) and ServerModel, which holds the active config.
 * ServerModel.InitConfig always starts from the bundled default JSON and replaces it with the
 * given JSON only when that parses and its Version is at least the default's. UpdateConfig does
 * the same and then dispatches SignalServerConfigChanged. FirebaseScript feeds it the remote
 * config value.
 */
using Assets.Main.src.app.components;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;
using Newtonsoft.Json;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Main.src.app.model.server
{
    [Serializable]
    public class ServerConfingVO
    {
        public int Version;
        public int AppVersionRequired;
              

        public ServerAdsConfigVO ServerAdsConfig;        
        public List<AdSettingVO> AdsInterstitial = new List<AdSettingVO>();
        public List<AdSettingVO> AdsRewarded = new List<AdSettingVO>();

        //Cross
        public bool CrossPromoEnabled = false;
        public List<ServerCrossPromoItemVO> CrossPromoItems = new List<ServerCrossPromoItemVO>();
        public int CrossPromoMinSessionsAfterReward = 10;//pocet sessions kedy sa po reward nezobrazuje cross promo

        public string ToJsonString()
        {
            // Serializes with Unity's JsonUtility, while InitConfig parses with Json.NET.
            return JsonUtility.ToJson(this);
        }      
    }

    [Serializable]
    public class ServerAdsConfigVO
    {
        public float BannerDelayFromStart = 0f;

        public int InterestialPlayerLevelEnabled = 10;
        public int InterestialDelay = 90;
        public int InterestialExitGame = 40;
        public int InterestialBackButton = 50;
        public int BannerSessionEnabled = 1;
    }

    [Serializable]
    public class AdSettingVO
    {
        public string Id;
        public int Impresions = 2;
        public int ImpresionsFailed = 3;
    }

    [Serializable]
    public class ServerCrossPromoItemVO
    {
        public string PackageName = string.Empty;
        public string UrlPicture = string.Empty;
        public string UrlCustomLink = string.Empty;
        public int Reward = 0;
        public int Priority = 0;
        public int StartFromSession = 0;//od ktorej session sa bude zobrazivat
        public int MaxImpressions = 0;
        public List<string> AllowedCountries = new List<string>();
    }

    public class ServerModel : MonoBehaviour, IInspectable
    {
        /// <summary>
        /// Assigned in Awake, so callers such as FirebaseScript need this object to have woken
        /// before they use Instance.
        /// </summary>
        public static ServerModel Instance;

        public ServerConfingVO CurrentServerConfig;

        public Signal SignalServerConfigChanged = new Signal();
        
        void Awake()
        {
            Instance = this;            
        }
               
        public void InitConfig(string jsonString)
        {
            // Reset on every call, so each call ends with either the default or a remote config of
            // equal or higher version, never with a config left from an earlier call. For example,
            // with a default Version of 3, loaded JSON with Version 2 keeps the default and
            // Version 3 replaces it.
            CurrentServerConfig = JsonConvert.DeserializeObject<ServerConfingVO>(SettingsConstats.DEFAULT_SERVER_CONFIG.text);

            if (!string.IsNullOrEmpty(jsonString))
            {
                try
                {
                    ServerConfingVO loadedConfig = JsonConvert.DeserializeObject<ServerConfingVO>(jsonString);
                    if (loadedConfig.Version >= this.CurrentServerConfig.Version)
                    {
                        this.CurrentServerConfig = loadedConfig;
                    }
                }
                catch (Exception ex)
                {
                    // Any parse error, or JSON that deserializes to null, ends up here and leaves
                    // the default in place.
                    AnalyticsWrapper.TrackException(ex.ToString());

                }
            }
        }

        public void UpdateConfig(string jsonString)
        {
            InitConfig(jsonString);

            // Listeners are signalled even when the new JSON was rejected and the default kept.
            SignalServerConfigChanged.Dispatch();
        }

        [ShowAsButton("Generate Json")]
        private void GenerateConfigJson()
        {
            Debug.Log(CurrentServerConfig.ToJsonString());
        }
    }
}
