/*
 * Plays a named clip on the Animation cached by AnimAction when it fires, queued after the current
 * clip if queue is set. It does nothing without an Animation or a clip name.
 */
using UnityEngine;

namespace Ark.CutScene
{
public class AnimPlayAction : AnimAction
{
    public string animName;
    public float fadeTime = 0;
    public bool queue = false;

    public override void Perform()
    {
        if (_animator == null)
            return;
        if (string.IsNullOrEmpty(animName))
            return;

        // A fadeTime of zero or less switches instantly; otherwise the clip blends in over
        // fadeTime seconds.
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
