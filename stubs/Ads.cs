// Stand-in for the ad service, which can't be had here: it has no ad to play.
using UnityEngine;

public static class Ads
{
    /// <summary>
    /// No ad to play: reports the rewarded ad as watched.
    /// </summary>
    public static void ShowRewarded(System.Action onWatched)
    {
        Debug.Log("Ads: no ad to play; the rewarded ad counts as watched");
        onWatched();
    }
}
