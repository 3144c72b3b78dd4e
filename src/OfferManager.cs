using System;
using UnityEngine;


/// <summary>
/// Shows a seasonal sale panel on start, chosen by today's date against a fixed window.
/// </summary>
public class OfferManager : MonoBehaviour
{
    public GameObject xmasPanel;
    public GameObject newYearPanel;
    /// <summary>
    /// Not persisted, so it is false at every Start.
    /// </summary>
    private bool isPurchased;
    // Use this for initialization
    void Start()
    {
        // Up to and including the lower date shows the first panel; after it up to the upper date
        // shows the second; later dates show neither.
        DateTime festivalDateLower = new DateTime(2018, 12, 25);
        DateTime festivalDateUpper = new DateTime(2019, 01, 02);

        if (!isPurchased)
        {
            // If they havent purchased
            if (DateTime.Today <= festivalDateLower)
            {
                // show the Xmas Bundle Pack
                xmasPanel.SetActive(true);
            }
            else if (DateTime.Today > festivalDateLower && DateTime.Today <= festivalDateUpper)
            {
                // On After Xmas and Below New year Eve
                xmasPanel.SetActive(false);
                // Both panels must be assigned even though only one is shown.
                newYearPanel.SetActive(true);
            }
        }
        else
        {
            // Else if purchased 
            return;
        }

    }

    public void OnClickCloseBtn()
    {
        // on Closing the Festival offers
        xmasPanel.SetActive(false);
        newYearPanel.SetActive(false);
    }

    /// <summary>
    /// Buy the god mode purchase !
    /// </summary>
    public void OnClickOnUnlockAllBtnClicked()
    {
        // The dialog's confirm button triggers the purchase; nothing happens if IntegrationManager
        // is absent.
        MainMenuPopUp.instance.UnlockAll(() => {
            if (IntegrationManager.Instance)
            {
                IntegrationManager.Instance.PurchaseProduct("unlock_all", () =>
                {
                    PurchaseSuccessSale();
                });
            }
        });
    }

    void PurchaseSuccessSale()
    {
        // if purchase success for GOD MODE! 
        isPurchased = true;
        IntegrationManager.Instance.RemoveAds();
        // Sets levels cleared to 20 as part of unlocking everything.
        PlayerPrefs.SetInt("LevelsCleared", 20);
        // Requires a WeaponStoreManager in the scene when the purchase completes.
        FindObjectOfType<WeaponStoreManager>().UnLockAllWeapons();
        #region ZOMBIE MODE
        GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.zombiesModeKey, 1);
        #endregion
    }



}
