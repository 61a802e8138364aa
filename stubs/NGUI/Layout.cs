// Stand-in for NGUI's layout and input roots: UIGrid and UITable place their active children for real
// (local positions), UIScrollView keeps its scroll amount, UIRoot marks the interface root and UICamera
// holds the shared input state. UICamera.Notify is the host's way to deliver an input message.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Places active children in cells, row by row; maxPerLine above 0 starts a new row.</summary>
public partial class UIGrid : UIWidgetContainer
{
    public float cellWidth = 200f, cellHeight = 200f;
    public int maxPerLine;
    public bool centerChildren;
    public bool repositionNow;

    protected virtual void Start() { Reposition(); }
    protected virtual void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

    private List<Transform> ActiveChildren()
    {
        var list = new List<Transform>();
        foreach (Transform t in transform) if (t.gameObject.activeSelf) list.Add(t);
        return list;
    }

    public void Reposition()
    {
        List<Transform> list = ActiveChildren();
        int cols = maxPerLine > 0 ? Mathf.Min(maxPerLine, list.Count) : list.Count;
        int rows = cols == 0 ? 0 : (list.Count + cols - 1) / cols;
        float ox = centerChildren ? (cols - 1) * cellWidth * 0.5f : 0f;
        float oy = centerChildren ? -(rows - 1) * cellHeight * 0.5f : 0f;
        for (int i = 0; i < list.Count; i++)
        {
            Transform t = list[i];
            t.localPosition = new Vector3(i % cols * cellWidth - ox, -(i / cols) * cellHeight - oy, t.localPosition.z);
        }
    }

    /// <summary>
    /// Puts the child last in the grid, so the grid lays its children out in the order they were
    /// added (a pooled row already under it moves after the others); unless told not to, the grid is
    /// laid out again next frame.
    /// </summary>
    public void AddChild(Transform trans, bool sort, bool noResort)
    {
        trans.SetParent(transform, false);
        trans.SetAsLastSibling();
        if (!noResort) repositionNow = true;
    }

    public bool RemoveChild(Transform t)
    {
        repositionNow = true;
        return t != null && t.parent == transform;
    }

    /// <summary>The rows the list control took off are hidden by their pool, so the grid lays out the others only.</summary>
    public void RemoveAllChild() { repositionNow = true; }

    public void ScrollTop()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (sv != null) sv.ResetPosition();
    }

    /// <summary>The cells in the grid's own space.</summary>
    public Bounds GetBounds()
    {
        List<Transform> list = ActiveChildren();
        if (list.Count == 0) return new Bounds(Vector3.zero, Vector3.zero);
        Vector3 cell = new Vector3(cellWidth, cellHeight, 0f);
        Bounds b = new Bounds(list[0].localPosition, cell);
        foreach (Transform t in list) b.Encapsulate(new Bounds(t.localPosition, cell));
        return b;
    }
}

/// <summary>Stacks active children downward, each taking the height of its widgets (or a forced height).</summary>
public partial class UITable : UIWidgetContainer
{
    private readonly Dictionary<string, float> mForcedHeight = new Dictionary<string, float>();
    public bool repositionNow;

    protected virtual void Start() { Reposition(); }
    protected virtual void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

    public void ForceItemHeight(string childName, float itemHeight)
    {
        mForcedHeight[childName] = itemHeight;
        repositionNow = true;
    }

    public void Reposition()
    {
        float y = 0f;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            Bounds b = ChildBounds(t);
            float h;
            if (!mForcedHeight.TryGetValue(t.name, out h)) h = b.size.y;
            t.localPosition = new Vector3(t.localPosition.x, y - b.max.y, t.localPosition.z);
            y -= h;
        }
    }

    /// <summary>The child's widgets in the child's own space.</summary>
    private static Bounds ChildBounds(Transform child)
    {
        UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
        Bounds b = new Bounds(child.InverseTransformPoint(widgets[0].worldCorners[0]), Vector3.zero);
        foreach (UIWidget w in widgets)
            foreach (Vector3 v in w.worldCorners) b.Encapsulate(child.InverseTransformPoint(v));
        return b;
    }

    public bool RemoveChild(Transform t)
    {
        repositionNow = true;
        return t != null && t.parent == transform;
    }

    /// <summary>The laid-out children in the table's own space.</summary>
    public Bounds GetBounds()
    {
        bool any = false;
        Bounds all = new Bounds(Vector3.zero, Vector3.zero);
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            Bounds b = ChildBounds(t);
            b.center += t.localPosition;
            if (any) all.Encapsulate(b); else all = b;
            any = true;
        }
        return all;
    }

    public void ScrollTop()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (sv != null) sv.ResetPosition();
    }

    public void ScrollBottom()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (sv != null) sv.SetDragAmount(0f, 1f, false);
    }
}

