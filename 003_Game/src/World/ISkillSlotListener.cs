/*
 * Slot update passes the slot data and the previous ID, while martial switch and its cooldown end
 * take no arguments.
 */
namespace World
{
    public interface ISkillSlotListener
    {
        void OnSkillSlotUpdate(SlotInfoData data, ushort oldID);

        void OnMartialSwitch();

        void OnMartialSwitchCDEnd();
    }
}
