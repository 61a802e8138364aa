/*
 * Dialog that reads a role name from a text input and, when OK is clicked, hands that name to the
 * guild logic as an invite request. Clear empties the input so no name remains from the previous
 * use.
 */
using Engine.Utility;
using Engine.UI;
using Engine;
using ActionWrapType = WNDMODAL.ActionWrapType;
using WNDMODAL = ModalBox.ModalBoxMgr;

namespace Game.UI
{
    public class GuildInviteDialog : Dialog {

        private UIInput m_roleNameInput;
        private UIButton m_okButton;

        public GuildInviteDialog() {  }

        protected override void Awake() {
            base.Awake();

            m_roleNameInput = GetChild<UIInput>("RoleNameInput", true);
            m_okButton = GetChild<UIButton>("OKButton", true);

            if (m_okButton != null)
                EventDelegate.Add(m_okButton.onClick, OnClickOkButton);
        }

        private void OnClickOkButton() {
            // The raw input text is forwarded unchanged, so an empty name is passed on as is.
            if (m_roleNameInput != null)
                global::Game.GameLogic.GuildLogic.Instance().OnTriggerInviteRole(m_roleNameInput.value);
        }

        public override void Clear() {
            base.Clear();

            m_roleNameInput.value = string.Empty;
        }

    }
}

//this is file end
