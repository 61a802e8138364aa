/*
 * Clock callbacks for minute, day and month boundaries, taking no arguments.
 */
namespace World
{
    public interface IGameTimeListener
    {
        void OnDayPass();

        void OnMonthPass();

        void OnMinutePass();
    }
}
