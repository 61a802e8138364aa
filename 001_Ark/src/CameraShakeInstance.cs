/*
 * One running shake: a fade-in, sustain and fade-out envelope over a CameraShakeParam, driving
 * Perlin noise on three axes. Begin attaches the parameters and start time, and Update computes
 * the current offset for a given time. Accumulate adds that offset, scaled per axis by the
 * position and rotation influences, into the caller's totals. An instance counts as active while
 * it holds parameters; Reset, or the end of the envelope in play mode, makes it idle again.
 */
using UnityEngine;

namespace Ark
{
public class CameraShakeInstance
{
    private CameraShakeParam _data = null;
    private float _beginTime = 0;
    private float _tick = 0;
    private Vector3 _amt = new Vector3();

    public void Begin(CameraShakeParam d, float beginTime)
    {
        _data = d;
        _beginTime = beginTime;
        _tick = Random.Range(-100, 100);
    }

    public void Reset()
    {
        _data = null;
        _beginTime = 0;
        _tick = 0;
    }

    public bool IsActive()
    {
        return _data != null;
    }

    public void Update(float now)
    {
        if (_data == null)
            return;

        // From here now is time since Begin; each phase subtracts its own length, so the next test
        // sees time since that phase started.
        now -= _beginTime;

        float tick = now;
        float fraction = 0;
        // A phase with zero length is skipped entirely.
        if (now < _data.fadeInTime && _data.fadeInTime > 0)
        {
            fraction = Mathf.Clamp01(now / _data.fadeInTime);
        }
        else
        {
            now -= _data.fadeInTime;
            if (now < _data.sustainTime && _data.sustainTime > 0)
            {
                fraction = 1;
            }
            else
            {
                now -= _data.sustainTime;
                if (now < _data.fadeOutTime && _data.fadeOutTime > 0)
                {
                    fraction = 1 - Mathf.Clamp01(now / _data.fadeOutTime);
                    // Example: fadeIn 0.1, sustain 0, fadeOut 0.75, at 0.475 s after Begin: now is
                    // 0.375 into fade-out, fraction 0.5, and the noise sample point is 0.1 + 0.375
                    // × 0.5 = 0.2875, so the noise slows as the shake fades.
                    tick = _data.fadeInTime + _data.sustainTime + now * fraction;
                }
                else
                {
                    fraction = 0;
                    // Past the envelope the slot frees itself in play mode; in edit mode it stays
                    // active with a zero offset.
                    if (Application.isEditor == false || Application.isPlaying == true)
                        Reset();
                }
            }
        }

        if (fraction <= 0)
        {
            _amt = Vector3.zero;
            return;
        }

        float magnitude = _data.magnitude * fraction;
        // Subtracting 0.5 centres the noise around zero, so the offset swings both ways, with
        // amplitude scaled by the envelope.
        _amt.x = (Mathf.PerlinNoise(tick, 0) - 0.5f) * magnitude;
        _amt.y = (Mathf.PerlinNoise(0, tick) - 0.5f) * magnitude;
        _amt.z = (Mathf.PerlinNoise(tick, tick) - 0.5f) * magnitude;
    }

    public void Accumulate(ref Vector3 shakePos, ref Vector3 shakeRot)
    {
        if (_data == null)
            return;
        MultiplyAdd(ref shakePos, ref _amt, ref _data.positionInfluence);
        MultiplyAdd(ref shakeRot, ref _amt, ref _data.rotationInfluence);
    }

    /// <summary>
    /// Component-wise product added to dest: amount (2,1,0) with influence (0.5,0,1) adds (1,0,0).
    /// </summary>
    private static void MultiplyAdd(ref Vector3 dest, ref Vector3 a, ref Vector3 b)
    {
        dest.x += a.x * b.x;
        dest.y += a.y * b.y;
        dest.z += a.z * b.z;
    }
}
} // namespace Ark
