/*
 * Serializable set of shake settings: peak magnitude, a roughness value, per-axis position and
 * rotation influence, and three envelope durations in seconds. Static presets give ready-made
 * profiles. The all-zero Null preset produces no movement, since every phase has zero length.
 */
using System;
using UnityEngine;

namespace Ark
{
[Serializable]
public class CameraShakeParam
{
    public float magnitude;
    public float roughness;
    public Vector3 positionInfluence;
    public Vector3 rotationInfluence;
    public float fadeInTime;
    public float sustainTime;
    public float fadeOutTime;

    public static readonly CameraShakeParam Null = new CameraShakeParam();
    /// <summary>
    /// Presets pass arguments as magnitude, roughness, fade in, sustain, fade out, position
    /// influence, rotation influence, which differs from the field order; Bump, for example, rises
    /// over 0.1 s, has no sustain, fades over 0.75 s and scales position by 0.15 on each axis.
    /// </summary>
    public static readonly CameraShakeParam Bump = new CameraShakeParam(2.5f, 4.0f, 0.1f, 0.0f, 0.75f, Vector3.one * 0.15f, Vector3.one);
    public static readonly CameraShakeParam Explosion = new CameraShakeParam(5, 10, 0, 0, 1.5f, Vector3.one * 0.25f, new Vector3(4, 1, 1));
    public static readonly CameraShakeParam Earthquake = new CameraShakeParam(0.6f, 3.5f, 2.0f, 0.0f, 10.0f, Vector3.one * 0.25f, new Vector3(1f, 1f, 4f));
    public static readonly CameraShakeParam BadTrip = new CameraShakeParam(10f, 0.15f, 5.0f, 0.0f, 10.0f, new Vector3(0f, 0f, 0.15f), new Vector3(2f, 1f, 4f));
    public static readonly CameraShakeParam Handheld = new CameraShakeParam(1.0f, 0.25f, 5.0f, 0.0f, 10.0f, Vector3.zero, new Vector3(1.0f, 0.5f, 0.5f));
    public static readonly CameraShakeParam Vibration = new CameraShakeParam(0.4f, 20f, 2.0f, 0.0f, 2.0f, new Vector3(0f, 0.15f, 0f), new Vector3(1.25f, 0, 4f));
    public static readonly CameraShakeParam RoughDriving = new CameraShakeParam(1f, 2f, 1f, 0f, 1f, Vector3.zero, Vector3.one);

    /// <summary>
    /// The parameterless form leaves every value zero and is what the Null preset uses.
    /// </summary>
    public CameraShakeParam()
    {
        magnitude = roughness = 0;
        fadeInTime = sustainTime = fadeOutTime = 0;
        positionInfluence = rotationInfluence = Vector3.zero;
    }

    public CameraShakeParam(float m, float r, float fit, float sut, float fot, Vector3 pi, Vector3 ri)
    {
        magnitude = m;
        roughness = r;
        fadeInTime = fit;
        sustainTime = sut;
        fadeOutTime = fot;
        positionInfluence = pi;
        rotationInfluence = ri;
    }
}
} // namespace Ark
