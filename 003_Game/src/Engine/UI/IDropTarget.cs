/*
 * Callback to a drop target when a dragged item leaves it.
 */
namespace Engine.UI
{
    public interface IDropTarget
    {
        void OnDropTargetExit(DragData dragData);
    }
}
