/*
 * Asset holding the app ID and indexed lists of banner, interstitial and rewarded video entries
 * set in the Inspector. Callers pick an entry by index. Banner and interstitial loads also install
 * five event callbacks on the entry, while rewarded video and show calls only act on it. An index
 * out of range is logged and never thrown to the caller. The load calls rely on catching the
 * exception, while the show and rewarded calls first compare against the array length, so a
 * too-large index there does nothing silently.
 */
using UnityEngine;

namespace NSGoogleAds
{
    public abstract class AbstractSOAdsConfiguration : ScriptableObject, IAdsConfiguration
    {

        [SerializeField]
        private string appID;

        [SerializeField]
        private Banner[] bannerList;

        [SerializeField]
        private Interstitial[] interstitialList;

        [SerializeField]
        private RewardedVideo[] rewardedVideoList;
        public string _appID { get => appID; }

        public void LoadBanner(int argIndexBanner, DelegateOnAdEvent argDelegateOnAdLoaded, DelegateOnAdEvent argDltOnAdFailedToLoad, DelegateOnAdEvent argDltOnAdClosed, DelegateOnAdEvent argDltOnAdLeavingApplication, DelegateOnAdEvent argDltOnAdOpening)
        {
            try
            {
                // The load is requested before the callbacks are replaced, so an event raised
                // before the assignments goes to the entry's previous delegates. A bad index
                // throws here, leaving every delegate unchanged.
                bannerList[argIndexBanner].LoadAd();

                bannerList[argIndexBanner].DltOnAdLoaded = argDelegateOnAdLoaded;
                bannerList[argIndexBanner].DltOnAdFailedToLoad = argDltOnAdFailedToLoad;
                bannerList[argIndexBanner].DltOnAdClosed = argDltOnAdClosed;
                bannerList[argIndexBanner].DltOnAdLeavingApplication = argDltOnAdLeavingApplication;
                bannerList[argIndexBanner].DltOnAdOpening = argDltOnAdOpening;
            }
            catch (System.IndexOutOfRangeException e)
            {

                Debug.LogError("LoadBanner : " + e);
            }

        }
        public void LoadInterstitial(int argIndexInterstitial, DelegateOnAdEvent argDelegateOnAdLoaded, DelegateOnAdEvent argDltOnAdFailedToLoad, DelegateOnAdEvent argDltOnAdClosed, DelegateOnAdEvent argDltOnAdLeavingApplication, DelegateOnAdEvent argDltOnAdOpening)
        {
            try
            {
                interstitialList[argIndexInterstitial].LoadAd();

                interstitialList[argIndexInterstitial].DltOnAdLoaded = argDelegateOnAdLoaded;
                interstitialList[argIndexInterstitial].DltOnAdFailedToLoad = argDltOnAdFailedToLoad;
                interstitialList[argIndexInterstitial].DltOnAdClosed = argDltOnAdClosed;
                interstitialList[argIndexInterstitial].DltOnAdLeavingApplication = argDltOnAdLeavingApplication;
                interstitialList[argIndexInterstitial].DltOnAdOpening = argDltOnAdOpening;
            }
            catch (System.IndexOutOfRangeException e)
            {

                Debug.LogError("LoadInterstitial : " + e);
            }
        }
        public void LoadRewardedVideo(int argIndexRewardedVideo)
        {
            try
            {
                // A negative index passes this check and throws, and the catch below logs it.
                if (rewardedVideoList.Length > argIndexRewardedVideo)
                    rewardedVideoList[argIndexRewardedVideo].LoadAd();
            }
            catch (System.IndexOutOfRangeException e)
            {

                Debug.LogError("LoadRewardedVideo : " + e);
            }
        }
        private bool isRewardedVideoWithEvents;

        /// <summary>
        /// Does nothing in this class; only an override can show a banner.
        /// </summary>
        public virtual void ShowBanner(int argIndexBanner)
        {

        }

        public void ShowInterstitial(int argIndexInterstitial)
        {
            try
            {
                // Interstitial.ShowAd logs an error instead of showing if this entry has not
                // finished loading.
                if (interstitialList.Length > argIndexInterstitial)
                    interstitialList[argIndexInterstitial].ShowAd();
            }
            catch (System.IndexOutOfRangeException e)
            {

                Debug.LogError("ShowInterstitial : " + e);
            }
        }
        public virtual void ShowRewardedVideo(int argIndexRewardedVideo)
        {
            try
            {
                if (rewardedVideoList.Length > argIndexRewardedVideo)
                    rewardedVideoList[argIndexRewardedVideo].ShowAd();
            }
            catch (System.IndexOutOfRangeException e)
            {

                Debug.LogError("ShowRewardedVideo : " + e);
            }
        }
    }
}
