using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Loads an interstitial ad at start; after a game over it is shown if it has loaded, and the next
/// one is loaded.
/// </summary>
public class Admob : MonoBehaviour {

    // The ad unit Google publishes for testing interstitials on Android.
    const string INTERSTITIAL_ID = "ca-app-pub-3940256099942544/1033173712";

    InterstitialAd interstitial;

    void Start () {
        RequestInterstitial();
    }

    void RequestInterstitial () {
        interstitial = new InterstitialAd(INTERSTITIAL_ID);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial () {
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        }
        RequestInterstitial();
    }
}
