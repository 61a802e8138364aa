/*
 * Tracks the two battle teams plus the local player's team, score, rank and result, and reports
 * changes to an optional listener. The team instances are created once in the constructor. Most
 * operations resolve a team through GetTeam and delegate the work to that team instance. When the
 * affected role is the main player, the score is mirrored into m_myScore. The manager's own
 * setters compare the new value with the stored one first, so the listener hears only real
 * changes; Clear resets the teams and the personal state.
 */
using Engine;
using Module;
using World.AoI;

namespace World.BattleField
{
    public class BattleFieldManager : WorldBaseManager
    {
        //Battle,Two teams as defined in code.
        //e.g. two sides as blue&red teams in some battles.
        public const int TEAM_BLUE = 0;
        public const int TEAM_RED = 1;
        /// <summary>
        /// TEAM_COUNT has two more uses: GetMember reports it as the "not found" team, and GetTeam
        /// treats it as "my team".
        /// </summary>
        public const int TEAM_COUNT = 2;

        /// <summary>
        /// Codes for SetResult and GetResult; Clear resets the result to 0, which equals
        /// RESULT_WIN.
        /// </summary>
        public const int RESULT_WIN = 0;
        public const int RESULT_DRAW = 1;
        public const int RESULT_LOST = 2;

        #region Members

        /// <summary>
        /// All the teams info in each battle.
        /// </summary>
        private BattleFieldTeamInst[] m_teams;
        /// <summary>
        /// Event listener for other modules watch the generic battle field events.
        /// </summary>
        private IBattleFieldListener m_listener;

        /// <summary>
        /// Starts at 0 (TEAM_BLUE), and Clear sets it back to 0; SetMyTeam stores any value, and
        /// only GetTeam range-checks it when asked for TEAM_COUNT.
        /// </summary>
        private int m_myTeam;
        private int m_battleFieldResult;
        private int m_myRank;
        private int m_myScore;

        #endregion
        #region Constructor

        public BattleFieldManager()
        {
            m_teams = new BattleFieldTeamInst[TEAM_COUNT];
            for (int i = 0; i < TEAM_COUNT;++i)
            {
                // Each team instance is built with its array index, so m_teams[i] belongs to team
                // i.
                m_teams[i] = new BattleFieldTeamInst(i);
            }
        }
        #endregion
        #region Team & Member Operation

        /// <summary>
        /// The listener is handed to every team instance here, so replacing it must go through this
        /// method for the teams to see the new one.
        /// </summary>
        public void SetListener(IBattleFieldListener l)
        {
            m_listener = l;
            foreach (BattleFieldTeamInst t in m_teams)
            {
                t.SetListener(m_listener);
            }
        }

        /// <summary>
        /// An unchanged value returns early, so OnMyTeamChange fires only on an actual switch.
        /// </summary>
        public void SetMyTeam(int myTeam)
        {
            if (m_myTeam == myTeam)
                return;
            m_myTeam = myTeam;

            if(m_listener != null)
            {
                m_listener.OnMyTeamChange(m_myTeam);
            }
        }

        /// <summary>
        /// An out-of-range team drops the member (GetTeam logs it), and TEAM_COUNT adds to the
        /// local player's team; the main player's own entry also seeds m_myScore.
        /// </summary>
        public void AddMember(int team,ulong roleID,string roleName,int score,uint powerPoint)
        {
            BattleFieldTeamInst teamInst = GetTeam(team);
            if (teamInst == null)
                return;
            teamInst.AddMember(roleID, roleName, score, powerPoint);
            if (roleID == MainPlayer.Instance().GetRoleID())
            {
                SetMyScore(score);
            }
        }

        public void SetMyRank(int rank)
        {
            if(m_myRank == rank)
            {
                return;
            }
            m_myRank = rank;
            if(m_listener != null)
            {
                m_listener.OnMyRankChange(rank);
            }
        }

        public int GetMyRank()
        {
            return m_myRank;
        }

        public void SetMyScore(int score)
        {
            if(m_myScore == score)
            {
                return;
            }
            m_myScore = score;
            if(m_listener != null)
            {
                m_listener.OnMyScoreChange(score);
            }
        }

        public int GetMyScore()
        {
            return m_myScore;
        }

        /// <summary>
        /// Unlike the other setters, the result is stored without comparing and without telling the
        /// listener.
        /// </summary>
        public void SetResult(int result)
        {
            m_battleFieldResult = result;
        }

        public int GetResult()
        {
            return m_battleFieldResult;
        }
        /// <summary>
        /// Find the member through roleID, searching in all teams.
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="team">the team of the member, TEAM_COUNT if not found</param>
        public BattleFieldMember GetMember(ulong roleID,out int team)
        {
            team = TEAM_COUNT;
            foreach (BattleFieldTeamInst t in m_teams)
            {
                BattleFieldMember member = t.GetMember(roleID);
                if (member != null)
                {
                    team = t.team;
                    return member;
                }
            }
            Log.Error("BattleFieldManager.GetMember can't find the member by roleID:" + roleID);
            return null;
        }

        public void RemoveMember(ulong roleID)
        {
            int team;
            // The owning team is found first because removal is done by that team instance.
            BattleFieldMember member = GetMember(roleID,out team);
            if (member == null)
                return;
            BattleFieldTeamInst teamInst = GetTeam(team);
            teamInst.RemoveMember(roleID);
        }

