// Stand-in for the Unity engine: the built-in components. They keep their state; nothing is drawn,
// simulated or heard. Animation and AudioSource advance their clocks with the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public partial class Camera : Behaviour
    {
        private static readonly List<Camera> cameras = new List<Camera>();
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f;
        public bool orthographic;
        public int cullingMask = -1;
        public Color backgroundColor;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        internal override void OnEnabled() { cameras.Add(this); }
        internal override void OnDisabled() { cameras.Remove(this); }
        /// <summary>
        /// With no camera tagged MainCamera this falls back to any enabled camera, where Unity's
        /// Camera.main returns null.
        /// </summary>
        public static Camera main { get { return cameras.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cameras.FirstOrDefault(); } }
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { return cameras.ToArray(); } }
        public static int allCamerasCount { get { return cameras.Count; } }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 v = transform.InverseTransformPoint(p);
            if (orthographic) return new Vector3(v.x / (orthographicSize * 2f * aspect) + 0.5f, v.y / (orthographicSize * 2f) + 0.5f, v.z);
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * (v.z == 0 ? 1e-5f : v.z);
            return new Vector3(v.x / (h * aspect) * 0.5f + 0.5f, v.y / h * 0.5f + 0.5f, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
            return transform.TransformPoint(new Vector3((p.x - 0.5f) * 2f * h * aspect, (p.y - 0.5f) * 2f * h, p.z));
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z); }
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 origin = transform.position;
            Vector3 far = ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, 1f));
            return new Ray(orthographic ? ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, 0f)) : origin, orthographic ? transform.forward : far - origin);
        }
        public Ray ViewportPointToRay(Vector3 p) { return ScreenPointToRay(ViewportToScreenPoint(p)); }
        /// <summary>
        /// Renders nothing.
        /// </summary>
        public void Render() { }
    }

    public partial class Shader : Object
    {
        /// <summary>
        /// Any name gives a shader, where Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    /// <summary>A material keeps its shader and properties.</summary>
    public partial class Material : Object
    {
        private readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public int renderQueue = 2000;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; props = new Dictionary<string, object>(source.props); name = source.name; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public bool HasProperty(string n) { return props.ContainsKey(n); }
        public void SetColor(string n, Color c) { props[n] = c; }
        public Color GetColor(string n) { object v; return props.TryGetValue(n, out v) ? (Color)v : Color.white; }
        public void SetFloat(string n, float f) { props[n] = f; }
        public float GetFloat(string n) { object v; return props.TryGetValue(n, out v) ? (float)v : 0f; }
        public void SetTexture(string n, Texture t) { props[n] = t; }
        public Texture GetTexture(string n) { object v; return props.TryGetValue(n, out v) ? (Texture)v : null; }
        public void SetVector(string n, Vector4 v) { props[n] = v; }
    }

    public partial class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Bounds bounds;
        public int subMeshCount = 1;
        /// <summary>
        /// Only vertex arrays are joined; no transforms are applied even when useMatrices is true,
        /// unlike Unity.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            var all = new List<Vector3>();
            foreach (CombineInstance c in combine) if (c.mesh != null) all.AddRange(c.mesh.vertices);
            vertices = all.ToArray();
            subMeshCount = mergeSubMeshes ? 1 : combine.Length;
        }
    }
    public partial struct CombineInstance { public Mesh mesh; public int subMeshIndex; }

    public partial class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        public bool enabled = true;
        public int sortingOrder;
        public bool castShadows, receiveShadows;
        /// <summary>
        /// A zero-size box at the object's position, where Unity's bounds enclose the rendered mesh
        /// in world space.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        /// <summary>
        /// True whenever the renderer is enabled and active, where Unity reports true only if some
        /// camera actually renders it.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        /// <summary>
        /// The same material object is handed out and shared, where Unity's renderer.material makes
        /// a per-renderer copy on first access.
        /// </summary>
        public Material material { get { return _materials.Length > 0 ? _materials[0] : null; } set { _materials = new[] { value }; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials { get { return _materials; } set { _materials = value ?? new Material[0]; } }
        public Material[] sharedMaterials { get { return _materials; } set { materials = value; } }
    }
    public partial class MeshRenderer : Renderer { }
    public partial class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform rootBone;
        public Transform[] bones = new Transform[0];
        public bool updateWhenOffscreen;
    }
    public partial class MeshFilter : Component { public Mesh mesh, sharedMesh; }
    public partial class LODGroup : Component { public int forcedLOD = -1; public void ForceLOD(int index) { forcedLOD = index; } }
    public partial class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool loop = true;
        public float duration = 1f;
        /// <summary>
        /// A system once played stays playing until Stop, even with loop false, where Unity's
        /// non-looping system ends on its own.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Clears nothing.
        /// </summary>
        public void Clear() { }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }

    public partial class AnimationClip : Object
    {
        public float length = 1f;
        public float frameRate = 30f;
        public WrapMode wrapMode;
    }

    public partial class AnimationState : IEnumerable
    {
        internal Animation owner;
        public AnimationClip clip;
        public string name;
        public bool enabled;
        public float weight, speed = 1f, time;
        public int layer;
        public WrapMode wrapMode;
        public AnimationBlendMode blendMode;
        public float length { get { return clip == null ? 0f : clip.length; } }
        public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
        /// <summary>
        /// Mixing transforms are ignored.
        /// </summary>
        public void AddMixingTransform(Transform mix) { }
        public void AddMixingTransform(Transform mix, bool recursive) { }
        public IEnumerator GetEnumerator() { yield break; }
    }

    /// <summary>The legacy Animation component: states, play/cross-fade/queue, clocks advanced each frame.</summary>
    public partial class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> states = new List<AnimationState>();
        private readonly List<string> queue = new List<string>();
        private float lastUpdate = -1f;
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public bool animatePhysics;
        public bool cullingType;

        public AnimationState this[string name] { get { Advance(); return states.FirstOrDefault(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
        public int GetClipCount() { return states.Count; }
        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
        public void AddClip(AnimationClip c, string name)
        {
            RemoveClip(name);
            states.Add(new AnimationState { owner = this, clip = c, name = name, wrapMode = c.wrapMode });
        }
        public void RemoveClip(string name) { states.RemoveAll(s => s.name == name); }

        public bool isPlaying { get { Advance(); return states.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
        public bool Play(string name, PlayMode mode)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            foreach (AnimationState o in states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
            s.enabled = true; s.time = 0f; s.weight = 1f;
            lastUpdate = Time.time;
            return true;
        }
        /// <summary>
        /// Cross-fades switch at once, ignoring fadeLength, where Unity fades the weights over that
        /// time.
        /// </summary>
        public void CrossFade(string name) { Play(name); }
        public void CrossFade(string name, float fadeLength) { Play(name); }
        public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name, mode); }
        /// <summary>
        /// The weight is set at once rather than faded over fadeLength as in Unity.
        /// </summary>
        public void Blend(string name, float targetWeight = 1f, float fadeLength = 0.3f) { AnimationState s = this[name]; if (s != null) { s.enabled = true; s.weight = targetWeight; } }
        public AnimationState PlayQueued(string name) { return PlayQueued(name, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
        public AnimationState PlayQueued(string name, QueueMode queue) { return PlayQueued(name, queue, PlayMode.StopSameLayer); }
        public AnimationState PlayQueued(string name, QueueMode queueMode, PlayMode mode)
        {
            if (queueMode == QueueMode.PlayNow || !isPlaying) { Play(name, mode); return this[name]; }
            queue.Add(name);
            return this[name];
        }
        public AnimationState CrossFadeQueued(string name) { return PlayQueued(name); }
        public AnimationState CrossFadeQueued(string name, float fadeLength) { return PlayQueued(name); }
        public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode queue) { return PlayQueued(name, queue); }
        public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(name, queue, mode); }
        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } queue.Clear(); }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
        public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
        /// <summary>
        /// Samples nothing.
        /// </summary>
        public void Sample() { }

        /// <summary>Moves every playing state's clock to now; a state that runs out stops and the queue goes on.</summary>
        private void Advance()
        {
            if (lastUpdate < 0f) { lastUpdate = Time.time; return; }
            float dt = Time.time - lastUpdate;
            lastUpdate = Time.time;
            if (dt <= 0f) return;
            foreach (AnimationState s in states)
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                WrapMode w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
                if (s.time >= s.length && (w == WrapMode.Default || w == WrapMode.Once)) { s.enabled = false; s.time = 0f; }
            }
            if (queue.Count > 0 && !states.Any(s => s.enabled)) { string next = queue[0]; queue.RemoveAt(0); Play(next); }
        }
    }

    public partial class AudioClip : Object
    {
        public float length = 1f;
        public int samples, channels = 1, frequency = 44100;
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    /// <summary>A silent audio source: it keeps its clip, volume and play position, which runs with the clock.</summary>
    public partial class AudioSource : Behaviour
    {
        private float startedAt = -1f, pausedTime;
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f, panLevel, spatialBlend, dopplerLevel = 1f;
        public bool mute, loop, playOnAwake = true, ignoreListenerVolume, ignoreListenerPause, bypassEffects;
        public int priority = 128;
        public AudioRolloffMode rolloffMode;
        public bool isPlaying
        {
            get
            {
                if (startedAt < 0f || clip == null) return false;
                return loop || Time.time - startedAt < clip.length;
            }
        }
        public float time
        {
            get { if (startedAt < 0f) return pausedTime; float t = Time.time - startedAt; return clip == null ? t : (loop ? t % Math.Max(clip.length, 1e-5f) : Math.Min(t, clip.length)); }
            set { if (startedAt < 0f) pausedTime = value; else startedAt = Time.time - value; }
        }
        public void Play() { startedAt = Time.time - pausedTime; pausedTime = 0f; }
        /// <summary>
        /// The delay is ignored and play starts at once, unlike Unity.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        /// <summary>
        /// One-shots play nothing and leave isPlaying and time untouched, where Unity plays the
        /// clip once on this source.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Pause() { if (startedAt >= 0f) { pausedTime = time; startedAt = -1f; } }
        public void UnPause() { Play(); }
        public void Stop() { startedAt = -1f; pausedTime = 0f; }
    }
    public partial class AudioListener : Behaviour { public static float volume = 1f; public static bool pause; }

    public partial class Collider : Component
    {
        public bool enabled = true, isTrigger;
        /// <summary>
        /// A zero-size box at the object's position, where Unity gives the collider's world-space
        /// bounds.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public partial class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
    public partial class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
    public partial class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2f; }
    public partial class Collider2D : Behaviour { public bool isTrigger; }
    public partial class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one, offset; }
    public partial class Rigidbody : Component { public bool isKinematic, useGravity = true; public Vector3 velocity; }
    public partial class Rigidbody2D : Component { public bool isKinematic; }
    public partial class Light : Behaviour { public Color color = Color.white; public float intensity = 1f, range = 10f; }
}
