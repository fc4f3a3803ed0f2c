// Plain stand-in for the Google Mobile Ads plug-in for Unity (GoogleMobileAds.Api): not the ad service.
// No network and no real ads: a load succeeds at once, and a shown ad is one line on standard output.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(), MediumRectangle = new AdSize(), IABBanner = new AdSize(), Leaderboard = new AdSize(), SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class Reward : EventArgs { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    /// <summary>What the three kinds of ad share: the events, the loaded flag and the line a shown ad prints.</summary>
    public abstract class AdStandIn
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected string adUnitId;
        bool loaded;

        public bool IsLoaded() => loaded;

        protected void Load(string argAdUnitId)
        {
            adUnitId = argAdUnitId;
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        protected void Show(string argKind, Action argWhileOpen = null)
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("ads: " + argKind + " " + adUnitId + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            argWhileOpen?.Invoke();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : AdStandIn
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        /// <summary>A loaded banner shows itself.</summary>
        public void LoadAd(AdRequest request)
        {
            Load(adUnitId);
            Console.WriteLine("ads: banner " + adUnitId + " shown");
        }
    }

    public class InterstitialAd : AdStandIn
    {
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => Load(adUnitId);
        public void Show() => Show("interstitial");
    }

    public class RewardBasedVideoAd : AdStandIn
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted, OnAdCompleted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);

        public void Show() => Show("rewarded video", () =>
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdCompleted?.Invoke(this, EventArgs.Empty);
        });
    }
}
