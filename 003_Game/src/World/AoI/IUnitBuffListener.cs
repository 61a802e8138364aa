/*
 * Buff lifecycle callbacks for a given Unit: add, update or remove one BuffInstEx, or remove all
 * of them at once.
 */
namespace World.AoI
{
    public interface IUnitBuffListener
    {
        void OnBuffAdd(Unit unit, BuffInstEx buff);

        void OnBuffUpdate(Unit unit, BuffInstEx buff);

        void OnBuffRemove(Unit unit, BuffInstEx buff);

        void OnBuffRemoveAll(Unit unit);
    }
}
