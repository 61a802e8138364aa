/*
 * Lists red packets in one list control fed by pooled RedPacketListItemData records keyed by
 * packet ID, and lets each row claim its packet. The dialog adds or removes rows by that ID, and
 * each RedPacketListItem keeps the ID from its last Assign so its Get button can pass it to the
 * red packet logic. Every dialog method does nothing when the list child was not found.
 */
namespace Game.UI
{

    using Engine.UI;
    using Game.GameLogic;

    public class RedPacketListDialog : Dialog
    {
        private UIListCtrl m_RedPacketList;

        protected override void Awake()
        {
            base.Awake();

            m_RedPacketList = AddComponentToChild<UIListCtrl>("SubPanel/RedPacketList");

            if (m_RedPacketList != null)
            {
                UnityEngine.GameObject item = GetChildObject("SubPanel/RedPacketList/ListItem");
                m_RedPacketList.SetListener(new ListCtrlListener<RedPacketListItem, RedPacketListItemData>(item, m_RedPacketList.gameObject));
            }
        }

        public void RemoveAllRedPackage()
        {
            if (m_RedPacketList != null)
            {
                m_RedPacketList.RemoveAllItem();
            }
        }

        public void AddRedPacket(RedPacketListItemData data)
        {
            if(m_RedPacketList != null)
            {
                m_RedPacketList.AddItem(data, data.redPacketID);
            }
        }

        public void RemoveRedPacket(uint redPacketID)
        {
            if(m_RedPacketList != null)
            {
                // Finds the row by packet ID through RedPacketListItemData.IsUserDataEqual.
                m_RedPacketList.RemoveItemByUserData(redPacketID, true);
            }
        }
    }

    public class RedPacketListItem : UIListItem, IListItemListener<RedPacketListItemData>
    {
        private UILabel m_RedPacketText;
        private UISprite m_RedPacketIcon;
        private UIButton m_GetButton;

        /// <summary>
        /// Set by Assign and read by the Get button; it stays 0 until the first Assign.
        /// </summary>
        private uint m_nRedPacketID;

        protected override void Awake()
        {
            base.Awake();

            m_RedPacketText = GetChild<UILabel>("RedPacketText");
            m_RedPacketIcon = GetChild<UISprite>("RedPacketIcon");
            m_GetButton = GetChild<UIButton>("GetButton");
            if (m_GetButton != null)
            {
                EventDelegate.Add(m_GetButton.onClick, OnGetButtonClicked);
            }
        }

        void OnGetButtonClicked()
        {
            // Sends the ID stored at the last Assign, so a reused row claims the packet it
            // currently shows.
            RedPacketLogic.Instance().OnTriggerGetRedPacket(m_nRedPacketID);
        }

        public void Assign(RedPacketListItemData data)
        {
            m_nRedPacketID = data.redPacketID;
            if(m_RedPacketText != null)
            {
                m_RedPacketText.text = data.redPacketText;
            }
            if(m_RedPacketIcon != null)
            {
                m_RedPacketIcon.spriteName = data.redPacketIcon;
            }
        }
    }

    public class RedPacketListItemData : Engine.Pool.SimplePool<RedPacketListItemData>, IListItemDataListener, Engine.Pool.IPool<RedPacketListItemData>
    {
        public uint redPacketID;
        public string redPacketText;
        public string redPacketIcon;

        public bool IsUserDataEqual(object data)
        {
            // Convert.ToUInt32 accepts any numeric user data, so a boxed int 7 matches packet 7; a
            // negative value throws OverflowException and null converts to 0.
            return this.redPacketID == System.Convert.ToUInt32(data);
        }

        public RedPacketListItemData Reset()
        {
            // Returns this so a pooled record can be reset and filled in one expression.
            this.redPacketID = 0;
            this.redPacketText = string.Empty;
            this.redPacketIcon = string.Empty;
            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }

}
