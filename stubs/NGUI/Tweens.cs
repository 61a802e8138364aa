// Stand-in for NGUI's tweens (UITweener, TweenPosition/Scale/Rotation/Alpha/Color), UIPlayTween,
// TypewriterEffect and UISpriteAnimation. Tweens step their value each frame in Update (run by
// UnityEngine.EngineLoop.Frame), linearly over duration, and run onFinished when they reach the end.
using System.Collections.Generic;
using UnityEngine;

public abstract partial class UITweener : MonoBehaviour
{
    /// <summary>The tween whose onFinished handlers are running.</summary>
    public static UITweener current;

    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor, mDirection = 1f;

    /// <summary>
    /// The factor moves linearly and always stops at the first end it reaches; NGUI's UITweener
    /// also applies its animation curve, start delay and Loop or PingPong style.
    /// </summary>
    protected virtual void Update()
    {
        mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDirection;
        if (mFactor >= 1f || mFactor <= 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor, true);
            enabled = false;
            UITweener before = current;
            current = this;
            EventDelegate.Execute(onFinished);
            current = before;
        }
        else OnUpdate(mFactor, false);
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    internal void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Back to the start of the current direction, and samples it.</summary>
    public void ResetToBeginning()
    {
        mFactor = mDirection < 0f ? 1f : 0f;
        OnUpdate(mFactor, false);
    }

    /// <summary>Makes the callback the only onFinished handler.</summary>
    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        EventDelegate.Add(onFinished, del);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    internal static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.duration = duration;
        comp.enabled = true;
        return comp;
    }
}

public partial class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float f, bool isFinished) { transform.localPosition = Vector3.LerpUnclamped(from, to, f); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        if (duration <= 0f) { comp.OnUpdate(1f, true); comp.enabled = false; }
        return comp;
    }
}

public partial class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void OnUpdate(float f, bool isFinished) { transform.localScale = Vector3.LerpUnclamped(from, to, f); }
}

public partial class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float f, bool isFinished) { transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(from, to, f)); }
}

public partial class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    protected override void OnUpdate(float f, bool isFinished)
    {
        UIWidget w = GetComponent<UIWidget>() ?? GetComponentInChildren<UIWidget>();
        if (w != null) w.alpha = Mathf.LerpUnclamped(from, to, f);
    }
}

public partial class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;

    protected override void OnUpdate(float f, bool isFinished)
    {
        UIWidget w = GetComponent<UIWidget>() ?? GetComponentInChildren<UIWidget>();
        if (w != null) w.color = Color.Lerp(from, to, f);
    }
}

/// <summary>Plays the tweens on its game object.</summary>
public partial class UIPlayTween : MonoBehaviour
{
    /// <summary>
    /// Every tween is reset before it plays, and only the tweens on this game object are used;
    /// NGUI's UIPlayTween resets only when resetOnPlay is set and can play another target's tweens
    /// or its children's.
    /// </summary>
    public void Play(bool forward)
    {
        foreach (UITweener tw in GetComponents<UITweener>())
        {
            tw.ResetToBeginning();
            tw.Play(forward);
        }
    }
}

/// <summary>Types its label's text out, charsPerSecond characters a second (markup counts as typed at once).</summary>
public partial class TypewriterEffect : MonoBehaviour
{
    public static TypewriterEffect current;

    /// <summary>
    /// Fixed at 20 here, whereas in NGUI charsPerSecond is a public field that can be changed.
    /// </summary>
    private const int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private UILabel mLabel;
    private string mFullText = "";
    private float mOffset;
    private bool mReset = true, mActive;

    /// <summary>True while the text is still being typed.</summary>
    public bool isActive { get { return mActive; } }

    protected virtual void OnEnable() { mReset = true; mActive = true; }

    public void ResetToBeginning()
    {
        Finish();
        mReset = true;
        mActive = true;
    }

    /// <summary>Shows the whole text at once and runs onFinished.</summary>
    public void Finish()
    {
        if (!mActive) return;
        mActive = false;
        if (!mReset && mLabel != null) mLabel.text = mFullText;
        TypewriterEffect before = current;
        current = this;
        EventDelegate.Execute(onFinished);
        current = before;
    }

    protected virtual void Update()
    {
        if (!mActive) return;
        if (mReset)
        {
            mReset = false;
            mOffset = 0f;
            mLabel = GetComponent<UILabel>();
            mFullText = mLabel != null ? mLabel.text : "";
        }
        mOffset += charsPerSecond * Time.deltaTime;
        int n = Mathf.Min((int)mOffset, mFullText.Length);
        int close = n > 0 ? mFullText.LastIndexOf('[', n - 1) : -1;
        if (close >= 0 && mFullText.IndexOf(']', close) >= n) n = mFullText.IndexOf(']', close) + 1;
        if (mLabel != null) mLabel.text = mFullText.Substring(0, n);
        if (n >= mFullText.Length) Finish();
    }
}

/// <summary>Plays the sprite frames named after namePrefix on its sprite; keeps whether it is playing.</summary>
public partial class UISpriteAnimation : MonoBehaviour
{
    private string mPrefix = "";
    private bool mActive = true;

    public string namePrefix { get { return mPrefix; } set { mPrefix = value ?? ""; ResetToBeginning(); } }
    public bool isPlaying { get { return mActive; } }
    public int width { get { UISprite s = GetComponent<UISprite>(); return s != null ? s.width : 0; } }

    public void Play() { mActive = true; }
    public void Pause() { mActive = false; }

    /// <summary>
    /// Only sets the sprite name to the prefix itself and never steps through frames; NGUI's
    /// UISpriteAnimation cycles through the sprites whose names start with the prefix.
    /// </summary>
    public void ResetToBeginning()
    {
        mActive = true;
        UISprite s = GetComponent<UISprite>();
        if (s != null) s.spriteName = mPrefix;
    }
}
