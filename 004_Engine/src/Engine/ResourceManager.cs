using System.Collections.Generic;
using UnityEngine;
using VFS;

namespace Engine
{
    /// <summary>
    /// Makes and destroys scene objects from assets: bundles already held by AssetBundleManager,
    /// or prefabs under Resources. Also the host for coroutines of plain classes.
    /// </summary>
    public sealed class ResourceManager : MonoBehaviour
    {
        private static ResourceManager _inst;
        private readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

        public static ResourceManager Instance()
        {
            return _inst;
        }

        void Awake()
        {
            _inst = this;
        }

        /// <summary>
        /// A copy of the main asset of the loaded bundle url, or null if the bundle is not loaded.
        /// </summary>
        public GameObject Instantiate(string url)
        {
            AssetBundle ab = AssetBundleManager.Instance().GetAssetBundle(url);
            if (ab == null)
                return null;
            GameObject prefab = ab.mainAsset as GameObject;
            if (prefab == null)
            {
                Module.Log.Error("ResourceManager.Instantiate no main object:" + url);
                return null;
            }
            return Object.Instantiate(prefab) as GameObject;
        }

        /// <summary>
        /// A copy of the prefab at path under Resources, named name if given, under parent if given.
        /// With cache (the units and flying objects, made again and again through play) the prefab
        /// is loaded once and kept by path.
        /// </summary>
        public GameObject InstantiateLoad(string path, string name = null, GameObject parent = null, bool cache = false)
        {
            GameObject prefab;
            if (!cache || !_prefabs.TryGetValue(path, out prefab))
            {
                prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
                if (cache && prefab != null)
                {
                    _prefabs[path] = prefab;
                }
            }
            if (prefab == null)
            {
                Module.Log.Error("ResourceManager.InstantiateLoad can't find:" + path);
                return null;
            }
            GameObject go = Object.Instantiate(prefab) as GameObject;
            if (!string.IsNullOrEmpty(name))
                go.name = name;
            if (parent != null)
                go.transform.parent = parent.transform;
            return go;
        }

        public void DestroyObject(Object obj, bool immediate = false)
        {
            if (obj == null)
                return;
            if (immediate)
                Object.DestroyImmediate(obj);
            else
                Object.Destroy(obj);
        }
    }
}
