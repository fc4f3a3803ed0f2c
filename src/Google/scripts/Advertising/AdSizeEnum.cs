/*
 * Five ad size choices, numbered 0 to 4 in declaration order.
 */
namespace NSGoogleAds
{
    public enum AdSizeEnum
    {
        Banner,
        MediumRectangle,
        IABBanner,
        Leaderboard,
        SmartBanner
    }
}
