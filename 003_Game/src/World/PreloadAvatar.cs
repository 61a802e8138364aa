/*
 * Wraps an existing GameObject used as an avatar. It finds the Animation on the object's
 * "M_SKELETON" child so clips can be played, and it switches the object or named children on and
 * off. Attach must come before playback; without that child, animation calls do nothing and clip
 * lengths read 0.
 */
using UnityEngine;
using Module;
using Engine;
using Engine.Utility;
using Data;
namespace World
{
    class PreloadAvatar
    {
        private GameObject preloadAvatar;
        private Animation rootAnimation;
        private bool m_isAvatarVisible = true;
        private const string SkeletonName = "M_SKELETON";
        public PreloadAvatar()
        {
        }

        /// <summary>
        /// rootAnimation is assigned only when the skeleton child exists.
        /// </summary>
        public void Attach(GameObject go)
        {
            preloadAvatar = go;
            Transform skeleton = go.transform.FindChild(SkeletonName);
            if (null != skeleton)
            {
                rootAnimation = skeleton.GetComponent<Animation>();
            }
        }

        public void Attach(GameObject go, bool isShow)
        {
            Attach(go);
            SetVisible(isShow);
        }

        public void SetVisible(bool visible)
        {
            m_isAvatarVisible = visible;
            if (null != preloadAvatar)
            {
                preloadAvatar.SetActive(visible);
            }
        }

        /// <summary>
        /// Only the references are dropped; the GameObject is neither deactivated nor destroyed
        /// here.
        /// </summary>
        public void Clear()
        {
            rootAnimation = null;
            preloadAvatar = null;
        }

        /// <summary>
        /// A time of zero or less starts the clip at once; a positive time cross-fades over that
        /// many seconds. For example, ("idle", 0.2f, true) calls CrossFadeQueued("idle", 0.2f).
        /// </summary>
        public void PlayAnimation(string name,float time = 0,bool queued = false)
        {
            if (null == rootAnimation)
            {
                return;
            }

            if (time <= 0.0f)
            {
                if (queued)
                    rootAnimation.PlayQueued(name);
                else
                    rootAnimation.Play(name);
            }
            else
            {
                if (queued)
                    rootAnimation.CrossFadeQueued(name, time);
                else
                    rootAnimation.CrossFade(name, time);
            }
        }

        /// <summary>
        /// The path is resolved under the attached object; a missing object, empty path or missing
        /// child is ignored.
        /// </summary>
        public void SetChildActive(string path, bool isActive, bool exclusive = false)
        {
            if (null == preloadAvatar)
            {
                return;
            }
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            Transform targetTran = preloadAvatar.transform.FindChild(path);
            if (null == targetTran)
            {
                return;
            }
            if (isActive && exclusive)
            {
                // Switching off before switching on makes an already active child go through
                // deactivation and activation again.
                targetTran.gameObject.SetActive(false);
            }
            targetTran.gameObject.SetActive(isActive);
        }

        public void PlaySound(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            Engine.Audio.AudioSystem.Instance().PlayMutexSound(name);
        }

        /// <summary>
        /// A missing Animation logs an error and a missing clip does not, but both return 0, so the
        /// return value alone cannot tell them apart.
        /// </summary>
        public float GetAnimationClipTime(string name)
        {
            if (null == rootAnimation)
            {
                Log.Error("PreloadAvatar.GetAnimationClipTime no animation");
                return 0.0f;
            }
            AnimationClip clip = rootAnimation.GetClip(name);
            if (null != clip)
            {
                return clip.length;
            }
            else
            {
                return 0.0f;
            }

        }
    }
}
