/*
 * Declares six PKit.Struct record types holding ids, scores, timestamps, reward gift ids and map
 * coordinates, each with a fixed version hash and a metadata array. The metadata array pairs a
 * one-byte tag with each field name, in the same order the fields are declared. In this file tag
 * 16 sits beside ulong fields, 13 beside int, 14 beside uint, 12 beside ushort and 1 beside bool.
 * Both overrides return static values, so every instance of a type reports the same hash and the
 * same array object.
 */
using System;
using System.Net.Sockets;
using PKit;
#pragma warning disable 0219

namespace TELNERIO.Common.InstFightDef
{
	public class SongJinFightScoreClient : PKit.Struct
	{
		public const uint __VHASH__ = 0xc82f4466;

		public ulong role_id = 0UL;
		public int fight_score = 0;
		public uint reach_time = 0U;
		public SongJinFightScoreClient()
		{
		}
		/// <summary>
		/// Entries run tag then name. Renaming, adding or reordering a field leaves this array
		/// describing the old layout unless it is edited to match.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)16, "role_id" ,(byte)13, "fight_score" ,(byte)14, "reach_time" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		/// <summary>
		/// Returns the shared static array itself rather than a new one. readonly only fixes the
		/// reference, so a caller writing into the array changes what every instance reports.
		/// </summary>
		public override object[] metaData()
		{
			return __META__;
		}
	}

	public class SongJinRoleDataLogin : PKit.Struct
	{
		public const uint __VHASH__ = 0x7f658117;

		public int ticket = 0;
		public int consumable_score = 0;
		public ushort title_type = 0;
		public uint title_expire_time = 0U;
		public SongJinRoleDataLogin()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)13, "ticket" ,(byte)13, "consumable_score" ,(byte)12, "title_type" ,(byte)14, "title_expire_time" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}

	public class SongJinRoleDataEnterScene : PKit.Struct
	{
		public const uint __VHASH__ = 0x1fe54242;

		/// <summary>
		/// fight_score and reach_time repeat the fields of SongJinFightScoreClient with the same
		/// tags, 13 and 14. side_type takes the place of role_id.
		/// </summary>
		public int fight_score = 0;
		public uint reach_time = 0U;
		public ushort side_type = 0;
		public SongJinRoleDataEnterScene()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)13, "fight_score" ,(byte)14, "reach_time" ,(byte)12, "side_type" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}


	public class FactionBattleRewardTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 0x6fd40d82;

		public ushort Type = 0;
		public ushort Level = 0;
		public int Score = 0;
		public uint WinGiftID = 0U;
		public uint FailGiftID = 0U;
		public uint DrawGiftID = 0U;
		public FactionBattleRewardTemplate()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)12, "Type" ,(byte)12, "Level" ,(byte)13, "Score" ,(byte)14, "WinGiftID" ,(byte)14, "FailGiftID" ,(byte)14, "DrawGiftID" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}


	public class ActivityRankRewardTemplate : PKit.Struct
	{
		public const uint __VHASH__ = 0x33e5513c;

		public ushort BattleType = 0;
		public ushort RoleLevel = 0;
		public ushort Ranking = 0;
		public ushort GiftID = 0;
		public ActivityRankRewardTemplate()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)12, "BattleType" ,(byte)12, "RoleLevel" ,(byte)12, "Ranking" ,(byte)12, "GiftID" };
		public override uint versionHash()
		{
			return __VHASH__;
		}
		public override object[] metaData()
		{
			return __META__;
		}
	}


	public class MapNpcInfo : PKit.Struct
	{
		public const uint __VHASH__ = 0xc515c157;

		public ulong npc_aoi_id = 0UL;
		public ushort npc_tp_id = 0;
		/// <summary>
		/// x and y are signed ints (tag 13), so negative coordinates fit. npc_aoi_id is the
		/// record's only 64-bit field (tag 16).
		/// </summary>
		public int x = 0;
		public int y = 0;
		public bool is_attack = false;
		public MapNpcInfo()
		{
		}
		public static readonly object[] __META__ = new object[]{(byte)16, "npc_aoi_id" ,(byte)12, "npc_tp_id" ,(byte)13, "x" ,(byte)13, "y" ,(byte)1, "is_attack" };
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
