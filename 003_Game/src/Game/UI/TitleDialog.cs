/*
 * Title dialog with a selectable title list keyed by titleID, a detail panel, use and unuse
 * buttons, and two property lists, one for the selected title and one for the total. The detail
 * panel shows a source, a status and a limited-time countdown. Both property lists use
 * WingPropertyListItem rows, and each is wrapped in a PropertyHelper that callers reach through
 * PropertyPage and TotalPropertyPage to add rows keyed by propertyIndex. Clicks on titles and
 * buttons go to TitleLogic. A helper stays null if its list or template is missing, so callers
 * must check the getters.
 */
using UnityEngine;
using Engine.UI;

using Game.GameLogic;
using Data;

namespace Game.UI
{
    public class TitleDialog : Dialog
    {

        /// <summary>
        /// Wraps one property list so callers can add rows without reaching the list control. The
        /// dialog creates one for each property list.
        /// </summary>
        public class PropertyHelper : IPropertyPageListener
        {
            UIListCtrl   m_propertyItemsCtrl;
            public PropertyHelper(UIListCtrl itemCtrl)
            {
                m_propertyItemsCtrl = itemCtrl;
            }
            public void AddProperty(WingPropertyListItemData data)
            {
                if(null != m_propertyItemsCtrl)
                {
                    // propertyIndex is the row's user data. A null control makes adding a no-op.
                    m_propertyItemsCtrl.AddItem(data, data.propertyIndex);
                }
            }
        };

        UIListCtrl          m_titleItemsCtrl;

        UIListCtrl          m_totalPropertyItemsCtrl;
        PropertyHelper      m_totalPropertyHelper;

        UIListCtrl          m_propertyItemsCtrl;
        PropertyHelper      m_propertyHelper;

        GameObject          m_detailPanel;
        UILabel             m_statusLabel;
        UILabel             m_sourceLabel;

        UIButton            m_useTitleButton;
        UIButton            m_unuseTitleButton;

        UIDigitCountDown    m_limitCountDown;

        UILabel             m_limitTitleLabel;

        protected override void Awake()
        {
            base.Awake();

            m_titleItemsCtrl = AddComponentToChild<UIListCtrl>("TitleListPanel/List");
            GameObject titleItemTemplate = GetChildObject("TitleListPanel/List/ListItem");
            // The listener is attached only when both the list and its template exist; otherwise
            // the title list gets no row listener.
            ListCtrlListener<TitleListItem, TitleListItemData> listener = null;
            if (null != m_titleItemsCtrl && null != titleItemTemplate)
            {
                listener = new ListCtrlListener<TitleListItem, TitleListItemData>(titleItemTemplate, m_titleItemsCtrl.gameObject);
                m_titleItemsCtrl.SetListener(listener);
            }

            m_propertyItemsCtrl = AddComponentToChild<UIListCtrl>("TitleDetail/TitlePropertyPanel/List");
            // titleItemTemplate is reused for each list's template lookup, and each GetChildObject
            // call replaces it before it is checked.
            titleItemTemplate = GetChildObject("TitleDetail/TitlePropertyPanel/List/ListItem");

            // One listener type serves both property lists, since both show WingPropertyListItem
            // rows.
            ListCtrlListener<WingPropertyListItem, WingPropertyListItemData> listener2;
            
            if (null != m_propertyItemsCtrl && null != titleItemTemplate)
            {
                listener2 = new ListCtrlListener<WingPropertyListItem, WingPropertyListItemData>(titleItemTemplate, m_propertyItemsCtrl.gameObject);
                m_propertyItemsCtrl.SetListener(listener2);

                // This is the only place m_propertyHelper is created, so PropertyPage returns null
                // when the list or its template is missing.
                m_propertyHelper = new PropertyHelper(m_propertyItemsCtrl);
            }

            m_totalPropertyItemsCtrl = AddComponentToChild<UIListCtrl>("TotalPropertyListPanel/List");
            titleItemTemplate = GetChildObject("TotalPropertyListPanel/List/ListItem");

            if (null != m_totalPropertyItemsCtrl && null != titleItemTemplate)
            {
                listener2 = new ListCtrlListener<WingPropertyListItem, WingPropertyListItemData>(titleItemTemplate, m_totalPropertyItemsCtrl.gameObject);
                m_totalPropertyItemsCtrl.SetListener(listener2);

                m_totalPropertyHelper = new PropertyHelper(m_totalPropertyItemsCtrl);
            }

            m_detailPanel  = GetChildObject("TitleDetail");
            m_sourceLabel = GetChild<UILabel>("TitleDetail/TitleSource");
            m_statusLabel = GetChild<UILabel>("TitleDetail/TitleStatus");

            m_useTitleButton = GetChild<UIButton>("UseTitle");
            if(null != m_useTitleButton)
            {
                EventDelegate.Add(m_useTitleButton.onClick, OnTriggerUseButton);
            }
            // The unuse button is found as UnuseButton and the use button as UseTitle; both names
            // must match the prefab.
            m_unuseTitleButton = GetChild<UIButton>("UnuseButton");
            if(null != m_unuseTitleButton)
            {
                EventDelegate.Add(m_unuseTitleButton.onClick, OnTriggerUnuseButton);
            }

            m_limitTitleLabel = GetChild<UILabel>("TitleDetail/TitleLimitTimeLabel");
            // The countdown is added to TitleLimitTime, a child of TitleDetail, so hiding the
            // detail panel also hides it.
            m_limitCountDown = AddComponentToChild<UIDigitCountDown>("TitleDetail/TitleLimitTime");
        }

