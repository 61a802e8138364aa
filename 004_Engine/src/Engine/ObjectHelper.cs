using UnityEngine;

namespace Engine
{
    public static class ObjectHelper
    {
        /// <summary>
        /// Depth-first search of root and everything below it for the first transform named name.
        /// </summary>
        public static Transform FindTransformInChild(Transform root, string name)
        {
            if (root == null)
                return null;
            if (root.name == name)
                return root;
            foreach (Transform child in root)
            {
                Transform found = FindTransformInChild(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
