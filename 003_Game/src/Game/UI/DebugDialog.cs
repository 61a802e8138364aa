/*
 * Debug command console. Each submitted command is forwarded to DebugLogic, stored in a capped
 * history, and cleared from the input. While the input has focus, releasing Up or Down steps
 * through the history by index and copies the chosen entry back into the input. Submitting an
 * empty line closes the dialog instead.
 */
using UnityEngine;
using System.Collections.Generic;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class DebugDialog : Dialog
    {
        private UIInput m_command;
        private List<string> m_commands = new List<string>();
        /// <summary>
        /// Cursor into m_commands. After each submit it sits one past the last entry, so the first
        /// Up recalls the newest command; -1 means there is no history.
        /// </summary>
        int m_iSelected = -1;

        protected override void Awake()
        {
            base.Awake();
            m_command = GetChild<UIInput>("Command", true);
            m_command.defaultText = "Please Input Command";
            EventDelegate.Add(m_command.onSubmit, OnTriggerLoginSendCode);
            closeDialogHandle += onCloseDialog;
        }

        void onCloseDialog()
        {
            if (m_command != null)
            {
                m_command.isSelected = false;
            }

        }
        private void OnTriggerLoginSendCode()
        {
            string command = m_command.value;
            if (command == string.Empty)
            {
                Close();
                return;
            }

            DebugLogic.Instance().OnEnterCommand(command);
            m_commands.Add(command);
            m_command.value = string.Empty;

            // History is trimmed in bulk: when a 21st entry arrives, the oldest 10 are dropped,
            // leaving 11.
            if (m_commands.Count > 20)
            {
                m_commands.RemoveRange(0, 10);
            }

            m_iSelected = m_commands.Count;
        }

        void Update()
        {
            if (Input.GetKeyUp(KeyCode.UpArrow) && m_command.isSelected)
            {
                LastCommand();
            }
            if (Input.GetKeyUp(KeyCode.DownArrow) && m_command.isSelected)
            {
                NextCommand();
            }
        }

        public void SetInputFocus()
        {
            m_command.isSelected = true;
        }
        void LastCommand()
        {
            // Stops at the first entry. With the cursor at Count after a submit, the first Up
            // moves it to Count-1.
            if (m_iSelected <= 0)
            {
                return;
            }
            m_iSelected--;
            FillCommand();
        }

        void NextCommand()
        {
            // Down stops at the last entry and never steps past it.
            if (m_iSelected >= m_commands.Count - 1)
            {
                return;
            }

            m_iSelected++;
            FillCommand();

        }

        void FillCommand()
        {
            // Clamps the cursor into 0..Count-1 before indexing, or resets it to -1 when the
            // history is empty.
            int iCount = m_commands.Count;
            if (iCount <= 0)
            {
                m_iSelected = -1;
                return;
            }
            if (m_iSelected >= iCount)
            {
                m_iSelected = iCount - 1;
            }

            if (m_iSelected < 0)
            {
                m_iSelected = 0;
            }

            string command = m_commands[m_iSelected];
            m_command.value = command;
        }

    }
}
