/*
 * Sets up Unity IAP with one non-consumable product (remove ads) and three consumable hint packs,
 * each mapped to a store-specific id for Apple and Google. Start begins initialization.
 * OnInitialized then stores the controller and extension provider, and BuyProduct and
 * RestorePurchases need both of them, so any call before that callback only logs a failure. A
 * purchase goes from BuyProduct to the store and back into ProcessPurchase. ProcessPurchase saves
 * the reward, raises a static event for listeners, sends analytics and returns Complete. The
 * static newPurchaseFlag is set when a purchase is started and cleared after every
 * ProcessPurchase.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using Jalsaro;

[UnitySingleton(UnitySingletonAttribute.Type.CreateOnNewGameObject, false, "")]
public class IAPManager : UnitySingleton<IAPManager>, IStoreListener
{

    /// <summary>
    /// Null until OnInitialized runs; IsInitialized needs both this and extensionProvider to be
    /// set.
    /// </summary>
    private IStoreController storeController;          
    private IExtensionProvider extensionProvider;
 
    /// <summary>
    /// In each group, the first constant is the id that code and ProcessPurchase compare against,
    /// and the IOS/Android constants are the store-specific ids passed in IDs.
    /// </summary>
    private const string PNRemoveAds = "remove_ads";
    private const string PNRemoveAdsIOS = "remove_ads";
    private const string PNRemoveAndroid = "remove_ads";

    private const string PNHint5 = "hint_5";
    private const string PNHint5IOS = "hint_5";
    private const string PNHint5Android = "hint_5";

    private const string PNHint10 = "hint_10";
    private const string PNHint10IOS = "hint_10";
    private const string PNHint10Android = "hint_10";

    private const string PNHint20 = "hint_20";
    private const string PNHint20IOS = "hint_20";
    private const string PNHint20Android = "hint_20";

    static Action<bool> dp;

    /// <summary>
    /// True from InitiatePurchase until the next ProcessPurchase. Only the remove-ads branch reads
    /// it, so a remove-ads transaction that arrives without BuyProduct sends no analytics.
    /// </summary>
    public static bool newPurchaseFlag = false;
    
    /// <summary>
    /// Both events are raised from ProcessPurchase only after the data has been saved; they are
    /// null when nothing is subscribed, hence the checks there.
    /// </summary>
    public static event Action EventRemoveAds;
    public static event Action EventBuyHint;


    private void Start()
    {
        // InitializePurchasing also returns early once initialized, so this check and that one
        // both prevent a second Initialize call.
        if (storeController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Non-consumable, so the store keeps ownership and Apple can restore it. The hint packs
        // below are consumable, so each purchase grants hints again.
        builder.AddProduct(PNRemoveAds, ProductType.NonConsumable, new IDs()
        {
            { PNRemoveAdsIOS, AppleAppStore.Name },
            { PNRemoveAndroid, GooglePlay.Name },
        });

        builder.AddProduct(PNHint5, ProductType.Consumable, new IDs()
        {
            { PNHint5IOS, AppleAppStore.Name },
            { PNHint5Android, GooglePlay.Name },
        });

        builder.AddProduct(PNHint10, ProductType.Consumable, new IDs()
        {
            { PNHint10IOS, AppleAppStore.Name },
            { PNHint10Android, GooglePlay.Name },
        });

        builder.AddProduct(PNHint20, ProductType.Consumable, new IDs()
        {
            { PNHint20IOS, AppleAppStore.Name },
            { PNHint20Android, GooglePlay.Name },
        });

        // Initialization is asynchronous; the result comes back on this object through
        // OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return storeController != null && extensionProvider != null;
    }

    public void BuyRemoveAds()
    {
        BuyProduct(PNRemoveAds);
    }

    public void Buy5Hints()
    {
        BuyProduct(PNHint5);
    }

    public void Buy10Hints()
    {
        BuyProduct(PNHint10);
    }

    public void Buy20Hints()
    {
        BuyProduct(PNHint20);
    }

    /// <summary>
    /// Looks the product up by its generic id. It starts a purchase only when the store is
    /// initialized and the product is available; otherwise it only logs, and no event or callback
    /// follows.
    /// </summary>
    void BuyProduct(string productName)
    {
        if (IsInitialized())
        {
            Product product = storeController.products.WithID(productName);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                storeController.InitiatePurchase(product);
                newPurchaseFlag = true;
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore is attempted only on Apple platforms. Restored transactions return through
        // ProcessPurchase with newPurchaseFlag false.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = extensionProvider.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions(
                result =>
                {
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        storeController = controller;
        extensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
    
    /// <summary>
    /// Compares the product id against the four known ids. An unknown id matches no branch but
    /// still returns Complete, which tells the store the transaction is finished and lets
    /// consumables be bought again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        var productId = args.purchasedProduct.definition.id;
        var metadata = args.purchasedProduct.metadata;

        if (productId == PNRemoveAds)
        {
            // The data is saved before HideBanner and before the event, so listeners read state
            // that is already persisted.
            DataManager.Data.adsRemoved = true;
            DataManager.Save();

            UnitySingleton<Admob>.Instance.HideBanner();
            
            if (EventRemoveAds != null)
            {
                EventRemoveAds();
            }

            if (newPurchaseFlag)
            {
                AnalyticsManager.SendRemoveAdsPurchased(metadata.isoCurrencyCode, metadata.localizedPrice + string.Empty);
            }
        }

        else if (productId == PNHint5)
        {
            DataManager.Data.AddHint(5);
            DataManager.Save();

            if (EventBuyHint != null)
            {
                EventBuyHint();
            }

            // Unlike remove ads, hint analytics are sent whether or not newPurchaseFlag is set.
            AnalyticsManager.SendHint5Purchased(metadata.isoCurrencyCode, metadata.localizedPrice + string.Empty);
        }

        else if (productId == PNHint10)
        {
            DataManager.Data.AddHint(10);
            DataManager.Save();

            if (EventBuyHint != null)
            {
                EventBuyHint();
            }

            AnalyticsManager.SendHint10Purchased(metadata.isoCurrencyCode, metadata.localizedPrice + string.Empty);
        }

        else if (productId == PNHint20)
        {
            DataManager.Data.AddHint(20);
            DataManager.Save();

            if (EventBuyHint != null)
            {
                EventBuyHint();
            }

            AnalyticsManager.SendHint20Purchased(metadata.isoCurrencyCode, metadata.localizedPrice + string.Empty);
        }

        // Reset after every branch, including unknown ids.
        newPurchaseFlag = false;

        return PurchaseProcessingResult.Complete;

    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
}
