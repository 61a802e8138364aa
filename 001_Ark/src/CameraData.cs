/*
 * Marks a scene camera as a viewpoint the manager can switch to, holding its look-at target,
 * follow mode and transition settings. In edit mode while not playing, Update keeps the camera
 * aimed at the target. When following, it also carries the camera along by however far the target
 * moves, so the saved offset stays what the manager will use.
 */
using UnityEngine;

namespace Ark
{
[ExecuteInEditMode]
public class CameraData : MonoBehaviour
{
    public GameObject lookAt = null;
    public bool followTarget = false;
    public float transitTime = 0;
    public bool transitCurve = false;

    private Camera _camera = null;

    private GameObject _lastTarget = null;
    private Vector3 _lastTargetPos = INVALID_TARGET_POS;
    /// <summary>
    /// Sentinel for "no recorded target position"; it is assigned back whenever follow mode is off.
    /// </summary>
    private static readonly Vector3 INVALID_TARGET_POS = new Vector3(-1e10f, -1e10f, -1e10f);

    public Camera GetCamera()
    {
        if (_camera == null)
            _camera = GetComponent<Camera>();
        return _camera;
    }

    /// <summary>
    /// Offset of this camera from its look-at object, zero unless following a set target; the
    /// controller adds it to the look-at position.
    /// </summary>
    public Vector3 GetFollowOffset()
    {
        if (followTarget == false || lookAt == null)
            return Vector3.zero;
        return transform.position - lookAt.transform.position;
    }

    void Update()
    {
        if (Application.isEditor == false || Application.isPlaying == true)
            return;

        if (lookAt == null)
            return;

        Camera camera = GetCamera();
        if (camera == null)
            return;

        if (followTarget == true)
        {
            Vector3 target = lookAt.transform.position;
            // The first frame with a new target only records its position, so switching targets
            // does not jump the camera.
            if (_lastTarget != lookAt)
            {
                _lastTarget = lookAt;
                _lastTargetPos = target;
            }
            else if (_lastTargetPos != target)
            {
                // Example: the target moves from (0,0,0) to (1,0,0), so the camera also moves by
                // (1,0,0).
                camera.transform.position += (target - _lastTargetPos);
                _lastTargetPos = target;
            }
        }
        else
        {
            _lastTarget = null;
            _lastTargetPos = INVALID_TARGET_POS;
        }

        camera.transform.LookAt(lookAt.transform);
    }
}
} // namespace Ark
