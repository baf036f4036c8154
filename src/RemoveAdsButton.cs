/*
 * Hides the remove-ads button once ads are removed, whether they were removed earlier or are
 * bought while it is shown. A click starts the purchase through IAPManager. The purchase event is
 * subscribed only while the button is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalsaro;

public class RemoveAdsButton : MonoBehaviour
{
    private void Awake()
    {
        if(DataManager.Data.adsRemoved)
        {
            gameObject.SetActive(false);
        }
        else
        {
            GetComponent<Button>().onClick.AddListener(OnButtonClicked);
        }
    }

    private void OnButtonClicked()
    {
        // Checks again at click time in case the flag changed after Awake.
        if(!DataManager.Data.adsRemoved)
        {
            Debug.Log("Buy Remove Ads");
            UnitySingleton<IAPManager>.Instance.BuyRemoveAds();
        }
    }

    private void OnEnable()
    {
        IAPManager.EventRemoveAds += OnAdsRemoved;
    }

    private void OnDisable()
    {
        IAPManager.EventRemoveAds -= OnAdsRemoved;
    }

    private void OnAdsRemoved()
    {
        gameObject.SetActive(false);
    }
}
