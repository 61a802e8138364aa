// Code tables that the client names inside messages. Where the protocol has the same table under
// another name, the values are taken from it; the rest have no protocol value and are numbered
// from the end of that table (marked "no protocol value").
using MG = TELNERIO.Common.MediumGuildDef;
using TeamDef = TELNERIO.Common.TeamDef;
using ItemGiftDef = TELNERIO.Common.ItemGiftDef;

namespace TELNERIO.Proto.S2C_Common
{
	public partial class ReplyAnswerCallTeamMember
	{
		/// <summary>
		/// result_code, as TeamDef.CallTeamMemberResultCode.
		/// </summary>
		public enum EnumResultCode
		{
			Accept = TeamDef.CallTeamMemberResultCode.SUCCESS,
			CanNotTeleport = TeamDef.CallTeamMemberResultCode.FAIL_MAP_LIMIT,
			IsDead = TeamDef.CallTeamMemberResultCode.FAIL_ROLE_STATUS_LIMIT,
			NotFind = TeamDef.CallTeamMemberResultCode.FAIL_NO_CALL,
			BeingWatch = TeamDef.CallTeamMemberResultCode.FAIL_ROLE_LEVEL_LIMIT + 1, // no protocol value
		}
	}
}

namespace TELNERIO.Proto.SS2C_Common
{
	public partial class NotifyUseGift
	{
		/// <summary>
		/// result_code, as ItemGiftDef.GiftResultCode.
		/// </summary>
		public enum ResultCode
		{
			SUCCESS = ItemGiftDef.GiftResultCode.SUCCESS,
			NEED_MORE_ITEM_SPACE = ItemGiftDef.GiftResultCode.FAIL_FULL_BAG,
			ALREADY_GET_FIRST_CHARGE = ItemGiftDef.GiftResultCode.FAIL_INVALID_DYNAMIC_GIFT_CONTENT + 1, // no protocol value
		}
	}
}

namespace TELNERIO.Proto.C2OS_MG
{
	public partial class RequestLevelUpScale
	{
		/// <summary>
		/// cost_type, as MediumGuildFundType.
		/// </summary>
		public enum CostType
		{
			SMoney = MG.MediumGuildFundType.MGFT_SMONEY,
			Fund = MG.MediumGuildFundType.MGFT_MG_FUND,
		}
	}
}

namespace TELNERIO.Proto.OS2C_MG
{
	public partial class ReplyMGOp
	{
		/// <summary>
		/// op_type, as MGOpType.
		/// </summary>
		public enum mg_op_type
		{
			SetMGLeader = MG.MGOpType.MGOT_APPOINT_LEADER,
		}

		/// <summary>
		/// op_result, as MGOpResult.
		/// </summary>
		public enum mg_operators
		{
			mg_name_repeat = MG.MGOpResult.MGBR_FAIL_SAME_NAME_CURRENT,
			not_in_mg = MG.MGOpResult.MGBR_FAIL_MG_NOT_EXIST,
			max_member = MG.MGOpResult.MGBR_FAIL_POPULATION_OVER,
			name_length = MG.MGOpResult.MGBR_FAIL_TOO_LONG_MG_NAME,
			sensitive_name = MG.MGOpResult.MGBR_FAIL_FORBID_OR_INVALID_CONTENT,
			not_enough_fund = MG.MGOpResult.MGBR_FAIL_NO_ENOUGH_MG_FUND,
			op_limited = MG.MGOpResult.MGBR_FAIL_IN_CD,
			office_num_insufficient = MG.MGOpResult.MGBR_FAIL_TITLE_LEVEL_FULL,
			unable_to_do = MG.MGOpResult.MGBR_FAIL_FACTION,
			// no protocol value from here on
			not_enough_smoney = MG.MGOpResult.MAX,
			leader_must_be_zero,
			invalid_title,
			gm_force_mg_racer_lost,
			op_on_self,
			datetime_must_future,
			primeval_date_time_full,
			apoint_time_before_half_hour,
			junior_or_senior_is_zero,
			war_scene_common_require_all,
			war_scene_special_require_all,
			war_reinforce_repeat,
			war_soldier_in_reinforce,
			channel_declear_war_forbidden,
			war_is_not_at_preparing,
			war_is_not_at_fighting,
			reinforce_scene_forbidden,
		}
	}
}
