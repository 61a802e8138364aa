/*
 * Manages equipped fates as a FateInstManager whose flat slots are grouped into MAX_EQUIP_SLOT
 * equip slots, each with MAX_FATE_PER_EQUIPSLOT sub-slots, for ten flat slots in all. Static
 * helpers convert a flat slot to an equip slot and sub-slot, back again, and into a global index
 * in the FATE_EQUIP container. A per-equip-slot open flag gates AddFateInst. The flags start
 * closed and change only through SetEquipSlotOpen, which notifies the equip listener. Clear
 * empties the base storage, restores the open count to ten and closes every equip slot again.
 */
using Data;
using World.Item;

namespace World
{
    public class FateEquipManager : FateInstManager
    {
        public const ushort MAX_EQUIP_SLOT = 5;//最大装备栏位数目
        public const ushort MAX_FATE_PER_EQUIPSLOT = 2;//每个装备栏位最大的缘分数目

        private static FateEquipManager _instance;

        private IFateEquipListener m_listener;

        private bool[] m_isSlotOpenList = new bool[MAX_EQUIP_SLOT];//装备槽位是否开启,目前应该是5个槽位

        //------------------------------------------------------------------------

        public FateEquipManager()
        {
            InitSlotOpenList();
            // The maximum must be set first so that the base list holds ten null entries. All ten
            // flat slots are then open at the base level, while the equip-level flags stay closed.
            SetMaxSlotCount(MAX_EQUIP_SLOT * MAX_FATE_PER_EQUIPSLOT);
            SetOpenSlotCount(MAX_EQUIP_SLOT * MAX_FATE_PER_EQUIPSLOT);
        }
        //------------------------------------------------------------------------

        public static FateEquipManager Instance()
        {
            return _instance ?? (_instance = new FateEquipManager());
        }
        //------------------------------------------------------------------------

        public void SetFateEquipListener(IFateEquipListener listenr)
        {
            m_listener = listenr;
        }
        //------------------------------------------------------------------------

        public static ushort GetEquipSlot(ushort slot)
        {
            // Integer division groups flat slots in pairs; for example, flat slot 7 gives 7 / 2 =
            // equip slot 3.
            return (ushort)(slot / MAX_FATE_PER_EQUIPSLOT);
        }

        //------------------------------------------------------------------------

        public static ushort GetEquipSubSlot(ushort slot)
        {
            // The remainder gives the position inside the pair; for example, flat slot 7 gives 7 %
            // 2 = sub-slot 1.
            return (ushort)(slot % MAX_FATE_PER_EQUIPSLOT);
        }
        //------------------------------------------------------------------------

        public static ushort GetSlotByEquipSlot(ushort equipSlot, int offset)
        {
            // Inverse of the two helpers above; for example, equip slot 3 with offset 1 gives 3 *
            // 2 + 1 = 7. The offset is not range-checked, so an offset of 2 gives 8, the first
            // sub-slot of equip slot 4.
            return (ushort)(equipSlot * MAX_FATE_PER_EQUIPSLOT + offset);
        }
        //------------------------------------------------------------------------

        public static ushort GetGlobalIndexByEquipSlot(ushort equipSlot, int offset)
        {
            ushort slot = GetSlotByEquipSlot(equipSlot, offset);
            // Combines the FATE_EQUIP container type with the flat slot, so the result points into
            // the equip container rather than the bag.
            return ContainerHelper.MakeGlobalIndex ((ushort)TELNERIO.Common.ContainerDef.ContainerType.FATE_EQUIP, slot);
        }
        //------------------------------------------------------------------------

        public FateInst GetFateInstByEquipSlot(ushort equipSlot, int offset)
        {
            ushort slot = GetSlotByEquipSlot(equipSlot, offset);
            return GetFateInstBySlot(slot);
        }
        //-------------------------------------------------------------------------
        void InitSlotOpenList()
        {
            for (int i = 0; i < MAX_EQUIP_SLOT; i++)
            {
                m_isSlotOpenList[i] = false;
            }
        }
        //------------------------------------------------------------------------

        public void SetEquipSlotOpen(ushort equipSlot, bool active)
        {
            // An out-of-range equip slot is ignored without a log, unlike IsEquipSlotOpen. An
            // unchanged flag also returns early, so the listener hears only real changes.
            if (equipSlot >= MAX_EQUIP_SLOT)
            {
                return;
            }

            if (m_isSlotOpenList[equipSlot] == active)
            {
                return;
            }

            m_isSlotOpenList[equipSlot] = active;

            if (m_listener != null)
            {
                m_listener.OnEquipSlotOpenChange(equipSlot, active);
            }
        }

        //------------------------------------------------------------------------

        public bool IsEquipSlotOpen(ushort slot)
        {
            if (slot >= MAX_EQUIP_SLOT)
            {
                Module.Log.Error("FateEquipManager.IsSlotOpen index out of range:" + slot);
                return false;
            }

            return m_isSlotOpenList[slot];
        }

        public override bool AddFateInst(TELNERIO.Common.FateDef.FateData fateData)
        {

            // The equip-level open check runs before the base class's range and template checks.
            // For example, a global index whose slot is 5 maps to equip slot 2, and the add is
            // refused while that slot is closed.
            ushort slot = ContainerHelper.GetSlotIndex (fateData.global_idx);
            ushort equipSlot = GetEquipSlot(slot);
            if (!IsEquipSlotOpen(equipSlot))
            {
                Module.Log.Error("FateEquipManager.AddFateInst not open:" + fateData.global_idx);
                return false;
            }
            return base.AddFateInst(fateData);
        }
        //------------------------------------------------------------------------

        public override void Clear()
        {
            // base.Clear sets the open count to 0 without an event, so the call that follows
            // reports a change from 0 to ten to the fate listener.
            base.Clear();
            SetOpenSlotCount(MAX_EQUIP_SLOT * MAX_FATE_PER_EQUIPSLOT);
            InitSlotOpenList();
        }
    }
}
