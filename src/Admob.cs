/*
 * Wraps Google Mobile Ads for the game as a singleton. Setup initializes the SDK with the app id
 * and starts loading a banner, an interstitial and a rewarded video. Callers check HasInterstitial
 * or HasRewardedVideo, then show the ad and pass a callback. Ad SDK events never run these
 * callbacks directly: they only set the flag on a stored Message, and Update runs and clears the
 * callback on a later frame. Closed ads are requested again, so one of each kind is kept loading
 * or ready.
 */
using Jalsaro;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;

[UnitySingleton(UnitySingletonAttribute.Type.CreateOnNewGameObject, false)]
public class Admob : UnitySingleton<Admob>
{
    private string bannerId;
    private string interstitialId;
    private string rewardedId;
    private string appId;
    
    public bool setupCalled;

    private InterstitialAd interstitial;
    private BannerView bannerView;
    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Only marks the message as due, and the callback runs later from Update. A null message, as
    /// when no callback was stored, is ignored.
    /// </summary>
    private void SendMessage(Message message)
    {
        if (message != null)
            message.flag = true;
    }
    
    /// <summary>
    /// bannerId stays empty until Setup fills it, so this starts setup on the first wake unless
    /// setup has already run.
    /// </summary>
    protected override void OnAwake()
    {
        if(string.IsNullOrEmpty(bannerId))
            Setup();
    }

    public void Setup()
    {
        // setupCalled lets the body run once, so a second call, such as AnalyticsManager.Setup
        // after the singleton has woken, returns at once.
        if (setupCalled)
            return;
        
        Debug.Log("Admob: Setup");
        setupCalled = true;
        
        bannerId = "YOUR_ADMOB_BANNER_UNIT_ID";
        interstitialId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
        rewardedId = "YOUR_ADMOB_REWARDED_UNIT_ID";
        appId = "YOUR_ADMOB_APP_ID";
        
        // The SDK is initialized before any of the three requests below.
        MobileAds.Initialize(appId);
        RequestBanner();
        RequestInterstitial();
        RequestRewardedBasedVideo();
    }

    private void RequestBanner()
    {
        // With ads removed, no banner view is created and bannerView stays null.
        if (DataManager.Data.adsRemoved)
            return;
        
        // One banner view is kept and reused, and each call only loads a new ad into it.
        if (bannerView == null)
        {
            bannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Bottom);
        }

        AdRequest request = NewAdRequest();
        bannerView.LoadAd(request);
        bannerView.OnAdLoaded += OnBannerLoaded;
    }

    private void OnBannerLoaded(object sender, EventArgs e)
    {
        AnalyticsManager.SendNewBanner();
    }

    public void HideBanner()
    {
        if (bannerView != null)
            bannerView.Hide();
    }

    public void RequestInterstitial()
    {
        // A new ad object is made on each request, since one loaded interstitial is shown once;
        // the closed handler belongs to that object and destroys it.
        interstitial = new InterstitialAd(interstitialId);
        // The handler reaches the closed ad through sender, not the field, because
        // ShowInterstitial replaces the field with a fresh ad right after showing.
        interstitial.OnAdClosed += (sender, e) =>
        {
            bannerView.SetPosition(AdPosition.Bottom);
            SendMessage(mesOnInterstitialClosed);
            ((InterstitialAd)sender).Destroy();
        };
        AdRequest request = NewAdRequest();
        interstitial.LoadAd(request);
    }

    public bool HasInterstitial()
    {
        // After a show, this checks the replacement ad, which reports false until its own load
        // finishes.
        return interstitial.IsLoaded();
    }

    public void ShowInterstitial(Action onAdClosed = null)
    {
        if (DataManager.Data.adsRemoved)
            return;
        
        // If nothing is loaded, the call does nothing and onAdClosed is never run.
        if (interstitial.IsLoaded())
        {
            if (onAdClosed != null)
                mesOnInterstitialClosed = new Message(onAdClosed);
            
            interstitial.Show();
            // Starts loading the next interstitial while the current one is still on screen.
            RequestInterstitial();
        }
    }
    
    public void RequestRewardedBasedVideo()
    {
        // The rewarded ad object is a shared instance, so its handlers are attached only on the
        // first request and later requests only reload it.
        if (rewardBasedVideo == null)
        {
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            rewardBasedVideo.OnAdRewarded += HandleOnReward;
            rewardBasedVideo.OnAdOpening += HandleOnAdOpening;
            rewardBasedVideo.OnAdClosed += HandleOnClosed;
        }

        AdRequest request = NewAdRequest();
        rewardBasedVideo.LoadAd(request, rewardedId);
    }

    void HandleOnReward(object sender, object e)
    {
        SendMessage(mesOnRewarded);
    }

    void HandleOnAdOpening(object sender, object e)
    {
        
    }

    void HandleOnClosed(object sender, object e)
    {
        // Reloads after every close, whether or not a reward was earned.
        RequestRewardedBasedVideo();
    }
    
    /// <summary>
    /// Each holds the callback for the ad being shown. It is set when the ad is shown and cleared
    /// by Update after the callback runs.
    /// </summary>
    private Message mesOnRewarded;
    private Message mesOnInterstitialClosed;

    public void ShowRewardedVideo(Action rewardCallback)
    {
        if (rewardBasedVideo.IsLoaded())
        {
            // The callback is stored before Show so that a reward event during the ad finds it. If
            // the user closes without earning a reward, the flag is never set and the callback
            // does not run.
            mesOnRewarded = new Message(rewardCallback);
            rewardBasedVideo.Show();
        }
    }

    public bool HasRewardedVideo()
    {
        return rewardBasedVideo.IsLoaded();
    }

    private AdRequest NewAdRequest()
    {
        // Every ad request marks the simulator and the listed device ids as test devices, so those
        // devices receive test ads.
        AdRequest request = new AdRequest.Builder ()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("3C8EAEBA6730CFF81FDE37CBE14F5F8F")
            .AddTestDevice("CEA4AA68B0D20DB450D74E8EFC7570C0")
            .AddTestDevice("04313523E4368001531106588693689064295A2328E0BEA9")
            .AddTestDevice("51DEF04BD01DFF6171A4138CE54A3763")
            .AddTestDevice("E804A3319E6891C3AE2A61F1BEF24C6C")
            .AddTestDevice("2d24bae84a2952381fc5b5487f135945")
            .AddTestDevice("87C1091A021221B3C49FEE57D5053BF5")
            .AddTestDevice("8440601E0D0888CF705B20909F61D795")
            .AddTestDevice("D7EEB89ADCDB0CFFF572C6A3EC88C4F2")
            .AddTestDevice("DA4C001149735D12300A4386184BABBC")
            .Build();
        return request;
    }

    private void Update()
    {
        // Runs each stored callback at most once, because the message is dropped right after the
        // call.
        if (mesOnRewarded != null && mesOnRewarded.flag)
        {
            mesOnRewarded.Call();
            mesOnRewarded = null;
        }

        if (mesOnInterstitialClosed != null && mesOnInterstitialClosed.flag)
        {
            mesOnInterstitialClosed.Call();
            mesOnInterstitialClosed = null;
        }
    }

    /// <summary>
    /// Pairs a callback with a due flag. Ad events set the flag and Update reads it.
    /// </summary>
    private class Message
    {
        public bool flag;
        
        private Action func;
        
        public Message(Action func)
        {
            this.func = func;
        }

        public void Call()
        {
            func();
        }
    }
}
