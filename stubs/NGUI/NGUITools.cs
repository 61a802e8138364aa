// Stand-in for NGUI's NGUITools and Localization. Localization reads NGUI's Localization.csv ("KEY,<language>,..."
// header, one key a row, quoted fields allowed) from the bytes loadFunction gives, or from a
// Resources text asset named Localization, and looks keys up in the column of the chosen language.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static partial class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    /// <summary>The name without the "(Clone)" Unity adds to copies.</summary>
    public static string TrimCloneName(string name) { return name == null ? null : name.Replace("(Clone)", ""); }

    /// <summary>Puts an existing object under the parent, keeping its local placement, on the parent's layer.</summary>
    public static void AddChildObject(GameObject parent, GameObject child)
    {
        if (parent == null || child == null) return;
        child.transform.SetParent(parent.transform, false);
        child.layer = parent.layer;
    }

    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (Camera cam in Camera.allCameras) if ((cam.cullingMask & mask) != 0) return cam;
        return null;
    }

    public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

    /// <summary>Sends the message to every active object.</summary>
    public static void Broadcast(string funcName)
    {
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
            if (go.activeInHierarchy) go.SendMessage(funcName, null, SendMessageOptions.DontRequireReceiver);
    }
}

public static partial class Localization
{
    public delegate byte[] LoadFunction(string path);

    public static LoadFunction loadFunction;

    private static readonly Dictionary<string, string[]> mDictionary = new Dictionary<string, string[]>();
    private static string mLanguage;
    private static int mIndex;

    /// <summary>Setting the language (re)loads the table and picks its column; an unknown one gives the first.</summary>
    public static string language
    {
        get { return mLanguage; }
        set
        {
            mLanguage = value;
            byte[] bytes = loadFunction != null ? loadFunction("Localization") : null;
            if (bytes == null)
            {
                TextAsset asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
                if (asset != null) bytes = asset.bytes;
            }
            if (bytes != null) LoadCSV(bytes);
        }
    }

    public static string Get(string key)
    {
        string[] vals;
        if (key != null && mDictionary.TryGetValue(key, out vals) && mIndex < vals.Length && !string.IsNullOrEmpty(vals[mIndex])) return vals[mIndex];
        return key;
    }

    private static void LoadCSV(byte[] bytes)
    {
        List<List<string>> rows = ReadCSV(Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'));
        mDictionary.Clear();
        mIndex = 0;
        if (rows.Count == 0) return;
        List<string> header = rows[0];
        int col = header.IndexOf(mLanguage);
        mIndex = col > 0 ? col - 1 : 0;
        for (int r = 1; r < rows.Count; r++)
        {
            List<string> row = rows[r];
            if (row.Count < 2 || string.IsNullOrEmpty(row[0])) continue;
            mDictionary[row[0]] = row.GetRange(1, row.Count - 1).ConvertAll(v => v.Replace("\\n", "\n")).ToArray();
        }
    }

    /// <summary>Rows of fields; a quoted field may hold commas, line breaks and doubled quotes.</summary>
    private static List<List<string>> ReadCSV(string text)
    {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { row.Add(field.ToString()); field.Length = 0; }
            else if (c == '\n' || c == '\r')
            {
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                row.Add(field.ToString()); field.Length = 0;
                rows.Add(row); row = new List<string>();
            }
            else field.Append(c);
        }
        if (field.Length > 0 || row.Count > 0) { row.Add(field.ToString()); rows.Add(row); }
        return rows;
    }
}
