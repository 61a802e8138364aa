using PKit;

namespace TELNERIO.Common.TeamDef
{
public class _
{
		/// <summary>
		/// A leader id of 0 means the team has no leader.
		/// </summary>
		public const uint TEAM_LEADER_ID_INVALID = 0;
		/// <summary>
		/// How long an empty team is kept before it is removed, presumably in seconds.
		/// </summary>
		public const ushort TEAM_EMPTY_RESERVE_TIME = 60;
};

/// <summary>
/// Names the member field carried by a team update; TMDC_NONE (0) means no change.
/// </summary>
public class TeamMemberDataChangeType
{
		public const int TMDC_NONE = 0;
		public const int TMDC_LEVEL = 1;
		public const int TMDC_HP = 2;
		public const int TMDC_HP_MAX = 3;
		public const int TMDC_MP = 4;
		public const int TMDC_MP_MAX = 5;
		public const int TMDC_POWER = 6;
		public const int TMDC_POWER_MAX = 7;
		public const int TMDC_THEW = 8;
		public const int TMDC_THEW_MAX = 9;
		public const int TMDC_IS_ONLINE = 10;
		public const int TMDC_MAP_ID = 11;
		public const int TMDC_POS_X = 12;
		public const int TMDC_POS_Y = 13;
		public const int TMDC_MG_ID = 14;
		public const int TMDC_FACTION_LEVEL = 15;
		public const int TMDC_PVP_MODE = 16;
};

/// <summary>
/// Team events sent for members; TMS_INVALID (0) is not a real event.
/// </summary>
public class TeamMemberStatus
{
		public const int TMS_INVALID = 0;
		public const int TMS_BUILD = 1;
		public const int TMS_DISMISS = 2;
		public const int TMS_LEADER = 3;
		public const int TMS_JOIN = 4;
		public const int TMS_QUIT = 5;
		public const int TMS_ONLINE = 6;
		public const int TMS_OFFLINE = 7;
		public const int TMS_ENTER_SCENE = 8;
		public const int TMS_LEAVE_SCENE = 9;
};

}
