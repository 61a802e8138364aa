/*
 * Shows one achievement category row: its name, a red-point marker, and the category's ushort type
 * stored as user data so the dialog can read the selection back.
 */
using Engine.UI;
using UnityEngine;
using Engine.Pool;

namespace Game.UI
{
    public class AchievementTypeItem : UIListItem, IListItemListener<AchievementTypeItemData>
    {
        public UILabel _typeName = null;
        public UISprite _redPoint = null;
        public AchievementTypeItem()
		{
        }

        protected override void Awake()
		{
            base.Awake();

			_typeName = GetChild<UILabel>("Name");
            _redPoint = GetChild<UISprite>("RedPoint");
        }

        public void Assign(AchievementTypeItemData data)
        {
            SetRedPoint(data.redPoint);
            SetName(data.typeName);
            // The type is boxed as a ushort here; AchievementDialog.OnClickType unboxes it with
            // the same type.
            SetUserData(data.type);
        }

        void SetRedPoint(bool isShow)
        {
            if (_redPoint != null)
            {
                _redPoint.isVisible = isShow;
            }
        }

        void SetName(string name)
        {
            if (_typeName != null)
            {
                _typeName.text = name;
            }
        }
    }   
}
