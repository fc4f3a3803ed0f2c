/*
 * Contract an ad class implements: its init, load and show steps.
 */
namespace NSGoogleAds
{
    public interface IAds
    {
        void InitAd();

        void LoadAd();

        void ShowAd();
    }
}
