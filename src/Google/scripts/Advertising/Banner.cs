/*
 * Serializable banner entry set in the Inspector with an ad unit ID, size and screen position. The
 * first LoadAd builds a BannerView and subscribes private handlers, and each handler forwards one
 * of five ad events to the matching public delegate and logs it. Later loads reuse that view.
 * ShowAd has no body.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace NSGoogleAds
{
    [System.Serializable]
    public class Banner : IAds
    {
        [SerializeField]
        private string bannerID;

        private BannerView bannerView;

        [SerializeField]
        private AdSizeEnum adSizeEnum;

        [SerializeField]
        private AdPosition adPosition;

        /// <summary>
        /// These start as empty delegates so the handlers can call them without a null check.
        /// Assigning null to one makes its handler throw when that event fires.
        /// </summary>
        public DelegateOnAdEvent DltOnAdLoaded = delegate { };
        public DelegateOnAdEvent DltOnAdFailedToLoad = delegate { };
        public DelegateOnAdEvent DltOnAdClosed = delegate { };
        public DelegateOnAdEvent DltOnAdLeavingApplication = delegate { };
        public DelegateOnAdEvent DltOnAdOpening = delegate { };
        public void InitAd()
        {
            // The view and its subscriptions are created once per entry, so repeated loads do not
            // stack duplicate handlers.
            if (this.bannerView == null)
            {
                // Banner is the fallback for any enum value the switch does not list.
                AdSize tmpAdSize = AdSize.Banner;
                switch (adSizeEnum)
                {
                    case AdSizeEnum.Banner:
                        tmpAdSize = AdSize.Banner;
                        break;

                    case AdSizeEnum.MediumRectangle:
                        tmpAdSize = AdSize.MediumRectangle;
                        break;

                    case AdSizeEnum.IABBanner:
                        tmpAdSize = AdSize.IABBanner;
                        break;

                    case AdSizeEnum.Leaderboard:
                        tmpAdSize = AdSize.Leaderboard;
                        break;

                    case AdSizeEnum.SmartBanner:
                        tmpAdSize = AdSize.SmartBanner;
                        break;
                }
                this.bannerView = new BannerView(this.bannerID, tmpAdSize, adPosition);
                this.bannerView.OnAdLoaded += this.OnAdLoaded;
                this.bannerView.OnAdFailedToLoad += this.OnAdFailedToLoad;
                this.bannerView.OnAdClosed += this.OnAdClosed;
                this.bannerView.OnAdLeavingApplication += this.OnAdLeavingApplication;
                this.bannerView.OnAdOpening += this.OnAdOpening;
            }
        }

        public void LoadAd()
        {
            InitAd();
            // A default request from the builder, with no options set.
            AdRequest tmpRequest = new AdRequest.Builder().Build();
            this.bannerView.LoadAd(tmpRequest);
        }

        public void ShowAd()
        {
        }

        /// <summary>
        /// Each handler calls the caller's delegate before logging, so an exception thrown there
        /// skips the log.
        /// </summary>
        private void OnAdLoaded(object argObjectSender, System.EventArgs argEventArgs)
        {
            DltOnAdLoaded(argObjectSender, argEventArgs);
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
