/*
 * Serializable cross-promo app entry with no constructor. Every field takes its default except
 * _AllowedCountries, which starts as an empty list rather than null.
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.src.app.model
{
    [Serializable]
    public class CrossPromoAppVO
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
