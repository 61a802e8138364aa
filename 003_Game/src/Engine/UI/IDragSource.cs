/*
 * Callbacks to a drag's source when the drag starts and when it ends.
 */
using UnityEngine;

namespace Engine.UI
{
    public interface IDragSource
    {
        void OnDragSourceStart(DragData dragData);
        void OnDragSourceComplete(DragData dragData, bool isDrop);
    }
}
