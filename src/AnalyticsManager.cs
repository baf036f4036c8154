/*
 * Sends game events to several analytics services from one static class. Each public Send method
 * builds a flat array of alternating keys and values. It passes the same event name and array to
 * helpers for Firebase, Unity Analytics and Facebook, and for some events also AppsFlyer. The
 * helpers convert the array into each SDK's parameter format. Purchase events also send an
 * AppsFlyer revenue event with fixed prices, and UpdateUserProperties copies saved player state
 * into Firebase user properties.
 */
using System.Collections.Generic;
using UnityEngine;
using Jalsaro;
using Object = UnityEngine.Object;

public static class AnalyticsManager
{
    // Events
    private const string MainMenu = "main_menu";
    private const string LevelMenu = "level_menu";
    private const string LevelStart = "level_start";
    private const string LevelComplete = "level_complete";
    private const string Restart = "restart";
    private const string Pause = "pause";
    private const string Touch = "touch";
    private const string ShowHintClicked = "show_hint_clicked";
    private const string ShowHintUsed = "shot_hint_used";
    private const string InterGameOver = "inter_go";
    private const string InterWin = "inter_win";
    private const string Banner = "banner";
    private const string RemoveAds = "remove_ads";
    private const string Hint5 = "hint_5";
    private const string Hint10 = "hint_10";
    private const string Hint20 = "hint_20";
    
    // Params
    private const string LevelNo = "level_index";
    private const string Currency = "currency";
    private const string Price = "price";
    private const string Position = "pos";

    public static void SendMainMenu()
    {
        SendFirebaseEvent(MainMenu);
        SendUnityEvent(MainMenu);
        SendFacebookEvent(MainMenu);
    }
    
    public static void SendLevelMenu()
    {
        SendFirebaseEvent(LevelMenu);
        SendUnityEvent(LevelMenu);
        SendFacebookEvent(LevelMenu);
    }

    public static void SendLevelStart(int levelNo)
    {
        // The array pairs each key with its value, so level 3 gives { "level_index", "3" }. The
        // helpers read it two entries at a time.
        string[] param = new string[] { LevelNo, "" + levelNo };
        SendFirebaseEvent(LevelStart, param);
        SendUnityEvent(LevelStart, param);
        SendFacebookEvent(LevelStart, param);
    }

    public static void SendLevelComplete(int levelNo)
    {
        string[] param = new string[] { LevelNo, "" + levelNo };
        SendFirebaseEvent(LevelComplete, param);
        SendUnityEvent(LevelComplete, param);
        SendFacebookEvent(LevelComplete, param);
    }
    
    public static void SendRestart(int levelNo)
    {
        string[] param = new string[] { LevelNo, "" + levelNo };
        SendFirebaseEvent(Restart, param);
        SendUnityEvent(Restart, param);
        SendFacebookEvent(Restart, param);
    }
    
    public static void SendPause(int levelNo)
    {
        string[] param = new string[] { LevelNo, "" + levelNo };
        SendFirebaseEvent(Pause, param);
        SendUnityEvent(Pause, param);
        SendFacebookEvent(Pause, param);
    }
    
    public static void SendShowHintClicked(int levelNo)
    {
        string[] param = new string[] { LevelNo, "" + levelNo };
        SendFirebaseEvent(ShowHintClicked, param);
        SendUnityEvent(ShowHintClicked, param);
        SendFacebookEvent(ShowHintClicked, param);
    }
    
    public static void SendShowHintUsed(int levelNo)
    {
        string[] param = new string[] { LevelNo, "" + levelNo };
        SendFirebaseEvent(ShowHintUsed, param);
        SendUnityEvent(ShowHintUsed, param);
        SendFacebookEvent(ShowHintUsed, param);
    }

    /// <summary>
    /// Interstitial events, like the banner event, are also sent to AppsFlyer.
    /// </summary>
    public static void SendInterstitialGameOver(int levelNo)
    {
        string[] param = new string[] { LevelNo, "" + levelNo };
        SendFirebaseEvent(InterGameOver, param);
        SendUnityEvent(InterGameOver, param);
        SendFacebookEvent(InterGameOver, param);
        SendAppsFlyerEvent(InterGameOver, param);
    }
    
    public static void SendInterstitialWin(int levelNo)
    {
        string[] param = new string[] { LevelNo, "" + levelNo };
        SendFirebaseEvent(InterWin, param);
        SendUnityEvent(InterWin, param);
        SendFacebookEvent(InterWin, param);
        SendAppsFlyerEvent(InterWin, param);
    }
    
    public static void SendTouch(int levelNo, Vector2 pos)
    {
        // Coordinates are scaled by 10 and cast to int, which truncates toward zero: pos (1.23,
        // -0.57) becomes "12,-5".
        string posStr = (int)(pos.x * 10f) + "," + (int)(pos.y * 10f);
        string[] param = new string[] { LevelNo, "" + levelNo, Position, posStr };
        // Touch events are sent to Facebook only.
        SendFacebookEvent(Touch, param);
    }

    public static void SendNewBanner()
    {
        SendFirebaseEvent(Banner);
        SendUnityEvent(Banner);
        SendFacebookEvent(Banner);
        SendAppsFlyerEvent(Banner);
    }

