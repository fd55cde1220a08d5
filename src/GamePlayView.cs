/*
 * Gameplay screen that switches the scene's core logic off when hidden and on when shown. On the
 * very first enable, the logic is switched off instead and the first-time flag is cleared.
 */
#region Using Declarations

using UnityEngine;

#endregion

public class GamePlayView : View
{
    #region Private Fields

    private CoreLogic gamePlayLogic;

    private bool firstTimeActivate;

    #endregion

    #region Unity Methods

    protected override void Awake()
    {
        base.Awake();
        // Finds the core logic once. If none exists, Start logs a warning and the enable and
        // disable steps skip it.
        gamePlayLogic = FindObjectOfType<CoreLogic>();
        firstTimeActivate = true;
    }

    protected override void Start()
    {
        base.Start();
        if (gamePlayLogic == null)
            Debug.LogWarning("There is no GamePlayLogic component attached here...");
    }

    public override void OnDisable()
    {
        base.OnDisable();
        if (gamePlayLogic != null)
            gamePlayLogic.DisableLogic();
    }

    public override void OnEnable()
    {
        base.OnEnable();

        AlleTro.Bridge.logScreenGoogleAnalytics("Gameplay");

        if (gamePlayLogic != null)
            if (firstTimeActivate)
            {
                gamePlayLogic.DisableLogic();
                firstTimeActivate = false;
            }
            else
            {
                gamePlayLogic.EnableLogic();
            }
    }

    #endregion
}
