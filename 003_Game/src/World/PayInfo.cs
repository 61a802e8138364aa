/*
 * Pooled per-goods cooldown record; Reset zeroes the goods id and remaining cooldown before reuse.
 */
using Engine.Pool;

namespace World
{
    /// <summary>
    /// 充值信息
    /// </summary>
    public class PayInfo : SimplePool<PayInfo>, IPool<PayInfo>
    {
        public ushort goodsID;
        public float payCD;    //充值封装时间

        // 重设属性
        public PayInfo Reset()
        {
            goodsID = 0;
            payCD = 0;
            return this;
        }
    }
}
