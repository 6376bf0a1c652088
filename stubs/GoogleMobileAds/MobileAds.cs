// Stand-in for Google Mobile Ads' entry point: initialising does nothing, as there is no network.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }
}
