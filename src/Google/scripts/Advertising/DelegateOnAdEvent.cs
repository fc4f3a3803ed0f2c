/*
 * Callback shape for every ad event: the sender and its event arguments.
 */
namespace NSGoogleAds
{
    public delegate void DelegateOnAdEvent(object sender, System.EventArgs args);
}
