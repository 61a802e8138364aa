namespace TELNERIO.Proto
{
	/// <summary>
	/// Result codes of the fate replies (FateLogic), numbered as FateDef.FateResuleCode.
	/// ALREADY_CALLED_HUNT_FATE_NPC ("already called") has no own entry there: it is taken as the
	/// failure to call an NPC while a higher one is already active.
	/// </summary>
	public class ErrorCode
	{
		public const int SUCCESS = TELNERIO.Common.FateDef.FateResuleCode.SUCCESS;
		public const int ALREADY_CALLED_HUNT_FATE_NPC = TELNERIO.Common.FateDef.FateResuleCode.FAIL_ACTIVE_HIGHER_NPC;
	}
}
