/*
 * Declares three independent integer code sets, for trigger schedule, effect and affected
 * property, each with 0 as INVALID.
 */
using PKit;
using Ark4;

namespace TELNERIO.Common.PublicTriggerDef
{
/// <summary>
/// TriggerType has no MAX entry, while EffectType and PropertyType each end with one set one past
/// their last code.
/// </summary>
public class TriggerType
{
	public const int INVALID = 0;
	public const int CYCLE_TRIGGER = 1;
	public const int DAILY_TRIGGER = 2;
	public const int WEEKLY_TRIGGER = 3;
	public const int MONTHLY_TRIGGER = 4;
	public const int FIXED_TIME_TRIGGER = 5;
}

public class EffectType
{
	public const int INVALID = 0;
	public const int RESUME = 1;	// 恢复
	public const int RESET = 2;		// 重置
	public const int REFRESH = 3;	// 刷新

	public const int MAX = 4;
}

public class PropertyType
{
	public const int INVALID = 0;
	public const int LADDER_DAILY_REWARD = 1;
	public const int GLOBAL_DAILY_RESET = 2;
	public const int GLOBAL_MONTH_RESET = 3;
	public const int RANDOM_SHOP_REFRESH = 4;
	public const int WEAK_FACTION_REFRESH = 5;
	public const int MAX = 6;
}

} // namespace PublicTriggerDef
