/*
 * Turns the object every frame so that its forward axis points opposite the main camera's view
 * direction and its up axis matches the camera's up.
 */
using UnityEngine;

namespace Engine
{
    public class CameraFacingBillboard : MonoBehaviour 
    {
        Camera m_Camera;

        void Update()
        {
            // Camera.main is looked up on every Update until one is found, so a camera that
            // appears later is still picked up.
            if (m_Camera == null)
                m_Camera = Camera.main;
        }

        void LateUpdate()
        {
            // LateUpdate runs after all Update calls, so the camera's movement for this frame is
            // already applied.
            if (m_Camera != null)
            {
                transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.back,
                m_Camera.transform.rotation * Vector3.up);
            }            
        }
    }
}
