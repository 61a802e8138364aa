/*
 * Drives the world map dialog: a big map texture, a list of area pins placed at given local
 * positions, and a list of area transfer rows. MapLogic fills both lists with pooled data keyed by
 * ushort map id, and it receives the clicks back. Those clicks are viewing an area, transferring
 * from a pin or a transfer row, and a toggle press that sets the prevent-click-close flag before
 * triggering the pin. A pin's selection is mirrored into its two toggle objects, and SetSelfFlag
 * marks the pins whose id matches a given map.
 */
namespace Game.UI
{
    using System.Collections.Generic;
    using Engine.Utility;
    using Engine.UI;
    using Game.GameLogic;
    using UnityEngine;

    public class WorldMapDialog : Dialog
    {
        private UIImage m_BigMap;
        private UIListCtrl m_AreaMapContainer;
        private UIListCtrl m_AreaTransferContainer;

        public WorldMapDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            m_BigMap = AddComponentToChild<UIImage>("BigMap", false);
            m_AreaMapContainer = AddComponentToChild<UIListCtrl>("AreaMapContainer", true);
            GameObject itemTempl1 = GetChildObject("AreaMapContainer/AreaMapItem", true);
            if (m_AreaMapContainer != null)
            {
                m_AreaMapContainer.SetListener(new ListCtrlListener<AreaMapItem, AreaMapItemData>(itemTempl1, m_AreaMapContainer.gameObject));
            }
            // Transfer rows are bound to AreaMapTransferItem and AreaMapTransferItemData in the
            // same way pins are bound to AreaMapItem and AreaMapItemData.
            m_AreaTransferContainer = AddComponentToChild<UIListCtrl>("ZoneTransfer/Grid", true);
            GameObject itemTempl2 = GetChildObject("ZoneTransfer/Grid/ListItem", true);
            if (m_AreaTransferContainer != null)
            {
                m_AreaTransferContainer.SetListener(new ListCtrlListener<AreaMapTransferItem, AreaMapTransferItemData>(itemTempl2, m_AreaTransferContainer.gameObject));
            }
        }

        /// <summary>
        /// Has the same effect as SetAllAreaMapVisible: both toggle only the pin list, not the big
        /// map or the transfer list.
        /// </summary>
        public void SetWorldMapVisible(bool v)
        {
            if (m_AreaMapContainer != null)
            {
                m_AreaMapContainer.isVisible = v;
            }
        }

        public void SetBigMap(string map)
        {
            if (m_BigMap != null)
            {
                m_BigMap.SetTexture(map, 500);
            }
        }

        public void SetAreaSelect(int index)
        {
            if (m_AreaMapContainer != null)
            {
                m_AreaMapContainer.SetSelItem(index);
            }
        }

