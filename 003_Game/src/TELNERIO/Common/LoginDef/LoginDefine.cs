/*
 * Defines the integer codes used around login and logout: account flag bits, login state, results
 * for login, logout, role operations and scene entry, and logout reasons. It also defines an
 * Endpoint record holding an ip and a port. Most result tables reserve 0 for UNKNOWN and 1 for
 * SUCCESS, with RoleOpResult the exception. Endpoint follows the same Struct pattern as the other
 * records, with a __VHASH__ constant and a tagged __META__ field list.
 */
using System;
using PKit;

namespace TELNERIO.Common.LoginDef
{
	/// <summary>
	/// Each mask is a single bit (0x1, 0x2, 0x8000), so flags combine with | and are tested with
	/// &amp;; for example, 0x8003 has all three set, while 0x8001 lacks MALE_MASK.
	/// </summary>
	public class LoginFlagMask
	{
		public const int ADULT_MASK = 0x0000 + 1;//未成年防沉迷
		public const int MALE_MASK = 0x0000 + 2; //性别
		public const int CLIENT_LOGIN_MASK = 0x8000 + 0;
	}
	public class LoginStatus
	{
		public const int LS_NOT_LOGIN = 0;
		public const int LS_LOGINED = 1;
	}

	public class LoginResult
	{
		public const int UNKNOWN = 0;
		public const int SUCCESS = 1;

		/// <summary>
		/// Error codes run from 2 to 14 with no gaps.
		/// </summary>
		public const int ERROR_SIGN_FAILED = 2;
		public const int ERROR_TIME_OUT = 3;
		public const int ERROR_VERSION = 4;
		public const int ERROR_LOGOUTING = 5;
		public const int ERROR_DP_NOT_EXIST = 6;
		public const int ERROR_REPEATE_LOGIN = 7;
		public const int ERROR_MAX_ONLINE_LIMIT = 8;
		public const int ERROR_RETRY_LATER = 9; //访问过高（小心请求）
		public const int ERROR_SERVICE_CLOSE = 10;//系统维护
		public const int ERROE_SERVER_INTERNAL = 11;
		public const int ERROR_BAN_ACCOUNT = 12;
		public const int ERROR_BAN_IP = 13;
		public const int ERROR_BAN_ROLE = 14;
    }

	public class LogoutReason
	{
		/// <summary>
		/// Reasons run from 1 to 15 in groups: client requests (1, 2), kicks (3, 4), lost
		/// connections (5 to 8), delayed logout, shutdown, HACK_* (11, 12), and the rest.
		/// </summary>
		public const int UNKNOWN = 0;
		//用户正常主动退出
		public const int CLIENT_REQUEST_RETURN_ROLE = 1;
		public const int CLIENT_REQUEST_LOGOUT = 2;

		//剔除下线
		public const int KICK_SAME_ACCOUNT = 3;
		public const int KICK_BY_GM = 4;

		//失去连接
		public const int KICK_FEP_LOST_CONN = 5;
		public const int KICK_WS_LOST_APP_SS = 6;
		public const int KICK_WS_LOST_APP_DP = 7;
		public const int KICK_WS_LOST_APP_FEP = 8;

		//延时下线
		public const int PLAYER_DELAY_LOGOUT = 9;

		//服务器停服
		public const int SERVICE_CLOSE = 10;

		//外挂
		public const int HACK_SPEED = 11;
		public const int HACK_TIME = 12;
		
		//我已废掉
		public const int BAN = 13;
		public const int LAG = 14;

		public const int SERVER_INTERVAL_ERROR = 15;
	}

	public class LogoutResult
	{
		public const int UNKNOWN = 0;
		public const int SUCCESS = 1;

		public const int ERROR_ACCOUNT_NOT_EXIST = 2;
		public const int ERROR_REPEAT_LOGOUT = 3;
		public const int ERROR_REPEAT_LEAVE_SCENE = 4;
		public const int ERROR_SERVER_INTERNAL = 5;
		public const int ERROR_CLUSTER_NOT_EXIST = 6;
		public const int ERROR_RETRY_LATER = 7;

