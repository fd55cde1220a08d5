/*
 * Checks which views enable the gameplay logic, and which banner the score banner view picks.
 */
using Xunit;

public class SceneTests
{
    [Fact]
    public void Gameplay_logic_runs_only_while_shown_after_the_first_enable()
    {
        var run = new Run("", "look CoreLogic", "show GamePlayView", "look CoreLogic", "show NoadsView", "look CoreLogic");
        // Before the gameplay view is shown, the logic component is disabled.
        Assert.Equal("CoreLogic: CoreLogic off", run.Line(1, "CoreLogic"));
        Assert.Contains("logScreenGoogleAnalytics(Gameplay)", run.After(2));
        Assert.Equal("CoreLogic: CoreLogic", run.Line(3, "CoreLogic"));
        Assert.Equal("CoreLogic: CoreLogic off", run.Line(5, "CoreLogic"));
    }

    [Fact]
    public void Banners_show_the_first_available_after_a_game_this_session()
    {
        // No game has been played this session at command 2, so no banner shows. After one game,
        // banner0 is chosen at 150 coins; at 50 coins it is skipped for banner1.
        var run = new Run("TotalCurrency=150", "show ScoreBannerView", "look", "set GamesPlayedSession 1", "show CrossPromoView",
            "show ScoreBannerView", "look", "show MainMenuView", "look ScoreBannerView", "set TotalCurrency 50", "show ScoreBannerView", "look");
        Assert.Equal("banner0: Banner (inactive)", run.Line(2, "banner0"));
        Assert.Equal("banner1: Banner (inactive)", run.Line(2, "banner1"));
        Assert.Equal("banner0: Banner", run.Line(6, "banner0"));
        Assert.Equal("banner1: Banner (inactive)", run.Line(6, "banner1"));
        // Switching to the main menu deactivates the shown banner.
        Assert.Equal("banner0: Banner (inactive)", run.Line(8, "banner0"));
        Assert.Equal("banner0: Banner (inactive)", run.Line(11, "banner0"));
        Assert.Equal("banner1: Banner", run.Line(11, "banner1"));
    }
}
