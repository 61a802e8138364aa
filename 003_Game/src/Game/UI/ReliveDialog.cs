/*
 * Respawn dialog offering two choices, original-spot relive and camp relive, each forwarded to
 * AoILogic when clicked. The camp button's label hosts a digit countdown added at runtime, which
 * callers drive through a format string and a remaining time. A remaining time of zero stops the
 * countdown and resets its format to the bare value.
 */
using UnityEngine;
using Game.GameLogic;
using UnityEngine.Assertions;
using Engine.UI;

namespace Game.UI
{
    public class ReliveDialog : Dialog
    {
        #region FIELD
        UILabel m_labelReliveText = null;
        UIButton m_btnOriginal = null;
        UIButton m_btnCamp = null;
        private UIDigitCountDown m_CountDown;
        #endregion

        #region UNITY CALL BACK

        protected override void Awake()
        {
            base.Awake();
            //字段初始化
            m_labelReliveText = GetChild<UILabel>("ReliveText", true);
            m_btnOriginal = GetChild<UIButton>("OriginalRelive", true);
            m_btnCamp = GetChild<UIButton>("CampRelive", true);
            // The countdown is attached to the camp button's own label, so the button text and the
            // timer share one label.
            m_CountDown = AddComponentToChild<UIDigitCountDown>("CampRelive/Label", true);

            EventDelegate.Add(m_btnOriginal.onClick, OnOriginalClick);
            EventDelegate.Add(m_btnCamp.onClick, OnCampClick);

        }

        #endregion

        #region UI EVENT CALL BACK

        private void OnOriginalClick()
        {
            AoILogic.Instance().OnUIOriginalRelive();
        }

        private void OnCampClick()
        {
            AoILogic.Instance().OnUICampRelive();
        }
        #endregion

        #region set set set set;
        public void SetReliveText(string text)
        {
            if (m_labelReliveText != null)
            {
                m_labelReliveText.text = text;
            }
        }

        public void SetCampReliveText(string text)
        {
            if (m_CountDown != null)
                m_CountDown.SetText(text);
        }

        public void SetCampReliveCountDown(string format, int remain)
        {
            // Zero stops the timer and resets the format to the plain "{0}" placeholder; any other
            // value restarts the count with the caller's format.
            if (remain == 0)
            {
                m_CountDown.Stop();
                m_CountDown.SetTextFormat("{0}");
            }
            else
            {
                m_CountDown.SetTextFormat(format);
                m_CountDown.SetRemainTime(remain);
            }
        }
        #endregion
    }
}
