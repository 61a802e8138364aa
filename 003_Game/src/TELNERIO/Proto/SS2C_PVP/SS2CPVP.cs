/*
 * Declares the SS2C_PVP messages, IDs 7371 to 7377. Each is a PKit.Message whose messageID,
 * versionHash and metaData overrides expose a fixed ID, a version hash and a static field table.
 * Most payloads identify players by ulong aoi IDs, which pair with code 16 in the tables. The
 * first and last IDs go to the field-less AutoTransferStart and AutoTransferEnd. Those two have
 * the same class names and hashes as in the other SS2C namespaces, but each takes an ID from its
 * own namespace's range.
 */
namespace TELNERIO.Proto.SS2C_PVP
{

	public class AutoTransferStart : PKit.Message
	{
		public const ushort __MSGID__ = 7371;
		public const uint __VHASH__ = 2589779283;
		public AutoTransferStart(){}
		/// <summary>
		/// An empty table, because the message carries no fields. metaData hands back this same
		/// zero-length array on every call.
		/// </summary>
		public static readonly object[] __META__ = new object[0];
		public override ushort messageID(){return 7371;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyChangePVPMode : PKit.Message
	{
		public const ushort __MSGID__ = 7372;
		public const uint __VHASH__ = 2434003964;
		public ulong aoi_id;
		public ushort new_mode;
		public NotifyChangePVPMode(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "aoi_id",
 (byte)12, "new_mode"
		};
		public override ushort messageID(){return 7372;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyChangeFactionLevel : PKit.Message
	{
		public const ushort __MSGID__ = 7373;
		public const uint __VHASH__ = 3395126268;
		public ulong aoi_id;
		/// <summary>
		/// A signed short paired with code 11, so a negative level can be sent, unlike the ushort
		/// fields elsewhere in these messages.
		/// </summary>
		public short new_faction_level;
		public NotifyChangeFactionLevel(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "aoi_id",
 (byte)11, "new_faction_level"
		};
		public override ushort messageID(){return 7373;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyStartDuel : PKit.Message
	{
		public const ushort __MSGID__ = 7374;
		public const uint __VHASH__ = 1350590774;
		public ulong player_aoi_id;
		public NotifyStartDuel(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "player_aoi_id"
		};
		public override ushort messageID(){return 7374;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class BroadcastDuelResult : PKit.Message
	{
		public const ushort __MSGID__ = 7375;
		public const uint __VHASH__ = 2256082279;
		public ulong winner_aoi_id;
		public ulong loser_aoi_id;
		public BroadcastDuelResult(){}
		/// <summary>
		/// Two code-16 entries in field order, winner first, matching the declarations above.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)16, "winner_aoi_id",
 (byte)16, "loser_aoi_id"
		};
		public override ushort messageID(){return 7375;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyDuelResult : PKit.Message
	{
		public const ushort __MSGID__ = 7376;
		public const uint __VHASH__ = 1460143861;
		public ulong winner_aoi_id;
		public NotifyDuelResult(){}
		public static readonly object[] __META__ = new object[]{(byte)16, "winner_aoi_id"
		};
		public override ushort messageID(){return 7376;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class AutoTransferEnd : PKit.Message
	{
		/// <summary>
		/// Has the same name and hash, 2296468483, as AutoTransferEnd in SS2C_MartialArt and
		/// SS2C_Pet. Only the ID 7377 sets it apart.
		/// </summary>
		public const ushort __MSGID__ = 7377;
		public const uint __VHASH__ = 2296468483;
		public AutoTransferEnd(){}
		public static readonly object[] __META__ = new object[0];
		public override ushort messageID(){return 7377;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}
}
