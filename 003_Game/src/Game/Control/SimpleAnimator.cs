using UnityEngine;

namespace Game.Control
{
    /// <summary>
    /// Plays the object's Animation from its first frame: Rewind stops it there, Replay plays it
    /// again from there.
    /// </summary>
    public class SimpleAnimator : MonoBehaviour
    {
        public void Rewind()
        {
            Animation anim = GetComponent<Animation>();
            if (anim == null)
                return;
            anim.Stop();
            anim.Rewind();
            anim.Sample();
        }

        public void Replay()
        {
            Animation anim = GetComponent<Animation>();
            if (anim == null)
                return;
            anim.Rewind();
            anim.Play();
        }
    }
}
