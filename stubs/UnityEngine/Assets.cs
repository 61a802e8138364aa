// Stand-in for the Unity engine: asset bundles, WWW, Resources and the asset types. A bundle here is a
// plain-text view: one line per object, "path Component Component ...", the first path segment naming a
// prefab. Loading a bundle builds those objects (inactive prefabs); textures and sounds are blank.
// "name=value" after a component sets that public field or property of it (e.g. "UIToggle group=1",
// "UILabel text=OK": the text a prefab label carries; a value with spaces is quoted, text="Go on"); before any
// component it sets the object's own, e.g. "active=false": an object the prefab was saved hidden with.
// A one-name line "name Texture2D" (or AudioClip, TextAsset) holds a blank asset of that type instead.
// A scene bundle's prefab named after the level holds the level: Application.LoadLevel puts a copy
// of each of its children into the scene as a root, in place of the previous level's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public partial class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle { get; internal set; } }
    public partial class AssetBundleRequest : AsyncOperation { public Object asset { get; internal set; } }
    public partial class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }

    public partial class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private static readonly List<AssetBundle> loaded = new List<AssetBundle>();
        private static readonly List<GameObject> level = new List<GameObject>();
        public Object mainAsset { get; private set; }

        internal static void LoadLevel(string name)
        {
            foreach (GameObject go in level) Destroy(go);
            level.Clear();
            foreach (AssetBundle bundle in loaded)
            {
                GameObject root = bundle.Load(name) as GameObject;
                if (root == null) continue;
                foreach (Transform child in root.transform) level.Add(child.gameObject.Clone(null));
                return;
            }
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            // The request comes back already done with the bundle built at once, where Unity's
            // CreateFromMemory finishes over later frames.
            return new AssetBundleCreateRequest { assetBundle = CreateFromMemoryImmediate(binary), isDone = true, progress = 1f };
        }
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            var bundle = new AssetBundle();
            loaded.Add(bundle);
            foreach (string raw in Encoding.UTF8.GetString(binary).Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                string[] parts = System.Text.RegularExpressions.Regex.Matches(line, "(?:\"[^\"]*\"|\\S)+").Select(m => m.Value.Replace("\"", "")).ToArray();
                bundle.AddView(parts[0], parts.Skip(1));
            }
            return bundle;
        }
        public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? CreateFromMemoryImmediate(File.ReadAllBytes(path)) : null; }

        private void AddView(string path, IEnumerable<string> componentTypes)
        {
            string[] names = path.Split('/');
            Object blank = names.Length == 1 ? BlankAsset(componentTypes.FirstOrDefault()) : null;
            if (blank != null)
            {
                blank.name = path;
                assets[path] = blank;
                if (mainAsset == null) mainAsset = blank;
                return;
            }
            Object rootAsset;
            GameObject root;
            if (!assets.TryGetValue(names[0], out rootAsset))
            {
                root = GameObject.CreateAsset(names[0]);
                assets[names[0]] = root;
                if (mainAsset == null) mainAsset = root;
            }
            else root = (GameObject)rootAsset;
            Transform t = root.transform;
            for (int i = 1; i < names.Length; i++)
            {
                Transform next = t.Find(names[i]);
                if (next == null) { next = new GameObject(names[i]).transform; next.SetParent(t, false); }
                t = next;
            }
            Component last = null;
            foreach (string typeName in componentTypes)
            {
                int eq = typeName.IndexOf('=');
                object target = (object)last ?? t.gameObject;
                System.Reflection.FieldInfo field = eq > 0 ? target.GetType().GetField(typeName.Substring(0, eq)) : null;
                if (field != null) { field.SetValue(target, Convert.ChangeType(typeName.Substring(eq + 1), field.FieldType, System.Globalization.CultureInfo.InvariantCulture)); continue; }
                System.Reflection.PropertyInfo property = eq > 0 ? target.GetType().GetProperty(typeName.Substring(0, eq)) : null;
                if (property != null) { property.SetValue(target, Convert.ChangeType(typeName.Substring(eq + 1), property.PropertyType, System.Globalization.CultureInfo.InvariantCulture)); continue; }
                Type type = FindType(typeName);
                if (type == null) { Debug.LogWarning("AssetBundle: unknown component " + typeName + " at " + path); continue; }
                last = t.gameObject.GetComponent(type) ?? t.gameObject.AddComponent(type);
            }
        }

        private static Object BlankAsset(string typeName)
        {
            switch (typeName)
            {
                case "Texture2D": return new Texture2D(2, 2);
                case "AudioClip": return new AudioClip();
                case "TextAsset": return new TextAsset();
                default: return null;
            }
        }

        internal static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type type in SafeTypes(asm))
                    if ((type.Name == name || type.FullName == name) && typeof(Component).IsAssignableFrom(type)) return type;
            return null;
        }
        private static Type[] SafeTypes(System.Reflection.Assembly asm)
        {
            try { return asm.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }

        public bool Contains(string name) { return assets.ContainsKey(name); }
        public Object Load(string name) { Object o; return assets.TryGetValue(name, out o) ? o : null; }
        public Object Load(string name, Type type) { Object o = Load(name); return o != null && type.IsInstanceOfType(o) ? o : null; }
        public T LoadAsset<T>(string name) where T : Object { return Load(name, typeof(T)) as T; }
        public Object LoadAsset(string name, Type type) { return Load(name, type); }
        public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { asset = Load(name, type), isDone = true, progress = 1f }; }
        public Object[] LoadAll() { return assets.Values.ToArray(); }
        public Object[] LoadAll(Type type) { return assets.Values.Where(type.IsInstanceOfType).ToArray(); }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in assets.Values) Destroy(o);
            assets.Clear();
            loaded.Remove(this);
            destroyed = true;
        }
    }

    public partial class GameObject
    {
        /// <summary>An asset: outside the scene, never awake; Instantiate makes live copies.</summary>
        internal static GameObject CreateAsset(string name)
        {
            var go = new GameObject(name);
            roots.Remove(go);
            go.isAsset = true;
            return go;
        }
        internal bool isAsset;
    }

    /// <summary>Reads file:// URLs and plain paths from disk; an http URL is fetched over the network.</summary>
    public partial class WWW : IDisposable
    {
        private byte[] _bytes;
        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public byte[] bytes { get { return _bytes; } }
        public string text { get { return _bytes == null ? "" : Encoding.UTF8.GetString(_bytes); } }
        public int bytesDownloaded { get { return _bytes == null ? 0 : _bytes.Length; } }
        public Dictionary<string, string> responseHeaders = new Dictionary<string, string>();
        public AssetBundle assetBundle { get { return _bytes == null ? null : AssetBundle.CreateFromMemoryImmediate(_bytes); } }
        /// <summary>
        /// Always a new blank 2x2 texture whatever was downloaded, where Unity decodes the
        /// downloaded image.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(2, 2); } }
        public AudioClip audioClip { get { return GetAudioClip(false); } }
        /// <summary>
        /// An empty clip named after the URL's file name, with no audio decoded from the bytes,
        /// unlike Unity.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD) { return new AudioClip { name = Path.GetFileNameWithoutExtension(url) }; }

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data) { }
        /// <summary>
        /// The constructor blocks until the request or file read ends, so isDone is already true
        /// when it returns, where Unity's WWW runs asynchronously and stays not done until
        /// finished.
        /// </summary>
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://"))
                {
                    using (var client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                    {
                        var response = postData == null ? client.GetAsync(url).Result : client.PostAsync(url, new System.Net.Http.ByteArrayContent(postData)).Result;
                        if (!response.IsSuccessStatusCode) error = ((int)response.StatusCode) + " " + response.ReasonPhrase;
                        else _bytes = response.Content.ReadAsByteArrayAsync().Result;
                    }
                }
                else
                {
                    string path = url.StartsWith("file://") ? url.Substring(7) : url;
                    if (path.StartsWith("/") && path.Length > 2 && path[2] == ':') path = path.Substring(1);
                    _bytes = File.ReadAllBytes(path);
                }
            }
            catch (Exception e) { error = (e.InnerException ?? e).Message; }
            isDone = true;
        }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
        /// <summary>
        /// The version is ignored and nothing is cached: each call downloads again, unlike Unity.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        /// <summary>
        /// Frees nothing, unlike Unity's Dispose.
        /// </summary>
        public void Dispose() { }
    }

    public partial class WWWForm
    {
        private readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value) { fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
    }

    /// <summary>Resources come from views (.view) and texts (.txt) under media/Resources, by path, if any.</summary>
    public static partial class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(Application.streamingAssetsPath, "media", "Resources", path);
            if (type == typeof(TextAsset) || File.Exists(file + ".txt"))
                return File.Exists(file + ".txt") ? new TextAsset(File.ReadAllBytes(file + ".txt")) { name = Path.GetFileName(path) } : null;
            if (File.Exists(file + ".view"))
                return AssetBundle.CreateFromFile(file + ".view").Load(Path.GetFileName(path), type);
            // Any texture request with no matching file gets a blank texture, where Unity's
            // Resources.Load returns null for a missing asset.
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(2, 2) { name = Path.GetFileName(path) };
            return null;
        }
        public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { asset = Load(path, type), isDone = true, progress = 1f }; }
        /// <summary>
        /// Does nothing here, unlike Unity, which unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }

    public partial class TextAsset : Object
    {
        private readonly byte[] _bytes;
        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] bytes) { _bytes = bytes; }
        public byte[] bytes { get { return _bytes; } }
        public string text { get { return Encoding.UTF8.GetString(_bytes); } }
    }

    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public partial class Texture : Object
    {
        public int width, height;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }

    /// <summary>A blank texture: its size and pixels are kept, nothing is shown.</summary>
    public partial class Texture2D : Texture
    {
        private Color[] pixels;
        public TextureFormat format;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width; this.height = height; this.format = format;
            pixels = new Color[width * height];
        }
        /// <summary>
        /// Out-of-range coordinates are always clamped and wrapMode is ignored, where Unity clamps
        /// or repeats them by the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        public void Apply() { }
        /// <summary>
        /// Any non-empty data counts as success, and the texture is neither decoded nor resized,
        /// where Unity decodes PNG or JPG data, takes its size and returns false on data it cannot
        /// read.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
        /// <summary>
        /// Always an empty array, where Unity returns the encoded PNG bytes.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
        public bool Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; return true; }
    }
}