		/// <summary>
		/// Codes 8 and 9 are set apart from the general errors 2 to 7 and are named after combat
		/// and securicar states.
		/// </summary>
		public const int ERROR_COMBAT = 8;
		public const int ERROR_SECURICAR = 9;
	}

	public class RoleOpResult
	{
		/// <summary>
		/// Success is 0 here, whereas LoginResult, LogoutResult and EnterSceneResult use 0 for
		/// UNKNOWN and 1 for SUCCESS, so a zero check means opposite things across these tables.
		/// </summary>
		public const int SUCCESS = 0;
		public const int ACCOUNT_ID_INVALID = 1;
		public const int ROLE_ID_REPEAT = 2;
		public const int ROLE_ID_DELETED = 3;
		public const int ROLE_ID_NO_DELETE = 4;
		public const int ROLE_ID_INVALID = 5;
		public const int NAME_REPEAT = 6;
		public const int NAME_INVALID = 7;
		public const int JOB_INVALID = 8;
		public const int SEX_INVALID = 9;
		public const int ROLE_LIST_IS_FULL = 10;
		public const int ROLE_EXISTED_GET_FAILED = 11;
		public const int ROLE_LIST_GET_FAILED = 12;
		public const int ROLE_CREATE_FAILED = 13;
		public const int ROLE_DELETE_FAILED = 14;
		public const int ROLE_RECDELETE_FAILED = 15;
		public const int ROLE_RENAME_STATUS_FAILED = 16;
	}

	public class EnterSceneResult
	{
		/// <summary>
		/// Errors run from 2 to 29, grouped by the reporting server, followed by role-level errors
		/// from 26 on; INST_APP_FULL at 12 belongs to the WS group even though it lacks the ERR_
		/// prefix.
		/// </summary>
		public const int UNKNOWN = 0;
		public const int SUCCESS = 1;
		//WS 本身的错误
		public const int ERR_WS_ACCOUNT_STATUS = 2;
		public const int ERR_WS_FEP_NOT_EXIST = 3;
		public const int ERR_WS_DP_NOT_EXIST = 4;
		public const int ERR_WS_PLAYER_NOT_EXIST = 5;
		public const int ERR_WS_PLAYER_STATUS = 6;
		public const int ERR_WS_REPEAT_ENTER = 7;
		public const int ERR_WS_ENTER_SCENE = 8;
		public const int ERR_WS_PLAYER_INIT = 9;
		public const int ERR_WS_SCENE_NOT_EXIST = 10;
		public const int ERR_WS_SCENE_ROLE_LIMIT = 11;
		public const int INST_APP_FULL = 12;

		//SS 错误
		public const int ERR_SS_PLAYER_EXIST = 13;
		public const int ERR_SS_PLAYER_LOGOUTING = 14;
		public const int ERR_SS_FEP_NOT_EXIST = 15;
		public const int ERR_SS_DP_NOT_EXIST = 16;
		public const int ERR_SS_CREATE_PLAYER_FAILED = 17;
		public const int ERR_SS_CREATE_SESSION_FAILED = 18;
		public const int ERR_SS_PLAYER_INIT_FAILED = 19;
		public const int ERR_SS_ENTER_SCENE = 20;
		public const int ERR_SS_SCENE_NOT_EXIST = 21;
		public const int ERR_SS_PLAYER_NOT_FIND = 22;
		//DP 错误
		public const int ERR_DP_ROLE_NOT_EXIST = 23;
		public const int ERR_DP_OP_CACHE = 24;
		public const int ERR_DP_OP_DB = 25;

		public const int ERR_BAN_ROLE = 26;
		public const int ERR_ROLE_NAME_REPEAT = 27;

		public const int ERR_SUB_PW_DISALLOW = 28;

		public const int ERR_SONG_JIN_IN_CALC = 29;
	}

	public class Endpoint : Struct
	{
		public const uint __VHASH__ = 3533905597U;

		/// <summary>
		/// ip is a String and port is a ushort, so ports range from 0 to 65535; __META__ tags them
		/// 31 and 12, the same tags used for String and UInt16 fields in the ladder records.
		/// </summary>
		public String ip;
		public ushort port;

		public static readonly Object[] __META__ = {
 (byte)31, "ip", (byte)12, "port" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}
}
