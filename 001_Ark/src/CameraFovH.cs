/*
 * Sets a camera's vertical field of view from a horizontal angle, so the horizontal view stays
 * fixed across aspect ratios. It applies once at Start, every frame in edit mode while not
 * playing, and on resize callbacks when updateOnce is false.
 */
using UnityEngine;

namespace Ark
{
[ExecuteInEditMode]
public class CameraFovH : MonoBehaviour
{
    public float hFov = 60.0f;
    public bool updateOnce = true;

    private Camera _c;

    void Start()
    {
        UpdateFov();

        if (updateOnce == false)
            AddListener();
    }

    void OnDestroy()
    {
        RemoveListener();
    }

    void Update()
    {
        if (Application.isEditor == false || Application.isPlaying == true)
            return;

        UpdateFov();
    }

    /// <summary>
    /// Example: hFov 90 on a 2:1 screen gives tan 45° = 1, divided by 2 is 0.5, atan gives 26.57°,
    /// doubled to about 53.13°.
    /// </summary>
    public void UpdateFov()
    {
        if (_c == null)
        {
            _c = GetComponent<Camera>();
            if (_c == null)
                return;
        }

        // Tangent conversion: the vertical fov follows from hFov and the aspect.
        _c.fieldOfView = 2.0f * Mathf.Atan(Mathf.Tan(hFov * 0.5f * Mathf.Deg2Rad) / _c.aspect) * Mathf.Rad2Deg;
    }

    private void AddListener()
    {
        // Reuses the existing ResizeDetection instance or adds one to this object, then registers
        // UpdateFov for its callbacks.
        ResizeDetection rd = ResizeDetection.Instance();
        if (rd == null)
            rd = gameObject.AddComponent<ResizeDetection>();
        if (rd != null)
            rd.AddListener(UpdateFov);
    }

    private void RemoveListener()
    {
        ResizeDetection rd = ResizeDetection.Instance();
        if (rd != null)
            rd.RemoveListener(UpdateFov);
    }
}
} // namespace Ark
