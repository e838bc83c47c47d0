// Stand-in for AdMob's rewarded video (GoogleMobileAds.Api), an ad network: no ad is ever shown.
// LoadAd fails as with no network, unless the host's own call has made an ad available: then it
// loads, and Show rewards the player; Show with nothing loaded does nothing.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        /// <summary>The host's side: an ad can be had at the next LoadAd.</summary>
        public bool adAvailable;
        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Debug.Log("AdMob LoadAd " + adUnitId);
            loaded = adAvailable;
            if (loaded)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
                return;
            loaded = adAvailable = false;
            Debug.Log("AdMob rewarded video shown");
            OnAdRewarded?.Invoke(this, new Reward());
        }

        internal static void Reset() => instance = null;
    }
}
