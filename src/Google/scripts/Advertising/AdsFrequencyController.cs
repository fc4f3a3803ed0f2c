/*
 * Loads the first banner and rewarded video on start, then alternates full-screen ads on each
 * ShowAdFullScreen call.
 */
using UnityEngine;

namespace NSGoogleAds
{
    public class AdsFrequencyController : MonoBehaviour
    {
        private int quantityShowTimeAds;
        void Start()
        {
            GoogleAdsManager._instance.LoadBanner(0);
            GoogleAdsManager._instance.LoadRewardedVideo(0);
        }
        public void ShowAdFullScreen()
        {
            // Counts 0, 2 and 4 show the rewarded video; counts 1 and 3 request an interstitial
            // load instead.
            if (quantityShowTimeAds % 2 == 0)
                GoogleAdsManager._instance.ShowRewardedVideo(0);
            else
                GoogleAdsManager._instance.LoadInterstitial(0);
            quantityShowTimeAds++;
        }
    }
}
