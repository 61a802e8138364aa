/*
 * A pooled reward tier pairing a rank limit with a dynamic gift ID; Reset zeroes both.
 */
using Engine.Pool;

namespace World
{
    public class BillboardActivityReward : SimplePool<BillboardActivityReward>, IPool< BillboardActivityReward>
    {
        public ushort rank;
        public uint dynamicGiftID;

        public BillboardActivityReward()
        {
        }

        public BillboardActivityReward Reset()
        {
            rank = 0;
            dynamicGiftID = 0;
            return this;
        }
    }
}
