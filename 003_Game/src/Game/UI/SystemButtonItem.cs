/*
 * Binds one system button row to its SystemButtonItemData. Clicks are reported to
 * SystemButtonLogic with the stored system ID and the sub-button flag.
 */
using UnityEngine;
using Engine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    class SystemButtonItem : UIListItem, IListItemListener<SystemButtonItemData>
    {
        private UISprite m_redPointSprite;
        private UISprite m_buttonSprite;
        private bool m_isSubButton;
        protected override void Awake()
        {
            base.Awake();
            m_redPointSprite = this.GetChild<UISprite>("RedPoint", true);
            m_buttonSprite = this.GetChild<UISprite>("Button", true);
        }

        public void Assign(SystemButtonItemData data)
        {
            userData = data.systemID;
            m_isSubButton = data.isSubButton;
            // Naming the object after the ID, such as ListItem7 for systemID 7, makes each row
            // identifiable in the hierarchy.
            name = string.Format("ListItem{0}", data.systemID);

            if (null != _button)
            {
                _button.normalSprite = data.normalPath;
                _button.hoverSprite = data.hoverPath;
                // The hover and pressed states share the hover sprite.
                _button.pressedSprite = data.hoverPath;
            }

            if ( null != m_buttonSprite && string.IsNullOrEmpty(data.normalPath) )
            {
                // The sprite name is cleared only when normalPath is empty; otherwise this code
                // leaves it unchanged.
                m_buttonSprite.spriteName = string.Empty;
            }

            if ( null != m_redPointSprite )
            {
                m_redPointSprite.isVisible = data.showRedPoint;
            }
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            // The cast unboxes the int systemID that Assign stored in userData.
            SystemButtonLogic.Instance().OnTriggerSystemButton((int)userData, m_isSubButton);
        }
    }
}
