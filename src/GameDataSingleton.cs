/*
 * Shares the game's values through the static GetInstance, which Awake sets, so GetInstance is
 * null until this component wakes. The saved integers read and write PlayerPrefs under their
 * property names on every access, with nothing cached here. The other properties live only in
 * memory and reset each run. SaveData only flushes PlayerPrefs to storage.
 */
#region Using Declarations

using UnityEngine;

#endregion

/// <summary>
/// The game's data: the saved values live in PlayerPrefs under their property names, the rest lasts this session.
/// </summary>
public class GameDataSingleton : MonoBehaviour
{
    #region Public Properties

    public AudioManager audioManager;

    public static GameDataSingleton GetInstance { get; private set; }

    public int BestScore { get => PlayerPrefs.GetInt(nameof(BestScore)); set => PlayerPrefs.SetInt(nameof(BestScore), value); }

    public int TotalCurrency { get => PlayerPrefs.GetInt(nameof(TotalCurrency)); set => PlayerPrefs.SetInt(nameof(TotalCurrency), value); }

    public int TotalGems { get => PlayerPrefs.GetInt(nameof(TotalGems)); set => PlayerPrefs.SetInt(nameof(TotalGems), value); }

    public int TotalGamesPlayed { get => PlayerPrefs.GetInt(nameof(TotalGamesPlayed)); set => PlayerPrefs.SetInt(nameof(TotalGamesPlayed), value); }

    public int SelectedCharacter { get => PlayerPrefs.GetInt(nameof(SelectedCharacter)); set => PlayerPrefs.SetInt(nameof(SelectedCharacter), value); }

    /// <summary>
    /// Defaults to 1, so sound stays on until a 0 is stored.
    /// </summary>
    public int IsAudioEnabled { get => PlayerPrefs.GetInt(nameof(IsAudioEnabled), 1); set => PlayerPrefs.SetInt(nameof(IsAudioEnabled), value); }

    public int LastScore { get; set; }

    public int LastGameCurrency { get; set; }

    public int GamesPlayedSession { get; set; }

    public bool GameCenterAuth { get; set; }

    public int PlayerConnectionAttemps { get; set; }

    public bool ShouldShowLeaderboard { get; set; }

    #endregion

    #region Unity Methods

    private void Awake()
    {
        GetInstance = this;
        // Mutes only when IsAudioEnabled is 0; audioManager must already be set when this object
        // wakes.
        audioManager.SwitchOnOffMusic(IsAudioEnabled == 0);
    }

    #endregion

    public void SaveData()
    {
        PlayerPrefs.Save();
    }
}
