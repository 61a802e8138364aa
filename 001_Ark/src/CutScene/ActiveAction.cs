/*
 * Cut-scene action that changes whether a GameObject is active when it fires.
 */
using UnityEngine;

namespace Ark.CutScene
{
public class ActiveAction : Action
{
    public GameObject target;
    public int activeMode;

    public override void Perform()
    {
        // With no target set, it acts on its own GameObject and keeps that as the target.
        if (target == null)
            target = gameObject;

        switch (activeMode)
        {
            case 0:
                target.SetActive(false);
                break;
            case 1:
                target.SetActive(true);
                break;
            // Mode 2 turns the object off and back on, so its components get OnDisable and
            // OnEnable again; any mode other than 0, 1 or 2 only logs an error.
            case 2:
                target.SetActive(false);
                target.SetActive(true);
                break;
            default:
                Debug.LogError("Invalid activeMode = " + activeMode);
                break;
        }
    }
}
} // namespace Ark.CutScene
