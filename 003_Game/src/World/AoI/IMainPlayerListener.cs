/*
 * Main-player callbacks for a new ushort job level and for a changed int remaining time.
 */
namespace World.AoI
{
    public interface IMainPlayerListener
    {
        void OnJobLevelChange(ushort jobLevel);

        void OnAncientRemainTimeChange(int remainTime);
    }
}
