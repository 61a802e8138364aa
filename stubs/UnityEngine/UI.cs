// Stand-in for the Unity engine: what the interface code (NGUI and the game's controls) needs besides
// the rest. No device: there is no input state to reset. Instantiate gives every copied script its own
// lists, arrays and dictionaries, as Unity's copy does, and no running coroutines; without that all
// copies of a prefab button would share one onClick list.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Input
    {
        public static void ResetInputAxes() { }
    }

    public partial class MonoBehaviour
    {
        internal override void Cloned()
        {
            base.Cloned();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    object v = f.GetValue(this);
                    if (v == null) continue;
                    Type vt = v.GetType();
                    if (v is Array) f.SetValue(this, ((Array)v).Clone());
                    else if (vt.IsGenericType && (vt.GetGenericTypeDefinition() == typeof(List<>) || vt.GetGenericTypeDefinition() == typeof(HashSet<>)
                        || vt.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
                        f.SetValue(this, Activator.CreateInstance(vt, v));
                }
            typeof(MonoBehaviour).GetField("coroutines", flags).SetValue(this, new List<Coroutine>());
        }
    }
}