        public void SetSelfFlag(ushort mapID)
        {
            // Does nothing while the pin list is hidden. Flags meant for that time are not applied
            // until this is called again after the list is shown.
            if (m_AreaMapContainer != null && m_AreaMapContainer.isVisible)
            {
                List<UIListItem> items = m_AreaMapContainer.items;
                foreach (var item in items)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    AreaMapItem mapItem = item as AreaMapItem;
                    if (mapItem != null)
                    {
                        // Every pin is updated: pins whose id equals mapID get the flag, and all
                        // others are cleared. For example, with pins 101, 102 and 103 and mapID
                        // 102, only the second shows it. The ushort cast works because Assign
                        // stores the ushort mapID as user data.
                        mapItem.SetSelfFlag((ushort)mapItem.GetUserData() == mapID);
                    }
                }
            }
        }

        public void SetAllAreaMapVisible(bool visible)
        {
            if (m_AreaMapContainer != null)
            {
                m_AreaMapContainer.isVisible = visible;
            }
        }

        public void AddAreaMapItem(AreaMapItemData areaMapData)
        {
            if (m_AreaMapContainer != null)
            {
                // Pins are keyed by their ushort mapID, and RemoveAreaMapItem and the pin click
                // handlers rely on that key type.
                m_AreaMapContainer.AddItem(areaMapData, areaMapData.mapID, false);
            }
        }

        public void UpdateAreaMapItem(AreaMapItemData areaMapData)
        {
            if (m_AreaMapContainer != null)
            {
                // A missing pin (-1) is added instead of updated, so this call also works as
                // add-or-update.
                int index = m_AreaMapContainer.GetItemIndexByUserData(areaMapData.mapID, true);
                if (index == -1)
                {
                    m_AreaMapContainer.AddItem(areaMapData, areaMapData.mapID, false);
                    return;
                }
                m_AreaMapContainer.UpdateItemAt(index, areaMapData);
            }
        }

        public void RemoveAreaMapItem(ushort id)
        {
            if (m_AreaMapContainer != null)
            {
                // id must stay a ushort, because AreaMapItemData.IsUserDataEqual unboxes to ushort
                // and throws InvalidCastException for a boxed int.
                m_AreaMapContainer.RemoveItemByUserData(id, true);
            }
        }

        public void RemoveAllAreaMapItem()
        {
            if (m_AreaMapContainer != null)
            {
                m_AreaMapContainer.RemoveAllItem();
            }
        }

        public void AddAreaTransferItem(AreaMapTransferItemData areaData)
        {
            if (m_AreaTransferContainer != null)
            {
                m_AreaTransferContainer.AddItem(areaData, areaData.mapID, false);
            }
        }

        /// <summary>
        /// index is a list position and is passed straight to UpdateItemAt, with no range check
        /// here.
        /// </summary>
        public void UpdateAreaTransferItem(int index, AreaMapTransferItemData areaData)
        {
            if (m_AreaTransferContainer != null)
            {
                m_AreaTransferContainer.UpdateItemAt(index, areaData);
            }
        }

        public void UpdateAreaTransferItem(AreaMapTransferItemData areaData)
        {
            if (m_AreaTransferContainer != null)
            {
                // Unlike UpdateAreaMapItem, this ignores an unknown mapID, so no row is added.
                int index = m_AreaTransferContainer.GetItemIndexByUserData(areaData.mapID, false);
                if (index != -1)
                {
                    m_AreaTransferContainer.UpdateItemAt(index, areaData);
                }
            }
        }

        /// <summary>
        /// Removes by list position, not by map id.
        /// </summary>
        public void RemoveAreaTransferItem(int index)
        {
            if (m_AreaTransferContainer != null)
            {
                m_AreaTransferContainer.RemoveItem(index);
            }
        }

        public void RemoveAllAreaTransferItem()
        {
            if (m_AreaTransferContainer != null)
            {
                m_AreaTransferContainer.RemoveAllItem();
            }
        }
    }

    /// <summary>
    /// One transfer row. A click runs the list item's own trigger handling, then sends the row's
    /// map id to MapLogic.OnClickedAreaTransfer.
    /// </summary>
    public class AreaMapTransferItem : UIListItem, IListItemListener<AreaMapTransferItemData>
    {
        private UILabel m_AreaName;

        public AreaMapTransferItem()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            this.m_AreaName = GetChild<UILabel>("AreaName", true);
        }

        public void Assign(AreaMapTransferItemData data)
        {
            SetUserData(data.mapID);
            SetAreaName(data.areaName);
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            // The base trigger runs first, so the list's own click handling completes before the
            // transfer request is sent.
            Game.GameLogic.MapLogic.Instance().OnClickedAreaTransfer((ushort)GetUserData());
        }

        private void SetAreaName(string name)
        {
            if (m_AreaName != null)
            {
                m_AreaName.text = name;
            }
        }
    }

    public class AreaMapTransferItemData : Engine.Pool.SimplePool<AreaMapTransferItemData>, IListItemDataListener
    {
        public ushort mapID;
        public string areaName;

        public AreaMapTransferItemData()
        {
        }

        public AreaMapTransferItemData Reset()
        {
            mapID = 0;
            areaName = string.Empty;
            return this;
        }

        public bool IsUserDataEqual(object userData)
        {
            return mapID == (ushort)userData;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<AreaMapTransferItemData>.ToPool(this);
        }
    }

    /// <summary>
    /// One area pin. The AreaMap and GameLevelMap children are each both a sprite and a toggle
    /// button, and isShowArea decides which of the two is visible. The toggle objects and the view
    /// and transfer buttons are looked up without the flag the other children use, and each is
    /// wired only when present.
    /// </summary>
    public class AreaMapItem : UIListItem, IListItemListener<AreaMapItemData>
    {
        private UISprite m_MapSprte;
        private UISprite m_GameLevelSprite;
        private UISprite m_SelfFlagSprite;
        private UIButton m_AreaToggleButton;
        private UIButton m_GameLevelToggleButton;
        private UIToggledObjects m_AreaSelect;
        private UIToggledObjects m_GameLevelSelect;
        private UIButton m_ViewButton;
        private UIButton m_TransferButton;

        public AreaMapItem()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            m_MapSprte = GetChild<UISprite>("AreaMap", true);
            m_GameLevelSprite = GetChild<UISprite>("GameLevelMap", true);
            m_SelfFlagSprite = GetChild<UISprite>("SelfFlag", true);
            m_AreaToggleButton = GetChild<UIButton>("AreaMap", true);
            m_GameLevelToggleButton = GetChild<UIButton>("GameLevelMap", true);
            m_AreaSelect = GetChild<UIToggledObjects>("AreaMap/Toggle", false);
            m_GameLevelSelect = GetChild<UIToggledObjects>("GameLevelMap/Toggle", false);
            m_ViewButton = GetChild<UIButton>("ViewButton", false);
            m_TransferButton = GetChild<UIButton>("TransferButton", false);
            if (m_AreaToggleButton != null)
            {
                EventDelegate.Add(m_AreaToggleButton.onClick, OnClickToggleButton);
            }
            if (m_GameLevelToggleButton != null)
            {
                EventDelegate.Add(m_GameLevelToggleButton.onClick, OnClickToggleButton);
            }
            if (m_ViewButton != null)
            {
                EventDelegate.Add(m_ViewButton.onClick, OnClickViewButton);
            }
            if (m_TransferButton != null)
            {
                EventDelegate.Add(m_TransferButton.onClick, OnClickTransferButton);
            }
        }

        public void Assign(AreaMapItemData data)
        {
            // mapID is stored as a boxed ushort, which SetSelfFlag and the click handlers cast
            // back to ushort.
            SetUserData(data.mapID);
            // Only the sprite about to be shown gets the new map name. The hidden one keeps what
            // it showed before.
            if (data.isShowArea)
            {
                SetAreaMap(data.map);
            }
            else
            {
                SetGameLevelMap(data.map);
            }
            SetShowArea(data.isShowArea);
            SetSelfFlag(data.isSelf);
            // Pins are placed by data.location in their parent's local space, replacing any
            // position the list control gave them.
            transform.localPosition = data.location;
        }

        private void OnClickToggleButton()
        {
            // The prevent-click-close flag is raised before OnTriggerButton, so anything the
            // trigger sets off finds it already set.
            Game.GameLogic.MapLogic.Instance().SetPreventClickClose(true);
            OnTriggerButton();
        }

        private void OnClickViewButton()
        {
            // The view and transfer buttons both pass the pin's map id and differ only in the
            // MapLogic method they call.
            Game.GameLogic.MapLogic.Instance().OnClickedAreaMapItem((ushort)GetUserData());
        }

        private void OnClickTransferButton()
        {
            Game.GameLogic.MapLogic.Instance().OnClickedAreaTransfer((ushort)GetUserData());
        }

        /// <summary>
        /// Mirrors the selection into both toggle objects whichever sprite is visible: ForceToggle
        /// when selected, UnToggle otherwise.
        /// </summary>
        public override void SetSelect(bool select)
        {
            base.SetSelect(select);
            SetAreaSelect(select);
            SetGameLevelSelect(select);
        }

        private void SetAreaSelect(bool select)
        {
            if (m_AreaSelect != null)
            {
                if (select)
                {
                    m_AreaSelect.ForceToggle();
                }
                else
                {
                    m_AreaSelect.UnToggle();
                }
            }
        }

        private void SetGameLevelSelect(bool select)
        {
            if (m_GameLevelSelect != null)
            {
                if (select)
                {
                    m_GameLevelSelect.ForceToggle();
                }
                else
                {
                    m_GameLevelSelect.UnToggle();
                }
            }
        }

        /// <summary>
        /// Keeps the two sprites mutually exclusive: true shows the area sprite and hides the level
        /// sprite, and false does the reverse.
        /// </summary>
        private void SetShowArea(bool show)
        {
            if (m_MapSprte != null)
            {
                m_MapSprte.isVisible = show;
            }
            if (m_GameLevelSprite != null)
            {
                m_GameLevelSprite.isVisible = !show;
            }
        }

        private void SetAreaMap(string map)
        {
            if (m_MapSprte != null)
            {
                m_MapSprte.spriteName = map;
            }
        }

        private void SetGameLevelMap(string map)
        {
            if (m_GameLevelSprite != null)
            {
                m_GameLevelSprite.spriteName = map;
            }
        }

        public void SetSelfFlag(bool isFlag)
        {
            if (m_SelfFlagSprite != null)
            {
                m_SelfFlagSprite.isVisible = isFlag;
            }
        }
    }

    /// <summary>
    /// Pooled data for one pin, keyed by its ushort mapID and placed at location.
    /// </summary>
    public class AreaMapItemData : Engine.Pool.SimplePool<AreaMapItemData>, IListItemDataListener
    {
        public ushort mapID;
        public string map;
        public bool isShowArea;
        public bool isSelf;
        public Vector3 location;

        public AreaMapItemData()
        {
        }

        public AreaMapItemData Reset()
        {
            mapID = 0;
            map = string.Empty;
            isSelf = false;
            // Reset defaults to the area view, so callers must set isShowArea to false to show the
            // game level sprite.
            isShowArea = true;
            location = Vector3.zero;
            return this;
        }

        public bool IsUserDataEqual(object userData)
        {
            // Unboxes as ushort, so keys given to the list must be boxed ushort values, not int.
            return mapID == (ushort)userData;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<AreaMapItemData>.ToPool(this);
        }
    }
}
