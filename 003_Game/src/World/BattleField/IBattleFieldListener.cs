/*
 * Battlefield callbacks tagged with an int team: roster changes, per-member position and AoI
 * visibility, member and team scores, and the local player's rank, score and team.
 */
using World.Faction;

namespace World.BattleField
{
    public interface IBattleFieldListener
    {
        void OnMemberAdd(int team, BattleFieldMember member);

        void OnMemberUpdate(int team, BattleFieldMember member);

        /// <summary>
        /// Removal carries only the role ID and name, so implementers match their entries by those
        /// keys.
        /// </summary>
        void OnMemberRemove(int team, ulong roleID, string roleName);

        void OnMemberPosChange(int team, BattleFieldMember member);

        void OnMemberEnterAoI(int team, BattleFieldMember member);

        void OnMemberRemoveAoI(int team, BattleFieldMember member);

        void OnScoreUpdate(int team, BattleFieldMember member);

        void OnTeamScoreUpdate(int team, int score);

        void OnMyRankChange(int rank);

        void OnMyScoreChange(int score);

        void OnMyTeamChange(int team);
    }
}
