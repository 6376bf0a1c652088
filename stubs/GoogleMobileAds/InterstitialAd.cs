// Stand-in for Google Mobile Ads' interstitial: declared only; no interstitial loads here.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
    }
}
