/*
 * Packs a container type and a slot into one ushort global index as type * 1000 + slot, and splits
 * it back with division and remainder. Example: type 2, slot 5 gives 2005, which decodes to type 2
 * and slot 5.
 */
using UnityEngine;

namespace World.Item
{
    public class ContainerHelper
    {
        public static ushort EQUIP_START_POS = MakeGlobalIndex((ushort)TELNERIO.Common.ContainerDef.ContainerType.EQUIP, 0);
        /// <summary>
        /// Static fields initialize in textual order, so each END_POS reads an already computed
        /// START_POS. The const divisor does not depend on that order.
        /// </summary>
        public static ushort EQUIP_END_POS = (ushort)(EQUIP_START_POS + 12);

        public static ushort BAG_START_POS = MakeGlobalIndex((ushort)TELNERIO.Common.ContainerDef.ContainerType.BAG, 0);
        public static ushort BAG_END_POS = (ushort)(BAG_START_POS + 150);

        public static ushort REPOSITORY_START_POS = MakeGlobalIndex((ushort)TELNERIO.Common.ContainerDef.ContainerType.REPOSITORY, 0);
        public static ushort REPOSITORY_END_POS = (ushort)(REPOSITORY_START_POS + 150);
                
        const ushort MAX_SLOT_INDEX_PER_CONTAINER = 1000;

        public static ushort MakeGlobalIndex(ushort container_type, ushort slot_index)
        {
            // Slots must stay below 1000 to decode back correctly, and the whole sum must fit in a
            // ushort (at most 65535).
            return (ushort)(slot_index + container_type * MAX_SLOT_INDEX_PER_CONTAINER);
        }

        public static ushort GetContainerType(ushort global_index)
        {
            return (ushort)(global_index/MAX_SLOT_INDEX_PER_CONTAINER);
        }

        public static ushort GetSlotIndex(ushort global_index)
        {
            return (ushort)(global_index%MAX_SLOT_INDEX_PER_CONTAINER);
        }
    }
}
