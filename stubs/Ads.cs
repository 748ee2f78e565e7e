// Stand-in for the Google Mobile Ads SDK: there is no ad service here. An ad loads when asked,
// and showing it writes one line to the output.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = request != null;

        public bool IsLoaded() => loaded;

        /// <summary>An interstitial is shown once; the next one needs a new load.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Output("ad: interstitial " + adUnitId + " shown");
        }
    }
}
