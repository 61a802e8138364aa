/*
 * Cut-scene action that plays a named clip on a target's legacy Animation component when it fires.
 * Prepare resolves the target, defaulting to this object, and its Animation. Perform then plays or
 * cross-fades the clip, queued after the current one if queue is set, and does nothing without an
 * Animation or a clip name.
 */
using UnityEngine;

namespace Ark.CutScene
{
public class ActorAction : Action
{
    public GameObject target;
    public string animName;
    public float fadeTime = 0;
    public bool queue = false;

    private Animation _animator = null;

    public override void Prepare()
    {
        base.Prepare();

        if (target == null)
            target = gameObject;

        _animator = target.GetComponent<Animation>();
    }

    public override void Perform()
    {
        if (_animator == null)
            return;
        if (string.IsNullOrEmpty(animName))
            return;

        // A fadeTime of zero or less starts the clip at once; a positive one blends it in over
        // that many seconds.
        if (fadeTime <= 0)
        {
            if (queue)
                _animator.PlayQueued(animName);
            else
                _animator.Play(animName);
        }
        else
        {
            if (queue)
                _animator.CrossFadeQueued(animName, fadeTime);
            else
                _animator.CrossFade(animName, fadeTime);
        }
    }
}
} // namespace Ark.CutScene
