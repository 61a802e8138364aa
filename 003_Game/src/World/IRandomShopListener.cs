/*
 * Random shop callbacks for a refresh by shop ID and for a per-slot count update.
 */
namespace World
{
    public interface IRandomShopListener
    {
        void OnRefreshRandomShop(ushort shopID);

        void OnUpdateLeftCount(int slot, RandomShopInst inst);
    }
}
