using UnityEngine;

/// <summary>
/// Main menu actions that need more than the confirmation dialog.
/// </summary>
public class MainMenuController : MonoBehaviour
{
    #region EDITOR FIELDS

    /// <summary>
    /// Cash given for each rewarded video watched.
    /// </summary>
    [SerializeField]
    private int cashReward;

    #endregion

    public void watchVideoOnClick()
    {
        IntegrationManager.Instance.ShowRewardedVideo(() => {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + cashReward);
        });
    }
}
