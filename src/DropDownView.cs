/*
 * Settings drop-down panel that toggles music, restores purchases, opens the rating prompt, and
 * either shows the leaderboard or asks the player to log in first. The Android drop-down object is
 * shown on Awake and OnEnable and hidden on OnDisable. Every enable also resets the drop-down and
 * refreshes the sound icon. Audio state lives in the shared game data singleton and its audio
 * manager. After a change, the icon is always read back from the manager's mute flag.
 */
#region Using Declarations

using UnityEngine;

#endregion

public class DropDownView : View
{
    #region Unity Methods

    [Header("Propiedades de DropDownView")] public UI2DSprite soundUISprite;

    public Sprite soundOnSprite;
    public Sprite soundOffSprite;
    public DropDown dropDownAndroid;
    public DropDown dropDownIOS;

    protected override void Awake()
    {
        base.Awake();

        dropDownAndroid.gameObject.SetActive(true);
    }

    public override void OnDisable()
    {
        base.OnDisable();

        dropDownAndroid.gameObject.SetActive(false);
    }

    public override void OnEnable()
    {
        base.OnEnable();

        dropDownAndroid.gameObject.SetActive(true);
        dropDownAndroid.Reset();
        SwitchAudioSprites();
    }

    #endregion

    /// <summary>
    /// Flips the stored flag between 0 and 1 and calls the audio manager with the matching
    /// argument. It then saves and redraws the icon from the manager's mute state rather than from
    /// the flag.
    /// </summary>
    public void SwitchAudio()
    {
        if (GameDataSingleton.GetInstance.IsAudioEnabled == 0)
        {
            GameDataSingleton.GetInstance.audioManager.SwitchOnOffMusic(false);
            GameDataSingleton.GetInstance.IsAudioEnabled = 1;
        }
        else
        {
            GameDataSingleton.GetInstance.audioManager.SwitchOnOffMusic();
            GameDataSingleton.GetInstance.IsAudioEnabled = 0;
        }

        GameDataSingleton.GetInstance.SaveData();
        SwitchAudioSprites();
    }

    public void RestorePurchases()
    {
        // Skipped off mobile, or while the bridge is not connected or the store is not loaded.
        if (AppEventHandler.isiOSorAndroid && AlleTro.Bridge.IsConnected && AlleTro.Bridge.IsStoreLoaded)
            AlleTro.Bridge.restorePurchases();
    }

    public void RateUs()
    {
        if (AppEventHandler.isiOSorAndroid)
            UniRate.Instance.RateIfNetworkAvailable();
    }

    public void ShowLeaderBoards()
    {
        if (GameDataSingleton.GetInstance.GameCenterAuth)
        {
            AlleTro.Bridge.showLeaderboard(AppData.GetInstance.iOSLeaderboardId);
        }
        else
        {
            var dialog = AlleTro.Dialog.Create("Leaderboard", "You are not logged in Google Play to see the leaderboards. Do you want to login now?", "Yes", "No");
            dialog.OnComplete += OnDialogComplete;
        }
    }

    /// <summary>
    /// On Yes, resets the connection attempt counter and flags the leaderboard to be shown, then
    /// starts Game Center initialisation.
    /// </summary>
    private void OnDialogComplete(bool result)
    {
        if (result)
        {
            GameDataSingleton.GetInstance.PlayerConnectionAttemps = 0;
            GameDataSingleton.GetInstance.ShouldShowLeaderboard = true;
            AlleTro.Bridge.initGameCenterManager();
        }
    }


    #region Other

    private void SwitchAudioSprites()
    {
        if (GameDataSingleton.GetInstance.audioManager.AudioMute)
            soundUISprite.sprite2D = soundOffSprite;
        else
            soundUISprite.sprite2D = soundOnSprite;
    }

    #endregion
}
