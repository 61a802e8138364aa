// Stand-in for the Unity engine (UnityEngine): a plain replacement that lets the project's code run
// headless. Objects, components and the frame loop are real; nothing is rendered, no physics or audio.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52, HideAndDontSave = 61 }

    public partial class Object
    {
        private string _name;
        internal bool destroyed;
        public HideFlags hideFlags;

        public virtual string name { get { return _name; } set { _name = value; } }

        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return (_name ?? "") + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
        public override int GetHashCode() { return GetInstanceID(); }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }

        public static void Destroy(Object obj, float t) { if (t <= 0f) Destroy(obj); else EngineLoop.Schedule(t, () => Destroy(obj)); }
        public static void Destroy(Object obj)
        {
            // Destruction happens at once, within this call, while Unity defers Destroy to the end
            // of the current frame, so there the object still looks alive until then.
            if (obj == null) return;
            if (obj is GameObject) ((GameObject)obj).DestroyNow();
            else if (obj is Transform) return;
            else if (obj is Component) ((Component)obj).DestroyNow();
            else obj.destroyed = true;
        }
        public static void DestroyImmediate(Object obj) { Destroy(obj); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Destroy(obj); }
        /// <summary>
        /// Does nothing here, unlike Unity, which moves the object out of its scene so that a scene
        /// load keeps it; EngineLoop.Reset still destroys it.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = o is GameObject ? ((GameObject)o).transform : (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        public static Object Instantiate(Object original)
        {
            if (original is GameObject) return ((GameObject)original).Clone(null);
            if (original is Component)
            {
                Component c = (Component)original;
                GameObject copy = c.gameObject.Clone(null);
                return copy.GetComponent(c.GetType());
            }
            // Shallow copy: reference fields are shared with the original, while Unity's
            // Instantiate copies the serialized data.
            Object clone = (Object)original.MemberwiseClone();
            clone.destroyed = false;
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in GameObject.roots.ToArray())
            {
                // Passing true includes inactive objects, while Unity's FindObjectsOfType returns
                // only active ones by default.
                if (type == typeof(GameObject)) found.AddRange(go.GetComponentsInChildren<Transform>(true).Select(t => (Object)t.gameObject));
                else found.AddRange(go.GetComponentsInChildren(type, true));
            }
            return found.ToArray();
        }
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type t, Type t2) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string name) { } }
}
