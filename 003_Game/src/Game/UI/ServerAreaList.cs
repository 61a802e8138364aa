/*
 * Row view and pooled data for the server-area list in ServerListDialog. Assign shows the area's
 * name and stores its page number as the row's user data. The dialog later reads that number from
 * the selected row to load the area's servers.
 */
using UnityEngine;
using Engine.UI;

namespace Game.UI
{
    public class ServerAreaItem : UIListItem, IListItemListener<ServerAreaItemData>
    {
        private UILabel m_ServerArea; // 区服

        protected override void Awake()
        {
            base.Awake();
            m_ServerArea = GetChild<UILabel>("AreaInfo", true);
        }

        public void Assign(ServerAreaItemData data)
        {
            // userData holds a boxed int, which matches the int casts in IsUserDataEqual and
            // ServerListDialog.OnTriggerServerArea.
            userData = data.page;
            m_ServerArea.text = data.info;
        }

        public override Engine.Pool.IPool Reset()
        {
            // The label is cleared before the base reset returns the row for reuse.
            m_ServerArea.text = string.Empty;
            return base.Reset();
        }
    }

    public class ServerAreaItemData : Engine.Pool.SimplePool<ServerAreaItemData>, IListItemDataListener
    {
        public int page; // 区服ID
        public string info; // 区服名称

        public ServerAreaItemData Reset()
        {
            // A value of -1 marks a recycled entry that holds no area.
            page = -1;
            info = string.Empty;
            return this;
        }

        // 判断该数据与整个UI控件数据是否相等(主要用于修改相同数据以及在某些队列中更方便操作)
        public bool IsUserDataEqual(object userData)
        {
            return page == (int)userData;
        }

        public void ToPool()
        {
            //Recycle to memory pool.
            ToPool(this);
        }
    }
}
