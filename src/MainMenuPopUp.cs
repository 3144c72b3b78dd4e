using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Single confirmation dialog reused for every menu option; each option rewrites its texts and
/// button actions.
/// </summary>
public class MainMenuPopUp : MonoBehaviour
{
    #region EDITOR FIELDS

    /// <summary>
    /// All editor fields must be assigned; Start and SetPopUpDetails use them without null checks.
    /// </summary>
    [SerializeField]
    private Text headingText;
    [SerializeField]
    private Text instructionText;
    [SerializeField]
    private Button positiveButton;
    [SerializeField]
    private Button negativeButton;
    [SerializeField]
    private GameObject Dialog;
    #endregion


    #region PUBLIC DATA MEMBERS

    public static MainMenuPopUp instance;

    #endregion
    void Start()
    {
        // The dialog starts hidden regardless of its state in the scene.
        if (Dialog.activeSelf)
        {
            Dialog.SetActive(false);
        }

        // A second copy removes only this component, not its GameObject, and still goes on to add
        // listeners below.
        if (instance != null)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
        

        // These default close listeners are cleared from both buttons by the first ResetPopup.
        positiveButton.onClick.AddListener(() => PositiveButtonCallBack());
        negativeButton.onClick.AddListener(() => NegativeButtonCallBack());
    }

    /// <summary>
    /// This function used to control the popup.It comprises like heading , instruction, actions according to their need.
    /// </summary>
    /// <param name="popUpName">An unique name given to game obejct</param>
    /// <param name="heading">Heading for popup</param>
    /// <param name="positiveButtonText">Button text for Positive Button</param>
    /// <param name="negativeButtonText">Button text for Negative Button</param>
    /// <param name="instruction">Instruction text</param>
    /// <param name="positiveCall">Actions for positive node.</param>
    /// <param name="negativeCall">Actions for negative node.</param>
    public void SetPopUpDetails(string popUpName, string heading, string positiveButtonText, string negativeButtonText, string instruction, System.Action positiveCall, System.Action negativeCall)
    {

        //Reset the popup.
        ResetPopup();
        
        //Set the name
        gameObject.name = popUpName;

        //Set Heading.
        headingText.text = heading;

        //Set instruction
        instructionText.text = instruction;

        //Set postitive button text
        positiveButton.GetComponentInChildren<Text>().text = positiveButtonText;

        //Set negative button text
        negativeButton.GetComponentInChildren<Text>().text = negativeButtonText;




        // A null action falls back to just closing the dialog.
        if (positiveCall != null)
        {
            positiveButton.onClick.AddListener(() => positiveCall());
        }
        else
        {
            positiveButton.onClick.AddListener(()=>PositiveButtonCallBack());
        }

        // ResetPopup cleared the negative button too, so only this popup's negative action runs.
        if (negativeCall != null)
        {
            negativeButton.onClick.AddListener(() => negativeCall());
        }
        else
        {
            negativeButton.onClick.AddListener(()=>NegativeButtonCallBack());
        }

        // Shown only after texts and listeners are all in place.
        Dialog.SetActive(true);

    }

    void PositiveButtonCallBack()
    {
        Dialog.SetActive(false);
    }

    public void NegativeButtonCallBack()
    {
        Dialog.SetActive(false);
    }

    public void ResetPopup()
    {
        //Remove all listeners from the positive button
        positiveButton.onClick.RemoveAllListeners();
        //Remove all listeners from the negative button
        negativeButton.onClick.RemoveAllListeners();
        //Show the positive button again, in case the last popup hid it
        positiveButton.gameObject.SetActive(true);
    }

    #region DIALOG OPTIONS
    /// <summary>
    /// Each option closes the dialog itself inside its positive action, since the supplied action
    /// replaces the default close.
    /// </summary>
    public void RemoveAds(System.Action positiveCall)
    {
        //Set the ads free popup
        SetPopUpDetails("Remove Ads", "Remove Ads", "Yes", "No", "Do you want to purchase Ads free version ?", () => {
            // The caller's action runs before the dialog closes.
            positiveCall();
            Dialog.SetActive(false);
        }, null);
    }

    public void RemoveAds()
    {
        //Set the ads free popup
        SetPopUpDetails("Remove Ads", "Remove Ads", "Yes", "No", "Do you want to purchase Ads free version ?", () => {
            IntegrationManager.Instance.RemoveAds();
            Dialog.SetActive(false);
        }, null);
    }

    public void UnlockAll(System.Action positiveCall)
    {
        //Set the unlock all popup
        SetPopUpDetails("Unlock All", "Unlock All", "Yes", "No", "Do you want to Unlock all levels and characters ?", () => {
            positiveCall();
            Dialog.SetActive(false);
        }, null);
    }

