/*
 * Pooled record for one billboard row: rank, name, job, and a value that may be a number or
 * pre-formatted text. It also holds the page it belongs to and references to the list items that
 * display it, with the private fields exposed through plain properties.
 */
using Engine.Pool;
namespace World
{
    /// <summary>
    /// 我的排行
    /// </summary>
    public class BillboardInfo : SimplePool<BillboardInfo>, IPool<BillboardInfo>
    {
        private int page;//在哪一页
        private string image;//名字 或者为 null
        private object listItem;//列表项
        private object selfListItem;//左边单视图
        public int rank;//名次
        public string name;//名字
        public string job;//职业（宠物榜为主人名，帮会榜为阵营）
        public object value;//数值：数字或已格式化的文本

        public BillboardInfo()
        {
        }

        public int Page
        {
            get { return page; }
            set { page = value; }
        }

        public string Image
        {
            get { return image; }
            set { image = value; }
        }

        public object ListItem
        {
            get { return listItem; }
            set { listItem = value; }
        }

        public object SelfListItem
        {
            get { return selfListItem; }
            set { selfListItem = value; }
        }

        /// <summary>
        /// Image becomes an empty string while name and job become null. The list-item references
        /// are dropped, so a pooled record holds no view objects.
        /// </summary>
        public BillboardInfo Reset()
        {
            Page = 0;
            Image = string.Empty;
            ListItem = null;
            SelfListItem=null;
            rank = 0;
            name = job = null;
            value = null;
            return this;
        }
    }
}
