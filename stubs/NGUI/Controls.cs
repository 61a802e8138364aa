// Stand-in for NGUI's controls: buttons, toggles, progress bars and sliders, inputs, popup lists,
// event listeners and text lists. They keep their state and run the game's handlers when the host
// sends them NGUI's messages (OnClick, OnPress, OnDragOut, OnTooltip): e.g.
// button.gameObject.SendMessage("OnClick") or UICamera.Notify(go, "OnClick", null).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public partial class UIWidgetContainer : MonoBehaviour
{
    public delegate void PathCallback(string path);

    /// <summary>When set, a click reports the control's path to pathCallback.</summary>
    public static bool showControlPath;
    public static PathCallback pathCallback;

    private string mControlPath;

    public bool isVisible { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }

    /// <summary>The names from the scene root down to this control, joined by '/'; kept until reset.</summary>
    public string GetControlPath()
    {
        if (mControlPath == null)
        {
            var sb = new StringBuilder(name);
            for (Transform t = transform.parent; t != null; t = t.parent) sb.Insert(0, '/').Insert(0, t.name);
            mControlPath = sb.ToString();
        }
        return mControlPath;
    }
    public void ResetControlPath() { mControlPath = null; }

    internal void ReportPath()
    {
        if (showControlPath && pathCallback != null) pathCallback(GetControlPath());
    }
}

public partial class UIButtonColor : UIWidgetContainer
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public delegate void OnStateChange(State oldState, State newState);
    public delegate void OnPressHandle(UIButtonColor button, bool pressed);
    public delegate void OnDragOutHandle(UIButtonColor sender);

    public OnStateChange stateChangeHandle;
    public OnPressHandle pressHandle;
    public OnDragOutHandle onDragOut;

    protected State mState = State.Normal;

    protected virtual void SetState(State state)
    {
        if (mState == state) return;
        State old = mState;
        mState = state;
        if (stateChangeHandle != null) stateChangeHandle(old, state);
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (mState == State.Disabled) return;
        SetState(isPressed ? State.Pressed : State.Normal);
        if (pressHandle != null) pressHandle(this, isPressed);
    }

    protected virtual void OnDragOut(GameObject go)
    {
        if (mState == State.Disabled) return;
        SetState(State.Normal);
        if (onDragOut != null) onDragOut(this);
    }
}

public partial class UIButton : UIButtonColor
{
    public delegate void ShowToolTipDeleagte();
    public delegate void ClickCallback(string path);

    /// <summary>The button whose onClick handlers are running.</summary>
    public static UIButton current;
    /// <summary>Told the path of every button clicked.</summary>
    public static ClickCallback globalClickCallback;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public ShowToolTipDeleagte toolTipHandle;

    private string mNormalSprite, mHoverSprite, mPressedSprite;

    public bool isEnabled
    {
        get { return enabled && mState != State.Disabled; }
        set
        {
            Collider c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
            SetState(value ? State.Normal : State.Disabled);
        }
    }

    public string normalSprite { get { return mNormalSprite; } set { mNormalSprite = value; ShowSprite(); } }
    public string hoverSprite { get { return mHoverSprite; } set { mHoverSprite = value; ShowSprite(); } }
    public string pressedSprite { get { return mPressedSprite; } set { mPressedSprite = value; ShowSprite(); } }

    protected override void SetState(State state)
    {
        base.SetState(state);
        ShowSprite();
    }

    /// <summary>The button's sprite shows the name set for the current state.</summary>
    private void ShowSprite()
    {
        UISprite sprite = GetComponent<UISprite>() ?? GetComponentInChildren<UISprite>();
        string n = mState == State.Pressed ? mPressedSprite : mState == State.Hover ? mHoverSprite : null;
        if (string.IsNullOrEmpty(n)) n = mNormalSprite;
        if (sprite != null && !string.IsNullOrEmpty(n)) sprite.spriteName = n;
    }

    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        EventDelegate.Execute(onClick);
        if (globalClickCallback != null) globalClickCallback(GetControlPath());
        ReportPath();
        current = null;
    }

    /// <summary>Clicks the button from code.</summary>
    public void ManualTriggerClick() { OnClick(); }

    protected virtual void OnTooltip(bool show)
    {
        if (show && toolTipHandle != null) toolTipHandle();
    }
}

