/*
 * Score dialog for the guild manor that adds attack and defend buttons to the shared score dialog
 * base. Each click is forwarded to GuildScoreLogic without arguments, and that logic decides what
 * the button does.
 */
using Engine.Utility;
using Engine.UI;
using Engine;
using ActionWrapType = WNDMODAL.ActionWrapType;
using WNDMODAL = ModalBox.ModalBoxMgr;

namespace Game.UI
{
    public class GuildManorScoreDialog : GuildScoreBaseDialog {

        private UIButton m_attackButton;
        private UIButton m_defendButton;

        public GuildManorScoreDialog() {  }

        protected override void Awake() {
            base.Awake();

            m_attackButton = GetChild<UIButton>("AttackButton", true);
            m_defendButton = GetChild<UIButton>("DefendButton", true);

            // Each handler is attached only if its own button was found, so either button can be
            // absent without affecting the other's handler.
            if (m_attackButton != null)
                EventDelegate.Add(m_attackButton.onClick, OnClickAttackButton);
            if (m_defendButton != null)
                EventDelegate.Add(m_defendButton.onClick, OnClickDefendButton);
        }

        private void OnClickAttackButton() {
            global::Game.GameLogic.GuildScoreLogic.Instance().OnClickAttackButton();
        }

        private void OnClickDefendButton() {
            global::Game.GameLogic.GuildScoreLogic.Instance().OnClickDefendButton();
        }
  
    }
}

//this is file end
