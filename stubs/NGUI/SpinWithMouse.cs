// Stand-in for NGUI's SpinWithMouse: dragging over the object turns its target (or itself) about the
// up axis, as NGUI's does.
using UnityEngine;

public partial class SpinWithMouse : MonoBehaviour
{
    public Transform target;
    public float speed = 1f;

    void OnDrag(Vector2 delta)
    {
        Transform t = target != null ? target : transform;
        t.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * t.localRotation;
    }
}