    public void PrivcyPolicy(System.Action positiveCall)
    {
        //Set the privacy popup
        SetPopUpDetails("Privacy Policy", "Privacy Policy", "Yes", "No", "Do you want to review our Privcy Policy ?", () => {
            positiveCall();
            Dialog.SetActive(false);
        }, null);
    }

    public void PrivcyPolicy()
    {
        //Set the privacy popup
        SetPopUpDetails("Privacy Policy", "Privacy Policy", "Yes", "No", "Do you want to review our Privcy Policy ?", () => {
            // Opens the external browser; the dialog then closes whether or not the page loaded.
            Application.OpenURL("https://privacy.example/home");
            Dialog.SetActive(false);
        }, null);
    }

    public void MoreGames(System.Action positiveCall)
    {
        //Set the more games popup
        SetPopUpDetails("More Games", "More Games", "Yes", "No", "Do you want to try more games from our store ?", () => {
            positiveCall();
            Dialog.SetActive(false);
        }, null);
    }

    public void MoreGames()
    {
        //Set the more games popup
        SetPopUpDetails("More Games", "More Games", "Yes", "No", "Do you want to try more games from our store ?", () => {
            Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
            Dialog.SetActive(false);
        }, null);
    }

    public void Rateus(System.Action positiveCall)
    {
        //Set the rate us popup
        SetPopUpDetails("Rate Us", "Rate Us", "Yes", "No", " Share your valuable feedback with us ?", () => {
            positiveCall();
            Dialog.SetActive(false);
        }, null);
    }

    public void Rateus()
    {
        //Set the rate us popup
        SetPopUpDetails("Rate Us", "Rate Us", "Yes", "No", " Share your valuable feedback with us ?", () => {
            // Builds the store link from this app's own bundle identifier.
            Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.identifier);
            Dialog.SetActive(false);
        }, null);
    }

    public void Exit(System.Action positiveCall)
    {
        //Set the exit popup
        SetPopUpDetails("Exit", "Exit", "Yes", "No", " Sure! you want to quit ?", () => {
            positiveCall();
            Dialog.SetActive(false);
        }, null);
    }

    public void WatchVideo(System.Action positiveCall)
    {
        //Set the watch ad popup
        SetPopUpDetails("Watch Ad", "Watch Ad", "Yes", "No", "Watch ad to get extra cash to Unlock all levels and characters ?", () => {
            positiveCall();
            Dialog.SetActive(false);
        }, null);
    }

    public void DoubleReward(System.Action positiveCall)
    {
        //Set the double reward popup
        SetPopUpDetails("Double Reward", "Double Reward", "Yes", "No", "You want to watch ad to double your reward ?", () => {
            positiveCall();
            Dialog.SetActive(false);
        }, null);
    }

    public void FreeGrenades(System.Action positiveCall)
    {
        //Set the free grenades popup
        SetPopUpDetails("Watch Ad", "Watch Ad", "Yes", "No", "You want to watch ad to get free Grenades ?", () => {
            positiveCall();
            Dialog.SetActive(false);
        }, null);
    }

    /// <summary>
    /// Only an acknowledgement is offered: the positive button is hidden after setup.
    /// </summary>
    public void ZombiesMode()
    {
        //Set the locked mode popup
        SetPopUpDetails("Sorry", "Sorry", "OK", "No", "This mode is locked! \n You have to complete atleast 5 levels of Survival mode to unlock this mode. ", null, null);
        // ResetPopup shows it again for the next popup.
        positiveButton.gameObject.SetActive(false);
    }

    public void PurchaseMode()
    {
        //Purchase the zombie mode
        IntegrationManager.Instance.PurchaseProduct("zombie_mode", () => {
            // Runs only from the purchase success callback; the unlock is saved before the dialog
            // closes.
            OnPurchased("zombie_mode");
            Dialog.SetActive(false);
        });
    }

    void OnPurchased(string sku)
    {
        if (sku.Equals("zombie_mode"))
        {
            // Persists the unlock through GameConfiguration with the value 1.
            GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.zombiesModeKey, 1);
        }
    }

    public void WatchVideo()
    {
        //Set the watch ad popup
        SetPopUpDetails("Watch Ad", "Watch Ad", "Yes", "No", "Watch ad to get extra cash to Unlock all levels and characters ?", () => {
            // Closes first, then finds the menu controller by search each time; it must exist in
            // the scene.
            Dialog.SetActive(false);
            FindObjectOfType<MainMenuController>().watchVideoOnClick();
        }, null);
    }
    #endregion
}
