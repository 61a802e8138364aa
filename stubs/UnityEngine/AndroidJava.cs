// Stand-in for the Unity engine: the Android Java bridge. There is no Java VM here, so creating a
// Java object or class fails the way Unity's bridge does off Android: with an exception.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public partial class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new Exception("AndroidJavaObject: no Java VM for " + className);
        }

        public void Call(string methodName, params object[] args)
        {
            throw new Exception("AndroidJavaObject: no Java VM for " + methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            throw new Exception("AndroidJavaObject: no Java VM for " + fieldName);
        }

        public void Dispose()
        {
        }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
