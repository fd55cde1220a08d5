/*
 * Checks the main menu's start-up analytics and saved totals, the share button, and the back key's
 * quit confirmation.
 */
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void Starts_with_the_saved_best_score_and_coins()
    {
        var run = new Run("BestScore=80 TotalCurrency=150", "look", "quit");
        Assert.Contains("logScreenGoogleAnalytics(MainMenu)", run.After(0));
        Assert.Equal("bestScore: UILabel \"80\"", run.Line(1, "bestScore"));
        Assert.Equal("totalCoins: UILabel \"150\"", run.Line(1, "totalCoins"));
        Assert.Equal(0, run.ExitCode);
    }

    [Fact]
    public void Shares_and_asks_before_quitting_on_the_back_key()
    {
        var run = new Run("BestScore=80 TotalCurrency=150", "tap ShareMedia", "key escape", "no", "key escape", "yes", "look");
        Assert.Matches(@"startShareIntent\(, (Come and play!|Can you beat my best score\?)\)", run.After(1));
        Assert.Contains("[dialog] Quit:", run.After(2));
        Assert.DoesNotContain("Quit()", run.After(3));
        Assert.Contains("[app] Quit()", run.After(5));
        // Six pieces mean only five prompts were printed: the app quit on yes, and the final look
        // never ran.
        Assert.Equal(6, run.Output.Split("> ").Length);
        Assert.Equal(0, run.ExitCode);
        // Neither sharing nor quitting changes the saved prefs.
        Assert.Equal("BestScore=80\nTotalCurrency=150\n", run.Prefs);
    }
}
