/*
 * End-of-game score screen that shows the last and best scores, the coins earned and the total,
 * and the selected character. It also offers a rewarded ad to double the game's coins. OnEnable
 * decides whether to show the double-coins button and replays the character tweens. When the last
 * score beats the best, it unlocks achievements, saves the new best and reports it if signed in.
 * The ad flow hides the button and waits for the ongrantcoins notification, which adds the last
 * game's coins once more.
 */
#region Using Declarations

using I2.Loc;
using UnityEngine;

#endregion

public class ScoreView : View
{
    #region Unity Methods

    [Header("Propiedades de Score View")] public UILabel bestScore;

    public UILabel lastScore;
    public UILabel totalCoins;
    public UILabel currentCoins;
    public GameObject newBestScoreLabel;

    public CharactersManager characterManager;
    public UI2DSprite characterSprite;

    public GameObject doubleCoinButton;

    public TweenPosition doubleCoinButtonTweenPosition;
    public TweenRotation doubleCoinButtonTweenRotation;

    public TweenScale characterTweenScale;
    public TweenScale characterShadowTweenScale;

    [Header("Audio de adquirir monedas")] public AudioClip grantCoinsInitAClip;

    public AudioClip grantCoinsLoopAClip;
    private AudioSource loopCoins;

    [Header("Share media")] public string[] mediaMessage00;

    public string[] mediaMessage01;
    public int gamesBetweenAds;
    private int currentGamesPlayed;

    protected override void Awake()
    {
        base.Awake();
        // Both listeners live from Awake to OnDestroy, so grants and score loads are handled while
        // the view is hidden.
        NotificationCenter.defaultCenter.addListener(OnScoreLoadedFromGameCenter, NotificationTypes.onscoreloaded);
        NotificationCenter.defaultCenter.addListener(AddCoins, NotificationTypes.ongrantcoins);
        currentGamesPlayed = 0;
    }

    private void OnDestroy()
    {
        NotificationCenter.defaultCenter.removeListener(OnScoreLoadedFromGameCenter, NotificationTypes.onscoreloaded);
        NotificationCenter.defaultCenter.removeListener(AddCoins, NotificationTypes.ongrantcoins);
    }

    public override void OnDisable()
    {
        base.OnDisable();

        // A looping coin sound, if one exists, is destroyed immediately when the screen hides.
        if (loopCoins != null)
        {
            loopCoins.volume = 0.4f;
            DestroyImmediate(loopCoins.gameObject);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();

        #region Analytics

        // Skipped while EnabledTimes is 1 or less; otherwise logs the last game's coins as a
        // gameplay balance change.
        if (EnabledTimes > 1)
        {
            AlleTro.Bridge.logScreenGoogleAnalytics("Score");
            AlleTro.Bridge.logEventGoogleAnalytics("CoinsBalanceChange",
                "Gameplay+" + GameDataSingleton.GetInstance.LastGameCurrency.ToString(),
                GameDataSingleton.GetInstance.TotalCurrency.ToString());
        }

        #endregion

        // The button appears when the total game count leaves remainder 1 modulo 3 or modulo 4 and
        // the last game earned coins. Games 1, 4, 5, 7 and 9 qualify; games 2, 3, 6 and 8 do not.
        if (GameDataSingleton.GetInstance.TotalGamesPlayed % 3 == 1 ||
            GameDataSingleton.GetInstance.TotalGamesPlayed % 4 == 1)
        {
            if (GameDataSingleton.GetInstance.LastGameCurrency != 0)
            {
                doubleCoinButton.SetActive(true);
                // Rewinding the position tween before playing lets the button slide in again on
                // every showing.
                doubleCoinButtonTweenPosition.ResetToBeginning();
                doubleCoinButtonTweenPosition.PlayForward();
                doubleCoinButtonTweenRotation.PlayForward();
            }
            else
            {
                doubleCoinButton.SetActive(false);
            }
        }
        else
        {
            doubleCoinButton.SetActive(false);
        }

        characterTweenScale.ResetToBeginning();
        characterShadowTweenScale.ResetToBeginning();

        characterTweenScale.PlayForward();
        characterShadowTweenScale.PlayForward();

        newBestScoreLabel.SetActive(false);
        // The selected character index is used directly into the manager's selection sprites.
        characterSprite.sprite2D = characterManager.selectionCharacters[GameDataSingleton.GetInstance.SelectedCharacter];

        bestScore.text = string.Empty;
        lastScore.text = string.Empty;

        // The label is set to the localized BEST term, then the best score is appended after a
        // space.
        bestScore.GetComponent<Localize>().SetTerm("BEST");
        bestScore.text += " " + GameDataSingleton.GetInstance.BestScore.ToString();

        lastScore.text = GameDataSingleton.GetInstance.LastScore.ToString();
        totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();
        currentCoins.text = GameDataSingleton.GetInstance.LastGameCurrency.ToString();

        // Achievements are checked before BestScore is overwritten, because each threshold
        // compares the old best with the last score.
        if (GameDataSingleton.GetInstance.LastScore > GameDataSingleton.GetInstance.BestScore)
        {
            CheckAchievements();

            newBestScoreLabel.SetActive(true);
            GameDataSingleton.GetInstance.BestScore = GameDataSingleton.GetInstance.LastScore;
            GameDataSingleton.GetInstance.SaveData();

            Debug.Log("Aqui pongo este BEST SCORE" + GameDataSingleton.GetInstance.BestScore);

            if (GameDataSingleton.GetInstance.GameCenterAuth)
            {
                Debug.Log("Aqui deberia reportar game center BEST SCORE" + GameDataSingleton.GetInstance.BestScore);
                AlleTro.Bridge.reportScore(GameDataSingleton.GetInstance.BestScore,
                    AppData.GetInstance.iOSLeaderboardId);
            }

            // The term is applied again and the new best appended, since BestScore has just
            // changed.
            bestScore.GetComponent<Localize>().SetTerm("BEST");
            bestScore.text += " " + GameDataSingleton.GetInstance.BestScore.ToString();
        }

        // Remembers the game count seen on this showing.
        currentGamesPlayed = GameDataSingleton.GetInstance.TotalGamesPlayed;
    }

    /// <summary>
    /// Unlocks the achievement at each index 0 to 6 whose threshold (20, 50, 75, 100, 150, 500,
    /// 1000) lies above the old best and at or below the last score. E.g. a best of 40 and a last
    /// score of 80 unlock indices 1 and 2. The index advances after every check, so the array
    /// entries map to the thresholds in order.
    /// </summary>
    public void CheckAchievements()
    {
        var indexAchievement = 0;

        if (GameDataSingleton.GetInstance.BestScore < 20 && GameDataSingleton.GetInstance.LastScore >= 20)
            AlleTro.Bridge.UnlockAchievement(AppData.GetInstance.iosAchievements[indexAchievement]);
        indexAchievement++;

        if (GameDataSingleton.GetInstance.BestScore < 50 && GameDataSingleton.GetInstance.LastScore >= 50)
            AlleTro.Bridge.UnlockAchievement(AppData.GetInstance.iosAchievements[indexAchievement]);
        indexAchievement++;

        if (GameDataSingleton.GetInstance.BestScore < 75 && GameDataSingleton.GetInstance.LastScore >= 75)
            AlleTro.Bridge.UnlockAchievement(AppData.GetInstance.iosAchievements[indexAchievement]);
        indexAchievement++;

        if (GameDataSingleton.GetInstance.BestScore < 100 && GameDataSingleton.GetInstance.LastScore >= 100)
            AlleTro.Bridge.UnlockAchievement(AppData.GetInstance.iosAchievements[indexAchievement]);
        indexAchievement++;

        if (GameDataSingleton.GetInstance.BestScore < 150 && GameDataSingleton.GetInstance.LastScore >= 150)
            AlleTro.Bridge.UnlockAchievement(AppData.GetInstance.iosAchievements[indexAchievement]);
        indexAchievement++;

        if (GameDataSingleton.GetInstance.BestScore < 500 && GameDataSingleton.GetInstance.LastScore >= 500)
            AlleTro.Bridge.UnlockAchievement(AppData.GetInstance.iosAchievements[indexAchievement]);
        indexAchievement++;

        if (GameDataSingleton.GetInstance.BestScore < 1000 && GameDataSingleton.GetInstance.LastScore >= 1000)
            AlleTro.Bridge.UnlockAchievement(AppData.GetInstance.iosAchievements[indexAchievement]);
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            var dialog = AlleTro.Dialog.Create("Quit", "Are you sure you want to quit app?", "Yes", "No");
            dialog.OnComplete += OnQuitDialogComplete;
        }
    }

