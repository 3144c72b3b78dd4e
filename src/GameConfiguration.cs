using UnityEngine;

/// <summary>
/// Game settings saved between sessions.
/// </summary>
public static class GameConfiguration
{
    public const string zombiesModeKey = "ZombiesMode";

    public static void SetIntegerGameKeyValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
}
