// Stand-in for TouchKit: gesture recognizers fed each frame with the touches the engine reports (or the
// left mouse button as one touch). Each recognizer follows its gesture and raises its events; they are
// run in zIndex order, highest first.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class TKRect
{
    public float x, y, width, height;

    public TKRect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

    internal bool Contains(Vector2 p) { return p.x >= x && p.x <= x + width && p.y >= y && p.y <= y + height; }
}

public abstract partial class TKAbstractGestureRecognizer
{
    public int zIndex;
    internal Vector2 location;
    internal bool recognized;

    /// <summary>Where the touches are (their middle).</summary>
    public Vector2 touchLocation() { return location; }

    public virtual void reset() { recognized = false; }

    internal abstract void Process(List<Touch> touches);

    internal static Vector2 Middle(List<Touch> touches)
    {
        Vector2 sum = Vector2.zero;
        foreach (Touch t in touches) sum += t.position;
        return touches.Count == 0 ? sum : sum / touches.Count;
    }
}

/// <summary>Raises onEnteredEvent when a touch starts inside its rect and onExitedEvent when the touches end.</summary>
public partial class TKAnyTouchRecognizer : TKAbstractGestureRecognizer
{
    private readonly TKRect mRect;
    public event Action<TKAnyTouchRecognizer> onEnteredEvent, onExitedEvent;

    public TKAnyTouchRecognizer(TKRect rect) { mRect = rect; }

    /// <summary>
    /// A touch that moves out of the rect does not raise onExitedEvent here, since only ended or
    /// cancelled touches do; in TouchKit, a touch leaving the frame also counts as an exit.
    /// </summary>
    internal override void Process(List<Touch> touches)
    {
        foreach (Touch t in touches)
        {
            if (t.phase == TouchPhase.Began && !recognized && (mRect == null || mRect.Contains(t.position)))
            {
                recognized = true;
                location = t.position;
                if (onEnteredEvent != null) onEnteredEvent(this);
            }
            else if ((t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) && recognized)
            {
                recognized = false;
                location = t.position;
                if (onExitedEvent != null) onExitedEvent(this);
            }
        }
    }
}

/// <summary>Recognizes touches moving farther than the minimum distance; complete when they lift.</summary>
public partial class TKPanRecognizer : TKAbstractGestureRecognizer
{
    private readonly float mMinDistance;
    private Vector2 mStart;
    private bool mTracking;
    public int minimumNumberOfTouches = 1;
    public event Action<TKPanRecognizer> gestureRecognizedEvent, gestureCompleteEvent;

    public TKPanRecognizer(float minPanDistance) { mMinDistance = minPanDistance; }

    public override void reset() { base.reset(); mTracking = false; }

    internal override void Process(List<Touch> touches)
    {
        bool ended = touches.Exists(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
        if (touches.Count >= minimumNumberOfTouches && !ended)
        {
            location = Middle(touches);
            if (!mTracking) { mTracking = true; mStart = location; return; }
            if (!recognized && (location - mStart).magnitude <= mMinDistance) return;
            recognized = true;
            if (gestureRecognizedEvent != null) gestureRecognizedEvent(this);
        }
        else if (mTracking && (ended || touches.Count < minimumNumberOfTouches))
        {
            if (touches.Count > 0) location = Middle(touches);
            if (recognized && gestureCompleteEvent != null) gestureCompleteEvent(this);
            reset();
        }
    }
}

/// <summary>Recognizes a touch held still for half a second; complete when it lifts.</summary>
public partial class TKLongPressRecognizer : TKAbstractGestureRecognizer
{
    private const float minimumPressDuration = 0.5f, allowableMovement = 10f;
    private float mBegan = -1f;
    private Vector2 mStart;
    public event Action<TKLongPressRecognizer> gestureRecognizedEvent, gestureCompleteEvent;

    public override void reset() { base.reset(); mBegan = -1f; }

    internal override void Process(List<Touch> touches)
    {
        if (touches.Count != 1) { if (mBegan >= 0f) End(); return; }
        Touch t = touches[0];
        location = t.position;
        if (t.phase == TouchPhase.Began) { mBegan = Time.time; mStart = t.position; return; }
        if (mBegan < 0f) return;
        if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { End(); return; }
        if (!recognized && (t.position - mStart).magnitude > allowableMovement) { reset(); return; }
        if (!recognized && Time.time - mBegan >= minimumPressDuration)
        {
            recognized = true;
            if (gestureRecognizedEvent != null) gestureRecognizedEvent(this);
        }
    }

