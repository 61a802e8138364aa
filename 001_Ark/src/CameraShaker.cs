/*
 * Triggers its shake settings through the camera manager, either automatically startDelay seconds
 * after Start or on demand through DoShake.
 */
using UnityEngine;
using System.Collections;

namespace Ark
{
public class CameraShaker : MonoBehaviour
{
    public CameraShakeParam shakeData;
    public float startDelay;

	void Start()
    {
        // A negative startDelay turns off the automatic shake.
        if (startDelay >= 0)
            DoShake(startDelay);
	}

    public void DoShake(float delay = 0)
    {
        if (delay > 0)
        {
            // The delay runs in a coroutine, so the shake's start time is when the wait ends, and
            // destroying or deactivating this object first stops it.
            StartCoroutine(DoShakeDelay(delay));
        }
        else
        {
            CameraManager cm = CameraManager.Instance();
            if (cm != null)
                cm.Shake(this);
        }
    }

    IEnumerator DoShakeDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        DoShake(0);
    }
}
} // namespace Ark
