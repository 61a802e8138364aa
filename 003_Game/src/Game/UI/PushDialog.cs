/*
 * Dialog that exposes its avatar anchor object and reports whether its Bg and Info children are
 * currently active.
 */
using UnityEngine;
using Engine.UI;
using Game.Network;
using Game.GameLogic;

namespace Game.UI
{
    public class PushDialog : Dialog
    {
        private GameObject mAvatarAreaGO;

        public PushDialog()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            // Looked up once here; GetAvatarContainer returns this cached reference.
            mAvatarAreaGO = GetChildObject("AvatarContainer/AvatarPos", true);
        }

        public GameObject GetAvatarContainer()
        {
            return mAvatarAreaGO;
        }

        /// <summary>
        /// The large layout shows a background or an info panel.
        /// </summary>
        public bool isShowBg { get { return IsChildShown("Bg"); } }
        public bool isShowInfo { get { return IsChildShown("Info"); } }

        private bool IsChildShown(string path)
        {
            GameObject go = GetChildObject(path, false);
            // A missing child counts as hidden. activeSelf reads the child's own flag, so a child
            // under an inactive parent still counts as shown.
            return go != null && go.activeSelf;
        }
    }
}
