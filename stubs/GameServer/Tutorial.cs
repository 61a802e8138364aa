// Stands in for the game server's part of the tutorials: each role's guide flags (the triggers it
// completed, RequestSetNewGuideFlag), kept for the run and sent back in NotifyRoleData, and the cut
// scenes and interfaces (the auto-bot's map list) world.txt ties to NPC talk texts.
using System.Collections.Generic;
using System.Globalization;
using TELNERIO.Common.RoleDef;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.SS2C_Common;

namespace GameServer
{
    public sealed partial class RoleState
    {
        /// <summary>The guide flags, 64 triggers a word.</summary>
        public readonly ulong[] guide = new ulong[_.PLAYER_NEW_GUIDE_DATA_COUNT];
    }

    public sealed partial class Session
    {
        private void OnRequestSetNewGuideFlag(RequestSetNewGuideFlag msg)
        {
            int word = msg.bit_number / 64;
            if (word >= role.guide.Length) {
                return;
            }
            ulong bit = 1UL << (msg.bit_number % 64);
            role.guide[word] = msg.is_open ? role.guide[word] | bit : role.guide[word] & ~bit;
        }

        /// <summary>The guide flags as NotifyRoleData carries them.</summary>
        public static NewGuideData GuideData(RoleState state)
        {
            return new NewGuideData { data = new List<ulong>(state.guide) };
        }

        /// <summary>
        /// Showing an NPC_Dialog text plays the cut scene ("cutscene text id") or opens the
        /// interface ("openui text ui_id") world.txt ties to it.
        /// </summary>
        private void OnTalkShown(ushort text)
        {
            string key = text.ToString(CultureInfo.InvariantCulture);
            foreach (string[] v in State.world.All("cutscene")) {
                if (v[0] == key) {
                    Send(new NotifyCutScene { cutscene_id = int.Parse(v[1], CultureInfo.InvariantCulture) });
                }
            }
            foreach (string[] v in State.world.All("openui")) {
                if (v[0] == key) {
                    Send(new NotifyClientOpenUI { ui_id = ushort.Parse(v[1], CultureInfo.InvariantCulture) });
                }
            }
        }
    }
}
