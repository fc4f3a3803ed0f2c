/*
 * Loads and shows rewarded video through the single shared RewardBasedVideoAd instance, using this
 * entry's ad unit ID. Every entry therefore shares that instance's loaded state, and InitAd does
 * nothing.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace NSGoogleAds
{
    [System.Serializable]
    public class RewardedVideo : IAds
    {
        [SerializeField]
        private string rewardedVideoID;

        private RewardedVideo rewardedVideoAd;

        public void InitAd()
        {
        }

        public void LoadAd()
        {
            AdRequest tmpRequest = new AdRequest.Builder().Build();
            RewardBasedVideoAd.Instance.LoadAd(tmpRequest, this.rewardedVideoID);
        }

        public void ShowAd()
        {
            if (RewardBasedVideoAd.Instance.IsLoaded())
            {
                RewardBasedVideoAd.Instance.Show();
            }
            else
            {
                Debug.LogError("RewardedVideo banner not loaded");
            }
        }
    }
}
