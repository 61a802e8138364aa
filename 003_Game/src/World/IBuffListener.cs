/*
 * Buff lifecycle callbacks that, unlike IUnitBuffListener, take no unit argument.
 */
namespace World
{
    public interface IBuffListener
    {
        void OnBuffAdd(BuffInstEx buff);

        void OnBuffUpdate(BuffInstEx buff);

        void OnBuffRemove(BuffInstEx buff);

        void OnBuffRemoveAll();
    }
}