        void OnTriggerUnuseButton()
        {
            TitleLogic.Instance().OnTriggerUnuseTitle();
        }

        void OnTriggerUseButton()
        {
            TitleLogic.Instance().OnTriggerUseTitle();
        }

        public  void    ShowUseTitleButton(bool show)
        {
            if(null!=m_useTitleButton)
            {
                m_useTitleButton.isVisible = show;
            }
        }

        public  void    ShowUnuseTitleButton(bool show)
        {
            if (null != m_unuseTitleButton)
            {
                m_unuseTitleButton.isVisible = show;
            }
        }

        public  void    SetTitleSource(string source)
        {
            if(null!=m_sourceLabel)
            {
                m_sourceLabel.text = source;
            }
        }

        public  void    SetTtielStatus(string status)
        {
            if(null!=m_statusLabel)
            {
                m_statusLabel.text = status;
            }
        }

        public  void    ShowTitleDetail(bool show)
        {
            if(null != m_detailPanel)
            {
                // Toggles the whole TitleDetail object, taking its labels, property list and
                // countdown with it.
                m_detailPanel.SetActive(show);
            }
        }

        public  PropertyHelper    PropertyPage
        {
            get
            {
                return m_propertyHelper;
            }
        }

        public  PropertyHelper    TotalPropertyPage
        {
            get
            {
                return m_totalPropertyHelper;
            }
        }

        public  void    RemoveAllTitle()
        {
            if(null != m_titleItemsCtrl)
            {
                m_titleItemsCtrl.RemoveAllItem();
            }
        }

        /// <summary>
        /// SetSelectTitleIndex and ScrollToTitle take list positions, whereas AddTitle and
        /// UpdateTitle key rows by titleID.
        /// </summary>
        public  void    SetSelectTitleIndex(int index)
        {
            if (null != m_titleItemsCtrl)
            {
                m_titleItemsCtrl.SetSelItem(index);
            }
        }

        public  void    ScrollToTitle(int index)
        {
            if(null != m_titleItemsCtrl)
            {
                m_titleItemsCtrl.ScrollToItem(index);
            }
        }

        public  void    AddTitle(TitleListItemData itemData)
        {
            if(null!=m_titleItemsCtrl)
            {
                // titleID is the row's user data, which TitleListItemData.IsUserDataEqual converts
                // back with Convert.ToUInt16.
                m_titleItemsCtrl.AddItem(itemData, itemData.titleID);
            }
        }

        public  void    UpdateTitle(TitleListItemData itemData)
        {
            if(null!=m_titleItemsCtrl)
            {
                // Finds the row by titleID. A result of -1 means the title is new and is appended;
                // otherwise its data is replaced at that index.
                int index = m_titleItemsCtrl.GetItemIndexByUserData(itemData.titleID);
                if(-1==index)
                {
                    AddTitle(itemData);
                }
                else
                {
                    m_titleItemsCtrl.UpdateItemAt(index, itemData);
                }
            }
        }

        public  void    RemoveAllTitleProperty()
        {
            if(null!= m_propertyItemsCtrl)
            {
                m_propertyItemsCtrl.RemoveAllItem();
            }
        }

        public  void    RemoveAllTotalProperty()
        {
            if(null!=m_totalPropertyItemsCtrl)
            {
                m_totalPropertyItemsCtrl.RemoveAllItem();
            }
        }

        public  override    void   Clear()
        {
            // Base Clear runs first, then all three lists are emptied. The detail panel and
            // buttons keep their last state.
            base.Clear();

            RemoveAllTitle();
            RemoveAllTitleProperty();
            RemoveAllTotalProperty();
        }

        public  void    SetLimitTimeVisible(bool show)
        {
            if(null != m_limitTitleLabel)
            {
                m_limitTitleLabel.isVisible = show;
            }
            if(null != m_limitCountDown)
            {
                m_limitCountDown.isVisible = show;
            }
        }

        /// <summary>
        /// The value is in seconds and is passed to the countdown unchanged.
        /// </summary>
        public  void    SetLimitTime(int sceond)
        {
            if(null != m_limitCountDown)
            {
                m_limitCountDown.SetRemainTime(sceond);
            }
        }

        public  void    SetLimitTimeLabel(string text)
        {
            if(null != m_limitCountDown)
            {
                // Stops the countdown first and then shows the fixed text in the countdown widget
                // itself. m_limitTitleLabel is not written.
                m_limitCountDown.Stop();
                m_limitCountDown.SetText(text);
            }
        }
    }
}
