/*
 * The stone strengthen page: the shared remake page plus a stone list, current and next level
 * labels, a stone name label and a property radar sprite. List rows are keyed by stoneIndex, so
 * UpdateStone can rewrite an existing row in place or append a missing one. Clear blanks the
 * labels and empties the stone list after the base page is cleared.
 */
using UnityEngine;
using Engine.Utility;
using Engine.UI;
using Engine.Render;

namespace Game.UI
{
    public class WingStoneStrengthenPage : WingRemakeBasePage
    {
        ListCtrlListener<WingStoneListItem, WingStoneListItemData> m_ItemListCtrl;
        UIListCtrl m_ItemList;
        UILabel m_CurLevel;
        UILabel m_NextLevel;
        UILabel m_StoneName;
        UISprite m_PropertyRadar;

        protected override void Awake()
        {
            base.Awake();

            // The stone list is built only if its template row exists. Otherwise every stone
            // method here does nothing.
            GameObject listItem = GetChildObject("ItemListPanel/ItemList/ListItem", true);
            if (listItem != null)
            {
                m_ItemList = AddComponentToChild<UIListCtrl>("ItemListPanel/ItemList", true);
                m_ItemListCtrl = new ListCtrlListener<WingStoneListItem, WingStoneListItemData>(listItem, m_ItemList.gameObject);
                m_ItemList.SetListener(m_ItemListCtrl);
            }

            m_CurLevel = GetChild<UILabel>("CurLevel", true);
            m_NextLevel = GetChild<UILabel>("NextLevel", true);
            m_StoneName = GetChild<UILabel>("StoneName", true);
            m_PropertyRadar = GetChild<UISprite>("PropertyRadar", true);
        }

        /// <summary>
        /// Swaps the radar sprite by name within the sprite's current atlas.
        /// </summary>
        public void SetPropertyRadar(string spriteName)
        {
            if (m_PropertyRadar != null)
            {
                m_PropertyRadar.spriteName = spriteName;
            }
        }

        public void RemoveAllStone()
        {
            if (m_ItemList != null)
            {
                m_ItemList.RemoveAllItem();
            }
        }

        public void AddStone(WingStoneListItemData data)
        {
            if (m_ItemList != null)
            {
                // stoneIndex is boxed as a ushort user data. This is what
                // WingStoneListItemData.IsUserDataEqual expects.
                m_ItemList.AddItem(data, data.stoneIndex, false);
            }
        }

        public void UpdateStone(WingStoneListItemData data)
        {
            if (m_ItemList != null)
            {
                // Finds the row whose user data equals stoneIndex, and -1 means none. For example,
                // with rows for stones 3 and 7, updating stone 7 rewrites that row where it is,
                // while stone 9 is appended.
                int index = m_ItemList.GetItemIndexByUserData(data.stoneIndex, false);
                if (index == -1)
                {
                    AddStone(data);
                }
                else
                {
                    m_ItemList.UpdateItemAt(index, data);
                }
            }
            
        }

        public void SetSelectStone(int index)
        {
            if (m_ItemList != null)
            {
                m_ItemList.SetSelItem(index);
            }
        }

        public void SetCurLevel(string level)
        {
            if (m_CurLevel != null)
            {
                m_CurLevel.text = level;
            }
        }

        public void SetNextLevel(string level)
        {
            if (m_NextLevel != null)
            {
                m_NextLevel.text = level;
            }
        }

        public void SetStoneName(string name)
        {
            if (m_StoneName != null)
            {
                m_StoneName.text = name;
            }
        }

        public override void Clear()
        {
            base.Clear();

            SetCurLevel(string.Empty);
            SetNextLevel(string.Empty);
            SetStoneName(string.Empty);
            // The base page is cleared first, then these labels, then every stone row.
            RemoveAllStone();
        }
    }
}
