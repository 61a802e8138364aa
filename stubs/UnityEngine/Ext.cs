// Stand-in for the Unity engine: Resources.FindObjectsOfTypeAll (over the live scene objects; no
// asset is loaded apart from them), Quaternion.Set, and Physics.Raycast (the nearest hit of
// RaycastAll).
namespace UnityEngine
{
    public static partial class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Object.FindObjectsOfType<T>(); }
    }

    public partial struct Quaternion
    {
        public void Set(float newX, float newY, float newZ, float newW) { x = newX; y = newY; z = newZ; w = newW; }
    }

    public static partial class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (RaycastHit hit in RaycastAll(ray, maxDistance))
            {
                if (!found || hit.distance < hitInfo.distance)
                    hitInfo = hit;
                found = true;
            }
            return found;
        }
    }
}
