/*
 * Ranking callbacks keyed by period type, type, page and index within the page, plus a separate
 * uint for the player's own rank.
 */
namespace World
{
    public interface IBillboardListener
    {
        void OnAddBillboardInfo(ushort periodType, ushort type, int page, int index, BillboardInfo info);

        void OnUpdateBillboardInfo(ushort periodType, ushort type, int page, int index, BillboardInfo info);

        void OnChangeMyRank(ushort periodType, ushort type, uint rank); 
    }
}
