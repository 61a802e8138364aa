/*
 * Consignment page that lists bag items as ConsignmentBagItem rows keyed by each item's global bag
 * index. It also shows a consignment count text and forwards the Down button to AuctionLogic.
 * Callers keep the list in step with the bag through AddBagItem, UpdateBagItem and RemoveBagItem,
 * or rebuild it with RemoveAllBagItem followed by AddBagItem.
 */
using Engine;
using Engine.UI;
using UnityEngine;

namespace Game.UI
{
    public class ConsignmentPage : AuctionBasePage
    {
        private ListCtrlListener<ConsignmentBagItem, ConsignmentBagItemData> m_itemListListener;
        private UIListCtrl m_itemListCtrl;

        private UIButton m_btnDown;
        private UILabel m_labCount;

        public ConsignmentPage()
            : base()
        {
        }

        override protected void Awake()
        {
            base.Awake();

            m_itemListCtrl = AddComponentToChild<UIListCtrl>("ItemListPanel/ItemList", true);

            GameObject li = GetChildObject("ItemListPanel/ItemList/ListItem", true);

            m_itemListListener = new ListCtrlListener<ConsignmentBagItem, ConsignmentBagItemData>(li, m_itemListCtrl.gameObject);
            m_itemListCtrl.SetListener(m_itemListListener);

            m_btnDown = GetChild<UIButton>("DownButton", true);
            EventDelegate.Add(m_btnDown.onClick, OnDown);

            m_labCount = GetChild<UILabel>("ConsignmentCount", true);
        }

        public void SetConsignmentCount(string str)
        {
            if (m_labCount != null)
            {
                m_labCount.text = str;
            }
        }

        void OnDown()
        {
            Game.GameLogic.AuctionLogic.Instance().OnTriggerDownSale();
        }

        public void RemoveAllBagItem()
        {
            if (m_itemListCtrl != null)
            {
                m_itemListCtrl.RemoveAllItem();
            }
        }

        /// <summary>
        /// Adds with no duplicate check; use UpdateBagItem when the index may already be listed.
        /// </summary>
        public void AddBagItem(ConsignmentBagItemData data)
        {
            if (m_itemListCtrl != null)
            {
                m_itemListCtrl.AddItem(data, data.globalIndex, false);
            }
        }
        public void UpdateBagItem(ConsignmentBagItemData data)
        {
            if (m_itemListCtrl != null)
            {
                // Upsert by global index: an existing row is redrawn from data, and otherwise a
                // new row is added. Example: updating index 7 when a row for 7 exists calls
                // UpdateItemAt at that row's position.
                int index = m_itemListCtrl.GetItemIndexByUserData(data.globalIndex, true);
                if (index != -1)
                {
                    m_itemListCtrl.UpdateItemAt(index, data);
                }
                else
                {
                    m_itemListCtrl.AddItem(data, data.globalIndex, false);
                }
            }
        }

        public void RemoveBagItem(ushort globalIndex)
        {
            if (m_itemListCtrl != null)
            {
                // Removes the row whose user data equals globalIndex. The index is boxed as
                // ushort, which matches ConsignmentBagItemData.IsUserDataEqual.
                m_itemListCtrl.RemoveItemByUserData(globalIndex, true);
            }
        }
    }
}
