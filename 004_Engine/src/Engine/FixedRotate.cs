using UnityEngine;

namespace Engine
{
    /// <summary>
    /// Keeps the object turned the way the main camera looks, whatever its parent does.
    /// </summary>
    public class FixedRotate : MonoBehaviour
    {
        void LateUpdate()
        {
            Camera cam = Camera.main;
            if (cam != null)
                transform.rotation = cam.transform.rotation;
        }
    }
}