    private static void SendPurchaseEvent(string productEventName, string isoCurrencyCode, string localizedPrice)
    {
        // Holds three pairs: currency and price as passed in, and the level being played, read
        // from CustomSceneManager when the purchase is reported.
        string[] param = new string[]
        {
            Currency, isoCurrencyCode,
            Price, localizedPrice,
            LevelNo, "" + UnitySingleton<CustomSceneManager>.Instance.CurrentLevel
        };
        SendFirebaseEvent(productEventName, param);
        SendUnityEvent(productEventName, param);
        SendFacebookEvent(productEventName, param);
        Dictionary<string, string> appsFlyerEvent = new Dictionary<string, string>();
        // The AppsFlyer event does not use the passed currency and price. It sends USD with a
        // fixed revenue per product, so hint_10 gives af_currency USD, af_revenue 1.99 and
        // af_quantity 1. A product name outside these four cases gets no af_revenue entry.
        appsFlyerEvent.Add("af_currency", "USD");
        switch (productEventName)
        {
            case Hint5:
                appsFlyerEvent.Add("af_revenue", "0.99");
                break;
            case Hint10:
                appsFlyerEvent.Add("af_revenue", "1.99");
                break;
            case Hint20:
                appsFlyerEvent.Add("af_revenue", "3.49");
                break;
            case RemoveAds:
                appsFlyerEvent.Add("af_revenue", "2.49");
                break;
        }
        appsFlyerEvent.Add("af_quantity", "1");
        AppsFlyer.trackRichEvent(productEventName, appsFlyerEvent);
    }
    
    public static void SendRemoveAdsPurchased(string isoCurrencyCode, string localizedPrice) {
        SendPurchaseEvent(RemoveAds, isoCurrencyCode, localizedPrice);
    }
    
    public static void SendHint5Purchased(string isoCurrencyCode, string localizedPrice) {
        SendPurchaseEvent(Hint5, isoCurrencyCode, localizedPrice);
    }
    
    public static void SendHint10Purchased(string isoCurrencyCode, string localizedPrice) {
        SendPurchaseEvent(Hint10, isoCurrencyCode, localizedPrice);
    }
    
    public static void SendHint20Purchased(string isoCurrencyCode, string localizedPrice) {
        SendPurchaseEvent(Hint20, isoCurrencyCode, localizedPrice);
    }

    /// <summary>
    /// Starts the Facebook, Admob, purchasing and AppsFlyer wrappers in this order. Admob.Setup
    /// returns at once if it has already run.
    /// </summary>
    public static void Setup()
    {
        UnitySingleton<FacebookManager>.Instance.Setup();
        UnitySingleton<Admob>.Instance.Setup();
        UnitySingleton<IAPManager>.Instance.InitializePurchasing();
        AppsFlyerWrapper.Setup();
    }
    
    private static void SendFirebaseEvent(string eventName, string[] parameters = null)
    {
        if (parameters != null)
        {
            // Pairs are counted with integer division, so a 4-entry array gives 2 parameters and a
            // trailing key without a value is dropped.
            Firebase.Analytics.Parameter[] par = new Firebase.Analytics.Parameter[parameters.Length / 2];
            for (int i = 0; i < par.Length; ++i)
                par[i] = new Firebase.Analytics.Parameter(parameters[i * 2], parameters[i * 2 + 1]);
            Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName, par);
        }
        else
        {
            // With null parameters, the bare event name is logged.
            Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName);
        }
    }
    
    private static void SendUnityEvent(string eventName, string[] parameters = null)
    {
        if (parameters == null)
        {
            UnityEngine.Analytics.Analytics.CustomEvent(eventName);
        }
        else
        {
            // Dictionary.Add throws on a repeated key, so each key may appear only once in the
            // array.
            Dictionary<string, object> par = new Dictionary<string, object>();
            for (int i = 0; i < parameters.Length / 2; ++i)
                par.Add(parameters[i * 2], parameters[i * 2 + 1]);
            UnityEngine.Analytics.Analytics.CustomEvent(eventName, par);
        }
    }
    
    private static void SendAppsFlyerEvent(string eventName, string[] parameters = null)
    {
        // Unlike the other senders, this one always sends, using an empty dictionary when
        // parameters is null.
        Dictionary<string, string> par = new Dictionary<string, string>();
        int count = 0;
        if (parameters != null)
            count = parameters.Length / 2;
        for (int i = 0; i < count; ++i)
            par.Add(parameters[i * 2], parameters[i * 2 + 1]);
        AppsFlyer.trackRichEvent(eventName, par);
    }
    
    private static void SendFacebookEvent(string eventName, string[] parameters = null)
    {
        // Facebook events are dropped, not queued, until the Facebook SDK reports that it is
        // initialized.
        if (Facebook.Unity.FB.IsInitialized)
        {
            if (parameters != null)
            {
                var param = new Dictionary<string, object>();
                for (int i = 0; i < parameters.Length / 2; ++i)
                    param.Add(parameters[i * 2], parameters[i * 2 + 1]);
                Facebook.Unity.FB.LogAppEvent(eventName, parameters: param);
            }
            else
            {
                Facebook.Unity.FB.LogAppEvent(eventName);
            }
        }
    }
    
    public static void UpdateUserProperties()
    {
        // Values become strings by concatenation, so the two bools are sent as "True" or "False".
        Firebase.Analytics.FirebaseAnalytics.SetUserProperty("last_level", "" + DataManager.Data.lastLevel);
        Firebase.Analytics.FirebaseAnalytics.SetUserProperty("last_played_level", "" + DataManager.Data.lastPlayedLevel);
        Firebase.Analytics.FirebaseAnalytics.SetUserProperty("sound", "" + DataManager.Data.soundOn);
        Firebase.Analytics.FirebaseAnalytics.SetUserProperty("music", "" + DataManager.Data.musicOn);
    }
}
