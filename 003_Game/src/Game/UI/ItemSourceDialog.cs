/*
 * Shows an item's icon, level and job above a list of source entries. Awake binds a list control
 * and gives it a listener built from the ListItem template row, pairing ItemSourceListItem rows
 * with ItemSourceListItemData entries. The logic refills the list by calling RemoveAllSource and
 * then AddSourceItem for each entry. Each row's go button reports its source index back to
 * ItemSourceLogic.
 */
namespace Game.UI
{
    using Engine.UI;
    using System.Runtime.CompilerServices;

    public class ItemSourceDialog : Dialog
    {
        private Engine.UI.UIItemSlot m_itemIcon;
        private UILabel m_itemLevel;
        private UILabel m_itemJob;
        private Engine.UI.UIListCtrl m_itemSourceListCtrl;

        public ItemSourceDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            this.m_itemIcon = this.AddComponentToChild<Engine.UI.UIItemSlot>("ItemIcon", true);
            this.m_itemLevel = this.GetChild<UILabel>("ItemLevel", true);
            this.m_itemJob = this.GetChild<UILabel>("ItemJob", true);
            this.m_itemSourceListCtrl = this.AddComponentToChild<Engine.UI.UIListCtrl>("ItemSourcePanel/ItemList", true);
            UnityEngine.GameObject template = base.GetChildObject("ItemSourcePanel/ItemList/ListItem", true);
            this.m_itemSourceListCtrl.SetListener(new Engine.UI.ListCtrlListener<Game.UI.ItemSourceListItem, 
            Game.UI.ItemSourceListItemData>(template, this.m_itemSourceListCtrl.gameObject));
        }

        public void SetItemInfo(UIAtlas atlas, string id, string quality, string qualityFX)
        {
            if (this.m_itemIcon != null)
            {
                // Unlike the base item detail dialog, this sets no level badge on the icon; the
                // level appears only as text.
                this.m_itemIcon.SetAtlas(atlas);
                this.m_itemIcon.SetIcon(id);
                this.m_itemIcon.SetQuality(quality);
                this.m_itemIcon.SetQualityFX(qualityFX);
            }
        }

        public void SetItemLevel(string level)
        {
            if (this.m_itemLevel != null)
            {
                this.m_itemLevel.text = level;
            }
        }

        public void SetItemJob(string job)
        {
            if (this.m_itemJob != null)
            {
                this.m_itemJob.text = job;
            }
        }

        public void RemoveAllSource()
        {
            if (this.m_itemSourceListCtrl != null)
            {
                this.m_itemSourceListCtrl.RemoveAllItem();
            }
        }

        public void AddSourceItem(Game.UI.ItemSourceListItemData data)
        {
            if (this.m_itemSourceListCtrl != null)
            {
                // sourceIndex is passed as the second argument.
                // ItemSourceListItemData.IsUserDataEqual compares a given value with sourceIndex,
                // so entries are matched by that index.
                this.m_itemSourceListCtrl.AddItem(data, data.sourceIndex, false);
            }
        }
    }
}
