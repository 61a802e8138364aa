/*
 * Single callback receiving a new DynamicGiftInst.
 */
using Ark4;

namespace World
{
    public interface IDynamicGiftListener
    {
        void OnDynamicGiftAdd(DynamicGiftInst inst);
    }
}
