// Stand-in for NGUI's widgets (UIRect, UIWidget, UISprite, UITexture, UILabel, UIAtlas) and the text and
// bounds helpers (NGUIText, NGUIMath). Widgets keep their size, depth, colour, sprite and text; a label
// lays its text out with a plain fixed-advance font so sizes and character positions are real numbers.
// Nothing is drawn.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public partial class UIRect : MonoBehaviour { }

public partial class UIWidget : UIRect
{
    protected int mWidth = 100, mHeight = 100;
    private Transform mAnchor;
    private int mLeft, mBottom, mRight, mTop;

    /// <summary>Where the pivot sits in the widget: (0,0) bottom-left to (1,1) top-right.</summary>
    public Vector2 pivotOffset = new Vector2(0.5f, 0.5f);
    public Color color = Color.white;
    public int depth;

    public virtual int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 0); } }
    public virtual int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 0); } }
    public void SetDimensions(int w, int h) { width = w; height = h; }
    internal float alpha { get { return color.a; } set { color.a = value; } }

    /// <summary>Shown or hidden: the widget's game object is switched on or off.</summary>
    public bool isVisible { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }
    public bool isActive { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }
    public float x { get { return transform.localPosition.x; } set { Vector3 p = transform.localPosition; p.x = value; transform.localPosition = p; } }
    public float y { get { return transform.localPosition.y; } set { Vector3 p = transform.localPosition; p.y = value; transform.localPosition = p; } }

    /// <summary>The widget's rectangle in its own space: bottom-left and top-right.</summary>
    internal Rect localRect
    {
        get { Vector2 po = pivotOffset; return new Rect(-po.x * width, -po.y * height, width, height); }
    }
    internal Vector3[] worldCorners
    {
        get
        {
            Rect r = localRect;
            return new[] { transform.TransformPoint(r.xMin, r.yMin, 0f), transform.TransformPoint(r.xMin, r.yMax, 0f),
                           transform.TransformPoint(r.xMax, r.yMax, 0f), transform.TransformPoint(r.xMax, r.yMin, 0f) };
        }
    }

    /// <summary>Makes a box collider cover the widget.</summary>
    public void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null) return;
        Rect r = localRect;
        box.center = new Vector3(r.center.x, r.center.y, box.center.z);
        box.size = new Vector3(r.width, r.height, 0f);
    }

    /// <summary>Anchors the widget's edges to the target's edges with pixel offsets; kept up each frame.</summary>
    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        mAnchor = go == null ? null : go.transform;
        mLeft = left; mBottom = bottom; mRight = right; mTop = top;
        UpdateAnchor();
    }

    protected virtual void Update() { UpdateAnchor(); }

    private void UpdateAnchor()
    {
        if (mAnchor == null || transform.parent == null) return;
        UIWidget target = mAnchor.GetComponent<UIWidget>();
        Vector3 bl = target != null ? target.worldCorners[0] : mAnchor.position;
        Vector3 tr = target != null ? target.worldCorners[2] : mAnchor.position;
        bl = transform.parent.InverseTransformPoint(bl);
        tr = transform.parent.InverseTransformPoint(tr);
        float l = bl.x + mLeft, r = tr.x + mRight, b = bl.y + mBottom, t = tr.y + mTop;
        width = Mathf.RoundToInt(r - l);
        height = Mathf.RoundToInt(t - b);
        Vector2 po = pivotOffset;
        transform.localPosition = new Vector3(l + po.x * (r - l), b + po.y * (t - b), transform.localPosition.z);
    }
}

public partial class UIAtlas : MonoBehaviour { }

public partial class UIBasicSprite : UIWidget { }

public partial class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;
    public Vector4 border;
}

public partial class UITexture : UIBasicSprite
{
    public Texture mainTexture;
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

/// <summary>
/// A label. Its font is plain: every character is fontSize high; wide (CJK, full-width) characters
/// advance fontSize, the others half of it. Markup ([rrggbb], [-], [b], [url=...] ...) prints nothing.
/// ResizeFreely grows the label to its text; the other modes wrap at the width, and Clamp/Shrink
/// drop the lines that don't fit the height.
/// </summary>
public partial class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    internal struct Glyph { public int index; public float x, y, advance; public string url; }

