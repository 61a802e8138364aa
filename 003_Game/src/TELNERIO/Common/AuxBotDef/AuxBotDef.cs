/*
 * Defines the constant tables and two small PKit.Struct records for AuxBot settings. These cover
 * result codes, option indices (OpenFlag) and value indices (ValueFlag). AuxBoxSetting holds a
 * list of ushort values together with a teammates string, and AuxBoxValueNode pairs one flag with
 * one value.
 */
using PKit;
using System.Collections.Generic;
namespace TELNERIO.Common.AuxBotDef
{
	public class _
	{
		/// <summary>
		/// SKILLEMPTY (0) and SKILLLOCK (65535, which is ushort.MaxValue) sit at the two ends of
		/// the ushort range. SKILLCOUNT of 8 matches the eight SKILLSLOT entries in ValueFlag.
		/// </summary>
		public const ushort INIT_SKILL_SLOT_COUNT = 4;
		public const ushort SKILLCOUNT = 8;
		public const ushort SKILLEMPTY = 0;
		public const ushort SKILLLOCK = 65535;
		public const ushort SMALLTOBIG = 0;
		public const ushort BIGTOSMALL = 1;
		public const ushort MAX_TEAMMATE_STR_LENGTH = 160;
		
	}

	/// <summary>
	/// Unlike the other result groups here, SUCCESS is 0, so a default-initialised int reads as
	/// success. MAX at 5 is one past FAIL_OTHER.
	/// </summary>
	public class AuxBotResultCode
	{
		public const int SUCCESS = 0;
		public const int FAIL_MONEY_LIMIT = 1;
		public const int FAIL_SMONEY_LIMIT = 2;
		public const int FAIL_SLOT_EXPAND_MAX = 3;
		public const int FAIL_OTHER = 4;
		public const int MAX = 5;
		
	}

	public class OpenFlag
	{
		public const int AUTOSKILL = 0;
		public const int ACCEPT = 1;
		public const int INVITED = 2;
		public const int MAKETEAM = 3;
		public const int PICKCLASS = 4;
		public const int EQUIPMENT = 5;
		public const int CONSUMABLE = 6;
		public const int SPELLBOOK = 7;
		public const int MATERIAL = 8;
		public const int TELEPORT = 9;
		public const int OTHER = 10;
		public const int SPECIAL = 11;
		public const int QUALITY = 12;
		public const int HPLeast = 13;
		public const int MPLeast = 14;
		public const int HUNKER = 15;
		public const int RELIVE = 16;
		public const int NOTATTACKPET = 17;
		public const int STAND = 18;
		public const int INIT = 19;
		/// <summary>
		/// COUNT is 20, one past INIT at 19, so it counts the flags 0 through 19.
		/// </summary>
		public const int COUNT = 20;
		
	}

	/// <summary>
	/// Entries 0 to 15 are named and COUNT is 16. MAX is 32, which leaves 16 unnamed positions
	/// between COUNT and MAX.
	/// </summary>
	public class ValueFlag
	{
		public const int UIFLAG1 = 0;
		public const int UIFLAG2 = 1;
		public const int SKILLSLOT1 = 2;
		public const int SKILLSLOT2 = 3;
		public const int SKILLSLOT3 = 4;
		public const int SKILLSLOT4 = 5;
		public const int SKILLSLOT5 = 6;
		public const int SKILLSLOT6 = 7;
		public const int SKILLSLOT7 = 8;
		public const int SKILLSLOT8 = 9;
		public const int HPLEAST = 10;
		public const int MPLEAST = 11;
		public const int RELIVE = 12;
		public const int HPMEDICINE = 13;
		public const int MPMEDICINE = 14;
		public const int ITEMLEAST = 15;
		public const int COUNT = 16;
		public const int MAX = 32;
		
	}

	/// <summary>
	/// The value list has no fixed length in the type, and teammates is a plain string with no
	/// length check against MAX_TEAMMATE_STR_LENGTH.
	/// </summary>
	public class AuxBoxSetting : PKit.Struct
	{
		public const uint __VHASH__ = 656951496u;
		public System.Collections.Generic.List<ushort> value;
		public string teammates;
		public static readonly object[] __META__ = new object[] { (byte)111, (byte)12, "value", (byte)31, "teammates" };
		public override uint versionHash() { return AuxBoxSetting.__VHASH__; }
		public override object[] metaData() { return AuxBoxSetting.__META__; }
	}

	public class AuxBoxValueNode : PKit.Struct
	{
		public const uint __VHASH__ = 3246388613u;
		public ushort flag;
		public ushort value;
		public static readonly object[] __META__ = new object[] { (byte)12, "flag", (byte)12, "value" };
		public override uint versionHash() { return AuxBoxValueNode.__VHASH__; }
		public override object[] metaData() { return AuxBoxValueNode.__META__; }
	}


}
