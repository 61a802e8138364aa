/*
 * Plays any number of overlapping shakes on one camera. Begin reuses the first idle slot in a pool
 * of CameraShakeInstance objects, growing the pool when all are busy. Update advances each active
 * instance, sums their position and rotation offsets and writes the totals to the camera's local
 * transform.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Ark
{
public class CameraShakeController
{
    private const int RESERVE_COUNT = 8;

    private Camera _camera = null;
    /// <summary>
    /// Starts with eight preallocated instances; slots are never removed, only reset.
    /// </summary>
    private List<CameraShakeInstance> _shakes = new List<CameraShakeInstance>(RESERVE_COUNT);

    public CameraShakeController()
    {
        for (int i = 0; i < RESERVE_COUNT; ++i)
            _shakes.Add(new CameraShakeInstance());
    }

    public void SetCamera(Camera camera)
    {
        _camera = camera;

        // Shakes are applied only to a camera with a parent, so the local offsets layer on top of
        // whatever moves the parent.
        if (_camera.transform.parent == null)
            _camera = null;
    }

    public void Reset()
    {
        for (int i = 0; i < _shakes.Count; ++i)
            _shakes[i].Reset();
    }

    public void Begin(CameraShakeParam d, float beginTime)
    {
        if (d == null)
            return;

        int index = 0;
        for (; index < _shakes.Count; ++index)
        {
            if (_shakes[index].IsActive() == false)
                break;
        }
        CameraShakeInstance csi;
        if (index < _shakes.Count)
        {
            csi = _shakes[index];
        }
        else
        {
            csi = new CameraShakeInstance();
            // Beyond eight simultaneous shakes the pool grows by one and keeps the extra slot.
            _shakes.Add(csi);
        }
        csi.Begin(d, beginTime);
    }

    public void Update(float now)
    {
        Vector3 posAmt = Vector3.zero;
        Vector3 rotAmt = Vector3.zero;
        for (int i = 0; i < _shakes.Count; ++i)
        {
            if (_shakes[i].IsActive() == false)
                continue;
            _shakes[i].Update(now);
            _shakes[i].Accumulate(ref posAmt, ref rotAmt);
        }

        // The totals replace local position and rotation on each call, so with no active shakes
        // the camera returns to zero local offset.
        if (_camera != null)
        {
            _camera.transform.localPosition = posAmt;
            _camera.transform.localEulerAngles = rotAmt;
        }
    }
}
} // namespace Ark
