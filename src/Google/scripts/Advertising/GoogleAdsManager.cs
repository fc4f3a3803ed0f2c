/*
 * Sends Google Mobile Ads banner, interstitial and rewarded-video callbacks to UnityEvents set in
 * the inspector, and passes load and show requests, by index, to an ads configuration asset.
 * _instance returns the manager already in the scene, or creates one; a created one has no
 * configuration, so its Awake loads one from Resources. Awake starts the SDK with the configured
 * app ID and subscribes the reward-video handlers to the shared RewardBasedVideoAd; OnDestroy
 * removes them. Banner and interstitial callbacks are passed as lambdas on each LoadBanner or
 * LoadInterstitial call instead.
 */
using GoogleMobileAds.Api;
using UnityEngine.Events;
using System;
using UnityEngine;

namespace NSGoogleAds
{

	public class GoogleAdsManager : MonoBehaviour
	{


        /// <summary>
        /// Every Load and Show call goes through this asset. When it is left empty in the
        /// inspector, Awake fills it from Resources.
        /// </summary>
        [SerializeField]
        AbstractSOAdsConfiguration refAdsConfiguration;



        static GoogleAdsManager instance;
        /// <summary>
        /// Looks for an existing manager in the scene first and builds a new GameObject only when
        /// none is found. AddComponent runs Awake at once, so the new manager has a configuration
        /// before the getter returns. This getter does not call DontDestroyOnLoad.
        /// </summary>
        public static GoogleAdsManager _instance { 
			get { 
				if (!instance) {
					instance = FindObjectOfType<GoogleAdsManager> ();
					if (!instance) {
						var tmpSelfGameObject = new GameObject ("GoogleAdsManagerSingleton");
						instance = tmpSelfGameObject.AddComponent<GoogleAdsManager> ();
					}
				}
				return instance;
			}
		}
    

        void Awake ()
		{
            //creado por _instance no trae configuracion: usa la de Resources
            if (!refAdsConfiguration)
            {
                // The asset must sit at this path under a Resources folder. If it is missing,
                // refAdsConfiguration stays null and the _appID read below throws.
                refAdsConfiguration = Resources.Load<AbstractSOAdsConfiguration>("GoogleAds/SOAdsConfiguration");
            }

            // The configuration must be resolved before this call, because the SDK is started with
            // its app ID.
            MobileAds.Initialize (refAdsConfiguration._appID);

            // Handlers are attached to a singleton that outlives this component, so each += here
            // has a matching -= in OnDestroy.
            RewardBasedVideoAd.Instance.OnAdClosed += OnRewardVideoAdClosed;
            RewardBasedVideoAd.Instance.OnAdCompleted += OnRewardVideoAdCompleted;
            RewardBasedVideoAd.Instance.OnAdFailedToLoad += OnRewardVideoAdFailedToLoad;
            RewardBasedVideoAd.Instance.OnAdLeavingApplication += OnRewardVideoAdLeavingApplication;
            RewardBasedVideoAd.Instance.OnAdLoaded += OnRewardVideoAdLoaded;
            RewardBasedVideoAd.Instance.OnAdOpening += OnRewardVideoAdOpening;
            RewardBasedVideoAd.Instance.OnAdRewarded += OnRewardVideoAdRewarded;
            RewardBasedVideoAd.Instance.OnAdStarted += OnRewardVideoAdStarted;


        }

        //el video con recompensa es unico para todas las escenas: se le quitan los eventos de este manager
        void OnDestroy ()
        {
            // If a removal were left out, the shared ad object would keep calling handlers on this
            // destroyed manager and its UnityEvents.
            RewardBasedVideoAd.Instance.OnAdClosed -= OnRewardVideoAdClosed;
            RewardBasedVideoAd.Instance.OnAdCompleted -= OnRewardVideoAdCompleted;
            RewardBasedVideoAd.Instance.OnAdFailedToLoad -= OnRewardVideoAdFailedToLoad;
            RewardBasedVideoAd.Instance.OnAdLeavingApplication -= OnRewardVideoAdLeavingApplication;
            RewardBasedVideoAd.Instance.OnAdLoaded -= OnRewardVideoAdLoaded;
            RewardBasedVideoAd.Instance.OnAdOpening -= OnRewardVideoAdOpening;
            RewardBasedVideoAd.Instance.OnAdRewarded -= OnRewardVideoAdRewarded;
            RewardBasedVideoAd.Instance.OnAdStarted -= OnRewardVideoAdStarted;
        }

