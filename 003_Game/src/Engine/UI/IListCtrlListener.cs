/*
 * Adapter a list control uses to create, fill, compare and reset its items and data.
 */
using UnityEngine;

namespace Engine.UI
{
    public interface IListCtrlListener
    {
        void Assign(object itemData, UIListItem item);
        bool IsUserDataEqual(object itemData, object userData);
        UIListItem CreateItem();
        void ResetItem(UIListItem item);
        void ResetData(object data);
    }
}
