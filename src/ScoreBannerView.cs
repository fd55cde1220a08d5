/*
 * Banner slot that, when shown after at least one game this session, activates only the first
 * banner reporting itself available. It hides all banners when hidden.
 */
#region Using Declarations

using UnityEngine;

#endregion

public class ScoreBannerView : View
{
    #region Public Properties

    [Space(30.0f)] public Banner[] banners;

    #endregion

    #region Unity Methods

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void OnDisable()
    {
        base.OnDisable();

        for (var i = 0; i < banners.Length; i++)
            banners[i].gameObject.SetActive(false);
    }

    public override void OnEnable()
    {
        // E.g. with banner A unavailable and B and C available, only B appears.
        if (GameDataSingleton.GetInstance.GamesPlayedSession > 0)
            for (var i = 0; i < banners.Length; i++)
                if (banners[i].CheckIfIsAvailable())
                {
                    banners[i].gameObject.SetActive(true);
                    break;
                }
    }

    #endregion
}
