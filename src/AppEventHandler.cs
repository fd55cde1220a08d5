/*
 * Subscribes in Awake to the bridge's sign-in and score-loaded events. After sign-in it records
 * the authentication, shows the leaderboard and clears the flag if ShouldShowLeaderboard is set,
 * then requests the player's stored score. A loaded score above BestScore replaces it, is saved,
 * and is posted as onscoreloaded; an equal or lower score changes nothing.
 */
#region Using Declarations

using UnityEngine;

#endregion

/// <summary>
/// Receives the native bridge's sign-in events.
/// </summary>
public class AppEventHandler : MonoBehaviour
{
    public static bool isiOSorAndroid =>
        Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;

    #region Unity Methods

    private void Awake()
    {
        AlleTro.Bridge.onPlayerAuthenticated += OnPlayerAuthenticated;
        AlleTro.Bridge.onPlayerScoreLoaded += OnPlayerScoreLoaded;
    }

    #endregion

    private void OnPlayerAuthenticated()
    {
        GameDataSingleton.GetInstance.GameCenterAuth = true;
        if (GameDataSingleton.GetInstance.ShouldShowLeaderboard)
        {
            AlleTro.Bridge.showLeaderboard(AppData.GetInstance.iOSLeaderboardId);
            GameDataSingleton.GetInstance.ShouldShowLeaderboard = false;
        }

        AlleTro.Bridge.loadPlayerScore(AppData.GetInstance.iOSLeaderboardId);
    }

    private void OnPlayerScoreLoaded(int score)
    {
        if (score > GameDataSingleton.GetInstance.BestScore)
        {
            GameDataSingleton.GetInstance.BestScore = score;
            GameDataSingleton.GetInstance.SaveData();
            NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.onscoreloaded));
        }
    }
}
