/*
 * Lists incoming requests in a list control fed by pooled RequestListItemData records keyed by a
 * string request key. Each RequestListItem keeps the type, subtype and role ID from its record so
 * its accept and refuse buttons can send them to the request logic. Rows are added and removed by
 * that key.
 */
namespace Game.UI
{

    using Engine.UI;
    using Game.GameLogic;

    public class RequestListDialog : Dialog
    {
        private UIListCtrl m_RequestList;

        protected override void Awake()
        {
            base.Awake();

            m_RequestList = AddComponentToChild<UIListCtrl>("SubPanel/RequestList");
            UnityEngine.GameObject item = GetChildObject("SubPanel/RequestList/ListItem");
            m_RequestList.SetListener(new ListCtrlListener<RequestListItem, RequestListItemData>(item, m_RequestList.gameObject));
        }

        public void RemoveAllRequest()
        {
            if (m_RequestList != null)
            {
                m_RequestList.RemoveAllItem();
            }
        }

        public void AddRequest(RequestListItemData data)
        {
            if(m_RequestList != null)
            {
                m_RequestList.AddItem(data, data.requestKey);
            }
        }

        public void RemoveRequest(string requestKey)
        {
            if(m_RequestList != null)
            {
                // Matches rows through RequestListItemData.IsUserDataEqual, which compares keys by
                // string content.
                m_RequestList.RemoveItemByUserData(requestKey, true);
            }
        }
    }

    public class RequestListItem : UIListItem, IListItemListener<RequestListItemData>
    {
        /// <summary>
        /// Copied from the record in Assign and sent unchanged with both accept and refuse.
        /// </summary>
        private ushort m_RequestType;
        private ushort m_RequestSubType;
        private ulong m_RoleID;

        private UILabel m_RequestText;
        private UIButton m_AcceptButton;
        private UIButton m_RefuseButton;

        protected override void Awake()
        {
            base.Awake();

            m_RequestText = GetChild<UILabel>("RequestText");
            m_AcceptButton = GetChild<UIButton>("AcceptButton");
            m_RefuseButton = GetChild<UIButton>("RefuseButton");
            // Both buttons are required: their click events are wired without null checks.
            EventDelegate.Add(m_AcceptButton.onClick, OnAcceptButtonClicked);
            EventDelegate.Add(m_RefuseButton.onClick, OnRefuseButtonClicked);
        }

        void OnAcceptButtonClicked()
        {
            RequestLogic.Instance().OnTriggerAcceptRequest(m_RequestType, m_RequestSubType, m_RoleID);
        }

        void OnRefuseButtonClicked()
        {
            RequestLogic.Instance().OnTriggerRefuseRequest(m_RequestType, m_RequestSubType, m_RoleID);
        }

        public void Assign(RequestListItemData data)
        {
            this.m_RequestType = data.requestType;
            this.m_RequestSubType = data.requestSubType;
            this.m_RoleID = data.roleID;
            // The label is required too; only the text is shown, while type, subtype and role stay
            // in fields for the button handlers.
            this.m_RequestText.text = data.requestText;
        }
    }

    public class RequestListItemData : Engine.Pool.SimplePool<RequestListItemData>, IListItemDataListener, Engine.Pool.IPool<RequestListItemData>
    {
        public ushort requestType;
        public ushort requestSubType;
        public ulong roleID;
        public string requestKey;
        public string requestText;

        public bool IsUserDataEqual(object data)
        {
            // String equality compares by content; a non-string user data makes the cast throw,
            // and null matches only a null key.
            return this.requestKey == (string)data;
        }

        public RequestListItemData Reset()
        {
            this.requestType = 0;
            this.requestSubType = 0;
            this.roleID = 0;
            this.requestKey = string.Empty;
            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }
}
