/*
 * Reports an NPC's new quest status as an int.
 */
namespace World.AoI
{
    public interface INPCQuestListener
    {
        void OnQuestStatusChange(NPC npc, int questStatus);
    }
}
