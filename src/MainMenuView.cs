/*
 * Main menu screen that shows the best score and coin total from the shared game data. It
 * refreshes the best score when a score-loaded notification arrives, offers a quit confirmation on
 * Escape, and shares a random message.
 */
#region Using Declarations

using UnityEngine;

#endregion

public class MainMenuView : View
{
    #region Unity Methods

    [Header("Propiedades de Main View")] public UILabel bestScore;

    public UILabel totalCoins;
    public string[] mediaMessage;

    protected override void Awake()
    {
        base.Awake();
        // Stays registered until OnDestroy, so score updates arrive even while the menu is hidden.
        NotificationCenter.defaultCenter.addListener(OnScoreLoadedFromGameCenter, NotificationTypes.onscoreloaded);
    }

    private void OnDestroy()
    {
        NotificationCenter.defaultCenter.removeListener(OnScoreLoadedFromGameCenter, NotificationTypes.onscoreloaded);
    }

    public override void OnEnable()
    {
        base.OnEnable();

        AlleTro.Bridge.logScreenGoogleAnalytics("MainMenu");

        bestScore.text = string.Empty;
        bestScore.text = GameDataSingleton.GetInstance.BestScore.ToString();

        totalCoins.text = string.Empty;
        totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();
    }

    private void Update()
    {
        // Checked each frame while the view is enabled, and each press opens a new dialog.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            var dialog = AlleTro.Dialog.Create("Quit", "Are you sure you want to quit app?", "Yes", "No");
            dialog.OnComplete += OnQuitDialogComplete;
        }
    }

    #endregion

    private void OnQuitDialogComplete(bool result)
    {
        if (result)
            Application.Quit();
    }

    public void ShareMedia()
    {
        // Picks one message uniformly from the array and passes an empty first argument.
        AlleTro.Bridge.startShareIntent(string.Empty, mediaMessage[Random.Range(0, mediaMessage.Length)]);
    }

    private void OnScoreLoadedFromGameCenter(Notification note)
    {
        bestScore.text = GameDataSingleton.GetInstance.BestScore.ToString();
    }
}
