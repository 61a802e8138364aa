/*
 * Dialog with one button that hands the auto-use request to AutoUseTitleLogic and a sprite whose
 * image callers set by name. SetTitleSprite only has an effect once Awake has found the sprite.
 */
using UnityEngine;
using Engine.UI;

using Game.GameLogic;

namespace Game.UI
{
    public class AutoUseTitleDialog : Dialog
    {
        UIButton m_useButton;

        UISprite  m_titleSprite;

        protected override void Awake()
        {
            base.Awake();

            m_useButton = GetChild<UIButton>("UseButton");
            m_titleSprite = GetChild<UISprite>("TitleSprite");
            if(null != m_useButton)
            {
                // The handler is wired only when the child exists, so a layout without UseButton
                // still loads but cannot trigger auto-use.
                EventDelegate.Add(m_useButton.onClick, OnTriggerUse);
            }
        }

        void OnTriggerUse()
        {
            AutoUseTitleLogic.Instance().OnTriggerAutoUse();
        }

        public  void   SetTitleSprite(string spriteName)
        {
            if(null != m_titleSprite)
            {
                m_titleSprite.spriteName = spriteName;
            }
        }
    }
}
