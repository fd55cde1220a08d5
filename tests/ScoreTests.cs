/*
 * Checks the score view: saving the best score, unlocking achievements, the doubled-coins ad
 * offer, sharing, and reporting to the leaderboard once signed in.
 */
using Xunit;

public class ScoreTests
{
    private const string Prefs = "BestScore=80 TotalCurrency=150";

    [Fact]
    public void A_new_record_is_saved_and_the_ad_doubles_the_coins()
    {
        // Going from a best of 80 to 120 crosses only the 100 achievement. The ad then adds the
        // game's 15 coins again: 150 + 15 = 165.
        var run = new Run(Prefs, "set LastScore 120", "set LastGameCurrency 15", "set TotalGamesPlayed 4",
            "show ScoreView", "look", "tap AddCoinsAd doubleCoinButton", "look", "tap ShareMedia");
        Assert.Contains("UnlockAchievement(achievement_score_100)", run.After(4));
        // Splitting into two pieces means UnlockAchievement appears exactly once in the whole run.
        Assert.Equal(2, run.Output.Split("UnlockAchievement").Length);
        // Without signing in, no score is reported.
        Assert.DoesNotContain("reportScore", run.Output);
        Assert.Equal("bestScore: UILabel \"BEST 120\", Localize", run.Line(5, "bestScore"));
        Assert.Equal("newBestScoreLabel", run.Line(5, "newBestScoreLabel"));
        Assert.Equal("doubleCoinButton", run.Line(5, "doubleCoinButton"));
        Assert.Equal("characterSprite: UI2DSprite character0", run.Line(5, "characterSprite"));
        Assert.Contains("logEventGoogleAnalytics(CoinsBalanceChange, Rewarded2+15, 165)", run.After(6));
        Assert.Equal("totalCoins: UILabel \"165\"", run.Line(7, "totalCoins"));
        Assert.Equal("doubleCoinButton (inactive)", run.Line(7, "doubleCoinButton"));
        Assert.Matches(@"startShareIntent\(, (I just scored 120 points!|New score: 120. Can you beat it\?)\)", run.After(8));
        Assert.Equal("BestScore=120\nTotalCurrency=165\nTotalGamesPlayed=4\n", run.Prefs);
    }

    [Fact]
    public void Each_achievement_crossed_by_the_score_is_unlocked()
    {
        var run = new Run("BestScore=10", "set LastScore 160", "show ScoreView");
        // From 10 to 160, every threshold up to 150 is crossed, but not 500 or 1000.
        foreach (var score in new[] { 20, 50, 75, 100, 150 })
            Assert.Contains($"UnlockAchievement(achievement_score_{score})", run.After(2));
        Assert.DoesNotContain("achievement_score_500", run.After(2));
        Assert.DoesNotContain("achievement_score_1000", run.After(2));
    }

    [Fact]
    public void The_double_coin_offer_needs_the_right_game_count_and_coins()
    {
        // The offer shows at 5 games, hides at 6, and hides when the game earned no coins. Showing
        // ScoreBannerView in between means ScoreView is shown again with the new values.
        var run = new Run(Prefs, "set LastGameCurrency 15", "set TotalGamesPlayed 6", "show ScoreView", "look doubleCoinButton",
            "set TotalGamesPlayed 5", "show ScoreBannerView", "show ScoreView", "look doubleCoinButton",
            "set LastGameCurrency 0", "show ScoreBannerView", "show ScoreView", "look doubleCoinButton");
        Assert.Equal("doubleCoinButton (inactive)", run.Line(4, "doubleCoinButton"));
        Assert.Equal("doubleCoinButton", run.Line(8, "doubleCoinButton"));
        Assert.Equal("doubleCoinButton (inactive)", run.Line(12, "doubleCoinButton"));
    }

    [Fact]
    public void A_record_is_reported_when_signed_in()
    {
        // Saying yes signs in, so the record of 120 over the saved 80 is reported and stored under
        // the leaderboard key.
        var run = new Run(Prefs, "show DropDownView", "tap ShowLeaderBoards", "yes", "set LastScore 120", "show ScoreView");
        Assert.Contains("reportScore(120, leaderboard_best_score)", run.After(5));
        Assert.Contains("leaderboard.leaderboard_best_score=120", run.Prefs);
    }
}
