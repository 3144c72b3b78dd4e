/*
 * Keeps the most recently awakened instance in a static field for other scripts to reach; marking
 * the mission complete shows its panel and adds one to the saved LevelsCleared count.
 */
using UnityEngine;

/// <summary>
/// Controls the state of the level being played.
/// </summary>
public class GameController : MonoBehaviour
{
    #region EDITOR FIELDS

    [SerializeField]
    private GameObject missionCompletedPanel;

    #endregion

    #region PUBLIC DATA MEMBERS

    public static GameController instance;

    #endregion

    void Awake()
    {
        instance = this;
    }

    public void setMissionCompleted()
    {
        missionCompletedPanel.SetActive(true);
        PlayerPrefs.SetInt("LevelsCleared", PlayerPrefs.GetInt("LevelsCleared") + 1);
    }
}
