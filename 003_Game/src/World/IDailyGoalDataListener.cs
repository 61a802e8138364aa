/*
 * Daily goal callbacks: a completion count change for one instance, and a reset that takes no
 * arguments.
 */
namespace World
{
    public interface IDailyGoalDataListener
    {
        void OnCompletionCountChange(DailyGoalInst inst);

        void OnResetDailyGoalInst();
    }
}
