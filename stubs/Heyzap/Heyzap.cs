/*
 * A plain stand-in for the Heyzap ad SDK (an ad service, not rebuilt): no ad network here, so each
 * call prints what was asked, and no rewarded ad is ever available.
 */
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void Start(string publisherId, int options) => Console.WriteLine("Ads: start (" + publisherId + ")");
    }

    public class HZBannerShowOptions
    {
        public string Position;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) => Console.WriteLine("Ads: banner asked for at the " + options.Position);
    }

    public static class HZInterstitialAd
    {
        public static void Show() => Console.WriteLine("Ads: interstitial asked for");
    }

    public static class HZVideoAd
    {
        public static void Fetch() => Console.WriteLine("Ads: video fetch asked for");
    }

    public static class HZIncentivizedAd
    {
        public static void Fetch() => Console.WriteLine("Ads: rewarded video fetch asked for");

        public static bool IsAvailable() => false;

        public static void Show() => Console.WriteLine("Ads: rewarded video asked for");
    }
}