public partial class UIToggle : UIWidgetContainer
{
    private static readonly List<UIToggle> list = new List<UIToggle>();

    /// <summary>The toggle whose onChange handlers are running.</summary>
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    /// <summary>Toggles sharing a group above 0 are exclusive.</summary>
    public int group;
    public bool optionCanBeNone;

    private bool mIsActive, mClickSelect;

    public bool value
    {
        get { return mIsActive; }
        set { if (group == 0 || value || optionCanBeNone) Set(value); }
    }

    /// <summary>With it set, a click only turns the toggle on.</summary>
    public void SetClickSelect(bool clickSelect) { mClickSelect = clickSelect; }

    protected virtual void OnEnable() { list.Add(this); }
    protected virtual void OnDisable() { list.Remove(this); }

    protected virtual void OnClick()
    {
        if (!enabled) return;
        value = mClickSelect || !value;
        ReportPath();
    }

    private void Set(bool state)
    {
        if (mIsActive == state) return;
        if (group != 0 && state)
            foreach (UIToggle t in list.ToArray())
                if (t != this && t.group == group) t.Set(false);
        mIsActive = state;
        UIToggle old = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = old;
    }
}

/// <summary>Switches game objects on and off with a toggle.</summary>
public partial class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    public void ForceToggle() { Set(true); }
    public void UnToggle() { Set(false); }

    private void Set(bool state)
    {
        foreach (GameObject go in activate) if (go != null) go.SetActive(state);
        foreach (GameObject go in deactivate) if (go != null) go.SetActive(!state);
    }
}

public partial class UIProgressBar : UIWidgetContainer
{
    /// <summary>The bar whose onChange handlers are running.</summary>
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    private float mValue = 1f;

    /// <summary>From 0 to 1; a change runs onChange.</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            if (current != null) return;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}

public partial class UISlider : UIProgressBar
{
    /// <summary>Dragging the thumb moves the value by the part of the bar's width dragged across.</summary>
    protected virtual void OnDrag(Vector2 delta)
    {
        UIWidget bar = GetComponent<UIWidget>();
        value += delta.x / (bar != null && bar.width > 0 ? bar.width : 100f);
    }
}

public partial class UIInput : MonoBehaviour
{
    /// <summary>The input that has the focus.</summary>
    public static UIInput selection;
    private static bool running;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public string defaultText = "";

    private string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (mValue == value) return;
            mValue = value;
            UILabel label = GetComponentInChildren<UILabel>();
            if (label != null) label.text = value.Length > 0 ? value : defaultText;
            Run(onChange);
        }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set { if (value) selection = this; else if (selection == this) selection = null; }
    }

    public void RemoveFocus() { isSelected = false; }

    /// <summary>Submits the typed text: runs onSubmit (the Enter key).</summary>
    public void Submit() { Run(onSubmit); }

    /// <summary>The Enter key submits the input that has the focus.</summary>
    protected virtual void Update() { if (isSelected && Input.GetKeyDown(KeyCode.Return)) Submit(); }

    private void Run(List<EventDelegate> handlers)
    {
        if (running) return;
        running = true;
        EventDelegate.Execute(handlers);
        running = false;
    }

    protected virtual void OnDisable() { if (selection == this) selection = null; }
}

public partial class UIPopupList : UIWidgetContainer
{
    public static UIPopupList current;
    /// <summary>The data of the chosen item.</summary>
    public object data;
}

public partial class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    protected virtual void OnClick() { if (onClick != null) onClick(gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }
}

/// <summary>A text list: paragraphs added to its label, oldest first, up to paragraphHistory.</summary>
public partial class UITextList : MonoBehaviour
{
    private const int paragraphHistory = 100;
    private readonly List<string> mParagraphs = new List<string>();
    private UILabel textLabel;

    public void Add(string text)
    {
        mParagraphs.Add(text);
        if (mParagraphs.Count > paragraphHistory) mParagraphs.RemoveAt(0);
        Rebuild();
    }

    public void Clear()
    {
        mParagraphs.Clear();
        Rebuild();
    }

    private void Rebuild()
    {
        if (textLabel == null) textLabel = GetComponent<UILabel>();
        if (textLabel != null) textLabel.text = string.Join("\n", mParagraphs);
    }
}