    private void End()
    {
        if (recognized && gestureCompleteEvent != null) gestureCompleteEvent(this);
        reset();
    }
}

/// <summary>Recognizes two touches moving apart or together; deltaScale is the change of their distance
/// since the last step, relative to the distance at the start.</summary>
public partial class TKPinchRecognizer : TKAbstractGestureRecognizer
{
    private float mStartDistance, mLastDistance;
    public float deltaScale;
    public event Action<TKPinchRecognizer> gestureRecognizedEvent, gestureCompleteEvent;

    public override void reset() { base.reset(); mStartDistance = 0f; deltaScale = 0f; }

    internal override void Process(List<Touch> touches)
    {
        bool ended = touches.Exists(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
        if (touches.Count == 2 && !ended)
        {
            location = Middle(touches);
            float d = Vector2.Distance(touches[0].position, touches[1].position);
            if (mStartDistance <= 0f) { mStartDistance = mLastDistance = Mathf.Max(d, 1f); return; }
            deltaScale = (d - mLastDistance) / mStartDistance;
            mLastDistance = d;
            recognized = true;
            if (gestureRecognizedEvent != null) gestureRecognizedEvent(this);
        }
        else if (mStartDistance > 0f)
        {
            if (recognized && gestureCompleteEvent != null) gestureCompleteEvent(this);
            reset();
        }
    }
}

/// <summary>Recognizes a touch that travels at least 50 pixels within half a second before lifting.</summary>
public partial class TKSwipeRecognizer : TKAbstractGestureRecognizer
{
    private const float minimumDistance = 50f, maximumDuration = 0.5f;
    private float mBegan = -1f;
    private Vector2 mStart;
    public event Action<TKSwipeRecognizer> gestureRecognizedEvent;

    public override void reset() { base.reset(); mBegan = -1f; }

    internal override void Process(List<Touch> touches)
    {
        if (touches.Count != 1) return;
        Touch t = touches[0];
        location = t.position;
        if (t.phase == TouchPhase.Began) { mBegan = Time.time; mStart = t.position; return; }
        if (mBegan < 0f || (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)) return;
        if (Time.time - mBegan <= maximumDuration && (t.position - mStart).magnitude >= minimumDistance && gestureRecognizedEvent != null)
            gestureRecognizedEvent(this);
        reset();
    }
}

/// <summary>A button area recognizer; the game only receives it in handlers.</summary>
public partial class TKButtonRecognizer : TKAbstractGestureRecognizer
{
    /// <summary>
    /// Only records where the touches are; TouchKit's TKButtonRecognizer raises selected,
    /// deselected and touch-up-inside events for touches in its frame.
    /// </summary>
    internal override void Process(List<Touch> touches) { if (touches.Count > 0) location = Middle(touches); }
}

/// <summary>Holds the recognizers and feeds them the touches each frame.</summary>
public partial class TouchKit : MonoBehaviour
{
    private static TouchKit instance;
    private readonly List<TKAbstractGestureRecognizer> recognizers = new List<TKAbstractGestureRecognizer>();
    private Vector3 lastMouse;

    private static TouchKit Instance()
    {
        if (instance == null) instance = new GameObject("TouchKit").AddComponent<TouchKit>();
        return instance;
    }

    public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer)
    {
        List<TKAbstractGestureRecognizer> list = Instance().recognizers;
        if (list.Contains(recognizer)) return;
        list.Add(recognizer);
        list.Sort((a, b) => b.zIndex.CompareTo(a.zIndex));
    }

    public static void removeAllGestureRecognizers()
    {
        if (instance != null) instance.recognizers.Clear();
    }

    protected virtual void Update()
    {
        var touches = new List<Touch>(Input.touches);
        if (touches.Count == 0 && (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)))
        {
            Vector3 m = Input.mousePosition;
            TouchPhase phase = Input.GetMouseButtonDown(0) ? TouchPhase.Began : Input.GetMouseButtonUp(0) ? TouchPhase.Ended
                : m != lastMouse ? TouchPhase.Moved : TouchPhase.Stationary;
            touches.Add(new Touch { fingerId = 0, position = m, deltaPosition = m - lastMouse, phase = phase });
        }
        lastMouse = Input.mousePosition;
        foreach (TKAbstractGestureRecognizer r in recognizers.ToArray()) r.Process(touches);
    }
}
