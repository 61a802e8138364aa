/*
 * List item view that fills its optional Text, Icon and RedPoint children from a
 * SimpleListItemData; any child missing from the prefab is skipped.
 */
using Engine.UI;

namespace Game.UI
{
    public class SimpleListItem : UIListItem, IListItemListener<SimpleListItemData>
    {
        private UILabel m_cText;
        private UISprite m_cIcon;
        private UISprite m_cRedPoint;

        protected override void Awake()
        {
            base.Awake();
            m_cText = this.GetChild<UILabel>("Text", false);
            m_cIcon = this.GetChild<UISprite>("Icon", false);
            m_cRedPoint = this.GetChild<UISprite>("RedPoint", false);
        }

        public void Assign(SimpleListItemData data)
        {
            // The item key becomes the user data that SimpleListItemData.IsUserDataEqual later
            // compares against.
            SetUserData(data.itemKey);
            if (m_cText != null)
            {
                m_cText.text = data.text;
            }
            if (m_cIcon != null)
            {
                m_cIcon.spriteName = data.icon;
            }

            if (m_cRedPoint != null)
            {
                m_cRedPoint.isVisible = data.showRedPoint;
            }
        }
    }


}