        #region BANNER
        /// <summary>
        /// Header and Space only group the fields in the inspector. Listeners on these events are
        /// assigned there.
        /// </summary>
        [SerializeField]
        [Header("Banner")]
        [Space]
        private UnityEvent EventBannerOnAdLoaded;
        /// <summary>
        /// Each handler matches the SDK's (sender, EventArgs) callback shape and only raises the
        /// matching UnityEvent.
        /// </summary>
        protected void OnBannerAdLoaded (object sender, EventArgs args)
		{
			EventBannerOnAdLoaded.Invoke ();
		}


		[SerializeField]
		private UnityEvent EventBannerOnAdFailedToLoad;
		protected void OnBannerAdFailedToLoad (object sender, EventArgs args)
		{
            EventBannerOnAdFailedToLoad.Invoke ();
		}


		[SerializeField]
		private UnityEvent EventBannerOnAdOpening;
		protected void OnBannerAdOpening (object sender, EventArgs args)
		{
			EventBannerOnAdOpening.Invoke ();
		}


		[SerializeField]
		private UnityEvent EventBannerOnAdClosed;
		protected void OnBannerAdClosed (object sender, EventArgs args)
		{
			EventBannerOnAdClosed.Invoke ();
		}


		[SerializeField]
		private UnityEvent EventBannerOnAdLeavingApplication;
		protected void OnBannerAdLeavingApplication (object sender, EventArgs args)
		{
			EventBannerOnAdLeavingApplication.Invoke ();
		}
		#endregion

		#region INTERSTITIAL
		[SerializeField]
		[Header("Interstitial")]
		[Space]
		private UnityEvent EventInterstitialOnAdLoaded;
		protected void OnInterstitialAdLoaded (object sender, EventArgs args)
		{
			EventInterstitialOnAdLoaded.Invoke ();
		}


		[SerializeField]
		private UnityEvent EventInterstitialOnAdFailedToLoad;
		protected void OnInterstitialAdFailedToLoad (object sender, EventArgs args)
		{
			EventInterstitialOnAdFailedToLoad.Invoke ();
		}


		[SerializeField]
		private UnityEvent EventInterstitialOnAdOpening;
		protected void OnInterstitialAdOpening (object sender, EventArgs args)
		{
			EventInterstitialOnAdOpening.Invoke ();
		}


		[SerializeField]
		private UnityEvent EventInterstitialOnAdClosed;
		protected void OnInterstitialAdClosed (object sender, EventArgs args)
		{
			EventInterstitialOnAdClosed.Invoke ();
		}


		[SerializeField]
		private UnityEvent EventInterstitialOnAdLeavingApplication;
		protected void OnInterstitialAdLeavingApplication (object sender, EventArgs args)
		{
			EventInterstitialOnAdLeavingApplication.Invoke ();
		}
		#endregion

		#region REWARD VIDEO
		[SerializeField]
		[Header("Reward Video")]
		[Space]
		private UnityEvent EventRewardVideoOnAdLoaded;
		protected void OnRewardVideoAdLoaded (object sender, EventArgs args)
		{
			EventRewardVideoOnAdLoaded.Invoke ();
		}


		[SerializeField]
		private UnityEvent EventRewardVideoOnAdFailedToLoad;
		protected void OnRewardVideoAdFailedToLoad (object sender, EventArgs args)
		{
			EventRewardVideoOnAdFailedToLoad.Invoke ();
		}


		[SerializeField]
		private UnityEvent EventRewardVideoOnAdOpening;
		protected void OnRewardVideoAdOpening (object sender, EventArgs args)
		{
			EventRewardVideoOnAdOpening.Invoke ();
		}


		[SerializeField]
		private UnityEvent EventRewardVideoOnAdStarted;
		protected void OnRewardVideoAdStarted (object sender, EventArgs args)
		{
			EventRewardVideoOnAdStarted.Invoke ();
		}


		[SerializeField]
		private UnityEvent EventRewardVideoOnAdRewarded;
		/// <summary>
		/// Takes the arguments as plain EventArgs, so listeners of the UnityEvent get neither the
		/// reward type nor the amount.
		/// </summary>
		protected void OnRewardVideoAdRewarded (object sender, EventArgs args)
		{
			EventRewardVideoOnAdRewarded.Invoke ();
		}


