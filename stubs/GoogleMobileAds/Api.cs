// Stand-in for Google Mobile Ads, a plain one: there is no ad network here, so an interstitial
// is loaded, and OnAdLoaded raised, one second of game time after LoadAd; Show prints that the
// ad with that unit id is shown, raises OnAdOpening, then OnAdClosed as the player closes it.
using System;
using Stubs;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) =>
            Engine.After(1f, () => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); });

        public bool IsLoaded() => loaded;

        // Each ad is shown once.
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("Interstitial ad " + adUnitId + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace GoogleMobileAds.Api.Mediation
{
    public abstract class MediationExtras { }
}
