/*
 * Base for animation actions: Prepare resolves the target, defaulting to this object, and caches
 * its Animation for subclasses to use in Perform.
 */
using System;
using UnityEngine;

namespace Ark.CutScene
{
public abstract class AnimAction : Action
{
    public GameObject target;

    protected Animation _animator = null;

    public override void Prepare()
    {
        base.Prepare();

        if (target == null)
            target = gameObject;

        _animator = target.GetComponent<Animation>();
    }
}
} // namespace Ark.CutScene
