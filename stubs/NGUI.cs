// Stand-in for NGUI, the engine's UI kit: the widgets keep what the views set, and the example's look command shows
// it; nothing is drawn and no tween moves.

using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
    public Color color = Color.white;

    public override string Describe() => base.Describe() + " \"" + text + "\"" + (color == Color.white ? "" : " " + color);
}

public class UI2DSprite : MonoBehaviour
{
    public Sprite sprite2D;
    public Color color = Color.white;

    public override string Describe() => base.Describe() + (sprite2D == null ? "" : " " + sprite2D.name) + (color == Color.white ? "" : " " + color);
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1);
    private Color color = Color.white;

    /// <summary>Shows the button's colour for its normal state, defaultColor.</summary>
    public void UpdateColor(bool instant) => color = defaultColor;

    public override string Describe() => base.Describe() + " " + color;
}

public class UIPlayTween : MonoBehaviour
{
}

public class UITweener : MonoBehaviour
{
    public float duration = 1;
    private string state = "at start";

    public void PlayForward() => state = "played forward";

    public void ResetToBeginning() => state = "at start";

    public override string Describe() => base.Describe() + " " + state;
}

public class TweenScale : UITweener
{
}

public class TweenPosition : UITweener
{
}

public class TweenRotation : UITweener
{
}

public class AnimatedAlpha : MonoBehaviour
{
    public float alpha = 1;

    public override string Describe() => base.Describe() + " alpha " + alpha;
}
