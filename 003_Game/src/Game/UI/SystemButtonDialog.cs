/*
 * Hosts a row of system buttons in a list control, keyed by system ID, with rows built from the
 * ButtonContainer/SystemButton template. Items are added, upserted or removed through the list,
 * and lookups by ID treat index -1 as absent. ShowSystemButton and HideSystemButton play the
 * container's position tween forward or backward and tell SystemPredictLogic whether the buttons
 * are shown. RepositionBackground sizes the background to the list's current bounds.
 */
using UnityEngine;
using Engine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class SystemButtonDialog : Dialog
    {
        private ListCtrlListener<SystemButtonItem, SystemButtonItemData> m_Listener;
        private UIListCtrl m_container;
        private TweenPosition m_tweenPos;

        private UISprite m_systemButtonIcon;
        private UISprite m_background;

        public SystemButtonDialog()
            : base()
        { }

        protected override void Awake()
        {
            base.Awake();

            m_container = this.AddComponentToChild<UIListCtrl>("ButtonContainer", true);
            GameObject container = GetChildObject("ButtonContainer/SystemButton", true);
            // The template's button sprite is kept only to supply the atlas that GetAtlas returns.
            m_systemButtonIcon = this.GetChild<UISprite>("ButtonContainer/SystemButton/Button", true);
            m_Listener = new ListCtrlListener<SystemButtonItem, SystemButtonItemData>(container, m_container.gameObject);
            m_container.SetListener(m_Listener);

            m_tweenPos = this.GetChild<TweenPosition>("ButtonContainer", false);
            m_background = this.GetChild<UISprite>("Background", false);
        }

        public void ShowSystemButton()
        {
            m_tweenPos.PlayForward();
            SystemPredictLogic.Instance().OnSystemButtonShow(true);
        }

        public void HideSystemButton()
        {
            m_tweenPos.PlayReverse();
            SystemPredictLogic.Instance().OnSystemButtonShow(false);
        }

        public void AddItem(SystemButtonItemData xData)
        {
            // The systemID is the item's key, which UpdateItem, RemoveItemByUserData and
            // GetSystemButtonObject later search for.
            m_container.AddItem(xData, xData.systemID, true);
        }

        public void UpdateItem(SystemButtonItemData xData)
        {
            // Upsert: an ID not yet in the list is added; otherwise the item at its index is
            // refreshed with the new data.
            int index = m_container.GetItemIndexByUserData(xData.systemID, false);
            if (index == -1)
            {
                AddItem(xData);
            }
            else
            {
                m_container.UpdateItemAt(index, xData);
            }
        }

        public void RemoveAllItem()
        {
            m_container.RemoveAllItem();
        }

        /// <summary>
        /// Takes a list position, not a system ID; use RemoveItemByUserData to remove by ID.
        /// </summary>
        public void RemoveItem(int nIndex)
        {
            m_container.RemoveItem(nIndex);
        }

        public void RemoveItemByUserData(int nID)
        {
            int nIndex = m_container.GetItemIndexByUserData(nID, false);
            if (nIndex != -1)
            {
                m_container.RemoveItem(nIndex);
            }
        }

        public UIAtlas GetAtlas()
        {
            if (null != m_systemButtonIcon)
            {
                return m_systemButtonIcon.atlas;
            }
            return null;
        }

        public GameObject GetSystemButtonObject(int nID)
        {
            int nIndex = m_container.GetItemIndexByUserData(nID, false);
            // Returns null both for an unknown ID and for an index that holds no item.
            if (-1 == nIndex)
            {
                return null;
            }

            UIListItem cItem = m_container.GetItem(nIndex);
            if (null == cItem)
            {
                return null;
            }

            return cItem.gameObject;
        }

        public void RepositionBackground()
        {
            if (null == m_container)
            {
                return;
            }

            Bounds bound = m_container.GetBounds();
            if (null != m_background)
            {
                // The bounds width is truncated to whole units, so a list 312.7 wide gives a
                // background width of 312. Only the width changes.
                m_background.width = (int)bound.size.x;
            }
        }

    }
}