    #endregion

    public void ShareMedia()
    {
        // One random index is used for both message arrays, so they are read as pairs around the
        // score. E.g. index 2 gives mediaMessage00[2], then 37, then mediaMessage01[2].
        var randomIndex = Random.Range(0, mediaMessage00.Length);
        AlleTro.Bridge.startShareIntent(string.Empty,
            mediaMessage00[randomIndex] + GameDataSingleton.GetInstance.LastScore.ToString() + mediaMessage01[randomIndex]);
    }

    private void OnQuitDialogComplete(bool result)
    {
        if (result)
            Application.Quit();
    }

    /// <summary>
    /// Writes bare numbers, without the BEST term used by OnEnable.
    /// </summary>
    private void OnScoreLoadedFromGameCenter(Notification note)
    {
        bestScore.text = GameDataSingleton.GetInstance.BestScore.ToString();
        lastScore.text = GameDataSingleton.GetInstance.LastScore.ToString();
    }

    /// <summary>
    /// Hides the passed button right after requesting the ad, so it cannot be pressed again until
    /// OnEnable decides its state.
    /// </summary>
    public void AddCoinsAd(GameObject button)
    {
        AlleTro.Bridge.logEventGoogleAnalytics("Ads", "Show Video", "rewarded_coins");
        AdsManagerYomob.GetInstance.ShowIncentivized("Grant-coins");
        button.SetActive(false);
    }

    /// <summary>
    /// Adds the last game's coins to the total again, e.g. a total of 100 and 12 earned give 112,
    /// then logs and refreshes both labels. Nothing is saved here.
    /// </summary>
    public void AddCoins(Notification note)
    {
        GameDataSingleton.GetInstance.TotalCurrency =
            GameDataSingleton.GetInstance.TotalCurrency + GameDataSingleton.GetInstance.LastGameCurrency;
        AlleTro.Bridge.logEventGoogleAnalytics("CoinsBalanceChange",
            "Rewarded2+" + GameDataSingleton.GetInstance.LastGameCurrency.ToString(),
            GameDataSingleton.GetInstance.TotalCurrency.ToString());
        totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();
        currentCoins.text = GameDataSingleton.GetInstance.LastGameCurrency.ToString();
    }
}
