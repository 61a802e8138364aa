/*
 * Gives a group start time to the actions beneath it in the hierarchy.
 */
using UnityEngine;

namespace Ark.CutScene
{
public class ActionGroup : MonoBehaviour
{
    public float time = 0;

    /// <summary>
    /// Walks from the object up to the root, and each group found overwrites the previous, so the
    /// outermost group wins: inner 1 and outer 5 give 5, and none found gives 0.
    /// </summary>
    public static float GetGroupTime(GameObject obj)
    {
        if (obj == null)
            return 0;

        float groupTime = 0;
        Transform t = obj.transform;
        while (t != null)
        {
            ActionGroup group = t.GetComponent<ActionGroup>();
            if (group != null)
                groupTime = group.time;

            t = t.parent;
        }

        return groupTime;
    }
}
} // namespace Ark.CutScene
