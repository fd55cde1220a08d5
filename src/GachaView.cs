/*
 * Surprise-box screen that turns coins, or a rewarded ad, into a random gem prize and animates the
 * reveal. Both paths draw from the same weighted table, add the gems to the shared game data, pick
 * a gem sprite by size, start the box animator, and fade out the buttons while they are disabled.
 * The reveal tweens and the delayed return of input run in OtherElementsAnimation. Hiding the view
 * rewinds all tweens, restores button alpha and turns input off again. Showing it re-enables the
 * buttons and greys out the purchase button when coins fall short.
 */
#region Using Declarations

using System.Collections;
using UnityEngine;

#endregion

public class GachaView : View
{
    #region Unity Methods

    [Header("Propiedades de Gacha View")] public UILabel totalCoins;

    public UILabel totalGems;
    public TweenScale tweenScaleLabelEarned;
    public TweenScale tweenScaleSprite;
    public Transform particleSprite;
    public TweenScale tweenScaleLabelValue;
    public TweenScale tweenScaleLabelTap;
    public AnimatedAlpha[] buttonsAnimatedAlpha;
    public UIButton[] buttons;

    public UILabel labelValue;
    public Sprite[] possibleGemsSprite;
    public UI2DSprite gemSprite;
    public Animator animBox;

    public UILabel costGachaLabel;
    public int costGacha;
    public RouletteScript roulette;

    public AudioClip giftSound;

    /// <summary>
    /// Fifteen equally likely slots: a draw gives 5 or 50 with 1/15 chance each, 15 with 9/15, and
    /// 30 with 4/15.
    /// </summary>
    private int[] distributionGems = new int[] {5, 15, 15, 15, 15, 15, 15, 15, 15, 15, 30, 30, 30, 30, 50};

    protected override void Awake()
    {
        base.Awake();

        // Registered in Awake and removed only in OnDestroy, so a gem grant is handled even while
        // the view is disabled.
        NotificationCenter.defaultCenter.addListener(ObtainGemsByAd, NotificationTypes.ongrantgems);
    }

