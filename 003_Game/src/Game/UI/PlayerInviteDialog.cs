/*
 * Invite dialog. The OK button sends the name typed into "NameInput" to RepeatNameLogic, and
 * SetInputName lets callers prefill that field. The OK handler is registered only when the button
 * exists.
 */
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
    public class PlayerInviteDialog : Dialog
    {
        #region FIELD
        UIInput m_nameInput = null;
        UIButton m_btnOk = null;

        #endregion

        #region UNITY CALL BACK
        protected override void Awake()
        {
            base.Awake();
            //字段初始化
            m_nameInput = GetChild<UIInput>("NameInput", true);
            m_btnOk = GetChild<UIButton>("OKButton", true);

            if (m_btnOk != null)
            {
                EventDelegate.Add(m_btnOk.onClick, OnBtnOk);
            }
        }

        #endregion

        #region UI EVENT CALL BACK

        private void OnBtnOk()
        {
            if (m_nameInput == null)
            {
                return;
            }
            // The input text is passed on unchanged, including an empty string; no validation
            // happens here.
            string inputText = m_nameInput.value;
            RepeatNameLogic.Instance().OnTriggerInvite(inputText);
        }
        #endregion
        #region set set set set;
        public void SetInputName(string text)
        {
            if (m_nameInput != null)
            {
                m_nameInput.value = text;
            }
        }
        #endregion
    }
}
