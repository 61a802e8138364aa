/*
 * Keeps a registry of scene objects keyed by their 64-bit AoI ID, and creates, looks up and
 * destroys them. CreateScenarioObject returns the registered object for an ID if there is one.
 * Otherwise it instantiates the player-root prefab under the Scene root, makes sure the prefab has
 * a component of the requested type, sets the ID and registers the object through
 * AddScenarioObject. Removal disposes the component, destroys its GameObject through
 * ResourceManager and drops the map entry.
 */
using System;
using Module;
using Engine;
using System.Collections.Generic;

namespace World.AoI
{
    // AoI物件管理 (Area of Interest
    public class ScenarioObjectManager : WorldSingleton<ScenarioObjectManager>
    {
        // 縮放的root
        private UnityEngine.GameObject Scene;

        /// <summary>
        /// Holds at most one object per ID, because AddScenarioObject refuses duplicates and ID 0.
        /// </summary>
        private Dictionary<UInt64, AoIObject> m_ScenarioObject = new Dictionary<UInt64, AoIObject>();

        public ScenarioObjectManager()
        {
            // Looked up once, so a root named Scene must exist when the singleton is built, since
            // each created object is parented to it.
            Scene = UnityEngine.GameObject.Find("Scene");
        }

        public Dictionary<UInt64, AoIObject> ScenarioObjects { get { return m_ScenarioObject; } }

        public T CreateScenarioObject<T>(UInt64 aoiID ) where T : AoIObject
        {
            AoIObject theObj = null;
            m_ScenarioObject.TryGetValue(aoiID, out theObj);
            if (theObj != null)
            {
                // The as-cast yields null if the stored object is not a T.
                return theObj as T;
            }

            // 準備新物件
            string name = string.Format("Scenario {0}", aoiID);
            UnityEngine.GameObject go = ResourceManager.Instance().InstantiateLoad("Model/PlayerRoot", name);
            if (go == null)
            {
                return null;
            }

            go.transform.parent = Scene.transform;

            go.tag = "AoIUnit";
            // Reuses a T already on the prefab and adds one only when it is missing.
            AoIObject aoi = go.GetComponent<T>();
            if (aoi == null)
            {
                aoi = go.AddComponent<T>();
            }
            // The ID must be set before registering, because AddScenarioObject keys the map by it.
            aoi.SetAoIID(aoiID);

            // 上map
            AddScenarioObject(aoi);

            return aoi as T;
        }

        public AoIObject GetScenarioObject(UInt64 aoiID)
        {
            AoIObject theObj = null;
            if (m_ScenarioObject.TryGetValue(aoiID, out theObj))
            {
                return theObj;
            }

            // Null when the ID is not registered.
            return theObj;
        }        

        public bool AddScenarioObject(AoIObject obj)
        {
            if (obj == null)
            {
                return false;
            }

            if(obj.GetAoIID() == 0)
            {
                return false;
            }

            AoIObject theObj = null;
            m_ScenarioObject.TryGetValue(obj.GetAoIID(), out theObj);
            if (theObj != null)
            {
                Log.Error("ScenarioObjectManager.AddAoIObject already existed:" + obj.GetAoIID());
                return false;
            }

            // 上map
            m_ScenarioObject.Add(obj.GetAoIID(), obj);

            return true;
        }

        public void RemoveScenarioObject(UInt64 aoiID)
        {
            AoIObject theObj = null;
            if (m_ScenarioObject.TryGetValue(aoiID, out theObj))
            {
                // Disposes first, then destroys the GameObject, then drops the entry; an unknown
                // ID is ignored.
                theObj.Dispose();
                ResourceManager.Instance().DestroyObject((theObj as UnityEngine.MonoBehaviour).gameObject);
                m_ScenarioObject.Remove(aoiID);
            }
            else
            {
                // 沒找到不用怎樣
            }
        }


        public void RemoveAllScenarioObject()
        {
            RemoveAllScenarioObject_Imp();
        }

        void RemoveAllScenarioObject_Imp()
        {
            foreach (KeyValuePair<UInt64, AoIObject> kv in m_ScenarioObject)
            {
                AoIObject theObj = kv.Value;
                if (theObj != null)
                {
                    theObj.Dispose();

                    ResourceManager.Instance().DestroyObject((theObj as UnityEngine.MonoBehaviour).gameObject);
                }
            }
            // Cleared after the loop because removing entries while enumerating the dictionary
            // would throw.
            m_ScenarioObject.Clear();
        }
    }
}
