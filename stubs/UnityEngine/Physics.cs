// Stand-in for the Unity engine: rays against the scene's colliders. Physics.RaycastAll meets each
// enabled collider on a shown object: a mesh collider (the map's ground) by its mesh's triangles, a
// box, sphere or capsule collider (the units' bodies) by its shape, each placed, turned and scaled
// with its object. As in Unity, a ray that starts inside a box, sphere or capsule doesn't meet it.
// Nothing is simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial struct RaycastHit { public Transform transform; public Vector3 point; public float distance; }

    public static partial class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                RaycastHit hit;
                if (!c.enabled || !c.gameObject.activeInHierarchy || !c.Raycast(ray, out hit, maxDistance)) continue;
                hits.Add(hit);
            }
            return hits.ToArray();
        }
    }

    public partial class Collider
    {
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            // In the collider's own space the ray is o + d * k, with k still the distance along the world ray.
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float k;
            if (!Hit(o, d, out k) || k < 0f || k > maxDistance) return false;
            hitInfo.transform = transform;
            hitInfo.distance = k;
            hitInfo.point = ray.GetPoint(k);
            return true;
        }

        /// <summary>The nearest k at or after 0 where o + d * k meets the shape from outside, in the collider's space.</summary>
        internal virtual bool Hit(Vector3 o, Vector3 d, out float k) { k = 0f; return false; }

        /// <summary>The nearest k at or after 0 where o + d * k meets the sphere.</summary>
        internal static bool Sphere(Vector3 o, Vector3 d, Vector3 center, float radius, out float k)
        {
            Vector3 m = o - center;
            return Nearest(Vector3.Dot(d, d), 2f * Vector3.Dot(m, d), Vector3.Dot(m, m) - radius * radius, out k);
        }

        /// <summary>The smaller root at or after 0 of a k² + b k + c = 0 (none when c ≤ 0: the ray starts inside).</summary>
        internal static bool Nearest(float a, float b, float c, out float k)
        {
            k = 0f;
            if (c <= 0f) return false;
            float disc = b * b - 4f * a * c;
            if (a < 1e-12f || disc < 0f) return false;
            k = (-b - Mathf.Sqrt(disc)) / (2f * a);
            return k >= 0f;
        }
    }

    public partial class SphereCollider
    {
        internal override bool Hit(Vector3 o, Vector3 d, out float k) { return Sphere(o, d, center, radius, out k); }
    }

    public partial class BoxCollider
    {
        internal override bool Hit(Vector3 o, Vector3 d, out float k)
        {
            float near = 0f, far = float.MaxValue;
            bool inside = true;
            k = 0f;
            for (int i = 0; i < 3; i++)
            {
                float lo = center[i] - size[i] * 0.5f, hi = center[i] + size[i] * 0.5f;
                inside &= o[i] >= lo && o[i] <= hi;
                if (Mathf.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo || o[i] > hi) return false;
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
                if (near > far) return false;
            }
            k = near;
            return !inside;
        }
    }

    /// <summary>Upright (along y): a cylinder between two half spheres.</summary>
    public partial class CapsuleCollider
    {
        internal override bool Hit(Vector3 o, Vector3 d, out float k)
        {
            float half = Mathf.Max(height * 0.5f - radius, 0f);
            Vector3 top = center + Vector3.up * half, bottom = center - Vector3.up * half;
            k = 0f;
            if ((o - new Vector3(center.x, Mathf.Clamp(o.y, bottom.y, top.y), center.z)).sqrMagnitude <= radius * radius) return false;
            bool got = false;
            k = float.MaxValue;
            float t;
            if (Sphere(o, d, top, radius, out t)) { got = true; k = t; }
            if (Sphere(o, d, bottom, radius, out t) && t < k) { got = true; k = t; }
            float mx = o.x - center.x, mz = o.z - center.z;
            if (Nearest(d.x * d.x + d.z * d.z, 2f * (mx * d.x + mz * d.z), mx * mx + mz * mz - radius * radius, out t) && t < k)
            {
                float y = o.y + d.y * t;
                if (y >= bottom.y && y <= top.y) { got = true; k = t; }
            }
            return got;
        }
    }

    public partial class MeshCollider
    {
        internal override bool Hit(Vector3 o, Vector3 d, out float k)
        {
            bool got = false;
            k = float.MaxValue;
            if (sharedMesh == null) return false;
            Vector3[] v = sharedMesh.vertices;
            int[] t = sharedMesh.triangles;
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                Vector3 a = v[t[i]], e1 = v[t[i + 1]] - a, e2 = v[t[i + 2]] - a;
                Vector3 p = Vector3.Cross(d, e2);
                float det = Vector3.Dot(e1, p);
                if (Mathf.Abs(det) < 1e-12f) continue;
                Vector3 s = o - a;
                float u = Vector3.Dot(s, p) / det;
                Vector3 q = Vector3.Cross(s, e1);
                float w = Vector3.Dot(d, q) / det;
                float dist = Vector3.Dot(e2, q) / det;
                if (u < 0f || w < 0f || u + w > 1f || dist < 0f || dist >= k) continue;
                got = true;
                k = dist;
            }
            return got;
        }
    }
}
