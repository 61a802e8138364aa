/*
 * Each frame, aligns the object's forward and up axes with those of the main camera, so the object
 * copies the camera's orientation.
 */
using UnityEngine;

namespace Engine 
{
    public class CameraUIBillboard : MonoBehaviour 
    {
        Camera m_Camera;

        void Update()
        {
            if (m_Camera == null)
                m_Camera = Camera.main;
        }

        void LateUpdate()
        {
            if (m_Camera != null)
            {
                // The target is one unit ahead of the object along the camera's forward, so LookAt
                // gives the camera's facing wherever the object stands.
                transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
                m_Camera.transform.rotation * Vector3.up);
            }
        }


    }
}
