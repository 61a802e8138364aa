using PKit;

namespace TELNERIO.Common.SignInDef
{

public class _
{
		/// <summary>
		/// Length of the seven-day login cycle tracked by seven_login_data.
		/// </summary>
		public const uint SEVEN_LOGIN_DAY_COUNT = 7;
};

public class RewardType
{
		public const int INVALID = 0;
		public const int SMONEY = 1;
		public const int MONEY = 2;
		public const int ITEM = 3;
		public const int PET = 4;
};

public class SignRewardTemplate : Struct
{

    public new const uint __VHASH__ = 1098421194u;

    public ushort Month;
    public ushort Day;
    /// <summary>
    /// Holds a value of the RewardType class; RewardID is used only when the type is ITEM or PET.
    /// </summary>
    public ushort RewardType;
    public uint RewardID;
    public uint RewardValue;

    public SignRewardTemplate() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "Month",
        (byte)12, "Day",
        (byte)12, "RewardType",
        (byte)14, "RewardID",
        (byte)14, "RewardValue",
    };

    public override uint versionHash()
    {
        return __VHASH__;
    }

    public override object[] metaData()
    {
        return __META__;
    }
}

/// <summary>
/// Per-player sign-in state; the time fields are uint timestamps.
/// </summary>
public class PlayerSignInData : Struct
{

    public new const uint __VHASH__ = 1855423544u;

    public uint last_sign_time;
    public uint active_degree;
    public ushort reward_data;
    /// <summary>
    /// Stored as a 32-bit int, enough to give one bit to each day of the month (up to 31).
    /// </summary>
    public int month_sign;
    public ushort add_sign_count;
    public uint seven_login_last_effect_time;
    /// <summary>
    /// 32 bits, enough for one flag per day of the SEVEN_LOGIN_DAY_COUNT cycle.
    /// </summary>
    public uint seven_login_data;

    public PlayerSignInData() {}

    public static readonly object[] __META__ = new object[] {
        (byte)14, "last_sign_time",
        (byte)14, "active_degree",
        (byte)12, "reward_data",
        (byte)13, "month_sign",
        (byte)12, "add_sign_count",
        (byte)14, "seven_login_last_effect_time",
        (byte)14, "seven_login_data",
    };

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