    private string mText = "";
    private readonly List<Glyph> mGlyphs = new List<Glyph>();
    private Vector2 mPrinted;

    public int fontSize = 20;
    public Overflow overflowMethod = Overflow.ResizeFreely;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; Layout(); }
    }

    public override int width { get { return mWidth; } set { base.width = value; Layout(); } }
    public override int height { get { return mHeight; } set { base.height = value; Layout(); } }
    public Vector2 printedSize { get { return mPrinted; } }

    public Vector2 CalculatePrintedSize(string value)
    {
        var glyphs = new List<Glyph>();
        return NGUIText.Print(value ?? "", fontSize, overflowMethod == Overflow.ResizeFreely ? 0 : mWidth, 0, glyphs);
    }

    private void Layout()
    {
        bool free = overflowMethod == Overflow.ResizeFreely;
        bool clip = overflowMethod == Overflow.ClampContent || overflowMethod == Overflow.ShrinkContent;
        mPrinted = NGUIText.Print(mText, fontSize, free ? 0 : mWidth, clip ? mHeight : 0, mGlyphs);
        if (free) mWidth = Mathf.CeilToInt(mPrinted.x);
        if (free || overflowMethod == Overflow.ResizeHeight) mHeight = Mathf.CeilToInt(mPrinted.y);
    }

    /// <summary>The local positions of the printed characters at the given indices (markup not counted);
    /// a character that is not printed gives (0,0).</summary>
    public void GetCharacterPos(List<int> indices, List<Vector2> positions, bool center)
    {
        Rect r = localRect;
        foreach (int i in indices)
        {
            int g = mGlyphs.FindIndex(x => x.index == i);
            if (g < 0) { positions.Add(Vector2.zero); continue; }
            Glyph gl = mGlyphs[g];
            float gx = r.xMin + gl.x, gy = r.yMax - gl.y;
            positions.Add(center ? new Vector2(gx + gl.advance * 0.5f, gy - fontSize * 0.5f) : new Vector2(gx, gy - fontSize));
        }
    }

    /// <summary>The [url=...] link under the world position, or null.</summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        Vector3 p = transform.InverseTransformPoint(worldPos);
        Rect r = localRect;
        foreach (Glyph g in mGlyphs)
        {
            float gx = r.xMin + g.x, top = r.yMax - g.y;
            if (p.x >= gx && p.x < gx + g.advance && p.y <= top && p.y > top - fontSize) return g.url;
        }
        return null;
    }
}

public static partial class NGUIText
{
    /// <summary>Lays text out from the top-left; wraps at wrapWidth and clips at clipHeight when they are above 0.
    /// Returns the printed size.</summary>
    internal static Vector2 Print(string text, int fontSize, int wrapWidth, int clipHeight, List<UILabel.Glyph> glyphs)
    {
        glyphs.Clear();
        float x = 0f, maxX = 0f;
        int line = 0, index = 0, sub = 0;
        bool b = false, it = false, u = false, s = false, ic = false;
        string url = null;
        for (int i = 0; i < text.Length; i++)
        {
            int end = i;
            if (text[i] == '[' && ParseSymbol(text, ref end, null, ref url, ref sub, ref b, ref it, ref u, ref s, ref ic)) { i = end - 1; continue; }
            char c = text[i];
            float adv = c == '\n' ? 0f : IsWide(c) ? fontSize : Mathf.CeilToInt(fontSize * 0.5f);
            if (c != '\n' && wrapWidth > 0 && x > 0f && x + adv > wrapWidth) { line++; x = 0f; }
            if (clipHeight > 0 && (line + 1) * fontSize > clipHeight) break;
            glyphs.Add(new UILabel.Glyph { index = index++, x = x, y = line * fontSize, advance = adv, url = url });
            x += adv;
            maxX = Mathf.Max(maxX, x);
            if (c == '\n') { line++; x = 0f; }
        }
        int lines = glyphs.Count == 0 ? 0 : Mathf.CeilToInt((glyphs[glyphs.Count - 1].y + fontSize) / fontSize);
        return new Vector2(maxX, lines * fontSize);
    }

