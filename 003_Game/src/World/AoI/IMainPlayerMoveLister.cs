/*
 * Main-player movement outcomes: arrival, blocking, a direction change while blocked with old and
 * new angles, and a toggle of whether movement is allowed.
 */
namespace World.AoI
{
    public interface IMainPlayerMoveLister
    {
        void OnMoveToArrive();

        void OnMoveToBlock();

        void OnMoveDirBlock();

        void OnMoveDirChangeOnBlock(float oldDir, float newDir);

        void OnCanMoveChange(bool canMove);
    }
}
