// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): banner, interstitial and rewarded video; nothing is shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private AdPosition position;

        public event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// adUnitId and adSize are ignored in this stub, while the real BannerView uses them to
        /// request and size its ad.
        /// </summary>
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

    // What interstitials and rewarded videos share: a load lands on a later frame, a show uses it up.
    public abstract class FullScreenAd
    {
        private readonly string kind;
        private bool loaded;

        protected FullScreenAd(string kind)
        {
            this.kind = kind;
        }

        protected void Load()
        {
            // A load always succeeds on a later frame here; the real SDK loads over the network
            // and can fail.
            Engine.Later(() =>
            {
                loaded = true;
                Console.WriteLine("Ads: " + kind + " loaded");
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        protected bool Open(string shown)
        {
            Console.WriteLine("Ads: " + kind + (loaded ? " " + shown : " not loaded"));
            bool wasLoaded = loaded;
            loaded = false;
            return wasLoaded;
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) : base("interstitial")
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        // Opens and closes at once.
        public void Show()
        {
            if (Open("closed"))
                OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        // Releases the ad and its handlers.
        public void Destroy()
        {
            OnAdClosed = null;
            Console.WriteLine("Ads: interstitial destroyed");
        }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        private RewardBasedVideoAd() : base("rewarded video")
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        // Plays to the end at once: opening, reward, closed.
        public void Show()
        {
            if (!Open("rewarded"))
                return;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            // The reward is always type "reward" and amount 1 here; in the real SDK it comes from
            // the ad unit's settings.
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