		[SerializeField]
		private UnityEvent EventRewardVideoOnAdClosed;
		protected void OnRewardVideoAdClosed (object sender, EventArgs args)
		{
			EventRewardVideoOnAdClosed.Invoke ();
		}


		[SerializeField]
		private UnityEvent EventRewardVideoOnAdLeavingApplication;
		protected void OnRewardVideoAdLeavingApplication (object sender, EventArgs args)
		{
			EventRewardVideoOnAdLeavingApplication.Invoke ();
		}


		[SerializeField]
		private UnityEvent EventRewardVideoOnAdOnCompleted;
		/// <summary>
		/// The UnityEvent is named EventRewardVideoOnAdOnCompleted, not
		/// EventRewardVideoOnAdCompleted like the rest of the pattern.
		/// </summary>
		protected void OnRewardVideoAdCompleted (object sender, EventArgs args)
		{
			EventRewardVideoOnAdOnCompleted.Invoke ();
		}
		#endregion





		#region LLAMADOS DE GOOGLEADSMANAGER
		/// <summary>
		/// Passes five lambdas by position: loaded, failed to load, closed, leaving application,
		/// opening. They must match the parameter order of the configuration's LoadBanner, or the
		/// wrong UnityEvent fires.
		/// </summary>
		public void LoadBanner(int argBannerIndex)
		{
			refAdsConfiguration.LoadBanner (argBannerIndex,

				(object argObjectSender, EventArgs argEventArgs) =>
				{
					EventBannerOnAdLoaded.Invoke();
				}
				,

				(object argObjectSender, EventArgs argEventArgs) =>
				{
					EventBannerOnAdFailedToLoad.Invoke();
				}
				,

				(object argObjectSender, EventArgs argEventArgs) =>
				{
					EventBannerOnAdClosed.Invoke();
				}
				,

				(object argObjectSender, EventArgs argEventArgs) =>
				{
					EventBannerOnAdLeavingApplication.Invoke();
				}
				,

				(object argObjectSender, EventArgs argEventArgs) =>
				{
					EventBannerOnAdOpening.Invoke();
				}
				);

		}

		/// <summary>
		/// Uses the same positional callback order as LoadBanner, mapped to the interstitial
		/// UnityEvents.
		/// </summary>
		public void LoadInterstitial(int argInterstitialIndex)
		{
			refAdsConfiguration.LoadInterstitial (argInterstitialIndex,

				(object argObjectSender, EventArgs argEventArgs) =>
				{
					EventInterstitialOnAdLoaded.Invoke();
				}
				,

				(object argObjectSender, EventArgs argEventArgs) =>
				{
					EventInterstitialOnAdFailedToLoad.Invoke();
				}
				,

				(object argObjectSender, EventArgs argEventArgs) =>
				{
					EventInterstitialOnAdClosed.Invoke();
				}
				,

				(object argObjectSender, EventArgs argEventArgs) =>
				{
					EventInterstitialOnAdLeavingApplication.Invoke();
				}
				,

				(object argObjectSender, EventArgs argEventArgs) =>
				{
					EventInterstitialOnAdOpening.Invoke();
				}
				);

		}

		/// <summary>
		/// No callbacks are passed here. Rewarded-video results reach listeners through the
		/// handlers subscribed in Awake.
		/// </summary>
		public void LoadRewardedVideo(int argRewardedVideoIndex)
		{
			refAdsConfiguration.LoadRewardedVideo (argRewardedVideoIndex
				
				);
		}



		/// <summary>
		/// Each Show call forwards only the index. This manager holds no ad objects itself, so the
		/// configuration asset decides what is shown.
		/// </summary>
		public void ShowBanner(int argBannerIndex)
		{
			refAdsConfiguration.ShowBanner (argBannerIndex);
		}

		public void ShowInterstitial(int argInterstitialIndex)
		{
			refAdsConfiguration.ShowInterstitial (argInterstitialIndex);
		}

		public void ShowRewardedVideo(int argRewardedVideoIndex)
		{
			refAdsConfiguration.ShowRewardedVideo (argRewardedVideoIndex);
		}
		#endregion
	}
}