/// <summary>A scroll view: keeps how far it is scrolled (0 = top/left, 1 = bottom/right) and reports presses.</summary>
public partial class UIScrollView : MonoBehaviour
{
    public delegate void OnPressChangeDelegate(bool pressed);

    public OnPressChangeDelegate onPressChange;

    private Vector2 mDragAmount;

    protected virtual void OnPress(bool pressed) { if (onPressChange != null) onPressChange(pressed); }

    public void SetDragAmount(float x, float y, bool updateScrollbars) { mDragAmount = new Vector2(x, y); }
    public void ResetPosition() { mDragAmount = Vector2.zero; }
    /// <summary>Nothing to do here: the scroll amount is kept, not measured from bounds.</summary>
    public void InvalidateBounds() { }

    /// <summary>Brings a scroll past either end back within it; true if it moved.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        Vector2 v = new Vector2(Mathf.Clamp01(mDragAmount.x), Mathf.Clamp01(mDragAmount.y));
        if (v == mDragAmount) return false;
        mDragAmount = v;
        return true;
    }

    /// <summary>Scrolls so that item index of count is in view.</summary>
    public void ScrollToItemIndex(int index, int count)
    {
        mDragAmount.y = count > 1 ? Mathf.Clamp01(index / (count - 1f)) : 0f;
    }
}

public partial class UIRoot : MonoBehaviour { }

public partial class UICamera : MonoBehaviour
{
    public delegate void VoidDelegate();

    private static readonly List<UICamera> list = new List<UICamera>();

    /// <summary>Told of every input the interface receives.</summary>
    public static VoidDelegate onOperating;
    public static Vector3 lastWorldPosition;
    public static GameObject selectedObject;
    private static GameObject hoveredObject;
    public static bool isDragging;

    public static bool inputHasFocus { get { return UIInput.selection != null; } }

    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera c in list) { Camera cam = c.GetComponent<Camera>(); if (cam != null && cam.enabled) return cam; }
            return null;
        }
    }

    protected virtual void OnEnable() { list.Add(this); }
    protected virtual void OnDisable() { list.Remove(this); }

    /// <summary>True if the screen position is over a shown, enabled widget with a collider seen by a UI camera;
    /// sets hoveredObject and lastWorldPosition.</summary>
    public static bool Raycast(Vector3 inPos)
    {
        foreach (UICamera uc in list.ToArray())
        {
            Camera cam = uc.GetComponent<Camera>();
            if (cam == null || !cam.enabled) continue;
            foreach (UIWidget w in Object.FindObjectsOfType<UIWidget>())
            {
                Collider col = w.GetComponent<Collider>();
                if (col == null || !col.enabled || !w.enabled || !w.gameObject.activeInHierarchy || (cam.cullingMask & (1 << w.gameObject.layer)) == 0) continue;
                Vector3 a = cam.WorldToScreenPoint(w.worldCorners[0]), b = cam.WorldToScreenPoint(w.worldCorners[2]);
                if (inPos.x < Mathf.Min(a.x, b.x) || inPos.x > Mathf.Max(a.x, b.x) || inPos.y < Mathf.Min(a.y, b.y) || inPos.y > Mathf.Max(a.y, b.y)) continue;
                hoveredObject = w.gameObject;
                lastWorldPosition = cam.ScreenToWorldPoint(inPos);
                return true;
            }
        }
        hoveredObject = null;
        return false;
    }

    /// <summary>Delivers an input message (OnClick, OnPress, OnTooltip ...) to an active object, as NGUI does.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        if (onOperating != null) onOperating();
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
