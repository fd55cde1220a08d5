/*
 * Runs the gem shop view through Run. It checks how coins, an incentivized ad and the roulette add
 * gems, that the coin purchase is greyed out and inert when coins fall short, and how input and
 * animations are suspended and reset. GemsGranted reads each random gem amount from the analytics
 * log and checks the view's reward display against it.
 */
using System.Text.RegularExpressions;
using Xunit;

public class GachaTests
{
    [Fact]
    public void Coins_an_ad_and_the_roulette_grant_gems()
    {
        var run = new Run("TotalCurrency=150 TotalGems=10", "show GachaView", "look", "tap ObtainGemsByCoins", "wait 0.5", "look",
            "tap AdTrigger", "look", "tap GetGemsFromRoulette 30", "look totalGems");
        Assert.Equal("button3: UIButton RGBA(1, 1, 1, 1), UIPlayTween, AnimatedAlpha alpha 1", run.Line(2, "button3"));
        Assert.Equal("costGachaLabel: UILabel \"100\"", run.Line(2, "costGachaLabel"));
        Assert.Contains("[audio] PlayOneShot(giftSound)", run.After(3));
        Assert.Contains("logEventGoogleAnalytics(CoinsBalanceChange, Box-100, 50)", run.After(3));
        // The grant is random, so the running gem total is built from the logged amounts: 10
        // saved, plus the box, plus the ad, plus 30 from the roulette.
        var gems = 10 + GemsGranted(run, 3, 5, "Box");
        Assert.Equal("totalCoins: UILabel \"50\"", run.Line(5, "totalCoins"));
        Assert.Contains("AnimatedAlpha alpha 0", run.Line(5, "button0"));
        Assert.Contains("[ads] ShowIncentivized(Grant-gems)", run.After(6));
        gems += GemsGranted(run, 6, 7, "BoxAd");
        // The ad grant leaves the coin total at 50.
        Assert.Equal("totalCoins: UILabel \"50\"", run.Line(7, "totalCoins"));
        Assert.Equal($"totalGems: UILabel \"{gems + 30}\"", run.Line(9, "totalGems"));
        Assert.Contains($"TotalCurrency=50\nTotalGems={gems + 30}", run.Prefs);
    }

    /// <summary>
    /// Parses the amount logged as source+N after the given tap. For example, Box+15 gives 15, and
    /// the look at the given command must then show x15 with the gems15and30 sprite, because 15 and
    /// 30 share one sprite.
    /// </summary>
    private static int GemsGranted(Run run, int tap, int look, string source)
    {
        // The literal + after the source keeps Box from matching a BoxAd entry.
        var value = int.Parse(Regex.Match(run.After(tap), source + @"\+(\d+)").Groups[1].Value);
        var sprite = value == 5 ? "gems5" : value == 50 ? "gems50" : "gems15and30";
        Assert.Contains(value, new[] { 5, 15, 30, 50 });
        Assert.Equal($"labelValue: UILabel \"x{value}\"", run.Line(look, "labelValue"));
        Assert.Equal("gemSprite: UI2DSprite " + sprite, run.Line(look, "gemSprite"));
        Assert.Equal("animBox: Animator ActiveAnim", run.Line(look, "animBox"));
        return value;
    }

    [Fact]
    public void Without_enough_coins_the_buy_button_is_greyed_and_buys_nothing()
    {
        var run = new Run("TotalCurrency=50 TotalGems=10", "show GachaView", "look button3", "tap ObtainGemsByCoins");
        // Fifty coins is below the cost of 100, so the button is disabled and tinted half grey,
        // and so are its icon and label.
        Assert.Equal("button3: UIButton off RGBA(0.5, 0.5, 0.5, 1), UIPlayTween off, AnimatedAlpha alpha 1", run.Line(2, "button3"));
        Assert.Equal("icon: UI2DSprite RGBA(0.5, 0.5, 0.5, 1)", run.Line(2, "icon"));
        Assert.Equal("label: UILabel \"\" RGBA(0.5, 0.5, 0.5, 1)", run.Line(2, "label"));
        Assert.Equal("tap ObtainGemsByCoins\n", run.After(3));
        Assert.Equal("TotalCurrency=50\nTotalGems=10\n", run.Prefs);
    }

    [Fact]
    public void Input_returns_three_tap_tweens_after_the_animation_and_hiding_resets()
    {
        var run = new Run("", "show GachaView", "tap OtherElementsAnimation", "wait 1", "look GachaView", "wait 0.5", "look GachaView",
            "show MainMenuView", "look GachaView");
        Assert.Equal("GachaView: GachaView, ViewInputController off", run.Line(4, "GachaView"));
        Assert.Equal("GachaView: GachaView, ViewInputController", run.Line(6, "GachaView"));
        Assert.Contains("SetTrigger(DisableAnim)", run.After(7));
        Assert.Equal("GachaView: GachaView, ViewInputController off (inactive)", run.Line(8, "GachaView"));
        Assert.Equal("particleSprite: scale (0, 0, 0)", run.Line(8, "particleSprite"));
        Assert.Equal("tweenScaleLabelTap: TweenScale at start", run.Line(8, "tweenScaleLabelTap"));
    }
}