    private static bool IsWide(char c) { return c >= 0x2E80 && c < 0xD800 || c >= 0xF900 && c < 0xFB00 || c >= 0xFF00 && c < 0xFF61; }

    /// <summary>Reads the markup tag at text[index] and moves index past it; false if there is none.</summary>
    public static bool ParseSymbol(string text, ref int index, List<Color> colors, bool premultiply, ref int sub, ref bool bold,
        ref bool italic, ref bool underline, ref bool strike, ref bool ignoreColor)
    {
        string url = null;
        return ParseSymbol(text, ref index, colors, ref url, ref sub, ref bold, ref italic, ref underline, ref strike, ref ignoreColor);
    }

    private static bool ParseSymbol(string text, ref int index, List<Color> colors, ref string url, ref int sub, ref bool bold,
        ref bool italic, ref bool underline, ref bool strike, ref bool ignoreColor)
    {
        if (index + 3 > text.Length || text[index] != '[') return false;
        int close = text.IndexOf(']', index + 1);
        if (close < 0) return false;
        string tag = text.Substring(index + 1, close - index - 1);
        switch (tag)
        {
            case "-": if (colors != null && colors.Count > 1) colors.RemoveAt(colors.Count - 1); break;
            case "b": bold = true; break;
            case "/b": bold = false; break;
            case "i": italic = true; break;
            case "/i": italic = false; break;
            case "u": underline = true; break;
            case "/u": underline = false; break;
            case "s": strike = true; break;
            case "/s": strike = false; break;
            case "c": ignoreColor = true; break;
            case "/c": ignoreColor = false; break;
            case "sub": sub = 1; break;
            case "sup": sub = 2; break;
            case "/sub": case "/sup": sub = 0; break;
            case "/url": url = null; break;
            default:
                if (tag.StartsWith("url=")) { url = tag.Substring(4); break; }
                Color c;
                if (!ParseColor(tag, out c)) return false;
                if (colors != null) colors.Add(c);
                break;
        }
        index = close + 1;
        return true;
    }

    private static bool ParseColor(string hex, out Color c)
    {
        c = Color.white;
        if (hex.Length != 6 && hex.Length != 8) return false;
        int v;
        if (!int.TryParse(hex.Substring(0, 6), System.Globalization.NumberStyles.HexNumber, null, out v)) return false;
        int a = 255;
        if (hex.Length == 8 && !int.TryParse(hex.Substring(6), System.Globalization.NumberStyles.HexNumber, null, out a)) return false;
        c = new Color((v >> 16 & 255) / 255f, (v >> 8 & 255) / 255f, (v & 255) / 255f, a / 255f);
        return true;
    }

    /// <summary>The text without its markup.</summary>
    public static string StripSymbols(string text)
    {
        if (text == null) return null;
        var sb = new StringBuilder(text.Length);
        int sub = 0;
        bool b = false, it = false, u = false, s = false, ic = false;
        for (int i = 0; i < text.Length; i++)
        {
            int end = i;
            if (text[i] == '[' && ParseSymbol(text, ref end, null, false, ref sub, ref b, ref it, ref u, ref s, ref ic)) { i = end - 1; continue; }
            sb.Append(text[i]);
        }
        return sb.ToString();
    }
}

public static partial class NGUIMath
{
    /// <summary>World-space bounds of every active widget under the transform (its own included).</summary>
    public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
    {
        UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return new Bounds(trans.position, Vector3.zero);
        Bounds b = new Bounds(widgets[0].worldCorners[0], Vector3.zero);
        foreach (UIWidget w in widgets)
            foreach (Vector3 v in w.worldCorners) b.Encapsulate(v);
        return b;
    }
}
