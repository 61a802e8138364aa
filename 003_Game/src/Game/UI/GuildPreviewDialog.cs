/*
 * Preview dialog with a single join button, which opens the guild list dialog through
 * GuildJoinLogic.
 */
using Engine.Utility;
using Engine.UI;
using Engine;
using ActionWrapType = WNDMODAL.ActionWrapType;
using WNDMODAL = ModalBox.ModalBoxMgr;

namespace Game.UI
{
    public class GuildPreviewDialog : Dialog {

        private UIButton m_joinButton;

        public GuildPreviewDialog() {  }

        protected override void Awake() {
            base.Awake();

            m_joinButton = GetChild<UIButton>("JoinButton", true);

            // The handler is attached only when the JoinButton child was found.
            if (m_joinButton != null)
                EventDelegate.Add(m_joinButton.onClick, OnClickJoinButton);
        }

        private void OnClickJoinButton() {
            global::Game.GameLogic.GuildJoinLogic.Instance().OpenGuildListDialog(0, true);
        }

    }
}

//this is file end
