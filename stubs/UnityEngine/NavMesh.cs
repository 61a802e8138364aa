// Stand-in for the Unity engine: the navigation mesh queries and the mesh collider the map uses for
// ground height. As in NavMeshAgent here, there is no baked navigation mesh: the ground is one open,
// flat square at height 0; the mesh collider tests a ray against its mesh's triangles (Physics.cs).
// Also the few scene calls the map loader makes: LoadLevelAsync finishes at once (the level comes
// from a loaded scene bundle, see AssetBundle), and global shader vectors are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial struct Vector4
    {
        public void Set(float newX, float newY, float newZ, float newW) { x = newX; y = newY; z = newZ; w = newW; }
    }

    public partial class Shader
    {
        private static readonly Dictionary<string, Vector4> globalVectors = new Dictionary<string, Vector4>();
        public static void SetGlobalVector(string propertyName, Vector4 vec) { globalVectors[propertyName] = vec; }
    }

    public static partial class Application
    {
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            LoadLevel(levelName);
            return new AsyncOperation { isDone = true, progress = 1f };
        }
    }

    public partial class GameObject
    {
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
    }

    public partial class Mesh
    {
        public int[] triangles = new int[0];
        public void SetTriangles(int[] tris, int submesh) { triangles = tris; }
    }

    public partial class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex;
    }

    public partial struct NavMeshHit { public Vector3 position; }
    public partial struct NavMeshTriangulation { public Vector3[] vertices; public int[] indices; }

    public static partial class NavMesh
    {
        const float HALF = 100000f;

        public static NavMeshTriangulation CalculateTriangulation()
        {
            NavMeshTriangulation t = new NavMeshTriangulation();
            t.vertices = new Vector3[] { new Vector3(-HALF, 0f, -HALF), new Vector3(-HALF, 0f, HALF), new Vector3(HALF, 0f, HALF), new Vector3(HALF, 0f, -HALF) };
            t.indices = new int[] { 0, 1, 2, 0, 2, 3 };
            return t;
        }

        /// <summary>
        /// True when an edge stops the way before target; the open square has none inside it.
        /// </summary>
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit();
            hit.position = targetPosition;
            return false;
        }

        public static int GetNavMeshLayerFromName(string layerName) { return layerName == "Default" ? 0 : -1; }
    }
}
