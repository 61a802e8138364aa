/*
 * Renders one map marker or path point: Assign copies a MapPointItemData onto the sprite on this
 * object, keyed by roleID.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class MapPointItem : UIListItem, IListItemListener<MapPointItemData>
    {
        private UISprite mImage;

        protected override void Awake()
        {
            base.Awake();

            mImage = GetComponent<UISprite>();
        }

        /// <summary>
        /// 显示图标
        /// </summary>
        public void Assign(MapPointItemData itemData)
        {
            // roleID is stored as user data, the key that MapPointItemData.IsUserDataEqual
            // compares. Size is applied only when needSetSize is set, so other markers keep the
            // sprite's own dimensions.
            SetUserData(itemData.roleID);

            SetImage(itemData.image);
            SetLocation(itemData.location);
            if(itemData.needSetSize)
                SetSize(itemData.size);
            SetRotate(itemData.rotate);
        }

        /// <summary>
        /// 设置图片
        /// </summary>
        private void SetImage(string iconName)
        {
            if (mImage != null && mImage.spriteName != iconName)
            {
                mImage.spriteName = iconName;
            }
        }

        private void SetLocation(Vector3 location)
        {
            transform.localPosition = location;
        }

        private void SetSize(Vector2 size)
        {
            mImage.SetDimensions((int)size.x, (int)size.y);
        }

        private void SetRotate(float angle)
        {
            // eulerAngles is world rotation, so the angle in degrees is absolute and is not added
            // to the parent's rotation.
            mImage.transform.eulerAngles = new Vector3(0, 0, angle);
        }
    }
}
