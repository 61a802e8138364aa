/*
 * Switches the camera manager to a CameraData viewpoint when it fires, starting the transition at
 * the current time.
 */
using System;
using UnityEngine;

namespace Ark.CutScene
{
public class CameraAction : Action
{
    public CameraData cameraData;
    /// <summary>
    /// A negative value means use the viewpoint's own transitTime.
    /// </summary>
    public float tweenTime = -1;

    public override void Perform()
    {
        if (cameraData == null)
            return;

        Ark.CameraManager.Instance().UseCamera(cameraData, null, CameraManager.INVALID_TIME, tweenTime);
    }
}
} // namespace Ark.CutScene
