/*
 * Lists a pet's souls and shows the selected soul's icon and name. Picking a row sends its list
 * position to PetRemakeSoul, and callers fill, update and select rows through the public methods.
 * Rows are keyed by SimpleListItemData.itemKey.
 */
namespace Game.UI
{
    using Game.GameLogic;
    using Engine.UI;
    using UnityEngine;

    public class PetSoulPage : PetPropertyPage
    {
        private UIListCtrl mSoulList;
        private UISprite mSoulIcon;
        private UILabel mSoulName;


        public PetSoulPage()
        {
        }

        /// <summary>
        /// The soul list, and its onChange hook, is created only if the row prefab is found. If it
        /// is not found, mSoulList stays null and the other methods do nothing.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            GameObject prefab = this.GetChildObject("SoulListPanel/List/ListItem", false);

            if (prefab != null)
            {
                this.mSoulList = this.AddComponentToChild<Engine.UI.UIListCtrl>("SoulListPanel/List");
                var SoulListenter = new Engine.UI.ListCtrlListener<SimpleListItem, SimpleListItemData>(prefab, mSoulList.gameObject);
                this.mSoulList.SetListener(SoulListenter);

                EventDelegate.Add(this.mSoulList.onChange, OnClickSoulItem);
            }

            this.mSoulName = this.GetChild<UILabel>("SoulName");
            this.mSoulIcon = this.GetChild<UISprite>("SoulIcon");

        }

        /// <summary>
        /// A negative selection means no row is selected, so nothing is sent. Otherwise the list
        /// position, not itemKey, goes to PetRemakeSoul.
        /// </summary>
        private void OnClickSoulItem()
        {
            int index = mSoulList.GetSelItem();
            if (index < 0)
                return;
            PetRemakeSoul.Instance().SetSelectSoul(index);
        }

        public void RemoveAllSoul()
        {
            if (mSoulList != null)
            {
                mSoulList.RemoveAllItem();
            }
        }

        public void AddSoul(SimpleListItemData data)
        {
            if (mSoulList != null)
            {
                mSoulList.AddItem(data, data.itemKey);
            }
        }

        /// <summary>
        /// If no row has this itemKey, the update is skipped and no row is added.
        /// </summary>
        public void UpdateSoul(SimpleListItemData data)
        {
            if (mSoulList != null)
            {
                int indx = mSoulList.GetItemIndexByUserData(data.itemKey);
                if (indx < 0)
                    return;

                mSoulList.UpdateItemAt(indx, data);
            }
        }

        /// <summary>
        /// Selects by list position. The parameter name aside, this is not an itemKey.
        /// </summary>
        public void SetSelSoul(int itemSlot)
        {
            if(mSoulList != null)
            {
                mSoulList.SetSelItem(itemSlot);
            }
        }

        public void SetSoulIcon(string icon)
        {
            if (mSoulIcon != null)
            {
                mSoulIcon.spriteName = icon;
            }
        }

        public void SetSoulName(string name)
        {
            if (mSoulName != null)
            {
                mSoulName.text = name;
            }
        }

    }
}
