/*
 * Serializable interstitial entry holding an ad unit ID. The first LoadAd creates an
 * InterstitialAd and subscribes five private handlers that forward each event to the matching
 * public delegate and log it. When a load completes, the loaded handler shows the ad at once, so a
 * load alone leads to display. ShowAd covers the case where the ad is already loaded.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace NSGoogleAds
{
    [System.Serializable]
    public class Interstitial : IAds
    {
        [SerializeField]
        private string interstitialID;

        private InterstitialAd interstitialAd;

        /// <summary>
        /// Empty defaults let the handlers invoke these without null checks.
        /// </summary>
        public DelegateOnAdEvent DltOnAdLoaded = delegate { };
        public DelegateOnAdEvent DltOnAdFailedToLoad = delegate { };
        public DelegateOnAdEvent DltOnAdClosed = delegate { };
        public DelegateOnAdEvent DltOnAdLeavingApplication = delegate { };
        public DelegateOnAdEvent DltOnAdOpening = delegate { };
        public void InitAd()
        {
            // Creating the ad once per entry keeps each handler subscribed only once across
            // repeated loads.
            if (this.interstitialAd == null)
            {
                this.interstitialAd = new InterstitialAd(this.interstitialID);
                this.interstitialAd.OnAdLoaded += this.OnAdLoaded;
                this.interstitialAd.OnAdFailedToLoad += this.OnAdFailedToLoad;
                this.interstitialAd.OnAdClosed += this.OnAdClosed;
                this.interstitialAd.OnAdLeavingApplication += this.OnAdLeavingApplication;
                this.interstitialAd.OnAdOpening += this.OnAdOpening;
            }
        }

        public void LoadAd()
        {
            InitAd();
            AdRequest tmpRequest = new AdRequest.Builder().Build();
            this.interstitialAd.LoadAd(tmpRequest);

        }

        public void ShowAd()
        {
            // Showing before the load finishes only logs an error, and nothing retries.
            if (this.interstitialAd.IsLoaded())
            {
                this.interstitialAd.Show();
            }
            else
            {
                Debug.LogError("Interstitial banner not loaded");
            }
        }

        private void OnAdLoaded(object argObjectSender, System.EventArgs argEventArgs)
        {
            DltOnAdLoaded(argObjectSender, argEventArgs);
            // Runs after the caller's loaded delegate, so that delegate sees the ad before it is
            // shown.
            this.interstitialAd.Show();
            Debug.Log("OnAdLoaded");
        }
        private void OnAdFailedToLoad(object argObjectSender, System.EventArgs argEventArgs)
        {
            DltOnAdFailedToLoad(argObjectSender, argEventArgs);
            Debug.Log("OnAdFailedToLoad");
        }
        private void OnAdClosed(object argObjectSender, System.EventArgs argEventArgs)
        {
            DltOnAdClosed(argObjectSender, argEventArgs);
            Debug.Log("OnAdClosed");
        }
        private void OnAdLeavingApplication(object argObjectSender, System.EventArgs argEventArgs)
        {
            DltOnAdLeavingApplication(argObjectSender, argEventArgs);
            Debug.Log("OnAdLeavingApplication");
        }
        private void OnAdOpening(object argObjectSender, System.EventArgs argEventArgs)
        {
            DltOnAdOpening(argObjectSender, argEventArgs);
            Debug.Log("OnAdOpening");
        }

    }
}
