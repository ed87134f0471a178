// Stand-in for the NGUI UI kit: widgets with state only, and tweeners that run over time (no rendering)
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100, height = 100;
}

public class UILabel : UIWidget { public string text = ""; }
public class UISprite : UIWidget { public string spriteName; }

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
    public void MakePixelPerfect()
    {
        if (sprite2D == null) return;
        width = (int)Math.Round(sprite2D.rect.width);
        height = (int)Math.Round(sprite2D.rect.height);
    }
}

// Plays in Update while enabled. Play sets the direction and enables it (the factor is kept); ResetToBeginning
// puts the factor at the start of the current direction, samples it and lets the delay count again.
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;

    [NonSerialized] float factor, startTime;
    [NonSerialized] bool begun;
    [NonSerialized] int direction = 1;

    void Update()
    {
        if (!begun) { begun = true; startTime = Time.time + delay; }
        if (Time.time < startTime) return;
        factor += (duration > 0f ? 1f / duration : 1000f) * direction * Time.deltaTime;
        if (style == Style.Loop && (factor > 1f || factor < 0f)) factor -= (float)Math.Floor(factor);
        else if (style == Style.PingPong)
        {
            if (factor > 1f) { factor = 1f - (factor - (float)Math.Floor(factor)); direction = -direction; }
            else if (factor < 0f) { factor = -factor; factor -= (float)Math.Floor(factor); direction = -direction; }
        }
        if (style == Style.Once && (duration == 0f || factor > 1f || factor < 0f))
        {
            factor = Mathf.Clamp01(factor);
            OnUpdate(factor);
            enabled = false;
        }
        else OnUpdate(factor);
    }

    public void PlayForward() => Play(1);
    public void PlayReverse() => Play(-1);
    void Play(int dir)
    {
        direction = dir;
        if (!enabled) { enabled = true; begun = false; }
    }

    public void ResetToBeginning()
    {
        begun = false;
        factor = direction < 0 ? 1f : 0f;
        OnUpdate(factor);
    }

    protected abstract void OnUpdate(float factor);
}

// Alpha of every widget on its object and below (inactive ones too).
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void OnUpdate(float f)
    {
        float a = from + (to - from) * f;
        foreach (var w in GetComponentsInChildren<UIWidget>(true)) w.color.a = a;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f) => transform.localScale = from + (to - from) * f;
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) => transform.localPosition = from + (to - from) * f;
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) => transform.localEulerAngles = from + (to - from) * f;
}
