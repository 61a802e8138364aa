/*
 * Caches the Unity layer indices for three named layers and sets a layer on an object tree.
 * InitLayerID must run before the IDs are read. Until then, or if a layer name does not exist,
 * they hold -1.
 */
using UnityEngine;

namespace Engine
{
    public sealed class GameLayer
    {
        public const string GUILayerName = "GUILayer";
        public const string AvatarLayerName = "3DUILayer";
        public const string DefaultLayerName = "Default";

        public static int GUILayerID = -1;
        public static int AvatarLayerID = -1;
        public static int DefaultLayerID = -1;

        public static void InitLayerID()
        {
            GUILayerID = LayerMask.NameToLayer(GUILayerName);
            AvatarLayerID = LayerMask.NameToLayer(AvatarLayerName);
            DefaultLayerID = LayerMask.NameToLayer(DefaultLayerName);
        }

        /// <summary>
        /// Recurses through every descendant by default; passing false changes only go itself.
        /// </summary>
        public static void SetLayer(GameObject go, int layer, bool recursive = true)
        {
            if (go == null)
                return;

            go.layer = layer;
            if(recursive)
            {
                foreach(Transform child in go.transform)
                {
                    SetLayer(child.gameObject, layer, recursive);
                }
            }
        }
    }
}
