/*
 * NPC callbacks for loot-ownership flags and for the top-damage role name, with isTeam marking
 * team credit.
 */
using UnityEngine;

namespace World.AoI
{
    public interface INPCObjectListener
    {
        void OnNPCHasLootBelong(NPC npc, bool value);

        void OnPlayerHasLootBelong(NPC npc, bool value);

        void OnTopDamageChange(NPC npc, string roleName, bool isTeam);
    }
}
