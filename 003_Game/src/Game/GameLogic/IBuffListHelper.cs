/*
 * Helper contract for a buff list: get the item count, add an item from its data, look one up by
 * ushort ID, or remove one by uint ID.
 */
using Game.UI;
using UnityEngine;

namespace Game.GameLogic
{
    public interface IBuffListHelper
    {
        int GetBuffItemCount();

        void AddBuff(BuffListItemData data);

        BuffListItem GetBuffItem(ushort id);

        void RemoveBuff(uint id);
    }
}
