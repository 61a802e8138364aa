/*
 * Ladder reports are added as instances and removed by ushort slot.
 */
namespace World
{
    public interface ILadderReportListener
    {
        void OnAddLadderReportInst(LadderReportInst inst);

        void OnRemoveLadderReportInst(ushort slot);
    }
}
