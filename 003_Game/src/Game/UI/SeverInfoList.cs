/*
 * Row view and pooled data for the per-area server list. Assign stores the server ID as the row's
 * user data and shows the server name. It also uses the status string directly as the sprite name
 * for the state icon. Clicking a row sends that ID to LoginLogic.ChangeLoginServer.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class ServerInfoItem : UIListItem, IListItemListener<ServerInfoItemData>
    {
        private UILabel m_ServerName; // 区服名
        private UISprite m_ServerState; // 区服状态

        protected override void Awake()
        {
            base.Awake();
            m_ServerName = GetChild<UILabel>("ServerInfo", true);
            m_ServerState = GetChild<UISprite>("ServerState", true);
        }

        public void Assign(ServerInfoItemData data)
        {
            // The ID is kept as user data so the click handler can read it back without holding
            // the data object.
            userData = data.sid;
            SetName(data.name);
            SetState(data.status);
        }

        void SetName(string name)
        {
            if (m_ServerName)
            {
                m_ServerName.text = name;
            }
        }

        void SetState(string state)
        {
            if (m_ServerState)
            {
                // The status text is the sprite name itself, so each status value needs a sprite
                // with that exact name.
                m_ServerState.spriteName = state;
            }
        }

        protected override void OnTriggerButton()
        {
            // The base click handling runs first, and then the login server is changed.
            base.OnTriggerButton();
            LoginLogic.Instance().ChangeLoginServer((string)userData);
        }

        public override Engine.Pool.IPool Reset()
        {
            // Clearing the name and sprite before the base reset keeps a reused row from showing
            // the previous server.
            SetName(string.Empty);
            SetState(string.Empty);
            return base.Reset();
        }
    }

    public class ServerInfoItemData : Engine.Pool.SimplePool<ServerInfoItemData>, IListItemDataListener
    {
        public string sid; // 服务器Id
        public string name; // 名字
        public string status; // 服务器状态

        public ServerInfoItemData Reset()
        {
            sid = string.Empty;
            name = string.Empty;
            status = string.Empty;
            return this;
        }

        // 判断该数据与整个UI控件数据是否相等(主要用于修改相同数据以及在某些队列中更方便操作)
        public bool IsUserDataEqual(object userData)
        {
            // A string cast accepts null, so a row with null user data matches only an entry whose
            // sid is null.
            return sid == (string)userData;
        }

        public void ToPool()
        {
            //Recycle to memory pool.
            ToPool(this);
        }
    }
}
