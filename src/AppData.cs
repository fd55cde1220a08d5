/// <summary>
/// The game services' ids.
/// </summary>
public class AppData
{
    public static AppData GetInstance { get; } = new AppData();

    public string iOSLeaderboardId = "leaderboard_best_score";

    /// <summary>
    /// For the scores 20, 50, 75, 100, 150, 500 and 1000, in that order.
    /// </summary>
    public string[] iosAchievements =
    {
        "achievement_score_20", "achievement_score_50", "achievement_score_75", "achievement_score_100",
        "achievement_score_150", "achievement_score_500", "achievement_score_1000"
    };
}
