/*
 * Layout strategy for a list of UI items: places them, gives an item's centre and size, and maps a
 * position back to an index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Engine.UI
{
    public interface ILayoutListListener
    {
        void Layout(List<UIListItem> items);
        float GetCenterPos(List<UIListItem> items, int itemIndex);
        Vector2 GetItemSize(UIListItem item);
        int GetIndexByPos(List<UIListItem> items, float pos);
    }
}
