/*
 * Obsolete serializable cross-promo entry kept as the element type of GameStateVO.CrossPromoItems.
 * Its fields match CrossPromoAppVO, and _AllowedCountries starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.src.app.model
{
    [Serializable]
    [Obsolete("CrossPromoItemVO NEPOUZIVAT!! sluzi iba na prechod zo starej verzie 3.9 a mladsej")]
    public class CrossPromoItemVO
    {
        public string _PackageName;
        public string _UrlCustomLink;
        public int _Impressions;
        public int _LastServerReward;
        public string _LastServerPictureURL;        

        public bool _IsRewarded;
        public bool _InstallAccepted;

        public int _Priority;
        public List<string> _AllowedCountries = new List<string>();
    }
}
