// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): banner, interstitial and rewarded video; nothing is shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private AdPosition position;

        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Engine.Later(() =>
            {
                Console.WriteLine("Ads: banner loaded");
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Hide()
        {
            Console.WriteLine("Ads: banner hidden");
        }

        public void SetPosition(AdPosition adPosition)
        {
            position = adPosition;
            Console.WriteLine("Ads: banner position " + position);
        }
    }

    public class InterstitialAd
    {
        private bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Engine.Later(() =>
            {
                loaded = true;
                Console.WriteLine("Ads: interstitial loaded");
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // Opens and closes at once; a shown ad is used up.
        public void Show()
        {
            if (!loaded)
            {
                Console.WriteLine("Ads: interstitial not loaded");
                return;
            }
            loaded = false;
            Console.WriteLine("Ads: interstitial closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd
    {
        private bool loaded;

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        private RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Engine.Later(() =>
            {
                loaded = true;
                Console.WriteLine("Ads: rewarded video loaded");
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // Plays to the end at once: opening, reward, closed; a shown video is used up.
        public void Show()
        {
            if (!loaded)
            {
                Console.WriteLine("Ads: rewarded video not loaded");
                return;
            }
            loaded = false;
            Console.WriteLine("Ads: rewarded video rewarded");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
