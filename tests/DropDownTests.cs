/*
 * Drives the drop-down menu through the Run harness. It checks the sound toggle, purchase restore,
 * rate and leaderboard buttons, and that a saved sound setting applies when the view is first
 * shown. Indexes passed to Line and After count commands from 1, so each assertion reads what one
 * command printed.
 */
using Xunit;

public class DropDownTests
{
    [Fact]
    public void Sound_store_rate_and_leaderboards_with_sign_in()
    {
        // The leaderboard holds 200 against a saved best of 80, so signing in at command 10 raises
        // the best score. Audio is switched off at command 3 and on again at command 16.
        var run = new Run("BestScore=80 TotalCurrency=150 leaderboard.leaderboard_best_score=200",
            "show DropDownView", "look", "tap SwitchAudio", "look soundUISprite", "tap RestorePurchases", "tap RateUs",
            "tap ShowLeaderBoards", "no", "tap ShowLeaderBoards", "yes", "tap ShowLeaderBoards", "look MainMenuView",
            "show GachaView", "tap ObtainGemsByCoins", "show DropDownView", "tap SwitchAudio", "look soundUISprite");
        Assert.Equal("dropDownAndroid: DropDown", run.Line(2, "dropDownAndroid"));
        Assert.Equal("sound (inactive)", run.Line(2, "sound"));
        Assert.Equal("soundUISprite: UI2DSprite soundOnSprite", run.Line(2, "soundUISprite"));
        Assert.Equal("soundUISprite: UI2DSprite soundOffSprite", run.Line(4, "soundUISprite"));
        Assert.Contains("[bridge] restorePurchases()", run.After(5));
        Assert.Contains("[rate] RateIfNetworkAvailable()", run.After(6));
        Assert.Contains("[dialog] Leaderboard:", run.After(7));
        // Declining the sign-in dialog prints nothing but the echo.
        Assert.Equal("no\n", run.After(8));
        Assert.Contains("[bridge] showLeaderboard(leaderboard_best_score)", run.After(10));
        // Once signed in, a third tap opens the leaderboard directly, with no dialog.
        Assert.Equal("tap ShowLeaderBoards\n[bridge] showLeaderboard(leaderboard_best_score)\n", run.After(11));
        Assert.Equal("bestScore: UILabel \"200\"", run.Line(12, "bestScore"));
        // With audio off, the coin purchase plays no sound.
        Assert.DoesNotContain("PlayOneShot", run.After(14));
        Assert.Equal("soundUISprite: UI2DSprite soundOnSprite", run.Line(17, "soundUISprite"));
        Assert.Contains("BestScore=200", run.Prefs);
        Assert.Contains("IsAudioEnabled=1", run.Prefs);
    }

    [Fact]
    public void The_saved_sound_setting_applies_at_start()
    {
        var run = new Run("IsAudioEnabled=0", "show DropDownView", "look soundUISprite", "look GameData");
        Assert.Equal("soundUISprite: UI2DSprite soundOffSprite", run.Line(2, "soundUISprite"));
        Assert.Contains("AudioSource muted", run.Line(3, "GameData"));
    }
}
