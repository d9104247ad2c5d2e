// Stand-in for the ad network's SDK, which can't be had here: banners that show and hide, an
// interstitial, and a rewarded video that plays to its end at once and raises its reward. Each prints
// what it shows.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class BannerView
    {
        readonly AdPosition position;

        public BannerView(AdPosition position)
        {
            this.position = position;
        }

        public void Show()
        {
            Console.WriteLine("ad: " + position + " banner shown");
        }

        public void Hide()
        {
            Console.WriteLine("ad: " + position + " banner hidden");
        }
    }

    public class InterstitialAd
    {
        public void Show()
        {
            Console.WriteLine("ad: interstitial shown");
        }
    }

    public class RewardedAd
    {
        public event Action OnUserEarnedReward;

        public void Show()
        {
            Console.WriteLine("ad: rewarded video played");
            OnUserEarnedReward();
        }
    }
}
