// Stand-in for the Chartboost SDK (namespace ChartboostSDK): there is no ad to fill here, so no
// interstitial is ever cached.
namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        public static bool hasInterstitial(CBLocation location) => false;

        public static void cacheInterstitial(CBLocation location)
        {
        }

        public static void showInterstitial(CBLocation location)
        {
        }
    }
}
