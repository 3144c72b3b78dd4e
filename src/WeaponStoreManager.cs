using UnityEngine;

/// <summary>
/// Keeps which weapons of the store are unlocked.
/// </summary>
public class WeaponStoreManager : MonoBehaviour
{
    #region EDITOR FIELDS

    [SerializeField]
    private string[] weapons;

    #endregion

    public void UnLockAllWeapons()
    {
        foreach (string weapon in weapons)
        {
            PlayerPrefs.SetInt(weapon, 1);
        }
    }
}
