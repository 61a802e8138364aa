namespace Engine.UI
{
    using UnityEngine;

    /// <summary>
    /// Base of the interface scripts (dialogs, pages, list items, controls): finds its children by
    /// path, reads the numbers set on its UIParam, holds one user data object and shows or hides its
    /// game object.
    /// </summary>
    public class UIComponent : MonoBehaviour
    {
        private object mUserData;

        /// <summary>
        /// Set on a component handed out for reuse; Dialog.CanDispose only lets such ones go.
        /// </summary>
        public bool isFetch;

        public bool IsDestroyed { get; set; }

        protected virtual void Awake()
        {
        }

        /// <summary>
        /// Shown or hidden: the game object is switched on or off.
        /// </summary>
        public bool isVisible
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        public bool visible { get { return isVisible; } set { isVisible = value; } }

        public bool Visible { get { return isVisible; } set { isVisible = value; } }

        /// <summary>
        /// Marks whether the component has something to show; one without content is hidden.
        /// </summary>
        public bool hasContent { get { return isVisible; } set { isVisible = value; } }

        public void SetUserData(object userData)
        {
            mUserData = userData;
        }

        public object GetUserData()
        {
            return mUserData;
        }

        /// <summary>
        /// The child at the path (names separated by '/'), or null; warn logs an error when it is missing.
        /// </summary>
        public GameObject GetChildObject(string path, bool warn = true)
        {
            return GetChildObject(gameObject, path, warn);
        }

        private static GameObject GetChildObject(GameObject root, string path, bool warn)
        {
            Transform t = root == null ? null : root.transform.Find(path);
            if (t == null)
            {
                if (warn)
                {
                    Module.Log.Error("UIComponent.GetChildObject can't find " + path + " in " + (root == null ? "null" : root.name));
                }
                return null;
            }
            return t.gameObject;
        }

        /// <summary>
        /// The component on the child at the path, or null; warn logs an error when either is missing.
        /// </summary>
        public T GetChild<T>(string path, bool warn = true)
        {
            return GetChild<T>(gameObject, path, warn);
        }

        public static T GetChild<T>(GameObject root, string path, bool warn = true)
        {
            GameObject go = GetChildObject(root, path, warn);
            if (go == null)
            {
                return default(T);
            }
            T comp = go.GetComponent<T>();
            if (comp == null && warn)
            {
                Module.Log.Error("UIComponent.GetChild no " + typeof(T).Name + " on " + path);
            }
            return comp;
        }

        /// <summary>
        /// A new component on the child at the path, as AddComponent adds one (AcupointDialog puts
        /// two lists on one child).
        /// </summary>
        public T AddComponentToChild<T>(string path, bool warn = true) where T : Component
        {
            GameObject go = GetChildObject(path, warn);
            if (go == null)
            {
                return null;
            }
            return go.AddComponent<T>();
        }

        public T GetComponentWithWarning<T>(bool warn)
        {
            T comp = GetComponent<T>();
            if (comp == null && warn)
            {
                Module.Log.Error("UIComponent.GetComponentWithWarning no " + typeof(T).Name + " on " + name);
            }
            return comp;
        }

        /// <summary>
        /// The component on the scene object of that name (or path), or null.
        /// </summary>
        public static T FindObjectComponent<T>(string objectName)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null)
            {
                Module.Log.Error("UIComponent.FindObjectComponent can't find " + objectName);
                return default(T);
            }
            return go.GetComponent<T>();
        }

        /// <summary>
        /// The index-th number of the UIParam on this object; defaultValue when there is none (warn logs it).
        /// </summary>
        public float GetFloatUIParam(int index, bool warn, float defaultValue = 0f)
        {
            NGUIExtension.UIParam param = GetComponent<NGUIExtension.UIParam>();
            if (param == null || param.floatParams == null || index < 0 || index >= param.floatParams.Length)
            {
                if (warn)
                {
                    Module.Log.Warning("UIComponent.GetFloatUIParam no param " + index + " on " + name);
                }
                return defaultValue;
            }
            return param.floatParams[index];
        }

        /// <summary>
        /// Destroys the component's game object, with OnPreDispose before and OnPostDispose after.
        /// </summary>
        public virtual void Dispose()
        {
            OnPreDispose();
            IsDestroyed = true;
            Destroy(gameObject);
            OnPostDispose();
        }

        protected virtual void OnPreDispose()
        {
        }

        protected virtual void OnPostDispose()
        {
        }
    }
}
