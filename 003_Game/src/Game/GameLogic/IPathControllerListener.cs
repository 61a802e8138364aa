/*
 * Callbacks for path following, each keyed by a target ID and two uint parameters;
 * CheckPathFinished returns whether arrival counts as done.
 */
namespace Game.GameLogic
{
    public interface IPathControllerListener
    {

        bool CheckPathFinished(ulong targetID, uint param1, uint param2);

        void OnPathFinished(ulong targetID, uint param1, uint param2);

        /// <summary>
        /// targetX and targetZ are passed by ref, so the implementer can replace the destination
        /// coordinates and the caller sees the new values.
        /// </summary>
        void OnCrossMapLinkArrived(ulong targetID, uint param1, uint param2, ref float targetX, ref float targetZ);

        void OnCancelPath();
    }
}
