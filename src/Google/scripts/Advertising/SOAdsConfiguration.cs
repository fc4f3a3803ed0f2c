/*
 * Concrete asset type for AbstractSOAdsConfiguration, so a configuration can be created from the
 * Assets menu.
 */
using UnityEngine;

namespace NSGoogleAds
{
	[CreateAssetMenu(menuName = "NSGoogleAds/Ads Configuration")]
	public class SOAdsConfiguration : AbstractSOAdsConfiguration {}
}
