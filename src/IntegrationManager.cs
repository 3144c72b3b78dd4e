using UnityEngine;

/// <summary>
/// Reaches the store's billing and the ad service for the rest of the game.
/// </summary>
public class IntegrationManager : MonoBehaviour
{
    #region PUBLIC DATA MEMBERS

    public static IntegrationManager Instance;

    #endregion

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Buys the product; onSuccess runs only when the store answers paid.
    /// </summary>
    public void PurchaseProduct(string productId, System.Action onSuccess)
    {
        Billing.Purchase(productId, paid => {
            if (paid)
            {
                onSuccess();
            }
        });
    }

    public void RemoveAds()
    {
        PurchaseProduct("remove_ads", () => {
            PlayerPrefs.SetInt("AdsRemoved", 1);
        });
    }

    public void ShowRewardedVideo(System.Action onRewarded)
    {
        Ads.ShowRewarded(onRewarded);
    }
}