        /// <summary>
        /// Leave the aoi and notify the listener.
        /// </summary>
        /// <param name="roleID"></param>
        public void LeaveAoI(ulong roleID)
        {
            // Only the AoI flag is cleared; the member stays in its team. A later team-qualified
            // UpdateMemberPosition raises OnMemberEnterAoI again.
            int team;
            BattleFieldMember member = GetMember(roleID, out team);
            if (member == null)
                return;
            if (!member.isAoIObject)
                return;
            member.isAoIObject = false;
            if (m_listener != null)
            {
                m_listener.OnMemberRemoveAoI(team, member);
            }
        }

        public void UpdateScore(int team,ulong roleID,int score, uint fightingPower)
        {
            BattleFieldTeamInst teamInst = GetTeam(team);
            if (teamInst == null)
                return;
            teamInst.UpdateScore(roleID, score, fightingPower);
            if (roleID == MainPlayer.Instance().GetRoleID())
            {
                SetMyScore(score);
            }
        }

        /// <summary>
        /// Resolves the team, then reuses the team-qualified overload so the main player's score is
        /// mirrored the same way.
        /// </summary>
        public void UpdateScore(ulong roleID, int score, uint fightingPower)
        {
            int team;
            BattleFieldMember member = GetMember(roleID,out team);
            if (member == null)
                return;
            UpdateScore(team, roleID, score, fightingPower);
        }

        /// <summary>
        /// The listener gets teamInst.team, not the argument, so UpdateTeamScore(TEAM_COUNT, 50)
        /// reports the local player's real team index.
        /// </summary>
        public void UpdateTeamScore(int team,int score)
        {
            BattleFieldTeamInst teamInst = GetTeam(team);
            if (teamInst == null)
                return;
            if (teamInst.score == score)
                return;
            teamInst.score = score;
            if (m_listener != null)
            {
                m_listener.OnTeamScoreUpdate(teamInst.team, score);
            }
        }
        
        public BattleFieldMember GetBattleFieldMember(int team,ulong roleID)
        {
            BattleFieldTeamInst teamInst = GetTeam(team);
            if (teamInst == null)
                return null;
            return teamInst.GetMember(roleID);
        }

        public void UpdateMemberPosition(int team,ulong roleID,float x,float y)
        {
            BattleFieldTeamInst teamInst = GetTeam(team);
            if (teamInst == null)
                return;
            BattleFieldMember member = teamInst.GetMember(roleID);
            if (member == null)
                return;
            // Only a real position change counts for a member already in AoI. The first update for
            // a member who is not in AoI raises enter-AoI before the position-change event.
            if (member.isAoIObject && member.pos.x == x && member.pos.y == y)
                return;
            // The position is stored before the events fire, so listeners read the new
            // coordinates.
            member.pos.Set(x, y);
            if (!member.isAoIObject)
            {
                member.isAoIObject = true;
                if (m_listener != null)
                {
                    m_listener.OnMemberEnterAoI(teamInst.team, member);
                }
            }
            if (m_listener != null)
            {
                m_listener.OnMemberPosChange(teamInst.team, member);
            }
        }
        /// <summary>
        /// search in all teams.
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void UpdateMemberPosition(ulong roleID, float x, float y)
        {
            int team = BattleFieldManager.TEAM_COUNT;
            // The TEAM_COUNT start value is always overwritten by the out parameter.
            BattleFieldMember member = GetMember(roleID,out team);
            if (member == null)
                return;
            if (member.pos.x == x && member.pos.y == y)
                return;
            member.pos.Set(x, y);
            if (m_listener != null)
            {
                m_listener.OnMemberPosChange(team, member);
            }
        }
        /// <summary>
        /// Use index TEAM_BLUE or TEAM_RED for a team, TEAM_COUNT for my team.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public BattleFieldTeamInst GetTeam(int index)
        {
            if(index > TEAM_COUNT)
            {
                Log.Error("BattleFieldManager.GetTeam index out of range:"+index);
                return null;
            }
            if(index == TEAM_COUNT)
            {
                if (m_myTeam >= TEAM_COUNT)
                {
                    Log.Error("BattleFieldManager.GetTeam my team out of range:"+m_myTeam);
                    return null;
                }
                return m_teams[m_myTeam];
            }
            return m_teams[index];
        }

        public BattleFieldTeamInst GetMyTeam()
        {
            // For in-range values this passes m_myTeam as a direct index, which gives the same
            // team as GetTeam(TEAM_COUNT).
            return GetTeam(m_myTeam);
        }
        public BattleFieldMember GetMyMember()
        {
            int team = 0;
            // The team output is discarded; if the main player is not listed, GetMember logs an
            // error and null is returned.
            return GetMember(MainPlayer.Instance().GetRoleID(), out team);
        }
         
        /// <summary>
        /// Fields are reset directly instead of through the setters, so no listener events fire;
        /// the listener itself is kept.
        /// </summary>
        public virtual void Clear()
        {
            foreach(BattleFieldTeamInst t in m_teams)
            {
                t.Clear();
            }
            m_myTeam = 0;
            m_myScore = 0;
            m_myRank = 0;
            m_battleFieldResult = 0;
        }

        /// <summary>
        /// Ranking is refreshed only when the sorted team is the local player's. It compares
        /// teamInst.team, so TEAM_COUNT works as the argument, and SetMyRank notifies only when the
        /// rank moves.
        /// </summary>
        public void SortBattleFieldScore(int team)
        {
            BattleFieldTeamInst teamInst = GetTeam(team);
            if (teamInst == null)
                    return;

            teamInst.SortBattleFieldScore();

            if (teamInst.team == m_myTeam)
            {
                SetMyRank(teamInst.GetMemberScoreRank(MainPlayer.Instance().GetRoleID()));
            }
        }

        #endregion
    }
}