    private void OnDestroy()
    {
        NotificationCenter.defaultCenter.removeListener(ObtainGemsByAd, NotificationTypes.ongrantgems);
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void OnDisable()
    {
        base.OnDisable();

        animBox.SetTrigger("DisableAnim");
        tweenScaleLabelEarned.ResetToBeginning();
        tweenScaleSprite.ResetToBeginning();
        tweenScaleLabelValue.ResetToBeginning();
        tweenScaleLabelTap.ResetToBeginning();

        particleSprite.localScale = Vector3.zero;

        StopCoroutine(ButtonAlphaCoroutine());
        SetButtonAnimatedAlpha(1.0f);

        GetComponent<ViewInputController>().enabled = false;
    }

    public override void OnEnable()
    {
        base.OnEnable();

        // Analytics are skipped while EnabledTimes is 1 or less.
        if (EnabledTimes > 1)
            AlleTro.Bridge.logScreenGoogleAnalytics("PreSurpriseBox");

        SetButtonAnimatedAlpha(1.0f);
        SetActiveAlphaButtons(true);

        UpdateTextLabels();

        // Button 3 is the coin purchase. With a cost of 100 and 80 coins, it takes the disabled
        // colour on itself, its first child sprite and its second child label, and loses both its
        // click and its UIPlayTween. Otherwise all of these are reset to white and enabled. This
        // relies on that child order.
        if (GameDataSingleton.GetInstance.TotalCurrency < costGacha)
        {
            buttons[3].defaultColor = buttons[3].disabledColor;
            buttons[3].UpdateColor(true);

            buttons[3].transform.GetChild(0).GetComponent<UI2DSprite>().color = buttons[3].disabledColor;
            buttons[3].transform.GetChild(1).GetComponent<UILabel>().color = buttons[3].disabledColor;

            buttons[3].enabled = false;

            buttons[3].GetComponent<UIPlayTween>().enabled = false;
        }
        else
        {
            buttons[3].defaultColor = Color.white;
            buttons[3].UpdateColor(true);

            buttons[3].transform.GetChild(0).GetComponent<UI2DSprite>().color = Color.white;
            buttons[3].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;

            buttons[3].enabled = true;

            buttons[3].GetComponent<UIPlayTween>().enabled = true;
        }
    }

    public void UpdateTextLabels()
    {
        totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();
        totalGems.text = GameDataSingleton.GetInstance.TotalGems.ToString();
        costGachaLabel.text = costGacha.ToString();
    }


    #endregion

    public void ObtainGemsByCoins()
    {
        // Does nothing when coins are short, so the check holds even if the button is reached
        // while greyed out.
        if (GameDataSingleton.GetInstance.TotalCurrency >= costGacha)
        {
            animBox.SetTrigger("ActiveAnim");
            GameDataSingleton.GetInstance.audioManager.Play(giftSound);

            StartCoroutine(ButtonAlphaCoroutine());

            // Random.Range with integer bounds excludes the upper bound, so every index from 0 to
            // 14 can be drawn.
            var value = distributionGems[Random.Range(0, distributionGems.Length)];

            labelValue.text = "x" + value.ToString();
            GameDataSingleton.GetInstance.TotalGems += value;

            switch (value)
            {
                case 1:
                case 5:
                    gemSprite.sprite2D = possibleGemsSprite[0];
                    break;

                case 15:
                case 30:
                    gemSprite.sprite2D = possibleGemsSprite[1];
                    break;

                case 50:
                    gemSprite.sprite2D = possibleGemsSprite[2];
                    break;
            }

            // Coins are deducted after the gems are granted. The coin label is refreshed now,
            // while the gem label waits for OtherElementsAnimation.
            GameDataSingleton.GetInstance.TotalCurrency = GameDataSingleton.GetInstance.TotalCurrency - costGacha;
            totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();
            costGachaLabel.text = costGacha.ToString();

            AlleTro.Bridge.logEventGoogleAnalytics("CoinsBalanceChange", "Box-" + costGacha.ToString(),
                GameDataSingleton.GetInstance.TotalCurrency.ToString());
            AlleTro.Bridge.logEventGoogleAnalytics("GemsBalanceChange", "Box+" + value.ToString(),
                GameDataSingleton.GetInstance.TotalGems.ToString());

            AlleTro.Bridge.logScreenGoogleAnalytics("SurpriseBox");
        }
    }

    public void AdTrigger()
    {
        AdsManagerYomob.GetInstance.ShowIncentivized("Grant-gems");
    }

    /// <summary>
    /// Same draw and sprite choice as the coin path, but with no coin check or deduction. The coin
    /// event therefore logs the cost label with an unchanged balance.
    /// </summary>
    public void ObtainGemsByAd(Notification note)
    {
        animBox.SetTrigger("ActiveAnim");
        GameDataSingleton.GetInstance.audioManager.Play(giftSound);
        StartCoroutine(ButtonAlphaCoroutine());

        var value = distributionGems[Random.Range(0, distributionGems.Length)];

        labelValue.text = "x" + value.ToString();
        GameDataSingleton.GetInstance.TotalGems += value;

        switch (value)
        {
            case 1:
            case 5:
                gemSprite.sprite2D = possibleGemsSprite[0];
                break;

            case 15:
            case 30:
                gemSprite.sprite2D = possibleGemsSprite[1];
                break;

            case 50:
                gemSprite.sprite2D = possibleGemsSprite[2];
                break;
        }

        AlleTro.Bridge.logEventGoogleAnalytics("CoinsBalanceChange", "BoxAd-" + costGacha.ToString(),
            GameDataSingleton.GetInstance.TotalCurrency.ToString());
        AlleTro.Bridge.logEventGoogleAnalytics("GemsBalanceChange", "BoxAd+" + value.ToString(),
            GameDataSingleton.GetInstance.TotalGems.ToString());
        AlleTro.Bridge.logEventGoogleAnalytics("Ads", "Show Video", "rewarded_gift");

        AlleTro.Bridge.logScreenGoogleAnalytics("SurpriseBox");
    }

    public void OtherElementsAnimation()
    {
        particleSprite.localScale = Vector3.one;
        tweenScaleLabelEarned.PlayForward();
        tweenScaleSprite.PlayForward();
        tweenScaleLabelValue.PlayForward();
        tweenScaleLabelTap.PlayForward();

        // Input returns only after three times the tap-label tween duration, e.g. 1.5 seconds for
        // a 0.5 second tween. OnDisable turns it off again.
        Invoke("ActivateInputController", 3 * tweenScaleLabelTap.duration);

        totalGems.text = GameDataSingleton.GetInstance.TotalGems.ToString();
    }

    private void ActivateInputController()
    {
        GetComponent<ViewInputController>().enabled = true;
    }

    public void GetGemsFromRoulette(int gems)
    {
        StartCoroutine(UpdateGems(gems));
    }

    /// <summary>
    /// Adds the roulette prize and refreshes the label at once; the single yield only ends the
    /// coroutine one frame later.
    /// </summary>
    private IEnumerator UpdateGems(int gems)
    {
        GameDataSingleton.GetInstance.TotalGems += gems;
        totalGems.text = GameDataSingleton.GetInstance.TotalGems.ToString();
        yield return null;
    }

    private void SetButtonAnimatedAlpha(float alpha)
    {
        for (var i = 0; i < buttonsAnimatedAlpha.Length; i++)
            buttonsAnimatedAlpha[i].alpha = alpha;
    }

    private void SetActiveAlphaButtons(bool active)
    {
        for (var i = 0; i < buttons.Length; i++)
            buttons[i].enabled = active;
    }

    /// <summary>
    /// Disables every button, then fades alpha linearly from 1 to 0 over 0.5 seconds, e.g. 0.5 at
    /// 0.25 seconds. The loop stops once time reaches 0.5, and the last value it set is still above
    /// 0, so alpha is set to exactly 0 afterwards. The buttons stay disabled until OnEnable enables
    /// them again.
    /// </summary>
    private IEnumerator ButtonAlphaCoroutine()
    {
        SetActiveAlphaButtons(false);

        var time = 0.0f;
        var maxTime = 0.5f;

        while (time < maxTime)
        {
            SetButtonAnimatedAlpha(1.0f - time / maxTime);
            time += Time.deltaTime;

            yield return null;
        }

        SetButtonAnimatedAlpha(0.0f);
    }
}
