/*
 * Holds one row of a damage ranking: its position, a role name, a team flag and an extra integer.
 * Instances are recycled through SimplePool, so Reset clears them for reuse, Assign fills the
 * compared fields, and IsEqual lets callers skip updates that change nothing.
 */
using Engine.Pool;

namespace World
{
    public class DamageRankInst : SimplePool<DamageRankInst>, IPool<DamageRankInst>
    {
        public int rankIndex;

        public string roleName;

        public bool isTeam;

        public int commonParam;

        public DamageRankInst()
        {

        }

        public void Assign(string roleName, bool isTeam, int commonParam = 0)
        {
            this.roleName = roleName;
            this.isTeam = isTeam;
            this.commonParam = commonParam;
        }

        /// <summary>
        /// Compares only the three fields Assign sets; rankIndex is left out because callers look
        /// entries up by index anyway.
        /// </summary>
        public bool IsEqual(string inRoleName, bool inIsTeam, int inCommonParam = 0)
        {
            return roleName == inRoleName &&
                isTeam == inIsTeam &&
                commonParam == inCommonParam;
        }

        public DamageRankInst Reset()
        {
            this.rankIndex = 0;

            this.roleName = string.Empty;
            this.isTeam = false;
            this.commonParam = 0;

            return this;
        }
    }
}
