/*
 * Pooled record and list row for one title. Assign shows the title sprite named by titleName and a
 * status sprite picked from GlobalStringData.TITLE_STATUS_SPRITE by titleStatus. A click reports
 * the row's titleID to TitleLogic.OnSelTitle.
 */
using System;
using UnityEngine;
using Engine.Pool;
using Engine.UI;
using Game.GameLogic;

using Data;

namespace Game.UI
{
    public class TitleListItemData : Engine.Pool.SimplePool<TitleListItemData>, Engine.UI.IListItemDataListener
    {
        public  ushort      titleID;
        public  string      titleName;
        public  bool        hasOwn = false;
        /// <summary>
        /// Used to index TITLE_STATUS_SPRITE in Assign, so it must be a valid index there.
        /// </summary>
        public  ushort      titleStatus;

        public TitleListItemData Reset()
        {
            titleID = 0;
            titleName = string.Empty;
            hasOwn = false;

            return this;
        }

        public bool IsUserDataEqual(object userData)
        {
            // Convert.ToUInt16 accepts any numeric user data; for example, a boxed int 5 matches
            // titleID 5. Values outside 0 to 65535 throw OverflowException.
            return titleID == Convert.ToUInt16(userData);
        }

        public  void    ToPool()
        {
            TitleListItemData.ToPool(this);
        }
    }

    public class TitleListItem : UIListItem, IListItemListener<TitleListItemData>
    {
        ushort      m_titleID = 0;

        UISprite    m_titleSprite;
        UISprite    m_useSprite;

        protected override void Awake()
        {
            base.Awake();

            m_titleSprite = GetChild<UISprite>("TitleSprite");
            m_useSprite = GetChild<UISprite>("UseSprite");
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();

            TitleLogic.Instance().OnSelTitle(m_titleID);
        }

        public void Assign(TitleListItemData itemData)
        {
            m_titleID = itemData.titleID;

            if(null!=m_titleSprite)
            {
                // titleName is used as a sprite name, not as display text.
                m_titleSprite.spriteName = itemData.titleName;
            }

            if(null!=m_useSprite)
            {
                m_useSprite.spriteName = GlobalStringData.TITLE_STATUS_SPRITE[itemData.titleStatus];
            }
        }
    }
}
