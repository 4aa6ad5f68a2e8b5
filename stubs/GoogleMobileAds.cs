// Stand-in for the AdMob SDK (namespace GoogleMobileAds.Api): there is no ad to fill here, so
// nothing is ever loaded, a show shows nothing and no reward is reported.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        public event EventHandler<Reward> OnAdRewarded;

        public bool IsLoaded() => false;

        /// <summary>Only a loaded video plays and rewards; none ever loads here.</summary>
        public void Show()
        {
            if (IsLoaded())
                OnAdRewarded?.Invoke(this, new Reward());
        }
    }

    public class InterstitialAd
    {
        public bool IsLoaded() => false;

        public void Show()
        {
        }
    }

    public class BannerView
    {
        public void Hide()
        {
        }
    }
}
