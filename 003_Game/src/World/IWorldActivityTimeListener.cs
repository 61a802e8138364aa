/*
 * Timed activity callbacks; phase change passes the instance and the previous phase, alongside
 * add, update and half-hour preview start.
 */
namespace World
{
    public interface IWorldActivityTimeListener
    {
        void OnActivityPhaseChange(WorldActivityTimeInst inst, ushort oldPhase);

        void OnWorldActivityTimeInstAdd(WorldActivityTimeInst inst);

        void OnWorldActivityTimeInstUpdate(WorldActivityTimeInst inst);

        void OnHalfHourPreviewStart(WorldActivityTimeInst inst);
    }
}
