// Stand-in for the Unity engine: GameObject, Component and Behaviour, with a real hierarchy and lookups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        private bool _activeSelf = true;
        private Transform _transform;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _transform = new Transform();
            _transform.Attach(this);
            this.components.Add(_transform);
            roots.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && !isAsset && _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }
        [Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool before = activeInHierarchy;
            _activeSelf = value;
            if (before != activeInHierarchy) PropagateActive(activeInHierarchy);
        }
        [Obsolete] public void SetActiveRecursively(bool state) { SetActive(state); }

        internal void PropagateActive(bool nowActive)
        {
            foreach (Component c in components.ToArray())
                if (c is Behaviour) ((Behaviour)c).ActiveChanged(nowActive);
            foreach (Transform child in _transform.children.ToArray())
                if (child.gameObject._activeSelf) child.gameObject.PropagateActive(nowActive);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            if (c is Behaviour) ((Behaviour)c).Added();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }
        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            Collect(type, includeInactive, found);
            return found.ToArray();
        }
        private void Collect(Type type, bool includeInactive, List<Component> found)
        {
            if (destroyed || (!includeInactive && !activeInHierarchy)) return;
            found.AddRange(GetComponents(type));
            foreach (Transform child in _transform.children) child.gameObject.Collect(type, includeInactive, found);
        }
        /// <summary>
        /// Inactive ancestors are searched too in this stub, unlike Unity, where
        /// GetComponentInParent skips components on inactive GameObjects by default.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        /// <summary>
        /// includeInactive is ignored, so components on inactive objects are always included,
        /// unlike Unity, which leaves them out unless includeInactive is true.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            for (Transform t = _transform; t != null; t = t.parent) found.AddRange(t.gameObject.GetComponents<T>());
            return found.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        /// <summary>
        /// The options argument is ignored and only MonoBehaviour components receive the call, so
        /// nothing is reported when no receiver exists, unlike Unity, where RequireReceiver logs an
        /// error in that case.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour) ((MonoBehaviour)c).InvokeMessage(methodName, value);
        }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (Transform t in GetComponentsInChildren<Transform>(true)) t.gameObject.SendMessage(methodName, value, options);
        }

        /// <summary>Finds an object by name, or by a path of names separated by '/'.</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.activeInHierarchy) continue;
                if (slash < 0)
                {
                    if (root.name == first) return root;
                    if (name[0] == '/') continue;
                    Transform deep = root.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == first);
                    if (deep != null) return deep.gameObject;
                }
                else if (root.name == first)
                {
                    Transform t = root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        /// <summary>
        /// A tag that is not defined simply yields an empty array here, and FindWithTag gives null,
        /// unlike Unity, which throws a UnityException for an undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return roots.ToArray().SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject).Where(g => g.tag == tag).ToArray();
        }
        /// <summary>
        /// Gives a bare object named after the enum value, with only a Transform, unlike Unity,
        /// which also adds a mesh filter, mesh renderer and collider for the primitive.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) { return new GameObject(type.ToString()); }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name);
            copy.layer = layer;
            copy.tag = tag;
            copy._activeSelf = _activeSelf;
            copy._transform.CopyFrom(_transform);
            if (parent != null) copy._transform.SetParent(parent, false);
            foreach (Component c in components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = c.CloneTo(copy);
                copy.components.Add(cc);
            }
            foreach (Transform child in _transform.children.ToArray()) child.gameObject.Clone(copy._transform);
            foreach (Component cc in copy.components.ToArray())
                if (cc is Behaviour) ((Behaviour)cc).Added();
            return copy;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in _transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray()) if (!(c is Transform)) c.DestroyNow();
            destroyed = true;
            _transform.SetParent(null, false);
            roots.Remove(this);
        }
    }

    public partial class Component : Object
    {
        private GameObject _gameObject;

        internal virtual void Attach(GameObject go) { _gameObject = go; }

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject == null ? null : _gameObject.transform; } }
        public override string name { get { return _gameObject == null ? base.name : _gameObject.name; } set { if (_gameObject != null) _gameObject.name = value; else base.name = value; } }
        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
        public bool CompareTag(string t) { return _gameObject.CompareTag(t); }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { _gameObject.GetComponentsInChildren<T>(includeInactive, result); }
        public Renderer renderer { get { return _gameObject.renderer; } }
        public Animation animation { get { return _gameObject.animation; } }
        public AudioSource audio { get { return _gameObject.audio; } }
        public Camera camera { get { return _gameObject.camera; } }
        public Collider collider { get { return _gameObject.collider; } }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return _gameObject.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return _gameObject.GetComponentsInParent<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _gameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _gameObject.BroadcastMessage(methodName, value, options); }

        internal virtual Component CloneTo(GameObject go)
        {
            Component c = (Component)MemberwiseClone();
            c.destroyed = false;
            c._gameObject = go;
            c.Cloned();
            return c;
        }
        internal virtual void Cloned() { }

        internal virtual void DestroyNow()
        {
            if (destroyed) return;
            destroyed = true;
            if (_gameObject != null) _gameObject.components.Remove(this);
        }
    }

    public partial class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool awoken, started, isEnabledNow;

        public bool enabled
        {
            get { return _enabled; }
            set { if (_enabled == value) return; _enabled = value; Refresh(); }
        }
        public bool isActiveAndEnabled { get { return _enabled && gameObject != null && gameObject.activeInHierarchy; } }

        internal void Added() { if (gameObject.activeInHierarchy) { Awake0(); Refresh(); } }
        internal void ActiveChanged(bool nowActive) { if (nowActive) Awake0(); Refresh(); }
        internal override void Cloned() { awoken = started = isEnabledNow = false; }

        private void Awake0()
        {
            if (awoken) return;
            awoken = true;
            EngineLoop.Register(this);
            OnAwake();
        }
        private void Refresh()
        {
            bool now = awoken && !destroyed && isActiveAndEnabled;
            if (now == isEnabledNow) return;
            isEnabledNow = now;
            if (now) OnEnabled(); else OnDisabled();
        }
        internal virtual void OnAwake() { }
        internal virtual void OnEnabled() { }
        internal virtual void OnDisabled() { }
        internal virtual void OnDestroyed() { }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (isEnabledNow) { isEnabledNow = false; OnDisabled(); }
            base.DestroyNow();
            EngineLoop.Unregister(this);
            if (awoken) OnDestroyed();
        }
    }
}
