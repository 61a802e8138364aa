/*
 * Runs quest auto-battle that targets only NPCs whose template ID is in its list. AuxBotLogic
 * clears the list, sets questID, adds one NPC ID and then calls BeginBattle.
 */
using System.Collections.Generic;
using Data;
using Engine;
using Engine.Utility;
using Scene;
using World;

namespace Game.GameLogic
{
    public class AuxBotQuest : AuxBotCoreBase
    {
        public ushort questID = 0;
        List<uint> _questNpcList = new List<uint>();

        public AuxBotQuest() {
        }

        public void ClearQuestNPC() {
            _questNpcList.Clear();
        }

        public void AddQuestNPC(uint npcID) {
            _questNpcList.Add(npcID);
        }

        override protected bool IsValidTarget(World.AoI.Unit unit) {
            // This replaces the base target check entirely. It rejects any non-NPC, any unit that
            // does not cast to NPC and any NPC with no template, and an empty list accepts
            // nothing.
            if(!unit.IsNPC()) {
                return false;
            }
            World.AoI.NPC npc = unit as World.AoI.NPC;
            if(npc == null) {
                return false;
            }
            var template = npc.GetNPCTemplate();
            if(template == null) {
                return false;
            }

            foreach(var id in _questNpcList) {
                if(template.NPCTemplateID == id) {
                    return true;
                }
            }
            return false;
        }
    }
}
