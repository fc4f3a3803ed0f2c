/*
 * Contract for an ad setup: an app id, plus load and show methods for banners, interstitials and
 * rewarded videos. Each method picks an ad by an integer index.
 */
namespace NSGoogleAds
{
    public interface IAdsConfiguration
    {
        string _appID { get; }

        /// <summary>
        /// The five callbacks come in a fixed order: loaded, failed to load, closed, leaving
        /// application, opening.
        /// </summary>
        void LoadBanner(int argIndexBanner, DelegateOnAdEvent argDelegateOnAdLoaded, DelegateOnAdEvent argDltOnAdFailedToLoad, DelegateOnAdEvent argDltOnAdClosed, DelegateOnAdEvent argDltOnAdLeavingApplication, DelegateOnAdEvent argDltOnAdOpening);

        void LoadInterstitial(int argIndexInterstitial, DelegateOnAdEvent argDelegateOnAdLoaded, DelegateOnAdEvent argDltOnAdFailedToLoad, DelegateOnAdEvent argDltOnAdClosed, DelegateOnAdEvent argDltOnAdLeavingApplication, DelegateOnAdEvent argDltOnAdOpening);

        void LoadRewardedVideo(int argIndexRewardedVideo);

        void ShowBanner(int argIndexBanner);

        void ShowInterstitial(int argIndexInterstitial);

        void ShowRewardedVideo(int argIndexRewardedVideo);
    }
}
