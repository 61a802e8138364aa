/*
 * Shows one row of the big map's left-hand list. Assign writes the title, name and title
 * background from a BigMapListItemData and stores the entry's index as the row's user data; a
 * button press sends that index to BigMapLogic.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class BigMapListItem : UIListItem, IListItemListener<BigMapListItemData>
    {
        private UILabel mTile;
        private UISprite mTitleBg;
        private UILabel mName;

        protected override void Awake()
        {
            base.Awake();

            mTile = GetChild<UILabel>("Title");
            mName = GetChild<UILabel>("Name");
            mTitleBg = GetChild<UISprite>("TitleBg");
        }

        /// <summary>
        /// 显示图标
        /// </summary>
        public void Assign(BigMapListItemData itemData)
        {
            // The index stored here is the key BigMapDialog uses to find this row, and
            // OnTriggerButton reads it back.
            SetUserData(itemData.index);

            SetTile(itemData.title);
            SetName(itemData.name);
            SetTitleBg(itemData.titleBg);
        }

        /// <summary>
        /// 大世界、世界、地图都有按钮
        /// </summary>
        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();

            // Assign stored the user data as a boxed int, so this cast to int holds for rows
            // filled through Assign.
            BigMapLogic.Instance().OnClickLayoutOfBigMap((int)GetUserData());
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        private void SetTile(string title)
        {
            if (mTile != null)
            {
                mTile.text = title;
                
            }
        }

        /// <summary>
        /// 设置区名
        /// </summary>
        private void SetName(string name)
        {
            if (mName != null)
            {
                mName.text = name;
            }
        }

        /// <summary>
        /// 设置图片
        /// </summary>
        private void SetTitleBg(string name)
        {
            if (mTitleBg != null)
            {
                mTitleBg.spriteName = name;
            }
        }
    }
}
